/*
 * Lists audit entries for email texts in a paged grid, turns single-letter operation codes into
 * words, and exports a chosen date range as PDF or Excel. The first load binds the full audit list
 * from EText.GetETexts_Audit. Searching, paging with both dates filled, and both exports use
 * GetETexts_Audit_Date. Each export turns paging off, rebinds and copies the grid's cell text, so
 * the code-to-word mapping applied while rows bind also appears in the files. Without an admin
 * session entry the request is redirected to the start page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer;
using BusinessLayer.BusinessEntities.Admin;
using System.Net.Mail;
using System.IO;
using BusinessLayer.BusinessEntities.Employee;
using System.Data;
using System.Web.Services;
using Newtonsoft.Json;
using System.Drawing.Printing;
using OfficeOpenXml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Emp = BusinessLayer.BusinessEntities.Employee;
using File = System.IO.File;

namespace PresentationLayer.Admin
{
    public partial class AuditEText : System.Web.UI.Page
    {
        #region "Event"

        protected void Page_Load(object sender, EventArgs e)
        {

            // The single-argument Redirect ends the response, so nothing below runs for a request
            // without a session.
            if ((Session["AID"] == null))
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!(Page.IsPostBack))
            {
                // DataBind resolves the page's binding expressions. Validate then evaluates the
                // cmpVal comparison once so its IsValid state exists on the first render.
                Page.DataBind();
                cmpVal.Validate();

                EText c = new EText();


                gvDept.DataSource = c.GetETexts_Audit();
                gvDept.DataBind();

            }
        }



        /// <summary>
        /// An empty body switches off the runtime check that throws when a server control renders
        /// outside a form tag.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        #endregion
        #region "Btn Events"
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Grid data is not kept across postbacks, so each page change reassigns the source.
            // The date-filtered query is used only when both boxes are non-empty; otherwise the
            // full list is used, as on first load.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                EText c = new EText();
                gvDept.DataSource = c.GetETexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));

                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                EText c = new EText();
                gvDept.DataSource = c.GetETexts_Audit();

                gvDept.DataBind();
            }

        }

        /// <summary>
        /// Runs for each row as DataBind creates it, and the type check skips header and footer
        /// rows. Column index 1 holds the operation code: "I", "U" and "D" become Insert, Update
        /// and Delete, and any other value stays as bound. A replaced word matches none of the
        /// later letters, so at most one branch changes a cell.
        /// </summary>
        protected void gvRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if ((e.Row.RowType == DataControlRowType.DataRow))
            {
                TableCell status = e.Row.Cells[1];
                if ((status.Text == "I"))
                {
                    status.Text = "Insert";
                }

                if ((status.Text == "U"))
                {
                    status.Text = "Update";
                }

                if ((status.Text == "D"))
                {
                    status.Text = "Delete";
                }
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid is hidden before the search and shown only when rows come back, so an empty
            // range shows just the alert.
            gvDept.Visible = false;
            EText c = new EText();
            gvDept.DataSource = c.GetETexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));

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
                var getDate = DateTime.Now;
                string GetDate = getDate.ToString("dd/MM/yyyy");
                string GetTime = DateTime.Now.ToString("hh:mm:ss");
                // Paging must be off before DataBind so that every matched entry becomes a row.
                // With paging on, Rows holds only the current page.
                gvDept.AllowPaging = false;
                EText c = new EText();

                gvDept.DataSource = c.GetETexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

                    // The page is A4 turned landscape, with margins of 12, 12, 30 and 5 points
                    // (left, right, top, bottom). GetInstance ties the document to the response
                    // stream, so Open and each Add write PDF bytes for the download.
                    Document objdocument = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    PdfWriter.GetInstance(objdocument, Response.OutputStream);
                    objdocument.Open();

                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    image.ScalePercent(50f, 50f);


                    // The table's column count equals the number of declared grid columns. The
                    // full-width banner cells (title, then crest image, then date line) each fill
                    // one row.
                    PdfPTable objtable = new PdfPTable(columnCount);

                    PdfPCell cell_image = new PdfPCell(image);
                    cell_image.Colspan = columnCount;
                    cell_image.BorderWidth = 0;
                    cell_image.HorizontalAlignment = Element.ALIGN_CENTER;


                    PdfPCell objcell1 = new PdfPCell(new Phrase("STATE OF EXAMPLELAND \n DEPARTMENT OF PUBLIC INFRASTRUCTURE \n"));
                    objcell1.Colspan = columnCount;
                    objcell1.Phrase.Font.Size = 12;
                    objcell1.Phrase.Font.SetStyle(Font.BOLD);
                    objcell1.BorderWidth = 0;
                    objcell1.HorizontalAlignment = Element.ALIGN_CENTER;
                    objtable.AddCell(objcell1);
                    objtable.AddCell(cell_image);



                    // The date line uses dd/MMM/yyyy, giving a three-letter month name rather than
                    // a number.
                    DateTime startDate = Convert.ToDateTime(txtFDate.Text);
                    DateTime endDate = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell objcell2 = new PdfPCell(new Phrase("\n Email Text  \n\n  From  " + startDate.ToString("dd/MMM/yyyy") + "  To  " + endDate.ToString("dd/MMM/yyyy") + " \n\n"));
                    objcell2.Colspan = columnCount;
                    objcell2.Phrase.Font.Size = 12;
                    objcell2.Phrase.Font.SetStyle(Font.BOLD);
                    objcell2.BorderWidth = 0;
                    objcell2.HorizontalAlignment = Element.ALIGN_CENTER;
                    objtable.AddCell(objcell2);


                    // There is one bold, centred header cell per column, taken from HeaderText,
                    // forming a single table row.
                    for (int i = 0; i < columnCount; i++)
                    {
                        PdfPCell objcell = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        objcell.Phrase.Font.Size = 10;
                        objcell.Phrase.Font.SetStyle(Font.BOLD);
                        objcell.HorizontalAlignment = Element.ALIGN_CENTER;
                        objtable.AddCell(objcell);

                    }

                    int rowscount = gvDept.Columns.Count;
                    // Rows fill left to right; for example, 4 columns and 2 grid rows add 8 cells,
                    // making two full table rows after the banner and header rows. Status cells
                    // already read Insert, Update or Delete because the row-bound handler ran
                    // during the rebind.
                    for (int k = 0, loopTo = gvDept.Rows.Count - 1; k <= loopTo; k++)
                    {
                        for (int j = 0, loopTo1 = rowscount - 1; j <= loopTo1; j++)
                        {
                            // "&nbsp;" is how GridView renders an empty cell. It is swapped for a
                            // space so the entity does not show in the PDF.
                            PdfPCell objcell3 = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[j].Text.Replace("&nbsp;", " ")));
                            objcell3.Phrase.Font.Size = 9;
                            objcell3.HorizontalAlignment = Element.ALIGN_LEFT;
                            objtable.AddCell(objcell3);
                        }
                    }

                    PdfPCell objcell4 = new PdfPCell(new Phrase(""));
                    objtable.AddCell(objcell4);

                    objdocument.Add(objtable);
                    // Close completes the document and its table in the response stream.
                    objdocument.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=" + "Email_Text_" + GetDate + "_" + GetTime + ".pdf");

                    // End throws ThreadAbortException, which the empty catch below swallows. Any
                    // real error clears the partial output and shows an alert.
                    Response.End();

                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

           
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                var getDate = DateTime.Now;
                string GetDate = getDate.ToString("dd/MM/yyyy");
                string GetTime = DateTime.Now.ToString("hh:mm:ss");
                // Paging is off so that the rebind yields every matched entry as a row to copy
                // into the sheet.
                gvDept.AllowPaging = false;
                EText c = new EText();


                gvDept.DataSource = c.GetETexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));



                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {

                    gvDept.Visible = true;
                    // The worksheet is named EmailText. EPPlus indexes from 1, so the header goes
                    // in row 1 and 0-based grid row r lands in row r+2; the third grid row, for
                    // example, is written to row 4.
                    var workbook = new ExcelPackage();
                    var worksheet = workbook.Workbook.Worksheets.Add("EmailText");
                    int totalcols = gvDept.Columns.Count;
                    int rowcount = gvDept.Rows.Count;
                    // HeaderRow carries the rendered column titles. It is present because the row
                    // count was checked to be non-zero.
                    var row = gvDept.HeaderRow;


                    for (int i = 1; i <= totalcols; i++)
                    {
                        // Add Header row to excel file  
                        worksheet.Cells[1, i].Value = row.Cells[i - 1].Text;
                    }
                    for (int j = 1; j <= rowcount; j++)
                    {
                        for (int k = 1; k <= totalcols; k++)
                        {
                            // Add row data to excel file  
                            worksheet.Cells[j + 1, k].Value = gvDept.Rows[j - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    using (var memoryStream = new MemoryStream())
                    {
                        // The attachment header and content type are set before the workbook bytes
                        // reach the response.
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=" + "Email_Text_" + GetDate + "_" + GetTime + ".xlsx");


                        //Save the Excel spreadsheet to a MemoryStream and write it out as a file to the client.  
                        workbook.SaveAs(memoryStream);
                        // The package is saved to memory, copied into the response in one write
                        // and flushed. End then stops page rendering so no HTML follows the file.
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }

            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Clearing the headers removes the attachment disposition, so the page renders
                // normally and the alert can appear.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

 
        }

        #endregion
        #region "Alert Dialouge"

        /// <summary>
        /// Builds a JavaScript alert call from the message and registers it through ScriptManager,
        /// so it runs after both full and partial postbacks. A repeat registration with the same
        /// type and fixed key in one request is ignored.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        #endregion
        /// <summary>
        /// Gives typed access to the master page; the cast throws if the master is not
        /// Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
    }
}
