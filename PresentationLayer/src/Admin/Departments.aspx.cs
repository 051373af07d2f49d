/*
 * Lists departments in the gvDept grid for a signed-in admin (Session AID set) and opens
 * UpdateDept.aspx for the row whose link is clicked. The grid is bound from
 * Department.GetDepartments on first load and again on every page change, because the DataSource
 * property is not kept between requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public partial class Departments : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                Department list = new Department();

                gvDept.DataSource = list.GetDepartments();
                gvDept.DataBind();
            }
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The clicked LinkButton sits in a grid row, so its NamingContainer is that row. The
            // text of that row's lnkView becomes the aID value, passed through
            // Utility.GetEncryptedData.
            GridViewRow gvRow = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton lblnk = (LinkButton)gvRow.FindControl("lnkView");
            Response.Redirect("UpdateDept.aspx?aID=" + Utility.GetEncryptedData(lblnk.Text));
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            gvDept.PageIndex = e.NewPageIndex;
            Department list = new Department();

            gvDept.DataSource = list.GetDepartments();
            gvDept.DataBind();

        }


        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
