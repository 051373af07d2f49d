/*
 * Shows the audit trail of cargo name records to a signed-in administrator in a paged grid,
 * optionally limited to a from/to date range, and exports the dated rows as a landscape PDF or an
 * Excel sheet. Every path creates a Cargo business object and rebinds gvDept: the full audit on
 * first load, the dated audit on submit and on both exports, and either one when paging, depending
 * on whether both date boxes are filled. gvRowDataBound rewrites the status cell during each bind.
 * Both exports read cell text after binding, so they get the spelled-out action names. Empty
 * results and export errors reach the browser through Alert.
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
    public partial class AuditCNames : System.Web.UI.Page
    {

        /// <summary>
        /// Gives the page typed access to its master page; the cast throws if the page is placed on
        /// a master of another type.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an AID in session the visitor is sent back to the start page;
            // Response.Redirect with one argument ends the request, so the binding below does not
            // run.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Data is bound only on the first request; on postbacks the grid comes back from view
            // state until a handler rebinds it.
            if (!this.Page.IsPostBack)
            {

                this.Page.DataBind();
                cmpVal.Validate();

                BusinessLayer.BusinessEntities.Admin.Cargo reg = new BusinessLayer.BusinessEntities.Admin.Cargo();

                // The first view is the whole audit, not limited by date, since the date boxes
                // start empty.
                this.gvDept.DataSource = reg.GetCargos_Audit();
                this.gvDept.DataBind();
            }

        }
        /// <summary>
        /// Left empty so the base check, which throws when a server control renders outside a
        /// server-side form, is skipped for this page.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {


        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // The grid does not keep its data source across postbacks, so each page change
            // refetches. The dated query is used only when both boxes hold text, which keeps
            // paging on the range Submit showed; otherwise the full audit is paged.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.Cargo dname = new BusinessLayer.BusinessEntities.Admin.Cargo();
                gvDept.DataSource = dname.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                BusinessLayer.BusinessEntities.Admin.Cargo dname = new BusinessLayer.BusinessEntities.Admin.Cargo();
                gvDept.DataSource = dname.GetCargos_Audit();
                gvDept.DataBind();
            }

           
        }
        
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column 1 holds a one-letter action code; for example "U" becomes "Update".
                // Values other than I, U and D are left as they are.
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
            // The grid stays hidden unless the dated query returns rows, so an empty range shows
            // only the alert. Both boxes must hold text that DateTime.Parse accepts under the
            // current culture, or it throws.
            gvDept.Visible = false;

            BusinessLayer.BusinessEntities.Admin.Cargo reg = new BusinessLayer.BusinessEntities.Admin.Cargo();

            this.gvDept.DataSource = reg.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

                // Stamp for the download name; "/" becomes the culture's date separator and hh is
                // the 12-hour clock.
                string dt = DateTime.Now.ToString("dd/MM/yyyy");
                string dtt = DateTime.Now.ToString("hh:mm:ss");
               
                // With paging off, the bind puts every matching row into Rows, so the export
                // covers the whole range rather than the visible page.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Cargo reg = new BusinessLayer.BusinessEntities.Admin.Cargo();

                this.gvDept.DataSource = reg.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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


                // Columns counts only the fields declared on the grid, so the PDF table has one
                // column per declared field; the title, crest and date-range cells span all of
                // them.
                int totalcolumn = gvDept.Columns.Count;
                Document doc = new Document(PageSize.A4.Rotate());
                doc.SetMargins(12f, 12f, 30f, 5f);
                // The PDF is written straight into the response stream rather than built in memory
                // first.
                PdfWriter.GetInstance(doc, Response.OutputStream);
                doc.Open();

                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                gif.ScalePercent(50f, 50f);
                PdfPTable mainTable = new PdfPTable(totalcolumn);
                PdfPCell cellImg = new PdfPCell(gif);
                cellImg.Colspan = totalcolumn;
                cellImg.BorderWidth = 0;
                cellImg.HorizontalAlignment = 1;
                // The table's rows are, in order: agency title, crest image, report title with the
                // date range, column headings, then one row per grid row.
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
                PdfPCell cell3 = new PdfPCell(new Phrase("\n Cargo Names  \n\n  From  " + fdate.ToString("dd/MMM/yyyy") + "  To  " + tdate.ToString("dd/MMM/yyyy") + " \n\n"));
                cell3.Colspan = totalcolumn;
                cell3.Phrase.Font.Size = 12;
                cell3.Phrase.Font.SetStyle(Font.BOLD);
                cell3.BorderWidth = 0;
                cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                mainTable.AddCell(cell3);



                for (int k = 0; k < totalcolumn; k++)
                {

                    // PDF headings come from the column definitions, while the Excel export reads
                    // the rendered header row.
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
                        // GridView renders an empty cell as &nbsp;. It is turned back into a space
                        // so the literal entity does not appear in the PDF.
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
                // Content type and file name are added after the document is written. Response.End
                // then sends the response and ends the request by throwing ThreadAbortException,
                // which the empty catch below absorbs so it is not reported as a failure.
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; " + "filename=Cargo_Names_" + dt + "_" + dtt + ".pdf");
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception)
            {
                // Any other exception drops the headers and PDF bytes already queued, so the page
                // answers with an alert instead of a partial file.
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
               
                // Same rebinding as the PDF export: paging off, dated query, and a stop with an
                // alert when nothing matches.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Cargo reg = new BusinessLayer.BusinessEntities.Admin.Cargo();

                this.gvDept.DataSource =  reg.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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


                // EPPlus cells are 1-based. Row 1 holds the header texts and grid row i-1 goes to
                // sheet row i+1, so grid row 0 lands in sheet row 2 and grid column 0 in sheet
                // column 1.
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("CargoNames");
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


                // The package is saved to memory, and the bytes are then copied to the response.
                // Flush sends them, and End stops the page; its ThreadAbortException is caught
                // below.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Cargo_Names_" + dt + "_" + dtt + ".xlsx");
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
        /// Shows a browser alert after the postback. ScriptManager is used so the alert also runs
        /// after a partial update inside the UpdatePanel. The message goes between single quotes as
        /// it is. Because the type and key never change, only the first alert registered in a
        /// request is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }




    }
}
