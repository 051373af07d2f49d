/*
 * Lists CategoryDetails records in a paged grid and opens UpdateCategory.aspx for a clicked row,
 * passing its lblSNo label text encrypted as cID. Data is fetched on the first request and again
 * on each page change.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class Categories : System.Web.UI.Page
    {
        public new Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                // Without a session Designation the request is redirected and processing stops.
                Response.Redirect("~/Default.aspx");
            }

            // The first request sets the designation and user labels and binds the category list.
            if (!Page.IsPostBack)
            {
                BusinessLayer.BusinessEntities.Admin.CategoryDetails objCat = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                gvCat.DataSource = objCat.GetCategoryDetails();
                gvCat.DataBind();


            }
        }
        /// <summary>
        /// The lblSNo label text from the clicked row is encrypted before it goes into the query
        /// string.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            //Retrieve the GridView row indentified by NamingContainer of the clicked LinkButton control.
            GridViewRow gvRow = (GridViewRow)((LinkButton)sender).NamingContainer;
            //Retrieve value from searched GridView row
            Label lblCR = (Label)gvRow.FindControl("lblSNo");
            //Redirect to the desired page using the retrieved value as a a query string

            Response.Redirect("UpdateCategory.aspx?cID=" + BusinessLayer.Common.Utility.GetEncryptedData(lblCR.Text));
        }

        /// <summary>
        /// Each page change fetches the full category list again and binds it at the new page
        /// index.
        /// </summary>
        protected void gvCat_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvCat.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.CategoryDetails objCat = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            gvCat.DataSource = objCat.GetCategoryDetails();
            gvCat.DataBind();

        }
    }
}
