/*
 * Lists audit entries for invoice valid-day settings in a paged grid for a signed-in
 * administrator, with an optional from/to date filter, and exports the dated rows to a landscape
 * PDF or an Excel sheet. Each path builds an InvoiceDays business object and rebinds gvDept: the
 * unfiltered audit on first load, the dated audit on submit and both exports, and either one on
 * paging depending on whether both date boxes are filled. gvRowDataBound turns the status code
 * into a word during every bind. The exports read the bound cell text afterwards, so they carry
 * those words. Alert reports empty ranges and failed exports.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using iTextSharp.text.pdf;
using System.IO;
using iTextSharp.text;
using System.Net.Mail;
using OfficeOpenXml;
using OfficeOpenXml.Style;


namespace PresentationLayer.Admin
{
    public partial class AuditIVDays : System.Web.UI.Page
    {

        /// <summary>
        /// Typed access to the master page; the cast fails if a different master type is used.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request with no AID in session is redirected to the start page; the one-argument
            // Response.Redirect ends the request there, so nothing below runs for it.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Only the first request binds. Postbacks rely on view state until an event handler
            // rebinds the grid.
            if (!this.Page.IsPostBack)
            {

                this.Page.DataBind();
                cmpVal.Validate();

                BusinessLayer.BusinessEntities.Admin.InvoiceDays reg = new BusinessLayer.BusinessEntities.Admin.InvoiceDays();

                // With the date boxes still empty, the initial view is the complete audit.
                this.gvDept.DataSource = reg.GetDays_Audit();
                this.gvDept.DataBind();
            }

        }
        /// <summary>
        /// The empty body skips the base check that throws when a control renders outside a
        /// server-side form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {


        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // Paging must refetch because the grid does not keep its data source between
            // postbacks. When both boxes have text the dated query is reused, so later pages stay
            // on the submitted range; otherwise the full audit is paged.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.InvoiceDays dname = new BusinessLayer.BusinessEntities.Admin.InvoiceDays();
                gvDept.DataSource = dname.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.InvoiceDays dname = new BusinessLayer.BusinessEntities.Admin.InvoiceDays();
                gvDept.DataSource = dname.GetDays_Audit();
                gvDept.DataBind();
            }

           
        }
        
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The second column carries a one-letter action code; "D", for instance, is shown
                // as "Delete". Anything other than I, U or D is left unchanged.
                TableCell a = e.Row.Cells[1]; //Status_Flag

                if (a.Text == "I")
                    a.Text = "Insert";
                if (a.Text == "U")
                    a.Text = "Update";
                if (a.Text == "D")
                    a.Text = "Delete";

                
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid is shown only when the dated query returns rows; an empty range leaves just
            // the alert. Both boxes need text that DateTime.Parse can read under the current
            // culture, otherwise it throws.
            gvDept.Visible = false;

            BusinessLayer.BusinessEntities.Admin.InvoiceDays reg = new BusinessLayer.BusinessEntities.Admin.InvoiceDays();

            this.gvDept.DataSource = reg.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            this.gvDept.DataBind();



            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            else
            {
                gvDept.Visible = true;
            }


           
        }


        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                // Used only in the download name. The "/" in the format turns into the culture's
                // date separator, and hh gives 12-hour time.
                string dt = DateTime.Now.ToString("dd/MM/yyyy");
                string dtt = DateTime.Now.ToString("hh:mm:ss");
               
                // Turning paging off before binding makes Rows hold every matching entry, so the
                // export is not limited to one page.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.InvoiceDays reg = new BusinessLayer.BusinessEntities.Admin.InvoiceDays();

                this.gvDept.DataSource = reg.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                this.gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                else
                {
                    gvDept.Visible = true;
                }


                // Only declared grid fields are counted by Columns, so the PDF table gets one
                // column per declared field, and the banner cells span that width.
                int totalcolumn = gvDept.Columns.Count;
                Document doc = new Document(PageSize.A4.Rotate());
                doc.SetMargins(12f, 12f, 30f, 5f);
                // The writer sends PDF bytes directly into the response stream.
                PdfWriter.GetInstance(doc, Response.OutputStream);
                doc.Open();

                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                gif.ScalePercent(50f, 50f);
                PdfPTable mainTable = new PdfPTable(totalcolumn);
                PdfPCell cellImg = new PdfPCell(gif);
                cellImg.Colspan = totalcolumn;
                cellImg.BorderWidth = 0;
                cellImg.HorizontalAlignment = 1;
                // The table rows run: agency title, crest image, report title with the date range,
                // column headings, then the data rows.
                PdfPCell cell = new PdfPCell(new Phrase("NORDVALE COMMONWEALTH \n AGENCY FOR INFRASTRUCTURE AND LOGISTICS \n"));
                cell.Colspan = totalcolumn;
                cell.Phrase.Font.Size = 12;
                cell.Phrase.Font.SetStyle(Font.BOLD);
                cell.BorderWidth = 0; ;
                cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                mainTable.AddCell(cell);
                mainTable.AddCell(cellImg);
                DateTime fdate = Convert.ToDateTime(txtFDate.Text);
                DateTime tdate = Convert.ToDateTime(txtTDate.Text);
                PdfPCell cell3 = new PdfPCell(new Phrase("\n Invoice Valid Days  \n\n  From  " + fdate.ToString("dd/MMM/yyyy") + "  To  " + tdate.ToString("dd/MMM/yyyy") + " \n\n"));
                cell3.Colspan = totalcolumn;
                cell3.Phrase.Font.Size = 12;
                cell3.Phrase.Font.SetStyle(Font.BOLD);
                cell3.BorderWidth = 0;
                cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                mainTable.AddCell(cell3);



                for (int k = 0; k < totalcolumn; k++)
                {

                    // Headings here come from the column definitions; the Excel export takes them
                    // from the rendered header row instead.
                    PdfPCell cell2 = new PdfPCell(new Phrase(gvDept.Columns[k].HeaderText));
                    cell2.Phrase.Font.Size = 10;
                    cell2.Phrase.Font.SetStyle(Font.BOLD);
                    cell2.HorizontalAlignment = 1;
                    mainTable.AddCell(cell2);
                }

                int columnCount = gvDept.Columns.Count;
                int rowcount = gvDept.Rows.Count;
                for (int j = 0; j < rowcount; j++)
                {
                    for (int i = 0; i < columnCount; i++)
                    {
                        // Empty grid cells render as &nbsp;. Replacing it keeps the entity text
                        // out of the report.
                        PdfPCell cell1 = new PdfPCell(new Phrase(gvDept.Rows[j].Cells[i].Text.Replace("&nbsp;", " ")));
                        cell1.Phrase.Font.Size = 9;
                        cell1.HorizontalAlignment = 0;
                        mainTable.AddCell(cell1);
                    }
                }

                PdfPCell cell5 = new PdfPCell(new Phrase(""));
                mainTable.AddCell(cell5);
                doc.Add(mainTable);
                doc.Close();
                // The download headers follow the written document. Response.End then finishes the
                // response by throwing ThreadAbortException, caught by the empty handler so a good
                // export is not reported as failed.
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; " + "filename=Invoice_Days_" + dt + "_" + dtt + ".pdf");
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception)
            {
                // On any other error the queued headers and partial PDF are discarded, leaving
                // room for the alert.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }


        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {


                string dt = DateTime.Now.ToString("dd/MM/yyyy");
                string dtt = DateTime.Now.ToString("hh:mm:ss");
               
                // Rebinds as the PDF export does: no paging, dated query, and an early return with
                // an alert when the range is empty.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.InvoiceDays reg = new BusinessLayer.BusinessEntities.Admin.InvoiceDays();

                this.gvDept.DataSource =  reg.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                this.gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                else
                {
                    gvDept.Visible = true;
                }


                ExcelPackage pck = new ExcelPackage();


                // Sheet coordinates start at 1. Row 1 takes the headers and each grid row moves
                // down by one, so grid row 0 becomes sheet row 2 and grid column 0 becomes sheet
                // column 1.
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("InvoiceDays");
                int iNumberOfColumns = gvDept.Columns.Count;
                int iNumberOfRows = gvDept.Rows.Count;


                GridViewRow headerrw = gvDept.HeaderRow;

                for (int j = 1; j <= iNumberOfColumns; j++)

                {
                    ws.Cells[1, j].Value = headerrw.Cells[j - 1].Text;

                }

                for (int i = 1; i <= iNumberOfRows; i++)
                {
                    for (int j = 1; j <= iNumberOfColumns; j++)
                    {
                        ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                    }
                }


                // EPPlus saves into a memory buffer that is then copied to the response. Flush
                // pushes it to the client and End stops further processing; the resulting
                // ThreadAbortException is caught below.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Invoice_Days_" + dt + "_" + dtt + ".xlsx");
                    pck.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception)
            {
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }


        /// <summary>
        /// Registers a startup alert through ScriptManager so it also fires after a partial
        /// postback from the UpdatePanel. The text is wrapped in single quotes unchanged. The fixed
        /// type and key mean a second alert in the same request is ignored.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }




    }
}
