/*
 * Shows the list returned by PermitDays.GetDays in the paged gvDept grid. Users without a
 * Designation in the session are sent to the start page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using System.Net.Mail;

namespace PresentationLayer.Admin.Employee
{
    public partial class Days : System.Web.UI.Page
    {
        /// <summary>
        /// Typed access to the master page for the user name label; null under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return base.Master as Default1_custom;
            }
        }
        #region Events

        /// <summary>
        /// The session check runs on every request, but the grid is loaded only on first load, and
        /// postbacks keep it through view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");

            }
            if (!Page.IsPostBack)
            {
                PermitDays objPDays = new PermitDays();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                gvDept.DataSource = objPDays.GetDays();
                gvDept.DataBind();
            }
        }
        #endregion

        #region Methods

        #endregion
        protected void lnkView_Click(object sender, EventArgs e)
        {
            GridViewRow grvr = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton lnkV = (LinkButton)grvr.FindControl("lnkView");
        }
        /// <summary>
        /// Paging fetches the list from GetDays again instead of caching it, then binds the
        /// requested page.
        /// </summary>
        protected void gvDept_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            PermitDays objPDays = new PermitDays();
            gvDept.DataSource = objPDays.GetDays();
            gvDept.DataBind();
        }
    }
}
