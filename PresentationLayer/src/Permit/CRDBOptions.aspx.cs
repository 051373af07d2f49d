/*
 * Shows a signed-in transporter the unpaid permit fee and surcharge for one application, in USD
 * and converted to TZS, under one of three payment panels: SIM, Branch or Fahari. Page_Load
 * decodes the application id and panel type from the query string and checks the session, status
 * and ownership. It then takes the charges from the weight-ticket, fee and surcharge entities,
 * subtracts the recorded payments, and redirects to the dashboard when under 1 USD remains. The
 * selling rate comes from a stored conversion or, failing date validation, from a configured web
 * service whose result is stored. The link handlers reload the page with the same id and another
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using System.Text;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Net;
using System.IO;

namespace PresentationLayer.Permit
{
    public partial class CRDBOptions : System.Web.UI.Page
    {

        #region  "Entity Objects"
        /// <summary>
        /// Instances used only as gateways for their lookup methods in Page_Load; their own field
        /// values are not read.
        /// </summary>
        Surcharge sch = new Surcharge();
        NewPermit viewPermit = new NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        WeightTicketGVM wtg = new WeightTicketGVM();
        PermitDays pds = new PermitDays();
        public string lang = "";
        public string type = "";
        Registration empUser = new Registration();

        /// <summary>
        /// Set from the query string on every request, postbacks included, so the link handlers can
        /// rebuild the URL with the same application id.
        /// </summary>
        public long pID;


        //Entity Objects   
        #endregion

        #region  "Page Events"
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["Contact"] == null)
            {
                // Redirect with the default end-response stops the page here, so the later
                // Session["Contact"].ToString() is never reached without a session.
                Response.Redirect("~/Default.aspx");
            }
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // A value that fails to decode or is not an integer throws and lands in the
                    // catch, which sends the user to the dashboard.
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }

                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    // Left empty when absent, in which case none of the three panel bodies below
                    // is made visible.
                    type = BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["type"]);
                }          
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
            // Runs on every request, including postbacks, because it sits outside the IsPostBack
            // check.
            empUser.UpdateTime(empUser);
         
            if (!IsPostBack)
            {
                Master.lbl_User = Session["Contact"].ToString();

               // The checks are independent, but type holds a single value, so at most one tab is
               // highlighted and one panel body shown.
               if(type == "SIM")
                {
                 
                    trSIM.Style.Add("background-color", "white");
                    trSIM.Style.Add("border-bottom-color", "white");
                    SIMBody.Visible = true;
                }
                if (type == "Branch")
                {
                    trBranch.Style.Add("background-color", "white");
                    trBranch.Style.Add("border-bottom-color", "white");
                    BranchBody.Visible = true;
                    BranchBody1.Visible = true;
                    BranchBody2.Visible = true;
                }
                if (type == "Fahari")
                {

                    trFahari.Style.Add("background-color", "white");
                    trFahari.Style.Add("border-bottom-color", "white");
                    FahariBody.Visible = true;
                    FahariBody1.Visible = true;
                    FahariBody2.Visible = true;
                }

                NewPermit np = new NewPermit();
                Schedule sc = new Schedule();
                DollarConversion dol = new DollarConversion();
                Invoice i = new Invoice();
                PermitAmount pa = new PermitAmount();
                Registration r = new Registration();
                Payment pnew = new Payment();
                NewPermit newP = np.GePDetails(pID);
                // Only an application in the exact status "Approved for Payment" that belongs to
                // the session's transporter may continue; anything else goes to the dashboard.
                if (newP.Status != "Approved for Payment" || Convert.ToInt64(newP.Transporter_ID) != Convert.ToInt64(Session["TID"]))
                {
                    Response.Redirect("Dashboard.aspx");
                }
                BusinessLayer.BusinessEntities.Transporter.Permit pPerm = new BusinessLayer.BusinessEntities.Transporter.Permit();
                NewPermit appn = np.GetAppNo(pID);
                NewPermit TPno = np.GetTPNo(pID);

                // Breadcrumb links carry the id encoded the same way the link handlers encode it
                // for this page.
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                lblfee.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PayOptions.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Permit Fee Options</a>";
                
                //invoice
                string tp = appn.Permit_Application_No;
                // The invoice is found by the application number, and its serial number is copied
                // into the label of each of the three panels.
                Invoice inv = i.GetIDetails(tp);
                long number = inv.SNO;
                lblinv.Text = number.ToString();
                lblinv1.Text = inv.SNO.ToString();
                lblinvF.Text = inv.SNO.ToString();
                WeightTicketGVM gvm;
                //GVMDFHeavySurcharge                
                long PFee = 0;
                decimal PSurcharge =  0;
                long PSSurcharge = 0;

                long weightTkt = 0;
                
                // The weight ticket serial found here is the key passed to GetTotalSurcharge
                // further down.
                gvm = wtg.GetWeightNo(tp);
                weightTkt = gvm.Weight_Ticket_SNo;
                WeightTicketGVM wtgvm = wtg.GetDFHS(tp);
                
                // The PFee and PSurcharge values on the weight-ticket record act as keys; a null
                // lookup leaves the fee or multiplier at zero.
                PermitAmount pd = pa.EditFee(wtgvm.PFee);
                if (pd != null)
                {
                    PFee = pd.Fee;
                }
                Surcharge sg = sch.EditSurcharge(wtgvm.PSurcharge);
                if (sg != null)
                {
                    PSSurcharge = sg.S_Surcharge;
                }
                WeightTicketAxel axel = wta.GetTotalSurcharge(weightTkt);
                PSurcharge = axel.Axel_GVM_Surcharge;
                // S_Surcharge acts as a multiplier only when positive: an axle/GVM surcharge of 40
                // with S_Surcharge 3 gives 120, while S_Surcharge 0 leaves 40 unchanged.
                if (PSSurcharge > 0)
                {
                    PSurcharge = PSurcharge * PSSurcharge;
                }

                //SCHEDULE
                sc.GetSchedule(tp);              

                //Get FEES 
                pPerm.Permit_Application_No = tp;
                // These rows are taken as payments already made; their fee and surcharge sums are
                // subtracted from the amounts due.
                List<BusinessLayer.BusinessEntities.Transporter.Permit> permits = pPerm.GetPermitFees();

                long permitPayment = 0;
                decimal surchargePayment = 0;
               

                string invoicePermit = "";
                string invoiceSurcharge = "";

                string receiptPermit = "";
                string receiptSurcharge = "";

                List<Payment> pnews = pnew.GetPaymentAppDetails(tp);
                if (pnews != null)
                {
                    var stotalpermit = pnews.Sum(pf => pf.Amount);                    
                }
               
                if (permits != null)
                {
                    permitPayment = permits.Sum(pf => pf.Permit_Fee);
                    surchargePayment = permits.Sum(pf => pf.Surcharge_Fee);

                    // Remaining amounts are clamped at zero: a surcharge due of 500 with 300 paid
                    // leaves 200, with 600 paid it leaves 0, not -100.
                    PSurcharge = PSurcharge - surchargePayment;
                    if (PSurcharge < 0)
                    {
                        PSurcharge = 0;
                    }

                    PFee = PFee - permitPayment;
                    if (PFee < 0)
                    {
                        PFee = 0;
                    }

                    // Builds comma-separated invoice and receipt lists separately for fee rows and
                    // surcharge rows; a row with both amounts positive appears in both lists.
                    foreach (BusinessLayer.BusinessEntities.Transporter.Permit item in permits)
                    {
                        if (item.Permit_Fee > 0)
                        {
                            if (string.IsNullOrEmpty(invoicePermit))
                            {
                                invoicePermit = item.Invoice_No.ToString();
                            }
                            else
                            {
                                invoicePermit = invoicePermit + ", " + item.Invoice_No.ToString();
                            }

                            if (string.IsNullOrEmpty(receiptPermit))
                            {
                                receiptPermit = item.Receipt_No.ToString();
                            }
                            else
                            {
                                receiptPermit = receiptPermit + ", " + item.Receipt_No.ToString();
                            }
                        }

                        if (item.Surcharge_Fee > 0)
                        {
                            if (string.IsNullOrEmpty(invoiceSurcharge))
                            {
                                invoiceSurcharge = item.Invoice_No.ToString();
                            }
                            else
                            {
                                invoiceSurcharge = invoiceSurcharge + ", " + item.Invoice_No.ToString();
                            }

                            if (string.IsNullOrEmpty(receiptSurcharge))
                            {
                                receiptSurcharge = item.Receipt_No.ToString();
                            }
                            else
                            {
                                receiptSurcharge = receiptSurcharge + ", " + item.Receipt_No.ToString();
                            }
                        }
                    }
                }
                var total = permitPayment + surchargePayment;

                //BALANCE

                decimal balance2 = PFee + PSurcharge;
                // A remaining balance under 1 USD counts as fully paid, so for example 0 fee plus
                // 0.5 surcharge redirects instead of showing a payment page.
                if (balance2 < 1)
                {

                    Response.Redirect("Dashboard.aspx");
                }
                else
                {
                    // The n0 format groups thousands and shows no decimals, so a surcharge of
                    // 1234.6 is displayed as "1,235".
                    lblPF.Text = string.Format("{0:n0}", PFee) + " USD";
                    lblSF.Text = string.Format("{0:n0}", PSurcharge) + " USD";
                    lblTF.Text = string.Format("{0:n0}", ((PFee) + (PSurcharge))) + " USD";


                    try
                    {
                        string ExchangeDate = "";
                        string Sbuy = "";
                        string Sell = "";
                        string Mean = "";
                       

                        DateTime systemdate = DateTime.Now;
                        // Round-trips through the short date string to drop the time part before
                        // the date check.
                        DateTime dateValue = DateTime.Parse(systemdate.ToShortDateString());
                        // When ValidateDate accepts today, the latest stored rate is used and the
                        // web service is not called.
                        if (dol.ValidateDate(dateValue))
                        {
                            DollarConversion c = dol.GetLatestConversion();
                            if (c != null)
                            {
                                ExchangeDate = c.Exchange_Date;
                                Sbuy = c.Spot_Buying;
                                Sell = c.Spot_Selling;
                                Mean = c.Mean;
                                double rate = double.Parse(Sell) / 100;
                            }
                        }
                        else
                        {
                            // The URL of the Bank API web service
                            string Url = System.Web.Configuration.WebConfigurationManager.AppSettings["ExchangeRateServer"];
                            // Creates the Web Request so as to connect to the API 
                            System.Net.WebRequest theRequest = System.Net.WebRequest.Create(Url);
                            // Set the Method of the Web Request
                            theRequest.Method = "GET";
                            // Send the Web Request to the Server
                            WebResponse theResponse = theRequest.GetResponse();
                            // Get the data from the Server in the form of a Response Stream 
                            Stream theResponseStream = theResponse.GetResponseStream();
                            // Create a Stream Reader to read from the Response Stream
                            StreamReader readResponse = new StreamReader(theResponseStream, Encoding.UTF8);
                            // read from the Stream
                            string jsonResponse = readResponse.ReadToEnd();
                            theResponse.Close();
                            // Parse the stream
                            JArray rates = JArray.Parse(jsonResponse);
                            // Only the first element of the returned JSON array is read; an empty
                            // array throws and falls through to the stored-rate fallback.
                            ExchangeDate = (rates[0]["ExchangeDate"]).ToString();
                            Sbuy = (rates[0]["SpotBuying"]).ToString();
                            Mean = (rates[0]["Mean"]).ToString();
                            Sell = (rates[0]["SpotSelling"]).ToString();
                            double v = double.Parse(Sell) / 100;
                            // The fetched rate is saved only when ValidateConversion reports that
                            // date as not yet stored, which keeps repeat page loads from adding
                            // duplicates.
                            if (!dol.ValidateConversion(ExchangeDate))
                            {
                                dol.Exchange_Date = ExchangeDate;
                                dol.Mean = Mean;
                                dol.Spot_Buying = Sbuy;
                                dol.Spot_Selling = Sell;
                                dol.AddConversion(dol);
                            }
                        }

                        // If the stored-rate branch found no conversion, ExchangeDate is still
                        // empty, this parse throws, and the catch below handles the display.
                        DateTime eDate = DateTime.Parse(ExchangeDate);
                        lblMean.Text = string.Format("{0:n2}", decimal.Parse(Mean)) + " TZS for 100 USD ";
                        lblSB.Text = string.Format("{0:n2}", decimal.Parse(Sbuy)) + " TZS for 100 USD ";
                        lblSS.Text = string.Format("{0:n2}", decimal.Parse(Sell)) + " TZS for 100 USD ";

                        // Rates are quoted in TZS per 100 USD, so dividing by 100 gives the rate
                        // for 1 USD: a selling rate of 230000 gives 2300, and a 150 USD balance
                        // becomes 345000 TZS.
                        double price = double.Parse(Sell) / 100;
                        lblOne.Text = string.Format("{0:n2}", price) + " TZS as on " + eDate.ToShortDateString();
                        double total2 = (double)(balance2) * price;
                        // The cast truncates rather than rounds, so 345000.75 TZS is shown as
                        // 345000.
                        long totalLab2 = (long)total2;
                        lblTPF.Text = balance2 + " X " + (price) + " TZS = " + string.Format("{0:n0}", totalLab2);
                       
                        lblbFee.Text =  string.Format("{0:n0}", totalLab2);
                        lblFFee.Text = string.Format("{0:n0}", totalLab2);
                    }
                    catch
                    {
                        // Fallback for any failure above: uses the latest stored rate with its
                        // values shown unformatted; if none is stored, the rate and TZS labels
                        // stay empty while the USD labels are already filled.
                        DollarConversion c = dol.GetLatestConversion();
                        if (c != null)
                        {
                            string ExchangeDate = c.Exchange_Date;


                            DateTime eDate = DateTime.Parse(ExchangeDate);
                            lblMean.Text = c.Mean + " TZS for 100 USD ";
                            lblSB.Text = c.Spot_Buying + " TZS for 100 USD ";
                            lblSS.Text = c.Spot_Selling + " TZS for 100 USD ";

                            double price = double.Parse(c.Spot_Selling) / 100;
                            lblOne.Text = price + " TZS as on " + eDate.ToShortDateString();
                           
                            double total2 = (double)(balance2) * price;
                            long totalLab2 = (long)total2;
                            // Unlike the normal path, the TZS total here is appended without
                            // thousands grouping.
                            lblTPF.Text = balance2 + " X " + (price) + " TZS = " + totalLab2;

                            
                            lblbFee.Text = string.Format("{0:n0}", totalLab2);
                            lblFFee.Text = string.Format("{0:n0}", totalLab2);
                           
                        }
                    }
                }

            }
        }     

        protected void lnkSIM_Click(object sender, EventArgs e)
        {
            // Reloads the page as a new GET with the chosen panel type, so the non-postback setup
            // in Page_Load runs again and highlights that panel.
            Response.Redirect("CRDBOptions.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData((pID).ToString()) + "&type=" + BusinessLayer.Common.Utility.GetEncryptedData("SIM"));
        }

        protected void lnkBranch_Click(object sender, EventArgs e)
        {
            Response.Redirect("CRDBOptions.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData((pID).ToString()) + "&type=" + BusinessLayer.Common.Utility.GetEncryptedData("Branch"));
        }

        protected void lnkFahari_Click(object sender, EventArgs e)
        {
            Response.Redirect("CRDBOptions.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData((pID).ToString()) + "&type=" + BusinessLayer.Common.Utility.GetEncryptedData("Fahari"));
        }

        //Events    
        #endregion

        #region  "Functions"
        public void Alert(System.Web.UI.Page page, string message)
        {
            // After the message the browser is sent to the dashboard; the message is
            // JavaScript-encoded so quotes in it cannot break the script.
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');window.location='Dashboard.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');";
            // Uses the same script key as Alert, so if both are registered on one request for the
            // same page type, only the first registration is emitted.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        //number to roman numerals
        public static List<string> romanNumerals = new List<string>
    {
        "M",  "CM", "D",  "CD",
        "C",  "XC", "L",  "XL",
        "X",  "IX", "V",  "IV",
        "I"
    };
        /// <summary>
        /// Must stay in descending order and aligned index by index with romanNumerals, because
        /// ToRomanNumeral picks the first value that fits.
        /// </summary>
        public static List<int> numerals = new List<int>
    {
        1000,900,500,400,
        100,90,50,40,
        10,9,5,4,
        1
    };
        /// <summary>
        /// Greedy conversion: each pass takes the largest value not above what remains; 1994
        /// becomes M, CM, XC, IV, giving "MCMXCIV". Zero or negative input returns an empty string.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            string roman = string.Empty;

            while (number > 0)
            {
                int index = numerals.FindIndex(x => x <= number);
                number -= numerals[index];
                roman += romanNumerals[index];
            }

            return roman;
        }


        /// <summary>
        /// Convert a string to its upper-case MD5 hash string
        /// </summary>
        public static string ConvertStringtoMD5(string strword)
        {
            MD5 md5 = MD5.Create();
            // ASCII encoding turns any non-ASCII character into '?', so distinct non-ASCII inputs
            // can hash alike; the result is always 32 hex characters.
            byte[] hash = md5.ComputeHash(Encoding.ASCII.GetBytes(strword));
            return string.Join("", hash.Select(b => b.ToString("x2")).ToArray()).ToUpper();
        }
        //Functions   
        #endregion

        #region  Properties

        public PresentationLayer.Default1 Master
        {
            // Throws InvalidCastException if the page is ever given a master page of another type;
            // Page_Load relies on it to set lbl_User.
            get { return (Default1)base.Master; }
        }

        //Properties   
        #endregion
    }
}
