/*
 * Serves an admin report page that, for a chosen transporter and date range, fetches payment
 * records through the ABV business entity and either shows them in a paged grid or streams them as
 * a PDF or Excel download. Every handler rebuilds its query from the two date text boxes and the
 * transporter drop-down, so the grid, its paging and both downloads follow the current form values
 * rather than stored data. The PDF and Excel writers are generic: they build columns by reflection
 * over the record type's public properties, take headings from DisplayName attributes and renumber
 * SNO per row. A nested page-event helper can stamp "Page N of M" and a print time onto each PDF
 * page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Linq.Expressions;
using System.Reflection;
using iTextSharp.text.html;
using System.ComponentModel;
using OfficeOpenXml;
using OfficeOpenXml.Style;



namespace PresentationLayer.Admin
{
    public partial class OptReportsAB1 : System.Web.UI.Page
    {
        /// <summary>
        /// Only the search button uses this, to filter transporter names into the drop-down.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request with no AID session value is sent back to the default page;
            // Response.Redirect with one argument ends the response, so the setup below does not
            // run.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Setup runs only on the first request so that postbacks keep the selected transporter
            // and the typed dates instead of rebinding them.
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                cmpVal.Validate();
                reg.dynamicTransporters(DrpAbnormalLoad);
            }
        }
        /// <summary>
        /// rep is both the query object and the element type of the returned list;
        /// GetPaymentDetails takes a from-date, a to-date and a transporter id, while reg fills the
        /// transporter drop-down on first load.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.ABV rep = new BusinessLayer.BusinessEntities.Transporter.ABV();
        BusinessLayer.BusinessEntities.Transporter.Registration reg = new BusinessLayer.BusinessEntities.Transporter.Registration();
        protected void btnRunPermit_Click(object sender, EventArgs e)
        {
            // Nothing runs unless the date validators pass; a date or id that fails to parse, or
            // an error from the query, is caught and replaced by a generic message written to the
            // response.
            if (Page.IsValid)
            {
                try
                {
                    lblALP.Text = " ";
                    List<BusinessLayer.BusinessEntities.Transporter.ABV>
                        result = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text),
                        DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));
                    // The first result is only tested for null, and the grid binds to a second
                    // call with the same arguments; a null result hides the grid and shows an
                    // alert, while an empty list still binds and shows the grid.
                    if (result != null)
                    {
                        gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), 
                            DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));
                        gvALPermit.DataBind();
                        gvALPermit.Visible = true;
                    }
                    else
                    {
                        gvALPermit.Visible = false;
                        Alert1(this.Page, "No records are found");               
                    }
                }
                catch (Exception ex)
                {
                    Response.Write("An error occurred while generating the report.");
                }

            }
        }

        protected void gvALPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // A GridView's DataSource is not kept across postbacks, so each page change re-runs
            // the query from the current form values; if they were edited since the last run, the
            // new page comes from the new query.
            gvALPermit.PageIndex = e.NewPageIndex;
            gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), 
                    DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));
            gvALPermit.DataBind();
        }
        #region "DOWNLOADS"
        /// <summary>
        /// Writes the list as a landscape A4 table straight to the response stream: a title row,
        /// the crest image, a subtitle naming the transporter and range, a bold heading row, then
        /// one cell per property per item, and finally ends the response. Transporter_ID is skipped
        /// both in headings and in every row, so each row has exactly cellCount cells and rows wrap
        /// in step with the headings.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            Document doc = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            PdfWriter writer = PdfWriter.GetInstance(doc, Response.OutputStream);
            doc.Open();

            // Example: if T has 8 public properties, one of them Transporter_ID, the table gets 7
            // columns and every spanning title cell covers all 7.
            int cellCount = properties.Count(p => p.Name != "Transporter_ID");

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f, 50f);
            PdfPTable table = new PdfPTable(cellCount);
            table.WidthPercentage = 100; //percentage

            PdfPCell gifcell = new PdfPCell(gif);
            gifcell.Colspan = cellCount;
            gifcell.BorderWidth = 0f;
            gifcell.HorizontalAlignment = Element.ALIGN_CENTER;

            // Equal relative widths of 20 give each column the same share of the full page width,
            // whatever the count.
            float[] widths = new float[cellCount];

            for (int i = 0; i < cellCount; i++)
            {
                widths[i] = 20f;
            }
            table.SetWidths(widths);



            PdfPCell domaintitle = new PdfPCell(new Phrase("NORDAVIAN FEDERAL GOVERNMENT \n DEPARTMENT FOR ROADS, FREIGHT & TELECOMS \n"));
            domaintitle.Colspan = cellCount;
            domaintitle.Phrase.Font.Size = 12;
            domaintitle.Phrase.Font.SetStyle(Font.BOLD);
            domaintitle.BorderWidth = 0f;
            domaintitle.HorizontalAlignment = Element.ALIGN_CENTER;
            table.AddCell(domaintitle);

            table.AddCell(gifcell);
            // These read the same text boxes as the query, so the subtitle matches the data;
            // dd/MMMM/yyyy prints the full month name between day and year.
            DateTime FromDate = System.Convert.ToDateTime(ALPTextBox1.Text);
            DateTime ToDate = System.Convert.ToDateTime(ALPTextBox2.Text);
            PdfPCell orddomaintitle = new PdfPCell(new Phrase("\n\n Abnormal Load Report \n\n Transporter Name: " + DrpAbnormalLoad.SelectedItem.Text + 
                ",     From  " + FromDate.ToString("dd/MMMM/yyyy") + "  To  "
                + ToDate.ToString("dd/MMMM/yyyy") + " \n\n"));
            orddomaintitle.Colspan = cellCount;
            orddomaintitle.Phrase.Font.Size = 12;
            orddomaintitle.Phrase.Font.SetStyle(Font.BOLD);
            orddomaintitle.BorderWidth = 0f;
            orddomaintitle.HorizontalAlignment = Element.ALIGN_CENTER;
            table.AddCell(orddomaintitle);
            foreach (var prop in properties.Where(p => p.Name != "Transporter_ID"))
            {
                
                PdfPCell celldesc =new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                celldesc.Phrase.Font.Size = 10;
                celldesc.Phrase.Font.SetStyle(Font.BOLD);
                celldesc.HorizontalAlignment=Element.ALIGN_CENTER;
                table.AddCell(celldesc);
            }
            // incr numbers rows from 1 in list order and overrides whatever SNO the data held;
            // with three items the SNO cells read 1, 2, 3.
            int incr = 1;
            foreach (var item in items)
            {
                object[] values = new object[properties.Length];
                for (int i = 0; i < properties.Length; i++)
                {
       

                    if (properties[i].Name != "Transporter_ID")
                    {
                        values[i] = properties[i].GetValue(item, null);
                        if (properties[i].Name == "SNO")
                        {
                            values[i] = incr++;
                        }
                        // A null value still gets an empty cell, so later values do not shift left
                        // under the wrong heading.
                        if (values[i] == null)
                        {
                            PdfPCell cell = new PdfPCell(new Phrase(""));
                            cell.Phrase.Font.Size=10;
                            table.AddCell(cell);
                        }
                        else
                        {
                            // HTML space entities and br tags in the data become plain spaces and
                            // line breaks, since PDF cells show text literally.
                            PdfPCell cell = new PdfPCell(new Phrase(values[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                            cell.Phrase.Font.Size=10;
                            table.AddCell(cell);
                        }

                    }
                    
                }
                
             }

            PdfPCell space= new PdfPCell(new Phrase(""));
            space.Colspan = 3;
            table.AddCell(space);

            // The document must be closed before Response.End so iTextSharp writes the final page
            // into the output stream.
            doc.Add(table);
            doc.Close();

            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Abnormal_LoadReport.pdf");
            Response.End();
        }
        /// <summary>
        /// Builds an xlsx workbook with EPPlus on one sheet: headings in row 1, then one row per
        /// item, one column per public property. Unlike the PDF, Transporter_ID is included, so the
        /// columns follow the full property order.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {

            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            string Excelfilename = String.Empty;
            string noofRows;
            // The date and time strings only become parts of the download file name.
            Excelfilename = DateTime.Now.ToString("dd/MM/yyyy");
            noofRows = DateTime.Now.ToString("hh:mm:ss");

            using (var excelpackage = new ExcelPackage())
            {
                var ws = excelpackage.Workbook.Worksheets.Add("AbnormalLoad");

                int cellCount = properties.Count();

                int colnum = 1;
                foreach (var prop in properties)
                {
                    PdfPCell celldesc = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                    // Property i goes to column i+1 here and in the data rows, so headings line up
                    // with values.
                    ws.Cells[1, colnum].Value = GetAttributeDisplayName(prop);
                    colnum++;
                }

                int incr = 1;
                // row starts at 1 and values go to row+1, so the first item lands in row 2 beneath
                // the headings and the second in row 3.
                int row = 1;
                foreach (var item in items)
                {
                    object[] values = new object[properties.Length];
                    for (int i = 0; i < properties.Length; i++)
                    {
                        values[i] = properties[i].GetValue(item, null);
                        // As in the PDF, SNO is replaced by a running counter starting at 1.
                        if (properties[i].Name == "SNO")
                        {
                            values[i] = incr++;
                        }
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

                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=AbnormalLoad" + "_" + Excelfilename + "_" + noofRows + ".xlsx");
                // The package is saved to memory and then copied to the response; Response.End
                // stops further page output so only the workbook bytes are sent.
                using (var memoryStream = new MemoryStream())
                {
                    excelpackage.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
        }
        /// <summary>
        /// Returns the text of the first DisplayName attribute, inherited ones included, or null
        /// when the property has none, in which case its heading gets no text.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(
                typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }
        /// <summary>
        /// Runs the same query as the grid and streams it as a PDF; a null result only raises an
        /// alert and the page renders as usual.
        /// </summary>
        protected void tntDownloadPermit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    lblALP.Text = " ";
                    List<BusinessLayer.BusinessEntities.Transporter.ABV>
                   result = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), 
                   DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));
                    if (result == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadPDF(result);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write("An error occurred while generating the report.");
                }
            }
        }
        /// <summary>
        /// Same flow as the PDF button, but the list goes to the Excel writer.
        /// </summary>
        protected void btnAExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    lblALP.Text = " ";
                    List<BusinessLayer.BusinessEntities.Transporter.ABV>
                         result = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), 
                         DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));
                    if (result == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadExcel(result);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write("An error occurred while generating the report.");
                }
            }
        }
        #endregion
        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        /// <summary>
        /// Filters the drop-down by the typed text and hides the grid until the report is run again
        /// for the new selection.
        /// </summary>
        protected void btnALPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DrpAbnormalLoad, txtAbnormalLoad.Text);
            gvALPermit.Visible = false;
        }
        /// <summary>
        /// ScriptManager registers a given type and key only once per request, so only one alert
        /// under ALPS appears; the message sits inside a single-quoted script string, so it must
        /// not itself contain a single quote.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            // The last path segment, such as OptReportsAB1.aspx from a URL ending in
            // Admin/OptReportsAB1.aspx, is stored as backurl for the details page; any query
            // string stays attached to that segment.
            string URL = HttpContext.Current.Request.Url.AbsoluteUri; //Gets Complete URL
            string[] SplitURL = URL.Split('/');
            Session["backurl"] = SplitURL.Last();
            Response.Redirect("T_Details.aspx");
        }
        #region"Header Footer pdf"

        /// <summary>
        /// iTextSharp page-event helper: when set as a writer's page event it prints a grey "Page N
        /// of" footer at the bottom left and the print time at the bottom right of each page, and
        /// fills in the total page count at close through one shared template.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            // This is the contentbyte object of the writer
            PdfContentByte cb;

            // we will put the final number of pages in a template
            PdfTemplate template;

            // this is the BaseFont we are going to use for the header / footer
            BaseFont bf = null;

            // This keeps track of the creation time
            DateTime PrintTime = DateTime.Now;

            #region Properties
            private string _Title;
            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }

            private string _HeaderLeft;
            public string HeaderLeft
            {
                get { return _HeaderLeft; }
                set { _HeaderLeft = value; }
            }

            private string _HeaderRight;
            public string HeaderRight
            {
                get { return _HeaderRight; }
                set { _HeaderRight = value; }
            }

            private Font _HeaderFont;
            public Font HeaderFont
            {
                get { return _HeaderFont; }
                set { _HeaderFont = value; }
            }

            private Font _FooterFont;
            public Font FooterFont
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
                    // PrintTime is reset at open so every page shows the same time; the template
                    // is a 50-by-50 placeholder drawn after each page's counter text.
                    PrintTime = DateTime.Now;
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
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

            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);
                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // len is the width of "Page N of " in 8pt Helvetica, so the template placed at
                // left 40 plus len sits right after it; the total is unknown until close, so each
                // page draws the same empty template for now.
                float len = bf.GetWidthPoint(text, 8);
                Rectangle pageSize = document.PageSize;
                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                // Right-aligned 40 points in from the right edge, on the same baseline as the page
                // counter.
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();
            }
            /// <summary>
            /// Writes PageNumber minus 1 into the shared template; since every page drew that
            /// template, the number appears on all pages already written, so a PageNumber of 6 here
            /// makes each footer end in 5.
            /// </summary>
            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);

                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                template.ShowText("" + (writer.PageNumber - 1));
                template.EndText();
            }
        }
        #endregion
    }
}
