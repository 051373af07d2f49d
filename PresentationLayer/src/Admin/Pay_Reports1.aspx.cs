/*
 * Lets an admin choose a transporter and a date range, shows that transporter's payment records in
 * a paged grid with a totals footer, and exports the same records as a PDF or Excel download. Each
 * handler reads the two date boxes and the transporter drop-down again and passes them to
 * rep.GetPaymentDetails. A null list is treated as no records and shows a browser alert. Both
 * exports build their columns by reflection over the record type's public properties, take header
 * text from DisplayName attributes, and write straight to the response before ending it.
 */
#region Using
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Transporter;
using PresentationLayer;
using System.Reflection;
using System.ComponentModel;
using System.Linq;
using System.IO;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;
#endregion
namespace PresentationLayer.Admin
{
    public partial class Pay_Reports1 : System.Web.UI.Page
    {
        #region Globles
        /// <summary>
        /// Hides the base Master with the admin master page type, so members of that type can be
        /// reached without a cast.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        /// <summary>
        /// Shared helpers for this request: rpt fills the transporter search results and the data
        /// set behind the second Excel path, reg fills the transporter list, and rep serves only as
        /// the object whose GetPaymentDetails query each handler calls.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        Registration reg = new Registration();
        RepV rep = new RepV();
        #endregion

        #region Event PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs before the postback test, so every request without an AID session
            // value is redirected, postbacks included.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
             if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                    Page.DataBind();
                    cmpVal.Validate();
                }

                // The transporter list is filled only on the first load, so a postback does not
                // refill it and reset the user's choice.
                reg.dynamicTransporters(DropDownTranspoter);              
            }
        }
        #endregion

        #region RunReport
        protected void btnRunReport_Click(object sender, EventArgs e)
        {
            // Page.IsValid holds the result of the page's validators, so no query runs while the
            // date inputs fail validation.
            if (Page.IsValid)
            {
                try
                {
                    // Clears any earlier hint in the label, such as the one the Excel handler
                    // sets.
                    lbldt.Text = " ";
                    List<RepV> data = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), long.Parse(DropDownTranspoter.SelectedValue));
                 // A null list means no data, and the grid is then hidden rather than bound.
                 if (data != null)
                    {
                        GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), long.Parse(DropDownTranspoter.SelectedValue));
                        GridPaymentReport.DataBind();
                        GridPaymentReport.Visible = true;
                    }
                 else
                 {
                     GridPaymentReport.Visible = false;
                     Alert1(this.Page, "No records are found");
                 }
                }
                catch (Exception ex)
                {
                    // Any failure, including a date that cannot be parsed or a non-numeric
                    // transporter value, is written as text into the page output.
                    Response.Write(ex.ToString());

                }


            }

          
        }
        #endregion
        #region OnGridPageChange
        protected void GridPaymentReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data source between postbacks, so the new page is bound to a fresh
            // query. That query uses the current inputs, so the page shows results for whatever is
            // in the boxes now, even if the report was not run again.
            GridPaymentReport.PageIndex = e.NewPageIndex;
            GridPaymentReport.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), long.Parse(DropDownTranspoter.SelectedValue));
            GridPaymentReport.DataBind();
        }
        #endregion
        #region OnGridRowDataBind
        /// <summary>
        /// Fires once for each row the grid creates, header and data rows as well as the footer.
        /// Only the footer uses the totals.
        /// </summary>
        protected void GridPaymentReport_RowDataBound(object sender, GridViewRowEventArgs e)
        {


            // Totals are computed from the full result list, not just the rows on the current
            // page, so the footer shows the sum for the whole date range on every page.
            List<RepV> data = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), long.Parse(DropDownTranspoter.SelectedValue));
                    
                    if (data != null)
                    {

                        decimal totAmount = data.Sum(a => a.Amount);
                        decimal totpa= data.Sum(a => a.Permit_Fee);
                        decimal totsr = data.Sum(a => a.Surcharge_Fee);
                        decimal tottol = data.Sum(a => a.Total_Fee);

                        // Footer cells 5 to 8 hold permit fee, surcharge, total fee and amount,
                        // and cell 0 holds the label. N2 formats with two decimals and group
                        // separators, so 1500 becomes "1,500.00" under an English culture.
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
                            e.Row.Cells[5].Text = string.Format("{0:N2}", decimal.Parse(totpa.ToString()));
                            e.Row.Cells[6].Text = string.Format("{0:N2}", decimal.Parse(totsr.ToString()));
                            e.Row.Cells[7].Text = string.Format("{0:N2}", decimal.Parse(tottol.ToString()));
                            e.Row.Cells[8].Text = string.Format("{0:N2}", decimal.Parse(totAmount.ToString()));

                         
                        }
                    
                }

        }
        #endregion
       
        #region ExportToPdf
        protected void btnDownloadPdf_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    lbldt.Text = " ";
                    // Turns paging off before the export; the grid itself is not rebound here.
                    GridPaymentReport.AllowPaging = false;
                    List<RepV> data1 = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), long.Parse(DropDownTranspoter.SelectedValue));
                    // Null means no records, so an alert is shown instead of a file.
                    if (data1 == null)
                    {
                      
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {

                        DownloadPDF(data1);
                      
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());

                }
            }
        }
        /// <summary>
        /// Items must be RepV objects, because the totals below cast every element to RepV; any
        /// other element type throws InvalidCastException once the sums run.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            PropertyInfo[] Parameters = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            decimal totfees = items.Cast<RepV>().Sum(a => a.Total_Fee);
            decimal totpermit = items.Cast<RepV>().Sum(a => a.Permit_Fee);
            decimal totsurcharge = items.Cast<RepV>().Sum(a => a.Surcharge_Fee);
            decimal totOper = items.Cast<RepV>().Sum(a => a.Amount);

            // Landscape A4 with margins of 1 point on the left, right and bottom and 5 on the top.
            // The writer binds the document to the response stream, and the document must be
            // opened before content is added.
            Document document = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            PdfWriter.GetInstance(document, Response.OutputStream);
            document.Open();
            // One table column per public property, so adding a property to the record type adds a
            // column.
            int maxColumns = Parameters.Count();

            iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            logo.ScalePercent(50f, 50f);

            PdfPTable myTable = new PdfPTable(maxColumns);
            myTable.WidthPercentage = 100;
            PdfPCell myEmbeddedTitle = new PdfPCell(logo);

            myEmbeddedTitle.Colspan = maxColumns;
            myEmbeddedTitle.BorderWidth = 0;
            myEmbeddedTitle.HorizontalAlignment = Element.ALIGN_CENTER;
            float[] widths = new float[maxColumns];

            // Sets relative column weights, not absolute sizes. With 11 properties the weights are
            // 5 + 19 + 13 + 8 × 10 = 117, so column 3 gets about 16% of the page width and column
            // 0 about 4%.
            for (int x = 0; x < maxColumns; x++)
            {
                if (x == 0)
                {
                    widths[x] = 5f;
                }
                else if (x == 3)
                {
                    widths[x] = 19f;
                }
                else if (x == 10)
                {
                    widths[x] = 13f;
                }
                else
                {
                    widths[x] = 10f;
                }
            }
            myTable.SetWidths(widths);

            // Each title cell spans every column, so each one fills a whole table row: first the
            // heading text, then the logo, then the report title.
            PdfPCell myministry = new PdfPCell(new Phrase("STATE OF EXAMPLELAND \n DEPARTMENT FOR ROAD HAULAGE \n"));

            myministry.Colspan = maxColumns;
            myministry.Phrase.Font.Size = 12;
            myministry.Phrase.Font.SetStyle(Font.BOLD);
            myministry.BorderWidth = 0;
            myministry.HorizontalAlignment = Element.ALIGN_CENTER;


            myTable.AddCell(myministry);
            myTable.AddCell(myEmbeddedTitle);

            // Both dates are parsed with the current culture and printed with the full month name
            // between slashes.
            DateTime fromdate = Convert.ToDateTime(rpttxtDateFrom.Text);
            DateTime Todate = Convert.ToDateTime(rpttxtDateTo.Text);

            PdfPCell cellHeader1 = new PdfPCell(new Phrase("\n\n Daily Payment Collection \n\n" + "Transporter Name: " + DropDownTranspoter.SelectedItem.Text + ",     From  " + fromdate.ToString("dd/MMMM/yyyy") + "  To  " + Todate.ToString("dd/MMMM/yyyy") + " \n\n"));

            cellHeader1.Colspan = maxColumns;
            cellHeader1.Phrase.Font.Size = 12;
            cellHeader1.Phrase.Font.SetStyle(Font.BOLD);
            cellHeader1.BorderWidth = 0;
            cellHeader1.HorizontalAlignment = Element.ALIGN_CENTER;

            myTable.AddCell(cellHeader1);

            PdfPCell cell;

            // The header row takes each property's DisplayName. A property without that attribute
            // gets null header text.
            foreach (PropertyInfo prop in Parameters)
            {
                cell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                cell.Phrase.Font.Size = 10;

                cell.Phrase.Font.SetStyle(Font.BOLD);
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                myTable.AddCell(cell);
            }

            int sno = 1;

            // Writes one row per item, with cells in property order.
            foreach (T item in items)
            {
                object[] propertyValues = new object[Parameters.Length];

                for (int i = 0; i < Parameters.Length; i++)
                {
                    propertyValues[i] = Parameters[i].GetValue(item, null);

                    // The SNO value is replaced by a running counter starting at 1, so numbering
                    // follows list order whatever the stored value is.
                    if (Parameters[i].Name == "SNO")
                    {
                        propertyValues[i] = sno++;
                    }

                    if (propertyValues[i] == null)
                    {
                        cell = new PdfPCell(new Phrase(""));
                    }

                    else
                    {

                        // HTML space entities and line breaks in values are turned into plain text
                        // so they print as spaces and new lines.
                        cell = new PdfPCell(new Phrase(propertyValues[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));

                    }


                    cell.Phrase.Font.Size = 10;
                    // Data columns 6 to 9 are right-aligned; every other column is left-aligned.
                    if (i == 6 || i == 7 || i == 8 || i == 9)
                    {
                        cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    }
                    else
                    {
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                    }

                    myTable.AddCell(cell);
                      
                }
            }

                // The totals row is built from 4 + 1 + 4 + 4 = 13 column slots: blanks in slots
                // 0–3, the TOTAL label in slot 4, permit, surcharge and total fee in slots 5–7,
                // amount in slot 8, and blanks in slots 9–12.
                PdfPCell cell2 = new PdfPCell(new Phrase(""));
                cell2.Colspan = 4;
                myTable.AddCell(cell2);

               
 
                ////------ TOTAL AMOUNT------
                PdfPCell cell4 = new PdfPCell(new Phrase("TOTAL"));
                cell4.Phrase.Font.SetStyle(Font.BOLD); 
                cell4.Phrase.Font.Size = 10;
                cell4.HorizontalAlignment = Element.ALIGN_LEFT;
                myTable.AddCell(cell4);

                // C uses the current culture's currency format, while the amount total below uses
                // N2 with a "/=" suffix, so 1234.5 prints as "1,234.50/=" under an English
                // culture.
                PdfPCell cell5 = new PdfPCell(new Phrase(string.Format("{0:C}", totpermit)));
                cell5.Phrase.Font.Size = 10;
                cell5.Phrase.Font.SetStyle(Font.BOLD);
                cell5.HorizontalAlignment = Element.ALIGN_RIGHT;
                myTable.AddCell(cell5);
    
             
                PdfPCell cell7 = new PdfPCell(new Phrase(string.Format("{0:C}", totsurcharge)));


                cell7.Phrase.Font.Size = 10;

                cell7.Phrase.Font.SetStyle(Font.BOLD);

            cell7.HorizontalAlignment = Element.ALIGN_RIGHT;

                myTable.AddCell(cell7);

                PdfPCell cell8 = new PdfPCell(new Phrase(string.Format("{0:C}", totfees)));

                cell8.Phrase.Font.Size = 10;

                cell8.Phrase.Font.SetStyle(Font.BOLD);

                cell8.HorizontalAlignment = Element.ALIGN_RIGHT;
                myTable.AddCell(cell8);

                PdfPCell cell9 = new PdfPCell(new Phrase(string.Format("{0:N2}/=", totOper)));


                cell9.Phrase.Font.Size = 10;

                cell9.Phrase.Font.SetStyle(Font.BOLD);

                cell9.HorizontalAlignment = Element.ALIGN_RIGHT;

                myTable.AddCell(cell9);
              
                PdfPCell cell10 = new PdfPCell(new Phrase(""));
                cell10.Colspan = 4;
                myTable.AddCell(cell10);


                // Close finishes the PDF into the response stream. The content type and attachment
                // header are set after the bytes are written, which works only while the response
                // is still buffered. Response.End then stops the request so no page markup follows
                // the file.
                document.Add(myTable);
                document.Close();
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename= Daily_PaymentReport.pdf");
                Response.End();  
            
            
        }

        #endregion ENd ExporToPdf

        #region ExportToExcel

        /// <summary>
        /// Builds a worksheet with the same columns as the PDF: header text in row 1 and one item
        /// per row from row 2 on, with SNO renumbered from 1 in the same way.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            PropertyInfo[] Parameters = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            string d = DateTime.Now.ToString("dd/MM/yyyy");
            string t = DateTime.Now.ToString("hh:mm:ss");
            ExcelPackage pck = new ExcelPackage();
            //Create the worksheet
            ExcelWorksheet ws = pck.Workbook.Worksheets.Add("DailyPaymentReport");


            int maxColumns = Parameters.Count();
            int hcol = 1;
            PdfPCell mhetitle;
            foreach (PropertyInfo prop in Parameters)
            {
                mhetitle = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));

                ws.Cells[1, hcol].Value = GetAttributeDisplayName(prop);
                hcol++;
            }


            int sno = 1;
            // rw starts at 1 and the cell row is rw + 1, so the first item lands in row 2, just
            // under the headers.
            int rw = 1;
            foreach (T item in items)
            {
                object[] propertyValues = new object[Parameters.Length];

                for (int i = 0; i < Parameters.Length; i++)
                {
                    propertyValues[i] = Parameters[i].GetValue(item, null);

                    if (Parameters[i].Name == "SNO")
                    {
                        propertyValues[i] = sno++;
                    }

                    if (propertyValues[i] == null)
                    {
                        ws.Cells[rw + 1, i + 1].Value = propertyValues[i];

                    }

                    else
                    {
                        ws.Cells[rw + 1, i + 1].Value = propertyValues[i];

                    }

                }
                rw++;

            }


            // SaveAs writes the whole package into memory, and that buffer is then copied to the
            // response. The file name carries the current date and 12-hour time.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + d + "_" + t + ".xlsx");
                pck.SaveAs(memoryStream);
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
                    List<RepV> data1 = rep.GetPaymentDetails(DateTime.Parse(rpttxtDateFrom.Text), DateTime.Parse(rpttxtDateTo.Text), long.Parse(DropDownTranspoter.SelectedValue));
                    // A null list leads to the alert. Otherwise the first export runs, and it ends
                    // the response itself.
                    if (data1 == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                       
                        DownloadExcel(data1);
                        // This branch uses the DataSet from rpt.DailyPayment. When that has rows
                        // but the grid shows none, it sets a hint to run the report first and
                        // clears the grid.
                        if (rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].Rows.Count > 0 && GridPaymentReport.Rows.Count == 0)
                        {
                            lbldt.Text = "Click Run Report then Download";
                            GridPaymentReport.DataSource = null;
                            GridPaymentReport.DataBind();
                        }
                        else
                        {
                            string d, t;
                            try
                            {
                              
                            }
                            finally
                            {
                               
                                d = System.DateTime.Now.ToString("dd/MM/yyyy");
                                t = DateTime.Now.ToString("hh:mm:ss");

                                DataSet ds = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue);

                                ExcelPackage pck = new ExcelPackage();
                                //Create the worksheet
                                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("DailyPaymentReport");
                                int totalCols = ds.Tables[0].Columns.Count;
                                int totalRows = ds.Tables[0].Rows.Count;
                                // Header text comes from the grid's header row, so the grid must
                                // have been bound and have at least as many header cells as the
                                // table has columns. "<br />" breaks in the header text become
                                // spaces.
                                GridViewRow excelRow = GridPaymentReport.HeaderRow;

                                for (int k = 1; k <= totalCols; k++)
                                {
                                    ws.Cells[1, k].Value = excelRow.Cells[k - 1].Text.Replace("<br />", " ");


                                }
                            
                                // Copies the table cell by cell: table row i − 1 goes to worksheet
                                // row i + 1, and table column k − 1 goes to worksheet column k.
                                for (int i = 1; i <= totalRows; i++)
                                {
                                    for (int k = 1; k <= totalCols; k++)
                                    {

                                        ws.Cells[i + 1, k].Value = ds.Tables[0].Rows[i - 1][k-1];

                                    }


                                }
                                using (MemoryStream memoryStream = new MemoryStream())
                                {
                                    Response.ContentType = "application/vnd.ms-excel";
                                    Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + d + "_" + t + ".xlsx");
                                    pck.SaveAs(memoryStream);
                                    memoryStream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.End();

                                }
                            }
                        }
                    }
                }
               
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());

                }
               
            }
        }
        #endregion
        /// <summary>
        /// Returns the first DisplayNameAttribute found on the property, including one inherited
        /// from a base declaration, or null when there is none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            object[] attributes = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);

            if (attributes.Length == 0)
                return null;

            return (attributes[0] as DisplayNameAttribute).DisplayName;
        }
        /// <summary>
        /// Refills the transporter list from the search text and hides the grid, which would
        /// otherwise still show rows for the earlier selection.
        /// </summary>
        protected void btnDPTsearch_Click(object sender, EventArgs e)
        {
            
            rpt.SearchTransporterNames1(DropDownTranspoter, SearchTransporter.Text);
            GridPaymentReport.Visible = false;
        }

        /// <summary>
        /// Registers the alert as a startup script so it runs after the page loads. ScriptManager
        /// ignores a second registration with the same type and "ALPS" key in one request.
        /// </summary>
        public void Alert1(Page page, string message)
        {

            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            // Stores only the last path segment of the current URL, query included, so
            // "…/Admin/Pay_Reports1.aspx?x=1" is saved as "Pay_Reports1.aspx?x=1" for the details
            // page to link back to.
            string backurl = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            string page = backurl.Split('/').Last();
            Session["backurl"] = page;
            Response.Redirect("T_Details.aspx");
        }
    }
}
