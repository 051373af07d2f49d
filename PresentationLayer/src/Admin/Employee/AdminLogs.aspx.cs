/*
 * Shows admin activity log records in a grid and exports them as a PDF or Excel download. On the
 * first request the grid is filled with the unfiltered list from Track_Emp.Admin_Track. After
 * that, the submit button, paging and both export buttons re-query Track_Emp.Admin_Track_Date for
 * the range typed into the two date boxes. Both exports bind that range into the grid with paging
 * turned off and then read the text back out of the grid's cells, so what reaches the file is what
 * the grid rendered. Messages reach the user through Alert, a startup script that also works
 * inside the page's UpdatePanel.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class AdminLogs : Page
    {
        /// <summary>
        /// Master page variable initialization
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                // Casts the page's master to Default1_custom; under any other master type the cast
                // throws InvalidCastException, so setting lbl_User on first load depends on this
                // master.
                return (Default1_custom) Page.Master;
            }
        }

        /// <summary>
        /// Page load function
        /// To initialize login user name wherever necessary and populate view grid
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the request by throwing ThreadAbortException, so the session
            // reads below never run for a visitor without a Designation entry.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Labels, validation and the unfiltered grid are set only on the first GET; on
            // postbacks each handler rebinds the grid itself.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"]+ " - ";
                // Throws NullReferenceException if EFullName is missing even though Designation is
                // present.
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();

                var Phead = new Track_Emp();
                // The unfiltered list; once both dates are entered, the handlers below switch to
                // the date-range query.
                gvDept.DataSource = Phead.Admin_Track();
                gvDept.DataBind();
            }
        }


        /// <summary>
        /// Handles the Click event of the btnSubmit control.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // The grid stays hidden unless the bind yields at least one row; Rows.Count counts
            // only the data rows of the current page.
            gvDept.Visible = false;

            var admin = new Track_Emp();
            // DateTime.Parse reads the text with the server's current culture and throws
            // FormatException for text it cannot read, which this handler does not catch.
            gvDept.DataSource = admin.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(Page, "No data found");
                return;
            }

            gvDept.Visible = true;

        }

        /// <summary>
        /// Clicking on Hyper link button of Pdf button to generate records pdf file 
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                ///<summary>
                ///Getting current date and Time  
                ///</summary>
                DateTime nt = DateTime.Now;
                string stDate = nt.ToString("dd/MM/yyyy");
                string stTime = DateTime.Now.ToString("hh:mm:ss");

                ///<summary>
                ///Data retrieval from DataAccess layer base function 
                ///</summary>
                gvDept.AllowPaging = false;
                // Paging is switched off just above, so this bind fills Rows with every matching
                // record instead of one page; the loops below read the rows back from the grid.
                var Phead = new Track_Emp();
                gvDept.DataSource = Phead.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                ///<summary>
                ///setting visible false to hide customized headers
                ///</summary>
                gvDept.Visible = false;


                // When empty, the method returns before the document is opened, so nothing has
                // been written to the response and the page renders normally with the alert.
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                    return;
                }

                gvDept.Visible = true;

                ///<summary>
                ///creating customized headers using iTextsharp objects
                ///</summary>
                int coloumcount = gvDept.Columns.Count;
                // Landscape A4 with margins of 12 points left and right, 30 at the top and 5 at
                // the bottom.
                iTextSharp.text.Document document =
                    new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12, 12, 30, 5);
                // The writer streams PDF bytes straight into the response body; on failure the
                // catch calls Response.Clear to drop whatever was already buffered.
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();
                iTextSharp.text.Image pic =
                    iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                pic.ScalePercent(50f, 50f);
                // One table holds everything. Its width is the grid's declared column count, so
                // each cell whose Colspan equals that count fills a whole row. With 5 columns, the
                // title, image and date-range cells take one row each, the headers fill the fourth
                // row, and each grid row becomes 5 cells.
                var coloumnTable = new iTextSharp.text.pdf.PdfPTable(coloumcount);
                var cell = new iTextSharp.text.pdf.PdfPCell(pic) { Colspan = coloumcount, BorderWidth = 0, HorizontalAlignment = 1 };
                var c1 = new iTextSharp.text.pdf.PdfPCell( new iTextSharp.text.Phrase("NORTHWIND STATE GOVERNMENT \n DEPARTMENT FOR INFRASTRUCTURE AND PUBLIC SERVICES \n")) { Colspan = coloumcount};
                c1.Phrase.Font.Size = 12;
                c1.Phrase.Font.SetStyle(1);            //1-Bold
                c1.BorderWidth = 0;
                c1.HorizontalAlignment = 1;            //0=Left, 1=Centre, 2=Right
                coloumnTable.AddCell(c1);
                coloumnTable.AddCell(cell);
                // The same text already parsed for the query, read again here only to print the
                // range as day/abbreviated month/year.
                DateTime a = Convert.ToDateTime(txtFDate.Text);
                DateTime b = Convert.ToDateTime(txtTDate.Text);

                var c2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n Admin Logs  \n\n  From  " + a.ToString("dd/MMM/yyyy") + "  To  " + b.ToString("dd/MMM/yyyy") + " \n\n")) { Colspan = coloumcount };
                c2.Phrase.Font.Size = 12;
                c2.Phrase.Font.SetStyle(1);            //1-Bold
                c2.BorderWidth = 0;
                c2.HorizontalAlignment = 1;            //0=Left, 1=Centre, 2=Right
                coloumnTable.AddCell(c2);

                ///<summary>
                ///Adding header row into pdf generation
                ///</summary>
                for (int k = 0; k < coloumcount; k++)
                {
                    // Header text comes from the column definitions, not from the rendered header
                    // row that the Excel export uses.
                    var hearderCell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Columns[k].HeaderText));
                    hearderCell.Phrase.Font.Size = 10;
                    hearderCell.Phrase.Font.SetStyle(1);            //1-Bold
                    hearderCell.HorizontalAlignment = 1;            //0=Left, 1=Centre, 2=Right
                    coloumnTable.AddCell(hearderCell);
                }

                ///<summary>
                ///Adding data rows into pdf generation
                ///</summary>
                int nColoumncount = gvDept.Columns.Count;

                for (int i = 0; i < gvDept.Rows.Count; i++)
                {
                    for (int j = 0; j < nColoumncount; j++)
                    {
                        // GridView renders an empty value as &nbsp;, which is turned back into a
                        // space before it enters the PDF.
                        var Cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                        Cell.Phrase.Font.Size = 9;
                        Cell.HorizontalAlignment = 0;            //0=Left, 1=Centre, 2=Right
                        coloumnTable.AddCell(Cell);
                    }
                }



                var c = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                coloumnTable.AddCell(c);
                document.Add(coloumnTable);
                // Closing the document writes the rest of the PDF structure to the response
                // stream.
                document.Close();
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename=Admin_Logs_" + stDate + "_" + stTime + ".pdf");
                // Response.End sends the buffered file and stops the page lifecycle by throwing
                // ThreadAbortException.
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown ahead of the general catch, so a finished download is not cleared and
                // replaced by the error alert.
                throw;
            }
            catch (Exception)
            {
                Response.Clear();
                // Clearing first drops any partial file bytes, so the normal page HTML is returned
                // and carries the alert.
                Alert(Page, "Unable to export the PDF.");
            }
        }
        

        /// <summary>
        /// Clicking on Hyper link button of Excel button to generate records xlsx file 
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                ///<summary>
                ///Getting current date and Time  
                ///</summary>
                DateTime nt = DateTime.Now;
                string stDate = nt.ToString("dd/MM/yyyy");
                string stTime = DateTime.Now.ToString("hh:mm:ss");


                ///<summary>
                ///Data retrieval from DataAccess layer base function 
                ///</summary>
                gvDept.AllowPaging = false;
                // Same bind as the PDF export: with paging off, every matching row is present in
                // gvDept.Rows.
                var Phead = new Track_Emp();
                gvDept.DataSource = Phead.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                ///<summary>
                ///setting visible false to avoid customized headers
                ///</summary>
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                    return;
                }
                gvDept.Visible = true;

                ///<summary>
                ///Instantiating ExcelPackage
                ///Adding Workbook
                ///Adding Worksheets
                ///</summary>
                var p = new OfficeOpenXml.ExcelPackage();
                // EPPlus cells are 1-based. Row 1 holds the text of the grid's rendered header
                // row, and grid row i-1 goes to sheet row i+1, so grid row 0 lands on sheet row 2.
                OfficeOpenXml.ExcelWorksheet ws = p.Workbook.Worksheets.Add("AdminLogs");
                int coloumcount = gvDept.Columns.Count;
                int rowcount = gvDept.Rows.Count;
                GridViewRow headerRow = gvDept.HeaderRow;
                for (int k = 1; k <= coloumcount; k++)
                {
                    ws.Cells[1, k].Value = headerRow.Cells[k - 1].Text;
                }
                for (int i = 1; i <= rowcount; i++)
                {
                    for (int j = 1; j <= coloumcount; j++)
                    {
                        ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                    }
                }



                ///<summary>
                ///opening memory stream
                ///Adding contents of cells to stream
                ///Clearing/Closing stream and Response
                ///</summary>
                using (var memoryStream = new MemoryStream())
                {
                    // The package is saved into memory and then copied to the output. Response.End
                    // inside the using throws ThreadAbortException, and the using still disposes
                    // the stream as it unwinds.
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Admin_Logs" + stDate + "_" + stTime + ".xlsx");
                    p.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }

            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                Response.Clear();
                Alert(Page, "Unable to export the Excel file.");
            }
        }
        

        /// <summary>
        /// Aleart function
        /// </summary>
        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');";
            // Registering through ScriptManager lets the alert run after partial postbacks from
            // the UpdatePanel too. Every alert uses the key MyApplication.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }


        /// <summary>
        /// Gridview page index changed event
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging must rebind because the grid keeps no data source between postbacks. If both
            // date boxes are filled the filtered query is used, otherwise the unfiltered list.
            // PageIndex is set before DataBind so that the new page is the one rendered.
            var PHead = new Track_Emp();
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = PHead.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = PHead.Admin_Track();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// overriding to Allow running of gridview
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Confirms that an HtmlForm control is rendered for the specified ASP.NET
               server control at run time. */
        }

    }
}
