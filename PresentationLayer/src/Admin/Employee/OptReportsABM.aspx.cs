/*
 * Builds a monthly abnormal-load report page: the user picks a transporter and a start date, and
 * the page fetches payment rows for the month from that date, then shows them in a paged grid or
 * streams them as a PDF or an Excel file. Every handler recomputes the same range (start date to
 * one month later minus a day) from the text box and passes the selected dropdown value to
 * GetPaymentDetails, so the grid, paging and both downloads follow the current inputs. Both export
 * methods walk the public properties of the row type by reflection, taking column titles from
 * DisplayName attributes and renumbering any SNO property. A nested page-event helper can draw
 * "Page N of M" footers.
 */
using System;
using BusinessLayer.BusinessEntities.Admin;
using System.Web.UI.WebControls;
using System.Web.UI;
using BusinessLayer.BusinessEntities.Transporter;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Reflection;
using PresentationLayer;
using iTextSharp.text.pdf;
using iTextSharp.text;
using OfficeOpenXml;
using System.ComponentModel;
using OfficeOpenXml.Style;
using OfficeOpenXml.Table;
using OfficeOpenXml.Style.XmlAccess;


namespace PresentationLayer.Admin.Employee
{
    public class OptReportsABM : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lbldesi;
        protected System.Web.UI.WebControls.LinkButton lnkViewOTdetails;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox ALPTextBox1;
        protected System.Web.UI.WebControls.ImageButton ALPImageButton1;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.Label lblAbnormalLoad;
        protected System.Web.UI.WebControls.DropDownList DrpAbnormalLoad;
        protected System.Web.UI.WebControls.TextBox txtAbnormalLoad;
        protected System.Web.UI.WebControls.Button btnALPTsearch;
        protected System.Web.UI.WebControls.Button btnRunPermit;
        protected System.Web.UI.WebControls.Button tntDownloadPermit;
        protected System.Web.UI.WebControls.Button btnAExcel;
        protected System.Web.UI.WebControls.Label lblALP;
        protected System.Web.UI.WebControls.GridView gvALPermit;

        /// <summary>
        /// Page instances are built anew for each request, so these helpers are also created once
        /// per request.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        ABV rep = new ABV();
        Registration reg = new Registration();
        /// <summary>
        /// Looks up the screen rights for the role code held in session, then on first load only
        /// checks the login, fills the header labels and loads the transporter dropdown.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            BusinessLayer.BusinessEntities.Admin.ARights RO = new ARights();
            string RCode = string.Empty;
            string Rname = string.Empty;
            RCode = Convert.ToString(Session["RCODE"]);
            ARights RScreen = RO.GetScreen_EMP_Reports(RCode);
            if (RScreen != null)
            {
                Rname = RScreen.MCode;
            }
            // Filling the dropdown only on the first load keeps a postback from resetting the
            // user's transporter selection before the click handlers read it.
            if (!this.Page.IsPostBack)
            {
                // A missing Designation is treated as no login, and the user is sent back to the
                // start page.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                this.Page.DataBind();
                reg.dynamicTransporters(DrpAbnormalLoad);
            }
        }
        /// <summary>
        /// Runs the report for the chosen month and transporter and binds it to the grid, or hides
        /// the grid and alerts when the lookup returns null.
        /// </summary>
        protected void btnRunPermit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    DateTime dtFrom = DateTime.Parse(ALPTextBox1.Text);
                    
                    
                    // Start plus one month minus one day gives a month-long range: the 15th of one
                    // month runs to the 14th of the next. AddMonths clamps to the month's end, so
                    // a start on the 31st before a 30-day month ends on the 29th.
                    DateTime dtTo = dtFrom.AddMonths(1).AddDays(-1);
                    lblALP.Text = " ";

                    List<ABV> lstDr = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), dtTo, Int64.Parse(DrpAbnormalLoad.SelectedValue));
                    // Only null counts as no data here; an empty list still binds and shows an
                    // empty grid.
                    if (lstDr != null)
                    {
                        gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), dtTo, Int64.Parse(DrpAbnormalLoad.SelectedValue));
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
                    // Any parse or lookup failure is written to the page HTML-encoded, so
                    // exception text cannot inject markup.
                    Response.Write(HttpUtility.HtmlEncode(ex.ToString()));
                }


            }
        }
        /// <summary>
        /// The grid keeps no data source across postbacks, so a page change reruns the query with
        /// the current text box and dropdown values before binding the new page.
        /// </summary>
        protected void gvALPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime dtFrom = DateTime.Parse(ALPTextBox1.Text);
            DateTime dtTo = dtFrom.AddMonths(1).AddDays(-1);
            gvALPermit.PageIndex = e.NewPageIndex;
            gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), dtTo, Int64.Parse(DrpAbnormalLoad.SelectedValue));
            gvALPermit.DataBind();
        }
        /// <summary>
        /// Writes the rows straight to the response as a landscape A4 PDF: a title cell, the logo
        /// and a report heading, each spanning all columns, then a bold header row and one row per
        /// item.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {
            {
                DateTime dtFrom = DateTime.Parse(ALPTextBox1.Text);

                DateTime dtTo = dtFrom.AddMonths(1).AddDays(-1);
                // Column count comes from the public instance properties of T, so adding a
                // property to the row type adds a PDF column.
                var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                Document doc = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
                PdfWriter writer = PdfWriter.GetInstance(doc, Response.OutputStream);

                // Open the document to enable you to write to the document
                doc.Open();
                // Indicate the numer of column you need with pdf table
                int numberOfColumns = properties.Count();

                // Indicate the logo
                iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                // Scale the image 
                jpg.ScalePercent(50f, 50f);

                PdfPTable pdfTable = new PdfPTable(numberOfColumns);
                pdfTable.WidthPercentage = 100;

                PdfPCell cell = new PdfPCell(jpg);
                // Set Colspan of Cell
                cell.Colspan = numberOfColumns;
                // Set Border of Cell  to zero
                cell.BorderWidth = 0;
                //Set Horizontal Alignment of Cell
                cell.HorizontalAlignment = Element.ALIGN_CENTER;

                // Sets the relative widths of the columns
                float[] columnWidths = new float[numberOfColumns];
                // Equal relative widths give each column the same share of the page: with 10
                // columns each gets a tenth.
                for (int i = 0; i < numberOfColumns; i++)
                    columnWidths[i] = 20;

                pdfTable.SetWidths(columnWidths);
                PdfPCell celllabel = new PdfPCell(new Phrase("EXAMPLE STATE GOVERNMENT \n HIGHWAY PERMITS AUTHORITY \n"));
                celllabel.Colspan = numberOfColumns;
                celllabel.Phrase.Font.Size = 12;
                celllabel.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                celllabel.BorderWidth = 0;
                celllabel.HorizontalAlignment = Element.ALIGN_CENTER;
                pdfTable.AddCell(celllabel);
                pdfTable.AddCell(cell);
                DateTime date = Convert.ToDateTime(ALPTextBox1.Text);
                // The heading repeats the selected transporter name and the computed range,
                // formatted with the full month name.
                PdfPCell cellGapSpace = new PdfPCell(new Phrase("\n\n Abnormal Load Report \n\n Transporter Name: " + DrpAbnormalLoad.SelectedItem.Text + ",     From  " + date.ToString("dd/MMMM/yyyy") + "  To  " + dtTo.ToString("dd/MMMM/yyyy") + " \n\n"));
                cellGapSpace.Colspan = numberOfColumns;
                cellGapSpace.Phrase.Font.Size = 12;
                cellGapSpace.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                cellGapSpace.BorderWidth = 0;
                cellGapSpace.HorizontalAlignment = Element.ALIGN_CENTER;
                pdfTable.AddCell(cellGapSpace);
                //header
                foreach (PropertyInfo property in properties)
                {
                    // Header titles come from each property's DisplayName attribute through
                    // GetAttributeDisplayName.
                    PdfPCell CellCheck = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                    CellCheck.Phrase.Font.Size = 10;
                    CellCheck.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    CellCheck.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdfTable.AddCell(CellCheck);
                }
                int sno = 1;
                //table data
                foreach (T item in items)
                {

                    object[] propertyValues = new object[properties.Length];
                    for (int i = 0; i < properties.Length; i++)
                    {
                        // Values of a property named Transporter_ID are never written as cells.
                        if (properties[i].Name != "Transporter_ID")
                        {
                            propertyValues[i] = properties[i].GetValue(item, null);

                            // The stored serial number is replaced by a running counter, so rows
                            // are numbered 1, 2, 3 in list order.
                            if (properties[i].Name == "SNO")
                            {
                                propertyValues[i] = sno++;
                            }
                            if (propertyValues[i] == null)
                            {
                                PdfPCell CellCheck = new PdfPCell(new Phrase(""));
                                CellCheck.Phrase.Font.Size = 10;
                                pdfTable.AddCell(CellCheck);

                            }
                            else
                            {
                                // HTML non-breaking spaces and line breaks in values are turned
                                // into plain spaces and new lines for the PDF text.
                                PdfPCell CellCheck = new PdfPCell(new Phrase(propertyValues[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                                CellCheck.Phrase.Font.Size = 10;
                                pdfTable.AddCell(CellCheck);
                            }
                        }
                    }

                }
                PdfPCell endlabel = new PdfPCell(new Phrase(""));
                endlabel.Colspan = 3;
                pdfTable.AddCell(endlabel);

                // The table is added only after all rows are built, then the document is closed to
                // finish the PDF in the output stream before the download headers are set and the
                // response is ended.
                doc.Add(pdfTable);
                doc.Close();
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename= Abnormal_LoadReport.pdf");
                Response.End();
            }
        }


        /// <summary>
        /// Builds an .xlsx sheet named AbnormalLoad with titles in row 1 and one row per item from
        /// row 2, then sends it as a download.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            {
                var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);



                // Date and time are taken from the server clock at export and put into the file
                // name.
                string datvalue = DateTime.Now.ToString("dd/MM/yyyy");
                string timevalue = DateTime.Now.ToString("hh:mm:ss");

                var excel = new ExcelPackage();
                var worksheet = excel.Workbook.Worksheets.Add("AbnormalLoad");

                // Indicate the numer of column you need with pdf table
                int numberOfColumns = properties.Count();

                // Despite its name, this counter moves across columns: titles go to row 1, columns
                // 1 through the property count.
                int rowcount = 1;
                //header
                foreach (PropertyInfo property in properties)
                {


                    PdfPCell CellCheck = new PdfPCell(new Phrase(GetAttributeDisplayName(property)));
                    worksheet.Cells[1, rowcount].Value = GetAttributeDisplayName(property);
                    rowcount++;
                }
                int sno = 1;
                // Data rows start at sheet row 2 because i1 starts at 1 and cells use i1 + 1;
                // columns are property index plus one.
                int i1 = 1;
                //table data
                foreach (T item in items)
                {

                    object[] propertyValues = new object[properties.Length];
                    for (int i = 0; i < properties.Length; i++)
                    {

                        // Unlike the PDF, every property is written here, and SNO is again
                        // replaced by a counter from 1.
                        propertyValues[i] = properties[i].GetValue(item, null);
                        if (properties[i].Name == "SNO")
                        {
                            propertyValues[i] = sno++;
                        }
                        if (propertyValues[i] == null)
                        {
                            worksheet.Cells[i1 + 1, i + 1].Value = propertyValues[i];

                        }
                        else
                        {
                            worksheet.Cells[i1 + 1, i + 1].Value = (propertyValues[i]);
                        }


                    }
                    i1++;

                }

                // The package is saved to memory first and then copied to the response before it
                // is flushed and ended.
                using (System.IO.MemoryStream msExcel = new System.IO.MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition",
                                       "attachment;  filename=AbnormalLoad_" + datvalue + "_" + timevalue + ".xlsx");
                    excel.SaveAs(msExcel);
                    msExcel.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
        }
        /// <summary>
        /// Returns the DisplayName of the first DisplayNameAttribute on the property (inherited
        /// ones included), or null when the property has none.
        /// </summary>
        string GetAttributeDisplayName(PropertyInfo property)
        {
            var atts = property.GetCustomAttributes(
                typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }
        /// <summary>
        /// Same lookup as the grid handler, but a non-null result is sent to DownloadPDF instead of
        /// being bound.
        /// </summary>
        protected void tntDownloadPermit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    DateTime dtFrom = DateTime.Parse(ALPTextBox1.Text);
                    DateTime dtTo = dtFrom.AddMonths(1).AddDays(-1);
                    lblALP.Text = " ";

                    List<ABV> lstDr = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), dtTo, Int64.Parse(DrpAbnormalLoad.SelectedValue));
                    if (lstDr == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {

                        this.DownloadPDF<ABV>(lstDr);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.ToString()));
                }
            }
        }


        /// <summary>
        /// Same lookup as the grid handler, but a non-null result is sent to DownloadExcel instead
        /// of being bound.
        /// </summary>
        protected void btnAExcel_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    DateTime dtFrom = DateTime.Parse(ALPTextBox1.Text);
                    DateTime dtTo = dtFrom.AddMonths(1).AddDays(-1);
                    lblALP.Text = " ";

                    List<ABV> lstDr = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), dtTo, Int64.Parse(DrpAbnormalLoad.SelectedValue));
                    if (lstDr == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        this.DownloadExcel<ABV>(lstDr);
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.ToString()));
                }
            }
        }
        /// <summary>
        /// Page event handler for "Page N of M" footers: each page end writes "Page N of " and
        /// places a shared template after it, and the total is drawn into that template only when
        /// the document closes.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {
            #region Private Members
            PdfContentByte cb;
            PdfTemplate template;
            BaseFont bf = null;
            /// <summary>
            /// Print time is reset when the document opens, so every page shows the same timestamp.
            /// </summary>
            DateTime PrintTime = DateTime.Now;
            #endregion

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
            #region Overriden Methods
            public override void OnOpenDocument(PdfWriter writer, iTextSharp.text.Document document)
            {
                try
                {
                    PrintTime = DateTime.Now;
                    // Helvetica with the CP1252 encoding is not embedded; the 50 by 50 template
                    // reserves room for the total page number.
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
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
            /// Draws the footer 40 points in from the left and 30 up from the bottom, in grey
            /// 8-point text, with the print time right-aligned 40 points from the right edge.
            /// </summary>
            public override void OnEndPage(PdfWriter writer, iTextSharp.text.Document document)
            {
                base.OnEndPage(writer, document);
                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // The measured width of "Page N of " sets where the template sits, so the total
                // appears just after the text.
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
            /// Because every page holds the same template, writing the total once here updates all
            /// footers.
            /// </summary>
            public override void OnCloseDocument(PdfWriter writer, iTextSharp.text.Document document)
            {
                base.OnCloseDocument(writer, document);

                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // The page number has moved one past the last page by the time the document
                // closes, so a 3-page document reports 4 here and shows 3.
                template.ShowText("" + (writer.PageNumber - 1));
                template.EndText();
            }

            #endregion
        }

        /// <summary>
        /// Gives typed access to the master page so Page_Load can set its lbl_User value.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)Page.Master; }
        }
        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Filters the transporter dropdown by the typed text and hides the grid, so rows for the
        /// earlier selection are not left showing.
        /// </summary>
        protected void btnALPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DrpAbnormalLoad, txtAbnormalLoad.Text);

            gvALPermit.Visible = false;
        }
        /// <summary>
        /// Registers a JavaScript alert through ScriptManager, so it also runs after partial
        /// postbacks; the fixed key ALPS means one such script per page request.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            // Only the last path segment of the current URL is kept, for example
            // OptReportsABM.aspx, so the details page can link back here.
            string encodepath = HttpContext.Current.Request.Url.AbsoluteUri;
            Session["backurl"] = encodepath.Split('/').Last();
            Response.Redirect("T_Details.aspx");
        }
    }
}
