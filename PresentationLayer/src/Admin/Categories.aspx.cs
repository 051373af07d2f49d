/*
 * Lists categories from GetCategoryDetails in a grid bound in code, refetching on each page
 * change. A row's link opens UpdateCategory.aspx with the row's lblSNo text, encrypted by
 * GetEncryptedData, as cID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin;

public class Categories : System.Web.UI.Page
{
    protected global::System.Web.UI.UpdatePanel upRegister;

    protected global::System.Web.UI.WebControls.GridView gvCat;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an AID session value the visitor is sent to the start page and the request ends.
        if ((Session["AID"] == null))
        {
            Response.Redirect("~/Default.aspx");
        }

        if ((Page.IsPostBack == false))
        {
            BusinessLayer.BusinessEntities.Admin.CategoryDetails category = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            this.gvCat.DataSource = category.GetCategoryDetails();
            this.gvCat.DataBind();
        }
    }

    protected void lnkView_Click(object sender, EventArgs e)
    {
        GridViewRow row = ((GridViewRow)(((LinkButton)(sender)).NamingContainer));
        Label id = ((Label)(row.FindControl("lblSNo")));
        Response.Redirect(("UpdateCategory.aspx?cID=" 
                        + BusinessLayer.Common.Utility.GetEncryptedData(id.Text)));
    }

    protected void gvCat_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid is bound in code, so a page change refetches the categories and binds again at
        // the new index.
        this.gvCat.PageIndex = e.NewPageIndex;
        BusinessLayer.BusinessEntities.Admin.CategoryDetails categories = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
        this.gvCat.DataSource = categories.GetCategoryDetails();
        this.gvCat.DataBind();
    }

    public Default1_admin Master
    {
        get
        {
            return ((Default1_admin)(base.Master));
        }
    }
}
