/*
 * Lists OverloadGVM records in a pageable grid for a signed-in session and formats two numeric
 * columns with group separators as each row binds. Page_Load binds only on the first request.
 * Paging re-queries and rebinds, so the row formatting runs again for the new page. A row link's
 * own text is encrypted and passed on as aID.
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
    public class GVMOverload : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected GridView gvAxel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!Page.IsPostBack)
            {

                OverloadGVM objAxel = new OverloadGVM();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                gvAxel.DataSource = objAxel.GetOverloadGVM();
                gvAxel.DataBind();
            }
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            GridViewRow row = (GridViewRow)(((LinkButton)sender).NamingContainer);
            LinkButton lnk = (LinkButton)row.FindControl("lnkView");
          // The link's displayed text is the value that is encrypted into aID for
          // UpdateGVMOverload.aspx.
          Response.Redirect("UpdateGVMOverload.aspx?aID=" + Utility.GetEncryptedData(lnk.Text));
        }
        protected void gvAxel_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvAxel.PageIndex = e.NewPageIndex;
            OverloadGVM objAxel = new OverloadGVM();

            gvAxel.DataSource = objAxel.GetOverloadGVM();
            gvAxel.DataBind();
        }

        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows hold numbers, so header, footer and pager rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cellFase = e.Row.Cells[1];
                // Int32.Parse throws on empty, non-numeric or already-formatted text, so columns 1
                // and 2 must bind plain integers.
                int valueFase = Int32.Parse(cellFase.Text);

                TableCell cellFasc = e.Row.Cells[2];
                int valueFasc = Int32.Parse(cellFasc.Text);

                // The n0 format adds group separators and no decimals; for example, 12500 becomes
                // 12,500 under an English culture.
                cellFase.Text = String.Format("{0:n0}", valueFase);
                cellFasc.Text = String.Format("{0:n0}", valueFasc);
            }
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
