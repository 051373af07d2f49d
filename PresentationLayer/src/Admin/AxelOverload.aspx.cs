/*
 * Lists overload axle records in a grid bound in code, with paging that refetches the data. A
 * row's link sends the admin to UpdateAxelOverload.aspx, passing the link's own text through
 * GetEncryptedData as aID. Row binding adds thousands separators to two numeric columns.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin;

public class AxelOverload : System.Web.UI.Page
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
            BusinessLayer.BusinessEntities.Admin.OverloadAxel axel = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
            this.gvAxel.DataSource = axel.GetOverloadAxel();
            this.gvAxel.DataBind();
        }
    }

    protected void lnkView_Click(object sender, EventArgs e)
    {
        GridViewRow row = ((GridViewRow)(((LinkButton)(sender)).NamingContainer));
        LinkButton id = ((LinkButton)(row.FindControl("lnkView")));
        // The value passed is the text shown on the clicked row's lnkView link.
        Response.Redirect(("UpdateAxelOverload.aspx?aID=" 
                        + BusinessLayer.Common.Utility.GetEncryptedData(id.Text)));
    }

    protected void gvAxel_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid is bound in code, so a page change has to refetch the records and bind again.
        this.gvAxel.PageIndex = e.NewPageIndex;
        BusinessLayer.BusinessEntities.Admin.OverloadAxel axel = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
        this.gvAxel.DataSource = axel.GetOverloadAxel();
        this.gvAxel.DataBind();
    }

    protected void axelRowDataBound(object sender, GridViewRowEventArgs e)
    {
        if ((e.Row.RowType == DataControlRowType.DataRow))
        {
            // Cells 1 and 2 must hold plain integer text or int.Parse throws. "{0:n0}" then groups
            // digits using the current culture, so 12000 becomes "12,000" under en-US.
            TableCell FAllowed = e.Row.Cells[1];
            int fAllowed = int.Parse(FAllowed.Text);
            TableCell TAllowed = e.Row.Cells[2];
            int tAllowed = int.Parse(TAllowed.Text);
            FAllowed.Text = string.Format("{0:n0}", fAllowed);
            TAllowed.Text = string.Format("{0:n0}", tAllowed);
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
