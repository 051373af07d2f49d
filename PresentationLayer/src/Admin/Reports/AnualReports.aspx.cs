/*
 * Builds an admin fee report as either a per-record daily grid for a chosen month or a twelve-row
 * monthly summary for a chosen year, and can download the same grid as an Excel-openable file.
 * Show and Export both read the two drop-downs, with month taking precedence over year, bind one
 * grid and then display it or write its rendered HTML as an attachment. The row-bound handlers add
 * each data row's fees into the page's running totals and write them into the footer labels. Since
 * a page instance serves one request and each click binds just one grid, those totals start at
 * zero for each report.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using BusinessLayer.BusinessEntities.Admin;
using System.Collections.Generic;

namespace PresentationLayer.Admin.Reports
{
    public partial class AnualReports : System.Web.UI.Page
    {
        /// <summary>
        /// Permit fee sum shared by both grids' row-bound handlers; widened to long so many int
        /// fees can be added up.
        /// </summary>
        private long totalPF;
        private long totalSF;
        private long gndTotal;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }
        /// <summary>
        /// An empty body turns off the check that a control must render inside a server form, which
        /// the RenderControl calls in btnExport_Click rely on when rendering a grid on its own.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        /// <summary>
        /// Adds each data row's Permit_Fee to totalPF; the footer row is bound after all data rows,
        /// so it shows the full sum. For fees 100, 250 and 50 the footer reads 350.
        /// </summary>
        protected void gvDaily_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                int permitFee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                totalPF = totalPF + permitFee;
            } if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label PFTotal = (Label)e.Row.FindControl("lblPFTotal");
                PFTotal.Text = totalPF.ToString();
            }
        }
        /// <summary>
        /// Same accumulation as the daily grid, for three columns. For a year with only March (150,
        /// 25, 175) and April (80, 0, 80) non-zero, the footer shows 230, 25 and 255.
        /// </summary>
        protected void gvMonthly_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                int permitFee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                int surchargeFee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Surcharge_Fee"));
                int htotal = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "HTotal"));
                totalPF = totalPF + permitFee;
                totalSF = totalSF + surchargeFee;
                gndTotal = gndTotal + htotal;
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label PFTotal = (Label)e.Row.FindControl("lblPFTotal");
                PFTotal.Text = totalPF.ToString();

                Label SFTotal = (Label)e.Row.FindControl("lblSFTotal");
                SFTotal.Text = totalSF.ToString();

                Label Total = (Label)e.Row.FindControl("lblTTotal");
                Total.Text = gndTotal.ToString();
            }
        }


        /// <summary>
        /// Rebinds the chosen grid from scratch and streams its HTML as a download; if both
        /// drop-downs have values, the month branch is used and the year is ignored.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            if ((ddlMonth.SelectedValue == "") && (ddlYear.SelectedValue == ""))
                Alert(this.Page, "Please select Monthe or Year");
            else
            {
                if (ddlMonth.SelectedValue != "")
                {
                    Reports_Daily_Monthly R = new Reports_Daily_Monthly();
                    // DailyReport receives only the month number; Int32.Parse throws if the
                    // selected value is not numeric.
                    gvDaily.DataSource = R.DailyReport(Int32.Parse(ddlMonth.SelectedValue));
                    gvDaily.DataBind();
                    if (gvDaily.Rows.Count <= 0)
                        Alert(this.Page, "No data found");
                    else
                    {

                        // Clearing and buffering the response first keeps the page's own markup
                        // out of the file, so only the grid's HTML is sent.
                        Response.Clear();
                        Response.Buffer = true;
                        Response.AddHeader("content-disposition", "attachment;filename=DailyReport.xls");
                        Response.Charset = "";
                        Response.Cache.SetCacheability(HttpCacheability.NoCache);
                        // The body is HTML table markup rather than a native spreadsheet; the
                        // Excel content type and .xls name make it open in a spreadsheet program.
                        Response.ContentType = "application/ms-excel";
                        StringWriter sw = new StringWriter();
                        HtmlTextWriter hw = new HtmlTextWriter(sw);

                        // Binding sets up the grid but visibility decides whether RenderControl
                        // writes anything, so it is switched on before rendering.
                        gvDaily.Visible = true;
                        gvDaily.RenderControl(hw);
                        Response.Write(sw.ToString());
                        // Ends the response right after the grid HTML so the rest of the page
                        // lifecycle adds nothing to the file.
                        Response.End();
                    }
                }
                else if (ddlYear.SelectedValue != "")
                {
                    // DynamicTable binds gvMonthly, which also runs gvMonthly_RowDataBound to fill
                    // the footer totals before rendering.
                    DynamicTable();
                    if (gvMonthly.Rows.Count <= 0)
                        Alert(this.Page, "No data found");
                    else
                    {
                        Response.Clear();
                        Response.Buffer = true;
                        Response.AddHeader("content-disposition", "attachment;filename=MonthlyReport.xls");
                        Response.Charset = "";
                        Response.Cache.SetCacheability(HttpCacheability.NoCache);
                        Response.ContentType = "application/ms-excel";
                        StringWriter sw = new StringWriter();
                        HtmlTextWriter hw = new HtmlTextWriter(sw);

                        gvMonthly.Visible = true;
                        gvMonthly.RenderControl(hw);
                        Response.Write(sw.ToString());
                        Response.End();
                    }
                }
            }
        }

        /// <summary>
        /// Groups the year's records by the month of Application_Submit_Date into a DataTable with
        /// one row per calendar month, January to December, and binds it to gvMonthly. Months with
        /// no records get 0 in every column because Sum over an empty list is 0. If MonthlyReport
        /// returns null, nothing is bound.
        /// </summary>
        public void DynamicTable()
        {
            Reports_Daily_Monthly RM = new Reports_Daily_Monthly();
            List<Reports_Daily_Monthly> RMentities = RM.MonthlyReport(Int32.Parse(ddlYear.SelectedValue));
            if (RMentities != null)
            {
                DataTable dt = new DataTable();
                // Column names must match the fields gvMonthly_RowDataBound reads through
                // DataBinder.Eval: Permit_Fee, Surcharge_Fee and HTotal.
                dt.Columns.AddRange(new DataColumn[4] { new DataColumn("Month", typeof(string)), new DataColumn("Permit_Fee", typeof(int)), new DataColumn("Surcharge_Fee", typeof(int)), new DataColumn("HTotal", typeof(int)) });
                // Each month filters the list three times; HTotal is each record's permit plus
                // surcharge summed, so two March records (100, 20) and (50, 5) give a row of 150,
                // 25, 175.
                dt.Rows.Add("January", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 1).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 1).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 1).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("February", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 2).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 2).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 2).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("March", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 3).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 3).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 3).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("April", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 4).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 4).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 4).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("May", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 5).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 5).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 5).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("June", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 6).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 6).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 6).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("July", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 7).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 7).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 7).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("August", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 8).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 8).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 8).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("September", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 9).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 9).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 9).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("October", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 10).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 10).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 10).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("November", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 11).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 11).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 11).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));
                dt.Rows.Add("December", RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 12).Sum(pf => pf.Permit_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 12).Sum(pf => pf.Surcharge_Fee), RMentities.FindAll(pd => pd.Application_Submit_Date.Month == 12).Sum(pf => pf.Permit_Fee + pf.Surcharge_Fee));

                gvMonthly.DataSource = dt;
                gvMonthly.DataBind();
            }
        }

        /// <summary>
        /// Copies a bound grid into the caller's DataTable: each header cell's text becomes a
        /// column name and each grid row becomes a data row with cells in the same order.
        /// Columns.Add throws if two header texts are the same.
        /// </summary>
        private void CreateTable(GridView gvDaily, ref DataTable table)
        {
            for (int i = 0; i < gvDaily.HeaderRow.Cells.Count; i++)
            {
                table.Columns.Add(gvDaily.HeaderRow.Cells[i].Text);
            }

            foreach (GridViewRow row in gvDaily.Rows)
            {
                DataRow dataRow = table.NewRow();
                for (int j = 0; j < row.Cells.Count; j++)
                {
                    // GridView renders empty cells as "&nbsp;", so that entity is turned back into
                    // a plain space.
                    dataRow[j] = row.Cells[j].Text.Replace("&nbsp;", " ");
                }
                table.Rows.Add(dataRow);
            }
        }
        /// <summary>
        /// Shows the report on the page instead of downloading it; the month branch hides gvMonthly
        /// and the year branch hides both before binding, so only the current report stays visible.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            if ((ddlMonth.SelectedValue == "") && (ddlYear.SelectedValue == ""))
                Alert(this.Page, "Please select Monthe or Year");
            else
            {
                if (ddlMonth.SelectedValue != "")
                {
                    gvMonthly.Visible = false;
                    Reports_Daily_Monthly R = new Reports_Daily_Monthly();
                    gvDaily.DataSource = R.DailyReport(Int32.Parse(ddlMonth.SelectedValue));
                    gvDaily.DataBind();
                    // With no rows, gvDaily's visibility is left as it was and only the alert
                    // appears.
                    if (gvDaily.Rows.Count <= 0)
                        Alert(this.Page, "No data found");
                    else
                        gvDaily.Visible = true;
                }
                else if (ddlYear.SelectedValue != "")
                {
                    gvDaily.Visible = false;
                    gvMonthly.Visible = false;
                    DynamicTable();
                    // The monthly grid is made visible even when DynamicTable bound nothing.
                    gvMonthly.Visible = true;
                }
            }
        }
        /// <summary>
        /// Queues a JavaScript alert through ScriptManager so it also runs after a partial postback
        /// from the UpdatePanel. The message is inserted into the script unchanged.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            // Scripts are registered under the page type and the key "MyApplication", so a second
            // alert with that key in one request is not added.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Gives callers the master page as Default1 through a cast, which throws
        /// InvalidCastException if the page uses another master.
        /// </summary>
        public new Default1 Master
        {
            get
            {
                return (Default1)base.Master;
            }
        }
    }
}
