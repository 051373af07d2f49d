/*
 * Code-behind for a staff page that shows the invoice for one permit application and lets the user
 * download it as a PDF. The application is picked by the `pID` query value, which
 * `Utility.DecodeFrom64` turns into a number. `Page_Load` runs its lookups only on the first
 * request: the permit, the transporter's registration, the invoice records, the approver and the
 * vehicle list, which it writes into the page's labels. `lnkInvoice_Click` decodes `pID` again,
 * because the field holds nothing from the earlier request. It then streams a stored PDF from the
 * `Invoices` folder under `f_Path`; if there is none, it builds one with iTextSharp from the same
 * lookups, saves it there and streams it. The only state shared by the two handlers is `f_Path`
 * and `pID`.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using System.Web.Configuration;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewInvoice : System.Web.UI.Page
    {
        /// <summary>
        /// Read from the `FilePath` app setting when the page object is created. It is the root
        /// under which generated invoices are kept, in the `Invoices` subfolder. A missing key
        /// makes `ToString` throw before any handler runs.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        
        /// <summary>
        /// Holds the decoded application id for this request only, because a new page object is
        /// created for each request. It is declared as Int64 but filled with `Convert.ToInt32`, so
        /// an encoded value outside the Int32 range throws `OverflowException` and leads to the
        /// Dashboard redirect.
        /// </summary>
        public Int64 pID;
        /// <summary>
        /// Fills the invoice labels on the first GET. On postbacks the labels keep the text they
        /// were given then, provided view state is enabled, because all lookups sit inside the
        /// `!IsPostBack` block.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request with no `Designation` in session is sent to the site root before any
            // lookup. `Response.Redirect` with one argument ends the request, so nothing below it
            // runs.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            #region Permanent
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);

            // Makes the invoice link do a full postback even inside the UpdatePanel. A partial
            // (async) postback could not carry the PDF file that the click handler writes to the
            // response.
            scriptManager.RegisterPostBackControl(this.lnkInvoice);

            if (!Page.IsPostBack)
            {
                try
                {
                    // A missing `pID` sends the user to the Dashboard. A value that fails to
                    // decode or is not numeric throws inside this try and is also sent there by
                    // the catch.
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                        pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                    else
                        Response.Redirect("Dashboard.aspx");
                }
                catch
                {
                    Response.Redirect("Dashboard.aspx");
                }
            #endregion

            #region Variable Declaration
                NewPermit n1 = new NewPermit();
                n1.GePDetails(pID);
                NewPermit r2 = new NewPermit();
                WeightTicketAxel sc = new WeightTicketAxel();
                WeightTicketGVM pfee = new WeightTicketGVM();
                AddComments log = new AddComments();
                UserDetails user = new UserDetails();
                ApplicationStatus spo = new ApplicationStatus();
                Invoice inv = new Invoice();
                PermitDays vd = new PermitDays();
                VehicleRegistration vr = new VehicleRegistration();
                EVRegistration ev = new EVRegistration();
                Surcharge ssc = new Surcharge();
                Payment pay = new Payment();
                Cargo cr = new Cargo();
                DollarConversion dc = new DollarConversion();
                InvoiceDays id = new InvoiceDays();
                Registration tr = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit pss = new BusinessLayer.BusinessEntities.Transporter.Permit();


                string tname = ""; string tadd = ""; string pexpdate = "";
                string regd = "";
                string evregd = "";

                WeightTicketGVM p;
                DollarConversion dc1 = null;
                Payment pay1;
                Invoice ins1;
                WeightTicketAxel wte;
                Int64 wt;

                // The permit record that drives the page. When it is null, the transporter lookup
                // is skipped and the final else redirects to the Dashboard.
                NewPermit getAppNo = r2.GePDetails(pID);
                Registration treg = getAppNo != null ? tr.GetRegDetails(getAppNo.Transporter_ID) : null;
                #endregion
                if (getAppNo != null)
                {
                    #region Permit Details
                    // The transporter's name is used when present; otherwise the contact person's
                    // name is shown in its place.
                    if (!string.IsNullOrEmpty(treg.Transporter_Name))
                        tname = treg.Transporter_Name;
                    else
                        tname = treg.Contact_Person;

                    if (!string.IsNullOrEmpty(treg.Address2))
                        tadd = ", " + treg.Address2;
                    #endregion

                    #region Permit Valid Days

                    PermitDays pdays1 = vd.GetVDays();

                    #endregion

                    #region Application No and Id

                    // `setApNo`, the application number, is the key for every later lookup:
                    // invoice, vehicles, weight ticket and payment. `pID` is used only for the
                    // permit, the comments and the links.
                    NewPermit pApplNo = r2.GetAppNo(pID);

                    string setApNo = pApplNo.Permit_Application_No;
                    // Breadcrumb link back to the application view. `pID` is carried through
                    // `Utility.GetEncryptedData` rather than the decoder used above.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(Convert.ToString(pID)) + "'>View Application</a>";

                    #endregion

                    // Looks for the comment that marked this permit "Approved for Payment". If
                    // there is none, it falls back to the "DSE" comment. The employee on the
                    // chosen record becomes `ud1`, whose name is shown as approver unless the
                    // invoice is automatic.
                    AddComments gaccc = log.GetFullName_New("Approved for Payment", pID);
                    if (gaccc == null)
                        gaccc = log.GetFullName("DSE", Convert.ToInt32(pID));

                    UserDetails ud1 = user.GetEmpDetails(gaccc.Emp_Detail_ID);

                    pss.GetPDetails(setApNo);
                    inv.GetIDetails(setApNo);

                    // With no expiry record, the label keeps only its caption and no date. Dates
                    // use the fixed `dd/MM/yyyy` pattern, so a date of 5 March prints as 05/03/…
                    // whatever the server culture.
                    Invoice qID = inv.GetIEDate(setApNo);
                    if (qID != null)
                    {
                        pexpdate = "Invoice Expiry Date : " + qID.Expired_Date.ToString("dd/MM/yyyy");
                    }
                    else
                        pexpdate = "Invoice Expiry Date : ";


                    Surcharge getSur = ssc.getSurcharge();
                    if (getSur != null)
                    { string s4 = Convert.ToString(getSur.S_Surcharge); }

                    #region Escort Vehicle Details
                    if (!string.IsNullOrEmpty(getAppNo.Escort_Veh_No1))
                    {
                        string eregno1 = getAppNo.Escort_Veh_No1;
                    }
                    if (!string.IsNullOrEmpty(getAppNo.Escort_Veh_No2))
                    {
                        string eregno2 = getAppNo.Escort_Veh_No2;
                    }

                    #endregion

                    // Joins all vehicle registration numbers with ", ". Two entries, A1 and B2,
                    // give "A1, B2": the first becomes `regd` because it is still empty, and the
                    // second is appended after a separator. A null list leaves `regd` empty.
                    List<VehicleRegistration> getRegis = vr.GetReg(setApNo);
                    if (getRegis != null)
                    {
                        foreach (VehicleRegistration entry in getRegis)
                        {
                            if (string.IsNullOrEmpty(regd))
                                regd = entry.Registration_No;
                            else
                                regd = regd + ", " + entry.Registration_No;
                        }
                    }

                    List<EVRegistration> getERegis = ev.GetEReg(setApNo);
                    if (getERegis != null)
                    {
                        foreach (EVRegistration entry in getERegis)
                        {
                            if (string.IsNullOrEmpty(evregd))
                                evregd = entry.Registration_No;
                            else
                                evregd = evregd + ", " + entry.Registration_No;
                        }
                    }

                    p = pfee.GetPFee();
                    string t3 = Convert.ToString(p.Permit_Fee);

                    // The weight ticket record gives both the ticket number used for the axle
                    // surcharge lookup and the actual GVM weight printed in the vehicle label.
                    WeightTicketGVM getWeightNo = pfee.GetWeightNo(setApNo);
                    Int64 getWeight_Ticket_No = getWeightNo.Weight_Ticket_SNo;

                    WeightTicketAxel getGVM = sc.GetTotalSurcharge(getWeight_Ticket_No);

                    WeightTicketGVM getdhfs = pfee.GetDFHS(setApNo);

                    PermitDays pdays = vd.EditDays(getdhfs.PDays);
                    if (pdays != null)
                    { string ss1 = Convert.ToString(pdays.Valid_Days); }

                    Surcharge sur = ssc.EditSurcharge(getdhfs.PSurcharge);
                    if (sur != null)
                    { string ss1 = Convert.ToString(sur.S_Surcharge); }

                    Cargo cargo = cr.EditCargo(getAppNo.Cargo_Name);
                    if (cargo != null)
                    { 
                        string csur1 = Convert.ToString(cargo.Cargo_Name); 
                    }

                    dc1 = dc.GetLatestConversion();

                    // Takes the exchange figure from the payment record when one exists. Otherwise
                    // it uses the latest conversion's `Spot_Selling` text divided by 100; for
                    // example "250000" parses to 250000 and gives 2500.
                    double bot = 0;
                    Payment getDC = pay.GetDC(setApNo);
                    if (getDC != null)
                        bot = Convert.ToDouble(getDC.BOT);
                    else if (dc1 != null)
                        bot = double.Parse(dc1.Spot_Selling) / 100;

                    #region Transporter Details
                    lbln.Text = tname;
                    lbladd1.Text = treg.Address1;

                    // The P.O. box rows are shown only when the registration has one. The same
                    // pattern below hides the two city rows when no city is stored.
                    if (!string.IsNullOrEmpty(treg.Pobox))
                    {
                        lblpo.Text = treg.Pobox;
                        tradd2.Visible = true;
                        tgadd2.Visible = true;
                    }
                    else
                    {
                        tradd2.Visible = false;
                        tgadd2.Visible = false;
                    }

                    if (!string.IsNullOrEmpty(treg.City))
                    {
                        lblcity.Text = treg.City;
                        trcity.Visible = true;
                        trrcity.Visible = true;
                    }
                    else
                    {
                        trcity.Visible = false;
                        trrcity.Visible = false;
                    }

                    lblCountry.Text = treg.Country;
                    #endregion

                    // The application date comes from the permit record `getAppNo`, not from the
                    // invoice.
                    lblappno.Text = "Application No : " + setApNo;
                    lblappdate.Text = "Application Date : " + getAppNo.Posted_Date.ToString("dd/MM/yyyy");
                    lblexpdate.Text = pexpdate;

                    pay1 = pay.GetPAppDetails(setApNo);

                    // `ins1` supplies the invoice serial number, the fee amounts that decide
                    // whether the surcharge rows are shown, and the invoice date. `inv2` supplies
                    // the control number and every figure printed in the fee labels. `inv2` is
                    // read even when `ins1` is null.
                    ins1 = inv.GetIDetails(setApNo);
                    Invoice inv2 = inv.GetIDetails_Service(setApNo);

                    if (ins1 != null)
                    {
                        lblcnt.Text = "Control Number : " + inv2.Control_No;
                        lblinvno.Text = "Invoice No : " + ins1.SNO.ToString();
                    }
                    else
                    {
                        // With no invoice for this application, the page gives up and goes to the
                        // Dashboard.
                        Response.Redirect("Dashboard.aspx");
                    }

                    wte = sc.GetSurchargeRate();
                    wt = wte.Surcharge_Rate;
                    decimal mrra = getGVM.Axel_GVM_Surcharge * wt;

                    #region Selection

                    // `GetPermitFees` takes no argument, so the application number must be set on
                    // `pss` before the call.
                    pss.Permit_Application_No = getAppNo.Permit_Application_No;
                    pss.GetPermitFees();

                    long permopiFee = 0;
                    decimal surfee = 0;
                    permopiFee = ins1.Permit_Fee;

                    surfee = ins1.Surcharge_Fee;

                    decimal totalPermitFee = permopiFee + surfee;

                    lblperfee.Text = "Permit fee = " + inv2.Permit_Fee + " USD ";
                    // The surcharge rows are made visible only when `ins1` has a positive
                    // surcharge. When it is zero they keep the visibility set in the markup. The
                    // amount shown comes from `inv2`.
                    if (surfee > 0)
                    {
                        trsur.Visible = true;
                        trrsur.Visible = true;
                        lblsurfee.Text = "Surcharge = " + inv2.Surcharge_Fee + " USD ";
                    }

                    // The "n0" format adds group separators and no decimals. In an en-US culture
                    // 4500000 prints as "4,500,000"; the separator follows the server culture.
                    Int64 totfeelocal = inv2.Total_Fee_Local;
                    string totfee = totfeelocal.ToString("n0");

                    lbltotfee.Text = "Total fee = " + inv2.Total_Fee + " USD ";
                    lblOne.Text = "One USD = " + inv2.BOT + " Tshs as on Date " + inv2.Exchange_Date.ToString("dd/MM/yyyy");
                    lblTsh.Text = "Total fee in Tshs  " + totfee;

                    // The label text contains `<br>` tags, which the Label writes out unencoded,
                    // so vehicles, weight and route appear on separate lines.
                    lblvehi.Text = "Vehicle Registration No(s) " + regd + "<br> Total GVM " + getWeightNo.GVM_Actual_Weight + "<br> Route From " + getAppNo.Route_From + " Route To " + getAppNo.Route_To + " Via " + getAppNo.Route_Via;

                    // When the approval was recorded as automatic, the approver line reads
                    // "Automatic Invoice" instead of the name found through `gaccc`.
                    bool isApp = log.GetFullName_Automatic("Approved for Payment", pID);
                    if (isApp == true)
                    {
                        lblapprove.Text = "Automatic Invoice";
                    }
                    else
                    {
                        lblapprove.Text = ud1.Full_Name;
                    }

                    // The invoice date shown is the submit date of the `ins1` record.
                    lblinvdate.Text = ins1.Submit_Date.ToString("dd/MM/yyyy");
                    #endregion
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
        }

        /// <summary>
        /// Handles the download link. It rebuilds `pID` from the query string, finds the
        /// application number and serves `&lt;FilePath&gt;/Invoices/&lt;application no&gt;.pdf`.
        /// When that file does not exist yet, it first generates it from the same data the page
        /// shows. An exception that reaches the outer catch is discarded, so the postback ends with
        /// no file.
        /// </summary>
        protected void lnkInvoice_Click(object sender, EventArgs e)
        {
            #region Permanent
            try
            {
                // Same decoding and redirects as in `Page_Load`. It has to be repeated because
                // this is a separate request and `pID` starts at zero.
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                else
                    Response.Redirect("Dashboard.aspx");
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            #endregion

            try
            {
                NewPermit n = new NewPermit();
                NewPermit r = n.GetAppNo(pID);
                string reno = r.Permit_Application_No;

                // With `FilePath` set to C:/Files and application number A100, the file checked
                // and served is C:/Files/Invoices/A100.pdf.
                string dirPath = f_Path + "/Invoices/";
                string fileName = dirPath + reno + ".pdf";

                // Once a PDF exists it is served as is on every later click. The invoice data is
                // read and drawn again only when no file is found.
                if (System.IO.File.Exists(fileName))
                {
                    #region Invoice View PDF
                    // `Clear` drops any page output buffered so far, so only PDF bytes follow. The
                    // attachment disposition makes the browser save the file under the application
                    // number.
                    Response.Clear();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=" + reno + ".pdf");
                    // `TransmitFile` sends the file without loading it into memory. `Response.End`
                    // then stops the page from rendering HTML after the PDF. The thread abort it
                    // raises is re-raised by the runtime after the empty catch below, so the catch
                    // does not swallow it.
                    Response.TransmitFile(f_Path + "/Invoices/" + reno + ".pdf");
                    Response.End();
                    #endregion
                }
                else
                {
                    #region VariableDeclaration1
                    NewPermit n1 = new NewPermit();
                    n1.GePDetails(pID);
                    WeightTicketAxel sc = new WeightTicketAxel();
                    WeightTicketGVM pfee = new WeightTicketGVM();
                    AddComments log = new AddComments();
                    UserDetails user = new UserDetails();
                    ApplicationStatus spo = new ApplicationStatus();
                    Invoice inv = new Invoice();
                    PermitDays vd = new PermitDays();
                    VehicleRegistration vr = new VehicleRegistration();
                    EVRegistration ev = new EVRegistration();
                    Surcharge ssc = new Surcharge();
                    Payment pay = new Payment();
                    Cargo cr = new Cargo();
                    DollarConversion dc = new DollarConversion();
                    InvoiceDays id = new InvoiceDays();
                    Registration tr = new Registration();
                    BusinessLayer.BusinessEntities.Transporter.Permit pss = new BusinessLayer.BusinessEntities.Transporter.Permit();

                    string regd = "";
                    string evregd = "";

                    WeightTicketGVM p;
                    DollarConversion dc1 = null;
                    Payment pay1;
                    Invoice det;
                    WeightTicketAxel wte;
                    Int64 wt;
                    #endregion

                    // Fetches the permit again for the PDF. The registration, fee and approver
                    // lookups that follow match those in `Page_Load`, so the document and the page
                    // show the same figures.
                    NewPermit getAppNo = n.GePDetails(pID);
                    Registration treg = tr.GetRegDetails(getAppNo.Transporter_ID);
                    string tname1 = "";
                    string tadd = "";
                    string tadd1 = "";
                    string tpobox1 = "";
                    string tcity1 = "";
                    string tcountry1 = "";
                    if (getAppNo != null)
                    {
                        if (!string.IsNullOrEmpty(treg.Transporter_Name))
                            tname1 = treg.Transporter_Name;
                        else
                            tname1 = treg.Contact_Person;
                        if (!string.IsNullOrEmpty(treg.Address2))
                            tadd = ", " + treg.Address2;

                        // Address parts are copied into locals so the PDF cells can be filled
                        // later without touching `treg` again.
                        tadd1 = treg.Address1;
                        tpobox1 = treg.Pobox;

                        if (!string.IsNullOrEmpty(treg.City))
                            tcity1 = treg.City;

                        tcountry1 = treg.Country;

                        PermitDays pdays1 = vd.GetVDays();

                        #region Application No and Id

                        string setApNo = reno;

                        #endregion

                        AddComments gaccc = log.GetFullName_ALC("Forward to ALE", pID);
                        // Same approver choice as on the page: the "Approved for Payment" comment,
                        // otherwise the "DSE" comment. `ud1` is the name printed under "Approved
                        // By".
                        AddComments gaccc1 = log.GetFullName_New("Approved for Payment", pID);
                        if (gaccc1 == null)
                            gaccc1 = log.GetFullName("DSE", Convert.ToInt32(pID));

                        UserDetails ud = user.GetEmpDetails(gaccc.Emp_Detail_ID);
                        UserDetails ud1 = user.GetEmpDetails(gaccc1.Emp_Detail_ID);

                        pss.GetPDetails(setApNo);
                        inv.GetIDetails(setApNo);

                        // Read here and used later: a null result prints the expiry caption with
                        // no date.
                        Invoice qID = inv.GetIEDate(setApNo);

                        Surcharge getSur = ssc.getSurcharge();
                        if (getSur != null)
                        { string s4 = Convert.ToString(getSur.S_Surcharge); }

                        #region Escort Vehicle Details
                        if (!string.IsNullOrEmpty(getAppNo.Escort_Veh_No1))
                        {
                            string eregno1 = getAppNo.Escort_Veh_No1;
                        }
                        if (!string.IsNullOrEmpty(getAppNo.Escort_Veh_No2))
                        {
                            string eregno2 = getAppNo.Escort_Veh_No2;
                        }
                        #endregion

                        List<VehicleRegistration> getRegis = vr.GetReg(setApNo);
                        if (getRegis != null)
                        {
                            foreach (VehicleRegistration entry in getRegis)
                            {
                                if (string.IsNullOrEmpty(regd))
                                    regd = entry.Registration_No;
                                else
                                    regd = regd + ", " + entry.Registration_No;
                            }
                        }

                        List<EVRegistration> getERegis = ev.GetEReg(setApNo);
                        if (getERegis != null)
                        {
                            foreach (EVRegistration entry in getERegis)
                            {
                                if (string.IsNullOrEmpty(evregd))
                                    evregd = entry.Registration_No;
                                else
                                    evregd = evregd + ", " + entry.Registration_No;
                            }
                        }
                        p = pfee.GetPFee();
                        string t3 = Convert.ToString(p.Permit_Fee);

                        WeightTicketGVM getWeightNo = pfee.GetWeightNo(setApNo);
                        Int64 getWeight_Ticket_No = getWeightNo.Weight_Ticket_SNo;

                        WeightTicketAxel getGVM = sc.GetTotalSurcharge(getWeight_Ticket_No);

                        WeightTicketGVM getdhfs = pfee.GetDFHS(setApNo);

                        PermitDays pdays = vd.EditDays(getdhfs.PDays);
                        if (pdays != null)
                        { string ss1 = Convert.ToString(pdays.Valid_Days); }

                        Surcharge sur = ssc.EditSurcharge(getdhfs.PSurcharge);
                        if (sur != null)
                        { string ss1 = Convert.ToString(sur.S_Surcharge); }

                        Cargo cargo = cr.EditCargo(getAppNo.Cargo_Name);
                        if (cargo != null)
                        { string csur1 = Convert.ToString(cargo.Cargo_Name); }

                        dc1 = dc.GetLatestConversion();

                        double bot = 0;
                        Payment getDC = pay.GetDC(setApNo);
                        if (getDC != null)
                            bot = Convert.ToDouble(getDC.BOT);
                        else if (dc1 != null)
                            bot = double.Parse(dc1.Spot_Selling) / 100;

                        pay1 = pay.GetPAppDetails(setApNo);

                        // `det` supplies the invoice serial number and submit date. `inv2`
                        // supplies the control number and the fee lines, as on the page.
                        det = inv.GetIDetails(setApNo);
                        Invoice inv2 = inv.GetIDetails_Service(setApNo);

                        wte = sc.GetSurchargeRate();
                        wt = wte.Surcharge_Rate;
                        decimal mrra = getGVM.Axel_GVM_Surcharge * wt;

                        pss.Permit_Application_No = getAppNo.Permit_Application_No;
                        pss.GetPermitFees();

                        long permopiFee = 0;
                        decimal surfee = 0;
                        permopiFee = det.Permit_Fee;

                        surfee = det.Surcharge_Fee;

                        decimal totalPermitFee = permopiFee + surfee;

                        // Same "n0" grouping as on the page, so the PDF total matches the label
                        // text.
                        Int64 totfeelocal = inv2.Total_Fee_Local;
                        string totfee = totfeelocal.ToString("n0");

                        // A4 page with 20-point margins on the left, right, top and bottom.
                        Document document = new Document(PageSize.A4, 20f, 20f, 20f, 20f);

                        try
                        {
                            // The output path is built from the permit record's application
                            // number. `reno`, from `GetAppNo`, is what the delete and transmit
                            // steps below use.
                            string ff = f_Path + "/Invoices/" + getAppNo.Permit_Application_No + ".pdf";
                            // The logo image is loaded from the Images folder of the site root. A
                            // missing file throws into the catch below, which deletes the partial
                            // PDF.
                            string lo = Server.MapPath("~") + "/Images/coarm.JPG";

                            // `FileMode.Create` creates the file or overwrites it. The writer must
                            // be attached before `Open`, and `document.Close()` also closes this
                            // stream, which releases the file before it is transmitted.
                            PdfWriter.GetInstance(document, new FileStream(ff, FileMode.Create));
                            document.Open();

                            #region  Cell Styles

                            // Bold 10-point for block captions, 10-point regular for body text,
                            // 12-point for headings and 8-point for the payment notice.
                            Font styleBold = FontFactory.GetFont("Times New Roman", 10, Font.BOLD);

                            Font styleItalic = FontFactory.GetFont("Times New Roman", 10);

                            Font styleHeading = FontFactory.GetFont("Times New Roman", 12);

                            Font styleSmall = FontFactory.GetFont("Times New Roman", 8);

                            #endregion

                            #region Coat Image

                            Paragraph p2 = new Paragraph("Control Number : " + inv2.Control_No, styleItalic);
                            p2.Alignment = Element.ALIGN_RIGHT;
                            p2.SpacingAfter = 5;

                            Paragraph p3 = new Paragraph("Invoice No." + det.SNO.ToString(), styleItalic);
                            p3.Alignment = Element.ALIGN_RIGHT;
                            p3.SpacingAfter = 5;

                            Paragraph p1 = new Paragraph("Special Load Permit Invoice", styleHeading);
                            p1.Alignment = Element.ALIGN_CENTER;
                            p1.SpacingAfter = 5;

                            Paragraph p22 = new Paragraph("THE UNITED REPUBLIC OF CYNEFEN", styleHeading);
                            p22.Alignment = Element.ALIGN_CENTER;
                            p22.SpacingAfter = 3;

                            Paragraph p11 = new Paragraph("MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION", styleHeading);
                            p11.Alignment = Element.ALIGN_CENTER;
                            p11.SpacingAfter = 15;

                            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(lo);
                            image.ScalePercent(50F, 50F);
                            image.SpacingAfter = 5;
                            image.Alignment = iTextSharp.text.Image.ALIGN_CENTER;

                            // Elements appear in the order they are added: the two heading lines,
                            // the centred image at half size, the title, then the invoice number.
                            document.Add(p22);
                            document.Add(p11);
                            document.Add(image);
                            document.Add(p1);
                            document.Add(p3);
                            #endregion

                            #region Application no , Inv no 

                            // Two columns in a 5:95 ratio of the full width. The empty first cell
                            // acts as a left indent, and the same layout is used by the tables
                            // below.
                            PdfPTable tables = new PdfPTable(2);
                            tables.WidthPercentage = 100;

                            int[] width = { 5, 95 };
                            tables.SetWidths(width);

                            PdfPCell c4 = new PdfPCell();
                            c4.BorderColor = BaseColor.White;
                            c4.VerticalAlignment = Element.ALIGN_CENTER;


                            PdfPCell c5 = new PdfPCell();
                            c5.BorderColor = BaseColor.White;
                            c5.AddElement(new Paragraph("Application No : " + setApNo, styleItalic));

                            c5.AddElement(new Paragraph("Application Date : " + getAppNo.Posted_Date.ToString("dd/MM/yyyy"), styleItalic));
                            // Matches the page: without an expiry record the caption is printed
                            // with no date.
                            if (qID != null)
                                c5.AddElement(new Paragraph("Invoice Expiry Date : " + qID.Expired_Date.ToString("dd/MM/yyyy"), styleItalic));
                            else
                                c5.AddElement(new Paragraph("Invoice Expiry Date : ", styleItalic));
                            c5.AddElement(new Paragraph("", styleItalic));

                            c5.VerticalAlignment = Element.ALIGN_LEFT;

                            tables.AddCell(c4);
                            tables.AddCell(c5);
                            tables.SpacingAfter = 15;
                            document.Add(tables);

                            #endregion

                            #region To Details

                            // Four columns (5, 15, 60, 20): an indent, captions, values and an
                            // empty right margin.
                            PdfPTable table = new PdfPTable(4);
                            table.WidthPercentage = 100;

                            int[] widths8 = { 5, 15, 60, 20 };
                            table.SetWidths(widths8);

                            PdfPCell c1 = new PdfPCell();
                            c1.BorderColor = BaseColor.White;
                            c1.VerticalAlignment = Element.ALIGN_CENTER;


                            PdfPCell c2 = new PdfPCell();
                            c2.BorderColor = BaseColor.White;
                            // Captions and values go into two parallel cells, and each conditional
                            // caption has a matching conditional value. The pairs line up as:
                            // "M/S" with the name, "P.O. Box:" with `Address1`, "Zip/Postal Code:"
                            // with `Pobox`, "City:" with the city, and "Country:" with the
                            // country.
                            c2.AddElement(new Paragraph("M/S in Form:", styleBold));
                            c2.AddElement(new Paragraph("P.O. Box:", styleItalic));

                            if (!string.IsNullOrEmpty(treg.Pobox))
                            {
                                c2.AddElement(new Paragraph("Zip/Postal Code:", styleItalic));
                            }

                            if (!string.IsNullOrEmpty(treg.City))
                            {
                                c2.AddElement(new Paragraph("City:", styleItalic));
                            }

                            c2.AddElement(new Paragraph("Country:", styleItalic));
                            c2.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell c3 = new PdfPCell();
                            c3.BorderColor = BaseColor.White;
                            c3.AddElement(new Paragraph(tname1, styleItalic));
                            c3.AddElement(new Paragraph(tadd1, styleItalic));

                            if (!string.IsNullOrEmpty(treg.Pobox))
                            {
                                c3.AddElement(new Paragraph(tpobox1, styleItalic));
                            }

                            if (!string.IsNullOrEmpty(treg.City))
                            {
                                c3.AddElement(new Paragraph(tcity1, styleItalic));
                            }

                            c3.AddElement(new Paragraph(tcountry1, styleItalic));
                            c3.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell c6 = new PdfPCell();
                            c6.BorderColor = BaseColor.White;
                            c6.VerticalAlignment = Element.ALIGN_LEFT;

                            table.AddCell(c1);
                            table.AddCell(c2);
                            table.AddCell(c3);
                            table.AddCell(c6);
                            table.SpacingAfter = 15;

                            document.Add(table);
                            #endregion

                            #region Description

                            // The fee block uses widths 5, 13, 62 and 20, with "Kindly Pay" as its
                            // caption.
                            PdfPTable tabless = new PdfPTable(4);
                            tabless.WidthPercentage = 100;

                            int[] widhts = { 5, 13, 62, 20 };
                            tabless.SetWidths(widhts);

                            PdfPCell des1 = new PdfPCell();
                            des1.BorderColor = BaseColor.White;
                            des1.VerticalAlignment = Element.ALIGN_CENTER;


                            PdfPCell des2 = new PdfPCell();
                            des2.BorderColor = BaseColor.White;

                            des2.AddElement(new Paragraph("Kindly Pay:-", styleBold));
                            des2.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell des3 = new PdfPCell();
                            des3.BorderColor = BaseColor.White;

                            des3.AddElement(new Paragraph());
                            des3.AddElement(new Paragraph("Permit fee = " + inv2.Permit_Fee + " USD ", styleItalic));
                            // Unlike the page, which hides the surcharge rows at zero, the PDF
                            // always prints the surcharge line.
                            des3.AddElement(new Paragraph("Surcharge = " + inv2.Surcharge_Fee + " USD ", styleItalic));
                            des3.AddElement(new Paragraph("Total fee = " + inv2.Total_Fee + " USD ", styleItalic));
                            des3.AddElement(new Paragraph("One USD = " + inv2.BOT + " Tshs as on Date " + inv2.Exchange_Date.ToString("dd/MM/yyyy"), styleItalic));
                            des3.AddElement(new Paragraph("Total fee in Tshs  " + totfee, styleItalic));
                            des3.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell des4 = new PdfPCell();
                            des4.BorderColor = BaseColor.White;
                            des4.VerticalAlignment = Element.ALIGN_LEFT;

                            tabless.AddCell(des1);
                            tabless.AddCell(des2);
                            tabless.AddCell(des3);
                            tabless.AddCell(des4);
                            tabless.SpacingAfter = 15;
                            document.Add(tabless);
                            #endregion

                            #region Details

                            // The details block gives the wide third column 77 of the 100 parts so
                            // long vehicle lists and routes wrap less.
                            PdfPTable tabless2 = new PdfPTable(4);
                            tabless2.WidthPercentage = 100;

                            int[] widhts2 = { 5, 13, 77, 5 };
                            tabless2.SetWidths(widhts2);

                            PdfPCell des5 = new PdfPCell();
                            des5.BorderColor = BaseColor.White;
                            des5.VerticalAlignment = Element.ALIGN_CENTER;

                            
                            PdfPCell des6 = new PdfPCell();
                            des6.BorderColor = BaseColor.White;
                            des6.AddElement(new Paragraph("Details:", styleBold));
                            des6.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell des7 = new PdfPCell();
                            des7.BorderColor = BaseColor.White;
                            des7.AddElement(new Paragraph());
                            des7.AddElement(new Paragraph("Vehicle Registration No (" + regd + ")", styleItalic));
                            // "Kg." is appended directly to the weight, so 42000 prints as "Total
                            // GVM 42000Kg.".
                            des7.AddElement(new Paragraph("Total GVM " + getWeightNo.GVM_Actual_Weight + "Kg.", styleItalic));
                            des7.AddElement(new Paragraph("Route From " + getAppNo.Route_From + " to " + getAppNo.Route_To + " via " + getAppNo.Route_Via, styleItalic));
                            des7.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell des8 = new PdfPCell();
                            des8.BorderColor = BaseColor.White;
                            des8.VerticalAlignment = Element.ALIGN_CENTER;

                            tabless2.AddCell(des5);
                            tabless2.AddCell(des6);
                            tabless2.AddCell(des7);
                            tabless2.AddCell(des8);
                            tabless2.SpacingAfter = 15;
                            document.Add(tabless2);
                            #endregion

                            #region Permit form
                            PdfPTable tablesss = new PdfPTable(3);
                            tablesss.WidthPercentage = 100;

                            int[] widhtsss = { 5, 90, 5 };
                            tablesss.SetWidths(widhtsss);

                            PdfPCell dess1 = new PdfPCell();
                            dess1.BorderColor = BaseColor.White;
                            dess1.VerticalAlignment = Element.ALIGN_CENTER;


                            PdfPCell dess2 = new PdfPCell();
                            // The automatic check is queried again here. When it is true, both the
                            // approver and designation lines read "Automatic Invoice". Otherwise
                            // the name is `ud1`'s and the designation is the fixed text "DSE".
                            dess2.BorderColor = BaseColor.White; if (log.GetFullName_Automatic("Approved for Payment", pID) == true)
                            {
                                dess2.AddElement(new Paragraph("Approved  By : " + "Automatic Invoice", styleItalic));
                                dess2.AddElement(new Paragraph("Designation   : Automatic Invoice", styleItalic));
                            }
                            else {
                                dess2.AddElement(new Paragraph("Approved  By : " + ud1.Full_Name, styleItalic));
                                dess2.AddElement(new Paragraph("Designation   : DSE", styleItalic)); }
                            dess2.AddElement(new Paragraph("Date              : " + det.Submit_Date.ToString("dd/MM/yyyy"), styleItalic));
                            dess2.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell dess3 = new PdfPCell();
                            dess3.BorderColor = BaseColor.White;
                            dess3.VerticalAlignment = Element.ALIGN_CENTER;

                            tablesss.AddCell(dess1);
                            tablesss.AddCell(dess2);
                            tablesss.AddCell(dess3);
                            tablesss.SpacingAfter = 15;
                            document.Add(tablesss);

                            #endregion

                            #region Xpress Payment

                            PdfPTable tablex = new PdfPTable(3);
                            tablex.WidthPercentage = 100;

                            int[] widthx = { 5, 90, 5 };
                            tablex.SetWidths(widthx);

                            PdfPCell desx1 = new PdfPCell();
                            desx1.BorderColor = BaseColor.White;
                            desx1.VerticalAlignment = Element.ALIGN_CENTER;


                            PdfPCell desx2 = new PdfPCell();
                            desx2.BorderColor = BaseColor.White;

                            // Payment instructions in the small font. They tell the payer to use
                            // the control number printed at the top as the payment reference.
                            desx2.AddElement(new Paragraph("Kindly Make payments through Bank(NMB/CRDB), VISA/MASTERCARD or Mobile (AirtelMoney / HaloPesa / M-Pesa / TigoPesa / TPesa) by selecting \"Government Payments\". Use provided Payment Control Number as your payment reference.\u00A0", styleSmall));
                            desx2.AddElement(new Paragraph("For\u00A0More Information Please contact your Service Provider. ", styleSmall));
                            desx2.VerticalAlignment = Element.ALIGN_LEFT;

                            PdfPCell desx3 = new PdfPCell();
                            desx3.BorderColor = BaseColor.White;
                            desx3.VerticalAlignment = Element.ALIGN_CENTER;

                            tablex.AddCell(desx1);
                            tablex.AddCell(desx2);
                            tablex.AddCell(desx3);
                            // The larger spacing after this table leaves a gap before the footer
                            // line.
                            tablex.SpacingAfter = 50;
                            document.Add(tablex);
                            #endregion

                            // An empty paragraph whose only effect is extra vertical space above
                            // the footer.
                            Paragraph p5 = new Paragraph("", styleItalic);
                            p5.Alignment = Element.ALIGN_RIGHT;
                            p5.SpacingAfter = 10;

                            Paragraph p4 = new Paragraph("**************** System generated document ****************", styleItalic);
                            p4.Alignment = Element.ALIGN_CENTER;
                            p4.SpacingAfter = 5;

                            document.Add(p5);
                            document.Add(p4);
                        }

                        catch (Exception exc)
                        {
                            // Closing a half-built document can itself throw, hence the inner
                            // empty catch. The partial file is then deleted; otherwise the next
                            // click would find it and serve the broken PDF through the cached
                            // branch. The error message is written to the response and the handler
                            // returns.
                            try { document.Close(); } catch { }
                            if (System.IO.File.Exists(dirPath + reno + ".pdf"))
                                System.IO.File.Delete(dirPath + reno + ".pdf");
                            Response.Write(exc.Message);
                            return;
                        }
                        // Closing writes the end of the PDF and closes the file stream. This must
                        // happen before `TransmitFile`, or the file would be incomplete or still
                        // locked.
                        document.Close();

                        // Streams the newly written file the same way as the cached branch, then
                        // ends the request.
                        Response.Clear();
                        Response.ContentType = "application/pdf";
                        Response.AddHeader("content-disposition", "attachment;filename=" + reno + ".pdf");
                        Response.TransmitFile(dirPath + reno + ".pdf");
                        Response.End();
                    }
                    else
                    {
                        // Reached when the permit lookup found nothing. The user is sent back to
                        // the Dashboard and no file is written.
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
