/*
 * Lists axle configurations from GetAxelDetails in a grid bound in code, refetching on each page
 * change. A row's link opens UpdateAxel.aspx with the row's lblSNo text, encrypted by
 * GetEncryptedData, as pID. Row binding formats column 4 with group separators.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin;

public class Axels : System.Web.UI.Page
{
    protected global::System.Web.UI.UpdatePanel upRegister;

    protected global::System.Web.UI.WebControls.GridView gvAxel;

    protected void Page_Load(object sender, EventArgs e)
    {
        if ((Session["AID"] == null))
        {
            Response.Redirect("~/Default.aspx");
        }

        if ((Page.IsPostBack == false))
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails axel = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
            this.gvAxel.DataSource = axel.GetAxelDetails();
            this.gvAxel.DataBind();
        }
    }

    protected void lnkView_Click(object sender, EventArgs e)
    {
        GridViewRow row = ((GridViewRow)(((LinkButton)(sender)).NamingContainer));
        // The value passed is the text of the clicked row's lblSNo label, found through the row
        // that contains the link.
        Label id = ((Label)(row.FindControl("lblSNo")));
        Response.Redirect(("UpdateAxel.aspx?pID=" 
                        + BusinessLayer.Common.Utility.GetEncryptedData(id.Text)));
    }

    protected void gvAxel_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid is bound in code, so each page change refetches all rows and binds again at the
        // new index.
        this.gvAxel.PageIndex = e.NewPageIndex;
        BusinessLayer.BusinessEntities.Admin.AxelDetails axel = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
        this.gvAxel.DataSource = axel.GetAxelDetails();
        this.gvAxel.DataBind();
    }

    protected void axelRowDataBound(object sender, GridViewRowEventArgs e)
    {
        if ((e.Row.RowType == DataControlRowType.DataRow))
        {
            // Cell 4 must hold plain integer text or int.Parse throws. It is then shown with group
            // separators, so 8000 becomes "8,000" under en-US.
            TableCell Allowed = e.Row.Cells[4];
            Allowed.Text = string.Format("{0:n0}", int.Parse(Allowed.Text));
        }
    }

    public Default1_admin Master
    {
        get
        {
            return ((Default1_admin)(base.Master));
        }
    }
}
