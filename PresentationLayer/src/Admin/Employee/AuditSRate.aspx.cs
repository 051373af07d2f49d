/*
 * Shows the audit trail of surcharge records in a grid and exports the rows between two entered
 * dates as a PDF or Excel download. Page_Load runs on every request: it redirects when the session
 * has no designation or the screen has no rights, and sets which of the three buttons show. Only
 * the first load fills the grid, with the unfiltered audit list. Paging, the submit button and
 * both exports rebind gvDept from the business layer. The exports then read the text back out of
 * the bound grid rows, so the action codes gvRowDataBound has already turned into words reach the
 * files that way.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.xml;
using iTextSharp.text.pdf;
using AjaxControlToolkit;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditSRate : System.Web.UI.Page
    {
        /// <summary>
        /// Runs before any button handler on every request, so the rights check and the button
        /// visibility below are applied again on each postback, not only on the first visit.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a designation in session the user goes back to the start page; Redirect ends
            // the response, so nothing below runs.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ARights objARights = new ARights();
            string MRCODE = string.Empty;
            string MCode = string.Empty;
            // Assumes RCODE is in session whenever Designation is; a missing value throws here.
            MRCODE = Session["RCODE"].ToString();
            // The module code comes from this lookup; when it returns null, MCode stays empty and
            // is passed to GetScreen as an empty string.
            ARights objEGetModule = objARights.GetScreen_EMP_Trans(MRCODE);
            if (objEGetModule != null)
            {
                MCode = objEGetModule.MCode;
            }
            ARights objScreen = objARights.GetScreen(MRCODE, MCode, "Audit Trail");

            // When no rights row is returned, the user is sent to the dashboard.
            if (objScreen != null)
            {
                // All four flags "N" means no right on this screen at all, so the page is left.
                if (objScreen.Add == "N" && objScreen.Update == "N" && objScreen.Delete == "N" && objScreen.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // Each right maps to one button: View shows the date search, Add shows the PDF
                // export and Update shows the Excel export; Delete only counts in the all-"N"
                // check above.
                if (objScreen.View == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                if (objScreen.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }
                if (objScreen.Update == "Y")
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

            // The labels and the grid are filled only on the first request; on postbacks the grid
            // keeps its state or is rebound by the handler that was raised.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                // Evaluates the data-binding expressions in the page markup before the grid is
                // given its own source.
                Page.DataBind();

                // Runs this validator once on the first load, so its state is set before any
                // postback.
                cmpVal.Validate();

                Surcharge objAudit = new Surcharge();

                // The first view shows the whole audit list without a date filter; paging keeps
                // using it until both date boxes hold text.
                gvDept.DataSource = objAudit.GetSurcharges_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Overrides the page check that throws when a server control is rendered outside a form
        /// tag; with an empty body no check is made.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }

        #region Grid Page Index

        /// <summary>
        /// The grid is rebound on each page change, and the source must match the list shown, or
        /// the new page index would point into a different list.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Both boxes non-empty picks the date-filtered list; DateTime.Parse throws if either
            // holds text that is not a date, and whitespace passes this test.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                Surcharge objEScreen = new Surcharge();

                gvDept.DataSource = objEScreen.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                Surcharge objModule = new Surcharge();

                gvDept.DataSource = objModule.GetSurcharges_Audit();
                gvDept.DataBind();
            }
        }

        #endregion

        /// <summary>
        /// Rewrites the one-letter action code in the second column (index 1) as a word, for
        /// example "U" becomes "Update"; any other value is left as is. The three checks run in
        /// turn, but a word already written never matches a later letter.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell StatusCell = e.Row.Cells[1];
                if (StatusCell.Text == "I")
                {
                    StatusCell.Text = "Insert";
                }
                if (StatusCell.Text == "U")
                {
                    StatusCell.Text = "Update";
                }
                if (StatusCell.Text == "D")
                {
                    StatusCell.Text = "Delete";
                }
            }
        }

        /// <summary>
        /// The grid is hidden first and shown again only when the date range returned rows, so an
        /// empty search shows an alert and no stale rows.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            Surcharge objSurcharge = new Surcharge();
            // DateTime.Parse throws on empty or unreadable text, and this handler has no catch
            // around it.
            gvDept.DataSource = objSurcharge.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

        #region Export to PDF

        /// <summary>
        /// Writes the date-range rows straight into the response as a landscape A4 PDF and ends the
        /// response; an empty range gives an alert and no file.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                string date = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");

                #region PDF
                // Paging is turned off before binding so Rows holds every row in the range, not
                // only the current page; the PDF is built from these rows.
                gvDept.AllowPaging = false;

                Surcharge objSurcharge = new Surcharge();

                gvDept.DataSource = objSurcharge.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    // The table has one column per declared grid column; the title, logo and date
                    // cells span all of them, so each fills one full row.
                    int columnCount = gvDept.Columns.Count;

                    // Margins are 12, 12, 30 and 5 points for left, right, top and bottom.
                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    // The writer streams into Response.OutputStream, so the PDF bytes share the
                    // response with anything else written to it.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);

                    PdfPTable datatable = new PdfPTable(columnCount);
                    // The logo cell is built here but added after the heading cell, so the heading
                    // text sits above the image.
                    PdfPCell row1column1 = new PdfPCell(gif);
                    row1column1.Colspan = columnCount;
                    row1column1.BorderWidth = 0;
                    // 1 is center alignment in iTextSharp; the data cells below use 0, left.
                    row1column1.HorizontalAlignment = 1;

                    PdfPCell cell = new PdfPCell(new Phrase(("STATE OF NORTHLAND \n" + " DEPARTMENT OF PUBLIC SERVICES \n")));
                    cell.Colspan = columnCount;
                    cell.Phrase.Font.Size = 12;
                    cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cell.BorderWidth = 0;
                    cell.HorizontalAlignment = 1;
                    datatable.AddCell(cell);
                    datatable.AddCell(row1column1);


                    // Convert.ToDateTime reads the text with the current culture, as
                    // DateTime.Parse did for the query, so the range printed matches the range
                    // fetched.
                    DateTime fDate = Convert.ToDateTime(txtFDate.Text);
                    DateTime tDate = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell iDate = new PdfPCell(new Phrase(("\n Permit Surcharge  \n\n" + "  From  " + fDate.ToString("dd/MMM/yyyy") + "  To  " + tDate.ToString("dd/MMM/yyyy") + " \n\n")));
                    iDate.Colspan = columnCount;
                    iDate.Phrase.Font.Size = 12;
                    iDate.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    iDate.BorderWidth = 0;
                    iDate.HorizontalAlignment = 1;
                    datatable.AddCell(iDate);

                    for (int k = 0; k < columnCount; k++)
                    {
                        PdfPCell cell3 = new PdfPCell(new Phrase(gvDept.Columns[k].HeaderText));
                        cell3.Phrase.Font.Size = 10;
                        cell3.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                        cell3.HorizontalAlignment = 1;
                        datatable.AddCell(cell3);
                    }

                    int count = gvDept.Columns.Count;
                    // Cells go in row by row, so columnCount cells per grid row form one table
                    // row; the text is taken from the bound row after gvRowDataBound has replaced
                    // the action code.
                    for (int k = 0, j = gvDept.Rows.Count; k < j; k++)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // GridView renders an empty cell as "&nbsp;". It is swapped for a
                            // space so the entity text does not appear in the file.
                            PdfPCell cell4 = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[i].Text.Replace("&nbsp;", " ")));
                            cell4.Phrase.Font.Size = 9;
                            cell4.HorizontalAlignment = 0;
                            datatable.AddCell(cell4);
                        }
                    }
                    // One more empty cell is appended after the data before the table goes into
                    // the document.
                    PdfPCell cell1 = new PdfPCell(new Phrase(""));

                    datatable.AddCell(cell1);
                    document.Add(datatable);


                    // Closing the document finishes the PDF in the output stream; the content type
                    // and header are set after, while the response is still buffered.
                    document.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Permit_Surcharge_" + date + "_" + time + ".pdf");
                    // Response.End stops the request by throwing ThreadAbortException, which the
                    // first catch passes on so a finished download is not reported as a failure.
                    Response.End();
                }
                #endregion
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Clear drops whatever PDF bytes were buffered, so the page renders with the alert
                // instead of a partial file.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF file. Please check the dates and try again.");
            }
        }

        #endregion

        #region Export to Excel

        /// <summary>
        /// Same flow as the PDF export, but builds an .xlsx workbook with one sheet and sends it
        /// through a memory stream.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                #region Excel
                string date = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;

                Surcharge objSurcharge = new Surcharge();

                gvDept.DataSource = objSurcharge.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage();
                    OfficeOpenXml.ExcelWorksheet workSheet = excel.Workbook.Worksheets.Add("Permit_Surcharge");
                    int totalCols = gvDept.Columns.Count;
                    int totalRows = gvDept.Rows.Count;

                    // Header texts are read from the rendered header row, not from the column
                    // definitions the PDF uses.
                    GridViewRow headerRow = gvDept.HeaderRow;

                    // Worksheet cells are 1-based, so grid column i-1 goes to sheet column i and
                    // row 1 holds the headers; grid row 0 lands on sheet row 2.
                    for (int i = 1; i <= totalCols; i++)
                    {
                        workSheet.Cells[1, i].Value = headerRow.Cells[i - 1].Text;
                    }
                    for (int j = 1; j <= totalRows; j++)
                    {
                        for (int i = 1; i <= totalCols; i++)
                        {
                            workSheet.Cells[j + 1, i].Value = gvDept.Rows[j - 1].Cells[i - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Permit_Surcharge_" + date + "_" + time + ".xlsx");
                        // The package is saved to memory first and then copied into the response
                        // output stream.
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Ends the request through ThreadAbortException, which the catch below
                        // passes on.
                        Response.End();
                    }


                }


            }
            #endregion
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Clears any partial output so the failure shows only as an alert on the page.
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file. Please check the dates and try again.");
            }
        }


        #endregion

        #region Alert Function

        /// <summary>
        /// Function for alert message
        /// </summary>
        /// <param name="page">Page</param>
        /// <param name="message">Message containing information</param>
        public void Alert(Page page, string message)
        {
            // Builds a JavaScript alert call; registering it through ScriptManager lets it run
            // after both full postbacks and partial UpdatePanel postbacks.
            string cstext = "alert('" + message + "');";
            // Every call uses the same type and key, so after the first alert in a request, later
            // ones with this pair are not added.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", cstext, true);
        }

        #endregion

        /// <summary>
        /// Typed access to the master page so lbl_User can be set; the cast throws if the page uses
        /// a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return ((Default1_custom)base.Master);
            }
        }
    }
}
