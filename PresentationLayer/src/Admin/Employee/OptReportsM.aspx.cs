/*
 * Serves a monthly transporter payment report: a start date, a transporter and a category pick the
 * rows, which are shown in a paged grid or sent back as a PDF or Excel download. Page_Load checks
 * the session and fills the drop-down lists on first load. Every report handler then derives the
 * same one-month window from the start date and asks rep.GetPaymentDetails for a List<DailyV>.
 * DownloadPDF and DownloadExcel turn any such list into a table by reading its public properties,
 * taking column titles from DisplayName attributes and renumbering the SNO column, then write
 * straight to the response and end it. A nested page-event class can stamp page numbers and a
 * print time on PDF pages.
 */
using System;
using System.IO;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using BusinessLayer.BusinessEntities.Admin;
using OfficeOpenXml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities;
using System.Data;
using BusinessLayer.BusinessEntities.Transporter;
using System.Data.SqlClient;
using System.Reflection;

namespace PresentationLayer.Admin.Employee
{
    public partial class OptReportsM : System.Web.UI.Page
    
    {
        /// <summary>
        /// Helpers created with each page instance and so not kept between requests: rpt and reg
        /// fill the transporter list, cat fills the category list, and rep fetches the payment rows
        /// for every report handler.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        DailyV rep = new DailyV();
        CategoryDetails cat = new CategoryDetails();
        Registration reg = new Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights menu = new ARights();
            String Rcode = string.Empty;
            String Mcode = string.Empty;
            // Without a role code the user is sent back to the start page; Response.Redirect ends
            // the request here, so the ToString below never sees a null session value.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            Rcode = Session["RCODE"].ToString();

            // Looks up the report screen rights for the role and keeps the menu code only when a
            // record comes back.
            ARights objMenu = menu.GetScreen_EMP_Reports(Rcode);
            if (objMenu != null)
            {
                Mcode = objMenu.MCode;
            }

            // The labels and lists are filled only on the first request; on postbacks the controls
            // keep their state and selections, which would be lost if the lists were rebound each
            // time.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cat.dynamicCategories(DropDailyTransactCategory);
                reg.dynamicTransporters(DropDownDailyTransaction);
            }
        }
        /// <summary>
        /// Refills the transporter list through the Reports helper.
        /// </summary>
        protected void lnkDailtransact_Click(object sender, EventArgs e)
        {
            rpt.getTransporterNames(DropDownDailyTransaction);
        }
        protected void btndtRunReport_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The date text must parse, and the transporter list's selected value must
                    // parse as a long; a failure in either drops into the catch below.
                    DateTime FromDate = DateTime.Parse(rpttxtdtDateFrom.Text);
                    // The window is one month less a day: 1 March gives 31 March, 15 March gives
                    // 14 April, and 31 January gives 28 February (AddMonths clamps to the month's
                    // end) minus one day, so 27 February in a non-leap year.
                    DateTime EndDate = FromDate.AddMonths(1).AddDays(-1);
                    List<DailyV> obj = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), EndDate, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);



                    // Only a null result counts as no data; an empty list still binds and shows an
                    // empty grid.
                    if (obj != null)
                    {
                        this.GVDailyTransaction.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), EndDate, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                        this.GVDailyTransaction.DataBind();
                        this.GVDailyTransaction.Visible = true;
                    }
                    else
                    {
                        this.GVDailyTransaction.Visible = false;
                        Alert1(this.Page, "No records are found");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            }
        }
        /// <summary>
        /// The grid holds no data of its own between requests, so each page change runs the same
        /// query again from the current date, transporter and category before binding the new page
        /// index.
        /// </summary>
        protected void GVDailyTransaction_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime FromDate = DateTime.Parse(rpttxtdtDateFrom.Text);
            DateTime EndDate = FromDate.AddMonths(1).AddDays(-1);
            this.GVDailyTransaction.PageIndex = e.NewPageIndex;
            this.GVDailyTransaction.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), EndDate, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
            this.GVDailyTransaction.DataBind();
        }
        /// <summary>
        /// Builds a landscape A4 PDF straight into the response stream. Every public instance
        /// property of T except Transporter_ID becomes a column, so the header cells, the data
        /// cells and numberOfColumns must all skip that same name for the rows to line up.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {

            DateTime FromDate = DateTime.Parse(rpttxtdtDateFrom.Text);
            DateTime EndDate = FromDate.AddMonths(1).AddDays(-1);
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            Document pdfDoc = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            PdfWriter writer = PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
            pdfDoc.Open();

            // The count must match the cells added per row below; if it is off by one, cells wrap
            // onto the next row.
            int numberOfColumns = properties.Count(p => p.Name != "Transporter_ID");
            iTextSharp.text.Image logo1 = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            logo1.ScalePercent(50f, 50f);
            PdfPTable table = new PdfPTable(numberOfColumns);
            table.WidthPercentage = 100f;

            PdfPCell myCell1 = new PdfPCell(logo1);
            myCell1.Colspan = numberOfColumns;
            myCell1.BorderWidth = 0f;
            myCell1.HorizontalAlignment = 1;
            // Widths are relative: column 0 gets 5, column 3 gets 19, column 10 gets 13 and the
            // rest 10. With 12 columns the total is 127, so column 3 takes about 15% of the page
            // width.
            float[] widths = new float[numberOfColumns];
            for (int col = 0; col < numberOfColumns; col++)
            {
                if (col == 0)
                {
                    widths[col] = 5f;
                }
                else if (col == 3)
                {
                    widths[col] = 19f;
                }
                else if (col == 10)
                {
                    widths[col] = 13f;
                }
                else
                {
                    widths[col] = 10f;
                }
            }
            table.SetWidths(widths);
            // The title, logo and report subtitle each span the full row, so each of them fills
            // one table row above the column headers.
            PdfPCell Cell = new PdfPCell(new Phrase("NORTHWIND GOVERNMENT \n DEPARTMENT FOR ROADS AND LOGISTICS \n"));
            Cell.Colspan = numberOfColumns;
            Cell.Phrase.Font.Size = 12;
            Cell.Phrase.Font.SetStyle(Font.BOLD);
            Cell.BorderWidth = 0f;
            Cell.HorizontalAlignment = 1;
            table.AddCell(Cell);
            table.AddCell(myCell1);



            DateTime fromDate = Convert.ToDateTime(rpttxtdtDateFrom.Text);
            DateTime endDate = Convert.ToDateTime(rpttxtdtDateFrom.Text);

            // The period shown runs from the chosen date to EndDate, the same window the data was
            // fetched with.
            PdfPCell Cell1 = new PdfPCell(new Phrase("\n\n Daily Transaction Report \n\n Transporter Name: " + DropDownDailyTransaction.SelectedItem.Text + ",     From  " + fromDate.ToString("dd/MMMM/yyyy") + "  To  " + EndDate.ToString("dd/MMMM/yyyy") + " \n\n"));
            Cell1.Colspan = numberOfColumns;
            Cell1.Phrase.Font.Size = 12;
            Cell1.Phrase.Font.SetStyle(Font.BOLD);
            Cell1.BorderWidth = 0f;
            Cell1.HorizontalAlignment = 1;

            table.AddCell(Cell1);



            // Header row: one bold cell per property, titled by its DisplayName attribute, in the
            // same property order the data rows use.
            foreach (PropertyInfo objProperty in properties)
            {
                if (objProperty.Name == "Transporter_ID")
                {
                    continue;
                }

                PdfPCell myCell = new PdfPCell(new Phrase(GetAttributeDisplayName(objProperty)));
                myCell.Phrase.Font.Size = 10;

                myCell.Phrase.Font.SetStyle(Font.BOLD);
                myCell.HorizontalAlignment = 1;

                table.AddCell(myCell);

            }
            // Running row number that replaces whatever SNO holds, so the PDF is numbered 1, 2, 3
            // in list order whatever the source sent.
            int i = 1;
            foreach (T item in items)
            {
                // values keeps the full property length, so index j lines up with properties[j]
                // even though Transporter_ID slots stay empty.
                object[] values = new object[properties.Length];
                for (int j = 0; j < properties.Length; j++)
                {
                    if (properties[j].Name != "Transporter_ID")
                    {
                        values[j] = properties[j].GetValue(item, null);
                        if (properties[j].Name == "SNO")
                        {
                            values[j] = i++;
                        }
                        if (values[j] == null)
                        {
                            PdfPCell myCell2 = new PdfPCell(new Phrase(""));
                            myCell2.Phrase.Font.Size = 10;
                            table.AddCell(myCell2);
                        }
                        else
                        {
                            // Grid-style markup in the text is turned back into plain text:
                            // non-breaking space entities become spaces and <br> tags become line
                            // breaks.
                            PdfPCell myCell2 = new PdfPCell(new Phrase(values[j].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));

                            myCell2.Phrase.Font.Size = 10;
                            table.AddCell(myCell2);
                        }

                    }
                }
            }
            // An empty cell spanning three columns is added after the data rows.
            PdfPCell myCell1t = new PdfPCell(new Phrase(""));
            myCell1t.Colspan = 3;

            table.AddCell(myCell1t);

            pdfDoc.Add(table);

            // Closing the document finishes writing the PDF to the output stream; Response.End
            // then stops the page so none of its HTML is written after the file.
            pdfDoc.Close();
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_TransactionReport.pdf");
            Response.End();
        }
        /// <summary>
        /// Builds an .xlsx workbook with one sheet from the public instance properties of T. Unlike
        /// the PDF it keeps every property, Transporter_ID included, with titles in row 1 and data
        /// from row 2.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {

            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            DateTime myDateTime = DateTime.Now;
            string sqlFormattedDate = myDateTime.ToString("dd/MM/yyyy");
            string sqlFormattedTime = DateTime.Now.ToString("hh:mm:ss");
            var excel = new ExcelPackage();

            var workSheet = excel.Workbook.Worksheets.Add("DailyTransaction");
            int numberOfColumns = properties.Count();
            int x1 = 1;
            foreach (PropertyInfo objProperty in properties)
            {

                PdfPCell myCell = new PdfPCell(new Phrase(GetAttributeDisplayName(objProperty)));
                // Headers go in row 1 from column 1 onward, in property order; a property without
                // a DisplayName attribute gets an empty header.
                workSheet.Cells[1, x1].Value = GetAttributeDisplayName(objProperty);

                x1 = x1 + 1;
            }

            int i = 1;
            // q counts data rows, so item n lands on sheet row n + 1, below the header row.
            int q = 1;
            foreach (T item in items)
            {
                object[] values = new object[properties.Length];
                for (int j = 0; j < properties.Length; j++)
                {
                    values[j] = properties[j].GetValue(item, null);
                    if (properties[j].Name == "SNO")
                    {
                        // SNO is replaced by a running count from 1, the same as in the PDF.
                        values[j] = i++;
                    }


                    if (values[j] == null)
                    {

                        workSheet.Cells[q + 1, j + 1].Value = values[j];
                    }
                    else
                    {
                        workSheet.Cells[q + 1, j + 1].Value = values[j];
                    }


                }
                q = q + 1;
            }

            // The package is saved to memory first and then copied to the output, with a file name
            // built from the current date and time.
            using (var memoryStream = new MemoryStream())
            {
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=DailyTransaction_" + sqlFormattedDate + "_" + sqlFormattedTime + ".xlsx");
                excel.SaveAs(memoryStream);
                memoryStream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();
            }
        }

        /// <summary>
        /// Returns the first DisplayNameAttribute on the property, inherited ones included, or null
        /// when the property has none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(
                typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }

        /// <summary>
        /// Page events for a PdfWriter. OnOpenDocument sets up the font, the content layer and a
        /// 50×50 placeholder template. OnEndPage writes "Page N of " on the left, followed by that
        /// template, and the print time on the right, 40 points in from the edges and 30 above the
        /// bottom. OnCloseDocument writes the total page count into the template, so each page
        /// footer shows the final total once the document is done.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            // PdfContentByte to add the header and footer
            PdfContentByte cb;
            // To detect when all the page numbers are known we use a PdfTemplate
            PdfTemplate template;
            // BaseFont Helvetica with encoding Cp1252
            BaseFont bf;

            // Title of the document
            private string _Title;
            // Contents of the header
            private string _HeaderLeft;
            // Contents of the footer
            private string _HeaderRight;
            // Font of the header
            private Font _HeaderFont;
            // Font of the footer
            private System.DateTime PrintTime = System.DateTime.Now;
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
                    // The print time is taken again when the document opens, so every footer shows
                    // the same moment.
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
            #region HeaderAndFooter
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                var cb = writer.DirectContent;
                var page = document.PageSize;

                cb.SetRgbColorFill(100, 100, 100);
                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The footer text starts 40 points from the left edge and 30 points above the
                // bottom of the page.
                cb.SetTextMatrix(page.GetLeft(40), page.GetBottom(30));
                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                float len = bf.GetWidthPoint(text, 8);
                cb.ShowText(text);
                cb.EndText();
                // The template is placed right after the measured width of "Page N of ", so the
                // total page count written later fills the gap on every page.
                cb.AddTemplate(template, page.GetLeft(40) + len, page.GetBottom(30));
                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), page.GetRight(40), page.GetBottom(30), 0);
                cb.EndText();

            }
            #endregion
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);
                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // At close the writer's page number is already one past the last page, so
                // subtracting one gives the total: after 5 pages it reads 6 and the footer shows
                // 5.
                template.ShowText((writer.PageNumber - 1).ToString());
                template.EndText();
            }
        }

        /// <summary>
        /// Fetches the same month of rows as the grid and sends them as a PDF. A non-null empty
        /// list still produces a file with titles and headers but no data rows.
        /// </summary>
        protected void btndtDownloadPdf_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime FromDate = DateTime.Parse(rpttxtdtDateFrom.Text);
                    DateTime EndDate = FromDate.AddMonths(1).AddDays(-1);
                    this.lbldalyt.Text = " ";
                    List<DailyV> obj = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), EndDate, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                    if (obj == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadPDF(obj);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Same fetch as the PDF button, but the rows are returned as an Excel download.
        /// </summary>
        protected void btnDExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime FromDate = DateTime.Parse(rpttxtdtDateFrom.Text);
                    DateTime EndDate = FromDate.AddMonths(1).AddDays(-1);
                    this.lbldalyt.Text = " ";

                    List<DailyV> obj = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), EndDate, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                    if (obj == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadExcel(obj);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Shows a browser alert after the page loads. The message is placed inside a single-quoted
        /// script string, and the script is registered under a fixed key for the page type, so only
        /// one such alert is added per request.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "VELTAFEN", script, true);
        }

        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        /// <summary>
        /// Narrows the transporter list to names matching the search text and hides the grid, so
        /// results for an earlier transporter aren't left on show.
        /// </summary>
        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DropDownDailyTransaction, txtDailyTransaction.Text);
            this.GVDailyTransaction.Visible = false;
        }

        protected void lnkViewOTdetails_Click(object sender, EventArgs e)

        {
            // Keeps only the last path segment of the current address, for example
            // ".../Admin/Employee/OptReportsM.aspx" gives "OptReportsM.aspx", so the details page
            // can link back here.
            string url = HttpContext.Current.Request.Url.AbsoluteUri;
            string lastUrl = url.Split('/').Last();
            Session["backurl"] = lastUrl;
            Response.Redirect("T_Details.aspx");
        }
        /// <summary>
        /// Hides Page.Master with the typed master page, which lets Page_Load set lbl_User
        /// directly.
        /// </summary>
        public new Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
