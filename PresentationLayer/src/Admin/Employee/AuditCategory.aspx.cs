/*
 * Lists the audit trail of category records in a GridView and lets the user download a date-range
 * slice of it as a PDF or an Excel workbook. Each request first checks the session and the rights
 * held for the "Audit Trail" screen, redirecting on failure and showing the search, PDF and Excel
 * buttons according to the View, Add and Update rights. On first load the grid is bound to the
 * whole audit list. The search and both exports parse the two date boxes, rebind the grid through
 * GetCategoryDetails_Audit_Date, and alert and stop when nothing matches. The exports copy the
 * bound cell text into an iTextSharp table or an OfficeOpenXml sheet and stream the file as the
 * response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BusinessLayer.BusinessEntities.Admin;
using System.Web.Services;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using OfficeOpenXml;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditCategory : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // With only a URL, Response.Redirect ends the response, so execution stops before
            // Session["RCODE"] is read.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ARights objRAuth = new ARights();
            string Code = string.Empty;
            string MCode = string.Empty;
            Code = Session["RCODE"].ToString();
            // Gives the MCode used by GetScreen; a null result leaves MCode as an empty string for
            // that call.
            ARights objRAuth2 = objRAuth.GetScreen_EMP_Trans(Code);
            if (objRAuth2 != null)
            {
                MCode = objRAuth2.MCode;
            }

            // Rights are fetched again on every postback, so button visibility always reflects the
            // latest rights record.
            ARights objRAuth1 = objRAuth.GetScreen(Code, MCode, "Audit Trail");
            if (objRAuth1 != null)
            {
                // A user with none of the four rights is sent to the dashboard, as is one with no
                // rights record at all (the else below).
                if (objRAuth1.Add == "N" && objRAuth1.Update == "N" && objRAuth1.Delete == "N" && objRAuth1.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // Only an exact "Y" shows a button: View controls the search, Add the PDF export
                // and Update the Excel export. Any other value hides it, and Delete has no button
                // of its own.
                if (objRAuth1.View == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                if (objRAuth1.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }

                if (objRAuth1.Update == "Y")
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
            // On first load the header label and the master page's user label are set, and the
            // grid is bound to the audit list without any date range.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();
                CategoryDetails obj = new CategoryDetails();
                gvDept.DataSource = obj.GetCategoryDetails_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Left empty so that rendering a server control outside the server form does not raise the
        /// base class's exception.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)

        {
        }
        /// <summary>
        /// Paging needs a fresh bind because the grid's data is supplied in code. Filled date boxes
        /// select the date-filtered query and empty ones select the full list; the current box
        /// contents are used even if they were never submitted.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if ((txtFDate.Text != "") && (txtTDate.Text != ""))
            {
                // The new index is applied before binding, so the bind shows that page.
                gvDept.PageIndex = e.NewPageIndex;
                CategoryDetails obj = new CategoryDetails();
                gvDept.DataSource = obj.GetCategoryDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                CategoryDetails obj = new CategoryDetails();
                gvDept.DataSource = obj.GetCategoryDetails_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Replaces the operation code in column index 1 with its full word, so "I" shows as
        /// "Insert"; unmatched values stay as they are. Because this runs during every bind, the
        /// exported files carry the full words.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tblStatus = e.Row.Cells[1];
                if (tblStatus.Text == "I")
                {
                    tblStatus.Text = "Insert";
                }
                if (tblStatus.Text == "U")
                {
                    tblStatus.Text = "Update";
                }
                if (tblStatus.Text == "D")
                {
                    tblStatus.Text = "Delete";
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Hidden up front so an empty result leaves the grid out of view. Both boxes are
            // parsed with the server culture, and unparseable text throws.
            gvDept.Visible = false;
            CategoryDetails obj = new CategoryDetails();
            gvDept.DataSource = obj.GetCategoryDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                string date = System.DateTime.Now.ToString("dd/MM/yyyy");
                string time = System.DateTime.Now.ToString("hh:mm:ss");
                // With paging off, Rows contains every record in the range rather than one page,
                // which is what the export loops read.
                gvDept.AllowPaging = false;
                CategoryDetails obj = new CategoryDetails();
                gvDept.DataSource = obj.GetCategoryDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                }
                int iColCount = gvDept.Columns.Count;

                // A4 turned to landscape, with margins of 12 points left and right, 30 at the top
                // and 5 at the bottom. The PDF is written directly into the response output.
                iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12, 12, 30, 5);
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();

                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                gif.ScalePercent(50f, 50f);
                // A single table with one column per grid column carries the banner, the header
                // row and the data. For example, 4 columns and 10 rows give 4 header cells and 40
                // data cells.
                iTextSharp.text.pdf.PdfPTable tbl1 = new iTextSharp.text.pdf.PdfPTable(iColCount);

                iTextSharp.text.pdf.PdfPCell cell1 = new iTextSharp.text.pdf.PdfPCell(gif);
                cell1.Colspan = iColCount;
                cell1.BorderWidth = 0f;
                // An alignment of 1 centres the cell; the data cells use 0 for left alignment.
                cell1.HorizontalAlignment = 1;

                iTextSharp.text.pdf.PdfPCell cell2 = new iTextSharp.text.pdf.PdfPCell(new Phrase("THE FEDERAL STATE OF NORTHLAND \n DEPARTMENT OF ROADS AND INFRASTRUCTURE \n"));
                cell2.Colspan = iColCount;
                cell2.Phrase.Font.Size = 12;
                cell2.Phrase.Font.SetStyle(Font.BOLD);
                cell2.BorderWidth = 0f;
                cell2.HorizontalAlignment = 1;

                // Adding the title before the image puts the heading text above the image.
                tbl1.AddCell(cell2);
                tbl1.AddCell(cell1);
                DateTime FDate = Convert.ToDateTime(txtFDate.Text);
                DateTime TDate = Convert.ToDateTime(txtTDate.Text);
                // The heading shows the requested range, each date given as day, abbreviated month
                // and year.
                iTextSharp.text.pdf.PdfPCell cell3 = new iTextSharp.text.pdf.PdfPCell(new Phrase("\n Categories  \n\n  From  " + FDate.ToString("dd/MMM/yyyy") + "  To  " + TDate.ToString("dd/MMM/yyyy") + " \n\n"));
                cell3.Colspan = iColCount;
                cell3.Phrase.Font.Size = 12;
                cell3.Phrase.Font.SetStyle(Font.BOLD);
                cell3.BorderWidth = 0f;
                cell3.HorizontalAlignment = 1;
                tbl1.AddCell(cell3);
                for (int k = 0; k < iColCount; k++)
                {
                    PdfPCell cell4 = new iTextSharp.text.pdf.PdfPCell(new Phrase(gvDept.Columns[k].HeaderText));
                    cell4.Phrase.Font.Size = 10;
                    cell4.Phrase.Font.SetStyle(Font.BOLD);
                    cell4.HorizontalAlignment = 1;
                    tbl1.AddCell(cell4);
                }

                // This holds the column count, not a row count, and bounds the inner loop over
                // cells.
                int rows = gvDept.Columns.Count;

                for (int i = 0; i < gvDept.Rows.Count; i++)
                {
                    for (int j = 0; j < rows; j++)
                    {
                        // Cells from empty values render as "&nbsp;". That is replaced with a
                        // space so the entity does not appear as literal text in the PDF.
                        PdfPCell cell5 = new iTextSharp.text.pdf.PdfPCell(new Phrase((gvDept.Rows[i].Cells[j].Text).Replace("&nbsp;", " ")));
                        cell5.Phrase.Font.Size = 9;
                        cell5.HorizontalAlignment = 0;
                        tbl1.AddCell(cell5);
                    }
                }
                PdfPCell cell6 = new iTextSharp.text.pdf.PdfPCell(new Phrase(""));
                tbl1.AddCell(cell6);
                document.Add(tbl1);
                document.Close();
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; " + "filename=Categories_" + date + "_" + time + ".pdf");
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The abort thrown by Response.End is passed on, so the general catch does not
                // wipe out a completed PDF.
                throw;
            }
            catch (Exception)
            {
                // ClearContent removes any partly written PDF from the buffer before the alert is
                // queued.
                Response.ClearContent();
                Alert(this.Page, "Unable to create the PDF file");
            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string date = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");
                // Paging is switched off so the sheet gets all matching records, not only the
                // displayed page.
                gvDept.AllowPaging = false;
                CategoryDetails obj = new CategoryDetails();
                gvDept.DataSource = obj.GetCategoryDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                }
                // Sheet cells are 1-based: headers fill row 1 and grid row i - 1 fills sheet row i
                // + 1. For example, a grid with 3 rows fills sheet rows 2 to 4.
                ExcelPackage pck = new ExcelPackage();
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Categories");
                int iColCount = gvDept.Columns.Count;
                int iRowCount = gvDept.Rows.Count;

                // Header text is taken from the rendered header row here; the PDF export uses the
                // columns' HeaderText instead.
                GridViewRow row1 = gvDept.HeaderRow;
                for (int i = 1; i <= iColCount; i++)
                {
                    ws.Cells[1, i].Value = row1.Cells[i - 1].Text;
                }

                for (int i = 1; i <= iRowCount; i++)
                {
                    for (int j = 1; j <= iColCount; j++)
                    {
                        // Empty values render as "&nbsp;" in the grid. That is replaced with a
                        // space before the value is stored in the sheet.
                        ws.Cells[i + 1, j].Value = (gvDept.Rows[i - 1].Cells[j - 1].Text).Replace("&nbsp;", " ");
                    }
                }

                // The workbook is serialised to memory, written to the output, flushed and ended;
                // disposal still happens when Response.End throws.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Categories_" + date + "_" + time + ".xlsx");
                    pck.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Passes on Response.End's abort so a delivered workbook is not cleared and
                // reported as a failure.
                throw;
            }
            catch (Exception)
            {
                // Drops any partial output before the failure alert is registered.
                Response.ClearContent();
                Alert(this.Page, "Unable to create the Excel file");
            }
        }
        /// <summary>
        /// Builds a JavaScript alert and registers it through ScriptManager, so it also runs after
        /// UpdatePanel partial postbacks. All calls share the key "MyApplication" with the page
        /// type.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)

        {
            string script = "alert('" + message + "');";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Exposes the master page as Default1_custom so lbl_User is reachable; the cast throws if
        /// the page uses a different master type.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
    }
}
