/*
 * Shows records from OverloadGVM.GetOverloadGVM in a paged grid to sessions holding an admin ID.
 * The grid is rebound from the business layer on first load and on each page change. Row binding
 * reformats two numeric columns, and a row's link opens the edit page with an encrypted ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using System.Data;
using BusinessLayer.Common;
using System.Net.Mail;

namespace PresentationLayer.Admin
{
    public class GVMOverload : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected GridView gvAxel;

        public Default1_admin Master
        {
            get { return (Default1_admin)this.Page.Master; }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an AID in session, the user is redirected before any data is loaded.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Binds only on the first request; paging rebinds itself.
            if (!this.Page.IsPostBack)
            {
                OverloadGVM objAdmin = new OverloadGVM();
              
                    gvAxel.DataSource = objAdmin.GetOverloadGVM();
                    gvAxel.DataBind();
            }
        }


        protected void lnkView_Click(object sender, EventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton AID = (LinkButton)row.FindControl("lnkView");
            // The link's text is the record ID, encrypted before it goes into the query string.
            Response.Redirect("UpdateGVMOverload.aspx?aID=" + Utility.GetEncryptedData(AID.Text));
        }

  

        protected void gvAxel_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // PageIndex is set before rebinding so the grid shows the requested page.
            gvAxel.PageIndex = e.NewPageIndex;

            OverloadGVM objAdmin = new OverloadGVM();
            gvAxel.DataSource = objAdmin.GetOverloadGVM();
            gvAxel.DataBind();
        }

        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            { 
                TableCell cellConfigOne = e.Row.Cells[1];
                // Int32.Parse throws on empty or non-numeric text, so columns 1 and 2 must hold
                // integers.
                int valConfigOne = Int32.Parse(cellConfigOne.Text);

                TableCell cellConfigTwo = e.Row.Cells[2];
                int valConfigTwo = Int32.Parse(cellConfigTwo.Text);

                // The n0 format adds group separators and no decimals, e.g. 12500 becomes 12,500
                // under en-US.
                cellConfigOne.Text = String.Format("{0:n0}", valConfigOne);
                cellConfigTwo.Text = String.Format("{0:n0}", valConfigTwo);

            }
        }
    }
       
}
