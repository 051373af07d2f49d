/*
 * Builds the transporter's dashboard on the first load. It sends the user to the start page when
 * no contact is in session, and applies Swahili label texts when Swahili is the stored language.
 * It then counts the transporter's applications by status and shows the counts as a five-point
 * chart and as linked totals. The session values Contact and TID drive every step. The two
 * language links save a new choice and redirect back here, so the next first load applies the
 * texts again; postbacks skip the whole build.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.WebControls;

namespace PresentationLayer.Permit
{
    public partial class Dashboard : System.Web.UI.Page
    {
        /// <summary>
        /// Starts empty, so the page stays in English unless the stored value is exactly "swahili".
        /// </summary>
        public string lang = "";
        /// <summary>
        /// One instance serves the language lookup, the time update and the language changes;
        /// Transporter_ID must be set on it before UpdateTime is called.
        /// </summary>
        Registration empUser = new Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response by default, so nothing below runs for a
            // user with no Contact in session.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                bool flag = true;
                try
                {
                    // Unboxing with (long) needs TID to be stored as a boxed long; a boxed int
                    // throws InvalidCastException here.
                    Registration reg = empUser.GetLanguage((long)Session["TID"]);
                    if (reg != null)
                    {
                        // The stored language is read from the Veh_Reg_No property of the returned
                        // record; a null record leaves lang empty, which means English.
                        lang = reg.Veh_Reg_No;
                    }
                    Language_Dash dash = new Language_Dash();

                    // The match is exact and case-sensitive, so "Swahili" or an empty value takes
                    // the English branch.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        // flag stays true when validation fails or no item comes back, and then
                        // the chart legends below are left as set in markup.
                        if (dash.ValidateDash())
                        {
                            Language_Dash item = dash.GetDashDetails();
                            if (item != null)
                            {
                                lblDh.Text = item.Dashboard;
                                lblDv.Text = item.View;
                                lblTA.Text = item.TApplications;
                                lblIpro.Text = item.Inprocess;
                                lblAPayment.Text = item.APayment;
                                lblAPer.Text = item.APermit;
                                lblPRec.Text = item.PReceived;
                                flag = false;
                            }
                        }                        
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }


                    // Session["TID"] is cast to long elsewhere but parsed into an int here, so a
                    // value above int.MaxValue throws and is passed on by the catch below.
                    empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
                    // The entity passes itself in, so the Transporter_ID assigned just above is
                    // what identifies the row to update.
                    empUser.UpdateTime(empUser);
                    NewPermit rs = new NewPermit();
                    BusinessLayer.BusinessEntities.Employee.Invoice rec = new BusinessLayer.BusinessEntities.Employee.Invoice();

                    
                    rs.UpdateInvoiceStatus((long)Session["TID"]);
                    Master.lbl_User = Session["Contact"].ToString();
                    int all = 0, Process, Permit, Payment, Approve, Return;                    
                    // Unlike the casts elsewhere, "as long?" yields null instead of throwing when
                    // TID is not a boxed long.
                    List<NewPermit>lstAppDetails= rs.GetAllApplications(Session["TID"] as long?);
                    lstAppDetails.Count();
                    // This counts every application whatever its status, so it can exceed the sum
                    // of the five chart categories; for example, Rejected applications are counted
                    // here only.
                    all = lstAppDetails.Count();
                    if (lang == "swahili" && flag == false)
                    {
                        // Points 0 to 4 must already exist in the markup-defined Series1, or the
                        // indexer throws. lblIRA is not filled from the dashboard item, so point 4
                        // takes that label's markup text.
                        chTrans.Series["Series1"].Points[0].LegendText = lblIpro.Text;
                        chTrans.Series["Series1"].Points[1].LegendText = lblPRec.Text;
                        chTrans.Series["Series1"].Points[2].LegendText = lblAPer.Text;
                        chTrans.Series["Series1"].Points[3].LegendText = lblAPayment.Text;
                        chTrans.Series["Series1"].Points[4].LegendText = lblIRA.Text;
                    }
                   
                    // Anything whose status contains "Forward" counts as in process, along with
                    // the exact status "Process". A null Status throws here and aborts the rest of
                    // the page with that error.
                    Process = lstAppDetails.FindAll(p => p.Status == "Process" || p.Status.Contains("Forward")).Count();
                    // The point's Y value is replaced only when the count is above zero; otherwise
                    // it keeps its markup value and only its value label is hidden.
                    double[] Total1 = new double[] { Process };
                    if (Process > 0)
                    {
                        chTrans.Series["Series1"].Points[0].YValues = Total1;
                        // #PERCENT{P1} shows the point's share of the series total with one
                        // decimal; for example, 3 out of a total of 12 shows 25.0%.
                        chTrans.Series["Series1"].Points[0].Label = "#PERCENT{P1}";
                    }
                    else
                    {
                        chTrans.Series["Series1"].Points[0].IsValueShownAsLabel = false;
                    }
                    chTrans.Series["Series1"].Points[0].Color = Color.Orange;
                    
                    // All of these status filters are exact, case-sensitive comparisons.
                    Permit = lstAppDetails.FindAll(p => p.Status == "Issued Permit").Count();
                    double[] Total2 = new double[] { Permit };
                    if (Permit > 0)
                    {
                        chTrans.Series["Series1"].Points[1].YValues = Total2;
                        chTrans.Series["Series1"].Points[1].Label = "#PERCENT{P1}";
                    }
                    else
                    {
                        chTrans.Series["Series1"].Points[1].IsValueShownAsLabel = false;
                    }
                    chTrans.Series["Series1"].Points[1].Color = Color.Green;

                    Payment = lstAppDetails.FindAll(p => p.Status == "Fee Paid").Count();
                    double[] Total3 = new double[] { Payment };
                    if (Payment > 0)
                    {
                        chTrans.Series["Series1"].Points[2].YValues = Total3;
                        chTrans.Series["Series1"].Points[2].Label = "#PERCENT{P1}";
                    }
                    else
                    {
                        chTrans.Series["Series1"].Points[2].IsValueShownAsLabel = false;
                    }
                    chTrans.Series["Series1"].Points[2].Color = Color.LightBlue;


                    Approve = lstAppDetails.FindAll(p => p.Status == "Approved for Payment").Count();
                    double[] Total4 = new double[] { Approve };
                    if (Approve > 0)
                    {
                        chTrans.Series["Series1"].Points[3].YValues = Total4;
                        chTrans.Series["Series1"].Points[3].Label = "#PERCENT{P1}";
                    }
                    else
                    {
                        chTrans.Series["Series1"].Points[3].IsValueShownAsLabel = false;
                    }
                    chTrans.Series["Series1"].Points[3].Color = Color.Brown;

                    Return = lstAppDetails.FindAll(p => p.Status == "Return to Applicant").Count();
                    double[] Total5 = new double[] { Return };
                    if (Return > 0)
                    {
                        chTrans.Series["Series1"].Points[4].YValues = Total5;
                        chTrans.Series["Series1"].Points[4].Label = "#PERCENT{P1}";
                    }
                    else
                    {
                        chTrans.Series["Series1"].Points[4].IsValueShownAsLabel = false;
                    }
                    chTrans.Series["Series1"].Points[4].Color = Color.Khaki;
                    
                    chTrans.ChartAreas["Area1"].Area3DStyle.Enable3D = false;

                    if (all > 0)
                    {
                        // A Label writes its Text without encoding, so the anchor renders as a
                        // link to AppStatus.aspx with the encrypted status name in the query
                        // string. A zero count is shown as plain text with no link.
                        lblall.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("All") + "'>" + all + "</a>";
                    }
                    else
                    {
                        lblall.Text = all.ToString();
                    }
                    if (Process > 0)
                    {
                        // The encrypted value is "Process" even though the count also includes the
                        // "Forward" statuses.
                        lblpro.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("Process") + "'>" + Process + "</a>";
                    }
                    else
                    {
                        lblpro.Text = Process.ToString();
                    }
                    if (Permit > 0)
                    {
                        lblpr.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("Issued Permit") + "'>" + Permit + "</a>";
                    }
                    else
                    {
                        lblpr.Text = Permit.ToString();
                    }
                    if (Payment > 0)
                    {
                        lblap.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("Fee Paid") + "'>" + Payment + "</a>";
                        // Each "new" image is shown only when its category has items: imgNew for
                        // Fee Paid, imgNew1 for Approved for Payment, imgNew2 for Return to
                        // Applicant.
                        imgNew.Visible = true;
                    }
                    else
                    {
                        lblap.Text = Payment.ToString();
                    }
                    if (Approve > 0)
                    {
                        imgNew1.Visible = true;
                        lblapay.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("Approved for Payment") + "'>" + Approve + "</a>";
                    }
                    else
                    {
                        lblapay.Text = Approve.ToString();
                    }
                    if (Return > 0)
                    {
                        imgNew2.Visible = true;
                        lblra.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + Utility.GetEncryptedData("Return to Applicant") + "'>" + Return + "</a>";
                    }
                    else
                    {
                        lblra.Text = Return.ToString();
                    }
                    
                    // Builds a six-row summary numbered 1 to 6 that repeats the counts above and
                    // adds a Rejected count that appears nowhere else on the page.
                    List<TransPermit> lstTransPermit = new List<TransPermit>();
                    TransPermit tp = new TransPermit();
                    tp.SNo = 1;
                    tp.Name = "All Applications";
                    tp.Count = lstAppDetails.Count();
                    lstTransPermit.Add(tp);

                    tp = new TransPermit();
                    tp.SNo = 2;
                    tp.Name = "Applications Process";
                    tp.Count =lstAppDetails.FindAll(p => p.Status == "Process" || p.Status.Contains("Forward")).Count();
                    lstTransPermit.Add(tp);

                    tp = new TransPermit();
                    tp.SNo = 3;
                    tp.Name = "Applications Issued Permit";
                    tp.Count = lstAppDetails.FindAll(p => p.Status == "Issued Permit").Count();
                    lstTransPermit.Add(tp);

                    tp = new TransPermit();
                    tp.SNo = 4;
                    tp.Name = "Applications Fee Paid";
                    tp.Count = lstAppDetails.FindAll(p => p.Status == "Fee Paid").Count();
                    lstTransPermit.Add(tp);

                    tp = new TransPermit();
                    tp.SNo = 5;
                    tp.Name = "Approved for Payment";
                    tp.Count = lstAppDetails.FindAll(p => p.Status == "Approved for Payment").Count();
                    lstTransPermit.Add(tp);

                    tp = new TransPermit();
                    tp.SNo = 6;
                    tp.Name = "Applications Rejected Count";
                    tp.Count = lstAppDetails.FindAll(p => p.Status == "Rejected").Count();
                    lstTransPermit.Add(tp);

                }
                catch
                {
                    // "throw;" rethrows the same exception with its original stack trace.
                    throw;
                }
            }
        }
         protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
        }
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            // The redirect issues a fresh GET, so IsPostBack is false and Page_Load applies the
            // language just stored.
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("Dashboard.aspx");

        }
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {            
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("Dashboard.aspx");
        }
        /// <summary>
        /// Hides Page.Master with a typed cast so Page_Load can set lbl_User. The cast throws
        /// InvalidCastException if the master page is not a Default1.
        /// </summary>
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }
    }
    /// <summary>
    /// Row shape for the status summary: its position, a display name and the number of
    /// applications.
    /// </summary>
    public class TransPermit
    {
        public int SNo { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }

    }
}
