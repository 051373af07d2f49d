/*
 * Shows the payment receipt for one permit application to a signed-in admin, and lets them
 * download it as a PDF. Page_Load decodes the application id from the query string and loads the
 * transporter registration, payment, invoice, weight ticket, permit fee rows and exchange rate,
 * then fills the on-screen labels. The download handler repeats the same lookups because page
 * fields do not survive a postback. It then either streams a PDF already saved under the
 * configured receipts folder, or builds one with iTextSharp, saves it there and streams it. Both
 * paths compute fees the same way: fee rows are summed in USD and converted to TShs at a
 * per-payment or latest rate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PresentationLayer.Admin
{
    public partial class ViewReceipt : System.Web.UI.Page
    {
        /// <summary>
        /// Decoded application id. ASP.NET creates a new page instance for each request, so this is
        /// set again by Page_Load on the first request and by lnkReceipt_Click on the postback,
        /// never carried over between them.
        /// </summary>
        public long pID;

        /// <summary>
        /// Base folder for saved receipts, read from the FilePath app setting when the page object
        /// is constructed. The indexer returns null for a missing key, so the setting must exist or
        /// the page cannot be created. Receipts live in its Receipts subfolder.
        /// </summary>
        public String f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// Typed access to the admin master page, so members of Default1_admin can be used without
        /// a cast at each call site.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        /// <summary>
        /// Fills the receipt labels on the first request only. Postbacks skip the lookups, and the
        /// labels keep their text through view state. Visitors without an admin session, or with a
        /// missing or undecodable id, are sent away before any data is read.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so nothing below runs for a request
            // without an AID session value.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            // The link sits inside an UpdatePanel. Registering it as a full postback control makes
            // its click a normal request, because a file download cannot be delivered through an
            // asynchronous partial-page response.
            scriptManager.RegisterPostBackControl(this.lnkReceipt);
            if (!Page.IsPostBack)
            {
                try
                {
                    // The query value is decoded by Utility.DecodeFrom64 and then converted to
                    // Int32. Text that is not numeric or is outside the Int32 range makes Convert
                    // throw, and the catch below redirects to the dashboard. For example, a value
                    // decoding to "42" gives pID = 42.
                    if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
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

                NewPermit newpermit = new NewPermit();
                newpermit.GePDetails(pID);
                NewPermit np1 = new NewPermit();
                WeightTicketAxel weightIndi = new WeightTicketAxel();
                WeightTicketGVM weightDFHS = new WeightTicketGVM();

                AddComments actComments = new AddComments();
                UserDetails uDetails = new UserDetails();

                ApplicationStatus appstatus = new ApplicationStatus();
                Invoice invDetails = new Invoice();
                PermitDays pdays = new PermitDays();
                VehicleRegistration veh = new VehicleRegistration();
                EVRegistration eveh = new EVRegistration();
                Surcharge surcharge = new Surcharge();
                Payment pay = new Payment();
                Cargo cargo = new Cargo();
                DollarConversion dollarC = new DollarConversion();
                Registration reg = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit pdetails = new BusinessLayer.BusinessEntities.Transporter.Permit();

                // np supplies the transporter id, cargo and route. rdetails supplies the name and
                // address lines shown at the top of the receipt.
                NewPermit np = np1.GePDetails(pID);
                Registration rdetails = reg.GetRegDetails(np.Transporter_ID);

                string tname = "";
                string vregno = "";
                string evregno = "";
                if (np != null)
                {
                    // The display name falls back to the contact person when the transporter has
                    // no company name.
                    if (!String.IsNullOrEmpty(rdetails.Transporter_Name))
                        tname = rdetails.Transporter_Name;
                    else
                        tname = rdetails.Contact_Person;

                    string add2 = "";
                    if (!String.IsNullOrEmpty(rdetails.Address2))
                        add2 = ", " + rdetails.Address2;

                    PermitDays pdays1 = pdays.GetVDays();
                    if (pdays1 != null)
                    {
                        long vday = pdays1.Valid_Days;
                    }
                    long policecount = np.No_Polices;
                    long vehcount = np.No_Vehicles;

                    // The application number from GetAppNo is the key for every later lookup:
                    // permit, invoice, vehicles, weight ticket, payment and fee rows.
                    NewPermit np2 = np1.GetAppNo(pID);
                    string pappno = np2.Permit_Application_No;

                    // Only applications that ValidatePermit accepts get a receipt. Any other
                    // number sends the admin back to the dashboard before anything is displayed.
                    if (!pdetails.ValidatePermit(pappno)) { Response.Redirect("Dashboard.aspx"); }

                    // Breadcrumb back to the application view. The id is passed in the form
                    // produced by Utility.GetEncryptedData. The label renders this string as HTML,
                    // so it is not encoded.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    BusinessLayer.BusinessEntities.Transporter.Permit pdetails1 = pdetails.GetPDetails(pappno);

                    Invoice invDetails1 = invDetails.GetIDetails(pappno);

                    Surcharge surchargedetails = surcharge.getSurcharge();

                    if (surchargedetails != null)
                    {
                        long stype = surchargedetails.S_Surcharge;
                        string ssdesc = stype.ToString();
                    }
                    if (!String.IsNullOrEmpty(np.Escort_Veh_No1))
                    {
                        string escort1 = np.Escort_Veh_No1;
                    }
                    if (!String.IsNullOrEmpty(np.Escort_Veh_No2))
                    {
                        string escort2 = np.Escort_Veh_No2;
                    }

                    // Joins all vehicle registration numbers with ", ". For example, rows "T100"
                    // and "T200" give "T100, T200". A null list leaves the string empty.
                    List<VehicleRegistration> vregDetails = veh.GetReg(pappno);
                    if (vregDetails != null)
                    {
                        foreach (VehicleRegistration vdata in vregDetails)
                        {
                            if (String.IsNullOrEmpty(vregno))
                                vregno = vdata.Registration_No;
                            else
                                vregno = vregno + ", " + vdata.Registration_No;
                        }
                    }

                    // Escort vehicle numbers are joined the same way into evregno.
                    List<EVRegistration> evregDetails = eveh.GetEReg(pappno);
                    if (evregDetails != null)
                    {
                        foreach (EVRegistration vdata in evregDetails)
                        {
                            if (String.IsNullOrEmpty(evregno))
                                evregno = vdata.Registration_No;
                            else
                                evregno = evregno + ", " + vdata.Registration_No;
                        }
                    }

                    // GetPFee takes no application key. Its Permit_Fee feeds appfeeusd further
                    // down.
                    WeightTicketGVM weightticket = weightDFHS.GetPFee();
                    string ndfa = Convert.ToString(weightticket.Permit_Fee);



                    // The weight ticket for this application. Its serial number keys the axle/GVM
                    // surcharge lookup, and its GVM_Actual_Weight appears in the vehicle line.
                    WeightTicketGVM weightNo = weightDFHS.GetWeightNo(pappno);
                    long weightno = weightNo.Weight_Ticket_SNo;

                    WeightTicketAxel weightticket1 = weightIndi.GetTotalSurcharge(weightno);

                    string ndfasur = Convert.ToString(pdetails1.Surcharge_Fee);
                    long ndfa1 = pdetails1.Permit_Fee;

                    WeightTicketGVM weightTicketDays = weightDFHS.GetDFHS(pappno);
                    PermitDays pdays2 = pdays.EditDays(weightTicketDays.PDays);
                    if (pdays2 != null)
                    {
                        long vday = pdays2.Valid_Days;
                    }
                    Surcharge Surcharge2 = surcharge.EditSurcharge((long)weightTicketDays.PSurcharge);
                    if (Surcharge2 != null)
                    {
                        long stype = Surcharge2.S_Surcharge;
                    }

                    Cargo cargo2 = cargo.EditCargo(np.Cargo_Name);
                    if (cargo2 != null)
                    {
                        string cargoname = cargo2.Cargo_Name.ToString();
                    }

                    DollarConversion lastDConversion = dollarC.GetLatestConversion();

                    // Chooses the USD-to-TShs rate. The BOT value stored with this application's
                    // payment wins. Otherwise the latest Spot_Selling text is parsed and divided
                    // by 100, so "230000" gives 2300. With neither present, botamt stays 0 and
                    // every TShs equivalent computed from it shows 0.
                    Payment dollarBOT = pay.GetDC(pappno);
                    double botamt = 0;
                    if (dollarBOT != null)
                        botamt = (double)dollarBOT.BOT;
                    else if (lastDConversion != null)
                        botamt = Double.Parse(lastDConversion.Spot_Selling) / 100;

                    // Label.Text is written to the page as raw HTML, so database values are
                    // encoded before display.
                    lbln.Text = HttpUtility.HtmlEncode(tname);
                    lbladd1.Text = HttpUtility.HtmlEncode(rdetails.Address1);

                    // The PO box and city rows are toggled in pairs (tradd2/tgadd2 and
                    // trcity/trrcity). A missing value hides both its label row and its value row.
                    if (!String.IsNullOrEmpty(rdetails.Pobox))
                    {
                        lblpo.Text = HttpUtility.HtmlEncode(rdetails.Pobox);
                        tradd2.Visible = true;
                        tgadd2.Visible = true;
                    }
                    else
                    {
                        tradd2.Visible = false;
                        tgadd2.Visible = false;
                    }
                    if (!String.IsNullOrEmpty(rdetails.City))
                    {
                        lblcity.Text = HttpUtility.HtmlEncode(rdetails.City);
                        trcity.Visible = true; trrcity.Visible = true;
                    }
                    else
                    {
                        trcity.Visible = false; trrcity.Visible = false;
                    }
                    lblCountry.Text = HttpUtility.HtmlEncode(rdetails.Country);
                    // amt stays 0 when no payment is found. In that case the receipt number, date,
                    // mode and application labels keep their markup defaults.
                    long amt = 0;
                    Payment amtdet = pay.GetPAppDetails(pappno);
                    if (amtdet != null)
                    {
                        lblrecno.Text = "Receipt No." + amtdet.Receipt_No.ToString();
                        lblrecdate.Text = "Receipt Date & Time : " + String.Format("{0:dd/MM/yyyy hh:mm:ss}", amtdet.Payment_Date);
                        lblpmode.Text = HttpUtility.HtmlEncode("Mode of Payment : " + amtdet.Payment_Type);
                        lblappno.Text = HttpUtility.HtmlEncode("Application No : " + amtdet.Application_No);
                        // amt is the TShs amount recorded on the payment. It is shown as the total
                        // equivalent as-is, not recomputed from the rate.
                        amt = amtdet.Amount;
                    }
                    Invoice ideta = invDetails.GetIDetails(pappno);
                    if (ideta != null)
                    {
                        // The invoice label is set only when an invoice exists for the
                        // application.
                        lblinvno.Text = HttpUtility.HtmlEncode("Invoice No : " + ideta.SNO);
                    }
                    WeightTicketAxel weightRate = weightIndi.GetSurchargeRate();
                    long surchargerate = weightRate.Surcharge_Rate;

                    long appfeeusd = weightticket.Permit_Fee;
                    decimal asfee = weightticket1.Axel_GVM_Surcharge;
                    // The axle/GVM surcharge from the weight ticket is scaled by the configured
                    // surcharge rate.
                    asfee = asfee * (decimal)surchargerate;

                    // GetPermitFees takes no argument and reads the application number from this
                    // instance, so the number must be assigned first.
                    pdetails.Permit_Application_No = np.Permit_Application_No;
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> permit = pdetails.GetPermitFees();
                    long appfeedoll = 0;
                    decimal surtotal = (decimal)0.00;
                    decimal totalusd = (decimal)0.00;
                    double permit1 = 0;

                    // Sums every fee row for the application. For example, rows (100, 20.5) and
                    // (50, 0) give appfeedoll = 150, surtotal = 20.5 and totalusd = 170.5. A null
                    // list leaves all three at zero.
                    if (permit != null)
                    {
                        appfeedoll = permit.Sum(pf => pf.Permit_Fee);
                        surtotal = permit.Sum(pf => pf.Surcharge_Fee);

                    }
                    decimal permitfeeUsd = appfeeusd + asfee;
                    totalusd = (decimal)appfeedoll + surtotal;
                    // With appfeedoll = 150 and botamt = 2300, permit1 = 345000. It is a double
                    // and is printed with its default ToString.
                    permit1 = appfeedoll * botamt;

                    lblperfee.Text = "Permit fee USD " + appfeedoll + " equv. " + permit1 + " TShs ";
                    // The surcharge rows are made visible only for a positive surcharge total.
                    // Otherwise trsur/trrsur keep their markup visibility.
                    if (surtotal > 0)
                    {
                        lblsurfee.Text = "Surcharge fee USD " + surtotal + " equv. " + surtotal * (decimal)botamt + " TShs ";
                        trsur.Visible = true; trrsur.Visible = true;
                    }
                    // The TShs total is the recorded payment amount, not permit1 plus the
                    // surcharge equivalent. If the payment was taken at a different rate, the
                    // three lines need not add up.
                    lbltotfee.Text = "Total fee USD " + totalusd + " equv. " + amt + " TShs ";
                    lblvehi.Text = HttpUtility.HtmlEncode("Vehicle Registration No(s) " + vregno + ". GVM " + weightNo.GVM_Actual_Weight + ". Route From " + np.Route_From + " Route To " + np.Route_To + " Via " + np.Route_Via);
                    // Ends Page_Load once the labels are filled. The else branch handles a permit
                    // that could not be found.
                    return;

                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
        }

        /// <summary>
        /// Serves the receipt PDF for download. pID is decoded again from the query string, because
        /// the value set during the first load is not kept. A PDF already saved for the application
        /// number is sent unchanged. Otherwise the lookups from Page_Load are repeated, a PDF is
        /// written to the receipts folder, and that file is sent. A saved file is never rebuilt, so
        /// data changes after the first download do not reach it.
        /// </summary>
        protected void lnkReceipt_Click(object sender, EventArgs e)
        {
            try
            {
                // Same decoding and redirect rules as in Page_Load.
                if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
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
            // Exceptions from the lookups or the PDF build reach the empty catch at the end, so
            // such a postback finishes with no download and no message.
            try
            {
                NewPermit newpermit = new NewPermit();

                NewPermit np2_1 = newpermit.GetAppNo(pID);
                string pappno1 = np2_1.Permit_Application_No;

                string apppath1 = f_Path + "/Receipts/";
                // For example, with f_Path "D:/Files" and application "P123", the file is
                // "D:/Files/Receipts/P123.pdf".
                String Path = apppath1 + pappno1 + ".pdf";
                if (File.Exists(Path))
                {
                    // Clear drops any page output buffered so far. The attachment header makes the
                    // browser save the file under the application number. TransmitFile streams the
                    // file from disk. End stops the page so no HTML is appended after the PDF
                    // bytes.
                    Response.Clear();
                    this.Response.ContentType = "application/pdf";
                    this.Response.AddHeader("content-disposition", "attachment;filename=" + pappno1 + ".pdf");
                    this.Response.TransmitFile(apppath1 + pappno1 + ".pdf");
                    this.Response.End();
                }
                else
                {

                    // No saved file exists, so the data is loaded again with the same calls and
                    // fallbacks as Page_Load.
                    NewPermit np1 = new NewPermit();
                    np1.GePDetails(pID);
                    WeightTicketAxel weightIndi = new WeightTicketAxel();
                    WeightTicketGVM weightDFHS = new WeightTicketGVM();

                    AddComments actComments = new AddComments();
                    UserDetails uDetails = new UserDetails();

                    ApplicationStatus appstatus = new ApplicationStatus();
                    Invoice invDetails = new Invoice();
                    PermitDays pdays = new PermitDays();
                    VehicleRegistration veh = new VehicleRegistration();
                    EVRegistration eveh = new EVRegistration();
                    Surcharge surcharge = new Surcharge();
                    Payment pay = new Payment();
                    Cargo cargo = new Cargo();
                    DollarConversion dollarC = new DollarConversion();
                    Registration reg = new Registration();
                    BusinessLayer.BusinessEntities.Transporter.Permit pdetails = new BusinessLayer.BusinessEntities.Transporter.Permit();

                    NewPermit np = newpermit.GePDetails(pID);
                    Registration rdetails = reg.GetRegDetails(np.Transporter_ID);

                    string tname = "";
                    string vregno = "";
                    string evregno = "";
                    if (np != null)
                    {
                        if (!String.IsNullOrEmpty(rdetails.Transporter_Name))
                            tname = rdetails.Transporter_Name;
                        else
                            tname = rdetails.Contact_Person;

                        string add2 = "";
                        if (!String.IsNullOrEmpty(rdetails.Address2))
                            add2 = ", " + rdetails.Address2;

                        PermitDays pdays1 = pdays.GetVDays();
                        if (pdays1 != null)
                        {
                            long vday = pdays1.Valid_Days;
                        }
                        long policecount = np.No_Polices;
                        long vehcount = np.No_Vehicles;

                        // Validation uses the number from GetAppNo, as on the first load. A
                        // rejected number redirects before any file is created.
                        if (!pdetails.ValidatePermit(pappno1)) { Response.Redirect("Dashboard.aspx"); }

                        // Looks up who forwarded and who approved the application. The approver
                        // falls back to the "DSE" comment when no "Approved for Payment" entry
                        // exists. Both results are dereferenced next, so a missing entry throws
                        // and ends the handler in the outer catch without a download.
                        AddComments payment_comments = actComments.GetFullName_ALC("Forward to ALE", pID);
                        AddComments approval_comments = actComments.GetFullName_New("Approved for Payment", pID);
                        if (approval_comments == null) { approval_comments = actComments.GetFullName("DSE", (int)pID); }
                        UserDetails payment_details = uDetails.GetEmpDetails(payment_comments.Emp_Detail_ID);
                        UserDetails approve_details = uDetails.GetEmpDetails(approval_comments.Emp_Detail_ID);

                        BusinessLayer.BusinessEntities.Transporter.Permit pdetails1 = pdetails.GetPDetails(pappno1);

                        Invoice invDetails1 = invDetails.GetIDetails(pappno1);

                        Surcharge surchargedetails = surcharge.getSurcharge();

                        if (surchargedetails != null)
                        {
                            long stype = surchargedetails.S_Surcharge;
                            string ssdesc = stype.ToString();
                        }
                        if (!String.IsNullOrEmpty(np.Escort_Veh_No1))
                        {
                            string escort1 = np.Escort_Veh_No1;
                        }
                        if (!String.IsNullOrEmpty(np.Escort_Veh_No2))
                        {
                            string escort2 = np.Escort_Veh_No2;
                        }

                        List<VehicleRegistration> vregDetails = veh.GetReg(pappno1);
                        if (vregDetails != null)
                        {
                            foreach (VehicleRegistration vdata in vregDetails)
                            {
                                if (String.IsNullOrEmpty(vregno))
                                    vregno = vdata.Registration_No;
                                else
                                    vregno = vregno + ", " + vdata.Registration_No;
                            }
                        }

                        List<EVRegistration> evregDetails = eveh.GetEReg(pappno1);
                        if (evregDetails != null)
                        {
                            foreach (EVRegistration vdata in evregDetails)
                            {
                                if (String.IsNullOrEmpty(evregno))
                                    evregno = vdata.Registration_No;
                                else
                                    evregno = evregno + ", " + vdata.Registration_No;
                            }
                        }

                        WeightTicketGVM weightticket = weightDFHS.GetPFee();
                        string ndfa = Convert.ToString(weightticket.Permit_Fee);



                        WeightTicketGVM weightNo = weightDFHS.GetWeightNo(pappno1);
                        long weightno = weightNo.Weight_Ticket_SNo;

                        WeightTicketAxel weightticket1 = weightIndi.GetTotalSurcharge(weightno);

                        string ndfasur = Convert.ToString(pdetails1.Surcharge_Fee);
                        long ndfa1 = pdetails1.Permit_Fee;

                        WeightTicketGVM weightTicketDays = weightDFHS.GetDFHS(pappno1);
                        PermitDays pdays2 = pdays.EditDays(weightTicketDays.PDays);
                        if (pdays2 != null)
                        {
                            long vday = pdays2.Valid_Days;
                        }
                        Surcharge Surcharge2 = surcharge.EditSurcharge((long)weightTicketDays.PSurcharge);
                        if (Surcharge2 != null)
                        {
                            long stype = Surcharge2.S_Surcharge;
                        }

                        Cargo cargo2 = cargo.EditCargo(np.Cargo_Name);
                        if (cargo2 != null)
                        {
                            string cargoname = cargo2.Cargo_Name.ToString();
                        }

                        DollarConversion lastDConversion = dollarC.GetLatestConversion();

                        // Same rate choice as on the first load: the payment's stored BOT value,
                        // else the latest spot selling rate divided by 100, else 0.
                        Payment dollarBOT = pay.GetDC(pappno1);
                        double botamt = 0;
                        if (dollarBOT != null)
                            botamt = (double)dollarBOT.BOT;
                        else if (lastDConversion != null)
                            botamt = Double.Parse(lastDConversion.Spot_Selling) / 100;

                        // Only the amount is taken here. The receipt number, date and mode are
                        // read straight from amtdet while the PDF is built.
                        long amt = 0;
                        Payment amtdet = pay.GetPAppDetails(pappno1);
                        if (amtdet != null)
                        {
                            amt = amtdet.Amount;
                        }
                        Invoice ideta = invDetails.GetIDetails(pappno1);
                        WeightTicketAxel weightRate = weightIndi.GetSurchargeRate();
                        long surchargerate = weightRate.Surcharge_Rate;

                        long appfeeusd = weightticket.Permit_Fee;
                        decimal asfee = weightticket1.Axel_GVM_Surcharge;
                        asfee = asfee * (decimal)surchargerate;

                        pdetails.Permit_Application_No = np.Permit_Application_No;
                        List<BusinessLayer.BusinessEntities.Transporter.Permit> permit = pdetails.GetPermitFees();
                        long appfeedoll = 0;
                        decimal surtotal = (decimal)0.00;
                        decimal totalusd = (decimal)0.00;
                        double permit1 = 0;

                        if (permit != null)
                        {
                            appfeedoll = permit.Sum(pf => pf.Permit_Fee);
                            surtotal = permit.Sum(pf => pf.Surcharge_Fee);

                        }
                        decimal permitfeeUsd = appfeeusd + asfee;
                        totalusd = (decimal)appfeedoll + surtotal;
                        permit1 = appfeedoll * botamt;
                        #region  CODE FOR SAVING RECEIPT IN PDF FORMAT

                        // A4 page with 20-point margins on every side.
                        Document doc = new Document(PageSize.A4, 20f, 20f, 20f, 20f);

                        try
                        {
                            // The file is written under np's application number but sent under
                            // pappno1. Both come from lookups on the same pID, and they must agree
                            // for the transmit to find the file.
                            string apppath = f_Path + "/Receipts/" + np.Permit_Application_No + ".pdf";
                            // The crest image is resolved against the physical site root, not
                            // against f_Path.
                            string imagepath = Server.MapPath("~") + "/Images/coarm.JPG";
                            // FileMode.Create overwrites any file with this name. The writer owns
                            // the stream and closes it when the document is closed.
                            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(apppath, FileMode.Create));
                            doc.Open();

                            // Bold 10-point text for the name label, regular 10-point text for
                            // body lines, and 12-point text for the headings.
                            Font EnglishPosterFont1 = FontFactory.GetFont("Times New Roman", 10, Font.BOLD);
                            Font EnglishPosterFont2 = FontFactory.GetFont("Times New Roman", 10);
                            Font EnglishPosterFont3 = FontFactory.GetFont("Times New Roman", 12);


                            // amtdet and ideta are used without null checks inside this try. A
                            // missing payment or invoice throws, the catch removes the partial
                            // file and rethrows, so nothing is saved or sent.
                            Paragraph para2 = new Paragraph("Receipt No." + amtdet.Receipt_No.ToString(), EnglishPosterFont2);
                            para2.Alignment = Element.ALIGN_RIGHT;
                            para2.SpacingAfter = 5;
                            Paragraph para3 = new Paragraph("Receipt Date & Time : " + String.Format("{0:dd/MM/yyyy hh:mm:ss}", amtdet.Payment_Date), EnglishPosterFont2);
                            para3.Alignment = Element.ALIGN_RIGHT;
                            para3.SpacingAfter = 5;
                            Paragraph para4 = new Paragraph("Receipt", EnglishPosterFont3);
                            para4.Alignment = Element.ALIGN_CENTER;
                            para4.SpacingAfter = 5;
                            Paragraph para5 = new Paragraph("SAMPLE NATIONAL GOVERNMENT", EnglishPosterFont3);
                            para5.Alignment = Element.ALIGN_CENTER;
                            para5.SpacingAfter = 3;
                            Paragraph para6 = new Paragraph("DEPARTMENT FOR ROAD HAULAGE PERMITS", EnglishPosterFont3);
                            para6.Alignment = Element.ALIGN_CENTER;
                            para6.SpacingAfter = 15;

                            // The crest image is loaded from the site root. A missing file throws
                            // and ends the build in the same way as described above.
                            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(imagepath);
                            img.ScalePercent(50f, 50f);
                            img.SpacingAfter = 5;
                            img.Alignment = Element.ALIGN_CENTER;

                            // The order of these adds is the page order: government name,
                            // department, crest, "Receipt" title, then receipt number and date
                            // aligned right.
                            doc.Add(para5);
                            doc.Add(para6);
                            doc.Add(img);
                            doc.Add(para4);
                            doc.Add(para2);
                            doc.Add(para3);

                            // Four columns sharing the full width in the ratio 5:15:60:20. The
                            // first and last cells are empty and act as margins, so labels sit in
                            // the narrow column and values in the wide one.
                            PdfPTable para1 = new PdfPTable(4);
                            para1.WidthPercentage = 100;
                            int[] widths1 = new int[4] { 5, 15, 60, 20 };
                            para1.SetWidths(widths1);

                            PdfPCell c12 = new PdfPCell();
                            c12.BorderColor = BaseColor.White;
                            c12.VerticalAlignment = Element.ALIGN_CENTER;
                            PdfPCell c13 = new PdfPCell();
                            c13.BorderColor = BaseColor.White;
                            // The label cell and the value cell beside it each add three fixed
                            // lines plus one line each for PO box and city. Both use the same
                            // tests, so the line counts match and each label stays level with a
                            // value.
                            c13.AddElement(new Paragraph("M/S in Form:", EnglishPosterFont1));
                            c13.AddElement(new Paragraph("P.O. Box:", EnglishPosterFont2));
                            if (!String.IsNullOrEmpty(rdetails.Pobox))
                            {
                                c13.AddElement(new Paragraph("Zip/Postal Code:", EnglishPosterFont2));
                            }
                            if (!String.IsNullOrEmpty(rdetails.City))
                            {
                                c13.AddElement(new Paragraph("City:", EnglishPosterFont2));
                            }
                            c13.AddElement(new Paragraph("Country:", EnglishPosterFont2));
                            c13.VerticalAlignment = Element.ALIGN_LEFT;
                            PdfPCell c14 = new PdfPCell();
                            c14.BorderColor = BaseColor.White;
                            // tname is the company name or, failing that, the contact person, as
                            // chosen above.
                            c14.AddElement(new Paragraph(tname, EnglishPosterFont2));
                            c14.AddElement(new Paragraph(rdetails.Address1, EnglishPosterFont2));
                            if (!String.IsNullOrEmpty(rdetails.Pobox))
                            {
                                c14.AddElement(new Paragraph(rdetails.Pobox, EnglishPosterFont2));
                            }
                            if (!String.IsNullOrEmpty(rdetails.City))
                            {
                                c14.AddElement(new Paragraph(rdetails.City, EnglishPosterFont2));
                            }
                            c14.AddElement(new Paragraph(rdetails.Country, EnglishPosterFont2));
                            c14.VerticalAlignment = Element.ALIGN_LEFT;
                            PdfPCell c15 = new PdfPCell();
                            c15.BorderColor = BaseColor.White;
                            c15.VerticalAlignment = Element.ALIGN_LEFT;
                            para1.AddCell(c12);
                            para1.AddCell(c13);
                            para1.AddCell(c14);
                            para1.AddCell(c15);
                            para1.SpacingAfter = 15;
                            doc.Add(para1);

                            // Three columns in the ratio 5:90:5, giving an indented full-width
                            // block for invoice, application and payment mode.
                            PdfPTable para8 = new PdfPTable(3);
                            para8.WidthPercentage = 100;
                            int[] widths8 = new int[3] { 5, 90, 5 };
                            para8.SetWidths(widths8);

                            PdfPCell c31 = new PdfPCell();
                            c31.BorderColor = BaseColor.White;
                            c31.VerticalAlignment = Element.ALIGN_CENTER;
                            PdfPCell c32 = new PdfPCell();
                            c32.BorderColor = BaseColor.White;
                            // ideta is dereferenced here without a check. With no invoice, the
                            // build fails through the catch below.
                            c32.AddElement(new Paragraph("Invoice No : " + ideta.SNO, EnglishPosterFont2));
                            c32.AddElement(new Paragraph("Application No : " + amtdet.Application_No, EnglishPosterFont2));
                            c32.AddElement(new Paragraph("Payments to be made against A/c No : 0000000000000", EnglishPosterFont2));
                            c32.AddElement(new Paragraph("Mode of Payment : " + amtdet.Payment_Type, EnglishPosterFont2));
                            c32.VerticalAlignment = Element.ALIGN_LEFT;
                            PdfPCell c33 = new PdfPCell();
                            c33.BorderColor = BaseColor.White;
                            c33.VerticalAlignment = Element.ALIGN_CENTER;
                            para8.AddCell(c31);
                            para8.AddCell(c32);
                            para8.AddCell(c33);
                            para8.SpacingAfter = 15;
                            doc.Add(para8);

                            // Fee block in the ratio 5:13:62:20. The lines are built with the same
                            // formulas as the on-screen labels, so both views show the same
                            // figures.
                            PdfPTable para10 = new PdfPTable(4);
                            para10.WidthPercentage = 100;
                            int[] widths = new int[4] { 5, 13, 62, 20 };
                            para10.SetWidths(widths);

                            PdfPCell c1 = new PdfPCell();
                            c1.BorderColor = BaseColor.White;
                            c1.VerticalAlignment = Element.ALIGN_CENTER;
                            PdfPCell c2 = new PdfPCell();
                            c2.BorderColor = BaseColor.White;
                            c2.AddElement(new Paragraph("Paid Amount:-", EnglishPosterFont2));
                            c2.VerticalAlignment = Element.ALIGN_LEFT;
                            PdfPCell c3 = new PdfPCell();
                            c3.BorderColor = BaseColor.White;
                            c3.AddElement(new Paragraph());
                            c3.AddElement(new Paragraph("Permit fee USD " + appfeedoll + " equv. " + permit1 + " TShs ", EnglishPosterFont2));
                            if (surtotal > 0)
                            {
                                // As on screen, the surcharge line appears only when the summed
                                // surcharge is positive.
                                c3.AddElement(new Paragraph("Surcharge fee USD " + surtotal + " equv. " + surtotal * (decimal)botamt + " TShs ", EnglishPosterFont2));
                            }
                            // The TShs total is again the recorded payment amount, not a sum of
                            // the lines above.
                            c3.AddElement(new Paragraph("Total fee USD " + totalusd + " equv. " + amt + " TShs ", EnglishPosterFont2));
                            c3.VerticalAlignment = Element.ALIGN_LEFT;
                            PdfPCell c4 = new PdfPCell();
                            c4.BorderColor = BaseColor.White;
                            c4.VerticalAlignment = Element.ALIGN_LEFT;
                            para10.AddCell(c1);
                            para10.AddCell(c2);
                            para10.AddCell(c3);
                            para10.AddCell(c4);
                            para10.SpacingAfter = 15;
                            doc.Add(para10);

                            PdfPTable para11 = new PdfPTable(2);
                            para11.WidthPercentage = 100;
                            int[] widths3 = new int[2] { 5, 90 };
                            para11.SetWidths(widths3);

                            PdfPCell c21 = new PdfPCell();
                            c21.BorderColor = BaseColor.White;
                            c21.VerticalAlignment = Element.ALIGN_CENTER;
                            PdfPCell c22 = new PdfPCell();
                            c22.BorderColor = BaseColor.White;
                            // The same vehicle, GVM and route line as on screen. It is not
                            // HTML-encoded, because this text goes into a PDF rather than a web
                            // page.
                            c22.AddElement(new Paragraph("Vehicle Registration No(s) " + vregno + ". GVM " + weightNo.GVM_Actual_Weight + ". Route From " + np.Route_From + " Route To " + np.Route_To + " Via " + np.Route_Via, EnglishPosterFont2));
                            c22.VerticalAlignment = Element.ALIGN_LEFT;
                            para11.AddCell(c21);
                            para11.AddCell(c22);
                            // The large gap after this table, plus the empty paragraph below,
                            // pushes the system-generated footer well down the page.
                            para11.SpacingAfter = 350;
                            doc.Add(para11);


                            Paragraph para41 = new Paragraph("", EnglishPosterFont2);
                            para41.Alignment = Element.ALIGN_RIGHT;
                            para41.SpacingAfter = 120;

                            Paragraph para42 = new Paragraph("**************** System generated document ****************", EnglishPosterFont2);
                            para42.Alignment = Element.ALIGN_CENTER;
                            para42.SpacingAfter = 5;

                            doc.Add(para41);
                            doc.Add(para42);
                        }
                        catch
                        {
                            // Closing a half-built document can itself throw. Swallowing that
                            // error still lets the file be deleted and the original exception
                            // rethrown to the outer catch.
                            try { doc.Close(); } catch { }
                            File.Delete(f_Path + "/Receipts/" + np.Permit_Application_No + ".pdf");
                            throw;
                        }
                        // Close has to come before the transmit so the PDF trailer is written and
                        // the file is complete on disk. A failure in the try removes the file
                        // instead, so an incomplete document is not kept.
                        doc.Close();
                        #endregion
                        // The same response sequence as the saved-file branch, now reading the
                        // file just written.
                        Response.Clear();
                        this.Response.ContentType = "application/pdf";
                        this.Response.AddHeader("content-disposition", "attachment;filename=" + pappno1 + ".pdf");
                        this.Response.TransmitFile(apppath1 + pappno1 + ".pdf");
                        this.Response.End();
                    }
                    else
                    {
                        // Reached when no permit is found for pID. In that case no file is
                        // written.
                        Response.Redirect("Dashboard.aspx");
                    }
                }
            }
            catch
            {

            }
        }
    }
}
