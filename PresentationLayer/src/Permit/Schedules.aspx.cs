/*
 * Lists the travel schedules of one application for the transporter who owns it. Every request
 * checks the session, records activity, reads the application number from the pID query value, and
 * sends the user to Dashboard.aspx when the application belongs to another transporter. The first
 * load builds the breadcrumb links and binds gvDept through the schedule's application number, and
 * paging rebinds the same way. Dates in column 2 are shortened during binding, and the row link
 * opens UpdateSchedule.aspx for the chosen schedule.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using System.Data.SqlClient;
using PresentationLayer;




namespace PresentationLayer.Permit
{
    public partial class Schedules : System.Web.UI.Page
    {
       /// <summary>
       /// Set from the query string on every request, postbacks included, so that lnkView_Click and
       /// paging can use it. It stays 0 when pID is absent.
       /// </summary>
       public long pID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            BusinessLayer.BusinessEntities.Transporter.Registration empUser = new BusinessLayer.BusinessEntities.Transporter.Registration();
            empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // pID arrives in the encoded form that the links on this page build with
                // GetEncryptedData and is read back with DecodeFrom64. Text that is not a number
                // makes Convert.ToInt32 throw.
                pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            BusinessLayer.BusinessEntities.Transporter.NewPermit owner = new BusinessLayer.BusinessEntities.Transporter.NewPermit().GePDetails(pID);
            // An application that cannot be found passes this check. The page then shows no
            // breadcrumbs and no grid, because obj3 is null below.
            if (owner != null && owner.Transporter_ID.ToString() != Session["TID"].ToString())
            {
                Response.Redirect("Dashboard.aspx");
            }
            if (!Page.IsPostBack)
            {
                Master.lbl_User = Session["Contact"].ToString();
                BusinessLayer.BusinessEntities.Transporter.NewPermit obj1 = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                BusinessLayer.BusinessEntities.Transporter.Schedule obj7 = new BusinessLayer.BusinessEntities.Transporter.Schedule();
                BusinessLayer.BusinessEntities.Transporter.NewPermit obj3 = obj1.GePDetails(pID);
                BusinessLayer.BusinessEntities.Transporter.Schedule obj8 = obj7.GetAppNo((int)pID);
                if (obj3 != null)
                {
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblsches.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='Schedules.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Travel Schedules</a>";
                    // Schedules can be added until the permit is issued; after that, only the view
                    // and list links are shown.
                    if (obj3.Status != "Issued Permit")
                    {
                        lblsch.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PermitSchedule.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Add Travel Schedule</a>";
                    }
                    // GetSchedules reads the Application_No set on obj7, which is taken from the
                    // record that GetAppNo returns for pID.
                    obj7.Application_No = obj8.Application_No;
                    gvDept.DataSource = obj7.GetSchedules();
                    gvDept.DataBind();

                }
            }
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            // lblSNo in the clicked row holds the schedule number. pID is passed along so that the
            // next page can come back to this application.
            GridViewRow gridViewRow = ((LinkButton)sender).NamingContainer as GridViewRow;
            Label label1 = (Label)gridViewRow.FindControl("lblSNo");
            Response.Redirect("UpdateSchedule.aspx?sid=" + BusinessLayer.Common.Utility.GetEncryptedData(label1.Text) + "&pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Rewrites column 2 as a short date in the server's current culture, dropping the time.
        /// Cell text that is not a date makes Convert.ToDateTime throw.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cell = e.Row.Cells[2];
                cell.Text = Convert.ToDateTime(cell.Text).ToShortDateString();
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // After the page index changes, the grid is rebound with the same lookup as the first
            // load. This lookup does not check whether obj3 exists.
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Transporter.Schedule obj7 = new BusinessLayer.BusinessEntities.Transporter.Schedule();
            obj7.Application_No = obj7.GetAppNo((int)pID).Application_No;
            gvDept.DataSource = obj7.GetSchedules();
            gvDept.DataBind();
        }
        /// <summary>
        /// Typed access to the Default1 master page, used to set lbl_User.
        /// </summary>
        public new PresentationLayer.Default1 Master
        {
            get { return ((PresentationLayer.Default1)base.Master); }
        }
    }
}
