/*
 * Admin report page that lets a signed-in user pick a transporter and a date range, then view the
 * matching payment records in a paged grid or download them as a PDF or Excel file. Each button
 * handler parses the two date boxes and the selected transporter id, fetches a list through
 * rep.GetPaymentDetails, and either shows an alert when the list is null or passes it on. The grid
 * footer and the PDF export both sum Permit_Fee, Surcharge_Fee and Amount for a totals row. Both
 * exports build their columns by reflection over the item type's public instance properties,
 * headed by each property's DisplayName. They then write the file straight to the response and end
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Transporter;
using System.IO;
using System.Data;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace PresentationLayer.Admin
{
    public partial class Pay_ReportsI1 : System.Web.UI.Page
    {
        /// <summary>
        /// A new page instance is created for each request, so these helpers are also new each time
        /// and carry nothing between postbacks; rep is the object whose GetPaymentDetails supplies
        /// every list on this page.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        InvV rep = new InvV();
        Registration reg = new Registration();

        /// <summary>
        /// Gives typed access to the master page; the cast throws InvalidCastException if the page
        /// is ever hosted under a different master.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing AID session value sends the user back to the start page before anything
            // else runs, on first load and on postbacks alike.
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


                // The transporter list is filled only on the first load; on postbacks the dropdown
                // keeps its items and selection through view state.
                reg.dynamicTransporters(DropDownTranspoterInvoice);



            }
        }
        protected void BtnRunInvoice_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's required-field and compare validators, so both dates are
            // filled in and pass the date comparison before any parsing happens.
            if (Page.IsValid)
            {
                try
                {

                    List<InvV> list = rep.GetPaymentDetails(DateTime.Parse(this.invoicetxtDateFrom.Text), DateTime.Parse(this.invoicetxtDateTo.Text), long.Parse(this.DropDownTranspoterInvoice.SelectedValue));

                    // A null list is treated as "no records"; only then is the grid hidden and an
                    // alert queued.
                    if (list != null)
                    {

                        GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(this.invoicetxtDateFrom.Text), DateTime.Parse(this.invoicetxtDateTo.Text), long.Parse(this.DropDownTranspoterInvoice.SelectedValue));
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
                    Response.Write(ex.ToString());
                }

            }

        }
        protected void GridViewInvoice_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // GridView does not keep its data source across postbacks, so the data is fetched
            // again with the current filter values before rebinding to the new page.
            GridViewInvoice.PageIndex = e.NewPageIndex;
            GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(this.invoicetxtDateFrom.Text), DateTime.Parse(this.invoicetxtDateTo.Text), long.Parse(this.DropDownTranspoterInvoice.SelectedValue));
            GridViewInvoice.DataBind();
        }
        protected void GridViewInvoice_RowDataBound(object sender, GridViewRowEventArgs e)
        {



            // This handler runs once for every row the grid binds, and each run fetches the full
            // list again; only the footer pass uses the sums.
            List<InvV> list = rep.GetPaymentDetails(DateTime.Parse(this.invoicetxtDateFrom.Text), DateTime.Parse(this.invoicetxtDateTo.Text), long.Parse(this.DropDownTranspoterInvoice.SelectedValue));


            if (list != null)
            {

                // The sums cover the whole result, not just the visible page. For example, permit
                // fees of 100 and 250.5 across two pages give a footer of "350.50".
                decimal totalPFee = list.Sum(a => a.Permit_Fee);
                decimal totalSFee = list.Sum(a => a.Surcharge_Fee);
                decimal totalAmt = list.Sum(a => a.Amount);


                if (e.Row.RowType == DataControlRowType.Footer)
                {

                    e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;


                    e.Row.Cells[0].Text = "TOTAL";
                    e.Row.Cells[0].Font.Size = 8;
                    e.Row.Cells[0].Font.Bold = true;
                 
                    e.Row.Cells[6].Font.Bold = true;
                    e.Row.Cells[6].HorizontalAlign = HorizontalAlign.Right;
                    e.Row.Cells[7].Font.Bold = true;
                    e.Row.Cells[7].HorizontalAlign = HorizontalAlign.Right;
                    e.Row.Cells[5].Font.Bold = true;
                    e.Row.Cells[5].HorizontalAlign = HorizontalAlign.Right;




                    // Cells 5, 6 and 7 of the footer receive the three sums in N2 format, with two
                    // decimals and group separators from the current culture.
                    e.Row.Cells[5].Text = string.Format("{0:N2}", decimal.Parse(totalPFee.ToString()));
                    e.Row.Cells[6].Text = string.Format("{0:N2}", decimal.Parse(totalSFee.ToString()));
                    e.Row.Cells[7].Text = string.Format("{0:N2}", decimal.Parse(totalAmt.ToString()));
                }
            }

        }




        protected void btnDonloadinvoice_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    List<InvV> list = rep.GetPaymentDetails(DateTime.Parse(this.invoicetxtDateFrom.Text), DateTime.Parse(this.invoicetxtDateTo.Text), long.Parse(this.DropDownTranspoterInvoice.SelectedValue));
                    // A null list triggers the alert and no download; any other list, even an
                    // empty one, goes on to the PDF builder.
                    if (list == null)
                    {
                        Alert1(this.Page, "No records are found");

                    }
                    else
                    {
                        this.DownloadPDF<InvV>(list);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            }


        }




        /// <summary>
        /// Builds a landscape A4 table with a heading, logo, filter line, header row, one row per
        /// item and a totals row, and streams it to the response. The totals use Cast&lt;InvV&gt;,
        /// so every item must be an InvV or the cast throws.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            PropertyInfo[] propInfos = typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);




            decimal dtotalPFee = items.Cast<InvV>().Sum(a => a.Permit_Fee);
            decimal dtotalSFee = items.Cast<InvV>().Sum(a => a.Surcharge_Fee);
            decimal dtotalAmt = items.Cast<InvV>().Sum(a => a.Amount);



            // The arguments after the page size are the left, right, top and bottom margins in
            // points: 1, 1, 5 and 1.
            Document document = new Document(PageSize.A4.Rotate(), 1f, 1f, 5.0f, 1.0f);
            // Binding the writer to Response.OutputStream sends the PDF bytes directly into the
            // HTTP response as the document is closed.
            PdfWriter.GetInstance(document, Response.OutputStream);

            // step 3: we open the document
            document.Open();
            // One table column is created for every public property, and the header loop below
            // adds one cell for each of them.
            int ncolumns = propInfos.Count();

            // The logo is read from the site's images folder through MapPath and shown at half
            // size.
            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f, 50f);


            // step 4: create a table and add it to the document
            PdfPTable table = new PdfPTable(ncolumns);
            table.WidthPercentage = 100;




            PdfPCell imageCell = new PdfPCell(gif);
            imageCell.Colspan = ncolumns;
            imageCell.BorderWidth = 0f; // set cell borders, if 0 - no borders will be drawn
            imageCell.HorizontalAlignment = Element.ALIGN_CENTER; //0=Left, 1=Centre, 2=Right

            // The widths are relative, and SetWidths needs exactly ncolumns entries. With nine
            // properties, the widths are 5, 10, 15, 10, 10, 8, 10, 10 and 12, so column 2 gets
            // 15/90 of the page width.
            float[] widths = new float[ncolumns];

            for (int j = 0; j < ncolumns; j++)
            {
                if (j == 0)
                {
                    // The first column
                    widths[j] = 5f;
                }
                else if (j == 2)
                {
                    widths[j] = 15f;
                }
                else if (j == 8)
                {
                    widths[j] = 12f;
                }
                else if (j == 5)
                {
                    widths[j] = 8f;
                }
                else
                {
                    widths[j] = 10f;
                }
            }
            table.SetWidths(widths);

            // The title, logo and filter line each span every column with no border, so they sit
            // as centred full-width rows above the data.
            PdfPCell cell2 = new PdfPCell(new Phrase("EXAMPLELAND GOVERNMENT \n ROAD HAULAGE AUTHORITY \n"));
            cell2.Colspan = ncolumns;
            cell2.Phrase.Font.Size = 12;
            cell2.Phrase.Font.SetStyle(Font.BOLD);
            cell2.BorderWidth = 0f;
            cell2.HorizontalAlignment = Element.ALIGN_CENTER; //0=Left, 1=Centre, 2=Right
            table.AddCell(cell2);

            table.AddCell(imageCell);

            DateTime d1 = Convert.ToDateTime(invoicetxtDateFrom.Text);
            DateTime d2 = Convert.ToDateTime(invoicetxtDateTo.Text);


            // The dates are re-read from the text boxes and shown with the full month name; the
            // transporter shown is the dropdown's visible text, not its id.
            PdfPCell createDetails = new PdfPCell(new Phrase("\n\n Invoice Details \n\n Transporter Name: " + this.DropDownTranspoterInvoice.SelectedItem.Text + ",     From  " + d1.ToString("dd/MMMM/yyyy") + "  To  " + d2.ToString("dd/MMMM/yyyy") + " \n\n"));
            createDetails.Colspan = ncolumns;
            createDetails.Phrase.Font.Size = 12;
            createDetails.Phrase.Font.SetStyle(Font.BOLD);
            createDetails.BorderWidth = 0f;
            createDetails.HorizontalAlignment = Element.ALIGN_CENTER;
            table.AddCell(createDetails);


            // Add Colums Name
            foreach (PropertyInfo prop in propInfos)
            {

                // The header text comes from GetAttributeDisplayName, which returns null when a
                // property has no DisplayName attribute.
                PdfPCell cell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                cell.Phrase.Font.Size = 10;
                cell.Phrase.Font.SetStyle(Font.BOLD);
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);
            }





            // PdfPTable fills cells left to right and starts a new row after ncolumns cells, so
            // the row layout depends only on how many cells are added in order.
            int snoCount = 1;
            // Add Rows
            foreach (T item in items)
            {
                object[] propValues = new object[propInfos.Length];

                for (int j = 0; j < propInfos.Length; j++)
                {
                    // No body cell is emitted for a property named Transporter_ID, while the
                    // header loop above does emit one for it.
                    if (propInfos[j].Name != "Transporter_ID")
                    {
                        propValues[j] = propInfos[j].GetValue(item, null);

                        if (propInfos[j].Name == "SNO")
                        {

                            // The stored SNO value is replaced with a running serial number
                            // starting at 1, so numbering follows list order.
                            propValues[j] = snoCount++;
                        }

                        if (propValues[j] == null)
                        {
                            PdfPCell cell = new PdfPCell(new Phrase(""));
                            cell.Phrase.Font.Size = 10;

                            // Property positions 5, 6 and 7 are right-aligned, the same positions
                            // the grid footer fills with totals; all other cells are left-aligned.
                            if (j == 5 || j == 6 || j == 7)
                            {
                                cell.HorizontalAlignment = Element.ALIGN_RIGHT; //0=Left, 1=Centre, 2=Right
                            }
                            else
                            {
                                cell.HorizontalAlignment = Element.ALIGN_LEFT; //0=Left, 1=Centre, 2=Right
                            }




                            table.AddCell(cell);
                        }
                        else
                        {

                            // HTML non-breaking-space entities and br tags in values are turned
                            // into plain spaces and line breaks so they render as text in the PDF.
                            PdfPCell cell = new PdfPCell(new Phrase(propValues[j].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                            cell.Phrase.Font.Size = 10;

                            if (j == 5 || j == 6 || j == 7)
                            {
                                cell.HorizontalAlignment = Element.ALIGN_RIGHT; //0=Left, 1=Centre, 2=Right
                            }
                            else
                            {
                                cell.HorizontalAlignment = Element.ALIGN_LEFT; //0=Left, 1=Centre, 2=Right
                            }

                            table.AddCell(cell);
                        }
                    }
                }
            }







            // A blank cell spanning four columns comes first, so the TOTAL label and the three
            // sums follow it in the next cells of the row.
            PdfPCell cell1 = new PdfPCell(new Phrase(""));
            cell1.Colspan = 4;
            table.AddCell(cell1);


            PdfPCell cell11 = new PdfPCell(new Phrase("TOTAL"));
            cell11.Phrase.Font.Size = 10;
            cell11.Phrase.Font.SetStyle(Font.BOLD);



            table.AddCell(cell11);

            // The C format uses the server culture's currency symbol and decimals.
            PdfPCell cell12 = new PdfPCell(new Phrase(string.Format("{0:C}", dtotalPFee)));
            cell12.Phrase.Font.Size = 10;
            cell12.Phrase.Font.SetStyle(Font.BOLD);
            cell12.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell12);

            PdfPCell cell13 = new PdfPCell(new Phrase(string.Format("{0:C}", dtotalSFee)));
            cell13.Phrase.Font.Size = 10;
            cell13.Phrase.Font.SetStyle(Font.BOLD);
            cell13.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell13);

            // The amount sum uses N2 plus a "/=" suffix, so 1234.5 prints as "1,234.50/=" under a
            // culture that groups with commas.
            PdfPCell cell14 = new PdfPCell(new Phrase(string.Format("{0:N2}/=", dtotalAmt)));
            cell14.Phrase.Font.Size = 10;
            cell14.Phrase.Font.SetStyle(Font.BOLD);
            cell14.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell14);



            // An empty cell spanning nine columns closes the table.
            PdfPCell cell15 = new PdfPCell(new Phrase(String.Format("")));
            cell15.Colspan = 9;
            table.AddCell(cell15);


            // step 5: we add the PDF table to the document
            document.Add(table);

            // step 6: we close the document
            document.Close();
            // The content type and attachment name are set before Response.End, which stops page
            // processing so no page markup is appended after the PDF bytes.
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= " + "Daily_InvoiceReport.pdf");
            Response.End();

        }


        /// <summary>
        /// Writes the list to a single worksheet, with display names in row 1 and one row per item
        /// below, then sends it as an xlsx attachment named with the current date and a 12-hour
        /// time.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {


            PropertyInfo[] propInfos = typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);


            string lastupdateDate;
            string lastupdateTime;

            var v1 = DateTime.Now;
            lastupdateDate = v1.ToString("dd/MM/yyyy");

            lastupdateTime = DateTime.Now.ToString("hh:mm:ss");



            // The package lives only in memory until SaveAs copies it into the stream below.
            ExcelPackage excelPackage = new ExcelPackage();


            //Create the worksheet 
            ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("InvoiceReport");
            int ncolumns = propInfos.Count();

            //Add the headers 
            int icolumn = 1;
            foreach (PropertyInfo prop in propInfos)
            {


                PdfPCell cell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));


                // Header cells go into row 1, starting at column 1 because worksheet cells are
                // 1-based.
                worksheet.Cells[1, icolumn].Value = GetAttributeDisplayName(prop);


                icolumn++;

            }



            int snoCount = 1;
            //Add the details
            int idetailRow = 1;
            // Row numbers start at idetailRow + 1, so the first item lands on row 2 under the
            // headers, and each property j goes to column j + 1.
            foreach (T item in items)
            {
                object[] propValues = new object[propInfos.Length];

                for (int j = 0; j < propInfos.Length; j++)
                {
                    // Unlike the PDF, no property is skipped here, so every property, including
                    // Transporter_ID, gets a column.
                    propValues[j] = propInfos[j].GetValue(item, null);
                    if (propInfos[j].Name == "SNO")
                    {

                        // The same running serial number as the PDF replaces the SNO value.
                        propValues[j] = snoCount++;
                    }

                    if (propValues[j] == null)
                    {
                        worksheet.Cells[idetailRow + 1 , j + 1].Value = propValues[j];



                    }
                    else
                    {

                        worksheet.Cells[idetailRow + 1 , j + 1].Value = propValues[j];

                    }

                }

                idetailRow++;
            }




            //Write it back to the client
            using (MemoryStream excelMemoryStream = new MemoryStream())
            {

                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + lastupdateDate + "_" + lastupdateTime + ".xlsx");

                // The workbook is serialised into memory, copied to the response, flushed and then
                // ended so nothing else is written after the file.
                excelPackage.SaveAs(excelMemoryStream);
                excelMemoryStream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();


            }

        }

        /// <summary>
        /// Reads the first DisplayNameAttribute on the property, including inherited ones, and
        /// returns its text, or null when there is none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {

            object[] attributes = property.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
            if (attributes.Length == 0) { return null; }
            return (attributes[0] as System.ComponentModel.DisplayNameAttribute).DisplayName;
        }


        protected void btnIExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    List<InvV> list = rep.GetPaymentDetails(DateTime.Parse(this.invoicetxtDateFrom.Text), DateTime.Parse(this.invoicetxtDateTo.Text), long.Parse(this.DropDownTranspoterInvoice.SelectedValue));
                    // The same null check as the PDF path decides between an alert and the Excel
                    // download.
                    if (list == null)
                    {
                        Alert1(this.Page, "No records are found");

                    }
                    else
                    {
                        this.DownloadExcel<InvV>(list);

                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            }


        }


        /// <summary>
        /// Queues a JavaScript alert to run when the page loads. Registration uses the fixed key
        /// "ALPS" for the page type, so a second call in the same request with that key is not
        /// added again.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void btnIPTsearch_Click(object sender, EventArgs e)
        {
            // Refills the transporter dropdown with names matching the search text. The grid is
            // hidden because its rows may belong to a transporter that is no longer selected.
            rpt.SearchTransporterNames1(DropDownTranspoterInvoice, SearchTransporterInvoice.Text);

            GridViewInvoice.Visible = false;

        }
        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {


            string currnetPage = HttpContext.Current.Request.Url.AbsoluteUri;
            // Only the last path segment of the current URL is kept, together with any query
            // string; for example, ".../Admin/Pay_ReportsI1.aspx" is stored as
            // "Pay_ReportsI1.aspx".
            Session["backurl"] = currnetPage.Split('/').Last();

            // The redirect is relative, so T_Details.aspx is resolved in the same folder as this
            // page.
            Response.Redirect("T_Details.aspx");
        }

    }
}
