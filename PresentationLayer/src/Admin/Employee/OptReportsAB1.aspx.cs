/*
 * Builds an employee report page that lists abnormal-load payment records for one transporter
 * between two dates, shown in a paged grid or sent as a PDF or Excel download. Page_Load checks
 * the session role against report rights and, on first load, fills the transporter drop-down. Each
 * action re-reads the two date boxes and the selected transporter and calls GetPaymentDetails
 * again, so the results are not kept between postbacks. The PDF and Excel writers turn the record
 * type's public properties into columns by reflection, using DisplayName attributes as headers.
 * TwoColumnHeaderFooter is a separate iTextSharp page-event helper that writes a "Page X of Y" and
 * print-time footer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using PresentationLayer;
namespace PresentationLayer.Admin.Employee
{
    public partial class OptReportsAB1 : System.Web.UI.Page
    {
        /// <summary>
        /// Helper used by the search button to refill the transporter drop-down with names matching
        /// the typed text.
        /// </summary>
        private PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        /// <summary>
        /// Record source for every action on the page; GetPaymentDetails returns null when there is
        /// nothing to show.
        /// </summary>
        private BusinessLayer.BusinessEntities.Transporter.ABV rep = new BusinessLayer.BusinessEntities.Transporter.ABV();
        private BusinessLayer.BusinessEntities.Transporter.Registration reg = new BusinessLayer.BusinessEntities.Transporter.Registration();

        /// <summary>
        /// A missing RCODE session value sends the user to the login page; a role without report
        /// rights (a null result from GetScreen_EMP_Reports) goes to the dashboard instead.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.ARights Ar = new BusinessLayer.BusinessEntities.Admin.ARights();
            string RoleCode = string.Empty; string URL = string.Empty;
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            RoleCode = Session["RCODE"].ToString();
            var canSee = Ar.GetScreen_EMP_Reports(RoleCode);
            if (canSee != null) { var mName = canSee.MCode; } else { Response.Redirect("Dashboard.aspx"); }
            {
                // Setup runs only on the first request, so postbacks keep the user's drop-down
                // selection and typed dates.
                if (!Page.IsPostBack)
                {
                    if (Session["Designation"] == null)
                    {
                        Response.Redirect("~/Default.aspx");
                    }
                    lbldesi.Text = Session["Designation"].ToString() + " - ";
                    Master.lbl_User = Session["EFullName"].ToString();
                    Page.DataBind();
                    // Runs the date compare check once during the initial load.
                    cmpVal.Validate();
                    // Fills the transporter list whose selected value is later parsed as the long
                    // id for the queries.
                    reg.dynamicTransporters(DrpAbnormalLoad);
                }
            }
        }

        protected void btnRunPermit_Click(object sender, EventArgs e)
        {
            // Page.IsValid reflects the date validators, so unparsable or out-of-order dates never
            // reach DateTime.Parse here.
            if (Page.IsValid)
            {
                try
                {
                    lblALP.Text = " ";

                    List<BusinessLayer.BusinessEntities.Transporter.ABV> rt = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));

                    // A null list is treated as no records: the grid is hidden and a browser alert
                    // is shown.
                    if (rt != null)
                    {
                        gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));
                        gvALPermit.DataBind();
                        gvALPermit.Visible = true;
                    }
                    else
                    {
                        gvALPermit.Visible = false;
                        Alert1(this.Page, "No records are found");
                    }
                }
                catch (Exception exp)
                {
                    Response.Write(exp.ToString());
                }
            }
        }

        /// <summary>
        /// The grid has no stored data source, so each page change queries again with the current
        /// form values before binding the new page index.
        /// </summary>
        protected void gvALPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvALPermit.PageIndex = e.NewPageIndex;
            gvALPermit.DataSource = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));
            gvALPermit.DataBind();
        }

        /// <summary>
        /// Typed access to the master page so lbl_User can be set without casting at each use.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        /// <summary>
        /// Writes a landscape A4 PDF straight into the response and ends the request, so nothing
        /// else from the page follows the file.
        /// </summary>
        public void DownloadPDF<T>(List<T> items)
        {

            var properties = typeof(T).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 1, 1, 5f, 1);

            iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);

            document.Open();

            // Transporter_ID is left out of the PDF, so a type with six public properties gives
            // five columns.
            int tableColRows = properties.Count(p => p.Name != "Transporter_ID");

            iTextSharp.text.pdf.PdfPTable Table = new iTextSharp.text.pdf.PdfPTable(tableColRows);

            Table.WidthPercentage = 100;

            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            image.ScalePercent(50f, 50f);

            iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell(image);
            cell.Colspan = tableColRows;

            cell.BorderWidth = 0;
            cell.HorizontalAlignment = 1;

            // Every column gets the same relative width of 20, so the columns share the page width
            // equally.
            float[] dw = new float[tableColRows];

            for (int i = 0; i < tableColRows; i++)
            {
                dw[i] = 20f;
            }

            Table.SetWidths(dw);

            // The title cell is added before the logo cell, so the title text appears above the
            // image.
            iTextSharp.text.pdf.PdfPCell cell2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("EXAMPLIA STATE \n ROADS AGENCY \n"));

            cell2.Colspan = tableColRows;
            cell2.Phrase.Font.Size = 12;
            cell2.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell2.BorderWidth = 0;
            cell2.HorizontalAlignment = 1;
            Table.AddCell(cell2);




            Table.AddCell(cell);
            // The report caption repeats the selected transporter name and both dates, formatted
            // with the full month name.
            iTextSharp.text.pdf.PdfPCell cell3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n\n Abnormal Load Report \n\n Transporter Name: " + DrpAbnormalLoad.SelectedItem.Text + ",     From  " + Convert.ToDateTime(ALPTextBox1.Text).ToString("dd/MMMM/yyyy") + "  To  " + Convert.ToDateTime(ALPTextBox2.Text).ToString("dd/MMMM/yyyy") + " \n\n"));
            cell3.Colspan = tableColRows;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell3.BorderWidth = 0;
            cell3.HorizontalAlignment = 1;
            Table.AddCell(cell3);

            // Header cells follow reflection order and skip Transporter_ID, matching the order
            // used for the data cells below.
            foreach (var prop in properties)
            {
                if (prop.Name == "Transporter_ID")
                    continue;
                iTextSharp.text.pdf.PdfPCell cell21 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(GetAttributeDisplayName(prop)));
                cell21.Phrase.Font.Size = 10;
                cell21.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);

                cell21.HorizontalAlignment = 1;
                Table.AddCell(cell21);
            }

            // count numbers the rows from 1 and replaces any SNO property value, so the serial
            // column is always 1, 2, 3 in output order.
            int count = 1;
            foreach (var item in items)
            {
                object[] values = new object[properties.Length];

                for (int i = 0; i < properties.Length; i++)
                {
                    if (Convert.ToString(properties[i].Name) != "Transporter_ID")
                    {
                        values[i] = properties[i].GetValue(item, null);
                        if (properties[i].Name == "SNO")
                        {
                            values[i] = count;
                            count++;
                        }

                        iTextSharp.text.pdf.PdfPCell cell20;

                        if (values[i] == null)
                        {
                            cell20 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                        }
                        else
                        {
                            // HTML spaces and line breaks left in the stored text are turned into
                            // a plain space and a newline for the PDF.
                            cell20 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(values[i].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                        }

                        cell20.Phrase.Font.Size = 10;

                        Table.AddCell(cell20);
                    }
                }
            }

                    // Adds a blank cell spanning three columns after the data rows.
                    iTextSharp.text.pdf.PdfPCell cellFSpace = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                    cellFSpace.Colspan = 3;
                    Table.AddCell(cellFSpace);

                    document.Add(Table);
                    document.Close();


                    Response.ContentType = "application/pdf";

                    Response.AddHeader("content-disposition", "attachment; filename= Abnormal_LoadReport.pdf");

                    Response.End();
        }

        /// <summary>
        /// Builds an .xlsx with EPPlus and streams it as a download; unlike the PDF, every public
        /// property becomes a column, Transporter_ID included.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {
            var properties = typeof(T).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            string dateIn;
            // hh gives a 12-hour clock, so the time in the file name carries no AM/PM marker.
            string timeIn = DateTime.Now.ToString("hh:mm:ss");
            DateTime dateFormat = DateTime.Now;
            dateIn = dateFormat.ToString("dd/MM/yyyy");

            OfficeOpenXml.ExcelPackage excelApp = new OfficeOpenXml.ExcelPackage();

            var workSheet = excelApp.Workbook.Worksheets.Add("AbnormalLoad");

            int tableColRows = properties.Count();

            // Row 1 holds the headers; a property with no DisplayName attribute gets a null header
            // value.
            int headerCol = 1;
            foreach (var prop in properties)
            {
                var cell21 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(GetAttributeDisplayName(prop)));
                workSheet.Cells[1, headerCol].Value = GetAttributeDisplayName(prop);
                headerCol++;
            }

            int count = 1;

            // Data starts on row 2 because each record is written to rowCount + 1 before rowCount
            // is advanced.
            int rowCount = 1;
            foreach (var item in items)
            {
                object[] values = new object[properties.Length];

                for (int i = 0; i < properties.Length; i++)
                {
                    values[i] = properties[i].GetValue(item, null);
                    // As in the PDF, SNO is replaced by a running number starting at 1.
                    if (properties[i].Name == "SNO")
                    {
                        values[i] = count;
                        count++;
                    }

                    if (values[i] == null)
                    {
                        workSheet.Cells[rowCount + 1, i + 1].Value = values[i];
                    }
                    else
                    {
                        workSheet.Cells[rowCount + 1, i + 1].Value = values[i];
                    }
                }
                rowCount++;
            }

            // The workbook is saved to memory first and then copied to the response; the finally
            // block disposes the stream even when Response.End stops the request.
            MemoryStream mem = new MemoryStream();

            try
            {
                Response.ContentType = "application/vnd.ms-excel";

                Response.AddHeader("content-disposition", "attachment;  filename=AbnormalLoad_" + dateIn + "_" + timeIn + ".xlsx");
                excelApp.SaveAs(mem);

                mem.WriteTo(Response.OutputStream);


                Response.Flush();
                Response.End();
            }
            finally
            {
                if (mem != null)
                    mem.Dispose();
            }
        }

        /// <summary>
        /// Reads the first DisplayNameAttribute on the property, inherited ones included, and
        /// returns null when there is none.
        /// </summary>
        string GetAttributeDisplayName(System.Reflection.PropertyInfo property)
        {
            object[] atts = property.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
            if (atts.Length == 0)
                return null;
            return (atts[0] as System.ComponentModel.DisplayNameAttribute).DisplayName;
        }

        #region Pdf Header/Footer

        /// <summary>
        /// Page-event helper that writes a grey footer on each page, with "Page X of " on the left
        /// and the print time on the right. The total page count goes into a shared template that
        /// is only filled in once the document closes.
        /// </summary>
        public class TwoColumnHeaderFooter : iTextSharp.text.pdf.PdfPageEventHelper
        {
            private DateTime PrintTime = DateTime.Now;
            private iTextSharp.text.pdf.PdfContentByte cb;
            private iTextSharp.text.pdf.PdfTemplate template;
            private iTextSharp.text.pdf.BaseFont bf = null;
            private string _Title;
            private string _HeaderLeft;
            private string _HeaderRight;
            private iTextSharp.text.Font _HeaderFont;

            private iTextSharp.text.Font _FooterFont;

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
            public iTextSharp.text.Font HeaderFont
            {
                get { return _HeaderFont; }
                set { _HeaderFont = value; }
            }

            public iTextSharp.text.Font FooterFont
            {
                get { return _FooterFont; }
                set { _FooterFont = value; }
            }
            /// <summary>
            /// Records the print time, creates the Helvetica base font and makes the 50 by 50
            /// template that will later hold the page total.
            /// </summary>
            public override void OnOpenDocument(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
            {
                try
                {
                    // keep track of time
                    PrintTime = System.DateTime.Now;
                    bf = iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, false);
                    cb = writer.DirectContent;
                    template = cb.CreateTemplate(50, 50);
                }
                catch (iTextSharp.text.DocumentException)
                {
                }
                catch (System.IO.IOException)
                {
                }
            }
            /// <summary>
            /// Measures the width of the "Page X of " text so the total-pages template can be
            /// placed right after it, 40 points from the left and 30 from the bottom.
            /// </summary>
            public override void OnEndPage(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
            {
                int i;
                base.OnEndPage(writer, document);
                i = writer.PageNumber;
                string text = "Page " + i + " of ";

                float len = bf.GetWidthPoint(text, 8);

                iTextSharp.text.Rectangle pageSize = document.PageSize;

                cb.SetRgbColorFill(100, 100, 100);

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.SetTextMatrix(pageSize.GetLeft(40), pageSize.GetBottom(30));
                cb.ShowText(text);
                cb.EndText();
                cb.AddTemplate(template, pageSize.GetLeft(40) + len, pageSize.GetBottom(30));

                cb.BeginText();
                cb.SetFontAndSize(bf, 8);
                cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_RIGHT, "Printed On " + PrintTime.ToString(), pageSize.GetRight(40), pageSize.GetBottom(30), 0);
                cb.EndText();

            }
            /// <summary>
            /// The page number has already moved past the last page when the document closes, so
            /// subtracting one gives the total: a three-page report reads 4 here and writes 3 into
            /// the template on every page.
            /// </summary>
            public override void OnCloseDocument(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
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

        /// <summary>
        /// Same query as the grid; when records exist, DownloadPDF takes over the response.
        /// </summary>
        protected void tntDownloadPermit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    lblALP.Text = " ";

                    List<BusinessLayer.BusinessEntities.Transporter.ABV> rt = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));

                    if (rt != null)
                    {
                        DownloadPDF(rt);
                    }
                    else
                    {
                        Alert1(this.Page, "No records are found");
                    }
                }
                catch (Exception exp)
                {
                    Response.Write(exp.ToString());
                }
            }
        }

        /// <summary>
        /// Same query again; a non-null result goes straight to the Excel writer.
        /// </summary>
        protected void btnAExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    lblALP.Text = " ";

                    List<BusinessLayer.BusinessEntities.Transporter.ABV> rt = rep.GetPaymentDetails(DateTime.Parse(ALPTextBox1.Text), DateTime.Parse(ALPTextBox2.Text), long.Parse(DrpAbnormalLoad.SelectedValue));

                    if (rt == null)
                    {
                        Alert1(this.Page, "No records are found");
                    }
                    else
                    {
                        DownloadExcel(rt);
                    }
                }
                catch (Exception exp)
                {
                    Response.Write(exp.ToString());
                }
            }
        }

        protected void GVDailyTransaction_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        /// <summary>
        /// Narrows the transporter drop-down by the search text and hides the grid, so results for
        /// a previous transporter are not left on screen.
        /// </summary>
        protected void btnALPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames1(DrpAbnormalLoad, txtAbnormalLoad.Text);
            gvALPermit.Visible = false;
        }

        /// <summary>
        /// Shows a browser alert after the page loads; every call uses the key "ALPS", so repeated
        /// calls in one request register a single script.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string Display = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", Display, true);

        }

        /// <summary>
        /// Saves the last URL segment as the back link before redirecting; for
        /// ".../Employee/OptReportsAB1.aspx" it stores "OptReportsAB1.aspx", and any query string
        /// stays attached.
        /// </summary>
        protected void lnkViewOTdetails_Click(object sender, EventArgs e)
        {
            string url = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            string[] strs = url.Split('/');
            string lastString = strs.Last();
            Session["backurl"] = lastString;
            Response.Redirect("T_Details.aspx");
        }
               
    }
}
