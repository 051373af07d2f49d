/*
 * Runs the abnormal-load permit report for an admin. A transporter drop-down, filled through
 * PresentationLayer.Reports and narrowed by a search box, and a from/to date range feed
 * Reports.AbnormalLoadPermit, whose DataSet binds to gvALPermit. The run, PDF and Excel handlers
 * each repeat the same date checks, and both downloads also require that a run has already filled
 * the grid. Downloads query the data again and write the file straight to the response. A nested
 * page-event helper draws a page-number and print-time footer on a PDF.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using iTextSharp.text;
using System.Web.UI.WebControls.WebParts;
using iTextSharp.text.pdf;
using OfficeOpenXml;

namespace PresentationLayer.Admin
{
    public partial class OptReportsAB : System.Web.UI.Page
    {
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();

        /// <summary>
        /// An admin session is required on every request. The transporter list is filled only on
        /// the first load, so postbacks keep the chosen transporter.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!this.Page.IsPostBack)
            {

                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                rpt.getTransporterNames(DrpAbnormalLoad);
               
            }
        }

        /// <summary>
        /// Validates the range before querying. The to-date may not be after today, and the
        /// from-date may not be after the to-date; either failure shows a message and empties the
        /// grid. Today is turned into a date at midnight, so a to-date equal to today passes.
        /// </summary>
        protected void btnRunPermit_Click(object sender, EventArgs e)
        {
            string endDate = System.DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(ALPTextBox2.Text) > Convert.ToDateTime(endDate))
            {
                lblALP.Text = "\"Date To\" should be less or equal to current date!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else if (Convert.ToDateTime(ALPTextBox1.Text) > Convert.ToDateTime(ALPTextBox2.Text))
            {
                lblALP.Text = "\"Date From\" should be less or equal to date to!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else
            {
                lblALP.Text = " ";
                gvALPermit.DataSource = rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString());
                gvALPermit.DataBind();
            }

        }

        /// <summary>
        /// Queries again with the current text boxes and selection, not the values of the last run,
        /// so changing the dates and then paging without Run shows the new range.
        /// </summary>
        protected void gvALPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvALPermit.PageIndex = e.NewPageIndex;

            gvALPermit.DataSource = rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString());
            gvALPermit.DataBind();
        }

        /// <summary>
        /// Builds the PDF only after the date checks pass and the transporter value is not Not
        /// Exist. When the query has rows but the grid is still empty, the user is told to run the
        /// report first. The query runs once for that check and again for the PDF content.
        /// </summary>
        protected void tntDownloadPermit_Click(object sender, EventArgs e)
        {
            lblALP.Text = "";
            
            string endDate = System.DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(ALPTextBox2.Text) > Convert.ToDateTime(endDate))
            {
                lblALP.Text = "\"Date To\" should be less or equal to current date!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else if (Convert.ToDateTime(ALPTextBox1.Text) > Convert.ToDateTime(ALPTextBox2.Text))
            {
                lblALP.Text = "\"Date From\" should be less or equal to date to!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else if (DrpAbnormalLoad.SelectedValue.ToString() == "Not Exist")
            {
                lblALP.Text = "No data exists";
                
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else if (rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && gvALPermit.Rows.Count == 0)
            {

                lblALP.Text = "Click Run Report then Download";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else
            {
                // Landscape A4 with 16 pt side margins, 30 pt top and 20 pt bottom.
                // Reports.DownloadALPermits builds the content from the data, the grid, the dates
                // and the drop-down.
                Document document = new Document(PageSize.A4.Rotate(),16f,16f,30f,20f);
                PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();
                try
                {
                    
                    document.Add(rpt.DownloadALPermits(rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString()), gvALPermit, ALPTextBox1.Text, ALPTextBox2.Text,DrpAbnormalLoad)); ;
                    document.Close();
                }
                catch
                {

                    Response.Write("Problem with pdf download");
                }
                finally
                {
                    // The finally block runs whether the PDF was built or the error text was
                    // written, so these headers and Response.End apply in both cases.
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename= Abnorma_Load_Permit_Report.pdf");
                    Response.End();
                }
            }   
        }

        //To Export data to Excel
        protected void btnAExcel_Click(object sender, EventArgs e)
        {
            // Runs the same checks as the PDF download. The sheet takes its headers from the
            // grid's rendered header row but its values straight from the DataSet, so cells keep
            // their data types instead of the grid's formatted text.
            lblALP.Text = "";
            string endDate = System.DateTime.Now.ToString("MM/dd/yyyy");
            if (Convert.ToDateTime(ALPTextBox2.Text) > Convert.ToDateTime(endDate))
            {
                lblALP.Text = "\"Date To\" should be less or equal to current date!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else if (Convert.ToDateTime(ALPTextBox1.Text) > Convert.ToDateTime(ALPTextBox2.Text))
            {
                lblALP.Text = "\"Date From\" should be less or equal to date to!";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else if (DrpAbnormalLoad.SelectedValue.ToString() == "Not Exist")
            {
                lblALP.Text = "No data exists";

                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else if (rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && gvALPermit.Rows.Count == 0)
            {

                lblALP.Text = "Click Run Report then Download";
                gvALPermit.DataSource = null;
                gvALPermit.DataBind();
            }
            else
            {
                try
                {

                }
                finally
                {
                    string strDate, strTime;
                    DateTime dt = DateTime.Now;
                    strDate = dt.ToString("dd/MM/yyyy");
                    strTime = System.DateTime.Now.ToString("hh:mm:ss");
                    // The report query runs once more here to supply the sheet data.
                    DataSet ds = rpt.AbnormalLoadPermit(ALPTextBox1.Text, ALPTextBox2.Text, DrpAbnormalLoad.SelectedValue.ToString());

                    ExcelPackage pack = new ExcelPackage();
                    ExcelWorksheet ws = pack.Workbook.Worksheets.Add("AbnormalReport");
                    // The column count comes from the DataSet while the header text comes from the
                    // grid, so the grid header needs at least as many cells as the table has
                    // columns. Example: a 7-column table reads header cells 0 to 6.
                    int colCount = ds.Tables[0].Columns.Count;
                    int rowCount = ds.Tables[0].Rows.Count;
                    GridViewRow gvHdrRow = gvALPermit.HeaderRow;
                    for (int j = 1; j <= colCount; j++)
                    {
                        // <br/> in header text becomes a space.
                        ws.Cells[1, j].Value = (gvHdrRow.Cells[j - 1].Text).Replace("<br/>", " ");
                    }

                    for (int i = 1; i <= rowCount; i++)
                    {
                        for (int j = 1; j <= colCount; j++)
                        {
                            // Sheet row i + 1 holds table row i - 1, which keeps row 1 for
                            // headers. Example: the first data row lands in sheet row 2.
                            ws.Cells[i + 1, j].Value = ds.Tables[0].Rows[i - 1][j-1];
                        }
                    }

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Abnormal_" + strDate + "_" + strTime + ".xlsx");
                        // The workbook is saved to memory, copied to the response and flushed. End
                        // then stops the page so no HTML follows the file.
                        pack.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }
            }            
        }
        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {
           
        }

        /// <summary>
        /// Refills the transporter drop-down through Reports.SearchTransporterNames, using the
        /// search box text.
        /// </summary>
        protected void btnALPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames(DrpAbnormalLoad, txtAbnormalLoad.Text);
        }

        /// <summary>
        /// Stores the last '/' segment of this page's address in Session backurl before moving to
        /// T_Details.aspx. Example: an address ending in /Admin/OptReportsAB.aspx stores
        /// OptReportsAB.aspx.
        /// </summary>
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            string url = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            Session["backurl"] = url.Split('/').Last();
            Response.Redirect("T_Details.aspx");
            
        }

        /// <summary>
        /// Gives typed access to the admin master page. The direct cast throws under a master of
        /// another type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return ((Default1_admin)base.Master);
            }
        }

        
        /// <summary>
        /// An iTextSharp page-event helper. On every page it writes "Page N of" plus a print time,
        /// and it fills in the total page count once the document closes. The total goes into one
        /// 50x50 template that is placed on each page as the page ends and written only at close,
        /// when the final count is known.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {

            PdfContentByte cb;
            PdfTemplate template;
            BaseFont bf = null;
            DateTime PrintTime = DateTime.Now;
            private string _Title;
            private string _HeaderLeft;
            private string _HeaderRight;
            private Font _HeaderFont;
            private Font _FooterFont;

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

            /// <summary>
            /// Creates the Helvetica font and the placeholder template when the document opens.
            /// OnEndPage and OnCloseDocument both use these, so the helper must be attached before
            /// the document is opened.
            /// </summary>
            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                try
                {
                    PrintTime = DateTime.Now;
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                    cb = writer.DirectContent;
                    template = cb.CreateTemplate(50, 50);
                }
                catch (DocumentException de)
                {
                }
                catch (System.IO.IOException ioe)
                {
                }
            }

            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // len is the width of the "Page N of" text at 8 pt, so the template is placed just
                // after it on the same baseline, 40 pt from the left and 30 pt from the bottom.
                float len = bf.GetWidthPoint(text, 8);

                iTextSharp.text.Rectangle pageSize = document.PageSize;

                // Sets a grey fill for the footer text.
                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();

                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));


                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The print time sits right-aligned 40 pt from the right edge, on the same line as
                // the page number.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();

            }

            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                // Only here is the final page number known, so the shared template is filled last,
                // and every page that placed it shows the same total.
                base.OnCloseDocument(writer, document);

                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // One is subtracted from writer.PageNumber to get the count. Example: a reading of
                // 6 prints 5 in every footer.
                template.ShowText("" + (writer.PageNumber - 1));
                template.EndText();
            }

        }
    }
}
