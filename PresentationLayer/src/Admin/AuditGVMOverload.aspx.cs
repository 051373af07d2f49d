/*
 * Lists the audit trail of GVM overload records in a paged grid for a logged-in admin and lets
 * them download a date-range slice as PDF or Excel. Page_Load redirects requests lacking the "AID"
 * session value and, on first load only, binds the full audit list from OverloadGVM. Paging
 * switches to the date-range list only when both date boxes are non-empty. Submit and the two
 * exports always parse both boxes. The exports rebind the grid unpaged, copy its rendered cell
 * text into an iTextSharp table or an EPPlus worksheet, and stream the result as an attachment.
 */
using System;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AuditGVMOverload : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A single-argument Response.Redirect ends the request, so nothing below runs without
            // the session key.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Only the first GET binds; later postbacks rely on view state unless an event
            // rebinds.
            if (!Page.IsPostBack)
            {
                DataBind();
                cmpVal.Validate();
                OverloadGVM obj = new OverloadGVM();
                gvDept.DataSource = obj.GetOverloadGVM_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Suppresses the base check that throws when a server control is rendered outside a
        /// runat="server" form.
        /// </summary>
        public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
        {

        }
        /// <summary>
        /// Casts the master page to its concrete type, which throws if the page is given a
        /// different master.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

        /// <summary>
        /// PageIndex is set before DataBind so the requested slice is shown from the freshly
        /// fetched list. Example: with an empty "to" box, moving to page 2 shows page 2 of the
        /// unfiltered audit list.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                OverloadGVM obj = new OverloadGVM();
                gvDept.DataSource = obj.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                OverloadGVM obj = new OverloadGVM();
                gvDept.DataSource = obj.GetOverloadGVM_Audit();
                gvDept.DataBind();
            }

        }

        /// <summary>
        /// Data rows only: cell index 1 holds the one-letter action code. Example: "I" becomes
        /// "Insert" and "D" becomes "Delete"; unknown codes stay unchanged. The checks run in
        /// sequence, but a replaced word can no longer match a later letter.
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
        /// The grid stays hidden when the range returns no rows, and an alert is queued in its
        /// place.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            OverloadGVM obj = new OverloadGVM();
            gvDept.DataSource = obj.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                // Formatted only for the file name, with "hh" giving the 12-hour clock.
                datetime = DateTime.Now.ToString("dd/MM/yyyy");
                currenttime = DateTime.Now.ToString("hh:mm:ss");

                // Turning paging off makes Rows contain the whole result, not just the current
                // page.
                gvDept.AllowPaging = false;
                OverloadGVM obj = new OverloadGVM();
                gvDept.DataSource = obj.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                    // A4 landscape with margins of 12, 12, 30 and 5 points for left, right, top
                    // and bottom.
                    iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The writer is bound to the response output stream, so the PDF bytes go into
                    // the response body as the document is built.
                    iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
                    //Add logo into Pdf
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));

                    gif.ScalePercent(50f, 50f);
                    // Column count matches the grid, and the title, logo and range heading each
                    // span the full width.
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
                    datatable.AddCell(cheading);
                    // Added after the heading, so the logo appears under the title.
                    datatable.AddCell(cell);

                    //Add Datetime
                    DateTime dtfdate = Convert.ToDateTime(txtFDate.Text);
                    DateTime dttodate = Convert.ToDateTime(txtTDate.Text);
                    // The range heading formats both dates with a month abbreviation, for example
                    // "From 05/Mar/2020 To 09/Mar/2020".
                    iTextSharp.text.pdf.PdfPCell cheading2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n GVM Overload  \n\n  From  " + dtfdate.ToString("dd/MMM/yyyy") + "  To  " + dttodate.ToString("dd/MMM/yyyy") + " \n\n"));
                    cheading2.Colspan = columnscount;
                    cheading2.Phrase.Font.Size = 12f;
                    cheading2.Phrase.Font.SetStyle(1);
                    cheading2.BorderWidth = 0f;
                    cheading2.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                    datatable.AddCell(cheading2);

                    // Header captions are taken from the column definitions, not from the rendered
                    // header row.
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
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < col; j++)
                        {
                            // GridView renders an empty field as "&nbsp;", so that is turned into
                            // a space to leave the cell blank. No other HTML entity in the text is
                            // decoded.
                            iTextSharp.text.pdf.PdfPCell cell3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            cell3.Phrase.Font.Size = 9f;
                            cell3.HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                            datatable.AddCell(cell3);
                        }

                    }

                    iTextSharp.text.pdf.PdfPCell cellx = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                    datatable.AddCell(cellx);

                    // The document is closed before the headers and Response.End, which completes
                    // the PDF in the output stream.
                    document.Add(datatable);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=GVM_Overload_" + datetime + "_" + currenttime + ".pdf");
                    // Response.End throws ThreadAbortException; the empty catch below keeps that
                    // normal exit out of the failure path.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                
            }
            catch (Exception)
            {
                // Other exceptions clear any output already produced before the alert is queued.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }
        /// <summary>
        /// Mirrors the PDF export but fills an EPPlus worksheet. Sheet row 1 gets the rendered
        /// header cells, and grid row i (0-based) lands on sheet row i + 2. Example: with 4
        /// columns, grid row 0 fills A2:D2.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string datetime, currenttime;
                datetime = DateTime.Now.ToString("dd/MM/yyyy");
                currenttime = DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;
                OverloadGVM obj = new OverloadGVM();
                gvDept.DataSource = obj.GetOverloadGVM_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                    OfficeOpenXml.ExcelWorksheet ws = pck.Workbook.Worksheets.Add("GVMOverload");

                    int columnscount = gvDept.Columns.Count;
                    int rowscount = gvDept.Rows.Count;

                    System.Web.UI.WebControls.GridViewRow dr = gvDept.HeaderRow;

                    for (int i = 1; i <= columnscount; i++)
                    {

                        // i - 1 converts the 1-based sheet column to the 0-based grid cell index.
                        ws.Cells[1, i].Value = dr.Cells[i - 1].Text;
                    }

                    for (int i = 1; i <= rowscount; i++)
                    {
                        for (int j = 1; j <= columnscount; j++)
                        {

                            // Values go in as strings; only "&nbsp;" is replaced, matching the PDF
                            // export.
                            ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The workbook is buffered in memory, copied to the response, then flushed
                    // before Response.End ends the request.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=GVM_Overload_" + datetime + "_" + currenttime + ".xlsx");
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
        /// The script is registered through ScriptManager so it also runs after UpdatePanel partial
        /// postbacks. Since the key "MyApplication" is the same for every call, only the first
        /// alert of a request is kept.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string cleanMessage = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", cleanMessage, true);
        }
    }
}
