/*
 * Shows a transporter's permit dashboard; it sends visitors with no "Contact" session value back
 * to Default.aspx. On first load it reads the stored language and, for Swahili, fills the labels
 * from Language_Dash. It also records a time update, refreshes invoice statuses and fetches every
 * application for the session's "TID". Status counts from that list drive a four-slice chart and
 * the count labels, which link to AppStatus.aspx when non-zero. The two language links save the
 * choice through the same Registration object and redirect.
 */
using BusinessLayer.BusinessEntities.Transporter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.WebControls;

namespace PresentationLayer.Permit
{
    public partial class Dashboard_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Exposes the master page as Default1 so the load handler can set its lbl_User text.
        /// </summary>
        public Default1 Master
        {
            get { return (Default1)Page.Master; }
        }
        /// <summary>
        /// Holds the language read during the first load; any value other than "swahili", including
        /// the empty default, takes the English branch.
        /// </summary>
        public string lang = "";


        /// <summary>
        /// One Registration instance per page object, used to read the language, record the time
        /// update and save a language choice.
        /// </summary>
        Registration empUser = new Registration();


        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response by default, so the code below does not
            // run for a visitor with no contact in session.
            if (Session["Contact"] == null)
            {

                Response.Redirect("~/Default.aspx");

            }

            // All of the dashboard is built only on the first GET; postbacks rely on view state to
            // keep the labels and chart.
            if (!Page.IsPostBack)
            {

                // Stays true unless the Swahili label texts are actually loaded; the chart legend
                // is relabelled only when it became false.
                bool a = true;

                try
                {
                    // The language is taken from the Veh_Reg_No property of the returned
                    // Registration; the cast requires Session["TID"] to hold a boxed Int64.
                    Registration obj = empUser.GetLanguage((Int64)Session["TID"]);
                    if (obj != null)
                        lang = obj.Veh_Reg_No;

                    BusinessLayer.BusinessEntities.Admin.Language_Dash objDashDTL = new BusinessLayer.BusinessEntities.Admin.Language_Dash();

                    // Hides the link for the language already in use, so the page offers only the
                    // other one.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        if (objDashDTL.ValidateDash())
                        {
                            BusinessLayer.BusinessEntities.Admin.Language_Dash objDash = objDashDTL.GetDashDetails();

                            if (objDash != null)
                            {
                                lblDh.Text = objDash.Dashboard;
                                lblDv.Text = objDash.View;
                                lblTA.Text = objDash.TApplications;
                                lblIpro.Text = objDash.Inprocess;
                                lblAPayment.Text = objDash.APayment;
                                lblAPer.Text = objDash.APermit;
                                lblPRec.Text = objDash.PReceived;
                                a = false;
                            }
                        }
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }
                }


                catch
                { }


                // Transporter_ID is set on the same object before it is passed to its own
                // UpdateTime call.
                empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
                empUser.UpdateTime(empUser);
                NewPermit newPermitObj = new NewPermit();
                BusinessLayer.BusinessEntities.Employee.Invoice invoiceObj = new BusinessLayer.BusinessEntities.Employee.Invoice();
                // Runs before GetAllApplications, so any status changes it makes show up in the
                // counts below.
                newPermitObj.UpdateInvoiceStatus((Int64)Session["TID"]);
                Master.lbl_User = Session["Contact"].ToString();
                int cntAll = 0, cntPro = 0, cntPer = 0, cntPa = 0, cntPrecIssued = 0;
                List<NewPermit> NewPermitList = newPermitObj.GetAllApplications((Int64)Session["TID"]);
                NewPermitList.Count();
                cntAll = NewPermitList.Count();
                // Replaces the four legend texts with the Swahili label texts; indexes 0 to 3 are
                // used, so Series1 must already hold at least four points.
                if (lang == "swahili" && a == false)
                {
                    chTrans.Series["Series1"].Points[0].LegendText = lblIpro.Text;
                    chTrans.Series["Series1"].Points[1].LegendText = lblPRec.Text;
                    chTrans.Series["Series1"].Points[2].LegendText = lblAPer.Text;
                    chTrans.Series["Series1"].Points[3].LegendText = lblAPayment.Text;
                }

                // A status counts as in process if it equals "Process" or contains "Forward" or
                // "Return", so a status such as "Forwarded" is counted here too.
                cntPro = NewPermitList.FindAll(p => p.Status == "Process" || p.Status.Contains("Forward") || p.Status.Contains("Return")).Count();

                double[] y1 = { (double)cntPro };

                if (cntPro > 0)
                {
                    chTrans.Series["Series1"].Points[0].YValues = y1;
                    // #PERCENT{P1} shows the point's share of the series total to one decimal; for
                    // counts 3, 1, 2 and 4 the first slice reads 30.0%.
                    chTrans.Series["Series1"].Points[0].Label = "#PERCENT{P1}";

                }
                else { chTrans.Series["Series1"].Points[0].IsValueShownAsLabel = false; }
                chTrans.Series["Series1"].Points[0].Color = System.Drawing.Color.Orange;


                cntPrecIssued = NewPermitList.FindAll(p => p.Status == "Issued Permit").Count();

                double[] y2 = { (double)cntPrecIssued };

                if (cntPrecIssued > 0)
                {
                    chTrans.Series["Series1"].Points[1].YValues = y2;
                    chTrans.Series["Series1"].Points[1].Label = "#PERCENT{P1}";

                }
                else { chTrans.Series["Series1"].Points[1].IsValueShownAsLabel = false; }

                chTrans.Series["Series1"].Points[1].Color = System.Drawing.Color.Green;
                cntPa = NewPermitList.FindAll(p => p.Status == "Fee Paid").Count();

                double[] y3 = { (double)cntPa };

                if (cntPa > 0)
                {
                    chTrans.Series["Series1"].Points[2].YValues = y3;
                    chTrans.Series["Series1"].Points[2].Label = "#PERCENT{P1}";

                }
                else { chTrans.Series["Series1"].Points[2].IsValueShownAsLabel = false; }

                chTrans.Series["Series1"].Points[2].Color = System.Drawing.Color.LightBlue;


                cntPer = NewPermitList.FindAll(p => p.Status == "Approved for Payment").Count();

                double[] y4 = { (double)cntPer };

                if (cntPer > 0)
                {
                    chTrans.Series["Series1"].Points[3].YValues = y4;
                    chTrans.Series["Series1"].Points[3].Label = "#PERCENT{P1}";

                }
                else { chTrans.Series["Series1"].Points[3].IsValueShownAsLabel = false; }
                chTrans.Series["Series1"].Points[3].Color = System.Drawing.Color.Brown;

                chTrans.ChartAreas["Area1"].Area3DStyle.Enable3D = false;

                // Each non-zero count is wrapped in a white anchor to AppStatus.aspx carrying the
                // status encrypted by Utility.GetEncryptedData; Label does not encode Text, so the
                // markup renders as a link, and zero counts stay plain text.
                if (cntAll > 0)
                    lblall.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + BusinessLayer.Common.Utility.GetEncryptedData("All") + "'>" + cntAll + "</a>";
                else
                    lblall.Text = cntAll.ToString();
                if (cntPro > 0)
                    lblpro.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + BusinessLayer.Common.Utility.GetEncryptedData("Process") + "'>" + cntPro + "</a>";
                else
                    lblpro.Text = cntPro.ToString();
                if (cntPrecIssued > 0)
                    lblpr.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + BusinessLayer.Common.Utility.GetEncryptedData("Issued Permit") + "'>" + cntPrecIssued + "</a>";
                else
                    lblpr.Text = cntPrecIssued.ToString();


                if (cntPa > 0)
                {
                    lblap.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + BusinessLayer.Common.Utility.GetEncryptedData("Fee Paid") + "'>" + cntPa + "</a>";
                    // Shows the imgNew image next to the fee-paid count only when at least one
                    // application has that status.
                    imgNew.Visible = true;
                }
                else
                    lblap.Text = cntPa.ToString();

                if (cntPer > 0)
                {
                    imgNew1.Visible = true;
                    lblapay.Text = "<a style='color:white;text-decoration:none;' href='AppStatus.aspx?status=" + BusinessLayer.Common.Utility.GetEncryptedData("Approved for Payment") + "'>" + cntPer + "</a>";
                }
                else
                    lblapay.Text = cntPer.ToString();

                // Builds six summary rows numbered 1 to 6; the in-process row matches "Process" or
                // "Forward" only, so unlike the chart slice it leaves out "Return" statuses.
                List<TransPermit> TransPermitList = new List<TransPermit>();
                TransPermit TransPermitObj = new TransPermit();

                TransPermitObj.SNo = 1;
                TransPermitObj.Name = "All Applications";

                TransPermitObj.Count = NewPermitList.Count();

                TransPermitList.Add(TransPermitObj);

                TransPermitObj = new TransPermit();

                TransPermitObj.SNo = 2;
                TransPermitObj.Name = "Applications Process";
                TransPermitObj.Count = NewPermitList.FindAll(p => p.Status == "Process" || p.Status.Contains("Forward")).Count();

                TransPermitList.Add(TransPermitObj);


                TransPermitObj = new TransPermit();

                TransPermitObj.SNo = 3;
                TransPermitObj.Name = "Applications Issued Permit";
                TransPermitObj.Count = NewPermitList.FindAll(p => p.Status == "Issued Permit").Count();

                TransPermitList.Add(TransPermitObj);

                TransPermitObj = new TransPermit();

                TransPermitObj.SNo = 4;
                TransPermitObj.Name = "Applications Fee Paid";
                TransPermitObj.Count = NewPermitList.FindAll(p => p.Status == "Fee Paid").Count();

                TransPermitList.Add(TransPermitObj);


                TransPermitObj = new TransPermit();

                TransPermitObj.SNo = 5;
                TransPermitObj.Name = "Approved for Payment";
                TransPermitObj.Count = NewPermitList.FindAll(p => p.Status == "Approved for Payment").Count();

                TransPermitList.Add(TransPermitObj);

                TransPermitObj = new TransPermit();

                TransPermitObj.SNo = 6;
                // Row 6 counts statuses exactly equal to "Rejected"; no chart slice or label above
                // shows this status.
                TransPermitObj.Name = "Applications Rejected Count";
                TransPermitObj.Count = NewPermitList.FindAll(p => p.Status == "Rejected").Count();

                TransPermitList.Add(TransPermitObj);


            }


        }

        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
        }
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            // Saves the choice with the same Session["TID"] cast, then redirects to Dashboard.aspx
            // instead of posting back to this page.
            empUser.UpdateLanguage((Int64)Session["TID"], "english");

            Response.Redirect("Dashboard.aspx");
        }
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((Int64)Session["TID"], "swahili");

            Response.Redirect("Dashboard.aspx");
        }

    }

}
