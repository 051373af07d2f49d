/*
 * Runs a daily transaction report for a chosen category, transporter and date range, shows it in a
 * paged grid, and exports it as PDF or Excel. All data comes through the `rpt` helper. The first
 * load fills the two dropdowns, and Run Report checks the dates before binding the grid. Each
 * download handler repeats the same checks and then requires that the grid already holds rows from
 * a previous Run Report before it writes the file into the response and ends the request. Two
 * reflection-based exporters build tables from object properties and their display names, and a
 * nested page-event class draws "Page N of M" and print-time footers.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin
{
    public partial class OptReports2 : Page
    {
        /// <summary>
        /// Helper that fills the dropdowns, runs the report query (it returns a DataSet, read as
        /// `Tables[0]`) and builds the PDF content. It is created anew with each page instance.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        DailyV rep = new DailyV();
        CategoryDetails cat = new CategoryDetails();
        Registration reg = new Registration();
        /// <summary>
        /// Typed access to the master page; the cast throws if the page runs under a master of a
        /// different type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // With no "AID" in session, every request is sent back to the start page.
            // `Response.Redirect(string)` ends the response, so nothing below runs.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null) { Response.Redirect("~/Default.aspx"); }
                Page.DataBind();
                // to check is dates are ok as required.
                cmpVal.Validate();
                // The lists are filled only on the first request, so on later postbacks view state
                // keeps the user's selections.
                rpt.getTransporterNames(DropDownDailyTransaction);
                rpt.fillCategory(DropDailyTransactCategory);
            }
        }

        //fill the data in required transporters dropdown list.

        protected void lnkDailtransact_Click(object sender, EventArgs e)
        {
            // Reloads the full transporter list, replacing any list narrowed by the search button.
            rpt.getTransporterNames(DropDownDailyTransaction);
        }

        //binds the data form database to daily report gridview.
        protected void btndtRunReport_Click(object sender, EventArgs e)
        {
            // The handler does nothing unless every validator on the page passed.
            if (Page.IsValid)
            {
                try
                {
                    // Formatting then reparsing gives today at midnight, so a "Date To" of today
                    // passes and tomorrow fails. `Convert.ToDateTime` parses using the current
                    // culture. Unparseable text throws and ends in the catch below.
                    string today = DateTime.Now.ToString("MM/dd/yyyy");

                    if (Convert.ToDateTime(rpttxtdtDateTo.Text) > Convert.ToDateTime(today))
                    {
                        lbldalyt.Text = "\"Date To\" should be less or equal to current date!";
                        GVDailyTransaction.DataSource = null;
                        GVDailyTransaction.DataBind();
                    }
                    else if (Convert.ToDateTime(rpttxtdtDateFrom.Text) > Convert.ToDateTime(rpttxtdtDateTo.Text))
                    {
                        lbldalyt.Text = "\"Date From\" should be less or equal to date to!";
                        GVDailyTransaction.DataSource = null;
                        GVDailyTransaction.DataBind();
                    }
                    else
                    {
                        lbldalyt.Text = " ";
                        // Passes category, from, to and transporter, in that order; the paging
                        // handler must pass the same four values.
                        GVDailyTransaction.DataSource = rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue);
                        GVDailyTransaction.DataBind();
                    }
                }
                catch (Exception er)
                {
                    Response.Write(er.ToString());
                }
            }
        }

        //gridview paging
        protected void GVDailyTransaction_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data source between postbacks, so every page change reruns the
            // query. It uses the current control values, which may differ from those of the last
            // Run Report.
            GVDailyTransaction.PageIndex = e.NewPageIndex;
            GVDailyTransaction.DataSource = rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString());
            GVDailyTransaction.DataBind();
        }

        #region DOWNLOAD FILES   

        // converting items to pdf dynamically.
        public void DownloadPDF<T>(List<T> items)
        {
            // Public instance properties in reflection order give the columns. `Transporter_ID` is
            // left out of the column count, the header row and the data cells alike, so the cell
            // count per row matches the table width.
            PropertyInfo[] _Properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            Document Doc = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);

            PdfWriter.GetInstance(Doc, Response.OutputStream);
            Doc.Open();

            // Example: 12 properties, one of them `Transporter_ID`, give an 11-column table.
            int _ColumnCount = _Properties.Count(p => p.Name != "Transporter_ID");
            // The logo is read from the site's images folder and shown at half size in a
            // borderless, centred cell that spans the full width.
            iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            logo.ScalePercent(50f);
            PdfPTable _Table = new PdfPTable(_ColumnCount); _Table.WidthPercentage = 100;
            PdfPCell imageCell = new PdfPCell(logo);
            imageCell.Colspan = _ColumnCount;
            imageCell.BorderWidth = 0;
            imageCell.HorizontalAlignment = 1;

            //width set as per column number
            float[] _1widths = new float[_ColumnCount];

            // The widths are relative. With 11 columns, column 0 gets 5, column 3 gets 19, column
            // 10 gets 13 and the other eight get 10, for a total of 117, so the first column takes
            // 5/117 of the page width. The indexes count shown columns, not properties.
            for (int i = 0; i < _ColumnCount; i++)
            {
                if (i == 0)
                {
                    _1widths[i] = 5;
                }
                else if (i == 3)
                {
                    _1widths[i] = 19;
                }
                else if (i == 10)
                {
                    _1widths[i] = 13;
                }
                else
                {
                    _1widths[i] = 10;
                }

            }
            // The array length equals the column count, as `SetWidths` requires.
            _Table.SetWidths(_1widths);

            //header data in pdf
            PdfPCell _HeaderCell = new PdfPCell(new Phrase("NORTHLAND FEDERAL GOVERNMENT \n ROAD HAULAGE DEPARTMENT \n"));
            _HeaderCell.Colspan = _ColumnCount;
            _HeaderCell.Phrase.Font.Size = 12;
            _HeaderCell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            _HeaderCell.BorderWidth = 0;
            _HeaderCell.HorizontalAlignment = 1;
            _Table.AddCell(_HeaderCell);
            _Table.AddCell(imageCell);
            // The subtitle reads the dates from the text boxes again and needs a selected
            // transporter for `SelectedItem.Text`.
            DateTime dateFrm = Convert.ToDateTime(rpttxtdtDateFrom.Text);
            DateTime dateTo = Convert.ToDateTime(rpttxtdtDateTo.Text);
            PdfPCell _SubCell2 = new PdfPCell(new Phrase("\n\n Daily Transaction Report \n" +
                                                          "\n Transporter Name: " + DropDownDailyTransaction.SelectedItem.Text + ",     From  " + dateFrm.ToString("dd/MMMM/yyyy") + "  To  " + dateTo.ToString("dd/MMMM/yyyy") + " \n" +
                                                              "\n"
                                                          ));
            _SubCell2.Colspan = _ColumnCount;
            _SubCell2.Phrase.Font.Size = 12;
            _SubCell2.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            _SubCell2.BorderWidth = 0;
            _SubCell2.HorizontalAlignment = 1;
            _Table.AddCell(_SubCell2);

            //adding table headers
            foreach (PropertyInfo prop in _Properties)
            {
                if (prop.Name == "Transporter_ID") continue;
                PdfPCell cell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                cell.Phrase.Font.Size = 10;
                cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                cell.HorizontalAlignment = 1;

                _Table.AddCell(cell);

            }

            //writing table Data

            int rowNo = 1;

            foreach (T item in items)
            {
                // A buffer sized to all properties for each item; the `Transporter_ID` slot is
                // never filled.
                object[] _PropertyValues = new object[_Properties.Length];
                for (int j = 0; j < _Properties.Length; j++)
                {
                    if (_Properties[j].Name != "Transporter_ID")
                    {
                        _PropertyValues[j] = _Properties[j].GetValue(item, null);
                        if (_Properties[j].Name == "SNO")
                        {
                            // `SNO` is renumbered from the running counter, whatever value the
                            // item holds, so the third item written shows 3.
                            _PropertyValues[j] = rowNo++;
                        }
                        PdfPCell cellN;
                        if (_PropertyValues[j] == null)
                        {
                            cellN = new PdfPCell(new Phrase(""));
                        }
                        else
                        {
                            // `&nbsp;` and `<br>` in the values become a space and a line break,
                            // so HTML-formatted values read as plain text in the PDF.
                            cellN = new PdfPCell(new Phrase(_PropertyValues[j].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));

                        }
                        cellN.Phrase.Font.Size = 10;
                        _Table.AddCell(cellN);
                    }

                }
            }

            PdfPCell cellEmpty = new PdfPCell(new Phrase(""));

            cellEmpty.Colspan = 3;
            _Table.AddCell(cellEmpty);

            // `Doc.Close` writes the PDF into the response stream before the headers below are
            // set. This relies on ASP.NET output buffering holding everything until
            // `Response.End`, which also stops the page from appending its own HTML.
            Doc.Add(_Table);
            Doc.Close();

            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_TransactionReport.pdf");
            Response.End();

        }

        //converting items to excel dynamically
        public void DownloadExcel<T>(List<T> items)
        {
            // Unlike the PDF exporter, this takes every public property, `Transporter_ID`
            // included. Headings go in row 1, and property i goes to column i+1.
            PropertyInfo[] _Properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            DateTime date1 = DateTime.Now;
            string curdate = date1.ToString("dd/MM/yyyy");

            string curtime = System.DateTime.Now.ToString("hh:mm:ss");

            using (ExcelPackage pck = new ExcelPackage())
            {
                ExcelWorksheet ws;

                ws = pck.Workbook.Worksheets.Add("DailyTransaction");

                int _ColumnCount = _Properties.Count();

                int ind = 1;
                //writing header on excel
                foreach (PropertyInfo prop in _Properties)
                {
                    PdfPCell _HeaderCell = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                    ws.Cells[1, ind].Value = GetAttributeDisplayName(prop);
                    ind++;

                }


                //writing data .

                int j = 1;
                // Row `index + 1` puts the first item in row 2, under the headings; `j` renumbers
                // `SNO` from 1 in the same way as the PDF version.
                int index = 1;
                foreach (T item in items)
                {
                    object[] _PropertyValues = new object[_Properties.Length];
                    for (int i = 0; i < _Properties.Length; i++)
                    {
                        _PropertyValues[i] = _Properties[i].GetValue(item, null);
                        if (_Properties[i].Name == "SNO")
                        {
                            _PropertyValues[i] = j++;
                        }
                        // Both branches store the raw value; a null leaves the cell empty.
                        if (_PropertyValues[i] == null)
                        {
                            ws.Cells[index + 1, i + 1].Value = _PropertyValues[i];
                        }
                        else
                        {
                            ws.Cells[index + 1, i + 1].Value = (_PropertyValues[i]);

                        }
                    }
                    index++;

                }
                // The workbook is saved into memory and copied into the response. `Flush` sends
                // the headers and body, and `End` stops any further page output.
                using (MemoryStream memoryStream = new MemoryStream())
                {

                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=DailyTransaction_" + curdate + "_" + curtime + ".xlsx");

                    pck.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();

                }

            }
        }

        //to get the ColumnName with display name attribute to user to display the column name
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            // Inherited attributes count too; the first `DisplayNameAttribute` found supplies the
            // text, and null is returned when there is none.
            var atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as DisplayNameAttribute).DisplayName;
        }

        //for dowload in pdf format
        protected void btndtDownloadPdf_Click(object sender, EventArgs e)
        {
            // Repeats the Run Report date checks; each failure clears the grid, shows a message
            // and returns before any PDF bytes are written.
            if (Page.IsValid)
            {
                lbldalyt.Text = " ";
                string today = DateTime.Now.ToString("MM/dd/yyyy");
                if (Convert.ToDateTime(rpttxtdtDateTo.Text) > Convert.ToDateTime(today))
                {
                    lbldalyt.Text = "\"Date To\" should be less or equal to current date!";
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                if (Convert.ToDateTime(rpttxtdtDateFrom.Text) > Convert.ToDateTime(rpttxtdtDateTo.Text))
                {
                    lbldalyt.Text = "\"Date From\" should be less or equal to date to!";
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                // A selected transporter whose value is the literal "Not Exist" is treated as
                // having no data.
                if (DropDownDailyTransaction.SelectedValue.ToString() == "Not Exist")
                {
                    lbldalyt.Text = "No data exists";
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                // A GridView rebuilds its rows from view state on postback, so `Rows.Count` is
                // zero unless the report was run and bound earlier. When the query has rows but
                // the grid is empty, the user is told to run the report first. With zero query
                // rows the check is false and export goes ahead.
                if (rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GVDailyTransaction.Rows.Count == 0)
                {
                    lbldalyt.Text = "Click Run Report then Download";                    
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                // A4 landscape with wider margins than the reflection exporter. The writer is
                // attached to the response stream before `Open`, as iTextSharp needs.
                Document Doc = new Document(PageSize.A4.Rotate(), 16f, 16f, 30f, 20f);
                PdfWriter.GetInstance(Doc, Response.OutputStream);
                Doc.Open();
                try
                {
                    // Runs the query again and hands the result, the bound grid, both date strings
                    // and both dropdowns to the report helper, which returns the element to add.
                    Doc.Add(rpt.DownloaadDailyTransactionRPT(rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString()), GVDailyTransaction, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction, DropDailyTransactCategory));
                    Doc.Close();
                }
                catch
                {
                    Response.Write("Problem with pdf download");
                }
                finally
                {

                    // The finally block sets the PDF headers and ends the response on both success
                    // and failure; `Response.End` stops the page here.
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename= Daily_Transaction_Report.pdf");
                    Response.End();
                }
            }
        }

        //for dowload in excel
        protected void btnDExcel_Click(object sender, EventArgs e)
        {
            // Same guard sequence as the PDF handler: date checks, the "Not Exist" check, then the
            // requirement that Run Report has filled the grid.
            if (Page.IsValid)
            {

                lbldalyt.Text = " ";
                string today = DateTime.Now.ToString("MM/dd/yyyy");

                if (Convert.ToDateTime(rpttxtdtDateTo.Text) > Convert.ToDateTime(today))
                {
                    lbldalyt.Text = "\"Date To\" should be less or equal to current date!";
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                if (Convert.ToDateTime(rpttxtdtDateFrom.Text) > Convert.ToDateTime(rpttxtdtDateTo.Text))
                {
                    lbldalyt.Text = "\"Date From\" should be less or equal to date to!";
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                if (DropDownDailyTransaction.SelectedValue.ToString() == "Not Exist")
                {
                    lbldalyt.Text = "No data exists";
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                if (rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GVDailyTransaction.Rows.Count == 0)
                {
                    lbldalyt.Text = "Click Run Report then Download";
                    GVDailyTransaction.DataSource = null;
                    GVDailyTransaction.DataBind();
                    return;
                }
                try
                {
                }
                finally
                {
                    DateTime date1 = DateTime.Now;
                    string curdate = date1.ToString("dd/MM/yyyy");
                    string curtime = System.DateTime.Now.ToString("hh:mm:ss");
                    // The query runs once more; its DataSet gives the cell values, while the
                    // grid's header row gives the headings.
                    DataSet ds = rpt.DailyTransaction(DropDailyTransactCategory.SelectedValue, rpttxtdtDateFrom.Text, rpttxtdtDateTo.Text, DropDownDailyTransaction.SelectedValue);

                    using (ExcelPackage pck = new ExcelPackage())
                    {
                        ExcelWorksheet ws;

                        ws = pck.Workbook.Worksheets.Add("DailyTransaction");
                        // Sheet column i pairs grid header cell i-1 with DataSet column i-1. The
                        // grid therefore needs at least as many header cells as the DataSet has
                        // columns, in the same order.
                        int rw = ds.Tables[0].Columns.Count;
                        int rH = ds.Tables[0].Rows.Count;

                        GridViewRow headerRow = GVDailyTransaction.HeaderRow;
                        for (int i = 1; i <= rw; i++)
                        {
                            // `<br/>` in the grid headings becomes a space, so a heading split
                            // over lines in the grid reads on one line in the sheet.
                            ws.Cells[1, i].Value = headerRow.Cells[i - 1].Text.Replace("<br/>", " ");
                        }
                        for (int i = 1; i <= rH; i++)
                        {
                            for (int j = 1; j <= rw; j++)
                            {
                                // DataSet row i-1 goes to sheet row i+1; for example, the first
                                // data row lands in row 2.
                                ws.Cells[i + 1, j].Value = ds.Tables[0].Rows[i - 1][j - 1];
                            }
                        }

                        using (MemoryStream memoryStream = new MemoryStream())
                        {

                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=Transaction_" + curdate + "_" + curtime + ".xlsx");

                            pck.SaveAs(memoryStream);
                            memoryStream.WriteTo(Response.OutputStream);
                            Response.Flush();
                            Response.End();

                        }

                    }

                }
            }
        }
        //custom alert
        public void Alert1(Page page, string message)
        {
            // The message is JavaScript-encoded so quotes or line breaks in it cannot break the
            // string literal. The fixed key "ALPS" with the page type means only one such script
            // is registered per request.
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
       
        #endregion

        #region HeaderFooter Class
        /// <summary>
        /// An iTextSharp page-event helper meant to be attached to a writer. `OnOpenDocument` sets
        /// up the font, the content byte and a 50×50 template. Each `OnEndPage` writes "Page N of "
        /// followed by that empty template, plus the print time on the right. `OnCloseDocument`
        /// writes the total page count into the template, so it appears on every page. The open
        /// step has to run first, because the others use the fields it sets.
        /// </summary>
        public class TwoColumnHeaderFooter : PdfPageEventHelper
        {

            // PdfTemplate for Total Page count display 
            private PdfContentByte cb;
            private PdfTemplate template;
            private BaseFont bf = null;

            private string _Title;
            private string _HeaderLeft;
            private string _HeaderRight;
            private Font _HeaderFont;
            private Font _FooterFont;

            /// <summary>
            /// Print time is reset on open, so every page of one document shows the same time.
            /// </summary>
            DateTime PrintTime = DateTime.Now;

            #region Properties
            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }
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
            public Font HeaderFont
            {
                get { return _HeaderFont; }
                set { _HeaderFont = value; }
            }
            public Font FooterFont
            {
                get { return _FooterFont; }
                set { _FooterFont = value; }
            }
            #endregion
            public override void OnOpenDocument(PdfWriter writer, Document document)
            {
                try
                {
                    // If font or template creation throws, the exception is swallowed and the
                    // fields stay unset, while `OnEndPage` still uses them.
                    PrintTime = DateTime.Now;
                    bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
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

            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                int pageN = writer.PageNumber;
                String text = "Page " + pageN + " of ";
                // The width of the text at 8 pt is measured so that the template can be placed
                // right after "of ".
                float len = bf.GetWidthPoint(text, 8);

                Rectangle pageSize = document.PageSize;

                // Mid-grey fill for the footer text.
                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();
                // The same template object goes on every page, so the single write at close
                // updates them all.
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();

            }

            public override void OnCloseDocument(PdfWriter writer, Document document)
            {
                base.OnCloseDocument(writer, document);

                template.BeginText();
                template.SetFontAndSize(bf, 8);
                template.SetTextMatrix(0, 0);
                // After the last page is closed, `writer.PageNumber` is one past it; for example,
                // a 5-page document reads 6 here, and 5 is written.
                template.ShowText("" + (writer.PageNumber - 1));
                template.EndText();
            }
        }
        #endregion



        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        protected void btnDTTsearch_Click(object sender, EventArgs e)
        {
            // Narrows the transporter list to names matching the search text. The grid is hidden
            // so that old results are not shown beside a new selection.
            rpt.SearchTransporterNames1(DropDownDailyTransaction, txtDailyTransaction.Text);
            GVDailyTransaction.Visible = false;
        }
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            string url1 = HttpContext.Current.Request.Url.AbsoluteUri;
            // The last URL segment (the page name plus any query string) is stored so the details
            // page has a way back here.
            Session["backurl"] = url1.Split('/').Last();
            Response.Redirect("T_Details.aspx");
        }
    }
}
