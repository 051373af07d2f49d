/*
 * Drives a three-tab payment report page. A MultiView switches between daily, monthly and invoice
 * views, and each view has its own date or month range, transporter dropdown, result grid and
 * message label. Each view's run handler checks the range against today and against itself,
 * rejects the sentinel value "Not Exist", then binds the DataSet returned by the shared Reports
 * instance. Paging and footer handlers re-run the same query from the current textbox and dropdown
 * values. The PDF and Excel export handlers repeat those checks, also require that the report has
 * already been run, then write the file straight into the HTTP response and end it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer;
using System.IO;
using System.Data;
using OfficeOpenXml;
using System.Drawing;

namespace PresentationLayer.RALRERIA
{
    public partial class Pay_Reports : System.Web.UI.Page
    {
        /// <summary>
        /// One Reports instance per request, since ASP.NET builds a new Page object each time;
        /// every query, dropdown load and export below goes through it, and nothing held in this
        /// field survives to the next postback, so each handler queries again.
        /// </summary>
        Reports rpt = new Reports();

        /// <summary>
        /// On the first request only, sends users without the EPSMIS session value away and
        /// otherwise opens the daily tab with its styling and transporter list; postbacks skip all
        /// of this, including the session check.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Session["EPSMIS"] == null)
                {
                    // Response.Redirect with a single argument ends the request, so the tab setup
                    // below does not run for such users.
                    Response.Redirect("~/ZALVATIA_Reports.aspx");
                }

                // View 0 is the daily view; a white cell with black link text marks the selected
                // tab, and #889cb1 cells with white text mark the other two, the same scheme the
                // three tab links apply.
                MltVPayments.ActiveViewIndex = 0;
                dailyTd.BgColor = "White";
                dailyTd.Width = "33%";
                monthlyTd.BgColor = "#889cb1";
                invoiceTd.BgColor = "#889cb1";
                lnkDaily.ForeColor = System.Drawing.Color.Black;
                lnkMonthly.ForeColor = System.Drawing.Color.White;
                lnkInvoice.ForeColor = System.Drawing.Color.White;

                // Loads the daily dropdown that btnRunReport_Click, the daily paging and footer
                // handlers and both daily exports read SelectedValue from.
                rpt.getTransporterNames(DropDownTranspoter);
            }
        }

        /// <summary>
        /// Validates the daily range and transporter, then binds the grid; each failed check writes
        /// a message to lbldt and binds null, so results from an earlier run disappear instead of
        /// staying next to the error.
        /// </summary>
        protected void btnRunReport_Click(object sender, EventArgs e)
        {
            // Today's date as text with no time part; parsing it back gives midnight, so a Date To
            // equal to today compares equal rather than greater and is accepted.
            string point = string.Format("MM/dd/yyyy");
            String dt = DateTime.Now.ToString(point);

            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it cannot read, an empty box included; the checks run in order, so only the
            // first failing one is reported.
            if (Convert.ToDateTime(rpttxtDateTo.Text) > Convert.ToDateTime(dt))
            {
                this.lbldt.Text = "\"Date To\" should be less or equal to current date!";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }

            else if (Convert.ToDateTime(rpttxtDateFrom.Text) > Convert.ToDateTime(rpttxtDateTo.Text))
            {
                this.lbldt.Text = "\"Date From\" should be less or equal to date to!";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else if(DropDownTranspoter.SelectedValue.ToString() == "Not Exist")
            {
                this.lbldt.Text = "Transporter name does not exist";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else
            {
                lbldt.Text = " ";
                // The DataSet is bound directly; its first table supplies the grid rows and,
                // through GridPaymentReport_RowDataBound, the footer totals.
                GridPaymentReport.DataSource = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue);
                GridPaymentReport.DataBind();
            }
        }

        /// <summary>
        /// Shows view 1, the monthly view, moves the selected-tab colours to the monthly cell and
        /// reloads DropDownTranspoterMonthly on every click of this link.
        /// </summary>
        protected void lnkMonthly_Click(object sender, EventArgs e)
        {
            MltVPayments.ActiveViewIndex = 1;
            dailyTd.BgColor = "#889cb1";
            monthlyTd.BgColor = "White";
            monthlyTd.Width = "33%";
            invoiceTd.BgColor = "#889cb1";

            lnkDaily.ForeColor = System.Drawing.Color.White;
            lnkMonthly.ForeColor = System.Drawing.Color.Black;
            lnkInvoice.ForeColor = System.Drawing.Color.White;

            rpt.getTransporterNames(DropDownTranspoterMonthly);
        }

        /// <summary>
        /// Shows view 2, the invoice view; lowercase white here and White in the other handlers are
        /// both accepted HTML colour names.
        /// </summary>
        protected void lnkInvoice_Click(object sender, EventArgs e)
        {
            MltVPayments.ActiveViewIndex = 2;
            dailyTd.BgColor = "#889cb1";
            monthlyTd.BgColor = "#889cb1";
            invoiceTd.BgColor = "white";
            invoiceTd.Width = "33%";

            lnkDaily.ForeColor = System.Drawing.Color.White;
            lnkMonthly.ForeColor = System.Drawing.Color.White;
            lnkInvoice.ForeColor = System.Drawing.Color.Black;

            rpt.getTransporterNames(DropDownTranspoterInvoice);
        }

        /// <summary>
        /// Returns to view 0 with the same styling and dropdown load that Page_Load applies on the
        /// first request.
        /// </summary>
        protected void lnkDaily_Click(object sender, EventArgs e)
        {
            MltVPayments.ActiveViewIndex = 0;
            dailyTd.BgColor = "White";
            dailyTd.Width = "33%";
            monthlyTd.BgColor = "#889cb1";
            invoiceTd.BgColor = "#889cb1";

            lnkDaily.ForeColor = System.Drawing.Color.Black;
            lnkMonthly.ForeColor = System.Drawing.Color.White;
            lnkInvoice.ForeColor = System.Drawing.Color.White;

            rpt.getTransporterNames(DropDownTranspoter);
        }

        /// <summary>
        /// Moves the grid to the requested page and rebinds from a fresh DailyPayment call using
        /// whatever the date boxes and dropdown hold now, so the new page follows the current
        /// inputs rather than those of the last Run Report; the date checks of btnRunReport_Click
        /// are not repeated here.
        /// </summary>
        protected void GridPaymentReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridPaymentReport.PageIndex = e.NewPageIndex;
            GridPaymentReport.DataSource = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue);
            GridPaymentReport.DataBind();
        }

        /// <summary>
        /// Fires once for every grid row, header and data rows included, and recomputes every sum
        /// each time, though only the footer branch uses them. Example: three rows with amount
        /// 1000, 2500 and 500 give amountSum 4000, shown as 4,000.00/= in cell 8 under a culture
        /// with comma grouping.
        /// </summary>
        protected void GridPaymentReport_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int rwcount;
            if (DropDownTranspoter.SelectedValue.ToString() == "Not Exist")
            {
                rwcount = 0;
            }
            else
                rwcount = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].Rows.Count;

            // Field<long> requires amount to be an Int64 column with no nulls; a DBNull or another
            // column type throws when that row is read. An empty table sums to 0.
            long amountSum = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].AsEnumerable().Select(c => new { amount = c.Field<long>("amount") })
                   .Sum(m => m.amount);

            long permit_feeSum = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].AsEnumerable().Select(c => new { permit_fee = c.Field<long>("permit_fee") })
                  .Sum(m => m.permit_fee);
            // surcharge_fee and total_fee are read as decimal while amount and permit_fee are read
            // as long, so the column types DailyPayment returns must match these exactly.
            decimal surcharge_feeSum = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].AsEnumerable().Select(c => new { surcharge_fee = c.Field<decimal>("surcharge_fee") })
                  .Sum(m => m.surcharge_fee);
            decimal total_feeSum = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].AsEnumerable().Select(c => new { total_fee = c.Field<decimal>("total_fee") })
                  .Sum(m => m.total_fee);

            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Cell positions follow the grid's column order: 0 holds the label, 5 to 7 the fee
                // totals and 8 the amount, so reordering grid columns means changing these indexes
                // too.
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

                // Going through ToString and decimal.Parse turns the long sum into a decimal for
                // {0:C}, which uses the current culture's currency symbol and decimals; for
                // example 1500 becomes 1500m before formatting.
                e.Row.Cells[5].Text = string.Format("{0:C}", decimal.Parse(permit_feeSum.ToString()));
                e.Row.Cells[6].Text = string.Format("{0:C}", decimal.Parse(surcharge_feeSum.ToString()));
                e.Row.Cells[7].Text = string.Format("{0:C}", decimal.Parse(total_feeSum.ToString()));
                // N2 always gives two decimals with group separators, and /= is appended as
                // literal text.
                e.Row.Cells[8].Text = string.Format("{0:N2}/=", decimal.Parse(amountSum.ToString()));
            }
        }

        /// <summary>
        /// Monthly counterpart of btnRunReport_Click, using lblmon, GridViewMonthly and
        /// MonthlyPayment, with month-and-year text instead of full dates.
        /// </summary>
        protected void btnRunMonthly_Click(object sender, EventArgs e)
        {
            // When the culture reads MM/yyyy as month then year, this text parses to the first day
            // of the current month, and a Month To in the same month parses to that same day and
            // passes.
            String point = string.Format("MM/yyyy");
            String dt = DateTime.Now.ToString(point);

            if (Convert.ToDateTime(rpttxtMTo.Text) > Convert.ToDateTime(dt))
            {
                this.lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }

            else if (Convert.ToDateTime(rpttxtMFrom.Text) > Convert.ToDateTime(rpttxtMTo.Text))
            {
                this.lblmon.Text = "\"Month From\" should be less or equal to month to!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else if(DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                this.lblmon.Text = "Transporter name does not exist";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else
            {
                lblmon.Text = " ";
                // Month From and Month To reach MonthlyPayment as the raw text the user typed.
                GridViewMonthly.DataSource = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());
                GridViewMonthly.DataBind();
            }
        }

        /// <summary>
        /// Monthly footer totals, rebuilt on every row event like the daily ones but by looping
        /// over rows and parsing each field from its text, so any numeric column type that prints
        /// as a number works; a DBNull prints as an empty string and makes decimal.Parse throw.
        /// </summary>
        protected void GridViewMonthly_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            decimal Total = new decimal(0.00);
            int rwcount;
            // With the sentinel selected the loop runs zero times and every footer total stays 0.
            if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                rwcount = 0;
            }
            else
                rwcount = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count;

            decimal permit_feeSum = new decimal(0.00);
            decimal surcharge_feeSum = new decimal(0.00);
            decimal totalSum = new decimal(0.00);
            decimal amountSum = new decimal(0.00);

            for (int i = 0; i < rwcount; i++)
            {
                // Example: two rows with permit_fee 200 and 300 leave permit_feeSum at 500, shown
                // as currency in footer cell 2.
                permit_feeSum += decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["permit_fee"].ToString());
                surcharge_feeSum += decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["surcharge_fee"].ToString());
                // The per-row total is read from a column named Total here, not total_fee as in
                // the daily footer.
                Total += decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["Total"].ToString());
                amountSum += decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["amount"].ToString());
            }

            if (e.Row.RowType == DataControlRowType.Footer)
            {

                // Monthly footer layout: label in cell 0, permit fee in 2, surcharge in 3, Total
                // in 4 and amount in 5; cell 1 is left as rendered.
                e.Row.Cells[0].Font.Bold = true;
                e.Row.Cells[2].Font.Bold = true;
                e.Row.Cells[3].Font.Bold = true;
                e.Row.Cells[4].Font.Bold = true;
                e.Row.Cells[5].Font.Bold = true;
                e.Row.Cells[0].Text = "TOTAL";
                e.Row.Cells[2].HorizontalAlign = HorizontalAlign.Right;
                e.Row.Cells[3].HorizontalAlign = HorizontalAlign.Right;
                e.Row.Cells[4].HorizontalAlign = HorizontalAlign.Right;
                e.Row.Cells[5].HorizontalAlign = HorizontalAlign.Right;
                e.Row.Cells[4].Text = string.Format("{0:C}", Total);
                e.Row.Cells[2].Text = string.Format("{0:C}", permit_feeSum);
                e.Row.Cells[3].Text = string.Format("{0:C}", surcharge_feeSum);
                e.Row.Cells[5].Text = string.Format("{0:N2}/=", amountSum);
            }

        }

        /// <summary>
        /// Same paging approach as the daily grid: set the new index, fetch MonthlyPayment again
        /// from the current inputs, rebind.
        /// </summary>
        protected void GridViewMonthly_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridViewMonthly.PageIndex = e.NewPageIndex;
            GridViewMonthly.DataSource = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());
            GridViewMonthly.DataBind();
        }

        /// <summary>
        /// Invoice counterpart of btnRunReport_Click, writing messages to lbldateValidation and
        /// binding GenerateInvoice results to GridViewInvoice.
        /// </summary>
        protected void BtnRunInvoice_Click(object sender, EventArgs e)
        {
            String point = string.Format("MM/dd/yyyy");
            String dt = DateTime.Now.ToString(point);

            if (Convert.ToDateTime(invoicetxtDateTo.Text) > Convert.ToDateTime(dt))
            {
                this.lbldateValidation.Text = "\"Date To\" should be less or equal to current date!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }

            else if (Convert.ToDateTime(invoicetxtDateFrom.Text) > Convert.ToDateTime(invoicetxtDateTo.Text))
            {
                this.lbldateValidation.Text = "\"Date From\" should be less or equal to date to!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
                this.lbldateValidation.Text = "Transporter name does not exist";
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
        /// Rebinds the requested page from a fresh GenerateInvoice call using the current invoice
        /// dates and dropdown.
        /// </summary>
        protected void GridViewInvoice_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridViewInvoice.PageIndex = e.NewPageIndex;
            GridViewInvoice.DataSource = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString());
            GridViewInvoice.DataBind();
        }
        /// <summary>
        /// Invoice footer totals: permit_fee and amount must be Int64 and surcharge_fee decimal,
        /// all without nulls, since Field&lt;T&gt; throws otherwise; no total fee is summed for
        /// this grid.
        /// </summary>
        protected void GridViewInvoice_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int rwcount;
            if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
                rwcount = 0;
            }
            else
                rwcount = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].Rows.Count;

            long permit_feeSum = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].AsEnumerable().Select(c => new { permit_fee = c.Field<long>("permit_fee") })
                  .Sum(m => m.permit_fee);
            decimal surcharge_feeSum = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].AsEnumerable().Select(c => new { surcharge_fee = c.Field<decimal>("surcharge_fee") })
                  .Sum(m => m.surcharge_fee);
            long amountSum = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].AsEnumerable().Select(c => new { amount = c.Field<long>("amount") })
                  .Sum(m => m.amount);

            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Invoice footer layout: label centred in cell 0 at size 8, permit fee in 5,
                // surcharge in 6 and amount in 7.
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

                e.Row.Cells[5].Text = string.Format("{0:C}", decimal.Parse(permit_feeSum.ToString()));
                e.Row.Cells[6].Text = string.Format("{0:C}", decimal.Parse(surcharge_feeSum.ToString()));
                // Plain N uses the culture's default number of decimals, not the fixed two of the
                // daily and monthly footers.
                e.Row.Cells[7].Text = string.Format("{0:N}/=", decimal.Parse(amountSum.ToString()));
            }
        }

        /// <summary>
        /// Exports the invoice report as PDF after the checks of BtnRunInvoice_Click plus one more:
        /// the report must already be shown in the grid.
        /// </summary>
        protected void btnDonloadinvoice_Click(object sender, EventArgs e)
        {
            lbldateValidation.Text = " ";
            String point = string.Format("MM/dd/yyyy");
            String dt = DateTime.Now.ToString(point);
            if (Convert.ToDateTime(invoicetxtDateTo.Text) > Convert.ToDateTime(dt))
            {
                this.lbldateValidation.Text = "\"Date To\" should be less or equal to current date!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }

            else if (Convert.ToDateTime(invoicetxtDateFrom.Text) > Convert.ToDateTime(invoicetxtDateTo.Text))
            {
                this.lbldateValidation.Text = "\"Date From\" should be less or equal to date to!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
                this.lbldateValidation.Text = "No data exists";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewInvoice.Rows.Count == 0)
            {
                this.lbldateValidation.Text = "Click Run Report then Download";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else
            {
                // Landscape A4 with margins of 16 points left and right, 30 at the top and 20 at
                // the bottom.
                Document document = new Document(PageSize.A4.Rotate(), 16, 16, 30, 20);


                // The writer streams the PDF straight into the HTTP response; the document has to
                // be opened before content is added and closed to finish the file.
                PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();
                try
                {
                    // DownloaadInvoice receives a fresh invoice DataSet, the grid, both date texts
                    // and the dropdown, and the element it returns becomes the whole PDF body.
                    document.Add((rpt.DownloaadInvoice(rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()), GridViewInvoice, invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice)));
                    document.Close();
                }
                catch (Exception e2)
                {
                    // On failure the exception text is written into the same response, which still
                    // goes out with the PDF headers set in finally.
                    Response.Write(e2.ToString());
                }
                finally
                {
                    // Headers are added after the PDF bytes, which works only while the response
                    // is still buffered; Response.End then stops the page so no page markup
                    // follows the file.
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Daily_Invoice.pdf");
                    Response.End();
                }
            }

        }

        /// <summary>
        /// Excel export of the invoice report, guarded like btnDonloadinvoice_Click and built with
        /// EPPlus from a fresh GenerateInvoice result.
        /// </summary>
        protected void btnIExcel_Click(object sender, EventArgs e)
        {
            lbldateValidation.Text = " ";
            String point = string.Format("MM/dd/yyyy");
            String dt = DateTime.Now.ToString(point);

            if (Convert.ToDateTime(invoicetxtDateTo.Text) > Convert.ToDateTime(dt))
            {
                this.lbldateValidation.Text = "\"Date To\" should be less or equal to current date!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }

            else if (Convert.ToDateTime(invoicetxtDateFrom.Text) > Convert.ToDateTime(invoicetxtDateTo.Text))
            {
                this.lbldateValidation.Text = "\"Date From\" should be less or equal to date to!";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (DropDownTranspoterInvoice.SelectedValue.ToString() == "Not Exist")
            {
                this.lbldateValidation.Text = "No data exists";
                GridViewInvoice.DataSource = null;
                GridViewInvoice.DataBind();
            }
            else if (rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewInvoice.Rows.Count == 0)
            {
                this.lbldateValidation.Text = "Click Run Report then Download";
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
                    // The export day and 12-hour time go into the file name; the / and : in these
                    // custom formats become the culture's date and time separators.
                    string Date = DateTime.Now.ToString("dd/MM/yyyy");
                    string time = DateTime.Now.ToString("hh:mm:ss");
                    DataSet ds = rpt.GenerateInvoice(invoicetxtDateFrom.Text, invoicetxtDateTo.Text, DropDownTranspoterInvoice.SelectedValue.ToString());

                    using (ExcelPackage excel = new ExcelPackage())
                    {
                        var workSheet = excel.Workbook.Worksheets.Add("InvoicePaymentReport");

                        // The column count comes from the DataSet, so the grid header must have at
                        // least that many cells, or the header loop indexes past its end.
                        int totalCols = ds.Tables[0].Columns.Count;
                        int totalRows = ds.Tables[0].Rows.Count;

                        // Row 1 takes the grid's header captions with <br /> breaks turned into
                        // spaces; with no header row the loop does not run and row 1 stays empty.
                        GridViewRow HeaderText = GridViewInvoice.HeaderRow;

                        for (int i = 1; HeaderText != null && i <= totalCols; i++)
                        {
                            workSheet.Cells[1, i].Value = HeaderText.Cells[i - 1].Text.Replace("<br />", " ");

                        }

                        // EPPlus cells are 1-based and row 1 holds headers, so DataSet row r,
                        // column c lands in Cells[r + 2, c + 1]; the first data value goes to
                        // Cells[2, 1]. Values are copied raw, without the grid's currency
                        // formatting or footer totals.
                        for (int i = 1; i <= totalRows; i++)
                        {
                            for (int j = 1; j <= totalCols; j++)
                            {
                                workSheet.Cells[i + 1, j].Value = ds.Tables[0].Rows[i - 1][j - 1];
                            }
                        }

                        // The workbook is saved to memory first and then copied into the response;
                        // Flush sends it and Response.End stops any further page output.
                        using (var memoryStream = new MemoryStream())
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=Invoice_Payment_" + Date + "_" + time + ".xlsx");
                            excel.SaveAs(memoryStream); memoryStream.WriteTo(Response.OutputStream);
                            Response.Flush();
                            Response.End();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Monthly PDF export with the checks of btnRunMonthly_Click plus the run-first check, in
        /// portrait A4 rather than the landscape used for daily and invoice.
        /// </summary>
        protected void btnDownloadMonthly_Click(object sender, EventArgs e)
        {
            lblmon.Text = " ";
            String point = string.Format("MM/yyyy");
            String dt = DateTime.Now.ToString(point);
            if (Convert.ToDateTime(rpttxtMTo.Text) > Convert.ToDateTime(dt))
            {
                this.lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }

            else if (Convert.ToDateTime(rpttxtMFrom.Text) > Convert.ToDateTime(rpttxtMTo.Text))
            {
                this.lblmon.Text = "\"Month From\" should be less or equal to month to!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                this.lblmon.Text = "No data exists";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else if (rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewMonthly.Rows.Count == 0)
            {
                this.lblmon.Text = "Click Run Report then Download";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else
            {
                Document document = new Document(PageSize.A4, 16, 16, 30, 20);


                PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();
                try
                {
                    // downloadMonthly gets a fresh monthly DataSet, the grid, both month texts and
                    // the dropdown; the element it returns is the PDF body.
                    document.Add((rpt.downloadMonthly(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()), GridViewMonthly, rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly)));
                    document.Close();
                }
                catch (Exception e2)
                {
                    Response.Write(e2.ToString());
                }
                finally
                {
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Monthly_PaymentReport.pdf");
                    Response.End();
                }
            }

        }

        /// <summary>
        /// Monthly Excel export, following the same worksheet steps as btnIExcel_Click with the
        /// monthly grid, dataset and sheet name.
        /// </summary>
        protected void btnMExcel_Click(object sender, EventArgs e)
        {
            lblmon.Text = " ";
            String point = string.Format("MM/yyyy");
            String dt = DateTime.Now.ToString(point);

            if (Convert.ToDateTime(rpttxtMTo.Text) > Convert.ToDateTime(dt))
            {
                this.lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }

            else if (Convert.ToDateTime(rpttxtMFrom.Text) > Convert.ToDateTime(rpttxtMTo.Text))
            {
                this.lblmon.Text = "\"Month From\" should be less or equal to month to!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                this.lblmon.Text = "No data exists";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else if (rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewMonthly.Rows.Count == 0)
            {
                this.lblmon.Text = "Click Run Report then Download";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
            }
            else
            {
                try
                {
                }
                finally
                {
                    string Date = DateTime.Now.ToString("dd/MM/yyyy");
                    string time = DateTime.Now.ToString("hh:mm:ss");
                    DataSet ds = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());

                    using (ExcelPackage excel = new ExcelPackage())
                    {
                        var workSheet = excel.Workbook.Worksheets.Add("MonthlyPaymentReport");

                        int totalCols = ds.Tables[0].Columns.Count;
                        int totalRows = ds.Tables[0].Rows.Count;

                        GridViewRow HeaderText = GridViewMonthly.HeaderRow;

                        for (int i = 1; HeaderText != null && i <= totalCols; i++)
                        {
                            workSheet.Cells[1, i].Value = HeaderText.Cells[i - 1].Text.Replace("<br />", " ");

                        }

                        for (int i = 1; i <= totalRows; i++)
                        {
                            for (int j = 1; j <= totalCols; j++)
                            {
                                workSheet.Cells[i + 1, j].Value = ds.Tables[0].Rows[i - 1][j - 1];
                            }
                        }

                        using (var memoryStream = new MemoryStream())
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=Monthly_Payment_" + Date + "_" + time + ".xlsx");
                            excel.SaveAs(memoryStream); memoryStream.WriteTo(Response.OutputStream);
                            Response.Flush();
                            Response.End();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Daily PDF export in landscape A4, guarded like btnRunReport_Click plus the run-first
        /// check.
        /// </summary>
        protected void btnDownloadPdf_Click(object sender, EventArgs e)
        {
            lbldt.Text = " ";
            String point = string.Format("MM/dd/yyyy");
            String dt = DateTime.Now.ToString(point);

            if (Convert.ToDateTime(rpttxtDateTo.Text) > Convert.ToDateTime(dt))
            {
                this.lbldt.Text = "\"Date To\" should be less or equal to current date!";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }

            else if (Convert.ToDateTime(rpttxtDateFrom.Text) > Convert.ToDateTime(rpttxtDateTo.Text))
            {
                this.lbldt.Text = "\"Date From\" should be less or equal to date to!";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else if(DropDownTranspoter.SelectedValue.ToString() == "Not Exist")
            {
                this.lbldt.Text = "No data exists";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else if (rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].Rows.Count > 0 && GridPaymentReport.Rows.Count == 0)
            {
                this.lbldt.Text = "Click Run Report then Download";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else
            {

                Document document = new Document(PageSize.A4.Rotate(), 16, 16, 30, 20);


                PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();
                try
                {
                    // downloadDaily builds the PDF body from a fresh DailyPayment result together
                    // with the grid, both date texts and the dropdown.
                    document.Add((rpt.downloadDaily(rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue), GridPaymentReport, rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter)));
                    document.Close();
                }
                catch (Exception e2)
                {
                    Response.Write(e2.ToString());
                }
                finally
                {
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename= Daily_PaymentReport.pdf");
                    Response.End();
                }
            }
        }
        /// <summary>
        /// Daily Excel export: header captions from GridPaymentReport, values from a fresh
        /// DailyPayment DataSet, and a file name of Payment_ followed by the export day and time.
        /// </summary>
        protected void btnDExcel_Click(object sender, EventArgs e)
        {
            lbldt.Text = " ";
            string point = string.Format("MM/dd/yyyy");
            String dt = DateTime.Now.ToString(point);

            if (Convert.ToDateTime(rpttxtDateTo.Text) > Convert.ToDateTime(dt))
            {
                this.lbldt.Text = "\"Date To\" should be less or equal to current date!";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }

            else if (Convert.ToDateTime(rpttxtDateFrom.Text) > Convert.ToDateTime(rpttxtDateTo.Text))
            {
                this.lbldt.Text = "\"Date From\" should be less or equal to date to!";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else if (DropDownTranspoter.SelectedValue.ToString() == "Not Exist")
            {
                this.lbldt.Text = "No data exists";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else if (rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue).Tables[0].Rows.Count > 0 && GridPaymentReport.Rows.Count == 0)
            {
                this.lbldt.Text = "Click Run Report then Download";
                GridPaymentReport.DataSource = null;
                GridPaymentReport.DataBind();
            }
            else
            {
                try
                {
                }
                finally
                {
                    string Date = DateTime.Now.ToString("dd/MM/yyyy");
                    string time = DateTime.Now.ToString("hh:mm:ss");
                    DataSet ds = rpt.DailyPayment(rpttxtDateFrom.Text, rpttxtDateTo.Text, DropDownTranspoter.SelectedValue);

                    using (ExcelPackage excel = new ExcelPackage())
                    {
                        var workSheet = excel.Workbook.Worksheets.Add("DailyPaymentReport");

                        int totalCols = ds.Tables[0].Columns.Count;
                        int totalRows = ds.Tables[0].Rows.Count;

                        GridViewRow HeaderText = GridPaymentReport.HeaderRow;

                        for (int i = 1; HeaderText != null && i <= totalCols; i++)
                        {
                            workSheet.Cells[1, i].Value = HeaderText.Cells[i - 1].Text.Replace("<br />", " ");

                        }

                        for (int i = 1; i <= totalRows; i++)
                        {
                            for (int j = 1; j <= totalCols; j++)
                            {
                                workSheet.Cells[i + 1, j].Value = ds.Tables[0].Rows[i - 1][j - 1];
                            }
                        }

                        using (var memoryStream = new MemoryStream())
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=Payment_" + Date + "_" + time + ".xlsx");
                            excel.SaveAs(memoryStream); memoryStream.WriteTo(Response.OutputStream);
                            Response.Flush();
                            Response.End();
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Passes the daily dropdown and the typed search text to SearchTransporterNames; the
        /// monthly and invoice search buttons below do the same with their own dropdown and text
        /// box.
        /// </summary>
        protected void btnDPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames(DropDownTranspoter, SearchTransporter.Text);
        }

        protected void btnMPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames(DropDownTranspoterMonthly, SearchTransporterMonthly.Text);
        }

        protected void btnIPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames(DropDownTranspoterInvoice, SearchTransporterInvoice.Text);
        }

        /// <summary>
        /// Stores the last path segment of the current URL in Session["backurl"] and redirects to
        /// T_Details.aspx. Example: a URL ending in /RALRERIA/Pay_Reports.aspx splits on '/' and
        /// leaves Pay_Reports.aspx; any query string stays attached to that last segment.
        /// </summary>
        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            string absolute_url = HttpContext.Current.Request.Url.AbsoluteUri;
            string[] arr = absolute_url.Split('/');
            Session["backurl"] = arr.Last();
            Response.Redirect("T_Details.aspx");
        }

        /// <summary>
        /// Typed access to the master page: hides Page.Master with a cast to Default_RALRERIA,
        /// which throws InvalidCastException if the page runs under a master of another type.
        /// </summary>
        public new Default_RALRERIA Master
        {
            get
            {
                return (Default_RALRERIA)this.Page.Master;
            }
        }
    }
}
