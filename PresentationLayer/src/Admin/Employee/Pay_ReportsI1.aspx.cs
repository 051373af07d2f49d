/*
 * Code-behind for a payment report page where a signed-in user picks a transporter and a date
 * range, then views matching InvV rows in a paged grid or downloads them as a PDF or an Excel
 * file. Each button handler parses the two date boxes and the transporter dropdown and passes them
 * to rep.GetPaymentDetails, re-running that query on every postback instead of keeping results in
 * view state. The grid footer and the PDF both sum Permit_Fee, Surcharge_Fee and Amount over the
 * fetched list. Both downloads write the file straight to the response and end it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI.WebControls;
using System.Web.UI.DataVisualization.Charting;
using System.Xml.Serialization;
using OfficeOpenXml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PresentationLayer;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;


namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsI1 : System.Web.UI.Page
    {
        /// <summary>
        /// Shared helpers created fresh with each page instance: rpt searches transporter names,
        /// rep runs the payment query and reg fills the transporter dropdown.
        /// </summary>
        private PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        InvV rep = new InvV();
        Registration reg = new Registration();
        /// <summary>
        /// Runs on every request; Response.Redirect with one argument ends the response, so missing
        /// session values stop the page before any ToString call is reached.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            ARights arb = new ARights();
            string RCODE = string.Empty;
            string ERCODE = string.Empty;
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            RCODE = Session["RCODE"].ToString();
            // Looks up screen rights for the session RCODE; the result is only read for its MCode.
            ARights arl = arb.GetScreen_EMP_Reports(RCODE);

            if (arl != null)
            {
                string designcode = arl.MCode;
            }

            // Labels and the dropdown are filled only on the first load, so a postback keeps the
            // user's transporter selection.
            if (!Page.IsPostBack)
            {

                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                    Page.DataBind();
                    cmpVal.Validate();
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // Passes the transporter dropdown to reg.dynamicTransporters, which the search and
                // report handlers later read SelectedValue and SelectedItem from.
                reg.dynamicTransporters(DropDownTranspoterInvoice);
            }
        }

        /// <summary>
        /// Shows the report in the grid; a null list hides the grid and alerts, while an empty
        /// non-null list binds an empty grid.
        /// </summary>
        protected void BtnRunInvoice_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // Bad date text or an empty dropdown value throws from Parse here and is logged by
                // the catch with a generic message.
                try
                {
                    List<InvV> objReportList = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), DateTime.Parse(invoicetxtDateTo.Text), long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    if (objReportList != null)
                    {
                        GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), DateTime.Parse(invoicetxtDateTo.Text), long.Parse(DropDownTranspoterInvoice.SelectedValue));
                        GridViewInvoice.DataBind();
                        GridViewInvoice.Visible = true;
                    }
                    else
                    {
                        GridViewInvoice.Visible = false;
                        Alert1(Page, "No records are found");
                    }
                }
                catch (Exception e1)
                {
                    System.Diagnostics.Trace.TraceError(e1.ToString());
                    Response.Write("An error occurred while processing the request.");
                }
            }
        }

        protected void GridViewInvoice_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging has no cached data, so the query is rerun with whatever the date boxes and
            // dropdown hold now.
            GridViewInvoice.PageIndex = e.NewPageIndex;
            GridViewInvoice.DataSource = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), DateTime.Parse(invoicetxtDateTo.Text), long.Parse(DropDownTranspoterInvoice.SelectedValue));
            GridViewInvoice.DataBind();
        }

        /// <summary>
        /// Called once per grid row; it refetches the full list each time and writes totals only
        /// when the row is the footer.
        /// </summary>
        protected void GridViewInvoice_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            List<InvV> objReportList = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), DateTime.Parse(invoicetxtDateTo.Text), long.Parse(DropDownTranspoterInvoice.SelectedValue));
            if (objReportList != null)
            {
                // Totals cover the whole fetched list, not just the current page; for example
                // Permit_Fee values 100.5 and 200 make IC 300.5, shown as 300.50.
                decimal IC = objReportList.Sum(a => a.Permit_Fee);
                decimal IF = objReportList.Sum(a => a.Surcharge_Fee);
                decimal TOT = objReportList.Sum(a => a.Amount);

                // Footer cells 5, 6 and 7 receive the fee, surcharge and amount totals, so the
                // grid's column order must keep those three fields in those positions.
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
                    e.Row.Cells[5].Text = string.Format("{0:N2}", decimal.Parse(IC.ToString()));
                    e.Row.Cells[6].Text = string.Format("{0:N2}", decimal.Parse(IF.ToString()));
                    e.Row.Cells[7].Text = string.Format("{0:N2}", decimal.Parse(TOT.ToString()));
                }
            }
        }

        /// <summary>
        /// Sends the report as a PDF, or alerts when the query returns null.
        /// </summary>
        protected void btnDonloadinvoice_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    List<InvV> objReportList = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), DateTime.Parse(invoicetxtDateTo.Text), long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    if (objReportList == null)
                    {
                        Alert1(Page, "No records are found");
                    }
                    else
                    {
                        DownloadPDF<InvV>(objReportList);
                    }

                }
                catch (Exception e1)
                {
                    System.Diagnostics.Trace.TraceError(e1.ToString());
                    Response.Write("An error occurred while processing the request.");
                }
            }
        }

        //PDF 
        public void DownloadPDF<T>(List<T> items)
        {
            PropertyInfo[] PropertyInfos = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            decimal InvCost = items.Cast<InvV>().Sum(a => a.Permit_Fee);
            decimal violations = items.Cast<InvV>().Sum(a => a.Surcharge_Fee);
            decimal Amount = items.Cast<InvV>().Sum(a => a.Amount);

            // A4 rotated to landscape, with margins of 1, 1, 5 and 1 points for left, right, top
            // and bottom.
            Document pdfDoc = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);
            // The writer streams straight into the HTTP response, so nothing else may be written
            // to the response before Close.
            PdfWriter pw = PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
            pdfDoc.Open();

            int ColCount = PropertyInfos.Count();
            iTextSharp.text.Image coarm = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            coarm.ScalePercent(50f);

            //creating table
            PdfPTable table = new PdfPTable(ColCount);
            table.WidthPercentage = 100f;


            PdfPCell COARMcell01 = new PdfPCell(coarm);
            COARMcell01.Colspan = ColCount;//for merging header
            COARMcell01.BorderWidth = 0f;
            COARMcell01.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right


            //SetWidths
            float[] width = new float[ColCount];
            // Relative column widths: column 0 gets 5, 2 gets 15, 5 gets 8, 8 gets 12, all others
            // 10; with nine properties that is 5,10,15,10,10,8,10,10,12.
            for (int i = 0; i < ColCount; i++)
            {
                if (i == 0)
                {
                    width[i] = 5f;
                }
                else if (i == 2)
                {
                    width[i] = 15f;
                }
                else if (i == 8)
                {
                    width[i] = 12f;
                }
                else if (i == 5)
                {
                    width[i] = 8f;

                }

                else
                {
                    width[i] = 10f;
                }

            }
            // The array length equals ColCount, matching the table's column count that SetWidths
            // requires.
            table.SetWidths(width);

            //Styling
            PdfPCell cell01 = new PdfPCell(new Phrase("THE UNITED REPUBLIC OF TANZANIA \n MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION \n"));
            cell01.Colspan = ColCount;//for merging header
            cell01.Phrase.Font.Size = 12;
            cell01.Phrase.Font.SetStyle(Font.BOLD);
            cell01.BorderWidth = 0f;
            cell01.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            table.AddCell(cell01);

            //Add Image
            table.AddCell(COARMcell01);
            DateTime FromDate = Convert.ToDateTime(invoicetxtDateFrom.Text);
            DateTime ToDate = Convert.ToDateTime(invoicetxtDateTo.Text);

            // The subtitle names the selected transporter and both dates in day/full month/year
            // form.
            PdfPCell cell02 = new PdfPCell(new Phrase("\n\n Invoice Details \n\n Transporter Name: " + DropDownTranspoterInvoice.SelectedItem.Text + ",     From  " + FromDate.ToString("dd/MMMM/yyyy") +"  To  "+ ToDate.ToString("dd/MMMM/yyyy")+ " \n\n"));
            cell02.Colspan = ColCount;//for merging header
            cell02.Phrase.Font.Size = 12;
            cell02.Phrase.Font.SetStyle(Font.BOLD);
            cell02.BorderWidth = 0f;
            cell02.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            table.AddCell(cell02);

            //Add Header
            foreach (var prop in PropertyInfos)
            {
                // Header text comes from each property's DisplayName attribute, in reflection
                // property order.
                PdfPCell cell1 = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                cell1.Phrase.Font.Size = 10;
                cell1.Phrase.Font.SetStyle(Font.BOLD);
                cell1.HorizontalAlignment = 1;
                table.AddCell(cell1);
            }

            // Add Records

            int k = 1;
            foreach (T record in items)
            {
                object[] objectArray = new object[PropertyInfos.Length];
                for (int j = 0; j < PropertyInfos.Length; j++)
                {
                    // The property named Transporter_ID gets no cell; every other property adds
                    // one cell per record.
                    if (PropertyInfos[j].Name != "Transporter_ID")
                    {
                        objectArray[j] = PropertyInfos[j].GetValue(record, null);

                        if (PropertyInfos[j].Name == "SNO")
                        {
                            // SNO is replaced by a running counter starting at 1, so numbering
                            // follows list order rather than stored values.
                            objectArray[j] = k++;
                        }

                        PdfPCell cell2;
                        if (objectArray[j] == null)
                        {
                            cell2 = new PdfPCell(new Phrase(""));
                        }
                        else
                        {
                            // Cell text has HTML non-breaking spaces and br tags turned into plain
                            // spaces and new lines.
                            cell2 = new PdfPCell(new Phrase(objectArray[j].ToString().Replace("&nbsp;", " ").Replace("<br>", Environment.NewLine)));
                        }
                        cell2.Phrase.Font.Size = 10;
                        // Right alignment depends on the property index j, not on the position of
                        // the cell in the row.
                        if (j == 5 || j == 6 || j == 7)
                        {
                            cell2.HorizontalAlignment = 2;
                        }
                        else
                        {
                            cell2.HorizontalAlignment = 0;
                        }

                        table.AddCell(cell2);
                    }
                }
            }

            // Totals row: a blank cell spanning four columns, the TOTAL label, then the three
            // sums.
            PdfPCell cellNull = new PdfPCell(new Phrase(""));
            cellNull.Colspan =4;
            table.AddCell(cellNull);

            PdfPCell cellTotal = new PdfPCell(new Phrase("TOTAL"));
            cellTotal.Phrase.Font.Size = 10f;
            cellTotal.Phrase.Font.SetStyle(Font.BOLD);
            table.AddCell(cellTotal);

            // {0:C} formats with the server's current culture currency symbol.
            PdfPCell cellIC = new PdfPCell(new Phrase(String.Format("{0:C}", InvCost)));
            cellIC.Phrase.Font.Size = 10f;
            cellIC.Phrase.Font.SetStyle(Font.BOLD);
            cellIC.HorizontalAlignment = 2;
            table.AddCell(cellIC);

            PdfPCell cellFE = new PdfPCell(new Phrase(String.Format("{0:C}", violations)));
            cellFE.Phrase.Font.Size = 10f;
            cellFE.Phrase.Font.SetStyle(Font.BOLD);
            cellFE.HorizontalAlignment = 2;
            table.AddCell(cellFE);

            // Amount uses N2 plus a trailing "/="; 1234.5 becomes "1,234.50/=" under a culture
            // with comma grouping.
            PdfPCell cellINA = new PdfPCell(new Phrase(String.Format("{0:N2}/=", Amount)));
            cellINA.Phrase.Font.Size = 10f;
            cellINA.Phrase.Font.SetStyle(Font.BOLD);
            cellINA.HorizontalAlignment = 2;
            table.AddCell(cellINA);


            PdfPCell cellInS = new PdfPCell(new Phrase(String.Format("" )));
            cellInS.Colspan = 9;
            table.AddCell(cellInS);

            pdfDoc.Add(table);
            // Closing the document flushes the PDF bytes to the response stream before headers and
            // End.
            pdfDoc.Close();
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename= Daily_InvoiceReport.pdf");


            // Response.End stops the request here, so the caller's code after DownloadPDF does not
            // run.
            Response.End();
        }

        /// <summary>
        /// Writes one worksheet with DisplayName headers in row 1 and one row per record from row
        /// 2, every property included.
        /// </summary>
        public void DownloadExcel<T>(List<T> items)
        {

            PropertyInfo[] PropertyInfos = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                DateTime currentdate = System.DateTime.Now;
                string date = currentdate.ToString("dd/MM/yyyy");
                // The file name uses the current date and a 12-hour time with no AM/PM marker.
                string time = System.DateTime.Now.ToString("hh:mm:ss");

                ExcelPackage excel = new ExcelPackage();
                var workSheet = excel.Workbook.Worksheets.Add("InvoiceReport");
                int ColCount = PropertyInfos.Count();
                int i = 1;
                //Adding headers
                foreach (var prop in PropertyInfos)
                {

                    PdfPCell cell1 = new PdfPCell(new Phrase(GetAttributeDisplayName(prop)));
                    workSheet.Cells[1, i].Value =
                     GetAttributeDisplayName(prop);
                    i++;

                }


                //Adding records

                int j = 1;
                int k = 1;
                // j counts records, so record n lands in worksheet row n+1; columns are one-based,
                // hence i1 + 1.
                foreach (T record in items)
                {
                    object[] objectArray = new object[PropertyInfos.Length];
                    for (int i1 = 0; i1 < PropertyInfos.Length; i1++)
                    {
                        objectArray[i1] = PropertyInfos[i1].GetValue(record, null);

                        if (PropertyInfos[i1].Name == "SNO")
                        {
                            // SNO is renumbered from 1 here too, independent of the PDF counter.
                            objectArray[i1] = k++;
                        }
                        if (objectArray[i1] == null)
                        {

                            workSheet.Cells[j + 1, i1 + 1].Value = objectArray[i1];

                        }
                        else
                        {

                            workSheet.Cells[j + 1, i1 + 1].Value =
                                objectArray[i1];

                        }

                    }
                    j++;
                }
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + date + "_" + time + ".xlsx");
                // The package is saved into the memory stream first, then copied to the response
                // and the request is ended.
                excel.SaveAs(stream);
                stream.WriteTo(Response.OutputStream);
                Response.Flush();
                Response.End();
            }
        }

        /// <summary>
        /// Returns the first DisplayNameAttribute, inherited ones included, or null when the
        /// property has none.
        /// </summary>
        private string GetAttributeDisplayName(PropertyInfo property)
        {
            object[] atts = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (atts.Length == 0)
            {
                return null;
            }
            else
            {
                return (atts[0] as DisplayNameAttribute).DisplayName;
            }

        }
        /// <summary>
        /// Sends the report as an Excel file, or alerts when the query returns null.
        /// </summary>
        protected void btnIExcel_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    List<InvV> objReportList = rep.GetPaymentDetails(DateTime.Parse(invoicetxtDateFrom.Text), DateTime.Parse(invoicetxtDateTo.Text), long.Parse(DropDownTranspoterInvoice.SelectedValue));
                    if (objReportList == null)
                    {
                        Alert1(Page, "No records are found");
                    }
                    else
                    {
                        DownloadExcel<InvV>(objReportList);
                    }

                }
                catch (Exception e1)
                {
                    System.Diagnostics.Trace.TraceError(e1.ToString());
                    Response.Write("An error occurred while processing the request.");
                }
            }
        }

        /// <summary>
        /// Registers a client alert under the fixed key "ALPS"; the framework keeps only one script
        /// per type and key, so a second call in the same request adds no alert.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {

            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Filters the transporter dropdown by the search text and hides the grid so results for
        /// the earlier list are not left on screen.
        /// </summary>
        protected void btnIPTsearch_Click(object sender, System.EventArgs e)
        {
            rpt.SearchTransporterNames1(DropDownTranspoterInvoice, SearchTransporterInvoice.Text);
            GridViewInvoice.Visible = false;
        }
        /// <summary>
        /// Typed access to the master page, used in Page_Load to set lbl_User.
        /// </summary>
        public new Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            string urlpage = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            // Stores the last URL segment, such as "Pay_ReportsI1.aspx" plus any query string, so
            // the details page can return here.
            Session["backurl"] = urlpage.Split('/').Last();
            Response.Redirect("T_Details.aspx");
        }
    }
}
