/*
 * Shows an audit trail of escort vehicle records in a paged grid for a logged-in admin, and
 * exports a date-range slice of it as PDF or Excel. Page_Load sends visitors without an "AID"
 * session value to the start page and, on first load only, fills gvDept with the full audit list
 * from Vehicle. Paging uses the date-range list only while both date boxes hold text, and
 * otherwise the full list. Submit and both exports always parse the two boxes and fetch the
 * date-range list. Each export rebinds the grid with paging off, reads its rendered cells and
 * writes a file straight into the response.
 */
using System;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AuditEVehicles : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with a single argument ends the response, so a visitor without the
            // session key never reaches the binding below.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // The grid is bound only on the first request; on postbacks it keeps its rows from
            // view state until a handler rebinds it.
            if (!Page.IsPostBack)
            {
                DataBind();
                cmpVal.Validate();
                Vehicle obj = new Vehicle();
                gvDept.DataSource = obj.GetVehicles_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// The empty override skips the base check that throws when a server control is rendered
        /// outside a form with runat="server".
        /// </summary>
        public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
        {

        }
        /// <summary>
        /// Typed access to the master page; the cast throws if the page runs under any other
        /// master.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

        /// <summary>
        /// The grid keeps no data source across postbacks, so each page change refetches and
        /// rebinds after setting PageIndex. Example: both boxes filled gives page 3 of the
        /// date-range list, and one empty box gives page 3 of the whole audit list.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                Vehicle obj = new Vehicle();
                gvDept.DataSource = obj.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                Vehicle obj = new Vehicle();
                gvDept.DataSource = obj.GetVehicles_Audit();
                gvDept.DataBind();
            }

        }

        /// <summary>
        /// Header and footer rows are skipped, and the action code is read from the second cell.
        /// Example: "U" becomes "Update", while any other text, including the "&amp;nbsp;" of an
        /// empty field, is left as it is. This runs on every bind, so the exports also read the
        /// full words.
        /// </summary>
        protected void gvRowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                System.Web.UI.WebControls.TableCell tcChkBox = e.Row.Cells[1];
                if (tcChkBox.Text == "I")
                {
                    tcChkBox.Text = "Insert";
                }
                if (tcChkBox.Text == "U")
                {
                    tcChkBox.Text = "Update";
                }
                if (tcChkBox.Text == "D")
                {
                    tcChkBox.Text = "Delete";
                }
            }
        }

        /// <summary>
        /// Hiding the grid first means an empty result shows only the alert, and the grid reappears
        /// only when at least one row is bound.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            Vehicle obj = new Vehicle();
            gvDept.DataSource = obj.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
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
                string datetime, currenttime;
                // Used only in the download file name; "hh" is the 12-hour clock.
                datetime = DateTime.Now.ToString("dd/MM/yyyy");
                currenttime = DateTime.Now.ToString("hh:mm:ss");

                // With paging off, Rows holds every matching record instead of one page, and both
                // the row count check and the table loop depend on that.
                gvDept.AllowPaging = false;
                Vehicle obj = new Vehicle();
                gvDept.DataSource = obj.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    int columnscount = gvDept.Columns.Count;
                    // Margins are left, right, top and bottom in points, and Rotate turns A4 into
                    // landscape.
                    iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
                    //Add logo into Pdf
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));

                    gif.ScalePercent(50f, 50f);
                    // One table column per grid column; the logo and both heading cells span all
                    // of them.
                    iTextSharp.text.pdf.PdfPTable datatable = new iTextSharp.text.pdf.PdfPTable(columnscount);
                    iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell(gif);
                    cell.Colspan = columnscount;
                    cell.BorderWidth = 0f;
                    cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;

                    //Add heading into Pdf
                    iTextSharp.text.pdf.PdfPCell cheading = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("EXAMPLE COMMONWEALTH \n DEPARTMENT OF ROAD SERVICES \n"));
                    cheading.Colspan = columnscount;
                    cheading.Phrase.Font.Size = 12f;
                    cheading.Phrase.Font.SetStyle(1);
                    cheading.BorderWidth = 0f;
                    cheading.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                    // The heading cell goes in before the logo cell, so the title sits above the
                    // image.
                    datatable.AddCell(cheading);
                    datatable.AddCell(cell);

                    //Add Datetime
                    DateTime dtfdate = Convert.ToDateTime(txtFDate.Text);
                    DateTime dttodate = Convert.ToDateTime(txtTDate.Text);
                    iTextSharp.text.pdf.PdfPCell cheading2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n Escort Vehicles  \n\n  From  " + dtfdate.ToString("dd/MMM/yyyy") + "  To  " + dttodate.ToString("dd/MMM/yyyy") + " \n\n"));
                    cheading2.Colspan = columnscount;
                    cheading2.Phrase.Font.Size = 12f;
                    cheading2.Phrase.Font.SetStyle(1);
                    cheading2.BorderWidth = 0f;
                    cheading2.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                    datatable.AddCell(cheading2);

                    // Header text comes from the column definitions, while the Excel export reads
                    // the rendered header row.
                    for (int i = 0; i < columnscount; i++)
                    {
                        iTextSharp.text.pdf.PdfPCell cell2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Columns[i].HeaderText));
                        cell2.Phrase.Font.Size = 10f;
                        cell2.Phrase.Font.SetStyle(1);
                        cell2.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                        datatable.AddCell(cell2);
                    }


                    int col = gvDept.Columns.Count;
                    int rows = gvDept.Rows.Count;
                    // Each grid row adds exactly one cell per column in order, so every data row
                    // fills one full table row.
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < col; j++)
                        {
                            // "&nbsp;" is how GridView renders an empty field, and it becomes a
                            // blank. Other HTML entities stay encoded.
                            iTextSharp.text.pdf.PdfPCell cell3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            cell3.Phrase.Font.Size = 9f;
                            cell3.HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                            datatable.AddCell(cell3);
                        }

                    }

                    iTextSharp.text.pdf.PdfPCell cellx = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                    datatable.AddCell(cellx);

                    // Close finishes writing the PDF into the response stream, and this happens
                    // before the content type and file name headers are set.
                    document.Add(datatable);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Escort_Vehicles_" + datetime + "_" + currenttime + ".pdf");
                    // Response.End stops the page by throwing ThreadAbortException, and the first
                    // catch absorbs it so a finished export is not reported as failed.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception)
            {
                // Any other error discards what was already written to the response, so the alert
                // replaces a partial file.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }
        /// <summary>
        /// Uses the same fetch as the PDF export but writes an .xlsx sheet: row 1 holds the header
        /// texts and grid row i goes to sheet row i + 1, because EPPlus cells are 1-based. Example:
        /// 3 columns and 2 rows fill A1:C3.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string datetime, currenttime;
                datetime = DateTime.Now.ToString("dd/MM/yyyy");
                currenttime = DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;
                Vehicle obj = new Vehicle();
                gvDept.DataSource = obj.GetVehicles_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    OfficeOpenXml.ExcelPackage pck = new OfficeOpenXml.ExcelPackage();
                    OfficeOpenXml.ExcelWorksheet ws = pck.Workbook.Worksheets.Add("EscortVehicles");

                    int columnscount = gvDept.Columns.Count;
                    int rowscount = gvDept.Rows.Count;

                    System.Web.UI.WebControls.GridViewRow dr = gvDept.HeaderRow;

                    for (int i = 1; i <= columnscount; i++)
                    {

                        ws.Cells[1, i].Value = dr.Cells[i - 1].Text;
                    }

                    for (int i = 1; i <= rowscount; i++)
                    {
                        for (int j = 1; j <= columnscount; j++)
                        {

                            // Every value is stored as text, and entities other than "&nbsp;" stay
                            // encoded.
                            ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The package is saved to memory first and then copied to the response, and
                    // Flush sends it before Response.End stops the page.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Escort_Vehicles_" + datetime + "_" + currenttime + ".xlsx");
                        pck.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }

                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception)
            {
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

        }
        /// <summary>
        /// A startup script runs when the page or an UpdatePanel partial update loads, so the alert
        /// shows after async postbacks too. Because the key is always "MyApplication", a second
        /// Alert in the same request is not registered.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string cleanMessage = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", cleanMessage, true);
        }
    }
}
