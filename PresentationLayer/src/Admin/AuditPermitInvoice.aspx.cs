/*
 * Shows invoice audit records to signed-in admins in a paged grid: all of them on first load, or
 * only those in a chosen range once both date boxes are filled. Row binding only turns the
 * operation code in column 1 into a word. The PDF and Excel buttons rebind the full range with
 * paging off, copy the grid's rendered cell text into an iTextSharp table or an EPPlus worksheet,
 * and stream the result to the browser as a download that ends with Response.End.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessLayer.BusinessEntities.Employee;
using OfficeOpenXml;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace PresentationLayer.Admin
{
    public partial class AuditPermitInvoice : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests with no AID in session go to the start page, and Redirect ends the response
            // before the grid is bound.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // The unfiltered list is bound only on the first request; every later bind happens in
            // an event handler, because the grid's data source does not survive the postback.
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                cmpVal.Validate();

                Invoice i = new Invoice();
                gvDept.DataSource = i.GetIDetails_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Kept empty so rendering controls outside a server form does not raise the framework's
        /// form check.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        /// <summary>
        /// Gives this page a Master typed as Default1_admin in place of the base property.
        /// </summary>
        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }
        /// <summary>
        /// Each page change rebinds; the date-range query is used only when both boxes are
        /// non-empty, otherwise paging runs over the whole audit list.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                Invoice i = new Invoice();
                gvDept.DataSource = i.GetIDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                Invoice i = new Invoice();
                gvDept.DataSource = i.GetIDetails_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Only data rows are rewritten, and only column 1, which holds the operation code; any
        /// code other than I, U or D stays as stored.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell pcell = e.Row.Cells[1];
               
                if (pcell.Text == "I")
                {
                    pcell.Text = "Insert";
                }
                if (pcell.Text == "U")
                {
                    pcell.Text = "Update";
                }
                if (pcell.Text == "D")
                {
                    pcell.Text = "Delete";
                }
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid stays hidden unless the range returns at least one row; with none, only the
            // alert is shown.
            gvDept.Visible = false;
            Invoice i = new Invoice();
            gvDept.DataSource = i.GetIDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(Page, "No data found");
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
                string date_str = DateTime.Now.ToString("dd/MM/yyyy");
                // The name uses a 12-hour clock, so a file made at 14:05:09 is stamped 02:05:09.
                string time_str = DateTime.Now.ToString("hh:mm:ss");
                // Turning paging off before binding puts the whole range in Rows, so the exported
                // table is not limited to the page on screen.
                gvDept.AllowPaging = false;
                Invoice i = new Invoice();
                gvDept.DataSource = i.GetIDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");

                }
                else
                {
                    gvDept.Visible = true;
                    int columnscount = gvDept.Columns.Count;
                    // Landscape A4 with margins, in points, of 12 left, 12 right, 30 top and 5
                    // bottom.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);
                    // Column count matches the grid; the title, logo and range cells span every
                    // column through Colspan.
                    PdfPTable table = new PdfPTable(columnscount);
                    PdfPCell cell = new PdfPCell(gif);
                    cell.Colspan = columnscount;
                    cell.BorderWidth = 0.0f;
                    cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    PdfPCell cell2 = new PdfPCell(new Phrase("EXAMPLE NATIONAL GOVERNMENT \n DEPARTMENT FOR ROADS & TRANSIT \n"));
                    cell2.Colspan = columnscount;
                    cell2.Phrase.Font.Size = 12.0f;
                    cell2.Phrase.Font.SetStyle(1);
                    cell2.BorderWidth = 0.0f;
                    cell2.HorizontalAlignment = 1;
                    // The title cell goes in before the logo cell, so the title sits above the
                    // logo in the output.
                    table.AddCell(cell2);
                    table.AddCell(cell);
                    DateTime dt = Convert.ToDateTime(txtFDate.Text);
                    DateTime tdt = Convert.ToDateTime(txtTDate.Text);
                    PdfPCell cell3 = new PdfPCell(new Phrase("\n Invoice  \n\n  From  " + dt.ToString("dd/MMM/yyyy") + "  To  " + tdt.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell3.Colspan = columnscount;
                    cell3.Phrase.Font.Size = 12.0f;
                    cell3.Phrase.Font.SetStyle(1);
                    cell3.BorderWidth = 0.0f;
                    cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    table.AddCell(cell3);
                    // Header cells take HeaderText from the column definitions.
                    for (int i1 = 0; i1 < columnscount; i1++)
                    {
                        PdfPCell cell1 = new PdfPCell(new Phrase(gvDept.Columns[i1].HeaderText));
                        cell1.Phrase.Font.Size = 10.0f;
                        cell1.Phrase.Font.SetStyle(1);
                        cell1.HorizontalAlignment = 1;
                        table.AddCell(cell1);
                    }
                    int Cells = gvDept.Columns.Count;
                    // Each grid row adds exactly columnscount cells, so it forms one full table
                    // row in the PDF.
                    for (int total_rows = gvDept.Rows.Count, rows = 0; rows < total_rows; rows++)
                    {
                        for (int col = 0; col < Cells; col++)
                        {
                            // Bound cells render empty values as "&nbsp;"; swapping that for a
                            // space keeps the entity out of the report. Other HTML-encoded
                            // characters are left as they are.
                            PdfPCell cell1 = new PdfPCell(new Phrase(gvDept.Rows[rows].Cells[col].Text.Replace("&nbsp;", " ")));
                            cell1.Phrase.Font.Size = 9.0f;
                            cell1.HorizontalAlignment = 0;//0=Left, 1=Centre, 2=Right
                            table.AddCell(cell1);
                        }
                    }

                    PdfPCell cell6 = new PdfPCell(new Phrase(""));
                    table.AddCell(cell6);
                    document.Add(table);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Invoice_" + date_str + "_" + time_str + ".pdf");
                    // Response.End stops the page here so no page markup follows the PDF bytes; it
                    // works by throwing ThreadAbortException, which the first catch below
                    // swallows.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Clears the partly written response so the page and its alert can be sent in its
                // place.
                Response.Clear();
                Alert(Page, "Unable to create the PDF file. Please check the dates and try again.");
            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string date_str = DateTime.Now.ToString("dd/MM/yyyy");
                string time_str = DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;
                Invoice i = new Invoice();
                gvDept.DataSource = i.GetIDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");

                }
                else
                {
                    gvDept.Visible = true;
                    // EPPlus indexes from 1: row 1 is the header, and grid row j-1 is written to
                    // sheet row j+1, so grid row 2, column 0 lands in cell [4,1].
                    ExcelPackage pck = new ExcelPackage();
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Invoice");
                    int columnscount = gvDept.Columns.Count;
                    int rows = gvDept.Rows.Count;
                    // Header text here comes from the rendered header row, not from the column
                    // definitions as in the PDF export.
                    GridViewRow headerRow = gvDept.HeaderRow;

                    for (int j = 1; j <= columnscount; j++)
                    {
                        ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;
                    }

                    for (int j = 1; j <= rows; j++)
                    {
                        for (int k = 1; k <= columnscount; k++)
                        {

                            ws.Cells[j + 1, k].Value = gvDept.Rows[j - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");

                        }
                    }
                    // The workbook is written to memory, then copied to the response and flushed;
                    // the finally disposes the stream even when Response.End throws.
                    MemoryStream stream = new MemoryStream();
                    try
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Invoice_" + date_str + "_" + time_str + ".xlsx");
                        pck.SaveAs(stream);
                        stream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                    finally
                    {
                        if (stream != null)
                            ((IDisposable)stream).Dispose();

                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                Alert(Page, "Unable to create the Excel file. Please check the dates and try again.");
            }
        }
        /// <summary>
        /// Adds the message as a startup script through ScriptManager so it runs in the browser
        /// after a full or partial postback; with the type and key fixed, only the first Alert in a
        /// request is registered.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            //Creates an alert box.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
    }
}
