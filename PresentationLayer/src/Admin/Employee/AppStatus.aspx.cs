/*
 * Lists the permit applications waiting on the signed-in officer, picked by a status query value
 * that is compared after decoding: "incoming" binds every permit found and "dsecnt" binds only
 * those at "Fee Paid". Page_Load checks the session's Designation. On first load it then expires
 * this employee's finished assignment hand-overs and chooses which permit list to fetch from the
 * employee's assignment record. The decoded status is kept in astatus on every request, so the
 * paging and cancel handlers, which run after Page_Load, reuse it. Row links open the comment
 * view, and DSE officers also see grid column 8.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Transporter;
using System.Web.Services;
using System.Web.UI.DataVisualization.Charting;
using Newtonsoft.Json;

namespace PresentationLayer.Admin.Employee
{
    public partial class AppStatus : System.Web.UI.Page
    {
        /// <summary>
        /// Decoded status query value, compared against "incoming" and "dsecnt" when binding and
        /// paging, and carried into the reload after a cancellation.
        /// </summary>
        public string astatus;
        /// <summary>
        /// Typed access to the master page so the user name label can be set; `as` yields null if
        /// the page runs under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return base.Master as Default1_custom;
            }
        }
        static Predicate<NewPermit> fd = null;

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing value, or one that Utility.DecodeFrom64 throws on, sends the user to
                // Dashboard.aspx.
                if (!String.IsNullOrEmpty(Request.QueryString["status"]))
                {
                    astatus = Utility.DecodeFrom64(Request.QueryString["status"]);
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch
            {
                
                Response.Redirect("Dashboard.aspx");
                
            }
            // Everything below runs on first load only; postbacks rely on the grid's view state
            // and the event handlers.
            if (!Page.IsPostBack)
            {
                // A missing Designation means there is no login session, so the user goes to the
                // start page; Redirect ends the request, so the ToString calls below never see
                // null.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");

                }
                // Weighbridge and Police users get the search page, and any designation outside
                // the eight approving roles listed next goes back to the dashboard.
                if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
                {
                    Response.Redirect("SearchPermit.aspx");
                }
                if (Session["Designation"].ToString() != "ALC" && Session["Designation"].ToString() != "ALE" && Session["Designation"].ToString() != "DSE" && Session["Designation"].ToString() != "DPS" && Session["Designation"].ToString() != "PS" && Session["Designation"].ToString() != "DM" && Session["Designation"].ToString() != "Minister" && Session["Designation"].ToString() != "Senior Engineer")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // Index 8 follows the column order in the markup; that column is shown only to
                // DSE.
                if (Session["Designation"].ToString() == "DSE")
                {
                    gvPermit.Columns[8].Visible = true;
                }
                else
                {
                    gvPermit.Columns[8].Visible = false;
                }
                // Records the employee's latest activity through UpdateTime before any data is
                // loaded.
                UserDetails objUser = new UserDetails();
                objUser.Emp_Details_ID = int.Parse(Session["EID"].ToString());
                objUser.UpdateTime(objUser);

                NewPermit objPermit = new NewPermit();
                UserDetails objUD = new UserDetails();
                AUSer objAU = new AUSer();
                string status = "";
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                objAU.GetAssign(int.Parse(Session["EID"].ToString()), "Active");
                objUD.GetAssignDetails(int.Parse(Session["EID"].ToString()));



                #region assigndelete
                // Expires hand-overs: each active assignment of this employee that IsValidDate
                // accepts is undone by removing the assigner's status code from the assignee's
                // designation list and then updating the assignment row.
                List<AUSer> listSur = objAU.GetAssignList(int.Parse(Session["EID"].ToString()), "Active");
                if (listSur != null)
                {
                    foreach (AUSer objAUser in listSur)
                    {
                        if (objAUser.IsValidDate(int.Parse(Session["EID"].ToString()), "Active"))
                        {
                            long aSNo = objAUser.SNO;
                            long aFrom = objAUser.Assign_From;
                            long aTo = objAUser.Assign_To;
                            UserDetails objAU1 = objUD.GetStatus(aFrom);
                            UserDetails objAU2 = objUD.GetStatus(aTo);
                            UserDetails objAU3 = objUD.GetAssignDetails(aTo);
                            long scode1 = objAU1.Status_Code;
                            long scode2 = objAU2.Status_Code;
                            string desigs = objAU3.Assign_Designation;
                            // Strips scode1 and one neighbouring comma from the comma-separated
                            // codes. With desigs "3,5" and code 5, hj is 2 and Remove(1, 2) leaves
                            // "3". With "5,3", hj is 0, Remove(-1, 2) throws
                            // ArgumentOutOfRangeException, and Remove(0, 2) leaves "3".
                            int hj = desigs.IndexOf(scode1.ToString());
                            if (hj != -1)
                            {

                                try
                                {
                                    desigs = desigs.Remove(hj - 1, 2);
                                }
                                catch
                                {
                                    desigs = desigs.Remove(hj, 2);
                                }
                            }
                            // If one code remains, the assignee's record goes through
                            // UpdateDelToDetails; with two or more, UpdateDelParToDetails stores
                            // the shortened list. The assigner's record is updated first in both
                            // cases.
                            string[] st_count = desigs.Split(',');
                            objUD.UpdateDelFromDetails(aFrom);

                            if (st_count.Length < 2)
                            {
                                objUD.UpdateDelToDetails(aTo);
                            }
                            else
                            {
                                objUD.Emp_Details_ID = aTo;
                                objUD.Assign_Designation = desigs;
                                objUD.UpdateDelParToDetails(objUD);
                            }
                            // Updates the assignment row by its serial number once both employee
                            // records have been changed.
                            objAU.UpdateDeleteAssignStatus(aSNo);
                        }
                    }
                }
                #endregion


                List<NewPermit> list = new List<NewPermit>();
                List<NewPermit> ls2 = new List<NewPermit>();
                // Source of the permit list: an active assignment uses the assigned designation
                // codes, and any other status uses the session's Status value. With no assignment
                // record, CheckPDetails_I is called with that same value.
                UserDetails objUS = objUD.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                if (objUS != null)
                {
                    status = objUS.Emp_Status;
                    if (status == "Active")
                        list = objPermit.CheckPDetails(objUS.Assign_Designation);
                    else if (status == "InActive")
                        list = objPermit.CheckPDetails(Session["Status"].ToString());
                    else
                        list = objPermit.CheckPDetails(Session["Status"].ToString());

                }
                else
                {
                    list = objPermit.CheckPDetails_I(Session["Status"].ToString());
                }
                // ls2 is the Fee Paid subset used for "dsecnt"; any other astatus value leaves the
                // grid unbound.
                ls2 = list.FindAll(p => p.Status == "Fee Paid");
                if (astatus == "incoming")
                {
                    gvPermit.DataSource = list;
                    gvPermit.DataBind();
                }
                if (astatus == "dsecnt")
                {
                    gvPermit.DataSource = ls2;
                    gvPermit.DataBind();
                }
            }

        }

        

        #endregion


        #region Methods

        #endregion


        /// <summary>
        /// Reads the application number from the row's lblID label and calls EmployeeUpdateComments
        /// for it. It then opens ViewComments.aspx with the number passed through
        /// Utility.GetEncryptedData.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus objApp = new ApplicationStatus();
            GridViewRow grvr = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblT = (Label)grvr.FindControl("lblID");
            objApp.Application_No = int.Parse(lblT.Text);
            objApp.EmployeeUpdateComments(objApp);
            Response.Redirect("ViewComments.aspx?pID=" + Utility.GetEncryptedData(lblT.Text));

        }
        /// <summary>
        /// Cancels a row's application. The row's lnkView text serves as the permit application
        /// number for UpdateInvoice_Cancel1, and the lblID number gets a "Cancelled Application"
        /// comment from DSE.
        /// </summary>
        protected void lnkView1_Click(object sender, EventArgs e)
        {
            NewPermit objNP = new NewPermit();
            ApplicationStatus comm = new ApplicationStatus();
            GridViewRow grvr = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton lnkview = (LinkButton)grvr.FindControl("lnkView");
            Label lblT = (Label)grvr.FindControl("lblID");
            objNP.Permit_Application_No = lnkview.Text;
            objNP.UpdateInvoice_Cancel1(objNP);
            comm.Application_No = long.Parse(lblT.Text);
            comm.Status = "Cancelled Application";
            comm.Comments_From = "DSE";
            // The direct cast needs EID stored in the session as a boxed long; any other stored
            // type throws InvalidCastException.
            comm.AuditBy = (long)Session["EID"];
            comm.UpdateComments(comm);
            // Reloads the page with the same status so that Page_Load fetches and binds the list
            // again.
            Response.Redirect("AppStatus.aspx?status=" + Utility.GetEncryptedData(astatus));
        }

        /// <summary>
        /// For data rows whose third cell reads "others" in any letter case, replaces the cell with
        /// the permit's cargo details. The details are HTML-encoded because cell text is rendered
        /// as-is. Any failure, such as an unparsable lblID, is ignored and the cell keeps its text.
        /// </summary>
        protected void InbRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            NewPermit objPermit = new NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string pID = ((Label)e.Row.FindControl("lblID")).Text;
                    TableCell catagory = e.Row.Cells[2];

                    if (catagory.Text.ToLower() == "others")
                    {
                        NewPermit objP1 = objPermit.GePDetails((long.Parse(pID)));
                        catagory.Text = System.Web.HttpUtility.HtmlEncode(objP1.Cargo_Details);
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Paging cannot reuse Page_Load's list, so it repeats the same source choice and rebinds.
        /// For "dsecnt" the fresh list is then narrowed to Fee Paid rows and bound again, so
        /// PageIndex applies to the filtered list.
        /// </summary>
        protected void gvPermit_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            string status = "";
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit objPermit = new NewPermit();
            UserDetails objUD = new UserDetails();
            UserDetails objUS = objUD.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            if (objUS != null)
            {
                status = objUS.Emp_Status;
                if (status == "Active")
                {
                    gvPermit.DataSource = objPermit.CheckPDetails(objUS.Assign_Designation);
                    gvPermit.DataBind();
                }
                else if (status == "InActive")
                {
                    gvPermit.DataSource = objPermit.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
                else
                {
                    gvPermit.DataSource = objPermit.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
            }
            else
            {
                gvPermit.DataSource = objPermit.CheckPDetails_I(Session["Status"].ToString());
                gvPermit.DataBind();
            }
            if (astatus == "dsecnt")
            {
                // The cast holds because every CheckPDetails variant above is assigned to a
                // List<NewPermit> in Page_Load.
                gvPermit.DataSource = ((List<NewPermit>)gvPermit.DataSource).FindAll(p => p.Status == "Fee Paid");
                gvPermit.DataBind();
            }
        }
    }
}
