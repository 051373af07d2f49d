/*
 * Admin listing of permit applications in a paged grid loaded from NewPermit.GetATPDetails.
 * Clicking View on a row records the view through ApplicationStatus.ViewStatus, then redirects to
 * ViewPermit.aspx with that row's id encrypted in the query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public partial class AllApplicants : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                NewPermit np = new NewPermit();
                gvPermit.DataSource = np.GetATPDetails();
                gvPermit.DataBind();
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus astatus = new ApplicationStatus();
            // The link's naming container is its grid row, so FindControl finds that row's lblID
            // label.
            GridViewRow grr = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lbl = (Label)grr.FindControl("lblID");
            // The label text must parse as an integer; the status call happens before the
            // redirect.
            astatus.ViewStatus(int.Parse(lbl.Text));
            Response.Redirect("ViewPermit.aspx?pID=" + Utility.GetEncryptedData(lbl.Text));
           
        }
        protected void gvPermit_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // The grid does not keep its data source across postbacks, so each page change
            // re-queries and rebinds.
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit np = new NewPermit();
            gvPermit.DataSource = np.GetATPDetails();
            gvPermit.DataBind();       
        }
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }
      
    }
}
