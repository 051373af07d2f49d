/*
 * Builds a daily transaction report page: after a session check it fills the category and
 * transporter drop-downs, then for a date range, transporter and category it fetches rows through
 * GetPaymentDetails. Those rows are shown in a paged grid or streamed as a PDF or Excel download.
 * Both exports read the row type's public properties by reflection, take headings from DisplayName
 * attributes and renumber SNO from 1. Paging and each export re-run the query from the filter
 * controls, so those controls must still hold the values used for the run. A nested page-event
 * helper can draw a "Page N of total" footer with a print time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Data;
using OfficeOpenXml;
using System.ComponentModel;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin.Employee
{
    public partial class OptReports1 : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET builds a new page instance per request, so these helper objects are recreated on
        /// every postback and carry no state between requests.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        DailyV rep = new DailyV();
        CategoryDetails cat = new CategoryDetails();
        Registration reg = new Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights objRights = new ARights();
            string strEmpRoleCode = string.Empty;
            string strScreenEPL_01 = string.Empty;
            // Without RCODE in the session the user is sent to the login page before the lookup.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            strEmpRoleCode = Session["RCODE"].ToString();
            // Looks up the screen rights for the session's role code; MCode is taken only when a
            // matching record comes back.
            ARights objScreenEPL_01 = objRights.GetScreen_EMP_Reports(strEmpRoleCode);
            if (objScreenEPL_01 != null)
            {
                strScreenEPL_01 = objScreenEPL_01.MCode;

            }
            // Drop-downs are filled only on the first load, so the user's selections survive
            // postbacks through view state.
            if(!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString()+" - ";
                // Reads EFullName without a null check, so the session must hold it whenever
                // Designation is present.
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();
                cat.dynamicCategories(DropDailyTransactCategory);
                reg.dynamicTransporters(DropDownDailyTransaction);
            }   
           
                   
        }
        /// <summary>
        /// Typed view of the master page, so the code can set the master's lbl_User label shown in
        /// Page_Load.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        protected void lnkDailtransact_Click(object sender, EventArgs e)
        {
            // Reloads the transporter drop-down with the full list of names.
            rpt.getTransporterNames(DropDownDailyTransaction);   
        }
        protected void btndtRunReport_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // DateTime.Parse and long.Parse throw on empty or malformed input; the catch
                    // below logs the exception and writes a generic message to the response.
                    List<DailyV> LDailyTransaction = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), DateTime.Parse(rpttxtdtDateTo.Text), long.Parse(DropDownDailyTransaction.SelectedValue),DropDailyTransactCategory.SelectedValue);
                    // A null list is the only case treated as "no records"; an empty list still
                    // binds and shows an empty grid.
                    if (LDailyTransaction != null)
                    {
                        GVDailyTransaction.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), DateTime.Parse(rpttxtdtDateTo.Text), long.Parse(DropDownDailyTransaction.SelectedValue),DropDailyTransactCategory.SelectedValue);
                        GVDailyTransaction.DataBind();
                        GVDailyTransaction.Visible = true;
                    }
                    else
                    {
                        GVDailyTransaction.Visible = false;                      
                        Alert1(this.Page, "No records are found");
                    }
                }
                catch(Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    Response.Write("An error occurred while generating the report.");
                }
            }
            
        }
        /// <summary>
        /// The grid does not keep its data between postbacks, so a page change re-runs the query
        /// with the current filter values and binds the new page index.
        /// </summary>
        protected void GVDailyTransaction_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GVDailyTransaction.PageIndex = e.NewPageIndex;
            GVDailyTransaction.DataSource = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), DateTime.Parse(rpttxtdtDateTo.Text), long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
            GVDailyTransaction.DataBind();
        }
 
        /// <summary>
        /// Writes the PDF straight into the response stream, so it must run before any other page
        /// output for this request.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // A4 turned to landscape, with margins of 1 point on the left, right and bottom and 5
            // points on top.
            Document doc = new Document(PageSize.A4.Rotate(), 1, 1, 5, 1);
            PdfWriter tableEventHandler = PdfWriter.GetInstance(doc, Response.OutputStream);
            doc.Open();

            // One column per public instance property of T other than Transporter_ID, which the
            // PDF leaves out, so the width array, the heading colspans, the header row and each
            // data row all follow this count.
            int number = props.Count(p => p.Name != "Transporter_ID");
           
            // Get instance of Jpeg image
            iTextSharp.text.Image JpgImage = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));

            // Scale image size
            JpgImage.ScalePercent(50f, 50f);

            // Every full-width cell below spans this many columns, so each one fills a whole row
            // of the table.
            PdfPTable table = new PdfPTable(number);
            table.WidthPercentage = 100;

            //Row One
            PdfPCell pdfcell1 = new PdfPCell(JpgImage);
            pdfcell1.Colspan = number;
            pdfcell1.BorderWidth = 0; // No Border
            pdfcell1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            // Widths are relative: column 0 gets 5, column 3 gets 19, column 10 gets 13 and the
            // rest 10. With 12 columns the total is 5+19+13+9×10 = 127, so column 0 takes 5/127 of
            // the page width. With 10 or fewer columns the index-10 case never applies.
            float[] widths = new float[number];
            for (int i = 0; i < number; i++)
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
            PdfPCell pdfcell2 = new PdfPCell(new Phrase("NORTHWIND REGION \n HAULAGE BUREAU \n"));
            pdfcell2.Colspan = number;
            pdfcell2.Phrase.Font.Size = 12;
            pdfcell2.Phrase.Font.SetStyle(Font.BOLD);
            pdfcell2.BorderWidth = 0; // No Border
            pdfcell2.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

            // The region title is added before the logo cell, so the title row appears above the
            // image.
            table.AddCell(pdfcell2);
            table.AddCell(pdfcell1);
            DateTime datev1 = Convert.ToDateTime(rpttxtdtDateFrom.Text);

            DateTime datev2 = Convert.ToDateTime(rpttxtdtDateTo.Text);
            // The dates are formatted with a full month name, so 3 March 2024 prints as
            // 03/March/2024.
            PdfPCell pdfcell3 = new PdfPCell(new Phrase("\n\n Daily Transaction Report \n\n Transporter Name: " + DropDownDailyTransaction.SelectedItem.Text + ",     From  " + datev1.ToString("dd/MMMM/yyyy") + "  To  " + datev2.ToString("dd/MMMM/yyyy") + " \n\n"));
            pdfcell3.Colspan = number;
            pdfcell3.Phrase.Font.Size = 12;
            pdfcell3.Phrase.Font.SetStyle(Font.BOLD);
            pdfcell3.BorderWidth = 0; // No Border
            pdfcell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            table.AddCell(pdfcell3);
            foreach (PropertyInfo prop in props)
            {
                if (prop.Name == "Transporter_ID") continue;
                // A property without a DisplayName attribute gets a null heading from
                // GetAttributeDisplayName.
                PdfPCell cell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                cell.Phrase.Font.Size = 10;
                cell.Phrase.Font.SetStyle(Font.BOLD);

                cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                table.AddCell(cell);
            }
            object[] values;
            // Running serial number shared across all items, so SNO counts 1, 2, 3 … in list order
            // whatever the stored value is.
            int n = 1;
            foreach (T item in items)
            {
                // Sized to every property, so indices line up with props even though
                // Transporter_ID gets no cell.
                values = new object[props.Length];
                for (int i = 0; i < props.Length; i++)
                {
                    // Transporter_ID gets no cell here, matching the header row and column count
                    // above.
                    if (props[i].Name != "Transporter_ID")
                    {
                        //get the value of the property using reflaction.
                        values[i] = props[i].GetValue(item, null);
                        if (props[i].Name == "SNO")
                        {
                            values[i] = n++;
                        }
                        if (values[i] == null)
                        {
                            PdfPCell cell = new PdfPCell(new Phrase(""));
                            cell.Phrase.Font.Size = 10;
                            table.AddCell(cell);
                        }
                        else
                        {
                            // Strips HTML spacing and line-break markup that values may carry for
                            // the grid, turning it into plain text for the PDF.
                            PdfPCell cell = new PdfPCell(new Phrase(values[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                            cell.Phrase.Font.Size = 10;
                            table.AddCell(cell);
                        }

                    }
                }
            }
            PdfPCell cell1 = new PdfPCell(new Phrase(""));
            // After the data rows, an empty cell spanning three columns is added to the table.
            cell1.Colspan = 3;

            table.AddCell(cell1);
            doc.Add(table);
            doc.Close();
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_TransactionReport.pdf");
            // Ends the response so the page's HTML is not appended to the downloaded file.
            Response.End();
        }
        /// <summary>
        /// Page-event helper for the "Page N of total" footer: the total is not known while pages
        /// are written, so each page places a shared template that is filled once when the document
        /// closes.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            /// <summary>
            /// Set again in OnOpenDocument, so every page shows the same print time.
            /// </summary>
            DateTime PrintTime = DateTime.Now;
            private PdfContentByte cb;
            private PdfTemplate template;
            private BaseFont bf = null;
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
            /// <summary>
            /// Prepares the Helvetica font, the direct content layer and a 50×50 template;
            /// DocumentException and IOException are caught and ignored, which leaves bf, cb and
            /// template unset.
            /// </summary>
            public override void OnOpenDocument(PdfWriter writer, iTextSharp.text.Document document)
            {
                try
                {
                    PrintTime = DateTime.Now;
                    bf = iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED);
                    cb = writer.DirectContent;
                    template = cb.CreateTemplate(50, 50);
                }
                catch (DocumentException)
                {
                }
                catch (System.IO.IOException)
                {
                }
            }
            /// <summary>
            /// Draws grey 8-point text 30 points above the bottom edge: "Page N of " at 40 points
            /// from the left, then the template right after it, then "Printed On" right-aligned 40
            /// points from the right edge.
            /// </summary>
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);
                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // The measured text width places the template directly after "of " on the same
                // baseline.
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
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();
            }
            /// <summary>
            /// Writes the page count into the shared template, so every page shows the same total.
            /// At close the writer's page number has moved past the last page, so a 3-page document
            /// prints "3".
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
        /// <summary>
        /// Unlike the PDF, the sheet includes every public property, Transporter_ID among them. Row
        /// 1 holds headings and data starts at row 2, since EPPlus cells are 1-based.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
           
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            string date = DateTime.Now.ToString("dd/MM/yyyy");
            string time = System.DateTime.Now.ToString("hh:mm:ss");
            ExcelPackage excel = new ExcelPackage();
            var workSheet = excel.Workbook.Worksheets.Add("DailyTransaction");
            int number = props.Count();
             int count = 1;
            foreach (PropertyInfo prop in props)
            {
                PdfPCell header = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                workSheet.Cells[1, count].Value = GetAttributeDisplayName(prop);
                count++;
            }
            // row starts at 1 and each item is written to row + 1, so the first item lands on
            // sheet row 2, below the headings.
            int row = 1;
            int n = 1;
            foreach (T item in items)
            {
                object[] values = new object[props.Length];
                for (int col = 0; col < props.Length; col++)
                {
                    //get the value of the property using reflaction.
                    values[col] = props[col].GetValue(item, null);
                    if (props[col].Name == "SNO")
                    {
                        values[col] = n++;
                    }
                    if (values[col] == null)
                    {
                        workSheet.Cells[row + 1, col + 1].Value = values[col];
                    }
                    else
                    {
                        workSheet.Cells[row + 1, col + 1].Value = values[col];
                    }
                }
                row++;
            }
            // The workbook is saved into memory first and then copied to the response, because the
            // package writes to a stream rather than to the response directly.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Response.ContentType = "application/vnd.ms-excel";
                // The file name includes the current date and time taken when the method started.
                Response.AddHeader("content-disposition", "attachment;  filename=DailyTransaction_" + date + "_" + time+".xlsx");
                excel.SaveAs(memoryStream);
                memoryStream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();
            }
        }    
        /// <summary>
        /// Searches inherited attributes too and uses the first DisplayNameAttribute found; returns
        /// null when there is none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }
     
        protected void btndtDownloadPdf_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // Clears the label's text before an export or an alert.
                    lbldalyt.Text = " ";
                 
                    var list = new List<DailyV>();
                    list = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), DateTime.Parse(rpttxtdtDateTo.Text), long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                    if (list == null)
                    {
                        // Only a null list gives the alert; an empty list still produces a file
                        // with headings and no data rows.
                        Alert1(this.Page, "No records are found");

                    }
                    else
                    {

                        // DownloadPDF ends the response, so nothing after this call runs on
                        // success.
                        DownloadPDF<DailyV>(list);
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    Response.Write("An error occurred while generating the report.");
                }

            }
        }
        protected void btnDExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    lbldalyt.Text = " ";
                  
                    var list = new List<DailyV>();
                    list = rep.GetPaymentDetails(DateTime.Parse(rpttxtdtDateFrom.Text), DateTime.Parse(rpttxtdtDateTo.Text), long.Parse(DropDownDailyTransaction.SelectedValue), DropDailyTransactCategory.SelectedValue);
                    // Same null rule as the PDF export: an empty list still yields a workbook with
                    // only the heading row.
                    if (list == null)
                    {
                        Alert1(this.Page, "No records are found");

                    }
                    else
                    {

                        DownloadExcel<DailyV>(list);
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    Response.Write("An error occurred while generating the report.");
                }

            }
        }
       
        /// <summary>
        /// The message is placed inside a single-quoted JavaScript string, so it must not contain a
        /// single quote or a line break.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            // The script is registered under the same key for the page type, so only one alert
            // with this key is emitted per response; the last argument adds the script tags.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            // Narrows the transporter drop-down to names matching the typed text, then hides the
            // grid so results for an earlier choice are not left showing.
            rpt.SearchTransporterNames1(DropDownDailyTransaction, txtDailyTransaction.Text);
            GVDailyTransaction.Visible = false;
        }
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            String url = HttpContext.Current.Request.Url.AbsoluteUri;
            // Keeps only the last path segment of the current URL, for example "OptReports1.aspx"
            // from ".../Admin/Employee/OptReports1.aspx", including any query string, for the
            // details page to return to.
            Session["backurl"] = url.Split('/').Last();
            
            Response.Redirect("T_Details.aspx");
        }
    }
}
