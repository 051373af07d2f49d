/*
 * Lets a signed-in admin pick a start date and a transporter, then shows that transporter's
 * payments for one month in a paged grid or sends them as a PDF or Excel download. Every action
 * computes the same window, from the chosen date to one day before the same date next month, and
 * passes it with the transporter id to rep.GetPaymentDetails. Both download methods build their
 * columns by reflection over the item type's public properties, take headers from
 * DisplayNameAttribute and renumber any SNO property. Both end the response, so the click handlers
 * rethrow the ThreadAbortException that Response.End raises instead of writing it out as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using OfficeOpenXml;
using System.IO;
using OfficeOpenXml.Style;
using OfficeOpenXml.Table;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

using System.Net.Mail;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PresentationLayer.Admin
{
    public partial class Pay_ReportsMM : System.Web.UI.Page
    {
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        Registration reg = new Registration();
        /// <summary>
        /// rep is only used to call GetPaymentDetails, and RepV is also the type DownloadPDF casts
        /// items to for its totals, so the list passed there must hold RepV items or the Cast
        /// throws.
        /// </summary>
        RepV rep = new RepV();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any request without Session["AID"] is redirected before the dropdown is filled or
            // any handler runs.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                    this.Page.DataBind();
                }
                // The transporter list is filled only on the first load, and postbacks rely on
                // view state to keep its items and selection.
                reg.dynamicTransporters(DropDownTranspoter);
            }
        }
        protected void btnRunReport_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {

                try
                {
                    // Parsing follows the server's current culture, and a bad date throws into the
                    // catch below.
                    var date = DateTime.Parse(rpttxtDateFrom.Text);
                    // The window is one month counted from the chosen day, with both ends
                    // included. For example, the 15th of one month gives an end date of the 14th
                    // of the next, and the 31st of January becomes the last day of February minus
                    // one.
                    var endDate = date.AddMonths(1).AddDays(-1);
                    lbldt.Text = " ";
                    // Int64.Parse throws on an empty SelectedValue, for example when a search left
                    // the list empty. Only a null result counts as no records, so an empty list
                    // still binds and shows the grid.
                    var Collections = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), endDate, Int64.Parse(DropDownTranspoter.SelectedValue));
                    if (Collections != null)
                    {

                        GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), endDate, Int64.Parse(DropDownTranspoter.SelectedValue));
                        GridPaymentReport.DataBind();
                        GridPaymentReport.Visible = true;
                    }
                    else
                    {
                        GridPaymentReport.Visible = false;
                        Alert1(Page, "No records are found");
                    }
                }
                catch (Exception Ex)
                {

                    // Any other failure is written as full exception text into the page output.
                    Response.Write(Ex.ToString());
                }
            }
        }
        /// <summary>
        /// The page change re-queries with whatever the textbox and dropdown hold now. If they were
        /// edited without running the report again, the new page comes from different data.
        /// </summary>
        protected void GridPaymentReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            var date = DateTime.Parse(rpttxtDateFrom.Text);
            var endDate = date.AddMonths(1).AddDays(-1);

            GridPaymentReport.PageIndex = e.NewPageIndex;
            GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), endDate, Int64.Parse(DropDownTranspoter.SelectedValue));
            GridPaymentReport.DataBind();
        }
        protected void GridPaymentReport_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
        protected void btnDownloadPdf_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {

                try
                {
                    var date = DateTime.Parse(rpttxtDateFrom.Text);
                    var endDate = date.AddMonths(1).AddDays(-1);
                    lbldt.Text = " ";
                    GridPaymentReport.AllowPaging = false;
                    GridPaymentReport.ShowFooter = true;
                    var colle = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), endDate, Int64.Parse(DropDownTranspoter.SelectedValue));
                    if (colle == null)
                    {
                        Alert1(Page, "No records are found");
                    }
                    else
                    {
                        // The PDF is built from colle directly, not from the grid.
                        this.DownloadPDF(colle);
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // Response.End inside the download raises this exception, and rethrowing it
                    // keeps the general catch from appending error text after the file.
                    throw;
                }
                catch (Exception Ex)
                {

                    Response.Write(Ex.ToString());
                }
            }
        }

        public void DownloadPDF<T>(List<T> items)
        {
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var startDate = DateTime.Parse(rpttxtDateFrom.Text);
            var today = startDate.AddMonths(1);
            var endDate = today.AddDays(-1);
            // Each sum is 0 when the list is empty. These four totals fill the last row of the
            // table.
            var Total_Fee = items.Cast<RepV>().Sum(a => a.Total_Fee);
            var Permit_Fee = items.Cast<RepV>().Sum(a => a.Permit_Fee);
            var Surcharge_Fee = items.Cast<RepV>().Sum(a => a.Surcharge_Fee);
            var Amount = items.Cast<RepV>().Sum(a => a.Amount);
            // Landscape A4 with margins of 1 point on the left, right and bottom, and 5 points at
            // the top.
            Document document = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            // Everything written to the document goes straight into the response stream. That is
            // why the content type and headers are set only after Close.
            PdfWriter.GetInstance(document, Response.OutputStream);
            document.Open();
            int propertyCount = properties.Count();

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f, 50f);


            PdfPTable pdfTable = new PdfPTable(propertyCount);
            pdfTable.WidthPercentage = 100;
            PdfPCell pdfheader = new PdfPCell(gif);
            pdfheader.Colspan = propertyCount;
            pdfheader.BorderWidth = 0;
            pdfheader.HorizontalAlignment = 1;

            // The widths are relative. With 13 columns, the total is 5 + 19 + 13 + 10×10 = 137, so
            // column 3 gets 19/137, about 14% of the page. The array length must equal the column
            // count, or SetWidths rejects it.
            float[] Widths = new float[propertyCount];
            for (int i = 0; i < propertyCount; i++)
            {
                if (i == 0)
                {
                    Widths[i] = 5;
                }
                else
                if (i == 3)
                {
                    Widths[i] = 19;
                }
                else
                if (i == 10)
                {
                    Widths[i] = 13;
                }
                else
                    Widths[i] = 10;
            }

            pdfTable.SetWidths(Widths);
            // The three header cells each span every column. They stack as the title text, then
            // the image, then the report heading.
            PdfPCell pheaderCell = new PdfPCell(new Phrase("STATE OF NORTHLAND \n " +
                "DEPARTMENT FOR ROADS AND HAULAGE \n"));
            pheaderCell.Colspan = propertyCount;
            pheaderCell.Phrase.Font.Size = 12f;
            // Style 1 is bold in iTextSharp's Font.
            pheaderCell.Phrase.Font.SetStyle(1);
            pheaderCell.BorderWidth = 0;
            pheaderCell.HorizontalAlignment = 1;
            pdfTable.AddCell(pheaderCell);
            pdfTable.AddCell(pdfheader);
            var startdate = Convert.ToDateTime(rpttxtDateFrom.Text);

            // Dates print as day, full month name and year, using the same window as the query.
            PdfPCell pHeader = new PdfPCell(new Phrase("\n\n Daily Payment Collection" +
                "\n\n Transporter Name: " + DropDownTranspoter.SelectedItem.Text +
                ",     From  " + startdate.ToString("dd/MMMM/yyyy") + "  To  " + endDate.ToString("dd/MMMM/yyyy") + " \n\n"));
            pHeader.Colspan = propertyCount;
            pHeader.Phrase.Font.Size = 12f;
            pHeader.Phrase.Font.SetStyle(1);
            pHeader.BorderWidth = 0;
            pHeader.HorizontalAlignment = 1;
            pdfTable.AddCell(pHeader);



            // The header row has one cell per property, in the same order the data loop reads
            // them.
            foreach (PropertyInfo property in properties)
            {
                PdfPCell pdfHeadercell = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                pdfHeadercell.Phrase.Font.Size = 10f;
                pdfHeadercell.Phrase.Font.SetStyle(1);
                pdfHeadercell.HorizontalAlignment = 1;
                pdfTable.AddCell(pdfHeadercell);
            }

            int SNO = 1;
            foreach (T item in items)
            {
                var values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                    // SNO is replaced by a running counter 1, 2, 3… across all rows, whatever
                    // value the item holds.
                    if (properties[i].Name == "SNO") values[i] = SNO++;
                    PdfPCell pdfcell;
                    if (values[i] == null)
                    {
                        pdfcell = new PdfPCell(new Phrase(""));
                    }
                    else
                    {
                        // The HTML non-breaking-space entity and <br> tags are turned into a plain
                        // space and a newline so they don't show as literal text.
                        pdfcell = new PdfPCell(new Phrase(values[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                    }
                    pdfcell.Phrase.Font.Size = 10f;
                    // Alignment 2 is right and 0 is left, and only columns 6 to 9 are
                    // right-aligned.
                    if (i == 6 || i == 7 || i == 8 || i == 9)
                    {
                        pdfcell.HorizontalAlignment = 2;
                    }
                    else
                    {
                        pdfcell.HorizontalAlignment = 0;
                    }
                    pdfTable.AddCell(pdfcell);

                }
            }
            // The totals row uses 4 + 1 + 4 + 4 = 13 cells, so it fills exactly one row when T has
            // 13 properties. The TOTAL label then sits under column 4 and the four sums under
            // columns 5 to 8.
            PdfPCell cellspace = new PdfPCell(new Phrase(""));
            cellspace.Colspan = 4;
            pdfTable.AddCell(cellspace);

            PdfPCell celltotal = new PdfPCell(new Phrase("TOTAL"));
            celltotal.Phrase.Font.SetStyle(1);
            celltotal.Phrase.Font.Size = 10f;
            celltotal.HorizontalAlignment = 0;
            pdfTable.AddCell(celltotal);

            // {0:C} formats with the current culture's currency symbol.
            PdfPCell cellp = new PdfPCell(new Phrase(string.Format("{0:C}", Permit_Fee)));
            cellp.Phrase.Font.Size = 10f;
            cellp.Phrase.Font.SetStyle(1);
            cellp.HorizontalAlignment = 2;
            pdfTable.AddCell(cellp);

            PdfPCell cells = new PdfPCell(new Phrase(string.Format("{0:C}", Surcharge_Fee)));
            cells.Phrase.Font.Size = 10f;
            cells.Phrase.Font.SetStyle(1);
            cells.HorizontalAlignment = 2;
            pdfTable.AddCell(cells);

            PdfPCell cellt = new PdfPCell(new Phrase(string.Format("{0:C}", Total_Fee)));
            cellt.Phrase.Font.Size = 10f;
            cellt.Phrase.Font.SetStyle(1);
            cellt.HorizontalAlignment = 2;
            pdfTable.AddCell(cellt);


            // Amount uses N2 plus a "/=" suffix instead of a currency symbol. For example, 1234.5
            // shows as "1,234.50/=" in an en-US culture.
            PdfPCell cella = new PdfPCell(new Phrase(string.Format("{0:N2}" + "/=", Amount)));
            cella.Phrase.Font.Size = 10f;
            cella.Phrase.Font.SetStyle(1);
            cella.HorizontalAlignment = 2;
            pdfTable.AddCell(cella);

            PdfPCell cellspace1 = new PdfPCell(new Phrase(""));
            cellspace1.Colspan = 4;
            pdfTable.AddCell(cellspace1);

            document.Add(pdfTable);
            document.Close();
            Response.ContentType = "application/pdf";//Setting the content type as a pdf.
            Response.AddHeader("content-disposition", "attachment; filename= Daily_PaymentReport.pdf");
            // Ends the request after the PDF bytes, which raises the ThreadAbortException the
            // caller rethrows.
            Response.End();
        }

        /// <summary>
        /// Writes the same reflected columns as the PDF into an EPPlus worksheet, with no header
        /// block or totals row.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            PropertyInfo[] properties =
    typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // The file name embeds the current server date and a 12-hour time, since "hh" has no
            // AM/PM marker.
            string date = DateTime.Now.ToString("dd/MM/yyyy");
            string time = DateTime.Now.ToString("hh:mm:ss");
            ExcelPackage pck = new ExcelPackage();
            ExcelWorksheet ws = pck.Workbook.Worksheets.Add("DailyPaymentReport");
            int Columnwidth = properties.Count();

            int column = 1;
            foreach (PropertyInfo property in properties)
            {
                PdfPCell cell1 = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                // ----(1,1)=Row,coloumn
                ws.Cells[1, column].Value = GetAttributeDisplayName(property);
                column++;
            }
            int SNO = 1;
            // row starts at 1 and cells are written at row + 1, so the first item lands in row 2
            // under the headers.
            int row = 1;
            foreach (T item in items)
            {
                var values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                    // SNO is renumbered from 1 in the same way as the PDF.
                    if (properties[i].Name == "SNO") values[i] = SNO++;
                    // Both branches store the raw value, so null leaves the cell empty and numbers
                    // stay numeric in the sheet.
                    if (values[i] == null)
                    {
                        ws.Cells[row + 1, i + 1].Value = values[i];
                    }
                    else
                    {
                        ws.Cells[row + 1, i + 1].Value = values[i];
                    }
                }

                row++;
            }


            using (MemoryStream MyMemoryStream = new MemoryStream())
            {

                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + date + "_" + time + ".xlsx");
                // The package is saved to memory first and then copied to the output, before Flush
                // and End finish the request.
                pck.SaveAs(MyMemoryStream);
                MyMemoryStream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();

            }
        }

        protected void btnDExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {

                try
                {
                    var date = DateTime.Parse(rpttxtDateFrom.Text);
                    var endDate = date.AddMonths(1).AddDays(-1);
                    lbldt.Text = " ";
                    GridPaymentReport.AllowPaging = false;
                    var colle = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), endDate, Int64.Parse(DropDownTranspoter.SelectedValue));
                    if (colle == null)
                    {
                        Alert1(Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadExcel(colle);
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    throw;
                }
                catch (Exception Ex)
                {

                    Response.Write(Ex.ToString());
                }
            }
        }
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            // Inherited attributes are included. Only the first DisplayNameAttribute is used, and
            // a property without one yields a null header.
            var atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }
        protected void btnDPTsearch_Click(object sender, EventArgs e)
        {
            // Refills the transporter list with names matching the search text. The grid is hidden
            // so old results aren't shown beside a different selection.
            rpt.SearchTransporterNames1(DropDownTranspoter, SearchTransporter.Text);
            GridPaymentReport.Visible = false;
        }
        public void Alert1(Page page, string message)
        {
            // The message is placed inside single quotes in a script that runs once the page
            // loads.
            string script = "alert('" + message + "');";
            // The key "ALPS" identifies this startup script for the page type.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            // The last '/'-separated piece of the absolute URL is kept, including any query
            // string. For example, ".../Admin/Pay_ReportsMM.aspx?x=1" gives
            // "Pay_ReportsMM.aspx?x=1".
            string WebUrl = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            var WurlArray = WebUrl.Split('/');
            var BackURL = WurlArray.Last();
            Session["backurl"] = BackURL;
            // T_Details.aspx can read Session["backurl"] to return to this page.
            Response.Redirect("T_Details.aspx");
        }
        /// <summary>
        /// Gives typed access to the master page. The cast throws if the page runs under a master
        /// of another type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
    }
}
