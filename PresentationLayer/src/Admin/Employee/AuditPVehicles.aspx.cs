/*
 * Shows the permit-vehicle audit trail in a paged grid and exports a date-bounded slice of it as a
 * PDF or Excel download. Page_Load checks the session on every request, then reads the rights
 * ARights returns for the "Audit Trail" screen and shows the search, PDF and Excel buttons by the
 * View, Add and Update flags. On first load the grid holds the unfiltered audit list. The search
 * and both exports re-query P_Vehicle with the From and To boxes and bind the result into the same
 * gvDept grid. The exports then read cell text back out of that grid, so the action words set in
 * gvRowDataBound also reach the files.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Data;
using BusinessLayer.Common;
using OfficeOpenXml;
using System.IO;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditPVehicles : System.Web.UI.Page
    {
        /// <summary>
        /// Typed access to the master page, so lbl_User on Default1_custom can be set without a
        /// cast at each use.
        /// </summary>
        public new Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response by throwing
            // ThreadAbortException, so none of the code below runs when Designation is missing
            // from the session.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ARights objR = new ARights();
            string rCode = string.Empty, mCode = string.Empty;
            rCode = Session["RCODE"].ToString();
            // When GetScreen_EMP_Trans returns null, mCode stays empty and that empty value is
            // still passed to GetScreen below.
            ARights objRU = objR.GetScreen_EMP_Trans(rCode);
            if (objRU != null)
            {
                mCode = objRU.MCode;
            }
            // A null result sends the user to the dashboard through the else branch below.
            ARights objUMenu = objR.GetScreen(rCode, mCode, "Audit Trail");
            if (objUMenu != null)
            {
                // Only the exact strings "N" and "Y" are tested, so a flag holding any other value
                // counts as neither denied nor granted.
                if (objUMenu.Add == "N" && objUMenu.Update == "N" && objUMenu.Delete == "N" && objUMenu.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }

                // This runs on every request, postbacks included, so button visibility is
                // re-applied each time from the current rights.
                if (objUMenu.View == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                // The PDF button follows the Add flag and the Excel button the Update flag; Delete
                // only takes part in the all-denied check above.
                if (objUMenu.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }
                if (objUMenu.Update == "Y")
                {
                    btnExcel.Visible = true;

                }
                else
                {
                    btnExcel.Visible = false;
                }
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }
            // The labels and the initial unfiltered grid are filled once. On postbacks the event
            // handlers rebind the grid from the date boxes.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                Page.DataBind();
                cmpVal.Validate();

                // With empty date boxes the first view lists the whole audit set, and the pager
                // keeps using that set until both dates are filled.
                P_Vehicle permitvehicles = new P_Vehicle();
                var audit = permitvehicles.GetVehicles_Audit();
                gvDept.DataSource = audit;
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// The empty override turns off the framework check that server controls are rendered
        /// inside a form with runat=server.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        /// <summary>
        /// Both date boxes filled means the pager re-queries by range, so paging keeps the current
        /// search; otherwise it uses the full list. DateTime.Parse throws on text that is not a
        /// date.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if ((txtFDate.Text != "") && (txtTDate.Text != ""))
            {
                // PageIndex is set before DataBind so the new page is the one rendered.
                gvDept.PageIndex = e.NewPageIndex;
                P_Vehicle permitvehicles = new P_Vehicle();
                var audit = permitvehicles.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataSource = audit;
                gvDept.DataBind();
                
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                P_Vehicle permitvehicles = new P_Vehicle();
                var audit = permitvehicles.GetVehicles_Audit();
                gvDept.DataSource = audit;
                gvDept.DataBind();
            }
        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows carry an action code.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column 1 holds a one-letter action code. For example "U" becomes "Update", and
                // any other text is left unchanged.
                TableCell tcAction = e.Row.Cells[1];
                string strActionChar = tcAction.Text;

                if (strActionChar == "I")
                {
                    tcAction.Text = "Insert";

                }
                if (strActionChar == "U")
                {
                    tcAction.Text = "Update";

                }
                if (strActionChar == "D")
                {
                    tcAction.Text = "Delete";

                }
            }
        }

      
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // The grid is hidden first and shown again only if the search binds at least one row.
            gvDept.Visible = false;

            P_Vehicle permitvehicles = new P_Vehicle();
            // This handler has no try block, so a parse failure on either date box propagates out
            // of it.
            var audit = permitvehicles.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataSource = audit;
            gvDept.DataBind();


            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
            }
            else
            {
                gvDept.Visible = true;
            }


        }
         protected void btnPdf_Click(object sender, EventArgs e)
        {

            try
            {

                // In these custom formats "/" and ":" become the culture's date and time
                // separators, and hh is the 12-hour clock, so 15:05:09 is written as 03:05:09.
                string DateValue = DateTime.Now.ToString("dd/MM/yyyy");
                string TimeValue = System.DateTime.Now.ToString("hh:mm:ss");

                // Paging is switched off before binding, so gvDept.Rows holds every matching
                // record rather than one page.
                gvDept.AllowPaging = false;

                P_Vehicle permitvehicles = new P_Vehicle();
                var audit = permitvehicles.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataSource = audit;
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    // The PDF table gets one column per grid column, and each banner cell below
                    // spans all of them.
                    int columnscount = gvDept.Columns.Count;


                    //Create a Document object
                    var document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The page is landscape A4 with margins of 12 left, 12 right, 30 top and 5
                    // bottom points. PDF bytes go straight into the response stream, and the
                    // Response.End further down stops the page from rendering its own HTML after
                    // them.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    //Open the document
                    document.Open();
                    // The logo path is resolved with MapPath and the image is drawn at half size.
                    // If the file is missing, the exception lands in the generic catch below.
                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    logo.ScalePercent(50f, 50f);
                    var pdfTable = new PdfPTable(columnscount);
                    PdfPCell cell = new PdfPCell(logo);

                    cell.Colspan = columnscount;

                    cell.BorderWidth = 0f;

                    cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                    // This is the title banner: bold 12-point text set through the phrase's font,
                    // with no border so it reads as a heading.
                    PdfPCell cell1 = new PdfPCell(new Phrase("EXAMPLELAND FEDERAL STATE \n HIGHWAYS DEPARTMENT \n"));

                    cell1.Colspan = columnscount;

                    cell1.Phrase.Font.Size = 12;

                    cell1.Phrase.Font.SetStyle(Font.BOLD);
                    cell1.BorderWidth = 0f;

                    cell1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                    // The title is added before the logo, so the heading text appears above the
                    // image.
                    pdfTable.AddCell(cell1);

                    pdfTable.AddCell(cell);

                    // The dates are parsed again for display; dd/MMM/yyyy puts a month
                    // abbreviation in the period line.
                    DateTime dt1 = Convert.ToDateTime(txtFDate.Text);
                    DateTime dt2 = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell cell2 = new PdfPCell(new Phrase("\n Permit Vehicles  \n\n  From  " + dt1.ToString("dd/MMM/yyyy") + "  To  " + dt2.ToString("dd/MMM/yyyy") + " \n\n"));

                    cell2.Colspan = columnscount;

                    cell2.Phrase.Font.Size = 12;

                    cell2.Phrase.Font.SetStyle(Font.BOLD);
                    cell2.BorderWidth = 0f;

                    cell2.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                    pdfTable.AddCell(cell2);
                    //Add header
                    for (int j = 0; j < columnscount; j++)
                    {
                        // Header texts come from the column definitions' HeaderText, whereas the
                        // Excel export reads the rendered header row.
                        PdfPCell cell3 = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));

                        cell3.Phrase.Font.Size = 10;

                        cell3.Phrase.Font.SetStyle(Font.BOLD);
                        cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                        pdfTable.AddCell(cell3);
                    }

                    //Add body
                    int colcount = gvDept.Columns.Count;
                    // Each grid row adds colcount cells, which fills exactly one table row.
                    int rowcount = gvDept.Rows.Count;

                    for (int i = 0; i < rowcount; i++)
                    {
                        for (int k = 0; k < colcount; k++)
                        {
                            // This is the rendered cell text after gvRowDataBound has run.
                            // GridView renders empty values as &nbsp;, which is turned back into a
                            // space here.
                            PdfPCell cell4 = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[k].Text.Replace("&nbsp;", " ")));
                            cell4.Phrase.Font.Size = 9;

                            cell4.HorizontalAlignment = Element.ALIGN_LEFT;
                            pdfTable.AddCell(cell4);
                        }

                    }
                    // A single empty cell is appended after the body rows.
                    PdfPCell cell5 = new PdfPCell(new Phrase(""));

                    pdfTable.AddCell(cell5);
                    // finally, add the PDF table to the document

                    document.Add(pdfTable);

                    // Closing the document writes the rest of the PDF. The headers below are still
                    // accepted because ASP.NET buffers output by default.
                    document.Close();

                    //'Client and filename will be prompted to user in the Save As dialog box.
                    Response.ContentType = "application/pdf";

                    Response.AddHeader("content-disposition", "attachment; filename=Permit_Vehicles_" + DateValue + "_" + TimeValue + ".pdf");
                    // Response.End throws ThreadAbortException to stop processing; the first catch
                    // rethrows it so a finished download is not reported as a failure.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Clearing drops any partial PDF bytes still buffered before the alert script is
                // registered.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }

        }

        /// <summary>
        /// Queues a JavaScript alert through ScriptManager, so it also appears after partial
        /// postbacks. The message goes between single quotes unchanged, so it must not contain a
        /// quote or a line break. Every call uses the same key, so a second alert in one request is
        /// dropped.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {

                string DateValue = DateTime.Now.ToString("dd/MM/yyyy");
                string TimeValue = System.DateTime.Now.ToString("hh:mm:ss");

                // As in the PDF export, paging is off so every matching row is written.
                gvDept.AllowPaging = false;
                P_Vehicle permitvehicles = new P_Vehicle();
                var audit = permitvehicles.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataSource = audit;
                gvDept.DataBind();
                gvDept.Visible = false;


                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    ExcelPackage pck = new ExcelPackage();
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("PermitVehicles");

                    int columnscount = gvDept.Columns.Count;
                    int rowcount = gvDept.Rows.Count;

                    // Row 1 of the sheet takes the rendered header row. EPPlus cells are 1-based
                    // and grid cells 0-based, hence the j - 1.
                    GridViewRow headerRow = gvDept.HeaderRow;

                    for (int j = 1; j <= columnscount; j++)
                    {

                        ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;


                    }
                    for (int i = 1; i <= rowcount; i++)
                    {
                        for (int k = 1; k <= columnscount; k++)
                        {

                            // Grid row i - 1 goes to sheet row i + 1, below the header; for
                            // example grid row 0, cell 0 lands in sheet cell [2,1].
                            ws.Cells[i + 1, k].Value = gvDept.Rows[i - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");
                        }
                    }


                    // The workbook is saved into memory and then copied into the response after
                    // the content type and file name are set.
                    using (var memoryStream = new MemoryStream())
                    {

                        Response.ContentType = "application/vnd.ms-excel";

                        Response.AddHeader("content-disposition", "attachment;  filename=Permit_Vehicles_" + DateValue + "_" + TimeValue + ".xlsx");

                        pck.SaveAs(memoryStream);

                        memoryStream.WriteTo(Response.OutputStream);

                        // Flush sends the headers and workbook to the client before Response.End
                        // stops processing.
                        Response.Flush();

                        Response.End();

                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Clearing discards anything already buffered for the download, then the error
                // alert is registered.
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }
        }

     
    }
}
