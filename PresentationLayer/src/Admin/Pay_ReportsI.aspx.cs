/*
 * Lists invoice rows for a transporter over a range of days, in a paged grid with footer totals
 * for permit fee, surcharge and amount, and exports them as a landscape PDF or an Excel file. The
 * run and export buttons check the date range and the "Not Exist" dropdown value before calling
 * rpt.GenerateInvoice. That query is run again by each grid event, each export and each footer
 * sum, using the current textbox and dropdown values. Both downloads are refused while the query
 * has rows but the grid is empty. The PDF is built from the bound grid, while the Excel file takes
 * only its header text from the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PresentationLayer.Admin
{
    public partial class Pay_ReportsI : System.Web.UI.Page
    {
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();
        /// <summary>
        /// Without an AID session value the user is redirected. Otherwise the transporter dropdown
        /// is filled only on the first request, so a postback does not rebuild it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            else if (!this.Page.IsPostBack)
            {
                rpt.getTransporterNames(DropDownTranspoterInvoice);               
            }

        }

        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }

        /// <summary>
        /// The checks run in order and the first failure clears the grid: Date To after today, then
        /// Date From after Date To, then the "Not Exist" dropdown entry.
        /// </summary>
        protected void BtnRunInvoice_Click(object sender, EventArgs e)
        {
            DateTime localDate = DateTime.Now;
            // Formatting now as MM/dd/yyyy and parsing it back drops the time of day, so a Date To
            // of today passes and only later dates are rejected. Unparseable text makes
            // Convert.ToDateTime throw FormatException.
            String thisday = localDate.ToString("MM/dd/yyyy");

            if (Convert.ToDateTime(invoicetxtDateTo.Text) > Convert.ToDateTime(thisday))
            {
                lbldateValidation.Text = "\"Date To\" should be less or equal to current date!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (Convert.ToDateTime(invoicetxtDateFrom.Text) > Convert.ToDateTime(invoicetxtDateTo.Text))
            {
                lbldateValidation.Text = "\"Date From\" should be less or equal to date to!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
                lbldateValidation.Text = "Transporter name does not exist";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else
            {
                lbldateValidation.Text = " ";

                GridViewInvoice.DataSource = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString());
                GridViewInvoice.DataBind();
            }
        }
        /// <summary>
        /// Nothing is cached between postbacks, so a page change runs the query again and rebinds
        /// after setting PageIndex.
        /// </summary>
        protected void GridViewInvoice_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridViewInvoice.PageIndex = e.NewPageIndex;
            GridViewInvoice.DataSource = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString());
            GridViewInvoice.DataBind();
        }

        /// <summary>
        /// This runs for every row, including the header and footer. Each of the three sums runs
        /// GenerateInvoice again and totals the whole result, so the footer shows totals across all
        /// pages. Field&lt;long&gt; and Field&lt;decimal&gt; require Int64 and Decimal columns, and
        /// they throw InvalidCastException on another type or on a null value.
        /// </summary>
        protected void GridViewInvoice_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int Totalrows;
            if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
            }
            else
            {
                Totalrows = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].Rows.Count;
            }


            long nTotal = (from DataRow c in rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].AsEnumerable()
                           select new { permit_fee = c.Field<long>("permit_fee") }).Sum(m => m.permit_fee);


            decimal pTotal = (from DataRow c in rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].AsEnumerable()
                              select new { surcharge_fee = c.Field<decimal>("surcharge_fee") }).Sum(m => m.surcharge_fee);

            long aTotal = (from DataRow c in rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].AsEnumerable()
                           select new { amount = c.Field<long>("amount") }).Sum(m => m.amount);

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

                // C formats the value as currency in the current culture. The long totals are
                // turned into decimals by going through ToString and decimal.Parse.
                e.Row.Cells[5].Text = String.Format("{0:C}", decimal.Parse(nTotal.ToString()));
                e.Row.Cells[6].Text = String.Format("{0:C}", decimal.Parse(pTotal.ToString()));
                // The amount column uses N plus a "/=" suffix instead of currency, so 1500 becomes
                // "1,500.00/=".
                e.Row.Cells[7].Text = String.Format("{0:N}/=", decimal.Parse(aTotal.ToString()));
            }

        }

        /// <summary>
        /// Clears the message first, then applies the Run Report checks. It also asks the user to
        /// run the report when the query has rows but the grid is empty, because the grid is passed
        /// to the PDF builder.
        /// </summary>
        protected void btnDonloadinvoice_Click(object sender, EventArgs e)
        {
            lbldateValidation.Text = " ";
            DateTime localDate = DateTime.Now;
            String thisday = localDate.ToString("MM/dd/yyyy");

            if (Convert.ToDateTime(invoicetxtDateTo.Text) > Convert.ToDateTime(thisday))
            {
                lbldateValidation.Text = "\"Date To\" should be less or equal to current date!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (Convert.ToDateTime(invoicetxtDateFrom.Text) > Convert.ToDateTime(invoicetxtDateTo.Text))
            {
                lbldateValidation.Text = "\"Date From\" should be less or equal to date to!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
                lbldateValidation.Text = "No data exists";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewInvoice.Rows.Count == 0)
            {
                lbldateValidation.Text = "Click Run Report then Download";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else
            {


                // Rotate turns A4 into landscape to fit the wider invoice table. Margins are 16,
                // 16, 30 and 20 points.
                Document document = new Document(PageSize.A4.Rotate(), 16, 16, 30, 20);
                PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);

                document.Open();
                try
                {
                    document.Add(rpt.DownloaadInvoice(rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()), GridViewInvoice,invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice));
                    document.Close();
                }
                catch (Exception ex)
                {
                    // Only a short message is written into the response body, and the PDF content
                    // type is still set in finally.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    // Closing inside its own try keeps a second failure from escaping the catch
                    // block. ClearContent then drops any PDF bytes still buffered, so only the
                    // message is sent.
                    if (document.IsOpen())
                    {
                        try { document.Close(); } catch (Exception) { }
                    }
                    Response.ClearContent();
                    Response.Write("The invoice could not be generated.");
                }

                finally
                {
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Daily_Invoice.pdf");
                    // Response.End stops the page lifecycle so the page's HTML is not added after
                    // the file.
                    Response.End();

                }
            }
        }

        /// <summary>
        /// Applies the same checks as the PDF download. The sheet is filled from the DataSet's
        /// typed values, so numbers reach Excel as values rather than as rendered text, and grid
        /// paging does not limit the rows.
        /// </summary>
        protected void btnIExcel_Click(object sender, EventArgs e)
        {

            lbldateValidation.Text = " ";
            DateTime localDate = DateTime.Now;
            String thisday = localDate.ToString("MM/dd/yyyy");

            if (Convert.ToDateTime(invoicetxtDateTo.Text) > Convert.ToDateTime(thisday))
            {
                lbldateValidation.Text = "\"Date To\" should be less or equal to current date!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (Convert.ToDateTime(invoicetxtDateFrom.Text) > Convert.ToDateTime(invoicetxtDateTo.Text))
            {
                lbldateValidation.Text = "\"Date From\" should be less or equal to date to!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }

            else if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
                lbldateValidation.Text = "No data exists";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }

            else if (rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewInvoice.Rows.Count == 0)
            {
                lbldateValidation.Text = "Click Run Report then Download";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else
            {
                try
                {

                }
                finally
                {
                    DateTime data = DateTime.Now;
                    String TheDay = data.ToString("dd/MM/yyyy");
                    String theTime = DateTime.Now.ToString("hh:mm:ss");

                    DataSet ds = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString());

                    OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage();
                    var workSheet = excel.Workbook.Worksheets.Add("InvoicePaymentReport");
                    int totalCols = ds.Tables[0].Columns.Count;
                    int totalRows = ds.Tables[0].Rows.Count;
                    GridViewRow headerRow1 = GridViewInvoice.HeaderRow;
                    // HeaderRow is null when the grid has no bound data, and the header row is
                    // then left empty. Otherwise the grid's header cells are read by the table's
                    // column index, so the grid needs at least as many columns as the table.
                    for (int i = 1; headerRow1 != null && i <= totalCols; i++)
                    {
                        workSheet.Cells[1, i].Value = headerRow1.Cells[i - 1].Text.Replace("<br />", " ");
                    }

                    // GridView code to generateExcel file
                    for (int i = 1; i <= totalRows; i++)
                    {
                        for (int j = 1; j <= totalCols; j++)
                        {
                            // Row 1 holds the headers, so table row i - 1 goes to sheet row i + 1.
                            // EPPlus indexes are 1-based and DataTable indexes are 0-based.
                            workSheet.Cells[i + 1, j].Value = ds.Tables[0].Rows[i - 1][j - 1];

                        }
                    }

                    // The workbook is built in memory, then copied to the response, flushed and
                    // ended, so no page markup follows it.
                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Invoice_Payment_" + TheDay + "_" + theTime + ".xlsx");
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }

            }

        }
        protected void btnIPTsearch_Click(object sender, EventArgs e)
        {
            // Passes the dropdown control and the search text to the Reports helper; no value
            // comes back to this page.
            rpt.SearchTransporterNames(DropDownTranspoterInvoice, SearchTransporterInvoice.Text);
        }



        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            //Get the url of the page you are currently on
            string url = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            // Keeps the last "/"-separated part of the URL, such as "Pay_ReportsI.aspx" plus any
            // query string, so T_Details.aspx has a page to return to.
            Session["backurl"] = (url.Split('/')).Last();
            Response.Redirect("T_Details.aspx");
        }

    }
}
