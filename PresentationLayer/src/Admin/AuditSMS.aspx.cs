/*
 * Lists the audit trail of SMTP settings for administrators in a paged GridView, with a date-range
 * filter and PDF and Excel export. Each handler creates an S_SMTP and rebinds gvDept. It calls the
 * dated audit query when both date boxes are used, and the full audit list on first load. Each
 * bind runs gvRowDataBound, which spells out the action code in cell 1, and the exports read those
 * rebound cell texts. A visitor with no Session["AID"] is redirected before any data is loaded.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using BusinessLayer.BusinessEntities.Admin;
using OfficeOpenXml;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Security.Cryptography;

namespace PresentationLayer.Admin
{
    public partial class AuditSMS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session check comes before the first-load block, and Response.Redirect ends the
            // request, so no query runs when the AID is missing.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Binding happens only on the initial request; postbacks rely on view state until a
            // handler rebinds.
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                cmpVal.Validate();
                S_SMTP sms = new S_SMTP();
                // The initial view is the unfiltered audit list.
                gvDept.DataSource = sms.GetSMTPS_Audit();
                gvDept.DataBind();

            }
        }
        /// <summary>
        /// Returns the master page cast to Default1_admin; a master of any other type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return ((Default1_admin)base.Master);
            }
        }
        /// <summary>
        /// An empty override, so the base check that a control sits inside a server-side form never
        /// throws.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Verifies that the control is rendered */
        }

        /// <summary>
        /// The page keeps no data source between requests, so changing the page repeats the query.
        /// If either date box is empty, it falls back to the unfiltered list.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                // Setting PageIndex before DataBind makes the bind show the chosen page.
                gvDept.PageIndex = e.NewPageIndex;
                S_SMTP sms = new S_SMTP();

                gvDept.DataSource = sms.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();


            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                S_SMTP sms = new S_SMTP();
                gvDept.DataSource = sms.GetSMTPS_Audit();
                gvDept.DataBind();
            }
        }


        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only cell 1, the action code, is rewritten; all other cells keep their bound
                // text.
                TableCell tcell = e.Row.Cells[1];
                

                // The codes are compared exactly: "I" becomes "Insert", "U" becomes "Update" and
                // "D" becomes "Delete". Anything else, lowercase included, is left as it is.
                if (tcell.Text == "I")
                {
                    tcell.Text = "Insert";
                }

                if (tcell.Text == "U")
                {
                    tcell.Text = "Update";
                }

                if (tcell.Text == "D")
                {
                    tcell.Text = "Delete";
                }

            }
        }

        /// <summary>
        /// Searches by date range. The grid is hidden first and shown again only when the current
        /// page holds at least one row; otherwise an alert says nothing was found.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            gvDept.Visible = false;
            S_SMTP sms = new S_SMTP();
            // Both boxes must hold text that DateTime.Parse accepts in the server culture.
            gvDept.DataSource =sms.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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


        /// <summary>
        /// Streams the filtered SMTP audit list as a landscape A4 PDF: a text heading, an image, a
        /// date-range line, the column headers, then every record.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                string date, time;
                date = DateTime.Now.ToString("dd/MM/yyyy");
                time = DateTime.Now.ToString("hh:mm:ss");

                // With paging off, the rebind fills Rows with the whole range, so the PDF is not
                // limited to the visible page.
                gvDept.AllowPaging = false;
                S_SMTP sms = new S_SMTP();
                gvDept.DataSource = sms.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }

                else
                {
                    gvDept.Visible = true;
                    int columnCount = gvDept.Columns.Count;
                    // The margins in points are 12 left, 12 right, 30 top and 5 bottom.
                    iTextSharp.text.Document pdfPage = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    iTextSharp.text.pdf.PdfWriter pdfWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfPage, Response.OutputStream);
                    pdfPage.Open();
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    // The image is drawn at half size in both directions.
                    gif.ScalePercent(50f, 50f);
                    // The table has as many columns as the grid; the full-width cells use that
                    // count as their Colspan.
                    iTextSharp.text.pdf.PdfPTable pdfTable = new iTextSharp.text.pdf.PdfPTable(columnCount);
                    iTextSharp.text.pdf.PdfPCell pdfCell = new iTextSharp.text.pdf.PdfPCell(gif);
                    pdfCell.Colspan = columnCount;

                    pdfCell.BorderWidth = 0f;
                    pdfCell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;

                    iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("EXAMPLE NATIONAL GOVERNMENT \n DEPARTMENT OF SAMPLE SERVICES \n"));
                    cell.Colspan = columnCount;
                    cell.Phrase.Font.Size = 12;
                    // SetStyle(1) makes the text bold.
                    cell.Phrase.Font.SetStyle(1);
                    cell.BorderWidth = 0f;
                    cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;



                    pdfTable.AddCell(cell);
                    pdfTable.AddCell(pdfCell);
                    DateTime FromDate;
                    DateTime ToDate;
                    FromDate = Convert.ToDateTime(txtFDate.Text);
                    ToDate = Convert.ToDateTime(txtTDate.Text);


                    // The range dates are shown as day, three-letter month and year.
                    iTextSharp.text.pdf.PdfPCell cellhead = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n SMTP Settings  \n\n  From  " + FromDate.ToString("dd/MMM/yyyy") + "  To  " + ToDate.ToString("dd/MMM/yyyy") + " \n\n"));
                    cellhead.Colspan = columnCount;
                    cellhead.Phrase.Font.Size = 12;
                    cellhead.Phrase.Font.SetStyle(1);
                    cellhead.BorderWidth = 0f;
                    cellhead.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                    pdfTable.AddCell(cellhead);


                    for (var h = 0; h < columnCount; h++)
                    {

                        // The headings come from each column's HeaderText.
                        iTextSharp.text.pdf.PdfPCell pdfCell1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Columns[h].HeaderText));
                        pdfCell1.Phrase.Font.Size = 10;
                        pdfCell1.Phrase.Font.SetStyle(1);
                        pdfCell1.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                        pdfTable.AddCell(pdfCell1);
                    }

                    int CC = gvDept.Columns.Count;
                    for (int i = 0; i < gvDept.Rows.Count; i++)
                    {
                        for (int j = 0; j < CC; j++)
                        {
                            // A blank grid cell renders as "&nbsp;"; it is swapped for a space so
                            // the entity text does not appear in the PDF.
                            iTextSharp.text.pdf.PdfPCell pdfCell1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            pdfCell1.Phrase.Font.Size = 9;
                            pdfCell1.HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                            pdfTable.AddCell(pdfCell1);
                        }
                    }
                    iTextSharp.text.pdf.PdfPCell pdfcell3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                    pdfTable.AddCell(pdfcell3);

                    pdfPage.Add(pdfTable);
                    // Closing the document completes the PDF in the output stream before the
                    // headers and Response.End.
                    pdfPage.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=SMTP_" + date + "_" + time + ".pdf");
                    // The ThreadAbortException from Response.End is caught and ignored below, so
                    // the download completes.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Any other error clears the partial response and shows an alert instead.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

        }


        /// <summary>
        /// Produces an .xlsx workbook with one sheet: the grid's header texts in row 1, then each
        /// record from row 2 down. The workbook is saved through a MemoryStream into the response.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string date, time;
                // The file-name stamp uses day/month/year and a 12-hour clock.
                date = DateTime.Now.ToString("dd/MM/yyyy");
                time = DateTime.Now.ToString("hh:mm:ss");
                // Paging is turned off so that every record in the range is exported.
                gvDept.AllowPaging = false;

                S_SMTP sms = new S_SMTP();
                gvDept.DataSource = sms.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    //Creates a new Excel Package.
                    using (ExcelPackage Ep = new ExcelPackage())
                    {

                        //Gets our Sheet from the package.
                        var Sheet = Ep.Workbook.Worksheets.Add("SMTP");
                        int TCol = gvDept.Columns.Count;
                        int TRow = gvDept.Rows.Count;

                        //We get our Headers from our Gridview
                        GridViewRow HeaderRow = gvDept.HeaderRow;
                        //We set up our Headers manually [row, col] Row 1, Cell ColN - 1 [The -1 is due to our first cell being A1, while our row 1 starts at 0, so we need to negate 1 to match the two values.].
                        for (int i = 1; i <= TCol; i++)
                            Sheet.Cells[1, i].Value = HeaderRow.Cells[i - 1].Text;

                        //We start at row 2
                        for (int Row = 1; Row <= TRow; Row++)
                        {
                            for (int Col = 1; Col <= TCol; Col++)
                            {

                                // Sheet rows and columns start at 1 while grid indices start at 0,
                                // hence the -1 on both grid indices and the +1 that moves data
                                // below the header.
                                Sheet.Cells[Row + 1, Col].Value = gvDept.Rows[Row - 1].Cells[Col - 1].Text.Replace("&nbsp;", " ");

                            }

                        }

                        // The workbook goes into memory first and is then copied to the output in
                        // one write.
                        MemoryStream stream = new MemoryStream();
                        try
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=SMTP_" + date + "_" + time + ".xlsx");

                            Ep.SaveAs(stream);
                            stream.WriteTo(this.Response.OutputStream);
                            Response.Flush();
                            // Flush sends the file, then End aborts the thread; the finally
                            // disposes the stream, and the outer catch ignores the abort.
                            Response.End();
                        }
                        finally
                        {
                            if (stream != null)
                                stream.Dispose();
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Any other failure clears the headers and partial content and reports through an
                // alert.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

        }

        /// <summary>
        /// Shows the message as a browser alert through a startup script. ScriptManager ignores a
        /// second call in the same request because the key "MyApplication" and the page type stay
        /// the same.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }


    }
}
