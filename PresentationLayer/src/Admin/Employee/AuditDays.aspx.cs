/*
 * Shows audit records for permit days in a paged grid and exports a chosen date range to PDF or
 * Excel. On every request Page_Load checks the session and the user's rights for the "Audit Trail"
 * screen, then shows or hides the three buttons to match. Only the first load binds the unfiltered
 * audit list. The filter, paging and export handlers each rebind gvDept from PermitDays, and the
 * exports copy the grid's rendered cell text rather than the raw data. Empty results and export
 * failures are reported through Alert as a browser alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using System.Data;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using iTextSharp.text.html.simpleparser;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace PresentationLayer.Admin.Employee
{
    /// <summary>
    /// The protected control fields are matched by ID to the page markup, which ASP.NET fills in
    /// before Page_Load runs.
    /// </summary>
    public class AuditDays : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected TextBox txtFDate;
        protected ImageButton iPopup;
        protected AjaxControlToolkit.CalendarExtender Calendar1;
        protected RequiredFieldValidator rfvFDate;
        protected CompareValidator cmpFDate;
        protected TextBox txtTDate;
        protected ImageButton iPopup1;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected CompareValidator cmpVal;
        protected CompareValidator cmpval1;
        protected Button btnSubmit;
        protected Button btnPdf;
        protected Button btnExcel;
        /// <summary>
        /// Every handler rebinds this grid, and both exports read their cells from its Rows after
        /// binding.
        /// </summary>
        protected GridView gvDept;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so when there is no designation in
            // session nothing below runs.
            if (Session["Designation"] == null)
                Response.Redirect("~/Default.aspx");

            ARights aRights = new ARights();
            string MemoNo = string.Empty;
            string MCode = string.Empty;
            // RCODE is the key for both rights lookups, and MCode stays empty when the first
            // lookup returns null.
            MemoNo = Session["RCODE"].ToString();
            ARights CreateChk = aRights.GetScreen_EMP_Trans(MemoNo);
            if (CreateChk != null) { MCode = CreateChk.MCode; }
            ARights ObjRight = aRights.GetScreen(MemoNo, MCode, "Audit Trail");
            if (ObjRight != null)
            {
                // A rights record with all four flags set to "N" is treated the same as having no
                // record.
                if (ObjRight.Add == "N" && ObjRight.Update == "N" && ObjRight.Delete == "N" && ObjRight.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // View controls btnSubmit, Add controls btnPdf and Update controls btnExcel, and
                // any flag other than "Y" hides its button. This runs on postbacks too, so
                // visibility is applied again on each request.
                if (ObjRight.View == "Y") { btnSubmit.Visible = true; }
                else { btnSubmit.Visible = false; }

                if (ObjRight.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }

                if (ObjRight.Update == "Y")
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
                // No rights record for "Audit Trail" means no access to the page.
                Response.Redirect("Dashboard.aspx");
            }

            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();

                // The first view lists the full audit data, and a date range applies only after
                // btnSubmit or an export.
                PermitDays objDay = new PermitDays();
                gvDept.DataSource = objDay.GetDays_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// An empty override turns off the page's check that a control is rendered inside a server
        /// form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        { }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // When both dates are filled, the next page comes from the date-filtered list.
            // Otherwise it comes from the full list, as on first load, so the page change matches
            // the data that was bound.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                // PageIndex is set before DataBind so that the bind renders the requested page.
                gvDept.PageIndex = e.NewPageIndex;
                PermitDays objDay = new PermitDays();
                gvDept.DataSource = objDay.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                PermitDays objDay = new PermitDays();
                gvDept.DataSource = objDay.GetDays_Audit();
                gvDept.DataBind();
            }
        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped, so only data rows have their action code
            // replaced.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cell02 = e.Row.Cells[1];
                // The second column holds a one-letter action code, so "U" becomes "Update". Any
                // other value is left as it is, and once "I" is turned into "Insert" the later
                // checks no longer match.
                if (cell02.Text == "I") { cell02.Text = "Insert"; }
                if (cell02.Text == "U") { cell02.Text = "Update"; }
                if (cell02.Text == "D") { cell02.Text = "Delete"; }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid stays hidden unless the bind below yields rows, so an empty result shows
            // only the alert.
            gvDept.Visible = false;

            PermitDays objDay = new PermitDays();
            gvDept.DataSource = objDay.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();

            if (gvDept.Rows.Count == 0)
            {
                Alert(Page, "No data found");
                return;
            }
            gvDept.Visible = true;
        }

        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                // The date and time are used only to build the download file name.
                string CDate = DateTime.Now.ToString("dd/MM/yyyy");
                string CTime = DateTime.Now.ToString("hh:mm:ss");

                // With paging off, Rows holds every row in the range, not just the current page,
                // so the export includes all of them.
                gvDept.AllowPaging = false;
                PermitDays objDay = new PermitDays();
                gvDept.DataSource = objDay.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    int ColumnsCount;
                    ColumnsCount = gvDept.Columns.Count;

                    // Landscape A4 with margins in points: 12 left, 12 right, 30 top and 5 bottom.
                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    // The PDF is written straight into the response output, so the catch below
                    // must clear it if anything fails.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);
                    PdfPTable objtableHeader = new PdfPTable(ColumnsCount);

                    PdfPCell cellHeader1 = new PdfPCell(gif);
                    // With a colspan equal to the column count, each header cell fills a whole
                    // table row. For example, with 5 columns the text, the image and the date line
                    // each take a row of their own.
                    cellHeader1.Colspan = ColumnsCount;
                    cellHeader1.BorderWidth = 0f;
                    cellHeader1.HorizontalAlignment = 1;

                    PdfPCell cellHeader = new PdfPCell(new Phrase("NATIONAL GOVERNMENT \n EXAMPLE PUBLIC SERVICES AGENCY \n"));
                    cellHeader.Colspan = ColumnsCount;
                    cellHeader.Phrase.Font.Size = 12f;
                    cellHeader.Phrase.Font.SetStyle(Font.BOLD);
                    cellHeader.BorderWidth = 0f;
                    cellHeader.HorizontalAlignment = 1;
                    // The agency text is added before the image, so it appears above it.
                    objtableHeader.AddCell(cellHeader);
                    objtableHeader.AddCell(cellHeader1);

                    DateTime dt = Convert.ToDateTime(txtFDate.Text);
                    DateTime dt1 = Convert.ToDateTime(txtTDate.Text);

                    // The dates from the text boxes are formatted with a three-letter month for
                    // the heading line.
                    PdfPCell cellHeader02 = new PdfPCell(new Phrase("\n Permit Validity Period  \n\n  From  " + dt.ToString("dd/MMM/yyyy") + "  To  " + dt1.ToString("dd/MMM/yyyy") + " \n\n"));
                    cellHeader02.Colspan = ColumnsCount;
                    cellHeader02.Phrase.Font.Size = 12f;
                    cellHeader02.Phrase.Font.SetStyle(Font.BOLD);
                    cellHeader02.BorderWidth = 0f;
                    cellHeader02.HorizontalAlignment = 1;
                    objtableHeader.AddCell(cellHeader02);

                    for (int j = 0; j < ColumnsCount; j++)
                    {
                        // The PDF headings come from the column definitions' HeaderText, while the
                        // Excel export reads the rendered header row instead.
                        PdfPCell objcells = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                        objcells.Phrase.Font.Size = 10f;
                        objcells.Phrase.Font.SetStyle(Font.BOLD);
                        objcells.HorizontalAlignment = 1;
                        objtableHeader.AddCell(objcells);
                    }


                    int cellCount = gvDept.Columns.Count;
                    int rowCount = gvDept.Rows.Count;
                    // Cells are added row by row, and the table wraps every ColumnsCount cells, so
                    // each grid row becomes one PDF row.
                    for (int k = 0; k < rowCount; k++)
                    {
                        for (int l = 0; l < cellCount; l++)
                        {
                            // The GridView renders empty cells as "&nbsp;", and that entity is
                            // replaced by a space here so it does not show up literally.
                            PdfPCell objcells = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[l].Text.Replace("&nbsp;", " ")));
                            objcells.Phrase.Font.Size = 9f;
                            objcells.HorizontalAlignment = 0;
                            objtableHeader.AddCell(objcells);
                        }
                    }

                    PdfPCell cell = new PdfPCell(new Phrase(""));
                    objtableHeader.AddCell(cell);

                    document.Add(objtableHeader);
                    document.Close();
                    // The headers are set after the PDF bytes are written, which works because the
                    // response is buffered and nothing has been sent yet.
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Permit_Valid_Days_" + CDate + "_" + CTime + ".pdf");
                    // Response.End stops the page from rendering its HTML after the PDF, and it
                    // does so by throwing ThreadAbortException.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrowing lets the abort from Response.End pass through, so the generic handler
                // below does not discard a finished export.
                throw;
            }
            catch (Exception)
            {
                // Clearing drops any partial PDF bytes so that the page and its alert can render
                // normally.
                Response.Clear();
                Alert(Page, "Unable to export the PDF.");
            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string CDate = DateTime.Now.ToString("dd/MM/yyyy");
                string CTime = DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;
                PermitDays objDay = new PermitDays();
                gvDept.DataSource = objDay.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    var excelPackage = new ExcelPackage();
                    // EPPlus cells are 1-based, so worksheet row 1 holds the headers and the data
                    // starts at row 2.
                    var worksheet = excelPackage.Workbook.Worksheets.Add("PermitValidPeriod");

                    int columns = gvDept.Columns.Count;
                    int rows = gvDept.Rows.Count;
                    GridViewRow row = gvDept.HeaderRow;
                    for (int j = 1; j <= columns; j++)
                    {
                        worksheet.Cells[1, j].Value = row.Cells[j - 1].Text;
                    }

                    for (int i = 1; i <= rows; i++)
                    {
                        for (int j = 1; j <= columns; j++)
                        {
                            // Grid indexes are 0-based, so grid row 0, cell 0 lands in worksheet
                            // cell [2,1].
                            worksheet.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Permit_Valid_Days" + CDate + "_" + CTime + ".xlsx");
                        // The workbook is saved to memory first and then copied into the response
                        // in one write.
                        excelPackage.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Ends the response after the flush so that no page HTML is appended to
                        // the workbook.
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
                // Drops any partial output so that the alert can be shown on the normal page.
                Response.Clear();
                Alert(Page, "Unable to export the Excel file.");
            }
        }

        public void Alert(System.Web.UI.Page page, string message)
        {
            // The message is placed inside single quotes in a JavaScript alert call.
            string script = "alert('" + message + "');";
            // ScriptManager registration works during UpdatePanel partial postbacks. A second
            // registration with the same type and key in one request is ignored.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Hides Page.Master with a typed cast so that Page_Load can set lbl_User on the master
        /// page.
        /// </summary>
        public new Default1_custom Master
        {
            get { return ((Default1_custom)base.Master); }
        }
    }
}
