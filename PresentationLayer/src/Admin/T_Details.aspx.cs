/*
 * Shows admins a paged grid of transporters that can be filtered by a search term. Page_Load
 * requires an "AID" session value and binds the full list, while search, paging and the back link
 * build on the shared Reports instance and session state.
 */
namespace PresentationLayer.Admin
{
    using BusinessLayer;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class T_Details : Page
    {
        protected UpdatePanel upRegister;
        protected LinkButton lnkBackToReport;
        protected TextBox txtTransportersSearch;
        protected Button btnTransportersSearch;
        protected GridView GridVTransporterDetails;
        /// <summary>
        /// Shared by every handler that fills the grid.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();

        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            rpt.transporterSearchDetails(GridVTransporterDetails, txtTransportersSearch.Text);
        }

        protected void GridVTransporterDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridVTransporterDetails.PageIndex = e.NewPageIndex;
            // The page index is set first so that either rebind shows the new page, and the search
            // text decides between filtered results and the full list.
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
            // Expects "backurl" in session, and removes it before redirecting so it is used only
            // once.
            string url = Session["backurl"].ToString();
            Session.Remove("backurl");
            Response.Redirect(url);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Runs on postbacks too; the search handler runs after Page_Load, so its rebinding
            // replaces this list.
            GridVTransporterDetails.DataSource = rpt.TransporterList();
            GridVTransporterDetails.DataBind();
        }

        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
    }
}
