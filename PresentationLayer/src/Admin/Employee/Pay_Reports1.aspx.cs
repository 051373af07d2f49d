/*
 * Shows payments for one transporter over a date range as a paged grid with a totals footer, and
 * sends the same rows as a PDF or Excel download. Each action reads the date text boxes and the
 * transporter drop-down again and calls GetPaymentDetails afresh, so between postbacks nothing is
 * kept except the controls' own state. The PDF export and the first Excel export build their
 * columns by reflection over the public properties of the row type. They take headings from
 * DisplayName attributes and renumber any SNO property from 1. Both downloads write straight to
 * the response and end it, and Page_Load checks the session's RCODE on every request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PresentationLayer;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using OfficeOpenXml;
using BusinessLayer.BusinessEntities.Transporter;
using System.Reflection;
using System.ComponentModel;
using BusinessLayer.BusinessEntities.Admin;
namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_Reports1 : System.Web.UI.Page
    {
        /// <summary>
        /// rpt serves the transporter search and the DataSet-based Excel branch, and reg fills the
        /// transporter drop-down. rep is a RepV instance used to call GetPaymentDetails, whose rows
        /// are themselves RepV objects. A new page object, and so new instances of all three, is
        /// created for each request.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        Registration reg = new Registration();
        RepV rep = new RepV();

        protected void Page_Load(object sender, EventArgs e)
        {
            ARights ar1 = new ARights();
            String rcode = string.Empty;
            String screenName = string.Empty;
            // Without RCODE in the session the user is sent to the start page; this runs on every
            // request, before the Designation check below.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            rcode = Session["RCODE"].ToString();
            // The rights record is looked up by the session's role code, and a null result leaves
            // the rest of the page unchanged.
            ARights ar = ar1.GetScreen_EMP_Reports(rcode);
            if (ar != null)
            {
                var MCode = ar.MCode;
            }
            // The labels, the master's user name and the transporter list are set only on the
            // first load. On postbacks the drop-down keeps its items and selection through view
            // state, and every report handler below reads that selection.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                    Page.DataBind();
                    cmpVal.Validate();
                }               

                // The designation gets a trailing dash separator, so a designation of Accountant
                // shows as "Accountant - ".
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // This fills DropDownTranspoter, whose SelectedValue must parse as Int64 for every
                // report action below.
                reg.dynamicTransporters(DropDownTranspoter);
            }
        }
        protected void btnRunReport_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's validators; when any of them fails, nothing is fetched
            // and the grid keeps its earlier state.
            if (Page.IsValid)
            { 
                try
                {
                    // This clears any earlier prompt, such as the one the Excel handler sets.
                    lbldt.Text = " ";
                    // The dates and transporter id are parsed from the controls here; an
                    // unparsable value throws and ends in the catch below. A null list is the
                    // no-data signal, and an empty non-null list still binds and shows an empty
                    // grid.
                    List<RepV> PaymentList = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), Int64.Parse(DropDownTranspoter.SelectedValue));
                    if (PaymentList != null)
                    {
                        GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), Int64.Parse(DropDownTranspoter.SelectedValue));
                        GridPaymentReport.DataBind();
                        GridPaymentReport.Visible = true;
                    }
                    else
                    {

                        GridPaymentReport.Visible = false ;
                       // Alert1 queues a browser alert that appears when the page reloads after
                       // this postback.
                       Alert1(this.Page, "No records are found");

                    }
                }
                catch (Exception)
                {
                    // Any failure, whether in parsing or in data access, is reduced to this single
                    // message, written into the response ahead of the page output.
                    Response.Write("The report could not be generated.");
                }
            }
        }

        protected void GridPaymentReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data across postbacks, so the new page index is applied and the
            // rows are fetched again from the current control values. If the dates were edited
            // since Run Report, the new page comes from the edited range.
            GridPaymentReport.PageIndex = e.NewPageIndex;
            GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), Int64.Parse(DropDownTranspoter.SelectedValue));
            GridPaymentReport.DataBind();
        }

        protected void GridPaymentReport_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // This handler runs once per grid row during DataBind, so the whole list is fetched
            // and summed for every row, though only the footer uses the sums. The sums cover every
            // row in the range, not just the visible page.
            List<RepV> PaymentList = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), Int64.Parse(DropDownTranspoter.SelectedValue));
            if (PaymentList != null)
            {
                decimal totalPAmnt = PaymentList.Sum(a => a.Amount);
                decimal totalPermit = PaymentList.Sum(a => a.Permit_Fee);
                decimal totalSurcharge = PaymentList.Sum(a => a.Surcharge_Fee);
                decimal totalFees = PaymentList.Sum(a => a.Total_Fee);
                // Footer cells are set by position: 0 holds the label, and 5, 6, 7 and 8 hold the
                // permit, surcharge, total-fee and amount sums, so these indices must follow the
                // grid's column order. For example, permit fees of 1200 and 300.5 give "1,500.50"
                // under N2 in a culture that groups with commas.
                if (e.Row.RowType == DataControlRowType.Footer)
                {
                    e.Row.Cells[0].Font.Bold = true;
                    e.Row.Cells[0].Font.Size = 10;
                    e.Row.Cells[0].Text = "TOTAL";

                    e.Row.Cells[7].Font.Bold = true;
                    e.Row.Cells[7].HorizontalAlign = HorizontalAlign.Right;

                    e.Row.Cells[5].Font.Bold = true;
                    e.Row.Cells[5].HorizontalAlign = HorizontalAlign.Right;

                    e.Row.Cells[6].Font.Bold = true;
                    e.Row.Cells[6].HorizontalAlign = HorizontalAlign.Right;

                    e.Row.Cells[8].Font.Bold = true;
                    e.Row.Cells[8].HorizontalAlign = HorizontalAlign.Right;

                    e.Row.Cells[5].Text = string.Format("{0:N2}", decimal.Parse(totalPermit.ToString()));
                    e.Row.Cells[6].Text = string.Format("{0:N2}", decimal.Parse(totalSurcharge.ToString()));
                    e.Row.Cells[7].Text = string.Format("{0:N2}", decimal.Parse(totalFees.ToString()));
                    e.Row.Cells[8].Text = string.Format("{0:N2}", decimal.Parse(totalPAmnt.ToString()));
                }
            }
        }
        protected void btnDownloadPdf_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    lbldt.Text = " ";
                    // Turning off paging affects only this request's grid; the PDF is built from
                    // the fetched list, not from the grid.
                    GridPaymentReport.AllowPaging = false;
                    List<RepV> PaymentList = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), Int64.Parse(DropDownTranspoter.SelectedValue));

                    if (PaymentList == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadPDF<RepV>(PaymentList);
                    }
                }
                catch (Exception)
                {
                    Response.Write("The report could not be generated.");
                }
            }
        }
        /// <summary>
        /// Builds one PdfPTable in this order: three full-width heading rows, one header cell per
        /// property, one cell per property for each item, and then a totals row.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // Cast<RepV> throws during summing unless every item is a RepV, so T must be RepV or a
            // type derived from it.
            decimal totalFees = items.Cast<RepV>().Sum(a => a.Total_Fee);
            decimal totalPermit = items.Cast<RepV>().Sum(a => a.Permit_Fee);
            decimal totalSurcharge = items.Cast<RepV>().Sum(a => a.Surcharge_Fee);
            decimal totalPAmnt = items.Cast<RepV>().Sum(a => a.Amount);

            // This creates a landscape A4 page with 1-point margins except for 5 points at the
            // top, and the writer streams straight into the HTTP response body.
            Document document = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);
            document.Open();
            int ColumnCount = properties.Count();
            // MapPath turns the virtual path into a file path on the server; if the image can't be
            // loaded, GetInstance throws and the caller's catch shows the generic message.
            iTextSharp.text.Image imageJPG = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            imageJPG.ScalePercent(50, 50);
            PdfPTable table = new PdfPTable(ColumnCount);
            table.WidthPercentage = 100;

            PdfPCell cell = new PdfPCell(imageJPG);
            cell.Colspan = ColumnCount;
            cell.BorderWidth = 0;
            cell.HorizontalAlignment = 1;
            // Widths are relative. Column 0 gets 5, column 3 gets 19, column 10 gets 13 and the
            // rest get 10 each. With 11 properties the total is 117, so column 3 takes about 16%
            // of the page width.
            float[] widths = new float[ColumnCount];
            for (int i = 0; i < ColumnCount; i++)
            {
                if (i == 0)
                {
                    widths[i] = 5;
                }
                else if (i == 3)
                {
                    widths[i] = 19;
                }
                else if (i == 10)
                {
                    widths[i] = 13;
                }
                else
                {
                    widths[i] = 10;
                }
            }
            table.SetWidths(widths);
            // The fixed heading is added before the image cell even though the image cell was
            // created first; the order of AddCell calls, not the order of creation, sets the row
            // order.
            PdfPCell cell2 = new PdfPCell(new Phrase("THE UNITED REPUBLIC OF TANZANIA \n MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION \n"));
            cell2.Colspan = ColumnCount;
            cell2.Phrase.Font.Size = 12;
            cell2.Phrase.Font.SetStyle(Font.BOLD);
            cell2.BorderWidth = 0;
            cell2.HorizontalAlignment = 1;
            table.AddCell(cell2);
            table.AddCell(cell);
            DateTime startDate = Convert.ToDateTime(rpttxtDateFrom.Text);
            DateTime endDate = Convert.ToDateTime(rpttxtDateTo.Text);
            // The caption shows the selected transporter's display text and both dates as day,
            // full month name and four-digit year, separated by slashes.
            PdfPCell cell3 = new PdfPCell(new Phrase("\n\n Daily Payment Collection \n\n Transporter Name: " + DropDownTranspoter.SelectedItem.Text + ",     From  " + startDate.ToString("dd/MMMM/yyyy") + "  To  " + endDate.ToString("dd/MMMM/yyyy") + " \n\n"));
            cell3.Colspan = ColumnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(Font.BOLD);
            cell3.BorderWidth = 0;
            cell3.HorizontalAlignment = 1;
            table.AddCell(cell3);

            PdfPCell cell4;
            foreach (PropertyInfo property in properties)
            {
                cell4 = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                cell4.Phrase.Font.Size = 10;
                cell4.Phrase.Font.SetStyle(Font.BOLD);
                cell4.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                table.AddCell(cell4);
            }
            // counter numbers the rows from 1 in item order and replaces whatever SNO value the
            // data carried.
            int counter = 1;
            foreach (T item in items)
            {
                object[] objArray = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    objArray[i] = properties[i].GetValue(item, null);
                    if (properties[i].Name == "SNO")
                    {
                        objArray[i] = counter++;
                    }
                    if (objArray[i] == null)
                    {
                        cell4 = new PdfPCell(new Phrase(""));
                    }
                    else
                    {
                        // HTML fragments in the values are turned back into plain text: &nbsp;
                        // becomes a space and <br> becomes a line break.
                        cell4 = new PdfPCell(new Phrase(objArray[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                    }
                    cell4.Phrase.Font.Size = 10;
                    // Columns 6 to 9 are right-aligned as amounts, and every other column is
                    // left-aligned.
                    if (i == 6 || i == 7 || i == 8 || i == 9)
                    {
                        cell4.HorizontalAlignment = 2; //0=Left, 1=Centre, 2=Right
                    }
                    else
                    {
                        cell4.HorizontalAlignment = 0;  //0=Left, 1=Centre, 2=Right
                    }
                    table.AddCell(cell4);
                }
            }

            // The totals row is made of 4 blank columns, TOTAL, four sums and 4 more blank
            // columns, which is 13 columns in all.
            cell4 = new PdfPCell(new Phrase(""));
            cell4.Colspan = 4;
            table.AddCell(cell4);

            PdfPCell cell5 = new PdfPCell(new Phrase("TOTAL"));
            cell5.Phrase.Font.SetStyle(Font.BOLD);
            cell5.Phrase.Font.Size = 10;
            cell5.HorizontalAlignment = 0;  //0=Left, 1=Centre, 2=Right
            table.AddCell(cell5);

            // {0:C} uses the server's current culture currency format, while the amount cell below
            // uses N2 with a "/=" suffix, so 1234.5 becomes "1,234.50/=".
            PdfPCell cell6 = new PdfPCell(new Phrase(string.Format("{0:C}", totalPermit)));
            cell6.Phrase.Font.Size = 10;
            cell6.Phrase.Font.SetStyle(Font.BOLD);
            cell6.HorizontalAlignment = 2;  //0=Left, 1=Centre, 2=Right
            table.AddCell(cell6);

            PdfPCell cell7 = new PdfPCell(new Phrase(string.Format("{0:C}", totalSurcharge)));
            cell7.Phrase.Font.Size = 10;
            cell7.Phrase.Font.SetStyle(Font.BOLD);
            cell7.HorizontalAlignment = 2;  //0=Left, 1=Centre, 2=Right
            table.AddCell(cell7);

            PdfPCell cell8 = new PdfPCell(new Phrase(string.Format("{0:C}", totalFees)));
            cell8.Phrase.Font.Size = 10;
            cell8.Phrase.Font.SetStyle(Font.BOLD);
            cell8.HorizontalAlignment = 2;  //0=Left, 1=Centre, 2=Right
            table.AddCell(cell8);

            PdfPCell cell9 = new PdfPCell(new Phrase(string.Format("{0:N2}/=", totalPAmnt)));
            cell9.Phrase.Font.Size = 10;
            cell9.Phrase.Font.SetStyle(Font.BOLD);
            cell9.HorizontalAlignment = 2;  //0=Left, 1=Centre, 2=Right
            table.AddCell(cell9);


            PdfPCell cell10 = new PdfPCell(new Phrase(""));
            cell10.Colspan = 4;
            table.AddCell(cell10);

            // Close finishes the PDF into Response.OutputStream, and Response.End stops the page
            // lifecycle so no page markup follows the PDF bytes.
            document.Add(table);
            document.Close();
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_PaymentReport.pdf");
            Response.End();
        }
        /// <summary>
        /// Writes the same reflection-driven table to an EPPlus worksheet, whose cells are 1-based.
        /// Row 1 holds the display names, and each item fills the next row with columns in property
        /// order. No totals are written, and SNO is renumbered from 1 as in the PDF.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // The date and the time, with hh giving a 12-hour clock, become part of the download
            // file name in the form Payment_<date>_<time>.xlsx.
            string date = DateTime.Now.ToString("dd/MM/yyyy");
            string time = DateTime.Now.ToString("hh:mm:ss");
            ExcelPackage ep = new ExcelPackage();
            ExcelWorksheet sheet = ep.Workbook.Worksheets.Add("DailyPaymentReport");

            int ColumnCount = properties.Count();

            int j = 1;
            foreach (PropertyInfo property in properties)
            {
                PdfPCell cell1 = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                sheet.Cells[1, j++].Value = GetAttributeDisplayName(property);

            }
            // i2 is the last worksheet row written, so data starts at row i2 + 1 = 2, just below
            // the headings.
            int i2 = 1;
            int k = 1;

            foreach (T item in items)
            {
                object[] objArray = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    objArray[i] = properties[i].GetValue(item, null);
                    if (properties[i].Name == "SNO")
                    {
                        objArray[i] = k++;
                    }

                    if (objArray[i] == null)
                    {
                        sheet.Cells[i2 + 1, i + 1].Value = objArray[i];
                    }
                    else
                    {
                        sheet.Cells[i2 + 1, i + 1].Value = objArray[i];
                    }
                }
                i2 = i2 + 1;
            }



            // The package is saved into a MemoryStream and its bytes are copied to the response.
            // Flush sends them, and End stops the page so no markup follows the workbook.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + date + "_" + time + ".xlsx");
                ep.SaveAs(memoryStream);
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
                    lbldt.Text = " ";
                    GridPaymentReport.AllowPaging = false;
                    List<RepV> PaymentList = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), Int64.Parse(DropDownTranspoter.SelectedValue));

                    if (PaymentList == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadExcel<RepV>(PaymentList);

                        // This branch compares the DailyPayment DataSet with the grid. When the
                        // DataSet has rows but the grid shows none, it asks the user to run the
                        // report first and clears the grid. Otherwise it builds the sheet from the
                        // grid's header texts and the DataSet's cells.
                        if (rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].Rows.Count > 0 && GridPaymentReport.Rows.Count == 0)
                        {
                            lbldt.Text = "Click Run Report then Download";
                            GridPaymentReport.DataSource = null;
                            GridPaymentReport.DataBind();
                        }
                        else
                        {
                            string date = DateTime.Now.ToString("dd/MM/yyyy");
                            string time = DateTime.Now.ToString("hh:mm:ss");
                            DataSet ds = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue);
                            ExcelPackage ep = new ExcelPackage();
                            ExcelWorksheet sheet = ep.Workbook.Worksheets.Add("DailyPaymentReport");

                            int iC = ds.Tables[0].Columns.Count;
                            int iR = ds.Tables[0].Rows.Count;
                            // Headings come from the rendered grid header, so the grid must be
                            // bound and have at least as many header cells as the DataSet has
                            // columns; "<br />" breaks in the heading text become spaces.
                            GridViewRow headerrow = GridPaymentReport.HeaderRow;
                            for (int i = 1; i <= iC; i++)
                            {

                                sheet.Cells[1, i].Value = headerrow.Cells[i - 1].Text.Replace("<br />", " ");
                            }
                            for (int j = 1; j <= iR; j++)
                            {
                                for (int k = 1; k <= iC; k++)
                                {
                                    // DataSet indices are 0-based and sheet cells are 1-based,
                                    // hence j - 1 and k - 1. Row 1 holds the headings, so DataSet
                                    // row j goes into sheet row j + 1.
                                    sheet.Cells[j + 1, k].Value = ds.Tables[0].Rows[j - 1][k - 1];
                                }
                            }


                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                Response.ContentType = "application/vnd.ms-excel";
                                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + date + "_" + time + ".xlsx");
                                ep.SaveAs(memoryStream);
                                memoryStream.WriteTo(Response.OutputStream);
                                Response.Flush();
                                Response.End();
                            }
                        }
                    }
                }

                catch (Exception)
                {
                    Response.Write("The report could not be generated.");
                }  
            }
        }
        /// <summary>
        /// Returns the first DisplayNameAttribute on the property, searching inherited attributes
        /// too, or null when there is none; both exports use it for their column headings.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }
        protected void btnDPTsearch_Click(object sender, EventArgs e)
        {
            // Refills the drop-down with transporters that match the search text and hides the
            // grid, so rows for the old selection don't stay on screen.
            rpt.SearchTransporterNames1(DropDownTranspoter, SearchTransporter.Text);
            GridPaymentReport.Visible = false;
        }
        public void Alert1(Page page, string message)
        {
            // The message is placed between single quotes in a JavaScript alert call. Under the
            // fixed key ALPS, RegisterStartupScript treats a second registration with the same
            // type and key in one request as a duplicate.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            // Splitting the absolute URI on '/' and keeping the last piece gives the page name
            // plus any query string, which is stored under backurl before moving to
            // T_Details.aspx.
            string Url = HttpContext.Current.Request.Url.AbsoluteUri;
            string[] strLocation = Url.Split(new char[] { '/' });
            Session["backurl"] = strLocation[strLocation.Length - 1];
            Response.Redirect("T_Details.aspx");

        }
        /// <summary>
        /// Hides Page.Master with a typed version, which Page_Load uses to set lbl_User; the direct
        /// cast throws InvalidCastException when the page's master isn't a Default1_custom.
        /// </summary>
        public new Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
