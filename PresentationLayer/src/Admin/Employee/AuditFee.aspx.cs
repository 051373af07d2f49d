/*
 * Lists permit-fee audit records in a paged grid and exports a date-filtered copy as a PDF or
 * Excel download. Each request checks the session and the "Audit Trail" screen rights first; these
 * decide whether the page stays open and which of Submit, PDF and Excel appear. The first load
 * binds all fee audit records, while Submit, paging with both dates filled, and the two exports
 * bind the date-range query instead. The exports read the bound grid's cell text, so they show the
 * operation words written during row binding.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;
using PresentationLayer;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlClient;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditFee : Page
    {
        /// <summary>
        /// Kept empty so the base method's check, which throws for a server control rendered
        /// outside a runat=server form, is skipped.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        #region "Page Load"
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing designation sends the user to the start page; the one-argument Redirect
            // ends the response, so the rights code below does not run.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ARights eCK_V = new ARights();
            string rcode = string.Empty;
            string mcode = string.Empty;
            rcode = Session["RCODE"].ToString();

            // The module code comes from the employee transaction lookup; on a null result mcode
            // stays empty and is passed as is to GetScreen.
            ARights OK = eCK_V.GetScreen_EMP_Trans(rcode);
            if (OK != null)
            {
                mcode = OK.MCode;
            }
            // Rights are checked on every request, so visibility is reset on each postback. No
            // rights row, or "N" for all four flags, redirects to the dashboard.
            ARights OR = eCK_V.GetScreen(rcode, mcode, "Audit Trail");
            if (OR != null)
            {
                if (OR.Add == "N" && OR.Update == "N" && OR.Delete == "N" && OR.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // View controls Submit, Add controls PDF and Update controls Excel; only "Y" shows
                // a button. Delete matters only for the all-"N" redirect.
                if (OR.View == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                if (OR.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }

                if (OR.Update == "Y")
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
                Response.Redirect("Dashboard.aspx");
            }

            // Labels, markup binding and the unfiltered list are set only on the first request; on
            // postbacks the event handlers do the rebinding.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                // The compare validator runs once on the first load, before any date has been
                // entered.
                cmpVal.Validate();               
                    PermitAmount s = new PermitAmount();
                    gvDept.DataSource = s.GetFees_Audit();
                    gvDept.DataBind();
            }
        }
        #endregion "Page Load"
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // With both dates present, paging stays within the filtered range; otherwise it pages
            // the full list. Setting PageIndex before DataBind makes the bind show the chosen
            // page.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                PermitAmount at = new PermitAmount();
                gvDept.DataSource = at.GetFees_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                PermitAmount at = new PermitAmount();
                gvDept.DataSource = at.GetFees_Audit();
                gvDept.DataBind();
            }
        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped. Cell 1 carries a one-letter code, so "I" becomes
            // "Insert"; unknown text stays unchanged. A replaced word matches none of the later
            // tests, so each row changes at most once.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell statusCell = e.Row.Cells[1];
                if (statusCell.Text == "I")
                { statusCell.Text = "Insert"; }
                if (statusCell.Text == "U")
                { statusCell.Text = "Update"; }
                if (statusCell.Text == "D")
                { statusCell.Text = "Delete"; }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // Hiding the grid before binding keeps it hidden when the range is empty and the alert
            // appears. Both dates are parsed with the current culture.
            gvDept.Visible = false;
            PermitAmount at = new PermitAmount();
            gvDept.DataSource = at.GetFees_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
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
                string DT, TM;
                // Request date and time form part of the file name; "hh" gives a 12-hour clock
                // without an AM/PM marker.
                DT = DateTime.Now.ToString("dd/MM/yyyy");
                TM = DateTime.Now.ToString("hh:mm:ss");
                // Paging is disabled before binding so Rows holds every record in the range, not
                // only the current page.
                gvDept.AllowPaging = false;
                PermitAmount at = new PermitAmount();
                gvDept.DataSource = at.GetFees_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

                    #region "Report Format"
                    // Landscape A4 with 12-point side margins, 30 on top and 5 at the bottom.
                    // Output goes directly into the response stream, so a failure later must clear
                    // what was already written.
                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    var imagePath2 = HttpContext.Current.Server.MapPath("~/images/coarm.JPG");
                    iTextSharp.text.Image gifd2 = iTextSharp.text.Image.GetInstance(imagePath2);
                    gifd2.ScalePercent(50f, 50f);

                    // Table width equals the grid's column count; the title, crest and range cells
                    // span every column and each fill one row. The title is added first, so it
                    // prints above the crest.
                    PdfPTable datatable = new PdfPTable(columnscount);
                    PdfPCell cell3 = new PdfPCell(gifd2);
                    cell3.Colspan = columnscount;

                    cell3.BorderWidth = 0;
                    cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    PdfPCell cell2 = new PdfPCell(new Phrase("CONTOSO NATIONAL GOVERNMENT \n DEPARTMENT OF ROAD PERMITS \n"));
                    cell2.Colspan = columnscount;
                    cell2.Phrase.Font.Size = 12;
                    cell2.Phrase.Font.SetStyle(Font.BOLD);
                    cell2.BorderWidth = 0;
                    cell2.HorizontalAlignment = 1;
                    datatable.AddCell(cell2);

                    datatable.AddCell(cell3);

                    DateTime fdate;
                    fdate = Convert.ToDateTime(this.txtFDate.Text);
                    DateTime tdate;
                    tdate = Convert.ToDateTime(this.txtTDate.Text);

                    // dd/MMM/yyyy shows the day as two digits, the month as its short name such as
                    // Mar, and the full year.
                    PdfPCell cell4 = new PdfPCell(new Phrase("\n Permit Fee  \n\n  From  " + fdate.ToString("dd/MMM/yyyy") + "  To  " + tdate.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell4.Colspan = columnscount;
                    cell4.Phrase.Font.Size = 12;
                    cell4.Phrase.Font.SetStyle(Font.BOLD);
                    cell4.BorderWidth = 0;
                    cell4.HorizontalAlignment = 1;

                    datatable.AddCell(cell4);

                    #region "Header Report"
                    // Each column's HeaderText becomes one bold, centred cell, so the headers fill
                    // exactly one table row.
                    for (int c = 0; c < columnscount; c++)
                    {
                        PdfPCell cell = new PdfPCell(new Phrase(gvDept.Columns[c].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(Font.BOLD);
                        cell.HorizontalAlignment = 1;
                        datatable.AddCell(cell);
                    }
                    #endregion
                    #region "Body Report"
                    int colcount_val = gvDept.Columns.Count;

                    // Every grid row adds colcount_val cells, filling one table row. "&nbsp;",
                    // which GridView emits for empty cells, is replaced with a space.
                    for (int i = 0; i < gvDept.Rows.Count; i++)
                    {
                        for (int j = 0; j < colcount_val; j++)
                        {
                            PdfPCell cell = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));

                            cell.Phrase.Font.Size = 9;
                            cell.HorizontalAlignment = 0;
                            datatable.AddCell(cell);
                        }
                    }
                    #endregion
                    #region "Footer Report"
                    // One empty cell is added after the last body row.
                    PdfPCell cell1 = new PdfPCell(new Phrase(""));
                    datatable.AddCell(cell1);
                    #endregion
                    #endregion
                    // Close completes the PDF; then the content type and attachment name are set
                    // and Response.End sends the file and stops the request.
                    document.Add(datatable);
                    document.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Permit_Fee_" + DT + "_" + TM + ".pdf");
                    Response.End();
                }
            }

            catch (System.Threading.ThreadAbortException)
            {
                // Response.End raises ThreadAbortException; rethrowing it keeps the general
                // handler below from clearing a finished download.
                throw;
            }
            catch (Exception)
            {
                // Other errors clear the partly written output, then register the alert.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }



        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string DT, TM;
                DT = DateTime.Now.ToString("dd/MM/yyyy");
                TM = DateTime.Now.ToString("hh:mm:ss");

                // Paging is switched off, as in the PDF export, so the sheet gets every matching
                // row.
                gvDept.AllowPaging = false;
                PermitAmount at = new PermitAmount();
                gvDept.DataSource = at.GetFees_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage();
                    // Worksheet cells are 1-based: headers sit on row 1 and grid row r goes to row
                    // r + 2, so grid row 3 lands on row 5. Grid cell c goes to column c + 1.
                    var workSheet = excel.Workbook.Worksheets.Add("PermitFee");

                    int totalCols = gvDept.Columns.Count;
                    int totalRows = gvDept.Rows.Count;

                    // Headers here are read from the rendered HeaderRow, whereas the PDF takes
                    // each column's HeaderText.
                    GridViewRow excelHeader = gvDept.HeaderRow;

                    for (int i = 1; i <= totalCols; i++)
                    {
                        //Adding Header Row
                        workSheet.Cells[1, i].Value = excelHeader.Cells[i - 1].Text;
                    }

                    for (int rowIndex = 1; rowIndex <= totalRows; rowIndex++)
                    {
                        for (int colIndex = 1; colIndex <= totalCols; colIndex++)
                        {
                            //Removed of space which was not removed CSS style
                            workSheet.Cells[rowIndex + 1, colIndex].Value = gvDept.Rows[rowIndex - 1].Cells[colIndex - 1].Text.Replace("&nbsp;", " "); ;
                        }
                    }

                    // The workbook is written to memory, copied to the response, and flushed
                    // before End stops the request.
                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Permit_Fee" + DT + "_" + TM + ".xlsx");
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }
            }

            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // The partial response is discarded before the failure alert is registered.
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }
        }

        #region Other Methods
        /// <summary>
        /// Wraps the message in single quotes inside a JavaScript alert and registers it with
        /// ScriptManager so it runs after full and UpdatePanel postbacks alike. Because type and
        /// key "MyApplication" are fixed, a second registration in the same response is ignored;
        /// every caller here passes fixed text.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(),
                                 "MyApplication", script, true);
        }
        #endregion

    }
}
