/*
 * Shows an audit log of payments to signed-in admins as a paged grid. On first load the grid lists
 * every audit record; after a from and to date are entered, it lists only the records in that
 * range. Each bind sends every data row through gvRowDataBound, which turns stored codes into
 * words and adds a contact name found through two business lookups. The PDF and Excel buttons
 * rebind the whole range with paging off, copy the grid's rendered cell text into an iTextSharp
 * table or an EPPlus sheet, and stream it as a download, so the files show the same rewritten text
 * as the grid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessLayer.BusinessEntities.Transporter;
using OfficeOpenXml;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace PresentationLayer.Admin
{
    public partial class AuditPayment : System.Web.UI.Page
    {
        /// <summary>
        /// Any request without AID in session is sent to the start page; Redirect ends the response
        /// there, so the bind below runs only for signed-in users.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Only the first request binds the unfiltered list; on postbacks the event handlers
            // rebind, because the grid's DataSource is not kept between requests.
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                cmpVal.Validate();

                Payment i = new Payment();
                gvDept.DataSource = i.GetPaymentDetails_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Left empty so the framework skips its check that server controls render inside a server
        /// form, which would otherwise throw when a control is rendered outside one.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        /// <summary>
        /// Hides Page.Master with a property typed as Default1_admin, so members of that master can
        /// be reached without a cast.
        /// </summary>
        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }

        /// <summary>
        /// The grid has to be rebound on every page change; the date filter is reused only when
        /// both boxes hold text, so clearing either box pages through the full audit list again.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                Payment i = new Payment();
                gvDept.DataSource = i.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                Payment i = new Payment();
                gvDept.DataSource = i.GetPaymentDetails_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Raised once for each grid row, header and footer included, so the two business objects
        /// are created even for rows the type check then skips.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit p = new NewPermit();
            Registration r = new Registration();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Columns are read by position: 1 holds the operation code, 5 the key passed to
                // GetTID, 6 the card type, and 11 receives the contact name; reordering the grid
                // columns changes what each of these reads.
                TableCell pcell = e.Row.Cells[1];
                TableCell cell = e.Row.Cells[5];
                TableCell namecell = e.Row.Cells[11];
                TableCell cardcell = e.Row.Cells[6];
                // Codes other than I, U and D are left as they are.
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

                string id = cell.Text;
                // If GetTID finds nothing, ids stays 0 and GetRegDetails is still called with 0; a
                // null result from it leaves the name cell blank.
                Int64 ids = 0;
                NewPermit n = p.GetTID(id);
                if (n != null)
                {
                    ids = n.Transporter_ID;
                }
                Registration rs = r.GetRegDetails(ids);
                if (rs != null)
                {
                    namecell.Text = rs.Contact_Person;
                }
                else
                {
                    namecell.Text = "";
                }
                // Only VC and MC are expanded; any other card code is shown unchanged.
                if (cardcell.Text=="VC")
                {
                    cardcell.Text = "Visa Card";
                }
                if (cardcell.Text=="MC")
                {
                    cardcell.Text = "Master Card";
                }
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
                // The grid is hidden before binding and shown again only when the range returns
                // rows, so an empty range shows just the alert and no stale rows.
                gvDept.Visible = false;
                Payment i = new Payment();
                gvDept.DataSource = i.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                // hh is the 12-hour clock, so a file made at 14:05:09 carries 02:05:09 in its
                // name.
                string time_str = DateTime.Now.ToString("hh:mm:ss");
                // With paging off, Rows holds every record in the range rather than one page, so
                // the export covers the whole range.
                gvDept.AllowPaging = false;
                Payment i = new Payment();
                gvDept.DataSource = i.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                    // A4 turned to landscape, with left, right, top and bottom margins of 12, 12,
                    // 30 and 5 points.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The writer sends PDF bytes straight into the response stream as the document
                    // is built, until Close.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);
                    // One PDF column for each grid column; the heading, logo and date-range cells
                    // set Colspan to columnscount so each fills a whole row.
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
                    // The heading cell is added before the logo cell, so the heading prints above
                    // the logo.
                    table.AddCell(cell2);
                    table.AddCell(cell);
                    DateTime dt = Convert.ToDateTime(txtFDate.Text);
                    DateTime tdt = Convert.ToDateTime(txtTDate.Text);
                    PdfPCell cell3 = new PdfPCell(new Phrase("\n Permit Payment  \n\n  From  " + dt.ToString("dd/MMM/yyyy") + "  To  " + tdt.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell3.Colspan = columnscount;
                    cell3.Phrase.Font.Size = 12.0f;
                    cell3.Phrase.Font.SetStyle(1);
                    cell3.BorderWidth = 0.0f;
                    cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    table.AddCell(cell3);
                    // Header text comes from the column definitions, not from the rendered header
                    // row.
                    for (int i1 = 0; i1 < columnscount; i1++)
                    {
                        PdfPCell cell1 = new PdfPCell(new Phrase(gvDept.Columns[i1].HeaderText));
                        cell1.Phrase.Font.Size = 10.0f;
                        cell1.Phrase.Font.SetStyle(1);
                        cell1.HorizontalAlignment = 1;
                        table.AddCell(cell1);
                    }
                    int Cells = gvDept.Columns.Count;
                    for (int total_rows = gvDept.Rows.Count, rows = 0; rows < total_rows; rows++)
                    {
                        for (int col = 0; col < Cells; col++)
                        {
                            // Cell text is read after gvRowDataBound has run, so the PDF shows the
                            // expanded words and contact names, not the raw codes.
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
                    Response.AddHeader("content-disposition", "attachment; filename=Permit_Payment_" + date_str + "_" + time_str + ".pdf");
                    // Ends the response so no page markup follows the PDF; the
                    // ThreadAbortException this raises is passed on by the first catch.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Drops whatever was buffered for the download so the page and its alert can be
                // sent instead.
                Response.Clear();
                Alert(Page, "Unable to create the PDF file");
            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string date_str = DateTime.Now.ToString("dd/MM/yyyy");
                string time_str = DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;
                Payment i = new Payment();
                gvDept.DataSource = i.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    // EPPlus cells are 1-based: row 1 holds the headers and grid row j-1 goes to
                    // sheet row j+1, so grid row 0, column 0 lands in cell [2,1].
                    ExcelPackage pck = new ExcelPackage();
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("PermitPayment");
                    int columnscount = gvDept.Columns.Count;
                    int rows = gvDept.Rows.Count;
                    GridViewRow headerRow = gvDept.HeaderRow;

                    for (int j = 1; j <= columnscount; j++)
                    {
                        // Unlike the PDF export, header text here is read from the rendered header
                        // row.
                        ws.Cells[1, j].Value = headerRow.Cells[j - 1].Text;
                    }

                    for (int j = 1; j <= rows; j++)
                    {
                        for (int k = 1; k <= columnscount; k++)
                        {

                            ws.Cells[j + 1, k].Value = gvDept.Rows[j - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");

                        }
                    }
                    // The workbook is saved to memory first and then copied to the response; the
                    // finally disposes the stream even when Response.End throws.
                    MemoryStream stream = new MemoryStream();
                    try
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Permit_Payment" + date_str + "_" + time_str + ".xlsx");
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
                throw;
            }
            catch (Exception)
            {
                Response.Clear();
                Alert(Page, "Unable to create the Excel file");
            }
        }
        /// <summary>
        /// Registers the message as a startup script through ScriptManager, so it runs in the
        /// browser after a full or partial postback; because the type and key are fixed, a second
        /// Alert in the same request is not added.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            //Creates an alert box.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
    }
}
