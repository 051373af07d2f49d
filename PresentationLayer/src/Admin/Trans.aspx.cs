/*
 * Lists active transporter registrations from GetTrans_Active in gvDept and queries them again for
 * each grid page. Both Alert helpers register a browser alert script on a given page.
 */
using BusinessLayer.BusinessEntities.Transporter;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin
{
    public partial class Trans : System.Web.UI.Page
    {
        Registration reg = new Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session check and first binding happen on the initial request only; later
            // rebinds come from gvDept_PageIndexChanging.
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");

                }
                gvDept.DataSource = reg.GetTrans_Active();
                gvDept.DataBind();

            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = reg.GetTrans_Active();
            gvDept.DataBind();

        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Trans.aspx");
        }
        #region Alerts

        public void Alert(Page page, string message)
        {
            // The message is placed inside single quotes as given, so it must contain no unescaped
            // single quote; after the alert the browser goes to SetupDesignation.aspx.
            String script = "alert('" + message + "');window.location='SetupDesignation.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(Page page, string message)
        {
            String script = "alert('" + message + "');";
            // Both helpers use the key "ALPS", so on one page only the first script registered
            // with that key is emitted.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
