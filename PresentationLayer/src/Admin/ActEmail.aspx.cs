/*
 * Lists inactive transporters and lets an admin activate one row at a time. The list comes from
 * Registration.GetTrans_InActive, using a cutoff twelve months before the current server time. The
 * first load and every page change rebuild the grid from that same query. Activation resets the
 * chosen transporter's password to the encrypted form of a fixed string, calls UpdateActiveT, and
 * posts an alert that reloads the page.
 */
using System;

using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin
{
    public partial class ActEmail : System.Web.UI.Page
    {
        /// <summary>
        /// One instance serves every handler in the request: it is the query object for the grid
        /// and, in lnkView_Click, also the record whose fields are filled and passed back to
        /// UpdateActiveT.
        /// </summary>
        Registration np = new Registration();
        #region "Page events"

        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without an admin ID in session are sent to the start page;
            // Response.Redirect ends the response there, so no grid binding runs.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                DateTime Now = System.DateTime.Now;
                // The cutoff is one calendar year back from now. gvPermit_PageIndexChanging
                // repeats this calculation so that paging stays on the same set of rows.
                DateTime dt = Now.AddMonths(-12);
                Page.DataBind();
                gvPermit.DataSource = np.GetTrans_InActive(dt);
                gvPermit.DataBind();
            }

        }
        public override void VerifyRenderingInServerForm(Control control)
        {

        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus status = new ApplicationStatus();
            // The clicked link sits inside a grid row, so its NamingContainer is that row and
            // lblID holds the transporter ID; long.Parse throws if the label text is not a whole
            // number.
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lbl = (Label)row.FindControl("lblID");

            np.Transporter_ID = long.Parse(lbl.Text);
            np.Pwd = Utility.GetEncryptedData("12345678");

            np.UpdateActiveT(np);
                   
            // Alert also sets window.location back to ActEmail.aspx, so the browser reloads the
            // page and the grid is bound afresh.
            Alert(Page, "Email successfully activated");

        }
        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime Now = System.DateTime.Now;
            DateTime dt = Now.AddMonths(-12);
            gvPermit.PageIndex = e.NewPageIndex;
            gvPermit.DataSource = np.GetTrans_InActive(dt);
            gvPermit.DataBind();
                 
           
        }
      
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

        }

        protected void btnPdf_Click(object sender, EventArgs e)
        {

        }
        protected void btnExcel_Click(object sender, EventArgs e)
        {

            

        }


        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='ActEmail.aspx';";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        #endregion

        #region "Properties"

        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }

        #endregion
    }
}
