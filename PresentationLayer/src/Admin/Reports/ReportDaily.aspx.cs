/*
 * Shows and exports fee reports: choosing a month binds the rows returned by
 * Reports_Daily_Monthly.DailyReport to gvDaily, while choosing a year turns the records from
 * MonthlyReport into a twelve-row table of per-month sums bound to gvMonthly. When either grid
 * binds, its RowDataBound handler adds each data row's fees to three shared running totals and
 * writes them into that grid's footer labels. Export rebinds the chosen grid, renders its HTML
 * into a string and sends it as an .xls attachment, ending the response. In both buttons the month
 * choice takes priority, and the year branch runs only when no month is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using System.Data;
using System.Web.UI.HtmlControls;
using System.IO;

using System.Data.SqlClient;

namespace PresentationLayer.Admin.Reports
{
    public partial class ReportDaily : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The empty override lets gvDaily and gvMonthly be rendered with RenderControl outside a
        /// form runat="server". Without it, ASP.NET throws an HttpException during export.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        /// <summary>
        /// Running totals shared by both grids' RowDataBound handlers. A new page instance is
        /// created for each request, so they start at zero each time, and each request in the shown
        /// code binds only one grid.
        /// </summary>
        long totalPF = 0;
        long totalSF = 0;
        long gndTotal = 0;

        /// <summary>
        /// Data rows arrive before the footer, so the footer labels get the finished sums. For
        /// example, rows with Permit_Fee 100 and 250 give lblPFTotal "350". HTotal is summed from
        /// the bound column, not recomputed from the two fees.
        /// </summary>
        protected void gvDaily_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                int Permit_Fee, Surcharge_Fee, HTotal;
                // Convert.ToInt32 throws on values outside the int range. The sums go into long
                // fields, so adding many int rows does not overflow.
                Permit_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                Surcharge_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Surcharge_Fee"));
                HTotal = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "HTotal"));

                this.totalPF += Permit_Fee;
                this.totalSF += Surcharge_Fee;
                this.gndTotal += HTotal;
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                // FindControl returns null when the footer template has no control with this ID,
                // and setting Text would then throw.
                Label LabelPF = (Label)e.Row.FindControl("lblPFTotal");
                LabelPF.Text = this.totalPF.ToString();
                Label LabelSF = (Label)e.Row.FindControl("lblSFTotal");
                LabelSF.Text = this.totalSF.ToString();
                Label LabelTF = (Label)e.Row.FindControl("lblTTotal");
                LabelTF.Text = this.gndTotal.ToString();
            }
        }

        /// <summary>
        /// Same accumulation as gvDaily_RowDataBound. Here the data rows are the twelve month rows
        /// from DynamicTable, so the footer shows the totals for the year.
        /// </summary>
        protected void gvMonthly_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                int Permit_Fee, Surcharge_Fee, HTotal;
                Permit_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                Surcharge_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Surcharge_Fee"));
                HTotal = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "HTotal"));

                this.totalPF += Permit_Fee;
                this.totalSF += Surcharge_Fee;
                this.gndTotal += HTotal;
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label LabelPF = (Label)e.Row.FindControl("lblPFTotal");
                LabelPF.Text = this.totalPF.ToString();
                Label LabelSF = (Label)e.Row.FindControl("lblSFTotal");
                LabelSF.Text = this.totalSF.ToString();
                Label LabelTF = (Label)e.Row.FindControl("lblTTotal");
                LabelTF.Text = this.gndTotal.ToString();
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // With neither list selected, nothing is bound and only the alert is sent back.
            if (ddlMonth.SelectedValue == "" && ddlYear.SelectedValue == "")
            {
                Alert(this.Page, "Please select Monthe or Year");
                return;
            }
            if (ddlMonth.SelectedValue != "")
            {
                Reports_Daily_Monthly objDailyMonthlyReport = new Reports_Daily_Monthly();
                // Only the month number is passed to DailyReport, so ddlYear has no effect on the
                // daily report.
                gvDaily.DataSource = objDailyMonthlyReport.DailyReport(int.Parse(ddlMonth.SelectedValue));
                gvDaily.DataBind();

                // Zero bound rows produce an alert instead of a download.
                if (gvDaily.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                else
                {
                    // Clearing removes anything already buffered, so the attachment holds only the
                    // grid markup. Buffering keeps output back until End flushes it.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.AddHeader("content-disposition", "attachment;filename=DailyReport.xls");
                    Response.Charset = "";
                    Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    // The body is HTML table markup sent under an Excel content type and a .xls
                    // file name.
                    Response.ContentType = "application/ms-excel";
                    StringWriter objStringWriter = new StringWriter();
                    HtmlTextWriter objHtmlTextWriter = new HtmlTextWriter(objStringWriter);
                    // A control with Visible false renders nothing, and the grid may still be
                    // hidden from an earlier postback, so it is made visible before rendering.
                    gvDaily.Visible = true;
                    gvDaily.RenderControl(objHtmlTextWriter);
                    Response.Write(objStringWriter.ToString());
                    // Response.End flushes the file and stops page processing, so the page's own
                    // markup is not appended after the grid.
                    Response.End();
                    return;
                }
            }
            if (ddlYear.SelectedValue != "")
            {
                // If MonthlyReport returns null, DynamicTable does not rebind gvMonthly.
                DynamicTable();
                // A non-null list always gives twelve rows, even when every sum is zero, so this
                // alert cannot fire in that case.
                if (gvMonthly.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                else
                {
                    Response.Clear();
                    Response.Buffer = true;
                    Response.AddHeader("content-disposition", "attachment;filename=MonthlyReport.xls");
                    Response.Charset = "";
                    Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    Response.ContentType = "application/ms-excel";
                    StringWriter objStringWriter = new StringWriter();
                    HtmlTextWriter objHtmlTextWriter = new HtmlTextWriter(objStringWriter);
                    gvMonthly.Visible = true;
                    gvMonthly.RenderControl(objHtmlTextWriter);
                    Response.Write(objStringWriter.ToString());
                    Response.End();
                    return;
                }
            }
        }

        /// <summary>
        /// Fetches the year's records and binds gvMonthly with one row per calendar month. The
        /// column names match the keys that gvMonthly_RowDataBound reads with DataBinder.Eval, so
        /// its footer totals work.
        /// </summary>
        public void DynamicTable()
        {
            Reports_Daily_Monthly objDailyMonthlyReport = new Reports_Daily_Monthly();
            List<Reports_Daily_Monthly> ListDailyMonthlyReport = objDailyMonthlyReport.MonthlyReport(int.Parse(ddlYear.SelectedValue));

            if (ListDailyMonthlyReport != null)
            {
                DataTable dt = new DataTable();
                // Renaming any of the last three columns would break the DataBinder.Eval lookups
                // in gvMonthly_RowDataBound.
                dt.Columns.AddRange(new DataColumn[4] { new DataColumn("Month", typeof(string)), new DataColumn("Permit_Fee", typeof(int)), new DataColumn("Surcharge_Fee", typeof(int)), new DataColumn("HTotal", typeof(int)) });

                #region
                // Each row filters by the month of Application_Submit_Date and sums the fees, and
                // a month with no records sums to 0. HTotal is the permit sum plus the surcharge
                // sum. For example, January records (100, 20) and (50, 10) give "January", 150,
                // 30, 180.
                dt.Rows.Add("January", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 1).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 1).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 1).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 1).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("February", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 2).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 2).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 2).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 2).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("March", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 3).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 3).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 3).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 3).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("April", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 4).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 4).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 4).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 4).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("May", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 5).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 5).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 5).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 5).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("June", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 6).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 6).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 6).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 6).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("July", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 7).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 7).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 7).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 7).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("August", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 8).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 8).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 8).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 8).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("September", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 9).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 9).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 9).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 9).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("October", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 10).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 10).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 10).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 10).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("November", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 11).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 11).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 11).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 11).Sum(p => p.Surcharge_Fee));
                dt.Rows.Add("December", ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 12).Sum(p => p.Permit_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 12).Sum(p => p.Surcharge_Fee), ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 12).Sum(p => p.Permit_Fee) + ListDailyMonthlyReport.FindAll(r => r.Application_Submit_Date.Month == 12).Sum(p => p.Surcharge_Fee));
                #endregion

                gvMonthly.DataSource = dt;
                gvMonthly.DataBind();
            }
        }

        /// <summary>
        /// Copies the grid's header texts as column names and each row's cell texts as values into
        /// the caller's table. DataColumnCollection.Add throws on a duplicate header text and names
        /// an empty one with a default like "Column1". Cells of template fields keep their content
        /// in child controls, so their Text comes through empty.
        /// </summary>
        private void CreateTable(GridView gvDaily, ref DataTable table)
        {
            int i;
            for (i = 0; i < gvDaily.HeaderRow.Cells.Count; i++)
            {
                table.Columns.Add(gvDaily.HeaderRow.Cells[i].Text);
            }

            foreach (GridViewRow row in gvDaily.Rows)
            {
                DataRow _r = table.NewRow();
                for (i = 0; i < row.Cells.Count ; i++)
                    _r[i] = row.Cells[i].Text.Replace("&nbsp;", " ");
                table.Rows.Add(_r);
            }
        }

        /// <summary>
        /// Unlike export, this only shows the chosen grid on the page. The else-if makes month take
        /// priority over year.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            if (ddlMonth.SelectedValue == "" && ddlYear.SelectedValue == "")
            {
                Alert(this.Page, "Please select Monthe or Year");
                return;
            }
            if (ddlMonth.SelectedValue != "")
            {
                // The yearly grid is hidden first, so at most one report is visible after a month
                // is shown.
                gvMonthly.Visible = false;
                Reports_Daily_Monthly objDailyMonthlyReport = new Reports_Daily_Monthly();
                gvDaily.DataSource = objDailyMonthlyReport.DailyReport(int.Parse(ddlMonth.SelectedValue));
                gvDaily.DataBind();
                // The method returns before setting gvDaily visible, so on no data the daily grid
                // keeps whatever visibility it already had.
                if (gvDaily.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                gvDaily.Visible = true;
            }
            else if (ddlYear.SelectedValue != "")
            {
                // Both grids are hidden before rebuilding, and gvMonthly is shown afterwards even
                // if DynamicTable did not bind it.
                gvDaily.Visible = false;
                gvMonthly.Visible = false;
                DynamicTable();
                gvMonthly.Visible = true;
            }
        }

        /// <summary>
        /// The message is placed, unescaped, inside a single-quoted JavaScript string, so it must
        /// not contain a single quote or a line break. ScriptManager registration lets the alert
        /// run after partial postbacks inside upReportDaily. A second registration with the same
        /// type and key in one request is ignored, and each path here calls Alert at most once.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string myScript = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", myScript, true);
        }

        /// <summary>
        /// Typed access to the master page. The cast throws InvalidCastException if the page's
        /// master is not a Default1.
        /// </summary>
        public Default1 Master
        { get { return (Default1)base.Master; } }
    }
}
