/*
 * Shows the invoice for one permit application on an admin page and lets the user download it as a
 * PDF. On the first request, Page_Load decodes the pID query value and loads the permit,
 * transporter registration, invoice records, vehicle numbers, weight ticket and approver, then
 * fills the page labels. lnkInvoice_Click decodes pID again and sends the PDF stored in the
 * Invoices folder under the configured FilePath, keyed by application number. If no such file
 * exists yet, it builds one with iTextSharp from the same data, saves it and then sends it, so
 * later clicks reuse that file. Both paths redirect to Dashboard.aspx when pID is missing or
 * cannot be read, or when no permit is found.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PresentationLayer.Admin
{
    public partial class ViewInvoice : System.Web.UI.Page
    {
       
        /// <summary>
        /// Permit id decoded from the pID query value. Instance fields do not survive between
        /// requests, so Page_Load and lnkInvoice_Click each decode it again from the query string
        /// before using it.
        /// </summary>
        public Int64 pID;
        /// <summary>
        /// Root folder read from the FilePath app setting when the page object is constructed.
        /// Generated invoices go in its Invoices subfolder, and the header image file is read from
        /// the folder itself.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();

        /// <summary>
        /// Hides Page.Master with a property typed to this site's admin master page, so code can
        /// reach its members without casting. The cast throws if the page is ever given a master of
        /// another type.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        /// <summary>
        /// Runs on every request, including the postback from lnkInvoice, before that click handler
        /// runs. All label filling is limited to the first, non-postback request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A session without AID is sent to the start page. Response.Redirect ends the request,
            // so nothing below runs for it, and that includes the click handler on a postback.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Registers the download link for a full postback rather than a partial one. A file
            // sent with TransmitFile cannot be delivered through an asynchronous UpdatePanel
            // response.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(this.lnkInvoice);
            
            // Labels set here keep their text across later postbacks through view state, so they
            // are not reloaded when the download link is clicked.
            if (!Page.IsPostBack) // only if it is not postback
            {
                try
                {
                    // The query value goes through Utility.DecodeFrom64 and is then converted to
                    // an integer. Any exception from either step falls into the catch and
                    // redirects, and so does a missing or empty value.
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
                NewPermit newpermit = new NewPermit();
                

                 newpermit.GePDetails(pID);

                NewPermit newpermit_trans = new NewPermit();

                WeightTicketAxel weightAxel = new WeightTicketAxel();
                WeightTicketGVM weightGVM = new WeightTicketGVM();
                AddComments addComments = new AddComments();
                ApplicationStatus appstatus = new ApplicationStatus();
                Invoice invoice = new Invoice();
                UserDetails UserDetails = new UserDetails();
                PermitDays permitdays = new PermitDays();
                VehicleRegistration registration = new VehicleRegistration();
                EVRegistration eveh = new EVRegistration();
                Surcharge surcharge = new Surcharge();
                Payment payment = new Payment();
                Cargo cargo = new Cargo();
                DollarConversion dollarConversion = new DollarConversion();
                InvoiceDays invoicedays = new InvoiceDays();
                Registration Reg = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit permit = new BusinessLayer.BusinessEntities.Transporter.Permit();
                // The permit returned here drives the rest of the method. A null result skips
                // every lookup and redirects to the dashboard.
                NewPermit newpermit_transs=  newpermit_trans.GePDetails(pID);

               
                // Transporter registration for the permit's Transporter_ID. Its name, address, PO
                // box, city and country fill the addressee block.
                Registration Regs= newpermit_transs != null ? Reg.GetRegDetails(newpermit_transs.Transporter_ID) : null;
                string strName = "";
                string strvehi = "";
                string strevehi = "";



                if (newpermit_transs != null)
                {
                    // The addressee name is the transporter name when one is set, otherwise the
                    // contact person. For example, an empty Transporter_Name with Contact_Person
                    // "J. Doe" shows "J. Doe".
                    if (!string.IsNullOrEmpty(Regs.Transporter_Name))
                    {
                        strName = Regs.Transporter_Name;
                    }
                    else
                    {
                        strName = Regs.Contact_Person;
                    }
                    if (!string.IsNullOrEmpty(Regs.Address2))
                    {
                        if (string.IsNullOrEmpty(strName))
                        {
                            string address = ", " + Regs.Address2;
                        }
                       
                    }

                    PermitDays valid = permitdays.GetVDays();
                    if (valid != null)
                    {
                        int days = valid.Valid_Days;
                    }
                    int policeCount = (int)newpermit_transs.No_Polices;
                    int vehicleCount = (int)newpermit_transs.No_Vehicles;

                    // The application number fetched by permit id is the key for every later
                    // lookup: permit, invoice, expiry date, vehicle and escort registrations,
                    // weight ticket and payment.
                    NewPermit newpermit1 = newpermit_trans.GetAppNo(pID);
                    string strAppNo = newpermit1.Permit_Application_No;
                    // Adds a breadcrumb link back to the application view. The link carries pID
                    // passed through Utility.GetEncryptedData.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                  
                    // The approver is the author of the "Approved for Payment" comment. When there
                    // is none, it falls back to the "DSE" comment, whose Emp_Detail_ID then
                    // selects the employee record.
                    AddComments addcomment = addComments.GetFullName_New("Approved for Payment", pID);
                    if (addcomment == null) addcomment = addComments.GetFullName("DSE", (int)pID);
                    UserDetails user = UserDetails.GetEmpDetails(addcomment.Emp_Detail_ID);


                    permit.GetPDetails(strAppNo);
                    invoice.GetIDetails(strAppNo);

                    Invoice i = invoice.GetIEDate(strAppNo);
                    string expiredDate = "";

                    // When no expiry record exists the label still shows its caption, with the
                    // date left blank.
                    if (i != null)
                    {
                        expiredDate = "Invoice Expiry Date : " + i.Expired_Date.ToString("dd/MM/yyyy");
                    }
                    else
                    {
                        expiredDate = "Invoice Expiry Date : ";
                    }
                    

                    Surcharge rate = surcharge.getSurcharge();

                    if (rate != null)
                    {
                        long surcharges = rate.S_Surcharge;
                        string surrharge = surcharges.ToString();
                    }

                    string str = "";
                    if (!string.IsNullOrEmpty(newpermit_transs.Escort_Veh_No1))
                    {
                        str = newpermit_transs.Escort_Veh_No1;
                    }
                    if (!string.IsNullOrEmpty(newpermit_transs.Escort_Veh_No2))
                    {
                        if (string.IsNullOrEmpty(str))
                        {
                            str = newpermit_transs.Escort_Veh_No2;
                        }
                        else
                        {
                            str = str + ", " + newpermit_transs.Escort_Veh_No2;
                        }

                    }

                    // Joins the vehicle registration numbers with ", " and skips the separator
                    // before the first one. For example, T1 and T2 give "T1, T2". A null list
                    // leaves the string empty.
                    List<VehicleRegistration> reg = registration.GetReg(strAppNo);
                    if (reg != null)
                    {
                        foreach (VehicleRegistration vehreg in reg)
                        {
                            if (string.IsNullOrEmpty(strvehi))
                            {
                                strvehi = vehreg.Registration_No;
                            }
                            else
                            {
                                strvehi = strvehi + ", " + vehreg.Registration_No;
                            }
                        }
                    }

                    List<EVRegistration> eReg = eveh.GetEReg(strAppNo);
                    if (eReg != null)
                    {
                        foreach (EVRegistration vehreg in eReg)
                        {
                            if (string.IsNullOrEmpty(strevehi))
                            {
                                strevehi = vehreg.Registration_No;
                            }
                            else
                            {
                                strevehi = strevehi + ", " + vehreg.Registration_No;
                            }
                        }
                    }
                    WeightTicketGVM weight = weightGVM.GetPFee();
                    string Destinationfee = Convert.ToString(weight.Permit_Fee);
                   

                    // This weight ticket supplies two values: the serial used for the axle
                    // surcharge lookup, and GVM_Actual_Weight, which is shown in the vehicle
                    // details line.
                    WeightTicketGVM WeightNo = weightGVM.GetWeightNo(strAppNo);

                    Int64 WeightSno = WeightNo.Weight_Ticket_SNo;

                    WeightTicketAxel totalsurcharge = weightAxel.GetTotalSurcharge(WeightSno);
                    Decimal permitfees = totalsurcharge.Axel_GVM_Surcharge;

                    WeightTicketGVM wei = weightGVM.GetDFHS(strAppNo);
                    PermitDays permit_Days = permitdays.EditDays(wei.PDays);
                    if (permit_Days != null)
                    {
                        int days = permit_Days.Valid_Days;
                    }


                    Surcharge Tsurcharge = surcharge.EditSurcharge(wei.PSurcharge);
                    if (Tsurcharge != null)
                    {
                        long Tsurcharge1 = Tsurcharge.S_Surcharge;
                    }

                    Cargo car = cargo.EditCargo(newpermit_transs.Cargo_Name);
                    if (car != null)
                    {
                        string carTxt = car.Cargo_Name.ToString();
                    }



                    // The exchange rate comes from the payment's BOT value when a payment record
                    // exists, otherwise from the latest conversion's Spot_Selling divided by 100.
                    // The rate shown on the invoice is the service invoice's BOT instead.
                    DollarConversion cdc = dollarConversion.GetLatestConversion();

                    Payment paymemt = payment.GetDC(strAppNo);


                    if (paymemt != null)
                    {
                        double destinationSurcharge = (double)paymemt.BOT;
                    }
                    else if (cdc != null)
                    {
                        double destinationSurcharge = (double.Parse(cdc.Spot_Selling)) / 100.0;
                        
                    }
                    // Label.Text is rendered as raw HTML, so database text is HTML-encoded before
                    // it is shown.
                    lbln.Text = HttpUtility.HtmlEncode(strName);
                    lbladd1.Text = HttpUtility.HtmlEncode(Regs.Address1);
                    // The PO box and city rows are each hidden when their value is empty, so the
                    // address block has no blank lines.
                    if (!string.IsNullOrEmpty(Regs.Pobox))
                    {
                        lblpo.Text = HttpUtility.HtmlEncode(Regs.Pobox);
                        tradd2.Visible = true;
                        tgadd2.Visible = true;
                    }
                    else
                    {
                        tradd2.Visible = false;
                        tgadd2.Visible = false;
                    }
                    if (!string.IsNullOrEmpty(Regs.City))
                    {
                        lblcity.Text = HttpUtility.HtmlEncode(Regs.City);
                        trcity.Visible = true;
                        trrcity.Visible = true;
                    }
                    else
                    {
                        trcity.Visible = false;
                        trrcity.Visible = false;
                    }
                    lblCountry.Text = HttpUtility.HtmlEncode(Regs.Country);
                    lblappno.Text = "Application No : " + HttpUtility.HtmlEncode(strAppNo);
                    lblappdate.Text = "Application Date : " + newpermit_transs.Posted_Date.ToString("dd/MM/yyyy");
                    lblexpdate.Text = expiredDate;
                    Payment Payment = payment.GetPAppDetails(strAppNo);
                    decimal TotalPermitFees = 0;
                    if (Payment != null)
                    {
                        TotalPermitFees = Payment.Amount;
                    }
                    // Two invoice records are used. invoice1 (GetIDetails) gives the invoice
                    // number, date and the surcharge test, while invoiceservice
                    // (GetIDetails_Service) gives the control number and every amount shown.
                    Invoice invoice1 = invoice.GetIDetails(strAppNo);

                    Invoice invoiceservice = invoice.GetIDetails_Service(strAppNo);

                    if (invoice1 != null)
                    {
                        lblcnt.Text = "Control Number : " + invoiceservice.Control_No;
                        lblinvno.Text = "Invoice No : " + invoice1.SNO;
                        
                    }

                   
                    // Multiplies the axle/GVM surcharge by the surcharge rate; for example, 3 × 10
                    // gives 30. The fee labels below do not use this figure; they show the stored
                    // service invoice amounts.
                    WeightTicketAxel tea1 = weightAxel.GetSurchargeRate();
                    Int64 SurchargeRates = tea1.Surcharge_Rate;
                    decimal perm = Convert.ToDecimal(weight.Permit_Fee);
                    decimal details = Convert.ToDecimal(totalsurcharge.Axel_GVM_Surcharge);
                    details = (details * SurchargeRates);


                    permit.Permit_Application_No = newpermit_transs.Permit_Application_No;
                    permit.GetPermitFees();

                    Int64 PermitFee = 0;
                    decimal SurchargeFee = 0;
                    if (invoice1 != null)
                    {
                        PermitFee = invoice1.Permit_Fee;
                        SurchargeFee = invoice1.Surcharge_Fee;
                    }

                    // The invoice's own figures. For example, a permit fee of 100 and a surcharge
                    // of 25.5 give 125.5.
                    decimal Total_Fee = Convert.ToDecimal(PermitFee) + SurchargeFee;
                    // The fee lines are filled only when a service invoice exists. The surcharge
                    // rows are turned on only when invoice1's surcharge is above zero, and
                    // otherwise keep the visibility set in the markup.
                    if (invoiceservice != null)
                    {
                    lblperfee.Text = "Permit fee = " + invoiceservice.Permit_Fee + " USD ";
                    if (SurchargeFee > 0)
                    {
                        lblsurfee.Text = "Surcharge = " + invoiceservice.Surcharge_Fee + " USD ";
                        trsur.Visible = true;
                        trrsur.Visible = true;
                    }
                    
                    Int64 Total = invoiceservice.Total_Fee_Local;

                    // The n0 format adds group separators and drops decimals, using the current
                    // culture. For example, 2345000 becomes "2,345,000" under an English culture.
                    string Total_fee = String.Format("{0:n0}", Total);
                    lbltotfee.Text = "Total fee = " + invoiceservice.Total_Fee + " USD ";
                    lblOne.Text = "One USD = " + invoiceservice.BOT + " Tshs as on Date " + invoiceservice.Exchange_Date.ToString("dd/MM/yyyy");
                    lblTsh.Text = "Total fee in Tshs  " + Total_fee.ToString();
                    }
                    // Builds one label with <br> line breaks between the vehicle numbers, the GVM
                    // and the route. Each value is encoded separately so that only the breaks are
                    // treated as markup.
                    lblvehi.Text = "Vehicle Registration No(s) " + HttpUtility.HtmlEncode(strvehi) + "<br> Total GVM " + HttpUtility.HtmlEncode(Convert.ToString(WeightNo.GVM_Actual_Weight)) + "<br> Route From " + HttpUtility.HtmlEncode(newpermit_transs.Route_From) + " Route To " + HttpUtility.HtmlEncode(newpermit_transs.Route_To) + " Via " + HttpUtility.HtmlEncode(newpermit_transs.Route_Via);

                    // When GetFullName_Automatic reports an automatic approval, "Automatic
                    // Invoice" is shown in place of the approver's name.
                    if (addComments.GetFullName_Automatic("Approved for Payment", pID))
                    {
                        lblapprove.Text = "Automatic Invoice";
                    }
                    else
                    {
                        lblapprove.Text = HttpUtility.HtmlEncode(user.Full_Name);
                    }
                    

                    if (invoice1 != null) lblinvdate.Text = invoice1.Submit_Date.ToString("dd/MM/yyyy");
                    
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }

        }

        /// <summary>
        /// Sends the invoice PDF for the permit as a download. A saved file for the application
        /// number is sent as it is; otherwise the PDF is built, saved and then sent. Because of
        /// this, data changed after the first download does not show until the saved file is
        /// removed.
        /// </summary>
        protected void lnkInvoice_Click(object sender, EventArgs e)
        {
            try
            {
                // Decodes pID the same way Page_Load does, with the same redirect when the value
                // is missing or cannot be read.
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
            try
            {
                NewPermit newpermit_trans = new NewPermit();
                NewPermit newpermit1 = newpermit_trans.GetAppNo(pID);
                string strAppNo = newpermit1.Permit_Application_No;
                // The file path is the FilePath setting, then "/Invoices/", then the application
                // number and ".pdf". For example, application A1 maps to FilePath/Invoices/A1.pdf.
                string appPath = f_Path + "/Invoices/";
         
                String webFilePath = (appPath+ strAppNo + ".pdf");
                if (System.IO.File.Exists(webFilePath))
                {
                    // Clears anything already buffered, sets the PDF content type and sends the
                    // file as an attachment, so the browser saves it instead of showing the page.
                    Response.Clear();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=" + strAppNo + ".pdf");
                    Response.TransmitFile(appPath + strAppNo + ".pdf");
                    Response.End();
                }
                else
                {

                    NewPermit newpermit = new NewPermit();

                    newpermit.GePDetails(pID);

                    WeightTicketAxel weightAxel = new WeightTicketAxel();
                    WeightTicketGVM weightGVM = new WeightTicketGVM();
                    AddComments addComments = new AddComments();
                    ApplicationStatus appstatus = new ApplicationStatus();
                    Invoice invoice = new Invoice();
                    UserDetails UserDetails = new UserDetails();
                    PermitDays permitdays = new PermitDays();
                    VehicleRegistration registration = new VehicleRegistration();
                    EVRegistration eveh = new EVRegistration();
                    Surcharge surcharge = new Surcharge();
                    Payment payment = new Payment();
                    Cargo cargo = new Cargo();
                    DollarConversion dollarConversion = new DollarConversion();
                    InvoiceDays invoicedays = new InvoiceDays();
                    Registration transporter = new Registration();
                    BusinessLayer.BusinessEntities.Transporter.Permit permit = new BusinessLayer.BusinessEntities.Transporter.Permit();

                    NewPermit newpermit1_trans = newpermit_trans.GePDetails(pID);

                    // Same transporter lookup as in Page_Load, used for the addressee block of the
                    // PDF.
                    Registration Regs = transporter.GetRegDetails(newpermit1_trans.Transporter_ID);
                    string strName = "";
                    string strvehi = "";
                    string strevehi = "";

                    if (newpermit1_trans != null)
                    {
                        if (!string.IsNullOrEmpty(Regs.Transporter_Name))
                        {
                            strName = Regs.Transporter_Name;
                        }
                        else
                        {
                            strName = Regs.Contact_Person;
                        }
                        if (!string.IsNullOrEmpty(Regs.Address2))
                        {
                            if (string.IsNullOrEmpty(strName))
                            {
                                string address = ", " + Regs.Address2;
                            }

                        }

                        PermitDays valid = permitdays.GetVDays();
                        if (valid != null)
                        {
                            int days = valid.Valid_Days;
                        }
                        int policeCount = (int)newpermit1_trans.No_Polices;
                        int vehicleCount = (int)newpermit1_trans.No_Vehicles;
                        // The approver is found the same way as on the page: the "Approved for
                        // Payment" comment first, then the "DSE" comment.
                        AddComments addcomment = addComments.GetFullName_New("Approved for Payment", pID);
                        if (addcomment == null) addcomment = addComments.GetFullName("DSE", (int)pID);
                        UserDetails user = UserDetails.GetEmpDetails(addcomment.Emp_Detail_ID);


                        permit.GetPDetails(strAppNo);
                        invoice.GetIDetails(strAppNo);

                        Invoice i = invoice.GetIEDate(strAppNo);

                        Surcharge rate = surcharge.getSurcharge();

                        if (rate != null)
                        {
                            long surcharges = rate.S_Surcharge;
                            string surrharge = surcharges.ToString();
                        }

                        string str = "";
                        if (!string.IsNullOrEmpty(newpermit1_trans.Escort_Veh_No1))
                        {
                            str = newpermit1_trans.Escort_Veh_No1;
                        }
                        if (!string.IsNullOrEmpty(newpermit1_trans.Escort_Veh_No2))
                        {
                            if (string.IsNullOrEmpty(str))
                            {
                                str = newpermit1_trans.Escort_Veh_No2;
                            }
                            else
                            {
                                str = str + ", " + newpermit1_trans.Escort_Veh_No2;
                            }

                        }

                        // Vehicle numbers are joined with ", ", the same way as in Page_Load. The
                        // result appears in the PDF's details block.
                        List<VehicleRegistration> reg = registration.GetReg(strAppNo);
                        if (reg != null)
                        {
                            foreach (VehicleRegistration vehreg in reg)
                            {
                                if (string.IsNullOrEmpty(strvehi))
                                {
                                    strvehi = vehreg.Registration_No;
                                }
                                else
                                {
                                    strvehi = strvehi + ", " + vehreg.Registration_No;
                                }
                            }
                        }

                        List<EVRegistration> eReg = eveh.GetEReg(strAppNo);
                        if (eReg != null)
                        {
                            foreach (EVRegistration vehreg in eReg)
                            {
                                if (string.IsNullOrEmpty(strevehi))
                                {
                                    strevehi = vehreg.Registration_No;
                                }
                                else
                                {
                                    strevehi = strevehi + ", " + vehreg.Registration_No;
                                }
                            }
                        }
                        WeightTicketGVM weight = weightGVM.GetPFee();
                        string Destinationfee = Convert.ToString(weight.Permit_Fee);


                        WeightTicketGVM WeightNo = weightGVM.GetWeightNo(strAppNo);

                        Int64 WeightSno = WeightNo.Weight_Ticket_SNo;

                        WeightTicketAxel totalsurcharge = weightAxel.GetTotalSurcharge(WeightSno);
                        Decimal permitfees = totalsurcharge.Axel_GVM_Surcharge;

                        WeightTicketGVM wei = weightGVM.GetDFHS(strAppNo);
                        PermitDays permit_Days = permitdays.EditDays(wei.PDays);
                        if (permit_Days != null)
                        {
                            int days = permit_Days.Valid_Days;
                        }


                        Surcharge Tsurcharge = surcharge.EditSurcharge(wei.PSurcharge);
                        if (Tsurcharge != null)
                        {
                            long Tsurcharge1 = Tsurcharge.S_Surcharge;
                        }

                        Cargo car = cargo.EditCargo(newpermit1_trans.Cargo_Name);
                        if (car != null)
                        {
                            string carTxt = car.Cargo_Name.ToString();
                        }



                        DollarConversion cdc = dollarConversion.GetLatestConversion();

                        Payment paymemt = payment.GetDC(strAppNo);
                        if (paymemt != null)
                        {
                            double destinationSurcharge = (double)paymemt.BOT;
                            
                        }
                        else if (cdc != null)
                        {
                            double destinationSurcharge = (double.Parse(cdc.Spot_Selling))/100.0;
                            
                        }

                        Payment Payment = payment.GetPAppDetails(strAppNo);
                        decimal TotalPermitFees = 0;
                        if (Payment != null)
                        {
                            TotalPermitFees = Payment.Amount;
                        }
                        // Here invoice1 supplies the permit and surcharge fees, and invoiceservice
                        // supplies every amount, date and number printed in the PDF.
                        Invoice invoice1 = invoice.GetIDetails(strAppNo);

                        Invoice invoiceservice = invoice.GetIDetails_Service(strAppNo);


                        WeightTicketAxel tea1 = weightAxel.GetSurchargeRate();
                        Int64 SurchargeRates = tea1.Surcharge_Rate;
                        decimal perm = Convert.ToDecimal(weight.Permit_Fee);
                        decimal details = Convert.ToDecimal(totalsurcharge.Axel_GVM_Surcharge);
                        details = (details * SurchargeRates);


                        permit.Permit_Application_No = newpermit1_trans.Permit_Application_No;
                        permit.GetPermitFees();

                        Int64 PermitFee = 0;
                        decimal SurchargeFee = 0;
                        PermitFee = invoice1.Permit_Fee;
                        SurchargeFee = invoice1.Surcharge_Fee;

                        decimal Total_Fee = Convert.ToDecimal(PermitFee) + SurchargeFee;

                        Int64 Total = invoiceservice.Total_Fee_Local;

                        // Local-currency total with group separators and no decimals, for the
                        // "Total fee in Tshs" line.
                        string Total_fee = String.Format("{0:n0}", Total);

                        // A4 page with a 20-point margin on each side. The document must be opened
                        // before anything is added to it.
                        Document doc = new Document(PageSize.A4, 20, 20, 20, 20);



                        try
                        {
                            // The file is written under the service invoice's application number,
                            // while it is sent under strAppNo. The two must be equal for the new
                            // file to be the one sent.
                            string webFilePaths = f_Path + "/Invoices/" + invoiceservice.Permit_Application_No + ".pdf";
                            string imagePath = f_Path + "/coarm.JPG";
                            // FileMode.Create replaces any file with the same name. The writer
                            // links the document to this stream, so every Add below ends up in the
                            // file.
                            FileStream fs = new FileStream(webFilePaths, FileMode.Create);
                            PdfWriter writer = PdfWriter.GetInstance(doc, fs);

                            doc.Open();
                            // Four Times New Roman fonts are used: 10-point bold for section
                            // captions, 10-point for body text, 12-point for the headings and
                            // 8-point for the payment note.
                            iTextSharp.text.Font fontStandardBold = iTextSharp.text.FontFactory.GetFont("Times New Roman", 10, iTextSharp.text.Font.BOLD);
                            iTextSharp.text.Font fontStandard = iTextSharp.text.FontFactory.GetFont("Times New Roman", 10);
                            iTextSharp.text.Font fontStandard2 = iTextSharp.text.FontFactory.GetFont("Times New Roman", 12);
                            iTextSharp.text.Font fontStandardn = iTextSharp.text.FontFactory.GetFont("Times New Roman", 8);

                            Paragraph paragraphControlno = new Paragraph("Control Number : " + invoiceservice.Control_No, fontStandard);
                            paragraphControlno.Alignment = Element.ALIGN_RIGHT;
                            paragraphControlno.SpacingAfter = 5;

                            Paragraph paragraphInvoiceno = new Paragraph("Invoice No." + invoiceservice.SNO, fontStandard);
                            paragraphInvoiceno.Alignment = Element.ALIGN_RIGHT;
                            paragraphInvoiceno.SpacingAfter = 5;

                            Paragraph paragraph1 = new Paragraph("Abnormal Load Permit Invoice", fontStandard2);
                            paragraph1.Alignment = Element.ALIGN_CENTER;
                            paragraph1.SpacingAfter = 5;

                            Paragraph thParagraph = new Paragraph("THE STATE OF NORTHVALE", fontStandard2);
                            thParagraph.Alignment = Element.ALIGN_CENTER;
                            thParagraph.SpacingAfter = 3;

                            Paragraph motcParagraph = new Paragraph("DEPARTMENT FOR ROADS AND HAULAGE", fontStandard2);
                            motcParagraph.Alignment = Element.ALIGN_CENTER;
                            motcParagraph.SpacingAfter = 15;

                            // The header image is loaded from coarm.JPG in the FilePath folder and
                            // printed at half size. If the file is missing, GetInstance throws
                            // into the catch below.
                            iTextSharp.text.Image jpeg = iTextSharp.text.Image.GetInstance(imagePath);
                            jpeg.ScalePercent(50.0f);
                            jpeg.SpacingAfter = 5;
                            jpeg.Alignment = Element.ALIGN_CENTER;

                            // The order of these Add calls sets the order on the page, which
                            // differs from the order the elements were created in: the two heading
                            // lines, the image, the title, then the control and invoice numbers on
                            // the right.
                            doc.Add(thParagraph);
                            doc.Add(motcParagraph);
                            doc.Add(jpeg);
                            doc.Add(paragraph1);
                            doc.Add(paragraphControlno);
                            doc.Add(paragraphInvoiceno);


                            // The column widths are relative. Over the full page width, {5, 95}
                            // leaves a blank 5% column as an indent before the application
                            // details.
                            PdfPTable tableHead = new PdfPTable(2);
                            tableHead.WidthPercentage = 100;
                            int[] widthsHead = new int[] { 5, 95 };
                            tableHead.SetWidths(widthsHead);

                            PdfPCell cellIHead = new PdfPCell();
                            // White borders hide the cell edges on a white page, so the tables act
                            // only as a layout grid.
                            cellIHead.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIHead.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            

                            PdfPCell cellIHead2 = new PdfPCell();
                            cellIHead2.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIHead2.AddElement(new Paragraph("Application No : " + invoiceservice.Permit_Application_No, fontStandard));
                            cellIHead2.AddElement(new Paragraph("Application Date : " + invoiceservice.Submit_Date.ToString("dd/MM/yyyy"), fontStandard));
                            cellIHead2.AddElement(new Paragraph("Invoice Expiry Date : " + invoiceservice.Expired_Date.ToString("dd/MM/yyyy"), fontStandard));
                            cellIHead2.AddElement(new Paragraph("", fontStandard));
                            cellIHead2.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            tableHead.AddCell(cellIHead);
                            tableHead.AddCell(cellIHead2);

                            tableHead.SpacingAfter = 15;
                            doc.Add(tableHead);



                            // A four-column grid with widths 5, 15, 60 and 20. An empty indent
                            // cell comes first, then the captions, the values, and an empty cell
                            // that fills the rest of the row.
                            PdfPTable table = new PdfPTable(4);
                            table.WidthPercentage = 100;

                            int[] widths = new int[] { 5, 15, 60, 20 };

                            table.SetWidths(widths);

                            PdfPCell cellI = new PdfPCell();
                            cellI.BorderColor = iTextSharp.text.BaseColor.White;
                            cellI.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            PdfPCell cellII = new PdfPCell();
                            cellII.BorderColor = iTextSharp.text.BaseColor.White;
                            cellII.AddElement(new Paragraph("M/S in Form:", fontStandardBold));
                            cellII.AddElement(new Paragraph("P.O. Box:", fontStandard));
                            
                            // The caption column and the value column must keep the same number of
                            // lines so each caption sits beside its value. The optional PO box and
                            // city lines are added to both under the same conditions.
                            if (!string.IsNullOrEmpty(Regs.Pobox))
                            {
                                cellII.AddElement(new Paragraph("Zip/Postal Code:", fontStandard));
                            }
                            if (!string.IsNullOrEmpty(Regs.City))
                            {
                                cellII.AddElement(new Paragraph("City:", fontStandard));
                            }
                            cellII.AddElement(new Paragraph("Country:", fontStandard));
                            cellII.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellIII = new PdfPCell();
                            cellIII.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIII.AddElement(new Paragraph(strName, fontStandard));
                            cellIII.AddElement(new Paragraph(Regs.Address1, fontStandard));

                            if (!string.IsNullOrEmpty(Regs.Pobox))
                            {
                                cellIII.AddElement(new Paragraph(Regs.Pobox, fontStandard));
                            }
                            if (!string.IsNullOrEmpty(Regs.City))
                            {
                                cellIII.AddElement(new Paragraph(Regs.City, fontStandard));
                            }
                            cellIII.AddElement(new Paragraph(Regs.Country, fontStandard));
                            cellIII.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellIV = new PdfPCell();
                            cellIV.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIV.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            table.AddCell(cellI);
                            table.AddCell(cellII);
                            table.AddCell(cellIII);
                            table.AddCell(cellIV);

                            table.SpacingAfter = 15;
                            doc.Add(table);


                            // The payment block uses the same layout with a slightly narrower
                            // caption column. It lists the service invoice's permit fee,
                            // surcharge, total, exchange rate and local total.
                            PdfPTable table1 = new PdfPTable(4);
                            table1.WidthPercentage = 100;

                            int[] widths1 = new int[] { 5, 13, 62, 20 };

                            table1.SetWidths(widths1);

                            PdfPCell cellI1 = new PdfPCell();
                            cellI1.BorderColor = iTextSharp.text.BaseColor.White;
                            cellI1.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            PdfPCell cellII1 = new PdfPCell();
                            cellII1.BorderColor = iTextSharp.text.BaseColor.White;
                            cellII1.AddElement(new Paragraph("Kindly Pay:-", fontStandardBold));
                            cellII1.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellIII1 = new PdfPCell();
                            cellIII1.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIII1.AddElement(new Paragraph());
                            cellIII1.AddElement(new Paragraph("Permit fee = " + invoiceservice.Permit_Fee + " USD ", fontStandard));
                            cellIII1.AddElement(new Paragraph("Surcharge = " + invoiceservice.Surcharge_Fee + " USD ", fontStandard));
                            cellIII1.AddElement(new Paragraph("Total fee = " + invoiceservice.Total_Fee + " USD ", fontStandard));
                            cellIII1.AddElement(new Paragraph("One USD = " + invoiceservice.BOT + " Tshs as on Date " + invoiceservice.Exchange_Date.ToString("dd/MM/yyyy"), fontStandard));
                            cellIII1.AddElement(new Paragraph("Total fee in Tshs  " + Total_fee, fontStandard));
                            cellIII1.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellIV1 = new PdfPCell();
                            cellIV1.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIV1.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            table1.AddCell(cellI1);
                            table1.AddCell(cellII1);
                            table1.AddCell(cellIII1);
                            table1.AddCell(cellIV1);

                            table1.SpacingAfter = 15;
                            doc.Add(table1);



                            // The details block lists the joined vehicle numbers, the GVM in
                            // kilograms from the weight ticket, and the permit's route from, to
                            // and via.
                            PdfPTable table2 = new PdfPTable(4);
                            table2.WidthPercentage = 100;

                            int[] widths2 = new int[] { 5, 13, 77, 5 };

                            table2.SetWidths(widths2);

                            PdfPCell cellI2 = new PdfPCell();
                            cellI2.BorderColor = iTextSharp.text.BaseColor.White;
                            cellI2.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            PdfPCell cellII2 = new PdfPCell();
                            cellII2.BorderColor = iTextSharp.text.BaseColor.White;
                            cellII2.AddElement(new Paragraph("Details:", fontStandardBold));
                            cellII2.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellIII2 = new PdfPCell();
                            cellIII2.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIII2.AddElement(new Paragraph());
                            cellIII2.AddElement(new Paragraph("Vehicle Registration No (" + strvehi + ")", fontStandard));
                            cellIII2.AddElement(new Paragraph("Total GVM " + WeightNo.GVM_Actual_Weight + "Kg.", fontStandard));
                            cellIII2.AddElement(new Paragraph("Route From " + newpermit1_trans.Route_From + " to " + newpermit1_trans.Route_To + " via " + newpermit1_trans.Route_Via, fontStandard));
                            cellIII2.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellIV2 = new PdfPCell();
                            cellIV2.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIV2.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            table2.AddCell(cellI2);
                            table2.AddCell(cellII2);
                            table2.AddCell(cellIII2);
                            table2.AddCell(cellIV2);

                            table2.SpacingAfter = 15;
                            doc.Add(table2);


                            // A three-column row with a 90% middle cell for the approval lines.
                            // The outer 5% cells stay empty.
                            PdfPTable table3 = new PdfPTable(3);
                            table3.WidthPercentage = 100;

                            int[] widths3 = new int[] { 5, 90, 5 };

                            table3.SetWidths(widths3);

                            PdfPCell cellI3 = new PdfPCell();
                            cellI3.BorderColor = iTextSharp.text.BaseColor.White;
                            cellI3.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            PdfPCell cellII3 = new PdfPCell();
                            cellII3.BorderColor = iTextSharp.text.BaseColor.White;
                            // The same automatic-approval test as on the page decides whether the
                            // approver's name and "DSE" are printed or "Automatic Invoice" twice.
                            if (addComments.GetFullName_Automatic("Approved for Payment", pID))
                            {
                                cellII3.AddElement(new Paragraph("Approved  By : Automatic Invoice", fontStandard));
                                cellII3.AddElement(new Paragraph("Designation   : Automatic Invoice", fontStandard));
                            }
                            else
                            {
                                cellII3.AddElement(new Paragraph("Approved  By : " + user.Full_Name, fontStandard));
                                cellII3.AddElement(new Paragraph("Designation   : DSE", fontStandard));
                            }
                            
                            // The date is the server's current date at the time the file is built.
                            // Because the file is saved and reused, later downloads keep the first
                            // date.
                            cellII3.AddElement(new Paragraph("Date              : " + DateTime.Now.ToString("dd/MM/yyyy"), fontStandard));
                            cellII3.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellIII3 = new PdfPCell();
                            cellIII3.BorderColor = iTextSharp.text.BaseColor.White;
                            cellIII3.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            table3.AddCell(cellI3);
                            table3.AddCell(cellII3);
                            table3.AddCell(cellIII3);

                            table3.SpacingAfter = 15;
                            doc.Add(table3);

                            // The closing note uses the 8-point font, and its 50-point spacing
                            // after the table pushes the footer line further down the page.
                            PdfPTable table4 = new PdfPTable(3);
                            table4.WidthPercentage = 100;

                            int[] widths4 = new int[] { 5, 90, 5 };

                            table4.SetWidths(widths4);

                            PdfPCell cellI4 = new PdfPCell();
                            cellI4.BorderColor = iTextSharp.text.BaseColor.White;
                            cellI4.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            PdfPCell cellII4 = new PdfPCell();
                            cellII4.BorderColor = iTextSharp.text.BaseColor.White;
                            cellII4.AddElement(new Paragraph("Kindly Make payments through Bank(NMB/CRDB), VISA/MASTERCARD or Mobile (AirtelMoney / HaloPesa / M-Pesa / TigoPesa / TPesa) by selecting \"Government Payments\". Use provided Payment Control Number as your payment reference.\u00A0",fontStandardn));
                            cellII4.AddElement(new Paragraph("For\u00A0More Information Please contact your Service Provider. ",fontStandardn));
                            cellII4.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cellI5 = new PdfPCell();
                            cellI5.BorderColor = iTextSharp.text.BaseColor.White;
                            cellI5.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                            table4.AddCell(cellI4);
                            table4.AddCell(cellII4);
                            table4.AddCell(cellI5);

                            table4.SpacingAfter = 50;
                            doc.Add(table4);

                            Paragraph paragraph = new Paragraph("", fontStandard);
                            paragraph.Alignment = Element.ALIGN_RIGHT;
                            paragraph.SpacingAfter = 10;

                            Paragraph paragraph14 = new Paragraph("**************** System generated document ****************", fontStandard);
                            paragraph14.Alignment = Element.ALIGN_CENTER;
                            paragraph14.SpacingAfter = 5;



                            doc.Add(paragraph);
                            doc.Add(paragraph14);

                        }
                        catch (Exception ex)
                        {
                            // The message is written to the buffered response. The partial file is
                            // removed so it is neither sent nor kept, and the request ends here.
                            Response.Write(ex.Message);
                            if (doc.IsOpen()) doc.Close();
                            if (System.IO.File.Exists(webFilePath)) System.IO.File.Delete(webFilePath);
                            Response.End();
                        }
                        // Reached only after a successful build, since the catch ends the request.
                        // Closing the document finishes the PDF so the complete file is on disk
                        // before it is sent.
                        doc.Close();
                        // Clearing the buffer discards anything written before. Only the file is
                        // sent.
                        Response.Clear();
                        Response.ContentType = "application/pdf";
                        Response.AddHeader("content-disposition", "attachment;filename=" + strAppNo + ".pdf");
                        Response.TransmitFile(appPath + strAppNo + ".pdf");
                        Response.End();
                    }
                    else
                    {
                        // No permit was found for pID, so the user is returned to the dashboard
                        // instead of getting a file.
                        Response.Redirect("Dashboard.aspx");
                    }
                }
            }
            catch (Exception ex)
            {
               
            }
        }
    }
}
