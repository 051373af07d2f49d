/*
 * Builds a transporter's one-month payment report for staff as an on-screen grid, a PDF download
 * and an Excel download. Page_Load checks the session and fills the transporter dropdown. Every
 * action reads the start date and the chosen transporter, and sets the period end to one month
 * later less a day. It then calls GetPaymentDetails on the rep field again, since nothing is kept
 * between postbacks. The PDF and Excel writers walk the item type's public properties by
 * reflection, take headers from DisplayName attributes, and stream the file into the response
 * before ending it.
 */
using BusinessLayer.BusinessEntities.Transporter;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using PresentationLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;


namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsIM : System.Web.UI.Page
    {

        /// <summary>
        /// Typed view of the master page, so the logged-in user's name can be set on its label
        /// without a cast at each use.
        /// </summary>
        new public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        /// <summary>
        /// Supplies the transporter search that refilters the dropdown; like the other fields it is
        /// created anew on every request.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        /// <summary>
        /// Used as the data gateway for GetPaymentDetails; the PDF totals also cast each item to
        /// this same type.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.InvV rep = new InvV();
        /// <summary>
        /// Fills the transporter dropdown on the first load.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.Registration reg = new BusinessLayer.BusinessEntities.Transporter.Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.ARights ar = new BusinessLayer.BusinessEntities.Admin.ARights();
            string RCode = string.Empty;
            string MCode = string.Empty;
            // Response.Redirect with one argument ends the request, so the ToString below runs
            // only when the session holds a role code.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            RCode = Session["RCODE"].ToString();
            // Looks up the screen rights for the role; a null result leaves MCode empty.
            BusinessLayer.BusinessEntities.Admin.ARights lstr = ar.GetScreen_EMP_Reports(RCode);
            if (lstr != null)
                MCode = lstr.MCode;

            // Filling the label and dropdown only on the first request keeps the user's
            // transporter choice across postbacks.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                    Page.DataBind();
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                reg.dynamicTransporters(DropDownTranspoterInvoice);
            }

        }



        protected void BtnRunInvoice_Click(object sender, EventArgs e)
        {

            // Nothing runs when the page's validators fail, for example when the date box is
            // empty.
            if (Page.IsValid)
            {
                try
                {

                    DateTime dtfrom = DateTime.Parse(invoicetxtDateFrom.Text);
                    // The period ends the day before the same date next month: 1 March gives 31
                    // March, 15 March gives 14 April, and 31 January gives 27 February in a
                    // non-leap year, because AddMonths first clamps to 28 February.
                    DateTime dtTo = dtfrom.AddMonths(1).AddDays(-1);

                    var items = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), dtTo, long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    // Only a null result counts as no records; an empty list binds an empty grid.
                    if (items != null)
                    {
                        GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), dtTo, long.Parse(DropDownTranspoterInvoice.SelectedValue));
                        GridViewInvoice.DataBind();
                        GridViewInvoice.Visible = true;
                    }
                    else
                    {
                        GridViewInvoice.Visible = false;
                        Alert1(this.Page, "No records are found");
                    }
                }
                catch (Exception ex)
                {
                    // A date that will not parse or a non-numeric transporter value throws, and
                    // the exception text is written into the response.
                    Response.Write(ex.ToString());
                }




            }
        }

        /// <summary>
        /// The grid keeps no data between postbacks, so the query is run again with the current
        /// inputs before the new page is bound.
        /// </summary>
        protected void GridViewInvoice_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime dtfrom = DateTime.Parse(invoicetxtDateFrom.Text);
            DateTime dtTo = dtfrom.AddMonths(1).AddDays(-1);
            GridViewInvoice.PageIndex = e.NewPageIndex;
            GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), dtTo, long.Parse(DropDownTranspoterInvoice.SelectedValue));
            GridViewInvoice.DataBind();
        }
        protected void GridViewInvoice_RowDataBound(object sender, GridViewRowEventArgs e)
        {


        }



        /// <summary>
        /// Sends the same rows as a PDF; on success DownloadPDF ends the response, so nothing after
        /// that call runs.
        /// </summary>
        protected void btnDonloadinvoice_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime dtfrom = DateTime.Parse(invoicetxtDateFrom.Text);
                    DateTime dtTo = dtfrom.AddMonths(1).AddDays(-1);
                    this.GridViewInvoice.ShowFooter = true;

                    var items = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), dtTo, long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    if (items == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadPDF(items);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }



            }
        }


        /// <summary>
        /// Writes a landscape A4 table straight to the response stream: a title row, the logo, a
        /// row naming the transporter and period, a header row, one row per item and a totals row.
        /// The column count is the number of public instance properties of T.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            DateTime dtfrom = DateTime.Parse(invoicetxtDateFrom.Text);
            DateTime dtTo = dtfrom.AddMonths(1).AddDays(-1);
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // The totals need every item to be an InvV, since Cast throws InvalidCastException
            // otherwise; an empty list gives totals of zero.
            decimal ptotal_permitfee = items.Cast<BusinessLayer.BusinessEntities.Transporter.InvV>().Sum(a => a.Permit_Fee);

            decimal ptotal_surchargefee = items.Cast<BusinessLayer.BusinessEntities.Transporter.InvV>().Sum(a => a.Surcharge_Fee);

            decimal ptotal_amount = items.Cast<BusinessLayer.BusinessEntities.Transporter.InvV>().Sum(a => a.Amount);

            // Margins are in points: 1 on the left, right and bottom, 5 at the top.
            iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);
            document.Open();


            int noofcols = properties.Count();

            // The logo comes from the site's images folder, mapped to a disk path and scaled to
            // half size.
            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            img.ScalePercent(50f, 50f);

            iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(noofcols);
            table.WidthPercentage = 100 ;
            iTextSharp.text.pdf.PdfPCell cell_img = new iTextSharp.text.pdf.PdfPCell(img);
            cell_img.Colspan = noofcols;
            cell_img.BorderWidth = 0f;
            cell_img.HorizontalAlignment = 1; //CENTER = TEXT_ALIGN_CENTER; 1

            // Widths are relative: column 0 gets 5, column 2 gets 15, column 5 gets 8, column 8
            // gets 12 and the rest get 10. PdfPTable shares the full page width in those
            // proportions, so with nine columns column 2 takes 15 of 80 parts.
            float[] widths = new float[noofcols];

            for (int columns = 0; columns < noofcols; columns++)
            {
                if (columns == 0)
                {
                    widths[columns] = 5f;
                }
                else if (columns == 2)
                {
                    widths[columns] = 15f;
                }
                else if (columns == 8)
                {
                    widths[columns] = 12f;
                }
                else if (columns == 5)
                {
                    widths[columns] = 8f;
                }

                else
                {
                    widths[columns] = 10f;
                }
            }
            table.SetWidths(widths);

            iTextSharp.text.pdf.PdfPCell cell2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("NORTHWIND STATE \n HIGHWAYS DEPARTMENT \n"));
            cell2.Colspan = noofcols;
            cell2.Phrase.Font.Size = 12;
            cell2.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell2.BorderWidth = 0;
            cell2.HorizontalAlignment = 1; //CENTER = TEXT_ALIGN_CENTER; 

            // The title goes in first and the logo below it, each spanning every column.
            table.AddCell(cell2);
            table.AddCell(cell_img);


            DateTime dt = Convert.ToDateTime(invoicetxtDateFrom.Text);



            // Both dates print as two-digit day, full month name and year, separated by slashes.
            iTextSharp.text.pdf.PdfPCell cell3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n\n Invoice Details \n\n Transporter Name: " + DropDownTranspoterInvoice.SelectedItem.Text + ",     From  " + dt.ToString("dd/MMMM/yyyy") + "  To  " + dtTo.ToString("dd/MMMM/yyyy") + " \n\n"));
            cell3.Colspan = noofcols;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell3.BorderWidth = 0;
            cell3.HorizontalAlignment = 1; //CENTER = TEXT_ALIGN_CENTER; 

            table.AddCell(cell3);

            // One bold, centred header cell per property, in reflection order; a property without
            // DisplayName gets a null phrase text.
            foreach (PropertyInfo property in properties)
            {
                cell2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(GetAttributeDisplayName(property)));
                cell2.Phrase.Font.Size = 10;
                cell2.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                cell2.HorizontalAlignment = 1;
                table.AddCell(cell2);
            }
            // Running serial shared by all items, so the SNO column reads 1, 2, 3 in output order
            // whatever value the item stores.
            int counter = 1;
            foreach (var item in items)
            {

                object[] values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    // Values of the property named Transporter_ID are not written into the data
                    // rows.
                    if (properties[i].Name != "Transporter_ID")
                    {
                        values[i] = properties[i].GetValue(item, null);
                        if (properties[i].Name == "SNO")
                        {
                            values[i] = counter++;
                        }
                        iTextSharp.text.pdf.PdfPCell cell;
                        if (values[i] == null)
                        {
                            cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                        }
                        else
                        {
                            // Non-breaking space entities and <br> tags in stored text become a
                            // plain space and a line break in the PDF.
                            cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(values[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                        }
                        cell.Phrase.Font.Size = 10;
                        // Property positions 5, 6 and 7 are right-aligned; all other cells are
                        // left-aligned.
                        if (i == 5 || i == 6 || i == 7)
                        {
                            cell.HorizontalAlignment = 2; //RIGHT = TEXT_ALIGN_RIGHT;2
                        }
                        else
                        {
                            cell.HorizontalAlignment = 0;
                        }
                        table.AddCell(cell);
                    }
                }
            }

            // The totals row starts with a blank cell spanning four columns, so TOTAL lands in the
            // fifth column, followed by the permit fee, surcharge fee and amount totals.
            iTextSharp.text.pdf.PdfPCell cell7 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
            cell7.Colspan = 4;

            table.AddCell(cell7);

            iTextSharp.text.pdf.PdfPCell cell8 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("TOTAL"));
            cell8.Phrase.Font.Size = 10;
            cell8.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);

            table.AddCell(cell8);

            // {0:C} formats with the current culture's currency symbol and decimal places.
            iTextSharp.text.pdf.PdfPCell cell9 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(string.Format("{0:C}", ptotal_permitfee)));
            cell9.Phrase.Font.Size = 10;
            cell9.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);



            cell9.HorizontalAlignment = 2;

            table.AddCell(cell9);

            iTextSharp.text.pdf.PdfPCell cell10 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(string.Format("{0:C}", ptotal_surchargefee)));
            cell10.Phrase.Font.Size = 10;
            cell10.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell10.HorizontalAlignment = 2;

            table.AddCell(cell10);

            // The amount total uses group separators, two decimals and a /= suffix: 1234.5 prints
            // as 1,234.50/= under a culture with comma groups and a dot decimal.
            iTextSharp.text.pdf.PdfPCell cell11 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(string.Format("{0:N2}/=", ptotal_amount)));
            cell11.Phrase.Font.Size = 10;
            cell11.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell11.HorizontalAlignment = 2;

            table.AddCell(cell11);


            // A blank cell spanning nine columns closes the table.
            iTextSharp.text.pdf.PdfPCell cell12 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(string.Format("")));
            cell12.Colspan = 9;

            table.AddCell(cell12);

            document.Add(table);
            // Closing the document flushes the remaining PDF bytes into the output stream.
            document.Close();

            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_PaymentReport.pdf");
            // Response.End stops the page lifecycle, so no page HTML is appended after the PDF
            // bytes.
            Response.End();
        }


        /// <summary>
        /// Builds an xlsx workbook with one sheet. Row 1 holds the DisplayName headers, and each
        /// item fills one row from row 2 down, one column per public property in reflection order,
        /// Transporter_ID included. SNO values are replaced by a running count from 1.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);



            // The file name embeds the current date and a 12-hour clock time, since hh has no
            // AM/PM.
            var date = DateTime.Now.ToString("dd/MM/yyyy");
            var time = DateTime.Now.ToString("hh:mm:ss");
            ExcelPackage excelPackage = new ExcelPackage();
            ExcelWorksheet wsSheet1 = excelPackage.Workbook.Worksheets.Add("InvoiceReport");
            int noofcols = properties.Count();
            int colIndex = 1;

            // add the header row
            foreach (PropertyInfo property in properties)
            {

                iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(GetAttributeDisplayName(property)));

                wsSheet1.Cells[1, colIndex].Value = GetAttributeDisplayName(property);
                colIndex++;
            }



            // add the value rows
            int SNO = 1;
            // Worksheet rows are 1-based and row 1 holds headers, so item n goes to row n + 1.
            int counter = 1;
            foreach (var item in items)
            {
                object[] values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                    if (properties[i].Name == "SNO")
                    {
                        values[i] = SNO++;
                    }
                    if (values[i] == null)
                    {
                        wsSheet1.Cells[counter + 1, (i + 1)].Value = values[i];
                    }
                    else
                    {
                        wsSheet1.Cells[counter + 1, (i + 1)].Value = values[i];
                    }
                }
                counter = counter + 1;
            }

            // return the workbook to the browser as a download
            MemoryStream stream = new MemoryStream();

            try
            {
                // Response.End throws to end the request, and the finally block still disposes the
                // memory stream.
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + date + "_" + time + ".xlsx");
                excelPackage.SaveAs(stream);
                stream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();

            }

            finally
            {
                stream.Dispose();
            }
        }
        /// <summary>
        /// Returns the first DisplayName attribute, searching inherited ones as well, or null when
        /// the property has none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;

            return (atts[0] as DisplayNameAttribute).DisplayName;

        }
        /// <summary>
        /// Uses the same query and period as the PDF path; only a null result shows the alert.
        /// </summary>
        protected void btnIExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    DateTime dtfrom = DateTime.Parse(invoicetxtDateFrom.Text);
                    DateTime dtTo = dtfrom.AddMonths(1).AddDays(-1);
                    var items = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), dtTo, long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    if (items == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadExcel(items);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }


            }
        }

        /// <summary>
        /// Shows a browser alert once the page loads. The message is placed between single quotes
        /// in the script as given. With the fixed key ALPS and the page type, a second registration
        /// in the same request is ignored.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            var script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }



        /// <summary>
        /// Refilters the transporter dropdown by the search text and hides the grid, so rows for
        /// the earlier transporter are not left on screen.
        /// </summary>
        protected void btnIPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DropDownTranspoterInvoice, SearchTransporterInvoice.Text);
            GridViewInvoice.Visible = false;
        }

        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            // The last path segment is taken as the page to return to: a URL ending in
            // /Employee/Pay_ReportsIM.aspx gives Pay_ReportsIM.aspx, with any query string still
            // attached.
            string URL = HttpContext.Current.Request.Url.AbsoluteUri;
            string CurrentPage = URL.Split('/').Last();
            Session["backurl"] = CurrentPage;
            Response.Redirect("T_Details.aspx");
        }

    }
}
