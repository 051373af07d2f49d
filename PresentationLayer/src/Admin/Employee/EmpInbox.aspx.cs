/*
 * Shows the DSE employee inbox for one status code. The code and a designation arrive in the SID
 * and Desig query values and are decoded with Utility.DecodeFrom64. The grid lists permits from
 * CheckPDetails_DSE for that code, and a row's View link opens ViewEmpInbox.aspx for that permit.
 * Page_Load parses the query values on every request, postbacks included, so the click and paging
 * handlers can reuse scode and dnation. Only the first load records the work-space time and binds
 * the grid.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Transporter;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using AjaxControlToolkit;
using System.Net.Mail;

namespace PresentationLayer.Admin.Employee
{
    public partial class EmpInbox : System.Web.UI.Page
    {


        #region Variables

        /// <summary>
        /// Status code decoded from the SID query value; it is set on every request before any
        /// event handler runs.
        /// </summary>
        public int scode;
        /// <summary>
        /// Designation text decoded from Desig; it is shown in the heading and passed on in
        /// outgoing links.
        /// </summary>
        public string dnation;
        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // No designation in session means no signed-in user, so the visitor goes back to the
            // start page.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Only DSE users may see this inbox; anyone else is sent to the dashboard.
            if (Session["Designation"].ToString() != "DSE")
            {

                Response.Redirect("Dashboard.aspx");

            }

            // A missing, undecodable or non-numeric SID or Desig value ends in a redirect to the
            // dashboard.
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["SID"]))
                {
                    scode = Convert.ToInt32((Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["SID"]))));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }

                if (!string.IsNullOrEmpty(Request.QueryString["Desig"]))
                {
                    dnation = Utility.DecodeFrom64(Request.QueryString["Desig"]);
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }

            if (!Page.IsPostBack)
            {


                //Update time for Work Space starts
                UserDetails empupdatetime = new UserDetails();
                empupdatetime.Emp_Details_ID = int.Parse(Session["EID"].ToString());
                empupdatetime.UpdateTime(empupdatetime);

                //Update time for Work Space Ends
                NewPermit pp = new NewPermit();
                Master.lbl_User = Session["EFullName"].ToString();


                // The decoded designation is HTML-encoded because it comes from the query string.
                lbldesi.Text = Session["Designation"].ToString() + " - " + HttpUtility.HtmlEncode(dnation) + " ";
                gvPermit.DataSource = pp.CheckPDetails_DSE(scode);
                gvPermit.DataBind();

                // Breadcrumb link back to this same inbox, re-encoding scode and dnation with
                // GetEncryptedData so returning here passes the code and designation through the
                // query string again.
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='EmpInbox.aspx?SID=" + Utility.GetEncryptedData(scode.ToString()) + "&Desig=" + Utility.GetEncryptedData(dnation.ToString()) + "'>Employee Inbox</a>";

            }
        }

        /// <summary>
        /// Reads the permit ID from the clicked row's lblID label and opens ViewEmpInbox.aspx with
        /// it, carrying the current SID and Desig along.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus ads = new ApplicationStatus();
            LinkButton lnkView = (LinkButton)sender;
            GridViewRow row = (GridViewRow)lnkView.NamingContainer;
            Label lbl_ID = (Label)row.FindControl("lblID");
            Response.Redirect("ViewEmpInbox.aspx?pID=" + Utility.GetEncryptedData(lbl_ID.Text) + "&SID=" + Utility.GetEncryptedData(scode.ToString()) + "&Desig=" + Utility.GetEncryptedData(dnation));
        }

        /// <summary>
        /// For each data row whose third cell reads "others" in any letter case, this looks up the
        /// permit by the lblID value and shows its Cargo_Details, HTML-encoded. Example: a row with
        /// ID 42 and cell text "Others" gets the cargo text of permit 42. Any failure, such as a
        /// non-numeric ID, is swallowed, and the row keeps its text.
        /// </summary>
        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit np = new NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string perID = ((Label)e.Row.FindControl("lblID")).Text;
                    TableCell tbCell = e.Row.Cells[2];
                    if (tbCell.Text.ToLower() == "others")
                    {
                        NewPermit npermit = np.GePDetails(long.Parse(perID));
                        tbCell.Text = System.Web.HttpUtility.HtmlEncode(npermit.Cargo_Details);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The grid gets its data source only on the first load, so after setting the new page
        /// index the list is fetched again for the same scode and rebound.
        /// </summary>
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit pp = new NewPermit();
            gvPermit.DataSource = pp.CheckPDetails_DSE(scode);
            gvPermit.DataBind();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Typed access to the master page, so Page_Load can set lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        #endregion
    }
}
