/*
 * Builds a one-month transaction report for one transporter and category, shown in a paged grid or
 * sent as a PDF or Excel download. Every handler derives the same date range from the start date
 * in rpttxtdtDateFrom, runs DailyV.GetPaymentDetails with the selected transporter and category,
 * and treats a null result as no records. The two download methods are generic. They read the
 * public instance properties of the row type by reflection, use each property's DisplayName as a
 * column header, renumber the SNO property from 1, and write the file straight into the current
 * HTTP response before ending it. TwoColumnHeaderFooter is an iTextSharp page-event helper that
 * draws "Page N of M" and a print timestamp in the footer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Web.UI.DataVisualization.Charting;
using iTextSharp.text.pdf;
using iTextSharp.text;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using System.ComponentModel;


namespace PresentationLayer.Admin
{
    public partial class OptReportsM : System.Web.UI.Page
    {
        /// <summary>
        /// These helpers are created with each page instance, so they carry no state between
        /// requests.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        DailyV rep = new DailyV();
        CategoryDetails cat = new CategoryDetails();
        Registration reg = new Registration();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, so no handler runs without an AID in
            // session.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                this.Page.DataBind();
                // The dropdowns are filled only on first load; postbacks rely on view state to
                // keep their items and selections.
                cat.dynamicCategories(DropDailyTransactCategory);
                reg.dynamicTransporters(DropDownDailyTransaction);

            }
        }



        /// <summary>
        /// Refills the transporter dropdown through the shared Reports helper.
        /// </summary>
        protected void lnkDailtransact_Click(object sender, EventArgs e)
        {
            rpt.getTransporterNames(DropDownDailyTransaction);
        }

        protected void btndtRunReport_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page validators, such as the required start date.
            if (Page.IsValid)
            {
                try
                {
                    DateTime startRange = DateTime.Parse(rpttxtdtDateFrom.Text);
                    // The range runs from the start date to the day before the same date next
                    // month. 15 January gives 15 January to 14 February. 31 January gives 31
                    // January to 27 February (28 in a leap year), because AddMonths first clamps
                    // to the last day of February.
                    DateTime endRange = startRange.AddMonths(1).AddDays(-1);
                    // The query runs once for the null test and again for binding; a null result
                    // hides the grid and shows an alert instead.
                    if ((rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), endRange, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue) != null))
                    {
                        GVDailyTransaction.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), endRange, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                        GVDailyTransaction.DataBind();
                        GVDailyTransaction.Visible = true;
                    }
                    else
                    {
                        GVDailyTransaction.Visible = false;
                        Alert1(this.Page, "No records are found");
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures, such as a bad date or a non-numeric transporter value, land
                    // here, and the message is written HTML-encoded into the response.
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }

            }
        }

        /// <summary>
        /// Paging re-runs the query from the current form values, so if the date or selection
        /// changed since the last run, the pages shown come from the new result.
        /// </summary>
        protected void GVDailyTransaction_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime startRange = DateTime.Parse(rpttxtdtDateFrom.Text);
            DateTime endRange = startRange.AddMonths(1).AddDays(-1);
            GVDailyTransaction.PageIndex = e.NewPageIndex;
            GVDailyTransaction.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), endRange, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
            GVDailyTransaction.DataBind();
        }





        /// <summary>
        /// Writes the rows as a landscape A4 PDF straight to the response stream: a bold heading,
        /// the logo, a title line, one header cell per property, then the values. PdfPTable wraps
        /// cells into rows by its column count, so the cells added for each item determine how rows
        /// line up.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            DateTime startRange = DateTime.Parse(rpttxtdtDateFrom.Text);
            DateTime endRange = startRange.AddMonths(1).AddDays(-1);

            // The table gets one column per public instance property of T in reflection order, and
            // that order also sets the order of headers and values.
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            iTextSharp.text.Document pdfDoc = new Document(PageSize.A4.Rotate(), 1, 1, 5, 1);
            PdfWriter.GetInstance(pdfDoc, HttpContext.Current.Response.OutputStream);
            pdfDoc.Open();
            int columncount = properties.Count();
            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f, 50f);
            PdfPTable PdfTable = new PdfPTable(columncount);
            PdfTable.WidthPercentage = 100;
            // The logo cell spans every column and has no border, so it sits as a centred banner.
            PdfPCell cell = new PdfPCell(gif);
            cell.Colspan = columncount;
            cell.BorderWidth = 0;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;

            // Widths are relative: column 0 gets 5, column 3 gets 19, column 10 gets 13 and every
            // other column 10. With 12 columns the total is 127, so column 3 takes 19 of 127
            // parts.
            float[] widths = new float[columncount];
            for (int i = 0; i < columncount; i++)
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
            PdfTable.SetWidths(widths);
            PdfPCell RHcell = new PdfPCell(new Phrase(
                   "THE UNITED REPUBLIC OF TANZANIA \n MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION \n"));
            RHcell.Colspan = columncount;
            RHcell.Phrase.Font.Size = 12;
            RHcell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            RHcell.BorderWidth = 0;
            RHcell.HorizontalAlignment = Element.ALIGN_CENTER;
            PdfTable.AddCell(RHcell);
            // Cells are added in order: heading, logo, then the report title.
            PdfTable.AddCell(cell);
            DateTime dt = Convert.ToDateTime(rpttxtdtDateFrom.Text);
            DateTime ngup = Convert.ToDateTime(rpttxtdtDateFrom.Text);
            // The title names the selected transporter and the month range computed above, with
            // dates in dd/MMMM/yyyy form.
            PdfPCell RHcell1 = new PdfPCell(new Phrase(
                       "\n\n Daily Transaction Report \n\n" + "Transporter Name: " + DropDownDailyTransaction.SelectedItem.Text + ",     From  " + dt.ToString("dd/MMMM/yyyy") + "  To  " + endRange.ToString("dd/MMMM/yyyy") + " \n\n"));
            RHcell1.Colspan = columncount;
            RHcell1.Phrase.Font.Size = 12;
            RHcell1.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            RHcell1.BorderWidth = 0;
            RHcell1.HorizontalAlignment = Element.ALIGN_CENTER;
            PdfTable.AddCell(RHcell1);
            foreach (PropertyInfo prop in properties)
            {
                // The header text comes from the property's DisplayName attribute.
                PdfPCell HeaderCell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                HeaderCell.Phrase.Font.Size = 10;
                HeaderCell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                HeaderCell.HorizontalAlignment = Element.ALIGN_CENTER;
                PdfTable.AddCell(HeaderCell);
            }
            int SNO = 1;
            foreach (T item in items)
            {
                object[] values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    // A property named Transporter_ID gets a header cell but no value cell in the
                    // data rows.
                    if (properties[i].Name != "Transporter_ID")
                    {


                        values[i] = properties[i].GetValue(item, null);

                        if (properties[i].Name == "SNO")
                        {
                            // The stored SNO is replaced with a running counter, so rows are
                            // numbered 1, 2, 3 in list order whatever the source held.
                            values[i] = SNO++;
                        }

                        if (values[i] == null)
                        {
                            PdfPCell ValueCell = new PdfPCell(new Phrase(""));
                            ValueCell.Phrase.Font.Size = 10;
                            PdfTable.AddCell(ValueCell);
                        }
                        else
                        {
                            // HTML non-breaking spaces and line breaks in values become plain
                            // spaces and newlines in the PDF.
                            PdfPCell ValueCell = new PdfPCell(new Phrase((values[i].ToString().Replace("&nbsp;", " ").Replace("<br>", System.Environment.NewLine))));
                            ValueCell.Phrase.Font.Size = 10;
                            PdfTable.AddCell(ValueCell);

                        }
                    }
                }
            }

            // A blank cell spanning three columns is added after the data, before the table is
            // written.
            PdfPCell Rowcell = new PdfPCell(new Phrase(""));
            Rowcell.Colspan = 3;
            PdfTable.AddCell(Rowcell);
            pdfDoc.Add(PdfTable);
            // Closing the document finishes writing the PDF to the response. The headers then mark
            // it as a download, and End stops the rest of page processing.
            pdfDoc.Close();
            HttpContext.Current.Response.ContentType = "application/pdf";
            HttpContext.Current.Response.AddHeader("content-disposition", "attachment; filename= Daily_TransactionReport.pdf");
            HttpContext.Current.Response.End();
        }




        /// <summary>
        /// Writes the rows to an EPPlus workbook with a single sheet: headers in row 1 and one row
        /// per item from row 2. The .xlsx is then streamed to the response as an attachment named
        /// with the current date and time.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {

            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            DateTime now = DateTime.Now;
            string strDate = now.ToString("dd/MM/yyyy");

            string time = DateTime.Now.ToString("hh:mm:ss");

            OfficeOpenXml.ExcelPackage pck = new OfficeOpenXml.ExcelPackage();

            OfficeOpenXml.ExcelWorksheet ws = pck.Workbook.Worksheets.Add("DailyTransaction");

            int columncount = properties.Count();

            int col = 1;

            foreach (PropertyInfo prop in properties)
            {
                PdfPCell HeaderCell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                ws.Cells[1, col].Value = GetAttributeDisplayName(prop);

                col++;
            }

            int SNO = 1;
            // row starts at 1 and each item writes to row + 1, so the first item lands on sheet
            // row 2 under the headers. Column j + 1 matches the 1-based header column of the same
            // property.
            int row = 1;
            foreach (T item in items)
            {

                object[] values = new object[properties.Length];
                for (int j = 0; j < properties.Length; j++)
                {

                    // Unlike the PDF, every property, Transporter_ID included, is written here.
                    values[j] = properties[j].GetValue(item, null);

                    if (properties[j].Name == "SNO")
                    {
                        values[j] = SNO++;
                    }

                    // Both branches store the value as it is, so a null value leaves the cell
                    // empty.
                    if (values[j] == null)
                    {
                        ws.Cells[row + 1, j + 1].Value = values[j];
                    }
                    else
                    {

                        ws.Cells[row + 1, j + 1].Value = values[j];

                    }


                }

                row++;
            }


            // The package is saved into memory first, then copied to the response; Flush sends it
            // and End stops page processing.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
                HttpContext.Current.Response.AddHeader("content-disposition", "attachment;  filename=DailyTransaction_" + strDate + "_" + time + ".xlsx");
                pck.SaveAs(memoryStream);
                memoryStream.WriteTo(HttpContext.Current.Response.OutputStream);
                HttpContext.Current.Response.Flush();
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// Returns the DisplayName of the first DisplayNameAttribute on the property, searching
        /// inherited attributes too, or null when there is none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);

            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;

        }




        /// <summary>
        /// Each finished page gets a grey footer reading "Page N of", followed by a shared
        /// template. When the document closes, that template is filled with the total page count,
        /// so every page shows the same total.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            PdfContentByte cb;
            PdfTemplate template;
            BaseFont bf = null;
            /// <summary>
            /// Reset when the document opens, so the footer shows the time the PDF was started.
            /// </summary>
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

            /// <summary>
            /// Creates the Helvetica font, the direct content layer and a 50 by 50 point template
            /// for the total; failures here are swallowed and leave bf, cb and template null.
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
            public override void OnEndPage(PdfWriter writer, iTextSharp.text.Document document)
            {
                base.OnEndPage(writer, document);

                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // The width of this text at 8 points decides where the template goes: directly
                // after "of ".
                float len = bf.GetWidthPoint(text, 8);

                Rectangle pageSize = document.PageSize;

                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The footer sits 40 points in from the left edge and 30 points up from the
                // bottom.
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The print timestamp is right-aligned 40 points in from the right edge, on the
                // same baseline.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();
            }
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);

                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // When the document closes, PageNumber is one past the last page, so subtracting 1
                // gives the total; after 3 pages it reads 4 and the template shows 3.
                template.ShowText("" + (writer.PageNumber - 1));
                template.EndText();
            }
        }


        /// <summary>
        /// Runs the same query as the report button and streams the PDF when rows are returned; a
        /// null result shows the alert instead.
        /// </summary>
        protected void btndtDownloadPdf_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime startRange = DateTime.Parse(rpttxtdtDateFrom.Text);
                    DateTime endRange = startRange.AddMonths(1).AddDays(-1);
                    lbldalyt.Text = " ";
                    List<DailyV> details = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), endRange, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                    if (details == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadPDF(details);
                    }


                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }

        }


        /// <summary>
        /// The Excel counterpart of btndtDownloadPdf_Click, with the same range, query and
        /// no-records alert.
        /// </summary>
        protected void btnDExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime startRange = DateTime.Parse(rpttxtdtDateFrom.Text);
                    DateTime endRange = startRange.AddMonths(1).AddDays(-1);
                    lbldalyt.Text = " ";
                    List<DailyV> details = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), endRange, long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                    if (details == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadExcel(details);
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }

        }

        /// <summary>
        /// Shows the message as a browser alert through ScriptManager, which works for both full
        /// and partial postbacks. Because the key "ALPS" is fixed, a later registration with that
        /// key in the same request is ignored.
        /// </summary>
        public void Alert1(Page page, String message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Narrows the transporter dropdown to names matching the typed text, and hides the grid so
        /// results for an earlier selection are not left on screen.
        /// </summary>
        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DropDownDailyTransaction, txtDailyTransaction.Text);
            GVDailyTransaction.Visible = false;
        }

        /// <summary>
        /// Stores the last segment of the current URL (this page's name plus any query string) in
        /// Session["backurl"] for the details page to return to.
        /// </summary>
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            // redirect to owner's Transaction details
            string actualURL = HttpContext.Current.Request.Url.AbsoluteUri;
            var slugItems = actualURL.Split('/');
            Session["backurl"] = slugItems.Last();
            Response.Redirect("T_Details.aspx");
        }

        /// <summary>
        /// Typed access to this page's admin master page.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
