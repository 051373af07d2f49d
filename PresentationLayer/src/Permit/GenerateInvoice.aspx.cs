/*
 * Sends a permit application's invoice to a signed-in transporter as a PDF attachment, building
 * and saving the PDF the first time it is asked for. Page_Load checks the session, decodes the
 * permit id from the query string and confirms that the permit belongs to the transporter held in
 * Session["TID"]. If a PDF named after the application number already sits in the Invoices folder
 * under the configured FilePath, that file is sent unchanged. Otherwise the permit, transporter,
 * approver and invoice records are loaded through the business layer, and iTextSharp lays them out
 * into a new A4 document saved to that same folder and then sent. Redirects and Response.End end
 * the request by raising ThreadAbortException, which the outer handler absorbs without writing an
 * error.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using BusinessLayer.Common;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using iTextSharp.text.html;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System.Net.Mail;
using BusinessLayer.BusinessEntities.Employee;

using System.Configuration;
using Label = System.Web.UI.WebControls.Label; 
using TextBox = System.Web.UI.WebControls.TextBox;
using HyperLink = System.Web.UI.WebControls.HyperLink;
using Image = iTextSharp.text.Image;
#endregion

namespace PresentationLayer.Permit
{
    public partial class GenerateInvoice : System.Web.UI.Page
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        #region "Page Load"
        /// <summary>
        /// Permit id from the query string; it stays 0 when the pID parameter is absent, and every
        /// lookup below then runs with 0.
        /// </summary>
        public Int64 pID = 0;
        /// <summary>
        /// Read from the AppSettings section of web.config each time a page object is constructed;
        /// if the FilePath key is absent, ToString on null throws before Page_Load runs. Both the
        /// invoice PDFs and the header image are found beneath this folder.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            #region "Session"
            // No Contact in session means no signed-in user; Response.Redirect ends the request
            // here, so nothing below runs for anonymous callers.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            #endregion
            #region "Query String"
            try
            {
                if (!(string.IsNullOrEmpty(Request.QueryString["pID"])))
                {
                    // The value is decoded with Utility.DecodeFrom64 and then converted to Int32;
                    // any failure in decoding or conversion lands in the catch and sends the user
                    // to the dashboard.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            #endregion

            BusinessLayer.BusinessEntities.Transporter.Registration objT1 = new Registration();
            // Runs on every request, postbacks included, before the first-load check.
            // Session["TID"] must hold a number: a null or non-numeric value throws here, outside
            // any handler on this page.
            objT1.Transporter_ID = int.Parse(Session["TID"].ToString());
            objT1.UpdateTime(objT1);

            if (!Page.IsPostBack)
            {
                // Goes through the typed Master property declared at the end of the class to show
                // the contact in the master page.
                this.Master.lbl_User = Session["Contact"].ToString();
                try
                {
                    NewPermit objP1 = new NewPermit();
                    // The application number fetched here names the cached PDF and is the key for
                    // the invoice, weight ticket, registration and payment lookups below.
                    NewPermit objP2 = objP1.GetAppNo(int.Parse(pID.ToString()));
                    string AppNo = objP2.Permit_Application_No;
                    NewPermit objOwner = objP1.GePDetails(pID);
                    // Ownership check: the permit must exist and its Transporter_ID must equal the
                    // session's TID, both compared as Int64, or the caller goes back to the
                    // dashboard. The redirect throws ThreadAbortException; the catch for it at the
                    // bottom is empty, and the runtime raises it again after that block, so the
                    // request still stops.
                    if (objOwner == null || Convert.ToInt64(objOwner.Transporter_ID) != Convert.ToInt64(Session["TID"].ToString()))
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    string filepath = f_Path + "/Invoices/";

                    // For application number "X" the file is FilePath/Invoices/X.pdf, the same
                    // place the generator below writes to.
                    string pdfPath = filepath + AppNo + ".pdf";
                    
                    // An existing invoice file is sent as it is, so everything printed in it,
                    // including the date line, stays as it was when the file was first generated.
                    if (System.IO.File.Exists(pdfPath))
                    {
                        // Clear drops any page markup already buffered, so the response carries
                        // only the PDF bytes; the attachment header makes the browser download it
                        // under the application number.
                        Response.Clear();
                        Response.ContentType = "application/pdf";
                        Response.AddHeader("content-disposition", "attachment;filename=" + AppNo + ".pdf");
                        Response.TransmitFile(filepath + AppNo + ".pdf");
                        // Ends the request with ThreadAbortException, caught by the empty handler
                        // at the bottom of the outer try.
                        Response.End();
                    }
                    else
                    {
                        NewPermit objNP1 = new NewPermit();
                        objNP1.GePDetails(pID);
                        WeightTicketAxel objWTA = new WeightTicketAxel();
                        WeightTicketGVM objWTGVM = new WeightTicketGVM();
                        AddComments objAC = new AddComments();
                        UserDetails objDsignation = new UserDetails();
                        ApplicationStatus objAS = new ApplicationStatus();
                        Invoice objI = new Invoice();
                        PermitDays objDays = new PermitDays();
                        VehicleRegistration objVReg = new VehicleRegistration();
                        EVRegistration objEVReg = new EVRegistration();
                        Surcharge objSurcharge = new Surcharge();
                        Payment objPay = new Payment();
                        Cargo objCargo = new Cargo();
                        DollarConversion objDC = new DollarConversion();
                        InvoiceDays objInvDays = new InvoiceDays();
                        Registration objReg = new Registration();
                        BusinessLayer.BusinessEntities.Transporter.Permit objP = new BusinessLayer.BusinessEntities.Transporter.Permit();
                        // objNP is the permit record that supplies the route fields printed in the
                        // details block.
                        NewPermit objNP = objP1.GePDetails(pID);

                        // Transporter record of the permit's owner; its name and address fill the
                        // billing block of the invoice.
                        Registration objReg1 = objReg.GetRegDetails(objNP.Transporter_ID);
                        string TransporterName = "";
                        string RegNos = "";
                        string EVRegNos = "";

                        if (objNP != null)
                        {
                            // Falls back to the contact person when no company name is stored.
                            if (!string.IsNullOrEmpty(objReg1.Transporter_Name))
                            TransporterName = objReg1.Transporter_Name;
                            else
                            TransporterName = objReg1.Contact_Person;
                            string Add2 = "";

                            if ((!(string.IsNullOrEmpty(objReg1.Address2))))
                            {
                                Add2 = ", " + objReg1.Address2;
                            }

                            PermitDays objPD1 = objDays.GetVDays();
                            string VDays = "";
                            if (objPD1 != null)
                            {
                                VDays = objPD1.Valid_Days.ToString();
                            }
                            string NoP = "";
                            NoP = objNP.No_Polices.ToString();
                            string NoV = "";
                            NoV = objNP.No_Vehicles.ToString();
                            // Approver lookup: the comment recorded with status "Approved for
                            // Payment" for this permit is tried first, then a comment for "DSE".
                            // The employee behind the result signs the invoice unless the approval
                            // was automatic.
                            AddComments objI1 = objAC.GetFullName_New("Approved for Payment", pID);
                            if (objI1 == null)
                            {
                                objI1 = objAC.GetFullName("DSE", int.Parse(pID.ToString()));
                            }
                            // objI1 must be non-null at this point; if both lookups return null,
                            // reading Emp_Detail_ID throws and the outer handler writes the
                            // message instead of a PDF.
                            UserDetails objU1 = objDsignation.GetEmpDetails(objI1.Emp_Detail_ID);
                            objP.GetPDetails(AppNo);
                            Invoice objIn = objI.GetIDetails(AppNo);
                            Invoice objIE = objI.GetIEDate(AppNo);
                            Surcharge objSur = objSurcharge.getSurcharge();
                            string surcharge_u = "";
                            if (objSur != null)
                            {
                                surcharge_u = objSur.S_Surcharge.ToString();
                            }
                            string VehNo1 = "";
                            if (!string.IsNullOrEmpty(objNP.Escort_Veh_No1))
                            {
                                VehNo1 = objNP.Escort_Veh_No1;
                            }
                            string VehNo2 = "";
                            if (!string.IsNullOrEmpty(objNP.Escort_Veh_No2))
                            {
                                VehNo2 = objNP.Escort_Veh_No2;
                            }
                            // Vehicle registrations are joined with ", ", e.g. "T1", "T2", "T3"
                            // become "T1, T2, T3"; the first item starts the string, so there is
                            // no leading separator. A null list leaves RegNos empty and the
                            // invoice prints "Vehicle Registration No ()".
                            List<VehicleRegistration> objReg1List = objVReg.GetReg(AppNo);
                            if (objReg1List != null)
                            {
                                foreach (VehicleRegistration objR1 in objReg1List)
                                {
                                    if (string.IsNullOrEmpty(RegNos))
                                    {
                                        RegNos = objR1.Registration_No;

                                    }
                                    else
                                    {
                                        RegNos = RegNos + ", " + objR1.Registration_No;
                                    }
                                }
                            }

                            // Escort vehicle registrations are joined the same way into EVRegNos.
                            List<EVRegistration> objEVReg1List = objEVReg.GetEReg(AppNo);
                            if (objEVReg1List != null)
                            {
                                foreach (EVRegistration objR1 in objEVReg1List)
                                {
                                    if (string.IsNullOrEmpty(EVRegNos))
                                    {
                                        EVRegNos = objR1.Registration_No;

                                    }
                                    else
                                    {
                                        EVRegNos = EVRegNos + ", " + objR1.Registration_No;
                                    }
                                }
                            }
                            WeightTicketGVM objPF1 = objWTGVM.GetPFee();
                            string PFee = Convert.ToString(objPF1.Permit_Fee);
                            // The weight ticket for this application supplies the serial number
                            // for the axle surcharge lookup and the GVM_Actual_Weight printed in
                            // the details block.
                            WeightTicketGVM objWTGVM1 = objWTGVM.GetWeightNo(AppNo);
                            Int64 WTSNo = objWTGVM1.Weight_Ticket_SNo;
                            WeightTicketAxel objWA1 = objWTA.GetTotalSurcharge(WTSNo);
                            // GetDFHS returns the permit's PDays and PSurcharge keys, which select
                            // the matching valid-days and surcharge rows.
                            WeightTicketGVM objDFHS = objWTGVM.GetDFHS(AppNo);
                            PermitDays objDays1 = objDays.EditDays(objDFHS.PDays);
                            // Chained assignment: both strings become "" and are set together
                            // again when a days row is found.
                            string time = VDays = "";
                            if (objDays1 != null)
                            {
                                time = VDays = objDays1.Valid_Days.ToString();
                            }
                            Surcharge objSurcharge1 = objSurcharge.EditSurcharge(objDFHS.PSurcharge);
                            string time_u = "";
                            if (objSurcharge1 != null)
                            {
                                time_u = objSurcharge1.S_Surcharge.ToString();
                            }
                            Cargo objCC1 = objCargo.EditCargo(objNP.Cargo_Name);
                            string cargo = "";
                            if (objCC1 != null)
                            {
                                cargo = objCC1.Cargo_Name.ToString();

                            }
                            DollarConversion objDC1 = objDC.GetLatestConversion();
                            Payment objPayment = objPay.GetDC(AppNo);
                            double ExpRate = 0;
                            if (objPayment != null)
                            {
                                ExpRate = (double)objPayment.BOT;
                            }
                            else if (objDC1 != null)
                            {
                                ExpRate = double.Parse(objDC1.Spot_Selling) / 100;
                            }
                            Payment objPayment1 = objPay.GetPAppDetails(AppNo);
                            string AppDate = "";
                            if (objPayment1 != null)
                            {
                                AppDate = objPayment1.Amount.ToString();
                            }
                            // objI1_Service is the source of every figure and date printed on the
                            // invoice: control number, invoice number, fees, exchange rate and
                            // dates. A null result makes the first property read below throw.
                            Invoice objI1_Service = objI.GetIDetails_Service(AppNo);
                            WeightTicketAxel objW = objWTA.GetSurchargeRate();
                            Int64 Rate = objW.Surcharge_Rate;
                            long Fee = objPF1.Permit_Fee;
                            decimal Surcharge = objWA1.Axel_GVM_Surcharge;
                            Surcharge = Surcharge * Rate;

                            objP.Permit_Application_No = objNP.Permit_Application_No;
                            objP.GetPermitFees();

                            long TFeeUSD = 0;
                            decimal SurchargeUSD = 0;
                            TFeeUSD = objI1_Service.Permit_Fee;
                            SurchargeUSD = objI1_Service.Surcharge_Fee;
                            decimal TotalFeeUSD = TFeeUSD + SurchargeUSD;

                            long TotalFeeTShs = objI1_Service.Total_Fee_Local;
                            // "n0" groups digits with no decimal places, e.g. 2345678 prints as
                            // "2,345,678" under an English culture; the separator follows the
                            // server's current culture.
                            string display = string.Format("{0:n0}", TotalFeeTShs);

                            // A4 page with 20-point margins on all four sides; nothing is written
                            // until the writer is attached and the document opened.
                            Document pdfDoc = new Document(PageSize.A4, 20f, 20f, 20f, 20f);
                            {

                                #region "Invoice"
                                // Declared outside the try so the catch can close the stream
                                // before deleting the half-written file.
                                System.IO.FileStream fs = null;
                                try
                                {

                                    // The file is written under the application number held on the
                                    // invoice record, while the existence check and the final
                                    // TransmitFile use AppNo; the two must match for the new file
                                    // to be found and served.
                                    string Invoice = f_Path + "/Invoices/" + objI1_Service.Permit_Application_No + ".pdf";
                                    string img = f_Path + "/coarm.JPG";
                                    // FileMode.Create overwrites any file already at that path.
                                    fs = new System.IO.FileStream(Invoice, FileMode.Create);
                                    // The writer has to be attached before Open, and Open must
                                    // come before any Add, or iTextSharp raises an error.
                                    PdfWriter.GetInstance(pdfDoc, fs);

                                    pdfDoc.Open();
                                    Font boldfont = FontFactory.GetFont("Times New Roman", 10, Font.BOLD);
                                    Font normalfont = FontFactory.GetFont("Times New Roman", 10);
                                    Font headerfont = FontFactory.GetFont("Times New Roman", 12);
                                    Font smallfont = FontFactory.GetFont("Times New Roman", 8);

                                    // These three paragraphs are built here but added after the
                                    // header image, so the add order below, not the creation
                                    // order, fixes their place on the page.
                                    Paragraph para9 = new Paragraph("Control Number : " + objI1_Service.Control_No, normalfont);
                                    para9.Alignment = Element.ALIGN_RIGHT;
                                    para9.SpacingAfter = 5f;

                                    Paragraph para10 = new Paragraph("Invoice No." + objI1_Service.SNO, normalfont);
                                    para10.Alignment = Element.ALIGN_RIGHT;
                                    para10.SpacingAfter = 5f;

                                    Paragraph para11 = new Paragraph("Abnormal Load Permit Invoice", headerfont);
                                    para11.Alignment = Element.ALIGN_CENTER;
                                    para11.SpacingAfter = 5f;
                                    #region header
                                    Paragraph para14 = new Paragraph("THE UNITED REPUBLIC OF TANZANIA", headerfont);
                                    para14.Alignment = Element.ALIGN_CENTER;
                                    para14.SpacingAfter = 3f;
                                    Paragraph para15 = new Paragraph("MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION", headerfont);
                                    para15.Alignment = Element.ALIGN_CENTER;
                                    para15.SpacingAfter = 15f;
                                    // The crest image is loaded from FilePath; if the file is
                                    // absent, GetInstance throws and the catch removes the partial
                                    // PDF.
                                    Image image = Image.GetInstance(img);
                                    // Scales both axes to half size.
                                    image.ScalePercent(50f, 50f);
                                    image.SpacingAfter = 5f;
                                    image.Alignment = Element.ALIGN_CENTER;
                                    // Page order: two heading lines, the image, the title, then
                                    // the control number and invoice number aligned right.
                                    pdfDoc.Add(para14);
                                    pdfDoc.Add(para15);
                                    pdfDoc.Add(image);
                                    pdfDoc.Add(para11);
                                    pdfDoc.Add(para9);
                                    pdfDoc.Add(para10);

                                    #endregion

                                    // Widths are relative: 5 and 95 give a narrow empty indent
                                    // column and a wide text column. White borders hide the cell
                                    // lines on a white page, so the tables serve only as layout
                                    // grids.
                                    PdfPTable table1 = new PdfPTable(2);
                                    table1.WidthPercentage = 100;
                                    int[] width1 = new int[] { 5, 95 };
                                    table1.SetWidths(width1);
                                    PdfPCell cell1 = new PdfPCell();
                                    cell1.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell1.VerticalAlignment = PdfPCell.ALIGN_CENTER;
                                    PdfPCell cell2 = new PdfPCell();
                                    cell2.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell2.AddElement(new Paragraph("Application No : " + objI1_Service.Permit_Application_No, normalfont));
                                    // Dates print day first, as dd/MM/yyyy.
                                    cell2.AddElement(new Paragraph("Application Date : " + objI1_Service.Submit_Date.ToString("dd/MM/yyyy"), normalfont));
                                    cell2.AddElement(new Paragraph("Invoice Expiry Date : " + objI1_Service.Expired_Date.ToString("dd/MM/yyyy"), normalfont));
                                    cell2.AddElement(new Paragraph("", normalfont));
                                    cell2.VerticalAlignment = Element.ALIGN_LEFT;
                                    table1.AddCell(cell1);
                                    table1.AddCell(cell2);
                                    table1.SpacingAfter = 15f;
                                    pdfDoc.Add(table1);

                                    // Four columns weighted 5/15/60/20: an empty indent, the
                                    // labels, the values and an empty right margin.
                                    PdfPTable table2 = new PdfPTable(4);
                                    table2.WidthPercentage = 100;
                                    int[] width2 = new int[] { 5, 15, 60, 20 };
                                    table2.SetWidths(width2);
                                    PdfPCell cell21 = new PdfPCell();
                                    cell21.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell21.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                    PdfPCell cell22 = new PdfPCell();
                                    cell22.BorderColor = iTextSharp.text.BaseColor.White;
                                    // Labels here and values in cell23 are paired by position, so
                                    // the Pobox and City conditions must match in both cells or
                                    // labels and values drift out of line. The "P.O. Box:" label
                                    // sits beside Address1, and "Zip/Postal Code:" beside Pobox.
                                    cell22.AddElement(new Paragraph("M/S in Form:", boldfont));
                                    cell22.AddElement(new Paragraph("P.O. Box:", normalfont));
                                    if (!string.IsNullOrEmpty(objReg1.Pobox))
                                    {
                                        cell22.AddElement(new Paragraph("Zip/Postal Code:", normalfont));
                                    }
                                    if (!string.IsNullOrEmpty(objReg1.City))
                                    {
                                        cell22.AddElement(new Paragraph("City:", normalfont));
                                    }
                                    cell22.AddElement(new Paragraph("Country:", normalfont));
                                    cell22.VerticalAlignment = Element.ALIGN_LEFT;


                                    PdfPCell cell23 = new PdfPCell();
                                    cell23.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell23.AddElement(new Paragraph(TransporterName, normalfont));
                                    cell23.AddElement(new Paragraph(objReg1.Address1, normalfont));
                                    if (!string.IsNullOrEmpty(objReg1.Pobox))
                                    {
                                        cell23.AddElement(new Paragraph(objReg1.Pobox, normalfont));
                                    }
                                    if (!string.IsNullOrEmpty(objReg1.City))
                                    {
                                        cell23.AddElement(new Paragraph(objReg1.City, normalfont));
                                    }
                                    cell23.AddElement(new Paragraph(objReg1.Country, normalfont));
                                    cell23.VerticalAlignment = Element.ALIGN_LEFT;

                                    PdfPCell cell24 = new PdfPCell();
                                    cell24.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell24.VerticalAlignment = Element.ALIGN_LEFT;

                                    // PdfPTable fills rows left to right, so each group of AddCell
                                    // calls has to match the column count to make one full row.
                                    table2.AddCell(cell21);
                                    table2.AddCell(cell22);
                                    table2.AddCell(cell23);
                                    table2.AddCell(cell24);

                                    table2.SpacingAfter = 15f;
                                    pdfDoc.Add(table2);

                                    PdfPTable table3 = new PdfPTable(4);
                                    table3.WidthPercentage = 100;
                                    // Same layout as the billing block, but with weights
                                    // 5/13/62/20, so the label column is slightly narrower.
                                    int[] width3 = new int[] { 5, 13, 62, 20 };
                                    table3.SetWidths(width3);
                                    PdfPCell cell31 = new PdfPCell();
                                    cell31.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell31.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                    PdfPCell cell32 = new PdfPCell();
                                    cell32.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell32.AddElement(new Paragraph("Kindly Pay:-", boldfont));
                                    cell32.VerticalAlignment = Element.ALIGN_LEFT;

                                    PdfPCell cell33 = new PdfPCell();
                                    cell33.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell33.AddElement(new Paragraph());
                                    // Fee lines print the stored invoice values by plain
                                    // concatenation, with no rounding or digit grouping; only the
                                    // Tshs total uses the formatted display string.
                                    cell33.AddElement(new Paragraph("Permit fee = " + objI1_Service.Permit_Fee + " USD ", normalfont));
                                    cell33.AddElement(new Paragraph("Surcharge = " + objI1_Service.Surcharge_Fee + " USD ", normalfont));
                                    cell33.AddElement(new Paragraph("Total fee = " + objI1_Service.Total_Fee + " USD ", normalfont));
                                    // The exchange rate and its date come from the same invoice
                                    // record as the fees.
                                    cell33.AddElement(new Paragraph("One USD = " + objI1_Service.BOT + " Tshs as on Date " + objI1_Service.Exchange_Date.ToString("dd/MM/yyyy"), normalfont));
                                    cell33.AddElement(new Paragraph("Total fee in Tshs  " + display, normalfont));
                                    cell33.VerticalAlignment = Element.ALIGN_LEFT;

                                    PdfPCell cell34 = new PdfPCell();
                                    cell34.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell34.VerticalAlignment = Element.ALIGN_LEFT;

                                    table3.AddCell(cell31);
                                    table3.AddCell(cell32);
                                    table3.AddCell(cell33);
                                    table3.AddCell(cell34);

                                    table3.SpacingAfter = 15f;
                                    pdfDoc.Add(table3);

                                    PdfPTable table4 = new PdfPTable(4);
                                    table4.WidthPercentage = 100;
                                    // Weights 5/13/77/5 widen the text column for the long route
                                    // line.
                                    int[] width4 = new int[] { 5, 13, 77, 5 };
                                    table4.SetWidths(width4);
                                    PdfPCell cell41 = new PdfPCell();
                                    cell41.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell41.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                    PdfPCell cell42 = new PdfPCell();
                                    cell42.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell42.AddElement(new Paragraph("Details:", boldfont));
                                    cell42.VerticalAlignment = Element.ALIGN_LEFT;

                                    PdfPCell cell43 = new PdfPCell();
                                    cell43.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell43.AddElement(new Paragraph());
                                    // RegNos is the comma-joined list built earlier.
                                    cell43.AddElement(new Paragraph("Vehicle Registration No (" + RegNos + ")", normalfont));
                                    
                                    cell43.AddElement(new Paragraph("Total GVM " + objWTGVM1.GVM_Actual_Weight + "Kg.", normalfont));
                                    // Route line, e.g. "A", "B" and "C" print as "Route From A to
                                    // B via C".
                                    cell43.AddElement(new Paragraph("Route From " + objNP.Route_From + " to " + objNP.Route_To + " via " + objNP.Route_Via, normalfont));
                                    cell43.VerticalAlignment = Element.ALIGN_LEFT;

                                    PdfPCell cell44 = new PdfPCell();
                                    cell44.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell44.VerticalAlignment = PdfPCell.ALIGN_CENTER;


                                    table4.AddCell(cell41);
                                    table4.AddCell(cell42);
                                    table4.AddCell(cell43);
                                    table4.AddCell(cell44);

                                    table4.SpacingAfter = 15f;
                                    pdfDoc.Add(table4);

                                    PdfPTable table6 = new PdfPTable(3);
                                    table6.WidthPercentage = 100;
                                    int[] width6 = new int[] { 5, 90, 5 };
                                    table6.SetWidths(width6);
                                    PdfPCell cell61 = new PdfPCell();
                                    cell61.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell61.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                    PdfPCell cell62 = new PdfPCell();
                                    cell62.BorderColor = iTextSharp.text.BaseColor.White;
                                    // When the approval was recorded as automatic, both signature
                                    // lines say so; otherwise the approver found earlier is named,
                                    // with a fixed "DSE" designation.
                                    if (objAC.GetFullName_Automatic("Approved for Payment", pID) == true)
                                    {
                                        cell62.AddElement(new Paragraph("Approved  By : Automatic Invoice", normalfont));
                                        cell62.AddElement(new Paragraph("Designation   : Automatic Invoice", normalfont));
                                    }
                                    else
                                    {
                                        cell62.AddElement(new Paragraph("Approved  By : " + objU1.Full_Name, normalfont));
                                        cell62.AddElement(new Paragraph("Designation   : DSE", normalfont));
                                    }

                                    // The server's current date, not a stored one; because the
                                    // saved file is reused, later downloads keep the date of first
                                    // generation.
                                    cell62.AddElement(new Paragraph("Date              : " + DateTime.Now.ToString("dd/MM/yyyy"), normalfont));
                                    cell62.VerticalAlignment = Element.ALIGN_LEFT;

                                    PdfPCell cell63 = new PdfPCell();
                                    cell63.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell63.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                    table6.AddCell(cell61);
                                    table6.AddCell(cell62);
                                    table6.AddCell(cell63);

                                    table6.SpacingAfter = 15f;
                                    pdfDoc.Add(table6);

                                    PdfPTable table7 = new PdfPTable(3);
                                    table7.WidthPercentage = 100;
                                    int[] width7 = new int[] { 5, 90, 5 };
                                    table7.SetWidths(width7);
                                    PdfPCell cell71 = new PdfPCell();
                                    cell71.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell71.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                    PdfPCell cell72 = new PdfPCell();
                                    cell72.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell72.AddElement(new Paragraph("Kindly Make payments through Bank(NMB/CRDB), VISA/MASTERCARD or Mobile (AirtelMoney / HaloPesa / M-Pesa / TigoPesa / TPesa) by selecting \"Government Payments\". Use provided Payment Control Number as your payment reference.\u00A0", smallfont));
                                    cell72.AddElement(new Paragraph("For\u00A0More Information Please contact your Service Provider. ", smallfont));
                                    cell72.VerticalAlignment = Element.ALIGN_LEFT;

                                    PdfPCell cell73 = new PdfPCell();
                                    cell73.BorderColor = iTextSharp.text.BaseColor.White;
                                    cell73.VerticalAlignment = PdfPCell.ALIGN_CENTER;

                                    table7.AddCell(cell71);
                                    table7.AddCell(cell72);
                                    table7.AddCell(cell73);

                                    // Extra space before the footer line.
                                    table7.SpacingAfter = 50f;
                                    pdfDoc.Add(table7);

                                    // Empty paragraph, used only for its spacing.
                                    Paragraph para13 = new Paragraph("", normalfont);
                                    para13.Alignment = Element.ALIGN_RIGHT;
                                    para13.SpacingAfter = 10f;

                                    Paragraph para14a = new Paragraph("**************** System generated document ****************", normalfont);
                                    para14a.Alignment = Element.ALIGN_CENTER;
                                    para14a.SpacingAfter = 5f;

                                    pdfDoc.Add(para13);
                                    pdfDoc.Add(para14a);
                                }

                                catch (Exception exc)
                                {
                                    // Closing a document after a failed write can itself throw, so
                                    // that error is discarded to keep the cleanup going.
                                    try
                                    {
                                        pdfDoc.Close();
                                    }
                                    catch
                                    {
                                    }
                                    // The stream is closed first so that this process's open
                                    // handle does not block the delete below.
                                    if (fs != null)
                                    {
                                        fs.Close();
                                    }
                                    // Removing the partial file keeps the existence check near the
                                    // start of the page load from serving a broken PDF on the next
                                    // request.
                                    System.IO.File.Delete(f_Path + "/Invoices/" + objI1_Service.Permit_Application_No + ".pdf");
                                    // The error text goes to the browser in place of a PDF and the
                                    // method returns; Response.End is not reached on this path.
                                    Response.Write(exc.Message);
                                    return;
                                }
                                // Closing the document finishes the PDF written to fs, so the file
                                // is complete before it is read back for sending.
                                pdfDoc.Close();
                                Response.Clear();
                                Response.ContentType = "application/pdf";
                                Response.AddHeader("content-disposition", "attachment;filename=" + AppNo + ".pdf");
                                // TransmitFile writes the file to the output without loading it
                                // into memory; the download name comes from AppNo.
                                Response.TransmitFile(f_Path + "/Invoices/" + AppNo + ".pdf");
                                // As in the cached branch, Response.End raises
                                // ThreadAbortException, which the outer handler absorbs.
                                Response.End();
                                #endregion
                            }
                        }



                        else
                        {
                            // Reached when the permit lookup returns null.
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                }
                catch (Exception exc)
                {
                    // Any other failure during lookup or layout shows its message as plain text.
                    // ThreadAbortException from redirects and Response.End is caught just above
                    // with no output, and the runtime raises it again, so those requests still end
                    // normally.
                    Response.Write(exc.Message);
                }

            }
        }
        #endregion

        #region "Page Properties"
        /// <summary>
        /// Hides Page.Master with a typed property so that members of Default1 such as lbl_User can
        /// be used; the cast throws if the page runs under another master type.
        /// </summary>
        public new Default1 Master
        {
            get { return (Default1)base.Master; }
        }
        #endregion
    }
}
