/*
 * Shows permit fee amounts from PermitAmount.GetFees in a paged grid for administrators, following
 * the same steps as the permit day list: no AID in session redirects to Default.aspx, the grid
 * binds on first load, and each page change refetches the fees and rebinds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public class Fees : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected GridView gvDept;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Later postbacks keep the rows in the grid's view state, so only the first request
            // queries the fees.
            if (this.Page.IsPostBack == false)
            {
                PermitAmount obja = new PermitAmount();
                gvDept.DataSource = obja.GetFees();
                gvDept.DataBind();
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            GridViewRow row = (GridViewRow)lb.NamingContainer;
            LinkButton lbl = (LinkButton)row.FindControl("lnkView");
        }
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            PermitAmount obja = new PermitAmount();
            gvDept.DataSource = obja.GetFees();
            gvDept.DataBind();
        }
        public Default1_admin Master
        {
            get
            {
                return ((Default1_admin)base.Master);
            }
        }
    }
}
