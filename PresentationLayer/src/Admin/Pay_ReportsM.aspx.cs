/*
 * Builds a monthly payment report for one transporter chosen from a drop-down, shows it in a grid,
 * and exports it as PDF or Excel. The run, PDF and Excel actions read the month range from
 * rpttxtMFrom and rpttxtMTo and the transporter from DropDownTranspoterMonthly. Each then checks
 * that To is not after the current month, that From is not after To, and that the selection is not
 * "Not Exist", before calling rpt.MonthlyPayment. The row-bound handler sums four money columns
 * into the grid footer. Both downloads also refuse to run while the query has rows but the grid is
 * still empty, so Run Report must come first.
 */
using BusinessLayer.BusinessEntities.Transporter;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin
{
    public partial class Pay_ReportsM : System.Web.UI.Page
    {
        #region "Variables"

        /// <summary>
        /// The Reports helper fills and searches the transporter drop-down, runs the MonthlyPayment
        /// query and builds the PDF body.
        /// </summary>
        PresentationLayer.Reports rpt = new PresentationLayer.Reports();

        #endregion

        #region "Properties"

        //To Set Manster Page
        public Default1_admin Master
        {
            // Casts the page's master to Default1_admin for typed access to it.
            get { return ((Default1_admin)base.Master); }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, so no button handler runs without an
            // AID in session.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                // Filled only on first load; by default the drop-down keeps its items and
                // selection in view state across postbacks.
                rpt.getTransporterNames(DropDownTranspoterMonthly);
                
            }
        }

        #region "Monthly"
        protected void btnRunMonthly_Click(object sender, EventArgs e)
        {
            // Both this value and the text box values go through Convert.ToDateTime under the
            // current culture, which throws FormatException on text it cannot read.
            string ToDate = DateTime.Now.ToString("MM/yyyy");

            // Each failed check shows a message in lblmon, clears the grid by binding null, and
            // returns before any query runs.
            if ((Convert.ToDateTime(rpttxtMTo.Text)) > (Convert.ToDateTime(ToDate)))
            {
                lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            if ((Convert.ToDateTime(rpttxtMFrom.Text)) > (Convert.ToDateTime(rpttxtMTo.Text)))
            {
                lblmon.Text = "\"Month From\" should be less or equal to month to!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }

            // A selected value of "Not Exist" is treated as no transporter and rejected.
            if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                lblmon.Text = "Transporter name does not exist";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }

            lblmon.Text = " ";
            // Binding a non-empty result raises GridViewMonthly_RowDataBound for each row and for
            // the footer, and the footer pass writes the totals.
            GridViewMonthly.DataSource = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());
            GridViewMonthly.DataBind();
        }

        /// <summary>
        /// Runs once for every row the grid binds, header and footer included. Each time it sums
        /// over all rows of the full query result, not only the page shown, but it writes the sums
        /// only when the current row is the footer.
        /// </summary>
        protected void GridViewMonthly_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            decimal c = 0;
            decimal m = 0;
            decimal p = 0;

            decimal total = 0;

            int count = 0;
            // For the "Not Exist" selection the count stays 0, so the loop is skipped and every
            // total prints as 0.00.
            if (DropDownTranspoterMonthly.SelectedValue.ToString() == "Not Exist")
            {
                count = 0;

            }
            else
            {
                count = (rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count);
            }

            // Example: two rows with permit_fee 100 and 50, surcharge_fee 10 and 0, Total 110 and
            // 50 and amount 110 and 40 give c = 150, m = 10, total = 160 and p = 150. A DBNull
            // cell becomes an empty string, and decimal.Parse throws on it.
            for (int i = 0; i < count; i++)
            {
                c = c + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["permit_fee"].ToString());
                m = m + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["surcharge_fee"].ToString());
                total = total + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["Total"].ToString());
                p = p + decimal.Parse(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows[i]["amount"].ToString());

            }

            // Cell 0 holds the TOTAL label and cell 1 is left as bound. Cells 2 to 5 get c, m,
            // total and p in the N2 format, two decimals with group separators, so 1234.5 shows as
            // 1,234.50 under a comma-grouping culture.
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

                e.Row.Cells[4].Text = string.Format("{0:N2}", total);
                e.Row.Cells[2].Text = string.Format("{0:N2}", c);
                e.Row.Cells[3].Text = string.Format("{0:N2}", m);
                e.Row.Cells[5].Text = string.Format("{0:N2}", p);
            }
        }

        protected void GridViewMonthly_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinds from a fresh query using the current text box and drop-down values, so
            // paging follows those values as they stand now.
            GridViewMonthly.PageIndex = e.NewPageIndex;
            GridViewMonthly.DataSource = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());
            GridViewMonthly.DataBind();
        }

        /// <summary>
        /// Streams the report as a PDF download after the same checks as Run Report.
        /// </summary>
        protected void btnDownloadMonthly_Click(object sender, EventArgs e)
        {
            lblmon.Text = " ";

            string ToDate = DateTime.Now.ToString("MM/yyyy");

            if ((Convert.ToDateTime(rpttxtMTo.Text)) > (Convert.ToDateTime(ToDate)))
            {
                lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            if ((Convert.ToDateTime(rpttxtMFrom.Text)) > (Convert.ToDateTime(rpttxtMTo.Text)))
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
            // A non-empty result with an empty grid means the report has not been run on this page
            // yet. The grid is passed to downloadMonthly, so the user is told to run it first.
            if (rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewMonthly.Rows.Count == 0)
            {
                lblmon.Text = "Click Run Report then Download";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }



            // A4 page with 16-point left and right margins, a 30-point top and a 20-point bottom;
            // PdfWriter writes the document directly into the HTTP response body.
            Document doc = new Document(PageSize.A4, 16f, 16f, 30f, 20f);
            PdfWriter.GetInstance(doc, Response.OutputStream);

            doc.Open();
            try
            {
                // downloadMonthly gets the query result, the grid, both month texts and the
                // drop-down, and returns the single element that makes up the report body.
                doc.Add(rpt.downloadMonthly(rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()), GridViewMonthly, rpttxtMFrom.Text, rpttxtMTo.Text,DropDownTranspoterMonthly));
                doc.Close();
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
            finally
            {
                // The finally block sets the PDF headers and ends the response whether or not
                // building succeeded; Response.End stops the page from appending its own HTML
                // after the file.
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename=Monthly_PaymentReport.pdf");
                Response.End();
            }



        }

        /// <summary>
        /// Exports the monthly result to an .xlsx download after the same checks as the PDF export.
        /// </summary>
        protected void btnMExcel_Click(object sender, EventArgs e)
        {
            lblmon.Text = " ";

            string ToDate = DateTime.Now.ToString("MM/yyyy");

            if ((Convert.ToDateTime(rpttxtMTo.Text)) > (Convert.ToDateTime(ToDate)))
            {
                lblmon.Text = "\"Month To\" should be less or equal to current month!";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            if ((Convert.ToDateTime(rpttxtMFrom.Text)) > (Convert.ToDateTime(rpttxtMTo.Text)))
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
            if (rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString()).Tables[0].Rows.Count > 0 && GridViewMonthly.Rows.Count == 0)
            {
                lblmon.Text = "Click Run Report then Download";
                GridViewMonthly.DataSource = null;
                GridViewMonthly.DataBind();
                return;
            }
            // HeaderRow is null when the grid has not been bound with data, and the header texts
            // for the sheet come from it.
            if (GridViewMonthly.HeaderRow == null)
            {
                lblmon.Text = "No data exists";
                return;
            }

            try
            {
            }
            finally
            {
                // The export date and time go into the download file name.
                DateTime dt = DateTime.Now;
                String date = dt.ToString("dd/MM/yyyy");
                String time = DateTime.Now.ToString("hh:mm:ss");

                DataSet ds = new DataSet();
                // The query is run again, so the sheet holds every result row rather than only the
                // grid's current page.
                ds = rpt.MonthlyPayment(rpttxtMFrom.Text, rpttxtMTo.Text, DropDownTranspoterMonthly.SelectedValue.ToString());
                try
                {
                    int i;

                    OfficeOpenXml.ExcelPackage package;
                    package = new OfficeOpenXml.ExcelPackage();

                    OfficeOpenXml.ExcelWorksheet workSheet;

                    workSheet = package.Workbook.Worksheets.Add("MonthlyPaymentReport");

                    int colCount;

                    int rowcount;

                    colCount = ds.Tables[0].Columns.Count;

                    rowcount = ds.Tables[0].Rows.Count;


                    GridViewRow gdHeader;

                    gdHeader = this.GridViewMonthly.HeaderRow;

                    // Sheet row 1 takes the grid header texts, with "<br />" turned into a space.
                    // EPPlus cells are 1-based while grid cells are 0-based, hence i - 1. The loop
                    // runs to the data set's column count, so the grid needs at least that many
                    // header cells.
                    for (i = 1; i <= colCount; i++)
                    {
                        workSheet.Cells[1, i].Value = gdHeader.Cells[i - 1].Text.Replace("<br />", " ");

                    }

                    // Data starts at sheet row 2: result row i - 1 lands in sheet row i + 1, so
                    // row index 0 fills row 2. Values are copied as raw objects, not grid text, so
                    // numbers keep their types.
                    for (i = 1; i <= rowcount; i++)
                    {
                        for (int j = 1; j <= colCount; j++)
                        {
                            workSheet.Cells[i + 1, j].Value = ds.Tables[0].Rows[i - 1][j - 1];
                        }
                    }
                    // The package is saved to memory first and then copied to the response;
                    // Response.End keeps the page HTML out of the file.
                    using (System.IO.MemoryStream MyMemoryStream = new System.IO.MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Monthly_Payment_" + date + "_" + time + ".xlsx");
                        package.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }

                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Refills the drop-down with the transporter names found for the search box text.
        /// </summary>
        protected void btnMPTsearch_Click(object sender, EventArgs e)
        {
            rpt.SearchTransporterNames(DropDownTranspoterMonthly, SearchTransporterMonthly.Text);
        }

        #endregion

        /// <summary>
        /// Stores the last '/'-separated piece of the current URL, the page name plus any query
        /// string (".../Admin/Pay_ReportsM.aspx?x=1" gives "Pay_ReportsM.aspx?x=1"), in
        /// Session["backurl"] before moving to T_Details.aspx.
        /// </summary>
        protected void lnkViewTdetails_Click(object sender, EventArgs e)
        {
            string absUrl = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            Session["backurl"] = absUrl.Split('/').Last();
            Response.Redirect("T_Details.aspx");
        }
    }
}
