/*
 * Builds a monthly payment report for one transporter, shown in a grid or downloaded as a PDF or
 * Excel file. The admin picks a start date and a transporter. The search box narrows the
 * transporter list. Every action reads the period from the date box, from the start date up to the
 * day before the same day of the next month. It then asks `rep.GetPaymentDetails` for that range
 * and transporter. A null result shows a browser alert. Otherwise the rows are bound to the grid
 * or passed to the generic exporters. The exporters read the `InvV` public properties by
 * reflection and label columns from their `DisplayName` attributes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Admin;
using PresentationLayer;
using PresentationLayer.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using OfficeOpenXml;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using System.Data;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web.Services;
using System.Web.Security;
namespace PresentationLayer.Admin
{
    public partial class Pay_ReportsIM : System.Web.UI.Page
    {
        /// <summary>
        /// Helper objects created once per page instance: `rpt` filters the transporter list, `rep`
        /// loads payment rows, and `reg` fills the transporter dropdown.
        /// </summary>
        private global::PresentationLayer.Reports rpt = new global::PresentationLayer.Reports();
        global::BusinessLayer.BusinessEntities.Transporter.InvV rep = new global::BusinessLayer.BusinessEntities.Transporter.InvV();
        global::BusinessLayer.BusinessEntities.Transporter.Registration reg = new global::BusinessLayer.BusinessEntities.Transporter.Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any request without `Session["AID"]` is sent back to the start page before any
            // handler runs.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {

                    Response.Redirect("~/Default.aspx");
                    Page.DataBind();
                }

                // The dropdown is filled only on the first load, so later postbacks keep the
                // user's selection from view state.
                reg.dynamicTransporters(DropDownTranspoterInvoice);
            }
        }

        /// <summary>
        /// Gives this page typed access to its `Default1_admin` master page.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }

        protected void BtnRunInvoice_Click(object sender, EventArgs e)
        {
            // `Page.IsValid` depends on the page validators, such as the required date, so the
            // handlers below only parse input that passed validation.
            if (Page.IsValid)
            {
                try
                {

                    DateTime FromDateValue = DateTime.Parse(invoicetxtDateFrom.Text);
                    // The end date is one month after the start, minus one day. From the 1st of a
                    // 31-day month this gives the 31st. From the 15th it gives the 14th of the
                    // next month.
                    DateTime EndDateValue = FromDateValue.AddMonths(1).AddDays(-1);

                    // Parse failures on the date or the dropdown value throw here and are written
                    // to the response by the catch below.
                    List<InvV> lstg = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), EndDateValue, long.Parse(DropDownTranspoterInvoice.SelectedValue));

                    if (lstg != null)
                    {
                        // Binding queries the same range again rather than reusing `lstg`.
                        GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), EndDateValue, long.Parse(DropDownTranspoterInvoice.SelectedValue));
                        GridViewInvoice.DataBind();
                        GridViewInvoice.Visible = true;
                    }
                    else
                    {

                        GridViewInvoice.Visible = false;
                        Alert1(Page, "No records are found");
                    }
                }
                catch (Exception anger)
                {
                    Response.Write(anger.ToString());
                }
            }
        }

        /// <summary>
        /// A GridView's data source is not kept across postbacks, so paging rebuilds the same date
        /// range and transporter and queries again before binding the new page index. Unlike the
        /// buttons, this path does no validity check and has no try/catch.
        /// </summary>
        protected void GridViewInvoice_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime FromDateValue = DateTime.Parse(invoicetxtDateFrom.Text);
            DateTime EndDateValue = FromDateValue.AddMonths(1).AddDays(-1);

            GridViewInvoice.PageIndex = e.NewPageIndex;
            GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), EndDateValue, long.Parse(DropDownTranspoterInvoice.SelectedValue));
            GridViewInvoice.DataBind();

        }

        protected void GridViewInvoice_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        protected void btnDonloadinvoice_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime FromDateValue = DateTime.Parse(invoicetxtDateFrom.Text);
                    DateTime EndDateValue = FromDateValue.AddMonths(1).AddDays(-1);

                    GridViewInvoice.ShowFooter = true;

                    // A null list shows the alert and sends no file. Any non-null list, even an
                    // empty one, goes to the PDF writer.
                    List<InvV> Sp = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), EndDateValue, long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    if (Sp == null)
                    {
                        Alert1(Page, "No records are found");
                    }
                    else
                        this.DownloadPDF(Sp);
                }
                catch (Exception anger)
                {
                    Response.Write(anger.ToString());
                }
            }
        }
        /// <summary>
        /// Streams a landscape A4 PDF straight into the response. It contains a heading, a logo, a
        /// title with the transporter and period, a header row from display names, one row per
        /// item, and a totals row. `T` must be `InvV`, because the sums cast every item to it and
        /// would throw otherwise. On an empty list each sum is 0.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {

            DateTime FromDateValue = DateTime.Parse(invoicetxtDateFrom.Text);
            DateTime EndDateValue = FromDateValue.AddMonths(1).AddDays(-1);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            decimal AmountSum = items.Cast<InvV>().Sum(a => a.Permit_Fee);
            decimal handlingSum = items.Cast<InvV>().Sum(a => a.Surcharge_Fee);
            decimal feesum = items.Cast<InvV>().Sum(a => a.Amount);
            Document documents = new iTextSharp.text.Document(PageSize.A4.Rotate());
            documents.SetMargins(1f, 1f, 5f, 1f);
            // The writer is bound to `Response.OutputStream`, so the PDF bytes go to the client as
            // the document is built and closed.
            PdfWriter.GetInstance(documents, Response.OutputStream);
            documents.Open();
            int PropertyCount = props.Count();
            iTextSharp.text.Image pic_logo = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            pic_logo.ScalePercent(50f);

            PdfPTable tables = new PdfPTable(PropertyCount);
            tables.WidthPercentage = 100;
            PdfPCell pdf_pic_logo = new PdfPCell(pic_logo);
            pdf_pic_logo.Colspan = PropertyCount;
            pdf_pic_logo.BorderWidth = 0;
            pdf_pic_logo.HorizontalAlignment = 1;
            // These are relative column weights. With 10 properties the widths are
            // 5,10,15,10,10,8,10,10,12,10, which sum to 100, so each weight is also a percentage
            // of the page width. The PDF and grid both depend on this column order.
            float[] columnWidths = new float[PropertyCount];
            for (int i = 0; i < PropertyCount; i++)
            {
                if (i == 0)
                {
                    columnWidths[i] = 5f;
                }
                else if (i == 2)
                {
                    columnWidths[i] = 15f;
                }
                else if (i == 8)
                {
                    columnWidths[i] = 12f;
                }
                else if (i == 5)
                {
                    columnWidths[i] = 8f;
                }
                else
                {
                    columnWidths[i] = 10f;
                }
            }
            tables.SetWidths(columnWidths);
            // The heading, logo and title cells each span every column, with no border and centred
            // text, so they act as full-width banner rows above the data.
            PdfPCell pdf_cell_heding = new PdfPCell(new Phrase("STATE OF NORLAND \n DEPARTMENT FOR ROADS, HAULAGE & POST \n"));
            pdf_cell_heding.Colspan = PropertyCount;
            pdf_cell_heding.Phrase.Font.Size = 12;
            pdf_cell_heding.Phrase.Font.SetStyle(Font.BOLD);
            pdf_cell_heding.BorderWidth = 0;
            pdf_cell_heding.HorizontalAlignment = 1;
            tables.AddCell(pdf_cell_heding);
            tables.AddCell(pdf_pic_logo);
            var d1 = Convert.ToDateTime(invoicetxtDateFrom.Text);
            PdfPCell pdf_cell_title = new PdfPCell(new Phrase("\n\n Invoice Details \n\n Transporter Name: " + DropDownTranspoterInvoice.SelectedItem.Text + ",     From  " + d1.ToString("dd/MMMM/yyyy") + "  To  " + EndDateValue.ToString("dd/MMMM/yyyy") + " \n\n"));
            pdf_cell_title.Colspan = PropertyCount;
            pdf_cell_title.Phrase.Font.Size = 12;
            pdf_cell_title.Phrase.Font.SetStyle(Font.BOLD);
            pdf_cell_title.BorderWidth = 0;
            pdf_cell_title.HorizontalAlignment = 1;
            tables.AddCell(pdf_cell_title);

            foreach (PropertyInfo prop in props)
            {
                // Header text comes from each property's `DisplayName`. A property without one
                // gets a null label.
                PdfPCell pdf_cell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                pdf_cell.Phrase.Font.Size = 10;
                pdf_cell.Phrase.Font.SetStyle(Font.BOLD);
                pdf_cell.HorizontalAlignment = 1;
                tables.AddCell(pdf_cell);

            }
            int sno = 1;
            foreach (T item in items)
            {
                object[] values = new object[props.Length];
                for (int i = 0; i < props.Length; i++)
                {
                    // `Transporter_ID` gets no cell, so each data row has one cell fewer than
                    // there are columns whenever that property exists.
                    if (props[i].Name != "Transporter_ID")
                    {
                        values[i] = props[i].GetValue(item, null);
                        if (props[i].Name == "SNO")
                        {
                            // Any stored `SNO` value is replaced by a running counter that starts
                            // at 1, so rows are numbered in list order.
                            values[i] = sno++;
                        }

                        PdfPCell pdf_cell;
                        if (values[i] == null)
                        {
                            pdf_cell = new PdfPCell(new Phrase(""));
                        }
                        else
                        {
                            // Values may carry HTML fragments meant for the grid, so `&nbsp;`
                            // becomes a space and `<br>` becomes a line break for PDF text.
                            pdf_cell = new PdfPCell(new Phrase((values[i]).ToString().Replace("&nbsp;", " ").Replace("<br>", System.Environment.NewLine)));
                        }

                        pdf_cell.Phrase.Font.Size = 10;
                        // Alignment codes are 0 left, 1 centre, 2 right. Columns at indexes 5 to 7
                        // are right-aligned.
                        if (i == 5 || i == 6 || i == 7)
                        {
                            pdf_cell.HorizontalAlignment = 2;
                        }
                        else
                        {
                            pdf_cell.HorizontalAlignment = 0;

                        }
                        tables.AddCell(pdf_cell);
                    }
                }


            }
            // The totals row is a 4-column blank, then TOTAL, then the sums of `Permit_Fee` and
            // `Surcharge_Fee` in currency format and the `Amount` sum in N2. For example, 1234.5
            // prints as 1,234.50/= under a culture that groups with commas.
            PdfPCell pdf_cell_total1 = new PdfPCell(new Phrase(""));
            pdf_cell_total1.Colspan = 4;
            tables.AddCell(pdf_cell_total1);
            PdfPCell pdf_cell_totals = new PdfPCell(new Phrase("TOTAL"));
            pdf_cell_totals.Phrase.Font.Size = 10;
            pdf_cell_totals.Phrase.Font.SetStyle(Font.BOLD);
            tables.AddCell(pdf_cell_totals);

            PdfPCell pdf_cell_amt = new PdfPCell(new Phrase(string.Format("{0:C}", AmountSum)));
            pdf_cell_amt.Phrase.Font.Size = 10;
            pdf_cell_amt.Phrase.Font.SetStyle(Font.BOLD);
            pdf_cell_amt.HorizontalAlignment = 2;
            tables.AddCell(pdf_cell_amt);

            PdfPCell pdf_cell_sur = new PdfPCell(new Phrase(string.Format("{0:C}", handlingSum)));
            pdf_cell_sur.Phrase.Font.Size = 10;
            pdf_cell_sur.Phrase.Font.SetStyle(Font.BOLD);
            pdf_cell_sur.HorizontalAlignment = 2;
            tables.AddCell(pdf_cell_sur);

            PdfPCell pdf_cell_fee = new PdfPCell(new Phrase(string.Format("{0:N2}/=", feesum)));
            pdf_cell_fee.Phrase.Font.Size = 10;
            pdf_cell_fee.Phrase.Font.SetStyle(Font.BOLD);
            pdf_cell_fee.HorizontalAlignment = 2;
            tables.AddCell(pdf_cell_fee);

            // A blank cell spanning 9 columns after the totals.
            PdfPCell pdf_cell_tol1 = new PdfPCell(new Phrase(string.Format("")));
            pdf_cell_tol1.Colspan = 9;

            tables.AddCell(pdf_cell_tol1);
            documents.Add(tables);
            documents.Close();
            Response.ContentType = "application/pdf";

            // `Response.End` stops the request after the file so no page markup follows the PDF
            // bytes.
            Response.AddHeader("content-disposition", "attachment; filename= Daily_PaymentReport.pdf");

            Response.End();

        }

        /// <summary>
        /// Writes every public property, including `Transporter_ID`, into one worksheet with
        /// display names in row 1. Item n lands in row n+1, column i+1 for property i. The workbook
        /// is sent as an attachment named with the current time.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            string tod = DateTime.Now.ToString("dd/MM/yyyy");
            // `hh` is a 12-hour clock, so morning and evening exports at the same clock time get
            // the same name.
            string toh = DateTime.Now.ToString("hh:mm:ss");
            ExcelPackage excel = new ExcelPackage();
            var workSheet = excel.Workbook.Worksheets.Add("InvoiceReport");
            int colindex = 1;
            foreach (PropertyInfo prop in props)
            {
                workSheet.Cells[1, colindex].Value = GetAttributeDisplayName(prop);

                colindex = colindex + 1;
            }
            int sno = 1;
            int rowIndex = 1;
            foreach (T item in items)
            {

                object[] values = new object[props.Length];
                for (int i = 0; i < props.Length; i++)
                {


                    {

                        values[i] = props[i].GetValue(item, null);

                        if (props[i].Name == "SNO")
                        {
                            values[i] = sno++;
                        }

                        // Both branches write the value as is. A null leaves the cell empty.
                        if (values[i] == null)
                        {

                            workSheet.Cells[rowIndex + 1, i + 1].Value = values[i];

                        }
                        else
                        {

                            workSheet.Cells[rowIndex + 1, i + 1].Value = values[i];

                        }
                    }


                }

                rowIndex = rowIndex + 1;

            }

            // The package is saved to memory first and then copied to the response before the
            // request is ended.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=" + "Payment_" + tod + "_" + toh + ".xlsx");

                excel.SaveAs(memoryStream);
                memoryStream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();
            }
        }

        /// <summary>
        /// Returns the first `DisplayNameAttribute` on the property, inherited ones included, or
        /// null when there is none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            object[] attributes = property.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
            if (attributes.Length == 0)
            {
                return null;
            }
            return (attributes[0] as System.ComponentModel.DisplayNameAttribute).DisplayName;
        }

        protected void btnIExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    DateTime FromDateValue = DateTime.Parse(invoicetxtDateFrom.Text);
                    DateTime EndDateValue = FromDateValue.AddMonths(1).AddDays(-1);

                    List<InvV> Sp = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), EndDateValue, long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    if (Sp == null)
                    {
                        Alert1(Page, "No records are found");
                    }
                    else
                        this.DownloadExcel(Sp);
                }
                catch (Exception anger)
                {
                    Response.Write(anger.ToString());
                }
            }
        }
        public void Alert1(Page page, string message)
        {
            // The message is placed inside a single-quoted JavaScript string. The fixed key "ALPS"
            // means only one such alert is registered per page for a request.
            string popupscript = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", popupscript, true);
        }

        protected void btnIPTsearch_Click(object sender, EventArgs e)
        {
            // Refills the transporter dropdown with names matching the search text. The grid is
            // hidden so rows for the previous transporter are not left showing.
            rpt.SearchTransporterNames1(DropDownTranspoterInvoice, SearchTransporterInvoice.Text);
            this.GridViewInvoice.Visible = false;
        }
        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.Url.AbsoluteUri;
            Session["backurl"] = url.Split('/').Last();
            Response.Redirect("T_Details.aspx");
        }
    }
}
