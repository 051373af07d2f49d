/*
 * Lists employee users in a paged GridView for an admin session and opens the edit page for a
 * chosen row. Page_Load sends a request without Session["AID"] to the home page and binds the grid
 * only on first load. Paging calls ListofUsers again because a GridView does not keep its data
 * source across postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public class EmpUsers : System.Web.UI.Page
    {
        protected System.Web.UI.UpdatePanel upRegister;
        protected System.Web.UI.WebControls.GridView gvUser;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!this.Page.IsPostBack)
            {
                UserDetails u = new UserDetails();
                gvUser.DataSource = u.ListofUsers();
                gvUser.DataBind();
            }
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            // NamingContainer of the clicked LinkButton is its GridViewRow, so lblID comes from
            // the row that was clicked; its text goes through Utility.GetEncryptedData into the
            // eID value that UpdateEmp reads back.
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)row.FindControl("lblID");           
            Response.Redirect("UpdateEmp.aspx?eID=" + Utility.GetEncryptedData(lblID.Text));          
        }

        protected void gvUser_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvUser.PageIndex = e.NewPageIndex;
            UserDetails u = new UserDetails();
            gvUser.DataSource = u.ListofUsers();
            gvUser.DataBind();
        }

        #region public
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        #endregion
    }
}
