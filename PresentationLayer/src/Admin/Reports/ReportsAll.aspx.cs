/*
 * Builds four fee reports from Reports_Daily_Monthly and either shows the chosen one on the page
 * or sends it to the browser as an Excel download. ddlReports chooses the report. btnShow binds
 * that report's grid and hides the other three. btnExport binds the same grid, renders it to HTML
 * and writes that markup as the whole response. Binding fires the RowDataBound handlers, which add
 * each data row's fees into page fields and write the totals into the footer. Since a new page
 * instance handles each request and only one grid is bound per request, the totals always belong
 * to that one grid. An empty selection or an empty result ends with a browser alert.
 */
using BusinessLayer;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace PresentationLayer.Admin.Reports
{
    public partial class ReportsAll : System.Web.UI.Page
    {
        /// <summary>
        /// Gives the page a Master property typed as Default1; the cast throws if the page runs
        /// under another master.
        /// </summary>
        public Default1 Master
        {
            get
            {
                return (Default1)base.Master;
            }
        }
        /// <summary>
        /// Running totals shared by all four RowDataBound handlers; they start at 0 on each request
        /// and are filled only while a grid binds.
        /// </summary>
        long totalPF;
        long totalSF;
        long gndTotal;
        /// <summary>
        /// Nothing is bound on load; grids get data only when btnShow or btnExport is clicked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Rendering a GridView with RenderControl outside the page's server form normally throws;
        /// returning here without the base check lets the export render it.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            return;
        }
        protected void gvDaily_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each value is converted with Convert.ToInt32 and then widened to long; a null
                // value becomes 0.
                long Per_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                long Surcharge_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Surcharge_Fee"));
                long grandTotal = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "HTotal"));
                this.totalPF += Per_Fee;
                this.totalSF += Surcharge_Fee;
                this.gndTotal += grandTotal;
            }
            // The footer binds after all data rows, so it sees the complete sums. Example: rows
            // with Permit_Fee 100 and 250 and Surcharge_Fee 10 and 20 show footer totals of 350
            // and 30.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label lblPF = (Label)e.Row.FindControl("lblPFTotal"); ;
                lblPF.Text = this.totalPF.ToString();

                Label lblSF = (Label)e.Row.FindControl("lblSFTotal"); ;
                lblSF.Text = this.totalSF.ToString();

                Label lblGndTotal = (Label)e.Row.FindControl("lblTTotal"); ;
                lblGndTotal.Text = this.gndTotal.ToString();
            }
        }
        /// <summary>
        /// Same accumulation as gvDaily_RowDataBound, including the grand total from HTotal.
        /// </summary>
        protected void gvMonthly_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long Per_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                long Surcharge_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Surcharge_Fee"));
                long grandTotal = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "HTotal"));
                this.totalPF += Per_Fee;
                this.totalSF += Surcharge_Fee;
                this.gndTotal += grandTotal;
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label lblPF = (Label)e.Row.FindControl("lblPFTotal"); ;
                lblPF.Text = this.totalPF.ToString();

                Label lblSF = (Label)e.Row.FindControl("lblSFTotal"); ;
                lblSF.Text = this.totalSF.ToString();

                Label lblGndTotal = (Label)e.Row.FindControl("lblTTotal"); ;
                lblGndTotal.Text = this.gndTotal.ToString();
            }
        }
        /// <summary>
        /// The invoice grid keeps only the permit and surcharge totals; it has no grand-total label
        /// to fill.
        /// </summary>
        protected void gvInvoice_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long Per_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                long Surcharge_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Surcharge_Fee"));
                this.totalPF += Per_Fee;
                this.totalSF += Surcharge_Fee;
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label lblPF = (Label)e.Row.FindControl("lblPFTotal"); ;
                lblPF.Text = this.totalPF.ToString();

                Label lblSF = (Label)e.Row.FindControl("lblSFTotal"); ;
                lblSF.Text = this.totalSF.ToString();
            }
        }
        /// <summary>
        /// Same two totals as the invoice grid, for the daily transaction report.
        /// </summary>
        protected void gvdtr_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long Per_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Permit_Fee"));
                long Surcharge_Fee = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Surcharge_Fee"));
                this.totalPF += Per_Fee;
                this.totalSF += Surcharge_Fee;
            }
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                Label lblPF = (Label)e.Row.FindControl("lblPFTotal"); ;
                lblPF.Text = this.totalPF.ToString();

                Label lblSF = (Label)e.Row.FindControl("lblSFTotal"); ;
                lblSF.Text = this.totalSF.ToString();
            }
        }
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // An empty value means no report was chosen, so nothing is bound or sent.
            if (ddlReports.SelectedValue == "")
            {
                this.Alert(this.Page, "Please select report type");
                return;
            }

            if (ddlReports.SelectedValue == "invoice")
            {
                // DataBind fires gvInvoice_RowDataBound, so the footer totals are computed before
                // the grid is rendered.
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvInvoice.DataSource = opDM.Invoice();
                gvInvoice.DataBind();
                // When the query returns no rows, an alert is shown and the normal page is
                // returned instead of a file.
                if (gvInvoice.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                // Clearing removes any output already buffered, so the download holds only the
                // grid markup.
                Response.Clear();
                Response.Buffer = true;

                // The attachment name is the report name followed by the server's short date and
                // ".xls"; the body is an HTML table that Excel opens.
                Response.AddHeader("content-disposition", "attachment;filename=InvoiceReport" + DateTime.Now.ToShortDateString() + ".xls");
                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.ContentType = "application/ms-excel";

                StringWriter stringWrite = new StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

                // The grid must be visible, because RenderControl writes nothing for a hidden
                // control.
                gvInvoice.Visible = true;
                gvInvoice.RenderControl(htmlWrite);
                Response.Write(stringWrite.ToString());
                // Ending the response stops normal page rendering from adding the rest of the
                // page's HTML after the table.
                Response.End();
                return;
            }
            else if (ddlReports.SelectedValue == "dtr")
            {
                // Same export steps as the invoice branch, for the daily transaction report.
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvdtr.DataSource = opDM.DailyTranscationReport();
                gvdtr.DataBind();
                if (gvdtr.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                Response.Clear();
                Response.Buffer = true;

                Response.AddHeader("content-disposition", "attachment;filename=DailyTransactionReport" + DateTime.Now.ToShortDateString() + ".xls");
                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.ContentType = "application/ms-excel";

                StringWriter stringWrite = new StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

                gvdtr.Visible = true;
                gvdtr.RenderControl(htmlWrite);
                Response.Write(stringWrite.ToString());
                Response.End();
                return;
            }
            else if (ddlReports.SelectedValue == "abn")
            {
                // Same export steps, for the abnormal report.
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvabn.DataSource = opDM.AbnormalReport();
                gvabn.DataBind();
                if (gvabn.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                Response.Clear();
                Response.Buffer = true;

                Response.AddHeader("content-disposition", "attachment;filename=AbnormalReport" + DateTime.Now.ToShortDateString() + ".xls");
                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.ContentType = "application/ms-excel";

                StringWriter stringWrite = new StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

                gvabn.Visible = true;
                gvabn.RenderControl(htmlWrite);
                Response.Write(stringWrite.ToString());
                Response.End();
                return;
            }
            else if (ddlReports.SelectedValue == "drp")
            {
                // Same export steps, for the daily report.
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvdrp.DataSource = opDM.DReport();
                gvdrp.DataBind();
                if (gvdrp.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                Response.Clear();
                Response.Buffer = true;

                Response.AddHeader("content-disposition", "attachment;filename=DailyReport" + DateTime.Now.ToShortDateString() + ".xls");
                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.ContentType = "application/ms-excel";

                StringWriter stringWrite = new StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

                gvdrp.Visible = true;
                gvdrp.RenderControl(htmlWrite);
                Response.Write(stringWrite.ToString());
                Response.End();
                return;
            }
        }
        /// <summary>
        /// Shows the chosen report on the page. Each branch hides the other three grids first, so
        /// at most one report is visible after a successful show.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            if (ddlReports.SelectedValue == "")
            {
                this.Alert(this.Page, "Please select report type");
                return;
            }
            if (ddlReports.SelectedValue == "invoice")
            {
                gvdtr.Visible = false;
                gvabn.Visible = false;
                gvdrp.Visible = false;
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvInvoice.DataSource = opDM.Invoice();
                gvInvoice.DataBind();
                // When the result is empty, the alert is shown and the grid's visibility is not
                // set to true here.
                if (gvInvoice.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                gvInvoice.Visible = true;
                return;
            }
            else if (ddlReports.SelectedValue == "dtr")
            {
                gvInvoice.Visible = false;
                gvabn.Visible = false;
                gvdrp.Visible = false;
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvdtr.DataSource = opDM.DailyTranscationReport();
                gvdtr.DataBind();
                if (gvdtr.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                gvdtr.Visible = true;
                return;
            }
            else if (ddlReports.SelectedValue == "abn")
            {
                gvInvoice.Visible = false;
                gvdtr.Visible = false;
                gvdrp.Visible = false;
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvabn.DataSource = opDM.AbnormalReport();
                gvabn.DataBind();
                if (gvabn.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                gvabn.Visible = true;
                return;
            }
            else if (ddlReports.SelectedValue == "drp")
            {
                gvInvoice.Visible = false;
                gvdtr.Visible = false;
                gvabn.Visible = false;
                Reports_Daily_Monthly opDM = new Reports_Daily_Monthly();
                gvdrp.DataSource = opDM.DReport();
                gvdrp.DataBind();
                if (gvdrp.Rows.Count == 0)
                {
                    this.Alert(this.Page, "No data found");
                    return;
                }
                gvdrp.Visible = true;
                return;
            }
            else
            {
                // Any other selection value hides all four grids.
                gvInvoice.Visible = false;
                gvdtr.Visible = false;
                gvabn.Visible = false;
                gvdrp.Visible = false;
            }
        }
        /// <summary>
        /// Registering through ScriptManager makes the alert run after both full and partial
        /// (UpdatePanel) postbacks. Because the key "MyApplication" is fixed, a second call in the
        /// same request would be ignored; each handler here calls it at most once before returning.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
    }
}
