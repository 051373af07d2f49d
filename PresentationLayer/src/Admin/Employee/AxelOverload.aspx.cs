/*
 * Lists the OverloadAxel records in a paged grid and sends a clicked row's link text, encrypted,
 * to UpdateAxelOverload.aspx as aID. The row-binding handler shows the two numeric columns with
 * group separators.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class AxelOverload : System.Web.UI.Page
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
            // Redirecting without a session Designation ends the response at this line.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // The grid is bound only on the first request; paging rebinds it on its own.
            if (!Page.IsPostBack)
            {
                BusinessLayer.BusinessEntities.Admin.OverloadAxel objAxel = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                gvAxel.DataSource = objAxel.GetOverloadAxel();
                gvAxel.DataBind();


            }
        }
        /// <summary>
        /// The value passed on is the link button's own text, encrypted with
        /// Utility.GetEncryptedData.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            //Retrieve the GridView row indentified by NamingContainer of the clicked LinkButton control.
            GridViewRow gvRow = (GridViewRow)((LinkButton)sender).NamingContainer;
            //Retrieve value from searched GridView row
            LinkButton lblCR = (LinkButton)gvRow.FindControl("lnkView");
            //Redirect to the desired page using the retrieved value as a a query string

            Response.Redirect("UpdateAxelOverload.aspx?aID=" + BusinessLayer.Common.Utility.GetEncryptedData(lblCR.Text));
        }

        /// <summary>
        /// The full list is fetched again for each page change, and PageIndex is set before
        /// binding.
        /// </summary>
        protected void gvAxel_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvAxel.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.OverloadAxel objAxel = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
            gvAxel.DataSource = objAxel.GetOverloadAxel();
            gvAxel.DataBind();

        }

        /// <summary>
        /// Cells 1 and 2 are parsed as integers and rewritten with the n0 format, so 12000 shows as
        /// 12,000 under a culture with comma grouping. Text that is not an integer, such as
        /// &amp;nbsp; for an empty value, makes int.Parse throw.
        /// </summary>
        protected void axelRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tclh = e.Row.Cells[1];

                int lh = int.Parse(tclh.Text);

                TableCell tcgvw = e.Row.Cells[2];
                int gvw = int.Parse(tcgvw.Text);

                tclh.Text = string.Format("{0:n0}", lh);
                tcgvw.Text = string.Format("{0:n0}", gvw);


            }
        }
    }
}
