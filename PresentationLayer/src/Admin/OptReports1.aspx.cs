/*
 * Admin report page that fetches daily transaction records for one transporter, category and date
 * range, then shows them in a grid or sends them as an Excel or PDF download. The three report
 * buttons and the grid's paging handler all rebuild the same query from the form fields through
 * rep.GetPaymentDetails, and a null result counts as "no records". Both download methods turn any
 * list into a table by reading the item type's public properties, taking column headings from
 * DisplayName attributes and renumbering an SNO property row by row. Page_Load sends anyone
 * without an AID session value away and fills the dropdowns only on the first request. A nested
 * page-event class can write a "Page N of M" and print-time footer on each PDF page.
 */
namespace PresentationLayer.Admin
{
    using BusinessLayer.BusinessEntities.Admin;
    using BusinessLayer.BusinessEntities.Transporter;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using OfficeOpenXml;
    using OfficeOpenXml.Style;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class OptReports1 : System.Web.UI.Page
    {
        protected LinkButton lnkViewOTdetails;
        protected Label Label4;
        protected DropDownList DropDailyTransactCategory;
        protected Label lblDoprRpr;
        protected TextBox rpttxtdtDateFrom;
        protected ImageButton rptImgBtndtDateFrom;
        protected AjaxControlToolkit.CalendarExtender rptdtCalendarExtender1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected CompareValidator cmpFDate;
        protected Label Ladateto;
        protected TextBox rpttxtdtDateTo;
        protected ImageButton rptImgBtndtDateTo;
        protected AjaxControlToolkit.CalendarExtender rptdtCalendarExtender2;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected CompareValidator cmpVal;
        protected CompareValidator cmpval1;
        protected Label Label5;
        protected DropDownList DropDownDailyTransaction;
        protected TextBox txtDailyTransaction;
        protected Button btnDTTsearch;
        protected Button btndtRunReport;
        protected Button btndtDownloadPdf;
        protected Button btnDExcel;
        protected Label lbldalyt;
        protected GridView GVDailyTransaction;
        /// <summary>
        /// Helpers made per page instance: rpt fills and searches the transporter dropdown, rep
        /// runs the transaction query, cat loads categories and reg loads transporters.
        /// </summary>
        private PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        private DailyV rep = new DailyV();
        private CategoryDetails cat = new CategoryDetails();
        private Registration reg = new Registration();

        /// <summary>
        /// Hides the base Master with a typed one; the cast throws if the page runs under a master
        /// of another type.
        /// </summary>
        public new Default1_admin Master
        {
            get
            {
                return (Default1_admin) base.Master;
            }
        }

        /// <summary>
        /// Shows a browser alert once the page loads, by adding a startup script under the key
        /// "ALPS"; a second call with the same key and page type in one request does not add
        /// another script.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Returns the DisplayName text of a property, or null when the attribute is absent, so
        /// such a property gets an empty heading in Excel.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            object[] attributes = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (attributes.Length == 0)
            {
                return null;
            }
            return (attributes[0] as DisplayNameAttribute).DisplayName;
        }

        /// <summary>
        /// Builds the same query as the grid report and streams it as an .xlsx file; the
        /// Page.IsValid check stops here if the required or compare validators on the date fields
        /// failed.
        /// </summary>
        protected void btnDExcel_Click(object sender, EventArgs e)
        {
            if (base.Page.IsValid)
            {
                try
                {
                    this.lbldalyt.Text = " ";
                    // The dates and transporter id are parsed from raw control text, so bad input
                    // throws and ends up in the catch below.
                    List<DailyV> lst = this.rep.GetPaymentDetails(DateTime.Parse(this.rpttxtdtDateFrom.Text), DateTime.Parse(this.rpttxtdtDateTo.Text), long.Parse(this.DropDownDailyTransaction.SelectedValue), this.DropDailyTransactCategory.SelectedValue);
                    // Only a null list means no data; an empty list still produces a workbook with
                    // just the heading row.
                    if (lst == null)
                    {
                        this.Alert1(base.Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadExcel<DailyV>(lst);
                    }
                }
                catch (Exception exception)
                {
                    base.Response.Write(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Refills the transporter dropdown from the search text and hides the grid, so rows for
        /// the old selection are not left on screen.
        /// </summary>
        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            this.rpt.SearchTransporterNames1(this.DropDownDailyTransaction, this.txtDailyTransaction.Text);
            this.GVDailyTransaction.Visible = false;
        }

        /// <summary>
        /// Same flow as the Excel button, but writes the result as a PDF through DownloadPDF.
        /// </summary>
        protected void btndtDownloadPdf_Click(object sender, EventArgs e)
        {
            if (base.Page.IsValid)
            {
                try
                {
                    this.lbldalyt.Text = " ";
                    List<DailyV> lst = this.rep.GetPaymentDetails(DateTime.Parse(this.rpttxtdtDateFrom.Text), DateTime.Parse(this.rpttxtdtDateTo.Text), long.Parse(this.DropDownDailyTransaction.SelectedValue), this.DropDailyTransactCategory.SelectedValue);
                    if (lst == null)
                    {
                        this.Alert1(base.Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadPDF<DailyV>(lst);
                    }
                }
                catch (Exception exception)
                {
                    base.Response.Write(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Binds the query result to the grid; the grid is shown only for a non-null list, so an
        /// empty list shows a grid with no rows and no alert.
        /// </summary>
        protected void btndtRunReport_Click(object sender, EventArgs e)
        {
            if (base.Page.IsValid)
            {
                try
                {
                    List<BusinessLayer.BusinessEntities.Transporter.DailyV> lst = this.rep.GetPaymentDetails(DateTime.Parse(this.rpttxtdtDateFrom.Text), DateTime.Parse(this.rpttxtdtDateTo.Text), long.Parse(this.DropDownDailyTransaction.SelectedValue), this.DropDailyTransactCategory.SelectedValue);
                    if (lst != null)
                    {
                        this.GVDailyTransaction.DataSource = this.rep.GetPaymentDetails(DateTime.Parse(this.rpttxtdtDateFrom.Text), DateTime.Parse(this.rpttxtdtDateTo.Text), long.Parse(this.DropDownDailyTransaction.SelectedValue), this.DropDailyTransactCategory.SelectedValue);
                        this.GVDailyTransaction.DataBind();
                        this.GVDailyTransaction.Visible = true;
                    }
                    else
                    {
                        this.GVDailyTransaction.Visible = false;
                        this.Alert1(base.Page, "No records are found");
                    }
                }
                catch (Exception exception)
                {
                    base.Response.Write(exception.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one worksheet whose row 1 holds headings and whose row 2 onward holds one row per
        /// item. Unlike the PDF, every public property, Transporter_ID included, becomes a column,
        /// in the order reflection returns them.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // Date and time of the request go into the file name, e.g.
            // DailyTransaction_05/03/2024_02:15:07.xlsx for a request at that moment.
            string displayName = DateTime.Now.ToString("dd/MM/yyyy");
            string time = DateTime.Now.ToString("hh:mm:ss");
            ExcelPackage p = new ExcelPackage();
            ExcelWorksheet ws = p.Workbook.Worksheets.Add("DailyTransaction");
            int count = Props.Count<PropertyInfo>();
            int num2 = 1;
            foreach (PropertyInfo item in Props)
            {
                PdfPCell header = new PdfPCell(new Phrase(this.GetAttributeDisplayName(item)));
                ws.Cells[1, num2].Value = this.GetAttributeDisplayName(item);
                num2++;
            }
            int num3 = 1;
            // rowIndex starts at 1 and cells are written at rowIndex + 1, so the first item lands
            // on sheet row 2, under the headings.
            int rowIndex = 1;
            foreach (T t in items)
            {
                object[] objArray = new object[Props.Length];
                for (int i = 0; i < Props.Length; i++)
                {
                    objArray[i] = Props[i].GetValue(t, null);
                    // The stored SNO is replaced by a running counter, so the serial numbers read
                    // 1, 2, 3 in list order whatever the source held.
                    if (Props[i].Name == "SNO")
                    {
                        objArray[i] = num3++;
                    }
                    if (objArray[i] == null)
                    {
                        ws.Cells[rowIndex + 1, i + 1].Value = objArray[i];
                    }
                    else
                    {
                        ws.Cells[rowIndex + 1, i + 1].Value = objArray[i];
                    }
                }
                rowIndex++;
            }
            // The package is saved to memory first and then copied to the response; Response.End
            // stops the rest of the page from being appended to the file.
            using (MemoryStream stream = new MemoryStream())
            {
                this.Response.ContentType = "application/vnd.ms-excel";
                this.Response.AddHeader("content-disposition", "attachment;  filename=DailyTransaction_" + displayName + "_" + time + ".xlsx");
                p.SaveAs(stream);
                stream.WriteTo(this.Response.OutputStream);
                this.Response.Flush();
                this.Response.End();
            }
        }

        /// <summary>
        /// Lays out a landscape A4 PDF table straight into the response stream: a centred title
        /// row, an image row and a report-title row, each spanning every column, then one heading
        /// row and one row per item. Transporter_ID is left out of both the column count and the
        /// cells.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            Document document = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            PdfWriter.GetInstance(document, this.Response.OutputStream);
            document.Open();
            // The column count must leave out Transporter_ID in the same way as the heading and
            // data loops below, or the cells would no longer fill whole rows.
            int count = Props.Count<PropertyInfo>(p => p.Name != "Transporter_ID");
            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            image.ScalePercent(50f);
            PdfPTable datatable = new PdfPTable(count);
            datatable.WidthPercentage = 100f;
            PdfPCell imgcell = new PdfPCell(image);
            imgcell.Colspan = count;
            imgcell.BorderWidth = 0f;
            imgcell.HorizontalAlignment = 1;
            // Widths are relative: column 0 gets 5, column 3 gets 19, column 10 gets 13, all
            // others 10. With 12 columns the total is 127, so column 3 takes 19/127 of the page
            // width. With 10 or fewer columns the value 13 is never used.
            float[] widths = new float[count];
            for (int i = 0; i < count; i++)
            {
                if (i == 0)
                {
                    widths[i] = 5f;
                }
                else if (i == 3)
                {
                    widths[i] = 19f;
                }
                else if (i == 10)
                {
                    widths[i] = 13f;
                }
                else
                {
                    widths[i] = 10f;
                }
            }
            datatable.SetWidths(widths);
            PdfPCell cell = new PdfPCell(new Phrase("CONTOSO STATE \n DEPARTMENT FOR FREIGHT SERVICES \n"));
            cell.Colspan = count;
            cell.Phrase.Font.Size = 12f;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1;
            datatable.AddCell(cell);
            datatable.AddCell(imgcell);
            // The report period is read again from the text boxes so the title shows it in long
            // form, e.g. 05/March/2024.
            DateTime dt1 = Convert.ToDateTime(this.rpttxtdtDateFrom.Text);
            DateTime dt2 = Convert.ToDateTime(this.rpttxtdtDateTo.Text);
            PdfPCell titlecell = new PdfPCell(new Phrase("\n\n Daily Transaction Report \n\n Transporter Name: " + this.DropDownDailyTransaction.SelectedItem.Text + ",     From  " + dt1.ToString("dd/MMMM/yyyy") + "  To  " + dt2.ToString("dd/MMMM/yyyy") + " \n\n"));
            titlecell.Colspan = count;
            titlecell.Phrase.Font.Size = 12f;
            titlecell.Phrase.Font.SetStyle(1);
            titlecell.BorderWidth = 0f;
            titlecell.HorizontalAlignment = 1;
            datatable.AddCell(titlecell);
            foreach (PropertyInfo info in Props)
            {
                if (info.Name == "Transporter_ID")
                {
                    continue;
                }
                PdfPCell header = new PdfPCell(new Phrase(this.GetAttributeDisplayName(info)));
                header.Phrase.Font.Size = 10f;
                header.Phrase.Font.SetStyle(1);
                header.HorizontalAlignment = 1;
                datatable.AddCell(header);
            }
            int n = 1;
            foreach (T iteam in items)
            {
                // The array is sized for every property, so indexes match Props while
                // Transporter_ID slots stay empty.
                object[] objArray = new object[Props.Length];
                for (int i = 0; i < Props.Length; i++)
                {
                    PdfPCell cell3;
                    if (Props[i].Name != "Transporter_ID")
                    {
                        objArray[i] = Props[i].GetValue(iteam, null);
                        if (Props[i].Name == "SNO")
                        {
                            objArray[i] = n++;
                        }
                        if (objArray[i] == null)
                        {
                            cell3 = new PdfPCell(new Phrase(""));
                        }
                        else
                        {
                            // Values may carry HTML spacing and line-break markup meant for the
                            // grid; these become plain spaces and new lines for the PDF cell.
                            cell3 = new PdfPCell(new Phrase(objArray[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                        }
                        cell3.Phrase.Font.Size = 10f;
                        datatable.AddCell(cell3);
                    }
                }
            }
            PdfPCell cell1 = new PdfPCell(new Phrase(""));
            cell1.Colspan = 3;
            datatable.AddCell(cell1);
            // The table is added as one block; Close ends the PDF in the response stream before
            // Response.End stops any further page output.
            document.Add(datatable);
            document.Close();
            this.Response.ContentType = "application/pdf";
            this.Response.AddHeader("content-disposition", "attachment; filename= Daily_TransactionReport.pdf");
            this.Response.End();
        }

        /// <summary>
        /// GridView paging needs the data source set again on each postback, so the query is rerun
        /// with the current form values before rebinding at the new page index.
        /// </summary>
        protected void GVDailyTransaction_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.GVDailyTransaction.PageIndex = e.NewPageIndex;
            this.GVDailyTransaction.DataSource = this.rep.GetPaymentDetails(DateTime.Parse(this.rpttxtdtDateFrom.Text), DateTime.Parse(this.rpttxtdtDateTo.Text), long.Parse(this.DropDownDailyTransaction.SelectedValue), this.DropDailyTransactCategory.SelectedValue);
            this.GVDailyTransaction.DataBind();
        }

        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        protected void lnkDailtransact_Click(object sender, EventArgs e)
        {
            this.rpt.getTransporterNames(this.DropDownDailyTransaction);
        }

        /// <summary>
        /// Saves the last segment of the current URL, e.g. OptReports1.aspx from
        /// .../Admin/OptReports1.aspx, under "backurl" in session before redirecting to the details
        /// page.
        /// </summary>
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            string mUrl = HttpContext.Current.Request.Url.AbsoluteUri;
            base.Session["backurl"] = mUrl.Split(new char[] { '/' }).Last<string>();
            base.Response.Redirect("T_Details.aspx");
        }

        /// <summary>
        /// A session with no AID value is redirected to the default page at once, and return skips
        /// the setup below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (base.Session["AID"] == null)
            {
                base.Response.Redirect("~/Default.aspx");
                return;
            }
            // Dropdowns are filled only on the first request, so selections made by the user
            // survive postbacks.
            if (!base.Page.IsPostBack)
            {
                base.Page.DataBind();
                this.cmpVal.Validate();
                this.cat.dynamicCategories(this.DropDailyTransactCategory);
                this.reg.dynamicTransporters(this.DropDownDailyTransaction);
            }
        }

        /// <summary>
        /// Page event handler for a "Page N of M" footer. OnOpenDocument must run first to create
        /// the font, the direct content and a 50x50 template. OnEndPage then draws each footer and
        /// leaves the template as a placeholder for the total, and OnCloseDocument writes that
        /// total into the template once all pages exist.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            private PdfContentByte cb;
            private string _Title;
            private string _HeaderLeft;
            private string _HeaderRight;
            private Font _HeaderFont;
            private Font _FooterFont;
            private BaseFont bf;
            private DateTime PrintTime = DateTime.Now;
            private PdfTemplate template;

            /// <summary>
            /// When the document closes, the writer's page number is one past the last page
            /// written, so PageNumber - 1 is the total page count. Because every footer refers to
            /// the same template, the number shows on all pages.
            /// </summary>
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);
                this.template.BeginText();
                this.template.SetFontAndSize(this.bf, 8f);
                this.template.SetTextMatrix(0f, 0f);
                this.template.ShowText("" + (writer.PageNumber - 1));
                this.template.EndText();
            }

            /// <summary>
            /// Draws grey 8pt text 40 points in from the left and 30 up from the bottom, places the
            /// template right after the measured width of "Page N of ", and right-aligns the print
            /// time 40 points from the right edge. For example, page 2 of a 5-page file reads "Page
            /// 2 of 5".
            /// </summary>
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);
                int pageN = writer.PageNumber;
                string text = "Page " + pageN + " of ";
                float len = this.bf.GetWidthPoint(text, 8f);
                Rectangle pageSize = document.PageSize;
                this.cb.SetRgbColorFill(100, 100, 100);
                this.cb.BeginText();
                this.cb.SetFontAndSize(this.bf, 8f);
                this.cb.SetTextMatrix(pageSize.GetLeft(40f), pageSize.GetBottom(30f));
                this.cb.ShowText(text);
                this.cb.EndText();
                this.cb.AddTemplate(this.template, pageSize.GetLeft(40f) + len, pageSize.GetBottom(30f));
                this.cb.BeginText();
                this.cb.SetFontAndSize(this.bf, 8f);
                // Alignment 2 right-aligns the text so it ends at the given x position.
                this.cb.ShowTextAligned(2, "Printed On " + this.PrintTime.ToString(), pageSize.GetRight(40f), pageSize.GetBottom(30f), 0f);
                this.cb.EndText();
            }

            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                try
                {
                    // PrintTime is reset when the document opens, so every page footer shows the
                    // same time.
                    this.PrintTime = DateTime.Now;
                    // Helvetica with Cp1252 encoding is a built-in PDF font and is not embedded,
                    // so the footer needs no font file on disk.
                    this.bf = BaseFont.CreateFont("Helvetica", "Cp1252", false);
                    this.cb = writer.DirectContent;
                    this.template = this.cb.CreateTemplate(50f, 50f);
                }
                catch (DocumentException)
                {
                }
                catch (IOException)
                {
                }
            }

            public string Title
            {
                get
                {
                    return this._Title;
                }
                set
                {
                    this._Title = value;
                }
            }

            public string HeaderLeft
            {
                get
                {
                    return this._HeaderLeft;
                }
                set
                {
                    this._HeaderLeft = value;
                }
            }

            public string HeaderRight
            {
                get
                {
                    return this._HeaderRight;
                }
                set
                {
                    this._HeaderRight = value;
                }
            }

            public Font HeaderFont
            {
                get
                {
                    return this._HeaderFont;
                }
                set
                {
                    this._HeaderFont = value;
                }
            }

            public Font FooterFont
            {
                get
                {
                    return this._FooterFont;
                }
                set
                {
                    this._FooterFont = value;
                }
            }
        }
    }
}
