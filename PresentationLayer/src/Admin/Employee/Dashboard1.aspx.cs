/*
 * Lists permit applications for a logged-in employee and hands a chosen one to the permit view
 * page. On the first request it requires a designation in session, shows the user's designation
 * and full name, and binds the grid to Permit.GetPermitDetails; paging calls it again. Clicking a
 * row's view link records the row through ApplicationStatus and redirects with that row's ID as
 * the pID query value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using PresentationLayer.Admin.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using System.Data;
using System.Data.OleDb;

namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Only the first request checks the session; postbacks go straight to the event
                // handlers.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                NewPermit pp = new NewPermit();
                UserDetails ud = new UserDetails();
                AUSer au = new AUSer();
                BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                this.gvPermit.DataSource = p.GetPermitDetails();
                this.gvPermit.DataBind();
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus a = new ApplicationStatus();
            // The link's NamingContainer is its GridViewRow, so FindControl finds the lblID of the
            // clicked row only.
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lbl1 = (Label)row.FindControl("lblID");
            a.Application_No = int.Parse(lbl1.Text);
            a.EmployeeUpdateComments(a);
            Response.Redirect("ViewPermit.aspx?pID=" + Utility.GetEncryptedData(lbl1.Text));
        }

        #region "Gridview Paging"
        /// <summary>
        /// The grid keeps no data between requests, so each page change fetches and binds the whole
        /// list again before the new index shows.
        /// </summary>
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
            gvPermit.PageIndex = e.NewPageIndex;
            gvPermit.DataSource = p.GetPermitDetails();
            gvPermit.DataBind();
        }
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if ((e.Row.RowType == DataControlRowType.DataRow))
            {
                // Assumes the fifth cell holds text Convert.ToDateTime can parse under the current
                // culture; only the short date form is shown, without the time.
                TableCell dt = e.Row.Cells[4];
                dt.Text = Convert.ToDateTime(dt.Text).ToShortDateString();
            }
        }
        #endregion
        #region "Master Parameters"
        /// <summary>
        /// Gives a typed view of the master page so lbl_User can be set; the cast throws if the
        /// page has another master.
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
