/*
 * Shows employee tracking records in a paged grid and exports a date-filtered set of them as a PDF
 * or an .xlsx download. Every handler creates a new Track_Emp and rebinds gvDept, because the page
 * keeps no data of its own between requests. The first visit lists all records. The submit, paging
 * and export handlers use the from and to dates typed in txtFDate and txtTDate. Both exports first
 * rebind the grid with paging off and then read its rendered cells, so the file follows the grid's
 * own columns and text. Alert reports empty results and failed exports through a client-side
 * script.
 */
using OfficeOpenXml;
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer;
using System.Data.SqlClient;
using BusinessLayer.BusinessEntities.Admin;


namespace PresentationLayer.Admin
{
    public partial class EmpLogs : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only sessions holding an AID value may see this page. Response.Redirect with a URL
            // alone ends the response, so nothing below runs for other visitors.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // On the first request the grid lists all records with no date filter; on postbacks,
            // binding is left to the event handlers.
            if (!Page.IsPostBack)
            {

                Page.DataBind();
                cmpVal.Validate();
                BusinessLayer.BusinessEntities.Admin.Track_Emp obj = new BusinessLayer.BusinessEntities.Admin.Track_Emp();

                gvDept.DataSource = obj.GetEMP_Track();
                gvDept.DataBind();


            }
        }


        /// <summary>
        /// Left empty so that the base check, which throws when a server control renders outside a
        /// server form, is skipped.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {


        }

        /// <summary>
        /// Rebinds because the grid keeps no data source across postbacks. The page index is set
        /// before DataBind so that the bind shows the new page. The date filter applies only when
        /// both boxes hold text; if either is empty, the full list is paged instead, as on the
        /// first load.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.Track_Emp obj = new BusinessLayer.BusinessEntities.Admin.Track_Emp();
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = obj.GetEMP_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = obj.GetEMP_Track();
                gvDept.DataBind();
            }

        }




        /// <summary>
        /// Hides the grid before binding so that it stays hidden when the range matches nothing.
        /// Both boxes must hold text that DateTime.Parse accepts for the current culture, or the
        /// parse throws.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            BusinessLayer.BusinessEntities.Admin.Track_Emp obj = new BusinessLayer.BusinessEntities.Admin.Track_Emp();
            gvDept.DataSource = obj.GetEMP_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
        /// Builds a landscape A4 PDF of the filtered employee logs directly into the response; on
        /// an exception the partial output is cleared and the user is alerted.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {//exporting to PDF

                // These two values feed only the download's file name; "hh" is a 12-hour clock
                // with no AM/PM marker.
                String date = DateTime.Now.ToString("dd/MM/yyyy");
                String time = DateTime.Now.ToString("hh:mm:ss");


                // With paging off, the bind puts every matching record into Rows rather than one
                // page, so the loops below export the whole range.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Track_Emp obj = new BusinessLayer.BusinessEntities.Admin.Track_Emp();
                gvDept.DataSource = obj.GetEMP_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {


                    Alert(this.Page, "No data found");

                }

                else
                {

                    gvDept.Visible = true;
                    // The table width follows the grid's declared Columns collection. Each banner
                    // cell below spans all of them, so each one fills a full table row.
                    int columnscount = gvDept.Columns.Count;
                    // Landscape A4, with margins in points: 12 left, 12 right, 30 top and 5
                    // bottom.
                    Document document = new Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The writer streams straight into the response body. ASP.NET buffers output
                    // by default, so the content type and file name set after Close still reach
                    // the client.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    //Resize image depend upon your need
                    logo.ScalePercent(50f, 50f);
                    PdfPTable table = new PdfPTable(columnscount);
                    PdfPCell logoByte = new PdfPCell(logo);
                    logoByte.Colspan = columnscount;
                    logoByte.BorderWidth = 0;
                    // 1 is iText's centre alignment; the data cells below use 0, which is left.
                    logoByte.HorizontalAlignment = 1;
                    PdfPCell texthead = new PdfPCell(new Phrase("EXAMPLELAND STATE \n INFRASTRUCTURE DIVISION \n"));
                    texthead.Colspan = columnscount;
                    texthead.Phrase.Font.Size = 12;
                    texthead.Phrase.Font.SetStyle(Font.BOLD);
                    texthead.BorderWidth = 0;
                    texthead.HorizontalAlignment = 1;
                    // Cells fill rows left to right, so adding the heading before the logo puts
                    // the division name above the image. Example: with 6 columns, each colspan-6
                    // cell takes a whole row, giving heading, logo, date range, and then one
                    // header row of 6 cells.
                    table.AddCell(texthead);

                    table.AddCell(logoByte);

                    // Re-read only for the banner text, where the dates print as day, abbreviated
                    // month name and four-digit year.
                    DateTime my_from_date = Convert.ToDateTime(txtFDate.Text);

                    DateTime my_to_date = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell text = new PdfPCell(new Phrase("\n Employee Logs  \n\n  From  " + my_from_date.ToString("dd/MMM/yyyy") + "  To  " + my_to_date.ToString("dd/MMM/yyyy") + " \n\n"));
                    text.Colspan = columnscount;
                    text.Phrase.Font.Size = 12;
                    text.Phrase.Font.SetStyle(Font.BOLD);
                    text.BorderWidth = 0;
                    text.HorizontalAlignment = 1;
                    table.AddCell(text);


                    //add header
                    for (int i = 0; i < columnscount; i++)
                    {

                        // Header labels come from the column definitions, not from the rendered
                        // header row that the Excel export reads.
                        PdfPCell cell = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(Font.BOLD);
                        cell.HorizontalAlignment = 1;
                        table.AddCell(cell);

                    }
                    //add GridView Data

                    int cellss = gvDept.Columns.Count;
                    int rows = gvDept.Rows.Count;

                    // Adds one table cell per grid cell, row by row, so each grid row fills
                    // exactly one table row.
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < cellss; j++)
                        {

                            // Replaces the "&nbsp;" that empty cells render, which would otherwise
                            // appear as text in the PDF.
                            PdfPCell cell = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            cell.Phrase.Font.Size = 9;
                            cell.HorizontalAlignment = 0;
                            table.AddCell(cell);

                        }
                    }

                    PdfPCell text1 = new PdfPCell(new Phrase(""));

                    table.AddCell(text1);



                    document.Add(table);

                    // Close finishes the PDF and writes it to the response stream, so it has to
                    // come before Response.End.
                    document.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Employee_Logs_" + date + "_" + time + ".pdf");
                    // Ends the response so no page HTML follows the PDF; the ThreadAbortException
                    // it raises is caught by its own empty catch.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Drops both the headers and the buffered body, so the page with the alert is sent
                // in place of a broken download.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }


        }


        /// <summary>
        /// Exports the filtered employee logs as an .xlsx workbook; errors clear the output and
        /// alert the user.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {

                String date = DateTime.Now.ToString("dd/MM/yyyy");
                String time = DateTime.Now.ToString("hh:mm:ss");




                // As in the PDF export, paging is switched off first so that every matching row is
                // bound and written.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Track_Emp obj = new BusinessLayer.BusinessEntities.Admin.Track_Emp();
                gvDept.DataSource = obj.GetEMP_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {


                    Alert(this.Page, "No data found");

                }

                else
                {

                    gvDept.Visible = true;
                    using (ExcelPackage pck = new ExcelPackage())
                    {


                        // Worksheet cells are 1-based. Row 1 holds the headers, and grid row index
                        // k goes to sheet row k + 2. Example: the first grid row (index 0) lands
                        // in row 2, and the fifth (index 4) lands in row 6.
                        ExcelWorksheet ws = pck.Workbook.Worksheets.Add("EmployeeLogs");



                        int columnscount = gvDept.Columns.Count;
                        int rowscount = gvDept.Rows.Count;

                        // Header text here comes from the rendered header row, not from the column
                        // HeaderText values that the PDF uses.
                        GridViewRow headerrow = gvDept.HeaderRow;

                        for (int i = 1; i <= columnscount; i++)
                        {
                            ws.Cells[1, i].Value = headerrow.Cells[i - 1].Text;
                        }
                        for (int i = 1; i <= rowscount; i++)
                        {
                            for (int j = 1; j <= columnscount; j++)
                            {
                                // Each value is assigned as a string, so numbers and dates from
                                // the grid arrive in the sheet as text.
                                ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                            }
                        }
                        // The workbook is saved to memory first and then copied into the response
                        // body in one write.
                        using (var memoryStream = new MemoryStream())
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=Employee_Logs_" + date + "_" + time + ".xlsx");
                            pck.SaveAs(memoryStream);
                            memoryStream.WriteTo(Response.OutputStream);
                            // Flush sends the headers and the workbook before End stops the page;
                            // the first catch swallows the ThreadAbortException that End raises.
                            Response.Flush();
                            Response.End();
                        }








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
        /// Shows the message in a browser alert once the page loads, placing the text between
        /// single quotes as given. The page type and the fixed key "MyApplication" identify the
        /// script, so a later registration under the same pair in one request is ignored.
        /// </summary>
        public void Alert(System.Web.UI.Page page, String message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Hides Page.Master with a typed view of the master page; the cast throws if this page's
        /// master is of any other type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

    }
}
