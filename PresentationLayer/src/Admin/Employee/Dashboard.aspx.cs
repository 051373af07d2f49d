/*
 * Code-behind for an employee dashboard page that lists permit applications and shows summary
 * counts. Page_Load checks the session and sends some designations to other pages. It then sets
 * the Resend Control No button's visibility from screen rights. On the first request it also
 * clears out assignment records flagged by the business layer and binds the permit grid from the
 * employee's assignment data. Paging rebinds the grid with the same selection rules, and the row
 * handlers act on the clicked application and then redirect.
 */
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard : System.Web.UI.Page
    {
        BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Admin.ApplicationStatus aps =
           new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
        BusinessLayer.BusinessEntities.Transporter.Registration reg =
         new BusinessLayer.BusinessEntities.Transporter.Registration();
        /// <summary>
        /// Used as the status parameter, encrypted, in the redirect after a cancellation.
        /// </summary>
        public string astatus = "incoming";
        /// <summary>
        /// TRAC and WCC hold counts formatted with "N0", so a count of 1234 becomes "1,234" in the
        /// current culture's grouping.
        /// </summary>
        public string TRAC = string.Empty;
        public string WCC = string.Empty;
        public string Desig = string.Empty;
        public string DesigC = string.Empty;
        /// <summary>
        /// TransC is filled on the first request with the seven C counts, each in double quotes and
        /// separated by ", ", in the order C1 to C7.
        /// </summary>
        public string Trans = string.Empty;
        public string TransC = string.Empty;
        public long TRAC1, WCC1, D1, D2, D3, D4, D5, D6, D7, D8;
        public long C1, C2, C3, C4, C5, C6, C7;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so the Session reads below are
            // not reached without a designation.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if ((Session["Designation"].ToString() == "Weighbridge") || (Session["Designation"].ToString() == "Police"))
            {
                Response.Redirect("SearchPermit.aspx");
            }
            // Rights are resolved in two steps: GetScreen_EMP_Trans gives the module code for the
            // role, then GetScreen looks up the "Resend Control No" screen within that module.
            BusinessLayer.BusinessEntities.Admin.ARights r = new BusinessLayer.BusinessEntities.Admin.ARights();
            string rcode = string.Empty, mcode1 = string.Empty;
            rcode = Session["RCODE"].ToString();
            BusinessLayer.BusinessEntities.Admin.ARights objs4 = r.GetScreen_EMP_Trans(rcode);
            if (objs4 != null)
                mcode1 = objs4.MCode;

            // The button starts hidden on every request and is shown only when a rights record
            // exists and at least one of Add, Update, Delete or View is not "N".
            btnControl.Visible = false;
            BusinessLayer.BusinessEntities.Admin.ARights objs45 = r.GetScreen(rcode, mcode1, "Resend Control No");
            if (objs45 != null)
            {
                if (objs45.Add != "N" || objs45.Update != "N" || objs45.Delete != "N" || objs45.View != "N")
                {
                    btnControl.Visible = true;
                }
            }   
         
            string d1 = Session["Designation"].ToString(); 

            if (d1 == "DSE")
            {
                Response.Redirect("Dashboard_DSE.aspx");
                gvPermit.Columns[8].Visible = true;
            }
            else
                gvPermit.Columns[8].Visible = false;

            try
            {
                // TRAC starts at "0" on every request and is overwritten with the grid's row count
                // only on the first request.
                TRAC1 = 0;
                TRAC = TRAC1.ToString("N0");

                // WCC is the number of records GetControl returns, or 0 when it returns null; any
                // exception here is written into the response rather than stopping the page.
                List<NewPermit> listP3 = np.GetControl();
                if (listP3 != null)
                    WCC1 = listP3.Count;
                WCC = WCC1.ToString("N0");
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }

            if (!Page.IsPostBack)
            {
                // First request only: the employee's record is updated through UpdateTime, keyed
                // by the EID held in the session.
                UserDetails ua = new UserDetails();
                ua.Emp_Details_ID = int.Parse(Session["EID"].ToString());
                ua.UpdateTime(ua);

                NewPermit wp = new NewPermit();
                UserDetails ad = new UserDetails();
                BusinessLayer.BusinessEntities.Employee.AUSer ua1 = new BusinessLayer.BusinessEntities.Employee.AUSer();
                
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                ua1.GetAssign(int.Parse(Session["EID"].ToString()), "Active");
                ad.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                // check the from and to dates and reset               
                List<BusinessLayer.BusinessEntities.Employee.AUSer> assignList111 = ua1.GetAssignList_Admin("Active");
                if (assignList111 != null)
                {
                    foreach (BusinessLayer.BusinessEntities.Employee.AUSer ss11 in assignList111)
                    {
                        // For each active assignment that IsValidDate_Admin accepts, the
                        // designation held by the "from" employee is removed from the "to"
                        // employee's comma-separated designation list.
                        if (ss11.IsValidDate_Admin("Active") == true)
                        {                            
                            long snos = ss11.SNO;
                            long lfrom = ss11.Assign_From;
                            long lto = ss11.Assign_To;

                            BusinessLayer.BusinessEntities.Employee.UserDetails objStatusF = ad.GetStatus(lfrom);
                            BusinessLayer.BusinessEntities.Employee.UserDetails objStatusT = ad.GetStatus(lto);
                            BusinessLayer.BusinessEntities.Employee.UserDetails objuAssT = ad.GetAssignDetails(lto);

                            long dsa = objStatusF.Status_Code;
                            long dsaT = objStatusT.Status_Code;

                            // to
                            string assD1 = objuAssT.Assign_Designation;
                            string desig = "";
                            // Example: Assign_Designation "4,7,9" with a from status code of 7
                            // leaves desig as "4,9". Entries are compared as strings, so only
                            // exact text matches are removed.
                            string[] mDesigT = assD1.Split(',');
                            for (int k = 0; k < mDesigT.Length; k++)
                            {
                                if (mDesigT[k].ToString() != dsa.ToString())
                                {
                                    if (string.IsNullOrEmpty(desig))
                                    {
                                        desig = mDesigT[k].ToString();
                                    }
                                    else
                                    {
                                        desig = desig + "," + mDesigT[k].ToString();
                                    }
                                }
                            }
                            //update from
                            string[] mDesig123 = desig.Split(',');

                            // With fewer than two designations left, the "to" record goes through
                            // UpdateDelToDetails. An empty desig still splits into one element, so
                            // it takes that path. Otherwise the trimmed list is written back with
                            // UpdateDelParToDetails.
                            ad.UpdateDelFromDetails(lfrom);
                            //update to
                            if (mDesig123.Length < 2)
                            {
                                ad.UpdateDelToDetails(lto);

                            }
                            else
                            {
                                ad.Emp_Details_ID = lto;
                                ad.Assign_Designation = desig;
                                ad.UpdateDelParToDetails(ad);
                            }
                            // The assignment's SNO is passed to UpdateDeleteAssignStatus after
                            // both employee records have been updated.
                            ua1.UpdateDeleteAssignStatus(snos);
                        }
                    }
                }

                List<NewPermit> val1 = new List<NewPermit>();
                List<NewPermit> val2 = new List<NewPermit>();
                List<NewPermit> val3 = new List<NewPermit>();

                // Grid source: an Active assignment record filters by its Assign_Designation list.
                // Any other Emp_Status filters by Session["Status"]. No record at all uses
                // CheckPDetails_I with Session["Status"]. gvPermit_PageIndexChanging repeats these
                // rules.
                BusinessLayer.BusinessEntities.Employee.UserDetails l = ad.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                if (l != null)
                {
                    d1 = l.Emp_Status;
                    if (l != null)
                    {
                        if (d1 == "Active")
                        {
                            val1 = wp.CheckPDetails(l.Assign_Designation);
                        }
                        else if (d1 == "InActive")
                        {
                            val1 = wp.CheckPDetails(Session["Status"].ToString());
                        }
                        else
                        {
                            val1 = wp.CheckPDetails(Session["Status"].ToString());
                        }
                    }
                
                }
                else
                {
                    val1 = wp.CheckPDetails_I(Session["Status"].ToString());                
                }
                gvPermit.DataSource = val1;
                gvPermit.DataBind();
                if (val1 != null)
                {
                    TRAC1 = val1.Count;
                    TRAC = TRAC1.ToString("N0");
                }

                // The round trip through ToShortDateString and DateTime.Parse removes the time of
                // day, so a load at 14:35 gives midnight of the same day in the current culture.
                DateTime dtt = DateTime.Now;
                string rrr = dtt.ToShortDateString();
                DateTime st = DateTime.Parse(rrr);

                // Each C field holds the GetAPPC count for that date and one status text.
                C1 = wp.GetAPPC(st, "Approved for Payment");
                C2 = wp.GetAPPC(st, "Waiting for Control No");
                C3 = wp.GetAPPC(st, "Fee Paid");
                C4 = wp.GetAPPC(st, "Issued Permit");
                C5 = wp.GetAPPC(st, "Invoice Expired");
                C6 = wp.GetAPPC(st, "Deleted");
                C7 = wp.GetAPPC(st, "Cancelled");
                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
        }

        /// <summary>
        /// Typed access to the master page so lbl_User can be set. The cast throws
        /// InvalidCastException if the page uses a master of another type.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)(base.Master); }
        }


        /// <summary>
        /// Reads the application number from the clicked row's lblID label and calls
        /// EmployeeUpdateComments with it. It then opens ViewComments with that number encrypted in
        /// the query string. int.Parse throws if the label is not a whole number.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.ApplicationStatus objaett = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
            GridViewRow clickedRow = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label label = (Label)clickedRow.FindControl("lblID");
            objaett.Application_No = int.Parse(label.Text);
            objaett.EmployeeUpdateComments(objaett);
            Response.Redirect("ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(label.Text));
        }

        /// <summary>
        /// Cancels the clicked row's application. The lnkView link text is used as the permit
        /// application number for UpdateInvoice_Cancel1. A "Cancelled Application" comment from
        /// "DSE" is then recorded against the lblID number, and the user goes back to AppStatus.
        /// </summary>
        protected void lnkView1_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit objt = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Admin.ApplicationStatus objar = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();

            GridViewRow clickedRow = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton lnkbtn = (LinkButton)clickedRow.FindControl("lnkView");
            Label label = (Label)clickedRow.FindControl("lblID");
            objt.Permit_Application_No = lnkbtn.Text;
            objt.UpdateInvoice_Cancel1(objt);

            objar.Application_No = long.Parse(label.Text);
            objar.Status = "Cancelled Application";
            objar.Comments_From = "DSE";
            // Unboxing with (long) succeeds only if Session["EID"] holds a boxed long, unlike the
            // int.Parse of its string form used elsewhere.
            objar.AuditBy = (long)Session["EID"];
            objar.UpdateComments(objar);

            Response.Redirect("AppStatus.aspx?status=" + BusinessLayer.Common.Utility.GetEncryptedData(astatus));

        }

        /// <summary>
        /// For data rows whose third cell reads "others" in any letter case, the cell text is
        /// replaced with the permit's Cargo_Details, HTML-encoded because the cell's Text is
        /// rendered as markup. Any exception leaves the cell as it was.
        /// </summary>
        protected void InbRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit orderRoute = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string label = ((Label)e.Row.FindControl("lblID")).Text;
                    TableCell status = e.Row.Cells[2];
                    if (status.Text.ToLower() == "others")
                    {
                        NewPermit objPermit1 = orderRoute.GePDetails(long.Parse(label));
                        status.Text = System.Web.HttpUtility.HtmlEncode(objPermit1.Cargo_Details);
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// The grid's list is not kept between postbacks, so the new page index is set and the data
        /// is fetched again. The selection rules must stay the same as in Page_Load so every page
        /// comes from the same result set.
        /// </summary>
        protected void gvPermit_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            string desig1 = "";
            gvPermit.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Transporter.NewPermit wp = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Employee.UserDetails ad = new BusinessLayer.BusinessEntities.Employee.UserDetails();
            BusinessLayer.BusinessEntities.Employee.UserDetails l = ad.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            if (l != null)
            {
                desig1 = l.Emp_Status;
                if (desig1 == "Active")
                {
                    gvPermit.DataSource = wp.CheckPDetails(l.Assign_Designation);
                    gvPermit.DataBind();
                }
                else if (desig1 == "InActive")
                {
                    gvPermit.DataSource = wp.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
                else
                {
                    gvPermit.DataSource = wp.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
            }
            else
            {
                gvPermit.DataSource = wp.CheckPDetails_I(Session["Status"].ToString());
                gvPermit.DataBind();
            }
        }
        protected void btnTrans_Click(object sender, EventArgs e)
        {
            Response.Redirect("Trans.aspx");
        }

        protected void btnControl_Click(object sender, EventArgs e)
        {
            Response.Redirect("ContN.aspx");
        }
    }
}
