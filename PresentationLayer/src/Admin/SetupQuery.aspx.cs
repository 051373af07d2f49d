/*
 * Lets a signed-in administrator pick one of five record sets and a date range, then downloads the
 * matching rows as an .xlsx workbook. Page_Load sends requests without an "AID" session value back
 * to the start page. btnSubmit_Click rebuilds the grid's fields for the chosen option and binds
 * the grid to a business-layer query over the two parsed dates. When rows come back, it copies the
 * grid's header and cell texts into an EPPlus worksheet, streams it and closes the response.
 * gvRowDataBound branches on the same radio value and rewrites two cells per data row by lookup,
 * so its cell indexes depend on the field order built in btnSubmit_Click.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using OfficeOpenXml;
namespace PresentationLayer.Admin
{
    public partial class SetupQuery : System.Web.UI.Page
    {   
       
        /// <summary>
        /// Business-layer objects used only through their methods. inv, pm, pay, np and wtg each
        /// supply the rows for one export option, 1 to 5 in that order. pv and vr serve the per-row
        /// lookups in gvRowDataBound. Each page instance creates its own set.
        /// </summary>
        BusinessLayer.BusinessEntities.Employee.Invoice inv = new BusinessLayer.BusinessEntities.Employee.Invoice();
        BusinessLayer.BusinessEntities.Transporter.Permit pm = new BusinessLayer.BusinessEntities.Transporter.Permit();
        BusinessLayer.BusinessEntities.Transporter.Payment pay = new BusinessLayer.BusinessEntities.Transporter.Payment();
        BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wtg = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
        BusinessLayer.BusinessEntities.Admin.P_Vehicle pv = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
        BusinessLayer.BusinessEntities.Transporter.VehicleRegistration vr = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();

        /// <summary>
        /// Runs on every request, first loads and postbacks alike, before the button handlers of a
        /// postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so for a request without the
            // session value nothing after this point runs, button handlers included.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // DataBind evaluates any data-binding expressions in the page's markup. Doing it only
            // on the first GET keeps postbacks from binding them again.
            if (!this.Page.IsPostBack)
            {
                this.Page.DataBind();
                //Command to execute the date validation
                cmpVal.Validate();
            }

        }
        /// <summary>
        /// Replaces raw values in two cells of each data row with looked-up text. Cells are picked
        /// by position, so each index below must match where btnSubmit_Click placed the field for
        /// the same radio option; inserting, removing or reordering a field there shifts the index.
        /// The RowType check skips header, footer and pager rows. Value 5 has no branch, so
        /// weight-ticket rows keep their bound text.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Any exception inside, for example int.Parse on a cell holding "&nbsp;" or letters,
            // ends the rewrite for this row only and is discarded by the empty catch below. Cells
            // already rewritten keep their new text, and the method returns normally.
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Invoice layout: cell 1 is Application No, cell 7 Cargo Type, cell 8 Truck
                    // No. The Cargo Type number is parsed before either lookup, so if it is not a
                    // whole number neither cell changes.
                    if (rblTables.SelectedValue == "1")
                    {
                        TableCell adl = e.Row.Cells[7];
                        TableCell vno = e.Row.Cells[8];
                        TableCell vnoo = e.Row.Cells[1];
                        // Read before any cell is rewritten, so the key is always the bound
                        // Application No text.
                        String vnostr = vnoo.Text;
                        // int.Parse accepts only an integer string such as "12". EditVehicle(12)
                        // returning null leaves "12" in the cell; otherwise the cell shows that
                        // result's Vehicle_Name.
                        int pdl = int.Parse(adl.Text);
                        BusinessLayer.BusinessEntities.Admin.P_Vehicle admls = pv.EditVehicle(pdl);
                        if (admls != null)
                        {
                            adl.Text = admls.Vehicle_Name;
                        }
                        // The Application No text is the GetDet key. Its Registration_No goes into
                        // the Truck No cell, and the Application No cell itself stays unchanged.
                        BusinessLayer.BusinessEntities.Transporter.VehicleRegistration admvt = vr.GetDet(vnostr);
                        if (admvt != null)
                        {
                            vno.Text = admvt.Registration_No;
                        }
                    }
                    // Permit layout: cell 1 is Application No, cell 5 Cargo Type, cell 6 Truck No.
                    // Here the registration lookup runs before the parse, so Truck No is replaced
                    // even when Cargo Type then fails to parse.
                    if (rblTables.SelectedValue == "2")
                    {
                        TableCell vno = e.Row.Cells[5];
                        TableCell vt = e.Row.Cells[6];
                        TableCell typ = e.Row.Cells[1];
                        String typstr = typ.Text;
                        // The key is the Application No text, as in the invoice branch. A null
                        // result leaves Truck No as bound.
                        BusinessLayer.BusinessEntities.Transporter.VehicleRegistration admvt = vr.GetDet(typstr);
                        if (admvt != null)
                        {
                            vt.Text = admvt.Registration_No;
                        }
                        // A failure here skips only the vehicle-name step, because the Truck No
                        // cell was already written above.
                        int pdl = int.Parse(vno.Text);
                        BusinessLayer.BusinessEntities.Admin.P_Vehicle admls = pv.EditVehicle(pdl);
                        if (admls != null)
                        {
                            vno.Text = admls.Vehicle_Name;
                        }
                                              
                    }
                    // Payment layout: cell 1 is Application No, cell 10 Cargo Type, cell 11 Truck
                    // No. The Payment Channel field at position 5 counts toward these positions.
                    // As in the permit branch, the registration lookup runs before the parse.
                    if (rblTables.SelectedValue == "3")
                    {
                        TableCell pdlns = e.Row.Cells[10];
                        TableCell truck = e.Row.Cells[11];
                        TableCell trucks = e.Row.Cells[1];
                        String trsstr = trucks.Text;
                        BusinessLayer.BusinessEntities.Transporter.VehicleRegistration admvts = vr.GetDet(trsstr);
                        if (admvts != null)
                        {
                            truck.Text = admvts.Registration_No;
                        }
                        // An unparsable Cargo Type stops here; Truck No has already been rewritten
                        // by then.
                        int pdl = int.Parse(pdlns.Text);
                        BusinessLayer.BusinessEntities.Admin.P_Vehicle admls = pv.EditVehicle(pdl);
                        if (admls != null)
                        {
                            pdlns.Text = admls.Vehicle_Name;
                        }
                    }
                    // Application layout starts with the key itself: cell 0 Application No, cell 1
                    // Cargo Type, cell 2 Truck No. The same two lookups apply, registration first,
                    // vehicle name second.
                    if (rblTables.SelectedValue == "4")
                    {
                        TableCell vscf = e.Row.Cells[1];
                        TableCell cert = e.Row.Cells[2];
                        TableCell type = e.Row.Cells[0];
                        String vnostr = type.Text;
                        BusinessLayer.BusinessEntities.Transporter.VehicleRegistration admvts = vr.GetDet(vnostr);
                        if (admvts != null)
                        {
                            cert.Text = admvts.Registration_No;
                        }
                        // trucks holds the parsed Cargo Type value and goes to EditVehicle just as
                        // pdl does in the other branches.
                        int trucks = int.Parse(vscf.Text);
                        BusinessLayer.BusinessEntities.Admin.P_Vehicle admls = pv.EditVehicle(trucks);
                        if (admls != null)
                        {
                            vscf.Text = admls.Vehicle_Name;
                        }
                    }
                   
                    
                    
                }
            }


            catch
            {
            }
        }
        /// <summary>
        /// Builds, binds and exports the grid for the option chosen in rblTables. The five branches
        /// are separate if statements, but SelectedValue holds one value, so at most one runs, and
        /// any other value does nothing. Each branch keeps the same order: clear and rebuild the
        /// fields, bind from the business layer over the from and to dates, then either alert that
        /// nothing matched or stream a workbook and close the response.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // IsValid is true only when every validator on the page passed. Otherwise nothing is
            // queried and the page simply renders again.
            if (this.Page.IsValid)
            {
                // The catch at the end writes the exception text into the response. That includes
                // the case where DateTime.Parse cannot read a date box under the server's current
                // culture.
                try
                {
                    // Invoice export: 22 fields, so the sheet fills columns 1 to 22, A to V.
                    // Unlike the other four branches, this one does not hide gvDept, so with no
                    // rows the page renders the empty grid as well as the alert.
                    if (rblTables.SelectedValue == "1")
                    {
                        // Clearing first leaves the grid with only this option's fields, so
                        // Columns.Count below and the positions read in gvRowDataBound match the
                        // list built here.
                        gvDept.Columns.Clear();
                        BoundField isno = new BoundField();
                        isno.HeaderText = "Invoice No";
                        isno.DataField = "SNO";
                        // Only this first column skips HTML encoding. The other cells keep encoded
                        // text such as "&amp;", which is decoded again when written to the spreadsheet.
                        isno.HtmlEncode = false;
                        gvDept.Columns.Add(isno);
                        // Position 1. gvRowDataBound uses this cell's text as the registration
                        // lookup key.
                        BoundField apl = new BoundField();
                        apl.HeaderText = "Application No";
                        apl.DataField = "Permit_Application_No";
                        gvDept.Columns.Add(apl);

                        BoundField pf = new BoundField();
                        pf.HeaderText = "Permit Fee";
                        pf.DataField = "Permit_Fee";
                        gvDept.Columns.Add(pf);

                        BoundField filed = new BoundField();
                        filed.HeaderText = "Surcharge Fee";
                        filed.DataField = "Surcharge_Fee";
                        gvDept.Columns.Add(filed);

                        BoundField stat = new BoundField();
                        stat.HeaderText = "Total Fee";
                        stat.DataField = "Total_Fee";
                        gvDept.Columns.Add(stat);

                        BoundField idt = new BoundField();
                        idt.HeaderText = "Invoice Date";
                        idt.DataField = "Submit_Date";
                        // Shows a two-digit day, the month without a leading zero and a four-digit
                        // year, joined by the current culture's date separator. The exported cell
                        // gets this formatted text, not a date value.
                        idt.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(idt);
                        BoundField cno = new BoundField();
                        cno.HeaderText = "Control No";
                        cno.DataField = "Control_No";
                        gvDept.Columns.Add(cno);
                        // Position 7. gvRowDataBound replaces it with a vehicle name when it holds
                        // a whole number that EditVehicle resolves.
                        BoundField cty = new BoundField();
                        cty.HeaderText = "Cargo Type";
                        cty.DataField = "Cargo_Type";
                        gvDept.Columns.Add(cty);
                        // Position 8. Its bound value is replaced with the Registration_No found
                        // for the Application No.
                        BoundField tno = new BoundField();
                        tno.HeaderText = "Truck No";
                        tno.DataField = "Truck_No";
                        gvDept.Columns.Add(tno);
                        BoundField aco = new BoundField();
                        aco.HeaderText = "Axle Configuration";
                        aco.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(aco);
                        BoundField item = new BoundField();
                        item.HeaderText = "Total Height";
                        item.DataField = "Total_Height";
                        gvDept.Columns.Add(item);
                        BoundField itle = new BoundField();
                        itle.HeaderText = "Total Length";
                        itle.DataField = "Total_Length";
                        gvDept.Columns.Add(itle);
                        BoundField itwd = new BoundField();
                        itwd.HeaderText = "Total Width";
                        itwd.DataField = "Total_Width";
                        gvDept.Columns.Add(itwd);
                        BoundField itmw = new BoundField();
                        itmw.HeaderText = "Mass Weight";
                        itmw.DataField = "Mass_Weight";
                        gvDept.Columns.Add(itmw);
                        BoundField itw = new BoundField();
                        itw.HeaderText = "Total Weight";
                        itw.DataField = "Total_Weight";
                        gvDept.Columns.Add(itw);
                        BoundField cdt = new BoundField();
                        cdt.HeaderText = "Cargo Details";
                        cdt.DataField = "Cargo_Details";
                        gvDept.Columns.Add(cdt);
                        BoundField rflm = new BoundField();
                        rflm.HeaderText = "Route From";
                        rflm.DataField = "Route_From";
                        gvDept.Columns.Add(rflm);
                        BoundField rto = new BoundField();
                        rto.HeaderText = "Route To";
                        rto.DataField = "Route_To";
                        gvDept.Columns.Add(rto);
                        BoundField rvia = new BoundField();
                        rvia.HeaderText = "Route Via";
                        rvia.DataField = "Route_Via";
                        gvDept.Columns.Add(rvia);

                        // The fields from here to Applicant Name close the list, so adding a field
                        // before Cargo Type would move positions 7 and 8.
                        BoundField capl = new BoundField();
                        capl.HeaderText = "Cargo Load";
                        capl.DataField = "CargoLoad";
                        gvDept.Columns.Add(capl);
                        
                        BoundField capls = new BoundField();
                        capls.HeaderText = "Load Category";
                        capls.DataField = "LoadCat";
                        gvDept.Columns.Add(capls);
                        BoundField apna = new BoundField();
                        apna.HeaderText = "Applicant Name";
                        apna.DataField = "Applicant_Name";
                        gvDept.Columns.Add(apna);
                        // DateTime.Parse returns midnight when the text holds only a date. Both
                        // values go to GetIDetails_DMine as parsed.
                        gvDept.DataSource = inv.GetIDetails_DMine(System.DateTime.Parse(txtFDate.Text), System.DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        // After DataBind, Rows holds the data rows just created. Zero means the
                        // query returned nothing, and no file is produced.
                        if (gvDept.Rows.Count == 0)
                        {
                            // Alert1 only registers a startup script, so the page then renders
                            // normally and the browser shows the message once it loads.
                            Alert1(this.Page, "No data found");
                        }
                        else
                        {
                            // Timestamp for the file name. "hh" is the 12-hour clock with no AM/PM
                            // marker, so 14:05:09 becomes "02:05:09". "/" and ":" are replaced by
                            // the current culture's separators.
                            String date = DateTime.Now.ToString("dd/MM/yyyy");
                            String time = DateTime.Now.ToString("hh:mm:ss");
                            // The EPPlus workbook is built entirely in memory and saved to a
                            // stream below.
                            ExcelPackage pack = new ExcelPackage();
                            {
                                // Sheet names per option are Invoice, Permit, Payment and
                                // Application; options 4 and 5 both use Application.
                                ExcelWorksheet ws = pack.Workbook.Worksheets.Add("Invoice");
                                // columnCount counts the fields added above, 22 here, and rowCount
                                // the data rows. EPPlus numbers rows and columns from 1, hence j -
                                // 1 and i - 1 when reading the grid.
                                int columnCount = gvDept.Columns.Count;
                                int rowCount = gvDept.Rows.Count;
                                //Add Header
                                GridViewRow headerRow = gvDept.HeaderRow;
                                for (int j = 1; j <= columnCount; j++)
                                {

                                    // Header cells hold the HeaderText strings set above and are
                                    // copied without decoding; none of those strings contains a
                                    // character that needs it.
                                    ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;

                                }

                                //Add Data
                                for (int i = 1; i <= rowCount; i++)
                                {
                                    // The inner loop walks one grid row across every field, so
                                    // each sheet row is complete before the next begins.
                                    for (int j = 1; j <= columnCount; j++)
                                    {
                                        // Grid row i - 1 goes to sheet row i + 1, below the
                                        // header; for example grid row 0 becomes sheet row 2.
                                        // Empty values render as "&nbsp;", which is turned back
                                        // into a space. The values written are the texts after
                                        // gvRowDataBound has rewritten them.
                                        ws.Cells[i + 1, j].Value = HttpUtility.HtmlDecode(gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " "));
                                    }
                                }
                                // The whole workbook is serialised into this stream first, then
                                // copied to the output in one write.
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    // The content type and content-disposition header make the
                                    // browser save the body as a file. The name is the option
                                    // prefix, then the date and time strings from above, then
                                    // ".xlsx".
                                    Response.ContentType = "application/vnd.ms-excel";
                                    Response.AddHeader("content-disposition", "attachment;  filename=Invoice_" + date + "_" + time + ".xlsx");
                                    pack.SaveAs(memoryStream);
                                    memoryStream.WriteTo(Response.OutputStream);
                                    // Flush sends the headers and workbook bytes now. Close then
                                    // ends the connection, so nothing the page renders afterwards
                                    // reaches the client.
                                    Response.Flush();
                                    Response.Close();
                                }
                            }
                        }
                    }
                    // Permit export: 24 fields, A to X. The field order sets gvRowDataBound's
                    // option 2 positions: Application No at 1, Cargo Type at 5, Truck No at 6.
                    if (rblTables.SelectedValue == "2")
                    {
                        // Cleared for the same reason as in the invoice branch: only this list may
                        // be present when cells are read by position.
                        gvDept.Columns.Clear();
                        BoundField peer = new BoundField();
                        peer.HeaderText = "Permit No";
                        peer.DataField = "Permit_No";
                        peer.HtmlEncode = false;
                        gvDept.Columns.Add(peer);
                        BoundField padn = new BoundField();
                        // Position 1, the lookup key for the Truck No rewrite.
                        padn.HeaderText = "Application No";
                        padn.DataField = "Permit_Application_No";
                        gvDept.Columns.Add(padn);
                        BoundField pdto = new BoundField();
                        pdto.HeaderText = "Permit Date";
                        pdto.DataField = "Permit_Date";
                        pdto.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(pdto);
                        BoundField pdf = new BoundField();
                        pdf.HeaderText = "Permit Fee";
                        pdf.DataField = "Permit_Fee";
                        gvDept.Columns.Add(pdf);
                        BoundField prtf = new BoundField();
                        prtf.HeaderText = "Surcharge Fee";
                        prtf.DataField = "Surcharge_Fee";
                        gvDept.Columns.Add(prtf);
                        // Positions 5 and 6 start here: Cargo Type, then Truck No.
                        BoundField pct = new BoundField();
                        pct.HeaderText = "Cargo Type";
                        pct.DataField = "Cargo_Type";
                        gvDept.Columns.Add(pct);
                        BoundField pnk = new BoundField();
                        pnk.HeaderText = "Truck No";
                        pnk.DataField = "Truck_No";
                        gvDept.Columns.Add(pnk);
                        BoundField pge = new BoundField();
                        pge.HeaderText = "Axle Configuration";
                        pge.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(pge);
                        BoundField pye = new BoundField();
                        pye.HeaderText = "Total Height";
                        pye.DataField = "Total_Height";
                        gvDept.Columns.Add(pye);
                        BoundField payment = new BoundField();
                        payment.HeaderText = "Total Length";
                        payment.DataField = "Total_Length";
                        gvDept.Columns.Add(payment);
                        BoundField paym = new BoundField();
                        paym.HeaderText = "Total Width";
                        paym.DataField = "Total_Width";
                        gvDept.Columns.Add(paym);
                        BoundField paymnt = new BoundField();
                        paymnt.HeaderText = "Mass Weight";
                        paymnt.DataField = "Mass_Weight";
                        gvDept.Columns.Add(paymnt);
                        BoundField paymnts = new BoundField();
                        paymnts.HeaderText = "Total Weight";
                        paymnts.DataField = "Total_Weight";
                        gvDept.Columns.Add(paymnts);
                        BoundField cdt = new BoundField();
                        cdt.HeaderText = "Cargo Details";
                        cdt.DataField = "Cargo_Details";
                        gvDept.Columns.Add(cdt);
                        BoundField rfmm = new BoundField();
                        rfmm.HeaderText = "Route From";
                        rfmm.DataField = "Route_From";
                        gvDept.Columns.Add(rfmm);
                        BoundField rtot = new BoundField();
                        rtot.HeaderText = "Route To";
                        rtot.DataField = "Route_To";
                        gvDept.Columns.Add(rtot);
                        BoundField rvi = new BoundField();
                        rvi.HeaderText = "Route Via";
                        rvi.DataField = "Route_Via";
                        gvDept.Columns.Add(rvi);
                       
                        BoundField pycl = new BoundField();
                        pycl.HeaderText = "Cargo Load";
                        pycl.DataField = "CargoLoad";
                        gvDept.Columns.Add(pycl);

                        BoundField py = new BoundField();
                        py.HeaderText = "Load Category";
                        py.DataField = "LoadCat";
                        gvDept.Columns.Add(py);
                        BoundField acpan = new BoundField();
                        acpan.HeaderText = "Applicant Name";
                        acpan.DataField = "Applicant_Name";
                        gvDept.Columns.Add(acpan);
                        // The four fields from here on follow Applicant Name and are exported as
                        // bound, with no rewrite.
                        BoundField inoo = new BoundField();
                        inoo.HeaderText = "Invoice No";
                        inoo.DataField = "Invoice_No";
                        gvDept.Columns.Add(inoo);
                        BoundField inos = new BoundField();
                        inos.HeaderText = "Invoice Amount";
                        inos.DataField = "Invoice_Amount";
                        gvDept.Columns.Add(inos);
                        BoundField recn = new BoundField();
                        recn.HeaderText = "Receipt No";
                        recn.DataField = "Rec_No";
                        gvDept.Columns.Add(recn);
                        BoundField tshn = new BoundField();
                        tshn.HeaderText = "TSH Amount";
                        tshn.DataField = "T_Amount";
                        gvDept.Columns.Add(tshn);

                        // pm supplies this option's rows from the same two parsed dates.
                        gvDept.DataSource = pm.GetPermitDetails_DMine(System.DateTime.Parse(txtFDate.Text), System.DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        // Visible is set after DataBind, so Rows is already filled and the export
                        // below can still read it; only the page's own rendering of the grid is
                        // suppressed, including the no-data case.
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        {
                            Alert1(this.Page, "No data found");
                        }
                        else
                        {
                            String date = DateTime.Now.ToString("dd/MM/yyyy");
                            String time = DateTime.Now.ToString("hh:mm:ss");
                            // The workbook steps below match the invoice branch; only the sheet
                            // name and file prefix differ.
                            ExcelPackage pack = new ExcelPackage();
                            {
                                ExcelWorksheet ws = pack.Workbook.Worksheets.Add("Permit");
                                // 24 fields here, so header and data fill columns A to X.
                                int columnCount = gvDept.Columns.Count;
                                int rowCount = gvDept.Rows.Count;
                                //Add Header
                                GridViewRow headerRow = gvDept.HeaderRow;
                                for (int j = 1; j <= columnCount; j++)
                                {

                                    ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;

                                }

                                //Add Data
                                for (int i = 1; i <= rowCount; i++)
                                {
                                    for (int j = 1; j <= columnCount; j++)
                                    {
                                        // Same decode as in the invoice branch: "&nbsp;" becomes a
                                        // space, then entities such as "&amp;" turn back into
                                        // their characters.
                                        ws.Cells[i + 1, j].Value = HttpUtility.HtmlDecode(gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " "));
                                    }
                                }
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    Response.ContentType = "application/vnd.ms-excel";
                                    Response.AddHeader("content-disposition", "attachment;  filename=Permit_" + date + "_" + time + ".xlsx");
                                    pack.SaveAs(memoryStream);
                                    memoryStream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.Close();
                                }
                            }
                        }
                    }
                    // Payment export: 27 fields, A to AA. The field order sets gvRowDataBound's
                    // option 3 positions: Application No at 1, Cargo Type at 10, Truck No at 11.
                    if (rblTables.SelectedValue == "3")
                    {
                        gvDept.Columns.Clear();
                        BoundField payento = new BoundField();
                        payento.HeaderText = "Payment SNO";
                        payento.DataField = "Payment_SNO";
                        payento.HtmlEncode = false;
                        gvDept.Columns.Add(payento);
                        // Position 1, the registration lookup key for this option.
                        BoundField appno = new BoundField();
                        appno.HeaderText = "Application No";
                        appno.DataField = "Application_No";
                        gvDept.Columns.Add(appno);
                        BoundField paytr = new BoundField();
                        paytr.HeaderText = "Transaction No";
                        paytr.DataField = "Payment_Trans_No";
                        gvDept.Columns.Add(paytr);
                        BoundField paydt = new BoundField();
                        paydt.HeaderText = "Receipt No";
                        paydt.DataField = "Receipt_No";
                        gvDept.Columns.Add(paydt);
                        BoundField paydto = new BoundField();
                        paydto.HeaderText = "Payment Date";
                        paydto.DataField = "Payment_Date";
                        paydto.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(paydto);
                        // Position 5. Moving or removing this field would shift Cargo Type and
                        // Truck No away from cells 10 and 11, which gvRowDataBound reads.
                        BoundField payidt = new BoundField();
                        payidt.HeaderText = "Payment Channel";
                        payidt.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(payidt);
                        BoundField paych = new BoundField();
                        paych.HeaderText = "Control Number";
                        paych.DataField = "Control_Num";
                        gvDept.Columns.Add(paych);
                        BoundField paych1 = new BoundField();
                        paych1.HeaderText = "Name";
                        paych1.DataField = "Pay_Name";
                        gvDept.Columns.Add(paych1);
                        BoundField payeml = new BoundField();
                        payeml.HeaderText = "Email";
                        payeml.DataField = "Pay_Email";
                        gvDept.Columns.Add(payeml);
                        BoundField payM = new BoundField();
                        payM.HeaderText = "Mobile No";
                        payM.DataField = "Cell_Num";
                        gvDept.Columns.Add(payM);
                        // Positions 10 and 11 start here: Cargo Type, then Truck No.
                        BoundField paycty = new BoundField();
                        paycty.HeaderText = "Cargo Type";
                        paycty.DataField = "Cargo_Type";
                        gvDept.Columns.Add(paycty);
                        BoundField paytru = new BoundField();
                        paytru.HeaderText = "Truck No";
                        paytru.DataField = "Truck_No";
                        gvDept.Columns.Add(paytru);
                        BoundField payacon = new BoundField();
                        payacon.HeaderText = "Axle Configuration";
                        payacon.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(payacon);
                        BoundField paythh = new BoundField();
                        paythh.HeaderText = "Total Height";
                        paythh.DataField = "Total_Height";
                        gvDept.Columns.Add(paythh);
                        BoundField paytle = new BoundField();
                        paytle.HeaderText = "Total Length";
                        paytle.DataField = "Total_Length";
                        gvDept.Columns.Add(paytle);
                        BoundField paytwd = new BoundField();
                        paytwd.HeaderText = "Total Width";
                        paytwd.DataField = "Total_Width";
                        gvDept.Columns.Add(paytwd);
                        BoundField paytmw = new BoundField();
                        paytmw.HeaderText = "Mass Weight";
                        paytmw.DataField = "Mass_Weight";
                        gvDept.Columns.Add(paytmw);
                        BoundField paytw = new BoundField();
                        paytw.HeaderText = "Total Weight";
                        paytw.DataField = "Total_Weight";
                        gvDept.Columns.Add(paytw);
                        BoundField cargodt = new BoundField();
                        cargodt.HeaderText = "Cargo Details";
                        cargodt.DataField = "Cargo_Details";
                        gvDept.Columns.Add(cargodt);
                        BoundField paytrflm = new BoundField();
                        paytrflm.HeaderText = "Route From";
                        paytrflm.DataField = "Route_From";
                        gvDept.Columns.Add(paytrflm);
                        BoundField paytrto = new BoundField();
                        paytrto.HeaderText = "Route To";
                        paytrto.DataField = "Route_To";
                        gvDept.Columns.Add(paytrto);
                        BoundField paytrvia = new BoundField();
                        paytrvia.HeaderText = "Route Via";
                        paytrvia.DataField = "Route_Via";
                        gvDept.Columns.Add(paytrvia);
                        
                        BoundField paycpl = new BoundField();
                        paycpl.HeaderText = "Cargo Load";
                        paycpl.DataField = "CargoLoad";
                        gvDept.Columns.Add(paycpl);

                        BoundField paycapls = new BoundField();
                        paycapls.HeaderText = "Load Category";
                        paycapls.DataField = "LoadCat";
                        gvDept.Columns.Add(paycapls);
                        BoundField paycapnam = new BoundField();
                        paycapnam.HeaderText = "Applicant Name";
                        paycapnam.DataField = "Applicant_Name";
                        gvDept.Columns.Add(paycapnam);
                        BoundField payinno = new BoundField();
                        payinno.HeaderText = "Invoice No";
                        payinno.DataField = "Invoice_No";
                        gvDept.Columns.Add(payinno);
                        BoundField payinos = new BoundField();
                        payinos.HeaderText = "Invoice Amount";
                        payinos.DataField = "Invoice_Amount";
                        gvDept.Columns.Add(payinos);
                        

                        // pay supplies this option's rows from the same two parsed dates.
                        gvDept.DataSource = pay.GetPaymentDetails_DMine(System.DateTime.Parse(txtFDate.Text), System.DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        // Hidden after binding, as in the permit branch, so the page shows no grid
                        // when nothing matches.
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        {
                            Alert1(this.Page, "No data found");
                        }
                        else
                        {
                            String date = DateTime.Now.ToString("dd/MM/yyyy");
                            String time = DateTime.Now.ToString("hh:mm:ss");
                            ExcelPackage pack = new ExcelPackage();
                            {
                                ExcelWorksheet ws = pack.Workbook.Worksheets.Add("Payment");
                                // 27 fields, so the data spreads over columns A to AA.
                                int columnCount = gvDept.Columns.Count;
                                int rowCount = gvDept.Rows.Count;
                                //Add Header
                                GridViewRow headerRow = gvDept.HeaderRow;
                                for (int j = 1; j <= columnCount; j++)
                                {

                                    ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;

                                }

                                //Add Data
                                for (int i = 1; i <= rowCount; i++)
                                {
                                    for (int j = 1; j <= columnCount; j++)
                                    {
                                        ws.Cells[i + 1, j].Value = HttpUtility.HtmlDecode(gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " "));
                                    }
                                }
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    Response.ContentType = "application/vnd.ms-excel";
                                    // The file prefix is Payment, matching the sheet name.
                                    Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + date + "_" + time + ".xlsx");
                                    pack.SaveAs(memoryStream);
                                    memoryStream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.Close();
                                }
                            }
                        }
                    }
                    // Application export: 18 fields, A to R. Application No comes first, so
                    // gvRowDataBound reads it at 0, Cargo Type at 1 and Truck No at 2. The Status
                    // field at the end is exported as bound.
                    if (rblTables.SelectedValue == "4")
                    {
                        gvDept.Columns.Clear();
                        BoundField appnos = new BoundField();
                        appnos.HeaderText = "Application No";
                        appnos.DataField = "Permit_Application_No";
                        appnos.HtmlEncode = false;
                        gvDept.Columns.Add(appnos);
                        // Cargo Type and Truck No must stay directly after Application No for the
                        // option 4 positions to hold.
                        BoundField aplct = new BoundField();
                        aplct.HeaderText = "Cargo Type";
                        aplct.DataField = "Cargo_Type";
                        gvDept.Columns.Add(aplct);
                        BoundField apltr = new BoundField();
                        apltr.HeaderText = "Truck No";
                        apltr.DataField = "Truck_No";
                        gvDept.Columns.Add(apltr);
                        BoundField appdt = new BoundField();
                        appdt.HeaderText = "Application Date";
                        appdt.DataField = "Application_Date";
                        appdt.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(appdt);
                        BoundField aplac = new BoundField();
                        aplac.HeaderText = "Axle Configuration";
                        aplac.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(aplac);
                        BoundField aplxh = new BoundField();
                        aplxh.HeaderText = "Total Height";
                        aplxh.DataField = "Total_Height";
                        gvDept.Columns.Add(aplxh);
                        BoundField aplxl = new BoundField();
                        aplxl.HeaderText = "Total Length";
                        aplxl.DataField = "Total_Length";
                        gvDept.Columns.Add(aplxl);
                        BoundField aplxw = new BoundField();
                        aplxw.HeaderText = "Total Width";
                        aplxw.DataField = "Total_Width";
                        gvDept.Columns.Add(aplxw);
                        BoundField aplxmw = new BoundField();
                        aplxmw.HeaderText = "Mass Weight";
                        aplxmw.DataField = "Mass_Weight";
                        gvDept.Columns.Add(aplxmw);
                        BoundField aplxtw = new BoundField();
                        aplxtw.HeaderText = "Total Weight";
                        aplxtw.DataField = "Total_Weight";
                        gvDept.Columns.Add(aplxtw);
                        BoundField aplcd = new BoundField();
                        aplcd.HeaderText = "Cargo Details";
                        aplcd.DataField = "Cargo_Details";
                        gvDept.Columns.Add(aplcd);
                        BoundField aplrf = new BoundField();
                        aplrf.HeaderText = "Route From";
                        aplrf.DataField = "Route_From";
                        gvDept.Columns.Add(aplrf);
                        BoundField aplrt = new BoundField();
                        aplrt.HeaderText = "Route To";
                        aplrt.DataField = "Route_To";
                        gvDept.Columns.Add(aplrt);
                        BoundField aplrv = new BoundField();
                        aplrv.HeaderText = "Route Via";
                        aplrv.DataField = "Route_Via";
                        gvDept.Columns.Add(aplrv);
                        BoundField aplcl = new BoundField();
                        aplcl.HeaderText = "Cargo Load";
                        aplcl.DataField = "CargoLoad";
                        gvDept.Columns.Add(aplcl);

                        BoundField aply = new BoundField();
                        aply.HeaderText = "Load Category";
                        aply.DataField = "LoadCat";
                        gvDept.Columns.Add(aply);
                        BoundField applcp = new BoundField();
                        applcp.HeaderText = "Applicant Name";
                        applcp.DataField = "Applicant_Name";
                        gvDept.Columns.Add(applcp);
                        BoundField apltrlc = new BoundField();
                        apltrlc.HeaderText = "Status";
                        apltrlc.DataField = "Status";
                        gvDept.Columns.Add(apltrlc);
                        // np supplies this option's rows from the same two parsed dates.
                        gvDept.DataSource = np.GePDetails_DMine(System.DateTime.Parse(txtFDate.Text), System.DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        // Hidden after binding, so only the alert shows when nothing matches.
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        {
                            Alert1(this.Page, "No data found");
                        }
                        else
                        {
                            String date = DateTime.Now.ToString("dd/MM/yyyy");
                            String time = DateTime.Now.ToString("hh:mm:ss");
                            ExcelPackage pack = new ExcelPackage();
                            {
                                ExcelWorksheet ws = pack.Workbook.Worksheets.Add("Application");
                                // 18 fields, so columns A to R.
                                int columnCount = gvDept.Columns.Count;
                                int rowCount = gvDept.Rows.Count;
                                //Add Header
                                GridViewRow headerRow = gvDept.HeaderRow;
                                for (int j = 1; j <= columnCount; j++)
                                {

                                    ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;

                                }

                                //Add Data
                                for (int i = 1; i <= rowCount; i++)
                                {
                                    for (int j = 1; j <= columnCount; j++)
                                    {
                                        ws.Cells[i + 1, j].Value = HttpUtility.HtmlDecode(gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " "));
                                    }
                                }
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    Response.ContentType = "application/vnd.ms-excel";
                                    Response.AddHeader("content-disposition", "attachment;  filename=Application_" + date + "_" + time + ".xlsx");
                                    pack.SaveAs(memoryStream);
                                    memoryStream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.Close();
                                }
                            }
                        }
                    }
                    // Weight-ticket export: 18 fields, A to R, with whole-vehicle GVM figures
                    // followed by per-axle figures. gvRowDataBound has no branch for value 5, so
                    // Axle Configuration and Truck No are exported exactly as bound.
                    if (rblTables.SelectedValue == "5")
                    {
                        gvDept.Columns.Clear();
                        BoundField apgvs = new BoundField();
                        apgvs.HeaderText = "Application No";
                        apgvs.DataField = "Permit_Application_No";
                        apgvs.HtmlEncode = false;
                        gvDept.Columns.Add(apgvs);
                        BoundField wtac = new BoundField();
                        wtac.HeaderText = "Axle Configuration";
                        wtac.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(wtac);

                        BoundField cargdt = new BoundField();
                        cargdt.HeaderText = "Cargo Details";
                        cargdt.DataField = "Cargo_Details";
                        gvDept.Columns.Add(cargdt);
                        BoundField wtrf = new BoundField();
                        wtrf.HeaderText = "Route From";
                        wtrf.DataField = "Route_From";
                        gvDept.Columns.Add(wtrf);
                        BoundField wtrt = new BoundField();
                        wtrt.HeaderText = "Route To";
                        wtrt.DataField = "Route_To";
                        gvDept.Columns.Add(wtrt);
                        BoundField wtrv = new BoundField();
                        wtrv.HeaderText = "Route Via";
                        wtrv.DataField = "Route_Via";
                        gvDept.Columns.Add(wtrv);
                        BoundField wttr = new BoundField();
                        wttr.HeaderText = "Truck No";
                        wttr.DataField = "Truck_No";
                        gvDept.Columns.Add(wttr);
                        // The GVM fields run from here to GVM Surcharge Amount; the per-axle
                        // fields follow from Axel No.
                        BoundField wtgvmaw = new BoundField();
                        wtgvmaw.HeaderText = "GVM Actual Weight";
                        wtgvmaw.DataField = "GVM_Actual_Weight";
                        gvDept.Columns.Add(wtgvmaw);
                        BoundField wtgvmaw1 = new BoundField();
                        wtgvmaw1.HeaderText = "GVM Allowed Weight";
                        wtgvmaw1.DataField = "GVM_Allowed_Weight";
                        gvDept.Columns.Add(wtgvmaw1);
                        BoundField wtgvmaw2 = new BoundField();
                        wtgvmaw2.HeaderText = "Overload GVM Weight";
                        wtgvmaw2.DataField = "Overload_GVM_Weight";
                        gvDept.Columns.Add(wtgvmaw2);
                        BoundField wtgvmaw3 = new BoundField();
                        wtgvmaw3.HeaderText = "Overload GVM Fee";
                        wtgvmaw3.DataField = "Overload_GVM_Fee";
                        gvDept.Columns.Add(wtgvmaw3);
                        BoundField axlsu = new BoundField();
                        axlsu.HeaderText = "GVM Surcharge Amount";
                        axlsu.DataField = "GVM_Surcharge_Amount";
                        gvDept.Columns.Add(axlsu);
                        BoundField wtgvmaw4 = new BoundField();
                        wtgvmaw4.HeaderText = "Axel No";
                        wtgvmaw4.DataField = "Axel_No";
                        gvDept.Columns.Add(wtgvmaw4);
                        BoundField wtgvmaw5 = new BoundField();
                        wtgvmaw5.HeaderText = "Axel Actual Weight";
                        wtgvmaw5.DataField = "Axel_Actual_Weight";
                        gvDept.Columns.Add(wtgvmaw5);
                        BoundField wtgvmaw6 = new BoundField();
                        wtgvmaw6.HeaderText = "Axel Allowed Weight";
                        wtgvmaw6.DataField = "Axel_Allowed_Weight";
                        gvDept.Columns.Add(wtgvmaw6);
                        BoundField wtgvmaw7 = new BoundField();
                        wtgvmaw7.HeaderText = "Overload Weight";
                        wtgvmaw7.DataField = "Overload_Weight";
                        gvDept.Columns.Add(wtgvmaw7);
                        BoundField wtgvmaw8 = new BoundField();
                        wtgvmaw8.HeaderText = "Fees";
                        wtgvmaw8.DataField = "Fees";
                        gvDept.Columns.Add(wtgvmaw8);

                        BoundField axlsu1 = new BoundField();
                        axlsu1.HeaderText = "Axel Surcharge Amount";
                        axlsu1.DataField = "Axel_Surcharge_Amount";
                        gvDept.Columns.Add(axlsu1);
                        // wtg supplies the rows from the same two parsed dates as every other
                        // option.
                        gvDept.DataSource = wtg.GetGVM_DMine(System.DateTime.Parse(txtFDate.Text), System.DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        // Hidden after binding, as in the other branches after the first.
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        {
                            Alert1(this.Page, "No data found");
                        }
                        else
                        {
                            String date = DateTime.Now.ToString("dd/MM/yyyy");
                            String time = DateTime.Now.ToString("hh:mm:ss");
                            ExcelPackage pack = new ExcelPackage();
                            {
                                // The sheet and file names match option 4's, so two downloads
                                // taken in the same second get the same name.
                                ExcelWorksheet ws = pack.Workbook.Worksheets.Add("Application");
                                int columnCount = gvDept.Columns.Count;
                                int rowCount = gvDept.Rows.Count;
                                //Add Header
                                GridViewRow headerRow = gvDept.HeaderRow;
                                for (int j = 1; j <= columnCount; j++)
                                {

                                    ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;

                                }

                                //Add Data
                                for (int i = 1; i <= rowCount; i++)
                                {
                                    for (int j = 1; j <= columnCount; j++)
                                    {
                                        // Copies the bound text unchanged by any lookup, decoded
                                        // as in the other branches.
                                        ws.Cells[i + 1, j].Value = HttpUtility.HtmlDecode(gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " "));
                                    }
                                }
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    Response.ContentType = "application/vnd.ms-excel";
                                    Response.AddHeader("content-disposition", "attachment;  filename=Application_" + date + "_" + time + ".xlsx");
                                    pack.SaveAs(memoryStream);
                                    memoryStream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.Close();
                                }
                            }
                        }
                    }
                }
                catch (Exception E) { Response.Write(E.ToString()); }
            }

        }
        /// <summary>
        /// Redirecting to the page itself starts a fresh GET, so IsPostBack is false on arrival.
        /// The dynamically built fields are gone, and the date boxes and radio list return to their
        /// markup state.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupQuery.aspx");
        }
        /// <summary>
        /// Shows the message, then sends the window to SetupQuery.aspx, which reloads the page
        /// fresh. The message sits between single quotes as is, so it must not contain a quote or a
        /// line break. It shares the "ALPS" key with Alert1, and ASP.NET keeps only the first
        /// script registered under one type and key in a request.
        /// </summary>
        public void Alert(Page page, String message)
        {
            string script = "alert('" + message + "');window.location='SetupQuery.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Like Alert but without the reload, so the current page stays as rendered. It takes the
        /// same quoting rule and the same "ALPS" key.
        /// </summary>
        public void Alert1(Page page, String message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Hides Page.Master with a typed property so code can reach Default1_admin members
        /// directly. The cast throws InvalidCastException if the page runs under a different master
        /// page.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
