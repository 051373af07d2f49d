/*
 * Shows an audit trail of overload records in a paged grid, with an optional from/to date filter,
 * and exports the filtered rows as a landscape PDF or an Excel workbook written straight into the
 * HTTP response. Page_Load checks the session and the screen rights on every request and turns
 * each button on or off. On the first visit it fills the grid with the unfiltered audit list. The
 * paging, submit and export handlers all rebind gvDept from the business object, because the grid
 * keeps no data source between postbacks. gvRowDataBound rewrites operation codes on each bind, so
 * the exports read the expanded words.
 */
using BusinessLayer.BusinessEntities.Admin;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.SqlServer.Server;
using OfficeOpenXml;
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditGVMOverload : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included, so rights are read again each time and button
        /// visibility never carries over from an earlier request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the request by default, so nothing below runs for a visitor
            // without a designation in session.
            if (Session["Designation"] == null)
                Response.Redirect("~/Default.aspx");

            ARights objRights = new ARights();
            String RCode = string.Empty, MCode = string.Empty; ;
            RCode = Session["RCODE"].ToString();
            // The MCode found here feeds the screen lookup below; if no record comes back, MCode
            // stays empty and that empty value is passed on.
            ARights objResult = objRights.GetScreen_EMP_Admin(Convert.ToString(RCode));
            if (objResult != null)
            { MCode = Convert.ToString(objResult.MCode); }

            ARights objResult1 = objRights.GetScreen(Convert.ToString(RCode), Convert.ToString(MCode), "Audit Trail");
            if (objResult1 != null)
            {
                // Flags are compared as the strings "Y" and "N". Only when all four equal "N" is
                // the user sent to the dashboard; any other value, null included, fails the "N"
                // test and keeps the user here.
                if (objResult1.Add == "N" && objResult1.Update == "N" && objResult1.Delete == "N" && objResult1.View == "N")
                { Response.Redirect("Dashboard.aspx"); }

                // Each button follows one flag: View shows Submit, Add shows the PDF export,
                // Update shows the Excel export. Delete is used only in the all-"N" check above.
                if (objResult1.View == "Y")
                { btnSubmit.Visible = true; }
                else { btnSubmit.Visible = false; }

                if (objResult1.Add == "Y")
                { btnPdf.Visible = true; }
                else { btnPdf.Visible = false; }

                if (objResult1.Update == "Y")
                { btnExcel.Visible = true; }
                else { btnExcel.Visible = false; }
            }

            // First visit only; on later postbacks the labels keep their values through view state
            // and the event handlers rebind the grid.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // Evaluates the page's data-binding expressions before the grid is given its own
                // source below.
                this.Page.DataBind();
                cmpVal.Validate();

                // Starts with the unfiltered audit list, since the date boxes are still empty on
                // the first visit.
                OverloadGVM objsele = new OverloadGVM();
                gvDept.DataSource = objsele.GetOverloadGVM_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// The empty override skips the check ASP.NET makes that a server control renders inside a
        /// server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        /// <summary>
        /// The new page index is set and the query is run again: the date-filtered one when both
        /// boxes have text, otherwise the full list. With only one box filled, the full list is
        /// shown.
        /// </summary>
        protected void gvDept_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                OverloadGVM objdept = new OverloadGVM();
                gvDept.DataSource = objdept.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                OverloadGVM objdept = new OverloadGVM();
                gvDept.DataSource = objdept.GetOverloadGVM_Audit();
                gvDept.DataBind();
            }
        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Column index 1 holds a one-letter operation code. The checks run in turn, but no
                // replacement word equals a later letter, so at most one applies; any other value
                // is left as it is.
                TableCell cell = e.Row.Cells[1];

                if (cell.Text == "I")
                    cell.Text = "Insert";
                if (cell.Text == "U")
                    cell.Text = "Update";
                if (cell.Text == "D")
                    cell.Text = "Delete";
            }
        }

        /// <summary>
        /// The grid is hidden first and shown again only when the filtered query returns rows, so
        /// an empty result leaves just the alert. With paging on, Rows.Count counts the rows of the
        /// current page.
        /// </summary>
        protected void btnSubmit_Click(Object sender, EventArgs e)
        {
            gvDept.Visible = false;
            OverloadGVM objsele = new OverloadGVM();
            gvDept.DataSource = objsele.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(Page, "No data found");
            }
            else
            {
                gvDept.Visible = true;
            }
        }

        protected void btnPdf_Click(Object sender, EventArgs e)
        {
            try
            {
                // DOW and TOM go into the download name. "hh" is a 12-hour clock with no AM/PM
                // marker, so 14:05:09 is written as 02:05:09.
                String DOW = DateTime.Now.ToString("dd/MM/yyyy"); String TOM = System.DateTime.Now.ToString("hh:mm:ss");
                // With paging off, Rows holds every matching record instead of one page, so the
                // export covers the whole date range.
                gvDept.AllowPaging = false;
                OverloadGVM objsele = new OverloadGVM();
                gvDept.DataSource = objsele.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    int colcount = gvDept.Columns.Count;
                    // Landscape A4 with margins of 12 points left and right, 30 at the top and 5
                    // at the bottom. The writer sends the PDF straight into the response body.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);
                    // One table holds everything. The banner cells span all colcount columns, then
                    // come one header cell per column and colcount cells per grid row, which iText
                    // fills left to right and wraps into rows.
                    PdfPTable mtable = new PdfPTable(colcount);
                    PdfPCell mcell = new PdfPCell(gif);
                    mcell.Colspan = colcount;
                    mcell.BorderWidth = 0;
                    mcell.HorizontalAlignment = 1;

                    PdfPCell heading = new PdfPCell(new Phrase("NORTHWIND COMMONWEALTH \n" + " DEPARTMENT FOR ROADS, FREIGHT & TELECOM \n"));
                    heading.Colspan = colcount;
                    heading.Phrase.Font.Size = 12;
                    heading.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    heading.BorderWidth = 0;
                    heading.HorizontalAlignment = 1;
                    // The heading is added before the crest image, so it prints above the image
                    // even though the image cell was built first.
                    mtable.AddCell(heading);
                    mtable.AddCell(mcell);

                    // Convert.ToDateTime and DateTime.Parse use the current culture; text that
                    // does not parse throws and is handled by the general catch below.
                    DateTime from = Convert.ToDateTime(txtFDate.Text);
                    DateTime to = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell brdr = new PdfPCell(new Phrase("\n" + " GVM Overload " + " \n\n" + "  From " + " " + from.ToString("dd/MMM/yyyy") + " " + " To " + " " + to.ToString("dd/MMM/yyyy") + " \n\n"));
                    brdr.Colspan = colcount;
                    brdr.Phrase.Font.Size = 12;
                    brdr.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    brdr.BorderWidth = 0;
                    brdr.HorizontalAlignment = 1;
                    mtable.AddCell(brdr);

                    for (int i = 0; i < colcount; i++)
                    {
                        PdfPCell cell = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                        cell.HorizontalAlignment = 1;
                        mtable.AddCell(cell);
                    }
                    int selectedcount = gvDept.Columns.Count;
                    {
                        for (int i = 0; i < gvDept.Rows.Count; i++)
                        {
                            for (int j = 0; j < selectedcount; j++)
                            {
                                // An empty grid cell renders as the HTML entity "&nbsp;", which is
                                // turned into a plain space so the entity text does not appear in
                                // the PDF.
                                PdfPCell rw = new PdfPCell(new Phrase((gvDept.Rows[i].Cells[j].Text).Replace("&nbsp;", " ")));
                                rw.Phrase.Font.Size = 9;
                                rw.HorizontalAlignment = 0;
                                mtable.AddCell(rw);
                            }
                        }

                        PdfPCell brdr1 = new PdfPCell(new Phrase(""));
                        mtable.AddCell(brdr1);
                        document.Add(mtable);
                        // Closing the document finishes the PDF in the output stream; the headers
                        // that follow mark the response as a downloadable attachment.
                        document.Close();
                        Response.ContentType = "application/pdf";
                        Response.AddHeader("content-disposition", "attachment; filename=GVM_Overload_" + DOW + "_" + TOM + ".pdf");

                        // Response.End stops the page by throwing ThreadAbortException, which the
                        // first catch rethrows so that a finished export is not reported as a
                        // failure.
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
                // Clearing discards any PDF bytes already buffered, so the page can render
                // normally with the alert.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }
        }

        protected void btnExcel_Click(Object sender, EventArgs e)
        {
            try
            {
                String DOW = DateTime.Now.ToString("dd/MM/yyyy"); String TOM = System.DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;
                OverloadGVM objsele = new OverloadGVM();
                gvDept.DataSource = objsele.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    // EPPlus cells are 1-based: row 1 gets the header texts and grid row i-1 goes
                    // to sheet row i+1, so grid row 0 lands on row 2.
                    ExcelPackage pack = new ExcelPackage();
                    ExcelWorksheet ws = pack.Workbook.Worksheets.Add("GVMOverload");

                    int Cols = gvDept.Columns.Count;
                    int Rows = gvDept.Rows.Count;
                    GridViewRow HeaderGridViewRow = gvDept.HeaderRow;

                    {
                        for (int i = 1; i <= Cols; i++)
                        {
                            // The header texts come from the rendered header row here, while the
                            // PDF uses each column's HeaderText.
                            ws.Cells[1, i].Value = HeaderGridViewRow.Cells[i - 1].Text;
                        }
                        for (int i = 1; i <= Rows; i++)
                        {
                            for (int j = 1; j <= Cols; j++)
                            {
                                ws.Cells[i + 1, j].Value = (gvDept.Rows[i - 1].Cells[j - 1].Text).Replace("&nbsp;", " ");
                            }
                        }

                        // The package is saved into memory and the whole buffer is copied to the
                        // response. The finally block still disposes the stream when Response.End
                        // aborts the thread.
                        MemoryStream stream = new MemoryStream();

                        try
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=GVM_Overload_" + DOW + "_" + TOM + ".xlsx");
                            pack.SaveAs(stream);
                            stream.WriteTo(Response.OutputStream);
                            Response.Flush();
                            Response.End();
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                stream.Dispose();
                            }
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Clearing drops any workbook bytes already buffered before the alert is
                // registered.
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }
        }
        /// <summary>
        /// Wraps the message in a JavaScript alert and registers it as a startup script through
        /// ScriptManager, so it also runs after a partial-page postback. Every call uses the key
        /// "MyApplication" with the page type, so within one request only the first message
        /// registered is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Casts base.Master to Default1_custom so that Page_Load can set lbl_User; the cast throws
        /// if the page runs under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
