/*
 * Shows height records in a pageable grid for a signed-in session. Binding happens once on the
 * first request, and each page change fetches the full list again and rebinds at the chosen index.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;


namespace PresentationLayer.Admin.Employee
{
    public class Heights : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected GridView gvDept;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the response, so a missing designation never reaches the Session reads
            // that follow.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!Page.IsPostBack)
            {

                Tanesco_Height objT_Height = new Tanesco_Height();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                gvDept.DataSource = objT_Height.GetHeights();
                gvDept.DataBind();
            }
        }

        

        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The button's NamingContainer is its grid row, so FindControl searches only within
            // that row.
            GridViewRow row = (GridViewRow)(((LinkButton)sender).NamingContainer);
            LinkButton lnk = (LinkButton)row.FindControl("lnkView");
        }
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The index is set before DataBind so the grid shows that page of the freshly fetched
            // list.
            gvDept.PageIndex = e.NewPageIndex;
            Tanesco_Height objT_Height = new Tanesco_Height();

            gvDept.DataSource = objT_Height.GetHeights();
            gvDept.DataBind();
        }

       

        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
    }
}
