/*
 * Serves three operational reports on one page: daily transactions, abnormal load permits, and
 * permits issued over a month range. Each report sits in its own view of MltOperational, with a
 * link-button tab, a transporter search, a run button, grid paging, and PDF and Excel downloads.
 * Every handler reads the date and dropdown controls afresh and re-runs the matching query on the
 * shared Reports instance, because no result is cached between postbacks. Downloads repeat the
 * run-time date checks and refuse to export until the grid has been bound by a prior Run Report.
 * PDFs are built with iTextSharp straight into the response stream, and spreadsheets with EPPlus
 * through a MemoryStream.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Data;
using System.Drawing;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using OfficeOpenXml;
using Color = System.Drawing.Color;
using Font = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;

namespace PresentationLayer.RALRERIA
{
    public partial class OptReports : System.Web.UI.Page
    {
        /// <summary>
        /// Gives typed access to the master page; the direct cast throws InvalidCastException if
        /// the page runs under a master of another type.
        /// </summary>
        public new Default_RALRERIA Master
        {
            get { return (Default_RALRERIA)base.Master; }
        }
        /// <summary>
        /// A new Reports instance is made with each page instance, so it holds nothing across
        /// requests; every query, dropdown fill and PDF build goes through it.
        /// </summary>
        Reports rpt = new Reports();
        protected void Page_Load(object sender, EventArgs e)
        {

            // Setup runs only on the first GET; on postbacks the dropdowns keep their items
            // through view state.
            if (!Page.IsPostBack)
            {
                // Response.Redirect(string) ends the response, so without the "EPSMIS" session
                // entry none of the setup below runs.
                if (Session["EPSMIS"] == null)
                  Response.Redirect("~/ZALVATIA_Reports.aspx");
                
                // Tab styling: the active tab cell gets a White background with black text, the
                // others #889cb1 with white text; the three tab handlers apply the same scheme.
                MltOperational.ActiveViewIndex = 0;
                DTreport.BgColor = "White";
                ALreport.BgColor = "#889cb1";
                Dreport.BgColor = "#889cb1";
                lnkDailtransact.ForeColor = Color.Black;
                lnkloadpermit.ForeColor = Color.White;
                lnkAnnualReport.ForeColor = Color.White;
                rpt.getTransporterNames(DropDownDailyTransaction);
                // The category list is filled only on first load, unlike the transporter list,
                // which each tab click fills again.
                rpt.fillCategory(DropDailyTransactCategory);
                     
             }
        }
        /// <summary>
        /// Shows view 0 and refills the daily transaction transporter dropdown.
        /// </summary>
        protected void lnkDailtransact_Click(object sender, EventArgs e)
        {
            MltOperational.ActiveViewIndex = 0;
            DTreport.BgColor = "White";
            ALreport.BgColor = "#889cb1";
            Dreport.BgColor = "#889cb1";
            lnkDailtransact.ForeColor = Color.Black;
            lnkloadpermit.ForeColor = Color.White;
            lnkAnnualReport.ForeColor = Color.White;
            rpt.getTransporterNames(DropDownDailyTransaction);
        }

        /// <summary>
        /// Binds the daily transaction grid after two date checks. Each failure shows a message,
        /// unbinds the grid so no stale rows stay next to the message, and returns.
        /// </summary>
        protected void btndtRunReport_Click(object sender, EventArgs e)
        {
            // Formatting today as MM/dd/yyyy and parsing it back drops the time of day, so a Date
            // To equal to today passes: at 15:00 today both sides parse to midnight today.
            string date = DateTime.Now.ToString("MM/dd/yyyy");
            // Text that Convert.ToDateTime cannot parse throws FormatException, which nothing in
            // this handler catches.
            if (Convert.ToDateTime(rpttxtdtDateTo.Text) > Convert.ToDateTime(date))
            {
                lbldalyt.Text = "\"Date To\" should be less or equal to current date!";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();  
                return;
            }
            if (Convert.ToDateTime(rpttxtdtDateFrom.Text) > Convert.ToDateTime(rpttxtdtDateTo.Text))
            {
                lbldalyt.Text = "\"Date From\" should be less or equal to date to!";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();  
                return;
            }
            // A single space clears any earlier message from the label.
            lbldalyt.Text = " ";
            // Arguments go in the order category, from, to, transporter; the PDF and Excel
            // handlers use the same order.
            GVDailyTransaction.DataSource = rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue);
            GVDailyTransaction.DataBind();
        }
        /// <summary>
        /// Paging re-runs the query from the current control values. If the dates were edited
        /// without running the report again, the new page comes from the edited range.
        /// </summary>
        protected void GVDailyTransaction_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVDailyTransaction.PageIndex = e.NewPageIndex;
            GVDailyTransaction.DataSource = rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString());
            GVDailyTransaction.DataBind();
        }
        /// <summary>
        /// Shows view 1 for abnormal load permits and refills that tab's transporter dropdown.
        /// </summary>
        protected void lnkloadpermit_Click(object sender, EventArgs e)
        {
            MltOperational.ActiveViewIndex = 1;
            DTreport.BgColor = "#889cb1";
            ALreport.BgColor = "White";
            Dreport.BgColor = "#889cb1";
            lnkDailtransact.ForeColor = Color.White;
            lnkloadpermit.ForeColor = Color.Black;
            lnkAnnualReport.ForeColor = Color.White;
            rpt.getTransporterNames(DrpAbnormalLoad);
              
        }

        /// <summary>
        /// Same checks as the daily report. ALPTextBox1 is the From date and ALPTextBox2 the To
        /// date, as the messages show.
        /// </summary>
        protected void btnRunPermit_Click(object sender, EventArgs e)
        {
            string date =DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(ALPTextBox2.Text) > Convert.ToDateTime(date))
            {
                lblALP.Text = "\"Date To\" should be less or equal to current date!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();  
                return;
            }
            if (Convert.ToDateTime(ALPTextBox1.Text) > Convert.ToDateTime(ALPTextBox2.Text))
            {
                lblALP.Text = "\"Date From\" should be less or equal to date to!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();   
                return;
            }
            lblALP.Text = " ";
            // AbnormalLoadPermit takes from, to and transporter, with no category.
            gvALPermit.DataSource = rpt.AbnormalLoadPermit(ALPTextBox1.Text,ALPTextBox2.Text,DrpAbnormalLoad.SelectedValue.ToString());
            gvALPermit.DataBind();
        }
        protected void gvALPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvALPermit.PageIndex = e.NewPageIndex;
            gvALPermit.DataSource = rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString());
            gvALPermit.DataBind();
        }
        /// <summary>
        /// Shows view 2 for permits issued and refills that tab's transporter dropdown.
        /// </summary>
        protected void lnkAnnualReport_Click(object sender, EventArgs e)
        {
            MltOperational.ActiveViewIndex = 2;
            DTreport.BgColor = "#889cb1";
            ALreport.BgColor = "#889cb1";
            Dreport.BgColor = "White";
            lnkDailtransact.ForeColor = Color.White;
            lnkloadpermit.ForeColor = Color.White;
            lnkAnnualReport.ForeColor = Color.Black;
            rpt.getTransporterNames(DropAnnualTrans);
        }

        /// <summary>
        /// Works on months instead of days, but follows the same check-then-bind pattern as the
        /// other run buttons.
        /// </summary>
        protected void btnAnnualReport_Click(object sender, EventArgs e)
        {
            // Today is reduced to month and year. Parsing a text such as "05/2024" under a
            // month-first culture gives the first day of that month, so a Month To in the current
            // month compares equal and passes.
            string date = DateTime.Now.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMToa.Text) > Convert.ToDateTime(date))
            {
                lblannual.Text = "\"Month To\" should be less or equal to current month!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();  
                return;
            }
            if (Convert.ToDateTime(rpttxtMFroma.Text) > Convert.ToDateTime(rpttxtMToa.Text))
            {
                lblannual.Text = "\"Month From\" should be less or equal to month to!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();   
                return;
            }
            lblannual.Text = " ";
            // The footer total is not filled here; binding raises GvAnnual_RowDataBound, which
            // writes it.
            GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
            GvAnnual.DataBind();
            
        }

        /// <summary>
        /// Runs once for each bound row, including header, data and footer rows. Each call re-runs
        /// permitIssued, once for the row count and once per result row, and adds up the "ttr"
        /// column of the whole result, not just the visible page.
        /// </summary>
        protected void GvAnnual_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int count;
            // "Not Exist" is the value used when no transporter matches, as the "No data exists"
            // messages show; the count is then zero and the total stays 0.
            if (DropAnnualTrans.SelectedValue.ToString() == "Not Exist")
            {
                count = 0;
            }
            else
            {
                count = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count;
            }
            int totalPermit = 0;
            for (int i = 0; i < count; i++)
            {
                // int.Parse throws FormatException when a "ttr" value's text is not a whole
                // number; a database null gives an empty string here.
                totalPermit += int.Parse(rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows[i]["ttr"].ToString());
            }
            
            // The total is computed for every row type but written only into the footer: cell 0
            // gets the label and cell 3 the sum.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Cells[0].Font.Bold = true;
                e.Row.Cells[3].Font.Bold = true;
                e.Row.Cells[3].HorizontalAlign = HorizontalAlign.Right;
                e.Row.Cells[0].Text = "TOTAL";
                // N0 adds group separators and no decimals, so 12345 shows as "12,345" under an
                // English culture.
                e.Row.Cells[3].Text = string.Format("{0:N0}",totalPermit);
            }
        }
        protected void GvAnnual_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinding raises RowDataBound again, so the footer total is recomputed on each page
            // change.
            GvAnnual.PageIndex = e.NewPageIndex;
            GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
            GvAnnual.DataBind();
        }

        /// <summary>
        /// Streams the daily transaction report as a PDF attachment. It repeats the run-time
        /// checks, rejects the "Not Exist" transporter, and makes sure the grid was bound before
        /// export.
        /// </summary>
        protected void btndtDownloadPdf_Click(object sender, EventArgs e)
        {
            lbldalyt.Text = " ";
            string date = DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(rpttxtdtDateTo.Text) > Convert.ToDateTime(date))
            {
                lbldalyt.Text = "\"Date To\" should be less or equal to current date!";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();  
                return;
            }
            if (Convert.ToDateTime(rpttxtdtDateFrom.Text) > Convert.ToDateTime(rpttxtdtDateTo.Text))
            {
                lbldalyt.Text = "\"Date From\" should be less or equal to date to!";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();  
                return;
            }
            if (DropDownDailyTransaction.SelectedValue.ToString() == "Not Exist")
            {
                lbldalyt.Text = "No data exists";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();
                return;
            }
            // The grid's Rows come back from view state of the last binding. If the query has rows
            // but the grid shows none, Run Report has not been clicked for these inputs, so the
            // user is asked to do that first.
            if (rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue,rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GVDailyTransaction.Rows.Count == 0)
            {
                lbldalyt.Text = "Click Run Report then Download";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();
                return;
            }

             // A4 rotated to landscape, with margins of 16 points left and right, 30 top and 20
             // bottom.
             Document document = new Document(iTextSharp.text.PageSize.A4.Rotate(), 16, 16, 30, 20);
        // The writer targets Response.OutputStream directly, so the PDF bytes go into the response
        // buffer as they are produced.
        PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);
        document.Open();
        try
        {
           
            // The query is run again for the export. The grid and both dropdowns are passed along
            // with the date texts to the Reports method that builds the PDF element.
            document.Add(rpt.DownloaadDailyTransactionRPT(rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString()), GVDailyTransaction, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction, DropDailyTransactCategory));
            document.Close();
        }
        catch
        {
            Response.Write("Problem with pdf download");
        }
        finally
        {
            // The content type and attachment header are set after the PDF has been written. This
            // relies on ASP.NET buffering the response so the headers still go out first.
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_Transaction_Report.pdf");
            // Response.End stops the request with a ThreadAbortException, so no page markup is
            // appended after the PDF.
            Response.End();
        }
        }        

        /// <summary>
        /// Page-event helper that draws a gray footer on every page: "Page N of M" on the left and
        /// the print time on the right. It takes effect only when set as a PdfWriter's PageEvent,
        /// and its callbacks must run in order: open, then each page end, then close.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            /// <summary>
            /// The writer's direct content, the total-pages template and the font are assigned only
            /// in OnOpenDocument; OnEndPage and OnCloseDocument depend on them.
            /// </summary>
            PdfContentByte cb;
            PdfTemplate template;
            BaseFont bf = null;
            /// <summary>
            /// Captured when the object is made, then reset in OnOpenDocument, so every page shows
            /// the same print time.
            /// </summary>
            private DateTime PrintTime = DateTime.Now;

            private string _Title;
            private string _HeaderLeft;
            private string _HeaderRight;
            private Font _HeaderFont;
            private Font _FooterFont;

            #region Properties
            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }
            public string HeaderLeft
            {
                get { return _HeaderLeft; }
                set { _HeaderLeft = value; }
            }
            public string HeaderRight
            {
                get { return _HeaderRight; }
                set { _HeaderRight = value; }
            }
            public Font HeaderFont
            {
                get { return _HeaderFont; }
                set { _HeaderFont = value; }
            }
            public Font FooterFont
            {
                get { return _FooterFont; }
                set { _FooterFont = value; }
            }
            #endregion



            // override the OnOpenDocument method
            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                try
                {
                    // Exceptions from font or template creation are swallowed, leaving the fields
                    // as they were.
                    PrintTime = DateTime.Now;
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                    cb = writer.DirectContent;
                    // A 50 by 50 point placeholder that is drawn on every page while still blank
                    // and filled with the page total only at close.
                    template = cb.CreateTemplate(50, 50);
                }
                catch (DocumentException de)
                {
                }
                catch (System.IO.IOException ioe)
                {
                }
            }
            /// <summary>
            /// Writes "Page N of " at 8 points, 40 points in from the left and 30 up from the
            /// bottom, then places the template just after that text.
            /// </summary>
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // The text width in points at size 8 is where the template goes, so the total
                // lines up right after "of ".
                float len = bf.GetWidthPoint(text, 8);

                Rectangle pageSize = document.PageSize;

                // Sets the RGB fill to 100, 100, 100, which is used for the footer text.
                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();

                // Every page draws the same template object, so one write at close makes the total
                // appear on all of them.
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));

                //Time of Printing
                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // Right-aligned so the text ends 40 points from the right edge, on the same
                // baseline as the page number.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();

            }
            /// <summary>
            /// Fills the shared template with the final page count once every page has been
            /// written.
            /// </summary>
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);

                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // By the time the document closes the writer has advanced past the last page,
                // hence the minus one: a 3-page document has PageNumber 4 here and prints "3".
                template.ShowText((writer.PageNumber - 1) + "");
                template.EndText();

            }
        }

        /// <summary>
        /// Exports the full daily transaction result to an .xlsx attachment after the same checks
        /// as the PDF download.
        /// </summary>
        protected void btnDExcel_Click(object sender, EventArgs e)
        {


            lbldalyt.Text = " ";
            string date = DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(rpttxtdtDateTo.Text) > Convert.ToDateTime(date))
            {
                lbldalyt.Text = "\"Date To\" should be less or equal to current date!";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();
                return;
            }
            if (Convert.ToDateTime(rpttxtdtDateFrom.Text) > Convert.ToDateTime(rpttxtdtDateTo.Text))
            {
                lbldalyt.Text = "\"Date From\" should be less or equal to date to!";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();
                return;
            }
            if (DropDownDailyTransaction.SelectedValue.ToString() == "Not Exist")
            {
                lbldalyt.Text = "No data exists";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();
                return;
            }
            if (rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue,rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GVDailyTransaction.Rows.Count == 0)
            {
                lbldalyt.Text = "Click Run Report then Download";
                GVDailyTransaction.DataSource = null;
                GVDailyTransaction.DataBind();
                return;
            }
            try
            {
                
                
                
            }
            finally
            {
                // The export is built and sent from the finally block. The file name uses the
                // day-first date and a 12-hour "hh" time.
                string date1 = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");
                DataSet all = rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue);
                ExcelPackage Ep = new ExcelPackage();
                ExcelWorksheet ws = Ep.Workbook.Worksheets.Add("DailyTransaction");
                // Column and row counts come from the DataSet, so every result row is exported,
                // not just the grid page on screen.
                int countCols = all.Tables[0].Columns.Count;
                int countrows = all.Tables[0].Rows.Count;

                // Insert headers from the grid view
                GridViewRow HeaderRow = GVDailyTransaction.HeaderRow;
                // Row 1 holds the headers. Each header is read from the grid's header cell at the
                // same position, so the grid needs at least as many header cells as the data table
                // has columns; "<br/>" line breaks become spaces.
                for (int i = 1; i <= countCols; i++)
                {
                    ws.Cells[1, i].Value = HeaderRow.Cells[i-1].Text.Replace("<br/>", " ");
                }

            // EPPlus cells are 1-based. Data row i goes to sheet row i + 1 under the header, and
            // the inner variable named row is the column index.
            for (int i = 1; i <= countrows; i++)
            {
                for (int row = 1; row <= countCols; row++)
                {
                    ws.Cells[i + 1, row].Value = all.Tables[0].Rows[i - 1][row - 1];
                }
            }



                // The package is saved into memory first and then copied to the response.
                MemoryStream memoryStrean=new MemoryStream();
                try
                {            
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Transaction_" + date1 + "_" + time + ".xlsx");
                Ep.SaveAs(memoryStrean);
                memoryStrean.WriteTo(Response.OutputStream);
                Response.Flush();
                // Response.End throws ThreadAbortException; the finally below still runs and
                // disposes the stream.
                Response.End();
              }
                

              finally
              {
                  if (memoryStrean != null)
                      ((IDisposable)memoryStrean).Dispose();

                  
              }
            }
        }

        /// <summary>
        /// PDF download for abnormal load permits, with the same checks, landscape page and
        /// response handling as the daily PDF.
        /// </summary>
        protected void tntDownloadPermit_Click(object sender, EventArgs e)
        {
            lblALP.Text = "";
            string date = DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(ALPTextBox2.Text) > Convert.ToDateTime(date))
            {
                lblALP.Text = "\"Date To\" should be less or equal to current date!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();  
                return;
            }
            if (Convert.ToDateTime(ALPTextBox1.Text) > Convert.ToDateTime(ALPTextBox2.Text))
            {
                lblALP.Text = "\"Date From\" should be less or equal to date to!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();  
                return;
            }
            if (DrpAbnormalLoad.SelectedValue.ToString() == "Not Exist")
            {
                lblALP.Text = "No data exists";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
                return;
            }
            // As in the daily download, a non-empty query result combined with an empty grid means
            // Run Report has not been clicked yet.
            if (rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && gvALPermit.Rows.Count == 0)
            {
                lblALP.Text = "Click Run Report then Download";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
                return;
            }
            
             Document document = new Document(iTextSharp.text.PageSize.A4.Rotate(), 16, 16, 30, 20);
        PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);
        document.Open();
        try
        {

            // DownloadALPermits gets the re-run query, the grid, both date texts and the
            // transporter dropdown; there is no category here.
            document.Add(rpt.DownloadALPermits(rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString()), gvALPermit, ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad));
            document.Close();
        }
        catch
        {
            Response.Write("Problem with pdf download");
        }
        finally
        {
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Abnorma_Load_Permit_Report.pdf");
            Response.End();
        }
        }

        /// <summary>
        /// Excel export for abnormal load permits. It mirrors the daily export and writes every
        /// DataSet row into an "AbnormalReport" sheet.
        /// </summary>
        protected void btnAExcel_Click(object sender, EventArgs e)
        {
            lblALP.Text = "";
            string date = DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(ALPTextBox2.Text) > Convert.ToDateTime(date))
            {
                lblALP.Text = "\"Date To\" should be less or equal to current date!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
                return;
            }
            if (Convert.ToDateTime(ALPTextBox1.Text) > Convert.ToDateTime(ALPTextBox2.Text))
            {
                lblALP.Text = "\"Date From\" should be less or equal to date to!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
                return;
            }
            if (DrpAbnormalLoad.SelectedValue.ToString() == "Not Exist")
            {
                lblALP.Text = "No data exists";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
                return;
            }
            if (rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && gvALPermit.Rows.Count == 0)
            {
                lblALP.Text = "Click Run Report then Download";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
                return;
            }
            
            try
            {
                
                
                
                
            }
            finally
            {
                string date1 = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");
                DataSet all = rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString());
                ExcelPackage Ep = new ExcelPackage();
                ExcelWorksheet ws = Ep.Workbook.Worksheets.Add("AbnormalReport");
                int countCols = all.Tables[0].Columns.Count;
                int countrows = all.Tables[0].Rows.Count;

                // Insert headers from the grid view
                GridViewRow HeaderRow = gvALPermit.HeaderRow;
                for (int i = 1; i <= countCols; i++)
                {
                    // Header cells are matched to data columns by position, and "<br/>" becomes a
                    // space.
                    ws.Cells[1, i].Value = HeaderRow.Cells[i-1].Text.Replace("<br/>", " ");
                }

            for (int i = 1; i <= countrows; i++)
            {
                for (int row = 1; row <= countCols; row++)
                {
                    ws.Cells[i + 1, row].Value = all.Tables[0].Rows[i - 1][row - 1];
                }
            }



                MemoryStream memoryStrean = new MemoryStream();
                try
                {
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Abnormal_" + date1 + "_" + time + ".xlsx");
                Ep.SaveAs(memoryStrean);
                memoryStrean.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();
                }
                finally
                {
                    if (memoryStrean != null)
                        ((IDisposable)memoryStrean).Dispose();
                }
            }
        }

        /// <summary>
        /// PDF download for permits issued. It uses the month checks and a portrait A4 page, unlike
        /// the other two reports.
        /// </summary>
        protected void btnDownloadAnnualReport_Click(object sender, EventArgs e)
        {
            string date = DateTime.Now.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMToa.Text) > Convert.ToDateTime(date))
            {
                lblannual.Text = "\"Month To\" should be less or equal to current month!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();  
                return;
            }
            if (Convert.ToDateTime(rpttxtMFroma.Text) > Convert.ToDateTime(rpttxtMToa.Text))
            {
                lblannual.Text = "\"Month From\" should be less or equal to month to!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();  
                return;
            }
            if (DropAnnualTrans.SelectedValue.ToString() == "Not Exist")
            {
                lblannual.Text = "No data exists";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
                return;
            }
            // The same guard as the other downloads: result rows exist but the grid is empty, so
            // the report has not been run.
            if (rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GvAnnual.Rows.Count == 0)
            {
                lblannual.Text = "Click Run Report then Download";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
                return;
            }
            
                 Document document = new Document(iTextSharp.text.PageSize.A4, 16, 16, 30, 20);
        PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);
        document.Open();
        try
        {
            document.Add(rpt.DownloadPermtIssued(rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()), GvAnnual, rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans));
            document.Close();
        }
        catch
        {
            Response.Write("Problem with pdf download");
        }
        finally
        {
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Permits_Issued.pdf");
            Response.End();
        }
        }

        /// <summary>
        /// Excel export for permits issued. Unlike the other two exports it reads the rendered grid
        /// cells instead of the DataSet, so the sheet shows the grid's formatted text.
        /// </summary>
        protected void btnANExcel_Click(object sender, EventArgs e)
        {
            string date = DateTime.Now.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMToa.Text) > Convert.ToDateTime(date))
            {
                lblannual.Text = "\"Month To\" should be less or equal to current month!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
                return;
            }
            if (Convert.ToDateTime(rpttxtMFroma.Text) > Convert.ToDateTime(rpttxtMToa.Text))
            {
                lblannual.Text = "\"Month From\" should be less or equal to month to!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
                return;
            }
            if (DropAnnualTrans.SelectedValue.ToString() == "Not Exist")
            {
                lblannual.Text = "No data exists";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
                return;
            }
            if (rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GvAnnual.Rows.Count == 0)
            {
                lblannual.Text = "Click Run Report then Download";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
                return;
            }
            
            try
            {
                
                
                
            }
            finally
            {
                string date1 = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");
                // Turning paging off and rebinding puts every result row into GvAnnual.Rows. This
                // rebinding also raises RowDataBound for each row.
                GvAnnual.AllowPaging = false;
                GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
                GvAnnual.DataBind();

                ExcelPackage Ep = new ExcelPackage();
                ExcelWorksheet ws = Ep.Workbook.Worksheets.Add("AnualReport");
                // The column count comes from the grid's declared columns, not from the data
                // table.
                int countCols = GvAnnual.Columns.Count;
                int countrows = GvAnnual.Rows.Count;

                // Insert headers from the grid view
                GridViewRow HeaderRow = GvAnnual.HeaderRow;
                for (int i = 1; i <= countCols; i++)
                {
                    // This grid's header breaks are matched as "<br />", with a space before the
                    // slash.
                    ws.Cells[1, i].Value = HeaderRow.Cells[i-1].Text.Replace("<br />", " ");
                }

                for (int i = 1; i <= countrows; i++)
                {
                    for (int col = 1; col <= countCols; col++)
                    {
                        // The first cell is overwritten with a 1-based serial before it is read,
                        // so column A becomes 1, 2, 3 and so on whatever it held.
                        GvAnnual.Rows[i-1].Cells[0].Text = i.ToString();
                        // Grid cell text is HTML-encoded. "&nbsp;" in empty cells becomes a space,
                        // and line breaks inside a cell become commas.
                        ws.Cells[i + 1, col].Value = GvAnnual.Rows[i - 1].Cells[col - 1].Text.Replace("&nbsp;", " ").Replace("<br>", ",");
                    }
                }
                

                MemoryStream memoryStrean = new MemoryStream();
                try
                {
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Anual_" + date1 + "_" + time + ".xlsx");
                Ep.SaveAs(memoryStrean);
                memoryStrean.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();
                }
                finally
                {
                    if (memoryStrean != null)
                        ((IDisposable)memoryStrean).Dispose();
                }
            }
        }

        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Passes the tab's transporter dropdown and search text to rpt.SearchTransporterNames; the
        /// next two handlers do the same for their own tabs.
        /// </summary>
        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            
            rpt.SearchTransporterNames(DropDownDailyTransaction, txtDailyTransaction.Text);
        }

        protected void btnALPTsearch_Click(object sender, EventArgs e)
        {
            
            rpt.SearchTransporterNames(DrpAbnormalLoad, txtAbnormalLoad.Text);
        }

        protected void btnARTsearch_Click(object sender, EventArgs e)
        {
            
            rpt.SearchTransporterNames(DropAnnualTrans, txtAnnualTrans.Text);
        }
        /// <summary>
        /// Saves the last '/'-separated part of the current URL in Session["backurl"], then
        /// redirects to T_Details.aspx.
        /// </summary>
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.Url.AbsoluteUri;
            // For a URL ending ".../RALRERIA/OptReports.aspx?x=1" this stores
            // "OptReports.aspx?x=1", which is the page name plus any query string.
            Session["backurl"] = url.Split(new char[] { '/' }).Last();
            Response.Redirect("T_Details.aspx");
        }
    }
}
