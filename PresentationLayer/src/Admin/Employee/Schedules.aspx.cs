/*
 * Lists the travel schedules of one permit application and links each row to UpdateSchedule.
 * Page_Load turns away visitors without a Designation and sends Weighbridge and Police users to
 * Dashboard1.aspx, refreshes the activity time, and decodes pID from the query string on every
 * request, since paging and the edit link need it on postbacks too. On first load it finds the
 * application number for pID, builds the breadcrumb links and binds that application's schedules.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using AjaxControlToolkit;

namespace PresentationLayer.Admin.Employee
{
    public class Schedules : System.Web.UI.Page
    {
        /// <summary>
        /// Set only from the query string; it stays 0 when pID is absent.
        /// </summary>
        public long pID;
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected Label lblview;
        protected Label lblschs;
        protected GridView gvDept;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
            {
                Response.Redirect("Dashboard1.aspx");
            }
            UserDetails objam = new UserDetails();
            objam.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            objam.UpdateTime(objam);
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Schedule obja = new Schedule();
                Schedule result = obja.GetAppNo(int.Parse(pID.ToString()));

                // When no application matches pID, the breadcrumbs and grid are left empty.
                if (result != null)
                {
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblschs.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='Schedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Schedules</a>";
                    obja.Application_No = result.Application_No;
                    gvDept.DataSource = obja.GetSchedules();
                    gvDept.DataBind();
                }
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            GridViewRow row = (GridViewRow)lb.NamingContainer;
            Label lblSNo = (Label)row.FindControl("lblSNo");
            // The row's lblSNo text is the schedule id; it and pID go out encoded with
            // GetEncryptedData, and UpdateSchedule reads them back as sid and pID through
            // DecodeFrom64.
            Response.Redirect("UpdateSchedule.aspx?sid=" + Utility.GetEncryptedData(lblSNo.Text) + "&pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell f = e.Row.Cells[2];
                // Column 2 must hold text Convert.ToDateTime can parse; it is rewritten in the
                // current culture's short date form, and other text throws.
                f.Text = Convert.ToDateTime(f.Text).ToShortDateString();
            }
        }
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            Schedule objroute = new Schedule();
            // The lookup is repeated because only the grid's view state, not the query results,
            // survives between requests.
            Schedule result = objroute.GetAppNo(int.Parse(pID.ToString()));
            if (result != null)
            {
                objroute.Application_No = result.Application_No;
                gvDept.DataSource = objroute.GetSchedules();
                gvDept.DataBind();
            }
        }
        public Default1_custom Master
        {
            get
            {
                return ((Default1_custom)base.Master);
            }
        }
    }
}
