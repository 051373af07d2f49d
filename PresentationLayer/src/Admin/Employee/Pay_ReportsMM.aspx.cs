/*
 * Code-behind for a monthly payment report page: an employee picks a start date and a transporter,
 * and the page fetches payment rows from RepV.GetPaymentDetails for the span from that date to one
 * day short of a month later. The same query feeds three outputs: a paged GridView, a landscape
 * PDF built with iTextSharp, and an Excel sheet built with EPPlus. The PDF and Excel writers use
 * reflection, so columns follow RepV's public properties in declaration order and take their
 * headers from DisplayNameAttribute. Every handler re-reads the date text box and transporter
 * drop-down, so no report state is kept between postbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using System.ComponentModel;
using System.Web.UI.DataVisualization.Charting;

namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsMM : System.Web.UI.Page
    {
        /// <summary>
        /// The page class is built again for each request, so these helper objects live only for
        /// one request and hold no data between postbacks.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();

        BusinessLayer.BusinessEntities.Transporter.Registration reg = new BusinessLayer.BusinessEntities.Transporter.Registration();
        BusinessLayer.BusinessEntities.Transporter.RepV rep = new RepV();

        protected void Page_Load(object sender, EventArgs e)
        {

            // The session checks and the drop-down fill run only on the first GET; postbacks keep
            // the drop-down items from view state.
            if (!Page.IsPostBack)
            {
                ARights objR = new ARights();

                string rcode = string.Empty; string screen_code = string.Empty;

                if (Session["RCODE"] == null)
                {
                    // Redirect with its default end-response behaviour stops the request here, so
                    // the ToString below is not reached when the session has no RCODE.
                    Response.Redirect("~/Default.aspx");
                }
                rcode = Session["RCODE"].ToString();
                ARights obj1 = objR.GetScreen_EMP_Reports(rcode);
                if (obj1 != null)
                {
                    screen_code = obj1.MCode;               
                }

                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                    Page.DataBind();
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                // reg is asked to fill DropDownTranspoter; its SelectedValue is later parsed as a
                // long transporter id by every report handler.
                reg.dynamicTransporters(DropDownTranspoter);
            }
        }

        protected void btnRunReport_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page validators, including the required-field check on the
            // start date.
            if (Page.IsValid)
            {
                try
                {
                    DateTime date = DateTime.Parse(rpttxtDateFrom.Text);
                    // The end date is one month after the chosen date, minus a day: the 1st of a
                    // 31-day month gives the 31st, while the 15th gives the 14th of the next
                    // month.
                    var lastOfMonth = date.AddMonths(1).AddDays(-1);
                    lbldt.Text = " ";


                    List<RepV> results = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), lastOfMonth, long.Parse(DropDownTranspoter.SelectedValue));

                    // Only a null result counts as no records; any list, even an empty one, goes
                    // to the grid.
                    if (results == null)
                    {
                        GridPaymentReport.Visible = false;
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), lastOfMonth, long.Parse(DropDownTranspoter.SelectedValue));
                        GridPaymentReport.DataBind();
                        GridPaymentReport.Visible = true;
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures on the date or transporter id land here, and the message is
                    // HTML-encoded before being written into the page.
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        /// <summary>
        /// A GridView does not keep its data source across postbacks, so paging runs the query
        /// again with the current date and transporter before binding the new page.
        /// </summary>
        protected void GridPaymentReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime date = DateTime.Parse(rpttxtDateFrom.Text);
            var lastOfMonth = date.AddMonths(1).AddDays(-1);

            GridPaymentReport.PageIndex = e.NewPageIndex;
            GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), lastOfMonth, long.Parse(DropDownTranspoter.SelectedValue));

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
                    DateTime date = DateTime.Parse(rpttxtDateFrom.Text);
                    var lastOfMonth = date.AddMonths(1).AddDays(-1);
                    lbldt.Text = " ";

                    // Paging and footer flags are set on the grid, but the PDF itself is built
                    // from the fetched list, not from the grid.
                    GridPaymentReport.AllowPaging = false;
                    GridPaymentReport.ShowFooter = true;

                    List<RepV> results = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), lastOfMonth, long.Parse(DropDownTranspoter.SelectedValue));

                    if (results == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadPDF<RepV>(results);
                    }


                }
                catch (Exception ex)
                {
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        /// <summary>
        /// Builds the whole PDF and streams it straight into the response, then ends the response.
        /// Although generic, it casts items to RepV for the totals, so any other T makes Cast throw
        /// InvalidCastException.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            DateTime frdt = DateTime.Parse(rpttxtDateFrom.Text);
            // tdt1 is the same end date the handlers compute, used only in the title line.
            DateTime tdt = frdt.AddMonths(1);
            DateTime tdt1 = tdt.AddDays(-1);
            PropertyInfo[] propertyInfos;
            propertyInfos = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            decimal total = items.Cast<RepV>().Sum(a => a.Total_Fee);
            decimal permit = items.Cast<RepV>().Sum(a => a.Permit_Fee);
            decimal surch = items.Cast<RepV>().Sum(a => a.Surcharge_Fee);
            decimal lab = items.Cast<RepV>().Sum(a => a.Amount);

            // Landscape A4 with margins of 1, 1, 5 and 1 points for left, right, top and bottom.
            Document doc = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            PdfWriter writer = PdfWriter.GetInstance(doc, Response.OutputStream);

            doc.Open();

            // One table column per public instance property of T, so adding a property to RepV
            // adds a PDF column.
            int colCount = propertyInfos.Count();

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f, 50f);

            PdfPTable table = new PdfPTable(colCount);

            table.WidthPercentage = 100;

            PdfPCell imgcell = new PdfPCell(gif);
            imgcell.Colspan = colCount;
            imgcell.BorderWidth = 0f;

            imgcell.HorizontalAlignment = Element.ALIGN_CENTER;

            // SetWidths takes relative widths: column 0 gets 5, column 3 gets 19, column 10 gets
            // 13 and the rest 10, each as a share of the full page width.
            float[] widths = new float[colCount];
            for (int x = 0; x < colCount; x++)
            {
                if (x == 0)
                    widths[x] = 5f;
               else if (x == 3)
                   widths[x] = 19f;
               else if (x == 10)
                   widths[x] = 13f;
                else
                    widths[x] = 10f;
            }

            table.SetWidths(widths);

            // Title rows span every column and have no border, so they read as a page heading
            // inside the table; SetStyle(1) makes the font bold.
            PdfPCell cell = new PdfPCell(new Phrase("NORTHWIND COMMONWEALTH \n HAULAGE LICENSING AUTHORITY \n"));
            cell.Colspan = colCount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;

            table.AddCell(cell);
            table.AddCell(imgcell);

            DateTime dt = Convert.ToDateTime(rpttxtDateFrom.Text);

            PdfPCell cell1 = new PdfPCell(new Phrase("\n\n Daily Payment Collection \n\n Transporter Name: " + DropDownTranspoter.SelectedItem.Text + ",     From  " + dt.ToString("dd/MMMM/yyyy") + "  To  " + tdt1.ToString("dd/MMMM/yyyy") + " \n\n"));
            cell1.Colspan = colCount;
            cell1.Phrase.Font.Size = 12;
            cell1.Phrase.Font.SetStyle(1);
            cell1.BorderWidth = 0f;
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;


            table.AddCell(cell1);

            // The header row uses each property's DisplayName, in the same order as the values
            // written below.
            foreach (PropertyInfo itemProperty in propertyInfos)
            {
                PdfPCell cell2 = new PdfPCell(new Phrase(GetAttributeDisplayName(itemProperty)));

                cell2.Phrase.Font.Size = 10;
                cell2.Phrase.Font.SetStyle(1);
                cell2.HorizontalAlignment = Element.ALIGN_CENTER;

                table.AddCell(cell2);
            }
            

            // SNumber overrides any stored SNO value, so serial numbers run 1, 2, 3 in list order.
            int SNumber = 1;

            foreach (var item in items)
            {
                object[] propertyValues = new object[propertyInfos.Length];
                for (int i = 0; i < propertyInfos.Length; i++)
                {
                    propertyValues[i] = propertyInfos[i].GetValue(item);

                    if (propertyInfos[i].Name == "SNO")
                    {
                        propertyValues[i] = SNumber++;
                    }
                    PdfPCell cell3;
                    if (propertyValues[i] == null)
                    {
                        cell3 = new PdfPCell(new Phrase(""));
                    }

                    else
                    {

                        // HTML fragments &nbsp; and <br> in values are turned into a space and a
                        // line break so they show as plain text in the PDF.
                        cell3 = new PdfPCell(new Phrase(propertyValues[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                    }

                    cell3.Phrase.Font.Size = 10;

                    // Zero-based columns 6 to 9 are right-aligned in data rows; all others are
                    // left-aligned.
                    if (i == 6 || i == 7 || i == 8 || i == 9)
                    {
                        cell3.HorizontalAlignment = Element.ALIGN_RIGHT;
                    }
                    else
                    {
                        cell3.HorizontalAlignment = Element.ALIGN_LEFT;
                    }

                    table.AddCell(cell3);
                }
            }

            // The totals row is laid out as four empty spanned columns, a TOTAL label, the four
            // sums and four more empty spanned columns, thirteen column widths in all.
            PdfPCell cell4 = new PdfPCell(new Phrase(""));
            cell4.Colspan = 4;
            table.AddCell(cell4);

                PdfPCell cell5 = new PdfPCell(new Phrase("TOTAL"));
                cell5.Phrase.Font.SetStyle(1);
                cell5.Phrase.Font.Size = 10;
                cell5.HorizontalAlignment = Element.ALIGN_LEFT;
                table.AddCell(cell5);

               
                // {0:C} formats with the current culture's currency symbol; the last sum uses
                // {0:N2} plus a literal "/=", so 1234.5 shows as 1,234.50/= under an English
                // culture.
                PdfPCell cell6 = new PdfPCell(new Phrase(String.Format("{0:C}", permit)));
                cell6.Phrase.Font.Size = 10;
                cell6.Phrase.Font.SetStyle(1);
                cell6.HorizontalAlignment = Element.ALIGN_RIGHT;
                table.AddCell(cell6);
                
                PdfPCell cell7 = new PdfPCell(new Phrase(String.Format("{0:C}", surch)));
                cell7.Phrase.Font.Size = 10;
                cell7.Phrase.Font.SetStyle(1);
                cell7.HorizontalAlignment = Element.ALIGN_RIGHT;
                table.AddCell(cell7);

            

                PdfPCell cell8 = new PdfPCell(new Phrase(String.Format("{0:C}", total)));
                cell8.Phrase.Font.Size = 10;
                cell8.Phrase.Font.SetStyle(1);
                cell8.HorizontalAlignment = Element.ALIGN_RIGHT;
                table.AddCell(cell8);
                
                PdfPCell cell9 = new PdfPCell(new Phrase(String.Format("{0:N2}/=", lab)));
                cell9.Phrase.Font.Size = 10;
                cell9.Phrase.Font.SetStyle(1);
                cell9.HorizontalAlignment = Element.ALIGN_RIGHT;
                table.AddCell(cell9);

            

            PdfPCell cell10 = new PdfPCell(new Phrase(""));
            cell10.Colspan = 4;
            table.AddCell(cell10);

            doc.Add(table);
            // Closing the document flushes the PDF into Response.OutputStream before the content
            // type and attachment header are set.
            doc.Close();

            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_PaymentReport.pdf");

            // Ending the response stops any further page output from being appended after the PDF
            // bytes.
            Response.End();
        }

        /// <summary>
        /// Writes the same reflected columns into one EPPlus worksheet: row 1 holds the DisplayName
        /// headers and each item fills the next row, with 1-based row and column indexes.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            PropertyInfo[] propertyInfos = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // The file name is built from the current date and a 12-hour clock time, so two
            // downloads in the same second get the same name.
            string date = DateTime.Now.ToString("dd/MM/yyyy");
            string time = DateTime.Now.ToString("hh:mm:ss");

            OfficeOpenXml.ExcelPackage p = new OfficeOpenXml.ExcelPackage();

            OfficeOpenXml.ExcelWorksheet ws = p.Workbook.Worksheets.Add("DailyPaymentReport");

            int colCount = propertyInfos.Count();

            int colPos = 1;
            foreach (PropertyInfo itemProperty in propertyInfos)
            {
                PdfPCell cell2 = new PdfPCell(new Phrase(GetAttributeDisplayName(itemProperty)));
                ws.Cells[1, colPos].Value = GetAttributeDisplayName(itemProperty);
                colPos++;
            }


            int SNumber = 1;
            // Rcount starts at 1 and rows are written at Rcount + 1, so the first item lands on
            // row 2, below the headers.
            int Rcount = 1;

            foreach (var item in items)
            {
                object[] propertyValues = new object[propertyInfos.Length];
                for (int i = 0; i < propertyInfos.Length; i++)
                {
                    propertyValues[i] = propertyInfos[i].GetValue(item);

                    // As in the PDF, SNO is replaced by a running counter starting at 1.
                    if (propertyInfos[i].Name == "SNO")
                    {
                        propertyValues[i] = SNumber++;
                    }
                    if (propertyValues[i] == null)
                    {
                        ws.Cells[Rcount + 1, i + 1].Value = propertyValues[i];
                    }
                    else
                    {
                        ws.Cells[Rcount + 1, i + 1].Value = propertyValues[i];
                    }
                }
                Rcount = Rcount + 1;
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=" + "Payment_" + date + "_" + time + ".xlsx");

                // The package is saved to memory first and then copied to the response, after the
                // content type and attachment header are set.
                p.SaveAs(memoryStream);
                memoryStream.WriteTo(Response.OutputStream);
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
                    DateTime date = DateTime.Parse(rpttxtDateFrom.Text);
                    var lastOfMonth = date.AddMonths(1).AddDays(-1);
                    lbldt.Text = " ";

                    GridPaymentReport.AllowPaging = false;

                    List<RepV> results = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), lastOfMonth, long.Parse(DropDownTranspoter.SelectedValue));

                    if (results == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadExcel<RepV>(results);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        /// <summary>
        /// Returns the DisplayName of the first DisplayNameAttribute found, including inherited
        /// ones, or null when the property has none, which gives a blank header.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            Object[] attrs = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (attrs.Length == 0)
            {
                return null;
            }

            return (attrs[0] as DisplayNameAttribute).DisplayName;
        }

        /// <summary>
        /// The search text narrows the transporter drop-down through rpt, and the grid is hidden so
        /// results for the old selection are not shown beside the new list.
        /// </summary>
        protected void btnDPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DropDownTranspoter, SearchTransporter.Text);
            GridPaymentReport.Visible = false;
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            // The message is put straight inside a single-quoted JavaScript alert and registered
            // under the key ALPS as a startup script for the page.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }


        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {

            string URL = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            // Only the last path segment of the current URL is kept, so a path ending in
            // /Employee/Pay_ReportsMM.aspx is stored as Pay_ReportsMM.aspx in backurl for the
            // details page.
            Session["backurl"] = URL.Split('/').Last();

            Response.Redirect("T_Details.aspx");    
        }

        /// <summary>
        /// Hides the base Master with a typed cast so Page_Load can set lbl_User; the cast throws
        /// if the page runs under a different master type.
        /// </summary>
        public PresentationLayer.Default1_custom Master
        {
            get
            {
                return (PresentationLayer.Default1_custom)base.Master;
            }
        }
    }
}
