/*
 * Reports the permits issued to a selected transporter over a month range, in a paged grid with a
 * footer total, and exports them as a PDF or an Excel file. The run and export buttons each apply
 * the same month-range checks. Each data handler then runs rpt.permitIssued again with the current
 * textbox and dropdown values, because no result set is kept between postbacks. Both exports are
 * refused while the grid is empty but the query has rows. The nested page-event class draws a grey
 * footer with "Page N of M" and the print time on each page of a PDF writer it is registered with.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;

namespace PresentationLayer.Admin
{
    public partial class OptReportsP : System.Web.UI.Page
    {
        /// <summary>
        /// A new Reports helper is created with each page object, and ASP.NET builds a new page
        /// object for each request.
        /// </summary>
        private PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        //--------------------Pdf_header_Class---------------//
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {

            // This is the contentbyte object of the writer
            PdfContentByte cb;

            // we will put the final number of pages in a template
            PdfTemplate template;

            // this is the BaseFont we are going to use for the header / footer
            BaseFont bf = null;

            //Report Printed
            DateTime PrintTime = DateTime.Now;

            #region Fields
            private string _Title;
            private string _HeaderLeft;
            private string _HeaderRight;
            private Font _HeaderFont;
            private Font _FooterFont;
            #endregion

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

            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                try
                {
                    // Resetting the time at open makes the footer show when this document was
                    // started, not when the helper was constructed.
                    PrintTime = DateTime.Now;
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                    cb = writer.DirectContent;
                    // A 50 by 50 point template leaves room for the page-count digits. The same
                    // template is stamped on every page and written only once, at close.
                    template = cb.CreateTemplate(50, 50);
                }
                catch (DocumentException)
                {
                }
                catch (System.IO.IOException)
                {
                }
            }

            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // This measures the width of "Page N of " at 8 points so the template can sit
                // directly after it. On page 3 it measures "Page 3 of ".
                float len = bf.GetWidthPoint(text, 8);

                Rectangle pageSize = document.PageSize;

                // The values 100, 100, 100 on the 0 to 255 scale give a mid grey for all footer
                // text.
                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The text starts 40 points in from the left edge and 30 points up from the bottom
                // edge of the page.
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();
                // The template is still blank at this point. Whatever OnCloseDocument writes into
                // it later appears on every page it was added to.
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The print time is right-aligned 40 points from the right edge, on the same
                // baseline as the page count.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();

            }

            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);

                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // At close the writer has already moved past the last page, so PageNumber - 1 is
                // the total. After 3 pages PageNumber is 4, and every footer reads "Page n of 3".
                template.ShowText("" + (writer.PageNumber - 1));
                template.EndText();
            }

        } //class TwoColumnHeaderFooter

        /// <summary>
        /// With no AID session value, the user is sent to the site's default page. Otherwise the
        /// transporter dropdown is filled only on the first request, so a postback does not rebuild
        /// it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            else if (!this.Page.IsPostBack)
            {
                rpt.getTransporterNames(DropAnnualTrans);         
            }

        }

        /// <summary>
        /// Gives typed access to the master page. The cast throws InvalidCastException if the page
        /// runs under a different master type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }

        protected void btnAnnualReport_Click(object sender, EventArgs e)
        {
            DateTime localDate = DateTime.Now;
            // Formatting now as MM/yyyy and parsing it back drops the day. The upper limit is
            // therefore the first of the current month, and a Month To given as the current month
            // and year passes. Convert.ToDateTime uses the current culture and throws
            // FormatException on text it cannot parse.
            String thisday = localDate.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMToa.Text) > Convert.ToDateTime(thisday))
            {
                lblannual.Text = "\"Month To\" should be less or equal to current month!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else if (Convert.ToDateTime(rpttxtMFroma.Text) > Convert.ToDateTime(rpttxtMToa.Text))
            {
                lblannual.Text = "\"Month From\" should be less or equal to month to!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else
            {
                lblannual.Text = " ";

                // Binding raises GvAnnual_RowDataBound for every row, and that handler writes the
                // footer total.
                GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
                GvAnnual.DataBind();
            }
        }

        /// <summary>
        /// This runs once for each grid row, including the header and footer. Each time it runs
        /// permitIssued again and sums the ttr column over the whole result, not just the rows on
        /// the current page. Only the footer row uses the sum. The "Not Exist" dropdown value skips
        /// the query and gives a total of 0.
        /// </summary>
        protected void GvAnnual_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            int Totalrowsg;
            if (DropAnnualTrans.SelectedValue.ToString() == "Not Exist")
            {
                Totalrowsg = 0;
            }
            else
            {
                Totalrowsg = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count;
            }

            Int32 GTotal = 0;

            for (int i = 0; i < Totalrowsg; i++)
            {
                // Each term runs the query again and parses ttr as text, so a null or non-integer
                // value makes Int32.Parse throw. For example, ttr values 5, 12 and 3 give 20.
                GTotal = GTotal + Int32.Parse(rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows[i]["ttr"].ToString());
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Cells[0].Font.Bold = true;
                e.Row.Cells[3].Font.Bold = true;
                e.Row.Cells[3].HorizontalAlign = HorizontalAlign.Right;
                e.Row.Cells[0].Text = "TOTAL";
                // N0 adds group separators and no decimals, following the current culture, so 1234
                // becomes "1,234".
                e.Row.Cells[3].Text = String.Format("{0:N0}", GTotal);
            }
        }

        /// <summary>
        /// The grid keeps no data between postbacks, so showing the new page means setting
        /// PageIndex, running the query again and rebinding.
        /// </summary>
        protected void GvAnnual_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GvAnnual.PageIndex = e.NewPageIndex;
            GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
            GvAnnual.DataBind();
        }


        /// <summary>
        /// Applies the same month checks as Run Report, plus two more. The "Not Exist" entry has no
        /// data. When the query has rows but the grid has none, the user must run the report first,
        /// because the grid itself is passed to the PDF builder.
        /// </summary>
        protected void btnDownloadAnnualReport_Click(object sender, EventArgs e)
        {

            //-----------Check date format--------------//

            DateTime localDate = DateTime.Now;
            String thisday = localDate.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMToa.Text) > Convert.ToDateTime(thisday))
            {
                lblannual.Text = "\"Month To\" should be less or equal to current month!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else if (Convert.ToDateTime(rpttxtMFroma.Text) > Convert.ToDateTime(rpttxtMToa.Text))
            {
                lblannual.Text = "\"Month From\" should be less or equal to month to!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else if (DropAnnualTrans.SelectedValue.ToString() == "Not Exist")
            {
                lblannual.Text = "No data exists";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else if (rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GvAnnual.Rows.Count == 0)
            {
                lblannual.Text = "Click Run Report then Download";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else
            {
                // The page is A4 portrait with margins in points of 16 left, 16 right, 30 top and
                // 20 bottom. The PDF is written straight into the HTTP response stream.
                Document document = new Document(PageSize.A4, 16, 16, 30, 20);
                PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);

                document.Open();
                try
                {
                    // The query runs once more here. The element from DownloadPermtIssued is built
                    // from the data, the grid, the month range and the dropdown, and Close
                    // finishes writing the PDF bytes.
                    document.Add(rpt.DownloadPermtIssued(rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()), GvAnnual, rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans));
                    document.Close();
                }
                catch
                {
                    // On failure, a plain text message goes into the same response, which the
                    // finally block still labels as a PDF attachment.
                    Response.Write("Problem with pdf download");
                }
                finally
                {
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename= Permits_Issued.pdf");
                    // Response.End stops the page lifecycle, so the page's HTML is not appended
                    // after the file.
                    Response.End();
                }
            }


        }

        /// <summary>
        /// Applies the same checks as the PDF download, then builds an .xlsx file with EPPlus from
        /// the grid's rendered cell text.
        /// </summary>
        protected void btnANExcel_Click(object sender, EventArgs e)
        {
            //-----------Check date format--------------//  
            DateTime localDate = DateTime.Now;
            String thisday = localDate.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMToa.Text) > Convert.ToDateTime(thisday))
            {
                lblannual.Text = "\"Month To\" should be less or equal to current month!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else if (Convert.ToDateTime(rpttxtMFroma.Text) > Convert.ToDateTime(rpttxtMToa.Text))
            {
                lblannual.Text = "\"Month From\" should be less or equal to month to!";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else if (DropAnnualTrans.SelectedValue.ToString() == "Not Exist")
            {
                lblannual.Text = "No data exists";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else if (rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GvAnnual.Rows.Count == 0)
            {
                lblannual.Text = "Click Run Report then Download";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
            }
            else
            {
                try
                {

                }
                finally
                {
                    DateTime data = DateTime.Now;
                    String TheDay = data.ToString("dd/MM/yyyy");
                    // hh is the 12-hour clock, so a morning export and an evening export at the
                    // same clock time get the same time part in the file name.
                    String theTime = DateTime.Now.ToString("hh:mm:ss");

                    // Paging is turned off and the grid rebound so that Rows holds every result
                    // row, not only the current page.
                    GvAnnual.AllowPaging = false;
                    GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
                    GvAnnual.DataBind();

                    OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage();
                    var workSheet = excel.Workbook.Worksheets.Add("AnualReport");
                    int totalCols = GvAnnual.Columns.Count;
                    int totalRows = GvAnnual.Rows.Count;
                    GridViewRow headerRow = GvAnnual.HeaderRow;


                    // GridView code to generateExcel file
                    for (int i = 1; i <= totalCols; i++)
                    {
                        // Sheet row 1 holds the headers. EPPlus cells are 1-based and GridView
                        // cells are 0-based, hence i - 1, and line breaks in header text become
                        // spaces.
                        workSheet.Cells[1, i].Value = headerRow.Cells[i - 1].Text.Replace("<br />", " ");
                    }

                    for (int j = 1; j <= totalRows; j++)
                    {
                        for (int i = 1; i <= totalCols; i++)
                        {

                            // The first grid cell of each row is overwritten with the row's
                            // 1-based position, so sheet column 1 holds a serial number from 1 to
                            // n. It is reassigned on every column pass, but the value stays j.
                            // Data row j goes to sheet row j + 1, below the headers.
                            GvAnnual.Rows[j - 1].Cells[0].Text = j.ToString();
                            // Bound cells render empty values as "&nbsp;", and multi-line values
                            // use "<br>". Both are turned into plain text.
                            workSheet.Cells[j + 1, i].Value = (GvAnnual.Rows[j - 1].Cells[i - 1].Text).Replace("&nbsp;", " ").Replace("<br>", ",");
                        }
                    }


                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Anual_" + TheDay + "_" + theTime + ".xlsx");
                        // The package is saved to memory first and then copied into the output
                        // stream. Flush sends it, and End stops further page processing.
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }

            }

        }
        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e) { }


        protected void btnARTsearch_Click(object sender, EventArgs e)
        {
            // Passes the dropdown control itself and the typed text to the Reports helper; nothing
            // is returned to this page.
            rpt.SearchTransporterNames(DropAnnualTrans, txtAnnualTrans.Text);
        }


        /// <summary>
        /// Stores the last "/"-separated part of the current URL, including any query string, as
        /// the return target for T_Details.aspx. For ".../Admin/OptReportsP.aspx" it stores
        /// "OptReportsP.aspx".
        /// </summary>
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            //Get the url of the page you are currently on
            string url = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            //Split the url
            //Pull required value from the url based on the index position
            Session["backurl"] = (url.Split('/')).Last();
            Response.Redirect("T_Details.aspx");
        }
    }
}
