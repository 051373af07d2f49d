/*
 * Builds an employee dashboard of incoming and outgoing permit counts, plus, for DSE, the number
 * waiting at Fee Paid, shown both as labels and as slices of the chEmp chart. Every request checks
 * the session's Designation. On first load the page records activity, expires finished assignment
 * hand-overs, and fetches the incoming list with the same source choice AppStatus uses and the
 * outgoing list by designation. Non-zero counts become links to AppStatus.aspx or Outbox.aspx
 * carrying a status value through Utility.GetEncryptedData. Any exception in this work is written
 * into the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using System.Net.Mail;
using System.Web.UI.HtmlControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;
using iTextSharp.text.html.simpleparser;
using System.Web.UI.DataVisualization.Charting;

namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard_Old : System.Web.UI.Page
    {
        #region Properties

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
        static Predicate<NewPermit> ff = null;


        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included; Redirect ends the request, so the later
            // Session["Designation"].ToString() calls never see null.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");

            }
            if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
            {
                Response.Redirect("SearchPermit.aspx");
            }
            if (!Page.IsPostBack)
            {
                // Records the employee's latest activity through UpdateTime before any counting.
                UserDetails objUser = new UserDetails();
                objUser.Emp_Details_ID = int.Parse(Session["EID"].ToString());
                objUser.UpdateTime(objUser);

                try
                {
                    NewPermit objPermit = new NewPermit();
                    UserDetails objUD = new UserDetails();
                    AUSer objAU = new AUSer();
                    string status = "";
                    lbldesi.Text = Session["Designation"].ToString() + " - ";
                    Master.lbl_User = Session["EFullName"].ToString();
                    objAU.GetAssign(int.Parse(Session["EID"].ToString()), "Active");
                    objUD.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    #region assigndelete
                    // Hand-over expiry through the _Admin variants, which take no employee ID,
                    // unlike AppStatus. For each entry that IsValidDate_Admin accepts, the
                    // assigner's status code is removed from the assignee's designation list.
                    List<AUSer> listSur = objAU.GetAssignList_Admin("Active");
                    if (listSur != null)
                    {
                        foreach (AUSer objAUser in listSur)
                        {
                            if (objAUser.IsValidDate_Admin("Active"))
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
                                string desigs1 = "";
                                // Rebuilds the list without the entries equal to scode1: "3,5,7"
                                // with code 5 gives "3,7", while "5" gives "", which Split turns
                                // into a single empty entry.
                                string[] strArray=desigs.Split(',');
                                for (int i = 0; i < strArray.Length; i++)
                                {
                                    if (strArray[i].ToString() != scode1.ToString())
                                    {
                                        if (string.IsNullOrEmpty(desigs1))
                                            desigs1 = strArray[i].ToString();
                                        else
                                            desigs1 = desigs1 + "," + strArray[i].ToString();
                                    }
                                 
                                }

                                // Fewer than two entries sends the assignee through
                                // UpdateDelToDetails; otherwise UpdateDelParToDetails stores the
                                // shortened list. For example, "3,7" has two entries and takes the
                                // second path, while "" takes the first.
                                string[] st_count = desigs1.Split(',');
                                objUD.UpdateDelFromDetails(aFrom);

                                if (st_count.Length < 2)
                                {
                                    objUD.UpdateDelToDetails(aTo);
                                }
                                else
                                {
                                    objUD.Emp_Details_ID = aTo;
                                    objUD.Assign_Designation = desigs1;
                                    objUD.UpdateDelParToDetails(objUD);
                                }
                                objAU.UpdateDeleteAssignStatus(aSNo);
                            }
                        }
                    }
                    #endregion


                    List<NewPermit> list = new List<NewPermit>();
                    List<NewPermit> listout = new List<NewPermit>();
                    int icount = 0;
                    int ocount = 0;
                    int dsc = 0;

                    // An active assignment uses its designation codes and any other status uses
                    // the session's Status value; with no record, CheckPDetails_I is used.
                    UserDetails objUS = objUD.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (objUS != null)
                    {
                        status = objUS.Emp_Status;
                        if (status == "Active")
                        {
                            list = objPermit.CheckPDetails(objUS.Assign_Designation);
                        }
                        else if (status == "InActive")
                        {
                            list = objPermit.CheckPDetails(Session["Status"].ToString());
                        }
                        else
                        {
                            list = objPermit.CheckPDetails(Session["Status"].ToString());
                        }
                    }
                    else
                    {
                        list = objPermit.CheckPDetails_I(Session["Status"].ToString());
                    }
                    // Outgoing applications are looked up by the designation name, not by
                    // assignment codes.
                    listout = objPermit.OutboxPDetails(Session["Designation"].ToString());
                    // These null checks keep a count at zero when a lookup returns null.
                    if (list != null)
                    {
                        icount = list.Count();
                    }
                    if (listout != null)
                    {
                        ocount = listout.Count();
                    }
                    if (list != null)
                    {
                        // dsc counts the incoming rows at Fee Paid; it is shown only to DSE.
                        dsc = list.FindAll(p => p.Status == "Fee Paid").Count();
                    }

                    // Only the eight approving roles get counts; every other designation sees 0 in
                    // both labels.
                    if (
                        Session["Designation"].ToString() == "ALC" || Session["Designation"].ToString() == "ALE" ||
                        Session["Designation"].ToString() == "DSE" || Session["Designation"].ToString() == "DPS" ||
                        Session["Designation"].ToString() == "PS" || Session["Designation"].ToString() == "DM" ||
                        Session["Designation"].ToString() == "Minister" || Session["Designation"].ToString() == "Senior Engineer"
                        )
                    {
                        if (icount > 0)
                        {
                            // The label renders its Text as HTML, so the count becomes a white
                            // link that opens the matching list.
                            lblinc.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("incoming") + "'>" + icount + "</a>";
                        }
                        else
                        {
                            lblinc.Text = icount.ToString();
                        }
                        if (ocount > 0)
                        {
                            lblout.Text = "<a style='color:white;text-decoration:none;' href='Outbox.aspx?status=" + Utility.GetEncryptedData("outgoing") + "'>" + ocount + "</a>";
                        }
                        else
                        {
                            lblout.Text = ocount.ToString();
                        }
                    }
                    else
                    {
                        icount = 0;
                        ocount = 0;
                        lblinc.Text = icount.ToString();
                        lblout.Text = ocount.ToString();
                    }
                    // The Fee Paid count cell and its caption cell appear only for DSE.
                    if (Session["Designation"].ToString() == "DSE")
                    {
                        if (dsc > 0)
                        {
                            lblpi.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("dsecnt") + "'>" + dsc + "</a>";
                        }
                        else
                        {
                            lblpi.Text = dsc.ToString();
                        }
                        tddse.Visible = true;
                        lbltdwpi.Visible = true;
                    }
                    else
                    {
                        tddse.Visible = false;
                        lbltdwpi.Visible = false;
                    }
                    // Chart point 0 is incoming and point 1 is outgoing, and both must already
                    // exist in Series1 in the markup. A non-zero count sets the value and a
                    // #PERCENT{P1} label, which is the share of the total to one decimal place; a
                    // zero count hides the label. For example, icount 3 and ocount 1 show 75.0%
                    // and 25.0%.
                    double[] d = { (double)icount };
                    if (icount > 0)
                    {
                        chEmp.Series["Series1"].Points[0].YValues = d;
                        chEmp.Series["Series1"].Points[0].Label = "#PERCENT{P1}";
                    }
                    else
                    {
                        chEmp.Series["Series1"].Points[0].IsValueShownAsLabel = false;
                    }

                    chEmp.Series["Series1"].Points[0].Color = System.Drawing.Color.Blue;
                    double[] d1 = { (double)ocount };
                    if (ocount > 0)
                    {
                        chEmp.Series["Series1"].Points[1].YValues = d1;
                        chEmp.Series["Series1"].Points[1].Label = "#PERCENT{P1}";
                    }
                    else
                    {
                        chEmp.Series["Series1"].Points[1].IsValueShownAsLabel = false;
                    }
                    chEmp.Series["Series1"].Points[1].Color = System.Drawing.Color.Orange;

                    // DSE gets a third, green point added at run time, so its share comes out of
                    // the same total: counts 3, 1 and 1 show 60.0%, 20.0% and 20.0%.
                    double[] d2 = { (double)dsc };
                    if (Session["Designation"].ToString() == "DSE")
                    {
                        DataPoint pk = new DataPoint();
                        pk.LegendText = "Waiting for Permit Issuing";
                        pk.Color = System.Drawing.Color.Green;
                        if (dsc > 0)
                        {
                            pk.YValues = d2;
                            pk.Label = "#PERCENT{P1}";
                        }
                        else
                        {
                            pk.IsValueShownAsLabel = false;
                        }
                        chEmp.Series["Series1"].Points.Add(pk);
                    }
                }
                catch(Exception ss)
                {
                    // Writes the full exception text into the response instead of failing the
                    // page.
                    Response.Write(ss.ToString());
                }
            }
        }

    #endregion

    #region Methods

   

        #endregion

    }
    /// <summary>
    /// Plain data holder pairing a designation with verified and pending counts and a serial
    /// number.
    /// </summary>
    public class AdminPermit
    {
        public int SNo { get; set; }
        public string Designation { get; set; }
        public int Verified { get; set; }
        public int Pending { get; set; }
    }
}
