/*
 * Shows the admin dashboard grid of transporter permit data. Page_Load sends a visitor with no AID
 * session value back to the start page. On first load it fills gvPermit from
 * NewPermit.GetTransView, and each page change binds that same source again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;


namespace PresentationLayer.Admin
{
    public partial class Dashboard1 : System.Web.UI.Page
    {

        #region "Properties "
        //To Set Manster Page
        public Default1_admin Master
        {
            // Casts the page's master to Default1_admin so that master's typed members can be
            // reached from this page.
            get { return ((Default1_admin)base.Master); }
        }
        #endregion

        /// <summary>
        /// Used by both the first-load bind and the paging handler; ASP.NET builds a new page
        /// object on each request, so this is a new instance every time.
        /// </summary>
        NewPermit np = new NewPermit();

        #region "Page Load Events"

        protected void Page_Load(object sender, EventArgs e)
        {
            // The one-argument Response.Redirect ends the request, so the grid is never bound for
            // a visitor without an AID.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!IsPostBack)
            {
                try
                {
                    Registration Tr = new Registration();
                    gvPermit.DataSource = np.GetTransView();
                    gvPermit.DataBind();
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
                           

            }

        }

        #endregion

        #region "Grid Events"

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        #endregion

        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data source between postbacks, so after the index changes it must
            // be given one again and rebound.
            gvPermit.PageIndex = e.NewPageIndex;
            gvPermit.DataSource = np.GetTransView();
            gvPermit.DataBind();
        }
    }

}
