/*
 * Lists transporters in a paged grid for a logged-in user, with a text search and a link back to a
 * stored report URL. Each request also updates the user's activity time. Page_Load binds the full
 * list on every request, including postbacks. The search and paging handlers then replace that
 * binding with filtered results through the shared Reports helper.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using BusinessLayer;

namespace PresentationLayer.Admin.Employee
{
    public partial class T_Details : System.Web.UI.Page
    {
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        /// <summary>
        /// A new page object, and with it a new helper, exists for each request.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Requires Designation, EID and EFullName in session. Without Designation, the
            // redirect ends the response before they are read.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            BusinessLayer.BusinessEntities.Employee.UserDetails ObjActivity = new BusinessLayer.BusinessEntities.Employee.UserDetails();
            ObjActivity.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            ObjActivity.UpdateTime(ObjActivity);

            lbldesi.Text = Session["Designation"].ToString() + " - ";
            Master.lbl_User = Session["EFullName"].ToString();


            GridVTransporterDetails.DataSource = rpt.TransporterList();
            GridVTransporterDetails.DataBind();
        }

        protected void GridVTransporterDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridVTransporterDetails.PageIndex = e.NewPageIndex;
            // Paging keeps the search filter while the box holds text; the return skips the
            // unfiltered rebind below.
            if (!string.IsNullOrEmpty(txtTransportersSearch.Text))
            {
                rpt.transporterSearchDetails(GridVTransporterDetails, txtTransportersSearch.Text);
                return;
            }
            GridVTransporterDetails.DataSource = rpt.TransporterList();
            GridVTransporterDetails.DataBind();
        }

        protected void lnkBackToReport_Click(object sender, EventArgs e)
        {
            // Expects a backurl entry placed in session before this link is clicked.
            string BackURL = Session["backurl"].ToString();
            Response.Redirect(BackURL);
            Session.Remove("backurl");
        }




        /// <summary>
        /// Runs after Page_Load has bound the full list, so the search results take its place.
        /// </summary>
        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            rpt.transporterSearchDetails(GridVTransporterDetails, txtTransportersSearch.Text);
        }
        }
}
