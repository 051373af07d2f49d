/*
 * Exports one of five record sets for a date range chosen on the page as an .xlsx download.
 * Page_Load sends any request with no Designation in session back to the start page, and fills the
 * header labels on first load only. On submit, btnSubmit_Click rebuilds gvDept's columns for the
 * report chosen in rblTables and binds the grid to the matching query with the two parsed dates.
 * When rows come back, it copies the grid's header and cell text into an EPPlus worksheet and
 * streams the workbook to the browser. gvRowDataBound is written for the grid's row binding and
 * rewrites two cells per data row from lookups, so the sheet gets the rewritten text. Column order
 * in btnSubmit_Click and cell indices in gvRowDataBound must therefore stay in step.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls.Expressions;
using System.IO;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using Excel = OfficeOpenXml;
namespace PresentationLayer.Admin.Employee
{
    public partial class SetupQuery : System.Web.UI.Page
    {
        /// <summary>
        /// Each page instance creates its own data-access objects. btnSubmit_Click calls inv for
        /// choice 1, pm for 2, pay for 3, np for 4 and wtg for 5.
        /// </summary>
        BusinessLayer.BusinessEntities.Employee.Invoice inv = new BusinessLayer.BusinessEntities.Employee.Invoice();
        BusinessLayer.BusinessEntities.Transporter.Permit pm = new BusinessLayer.BusinessEntities.Transporter.Permit();
        BusinessLayer.BusinessEntities.Transporter.Payment pay = new BusinessLayer.BusinessEntities.Transporter.Payment();
        BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wtg = new WeightTicketGVM();
        /// <summary>
        /// pv and vr are called only from gvRowDataBound, to replace cell text while rows are
        /// bound.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.P_Vehicle pv = new P_Vehicle();
        VehicleRegistration vr = new VehicleRegistration();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with a single argument ends the request, so nothing below runs
            // without a Designation in session, and that includes postbacks.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // The label fill, the page-wide DataBind and the cmpVal check run on the first request
            // only; button postbacks skip them.
            if (!Page.IsPostBack)
            {

                // Shows the session designation followed by " - " as a prefix.
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // Assumes EFullName is set whenever Designation is, because calling ToString on a
                // missing session entry throws here. Master is the typed accessor at the bottom of
                // the class.
                Master.lbl_User = Session["EFullName"].ToString();
                // Evaluates the data-binding expressions of the page and its controls once, on
                // first load.
                this.Page.DataBind();
                // Validates cmpVal once on first load. On submit, btnSubmit_Click relies on
                // Page.IsValid, which covers every validator on the page.
                cmpVal.Validate();
            }
        }
        /// <summary>
        /// For each data row of the chosen report, replaces the Cargo Type cell's numeric text with
        /// the Vehicle_Name from pv.EditVehicle. It also replaces the Truck No cell with the
        /// Registration_No that vr.GetDet returns for the row's Application No text. The indices
        /// follow the column order built in btnSubmit_Click: choice 1 uses cells 7 and 8, choice 2
        /// uses 5 and 6, choice 3 uses 10 and 11, each keyed on cell 1. Choice 4 uses cells 1 and
        /// 2, keyed on cell 0. Choice 5 has no branch, so its cells stay as bound.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Any exception in a row goes to the empty catch, for example Int32.Parse failing on
            // non-numeric or "&nbsp;" text. The rest of that row's rewrite is skipped, and binding
            // goes on with the next row.
            try
            {
                // Header, footer and pager rows are skipped; only data rows hold values to look
                // up.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (rblTables.SelectedValue == "1")
                    {
                        // In choice 1's layout cell 7 is Cargo Type and cell 8 is Truck No,
                        // counting from Invoice No at 0. Cell 1 is Application No, the
                        // registration key.
                        TableCell Amt = e.Row.Cells[7];
                        TableCell RegNo = e.Row.Cells[8];
                        TableCell Vehid = e.Row.Cells[1];
                        string Vid = Vehid.Text;
                        // Here the vehicle lookup comes before the registration lookup. If this
                        // parse throws, Truck No keeps its bound text too. Choices 2 to 4 look up
                        // the registration first, so there a failed parse loses only the vehicle
                        // name.
                        int id = Int32.Parse(Amt.Text);
                        P_Vehicle per = pv.EditVehicle(id);
                        // A null result leaves the original numeric text in the cell.
                        if (per != null)
                        {
                            Amt.Text = per.Vehicle_Name;
                        }
                        // A null result leaves Truck No as bound.
                        VehicleRegistration obj = vr.GetDet(Vid);
                        if (obj != null)
                        {
                            RegNo.Text = obj.Registration_No;
                        }
                    }
                    if (rblTables.SelectedValue == "2")
                    {

                        // Cargo Type is the sixth column (index 5) in choice 2's layout. It
                        // follows Permit No, Application No, Permit Date, Permit Fee and Surcharge
                        // Fee, and Truck No comes right after.
                        TableCell Amt = e.Row.Cells[5];
                        TableCell RegNo = e.Row.Cells[6];
                        TableCell Vehid = e.Row.Cells[1];
                        string Vid = Vehid.Text;
                            VehicleRegistration obj = vr.GetDet(Vid);
                            if (obj != null)
                            {
                            RegNo.Text = obj.Registration_No;
                            }
                        
                            // If Cargo Type is not a number, Parse throws and the cell keeps its
                            // bound text, but the Truck No rewrite above has already been applied.
                            int id = Int32.Parse(Amt.Text);
                            P_Vehicle per = pv.EditVehicle(id);
                            if (per != null)
                            {
                              Amt.Text = per.Vehicle_Name;
                            }
                      
                    }
                    if (rblTables.SelectedValue == "3")
                    {
                        // Index 10 is Cargo Type in choice 3's layout, because ten columns from
                        // Payment SNO through Mobile No come first.
                        TableCell Amt = e.Row.Cells[10];
                        TableCell RegNo = e.Row.Cells[11];
                        TableCell Vehid = e.Row.Cells[1];
                        string Vid = Vehid.Text;
                        VehicleRegistration obj = vr.GetDet(Vid);
                        if (obj != null)
                        {
                            RegNo.Text = obj.Registration_No;
                        }

                        int id = Int32.Parse(Amt.Text);
                        P_Vehicle per = pv.EditVehicle(id);
                        if (per != null)
                        {
                            Amt.Text = per.Vehicle_Name;
                        }
                    }
                    if (rblTables.SelectedValue == "4")
                    {
                        // Choice 4's layout starts with Application No, Cargo Type and Truck No.
                        // So the key sits in cell 0 and the rewritten cells are 1 and 2.
                        TableCell Amt = e.Row.Cells[1];
                        TableCell RegNo = e.Row.Cells[2];
                        TableCell Vehid = e.Row.Cells[0];
                        string Vid = Vehid.Text;
                        VehicleRegistration obj = vr.GetDet(Vid);
                        if (obj != null)
                        {
                            RegNo.Text = obj.Registration_No;
                        }

                        int id = Int32.Parse(Amt.Text);
                        P_Vehicle per = pv.EditVehicle(id);
                        if (per != null)
                        {
                            Amt.Text = per.Vehicle_Name;
                        }
                    }
                }
              }
            catch { }
        }
        /// <summary>
        /// Produces the export for the value selected in rblTables. Each branch clears and rebuilds
        /// gvDept's columns, binds the grid to a query for the range given in txtFDate and
        /// txtTDate, then either registers a no-data alert or writes the grid out as a one-sheet
        /// workbook. The selected value matches at most one branch, and a value outside "1" to "5"
        /// does nothing.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Nothing runs unless every validator on the page has passed for this postback.
            if (Page.IsValid == true)
            {
                // Errors from date parsing, the queries or the export are caught at the bottom,
                // which writes their full text to the response.
                try
                {

                    if (rblTables.SelectedValue == "1")
                    {
                        // Columns are cleared first because the grid may still hold columns from
                        // an earlier submit. Appending a second set would shift every cell index
                        // that gvRowDataBound and the export rely on.
                        gvDept.Columns.Clear();
                        BoundField Id = new BoundField();
                        Id.HeaderText = "Invoice No";
                        Id.DataField = "SNO";
                        // Only the first column skips HTML encoding. The other BoundFields encode
                        // by default; the export decodes their text again before writing the sheet.
                        Id.HtmlEncode = false;
                        // Columns are added in display order. Each column's position in this
                        // collection is its cell index in gvRowDataBound and its sheet column
                        // minus one.
                        gvDept.Columns.Add(Id);

                        BoundField Per_App_No = new BoundField();
                        Per_App_No.HeaderText = "Application No";
                        Per_App_No.DataField = "Permit_Application_No";
                        gvDept.Columns.Add(Per_App_No);


                        BoundField Per_Fee = new BoundField();
                        Per_Fee.HeaderText = "Permit Fee";
                        Per_Fee.DataField = "Permit_Fee";
                        gvDept.Columns.Add(Per_Fee);

                        BoundField Sur_Fee = new BoundField();
                        Sur_Fee.HeaderText = "Surcharge Fee";
                        Sur_Fee.DataField = "Surcharge_Fee";
                        gvDept.Columns.Add(Sur_Fee);

                        BoundField Tot_Fee = new BoundField();
                        Tot_Fee.HeaderText = "Total Fee";
                        Tot_Fee.DataField = "Total_Fee";
                        gvDept.Columns.Add(Tot_Fee);

                        BoundField Permit_Date = new BoundField();
                        Permit_Date.HeaderText = "Invoice Date";
                        Permit_Date.DataField = "Submit_Date";
                        // Formats the date as a two-digit day, a month with no leading zero and a
                        // four-digit year, so day 5 of month 3 starts "05/3/".
                        Permit_Date.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(Permit_Date);

                        BoundField Ctrl_No = new BoundField();
                        Ctrl_No.HeaderText = "Control No";
                        Ctrl_No.DataField = "Control_No";
                        gvDept.Columns.Add(Ctrl_No);

                        BoundField Cargo_Type = new BoundField();
                        Cargo_Type.HeaderText = "Cargo Type";
                        Cargo_Type.DataField = "Cargo_Type";
                        gvDept.Columns.Add(Cargo_Type);

                        BoundField Truck_No = new BoundField();
                        Truck_No.HeaderText = "Truck No";
                        Truck_No.DataField = "Truck_No";
                        gvDept.Columns.Add(Truck_No);

                        BoundField Axle = new BoundField();
                        Axle.HeaderText = "Axle Configuration";
                        // DataField must match the returned column name exactly. Every branch uses
                        // Axel_Configuration, although the header says Axle.
                        Axle.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(Axle);

                        BoundField Ht = new BoundField();
                        Ht.HeaderText = "Total Height";
                        Ht.DataField = "Total_Height";
                        gvDept.Columns.Add(Ht);

                        BoundField Len = new BoundField();
                        Len.HeaderText = "Total Length";
                        Len.DataField = "Total_Length";
                        gvDept.Columns.Add(Len);

                        BoundField Wd = new BoundField();
                        Wd.HeaderText = "Total Width";
                        Wd.DataField = "Total_Width";
                        gvDept.Columns.Add(Wd);

                        BoundField Wght = new BoundField();
                        Wght.HeaderText = "Mass Weight";
                        Wght.DataField = "Mass_Weight";
                        gvDept.Columns.Add(Wght);


                        BoundField TotWght = new BoundField();
                        TotWght.HeaderText = "Total Weight";
                        TotWght.DataField = "Total_Weight";
                        gvDept.Columns.Add(TotWght);

                        BoundField Cargo = new BoundField();
                        Cargo.HeaderText = "Cargo Details";
                        Cargo.DataField = "Cargo_Details";
                        gvDept.Columns.Add(Cargo);

                        BoundField From = new BoundField();
                        From.HeaderText = "Route From";
                        From.DataField = "Route_From";
                        gvDept.Columns.Add(From);

                        BoundField To = new BoundField();
                        To.HeaderText = "Route To";
                        To.DataField = "Route_To";
                        gvDept.Columns.Add(To);

                        BoundField Vie = new BoundField();
                        Vie.HeaderText = "Route Via";
                        Vie.DataField = "Route_Via";
                        gvDept.Columns.Add(Vie);

                        BoundField Load = new BoundField();
                        Load.HeaderText = "Cargo Load";
                        Load.DataField = "CargoLoad";
                        gvDept.Columns.Add(Load);
                        BoundField LCat = new BoundField();
                        LCat.HeaderText = "Load Category";
                        LCat.DataField = "LoadCat";
                        gvDept.Columns.Add(LCat);


                        BoundField Applicant = new BoundField();
                        Applicant.HeaderText = "Applicant Name";
                        Applicant.DataField = "Applicant_Name";
                        gvDept.Columns.Add(Applicant);


                        // DateTime.Parse follows the server's current culture, so typed text that
                        // does not fit that culture throws FormatException and ends in the catch
                        // below. Both dates go to GetIDetails_DMine as parsed, with any time part
                        // they carry.
                        gvDept.DataSource = inv.GetIDetails_DMine(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                        // Binding creates the rows and fires row binding for each one, so any
                        // rewrite made there is already in the cell text the export reads.
                        gvDept.DataBind();
                        int rcount = gvDept.Rows.Count;
                        // With no rows, an alert is registered and the page renders as usual. In
                        // this branch the grid is not hidden.
                        if (gvDept.Rows.Count == 0)
                        { Alert1(this.Page, "No data found"); }
                        else
                        {
                            // Timestamp parts for the file name: d contains slashes from
                            // dd/MM/yyyy, and hh is the 12-hour hour with no AM/PM marker.
                            string d = DateTime.Now.ToString("dd/MM/yyyy");
                            string t = DateTime.Now.ToString("hh:mm:ss");
                            // The workbook is built in memory with EPPlus; nothing is written to
                            // disk.
                            Excel.ExcelPackage pck = new Excel.ExcelPackage();
                            var ws = pck.Workbook.Worksheets.Add("Invoice");
                            int colCount = gvDept.Columns.Count;
                            int rowCount = gvDept.Rows.Count;
                            GridViewRow row = gvDept.HeaderRow;
                            // EPPlus cells are 1-based, so row 1 holds the headers and sheet
                            // column i reads grid header cell i - 1. With the 22 columns built
                            // above, the headers run from A1 to V1.
                            for (int i = 1; i <= colCount; i++)
                            {
                                ws.Cells[1, i].Value = row.Cells[i - 1].Text;
                            }
                            // Sheet row rw holds grid row rw - 1, shifted one row down, so 3 grid
                            // rows fill sheet rows 2 to 4. Every value goes in as a string, fees
                            // and weights included.
                            for (int rw = 1; rw <= rowCount; rw++)
                            {
                                for (int cl = 1; cl <= colCount; cl++)
                                {
                                    // GridView renders an empty or null value as "&nbsp;". It is
                                    // turned into a single space so the sheet does not show the
                                    // entity text. A cell in such a row is therefore " ", never
                                    // empty.
                                    ws.Cells[rw + 1, cl].Value = HttpUtility.HtmlDecode(gvDept.Rows[rw - 1].Cells[cl - 1].Text.Replace("&nbsp;", " "));
                                }
                            }
                            // The package is saved into this stream and copied to the response.
                            // Flush sends the bytes, and Close ends the connection, so the page
                            // markup rendered afterwards does not reach the browser.
                            using (var memoryStream = new MemoryStream())
                            {
                                Response.ContentType = "application/vnd.ms-excel";
                                // The attachment disposition makes the browser download the file
                                // instead of showing it. The name is the report prefix, then d,
                                // then t, then the .xlsx extension.
                                Response.AddHeader("content-disposition", "attachment;  filename=Invoice_" + d + "_" + t + ".xlsx");
                                pck.SaveAs(memoryStream);
                                memoryStream.WriteTo(Response.OutputStream);
                                Response.Flush();
                                Response.Close();
                            }
                        }
                    }

                    if (rblTables.SelectedValue == "2")
                    {
                        // Choice 2 builds 24 columns, ending with invoice, receipt and TSH amount
                        // columns after Applicant Name. gvRowDataBound reads Cargo Type and Truck
                        // No from cells 5 and 6.
                        gvDept.Columns.Clear();
                        BoundField Pno = new BoundField();
                        Pno.HeaderText = "Permit No";
                        Pno.DataField = "Permit_No";
                        Pno.HtmlEncode = false;
                        gvDept.Columns.Add(Pno);

                        BoundField Per_App_No = new BoundField();
                        Per_App_No.HeaderText = "Application No";
                        Per_App_No.DataField = "Permit_Application_No";
                        gvDept.Columns.Add(Per_App_No);


                        BoundField Per_Date = new BoundField();
                        Per_Date.HeaderText = "Permit Date";
                        Per_Date.DataField = "Permit_Date";
                        Per_Date.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(Per_Date);
                        BoundField Per_Fee = new BoundField();
                        Per_Fee.HeaderText = "Permit Fee";
                        Per_Fee.DataField = "Permit_Fee";
                        gvDept.Columns.Add(Per_Fee);

                        BoundField Sur_Fee = new BoundField();
                        Sur_Fee.HeaderText = "Surcharge Fee";
                        Sur_Fee.DataField = "Surcharge_Fee";
                        gvDept.Columns.Add(Sur_Fee);

                        BoundField Cargo_Type = new BoundField();
                        Cargo_Type.HeaderText = "Cargo Type";
                        Cargo_Type.DataField = "Cargo_Type";
                        gvDept.Columns.Add(Cargo_Type);

                        BoundField Truck_No = new BoundField();
                        Truck_No.HeaderText = "Truck No";
                        Truck_No.DataField = "Truck_No";
                        gvDept.Columns.Add(Truck_No);

                        BoundField Axle = new BoundField();
                        Axle.HeaderText = "Axle Configuration";
                        Axle.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(Axle);

                        BoundField Ht = new BoundField();
                        Ht.HeaderText = "Total Height";
                        Ht.DataField = "Total_Height";
                        gvDept.Columns.Add(Ht);

                        BoundField Len = new BoundField();
                        Len.HeaderText = "Total Length";
                        Len.DataField = "Total_Length";
                        gvDept.Columns.Add(Len);

                        BoundField Wd = new BoundField();
                        Wd.HeaderText = "Total Width";
                        Wd.DataField = "Total_Width";
                        gvDept.Columns.Add(Wd);

                        BoundField Wght = new BoundField();
                        Wght.HeaderText = "Mass Weight";
                        Wght.DataField = "Mass_Weight";
                        gvDept.Columns.Add(Wght);


                        BoundField TotWght = new BoundField();
                        TotWght.HeaderText = "Total Weight";
                        TotWght.DataField = "Total_Weight";
                        gvDept.Columns.Add(TotWght);

                        BoundField Cargo = new BoundField();
                        Cargo.HeaderText = "Cargo Details";
                        Cargo.DataField = "Cargo_Details";
                        gvDept.Columns.Add(Cargo);

                        BoundField From = new BoundField();
                        From.HeaderText = "Route From";
                        From.DataField = "Route_From";
                        gvDept.Columns.Add(From);

                        BoundField To = new BoundField();
                        To.HeaderText = "Route To";
                        To.DataField = "Route_To";
                        gvDept.Columns.Add(To);

                        BoundField Vie = new BoundField();
                        Vie.HeaderText = "Route Via";
                        Vie.DataField = "Route_Via";
                        gvDept.Columns.Add(Vie);

                        BoundField Load = new BoundField();
                        Load.HeaderText = "Cargo Load";
                        Load.DataField = "CargoLoad";
                        gvDept.Columns.Add(Load);
                        BoundField LCat = new BoundField();
                        LCat.HeaderText = "Load Category";
                        LCat.DataField = "LoadCat";
                        gvDept.Columns.Add(LCat);

                        BoundField Applicant = new BoundField();
                        Applicant.HeaderText = "Applicant Name";
                        Applicant.DataField = "Applicant_Name";
                        gvDept.Columns.Add(Applicant);

                        BoundField Rec = new BoundField();
                        Rec.HeaderText = "Invoice No";
                        Rec.DataField = "Invoice_No";
                        gvDept.Columns.Add(Rec);

                        BoundField RecNo = new BoundField();
                        RecNo.HeaderText = "Invoice Amount";
                        RecNo.DataField = "Invoice_Amount";
                        gvDept.Columns.Add(RecNo);

                        BoundField Rec1 = new BoundField();
                        Rec1.HeaderText = "Receipt No";
                        Rec1.DataField = "Rec_No";
                        gvDept.Columns.Add(Rec1);

                        BoundField RecAmt = new BoundField();
                        RecAmt.HeaderText = "TSH Amount";
                        RecAmt.DataField = "T_Amount";
                        gvDept.Columns.Add(RecAmt);

                        // The permit query gets the same culture-parsed range as choice 1.
                        gvDept.DataSource = pm.GetPermitDetails_DMine(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        int rcount = gvDept.Rows.Count;
                        // The grid is hidden before the row check, so the no-data response shows
                        // no grid either. Choices 3 to 5 do the same.
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        { Alert1(this.Page, "No data found"); }
                        else
                        {
                            string d = DateTime.Now.ToString("dd/MM/yyyy");
                            string t = DateTime.Now.ToString("hh:mm:ss");
                            Excel.ExcelPackage pck = new Excel.ExcelPackage();
                            var ws = pck.Workbook.Worksheets.Add("Permit");
                            int colCount = gvDept.Columns.Count;
                            int rowCount = gvDept.Rows.Count;
                            GridViewRow row = gvDept.HeaderRow;
                            for (int i = 1; i <= colCount; i++)
                            {
                                ws.Cells[1, i].Value = row.Cells[i - 1].Text;
                            }
                            for (int rw = 1; rw <= rowCount; rw++)
                            {
                                for (int cl = 1; cl <= colCount; cl++)
                                {
                                    // Same conversion as choice 1: "&nbsp;" becomes a space, and
                                    // encoded text such as "&amp;" is decoded back to "&".
                                    ws.Cells[rw + 1, cl].Value = HttpUtility.HtmlDecode(gvDept.Rows[rw - 1].Cells[cl - 1].Text.Replace("&nbsp;", " "));
                                }
                            }
                            using (var memoryStream = new MemoryStream())
                            {
                                Response.ContentType = "application/vnd.ms-excel";
                                Response.AddHeader("content-disposition", "attachment;  filename=Permit_" + d + "_" + t + ".xlsx");
                                pck.SaveAs(memoryStream);
                                memoryStream.WriteTo(Response.OutputStream);
                                Response.Flush();
                                Response.Close();
                            }
                        }
                    }
                    if (rblTables.SelectedValue == "3")
                    {
                      // Choice 3 builds 27 columns starting with Payment SNO. Cargo Type and Truck
                      // No land at cells 10 and 11, the indices gvRowDataBound uses for this
                      // choice.
                      gvDept.Columns.Clear();
                        BoundField Per_App_No = new BoundField();
                        Per_App_No.HeaderText = "Payment SNO";
                        Per_App_No.DataField = "Payment_SNO";
                        Per_App_No.HtmlEncode = false;
                        gvDept.Columns.Add(Per_App_No);

                        BoundField Appl_No = new BoundField();
                        Appl_No.HeaderText = "Application No";
                        Appl_No.DataField = "Application_No";
                        gvDept.Columns.Add(Appl_No);

                        BoundField Trans_No = new BoundField();
                        Trans_No.HeaderText = "Transaction No";
                        Trans_No.DataField = "Payment_Trans_No";
                        gvDept.Columns.Add(Trans_No);


                        BoundField Rec_No = new BoundField();
                        Rec_No.HeaderText = "Receipt No";
                        Rec_No.DataField = "Receipt_No";
                        gvDept.Columns.Add(Rec_No);


                        BoundField Pay_Date = new BoundField();
                        Pay_Date.HeaderText = "Payment Date";
                        Pay_Date.DataField = "Payment_Date";
                        Pay_Date.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(Pay_Date);

                        BoundField Pay_Chan = new BoundField();
                        Pay_Chan.HeaderText = "Payment Channel";
                        Pay_Chan.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(Pay_Chan);

                        BoundField Ctrl_No = new BoundField();
                        Ctrl_No.HeaderText = "Control Number";
                        Ctrl_No.DataField = "Control_Num";
                        gvDept.Columns.Add(Ctrl_No);


                        BoundField Name_No = new BoundField();
                        Name_No.HeaderText = "Name";
                        Name_No.DataField = "Pay_Name";
                        gvDept.Columns.Add(Name_No);

                        BoundField Email = new BoundField();
                        Email.HeaderText = "Email";
                        Email.DataField = "Pay_Email";
                        gvDept.Columns.Add(Email);

                        BoundField Mob = new BoundField();
                        Mob.HeaderText = "Mobile No";
                        Mob.DataField = "Cell_Num";
                        gvDept.Columns.Add(Mob);

                        BoundField Cargo_Type = new BoundField();
                        Cargo_Type.HeaderText = "Cargo Type";
                        Cargo_Type.DataField = "Cargo_Type";
                        gvDept.Columns.Add(Cargo_Type);

                        BoundField Truck_No = new BoundField();
                        Truck_No.HeaderText = "Truck No";
                        Truck_No.DataField = "Truck_No";
                        gvDept.Columns.Add(Truck_No);

                        BoundField Axle = new BoundField();
                        Axle.HeaderText = "Axle Configuration";
                        Axle.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(Axle);

                        BoundField Ht = new BoundField();
                        Ht.HeaderText = "Total Height";
                        Ht.DataField = "Total_Height";
                        gvDept.Columns.Add(Ht);

                        BoundField Len = new BoundField();
                        Len.HeaderText = "Total Length";
                        Len.DataField = "Total_Length";
                        gvDept.Columns.Add(Len);

                        BoundField Wd = new BoundField();
                        Wd.HeaderText = "Total Width";
                        Wd.DataField = "Total_Width";
                        gvDept.Columns.Add(Wd);

                        BoundField Wght = new BoundField();
                        Wght.HeaderText = "Mass Weight";
                        Wght.DataField = "Mass_Weight";
                        gvDept.Columns.Add(Wght);


                        BoundField TotWght = new BoundField();
                        TotWght.HeaderText = "Total Weight";
                        TotWght.DataField = "Total_Weight";
                        gvDept.Columns.Add(TotWght);

                        BoundField Cargo = new BoundField();
                        Cargo.HeaderText = "Cargo Details";
                        Cargo.DataField = "Cargo_Details";
                        gvDept.Columns.Add(Cargo);

                        BoundField From = new BoundField();
                        From.HeaderText = "Route From";
                        From.DataField = "Route_From";
                        gvDept.Columns.Add(From);

                        BoundField To = new BoundField();
                        To.HeaderText = "Route To";
                        To.DataField = "Route_To";
                        gvDept.Columns.Add(To);

                        BoundField Vie = new BoundField();
                        Vie.HeaderText = "Route Via";
                        Vie.DataField = "Route_Via";
                        gvDept.Columns.Add(Vie);

                        BoundField Load = new BoundField();
                        Load.HeaderText = "Cargo Load";
                        Load.DataField = "CargoLoad";
                        gvDept.Columns.Add(Load);

                        BoundField LCat = new BoundField();
                        LCat.HeaderText = "Load Category";
                        LCat.DataField = "LoadCat";
                        gvDept.Columns.Add(LCat);

                        BoundField Applicant = new BoundField();
                        Applicant.HeaderText = "Applicant Name";
                        Applicant.DataField = "Applicant_Name";
                        gvDept.Columns.Add(Applicant);

                        BoundField Rec = new BoundField();
                        Rec.HeaderText = "Invoice No";
                        Rec.DataField = "Invoice_No";
                        gvDept.Columns.Add(Rec);

                        BoundField RecNo = new BoundField();
                        RecNo.HeaderText = "Invoice Amount";
                        RecNo.DataField = "Invoice_Amount";
                        gvDept.Columns.Add(RecNo);

                        // The payment query gets the same culture-parsed range as the other
                        // branches.
                        gvDept.DataSource = pay.GetPaymentDetails_DMine(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        int rcount = gvDept.Rows.Count;
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        { Alert1(this.Page, "No data found"); }
                        else
                        {
                            string d = DateTime.Now.ToString("dd/MM/yyyy");
                            string t = DateTime.Now.ToString("hh:mm:ss");
                            Excel.ExcelPackage pck = new Excel.ExcelPackage();
                            // The sheet name and the file-name prefix below tell which report the
                            // download holds.
                            var ws = pck.Workbook.Worksheets.Add("Payment");
                            int colCount = gvDept.Columns.Count;
                            int rowCount = gvDept.Rows.Count;
                            GridViewRow row = gvDept.HeaderRow;
                            for (int i = 1; i <= colCount; i++)
                            {
                                ws.Cells[1, i].Value = row.Cells[i - 1].Text;
                            }
                            for (int rw = 1; rw <= rowCount; rw++)
                            {
                                for (int cl = 1; cl <= colCount; cl++)
                                {
                                    ws.Cells[rw + 1, cl].Value = HttpUtility.HtmlDecode(gvDept.Rows[rw - 1].Cells[cl - 1].Text.Replace("&nbsp;", " "));
                                }
                            }
                            using (var memoryStream = new MemoryStream())
                            {
                                Response.ContentType = "application/vnd.ms-excel";
                                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + d + "_" + t + ".xlsx");
                                pck.SaveAs(memoryStream);
                                memoryStream.WriteTo(Response.OutputStream);
                                Response.Flush();
                                Response.Close();
                            }
                        }
                    }

                    if (rblTables.SelectedValue == "4")
                    {
                        // Choice 4 builds 18 columns starting with Application No, Cargo Type and
                        // Truck No, which matches cells 0 to 2 in gvRowDataBound.
                        gvDept.Columns.Clear();
                        BoundField Per_App_No = new BoundField();
                        Per_App_No.HeaderText = "Application No";
                        Per_App_No.DataField = "Permit_Application_No";
                        Per_App_No.HtmlEncode = false;
                        gvDept.Columns.Add(Per_App_No);


                        BoundField Cargo = new BoundField();
                        Cargo.HeaderText = "Cargo Type";
                        Cargo.DataField = "Cargo_Type";
                        gvDept.Columns.Add(Cargo);

                        BoundField Truck_No = new BoundField();
                        Truck_No.HeaderText = "Truck No";
                        Truck_No.DataField = "Truck_No";
                        gvDept.Columns.Add(Truck_No);
                        BoundField AppDate = new BoundField();
                        AppDate.HeaderText = "Application Date";
                        AppDate.DataField = "Application_Date";
                        AppDate.DataFormatString = "{0:dd/M/yyyy}";
                        gvDept.Columns.Add(AppDate);

                        BoundField Axle = new BoundField();
                        Axle.HeaderText = "Axle Configuration";
                        Axle.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(Axle);

                        BoundField Ht = new BoundField();
                        Ht.HeaderText = "Total Height";
                        Ht.DataField = "Total_Height";
                        gvDept.Columns.Add(Ht);

                        BoundField Len = new BoundField();
                        Len.HeaderText = "Total Length";
                        Len.DataField = "Total_Length";
                        gvDept.Columns.Add(Len);

                        BoundField Wd = new BoundField();
                        Wd.HeaderText = "Total Width";
                        Wd.DataField = "Total_Width";
                        gvDept.Columns.Add(Wd);

                        BoundField Wght = new BoundField();
                        Wght.HeaderText = "Mass Weight";
                        Wght.DataField = "Mass_Weight";
                        gvDept.Columns.Add(Wght);

                        BoundField TotWght = new BoundField();
                        TotWght.HeaderText = "Total Weight";
                        TotWght.DataField = "Total_Weight";
                        gvDept.Columns.Add(TotWght);

                        BoundField Cargo1 = new BoundField();
                        Cargo1.HeaderText = "Cargo Details";
                        Cargo1.DataField = "Cargo_Details";
                        gvDept.Columns.Add(Cargo1);

                        BoundField From = new BoundField();
                        From.HeaderText = "Route From";
                        From.DataField = "Route_From";
                        gvDept.Columns.Add(From);

                        BoundField To = new BoundField();
                        To.HeaderText = "Route To";
                        To.DataField = "Route_To";
                        gvDept.Columns.Add(To);

                        BoundField Vie = new BoundField();
                        Vie.HeaderText = "Route Via";
                        Vie.DataField = "Route_Via";
                        gvDept.Columns.Add(Vie);

                        BoundField Load = new BoundField();
                        Load.HeaderText = "Cargo Load";
                        Load.DataField = "CargoLoad";
                        gvDept.Columns.Add(Load);

                        BoundField LCat = new BoundField();
                        LCat.HeaderText = "Load Category";
                        LCat.DataField = "LoadCat";
                        gvDept.Columns.Add(LCat);

                        BoundField Applicant = new BoundField();
                        Applicant.HeaderText = "Applicant Name";
                        Applicant.DataField = "Applicant_Name";
                        gvDept.Columns.Add(Applicant);

                        BoundField RecNo = new BoundField();
                        RecNo.HeaderText = "Status";
                        RecNo.DataField = "Status";
                        gvDept.Columns.Add(RecNo);

                        // The query method on np is named GePDetails_DMine and gets the same
                        // parsed range.
                        gvDept.DataSource = np.GePDetails_DMine(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        int rcount = gvDept.Rows.Count;
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        { Alert1(this.Page, "No data found"); }
                        else
                        {
                            string d = DateTime.Now.ToString("dd/MM/yyyy");
                            string t = DateTime.Now.ToString("hh:mm:ss");
                            Excel.ExcelPackage pck = new Excel.ExcelPackage();
                            var ws = pck.Workbook.Worksheets.Add("Application");
                            int colCount = gvDept.Columns.Count;
                            int rowCount = gvDept.Rows.Count;
                            GridViewRow row = gvDept.HeaderRow;
                            for (int i = 1; i <= colCount; i++)
                            {
                                ws.Cells[1, i].Value = row.Cells[i - 1].Text;
                            }
                            for (int rw = 1; rw <= rowCount; rw++)
                            {
                                for (int cl = 1; cl <= colCount; cl++)
                                {
                                    ws.Cells[rw + 1, cl].Value = HttpUtility.HtmlDecode(gvDept.Rows[rw - 1].Cells[cl - 1].Text.Replace("&nbsp;", " "));
                                }
                            }
                            using (var memoryStream = new MemoryStream())
                            {
                                Response.ContentType = "application/vnd.ms-excel";
                                Response.AddHeader("content-disposition", "attachment;  filename=Application_" + d + "_" + t + ".xlsx");
                                pck.SaveAs(memoryStream);
                                memoryStream.WriteTo(Response.OutputStream);
                                Response.Flush();
                                Response.Close();
                            }
                        }
                    }
                    // Choice 5 builds 18 columns of gross and per-axle weight figures.
                    // gvRowDataBound has no branch for this value, so the cells are exported
                    // exactly as bound.
                    if (rblTables.SelectedValue == "5")
                    {
                        gvDept.Columns.Clear();
                        BoundField Per_App_No = new BoundField();
                        Per_App_No.HeaderText = "Application No";
                        Per_App_No.DataField = "Permit_Application_No";
                        Per_App_No.HtmlEncode = false;
                        gvDept.Columns.Add(Per_App_No);

                        BoundField Axle = new BoundField();
                        Axle.HeaderText = "Axle Configuration";
                        Axle.DataField = "Axel_Configuration";
                        gvDept.Columns.Add(Axle);

                        BoundField Cargo1 = new BoundField();
                        Cargo1.HeaderText = "Cargo Details";
                        Cargo1.DataField = "Cargo_Details";
                        gvDept.Columns.Add(Cargo1);

                        BoundField From = new BoundField();
                        From.HeaderText = "Route From";
                        From.DataField = "Route_From";
                        gvDept.Columns.Add(From);

                        BoundField To = new BoundField();
                        To.HeaderText = "Route To";
                        To.DataField = "Route_To";
                        gvDept.Columns.Add(To);

                        BoundField Vie = new BoundField();
                        Vie.HeaderText = "Route Via";
                        Vie.DataField = "Route_Via";
                        gvDept.Columns.Add(Vie);

                        BoundField Truck_No = new BoundField();
                        Truck_No.HeaderText = "Truck No";
                        Truck_No.DataField = "Truck_No";
                        gvDept.Columns.Add(Truck_No);
                        BoundField AppDate = new BoundField();
                        // Variable names in this branch are reused from other layouts; only the
                        // header text and DataField decide what the column shows.
                        AppDate.HeaderText = "GVM Actual Weight";
                        AppDate.DataField = "GVM_Actual_Weight";
                        gvDept.Columns.Add(AppDate);

                        BoundField Ht = new BoundField();
                        Ht.HeaderText = "GVM Allowed Weight";
                        Ht.DataField = "GVM_Allowed_Weight";
                        gvDept.Columns.Add(Ht);

                        BoundField Len = new BoundField();
                        Len.HeaderText = "Overload GVM Weight";
                        Len.DataField = "Overload_GVM_Weight";
                        gvDept.Columns.Add(Len);

                        BoundField Wd = new BoundField();
                        Wd.HeaderText = "Overload GVM Fee";
                        Wd.DataField = "Overload_GVM_Fee";
                        gvDept.Columns.Add(Wd);

                        BoundField Wd1 = new BoundField();
                        Wd1.HeaderText = "GVM Surcharge Amount";
                        Wd1.DataField = "GVM_Surcharge_Amount";
                        gvDept.Columns.Add(Wd1);

                        BoundField Wght = new BoundField();
                        Wght.HeaderText = "Axel No";
                        Wght.DataField = "Axel_No";
                        gvDept.Columns.Add(Wght);


                        BoundField TotWght = new BoundField();
                        TotWght.HeaderText = "Axel Actual Weight";
                        TotWght.DataField = "Axel_Actual_Weight";
                        gvDept.Columns.Add(TotWght);

                        BoundField TotWght1 = new BoundField();
                        TotWght1.HeaderText = "Axel Allowed Weight";
                        TotWght1.DataField = "Axel_Allowed_Weight";
                        gvDept.Columns.Add(TotWght1);

                        BoundField TotWght2 = new BoundField();
                        TotWght2.HeaderText = "Overload Weight";
                        TotWght2.DataField = "Overload_Weight";
                        gvDept.Columns.Add(TotWght2);

                        BoundField TotWght3 = new BoundField();
                        TotWght3.HeaderText = "Fees";
                        TotWght3.DataField = "Fees";
                        gvDept.Columns.Add(TotWght3);

                        BoundField Load = new BoundField();
                        Load.HeaderText = "Axel Surcharge Amount";
                        Load.DataField = "Axel_Surcharge_Amount";
                        gvDept.Columns.Add(Load);



                        // wtg.GetGVM_DMine gets the same culture-parsed range as the other
                        // choices.
                        gvDept.DataSource = wtg.GetGVM_DMine(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                        gvDept.DataBind();
                        int rcount = gvDept.Rows.Count;
                        gvDept.Visible = false;
                        if (gvDept.Rows.Count == 0)
                        { Alert1(this.Page, "No data found"); }
                        else
                        {
                            string d = DateTime.Now.ToString("dd/MM/yyyy");
                            string t = DateTime.Now.ToString("hh:mm:ss");
                            Excel.ExcelPackage pck = new Excel.ExcelPackage();
                            // Uses the same sheet name and file-name prefix as choice 4, so the
                            // two downloads differ only in their columns and timestamp.
                            var ws = pck.Workbook.Worksheets.Add("Application");
                            int colCount = gvDept.Columns.Count;
                            int rowCount = gvDept.Rows.Count;
                            GridViewRow row = gvDept.HeaderRow;
                            for (int i = 1; i <= colCount; i++)
                            {
                                ws.Cells[1, i].Value = row.Cells[i - 1].Text;
                            }
                            for (int rw = 1; rw <= rowCount; rw++)
                            {
                                for (int cl = 1; cl <= colCount; cl++)
                                {
                                    ws.Cells[rw + 1, cl].Value = HttpUtility.HtmlDecode(gvDept.Rows[rw - 1].Cells[cl - 1].Text.Replace("&nbsp;", " "));
                                }
                            }
                            using (var memoryStream = new MemoryStream())
                            {
                                Response.ContentType = "application/vnd.ms-excel";
                                Response.AddHeader("content-disposition", "attachment;  filename=Application_" + d + "_" + t + ".xlsx");
                                pck.SaveAs(memoryStream);
                                memoryStream.WriteTo(Response.OutputStream);
                                Response.Flush();
                                Response.Close();
                            }
                        }
                    }
                    
                }
                catch (Exception Er)
                {
                    // Writes the exception's full text, stack trace included, into the response
                    // ahead of the page markup.
                    Response.Write(Er.ToString());
                }
            }
        }
    
        #region Other Methods

        /// <summary>
        /// Reloads the page with a plain GET, so Page_Load's first-load branch runs again and the
        /// controls go back to their markup defaults.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupQuery.aspx");
        }

        /// <summary>
        /// Registers a startup script that shows message in a browser alert and then navigates to
        /// SetupQuery.aspx. The message is placed between single quotes in the script exactly as
        /// given.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupQuery.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Same as Alert but without the navigation; this is the one called for the no-data case.
        /// Both register under the key "ALPS" for the page type, so a second registration with that
        /// key in the same request is ignored.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion
        /// <summary>
        /// Hides Page.Master behind a typed accessor so Page_Load can set lbl_User. The cast throws
        /// InvalidCastException if the page runs under a master page of another type.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
