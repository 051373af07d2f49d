/*
 * Shows the signed-in employee the permit applications in their outbox and lets them open a
 * permit's previous comments or act on a row. Page_Load checks access on every request, in this
 * order: session, designation, then the per-screen rights for "Outbox". Only on the first load
 * does it fill both grids from the same OutboxPDetails query for the designation. Each paging
 * handler re-queries and rebinds its own grid, because the data source is not kept across
 * postbacks. The row handlers read the permit ID from a label in the row and redirect, so every
 * action ends in a fresh GET.
 */
using BusinessLayer;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Data;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.Services.Protocols;
using System.Web.Services;


namespace PresentationLayer.Admin.Employee
{
    public partial class Outbox : System.Web.UI.Page
    {
        /// <summary>
        /// Hides the base Master with the typed master page so lbl_User can be set; the cast throws
        /// if the page is given a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // Response.Redirect(url) ends the response, so each redirect in this chain stops the
            // checks below it from running.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
            {
                Response.Redirect("Dashboard.aspx");
            }
            // Only these eight designations may stay on the page; any other value is sent to the
            // dashboard.
            if (Session["Designation"].ToString() != "ALC" && Session["Designation"].ToString() != "ALE" && Session["Designation"].ToString() != "DSE" &&
            Session["Designation"].ToString() != "DPS" && Session["Designation"].ToString() != "PS" && Session["Designation"].ToString() != "DM" && Session["Designation"].ToString() != "Minister" && Session["Designation"].ToString() != "Senior Engineer")
            {
                Response.Redirect("Dashboard.aspx");
            }

            ARights ObAR = new ARights();
            String EMP_LCode, EMP_MCode;
            EMP_LCode = EMP_MCode = String.Empty;
            EMP_LCode = Session["RCODE"].ToString();
            // The employee's module code comes from this lookup and stays empty if it finds
            // nothing; both codes then select the "Outbox" rights row.
            ARights mSE = ObAR.GetScreen_EMP_Trans(EMP_LCode);
            if (mSE != null)
            {
                EMP_MCode = mSE.MCode;
            }
            ARights obR = ObAR.GetScreen(EMP_LCode, EMP_MCode, "Outbox");
            // With no rights row, access is not blocked; the employee is redirected only when a
            // row exists and all four flags are "N".
            if (obR != null)
            {
                if (obR.Add == "N" && obR.Update == "N" && obR.Delete == "N" && obR.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }

            // Runs on every request, postbacks included, after all the access checks have passed.
            UserDetails ue = new UserDetails();
            ue.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            ue.UpdateTime(ue);
            if (!Page.IsPostBack)
            {
                NewPermit np = new NewPermit();

                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                // A DSE sees the rows holding gvDSE; any other designation sees the rows holding
                // gvPermit.
                if (Session["Designation"].ToString() == "DSE")
                {
                    trdse.Visible = true;
                    trrdse.Visible = true;
                    
                    trndse.Visible = false;
                    trrndse.Visible = false;
                }
                else
                {
                    trdse.Visible = false;
                    trrdse.Visible = false;

                    trndse.Visible = true;
                    trrndse.Visible = true;
                }
                gvPermit.DataSource = np.OutboxPDetails(Session["Designation"].ToString());
                gvPermit.DataBind();

                // Both grids are bound to the same query, although only the pair of rows chosen
                // above is visible.
                gvDSE.DataSource = np.OutboxPDetails(Session["Designation"].ToString());
                gvDSE.DataBind();

            }

        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The clicked LinkButton sits inside a GridViewRow, so its naming container gives the
            // row whose label holds the permit ID.
            GridViewRow gvr = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)gvr.FindControl("lblID");
            // The ID is encrypted before it goes into the query string of the comments page.
            Response.Redirect("ViewPreviousComments.aspx?pID=" + Utility.GetEncryptedData(lblID.Text));
        }
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index must be set before rebinding, or the grid would show the old page
            // again.
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit np = new NewPermit();
            gvPermit.DataSource = np.OutboxPDetails(Session["Designation"].ToString());
            gvPermit.DataBind();
        }
        protected void lnkView1_Click(object sender, EventArgs e)
        {
            GridViewRow gvr = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)gvr.FindControl("lblID1");
            Response.Redirect("ViewPreviousComments.aspx?pID=" + Utility.GetEncryptedData(lblID.Text));
        }


        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit np = new NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string permitId = ((Label)e.Row.FindControl("lblID")).Text;
                    // Column 2 holds the cargo text; when it reads "others" in any letter case,
                    // the permit's own Cargo_Details is fetched and shown instead.
                    TableCell tc = e.Row.Cells[2];
                    if (tc.Text.ToLower() == "others")
                    {
                        NewPermit obNP = np.GePDetails(long.Parse(permitId));
                        // The fetched text is HTML-encoded before it goes into the cell.
                        tc.Text = System.Web.HttpUtility.HtmlEncode(obNP.Cargo_Details);
                    }
                }
                catch
                {
                    // Any failure, such as a missing label, a non-numeric ID or no permit found,
                    // leaves the row as it was bound.
                    return;
                }
            }
        }
        /// <summary>
        /// Same lookup as InbRowDataBound, but Cargo_Details is assigned to the cell without
        /// encoding.
        /// </summary>
        protected void InbRowDataBound1(object sender, GridViewRowEventArgs e)
        {
            NewPermit np = new NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string permitId = ((Label)e.Row.FindControl("lblID")).Text;
                    TableCell tc = e.Row.Cells[2];
                    if (tc.Text.ToLower() == "others")
                    {
                        NewPermit obNP = np.GePDetails(long.Parse(permitId));
                        tc.Text = obNP.Cargo_Details;
                    }
                }
                catch
                {
                    return;
                }
            }
        }
        protected void gvDSE_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDSE.PageIndex = e.NewPageIndex;
            NewPermit np = new NewPermit();
            gvDSE.DataSource = np.OutboxPDetails(Session["Designation"].ToString());
            gvDSE.DataBind();
        }

        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            GridViewRow gvr = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)gvr.FindControl("lblID1");
            ApplicationStatus ads = new ApplicationStatus();
            // The ID from lblID1 becomes Application_No; a non-numeric label throws here, before
            // EmployeeUpdateComments runs.
            ads.Application_No = long.Parse(lblID.Text);
            ads.EmployeeUpdateComments(ads);
            // Redirecting back to the page reloads it as a first load, so both grids are rebound
            // without the updated row's old state.
            Response.Redirect("Outbox.aspx");
        }
    }
}
