/*
 * Shows the audit trail of category records in a paged grid and exports a date-range slice of it
 * as a PDF or an Excel file. On every request the page first checks for a session value under
 * "AID" and redirects to the start page without one. The first load binds the whole trail. The
 * submit button, paging and both exports instead ask the business layer for the rows between the
 * two date boxes. gvRowDataBound rewrites each row's one-letter action code as the row binds, so
 * the grid and both exports, which read the rendered cell text after a full unpaged rebind, show
 * the spelled-out word.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;
using System.Data;

namespace PresentationLayer.Admin
{
    public partial class AuditCategory : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included, so the session check guards each button
        /// handler below as well.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                // Response.Redirect with only a URL ends the current response, so nothing after
                // this line runs for a visitor without the session value.
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                // Only the first GET binds the unfiltered trail; postbacks rely on view state or
                // on the handler that fires to rebind.
                Page.DataBind();
                cmpVal.Validate();
                BusinessLayer.BusinessEntities.Admin.CategoryDetails pgm = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                gvDept.DataSource = pgm.GetCategoryDetails_Audit();
                gvDept.DataBind();
            }
        }

        // To export to MS Excel, MS Word
        // ASP.NET requires a control to be in the runat=server form for Export
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        /// <summary>
        /// Both date boxes holding a date means the user ran a filtered search, so the next page comes
        /// from the same date range; otherwise it pages the full trail.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime fDate, tDate;
            if (DateTime.TryParse(txtFDate.Text, out fDate) && DateTime.TryParse(txtTDate.Text, out tDate))
            {
                // The new page index must be set by hand before rebinding, and the rows must be
                // fetched again because the data source is not kept between requests.
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.CategoryDetails pgm = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();

                gvDept.DataSource = pgm.GetCategoryDetails_Audit_Date(fDate, tDate);
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.CategoryDetails pgm = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                gvDept.DataSource = pgm.GetCategoryDetails_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Translates the action code in the second column (index 1) as each data row binds;
        /// header, footer and pager rows are skipped. Only the exact texts I, U and D change, so
        /// any other value is shown as it came.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tc = e.Row.Cells[1];

                if (tc.Text == "I")
                {
                    tc.Text = "Insert";
                }
                if (tc.Text == "U")
                {
                    tc.Text = "Update";
                }
                if (tc.Text == "D")
                {
                    tc.Text = "Delete";
                }
            }
        }
        /// <summary>
        /// Hides the grid before binding so that an empty result leaves it hidden with only the
        /// alert showing.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;

            BusinessLayer.BusinessEntities.Admin.CategoryDetails pgm = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();

            // DateTime.Parse throws on text that is not a date, and nothing in this handler
            // catches it.
            gvDept.DataSource = pgm.GetCategoryDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();

            // Rows counts only the rows of the current page; it is zero only when the date range
            // returned nothing.
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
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
                string DateTimePDF = DateTime.Now.ToString("dd/MM/yyyy");
                string TimePDF = DateTime.Now.ToString("hh:mm:ss");

                // With paging off, Rows holds every row of the range rather than one page, so the
                // export covers the whole result and not just the visible page.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.CategoryDetails pgm = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();

                gvDept.DataSource = pgm.GetCategoryDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    // The PDF table takes its width from the grid's declared columns, and each
                    // data row below reads exactly that many cells.
                    int columnscount = gvDept.Columns.Count;

                    // Landscape A4 with margins of 12 left, 12 right, 30 top and 5 bottom, in
                    // points.
                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    // The writer streams the PDF straight into the response body, so setting the
                    // headers after Close works only while the output is still buffered.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
                    // The image file is resolved on disk from the application root; a missing file
                    // throws and lands in the general catch below.
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50.0f, 50.0f);
                    PdfPTable pdfTable = new PdfPTable(columnscount);

                    PdfPCell cell = new PdfPCell(gif);
                    cell.Colspan = columnscount;
                    cell.BorderWidth = 0; cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    PdfPCell cell1 = new PdfPCell(new Phrase("SAMPLE GOVERNMENT \n INFRASTRUCTURE AGENCY \n"));
                    cell1.Colspan = columnscount;
                    cell1.Phrase.Font.Size = 12; cell1.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);

                    cell1.BorderWidth = 0; cell1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    // The agency title is added before the image, so the title prints above the
                    // logo; both span every column, so each fills one whole row.
                    pdfTable.AddCell(cell1);
                    pdfTable.AddCell(cell);
                    DateTime FY = Convert.ToDateTime(txtFDate.Text);
                    DateTime TV = Convert.ToDateTime(txtTDate.Text);

                    // Both dates are printed as two-digit day, abbreviated month name and
                    // four-digit year.
                    PdfPCell cell2 = new PdfPCell(new Phrase("\n Categories  \n\n  From  " + FY.ToString("dd/MMM/yyyy")
                     + "  To  " + TV.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell2.Colspan = columnscount;
                    cell2.Phrase.Font.Size = 12; cell2.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cell2.BorderWidth = 0; cell2.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    pdfTable.AddCell(cell2);

                    //Header Row
                    for (int j = 0; j < columnscount; j++)
                    {
                        // Headers come from the column definitions, not from the rendered header
                        // row that the Excel export uses.
                        cell = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                        cell.HorizontalAlignment = 1;//0=Left, 1=Centre, 2=Right
                        pdfTable.AddCell(cell);
                    }

                    int cellcount = gvDept.Columns.Count;
                    int rowcount = gvDept.Rows.Count;
                    //Data Rows
                    for (int k = 0; k < rowcount; k++)
                    {
                        // Cell text is read after gvRowDataBound has run, so the action column
                        // prints Insert, Update or Delete rather than the letter.
                        for (int l = 0; l < cellcount; l++)
                        {
                            // Empty grid cells render as &nbsp;, which would otherwise print
                            // literally in the report.
                            cell = new PdfPCell(new Phrase((gvDept.Rows[k].Cells[l].Text).Replace("&nbsp;", " ")));
                            cell.Phrase.Font.Size = 09;
                            cell.HorizontalAlignment = 0;//0=Left, 1=Centre, 2=Right
                            pdfTable.AddCell(cell);
                        }
                    }

                    PdfPCell footer = new PdfPCell(new Phrase(""));
                    pdfTable.AddCell(footer);
                    document.Add(pdfTable);
                    document.Close();

                    Response.ContentType = "application/pdf";
                    // The file name is built from the date and a 12-hour time taken when the click
                    // began.
                    Response.AddHeader("content-disposition", "attachment; filename=Categories_" + DateTimePDF + "_" + TimePDF + ".pdf");
                    // Ends the request so no page markup follows the PDF bytes; the empty catch
                    // takes only the abort this raises.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception)
            {
                // Drops any PDF bytes and headers already written so that the page can render
                // again and show the alert instead of a broken file.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string DateTimePDF = DateTime.Now.ToString("dd/MM/yyyy");
                string TimePDF = DateTime.Now.ToString("hh:mm:ss");

                // Same rebind as the PDF export: paging off so the sheet gets every row of the
                // range.
                gvDept.AllowPaging = false;

                BusinessLayer.BusinessEntities.Admin.CategoryDetails pgm = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();

                gvDept.DataSource = pgm.GetCategoryDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    // EPPlus addresses cells from 1, so the header fills sheet row 1 and grid row
                    // r goes to sheet row r + 1; for example grid row 0, cell 0 lands at row 2,
                    // column 1.
                    ExcelPackage objExcelPackage = new ExcelPackage();
                    var worksheet = objExcelPackage.Workbook.Worksheets.Add("Categories");

                    int ColumnCount = gvDept.Columns.Count;
                    int rowcount = gvDept.Rows.Count;

                    //Header Row
                    GridViewRow HeaderRows = gvDept.HeaderRow;
                    for (int j = 1; j <= ColumnCount; j++)
                    {
                        // HeaderRow is only read in this branch, where the grid has at least one
                        // row.
                        worksheet.Cells[1, j].Value = HeaderRows.Cells[j - 1].Text;
                    }

                    //Add body of the Excel Sheet
                    //Data Rows
                    for (int row = 1; row <= rowcount; row++)
                    {
                        for (int col = 1; col <= ColumnCount; col++)
                        {
                            worksheet.Cells[row + 1, col].Value = gvDept.Rows[row - 1].Cells[col - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The workbook is first saved into memory and then copied into the response.
                    using (MemoryStream objMemoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Categories_" + DateTimePDF + "_" + TimePDF + ".xlsx");

                        objExcelPackage.SaveAs(objMemoryStream);
                        objMemoryStream.WriteTo(Response.OutputStream);
                        // Flush sends the headers and the file to the client before End stops the
                        // request; End raises the abort caught just below.
                        Response.Flush();
                        Response.End();
                    }
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception)
            {
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }

        /// <summary>
        /// Shows a browser alert once the page or the partial update loads. The message is placed
        /// inside single quotes in the script as given.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            // ScriptManager registration also works on partial postbacks from an UpdatePanel.
            // Because the key and type are fixed, a second alert registered in the same request is
            // ignored.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Gives typed access to the master page; the cast throws if the page ever runs under a
        /// master of another type.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
