/*
 * Reports permits issued for one transporter over a month range. Page_Load checks the session and
 * fills the transporter list on first load. The month checks are repeated in each button handler.
 * rpt.permitIssued is the single data source for the grid, its footer total, the PDF export and
 * the Excel export, so each export re-runs the query with the current text box values. The nested
 * TwoColumnHeaderFooter is an iTextSharp page-event helper that draws a "Page N of M" and
 * print-time footer, filling in M only when the document closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using System.Data.SqlClient;
using PresentationLayer;
using System.Web.UI.HtmlControls;
using OfficeOpenXml;
using System.Drawing.Drawing2D;

using MySql.Data.MySqlClient;

using BusinessLayer.BusinessEntities.Admin;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using OfficeOpenXml.Style;

namespace PresentationLayer.Admin.Employee
{
    public class OptReportsP : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lbldesi;
        protected System.Web.UI.WebControls.LinkButton lnkViewOTdetails;
        protected System.Web.UI.WebControls.Label lblMonthlydtfrom;
        protected System.Web.UI.WebControls.TextBox rpttxtMFroma;
        protected System.Web.UI.WebControls.ImageButton rptImgBtnMFroma;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender3a;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.Label lblMonthlydtTo;
        protected System.Web.UI.WebControls.TextBox rpttxtMToa;
        protected System.Web.UI.WebControls.ImageButton rptImgBtnMToa;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender4a;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.Label lblAnnualTrans;
        protected System.Web.UI.WebControls.DropDownList DropAnnualTrans;
        protected System.Web.UI.WebControls.TextBox txtAnnualTrans;
        protected System.Web.UI.WebControls.Button btnARTsearch;
        protected System.Web.UI.WebControls.Label lblannual;
        protected System.Web.UI.WebControls.Button btnAnnualReport;
        protected System.Web.UI.WebControls.Button btnDownloadAnnualReport;
        protected System.Web.UI.WebControls.Button btnANExcel;
        protected System.Web.UI.WebControls.GridView GvAnnual;

        /// <summary>
        /// One Reports instance per page object, so per request; every query, list fill and PDF
        /// table build below goes through it.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();

        protected void Page_Load(object sender, EventArgs e)
        {

            BusinessLayer.BusinessEntities.Admin.ARights ur = new ARights();

            string code = string.Empty;
            string ucode;
            ucode = string.Empty;
            // Redirects if the session has expired and RCODE is missing. Redirect ends the
            // request by default, so the RCODE read below does not run with a null value.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            code = Session["RCODE"].ToString();

            // Looks up the screen rights for the role code; ucode gets MCode only when a record
            // comes back and stays empty otherwise.
            BusinessLayer.BusinessEntities.Admin.ARights ASPages = ur.GetScreen_EMP_Reports(code);
            if (ASPages != null)
            {
                ucode = ASPages.MCode;
            }

            // Runs only on the first GET; on postbacks the labels and the transporter list keep
            // their values from view state, so refilling here would reset the user's selection.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = (Session["Designation"].ToString()) + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // Fills DropAnnualTrans, whose SelectedValue is passed to every later query.
                rpt.getTransporterNames(DropAnnualTrans);

                
            }
        }

        protected void btnAnnualReport_Click(object sender, EventArgs e)
        {
            // Formatting as month/year and parsing back gives day 1 of the current month at
            // midnight, so a Month To that parses to any later instant is rejected. Text that
            // cannot be parsed makes Convert.ToDateTime throw FormatException, which is not caught
            // here.
            string currentMonthYear = DateTime.Now.ToString("MM/yyyy");
            DateTime currentMY = Convert.ToDateTime(currentMonthYear);

            if (Convert.ToDateTime(rpttxtMToa.Text) > currentMY)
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
            // Binding the DataSet uses its first table; GridView paging then shows one page of it.
            GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
                GvAnnual.DataBind();
            
        }

        /// <summary>
        /// Runs once per bound row, including header and data rows, but the sum only reaches the
        /// page for the footer row.
        /// </summary>
        protected void GvAnnual_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int nor;

            // The "Not Exist" entry gives a total of zero without running the query.
            if (DropAnnualTrans.SelectedValue.ToString() == "Not Exist")
            {
                nor = 0;
            }
            else
            {
                nor = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count;
            }

            Int32 tot = 0;

            // Sums the "ttr" column over every row of the whole result, not just the visible page,
            // so the footer is a grand total. For example, rows with ttr 3 and 5 give 8. A value
            // that is not an integer makes Int32.Parse throw.
            for (int i = 0; i < nor; i++)
            {
                tot = tot + Int32.Parse(rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows[i]["ttr"].ToString());
            }

            // Writes into cells 0 and 3, so the grid needs at least four columns. N0 adds group
            // separators and no decimals, for example 1234 becomes "1,234" in an English culture.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Cells[0].Font.Bold = true;
                e.Row.Cells[3].Font.Bold = true;
                e.Row.Cells[3].HorizontalAlign = HorizontalAlign.Right;
                e.Row.Cells[0].Text = "TOTAL";
                e.Row.Cells[3].Text = string.Format("{0:N0}", tot);
            }
        }
        /// <summary>
        /// Paging has no stored data source, so it re-runs the query with whatever is currently in
        /// the text boxes and the list.
        /// </summary>
        protected void GvAnnual_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {            
            GvAnnual.PageIndex = e.NewPageIndex;
            GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
            GvAnnual.DataBind();    

        }


        protected void btnDownloadAnnualReport_Click(object sender, EventArgs e)
        {
            string currentMonthYear = DateTime.Now.ToString("MM/yyyy");
            DateTime currentMY = Convert.ToDateTime(currentMonthYear);

            if (Convert.ToDateTime(rpttxtMToa.Text) > currentMY)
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
            // GvAnnual.Rows holds only the rows restored from the last render. Data that exists
            // while the grid is empty means Run Report was not clicked with these inputs, so the
            // user is sent back to run it first.
            if (rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GvAnnual.Rows.Count == 0)
            {
                lblannual.Text = "Click Run Report then Download";
                GvAnnual.DataSource = null;
                GvAnnual.DataBind();
                return;
            }
            // A4 with margins in points: 16 left, 16 right, 30 top, 20 bottom.
            Document pdfDoc = new Document(PageSize.A4, 16f, 16f, 30f, 20f);
            // The PDF bytes stream straight into the HTTP response body, so anything else written
            // to Response lands in the same download.
            PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
            pdfDoc.Open();
            try
            {
                // Adds the table built by DownloadPermtIssued from a fresh query, the grid, the
                // month range and the selected transporter. Close must run before the finally
                // block ends the response, or the PDF trailer is never written.
                pdfDoc.Add(rpt.DownloadPermtIssued(rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString()), GvAnnual, rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans));
                pdfDoc.Close();
            }
            catch
            {
                // On failure this text is written into the same response stream.
                Response.Write("Problem with pdf download");
            }
            finally
            {
                // Headers are set here whether or not building the PDF succeeded. Response.End
                // stops the request, so no page markup follows the PDF.
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename= Permits_Issued.pdf");
                Response.End();
            }
        }
        protected void btnANExcel_Click(object sender, EventArgs e)
        {
            string currentMonthYear = DateTime.Now.ToString("MM/yyyy");
            DateTime currentMY = Convert.ToDateTime(currentMonthYear);
            if (Convert.ToDateTime(rpttxtMToa.Text) > currentMY)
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
                // hh is the 12-hour clock without an AM/PM marker; the date and time become part
                // of the download file name.
                DateTime date = DateTime.Now;
                string strDate = date.ToString("dd/MM/yyyy");
                string strTime = System.DateTime.Now.ToString("hh:mm:ss");

                // Turning paging off before rebinding makes GvAnnual.Rows hold the whole result
                // rather than one page, so every row reaches the sheet.
                GvAnnual.AllowPaging = false;
                GvAnnual.DataSource = rpt.permitIssued(rpttxtMFroma.Text, rpttxtMToa.Text, DropAnnualTrans.SelectedValue.ToString());
                GvAnnual.DataBind();

                ExcelPackage Ep = new ExcelPackage();
                ExcelWorksheet Sheet = Ep.Workbook.Worksheets.Add("AnualReport");

                int columnCount = GvAnnual.Columns.Count;
                int rowCount = GvAnnual.Rows.Count;

                GridViewRow headerRow = GvAnnual.HeaderRow;
                for (int col = 1; col <= columnCount; col++)
                {
                    // EPPlus cells are 1-based. Row 1 holds the headers, and grid row r goes to
                    // sheet row r+1. Header line breaks become spaces.
                    Sheet.Cells[1, col].Value = (headerRow.Cells[col - 1].Text.Replace("<br />", " "));
                }
                for (int row = 1; row <= rowCount; row++)
                {
                    for (int col = 1; col <= columnCount; col++)
                    {
                        // Overwrites the first cell of each grid row with a 1-based serial number
                        // before copying, so sheet column 1 is always 1, 2, 3…, whatever the data
                        // held there. It is reassigned with the same value on each column pass.
                        GvAnnual.Rows[row - 1].Cells[0].Text = row.ToString();
                        // &nbsp;, which GridView emits for empty cells, becomes a space, and <br>
                        // line breaks become commas.
                        Sheet.Cells[row + 1, col].Value = GvAnnual.Rows[row - 1].Cells[col - 1].Text.Replace("&nbsp;", " ").Replace("<br>", ",");
                    }
                }

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Anual_" + strDate + "_" + strTime + ".xlsx");

                    // The package is saved into memory first and then copied to the response.
                    // Flush sends it, and End stops the request so no page markup is appended.
                    Ep.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
        }


        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }


        protected void btnARTsearch_Click(object sender, EventArgs e)
        {
            // Reloads DropAnnualTrans with the transporters matching the search text.
            rpt.SearchTransporterNames(DropAnnualTrans, txtAnnualTrans.Text);
        }

        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            // Takes the last URL segment, query string included. For example,
            // …/Employee/OptReportsP.aspx gives "OptReportsP.aspx", stored in Session["backurl"]
            // for a later page to read.
            string abc = HttpContext.Current.Request.Url.AbsoluteUri;
            Session["backurl"] = abc.Split('/').Last();
            Response.Redirect("T_Details.aspx");
        }

        /// <summary>
        /// Hides Page.Master with a typed version. The cast throws if the page's master is not
        /// Default1_custom.
        /// </summary>
        new public Default1_custom Master
        {
            get
            {
                return ((Default1_custom)(base.Master));
            }
        }

        /// <summary>
        /// Page-event helper for iTextSharp: OnOpenDocument must run first, because it creates the
        /// font, content layer and template that OnEndPage and OnCloseDocument draw with.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {

            private PdfContentByte cb;
            /// <summary>
            /// 50×50-point placeholder drawn on every page and filled with the page total only at
            /// close, since the total is unknown until then.
            /// </summary>
            private PdfTemplate template;
            private BaseFont bf = null;
            /// <summary>
            /// Reset in OnOpenDocument, so every page shows the same open time.
            /// </summary>
            private DateTime PrintTime = DateTime.Now;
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
            
            
                        
            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                try
                {
                    PrintTime = DateTime.Now;
                    // Helvetica in CP1252, not embedded, is a standard PDF font, so no font file
                    // is needed. Exceptions from this block are swallowed.
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                    cb = writer.DirectContent;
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
                String text = "Page " + (pageN) + " of ";
                // Width of "Page N of " at 8 pt is the x offset where the template goes, so the
                // total lands right after "of ".
                float len = bf.GetWidthPoint(text, 8);
                Rectangle pageSize = document.PageSize;

                // Fill colour uses the 0–255 scale, so 100,100,100 is mid grey.
                cb.SetRgbColorFill(100, 100, 100);
                
                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // Left footer text starts 40 pt from the left edge and 30 pt above the bottom
                // edge.
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();

                // Every page places the same template, so one write at close updates the total on
                // all pages.
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));


                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // Right-aligned so it ends 40 pt from the right edge, on the same baseline as the
                // page text. The time format follows the current culture.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();
            }
 
            //Write on Close of Document
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);
                
                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // By close, writer.PageNumber has moved one past the last page, hence the minus
                // one. For example, after three pages PageNumber is 4 and the template shows "3".
                template.ShowText("" + (writer.PageNumber - 1));
                template.EndText();

                
            }
        }
    }
    
}
