/*
 * Settles the return leg of a card payment for a permit application. On first load it reads the
 * gateway's vpc_ query fields and works out the outstanding fee: the permit fee plus the axle/GVM
 * surcharge, minus what earlier permit records for the same application already hold. It then
 * stores a payment row. When the response code is "0" it also moves the application to "Fee Paid",
 * stores a permit record, writes a PDF receipt, emails it and sends SMS notices. Every first load
 * ends with a redirect to the payment status page. Two row-bound handlers reformat the surcharge
 * grids, and getResponseDescription turns the gateway code into the text stored with the payment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using System.Web.Configuration;
using BusinessLayer.BusinessEntities.Transporter;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Employee;
using System.Net.Mail;
using System.Net;
using BusinessLayer.Common;

namespace PresentationLayer.Permit
{
    /// <summary>
    /// Code-behind page. The fields below hold per-request state: Page_Load fills them from the
    /// session and query string, and the row-bound handlers read pID and the helper objects during
    /// grid binding.
    /// </summary>
    public class PermitFeeReturn1 : System.Web.UI.Page
    {
        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page runs
        /// under a master of another type.
        /// </summary>
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }
        protected UpdatePanel upRegister;
        protected GridView gvSurcharge;
        protected GridView gvGVM;
        protected Label lblTF;
        protected Label lblPFee;
        protected Label lblSF;
        protected Label lbltotF;
        /// <summary>
        /// Helper entities used as data-access objects; sch, wta and wtg are fields because both
        /// Page_Load and the row-bound handlers query through them.
        /// </summary>
        Surcharge sch = new Surcharge();
        NewPermit viewPermit = new NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        WeightTicketGVM wtg = new WeightTicketGVM();
        Invoice inv = new Invoice();
        /// <summary>
        /// Read when the page object is constructed; if the FilePath app setting is missing,
        /// ToString throws and the page cannot be created. Receipts are written under this folder.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// Application id decoded from the base-64 pID query value; stays 0 when the parameter is
        /// absent.
        /// </summary>
        public long pID;
        public string ptype;
        /// <summary>
        /// Whole-unit amount after Page_Load divides the gateway's value by 100.
        /// </summary>
        public int amount;
        /// <summary>
        /// Gateway return values; each stays null when its query parameter is absent or empty.
        /// </summary>
        public string transno;
        public string receipt;
        public string message;
        public string batchno;
        public string authorizeid;
        public string hash;
        public string responsecode;
        public string merchant;
        public string card;
        public string token;
        public string response;
        /// <summary>
        /// Runs the complete settlement on the first GET. The query-string parsing must come first
        /// because the payment and permit records are filled from the fields it sets.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so code below never runs for
            // a request without a Contact session value.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // A pID that is not valid base-64 or not numeric throws here and the page fails
                // before any record is written.
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            // Updates the transporter's time stamp on every load, postbacks included;
            // Session["TID"] must be set or the ToString call throws.
            Registration reg = new Registration();
            reg.Transporter_ID = int.Parse(Session["TID"].ToString());
            reg.UpdateTime(reg);
            // Each gateway field is copied only when present, so missing ones keep their null
            // default.
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_TxnResponseCode"]))
                responsecode = Request.QueryString["vpc_TxnResponseCode"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_Message"]))
                message = Request.QueryString["vpc_Message"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_Amount"]))
            {
                // The gateway amount is in hundredths and the division is integer division, so
                // 250075 becomes 2500 and the remainder is dropped. A non-numeric value throws
                // FormatException.
                amount = int.Parse(Request.QueryString["vpc_Amount"].ToString());
                amount = amount / 100;
            }
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_Merchant"]))
                merchant = Request.QueryString["vpc_Merchant"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_ReceiptNo"]))
                receipt = Request.QueryString["vpc_ReceiptNo"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_TransactionNo"]))
                transno = Request.QueryString["vpc_TransactionNo"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_VerToken"]))
                token = Request.QueryString["vpc_VerToken"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_SecureHash"]))
                hash = Request.QueryString["vpc_SecureHash"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_AuthorizeId"]))
                authorizeid = Request.QueryString["vpc_AuthorizeId"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_Card"]))
                card = Request.QueryString["vpc_Card"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_BatchNo"]))
                batchno = Request.QueryString["vpc_BatchNo"].ToString();
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_VerToken"]))
                token = Request.QueryString["vpc_VerToken"].ToString();

            // A missing response code leaves responsecode null, and the Length check inside
            // getResponseDescription then throws before anything is stored.
            string res = getResponseDescription(responsecode);
            // Limiting the settlement to the first load keeps postbacks from recording a second
            // payment.
            if (!IsPostBack)
            {
                NewPermit per = new NewPermit();
                Schedule schd = new Schedule();
                Payment pay = new Payment();
                PermitAmount pfa = new PermitAmount();
                DollarConversion dc = new DollarConversion();
                BusinessLayer.BusinessEntities.Transporter.Permit pp = new BusinessLayer.BusinessEntities.Transporter.Permit();

                // Two lookups by the same id: one supplies the application number, the other the
                // status and owning transporter.
                NewPermit apn = per.GetAppNo((int)pID);
                NewPermit tpn = per.GetTPNo((int)pID);
                // Only an application in "Approved for Payment" that belongs to the signed-in
                // transporter goes on; any other case is redirected to the dashboard before
                // anything is written.
                if (tpn.Status != "Approved for Payment" || Convert.ToInt64(tpn.Transporter_ID) != Convert.ToInt64(Session["TID"]))
                {
                    Response.Redirect("Dashboard.aspx");
                }

                string appno = apn.Permit_Application_No;
                // Called for its side effects; a return value, if there is one, is not used here.
                pay.ValidateAppno_Status(appno);

                // Binding happens here, before the fee calculation, and on first load only; view
                // state keeps the rows on postbacks.
                gvSurcharge.DataSource = wta.GetAxels(appno);
                gvSurcharge.DataBind();
                gvGVM.DataSource = wtg.GetGVM(appno);
                gvGVM.DataBind();

                // The weight ticket serial links this application to its axle surcharge total.
                WeightTicketGVM wg = wtg.GetWeightNo(appno);
                long peramt = 0;
                decimal tsc = 0;
                long sc = 0;

                long wno = wg.Weight_Ticket_SNo;

                // Fee and surcharge ids come from the application's weight-ticket record. peramt
                // stays 0 when no fee row matches.
                WeightTicketGVM getd = wtg.GetDFHS(appno);
                PermitAmount mypf = pfa.EditFee(getd.PFee);
                if (mypf != null)
                {
                    peramt = mypf.Fee;
                }


                // sc is the surcharge rate multiplier; it stays 0 when the surcharge row is not
                // found.
                Surcharge ss = sch.EditSurcharge(getd.PSurcharge);
                if (ss != null)
                {
                    sc = ss.S_Surcharge;
                }

                // The axle/GVM surcharge total is scaled by the rate only when the rate is
                // positive. For example, 12.5 times 20 gives 250. With a rate of 0 the raw total
                // is kept as the fee.
                WeightTicketAxel w = wta.GetTotalSurcharge(wno);
                tsc = w.Axel_GVM_Surcharge;
                if (sc > 0)
                {
                    tsc = (tsc * sc);
                }

                // Kept for the permit date set in the success branch.
                Schedule getsch = schd.GetSchedule(appno);
                Boolean sp = false;
                pp.Permit_Application_No = appno;
                // Earlier permit records for the same application hold fees already paid in past
                // payments.
                List<BusinessLayer.BusinessEntities.Transporter.Permit> pr = pp.GetPermitFees();
                long pa = 0;
                decimal tp = 0;
                decimal tps = 0;
                decimal tpt = 0;

                // Only the difference still owed is charged, floored at zero. Example: fee 500 and
                // surcharge 250 against earlier records of 500 and 100 give peramt 0 and tsc 150.
                // An empty list still sets sp with zero sums, so the receipt prints a
                // previous-paid line of 0.
                if (pr != null)
                {
                    pa = pr.Sum(pf => pf.Permit_Fee);
                    tps = pr.Sum(pf => pf.Surcharge_Fee);
                    tsc = tsc - tps;
                    if (tsc < 0)
                    {
                        tsc = 0;
                    }
                    peramt = peramt - pa;
                    if (peramt < 0)
                    {
                        peramt = 0;
                    }
                    sp = true;
                }
                // Total of earlier fee and surcharge, printed on the receipt's previous-paid line.
                tpt = pa+ tps;


                // tf is the outstanding total shown on the page. The n0 format rounds to whole
                // units with separators, while lbltotF shows the unformatted decimal.
                decimal tf = peramt + tsc;
                lblPFee.Text = string.Format("{0:n0}", peramt);
                lblSF.Text = string.Format("{0:n0}", tsc);
                lblTF.Text = string.Format("{0:n0}", tf) + " USD";
                lbltotF.Text = Convert.ToString(tf)  + " USD";

                tp = (tf - pa);
                if (tp < 0)
                {
                    tp = 0;
                }
                
                // Next permit number and payment serial are last inserted id plus one. If the
                // lookup throws, a fixed starting value is used. tys also becomes the key in the
                // final redirect.
                long tpy = 0, tys = 0;
                try
                {
                    tpy = pp.GetLastInsertedId() + 1;
                }
                catch
                {
                    tpy = 34561201;
                }

                try
                {
                    tys = pay.GetLastInsertedId() + 1;
                }
                catch
                {
                    tys = 34561201;
                }

                // Rate is Spot_Selling divided by 100, for example "230000" gives 2300. With no
                // conversion row it stays 0, so every TShs equivalent on the receipt prints 0. A
                // non-numeric Spot_Selling throws here.
                DollarConversion getdc = dc.GetLatestConversion();
                double conv = 0;
                if (getdc != null)
                {
                    conv = double.Parse(getdc.Spot_Selling) / 100;
                }
                // A payment row is stored for every return, passed or failed. Payment_Type takes
                // the raw card code, Card is fixed text and Currency is fixed to "TZS".
                pay.Payment_SNO = tys;
                pay.Application_No = appno;
                pay.Payment_Type = card;
                pay.Currency = "TZS";
                pay.Amount = amount;
                pay.Payment_Trans_No = transno;
                pay.Receipt_No = receipt;
                pay.Message = message;
                pay.Batch_No = batchno;
                pay.Authorize_Id = authorizeid;
                pay.Secure_Hash = hash;
                pay.Response_Code = responsecode;
                pay.Merchant = merchant;
                pay.Card = "Credit Card";
                pay.Token = token;
                // Only the code "0" counts as passed; every other code is recorded as "Failed".
                if (responsecode == "0")
                {
                    pay.Status = "Passed";

                }
                else
                {
                    pay.Status = "Failed";
                }
                pay.Response = res;
                // The audit field records the transporter id from the session.
                pay.AuditBy = long.Parse(Session["TID"].ToString());
                pay.BOT = (decimal)conv;
                pay.AddPayment(pay);
                // Success branch. Everything below depends on the payment having passed; a failed
                // payment goes straight to the redirect at the end.
                if (responsecode == "0")
                {
                    Registration reg1 = new Registration();
                    Registration reg2 = new Registration();
                    UserDetails ud = new UserDetails();
                    AddComments ac = new AddComments();
                    ApplicationStatus app = new ApplicationStatus();
                    PermitDays pd = new PermitDays();
                    S_SMTP s = new S_SMTP();
                    VehicleRegistration vr = new VehicleRegistration();
                    UserDetails ud1 = new UserDetails();
                    SText st1 = new SText();
                    S_SMS ss1 = new S_SMS();




                    // getreg feeds the receipt address, the permit record and the applicant SMS;
                    // getreg1 supplies the email recipient.
                    Registration getreg = reg1.GetRegDetails(tpn.Transporter_ID);
                    Registration getreg1 = reg2.GetRegDetails(tpn.Transporter_ID);
   
                    NewPermit np = per.GePDetails((int)pID);
                    // The examiner is the ALC commenter, or the Acting ALC if there is none; the
                    // authoriser is found the same way for DSE. If neither role has commented,
                    // reading Emp_Detail_ID throws and nothing below runs, although the payment
                    // row is already stored.
                    AddComments alc = ac.GetFullName("ALC", (int)pID);
                    if (alc == null)
                    {
                        alc = ac.GetFullName("Acting ALC", (int)pID);
                    }
                    AddComments dse = ac.GetFullName("DSE", (int)pID);
                    if (dse == null)
                    {
                        dse = ac.GetFullName("Acting DSE", (int)pID);
                    }
                    UserDetails alcc = ud.GetEmpDetails(alc.Emp_Detail_ID);
                    UserDetails dsee = ud.GetEmpDetails(dse.Emp_Detail_ID);

                    // cn becomes the name on the permit and receipt; tm1 collects registration
                    // numbers.
                    string cn = "";
                    string tm1 = "";
                    List<VehicleRegistration> tvreg = vr.GetReg(appno);
                    if (tvreg != null)
                    {
                        // Joins registration numbers with ", ", for example "T1" and "T2" give
                        // "T1, T2"; stays empty when there are none.
                        foreach (VehicleRegistration t2 in tvreg)
                        {
                            if (string.IsNullOrEmpty(tm1))
                            {
                                tm1 = t2.Registration_No;
                            }
                            else
                            {
                                tm1 = tm1 + ", " + t2.Registration_No;
                            }
                        }
                    }

                    // Status becomes "Fee Paid", which takes the application out of the "Approved
                    // for Payment" state required above.
                    per.Application_No = pID;
                    per.Status = "Fee Paid";
                    per.UpdateStatus(per);

                    // Adds a comment-trail entry from the applicant with employee id 0, routed to
                    // DSE.
                    ac.Emp_Detail_ID = 0;
                    ac.Application_No = np.Application_No;
                    ac.Transporter_ID = np.Transporter_ID;
                    ac.Comments = "Permit Fees Paid";
                    ac.FullName = Session["Contact"].ToString();
                    ac.Designation = "Applicant";
                    ac.Status = "Forward to DSE";
                    ac.Status_ID = 0;
                    ac.Comments_Given = "Applicant";
                    ac.Comments_From = "DSE";
                    ac.InsertComments(ac);

                    // Moves the workflow stage to DSE with status id 4 and marks the comments as
                    // returned.
                    app.Application_No = int.Parse(pID.ToString());
                    app.Status = "DSE";
                    app.Status_ID = 4;
                    app.Comments_From = "Applicant";
                    app.Comments_Return = "yes";
                    app.UpdateComments(app);

                    // Invoice lookup; if it is missing, the permit record gets no invoice number
                    // and the receipt prints an empty one.
                    Invoice ii = inv.GetIDetails(appno);
                    // Uses the company name when it is set, otherwise the contact person.
                    if (!string.IsNullOrEmpty(getreg.Transporter_Name))
                    {
                        cn = getreg.Transporter_Name;
                    }
                    else
                    {
                        cn = getreg.Contact_Person;
                    }
                    // Stores a permit record with the outstanding amounts only, so later
                    // GetPermitFees sums include this payment. The permit date is the scheduled
                    // travel date, or now when there is no schedule.
                    pp.Permit_No = tpy;
                    pp.Permit_Application_No = appno;
                    pp.Transporter_Name = cn;


                    if (getsch != null)
                    {
                        pp.Permit_Date = getsch.Travel_Date;
                    }
                    else
                    {
                        pp.Permit_Date = DateTime.Now;
                    }
                    pp.Examined = alcc.Full_Name;
                    pp.Authorized = dsee.Full_Name;
                    pp.Permit_Fee = peramt;
                    // The surcharge is truncated to a whole number, for example 150.75 is stored
                    // as 150.
                    pp.Surcharge_Fee = (long)tsc;
                    if (ii != null)
                    {
                        pp.Invoice_No = ii.SNO;
                    }
                    // The receipt number must be numeric; a missing or non-numeric value throws
                    // here and the permit record is not saved.
                    pp.Receipt_No = long.Parse(receipt);
                    pp.AddPermitDetails(pp);
                    // Copies the current validity-days setting id onto the application's
                    // weight-ticket record when one exists.
                    PermitDays getpd = pd.GetVDays();
                    if (getpd != null)
                    {
                        wtg.PDays = getpd.SNO;
                        wtg.Permit_Application_No = appno;
                        wtg.UpdateDays(wtg);
                    }
                    // Only changes the text shown on the receipt; the payment row above already
                    // holds the raw code, and other codes are printed as received.
                    if(card == "VC")
                    {
                        card = "Visa";
                    }
                    // The document is created outside the try so Close runs after it. Any
                    // exception while the receipt is built is swallowed, which can leave a partial
                    // file or none.
                    Document doc = new Document(PageSize.A4, 20f, 20f, 20f, 20f);
                    try
                    {
                        // One file per application number; FileMode.Create overwrites an earlier
                        // receipt for the same application.
                        string fname = f_Path + "/Receipts/" + np.Permit_Application_No + ".pdf";
                        // Header image loaded from the site's Images folder.
                        string fname1 = Server.MapPath("~") + "/Images/coarm.JPG";
                        // Create PDF Writer
                        PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(fname, FileMode.Create));
                        doc.Open();

                        // Bold 10pt for labels, plain 10pt for body text and 12pt for titles.
                        Font font1 = FontFactory.GetFont("Times New Roman", 10, Font.BOLD);
                        Font font2 = FontFactory.GetFont("Times New Roman", 10);
                        Font font3 = FontFactory.GetFont("Times New Roman", 12);

                        Paragraph heading1 = new Paragraph("Receipt No." + receipt, font2);
                        heading1.Alignment = Element.ALIGN_RIGHT;
                        heading1.SpacingAfter = 5;

                        Paragraph heading2 = new Paragraph("Receipt Date & Time : " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), font2);
                        heading2.Alignment = Element.ALIGN_RIGHT;
                        heading2.SpacingAfter = 5;

                        Paragraph tt = new Paragraph("Receipt", font3);
                        tt.Alignment = Element.ALIGN_CENTER;
                        tt.SpacingAfter = 5;

                        Paragraph heading10 = new Paragraph("NORTHLAND STATE GOVERNMENT", font3);
                        heading10.Alignment = Element.ALIGN_CENTER;
                        heading10.SpacingAfter = 3;

                        Paragraph heading0 = new Paragraph("HIGHWAY LICENSING AUTHORITY", font3);
                        heading0.Alignment = Element.ALIGN_CENTER;
                        heading0.SpacingAfter = 15;

                        iTextSharp.text.Image c1 = iTextSharp.text.Image.GetInstance(fname1);
                        c1.ScalePercent(50f, 50f);
                        c1.SpacingAfter = 5;
                        c1.Alignment = Element.ALIGN_CENTER;

                        // Add content to the PDF
                        doc.Add(heading10);
                        // Header order: titles, image, "Receipt" caption, then receipt number and
                        // time aligned right.
                        doc.Add(heading0);
                        doc.Add(c1);
                        doc.Add(tt);
                        doc.Add(heading1);
                        doc.Add(heading2);


                        // Four columns with the outer ones left empty as margins; labels go in the
                        // second column and values in the third.
                        PdfPTable table1 = new PdfPTable(4);
                        table1.WidthPercentage = 100;
                        int[] widths1 = new int[4] { 5, 15, 60, 20 };
                        table1.SetWidths(widths1);

                        // The white borders hide every cell outline in the receipt tables.
                        PdfPCell cell11 = new PdfPCell();
                        cell11.BorderColor = BaseColor.White;
                        cell11.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                        PdfPCell cell12 = new PdfPCell();
                        cell12.BorderColor = BaseColor.White;
                        cell12.AddElement(new Paragraph("M/S in Form:", font1));
                        cell12.AddElement(new Paragraph("P.O. Box:", font2));
                        // Labels and values are added under the same conditions so they line up by
                        // position: the P.O. Box label sits beside Address1, and the Zip label
                        // beside Pobox.
                        if (!string.IsNullOrEmpty(getreg.Pobox))
                        {
                            cell12.AddElement(new Paragraph("Zip/Postal Code:", font2));
                        }
                        if (!string.IsNullOrEmpty(getreg.City))
                        {
                            cell12.AddElement(new Paragraph("City:", font2));
                        }
                        cell12.AddElement(new Paragraph("Country:", font2));
                        cell12.VerticalAlignment = PdfPCell.ALIGN_LEFT;



                        // Value column; its paragraphs must stay in the same order and conditions
                        // as cell12's labels.
                        PdfPCell cell14 = new PdfPCell();
                        cell14.BorderColor = BaseColor.White;
                        cell14.AddElement(new Paragraph(cn, font2));
                        cell14.AddElement(new Paragraph(getreg.Address1, font2));
                        if (!string.IsNullOrEmpty(getreg.Pobox))
                        {
                            cell14.AddElement(new Paragraph(getreg.Pobox, font2));
                        }
                        if (!string.IsNullOrEmpty(getreg.City))
                        {
                            cell14.AddElement(new Paragraph(getreg.City, font2));
                        }
                        cell14.AddElement(new Paragraph(getreg.Country, font2));
                        cell14.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell15 = new PdfPCell();
                        cell15.BorderColor = BaseColor.White;
                        cell15.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table1.AddCell(cell11);
                        table1.AddCell(cell12);
                        table1.AddCell(cell14);
                        table1.AddCell(cell15);
                        table1.SpacingAfter = 15;
                        doc.Add(table1);

                        // Centre column of 90 between two blank 5-width columns holds the invoice
                        // and payment details.
                        PdfPTable table2 = new PdfPTable(3);
                        table2.WidthPercentage = 100;
                        int[] widths2 = new int[3] { 5, 90, 5 };
                        table2.SetWidths(widths2);

                        PdfPCell cell21 = new PdfPCell();
                        cell21.BorderColor = BaseColor.White;
                        cell21.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                        PdfPCell cell22 = new PdfPCell();
                        cell22.BorderColor = BaseColor.White;
                        // Invoice number prints blank when no invoice was found.
                        cell22.AddElement(new Paragraph("Invoice No : " + (ii != null ? Convert.ToString(ii.SNO) : ""), font2));
                        cell22.AddElement(new Paragraph("Application No : " + appno, font2));
                        cell22.AddElement(new Paragraph("Payments to be made against A/c No : 0000000000000", font2));
                        cell22.AddElement(new Paragraph("Mode of Payment : " + card, font2));
                        cell22.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell24 = new PdfPCell();
                        cell24.BorderColor = BaseColor.White;
                        cell24.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        table2.AddCell(cell21);
                        table2.AddCell(cell22);
                        table2.AddCell(cell24);
                        table2.SpacingAfter = 15;
                        doc.Add(table2);

                        // Amount block: labels in the narrow column, amount lines in the wide one.
                        PdfPTable table3 = new PdfPTable(4);
                        table3.WidthPercentage = 100;
                        int[] widths3 = new int[4] { 5, 13, 62, 20 };
                        table3.SetWidths(widths3);

                        PdfPCell cell31 = new PdfPCell();
                        cell31.BorderColor = BaseColor.White;
                        cell31.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                        PdfPCell cell32 = new PdfPCell();
                        cell32.BorderColor = BaseColor.White;
                        cell32.AddElement(new Paragraph("Paid Amount:-", font2));
                        cell32.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell34 = new PdfPCell();
                        cell34.BorderColor = BaseColor.White;
                        cell34.AddElement(new Paragraph());
                        // Each line shows USD and a TShs equivalent made by multiplying by conv.
                        // The surcharge line appears only when a surcharge is still owed, and the
                        // previous-paid line only when earlier permit records exist.
                        cell34.AddElement(new Paragraph("Permit fee USD " + peramt + " equv. " + (peramt * conv) + " TShs ", font2));
                        if (tsc > 0)
                        {
                            cell34.AddElement(new Paragraph("Surcharge fee USD " + tsc + " equv. " + ((double)tsc * conv) + " TShs ", font2));
                        }
                        if(sp)
                        {
                            cell34.AddElement(new Paragraph("Previou paid fee USD " + tpt + " equv. " + (pa*conv) + " TShs ", font2));
                        }
                        // The total's TShs figure is the gateway amount itself, not tf times conv.
                        cell34.AddElement(new Paragraph("Total fee USD " + tf + " equv. " + amount + " TShs ", font2));
                        cell34.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell35 = new PdfPCell();
                        cell35.BorderColor = BaseColor.White;
                        cell35.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table3.AddCell(cell31);
                        table3.AddCell(cell32);
                        table3.AddCell(cell34);
                        table3.AddCell(cell35);
                        table3.SpacingAfter = 15;
                        doc.Add(table3);


                        // Route and vehicle line. The GVM value comes from the weight ticket read
                        // before the fee calculation.
                        PdfPTable table4 = new PdfPTable(2);
                        table4.WidthPercentage = 100;
                        int[] widths4 = new int[2] { 5, 90 };
                        table4.SetWidths(widths4);

                        PdfPCell cell41 = new PdfPCell();
                        cell41.BorderColor = BaseColor.White;
                        cell41.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                        PdfPCell cell42 = new PdfPCell();
                        cell42.BorderColor = BaseColor.White;
                        cell42.AddElement(new Paragraph("Vehicle Registration No(s) " + tm1 + ". GVM " + wg.GVM_Actual_Weight + ". Route From " + np.Route_From + " Route To " + np.Route_To + " Via " + np.Route_Via, font2));
                        cell42.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table4.AddCell(cell41);
                        table4.AddCell(cell42);
                        // The large spacing pushes the footer toward the bottom of the page.
                        table4.SpacingAfter = 300;
                        doc.Add(table4);

                        // Empty paragraph that only adds 60 points of space before the footer.
                        Paragraph p1 = new Paragraph("", font2);
                        p1.Alignment = Element.ALIGN_RIGHT;
                        p1.SpacingAfter = 60;

                        Paragraph p = new Paragraph("**************** System generated document ****************", font2);
                        p.Alignment = Element.ALIGN_CENTER;
                        p.SpacingAfter = 5;


                        doc.Add(p1);
                        doc.Add(p);

                    }
                    catch
                    {

                    }

                    // Closing the document writes the file the email below attaches.
                    doc.Close();


                    // Email failures are swallowed so the SMS step and the redirect still run.
                    try
                    {
                        EText et = new EText();
                        string aw = getreg1.Email_ID;
                        string ie = f_Path + "/Receipts/" + np.Permit_Application_No + ".pdf";
                        string attachmentPath = ie;
                        string fromAddress = "";

                        // These placeholders are replaced in either branch below.
                        SmtpClient smtp = new SmtpClient();
                        int port = 0;
                        MailMessage mail = new MailMessage();
                        string subject = "Application No : " + appno;

                        string body = "Dear " + getreg1.Contact_Person + ", <br><br>";
                        body += "Please find attachement of your payment receipt <br><br> Regards,<br>DSE<br />Licensing Office";

                        
                        string message1 = "";
                        // The message body is email template "5", or empty when that template is
                        // missing.
                        SText et1 = et.GetEmail("5");
                        if (et1 != null)
                        {
                            message1 = et1.E_Text;
                        }
                        // Uses the stored SMTP settings, with the password base-64 decoded; a
                        // non-numeric port or SSL flag throws and is caught below.
                        S_SMTP smtp1 = s.getSMTPText();
                        if (smtp1 != null)
                        {
                            port = int.Parse(smtp1.SMTP_Port);
                            fromAddress = smtp1.From_Address;
                            mail = new MailMessage(fromAddress, aw, subject, message1);
                            mail.Attachments.Add(new System.Net.Mail.Attachment(attachmentPath));
                            mail.IsBodyHtml = true;
                            smtp = new SmtpClient(smtp1.SMTP_Address, port);
                            smtp.UseDefaultCredentials = false;
                            smtp.EnableSsl = Convert.ToBoolean(smtp1.SSL_Enable);
                            smtp.Credentials = new NetworkCredential(smtp1.SMTP_UName, Utility.DecodeFrom64(smtp1.SMTP_Password));
                        }
                        else
                        {
                            // Without stored settings, falls back to the SmtpServer app setting on
                            // port 587 with fixed credentials.
                            fromAddress = "noreply@mailer.example";
                            mail = new MailMessage(fromAddress, aw, subject, message1);
                            mail.Attachments.Add(new System.Net.Mail.Attachment(attachmentPath));
                            mail.IsBodyHtml = true;
                            smtp = new SmtpClient(WebConfigurationManager.AppSettings["SmtpServer"], 587);
                            smtp.UseDefaultCredentials = false;
                            smtp.Credentials = new NetworkCredential("noreply@mailer.example", "<SMTP_PASSWORD>");
                        }
                        smtp.Send(mail);
                    }
                    catch
                    {

                    }
                    // Two notices: template 15 to the DSE mobile number, and template 18 to the
                    // applicant. Any failure, including a missing DSE user or template, is
                    // swallowed.
                    try
                    {
                        UserDetails getmob1 = ud1.GetMobile("DSE");

                        SText sth1 = st1.GetSMST("15");
                        S_SMS smss = ss1.getSMSText();
                        if (smss != null)
                        {
                            // Sends only when a DSE number exists and template 15 passes
                            // ValidateSMSText.
                            if (!string.IsNullOrEmpty(getmob1.Mobile_Number) && st1.ValidateSMSText("15"))
                            {
                                string smsUsername = smss.UserName;
                                string smspass = Utility.DecodeFrom64(smss.PWD);
                                string smsfrom = smss.From_Address;
                                string smsbody = "Application No : " + np.Permit_Application_No + " " + sth1.E_Text;
                                string smsto = getmob1.Mobile_Number;
                                // The check matches "255" anywhere in the number, not just at the
                                // start; only numbers without it get the prefix.
                                if (!smsto.Contains("255"))
                                {
                                    smsto = "255" + smsto;
                                }
                                string service = smss.Mobile_Service;
                                SMSGateway.PushSMS(smspass, smsUsername, smsfrom, service, smsbody, smsto);
                            }
                        }

                        if (smss != null)
                        {
                            SText sth11 = st1.GetSMST("18");
                            if (st1.ValidateSMSText("18"))
                            {
                                string smsUsername = smss.UserName;
                                string smspass = Utility.DecodeFrom64(smss.PWD);
                                string smsfrom = smss.From_Address;
                                string smsbody = "Application No : " + np.Permit_Application_No + " " + sth11.E_Text;
                                // The applicant's home number is prefixed with their ISD code when
                                // set, otherwise with 255, unless it already contains 255.
                                string smsto = getreg.Contact_Per_Home;
                                string isd = getreg.ISD_Code;
                                if (!smsto.Contains("255"))
                                {
                                    if(!string.IsNullOrEmpty(isd))
                                    {
                                        smsto = isd + smsto;
                                    }
                                    else
                                    {
                                        smsto = "255" + smsto;
                                    }
                                }
                                string service = smss.Mobile_Service;
                                SMSGateway.PushSMS(smspass, smsUsername, smsfrom, service, smsbody, smsto);
                            }
                        }
                    }
                    catch
                    {

                    }

                    // Success path. The payment serial is encrypted into the status page link;
                    // return stops the method after the redirect call.
                    Response.Redirect("PaymentStatus1.aspx?pno=" + Utility.GetEncryptedData(tys.ToString()));
                    return;
                }

                // Failed payment: the same redirect, so the status page can show the stored
                // failure.
                Response.Redirect("PaymentStatus1.aspx?pno=" + Utility.GetEncryptedData(tys.ToString()));
            }
        }
        /// <summary>
        /// Reformats one axle grid data row. It parses cells 1–5 as numbers and recomputes cell 5
        /// as cell 4 times a surcharge rate. The default rate comes from GetSurchargeRate and is
        /// replaced by the application's own surcharge entry when the status is Fee Paid, Issued
        /// Permit or Approved for Payment. Example: 2.50 times 20 gives 50.00. Cells must hold
        /// plain numerals, since int.Parse rejects group separators. Each row makes its own
        /// lookups.
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                long peramt;

                TableCell tc = e.Row.Cells[1];
                TableCell tc1 = e.Row.Cells[2];
                TableCell tc2 = e.Row.Cells[3];
                TableCell tc3 = e.Row.Cells[4];
                TableCell tc4 = e.Row.Cells[5];

                int n1 = int.Parse(tc.Text);
                int n2 = int.Parse(tc1.Text);
                int n3 = int.Parse(tc2.Text);
                decimal n4 = decimal.Parse(tc3.Text);
                decimal n5 = decimal.Parse(tc4.Text);

                // If the application is not found, the bound values are reformatted unchanged. In
                // the listed statuses with no weight-ticket record, cell 5 keeps its bound value.
                NewPermit myp = viewPermit.GePDetails((int)pID);
                if(myp != null)
                {
                    WeightTicketAxel gets = wta.GetSurchargeRate();
                    peramt = gets.Surcharge_Rate;
                    if (myp.Status == "Fee Paid" || myp.Status == "Issued Permit" || myp.Status == "Approved for Payment")
                    {
                        WeightTicketGVM getd = wtg.GetDFHS(myp.Permit_Application_No);
                        if (getd != null)
                        {
                            Surcharge ss = sch.EditSurcharge(getd.PSurcharge);
                            if (ss != null)
                            {
                                peramt = ss.S_Surcharge;
                            }
                            n5 = n4 * (int)peramt;
                        }
                    }
                    else
                    {
                        n5 = n4 * (int)peramt;
                    }
                }
                // Counts are shown as whole numbers and the last two columns with two decimals.
                tc.Text = string.Format("{0:n0}", n1);
                tc1.Text = string.Format("{0:n0}", n2);
                tc2.Text = string.Format("{0:n0}", n3);
                tc3.Text = string.Format("{0:n2}", n4);
                tc4.Text = string.Format("{0:n2}", n5);

            }
        }
        /// <summary>
        /// Same logic as schRowDataBound for the GVM grid; the two must be changed together to keep
        /// both grids consistent.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                long peramt;

                TableCell tc = e.Row.Cells[1];
                TableCell tc1 = e.Row.Cells[2];
                TableCell tc2 = e.Row.Cells[3];
                TableCell tc3 = e.Row.Cells[4];
                TableCell tc4 = e.Row.Cells[5];

                int n1 = int.Parse(tc.Text);
                int n2 = int.Parse(tc1.Text);
                int n3 = int.Parse(tc2.Text);
                decimal n4 = decimal.Parse(tc3.Text);
                decimal n5 = decimal.Parse(tc4.Text);

                // Same status rule as the axle grid: the application's own surcharge rate replaces
                // the default only in the three listed statuses.
                NewPermit myp = viewPermit.GePDetails((int)pID);
                if (myp != null)
                {
                    WeightTicketAxel gets = wta.GetSurchargeRate();
                    peramt = gets.Surcharge_Rate;
                    if (myp.Status == "Fee Paid" || myp.Status == "Issued Permit" || myp.Status == "Approved for Payment")
                    {
                        WeightTicketGVM getd = wtg.GetDFHS(myp.Permit_Application_No);
                        if (getd != null)
                        {
                            Surcharge ss = sch.EditSurcharge(getd.PSurcharge);
                            if (ss != null)
                            {
                                peramt = ss.S_Surcharge;
                            }
                            n5 = n4 * (int)peramt;
                        }
                    }
                    else
                    {
                        n5 = n4 * (int)peramt;
                    }
                }
                tc.Text = string.Format("{0:n0}", n1);
                tc1.Text = string.Format("{0:n0}", n2);
                tc2.Text = string.Format("{0:n0}", n3);
                tc3.Text = string.Format("{0:n2}", n4);
                tc4.Text = string.Format("{0:n2}", n5);

            }
        }
        /// <summary>
        /// Shows a browser alert and then sends the user to the dashboard. Alert and Alert1 share
        /// one script key, so only the first of them registered in a request runs.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Same as Alert but without navigation.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Maps the gateway response code to display text. An empty string returns "Unknown", and
        /// any unlisted code, for example "E", returns "Unable to be determined". A null code
        /// throws on the Length check.
        /// </summary>
        public string getResponseDescription(string vResponseCode)
        {
            string result = "Unknown";
            // check if a single digit response code
            if (vResponseCode.Length > 0)
            {
                switch (vResponseCode)
                {
                    case "0": result = "Transaction Successful"; break;
                    case "1": result = "Transaction Declined"; break;
                    case "2": result = "Bank Declined Transaction"; break;
                    case "3": result = "No Reply from Bank"; break;
                    case "4": result = "Expired Card"; break;
                    case "5": result = "Insufficient Funds"; break;
                    case "6": result = "Error Communicating with Bank"; break;
                    case "7": result = "Payment Server detected an error"; break;
                    case "8": result = "Transaction Type Not Supported"; break;
                    case "9": result = "Bank declined transaction (Do not contact Bank)"; break;
                    case "A": result = "Transaction Aborted"; break;
                    case "B": result = "Transaction Declined - Contact the Bank"; break;
                    case "C": result = "Transaction Cancelled"; break;
                    case "D": result = "Deferred transaction has been received and is awaiting processing"; break;
                    case "F": result = "3-D Secure Authentication failed"; break;
                    case "I": result = "Card Security Code verification failed"; break;
                    case "L": result = "Shopping Transaction Locked (Please try the transaction again later)"; break;
                    case "N": result = "Cardholder is not enrolled in Authentication scheme"; break;
                    case "P": result = "Transaction has been received by the Payment Adaptor and is being processed"; break;
                    case "R": result = "Transaction was not processed - Reached limit of retry attempts allowed"; break;
                    case "S": result = "Duplicate SessionID"; break;
                    case "T": result = "Address Verification Failed"; break;
                    case "U": result = "Card Security Code Failed"; break;
                    case "V": result = "Address Verification and Card Security Code Failed"; break;
                    default: result = "Unable to be determined"; break;
                }

                return result;

            }
            else
            {
                return result;
            }
        }
    }
}
