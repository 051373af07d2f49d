/*
 * Lists the audit trail of SMS text records and lets the user narrow it to a date range, page
 * through it, or download the range as a PDF or Excel file. Each request first checks the session
 * and the screen rights, then sets the button visibility from those rights; the unfiltered list is
 * bound only on the first load. Every handler binds gvDept again from SText, and the two exports
 * build their output from the text of the bound rows. As a result, the Insert/Update/Delete words
 * set by gvRowDataBound are what appear in the files.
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
    public partial class AuditSText : System.Web.UI.Page
    {
        /// <summary>
        /// The rights block below runs on postbacks too, so hiding a button here also applies to
        /// the request that clicked it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the response, so a session without a designation never reaches the
            // rights lookup.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ARights objARights = new ARights();
            string MRCODE = string.Empty;
            string MCode = string.Empty;
            // Throws if RCODE is absent while Designation is present.
            MRCODE = Session["RCODE"].ToString();
            // A null result leaves MCode empty, and GetScreen is still called with that empty
            // code.
            ARights objEGetModule = objARights.GetScreen_EMP_Trans(MRCODE);
            if (objEGetModule != null)
            {
                MCode = objEGetModule.MCode;
            }
            ARights objScreen = objARights.GetScreen(MRCODE, MCode, "Audit Trail");

            // If GetScreen returns nothing, the user is sent to the dashboard.
            if (objScreen != null)
            {
                // Only a user with every flag at "N" is sent away here; any single "Y" keeps the
                // page open.
                if (objScreen.Add == "N" && objScreen.Update == "N" && objScreen.Delete == "N" && objScreen.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // View controls the search button, Add the PDF button and Update the Excel button;
                // Delete has no button of its own.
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

            // First-request setup only: later postbacks rely on the grid's saved state or on the
            // handler that rebinds it.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                // Resolves data-binding expressions in the markup before gvDept gets its own
                // source below.
                Page.DataBind();

                // Evaluates this validator once on the first load.
                cmpVal.Validate();

                SText objAudit = new SText();

                // Starts with the full audit list, which paging keeps using while either date box
                // is empty.
                gvDept.DataSource = objAudit.GetSTexts_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// The empty override means the page never raises the usual error for a server control
        /// rendered outside a form tag.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }

        #region Grid Page Index

        /// <summary>
        /// Picks the same source the grid is showing, filtered or not, so the new page index lines
        /// up with the rows the user was paging through.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Only an empty string counts as missing; any other text goes to DateTime.Parse, which
            // throws on non-dates.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                SText objEScreen = new SText();

                gvDept.DataSource = objEScreen.GetSTexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                SText objModule = new SText();

                gvDept.DataSource = objModule.GetSTexts_Audit();
                gvDept.DataBind();
            }
        }

        #endregion

        /// <summary>
        /// Column index 1 holds a one-letter action code that is shown as a word, for example "D"
        /// becomes "Delete"; unknown codes pass through unchanged.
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
        /// Hides the grid until the filtered list is known to have rows; an empty list leaves it
        /// hidden and raises the "No data found" alert.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            SText objSText = new SText();
            // Both boxes are parsed without a catch, so bad text here ends the request with an
            // exception.
            gvDept.DataSource = objSText.GetSTexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
        /// Sends the filtered rows as a landscape A4 PDF in the response and ends it; if the range
        /// is empty only the alert is shown.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                string date = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");

                #region PDF
                // With paging off, the bind below puts every row in the range into Rows rather
                // than one page of them.
                gvDept.AllowPaging = false;

                SText objSText = new SText();

                gvDept.DataSource = objSText.GetSTexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    // One table column per grid column; the heading, logo and range cells span
                    // them all, so each takes a full row.
                    int columnCount = gvDept.Columns.Count;

                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    // The PDF is written straight into the response output stream as the document
                    // is built.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);

                    PdfPTable datatable = new PdfPTable(columnCount);
                    // Built before the heading cell but added after it, so the image appears under
                    // the heading text.
                    PdfPCell row1column1 = new PdfPCell(gif);
                    row1column1.Colspan = columnCount;
                    row1column1.BorderWidth = 0;
                    // 1 centers the cell; the data cells use 0 for left alignment.
                    row1column1.HorizontalAlignment = 1;

                    PdfPCell cell = new PdfPCell(new Phrase(("STATE OF NORTHLAND \n" + " DEPARTMENT OF PUBLIC SERVICES \n")));
                    cell.Colspan = columnCount;
                    cell.Phrase.Font.Size = 12;
                    cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cell.BorderWidth = 0;
                    cell.HorizontalAlignment = 1;
                    datatable.AddCell(cell);
                    datatable.AddCell(row1column1);


                    // Parsed again with the current culture, matching the DateTime.Parse calls
                    // used for the query.
                    DateTime fDate = Convert.ToDateTime(txtFDate.Text);
                    DateTime tDate = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell iDate = new PdfPCell(new Phrase(("\n SMS Text  \n\n" + "  From  " + fDate.ToString("dd/MMM/yyyy") + "  To  " + tDate.ToString("dd/MMM/yyyy") + " \n\n")));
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
                    // Each grid row adds count cells, which fill exactly one table row in order.
                    for (int k = 0, j = gvDept.Rows.Count; k < j; k++)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // "&nbsp;" is what GridView writes for an empty cell; it is replaced
                            // with a plain space.
                            PdfPCell cell4 = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[i].Text.Replace("&nbsp;", " ")));
                            cell4.Phrase.Font.Size = 9;
                            cell4.HorizontalAlignment = 0;
                            datatable.AddCell(cell4);
                        }
                    }
                    // Appends one further empty cell after the data rows.
                    PdfPCell cell1 = new PdfPCell(new Phrase(""));

                    datatable.AddCell(cell1);
                    document.Add(datatable);


                    // The PDF is complete once closed; headers are added afterward while the
                    // output is still buffered.
                    document.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=SMS_Text_" + date + "_" + time + ".pdf");
                    // Throws ThreadAbortException to stop the request; the matching catch rethrows
                    // it so the export is not counted as failed.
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
                // Drops the buffered partial PDF so the page comes back with only the alert.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }
        }

        #endregion

        #region Export to Excel

        /// <summary>
        /// Builds a one-sheet .xlsx of the same filtered rows and writes it to the response through
        /// a memory stream.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                #region Excel
                string date = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;

                SText objSText = new SText();

                gvDept.DataSource = objSText.GetSTexts_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                    OfficeOpenXml.ExcelWorksheet workSheet = excel.Workbook.Worksheets.Add("SMSText");
                    int totalCols = gvDept.Columns.Count;
                    int totalRows = gvDept.Rows.Count;

                    // Headers come from the rendered header row, not from the column definitions
                    // the PDF loop reads.
                    GridViewRow headerRow = gvDept.HeaderRow;

                    // The sheet is 1-based: headers go in row 1, and grid row 0 and column 0 map
                    // to sheet row 2 and column 1.
                    for (int i = 1; i <= totalCols; i++)
                    {
                        workSheet.Cells[1, i].Value = headerRow.Cells[i - 1].Text;
                    }
                    for (int j = 1; j <= totalRows; j++)
                    {
                        for (int i = 1; i <= totalCols; i++)
                        {
                            // Replaces the "&nbsp;" that GridView writes for an empty cell with a
                            // plain space.
                            workSheet.Cells[j + 1, i].Value = gvDept.Rows[j - 1].Cells[i - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=SMS_Text_" + date + "_" + time + ".xlsx");
                        // The workbook is saved to memory, then copied into the response output
                        // stream.
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Ends the request with ThreadAbortException, which the catch below
                        // rethrows.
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
                // Clears partial output so the page shows the alert instead of part of a file.
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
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
            // Wraps the message in a JavaScript alert; ScriptManager runs it after both full and
            // partial UpdatePanel postbacks.
            string cstext = "alert('" + message + "');";
            // The type and key never change, so only the first alert registered in a request is
            // added.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", cstext, true);
        }

        #endregion

        /// <summary>
        /// Casts the master page to its concrete type so lbl_User can be set; a different master
        /// type makes the cast throw.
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
