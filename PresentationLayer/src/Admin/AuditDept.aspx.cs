/*
 * Shows the audit trail of department records in a paged grid and exports the rows between two
 * dates as a PDF or an Excel file. Each request needs a session value under "AID", or it is
 * redirected to the start page. The first load binds the full trail. Submit, paging and both
 * exports call the business layer's date-range query with the two text boxes. gvRowDataBound
 * spells out the one-letter action code of each bound row, and both exports turn paging off,
 * rebind and copy that rendered cell text into the file before ending the response.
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
    public partial class AuditDept : System.Web.UI.Page
    {
        /// <summary>
        /// Runs before every event handler, so the session check also covers the buttons and paging
        /// below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                // Runs the date comparison validator once on the first load; after it, the
                // unfiltered trail is bound.
                cmpVal.Validate();
                BusinessLayer.BusinessEntities.Admin.Department pgm = new BusinessLayer.BusinessEntities.Admin.Department();
                gvDept.DataSource = pgm.GetDepartments_Audit();
                gvDept.DataBind();
            }
        }

        // To export to MS Excel, MS Word
        // ASP.NET requires a control to be in the runat=server form for Export
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        /// <summary>
        /// Keeps paging within the searched date range when both boxes hold text, and otherwise
        /// pages through the full trail.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Any non-empty text in both boxes takes the filtered path; DateTime.Parse below then
            // throws if either text is not a date.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                // The handler itself must set the index and rebind, since the grid keeps no data
                // source across postbacks.
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.Department pgm = new BusinessLayer.BusinessEntities.Admin.Department();

                gvDept.DataSource = pgm.GetDepartments_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.Department pgm = new BusinessLayer.BusinessEntities.Admin.Department();
                gvDept.DataSource = pgm.GetDepartments_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Replaces the letters I, U and D in the second cell of each data row with the full action
        /// word; other texts pass through unchanged.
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
        /// The grid stays hidden when the range returns no rows, leaving only the alert.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;

            BusinessLayer.BusinessEntities.Admin.Department pgm = new BusinessLayer.BusinessEntities.Admin.Department();

            // Both boxes are parsed without a guard, so text that is not a date throws here.
            gvDept.DataSource = pgm.GetDepartments_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();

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

                // Turning paging off before binding puts every matching row into Rows, so the PDF
                // is not limited to the current page.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Department pgm = new BusinessLayer.BusinessEntities.Admin.Department();

                gvDept.DataSource = pgm.GetDepartments_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                // A result with no rows writes no file; the page simply re-renders with the alert.
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    int columnscount = gvDept.Columns.Count;

                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    // The PDF goes directly into the response stream; the content type and file
                    // name are only added after the document is closed.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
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
                    // The title row precedes the logo row, and each spans the full width given by
                    // columnscount.
                    pdfTable.AddCell(cell1);
                    pdfTable.AddCell(cell);
                    DateTime FY = Convert.ToDateTime(txtFDate.Text);
                    DateTime TV = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell cell2 = new PdfPCell(new Phrase("\n Departments  \n\n  From  " + FY.ToString("dd/MMM/yyyy")
                     + "  To  " + TV.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell2.Colspan = columnscount;
                    cell2.Phrase.Font.Size = 12; cell2.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cell2.BorderWidth = 0; cell2.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    pdfTable.AddCell(cell2);

                    //Header Row
                    for (int j = 0; j < columnscount; j++)
                    {
                        // Header texts are taken from the column definitions, while the Excel
                        // export reads the rendered header row.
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
                        // Reads the rendered cells, so the action column already shows the
                        // spelled-out word set in gvRowDataBound.
                        for (int l = 0; l < cellcount; l++)
                        {
                            // Replaces the &nbsp; that empty grid cells render as.
                            cell = new PdfPCell(new Phrase((gvDept.Rows[k].Cells[l].Text).Replace("&nbsp;", " ")));
                            cell.Phrase.Font.Size = 09;
                            cell.HorizontalAlignment = 0;//0=Left, 1=Centre, 2=Right
                            pdfTable.AddCell(cell);
                        }
                    }

                    PdfPCell footer = new PdfPCell(new Phrase(""));
                    pdfTable.AddCell(footer);
                    // The table is added to the document only after it is complete, and Close
                    // finishes writing it into the response.
                    document.Add(pdfTable);
                    document.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Depts_" + DateTimePDF + "_" + TimePDF + ".pdf");
                    // Ends the request so that no page markup follows the PDF; the abort this
                    // raises is caught and ignored below.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception)
            {
                // Discards partly written output and headers so the alert can render in a normal
                // page.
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

                // Paging is turned off so the worksheet receives every row in the range.
                gvDept.AllowPaging = false;

                BusinessLayer.BusinessEntities.Admin.Department pgm = new BusinessLayer.BusinessEntities.Admin.Department();

                gvDept.DataSource = pgm.GetDepartments_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    ExcelPackage objExcelPackage = new ExcelPackage();
                    // The workbook holds one sheet named Departments.
                    var worksheet = objExcelPackage.Workbook.Worksheets.Add("Departments");

                    int ColumnCount = gvDept.Columns.Count;
                    int rowcount = gvDept.Rows.Count;

                    // Sheet row 1 takes the rendered header texts; because EPPlus indexes from 1,
                    // grid row 0 becomes sheet row 2.
                    GridViewRow HeaderRows = gvDept.HeaderRow;
                    for (int j = 1; j <= ColumnCount; j++)
                    {
                        worksheet.Cells[1, j].Value = HeaderRows.Cells[j - 1].Text;
                    }

                    for (int row = 1; row <= rowcount; row++)
                    {
                        for (int col = 1; col <= ColumnCount; col++)
                        {
                            // Replaces the &nbsp; that empty grid cells render as, so those cells
                            // stay blank.
                            worksheet.Cells[row + 1, col].Value = gvDept.Rows[row - 1].Cells[col - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    using (MemoryStream objMemoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Depts_" + DateTimePDF + "_" + TimePDF + ".xlsx");

                        // The package is written to memory first and then copied whole into the
                        // response body.
                        objExcelPackage.SaveAs(objMemoryStream);
                        objMemoryStream.WriteTo(Response.OutputStream);
                        // Flush pushes the file to the client, and End then stops the page,
                        // throwing the abort that the empty catch takes.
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
        /// Registers a one-time script that raises a browser alert with the message placed between
        /// single quotes.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            // The fixed key "MyApplication" with the page type means only the first alert
            // registered in a request is kept.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Casts the base master page to its concrete type, which throws if the page is hosted by a
        /// different master.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
