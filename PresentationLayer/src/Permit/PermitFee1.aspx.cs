/*
 * Works out what is still owed on an abnormal-load permit application and either shows that amount
 * with a currency conversion or, when nothing is left to pay, issues the permit on the spot.
 * Page_Load checks the session and the decoded application id, then on first load loads the
 * application, its weight-ticket grids, fee and surcharge settings and earlier payments, and
 * subtracts the payments from the fees. If the remainder is below 1, it writes the permit record,
 * status and comment rows, renders a two-or-three-page PDF, then emails and texts the transporter.
 * Otherwise it fills the fee labels and converts the total using a remote rate feed, or the last
 * stored rate if that fails. btnPay_Click later reads the iRef and lbltottzs label text set by
 * that load, and the two row handlers reformat each grid row and recompute its surcharge during
 * DataBind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Rectangle = iTextSharp.text.Rectangle;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Net.Mail;

using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using System.Net;
using System.Data;
using System.Text;
using Newtonsoft.Json.Linq;
namespace PresentationLayer.Permit
{
    public partial class PermitFee1 : System.Web.UI.Page
    {
        /// <summary>
        /// Surcharge lookups used both by Page_Load and by the row handlers, which run while the
        /// grids are bound inside Page_Load.
        /// </summary>
        Surcharge sch = new Surcharge();
        /// <summary>
        /// Decoded application id, set by Page_Load on every request, postbacks included, so click
        /// handlers and row handlers can read it. It stays 0 if decoding fails, but the request is
        /// redirected in that case.
        /// </summary>
        public long pID;
        NewPermit viewPermit = new NewPermit();
        /// <summary>
        /// Shared by the axle grid binding and the row handlers for the default surcharge rate.
        /// </summary>
        WeightTicketAxel wta = new WeightTicketAxel();
        /// <summary>
        /// Besides lookups, the issuing branch sets PDays and Permit_Application_No on this
        /// instance before calling UpdateDays, so those values stay on it for the rest of the
        /// request.
        /// </summary>
        WeightTicketGVM wtg = new WeightTicketGVM();
        PermitDays pds = new PermitDays();
        /// <summary>
        /// Filled from GetLanguage during the first load; an exact match on "swahili" switches the
        /// labels, and any other value, including the empty default, leaves the English text.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Only Transporter_ID is set on this instance; it is used for UpdateTime and for the
        /// language lookups and updates.
        /// </summary>
        Registration empUser = new Registration();


        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with a single argument ends the response, so a request with no
            // contact in session never reaches the code below.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Any failure in decoding, an empty value or text that is not a number, sends the user
            // to the dashboard instead of loading the page. For example, a query value that
            // decodes to "42" gives pID = 42.
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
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
            // Runs on every request, postbacks included, and sits outside the try, so
            // Session["TID"] must hold text that Int32.Parse accepts.
            empUser.Transporter_ID = Int32.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            // Everything below runs only on the first GET. On postbacks the labels and grids keep
            // their earlier state, which btnPay_Click relies on.
            if (!IsPostBack)
            {

                Master.lbl_User = Session["Contact"].ToString(); // master label property of the enclosing page

                NewPermit v = new NewPermit();
                Schedule sc = new Schedule();
                DollarConversion dc = new DollarConversion();
                Invoice iv = new Invoice();
                PermitAmount p = new PermitAmount();
                Payment pmts = new Payment();
                // Loaded once and used both for the access check and, in the issuing branch, for
                // route, dimensions, escort and police counts, and the transporter id.
                NewPermit vw = v.GePDetails(pID);
                // Only an application in exactly "Approved for Payment" and owned by the session's
                // transporter can be shown. Because the issuing branch below sets the status to
                // "Issued Permit", a reload after issuance is redirected, so the permit is issued
                // only once through this page.
                if (vw.Status != "Approved for Payment" || Convert.ToInt64(vw.Transporter_ID) != Convert.ToInt64(Session["TID"]))
                {
                    Response.Redirect("Dashboard.aspx");
                }
                BusinessLayer.BusinessEntities.Transporter.Permit pe = new BusinessLayer.BusinessEntities.Transporter.Permit();
                Registration rg = new Registration();
                // The application number string returned here becomes perNo, the key for the
                // invoice, weight tickets, schedule, payments, vehicle lists, conditions and the
                // PDF file name.
                NewPermit nw = v.GetAppNo(Convert.ToInt32(pID));
                v.GetTPNo(Convert.ToInt32(pID));

                // Breadcrumb links carry the id re-encoded with GetEncryptedData, not the raw
                // number.
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                lblfee.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PermitFee.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Pay Permit Fee</a>";
                string perNo = nw.Permit_Application_No;

                // The invoice serial shown in iRef is later sent as the order information when
                // btnPay_Click builds the payment redirect.
                Invoice ivDetails = iv.GetIDetails(perNo);
                long iNo = ivDetails.SNO;
                iRef.Text = iNo.ToString();

                // Binding happens before the language block because HeaderRow exists only after
                // DataBind. Binding also runs each grid's row handler, which rewrites the
                // surcharge column per row.
                gvSurcharge.DataSource = wta.GetAxels(perNo);
                gvSurcharge.DataBind();
                gvGVM.DataSource = wtg.GetGVM(perNo);
                gvGVM.DataBind();
                try
                {
                    // The language preference is read from the Veh_Reg_No property of the object
                    // GetLanguage returns; a null result leaves lang empty, which means English.
                    Registration reg = empUser.GetLanguage(Convert.ToInt64(Session["TID"]));
                    if (reg != null)
                    {
                        lang = reg.Veh_Reg_No;
                    }
                    BusinessLayer.BusinessEntities.Admin.Language_Fees lf = new BusinessLayer.BusinessEntities.Admin.Language_Fees();
                    BusinessLayer.BusinessEntities.Admin.Language_Others lo = new BusinessLayer.BusinessEntities.Admin.Language_Others();
                    // In the Swahili case the link to switch to Swahili is hidden; otherwise the
                    // English link is hidden, so only the link for the other language shows.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        // Labels and grid headers are replaced only when ValidateFee succeeds and
                        // GetFees returns an object; otherwise the markup's English text stays.
                        if (lf.ValidateFee())
                        {
                            BusinessLayer.BusinessEntities.Admin.Language_Fees f = lf.GetFees();
                            if (f != null)
                            {
                                lbl_P_Fee.Text = f.Permit_Fee;
                                lbl_ALPS.Text = f.Other4;
                                lbl_Permit_Fee.Text = f.Permit_Fee;

                                // Header cell indexes must match the grid columns: for the axle
                                // grid, 3 is over-weight, 4 is fees and 5 is the surcharge. The
                                // row handlers read cells 4 and 5 in the same order. If a grid has
                                // no header row this line throws, and the labels after it keep
                                // their English text.
                                gvSurcharge.HeaderRow.Cells[0].Text = f.Axle;
                                gvSurcharge.HeaderRow.Cells[1].Text = f.Axle_Actual;
                                gvSurcharge.HeaderRow.Cells[2].Text = f.Axle_Allowed;
                                gvSurcharge.HeaderRow.Cells[3].Text = f.Over_Weight;
                                gvSurcharge.HeaderRow.Cells[4].Text = f.Fees;
                                gvSurcharge.HeaderRow.Cells[5].Text = f.Axle_Surcharge;

                                gvGVM.HeaderRow.Cells[0].Text = f.Axle_Config;
                                gvGVM.HeaderRow.Cells[1].Text = f.GVM_Actual;
                                gvGVM.HeaderRow.Cells[2].Text = f.GVM_Allowed;
                                gvGVM.HeaderRow.Cells[3].Text = f.Over_Weight;
                                gvGVM.HeaderRow.Cells[4].Text = f.Fees;
                                gvGVM.HeaderRow.Cells[5].Text = f.GVM_Surcharge;

                                lblTotal_PerFee.Text = f.Total_Per_Fee;
                                lbl_PerFee.Text = f.Permit_Fee;
                                lblSurcharges.Text = f.Surcharges;
                                lbl_TotalFee.Text = f.Total_Fee;

                                lbl_Mean.Text = f.Mean;
                                lbl_SBuying.Text = f.Sport_Buying;
                                lbl_SSelling.Text = f.Spot_Selling;
                                lbl_RefNo.Text = f.Ref_No;
                                lbl_One.Text = f.One;
                                lbl_AsOn.Text = f.As_On;
                                lbl_Total_Permit_Fee.Text = f.Total_Per_Fee;
                                btnPay.Text = f.Other5;
                            }
                        }
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }
                }
                catch (Exception x)
                {
                    x.Message.ToString();
                }

                // The weight ticket's serial number selects the summed axle and GVM surcharge
                // below. The same object supplies GVM_Allowed_Weight for the PDF's gross-weight
                // cell.
                WeightTicketGVM wg = wtg.GetWeightNo(perNo);
                Int64 permitFee = 0;
                decimal amount = 0;
                Int64 surchargeRate = 0;
                Int64 wNo = wg.Weight_Ticket_SNo;

                // GetDFHS returns the application's chosen settings keys, PFee, PSurcharge and
                // PDays. Each one is resolved through its own Edit lookup, and a null lookup
                // leaves the default of 0 here.
                WeightTicketGVM wsf = wtg.GetDFHS(perNo);
                PermitAmount pamt = p.EditFee(wsf.PFee);
                if (pamt != null)
                {
                    permitFee = pamt.Fee;
                }
                Surcharge sur = sch.EditSurcharge(wsf.PSurcharge);
                if (sur != null)
                {
                    surchargeRate = sur.S_Surcharge;
                }
                WeightTicketAxel wx = wta.GetTotalSurcharge(wNo);
                amount = wx.Axel_GVM_Surcharge;
                // A rate of 0, meaning no surcharge setting was found, leaves the raw summed
                // surcharge unchanged instead of zeroing it. Example: a summed surcharge of 1,250
                // with a rate of 4 gives 5,000; with no rate it stays 1,250.
                if (surchargeRate > 0)
                {
                    amount = amount * surchargeRate;
                }
                Schedule sd = sc.GetSchedule(perNo);
                bool p1 = false;
                pe.Permit_Application_No = perNo;
                // Earlier fee rows for this application number; Permit_Application_No must be set
                // on pe before the call. A null result skips all the deductions below and leaves
                // p1 false.
                List<BusinessLayer.BusinessEntities.Transporter.Permit> pp = pe.GetPermitFees();
                Int64 pFeePaid = 0;
                decimal sFeePaid = 0;

                decimal balance = 0;

                string invoices = "";
                string invoicesS = "";
                string receipts = "";
                string receiptsS = "";

                List<Payment> p1p = pmts.GetPaymentAppDetails(perNo);
                if (p1p != null)
                {
                    Int64 ttlFeePaid1 = p1p.Sum(pf => pf.Amount);
                }
                if (pp != null)
                {

                    // Amounts already paid are subtracted and each remainder is clamped at 0.
                    // Example: permit fee 500 with 300 paid leaves 200, and surcharge 5,000 with
                    // 6,000 paid leaves 0. A non-null but empty list subtracts nothing but still
                    // sets p1.
                    pFeePaid = pp.Sum(pf => pf.Permit_Fee);
                    sFeePaid = pp.Sum(pf => pf.Surcharge_Fee);

                    amount = amount - sFeePaid;
                    if (amount < 0)
                    {
                        amount = 0;
                    }
                    permitFee = permitFee - pFeePaid;
                    if (permitFee < 0)
                    {
                        permitFee = 0;
                    }
                    p1 = true;

                    // Builds comma-separated invoice and receipt numbers, one pair of lists for
                    // rows with a permit fee and one for rows with a surcharge. A row that has
                    // both appears in both. Example: two fee rows with invoices 101 and 105 give
                    // "101, 105".
                    foreach (BusinessLayer.BusinessEntities.Transporter.Permit pa in pp)
                    {
                        if (pa.Permit_Fee > 0)
                        {
                            if (string.IsNullOrEmpty(invoices))
                            {
                                invoices = pa.Invoice_No.ToString();
                            }
                            else
                            {
                                invoices = invoices + ", " + pa.Invoice_No.ToString();
                            }
                            if (string.IsNullOrEmpty(receipts))
                            {
                                receipts = pa.Receipt_No.ToString();
                            }
                            else
                            {
                                receipts = receipts + ", " + pa.Receipt_No.ToString();
                            }
                        }
                        if (pa.Surcharge_Fee > 0)
                        {
                            if (string.IsNullOrEmpty(invoicesS))
                            {
                                invoicesS = pa.Invoice_No.ToString();
                            }
                            else
                            {
                                invoicesS = invoicesS + ", " + pa.Invoice_No.ToString();
                            }
                            if (string.IsNullOrEmpty(receiptsS))
                            {
                                receiptsS = pa.Receipt_No.ToString();
                            }
                            else
                            {
                                receiptsS = receiptsS + ", " + pa.Receipt_No.ToString();
                            }
                        }
                    }
                }
                decimal ttlFeePaid11 = pFeePaid + sFeePaid;
                // Both parts are at least 0 here, and amount can still carry a fraction from the
                // surcharge sum or the payments.
                decimal totalFee = permitFee + amount;

                // A total below 1 counts as fully paid, so the permit is issued now. Example:
                // permitFee 0 and amount 0.5 give 0.5 and take this branch; permitFee 1 takes the
                // display branch.
                if (totalFee < 1)
                {
                    BusinessLayer.BusinessEntities.Employee.UserDetails ud = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    BusinessLayer.BusinessEntities.Employee.AddComments ac = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    VehicleRegistration er = new VehicleRegistration();
                    EVRegistration er1 = new EVRegistration();
                    BusinessLayer.BusinessEntities.Admin.Cargo ca = new BusinessLayer.BusinessEntities.Admin.Cargo();
                    ApplicationStatus ast = new ApplicationStatus();
                    MIS_OLP mp = new MIS_OLP();
                    MIS_OLPC mpc = new MIS_OLPC();
                    long permitCounter = 0;
                    string fullName = "";
                    string cargoName = "";
                    string truckRegNos = "";
                    string EscortRegs = "";
                    long polices = 0;
                    long vehs = 0;
                    // The transporter record supplies the name, address lines, email, contact
                    // person and phone used in the PDF and the notifications, so this lookup must
                    // return an object.
                    Registration rg1 = rg.GetRegDetails(vw.Transporter_ID);
                    // The company name is preferred; a blank one falls back to the contact
                    // person's name, which is then printed as the holder after "M/S".
                    if (!string.IsNullOrEmpty(rg1.Transporter_Name))
                    {
                        fullName = rg1.Transporter_Name;
                    }
                    else
                    {
                        fullName = rg1.Contact_Person;
                    }
                    if (!string.IsNullOrEmpty(rg1.Address2))
                    {
                        string adrs = ", " + rg1.Address2;
                    }

                    DollarConversion dmc = dc.GetLatestConversion();
                    if (dmc != null)
                    {
                        Decimal commission = Decimal.Parse(dmc.Spot_Selling) / 100;
                    }

                    PermitDays pdsx = pds.GetVDays();
                    if (pdsx != null)
                    {
                        Int64 numDays = pdsx.Valid_Days;
                    }

                    // Counts printed in term (v); the sentence shows numbers only when both are
                    // positive.
                    polices = vw.No_Polices;
                    vehs = vw.No_Vehicles;

                    // Looks up the comment entries recorded under the "ALC" and "DSE" codes for
                    // this application. Their employee ids give the two officer names stored as
                    // Examined and Authorized and printed on the permit, so both lookups must
                    // return an object.
                    BusinessLayer.BusinessEntities.Employee.AddComments AliasAC = ac.GetFullName("ALC", Convert.ToInt32(this.pID));

                    BusinessLayer.BusinessEntities.Employee.AddComments DSCAC = ac.GetFullName("DSE", Convert.ToInt32(this.pID));

                    BusinessLayer.BusinessEntities.Employee.UserDetails AliasUserDetails = ud.GetEmpDetails(AliasAC.Emp_Detail_ID);

                    BusinessLayer.BusinessEntities.Employee.UserDetails DSCUser = ud.GetEmpDetails(DSCAC.Emp_Detail_ID);

                    iv.GetIDetails(nw.Permit_Application_No);

                    Surcharge surch = sch.getSurcharge();
                    if (surch != null)
                    {
                        string surText = surch.S_Surcharge.ToString();
                    }

                    if (!string.IsNullOrEmpty(vw.Escort_Veh_No1))
                    {
                        string lead = vw.Escort_Veh_No1;
                    }
                    if (!string.IsNullOrEmpty(vw.Escort_Veh_No2))
                    {
                        string tail = vw.Escort_Veh_No2;
                    }
                    // Truck registration numbers are joined as "A, B, C" for the cargo table, and
                    // an empty or null list leaves the cell blank. Escort numbers below are joined
                    // the same way and fall back to "-NA-" in term (vi).
                    List<VehicleRegistration> vehicleRegistrations = er.GetReg(nw.Permit_Application_No);
                    if (vehicleRegistrations != null)
                    {
                        foreach (VehicleRegistration items in vehicleRegistrations)
                        {
                            if (string.IsNullOrEmpty(truckRegNos))
                            {
                                truckRegNos = items.Registration_No;
                            }
                            else
                            {
                                truckRegNos = truckRegNos + ", " + items.Registration_No;
                            }
                        }
                    }
                    List<EVRegistration> erv = er1.GetEReg(nw.Permit_Application_No);
                    if (erv != null)
                    {
                        foreach (EVRegistration items in erv)
                        {
                            if (string.IsNullOrEmpty(EscortRegs))
                            {
                                EscortRegs = items.Registration_No;
                            }
                            else
                            {
                                EscortRegs = EscortRegs + ", " + items.Registration_No;
                            }
                        }
                    }

                    WeightTicketGVM wgm = wtg.GetPFee();
                    string StrPermitFeeAsIDFormat = Convert.ToString(wgm.Permit_Fee);
                    // Validity days and surcharge multiplier default to 14 and 4 when the settings
                    // lookups find nothing. Days goes into the validity sentence and surG into the
                    // surcharge-paid term.
                    PermitDays pdd = pds.EditDays(wsf.PDays);
                    Int64 Days = 14;
                    Int64 surG = 4;
                    if (pdd != null)
                    {
                        Days = pdd.Valid_Days;
                    }
                    Surcharge surchG = sch.EditSurcharge(wsf.PSurcharge);
                    if (surchG != null)
                    {
                        surG = surchG.S_Surcharge;
                    }

                    // The application's Cargo_Name value is used as the lookup key, and the
                    // resolved name is what is printed. A failed lookup prints an empty cargo
                    // cell.
                    BusinessLayer.BusinessEntities.Admin.Cargo cargo = ca.EditCargo(vw.Cargo_Name);
                    if (cargo != null)
                    {
                        cargoName = cargo.Cargo_Name.ToString();
                    }

                    // The new permit number is one above the last stored id. If that lookup
                    // throws, a fixed starting serial is used instead.
                    try
                    {
                        permitCounter = pe.GetLastInsertedId() + 1;

                    }
                    catch
                    {
                        permitCounter = 34561201;

                    }
                    pe.Permit_No = permitCounter;
                    pe.Permit_Application_No = perNo;
                    pe.Transporter_Name = fullName;
                    // The permit date is the scheduled travel date when a schedule exists,
                    // otherwise the current time.
                    if (sd != null)
                    {
                        pe.Permit_Date = sd.Travel_Date;
                    }
                    else
                    {
                        pe.Permit_Date = DateTime.Now;
                    }
                    pe.Examined = AliasUserDetails.Full_Name;
                    pe.Authorized = DSCUser.Full_Name;
                    // Inside this branch totalFee is below 1, so the whole-number permitFee must
                    // be 0 and amount is below 1. Truncation therefore also stores 0; for example,
                    // 0.75 becomes 0.
                    pe.Permit_Fee = permitFee;
                    pe.Surcharge_Fee = Decimal.Truncate(amount);
                    // The permit row is written here and read back below through GetPDetails. The
                    // barcode serial and the date of issue come from that stored row, not from the
                    // values just assigned.
                    pe.AddPermitDetails_Direct(pe);
                    pe.Permit_Application_No = vw.Permit_Application_No;
                    // The current validity-days setting is saved against the application's weight
                    // ticket through the shared wtg instance.
                    PermitDays pddx = pds.GetVDays();
                    if (pddx != null)
                    {
                        wtg.PDays = pddx.SNO;
                        wtg.Permit_Application_No = perNo;
                        wtg.UpdateDays(wtg);
                    }
                    BusinessLayer.BusinessEntities.Transporter.Permit pu = pe.GetPDetails(perNo);


                    // The status change, comment row and status row are written before the PDF is
                    // built. The catch around rendering only alerts; it does not undo them.
                    v.Application_No = pID;
                    v.Status = "Issued Permit";
                    v.UpdateStatus(v);

                    // Records a "Forward to Applicant" entry under the DSE designation, attributed
                    // to the authorizing officer's name and audited against the session's
                    // transporter id.
                    ac.Emp_Detail_ID = 0;
                    ac.Application_No = vw.Application_No;
                    ac.Transporter_ID = vw.Transporter_ID;
                    ac.Comments = "";
                    ac.FullName = DSCUser.Full_Name;
                    ac.Designation = "DSE";
                    ac.Status = "Forward to Applicant";
                    ac.Status_ID = 0;
                    ac.Comments_Given = "DSE";
                    ac.Comments_From = "Applicant";
                    ac.AuditBy = Convert.ToInt64(Session["TID"]);
                    ac.InsertComments(ac);

                    ast.Application_No = Convert.ToInt32(this.pID);
                    ast.Status = "DSE";
                    ast.Status_ID = 0;
                    ast.Comments_From = "Applicant";
                    ast.Comments_Return = "yes";
                    ast.AuditBy = Convert.ToInt64(Session["TID"]);
                    ast.UpdateComments(ast);

                    Terms terms = new Terms();
                    // A null result ends the document after the standard terms with a footer.
                    // Otherwise a further page lists these conditions numbered from (i).
                    List<Terms> conditions = terms.ViewConditions(perNo);

                    Document doc = new Document(PageSize.A4, 20, 20, 20, 20);

                    try
                    {
                        // The PDF is named after the application number. FileMode.Create replaces
                        // an existing file of the same name, and the emailed attachment is read
                        // from this same path.
                        string filepath = Server.MapPath("~") + "/Uploads/Permits/" + perNo + ".pdf";
                        string signa = Server.MapPath("~") + "/Images/coarm.JPG";
                        PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(filepath, FileMode.Create));
                        doc.Open();
                        string serial_No = Convert.ToString(pu.Permit_No);
                        PdfContentByte cb = writer.DirectContent;

                        iTextSharp.text.Font times10Bold = FontFactory.GetFont("Times New Roman", 10f, iTextSharp.text.Font.BOLD);
                        iTextSharp.text.Font times10Normal = FontFactory.GetFont("Times New Roman", 10f);
                        iTextSharp.text.Font times10Italic = FontFactory.GetFont("Times New Roman", 10f, iTextSharp.text.Font.ITALIC);
                        iTextSharp.text.Font times12Normal = FontFactory.GetFont("Times New Roman", 12f);
                        iTextSharp.text.Font times12Bold = FontFactory.GetFont("Times New Roman", 12f, iTextSharp.text.Font.BOLD);

                        iTextSharp.text.pdf.BarcodeEan drawEAN = new iTextSharp.text.pdf.BarcodeEan();
                        drawEAN.CodeType = iTextSharp.text.pdf.Barcode.EAN8;

                        // A Code 39 barcode of the permit serial, placed under the serial text.
                        // StartStopText false hides the asterisks in the printed text, and N is
                        // the wide-to-narrow bar ratio relative to the narrow width X.
                        iTextSharp.text.pdf.Barcode39 drawCode39 = new Barcode39();
                        drawCode39.Code = serial_No;
                        drawCode39.Font = BaseFont.CreateFont(BaseFont.COURIER_BOLD, BaseFont.WINANSI, false);
                        drawCode39.StartStopText = false;
                        drawCode39.Extended = false;
                        drawCode39.BarHeight = 28f;
                        drawCode39.Size = 12f;
                        drawCode39.N = 3.2f;
                        drawCode39.Baseline = 12f;
                        drawCode39.X = 1.09f;

                        iTextSharp.text.Image code39 = drawCode39.CreateImageWithBarcode(cb, null, null);

                        code39.Alignment = Element.ALIGN_RIGHT;

                        drawEAN.Code = serial_No;

                        Paragraph paragraph = new Paragraph("Serial No." + pu.Permit_No, times10Normal);
                        paragraph.Alignment = Element.ALIGN_RIGHT;

                        iTextSharp.text.Image codeEAN = drawEAN.CreateImageWithBarcode(cb, null, null);
                        codeEAN.Alignment = Element.ALIGN_RIGHT;
                        codeEAN.ScaleAbsolute(80, 40);
                        Paragraph para1 = new Paragraph();

                        Paragraph p3 = new Paragraph("THE UNITED REPUBLIC OF TANZANIA", times12Normal);
                        p3.Alignment = Element.ALIGN_CENTER;
                        p3.SpacingAfter = 3f;

                        Paragraph p4 = new Paragraph("REGIONAL HIGHWAYS AUTHORITY", times12Normal);
                        p4.Alignment = Element.ALIGN_CENTER;
                        p4.SpacingAfter = 15f;

                        iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(signa);
                        img.ScalePercent(50f, 50f);
                        img.SpacingAfter = 5f;
                        img.Alignment = iTextSharp.text.Element.ALIGN_CENTER;

                        // Page one starts with the serial and barcode at the right, then the
                        // centred headings and the emblem image.
                        doc.Add(paragraph);
                        doc.Add(code39);
                        doc.Add(para1);
                        doc.Add(p3);
                        doc.Add(p4);
                        doc.Add(img);
                        // Relative widths 5/75/15/5 give blank outer columns as margins around the
                        // two contact blocks. Every table below uses a leading narrow blank cell
                        // the same way to indent its content.
                        PdfPTable table = new PdfPTable(4);
                        table.DefaultCell.Border = Rectangle.NO_BORDER;
                        table.WidthPercentage = 100;
                        int[] widthss = new int[] { 5, 75, 15, 5 };
                        table.SetWidths(widthss);
                        PdfPCell cell = new PdfPCell();
                        cell.BorderColor = BaseColor.White;
                        cell.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2 = new PdfPCell();
                        cell2.BorderColor = BaseColor.White;
                        cell2.AddElement(new Paragraph("Telegrams: RHA Dar es Salaam", times10Normal));
                        cell2.AddElement(new Paragraph("Telephone: 5550100", times10Normal));
                        cell2.AddElement(new Paragraph("Fax: 255 22 5550101", times10Normal));
                        cell2.VerticalAlignment = PdfPCell.ALIGN_LEFT;


                        PdfPCell cell3 = new PdfPCell();
                        cell3.BorderColor = BaseColor.White;
                        cell3.AddElement(new Paragraph("P.O. Box 1000", times10Normal));
                        cell3.AddElement(new Paragraph("Dar es Salaam", times10Normal));
                        cell3.AddElement(new Paragraph("Tanzania", times10Normal));
                        cell3.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell4 = new PdfPCell();
                        cell4.BorderColor = BaseColor.White;
                        cell4.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        table.AddCell(cell);
                        table.AddCell(cell2);
                        table.AddCell(cell3);
                        table.AddCell(cell4);
                        table.SpacingAfter = 15f;

                        PdfPTable table1 = new PdfPTable(4);
                        table1.WidthPercentage = 100;
                        int[] widths1 = new int[] { 5, 13, 62, 20 };
                        table1.SetWidths(widths1);
                        PdfPCell cell21 = new PdfPCell();
                        cell21.BorderColor = BaseColor.White;
                        cell21.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell22 = new PdfPCell();
                        cell22.BorderColor = BaseColor.White;
                        // The label column and value column stay in step: the postal-code and city
                        // labels are added only when the matching value is non-empty, so each
                        // label lines up with its value.
                        cell22.AddElement(new Paragraph("M/S in Form:", times10Bold));
                        cell22.AddElement(new Paragraph("P.O. Box:", times10Normal));
                        if (!string.IsNullOrEmpty(rg1.Pobox))
                        {
                            cell22.AddElement(new Paragraph("Zip/Postal Code:", times10Normal));
                        }
                        if (!string.IsNullOrEmpty(rg1.City))
                        {
                            cell22.AddElement(new Paragraph("City:", times10Normal));
                        }
                        cell22.AddElement(new Paragraph("Country:", times10Normal));
                        cell22.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell23 = new PdfPCell();
                        cell23.BorderColor = BaseColor.White;
                        cell23.AddElement(new Paragraph(fullName, times10Normal));
                        cell23.AddElement(new Paragraph(rg1.Address1, times10Normal));
                        if (!string.IsNullOrEmpty(rg1.Pobox))
                        {
                            cell23.AddElement(new Paragraph(rg1.Pobox, times10Normal));
                        }
                        if (!string.IsNullOrEmpty(rg1.City))
                        {
                            cell23.AddElement(new Paragraph(rg1.City, times10Normal));
                        }
                        cell23.AddElement(new Paragraph(rg1.Country, times10Normal));
                        cell23.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell24 = new PdfPCell();
                        cell24.BorderColor = BaseColor.White;
                        // Date of issue comes from the stored permit row, formatted as dd/MM/yyyy.
                        cell24.AddElement(new Paragraph("Date of Issue: " + pu.Permit_Fee_Date.ToString("dd/MM/yyyy"), times10Normal));
                        cell24.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table1.AddCell(cell21);
                        table1.AddCell(cell22);
                        table1.AddCell(cell23);
                        table1.AddCell(cell24);
                        table1.SpacingAfter = 15f;



                        doc.Add(table);
                        doc.Add(table1);

                        Paragraph pAct = new Paragraph("THE ROAD TRAFFIC ACT NO. 30 OF 1973 REGULATIONS MADE", times12Bold);
                        pAct.Alignment = Element.ALIGN_CENTER;
                        pAct.SpacingAfter = 10f;
                        Paragraph p1p1 = new Paragraph("UNDER SECTIONS 114(1)(P ) THE ROAD TRAFFIC (MAXIMUM WEIGHT OF VEHICLES) REGULATIONS 2001", times12Bold);
                        p1p1.Alignment = Element.ALIGN_CENTER;
                        p1p1.SpacingAfter = 10f;
                        doc.Add(pAct);
                        doc.Add(p1p1);

                        PdfPTable table11 = new PdfPTable(2);
                        table11.WidthPercentage = 100;
                        int[] widths11 = new int[2] { 5, 90 };
                        table11.SetWidths(widths11);
                        PdfPCell cell211 = new PdfPCell();
                        cell211.BorderColor = BaseColor.White;
                        cell211.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell221 = new PdfPCell();
                        cell221.BorderColor = BaseColor.White;
                        cell221.AddElement(new Paragraph("REF: ABNORMAL LOAD PERMIT", times12Bold));
                        cell221.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table11.AddCell(cell211);
                        table11.AddCell(cell221);
                        table11.SpacingAfter = 10f;

                        PdfPTable table21 = new PdfPTable(2);
                        table21.WidthPercentage = 100;
                        int[] widths21 = new int[2] { 5, 90 };
                        table21.SetWidths(widths21);
                        PdfPCell cell2111 = new PdfPCell();
                        cell2111.BorderColor = BaseColor.White;
                        cell2111.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2211 = new PdfPCell();
                        cell2211.BorderColor = BaseColor.White;
                        // The grant sentence joins the application number, the posted date, the
                        // holder's name and the route fields; a missing via point leaves the
                        // sentence ending at "via".
                        cell2211.AddElement(new Paragraph("In response to your application vide application No " + perNo + " of " + vw.Posted_Date.ToShortDateString() + " This abnormal load permit has been granted as per section 4(c) of the road traffic act to M/S " + fullName + " to transport the following cargo from " + vw.Route_From + " to " + vw.Route_To + " via " + vw.Route_Via, times10Normal));
                        cell2211.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table21.AddCell(cell2111);
                        table21.AddCell(cell2211);
                        table21.SpacingAfter = 10f;


                        PdfPTable table32 = new PdfPTable(2);
                        table32.WidthPercentage = 100;
                        int[] widths32 = new int[2] { 5, 90 };
                        table32.SetWidths(widths32);
                        PdfPCell cell2122 = new PdfPCell();
                        cell2122.BorderColor = BaseColor.White;
                        cell2122.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2222 = new PdfPCell();
                        cell2222.BorderColor = BaseColor.White;
                        cell2222.AddElement(new Paragraph("The permit is valid for " + Days + " Days on a single journey of 1 trip from the date of Issue and it is neither renewable nor extendable. This permit is applicable to the cargo detailed below. ", times10Normal));
                        cell2222.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table32.AddCell(cell2122);
                        table32.AddCell(cell2222);
                        table32.SpacingAfter = 10f;

                        doc.Add(table11);
                        doc.Add(table21);
                        doc.Add(table32);

                        // Header row and value row are separate tables with identical width
                        // arrays, so their columns line up when stacked.
                        PdfPTable table23 = new PdfPTable(7);
                        table23.WidthPercentage = 100;
                        int[] widths23 = new int[] { 5, 15, 15, 15, 15, 15, 20 };
                        table23.SetWidths(widths23);
                        PdfPCell cell41241 = new PdfPCell();
                        cell41241.BorderColor = BaseColor.White;
                        cell41241.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell41242 = new PdfPCell();
                        cell41242.AddElement(new Paragraph("Trucks/Loader Reg. No.", times10Italic));
                        cell41242.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell41243 = new PdfPCell();
                        cell41243.AddElement(new Paragraph("Engine Hp", times10Italic));
                        cell41243.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell41244 = new PdfPCell();
                        cell41244.AddElement(new Paragraph("Cargo", times10Italic));
                        cell41244.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell41245 = new PdfPCell();
                        cell41245.AddElement(new Paragraph("Axle Configuration", times10Italic));
                        cell41245.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell41246 = new PdfPCell();
                        cell41246.AddElement(new Paragraph("Dimensions mLxmWxmH", times10Italic));
                        cell41246.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell41247 = new PdfPCell();
                        cell41247.AddElement(new Paragraph("Gross weight (tonnes)", times10Italic));
                        cell41247.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        table23.AddCell(cell41241);
                        table23.AddCell(cell41242);
                        table23.AddCell(cell41243);
                        table23.AddCell(cell41244);
                        table23.AddCell(cell41245);
                        table23.AddCell(cell41246);
                        table23.AddCell(cell41247);
                        doc.Add(table23);
                        PdfPTable table22 = new PdfPTable(7);
                        table22.WidthPercentage = 100;
                        int[] widths22 = new int[] { 5, 15, 15, 15, 15, 15, 20 };
                        table22.SetWidths(widths22);
                        PdfPCell cell412412 = new PdfPCell();
                        cell412412.BorderColor = BaseColor.White;
                        cell412412.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell412422 = new PdfPCell();
                        cell412422.AddElement(new Paragraph(truckRegNos, times10Normal));
                        cell412422.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell412432 = new PdfPCell();
                        cell412432.AddElement(new Paragraph("", times10Normal));
                        cell412432.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell412442 = new PdfPCell();
                        cell412442.AddElement(new Paragraph(cargoName, times10Normal));
                        cell412442.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell412452 = new PdfPCell();
                        cell412452.AddElement(new Paragraph(vw.Axel_Configuration, times10Normal));
                        cell412452.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell412462 = new PdfPCell();
                        cell412462.AddElement(new Paragraph(vw.Total_Length + " X " + vw.Total_Width + " X " + vw.Total_Height, times10Normal));
                        cell412462.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell412472 = new PdfPCell();

                        // The allowed GVM weight is multiplied by 0.001 for the tonnes column. For
                        // example, 52000 prints as "52".
                        string tMGVM = Convert.ToString(Convert.ToDouble(wg.GVM_Allowed_Weight.ToString()) * 0.001);
                        cell412472.AddElement(new Paragraph(tMGVM, times10Normal));
                        cell412472.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        table22.AddCell(cell412412);
                        table22.AddCell(cell412422);
                        table22.AddCell(cell412432);
                        table22.AddCell(cell412442);
                        table22.AddCell(cell412452);
                        table22.AddCell(cell412462);
                        table22.AddCell(cell412472);
                        table22.SpacingAfter = 10f;
                        doc.Add(table22);

                        PdfPTable table34 = new PdfPTable(2);
                        table34.WidthPercentage = 100;
                        int[] widths34 = new int[2] { 5, 90 };
                        table34.SetWidths(widths34);
                        PdfPCell cell2124 = new PdfPCell();
                        cell2124.BorderColor = BaseColor.White;
                        cell2124.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2224 = new PdfPCell();
                        cell2224.BorderColor = BaseColor.White;
                        cell2224.AddElement(new Paragraph("Authorization of this movement is under the terms, conditions, restrictions mentioned at the back of this permit and is subject to revocation upon non compliance or a lteration.", times10Normal));
                        cell2224.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table34.AddCell(cell2124);
                        table34.AddCell(cell2224);
                        table34.SpacingAfter = 10f;
                        doc.Add(table34);

                        PdfPTable table35 = new PdfPTable(3);
                        table35.WidthPercentage = 100;
                        int[] widths35 = new int[] { 5, 65, 30 };
                        table35.SetWidths(widths35);
                        PdfPCell cell2125 = new PdfPCell();
                        cell2125.BorderColor = BaseColor.White;
                        cell2125.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2225 = new PdfPCell();
                        cell2225.BorderColor = BaseColor.White;
                        cell2225.AddElement(new Paragraph("Name of Originating officer: " + AliasUserDetails.Full_Name, times10Normal));
                        cell2225.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2385 = new PdfPCell();
                        cell2385.BorderColor = BaseColor.White;
                        cell2385.AddElement(new Paragraph("Name of Authorizing Officer: " + DSCUser.Full_Name, times10Normal));
                        cell2385.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table35.AddCell(cell2125);
                        table35.AddCell(cell2225);
                        table35.AddCell(cell2385);
                        table35.SpacingAfter = 15f;
                        doc.Add(table35);


                        PdfPTable table36 = new PdfPTable(3);
                        table36.WidthPercentage = 100;
                        int[] widths36 = new int[] { 5, 65, 30 };
                        table36.SetWidths(widths36);
                        PdfPCell cell2136 = new PdfPCell();
                        cell2136.BorderColor = BaseColor.White;
                        cell2136.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2236 = new PdfPCell();
                        cell2236.BorderColor = BaseColor.White;
                        cell2236.AddElement(new Paragraph("Sign: ....................................................", times10Normal));
                        cell2236.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2386 = new PdfPCell();
                        cell2386.BorderColor = BaseColor.White;
                        cell2386.AddElement(new Paragraph("Sign: ....................................................", times10Normal));
                        cell2386.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table36.AddCell(cell2136);
                        table36.SpacingAfter = 15f;
                        doc.Add(table36);

                        // A 70/30 split pushes the signing line into the right-hand column.
                        // NewPage then starts the terms on a fresh page.
                        PdfPTable table371 = new PdfPTable(2);
                        table371.WidthPercentage = 100;
                        int[] widths371 = new int[2] { 70, 30 };
                        table371.SetWidths(widths371);
                        PdfPCell cell21372 = new PdfPCell();
                        cell21372.BorderColor = BaseColor.White;
                        cell21372.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell22372 = new PdfPCell();
                        cell22372.BorderColor = BaseColor.White;
                        cell22372.AddElement(new Paragraph("FOR PERMANENT SECRETARY", times10Normal));
                        cell22372.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table371.AddCell(cell21372);
                        table371.AddCell(cell22372);
                        table371.SpacingAfter = 15f;
                        doc.Add(table371);
                        doc.NewPage();

                        Paragraph p5 = new Paragraph("Terms, Conditions and Restrictions:", times10Bold);
                        p5.Alignment = Element.ALIGN_LEFT;
                        p5.SpacingAfter = 10f;
                        doc.Add(p5);


                        // Each standard term is its own three-column table: a blank margin, the
                        // Roman-numeral label and the text. Adding a term means copying this block
                        // and continuing the numbering by hand.
                        PdfPTable table37 = new PdfPTable(3);
                        table37.WidthPercentage = 100;
                        int[] widths37 = new int[] { 5, 5, 90 };
                        table37.SetWidths(widths37);
                        PdfPCell cell2137 = new PdfPCell();
                        cell2137.BorderColor = BaseColor.White;
                        cell2137.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2138 = new PdfPCell();
                        cell2138.BorderColor = BaseColor.White;
                        cell2138.AddElement(new Paragraph("(i)", times10Normal));
                        cell2138.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2139 = new PdfPCell();
                        cell2139.BorderColor = BaseColor.White;
                        cell2139.AddElement(new Paragraph("Transporters shall comply with all traffic regulations, ensure safety and respect existence of other road users along the route.", times10Normal));
                        cell2139.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table37.AddCell(cell2137);
                        table37.AddCell(cell2138);
                        table37.AddCell(cell2139);
                        table37.SpacingAfter = 5f;
                        doc.Add(table37);

                        PdfPTable table38 = new PdfPTable(3);
                        table38.WidthPercentage = 100;
                        int[] widths38 = new int[] { 5, 5, 90 };
                        table38.SetWidths(widths38);
                        PdfPCell cell2140 = new PdfPCell();
                        cell2140.BorderColor = BaseColor.White;
                        cell2140.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2141 = new PdfPCell();
                        cell2141.BorderColor = BaseColor.White;
                        cell2141.AddElement(new Paragraph("(ii)", times10Normal));
                        cell2141.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2142 = new PdfPCell();
                        cell2142.BorderColor = BaseColor.White;
                        cell2142.AddElement(new Paragraph("Travelling shall be only on day time i.e. from 6:30 am to 6:00 pm or as specified by the Regional Highways Authority", times10Normal));
                        cell2142.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table38.AddCell(cell2140);
                        table38.AddCell(cell2141);
                        table38.AddCell(cell2142);
                        table38.SpacingAfter = 5f;
                        doc.Add(table38);

                        PdfPTable table39 = new PdfPTable(3);
                        table39.WidthPercentage = 100;
                        int[] widths39 = new int[] { 5, 5, 90 };
                        table39.SetWidths(widths39);
                        PdfPCell cell2143 = new PdfPCell();
                        cell2143.BorderColor = BaseColor.White;
                        cell2143.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2144 = new PdfPCell();
                        cell2144.BorderColor = BaseColor.White;
                        cell2144.AddElement(new Paragraph("(iii)", times10Normal));
                        cell2144.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2145 = new PdfPCell();
                        cell2145.BorderColor = BaseColor.White;
                        cell2145.AddElement(new Paragraph("Clearly four (4) visible red flags on all four extreme widest corners edges of the load/truck and ABNOMAL WIDE LOAD sign at the front and rear of the truck must be installed.", times10Normal));
                        cell2145.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table39.AddCell(cell2143);
                        table39.AddCell(cell2144);
                        table39.AddCell(cell2145);
                        table39.SpacingAfter = 5f;
                        doc.Add(table39);

                        PdfPTable table40 = new PdfPTable(3);
                        table40.WidthPercentage = 100;
                        int[] widths40 = new int[] { 5, 5, 90 };
                        table40.SetWidths(widths40);
                        PdfPCell cell2146 = new PdfPCell();
                        cell2146.BorderColor = BaseColor.White;
                        cell2146.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2147 = new PdfPCell();
                        cell2147.BorderColor = BaseColor.White;
                        cell2147.AddElement(new Paragraph("(iv)", times10Normal));
                        cell2147.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2148 = new PdfPCell();
                        cell2148.BorderColor = BaseColor.White;
                        cell2148.AddElement(new Paragraph("The truck must be weighed at every weighbridge station along the route.", times10Normal));
                        cell2148.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table40.AddCell(cell2146);
                        table40.AddCell(cell2147);
                        table40.AddCell(cell2148);
                        table40.SpacingAfter = 5f;
                        doc.Add(table40);

                        PdfPTable table41 = new PdfPTable(3);
                        table41.WidthPercentage = 100;
                        int[] widths41 = new int[] { 5, 5, 90 };
                        table41.SetWidths(widths41);
                        PdfPCell cell2149 = new PdfPCell();
                        cell2149.BorderColor = BaseColor.White;
                        cell2149.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2150 = new PdfPCell();
                        cell2150.BorderColor = BaseColor.White;
                        cell2150.AddElement(new Paragraph("(v)", times10Normal));
                        cell2150.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2151 = new PdfPCell();
                        cell2151.BorderColor = BaseColor.White;
                        // Both counts must be positive for the numbers to be printed; if either is
                        // 0, both are shown as -NA-.
                        if (polices > 0 && vehs > 0)
                        {
                            cell2151.AddElement(new Paragraph("" + polices + " Traffic police in " + vehs + " Vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr", times10Normal));
                        }
                        else
                        {
                            cell2151.AddElement(new Paragraph("-NA- Traffic police in -NA- Vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr", times10Normal));
                        }
                        cell2151.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table41.AddCell(cell2149);
                        table41.AddCell(cell2150);
                        table41.AddCell(cell2151);
                        table41.SpacingAfter = 5f;
                        doc.Add(table41);

                        PdfPTable table42 = new PdfPTable(3);
                        table42.WidthPercentage = 100;
                        int[] widths42 = new int[] { 5, 5, 90 };
                        table42.SetWidths(widths42);
                        PdfPCell cell2152 = new PdfPCell();
                        cell2152.BorderColor = BaseColor.White;
                        cell2152.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2153 = new PdfPCell();
                        cell2153.BorderColor = BaseColor.White;
                        cell2153.AddElement(new Paragraph("(vi)", times10Normal));
                        cell2153.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2154 = new PdfPCell();
                        cell2154.BorderColor = BaseColor.White;
                        if (!string.IsNullOrEmpty(EscortRegs))
                        {
                            cell2154.AddElement(new Paragraph("Unless otherwise stated by the Regional Highways Authority escort vehicle Reg No(s). " + EscortRegs + " must be used throughout the journey and shall have flashing light with mounted extra wide load sign.", times10Normal));
                        }
                        else
                        {
                            cell2154.AddElement(new Paragraph("Unless otherwise stated by the Regional Highways Authority escort vehicle Reg No(s). -NA- must be used throughout the journey and shall have flashing light with mounted extra wide load sign.", times10Normal));
                        }
                        cell2154.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table42.AddCell(cell2152);
                        table42.AddCell(cell2153);
                        table42.AddCell(cell2154);
                        table42.SpacingAfter = 5f;
                        doc.Add(table42);

                        PdfPTable table43 = new PdfPTable(3);
                        table43.WidthPercentage = 100;
                        int[] widths43 = new int[] { 5, 5, 90 };
                        table43.SetWidths(widths43);
                        PdfPCell cell2155 = new PdfPCell();
                        cell2155.BorderColor = BaseColor.White;
                        cell2155.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2156 = new PdfPCell();
                        cell2156.BorderColor = BaseColor.White;
                        cell2156.AddElement(new Paragraph("(vii)", times10Normal));
                        cell2156.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2157 = new PdfPCell();
                        cell2157.BorderColor = BaseColor.White;
                        cell2157.AddElement(new Paragraph("Front escort vehicle shall be at a distance of about 500m from the truck and rear escort vehicle shall be at a distance of about 200 m from the truck.", times10Normal));
                        cell2157.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table43.AddCell(cell2155);
                        table43.AddCell(cell2156);
                        table43.AddCell(cell2157);
                        table43.SpacingAfter = 5f;
                        doc.Add(table43);

                        PdfPTable table44 = new PdfPTable(3);
                        table44.WidthPercentage = 100;
                        int[] widths44 = new int[] { 5, 5, 90 };
                        table44.SetWidths(widths44);
                        PdfPCell cell2158 = new PdfPCell();
                        cell2158.BorderColor = BaseColor.White;
                        cell2158.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2159 = new PdfPCell();
                        cell2159.BorderColor = BaseColor.White;
                        cell2159.AddElement(new Paragraph("(viii)", times10Normal));
                        cell2159.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2160 = new PdfPCell();
                        cell2160.BorderColor = BaseColor.White;
                        cell2160.AddElement(new Paragraph("The driver shall carry original permit, which has to be countersigned at every weighbridge station.", times10Normal));
                        cell2160.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table44.AddCell(cell2158);
                        table44.AddCell(cell2159);
                        table44.AddCell(cell2160);
                        table44.SpacingAfter = 5f;
                        doc.Add(table44);

                        PdfPTable table45 = new PdfPTable(3);
                        table45.WidthPercentage = 100;
                        int[] widths45 = new int[] { 5, 5, 90 };
                        table45.SetWidths(widths45);
                        PdfPCell cell2161 = new PdfPCell();
                        cell2161.BorderColor = BaseColor.White;
                        cell2161.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2162 = new PdfPCell();
                        cell2162.BorderColor = BaseColor.White;
                        cell2162.AddElement(new Paragraph("(ix)", times10Normal));
                        cell2162.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2163 = new PdfPCell();
                        cell2163.BorderColor = BaseColor.White;
                        cell2163.AddElement(new Paragraph("Operators at every weighbridge station shall weigh the truck. Any overload found should be charged and off loaded/rearranged to comply with the legal load limits.", times10Normal));
                        cell2163.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table45.AddCell(cell2161);
                        table45.AddCell(cell2162);
                        table45.AddCell(cell2163);
                        table45.SpacingAfter = 5f;
                        doc.Add(table45);

                        PdfPTable table46 = new PdfPTable(3);
                        table46.WidthPercentage = 100;
                        int[] widths46 = new int[] { 5, 5, 90 };
                        table46.SetWidths(widths46);
                        PdfPCell cell2164 = new PdfPCell();
                        cell2164.BorderColor = BaseColor.White;
                        cell2164.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2165 = new PdfPCell();
                        cell2165.BorderColor = BaseColor.White;
                        cell2165.AddElement(new Paragraph("(x)", times10Normal));
                        cell2165.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2166 = new PdfPCell();
                        cell2166.BorderColor = BaseColor.White;
                        cell2166.AddElement(new Paragraph("The weighbridge operators shall retain non compliant abnormally loaded vehicle untill the full payment is made.", times10Normal));
                        cell2166.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table46.AddCell(cell2164);
                        table46.AddCell(cell2165);
                        table46.AddCell(cell2166);
                        table46.SpacingAfter = 5f;
                        doc.Add(table46);

                        PdfPTable table47 = new PdfPTable(3);
                        table47.WidthPercentage = 100;
                        int[] widths47 = new int[] { 5, 5, 90 };
                        table47.SetWidths(widths47);
                        PdfPCell cell2167 = new PdfPCell();
                        cell2167.BorderColor = BaseColor.White;
                        cell2167.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2168 = new PdfPCell();
                        cell2168.BorderColor = BaseColor.White;
                        cell2168.AddElement(new Paragraph("(xi)", times10Normal));
                        cell2168.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2169 = new PdfPCell();
                        cell2169.BorderColor = BaseColor.White;
                        // pFeePaid is the sum of permit fees over all earlier fee rows, and
                        // invoices lists only the rows whose permit fee is above 0.
                        cell2169.AddElement(new Paragraph("USD " + pFeePaid + " has been paid Vide ERV.Nos " + invoices + " of the abnormal load permit.", times10Normal));
                        cell2169.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table47.AddCell(cell2167);
                        table47.AddCell(cell2168);
                        table47.AddCell(cell2169);
                        table47.SpacingAfter = 5f;
                        doc.Add(table47);

                        PdfPTable table48 = new PdfPTable(3);
                        table48.WidthPercentage = 100;
                        int[] widths48 = new int[] { 5, 5, 90 };
                        table48.SetWidths(widths48);
                        PdfPCell cell2170 = new PdfPCell();
                        cell2170.BorderColor = BaseColor.White;
                        cell2170.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2171 = new PdfPCell();
                        cell2171.BorderColor = BaseColor.White;
                        cell2171.AddElement(new Paragraph("(xii)", times10Normal));
                        cell2171.VerticalAlignment = PdfPCell.ALIGN_LEFT;


                        PdfPCell cell2172 = new PdfPCell();
                        cell2172.BorderColor = BaseColor.White;
                        // The surcharge line appears only when some surcharge was paid, printed as
                        // multiplier times paid amount, for example "4 X 1200", with the surcharge
                        // invoice list and the permit's date of issue.
                        if (sFeePaid > 0)
                        {
                            cell2172.AddElement(new Paragraph("Surcharge fee of " + surG + " X " + sFeePaid + " USD has been paid Vide ERV. Nos " + invoicesS + " dated " + pu.Permit_Fee_Date.ToString("dd/MM/yyyy") + " for overload as a damage compensation.", times10Normal));
                        }
                        else
                        {
                            cell2172.AddElement(new Paragraph("Surcharge fee: -NA- ", times10Normal));
                        }

                        cell2172.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table48.AddCell(cell2170);
                        table48.AddCell(cell2171);
                        table48.AddCell(cell2172);
                        table48.SpacingAfter = 5f;
                        doc.Add(table48);

                        PdfPTable table49 = new PdfPTable(3);
                        table49.WidthPercentage = 100;
                        int[] widths49 = new int[] { 5, 5, 90 };
                        table49.SetWidths(widths49);
                        PdfPCell cell2173 = new PdfPCell();
                        cell2173.BorderColor = BaseColor.White;
                        cell2173.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2174 = new PdfPCell();
                        cell2174.BorderColor = BaseColor.White;
                        cell2174.AddElement(new Paragraph("(xiii)", times10Normal));
                        cell2174.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2175 = new PdfPCell();
                        cell2175.BorderColor = BaseColor.White;
                        cell2175.AddElement(new Paragraph("It is prohibited to transport cargo if the physical dimensions i.e. weight, (Length(L),Width(w) and Height(h)) or axle configuration mentioned on letter of application for the permit is different i.e. greater than measurements taken insitu any where along the route.", times10Normal));
                        cell2160.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table49.AddCell(cell2173);
                        table49.AddCell(cell2174);
                        table49.AddCell(cell2175);
                        table49.SpacingAfter = 5f;
                        doc.Add(table49);

                        PdfPTable table50 = new PdfPTable(3);
                        table50.WidthPercentage = 100;
                        int[] widths50 = new int[] { 5, 5, 90 };
                        table50.SetWidths(widths50);
                        PdfPCell cell2176 = new PdfPCell();
                        cell2176.BorderColor = BaseColor.White;
                        cell2176.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2177 = new PdfPCell();
                        cell2177.BorderColor = BaseColor.White;
                        cell2177.AddElement(new Paragraph("(xiv)", times10Normal));
                        cell2177.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2178 = new PdfPCell();
                        cell2178.BorderColor = BaseColor.White;
                        cell2178.AddElement(new Paragraph("The permit shall be invalid if the escort vehicle is absent or has been changed without a prior concert of the Regional Highways Authority", times10Normal));
                        cell2178.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table50.AddCell(cell2176);
                        table50.AddCell(cell2177);
                        table50.AddCell(cell2178);
                        table50.SpacingAfter = 5f;
                        doc.Add(table50);

                        PdfPTable table51 = new PdfPTable(3);
                        table51.WidthPercentage = 100;
                        int[] widths51 = new int[] { 5, 5, 90 };
                        table51.SetWidths(widths51);
                        PdfPCell cell2179 = new PdfPCell();
                        cell2179.BorderColor = BaseColor.White;
                        cell2179.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2180 = new PdfPCell();
                        cell2180.BorderColor = BaseColor.White;
                        cell2180.AddElement(new Paragraph("(xv)", times10Normal));
                        cell2180.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2181 = new PdfPCell();
                        cell2181.BorderColor = BaseColor.White;
                        cell2181.AddElement(new Paragraph("The vehicle shall be impounded and a penalty of USD 2000 (two thousands) will be imposed to the transporter by a weighbridge operator or any other authorized officer for non compliance of any of the above mentioned terms,instructions and conditions.", times10Normal));
                        cell2181.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table51.AddCell(cell2179);
                        table51.AddCell(cell2180);
                        table51.AddCell(cell2181);
                        table51.SpacingAfter = 5f;
                        doc.Add(table51);

                        PdfPTable table52 = new PdfPTable(3);
                        table52.WidthPercentage = 100;
                        int[] widths52 = new int[] { 5, 5, 90 };
                        table52.SetWidths(widths52);
                        PdfPCell cell2182 = new PdfPCell();
                        cell2182.BorderColor = BaseColor.White;
                        cell2182.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                        PdfPCell cell2183 = new PdfPCell();
                        cell2183.BorderColor = BaseColor.White;
                        cell2183.AddElement(new Paragraph("(xvi)", times10Normal));
                        cell2183.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        PdfPCell cell2184 = new PdfPCell();
                        cell2184.BorderColor = BaseColor.White;
                        cell2184.AddElement(new Paragraph("The Government shall be indemnified against any claim arising out of granting this permit.", times10Normal));
                        cell2184.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                        table52.AddCell(cell2182);
                        table52.AddCell(cell2183);
                        table52.AddCell(cell2184);
                        table52.SpacingAfter = 5f;
                        doc.Add(table52);

                        // Without extra conditions, the footer follows the standard terms with a
                        // large gap above it; otherwise it goes after the extra conditions on
                        // their own page.
                        if (conditions == null)
                        {
                            Paragraph xd5 = new Paragraph("**************** System generated document ****************", times10Normal);
                            xd5.Alignment = Element.ALIGN_CENTER;
                            xd5.SpacingAfter = 1f;
                            xd5.SpacingBefore = 120f;
                            doc.Add(xd5);
                        }

                        if (conditions != null)
                        {
                            doc.NewPage();

                            Paragraph p6 = new Paragraph("Additional Terms, Conditions and Restrictions:", times10Bold);
                            p6.Alignment = Element.ALIGN_LEFT;
                            p6.SpacingAfter = 10f;
                            doc.Add(p6);
                            // Counter for the extra conditions, starting at 1, so the third
                            // condition is labelled "(iii)".
                            int True = 1;
                            string Numerals = "";
                            foreach (Terms t in conditions)
                            {
                                PdfPTable table53 = new PdfPTable(3);
                                table53.WidthPercentage = 100;
                                int[] widths53 = new int[] { 5, 5, 90 };
                                table53.SetWidths(widths53);
                                PdfPCell cell2185 = new PdfPCell();
                                cell2185.BorderColor = BaseColor.White;
                                cell2185.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                PdfPCell cell2186 = new PdfPCell();
                                cell2186.BorderColor = BaseColor.White;
                                Numerals = ToRomanNumeral(True);

                                cell2186.AddElement(new Paragraph("(" + Numerals + ")", times10Normal));
                                cell2186.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                                PdfPCell cell2187 = new PdfPCell();
                                cell2187.BorderColor = BaseColor.White;
                                cell2187.AddElement(new Paragraph(t.Conditions, times10Normal));
                                cell2187.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                                table53.AddCell(cell2185);
                                table53.AddCell(cell2186);
                                table53.AddCell(cell2187);
                                table53.SpacingAfter = 5f;
                                doc.Add(table53);
                                True++;
                            }
                            Paragraph p7 = new Paragraph("", times10Normal);
                            p7.Alignment = Element.ALIGN_RIGHT;
                            p7.SpacingAfter = 5f;
                            Paragraph xd = new Paragraph("**************** System generated document ****************", times10Normal);
                            xd.Alignment = Element.ALIGN_CENTER;
                            xd.SpacingBefore = 50f;
                            xd.SpacingAfter = 1f;
                            doc.Add(p7);
                            doc.Add(xd);
                        }

                    }
                    catch
                    {
                        // On any rendering failure the document is closed while ignoring a second
                        // failure, the user is alerted and sent to the dashboard, and the method
                        // returns before the email and SMS steps.
                        try { doc.Close(); } catch { }
                        Alert(this.Page, "Permit document could not be generated");
                        return;
                    }

                    // Closing writes out the PDF, which must happen before the file is attached to
                    // the email.
                    doc.Close();
                    try
                    {
                        // Sends the PDF as an attachment in an HTML mail to the transporter's
                        // registered address. The SMTP host comes from the SmtpServer app setting
                        // and the port is fixed at 587.
                        string Email = rg1.Email_ID;
                        string filepath = Server.MapPath("~/Uploads/Permits/" + perNo + ".pdf");
                        string email = "permits@mailer.example";
                        string smtpPassword = "SMTP_PASSWORD";
                        var loginInfo = new NetworkCredential(email, smtpPassword);
                        var subject = "Your Permit Information";
                        string strBody = "Dear " + rg1.Contact_Person + ", <br><br>";
                        strBody += "Please find attachement of your permit <br><br> Regards,<br>DSE<br />RHA";

                        var body = strBody;
                        MailMessage mail = new MailMessage(email, Email, subject, body);

                        mail.Attachments.Add(new Attachment(filepath));
                        mail.IsBodyHtml = true;

                        SmtpClient smtp = new SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = loginInfo;
                        smtp.Send(mail);

                        string userName = "SMS_USERNAME";
                        string password = "SMS_PASSWORD";
                        string smsSender = "PermitDesk";
                        string msg = "Dear " + rg1.Contact_Person + ",";
                        msg += Environment.NewLine + "Your permit has issued. Please check your email.";
                        msg += Environment.NewLine + "Regards,";
                        msg += Environment.NewLine + "DSE";
                        msg += Environment.NewLine + "RHA";

                        string phoneTest = rg1.Contact_Per_Home;
                        string strISD = rg1.ISD_Code;
                        // A number that has "255" anywhere in it is left as is. Otherwise it is
                        // prefixed with the registration's ISD code, or with the literal 255 when
                        // that code is empty; for example, 12345 with no ISD code becomes
                        // 25512345. A null phone makes Contains throw, which lands in the catch.
                        if (!phoneTest.Contains("255"))
                        {
                            if (!string.IsNullOrEmpty(strISD))
                            {
                                phoneTest = strISD + phoneTest;
                            }
                            else
                            {
                                phoneTest = "255" + phoneTest;
                            }
                        }
                        // The SMS request carries every value in the query string of the SmsServer
                        // app setting and is sent as a POST with no body. The response is not
                        // inspected.
                        string strUrl = System.Web.Configuration.WebConfigurationManager.AppSettings["SmsServer"] + "?user=" + userName + "&password=" + password +
                "&sender=" + smsSender + "&SMSText=" + msg + "&GSM=" + phoneTest;
                        WebRequest request = HttpWebRequest.Create(strUrl);
                        request.Method = "POST";
                        request.GetResponse();
                        // Both the success path and the catch report success, because by this
                        // point the permit is recorded and its PDF written whether or not the
                        // email and SMS went out.
                        Alert(this.Page, "Successfully permit issued");
                    }
                    catch
                    {
                        Alert(this.Page, "Successfully permit issued");
                    }

                }
                else
                {

                    // The n0 format rounds to whole units with group separators. For example, a
                    // surcharge of 1234.6 shows as "1,235" under a culture that uses commas.
                    lblPFee.Text = String.Format("{0:n0}", permitFee);
                    lblSF.Text = String.Format("{0:n0}", amount);
                    lblTF.Text = String.Format("{0:n0}", totalFee) + " USD";
                    balance = totalFee - pFeePaid;
                    if (balance < 0)
                    {
                        balance = 0;
                    }
                    // Unformatted total, copied into lbltot once a conversion rate is available.
                    lbltotF.Text = totalFee.ToString();

                    // The paid-amount rows are shown only when GetPermitFees returned a list, even
                    // if that list was empty.
                    if (p1)
                    {
                        lblppf.Text = pFeePaid.ToString();
                        lblpsf.Text = sFeePaid.ToString();
                        trppf.Visible = true;
                        trrppf.Visible = true;
                        trsf.Visible = true;
                        trrsf.Visible = true;
                    }

                    try
                    {
                        pe.GetLastInsertedId();
                    }
                    catch { }
                    try
                    {
                        // The ExchangeRateServer setting must return a JSON array; only its first
                        // element is used. A network, parse or missing-field error falls through
                        // to the stored rate below.
                        string url = System.Web.Configuration.WebConfigurationManager.AppSettings["ExchangeRateServer"];
                        WebRequest request = WebRequest.Create(url);
                        request.Method = "GET";
                        WebResponse response = request.GetResponse();
                        Stream stream = response.GetResponseStream();
                        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                        string str = reader.ReadToEnd();
                        response.Close();
                        JArray json = JArray.Parse(str);
                        string edate = json[0]["ExchangeDate"].ToString();
                        string buy = json[0]["SpotBuying"].ToString();
                        string mean = json[0]["Mean"].ToString();
                        string sell = json[0]["SpotSelling"].ToString();
                        double dbSell = (double.Parse(sell) / 100.0);
                        // The rate is stored only when ValidateConversion reports that its
                        // exchange date is not yet saved, so repeated page loads on the same date
                        // add no duplicate rows.
                        if (!dc.ValidateConversion(edate))
                        {
                            dc.Exchange_Date = edate;
                            dc.Mean = mean;
                            dc.Spot_Buying = buy;
                            dc.Spot_Selling = sell;
                            dc.AddConversion(dc);
                        }
                        DateTime eDate = DateTime.Parse(edate);
                        lblMean.Text = mean;
                        lblBuy.Text = buy;
                        lblSell.Text = sell;
                        // Spot selling divided by 100 is the rate used to convert the total.
                        // Example: "2500.00" gives 25, and a total of 300 gives 7500 after the
                        // Int64 cast drops any fraction.
                        double dVal = (double.Parse(sell) / 100.0);
                        lblUSD.Text = dVal.ToString();
                        lblDate.Text = eDate.ToShortDateString();

                        lbltot.Text = lbltotF.Text;
                        lbltzs.Text = dVal.ToString();
                        double conversion = Convert.ToDouble(totalFee) * dVal;
                        Int64 tot = (Int64)(conversion);
                        lbltottzs.Text = tot.ToString();
                    }
                    catch
                    {

                        // Falls back to the most recently stored conversion. If none exists, the
                        // rate labels and lbltottzs keep their markup text, and btnPay_Click sends
                        // that text.
                        DollarConversion dconv = dc.GetLatestConversion();
                        if (dconv != null)
                        {
                            string edate = dconv.Exchange_Date;
                            DateTime eDate = DateTime.Parse(edate);
                            lblMean.Text = dconv.Mean;
                            lblBuy.Text = dconv.Spot_Buying;
                            lblSell.Text = dconv.Spot_Selling;
                            double dVals = (double.Parse(dconv.Spot_Selling) / 100.0);
                            lblUSD.Text = dVals.ToString();
                            lblDate.Text = eDate.ToShortDateString();

                            lbltot.Text = lbltotF.Text;
                            lbltzs.Text = dVals.ToString();
                            double conversion = Convert.ToDouble(totalFee) * dVals;
                            int tot = (int)(conversion);
                            lbltottzs.Text = tot.ToString();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Runs for each axle-grid row during DataBind in Page_Load. Cells 1 to 5 must hold plain
        /// integer text in Int32 range when the row arrives, because the formatting with separators
        /// happens only at the end. Cell 0 is left as bound.
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Int64 surRate;
                TableCell firsttd = e.Row.Cells[1];
                TableCell secondtd = e.Row.Cells[2];
                TableCell thirdtd = e.Row.Cells[3];
                TableCell fourthtd = e.Row.Cells[4];
                TableCell fivetd = e.Row.Cells[5];

                Int32 a, b, c, d, f;
                a = Int32.Parse(firsttd.Text);
                b = Int32.Parse(secondtd.Text);
                c = Int32.Parse(thirdtd.Text);
                d = Int32.Parse(fourthtd.Text);
                f = Int32.Parse(fivetd.Text);

                // The application is reloaded for every row, using the pID decoded earlier in
                // Page_Load. If it is not found, the bound surcharge in cell 5 is kept.
                NewPermit stat = viewPermit.GePDetails(pID);
                if (stat != null)
                {
                    // The general surcharge rate is the default. For the three listed statuses,
                    // the rate chosen for this application replaces it when found.
                    WeightTicketAxel wxx = wta.GetSurchargeRate();
                    surRate = wxx.Surcharge_Rate;

                    if (stat.Status == "Fee Paid" || stat.Status == "Issued Permit" || stat.Status == "Approved for Payment")
                    {
                        WeightTicketGVM wxs = (wtg.GetDFHS(stat.Permit_Application_No));
                        if (wxs != null)
                        {
                            Surcharge sur = sch.EditSurcharge(wxs.PSurcharge);
                            if (sur != null)
                            {
                                surRate = sur.S_Surcharge;
                            }
                            // The surcharge cell becomes the fees cell times the rate, for example
                            // 300 × 4 = 1,200. If GetDFHS returns null in this branch, the bound
                            // value is kept. The multiplication is done in Int32.
                            f = d * Convert.ToInt32(surRate);
                        }
                    }
                    else
                    {
                        f = d * Convert.ToInt32(surRate);
                    }
                }

                firsttd.Text = String.Format("{0:n0}", a);
                secondtd.Text = String.Format("{0:n0}", b);
                thirdtd.Text = String.Format("{0:n0}", c);
                fourthtd.Text = String.Format("{0:n0}", d);
                fivetd.Text = String.Format("{0:n0}", f);

            }
        }
        /// <summary>
        /// Same parsing, rate choice and recomputation as the axle grid, applied to GVM rows. Cell
        /// 4 holds the fees and cell 5 the GVM surcharge.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Int64 surRate;
                TableCell firsttd = e.Row.Cells[1];
                TableCell secondtd = e.Row.Cells[2];
                TableCell thirdtd = e.Row.Cells[3];
                TableCell fourthtd = e.Row.Cells[4];
                TableCell fivetd = e.Row.Cells[5];

                Int32 a, b, c, d, f;
                a = Int32.Parse(firsttd.Text);
                b = Int32.Parse(secondtd.Text);
                c = Int32.Parse(thirdtd.Text);
                d = Int32.Parse(fourthtd.Text);
                f = Int32.Parse(fivetd.Text);

                NewPermit stat = viewPermit.GePDetails(pID);
                if (stat != null)
                {
                    WeightTicketAxel wxx = wta.GetSurchargeRate();
                    surRate = wxx.Surcharge_Rate;

                    if (stat.Status == "Fee Paid" || stat.Status == "Issued Permit" || stat.Status == "Approved for Payment")
                    {

                        WeightTicketGVM wxs = (wtg.GetDFHS(stat.Permit_Application_No));
                        if (wxs != null)
                        {
                            Surcharge sur = sch.EditSurcharge(wxs.PSurcharge);
                            if (sur != null)
                            {
                                surRate = sur.S_Surcharge;
                            }
                            f = d * Convert.ToInt32(surRate);
                        }
                    }
                    else
                    {
                        f = d * Convert.ToInt32(surRate);
                    }
                }

                firsttd.Text = String.Format("{0:n0}", a);
                secondtd.Text = String.Format("{0:n0}", b);
                thirdtd.Text = String.Format("{0:n0}", c);
                fourthtd.Text = String.Format("{0:n0}", d);
                fivetd.Text = String.Format("{0:n0}", f);
            }
        }
        /// <summary>
        /// Shows the message and then sends the browser to the dashboard. The message is placed
        /// inside single quotes as is, so it must not contain an apostrophe. Alert and Alert1
        /// register under the same type and key, so only the first registration in a request takes
        /// effect.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script1 = "alert('" + message + "');window.location='Dashboard.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script1, true);
        }
        /// <summary>
        /// Same as Alert but leaves the browser on the current page.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script1 = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script1, true);
        }
        /// <summary>
        /// Runs on postback, so iRef and lbltottzs must still hold the text set during the first
        /// load. lbltottzs is sent with "00" appended, so "7500" becomes "750000". The merchant
        /// reference is a fixed literal.
        /// </summary>
        protected void btnPay_Click(object sender, EventArgs e)
        {
            VPCRequest conn = new VPCRequest();

            conn.AddDigitalOrderField("vpc_Version", conn.Version);
            conn.AddDigitalOrderField("vpc_Command", conn.Command);
            conn.AddDigitalOrderField("vpc_AccessCode", conn.AccessCode);
            conn.AddDigitalOrderField("vpc_Merchant", conn.MerchantID);
            // The return address is the current URL with the page name swapped, so the query
            // string and its encoded pID carry over to PermitFeeReturn1.aspx.
            conn.AddDigitalOrderField("vpc_ReturnURL", Request.Url.AbsoluteUri.Replace("PermitFee1.aspx", "PermitFeeReturn1.aspx"));
            conn.AddDigitalOrderField("vpc_MerchTxnRef", "123456");
            conn.AddDigitalOrderField("vpc_OrderInfo", iRef.Text);
            conn.AddDigitalOrderField("vpc_Amount", lbltottzs.Text + "00");
            conn.AddDigitalOrderField("vpc_Locale", "en");

            string url = conn.Create3PartyQueryString();

            Page.Response.Redirect(url);
        }
        /// <summary>
        /// Parallel to numerals: each index pairs a symbol with its value. Both lists must stay in
        /// descending order for the greedy search in ToRomanNumeral.
        /// </summary>
        public static List<string> romanNumerals = new List<string> { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

        public static List<int> numerals = new List<int> { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };

        /// <summary>
        /// Greedily subtracts the largest value that fits and appends its symbol. For example, 14
        /// takes X (10) and then IV (4), giving "XIV". Zero or a negative number returns an empty
        /// string.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            string result = string.Empty;

            // Loop through the numerals
            while (number > 0)
            {
                // Find the index of the nearest number less than the number we're converting 
                int index = numerals.FindIndex(x => x <= number);

                // Remove this number from our starting number
                number -= numerals[index];

                // Add the roman numeral at the same index as our number to the result
                result += romanNumerals[index];
            }

            return result;
        }
        /// <summary>
        /// Hashes the ASCII bytes of the input, so each character outside ASCII counts as '?'. The
        /// 16-byte MD5 digest is returned as 32 uppercase hex characters.
        /// </summary>
        public static string ConvertStringtoMD5(string strword)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(strword);
            byte[] hash = md5.ComputeHash(inputBytes);
            // formating all the md5 string  
            return string.Join("", hash.Select(b => b.ToString("x2"))).ToUpper();
        }

        /// <summary>
        /// pID is already decoded because Page_Load runs before click handlers. The preference is
        /// saved, then the browser goes to PermitFee.aspx with the id encoded by GetEncryptedData.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage(Convert.ToInt64(Session["TID"]), "english");
            Response.Redirect("PermitFee.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// Same as the English link but saves "swahili", the exact value Page_Load checks for.
        /// </summary>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage(Convert.ToInt64(Session["TID"]), "swahili");
            Response.Redirect("PermitFee.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }
    }
}
