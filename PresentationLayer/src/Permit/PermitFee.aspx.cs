/*
 * Shows a transporter the fees for one permit application and sends payment to an external payment
 * URL. Page_Load decodes the application ID from the query string on every request. On the first
 * load it checks that the application is approved for payment and owned by the session's
 * transporter, binds the axle and GVM grids, applies Swahili labels when that language is chosen
 * and fills the fee labels from the invoice. The row handlers reformat each grid row and recompute
 * its surcharge. btnPay_Click reads the application number, control number and local total back
 * from labels set on that first load, records a payment and redirects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Security.Cryptography;

namespace PresentationLayer.Permit
{
    public partial class PermitFee : System.Web.UI.Page
    {
        /// <summary>
        /// Lookup objects shared by Page_Load and both row handlers; a new page instance is made
        /// per request, so they start fresh each time.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.Surcharge sch = new BusinessLayer.BusinessEntities.Admin.Surcharge();
        BusinessLayer.BusinessEntities.Transporter.NewPermit viewPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wta = new BusinessLayer.BusinessEntities.Admin.WeightTicketAxel();
        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wtg = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
        BusinessLayer.BusinessEntities.Admin.PermitDays pds = new BusinessLayer.BusinessEntities.Admin.PermitDays();
        BusinessLayer.BusinessEntities.Employee.Invoice inv = new BusinessLayer.BusinessEntities.Employee.Invoice();
        /// <summary>
        /// Decoded in Page_Load before grids are bound or click handlers run, so the row handlers
        /// and language links can read it later in the same request.
        /// </summary>
        public long pID;
        /// <summary>
        /// Control number of the service-control invoice; it stays empty when no such invoice is
        /// found.
        /// </summary>
        public string cntno = String.Empty;
        string appno1 = String.Empty;
        /// <summary>
        /// Holds the stored language preference; only the exact value "swahili" switches the
        /// labels, and any other value keeps the markup text.
        /// </summary>
        public string lang = "";
        BusinessLayer.BusinessEntities.Transporter.Registration empUser = new BusinessLayer.BusinessEntities.Transporter.Registration();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a contact in session the user goes to the start page, and Redirect ends the
            // response, so nothing below runs.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The query value is Base64-decoded and parsed as an integer; a missing or
                    // malformed value makes the user land on the dashboard instead.
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));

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

            // Runs on postbacks too, so appno1 and cntno are set before any event handler.
            BusinessLayer.BusinessEntities.Transporter.NewPermit appPermit = viewPermit.GetAppNo(this.pID);
            appno1 = appPermit.Permit_Application_No;

            BusinessLayer.BusinessEntities.Employee.Invoice controlInvoice = inv.GetIDetails_Service_Control(appno1);
            if (controlInvoice != null)
            {
                cntno = controlInvoice.Control_No;
            }
            // Session TID must be present and numeric, or int.Parse throws; the activity time is
            // refreshed on every request, postbacks included.
            empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);

            if (!IsPostBack)
            {
                this.Master.lbl_User = Session["Contact"].ToString();

                BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                BusinessLayer.BusinessEntities.Transporter.Schedule bes = new BusinessLayer.BusinessEntities.Transporter.Schedule();
                BusinessLayer.BusinessEntities.Transporter.DollarConversion dc = new BusinessLayer.BusinessEntities.Transporter.DollarConversion();
                BusinessLayer.BusinessEntities.Admin.PermitAmount pf = new BusinessLayer.BusinessEntities.Admin.PermitAmount();
                BusinessLayer.BusinessEntities.Transporter.Payment pf1 = new BusinessLayer.BusinessEntities.Transporter.Payment();
                BusinessLayer.BusinessEntities.Transporter.NewPermit sp1 = np.GePDetails(this.pID);

                // Fees are shown only for an application in "Approved for Payment" whose owner
                // matches the session's transporter; anything else goes to the dashboard.
                if (sp1.Status != "Approved for Payment" || Convert.ToInt64(sp1.Transporter_ID) != Convert.ToInt64(Session["TID"]))
                {
                    Response.Redirect("Dashboard.aspx");
                }
                            
                BusinessLayer.BusinessEntities.Transporter.Permit pr = new BusinessLayer.BusinessEntities.Transporter.Permit();
                BusinessLayer.BusinessEntities.Transporter.Registration er = new BusinessLayer.BusinessEntities.Transporter.Registration();

                BusinessLayer.BusinessEntities.Transporter.NewPermit sp = np.GetAppNo(this.pID);
                np.GetTPNo(this.pID);
                // Breadcrumb links re-encode pID so that following them returns to this same
                // application.
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                lblfee.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PermitFee.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Pay Permit Fee</a>";

                string AppNo = sp.Permit_Application_No;
                // The invoice serial number is shown as the payment reference.
                BusinessLayer.BusinessEntities.Employee.Invoice robject = inv.GetIDetails(AppNo);
                Int64 ref1 = robject.SNO;

                iRef.Text = ref1.ToString();

                // Binding creates the grids' header rows, which the Swahili block below rewrites,
                // so binding must happen first.
                gvSurcharge.DataSource = wta.GetAxels(AppNo);
                gvSurcharge.DataBind();
                gvGVM.DataSource = wtg.GetGVM(AppNo);
                gvGVM.DataBind();

                BusinessLayer.BusinessEntities.Transporter.Registration sp7;

                try
                {
                    // The cast needs Session["TID"] to hold a boxed long; if it or a later lookup
                    // throws, the empty catch skips the rest and the markup labels stay.
                    sp7 = empUser.GetLanguage((long)Session["TID"]);
                    if (sp7 != null)
                    {
                        lang = sp7.Veh_Reg_No;
                    }
                    BusinessLayer.BusinessEntities.Admin.Language_Fees sp2 = new BusinessLayer.BusinessEntities.Admin.Language_Fees();
                    BusinessLayer.BusinessEntities.Admin.Language_Others sc = new BusinessLayer.BusinessEntities.Admin.Language_Others();
                    // Swahili mode hides its own link and, only when the fee translations validate
                    // and load, replaces grid header cells 0 to 5 and the fee labels with them.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        if (sp2.ValidateFee())
                        {
                            BusinessLayer.BusinessEntities.Admin.Language_Fees sp1s = sp2.GetFees();

                            if (sp1s != null)
                            {
                                lbl_P_Fee.Text = sp1s.Permit_Fee;
                                lbl_ALPS.Text = sp1s.Other4;
                                lbl_Permit_Fee.Text = sp1s.Permit_Fee;
                                //Surcharge
                                gvSurcharge.HeaderRow.Cells[0].Text = sp1s.Axle;
                                gvSurcharge.HeaderRow.Cells[1].Text = sp1s.Axle_Actual;
                                gvSurcharge.HeaderRow.Cells[2].Text = sp1s.Axle_Allowed;
                                gvSurcharge.HeaderRow.Cells[3].Text = sp1s.Over_Weight;
                                gvSurcharge.HeaderRow.Cells[4].Text = sp1s.Fees;
                                gvSurcharge.HeaderRow.Cells[5].Text = sp1s.Axle_Surcharge;
                                //GVM
                                gvGVM.HeaderRow.Cells[0].Text = sp1s.Axle_Config;
                                gvGVM.HeaderRow.Cells[1].Text = sp1s.GVM_Actual;
                                gvGVM.HeaderRow.Cells[2].Text = sp1s.GVM_Allowed;
                                gvGVM.HeaderRow.Cells[3].Text = sp1s.Over_Weight;
                                gvGVM.HeaderRow.Cells[4].Text = sp1s.Fees;
                                gvGVM.HeaderRow.Cells[5].Text = sp1s.GVM_Surcharge;
                                lblTotal_PerFee.Text = sp1s.Total_Per_Fee;
                                lbl_PerFee.Text = sp1s.Permit_Fee;
                                lblSurcharges.Text = sp1s.Surcharges;
                                lbl_TotalFee.Text = sp1s.Total_Fee;
                                lbl_RefNo.Text = sp1s.Ref_No;
                                lbl_One.Text = sp1s.One;
                                lbl_AsOn.Text = sp1s.As_On;
                                lbl_Total_Permit_Fee.Text = sp1s.Total_Per_Fee;
                                btnPay.Text = sp1s.Other5;
                            }
                        }
                    }
                    else
                    {
                        // Any preference other than "swahili" counts as English, so only the
                        // Swahili link is offered.
                        lnkEnglish.Visible = false;
                    }
                }
                catch { }

                BusinessLayer.BusinessEntities.Admin.WeightTicketGVM sp4 = wtg.GetWeightNo(AppNo);
                Int64 PermitFee = 0;
                decimal Surcharges = 0;
                Int64 SurchageFee = 0;
                Int64 weightno = sp4.Weight_Ticket_SNo;
                BusinessLayer.BusinessEntities.Admin.WeightTicketGVM sp5 = wtg.GetDFHS(AppNo);
                //Permit Fee
                BusinessLayer.BusinessEntities.Admin.PermitAmount sp8 = pf.EditFee(sp5.PFee);
                if (sp8 != null)
                {
                    PermitFee = sp8.Fee;
                }
                //Surcharge Fee
                BusinessLayer.BusinessEntities.Admin.Surcharge sp9 = sch.EditSurcharge(sp5.PSurcharge);
                if (sp9 != null)
                {
                    SurchageFee = sp9.S_Surcharge;
                }
                BusinessLayer.BusinessEntities.Admin.WeightTicketAxel sp6 = wta.GetTotalSurcharge(weightno);

                Surcharges = sp6.Axel_GVM_Surcharge;
                if (SurchageFee > 0)
                {
                    Surcharges = Surcharges * SurchageFee;
                }

                BusinessLayer.BusinessEntities.Transporter.Schedule sp10 = bes.GetSchedule(AppNo);
                pr.Permit_Application_No = AppNo;
                pr.GetPermitFees();

                Int64 DollerValue = 0;
                Int64 consplit = 0;
                decimal totalfee = 0;

                BusinessLayer.BusinessEntities.Employee.Invoice db = inv.GetIDetails_Service(AppNo);
                // The labels show the invoiced permit fee, surcharge and total for this
                // application.
                PermitFee = Convert.ToInt64(db.Permit_Fee);
                Surcharges =db.Surcharge_Fee;
                decimal t_Fee = db.Total_Fee;
                // n0 groups digits with no decimals and n2 keeps two decimals, in the current
                // culture: a fee of 1500 shows as "1,500" and a surcharge of 12.5 as "12.50".
                lblPFee.Text = String.Format("{0:n0}", PermitFee);
                lblSF.Text = String.Format("{0:n2}", Surcharges);
                lblTF.Text = String.Format("{0:n0}", t_Fee) + " USD";
                totalfee = t_Fee - DollerValue;
                if (totalfee < 0)
                {
                    totalfee = 0;
                }
                lbltotF.Text = t_Fee.ToString();
                try
                {
                    pr.GetLastInsertedId();
                }
                catch { }
                // If a step here throws, the labels not yet reached keep their markup text,
                // including those btnPay_Click reads later.
                try
                {
                        decimal DollarConvertion = db.BOT;
                        lblUSD.Text = db.BOT.ToString();
                        lblDate.Text = db.Exchange_Date.ToString("dd/MM/yyyy");
                        lbltot.Text = lbltotF.Text;
                        lbltzs.Text = DollarConvertion.ToString();
                        decimal totfeelocl = Convert.ToDecimal(db.Total_Fee_Local); 
                        // decimal.ToInt64 truncates toward zero, so 2345678.90 becomes 2345678;
                        // lbltottzs gets plain digits because btnPay_Click parses it with
                        // Int64.Parse.
                        Int64 totalLocal = decimal.ToInt64(totfeelocl);
                        lbltottzs.Text = totalLocal.ToString();

                        // btnPay_Click reads the control and application numbers back from these
                        // labels on postback, where view state carries their text.
                        lblcnt.Text = db.Control_No;
                        lblApp.Text = sp1.Permit_Application_No;
                    
                }
                catch { }
            }
        }

        /// <summary>
        /// Cells 1 to 5 of each data row must hold plain numbers, or parsing throws a
        /// FormatException. The surcharge cell is recomputed as fee times rate. The rate starts
        /// from GetSurchargeRate. For the statuses Fee Paid, Issued Permit and Approved for Payment
        /// it is replaced by the application's surcharge record when one exists. Example: a fee of
        /// 12.5 at rate 3 gives 37.50. All five cells are then rewritten with grouping, so 12000
        /// shows as "12,000".
        /// </summary>
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Int64 sur;

                TableCell tcellAxel = e.Row.Cells[1];
                TableCell tcellAllowed = e.Row.Cells[2];
                TableCell tcellovert = e.Row.Cells[3];
                TableCell tcellFees = e.Row.Cells[4];
                TableCell tcellswafees = e.Row.Cells[5];

                int Axel = int.Parse(tcellAxel.Text);
                int Allowed = int.Parse(tcellAllowed.Text);
                int ovet = int.Parse(tcellovert.Text);
                decimal Fees = decimal.Parse(tcellFees.Text);
                decimal SwaFees = decimal.Parse(tcellswafees.Text);
                BusinessLayer.BusinessEntities.Transporter.NewPermit np1 = viewPermit.GePDetails(this.pID);

                // If the application is not found, the cell keeps its bound surcharge value.
                if (np1 != null)
                {
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel mindays = wta.GetSurchargeRate();
                    sur = mindays.Surcharge_Rate;
                    if (np1.Status == "Fee Paid" || np1.Status == "Issued Permit" || np1.Status == "Approved for Payment")
                    {
                        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wt = wtg.GetDFHS(np1.Permit_Application_No);
                        // When the status matches but no weight record is found, the bound
                        // surcharge value is kept.
                        if (wt != null)
                        {
                            BusinessLayer.BusinessEntities.Admin.Surcharge sche = sch.EditSurcharge(wt.PSurcharge);
                            if (sche != null)
                            {
                                sur = sche.S_Surcharge;
                            }
                            SwaFees = Fees * (int)sur;
                        }
                    }
                    else
                    {
                        SwaFees = Fees * (int)sur;
                    }
                }
                tcellAxel.Text = String.Format("{0:n0}", Axel);
                tcellAllowed.Text = String.Format("{0:n0}", Allowed);
                tcellovert.Text = String.Format("{0:n0}", ovet);
                tcellFees.Text = String.Format("{0:n2}", Fees);
                tcellswafees.Text = String.Format("{0:n2}", SwaFees);
            }
        }

        /// <summary>
        /// Applies the same parsing, rate choice and formatting as schRowDataBound to the GVM grid,
        /// so a change to the surcharge rule has to be made in both handlers.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Int64 sur;

                TableCell tcellAxel = e.Row.Cells[1];
                TableCell tcellAllowed = e.Row.Cells[2];
                TableCell tcellovert = e.Row.Cells[3];
                TableCell tcellFees = e.Row.Cells[4];
                TableCell tcellswafees = e.Row.Cells[5];

                int Axel = int.Parse(tcellAxel.Text);
                int Allowed = int.Parse(tcellAllowed.Text);
                int ovet = int.Parse(tcellovert.Text);
                decimal Fees = decimal.Parse(tcellFees.Text);
                decimal SwaFees = decimal.Parse(tcellswafees.Text);
                BusinessLayer.BusinessEntities.Transporter.NewPermit np1 = viewPermit.GePDetails(this.pID);

                if (np1 != null)
                {
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel mindays = wta.GetSurchargeRate();
                    sur = mindays.Surcharge_Rate;
                    if (np1.Status == "Fee Paid" || np1.Status == "Issued Permit" || np1.Status == "Approved for Payment")
                    {
                        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wt = wtg.GetDFHS(np1.Permit_Application_No);
                        if (wt != null)
                        {
                            BusinessLayer.BusinessEntities.Admin.Surcharge sche = sch.EditSurcharge(wt.PSurcharge);
                            if (sche != null)
                            {
                                sur = sche.S_Surcharge;
                            }
                            SwaFees = Fees * (int)sur;
                        }
                    }
                    else
                    {
                        SwaFees = Fees * (int)sur;
                    }
                }



                tcellAxel.Text = String.Format("{0:n0}", Axel);
                tcellAllowed.Text = String.Format("{0:n0}", Allowed);
                tcellovert.Text = String.Format("{0:n0}", ovet);
                tcellFees.Text = String.Format("{0:n2}", Fees);
                tcellswafees.Text = String.Format("{0:n2}", SwaFees);
            }
        }

        /// <summary>
        /// Alert shows the message and then moves to the dashboard, while Alert1 only shows it.
        /// Both register under the same type and key, so within one request only the first
        /// registration takes effect.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        /// <summary>
        /// Six random digits form the transaction ID, for example "048213"; kept as a string, it
        /// keeps its leading zeros.
        /// </summary>
        protected void btnPay_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.Permit pr = new BusinessLayer.BusinessEntities.Transporter.Permit();
            BusinessLayer.BusinessEntities.Transporter.Payment pme = new BusinessLayer.BusinessEntities.Transporter.Payment();
            String TransID = string.Empty;
            Random random = new Random();
            const string chars = "0123456789";
            StringBuilder builder = new StringBuilder();
            for (int x = 0; x < 6; x++)
            {

                builder.Append(chars[random.Next(chars.Length)]);
            }

            TransID = builder.ToString();




            Int64 PermitSNO = 0;
            try
            {
                // The payment serial is one past the last stored ID; if that lookup throws, a
                // fixed starting serial is used.
                PermitSNO = pme.GetLastInsertedId2() + 1;
            }
            catch
            {
                PermitSNO = 34561201;
            }
            string strURL = string.Empty;
            BusinessLayer.BusinessEntities.Admin.VPCRequest vpc = new BusinessLayer.BusinessEntities.Admin.VPCRequest();
            pme.Payment_SNO = PermitSNO;
            pme.Application_No = lblApp.Text;
            pme.Payment_Trans_No = TransID;
            pme.Control_Num = lblcnt.Text;

            // Int64.Parse needs the label to hold plain digits, as set from the truncated local
            // total on first load; blank or grouped text throws.
            pme.Bill_Amount = Int64.Parse(lbltottzs.Text);
            // The payment row is stored before the redirect, with the same transaction ID that is
            // sent as TrxId.
            pme.AddPayment_Service_Check(pme);

            // The order fields carry the local bill amount, control number and transaction ID
            // alongside fixed codes, and Create3PartyQueryString1 turns them into the redirect
            // URL.
            vpc.AddDigitalOrderField("BillAmt", lbltottzs.Text);
            vpc.AddDigitalOrderField("CrtNum", lblcnt.Text);
            vpc.AddDigitalOrderField("PrefPat", "PSP007");
            vpc.AddDigitalOrderField("SpCode", "SP642");
            vpc.AddDigitalOrderField("SystemId", "LALPS001");
            vpc.AddDigitalOrderField("TrxId", TransID);
            strURL = vpc.Create3PartyQueryString1();

            Page.Response.Redirect(strURL);
        }

        /// <summary>
        /// Greedy conversion. Because numerals is sorted in descending order, FindIndex returns the
        /// largest value not above the remainder, and romanNumerals at the same index supplies its
        /// symbol. Example 1994: M leaves 994, CM leaves 94, XC leaves 4 and IV leaves 0, giving
        /// "MCMXCIV". Zero or negative input returns an empty string.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            string returnValue = string.Empty;
            while (number > 0)
            {
                int index = numerals.FindIndex(x => x <= number);
                number -= numerals[index];
                returnValue += romanNumerals[index];
            }
            return returnValue;
        }
        /// <summary>
        /// Parallel to numerals: entries at the same index must match, and both lists must stay in
        /// descending order of value.
        /// </summary>
        public static List<string> romanNumerals = new List<string> {
         "M",  "CM", "D", "CD", "C",
         "XC", "L",  "XL", "X", "IX",
         "V",  "IV", "I"
        };

        public static List<int> numerals = new List<int> {
         1000, 900, 500, 400, 100,
         90,   50,  40,  10,  9,
         5,    4,   1
        };

        /// <summary>
        /// Hashes the ASCII bytes of the input with MD5 and returns 32 uppercase hex characters;
        /// characters outside ASCII are encoded as '?' before hashing.
        /// </summary>
        public static string ConvertStringtoMD5(string strword)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(Encoding.ASCII.GetBytes(strword));
            return string.Join("", hash.Select(b => b.ToString("x2")).ToArray()).ToUpper();
        }

        /// <summary>
        /// Returns the HMAC-SHA256 of the text, keyed with the ASCII bytes of key, as 64 lowercase
        /// hex characters; BitConverter gives dash-separated uppercase pairs, so the dashes are
        /// removed and the case lowered.
        /// </summary>
        public static string GetHash(string text, string key)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] textBytes = encoding.GetBytes(text);
            byte[] keyBytes = encoding.GetBytes(key);

            byte[] hashBytes;

            using (HMACSHA256 hash = new HMACSHA256(keyBytes))
                hashBytes = hash.ComputeHash(textBytes);

            return BitConverter.ToString(hashBytes).Replace("-", "").ToLower();
        }
        /// <summary>
        /// Saves the preference and reloads with a plain GET, so Page_Load takes the first-load
        /// path and applies the new labels.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("PermitFee.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }

        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("PermitFee.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }
    }

    /// <summary>
    /// Data holder with public fields and no behavior.
    /// </summary>
    public class Item
    {
        public int millis;
        public string TrxSts;
        public DateTime datetime;
        public string TrxStsCode;
        public float temp;
        public float vcc;
    }
}
