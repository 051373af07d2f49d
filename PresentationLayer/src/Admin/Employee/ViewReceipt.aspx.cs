/*
 * Shows signed-in staff a payment receipt for one permit application and lets them download it as
 * a PDF. On first load, Page_Load decodes the pID query value and checks the session and the
 * permit. It then gathers transporter, payment, invoice, fee and vehicle data from business-layer
 * objects and fills the page labels. The receipt link's click handler repeats the same lookups,
 * because pID is not kept across the postback. It then streams a PDF already saved in the Receipts
 * folder under the FilePath setting, or builds one with iTextSharp, saves it there and streams it.
 * Both methods build the fee text the same way, so the labels and the PDF lines must be changed
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.Configuration;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewReceipt : System.Web.UI.Page
    {
        /// <summary>
        /// Permit id taken from the query string. It starts at 0 on every request, because page
        /// instances are not reused, so each handler that needs it decodes it again.
        /// </summary>
        public Int64 pID = 0;
        /// <summary>
        /// Root folder for saved receipts, read from the FilePath app setting when the page is
        /// constructed. The setting must exist, because calling ToString on a missing entry throws
        /// before any handler runs.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any request without a Designation in session is sent to the start page. Redirect
            // ends the response, so nothing below runs for it.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Registers the receipt link as a full postback control with the page's ScriptManager.
            // Inside an UpdatePanel a click would otherwise be an async partial postback, which
            // cannot carry the PDF attachment written by lnkReceipt_Click. This runs on every
            // request, postbacks included.
            var receiptsPostBackControl = ScriptManager.GetCurrent(this.Page);
            receiptsPostBackControl.RegisterPostBackControl(lnkReceipt);
            // Labels are filled only on the first GET. On the receipt-link postback they keep
            // their values through view state, and only the click handler does work.
            if (!Page.IsPostBack)
            {
                try
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        // The query value goes through Utility.DecodeFrom64 and is parsed as an
                        // Int32. Non-numeric or out-of-range text throws and ends in the catch,
                        // which redirects to the dashboard.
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
                // Requires EFullName in session as well as Designation. It is shown through the
                // typed Master property declared below.
                Master.lbl_User = Session["EFullName"].ToString();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                NewPermit _newPermit = new NewPermit();
                _newPermit.GePDetails(pID);
                NewPermit _newPermit16 = new NewPermit();
                WeightTicketAxel _weightTicketAxelBO = new WeightTicketAxel();
                WeightTicketGVM _weightTicketGVMBO = new WeightTicketGVM();
                AddComments _addComments = new AddComments();
                UserDetails _userDetails = new UserDetails();
                ApplicationStatus _applicationStatus = new ApplicationStatus();
                Invoice _invoice = new Invoice();
                PermitDays _permitDays = new PermitDays();
                VehicleRegistration _vehicleRegistration = new VehicleRegistration();
                EVRegistration _eVRegistration = new EVRegistration();
                Surcharge _surcharge = new Surcharge();
                Payment _payment = new Payment();
                Cargo _cargo = new Cargo();
                DollarConversion _dollarConversion = new DollarConversion();
                Registration _reg = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit _permit = new BusinessLayer.BusinessEntities.Transporter.Permit();

                // The application record drives everything that follows. A missing record sends
                // the user back to the dashboard before any other lookup.
                NewPermit new13 = _newPermit16.GePDetails(pID);
                if (new13 == null)
                {
                    Response.Redirect("Dashboard.aspx");
                }
                string transporterName = "";
                string transporterAdd = "";
                string regNo = "";
                string regNo1 = "";
                Registration reg = _reg.GetRegDetails(new13.Transporter_ID);
                // Uses the transporter's name when it is set, otherwise the contact person. For
                // example, an empty Transporter_Name with Contact_Person "J. Doe" displays "J.
                // Doe".
                if (!string.IsNullOrEmpty(reg.Transporter_Name))
                {
                    transporterName = reg.Transporter_Name;
                }
                else
                {
                    transporterName = reg.Contact_Person;

                }
                if (!string.IsNullOrEmpty(reg.Address2))
                {
                    transporterAdd = ", " + reg.Address2;
                }
                if (new13 != null)
                {
                    PermitDays _vday = _permitDays.GetVDays();
                    if (_vday != null)
                    {
                        string _vdays = _vday.Valid_Days.ToString();
                    }
                    long polReq = new13.No_Polices;
                    long vehReq = new13.No_Vehicles;
                    // The application number, not pID, is the key for every later lookup: payment,
                    // invoice, fees, vehicles and weight ticket. ValidatePermit must accept it, or
                    // the user is redirected.
                    NewPermit get = _newPermit16.GetAppNo(pID);
                    string appNo = get.Permit_Application_No;
                    if (!_permit.ValidatePermit(appNo))
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    // Breadcrumb back to the application view. The Label text is raw HTML, so it
                    // is not encoded. The id is re-encoded with Utility.GetEncryptedData rather
                    // than the decoder used above.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    BusinessLayer.BusinessEntities.Transporter.Permit _permitDetails = _permit.GetPDetails(appNo);
                    Invoice _invo = _invoice.GetIDetails(appNo);

                    Surcharge _surchargeinfo = _surcharge.getSurcharge();
                    if (_surchargeinfo != null)
                    {
                        long _surcharge1 = _surchargeinfo.S_Surcharge;
                    }
                    if (!string.IsNullOrEmpty(new13.Escort_Veh_No1))
                    {
                        string _escortVehicle1 = new13.Escort_Veh_No1;
                    }
                    if (!string.IsNullOrEmpty(new13.Escort_Veh_No2))
                    {
                        string _escortVehicle2 = new13.Escort_Veh_No2;
                    }
                    // Joins the vehicle registration numbers with ", ". The first item starts the
                    // string and each later one is appended, so T1 and T2 give "T1, T2". A null or
                    // empty list leaves it empty.
                    List<VehicleRegistration> regNos = _vehicleRegistration.GetReg(appNo);
                    if (regNos != null)
                    {
                        foreach (VehicleRegistration items in regNos)
                        {
                            if (string.IsNullOrEmpty(regNo1))
                            { regNo1 = items.Registration_No; }
                            else
                            { regNo1 = regNo1 + ", " + items.Registration_No; }
                        }

                    }
                    List<EVRegistration> evregNos = _eVRegistration.GetEReg(appNo);
                    if (evregNos != null)
                    {
                        foreach (EVRegistration items in evregNos)
                        {
                            if (string.IsNullOrEmpty(regNo))
                            { regNo = items.Registration_No; }
                            else
                            { regNo = regNo + ", " + items.Registration_No; }
                        }

                    }
                    // The reference permit fee and the weight ticket are both needed for the
                    // surcharge. The ticket's serial number selects the axle/GVM surcharge total
                    // that is multiplied by the rate further down.
                    WeightTicketGVM _permitFee = _weightTicketGVMBO.GetPFee();
                    string permitFee = Convert.ToString(_permitFee.Permit_Fee);

                    WeightTicketGVM _weightNo = _weightTicketGVMBO.GetWeightNo(appNo);
                    long _weightnumber = _weightNo.Weight_Ticket_SNo;
                    WeightTicketAxel _surchargeDetails = _weightTicketAxelBO.GetTotalSurcharge(_weightnumber);
                    string surcharFee = Convert.ToString(_permitDetails.Surcharge_Fee);

                    long permitFee1 = _permitDetails.Permit_Fee;
                    WeightTicketGVM _weight = _weightTicketGVMBO.GetDFHS(appNo);

                    PermitDays _vday1 = _permitDays.EditDays(_weight.PDays);
                    if (_vday1 != null)
                    {
                        string _vdays1 = _vday1.Valid_Days.ToString();
                    }
                    Surcharge _surchargeinfo1 = _surcharge.EditSurcharge(_weight.PSurcharge);
                    if (_surchargeinfo1 != null)
                    {
                        long _surcharge2 = _surchargeinfo1.S_Surcharge;
                    }
                    Cargo _cargoDate = _cargo.EditCargo(new13.Cargo_Name);
                    if (_cargoDate != null)
                    {
                        string siz = _cargoDate.Cargo_Name.ToString();
                    }
                    // The exchange rate comes from the payment's BOT value when the payment has
                    // one. Otherwise it comes from the latest conversion's Spot_Selling text
                    // divided by 100, so "250000" gives 2500. With neither, the rate is 0 and
                    // every TShs equivalent shows 0.
                    DollarConversion _convert = _dollarConversion.GetLatestConversion();
                    Payment _convert13 = _payment.GetDC(appNo);
                    double conversionUSD = 0;
                    if (_convert13 != null)
                    {
                        conversionUSD = (double)_convert13.BOT;
                    }
                    else if (_convert != null)
                    {
                        conversionUSD = double.Parse(_convert.Spot_Selling) / 100;
                    }
                    // Transporter fields are HTML-encoded before display. The P.O. box and city
                    // rows appear only when their values are present.
                    lbln.Text = HttpUtility.HtmlEncode(transporterName);
                    lbladd1.Text = HttpUtility.HtmlEncode(reg.Address1);
                    if (!string.IsNullOrEmpty(reg.Pobox))
                    {
                        lblpo.Text = HttpUtility.HtmlEncode(reg.Pobox);
                        tradd2.Visible = true;
                        tgadd2.Visible = true;

                    }
                    else
                    {
                        tradd2.Visible = false;
                        tgadd2.Visible = false;
                    }
                    if (!string.IsNullOrEmpty(reg.City))
                    {
                        lblcity.Text = HttpUtility.HtmlEncode(reg.City);
                        trcity.Visible = true;
                        trrcity.Visible = true;
                    }
                    else
                    {
                        trcity.Visible = false;
                        trrcity.Visible = false;
                    }
                    lblCountry.Text = HttpUtility.HtmlEncode(reg.Country);
                    long pAmount = 0;
                    // Receipt number, date, payment mode and application number come from the
                    // payment record. pAmount is the amount actually paid, used as the TShs total.
                    // Without a payment these labels stay as the markup left them, and pAmount
                    // stays 0.
                    Payment _paymentinfo = _payment.GetPAppDetails(appNo);
                    if (_paymentinfo != null)
                    {
                        lblrecno.Text = HttpUtility.HtmlEncode("Receipt No." + _paymentinfo.Receipt_No.ToString());
                        // The date pattern is day/month/year with hh, the 12-hour hour. It must
                        // match the PDF's receipt date line.
                        lblrecdate.Text = "Receipt Date & Time : " + String.Format("{0:dd/MM/yyyy hh:mm:ss}", _paymentinfo.Payment_Date);
                        lblpmode.Text = HttpUtility.HtmlEncode("Mode of Payment : " + _paymentinfo.Payment_Type);
                        lblappno.Text = HttpUtility.HtmlEncode("Application No : " + _paymentinfo.Application_No);
                        pAmount = _paymentinfo.Amount;
                    }
                    Invoice _invoice1 = _invoice.GetIDetails(appNo);
                    if (_invoice1 != null)
                    {
                        lblinvno.Text = HttpUtility.HtmlEncode("Invoice No : " + _invoice1.SNO);
                    }
                    // Surcharge = total axle/GVM surcharge × rate. For example, 3 × 20 = 60.
                    WeightTicketAxel _rate = _weightTicketAxelBO.GetSurchargeRate();
                    long rate = _rate.Surcharge_Rate;
                    long permitfee = _permitFee.Permit_Fee;
                    decimal finalFee = _surchargeDetails.Axel_GVM_Surcharge;
                    finalFee = finalFee * rate;
                    // GetPermitFees reads the application number set on this object just before
                    // the call. The displayed amounts are sums over every fee row it returns. Two
                    // rows with permit fees 100 and 50 give 150. A null list leaves both sums at
                    // 0.
                    _permit.Permit_Application_No = new13.Permit_Application_No;
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> _getArchPermitFee = _permit.GetPermitFees();
                    long ArchFinalpermitFee = 0;
                    decimal ArchFinalfinalFee = 0;
                    decimal ArchPermitTotalAmount = 0;
                    double ArchPermitTotalAmountinTSHS = 0;
                    if (_getArchPermitFee != null)
                    {
                        ArchFinalpermitFee = _getArchPermitFee.Sum(pf => pf.Permit_Fee);

                        ArchFinalfinalFee = _getArchPermitFee.Sum(pf => pf.Surcharge_Fee);

                    }
                    decimal totalFee = permitfee + finalFee;
                    // The USD total is permit plus surcharge sums, e.g. 100 + 40 = 140. Only the
                    // permit fee is converted here: 100 × 2500 = 250000 TShs.
                    ArchPermitTotalAmount = ArchFinalpermitFee + ArchFinalfinalFee;
                    ArchPermitTotalAmountinTSHS = ArchFinalpermitFee * conversionUSD;
                    lblperfee.Text = "Permit fee USD " + ArchFinalpermitFee + " equv. " + ArchPermitTotalAmountinTSHS + " TShs ";
                    // The surcharge rows are made visible only when the summed surcharge is
                    // positive. Its TShs value is the sum times the rate, e.g. 40 × 2500 = 100000.
                    if (ArchFinalfinalFee > 0)
                    {
                        lblsurfee.Text = "Surcharge fee USD " + ArchFinalfinalFee + " equv. " + (ArchFinalfinalFee * (decimal)conversionUSD) + " TShs ";
                        trsur.Visible = true;
                        trrsur.Visible = true;
                    }
                    // The TShs side of the total is the paid amount from the payment record, not a
                    // conversion of the USD total.
                    lbltotfee.Text = "Total fee USD " + ArchPermitTotalAmount + " equv. " + pAmount + " TShs ";
                    // Vehicle numbers, GVM weight and route are combined into one HTML-encoded
                    // sentence. The PDF uses the same text.
                    lblvehi.Text = HttpUtility.HtmlEncode("Vehicle Registration No(s) " + regNo1 +
                        ". GVM " + _weightNo.GVM_Actual_Weight + ". Route From " + new13.Route_From + " Route To " + new13.Route_To + " Via " + new13.Route_Via);
                    return;
                }
                Response.Redirect("Dashboard.aspx");
            }
        }

        /// <summary>
        /// Hides Page.Master with a typed version so lbl_User can be set. The cast throws if the
        /// page runs under a different master type.
        /// </summary>
        public new Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        /// <summary>
        /// Runs on the full postback registered in Page_Load. It decodes pID again from the query
        /// string, because the field is back at 0 on this request.
        /// </summary>
        protected void lnkReceipt_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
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

            try
            {
                NewPermit _appPermit = new NewPermit();
                // Saved receipts are named after the application number. A file that already
                // exists is streamed as-is, and none of the data below is read again.
                NewPermit np = _appPermit.GetAppNo(pID);
                string _Pending = np.Permit_Application_No;
                string fileName = this.f_Path + @"/Receipts/";
                string filePath = fileName + _Pending + ".pdf";
                if (System.IO.File.Exists(filePath))
                {
                    // Clears buffered page output so only the PDF bytes are sent. The
                    // content-disposition header makes the browser download it under the
                    // application number. Response.End stops the page from rendering after the
                    // file.
                    Response.Clear();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=" + _Pending + ".pdf");
                    Response.TransmitFile(fileName + _Pending + ".pdf");
                    Response.End();
                }
                else
                {

                    NewPermit _newPermit16 = new NewPermit();
                    _newPermit16.GePDetails(pID);
                    // Same application lookup as Page_Load, through the object that supplied the
                    // application number above.
                    NewPermit new13 = _appPermit.GePDetails(pID);

                    WeightTicketAxel _weightTicketAxelBO = new WeightTicketAxel();
                    WeightTicketGVM _weightTicketGVMBO = new WeightTicketGVM();
                    AddComments _addComments = new AddComments();
                    UserDetails _userDetails = new UserDetails();
                    ApplicationStatus _applicationStatus = new ApplicationStatus();
                    Invoice _invoice = new Invoice();
                    PermitDays _permitDays = new PermitDays();
                    VehicleRegistration _vehicleRegistration = new VehicleRegistration();
                    EVRegistration _eVRegistration = new EVRegistration();
                    Surcharge _surcharge = new Surcharge();
                    Payment _payment = new Payment();
                    Cargo _cargo = new Cargo();
                    DollarConversion _dollarConversion = new DollarConversion();
                    Registration _reg = new Registration();
                    BusinessLayer.BusinessEntities.Transporter.Permit _permit = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    string transporterName = "";
                    string transporterAdd = "";
                    string regNo = "";
                    string regNo1 = "";
                    Registration reg = _reg.GetRegDetails(new13.Transporter_ID);
                    if (!string.IsNullOrEmpty(reg.Transporter_Name))
                    {
                        transporterName = reg.Transporter_Name;
                    }
                    else
                    {
                        transporterName = reg.Contact_Person;

                    }
                    if (!string.IsNullOrEmpty(reg.Address2))
                    {
                        transporterAdd = ", " + reg.Address2;
                    }
                    if (new13 != null)
                    {
                        PermitDays _vday = _permitDays.GetVDays();
                        if (_vday != null)
                        {
                            string _vdays = _vday.Valid_Days.ToString();
                        }
                        long polReq = new13.No_Polices;
                        long vehReq = new13.No_Vehicles;

                        // The same permit check as Page_Load guards PDF creation, so a direct
                        // postback cannot build a receipt for a permit that fails validation.
                        if (!_permit.ValidatePermit(_Pending))
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        // Looks up the staff comments for forwarding and approval. When no
                        // "Approved for Payment" comment is found, the DSE comment is used, with
                        // pID narrowed to Int32 for that call.
                        AddComments _comment = _addComments.GetFullName_ALC("Forward to ALE", pID);
                        AddComments _comment0 = _addComments.GetFullName_New("Approved for Payment", pID);
                        if (_comment0 == null)
                            _comment0 = _addComments.GetFullName("DSE", Convert.ToInt32(pID));
                        _userDetails.GetEmpDetails(_comment.Emp_Detail_ID);
                        _userDetails.GetEmpDetails(_comment0.Emp_Detail_ID);
                        BusinessLayer.BusinessEntities.Transporter.Permit _permitDetails = _permit.GetPDetails(_Pending);
                        Invoice _invo = _invoice.GetIDetails(_Pending);

                        Surcharge _surchargeinfo = _surcharge.getSurcharge();
                        if (_surchargeinfo != null)
                        {
                            long _surcharge1 = _surchargeinfo.S_Surcharge;
                            string reg1 = _surcharge1.ToString();
                        }
                        if (!string.IsNullOrEmpty(new13.Escort_Veh_No1))
                        {
                            string _escortVehicle1 = new13.Escort_Veh_No1;
                        }
                        if (!string.IsNullOrEmpty(new13.Escort_Veh_No2))
                        {
                            string _escortVehicle2 = new13.Escort_Veh_No2;
                        }
                        // Vehicle numbers are joined exactly as in Page_Load, so the PDF and the
                        // page list them in the same order and format.
                        List<VehicleRegistration> regNos = _vehicleRegistration.GetReg(_Pending);
                        if (regNos != null)
                        {
                            foreach (VehicleRegistration items in regNos)
                            {
                                if (string.IsNullOrEmpty(regNo1))
                                { regNo1 = items.Registration_No; }
                                else
                                { regNo1 = regNo1 + ", " + items.Registration_No; }
                            }

                        }
                        List<EVRegistration> evregNos = _eVRegistration.GetEReg(_Pending);
                        if (evregNos != null)
                        {
                            foreach (EVRegistration items in evregNos)
                            {
                                if (string.IsNullOrEmpty(regNo))
                                { regNo = items.Registration_No; }
                                else
                                { regNo = regNo + ", " + items.Registration_No; }
                            }

                        }
                        WeightTicketGVM _permitFee = _weightTicketGVMBO.GetPFee();
                        string permitFee = Convert.ToString(_permitFee.Permit_Fee);

                        WeightTicketGVM _weightNo = _weightTicketGVMBO.GetWeightNo(_Pending);
                        long _weightnumber = _weightNo.Weight_Ticket_SNo;
                        WeightTicketAxel _surchargeDetails = _weightTicketAxelBO.GetTotalSurcharge(_weightnumber);
                        string surcharFee = Convert.ToString(_permitDetails.Surcharge_Fee);

                        long permitFee1 = _permitDetails.Permit_Fee;
                        WeightTicketGVM _weight = _weightTicketGVMBO.GetDFHS(_Pending);

                        PermitDays _vday1 = _permitDays.EditDays(_weight.PDays);
                        if (_vday1 != null)
                        {
                            string _vdays1 = _vday1.Valid_Days.ToString();
                        }
                        Surcharge _surchargeinfo1 = _surcharge.EditSurcharge(_weight.PSurcharge);
                        if (_surchargeinfo1 != null)
                        {
                            long _surcharge2 = _surchargeinfo1.S_Surcharge;
                        }
                        Cargo _cargoDate = _cargo.EditCargo(new13.Cargo_Name);
                        if (_cargoDate != null)
                        {
                            string siz = _cargoDate.Cargo_Name.ToString();
                        }
                        // Same rate rule as the page: the payment's BOT if present, else
                        // Spot_Selling / 100, else 0.
                        DollarConversion _convert = _dollarConversion.GetLatestConversion();
                        Payment _convert13 = _payment.GetDC(_Pending);
                        double conversionUSD = 0;
                        if (_convert13 != null)
                        {
                            conversionUSD = (double)_convert13.BOT;
                        }
                        else if (_convert != null)
                        {
                            conversionUSD = double.Parse(_convert.Spot_Selling) / 100;
                        }
                        long pAmount = 0;
                        // A receipt needs a payment. Without one the user is redirected and no
                        // file is written, so the payment fields used in the PDF are always
                        // present past this point.
                        Payment _paymentinfo = _payment.GetPAppDetails(_Pending);
                        if (_paymentinfo == null)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        if (_paymentinfo != null)
                        {
                            pAmount = _paymentinfo.Amount;
                        }
                        // The invoice may be absent. The PDF then prints an empty invoice number.
                        Invoice _invoice1 = _invoice.GetIDetails(_Pending);
                        WeightTicketAxel _rate = _weightTicketAxelBO.GetSurchargeRate();
                        long rate = _rate.Surcharge_Rate;
                        long permitfee = _permitFee.Permit_Fee;
                        decimal finalFee = _surchargeDetails.Axel_GVM_Surcharge;
                        finalFee = finalFee * rate;
                        _permit.Permit_Application_No = new13.Permit_Application_No;
                        // Fee sums and the TShs permit equivalent are built as on the page. This
                        // keeps the downloaded receipt matching what was displayed.
                        List<BusinessLayer.BusinessEntities.Transporter.Permit> _getArchPermitFee = _permit.GetPermitFees();
                        long ArchFinalpermitFee = 0;
                        decimal ArchFinalfinalFee = 0;
                        decimal ArchPermitTotalAmount = 0;
                        double ArchPermitTotalAmountinTSHS = 0;
                        if (_getArchPermitFee != null)
                        {
                            ArchFinalpermitFee = _getArchPermitFee.Sum(pf => pf.Permit_Fee);

                            ArchFinalfinalFee = _getArchPermitFee.Sum(pf => pf.Surcharge_Fee);

                        }
                        decimal totalFee = permitfee + finalFee;
                        ArchPermitTotalAmount = ArchFinalpermitFee + ArchFinalfinalFee;
                        ArchPermitTotalAmountinTSHS = ArchFinalpermitFee * conversionUSD;
                        #region PDF Generator

                        // A4 page with 20-point margins on every side.
                        Document doc = new Document(PageSize.A4, 20, 20, 20, 20);
                        try
                        {
                            // This path must equal the one checked at the top of the handler,
                            // Receipts folder plus application number plus ".pdf". Otherwise the
                            // next click would regenerate the file instead of reusing it.
                            string fn = f_Path + "/Receipts/" + new13.Permit_Application_No + ".pdf";
                            string imgpath = Server.MapPath("~") + "/Images/coarm.JPG";
                            // FileMode.Create creates the file or overwrites an older copy. The
                            // writer is tied to the document, so later Add calls go into that
                            // file.
                            PdfWriter.GetInstance(doc, new FileStream(fn, FileMode.Create));
                            doc.Open();
                            iTextSharp.text.Font minifont = FontFactory.GetFont("Times New Roman", 10, Font.BOLD);
                            iTextSharp.text.Font minifont1 = FontFactory.GetFont("Times New Roman", 10);
                            iTextSharp.text.Font fontbolod = FontFactory.GetFont("Times New Roman", 12);

                            // In iTextSharp, Alignment 2 is right-aligned and 1 is centered.
                            // Receipt number and date sit right, and the heading lines are
                            // centered.
                            Paragraph pRecNo = new Paragraph("Receipt No." + _paymentinfo.Receipt_No.ToString(), minifont1);
                            pRecNo.Alignment = 2;
                            pRecNo.SpacingAfter = 5f;
                            Paragraph pRecDate = new Paragraph("Receipt Date & Time : " + String.Format("{0:dd/MM/yyyy hh:mm:ss}", _paymentinfo.Payment_Date), minifont1);
                            pRecDate.Alignment = 2;
                            pRecDate.SpacingAfter = 5f;
                            Paragraph pTitle = new Paragraph("Receipt", fontbolod);
                            pTitle.Alignment = 1;
                            pTitle.SpacingAfter = 5f;
                            Paragraph pState = new Paragraph("NORVALE STATE", fontbolod);
                            pState.Alignment = 1;
                            pState.SpacingAfter = 3f;
                            Paragraph pDepartment = new Paragraph("DEPARTMENT FOR ROAD HAULAGE", fontbolod);
                            pDepartment.Alignment = 1;
                            pDepartment.SpacingAfter = 15f;
                            // The logo is loaded from the Images folder under the site root and
                            // drawn at half size. A missing image throws, which takes the cleanup
                            // path below.
                            iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(imgpath);
                            logo.ScalePercent(50f, 50f);
                            logo.SpacingAfter = 5f;
                            logo.Alignment = 1;
                            // Add order sets the page layout top to bottom: state, department,
                            // logo, title, receipt number, then date.
                            doc.Add(pState);
                            doc.Add(pDepartment);
                            doc.Add(logo);
                            doc.Add(pTitle);
                            doc.Add(pRecNo);
                            doc.Add(pRecDate);

                            // Four columns in relative widths 5:15:60:20. The empty outer cells
                            // act as margins around the label and value columns.
                            PdfPTable table1 = new PdfPTable(4);
                            table1.WidthPercentage = 100;
                            int[] widths1 = new int[] { 05, 15, 60, 20 };
                            table1.SetWidths(widths1);
                            PdfPCell Cell1;
                            Cell1 = new PdfPCell();
                            // White borders hide the table grid, so the cells read as plain
                            // aligned text.
                            Cell1.BorderColor = BaseColor.White;
                            Cell1.VerticalAlignment = 1;
                            PdfPCell Cell2;
                            Cell2 = new PdfPCell();
                            Cell2.BorderColor = BaseColor.White;
                            // Labels and values are stacked line by line in two cells. Each
                            // optional label is added under the same test as its value, so
                            // "Zip/Postal Code" pairs with Pobox and "City" with City, and the
                            // rows stay aligned.
                            Cell2.AddElement(new iTextSharp.text.Paragraph("M/S in Form:", minifont));
                            Cell2.AddElement(new iTextSharp.text.Paragraph("P.O. Box:", minifont1));
                            if (!string.IsNullOrEmpty(reg.Pobox))
                            {
                                Cell2.AddElement(new iTextSharp.text.Paragraph("Zip/Postal Code:", minifont1));
                            }
                            if (!string.IsNullOrEmpty(reg.City))
                            {
                                Cell2.AddElement(new iTextSharp.text.Paragraph("City:", minifont1));
                            }
                            Cell2.AddElement(new iTextSharp.text.Paragraph("Country:", minifont1));
                            Cell2.VerticalAlignment = 0;
                            PdfPCell Cell3;
                            Cell3 = new PdfPCell();
                            Cell3.BorderColor = BaseColor.White;
                            Cell3.AddElement(new iTextSharp.text.Paragraph(transporterName, minifont1));
                            Cell3.AddElement(new iTextSharp.text.Paragraph(reg.Address1, minifont1));
                            if (!string.IsNullOrEmpty(reg.Pobox))
                            {
                                Cell3.AddElement(new iTextSharp.text.Paragraph(reg.Pobox, minifont1));
                            }
                            if (!string.IsNullOrEmpty(reg.City))
                            {
                                Cell3.AddElement(new iTextSharp.text.Paragraph(reg.City, minifont1));
                            }

                            Cell3.AddElement(new iTextSharp.text.Paragraph(reg.Country, minifont1));
                            Cell3.VerticalAlignment = 0;
                            PdfPCell Cell4;
                            Cell4 = new PdfPCell();
                            Cell4.BorderColor = BaseColor.White;
                            Cell4.VerticalAlignment = 0;
                            table1.AddCell(Cell1);
                            table1.AddCell(Cell2);
                            table1.AddCell(Cell3);
                            table1.AddCell(Cell4);
                            table1.SpacingAfter = 15f;
                            doc.Add(table1);

                            // Three columns, 5:90:5. The middle cell holds the invoice and payment
                            // lines with small side margins.
                            PdfPTable table2 = new PdfPTable(3);
                            table2.WidthPercentage = 100;
                            int[] widths2 = new int[] { 05, 90, 05 };
                            table2.SetWidths(widths2);
                            PdfPCell Cell5;
                            Cell5 = new PdfPCell();
                            Cell5.BorderColor = BaseColor.White;
                            Cell5.VerticalAlignment = 1;

                            PdfPCell Cell6;
                            Cell6 = new PdfPCell();
                            Cell6.BorderColor = BaseColor.White;
                            // Prints an empty invoice number when no invoice was found, instead of
                            // dereferencing null.
                            Cell6.AddElement(new iTextSharp.text.Paragraph("Invoice No : " + (_invoice1 != null ? Convert.ToString(_invoice1.SNO) : ""), minifont1));
                            Cell6.AddElement(new iTextSharp.text.Paragraph("Application No : " + _paymentinfo.Application_No, minifont1));
                            Cell6.AddElement(new iTextSharp.text.Paragraph("Payments to be made against A/c No : 0150237556200", minifont1));
                            Cell6.AddElement(new iTextSharp.text.Paragraph("Mode of Payment : " + _paymentinfo.Payment_Type, minifont1));
                            Cell6.VerticalAlignment = 0;

                            PdfPCell Cell7;
                            Cell7 = new PdfPCell();
                            Cell7.BorderColor = BaseColor.White;
                            Cell7.VerticalAlignment = 1;

                            table2.AddCell(Cell5);
                            table2.AddCell(Cell6);
                            table2.AddCell(Cell7);
                            table2.SpacingAfter = 15f;
                            doc.Add(table2);

                            // Same layout idea as the address table. A narrow label column "Paid
                            // Amount" sits beside the fee lines.
                            PdfPTable table3 = new PdfPTable(4);
                            table3.WidthPercentage = 100;
                            int[] widths3 = new int[] { 05, 13, 62, 20 };
                            table3.SetWidths(widths3);
                            PdfPCell Cell8;
                            Cell8 = new PdfPCell();
                            Cell8.BorderColor = BaseColor.White;
                            Cell8.VerticalAlignment = 1;
                            PdfPCell Cell9;
                            Cell9 = new PdfPCell();
                            Cell9.BorderColor = BaseColor.White;
                            Cell9.AddElement(new iTextSharp.text.Paragraph("Paid Amount:-", minifont1));

                            Cell9.VerticalAlignment = 0;
                            PdfPCell Cell10;
                            Cell10 = new PdfPCell();
                            Cell10.BorderColor = BaseColor.White;
                            Cell10.AddElement(new iTextSharp.text.Paragraph());
                            // These three lines must match the lblperfee, lblsurfee and lbltotfee
                            // text built in Page_Load. The surcharge line appears only for a
                            // positive surcharge sum.
                            Cell10.AddElement(new iTextSharp.text.Paragraph("Permit fee USD " + ArchFinalpermitFee + " equv. " + ArchPermitTotalAmountinTSHS + " TShs ", minifont1));
                            if (ArchFinalfinalFee > 0)
                            {
                                Cell10.AddElement(new iTextSharp.text.Paragraph("Surcharge fee USD " + ArchFinalfinalFee + " equv. " + (ArchFinalfinalFee * (decimal)conversionUSD) + " TShs ", minifont1));
                            }
                            Cell10.AddElement(new iTextSharp.text.Paragraph("Total fee USD " + ArchPermitTotalAmount + " equv. " + pAmount + " TShs ", minifont1));
                            Cell10.VerticalAlignment = 0;

                            PdfPCell Cell11;
                            Cell11 = new PdfPCell();
                            Cell11.BorderColor = BaseColor.White;
                            Cell11.VerticalAlignment = 0;
                            table3.AddCell(Cell8);
                            table3.AddCell(Cell9);
                            table3.AddCell(Cell10);
                            table3.AddCell(Cell11);
                            table3.SpacingAfter = 15f;
                            doc.Add(table3);

                            // Two columns, 5:90, for the vehicle and route sentence. SpacingAfter
                            // of 350 pushes the footer toward the bottom of the page.
                            PdfPTable table4 = new PdfPTable(2);
                            table4.WidthPercentage = 100;
                            int[] widths4 = new int[] { 05, 90 };
                            table4.SetWidths(widths4);
                            PdfPCell Cell12;
                            Cell12 = new PdfPCell();
                            Cell12.BorderColor = BaseColor.White;
                            Cell12.VerticalAlignment = 1;

                            PdfPCell Cell13;
                            Cell13 = new PdfPCell();
                            Cell13.BorderColor = BaseColor.White;
                            Cell13.AddElement(new iTextSharp.text.Paragraph("Vehicle Registration No(s) " + regNo1 + ". GVM " + _weightNo.GVM_Actual_Weight + ". Route From " + new13.Route_From + " Route To " + new13.Route_To + " Via " + new13.Route_Via, minifont1));
                            Cell13.VerticalAlignment = 0;

                            table4.AddCell(Cell12);
                            table4.AddCell(Cell13);
                            table4.SpacingAfter = 350f;
                            doc.Add(table4);

                            // An empty paragraph with 120 points of spacing after it adds a
                            // further gap before the centered footer line.
                            Paragraph p1 = new Paragraph("", minifont1);
                            p1.Alignment = 2;
                            p1.SpacingAfter = 120f;
                            Paragraph p2 = new Paragraph("**************** System generated document ****************", minifont1);
                            p2.Alignment = 1;
                            p2.SpacingAfter = 5;
                            doc.Add(p1);
                            doc.Add(p2);
                        }
                        catch
                        {
                            try
                            {
                                doc.Close();
                            }
                            catch
                            {
                            }
                            string failedPath = f_Path + "/Receipts/" + new13.Permit_Application_No + ".pdf";
                            if (System.IO.File.Exists(failedPath))
                            {
                                System.IO.File.Delete(failedPath);
                            }
                            return;
                        }
                        // Closing the document flushes and finishes the file. It must happen
                        // before TransmitFile reads that file.
                        doc.Close();
                        #endregion

                        // Streams the newly saved PDF the same way as a saved one. The file stays
                        // on disk for later clicks.
                        Response.Clear();
                        Response.ContentType = "application/pdf";
                        Response.AddHeader("content-disposition", "attachment;filename=" + _Pending + ".pdf");
                        Response.TransmitFile(fileName + _Pending + ".pdf");

                        Response.End();
                    }
                    else
                    {
                        // Reached when the application record was not found. The user goes back to
                        // the dashboard.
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
