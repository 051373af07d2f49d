/*
 * Shows audit rows fetched through PermitDays to a user whose session holds "AID". The list starts
 * unfiltered and is then limited to the range typed into txtFDate and txtTDate, and the same range
 * can be downloaded as a PDF or an Excel file. Every handler creates its own PermitDays object and
 * rebinds gvDept, because the grid is fed by assigning DataSource rather than through a data
 * source control. Paging repeats the filtered or the full query, depending on the date boxes. Both
 * exports turn paging off and read every bound row back out of the grid's cells, and Alert reports
 * empty results and failed exports.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using iTextSharp.text;
using System.Data.SqlClient;
using iTextSharp.text.xml;
using iTextSharp.text.pdf;
using System.Net.Mail;
using OfficeOpenXml;
using OfficeOpenXml.Style;


namespace PresentationLayer.Admin
{
    public partial class AuditDays : System.Web.UI.Page
    {
        /// <summary>
        /// Guards every request on the "AID" session value; Response.Redirect with its default
        /// arguments ends the request, so nothing below runs without it. Only the first GET binds
        /// data here, and later postbacks leave binding to the event handlers.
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
                cmpVal.Validate();

                
                // No date filter yet; the range is applied only once the user submits, pages or
                // exports.
                BusinessLayer.BusinessEntities.Admin.PermitDays cnt = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                gvDept.DataSource = cnt.GetDays_Audit();
                gvDept.DataBind();
            }

        }
       
       
        /// <summary>
        /// Typed view of the master page; the cast throws InvalidCastException if the page is
        /// placed under a master of any other type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }



        /// <summary>
        /// Left empty so that the base check, which throws when a server control renders outside a
        /// runat=server form, never fires for this page.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }


        /// <summary>
        /// A manual page change must set PageIndex and rebind, since no data source control does
        /// it. If both date boxes hold text, the filtered query is repeated so that paging stays
        /// inside the submitted range. If either box is empty, the full audit list is paged
        /// instead. Both dates are parsed with the current culture.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.PermitDays cnt = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                gvDept.DataSource = cnt.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.PermitDays cnt = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                gvDept.DataSource = cnt.GetDays_Audit();
                gvDept.DataBind();
            }
        }


        /// <summary>
        /// Only data rows are touched; header and footer rows keep their text. The second cell
        /// holds a one-letter action code and the three checks run in turn. For example, "U" fails
        /// the first check, becomes "Update" at the second, and "Update" then no longer matches
        /// "D". Any other value is left as it is.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell td = e.Row.Cells[1];
                if (td.Text == "I")
                {
                    td.Text = "Insert";
                }
                if (td.Text == "U")
                {
                    td.Text = "Update";
                }
                if (td.Text == "D")
                {
                    td.Text = "Delete";
                }
            }


        }


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Hidden before binding so that an empty result leaves only the alert on screen; the
            // grid is shown again only when at least one row came back.
            gvDept.Visible = false;
            BusinessLayer.BusinessEntities.Admin.PermitDays cnt = new BusinessLayer.BusinessEntities.Admin.PermitDays();
            gvDept.DataSource = cnt.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(Page, "No data found");
                return;
            }

            gvDept.Visible = true;
        }

        /// <summary>
        /// The exception Response.End raises to stop the page is passed on; any other failure
        /// clears the partial output and shows an alert.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                // The export's date and time go into the download file name; "hh" is the 12-hour
                // clock.
                string dt = DateTime.Now.ToString("dd/MM/yyyy");
                string time = System.DateTime.Now.ToString("hh:mm:ss");
                // With paging on, Rows would hold only the current page, so it is turned off
                // before the bind to put every matching row into Rows for the loops below.
                gvDept.AllowPaging = false;

                BusinessLayer.BusinessEntities.Admin.PermitDays cnt = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                gvDept.DataSource = cnt.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                // Hidden until the row count is known, as in the submit handler: no rows means no
                // grid and an alert, otherwise the grid is shown and exported.
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {

                    gvDept.Visible = true;
                    // The PDF table gets one column per declared grid column, and each full-width
                    // cell below uses this count as its Colspan.
                    int sts = gvDept.Columns.Count;

                    //Creating instance of the PDF file
                    Document pdfDoc = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The writer sends PDF bytes straight into the response stream. The headers
                    // set after Close still reach the client only while the response is buffered
                    // until Response.End.
                    PdfWriter.GetInstance(pdfDoc, Response.OutputStream);

                    // Opening the PDF file through PDFDoc instance to write contents to the PDF file
                    pdfDoc.Open();
                    iTextSharp.text.Image images = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    images.ScalePercent(50.0f, 50.0f);
                    // defining table and setting its number of columns

                    PdfPTable tblstd = new PdfPTable(sts);
                    PdfPCell clstdimg = new PdfPCell(images);
                    clstdimg.Colspan = sts;
                    clstdimg.BorderWidth = 0f;
                    // In iTextSharp, HorizontalAlignment 1 centres a cell and 0, used for the data
                    // cells, left-aligns it.
                    clstdimg.HorizontalAlignment = 1;
                    PdfPCell clstd1 = new PdfPCell(new Phrase("THE UNITED REPUBLIC OF TANZANIA \n MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION \n"));
                    clstd1.Colspan = sts;
                    clstd1.Phrase.Font.Size = 12;
                    clstd1.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    clstd1.BorderWidth = 0f;
                    clstd1.HorizontalAlignment = 1;
                    // The title cell is added before the crest cell, so the title prints above the
                    // image.
                    tblstd.AddCell(clstd1);

                    tblstd.AddCell(clstdimg);
                    // These parse the same text as the DateTime.Parse call above and reprint it
                    // with an abbreviated month name for the heading.
                    DateTime fdt = System.Convert.ToDateTime(txtFDate.Text);
                    DateTime tdt = System.Convert.ToDateTime(txtTDate.Text);


                    PdfPCell cldate5 = new PdfPCell(new Phrase("\n Permit Validity Period  \n\n  From  " + fdt.ToString("dd/MMM/yyyy") + "  To  " + tdt.ToString("dd/MMM/yyyy") + " \n\n"));
                    cldate5.Colspan = sts;
                    cldate5.Phrase.Font.Size = 12;
                    cldate5.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cldate5.BorderWidth = 0f;
                    cldate5.HorizontalAlignment = 1;
                    tblstd.AddCell(cldate5);

                    // Assigning headers from grid view to PdfPCell header
                    for (int cell = 0; cell < sts; cell++)
                    {
                        // Header cells take each declared column's HeaderText in order, so they
                        // line up with the data cells added after them.
                        PdfPCell cellsheader = new PdfPCell(new Phrase(gvDept.Columns[cell].HeaderText));
                        cellsheader.Phrase.Font.Size = 10;
                        cellsheader.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                        cellsheader.HorizontalAlignment = 1;
                        tblstd.AddCell(cellsheader);
                    }

                    //Add columns to PdfPCells to pdfptable
                    int colsCount = gvDept.Columns.Count;
                    int rowCount = gvDept.Rows.Count;

                    // The table fills cells left to right and wraps after sts cells. Adding
                    // colsCount cells per grid row therefore keeps each grid row on one table row,
                    // because colsCount equals sts. For example, 3 rows of 5 columns add 15 cells
                    // after the 5 header cells.
                    for (int firstrow = 0; firstrow < rowCount; firstrow++)
                    {
                        for (int pdfrow = 0; pdfrow < colsCount; pdfrow++)
                        {
                            // Empty GridView cells render as the HTML entity "&nbsp;". It is
                            // swapped for a space so the entity text does not show in the PDF.
                            PdfPCell cellsheader = new PdfPCell(new Phrase(gvDept.Rows[firstrow].Cells[pdfrow].Text.Replace("&nbsp;", " ")));
                            cellsheader.Phrase.Font.Size = 9;
                            cellsheader.HorizontalAlignment = 0;
                            tblstd.AddCell(cellsheader);
                        }
                    }


                    PdfPCell cphrasesl1 = new PdfPCell(new Phrase(""));
                    tblstd.AddCell(cphrasesl1);


                    //Adding pdf table to document instance
                    pdfDoc.Add(tblstd);
                    //Closing the pdfDocument object
                    pdfDoc.Close();
                    // The content type and the attachment header make the browser save the
                    // buffered bytes as a file. Response.End then sends them and stops the page by
                    // raising the ThreadAbortException caught below.
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Permit_Valid_Days_" + dt + "_" + time + ".pdf");
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Clearing drops any PDF bytes and the attachment header already written, so this
                // postback renders the page with the alert instead of a broken download.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(Page, "Export failed");
            }
        }

        /// <summary>
        /// Follows the PDF export's flow, but builds the sheet with EPPlus, whose cell indexes
        /// start at 1, and saves it to memory before copying it to the response. The empty catch
        /// for ThreadAbortException keeps Response.End out of the general handler, and the runtime
        /// raises that exception again at the end of the block.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string dt = DateTime.Now.ToString("dd/MM/yyyy");
                string time = System.DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;



                BusinessLayer.BusinessEntities.Admin.PermitDays cnt = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                gvDept.DataSource = cnt.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;


                    var excel = new ExcelPackage();
                    //Title
                    var worksheet = excel.Workbook.Worksheets.Add("PermitValidPeriod");

                    int iColCount = gvDept.Columns.Count;
                    int iRowCount = gvDept.Rows.Count;
                    // Header texts here come from the rendered HeaderRow cells, not from
                    // Columns[].HeaderText as in the PDF.
                    GridViewRow gvr = gvDept.HeaderRow;


                    //Bind Headers
                    for (int i = 1; i <= iColCount; i++)
                    {

                        worksheet.Cells[1, i].Value = gvr.Cells[i - 1].Text;

                    }

                    //Bind Data 
                    for (int iRowNumber = 1; iRowNumber <= iRowCount; iRowNumber++)
                    {
                        for (int iCloNumber = 1; iCloNumber <= iColCount; iCloNumber++)
                        {

                            // The sheet row is the grid row plus 2, since row 1 holds the headers
                            // and grid rows start at 0. Grid row 0, column 0 lands in Cells[2,1],
                            // and grid row 4, column 2 lands in Cells[6,3].
                            worksheet.Cells[iRowNumber + 1, iCloNumber].Value = gvDept.Rows[iRowNumber - 1].Cells[iCloNumber - 1].Text.Replace("&nbsp;", " ");
                        }

                    }

                    // The using block disposes the stream even when Response.End aborts the thread
                    // inside it.
                    var ms = new MemoryStream();
                    using (ms)
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Permit_Valid_Days" + dt + "_" + time + ".xlsx");

                        excel.SaveAs(ms);
                        ms.WriteTo(Response.OutputStream);

                        // Flush pushes the workbook bytes to the client before Response.End stops
                        // the page.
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
                // The partial workbook and its attachment header are discarded so that the page
                // comes back with the alert.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(Page, "Export failed");
            }






        }


        /// <summary>
        /// Registering through ScriptManager makes the alert run after both full and UpdatePanel
        /// postbacks. The type and key are the same on every call, so within one request only the
        /// first registered message is shown.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(),"MyApplication", script , true);

        }
        



    }
}
