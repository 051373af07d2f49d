/*
 * Runs a monthly payment report for one transporter over a month range, shown as a grid with a
 * totals footer and offered as PDF and Excel downloads. Each action first checks that Month To is
 * not after the current month, that Month From is not after Month To, and that the dropdown does
 * not hold the value Not Exist. All data comes from rpt.MonthlyPayment, which is called again
 * wherever it is needed rather than cached. The downloads also need the grid already filled by Run
 * Report when the query has rows, because they take layout or headers from the bound grid.
 */
using System;
using System.Linq;
using System.IO;


using System.Web;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using PresentationLayer;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Data;
using System.Drawing;

namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsM : System.Web.UI.Page
    {

        /// <summary>
        /// Typed master page accessor, used to show the logged-in user's name.
        /// </summary>
        new public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();

        protected void Page_Load(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.ARights ar = new BusinessLayer.BusinessEntities.Admin.ARights();
            string RCode = string.Empty;
            string MCode = string.Empty;
            // Redirect ends the request, so the session reads below run only when a role code is
            // present.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            RCode = Session["RCODE"].ToString();
            BusinessLayer.BusinessEntities.Admin.ARights lstr = ar.GetScreen_EMP_Reports(RCode);
            if (lstr != null)
                MCode = lstr.MCode;


            // Filling the dropdown only on the first load keeps the user's selection across
            // postbacks.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");

                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                    rpt.getTransporterNames(DropDownTranspoterMonthly);

            }
        }


        protected void btnRunMonthly_Click(object sender, EventArgs e)
        {
            // Only month and year are kept, so parsing this back with the current culture gives
            // the first day of the current month, and Month To is compared against that day.
            string today = DateTime.Now.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMTo.Text) > Convert.ToDateTime(today))
            {
                lblmon.Text = "\"Month To\" should be less or equal to current month!";
                // Clearing the grid on each failed check keeps old results from staying next to
                // the message.
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            if (Convert.ToDateTime(rpttxtMFrom.Text) > Convert.ToDateTime(rpttxtMTo.Text))
            {
                lblmon.Text = "\"Month From\" should be less or equal to month to!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }

            // The value Not Exist in the dropdown is turned away before any query runs.
            if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                lblmon.Text = "Transporter name does not exist";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            lblmon.Text = " ";
            GridViewMonthly.DataSource = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());

            GridViewMonthly.DataBind();


        }


        /// <summary>
        /// Runs for every row the grid binds, not only the footer. Each run queries MonthlyPayment
        /// once for the row count and four more times per data row, so permit_fee, surcharge_fee,
        /// Total and amount are totalled over the whole result, not just the page shown. Only the
        /// footer row uses these totals.
        /// </summary>
        protected void GridViewMonthly_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            decimal ptotal2 = new decimal();
            int rcount;

            if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                rcount = 0;
            }
            else
            {
                rcount = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count;
            }
            decimal ptotal_permitfee = new decimal();
            decimal ptotal_surchargefee = new decimal();
            decimal ptotal_amount = new decimal();
            for (int x = 0; x < rcount; x++)
            {
                // Each value is read as text and parsed, so a DBNull becomes an empty string and
                // decimal.Parse throws.
                ptotal_permitfee = ptotal_permitfee + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[x]["permit_fee"].ToString());
                ptotal_surchargefee = ptotal_surchargefee + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[x]["surcharge_fee"].ToString());
                ptotal2 = ptotal2 + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[x]["Total"].ToString());
                ptotal_amount = ptotal_amount + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[x]["amount"].ToString());
            }


            // Footer layout: cell 0 shows TOTAL, and cells 2 to 5 show permit fee, surcharge fee,
            // Total and amount, right-aligned with two decimals, so 1234.5 shows as 1,234.50 under
            // an en-US style culture.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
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
                e.Row.Cells[4].Text = string.Format("{0:N2}", ptotal2);
                e.Row.Cells[2].Text = string.Format("{0:N2}", ptotal_permitfee);
                e.Row.Cells[3].Text =  string.Format("{0:N2}", ptotal_surchargefee);
                e.Row.Cells[5].Text = string.Format("{0:N2}", ptotal_amount);
            }
        }

        protected void GridViewMonthly_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Setting PageIndex alone shows nothing, because the grid holds no data across
            // postbacks; the query must run again before binding.
            GridViewMonthly.PageIndex = e.NewPageIndex;
            GridViewMonthly.DataSource = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());
            GridViewMonthly.DataBind();

        }
        //************************M PDF**********************************************************
        protected void btnDownloadMonthly_Click(object sender, EventArgs e)
        {
            // The same three checks as Run Report guard the PDF download.
            lblmon.Text = " ";
            string today = DateTime.Now.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMTo.Text) > Convert.ToDateTime(today))
            {
                lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            if (Convert.ToDateTime(rpttxtMFrom.Text) > Convert.ToDateTime(rpttxtMTo.Text))
            {
                lblmon.Text = "\"Month From\" should be less or equal to month to!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }

            if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                lblmon.Text = "No data exists";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            // If the query has rows but the grid is empty, the user is asked to run the report
            // first, because the bound grid is passed to downloadMonthly.
            if ((rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count > 0) && (GridViewMonthly.Rows.Count == 0))
            {
                lblmon.Text = "Click Run Report then Download";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            // Portrait A4 with margins in points, written directly into the response stream.
            iTextSharp.text.Document doc1 = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 16f, 16f, 30f, 20f);
            iTextSharp.text.pdf.PdfWriter.GetInstance(doc1, Response.OutputStream);
            doc1.Open();
            bool failed = false;


            try
            {
                doc1.Add(rpt.downloadMonthly(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()), GridViewMonthly, rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly));
                doc1.Close();
            }
            catch (Exception)
            {
                // On failure, the partly written output is cleared and a message is put on the
                // label. The failed flag then keeps the PDF headers and Response.End from running,
                // so the page renders normally.
                failed = true;
                Response.Clear();
                lblmon.Text = "Unable to generate the report.";
            }
            finally
            {


                if (!failed)
                {
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Monthly_PaymentReport.pdf");
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Excel export of the same query, guarded by the same checks as the PDF download.
        /// </summary>
        protected void btnMExcel_Click(object sender, EventArgs e)
        {
            lblmon.Text = " ";
            string today = DateTime.Now.ToString("MM/yyyy");
            if (Convert.ToDateTime(rpttxtMTo.Text) > Convert.ToDateTime(today))
            {
                lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            if (Convert.ToDateTime(rpttxtMFrom.Text) > Convert.ToDateTime(rpttxtMTo.Text))
            {
                lblmon.Text = "\"Month From\" should be less or equal to month to!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }

            if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                lblmon.Text = "No data exists";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            if ((rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count > 0) && (GridViewMonthly.Rows.Count == 0))
            {
                lblmon.Text = "Click Run Report then Download";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            // The try block is empty, so the finally body always runs and performs the whole
            // export.
            try
            {

            }
            finally
            {
                var date = DateTime.Now.ToString("dd/MM/yyyy");
                var time = DateTime.Now.ToString("hh:mm:ss");
                DataSet ds1 = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());
                ExcelPackage excelPackage = new ExcelPackage();
                ExcelWorksheet wsSheet1 = excelPackage.Workbook.Worksheets.Add("MonthlyPaymentReport");
                int colCount = ds1.Tables[0].Columns.Count;
                int rowcount = ds1.Tables[0].Rows.Count;

                // Header texts come from the bound grid's header row, with <br /> tags turned into
                // spaces, and grid cell i-1 is written above dataset column i. If the grid has no
                // header row, row 1 stays empty.
                GridViewRow row = GridViewMonthly.HeaderRow;

                for (int i = 1; row != null && i <= colCount; i++)
                {
                    wsSheet1.Cells[1, i].Value = row.Cells[i - 1].Text.Replace("<br />", " ");
                }


                // Despite the names, col walks data rows and row1 walks columns; data starts on
                // sheet row 2 beneath the headers.
                for (int col = 1; col <= rowcount; col++)
                    for (int row1 = 1; row1 <= colCount; row1++)
                        wsSheet1.Cells[col + 1, row1].Value = ds1.Tables[0].Rows[col - 1][row1 - 1];




                MemoryStream stream = new MemoryStream();

                // Response.End ends the request by throwing, and the finally block still disposes
                // the memory stream.
                try
                {

                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Monthly_Payment_" + date + "_" + time + ".xlsx");
                    excelPackage.SaveAs(stream);
                    stream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();

                }

                finally
                {
                    stream.Dispose();
                }
            }
        }



        /// <summary>
        /// Refilters the transporter dropdown by the typed search text.
        /// </summary>
        protected void btnMPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames(DropDownTranspoterMonthly, SearchTransporterMonthly.Text);
        }

        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            // Saves the current page's file name as the return target before the transporter
            // details page opens.
            string URL = HttpContext.Current.Request.Url.AbsoluteUri;
            string CurrentPage = URL.Split('/').Last();
            Session["backurl"] = CurrentPage;
            Response.Redirect("T_Details.aspx");
        }
    }
}
