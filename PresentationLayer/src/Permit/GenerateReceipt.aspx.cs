/*
 * Produces a payment receipt PDF for one permit application and sends it to the logged-in
 * transporter as a download. Page_Load checks the session, turns the pID query value into an
 * application id and records the transporter's activity time. On the first load it confirms the
 * permit belongs to the session's TID. Then it either streams a PDF already saved under the
 * configured FilePath's Receipts folder, or builds one with iTextSharp from permit, payment,
 * invoice, weight-ticket and registration records, saves it to that folder and streams it. The
 * saved file doubles as a cache, so the document is finished and closed before TransmitFile reads
 * it.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;

namespace PresentationLayer.Permit
{
    public partial class GenerateReceipt : System.Web.UI.Page
    {
        /// <summary>
        /// Read once per page instance from the FilePath app setting; ToString is called on it
        /// directly, so the setting must exist. The Receipts subfolder under it holds one PDF per
        /// application number, both as the cache checked on load and as the place new receipts are
        /// written.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// Typed access to the master page so Page_Load can set its lbl_User text to the session
        /// contact.
        /// </summary>
        public new Default1 Master
        {
            get { return (Default1)base.Master; }
        }
        /// <summary>
        /// Application id taken from the query string; it stays 0 when no pID is supplied.
        /// </summary>
        public long pID;
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without a Contact in session go back to the start page before anything else
            // runs; later steps also assume Session["TID"] is set.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            try
            {
                // A missing or empty pID skips decoding and leaves pID at 0.
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The query value goes through Utility.DecodeFrom64 and is converted to an int
                    // twice. Any decoding, format or overflow exception is caught below and sends
                    // the user to the dashboard.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            // Records the transporter's activity time on every request, postbacks included,
            // because this runs before the IsPostBack check.
            Registration reg_update = new Registration();
            reg_update.Transporter_ID = int.Parse(Session["TID"].ToString());
            reg_update.UpdateTime(reg_update);
            // The receipt is produced only on the first load, not on postbacks.
            if (!Page.IsPostBack)
            {
                Master.lbl_User = Session["Contact"].ToString();
                try
                {
                    NewPermit np = new NewPermit();
                    // Maps the numeric id to its application number. App is then both the
                    // receipt's file name and the lookup key for the permit, payment, invoice,
                    // vehicle and weight-ticket queries below.
                    NewPermit pm_App_Det = np.GetAppNo(pID);
                    string App = pm_App_Det.Permit_Application_No;
                    NewPermit owner_Det = np.GePDetails(pID);
                    // Ownership check. The permit's Transporter_ID is compared as a string with
                    // the session TID, so another transporter's id, or an id with no permit, is
                    // redirected away.
                    if (owner_Det == null || Convert.ToString(owner_Det.Transporter_ID) != Session["TID"].ToString())
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    // Both the cache lookup and the later streaming use the path FilePath +
                    // "/Receipts/" + App + ".pdf".
                    string temp = f_Path + "/Receipts/";
                    string fname = temp + App + ".pdf";
                    // An existing receipt is streamed as it is and never rebuilt, so later changes
                    // to the underlying records do not show in a receipt that was already saved.
                    if (File.Exists(fname))
                    {
                        Response.Clear();
                        Response.ContentType = "application/pdf";
                        // The attachment disposition makes the browser download the file under the
                        // name App.pdf instead of showing it inline.
                        Response.AddHeader("content-disposition", "attachment;filename=" + App + ".pdf");
                        Response.TransmitFile(temp + App + ".pdf");
                        // Ending the response here stops the page from rendering its markup after
                        // the PDF bytes.
                        Response.End();
                    }
                    else
                    {
                        NewPermit p = new NewPermit();
                        p.GePDetails(pID);

                        // These entity instances are used to call their lookup methods; the
                        // objects those methods return carry the data placed on the receipt.
                        WeightTicketAxel wta = new WeightTicketAxel();
                        WeightTicketGVM wtg = new WeightTicketGVM();
                        AddComments ac = new AddComments();
                        UserDetails ud = new UserDetails();
                        ApplicationStatus ast = new ApplicationStatus();
                        Invoice i = new Invoice();
                        PermitDays pdays = new PermitDays();
                        VehicleRegistration vreg = new VehicleRegistration();
                        EVRegistration evReg = new EVRegistration();
                        Surcharge sur = new Surcharge();
                        Payment pay = new Payment();
                        Cargo cargo = new Cargo();
                        DollarConversion dv = new DollarConversion();
                        Registration tp_reg = new Registration();
                        BusinessLayer.BusinessEntities.Transporter.Permit pr = new BusinessLayer.BusinessEntities.Transporter.Permit();

                        // pd_Det supplies the transporter id, the route fields and the application
                        // number used for the output file name.
                        NewPermit pd_Det = np.GePDetails(pID);

                        // The registration record provides the name and address block printed at
                        // the top of the receipt.
                        Registration reg_Det = tp_reg.GetRegDetails(pd_Det.Transporter_ID);
                        string con_person = "";
                        string ad2 = "", vehLOt = "", vehLOt1 = "";
                        // The printed name prefers Transporter_Name and falls back to
                        // Contact_Person when that is null or empty. For example, an empty
                        // Transporter_Name with Contact_Person "J. Doe" prints "J. Doe".
                        if (reg_Det.Transporter_Name != "" && reg_Det.Transporter_Name != null)
                            con_person = reg_Det.Transporter_Name;
                        else
                            con_person = reg_Det.Contact_Person;
                        if (reg_Det.Address2 != "" && reg_Det.Address2 != null)
                            ad2 = ", " + reg_Det.Address2;
                        PermitDays pm_vdays = pdays.GetVDays();
                        string valid_days = "";
                        if (pm_vdays != null)
                        {
                            valid_days = pm_vdays.Valid_Days.ToString();
                        }
                        string cargo_Type = "", route_From = "", route_To = "", route_Via = "", she_Prem = "", road_Len = "", vf_Days = "", nt_Veh = "";
                        int p_Len = 0;
                        cargo_Type = pd_Det.Cargo_Name.ToString();
                        route_From = pd_Det.Route_From;
                        route_To = pd_Det.Route_To;
                        route_Via = pd_Det.Route_Via;
                        nt_Veh = pd_Det.No_Polices.ToString();
                        vf_Days = pd_Det.No_Vehicles.ToString();

                        // An application number that fails ValidatePermit is redirected before any
                        // fee or payment data is read or any file is written.
                        if (!pr.ValidatePermit(App))
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        BusinessLayer.BusinessEntities.Transporter.Permit pm = pr.GetPDetails(App);
                        // The invoice's SNO is printed as the invoice number.
                        Invoice iv = i.GetIDetails(App);

                        Surcharge pm_Sur = sur.getSurcharge();
                        string sur_fee = "";
                        if (pm_Sur != null)
                        {
                            sur_fee = Convert.ToString(pm_Sur.S_Surcharge);
                        }
                        if (!string.IsNullOrEmpty(pd_Det.Escort_Veh_No1))
                        {
                            string esc1 = pd_Det.Escort_Veh_No1;
                        }
                        if (!string.IsNullOrEmpty(pd_Det.Escort_Veh_No2))
                        {
                            string esc2 = pd_Det.Escort_Veh_No2;
                        }

                        // Vehicle registration numbers are joined with ", " in list order. For
                        // example, rows A1 and B2 give "A1, B2". A null list leaves the text
                        // empty, and the printed line then shows nothing after "Vehicle
                        // Registration No(s)".
                        List<VehicleRegistration> v_det = vreg.GetReg(App);
                        if (v_det != null)
                        {
                            foreach (var item in v_det)
                            {
                                if (String.IsNullOrEmpty(vehLOt))
                                {
                                    vehLOt = item.Registration_No;
                                }
                                else
                                {
                                    vehLOt = vehLOt + ", " + item.Registration_No;
                                }
                            }
                        }
                        // Builds a second comma-joined list from the EV registrations in the same
                        // way.
                        List<EVRegistration> ev_det = evReg.GetEReg(App);
                        if (ev_det != null)
                        {
                            foreach (var item in ev_det)
                            {
                                if (String.IsNullOrEmpty(vehLOt1))
                                {
                                    vehLOt1 = item.Registration_No;
                                }
                                else
                                {
                                    vehLOt1 = vehLOt1 + ", " + item.Registration_No;
                                }
                            }
                        }
                        WeightTicketGVM wtf_Det = wtg.GetPFee();
                        string p_Fee = Convert.ToString(wtf_Det.Permit_Fee);

                        // The weight ticket found by application number gives the
                        // GVM_Actual_Weight printed on the receipt, and its serial number is used
                        // to fetch the axle/GVM surcharge total.
                        WeightTicketGVM w_Det = wtg.GetWeightNo(App);
                        long wT_no = w_Det.Weight_Ticket_SNo;
                        WeightTicketAxel wtf_sur = wta.GetTotalSurcharge(wT_no);
                        string t_fee = Convert.ToString(pm.Surcharge_Fee);
                        decimal p_fee = pm.Permit_Fee;

                        WeightTicketGVM wt_apl = wtg.GetDFHS(App);
                        PermitDays epday = pdays.EditDays(wt_apl.PDays);
                        if (epday != null)
                        {
                            string ed = epday.Valid_Days.ToString();
                        }
                        Surcharge epsur = sur.EditSurcharge(wt_apl.PSurcharge);
                        if (epsur != null)
                        {
                            string ep = epsur.S_Surcharge.ToString();
                        }
                        Cargo ecargo = cargo.EditCargo(pd_Det.Cargo_Name);
                        if (ecargo != null)
                        {
                            string evc = ecargo.Cargo_Name.ToString();
                        }
                        // The exchange rate cv1 comes from the payment's BOT value when a payment
                        // conversion record exists. Otherwise it comes from the latest
                        // conversion's Spot_Selling, parsed and divided by 100; for example,
                        // "230000" becomes 2300. With neither record, cv1 stays 0 and every
                        // converted amount that uses it prints as 0.
                        DollarConversion edv = dv.GetLatestConversion();
                        Payment pt = pay.GetDC(App);

                        double cv1 = 0;
                        if (pt != null)
                        {
                            cv1 = (double)pt.BOT;
                        }
                        else if (edv != null)
                        {
                            cv1 = Double.Parse(edv.Spot_Selling) / 100;
                        }

                        // cv2 is the Amount on the application's payment record and is printed as
                        // the converted total. It stays 0 only when there is no payment, and that
                        // case is redirected further down.
                        long cv2 = 0;
                        Payment ptf = pay.GetPAppDetails(App);
                        if (ptf != null)
                        {
                            cv2 = ptf.Amount;
                        }
                        Invoice ipay = i.GetIDetails(App);

                        WeightTicketAxel sr = wta.GetSurchargeRate();
                        long uz = sr.Surcharge_Rate;
                        long uz1 = wtf_Det.Permit_Fee;
                        decimal TotalAmt = wtf_sur.Axel_GVM_Surcharge * (decimal)uz;

                        // Setting the application number on pr makes GetPermitFees return the fee
                        // rows for this application only.
                        pr.Permit_Application_No = pd_Det.Permit_Application_No;
                        List<BusinessLayer.BusinessEntities.Transporter.Permit> pr_p = pr.GetPermitFees();
                        long uz2 = 0;
                        decimal uz3 = 0.0m;
                        decimal TotalFee = 0.0m;
                        double uzcv2 = 0.0;
                        // Sums the fee rows. For example, permit fees 100 and 50 with surcharges
                        // 20 and 0 give uz2 = 150, uz3 = 20 and TotalFee = 170. With cv1 = 2300,
                        // uzcv2 = 345000. A null list leaves every total at 0.
                        if (pr_p != null)
                        {
                            uz2 = pr_p.Sum(pf => pf.Permit_Fee);
                            uz3 = pr_p.Sum(pf => pf.Surcharge_Fee);
                        }

                        TotalAmt = uz1 + TotalAmt;
                        TotalFee = uz2 + uz3;
                        uzcv2 = uz2 * cv1;

                        // Without a payment record there is nothing to receipt, so the user is
                        // redirected before the PDF file is created.
                        if (ptf == null)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        // A4 page with 20-point margins on every side.
                        Document doc = new Document(PageSize.A4, 20f, 20f, 20f, 20f);
                        try
                        {
                            // The receipt is written to the same path the cache check looks at, so
                            // the next request for this application streams this file.
                            // FileMode.Create overwrites any file of the same name.
                            string fName = f_Path + "/Receipts/" + pd_Det.Permit_Application_No + ".pdf";
                            // The logo is loaded from the Images folder under the site root; if it
                            // cannot be loaded, the catch below discards the partial PDF.
                            string logo = Server.MapPath("~") + "/Images/coarm.JPG";
                            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(fName, FileMode.Create));
                            doc.Open();


                            // A bold 10-point font for labels, a normal 10-point font for body
                            // text and a 12-point font for the headings.
                            Font bold = FontFactory.GetFont("Times New Roman", 10, Font.BOLD);
                            Font normal = FontFactory.GetFont("Times New Roman", 10);
                            Font font = FontFactory.GetFont("Times New Roman", 12);


                            // The paragraphs are created in one order but added in another. The
                            // sequence of doc.Add calls decides the layout: the two heading lines,
                            // the logo, the title, the receipt number and then the date.
                            Paragraph p1 = new Paragraph("Receipt No." + ptf.Receipt_No.ToString(), normal);
                            p1.Alignment = Element.ALIGN_RIGHT;
                            p1.SpacingAfter = 5f;

                            // The payment date is written day/month/year followed by the time.
                            Paragraph p7 = new Paragraph("Receipt Date & Time : " + string.Format("{0:dd/MM/yyyy hh:mm:ss}", ptf.Payment_Date), normal);
                            p7.Alignment = Element.ALIGN_RIGHT;
                            p7.SpacingAfter = 5f;

                            Paragraph p2 = new Paragraph("Receipt", font);
                            p2.Alignment = Element.ALIGN_CENTER;
                            p2.SpacingAfter = 5f;

                            Paragraph p3 = new Paragraph("NORTHLAND FEDERAL STATE", font);
                            p3.Alignment = Element.ALIGN_CENTER;
                            p3.SpacingAfter = 3f;

                            Paragraph p4 = new Paragraph("DEPARTMENT FOR HIGHWAY PERMITS", font);
                            p4.Alignment = Element.ALIGN_CENTER;
                            p4.SpacingAfter = 15f;

                            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(logo);
                            gif.ScalePercent(50f, 50f);
                            gif.SpacingAfter = 5f;
                            gif.Alignment = Element.ALIGN_CENTER;

                            doc.Add(p3);
                            doc.Add(p4);
                            doc.Add(gif);
                            doc.Add(p2);
                            doc.Add(p1);

                            doc.Add(p7);

                            // Four columns in relative widths 5:15:60:20. The first and last cells
                            // stay empty and act as margins, and white borders hide the grid.
                            PdfPTable table1 = new PdfPTable(4);
                            table1.WidthPercentage = 100;
                            int[] widths1 = new int[] { 5, 15, 60, 20 };
                            table1.SetWidths(widths1);

                            PdfPCell cell1_row1 = new PdfPCell();
                            cell1_row1.BorderColor = iTextSharp.text.BaseColor.White;
                            cell1_row1.VerticalAlignment = Element.ALIGN_TOP;

                            PdfPCell cell1_row2 = new PdfPCell();
                            cell1_row2.BorderColor = iTextSharp.text.BaseColor.White;
                            // Labels and values line up row by row only because both columns use
                            // the same conditions. The bold name label pairs with the printed
                            // name, "P.O. Box:" pairs with Address1, the Zip label appears only
                            // when Pobox is set, the City label only when City is set, and Country
                            // pairs with Country.
                            cell1_row2.AddElement(new Paragraph("M/S in Form:", bold));
                            cell1_row2.AddElement(new Paragraph("P.O. Box:", normal));
                            if (!string.IsNullOrEmpty(reg_Det.Pobox))
                            {
                                cell1_row2.AddElement(new Paragraph("Zip/Postal Code:", normal));
                            }
                            if (!string.IsNullOrEmpty(reg_Det.City))
                            {
                                cell1_row2.AddElement(new Paragraph("City:", normal));
                            }
                            cell1_row2.AddElement(new Paragraph("Country:", normal));
                            cell1_row2.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cell1_row3 = new PdfPCell();
                            cell1_row3.BorderColor = iTextSharp.text.BaseColor.White;


                            // Value column for the label column above; add or remove entries here
                            // and there together to keep the rows aligned.
                            cell1_row3.AddElement(new Paragraph(con_person, normal));
                            cell1_row3.AddElement(new Paragraph(reg_Det.Address1, normal));
                            if (!string.IsNullOrEmpty(reg_Det.Pobox))
                            {
                                cell1_row3.AddElement(new Paragraph(reg_Det.Pobox, normal));
                            }
                            if (!string.IsNullOrEmpty(reg_Det.City))
                            {
                                cell1_row3.AddElement(new Paragraph(reg_Det.City, normal));
                            }
                            cell1_row3.AddElement(new Paragraph(reg_Det.Country, normal));
                            cell1_row3.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cell1_row4 = new PdfPCell();
                            cell1_row4.BorderColor = iTextSharp.text.BaseColor.White;
                            cell1_row4.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            table1.AddCell(cell1_row1);
                            table1.AddCell(cell1_row2);
                            table1.AddCell(cell1_row3);
                            table1.AddCell(cell1_row4);
                            table1.SpacingAfter = 15f;
                            doc.Add(table1);

                            // A 5:90:5 split centres the invoice and payment details between two
                            // empty side cells.
                            PdfPTable table2 = new PdfPTable(3);
                            table2.WidthPercentage = 100;
                            int[] widths2 = new int[] { 5, 90, 5 };
                            table2.SetWidths(widths2);

                            PdfPCell cell2_row1 = new PdfPCell();
                            cell2_row1.BorderColor = iTextSharp.text.BaseColor.White;
                            cell2_row1.VerticalAlignment = Element.ALIGN_TOP;

                            PdfPCell cell2_row2 = new PdfPCell();
                            cell2_row2.BorderColor = iTextSharp.text.BaseColor.White;
                            // If the invoice or any record read here is null, the exception falls
                            // to the catch below, which removes the partial file.
                            cell2_row2.AddElement(new Paragraph("Invoice No : " + iv.SNO.ToString(), normal));
                            cell2_row2.AddElement(new Paragraph("Application No : " + ptf.Application_No, normal));
                            cell2_row2.AddElement(new Paragraph("Payments to be made against A/c No : 0150237556200", normal));
                            cell2_row2.AddElement(new Paragraph("Mode of Payment : " + ptf.Payment_Type, normal));
                            cell2_row2.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cell2_row3 = new PdfPCell();
                            cell2_row3.BorderColor = iTextSharp.text.BaseColor.White;
                            cell2_row3.VerticalAlignment = Element.ALIGN_TOP;

                            table2.AddCell(cell2_row1);
                            table2.AddCell(cell2_row2);
                            table2.AddCell(cell2_row3);
                            table2.SpacingAfter = 15f;
                            doc.Add(table2);

                            // Same margin layout as the address table, with the label column
                            // slightly narrower.
                            PdfPTable table3 = new PdfPTable(4);
                            table3.WidthPercentage = 100;
                            int[] widths3 = new int[] { 5, 13, 62, 20 };
                            table3.SetWidths(widths3);

                            PdfPCell cell3_row1 = new PdfPCell();
                            cell3_row1.BorderColor = iTextSharp.text.BaseColor.White;
                            cell3_row1.VerticalAlignment = Element.ALIGN_TOP;

                            PdfPCell cell3_row2 = new PdfPCell();
                            cell3_row2.BorderColor = iTextSharp.text.BaseColor.White;
                            cell3_row2.AddElement(new Paragraph("Paid Amount:-", normal));
                            cell3_row2.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cell3_row3 = new PdfPCell();
                            cell3_row3.BorderColor = iTextSharp.text.BaseColor.White;
                            cell3_row3.AddElement(new Paragraph());
                            // The permit fee line shows the summed USD fee and its conversion at
                            // cv1. The surcharge line appears only when the summed surcharge is
                            // above 0 and is converted inline. The total line pairs TotalFee with
                            // cv2, the payment record's Amount, instead of adding the two
                            // converted lines.
                            cell3_row3.AddElement(new Paragraph("Permit fee USD " + uz2 + " equv. " + uzcv2 + " TShs ", normal));
                            if (uz3 > 0)
                            {
                                cell3_row3.AddElement(new Paragraph("Surcharge fee USD " + uz3 + " equv. " + uz3 * (decimal)cv1 + " TShs ", normal));
                            }
                            cell3_row3.AddElement(new Paragraph("Total fee USD " + TotalFee + " equv. " + cv2 + " TShs ", normal));
                            cell3_row3.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            PdfPCell cell3_row4 = new PdfPCell();
                            cell3_row4.BorderColor = iTextSharp.text.BaseColor.White;
                            cell3_row4.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            table3.AddCell(cell3_row1);
                            table3.AddCell(cell3_row2);
                            table3.AddCell(cell3_row3);
                            table3.AddCell(cell3_row4);
                            table3.SpacingAfter = 15f;
                            doc.Add(table3);

                            // A single wide cell after a 5-unit spacer carries the vehicle, weight
                            // and route summary.
                            PdfPTable table4 = new PdfPTable(2);
                            table4.WidthPercentage = 100;
                            int[] widths4 = new int[] { 5, 90 };
                            table4.SetWidths(widths4);

                            PdfPCell cell4_row1 = new PdfPCell();
                            cell4_row1.BorderColor = iTextSharp.text.BaseColor.White;
                            cell4_row1.VerticalAlignment = Element.ALIGN_TOP;

                            PdfPCell cell4_row2 = new PdfPCell();
                            cell4_row2.BorderColor = iTextSharp.text.BaseColor.White;
                            // Joins the registration list, the weight ticket's GVM weight and the
                            // route endpoints and via point into one paragraph.
                            cell4_row2.AddElement(new Paragraph("Vehicle Registration No(s) " + vehLOt + ". GVM " + w_Det.GVM_Actual_Weight + ". Route From " + pd_Det.Route_From + " Route To " + pd_Det.Route_To + " Via " + pd_Det.Route_Via, normal));
                            cell4_row2.VerticalAlignment = PdfPCell.ALIGN_LEFT;

                            table4.AddCell(cell4_row1);
                            table4.AddCell(cell4_row2);
                            // The large spacing after this table, together with the empty
                            // paragraph below, pushes the footer line down the page.
                            table4.SpacingAfter = 350f;
                            doc.Add(table4);

                            // An empty paragraph used only for its 120-point spacing before the
                            // footer.
                            Paragraph p5 = new Paragraph("", normal);
                            p5.Alignment = Element.ALIGN_RIGHT;
                            p5.SpacingAfter = 120f;
                            doc.Add(p5);

                            Paragraph p6 = new Paragraph("**************** System generated document ****************", normal);
                            p6.Alignment = Element.ALIGN_CENTER;
                            p6.SpacingAfter = 5f;
                            doc.Add(p6);
                        }
                        catch
                        {
                            // On any failure while building the PDF, the document is closed with
                            // its own errors ignored. The partial file is then deleted so the
                            // cache check never serves an incomplete receipt, and the user is sent
                            // to the dashboard.
                            try { doc.Close(); } catch { }
                            File.Delete(f_Path + "/Receipts/" + pd_Det.Permit_Application_No + ".pdf");
                            Response.Redirect("Dashboard.aspx");
                        }
                        // Closing the document finishes and flushes the PDF to disk; this has to
                        // happen before TransmitFile reads the file from that path.
                        doc.Close();
                        Response.Clear();
                        Response.ContentType = "application/pdf";
                        // Streams the newly saved receipt with the same download headers as the
                        // cached case.
                        Response.AddHeader("content-disposition", "attachment;filename=" + App + ".pdf");
                        Response.TransmitFile(temp + App + ".pdf");
                        Response.End();
                    }
                }
                catch
                {
                }
            }
        }
    }
}
