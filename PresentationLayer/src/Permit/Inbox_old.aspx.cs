/*
 * Shows the logged-in transporter's permit applications from NewPermit.GetTPDetails in a paged
 * grid, with no per-row rewriting or language switching. On first load, Page_Load checks the
 * Contact session value, refreshes the transporter's time through Registration.UpdateTime and
 * binds the grid. Paging rebinds the grid from the same query. Clicking a row's view link sends
 * the user to UpdatePermit or ViewPermit, depending on the application's status.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;

namespace PresentationLayer.Permit
{
    public partial class Inbox_old : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Contact"] == null)
            {
                // Response.Redirect ends the request, so a missing Contact never reaches the TID
                // reads below.
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                Registration Reg = new Registration();
                Reg.Transporter_ID = int.Parse(Session["TID"].ToString());
                Reg.UpdateTime(Reg);

                NewPermit Pnt = new NewPermit();
                Master.lbl_User = Session["Contact"].ToString();
                // TID is parsed from text for UpdateTime but unboxed as long here, so the session
                // must hold a long.
                gvPermit.DataSource = Pnt.GetTPDetails((long)Session["TID"]);
                gvPermit.DataBind();
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.ApplicationStatus obj = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
            long status = 5;
            GridViewRow oItem = (GridViewRow)((LinkButton)sender).NamingContainer;
            // The link's naming container is its grid row, which gives that row's lblID holding
            // the application number.
            Label lblID = (Label)oItem.FindControl("lblID");
            // status takes the Status_ID of the newly created obj, and EmployeeUpdateComments runs
            // only when that is 0.
            status = obj.Status_ID;
            obj.Application_No = int.Parse(lblID.Text);
            if (status == 0)
            {
                obj.EmployeeUpdateComments(obj);
            }

            BusinessLayer.BusinessEntities.Admin.ApplicationStatus StatusDetails = obj.ViewStatus(int.Parse(lblID.Text));

            string Status = "";
            if (StatusDetails != null)
            {
                Status = StatusDetails.Status;
            }
            // An exact "Applicant" status goes to UpdatePermit; anything else, including no status
            // record, goes to ViewPermit, with the number encrypted in pID.
            if (Status == "Applicant")
            {
                Response.Redirect("UpdatePermit.aspx?pID=" + Utility.GetEncryptedData(lblID.Text));
            }
            else
            {
                Response.Redirect("ViewPermit.aspx?pID=" + Utility.GetEncryptedData(lblID.Text));
            }
        }

        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Set before rebinding; the data is queried again because DataSource is not kept
            // between requests.
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit Pnt = new NewPermit();
            gvPermit.DataSource = Pnt.GetTPDetails((long)Session["TID"]);
            gvPermit.DataBind();
        }
        /// <summary>
        /// Typed master page access, used to set lbl_User.
        /// </summary>
        public Default1 Master
        {
            get
            {
                return (Default1)this.Page.Master;
            }
        }
    }
}
