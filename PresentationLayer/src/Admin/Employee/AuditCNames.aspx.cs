/*
 * Serves an audit report of cargo-name records. On every request it checks the session and the
 * user's rights for the "Audit Trail" screen, redirecting when they are missing, and shows the
 * query, PDF and Excel buttons according to the View, Add and Update flags. The first load fills
 * gvDept with every audit row from Cargo.GetCargos_Audit, while the query button and paging reload
 * it filtered by the two date boxes. Both exports rebind the same date-filtered data with paging
 * off, copy the grid's text into an iTextSharp table or an EPPlus worksheet, and stream the result
 * as an attachment before ending the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Admin;
using OfficeOpenXml;
using System.IO;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditCNames : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so nothing below runs when the
            // session has no designation.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights aRights = new ARights();
            String MCode1 = string.Empty;
            String MCode = string.Empty;
            MCode1 = Session["RCODE"].ToString();

            // RCODE from the session keys both rights lookups. GetScreen_EMP_Trans supplies the
            // MCode passed on, and when it returns null MCode stays empty and is still handed to
            // GetScreen.
            ARights objectright1 = aRights.GetScreen_EMP_Trans(MCode1);
            if (objectright1 != null)
            {
                MCode = objectright1.MCode;
            }
            ARights objectright = aRights.GetScreen(MCode1, MCode, "Audit Trail");

            if (objectright != null)
            {
                // Rights are checked on every request, postbacks included, so the buttons are
                // re-hidden before any click handler runs. All four flags "N" sends the user to
                // the dashboard, but a user with only Delete "Y" stays on the page and sees none
                // of the three buttons.
                if (objectright.Add == "N" && objectright.Update == "N" && objectright.Delete == "N" && objectright.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // The flags map to buttons: View shows the date query, Add the PDF export and
                // Update the Excel export. Any value other than "Y" hides the button.
                if (objectright.View == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                if (objectright.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }
                if (objectright.Update == "Y")
                {
                    btnExcel.Visible = true;
                }
                else
                {
                    btnExcel.Visible = false;
                }

            }
            else
            {
                // Having no rights row for this screen is treated the same as having no rights.
                Response.Redirect("Dashboard.aspx");
            }

            // Labels and the unfiltered grid are filled only on the first request. On postbacks
            // the grid keeps its view state until a handler rebinds it.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                // Evaluates cmpVal right away on the first request instead of waiting for a
                // postback.
                cmpVal.Validate();
                Cargo objcargo = new Cargo();
                gvDept.DataSource = objcargo.GetCargos_Audit();
                gvDept.DataBind();
                
            }
        }

        /// <summary>
        /// The empty override removes the framework's check that a control must render inside a
        /// server-side form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging keeps the date filter whenever both boxes hold text and otherwise falls back
            // to the unfiltered list. The page index is set before DataBind so the new page is the
            // one shown, and both dates are parsed by DateTime.Parse under the current culture.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                Cargo objcargo = new Cargo();
                gvDept.DataSource = objcargo.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                Cargo objcargo = new Cargo();
                gvDept.DataSource = objcargo.GetCargos_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Column 1 holds a one-letter action code: I, U and D become Insert, Update and Delete,
        /// and any other text is left as it is. Because the tests run in sequence, a cell already
        /// changed to "Insert" matches none of the later letters.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell statusCell = e.Row.Cells[1];
                if (statusCell.Text == "I")
                    statusCell.Text = "Insert";
                if (statusCell.Text == "U")
                    statusCell.Text = "Update";
                if (statusCell.Text == "D")
                    statusCell.Text = "Delete";
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid is hidden first and shown again only when the filtered query returns rows,
            // so an empty range leaves no stale results on screen.
            gvDept.Visible = false;
            Cargo objcargo = new Cargo();
            gvDept.DataSource = objcargo.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            gvDept.Visible = true;
        }

        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                // The current date and the 12-hour time ("hh") are taken once and used for the
                // download file name.
                var dateString = DateTime.Now.ToString("dd/MM/yyyy");
                var timespanString = DateTime.Now.ToString("hh:mm:ss");
                // Paging must be off before binding so gvDept.Rows holds every matching record and
                // the export is not cut to one page.
                gvDept.AllowPaging = false;

                Cargo objcargo = new Cargo();
                gvDept.DataSource = objcargo.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                else
                {
                    gvDept.Visible = true;
                    int columnscount = gvDept.Columns.Count;
                    // Landscape A4 with margins of 12 points left and right, 30 top and 5 bottom.
                    // PdfWriter targets Response.OutputStream, so the PDF goes straight into the
                    // HTTP response.
                    Document objdocument = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    PdfWriter writer = PdfWriter.GetInstance(objdocument, Response.OutputStream);

                    objdocument.Open();

                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);
                    // The table has one column per grid column, and the title, image and date
                    // cells each span all of them. With 5 grid columns, each of those cells fills
                    // a full row of 5.
                    PdfPTable objpdftable = new PdfPTable(columnscount);
                    PdfPCell imageCell = new PdfPCell(gif);
                    imageCell.Colspan = columnscount;
                    imageCell.BorderWidth = 0;
                    imageCell.HorizontalAlignment = 1;
                    // Style 1 is bold and alignment 1 centres the text. The title cell is added
                    // before the image cell, so the text sits above the picture.
                    PdfPCell pdfheader = new PdfPCell(new Phrase("THE STATE OF NORTHVALE \n DEPARTMENT OF PUBLIC INFRASTRUCTURE " + "\n"));
                    pdfheader.Colspan = columnscount;
                    pdfheader.Phrase.Font.Size = 12;
                    pdfheader.Phrase.Font.SetStyle(1);
                    pdfheader.BorderWidth = 0;
                    pdfheader.HorizontalAlignment = 1;
                    objpdftable.AddCell(pdfheader);
                    objpdftable.AddCell(imageCell);

                    DateTime f = Convert.ToDateTime(txtFDate.Text);
                    DateTime t = Convert.ToDateTime(txtTDate.Text);
                    // The caption repeats the chosen range in dd/MMM/yyyy form, reading the text
                    // boxes again with Convert.ToDateTime.
                    PdfPCell headerDate = new PdfPCell(new Phrase("\n Cargo Names " + " \n\n " + " From  " + f.ToString("dd/MMM/yyyy") + "  To " + " " + t.ToString("dd/MMM/yyyy") + " \n\n"));
                    headerDate.Colspan = columnscount;
                    headerDate.Phrase.Font.Size = 12;
                    headerDate.Phrase.Font.SetStyle(1);
                    headerDate.BorderWidth = 0;
                    headerDate.HorizontalAlignment = 1;
                    objpdftable.AddCell(headerDate);

                    // Header labels come from the grid's column definitions (HeaderText), not from
                    // rendered header cells.
                    for (int j = 0; j < columnscount; j++)
                    {
                        PdfPCell objpdfcell2 = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                        objpdfcell2.Phrase.Font.Size = 10;
                        objpdfcell2.Phrase.Font.SetStyle(1);
                        objpdfcell2.HorizontalAlignment = 1;
                        objpdftable.AddCell(objpdfcell2);
                    }

                    //For Rows
                    int cc = gvDept.Columns.Count;
                    int gg = gvDept.Rows.Count;

                    // Cells are added cc per grid row, and the table wraps them into rows of
                    // columnscount. Grid text is HTML in which an empty cell renders as "&nbsp;",
                    // so that entity becomes a space.
                    for (int i = 0; i < gg; i++)
                    {
                        for (int j = 0; j < cc; j++)
                        {
                            PdfPCell objpdfcell1 = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            objpdfcell1.Phrase.Font.Size = 9;
                            objpdfcell1.HorizontalAlignment = 0;
                            objpdftable.AddCell(objpdfcell1);
                        }
                    }

                    // Adds one more cell, with no text, after the data rows.
                    PdfPCell space = new PdfPCell(new Phrase(""));
                    objpdftable.AddCell(space);


                    objdocument.Add(objpdftable);
                    objdocument.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Cargo_Names_" + dateString + "_" + timespanString + ".pdf");
                    // Response.End stops the request by throwing ThreadAbortException, so the
                    // bytes already written are sent unchanged.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so the general catch below does not clear a finished download when
                // Response.End aborts the thread.
                throw;
            }
            catch (Exception)
            {
                // Any other failure discards the buffered output and shows a message instead of a
                // partial file.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                var dateString = DateTime.Now.ToString("dd/MM/yyyy") ;
                var timespanString = DateTime.Now.ToString("hh:mm:ss");
                // As in the PDF export, paging is turned off before binding so every matching row
                // is exported.
                gvDept.AllowPaging = false;

                Cargo objcargo = new Cargo();
                gvDept.DataSource = objcargo.GetCargos_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                else
                {
                    gvDept.Visible = true;
                    var package = new ExcelPackage();
                    var ws = package.Workbook.Worksheets.Add("CargoNames");

                    int mColCnt = gvDept.Columns.Count;
                    int mRowCnt = gvDept.Rows.Count;

                    // Excel headers are read from the rendered HeaderRow cells, while the PDF uses
                    // each column's HeaderText.
                    GridViewRow HeaderRow = gvDept.HeaderRow;

                    // EPPlus cells are 1-based. Headers fill sheet row 1, and grid row i-1 lands
                    // in sheet row i+1, so grid row 0 goes to row 2 and grid column j-1 to column
                    // j.
                    for (int i = 1; i <= mColCnt; i++)
                    {
                        ws.Cells[1, i].Value = HeaderRow.Cells[i - 1].Text;
                    }

                    for (int i = 1; i <= mRowCnt; i++)
                    {
                        for (int j = 1; j <= mColCnt; j++)
                        {
                            ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The package is saved into memory and then copied to the response. The
                    // finally block disposes the stream even though Response.End throws.
                    var output = new MemoryStream();
                    try
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Cargo_Names_" + dateString + "_" + timespanString + ".xlsx");
                        package.SaveAs(output);
                        output.WriteTo(Response.OutputStream);
                        // Flush sends the headers and the workbook bytes before End aborts the
                        // request.
                        Response.Flush();
                        Response.End();

                    }
                    finally
                    {
                        if (output != null)
                            output.Dispose();
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }
        }

        public void Alert(Page page, string message)
        {
            // The message is wrapped in single quotes inside a JavaScript alert call, and every
            // caller here passes a fixed literal.
            string messagetoShow = "alert('" + message + "');";
            // Registering through ScriptManager makes the alert run after partial UpdatePanel
            // postbacks as well as full page loads. The final true adds the script tags.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", messagetoShow, true);
        }

        public Default1_custom Master
        {
            // Typed view of base.Master that exposes lbl_User. The cast throws if the page runs
            // under a master of another type.
            get { return ((Default1_custom)base.Master); }
        }
    }
}
