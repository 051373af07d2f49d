/*
 * Reports the records returned by rep.GetPaymentDetails for one transporter over a one-month
 * window that starts at the date typed into ALPTextBox1. The results can be shown in a paged grid
 * or streamed to the browser as a PDF or an Excel file. Every handler derives the window end the
 * same way and reads the transporter ID from DrpAbnormalLoad. A null result raises a browser alert
 * instead of output. Both file builders read the columns from the record type's public properties,
 * take headers from DisplayName attributes and renumber SNO from 1 on each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Transporter;
using System.Data;
using System.Web.UI.DataVisualization.Charting;
using System.IO;
using System.Web.Services;
using System.Web.Script.Serialization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Reflection;
using System.ComponentModel;
using OfficeOpenXml;

namespace PresentationLayer.Admin
{
    public partial class OptReportsABM : System.Web.UI.Page
    {
        /// <summary>
        /// A new page instance is created for each request, so these helpers are too. rpt filters
        /// the transporter dropdown by search text, rep runs the report query and reg fills the
        /// dropdown on first load.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        BusinessLayer.BusinessEntities.Transporter.ABV rep = new BusinessLayer.BusinessEntities.Transporter.ABV();
        BusinessLayer.BusinessEntities.Transporter.Registration reg = new BusinessLayer.BusinessEntities.Transporter.Registration();
       

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response by default, so nothing below runs for a
            // session without AID.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                // The dropdown is filled only on the first request; on postbacks its items and
                // selection come back through view state.
                Page.DataBind();
                reg.dynamicTransporters(DrpAbnormalLoad);
            }
        }

        protected void btnRunPermit_Click(object sender, EventArgs e)
        {
            // The handler runs only when the page's validators pass.
            if (Page.IsValid)
            {
                try
                {
                    DateTime date1 = DateTime.Parse(ALPTextBox1.Text);
                    // The window is one calendar month minus a day. A start on the 1st of a month
                    // ends on that month's last day; a start on the 15th ends on the 14th of the
                    // next month.
                    DateTime toDate = date1.AddMonths(1).AddDays(-1);
                    lblALP.Text = " ";
                    // DateTime.Parse uses the server's current culture, and Convert.ToInt64 throws
                    // on an empty or non-numeric value; both failures land in the catch below.
                    List<ABV> thisTransaction1 = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), toDate,Convert.ToInt64( DrpAbnormalLoad.SelectedValue));

                    if (thisTransaction1 != null)
                    {
                        // The grid is bound from a second call to the query with the same
                        // arguments.
                        gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), toDate, Convert.ToInt64(DrpAbnormalLoad.SelectedValue));
                        gvALPermit.DataBind();
                        gvALPermit.Visible = true;
                    }
                    else
                    {
                        gvALPermit.Visible = false;
                        Alert1(Page, "No records are found");

                    }
                    
                }
                catch (Exception ex)
                {
                    // Any failure, including a bad date, is written as raw exception text into the
                    // page response.
                    Response.Write(ex.ToString());

                }
            }




        }

        protected void gvALPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging keeps no data between postbacks. It re-runs the query with whatever date and
            // transporter are on the form now, so editing them after a search changes the rows of
            // the next page.
            DateTime date1 = DateTime.Parse(ALPTextBox1.Text);

            DateTime toDate = date1.AddMonths(1).AddDays(-1);
            gvALPermit.PageIndex = e.NewPageIndex;
            gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), toDate, Convert.ToInt64(DrpAbnormalLoad.SelectedValue));
            gvALPermit.DataBind();
        }

        /// <summary>
        /// Page event handler that draws a grey footer on each page: "Page N of " on the left,
        /// followed by a shared template that receives the total page count only when the document
        /// closes, and the print time on the right.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            // This is the contentbyte object of the writer
            PdfContentByte cb;

            // we will put the final number of pages in a template
            PdfTemplate template;

            // this is the BaseFont we are going to use for the header / footer
            BaseFont bf = null;
            /// <summary>
            /// The value is set at construction and taken again in OnOpenDocument, so every page
            /// shows the same print time.
            /// </summary>
            DateTime PrintTime = DateTime.Now;
            #region Properties
            private string _Title;
            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }
            private string _HeaderLeft;
            private string _HeaderRight;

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
            private iTextSharp.text.Font _HeaderFont;
            public iTextSharp.text.Font HeaderFont
            {
                get { return _HeaderFont; }
                set { _HeaderFont = value; }
            }
            private iTextSharp.text.Font _FooterFont;
            public iTextSharp.text.Font FooterFont
            {
                get { return _FooterFont; }
                set { _FooterFont = value; }
            }
            #endregion
            // we override the onOpenDocument method
            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                try
                {
                    PrintTime = DateTime.Now;
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                    cb = writer.DirectContent;
                    // Every page's footer references this one 50 by 50 template, and it is drawn
                    // only in OnCloseDocument, so all pages show the final total.
                    template = cb.CreateTemplate(50, 50);
                }
                catch (DocumentException)
                {
                }
                catch (System.IO.IOException)
                {
                }
            }

            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // The width of "Page N of " in 8-point Helvetica places the template just after
                // the text on the same baseline.
                float len = bf.GetWidthPoint(text, 8);
                Rectangle pageSize = document.PageSize;

                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The footer baseline sits 40 points in from the left edge and 30 points up from
                // the bottom.
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));
                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // The print time is right-aligned 40 points in from the right edge, on the same
                // baseline as the page count.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();
            }

            // we override the onCloseDocument method
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);
                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // When the document closes, the writer's page number is one past the last page.
                // For example, after 3 pages it reads 4, so the template shows "3".
                template.ShowText(Convert.ToString((writer.PageNumber - 1)));
                template.EndText();
            }
        }

        /// <summary>
        /// Builds a landscape A4 PDF of the items as one table and sends it as an attachment,
        /// ending the request.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {

            DateTime date1 = DateTime.Parse(ALPTextBox1.Text);
            DateTime toDate = date1.AddMonths(1).AddDays(-1);
            // The same property array drives the header cells and the data cells, so headings and
            // values stay in the same column order.
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);



            // A4.Rotate() gives a landscape page; the margins are 1 point left, right and bottom
            // and 5 points at the top.
            Document document = new Document(iTextSharp.text.PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);

            PdfWriter.GetInstance(document, Response.OutputStream);
           
            document.Open();
            // Transporter_ID is left out of the PDF. Eight properties including it give seven
            // columns, and this count also sets every full-width colspan below.
            int columnCount = properties.Count(p => p.Name != "Transporter_ID");


            // The logo is loaded from disk under the site root; a missing file throws before
            // anything is added to the document.
            iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));

            jpg.ScalePercent(50);


            PdfPTable table = new PdfPTable(columnCount);
            table.WidthPercentage = 100;

            PdfPCell cell = new PdfPCell(jpg);
            
            cell.Colspan = columnCount;
            cell.BorderWidth = 0;
            cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            float[] widths = new float[columnCount];
            // Equal relative widths of 20 give each column the same share of the full page width.
            for (int i = 0; i < columnCount; i++)
            {
                widths[i] = 20;
            }
            table.SetWidths(widths);




            PdfPCell cell2 = new PdfPCell(new Phrase("NATIONAL ROADS AGENCY \n HEAVY CARGO PERMITS DIVISION \n"));
            cell2.Colspan = columnCount;
            cell2.Phrase.Font.Size = 12;
            cell2.Phrase.Font.SetStyle(Font.BOLD);
            cell2.BorderWidth = 0;
            cell2.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            // The heading cell is added before the logo cell, so it prints above the logo even
            // though the logo cell was built first. Each full-width cell takes a row of its own.
            table.AddCell(cell2);
            table.AddCell(cell);
            DateTime dkp = Convert.ToDateTime(ALPTextBox1.Text);
            Convert.ToDateTime(ALPTextBox1.Text);
            // The visible text of the dropdown supplies the transporter name. The "MMMM" format
            // spells out the month name.
            PdfPCell cell3 = new PdfPCell(new Phrase("\n\n Abnormal Load Report \n\n Transporter Name: "  + DrpAbnormalLoad.SelectedItem.Text+",     From  " + dkp.ToString("dd/MMMM/yyyy") + "  To  " + toDate.ToString("dd/MMMM/yyyy") + " \n\n"));
            cell3.Colspan = columnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(Font.BOLD);
            cell3.BorderWidth = 0;
            cell3.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            table.AddCell(cell3);

            //Get the header names from display name attribute
            foreach (PropertyInfo property in properties)
            {
                if (property.Name == "Transporter_ID")
                    continue;
                PdfPCell cell1 = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                    cell1.Phrase.Font.Size = 10;
                    cell1.Phrase.Font.SetStyle(Font.BOLD);  
                    cell1.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    table.AddCell(cell1);
            }

            //Add the data rows to the table
            int count = 1;
            foreach (T item in items)
            {
                // The array holds a slot for every property; the Transporter_ID slot stays empty
                // because no cell is made for it.
                object[] values = new object[properties.Length];

                for (int i = 0; i < properties.Length; i++)
                {
                    if (properties[i].Name != "Transporter_ID")
                    {
                        values[i] = properties[i].GetValue(item, null);
                        // SNO is replaced by a running counter, so the serial numbers in the file
                        // run 1, 2, 3 in list order whatever value the record holds.
                        if (properties[i].Name == "SNO")
                        { values[i] = count++; }

                        if (values[i] == null)
                        { cell = new PdfPCell(new Phrase("")); }
                        else
                        {
                            // HTML non-breaking spaces and <br> tags in values become a plain
                            // space and a line break, because PDF text does not render HTML.
                            cell = new PdfPCell(new Phrase(values[i].ToString().Replace("&nbsp;", " ").Replace("<br>",Environment.NewLine)));
                        }

                        cell.Phrase.Font.Size = 10;
                        table.AddCell(cell);
                    }
                }
            }



            PdfPCell cell11 = new PdfPCell(new Phrase(""));
            cell11.Colspan = 3;

            table.AddCell(cell11);

            document.Add(table);
            document.Close();

            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Abnormal_LoadReport.pdf");
            Response.Flush();
            // SuppressContent stops the page's own markup from following the PDF bytes.
            // CompleteRequest skips the rest of the pipeline without aborting the thread.
            Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();



        }

        /// <summary>
        /// Writes the items to an "AbnormalLoad" worksheet, headers in row 1 and data from row 2,
        /// and sends it as an .xlsx attachment. Unlike the PDF, every property is written,
        /// Transporter_ID included.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {

            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            DateTime currentdate = DateTime.Now;
            String dt = currentdate.ToString("dd/MM/yyyy");
            String ht = System.DateTime.Now.ToString("hh:mm:ss");



            ExcelPackage pck = new ExcelPackage();

            //Create the worksheet
            ExcelWorksheet ws = pck.Workbook.Worksheets.Add("AbnormalLoad");

            
            int columnCount = properties.Count();


            //Create the headers
            int col = 1;
            
            {
                foreach (PropertyInfo property in properties)
                {

                    PdfPCell cell1 = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                    ws.Cells[1, col].Value = GetAttributeDisplayName(property);

                    col++;
                }
            }

            //Populate the sheet with the item values

              int cnt = 1;
              // rowCount starts at 1 and data goes to row rowCount + 1, so the first item lands on
              // row 2 under the headers. Columns are i + 1 because worksheet cells are 1-based.
              int rowCount = 1;
                foreach (T item in items)
                {
                    object[] values = new object[properties.Length];
                    for (int i = 0; i < properties.Length; i++)
                    {
                        values[i] = properties[i].GetValue(item, null);
                        // SNO is renumbered here as in the PDF, using a separate counter that also
                        // starts at 1.
                        if (properties[i].Name == "SNO")
                        {  values[i] = cnt++; }


                        if (values[i] == null)
                        { ws.Cells[rowCount + 1, i + 1].Value = values[i]; }
                        else 
                        { ws.Cells[rowCount + 1, i + 1].Value = values[i]; }
                    }
                    rowCount++;

                }

 
                    //Write it back to the client
                MemoryStream MyMemoryStream = new MemoryStream();
                try
                {
                Response.ContentType = "application/vnd.ms-excel";
                // The file name carries the date and time captured when the method began.
                Response.AddHeader("content-disposition", "attachment;  filename=AbnormalLoad_" + dt + '_' + ht + ".xlsx");
                // The package is saved to memory first and then copied to the output stream. The
                // finally block disposes the buffer even if writing fails.
                pck.SaveAs(MyMemoryStream);
                MyMemoryStream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();
                }
                finally
                {
                    if (MyMemoryStream != null)
                        ((IDisposable)MyMemoryStream).Dispose();
                }

        }


        /// <summary>
        /// Returns the first DisplayNameAttribute found, inherited ones included, or null when the
        /// property has none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }



        /// <summary>
        /// Only a null list is treated as empty; an empty non-null list still produces a PDF with
        /// just the headings.
        /// </summary>
        protected void tntDownloadPermit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime date1 = DateTime.Parse(ALPTextBox1.Text);
                    DateTime toDate = date1.AddMonths(1).AddDays(-1);
                    lblALP.Text = " ";
                    List<ABV> ALPDetails = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), toDate,Convert .ToInt64( DrpAbnormalLoad.SelectedValue));


                    
                    if (ALPDetails == null)
                    {
                       
                        Alert1(Page, "No records are found");
                    }
                    else
                    {



                        DownloadPDF(ALPDetails);
                    }


                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());

                }
            }
        
        }

        /// <summary>
        /// Same flow as the PDF button. An empty non-null list yields a sheet holding only the
        /// header row.
        /// </summary>
        protected void btnAExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    DateTime date1 = DateTime.Parse(ALPTextBox1.Text); ;
                    DateTime toDate = date1.AddMonths(1).AddDays(-1);
                    lblALP.Text = " ";
                    List<ABV> AExcelDetails = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), toDate, Convert.ToInt64(DrpAbnormalLoad.SelectedValue));



                    if (AExcelDetails == null)
                    {
                        Alert1(Page, "No records are found");
                    }
                    else
                    {



                        DownloadExcel(AExcelDetails);
                    }


                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());

                }
            }
        }

        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        /// <summary>
        /// Narrows the transporter dropdown by the typed text and hides the grid so rows from the
        /// previous selection do not stay on screen.
        /// </summary>
        protected void btnALPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DrpAbnormalLoad, txtAbnormalLoad.Text);
            gvALPermit.Visible = false;
        }
        /// <summary>
        /// The message is placed inside a single-quoted JavaScript string and runs once the page
        /// loads. Registering the "ALPS" key again for the same page type in one request keeps only
        /// the first script.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Hides the base Master with a typed one; the cast throws if the page runs under a
        /// different master page type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }

        /// <summary>
        /// Stores the last path segment of the current URL for the details page to return to.
        /// AbsoluteUri includes the query string, so ".../Admin/OptReportsABM.aspx?x=1" is stored
        /// as "OptReportsABM.aspx?x=1".
        /// </summary>
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            string url = HttpContext.Current.Request.Url.AbsoluteUri;

            Session["backurl"] = url.Split(new char[] { '/' }).Last();
            Response.Redirect("T_Details.aspx");
        }
        }
    }
