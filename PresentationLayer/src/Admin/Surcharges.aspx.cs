/*
 * Shows the records returned by GetSurcharges in the gvDept grid to an admin with Session["AID"]
 * set. The grid is bound on first load and rebound from a fresh call whenever the page index
 * changes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class Surcharges : System.Web.UI.Page
    {
        public Default1_admin Master
        {
            get { return base.Master as Default1_admin; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                this.Response.Redirect("~/Default.aspx");
            }
            // Postbacks rely on the grid's view state instead of fetching the data again.
            if (!IsPostBack)
            {
                Surcharge dept = new Surcharge();
                gvDept.DataSource = dept.GetSurcharges();
                gvDept.DataBind();
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            LinkButton lnk = (LinkButton)sender;
            GridViewRow row = (GridViewRow)lnk.NamingContainer;

            LinkButton lblname = (LinkButton)row.FindControl("lnkView");

        }
        /// <summary>
        /// Sets PageIndex before DataBind so the freshly fetched list is shown at the requested
        /// page.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            Surcharge dept = new Surcharge();
            gvDept.DataSource = dept.GetSurcharges();
            gvDept.DataBind();
        }
    }
}
