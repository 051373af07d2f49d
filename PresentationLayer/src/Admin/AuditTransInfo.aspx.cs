/*
 * Shows audit records of transporter registrations in a grid filtered by a from/to date range. It
 * can export the same rows as a landscape A4 PDF through iTextSharp or as an .xlsx workbook
 * through OfficeOpenXml. Each handler creates a new Registration and rebinds gvDept, because the
 * page keeps no data between postbacks. gvRowDataBound turns coded cell values into words as each
 * row binds, so both exports, which read the rendered cell text, contain the words rather than the
 * codes. Both exports first turn paging off so that gvDept.Rows holds every matching row, not just
 * the current page.
 */
using System;
using System.IO;

using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Web.Services;
using System.Web.Configuration;
using System.Data.SqlClient;

using System.Web.SessionState;


using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;


namespace PresentationLayer.Admin
{
    public partial class AuditTransInfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin ID in session the request is redirected to the start page before
            // anything is bound.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!IsPostBack)
            {
                Page.DataBind();
                cmpVal.Validate();

                Registration ls = new Registration();

            }
        }
        public override void VerifyRenderingInServerForm(Control control)
        {

        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // The date filter is kept across pages only when both boxes hold text; if either is
            // empty, paging falls back to the unfiltered GetAllRegDetails_Audit. DateTime.Parse
            // throws on text it cannot read.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                Registration ls = new Registration();
                gvDept.DataSource = ls.GetAllRegDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                Registration ls = new Registration();
                gvDept.DataSource = ls.GetAllRegDetails_Audit();
                gvDept.DataBind();

            }

        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit ls = new NewPermit();
            Registration lg = new Registration();

            // Column positions are fixed: cell 1 holds an action code and cell 3 a type flag, and
            // header and footer rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cell = e.Row.Cells[1];
                TableCell cell1 = e.Row.Cells[3];

                // The checks run one after another, but a replaced value such as "Insert" matches
                // none of the later single-letter tests, so each cell is mapped at most once.
                // Codes other than I, U and D are left as they are.
                if (cell.Text == "I")
                {
                    cell.Text = "Insert";
                }
                if (cell.Text == "U")
                {
                    cell.Text = "Update";
                }
                if (cell.Text == "D")
                {
                    cell.Text = "Delete";
                }

                // Only the text "0" becomes "Individual"; every other value, including an empty
                // cell, becomes "Company".
                if (cell1.Text == "0")
                {
                    cell1.Text = "Individual";

                }
                else
                {
                    cell1.Text = "Company";

                }

            }

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
          
                // The grid is hidden first and shown again only when the query returned rows, so
                // an empty result leaves no old table on screen. DateTime.Parse throws if either
                // date box is empty or unreadable.
                gvDept.Visible = false;
                Registration ls = new Registration();
                gvDept.DataSource = ls.GetAllRegDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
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
                DateTime d = System.DateTime.Now;
                // The date uses day/month/year and the time uses the 12-hour clock without AM/PM;
                // both go into the download file name.
                string date = d.ToString("dd/MM/yyyy");
                string time = System.DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;
                Registration ls = new Registration();
                gvDept.DataSource = ls.GetAllRegDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;


                // The number of declared grid columns sets the PDF table width, and every title
                // cell spans all of them.
                int iCol = gvDept.Columns.Count;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    // A4 turned to landscape, with margins of 12 points left, 12 right, 30 top and
                    // 5 bottom.
                    Document document = new Document(iTextSharp.text.PageSize.A4.Rotate(), 12, 12, 30, 5);
                    // The PDF is written straight into the response output; the content type and
                    // disposition headers set after Close still apply only because the response
                    // output is buffered.
                    PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);

                    document.Open();
                    iTextSharp.text.Image GIF = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    GIF.ScalePercent(50f, 50f);

                    PdfPTable pdfTable = new PdfPTable(iCol);
                    PdfPCell pdfcellima1 = new PdfPCell(GIF);
                    pdfcellima1.Colspan = iCol;
                    pdfcellima1.BorderWidth = 0f;
                    pdfcellima1.HorizontalAlignment = 1;

                    PdfPCell cell3 = new PdfPCell(new Phrase("STATE OF EXAMPLELAND \n DEPARTMENT FOR ROAD HAULAGE \n"));
                    cell3.Colspan = iCol;
                    cell3.Phrase.Font.Size = 12;
                    cell3.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cell3.BorderWidth = 0f;
                    cell3.HorizontalAlignment = 1;
                    // The heading text is added before the logo cell, so the printed order is
                    // heading, then image, then the date-range line.
                    pdfTable.AddCell(cell3);


                    pdfTable.AddCell(pdfcellima1);
                    DateTime dt = System.Convert.ToDateTime(txtFDate.Text);
                    DateTime dt1 = System.Convert.ToDateTime(txtTDate.Text);

                    // "dd/MMM/yyyy" prints the month as an abbreviated name, for example
                    // 05/Mar/2021 style, taken from the parsed contents of the two date boxes.
                    PdfPCell cellModeh = new PdfPCell(new Phrase("\n Transporters Info  \n\n  From  "+ dt.ToString("dd/MMM/yyyy") + "  To  "+ dt1.ToString("dd/MMM/yyyy") + " \n\n"));
                    cellModeh.Colspan = iCol;
                    cellModeh.Phrase.Font.Size = 12;
                    cellModeh.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cellModeh.BorderWidth = 0f;
                    cellModeh.HorizontalAlignment = 1;
                    pdfTable.AddCell(cellModeh);

                    PdfPCell cellEmp;

                    // PDF headers come from each column's HeaderText, while the Excel export reads
                    // the rendered header row instead.
                    for (int k = 0; k < iCol; k++)
                    {
                        cellEmp = new PdfPCell(new Phrase(gvDept.Columns[k].HeaderText));
                        cellEmp.Phrase.Font.Size = 10;
                        cellEmp.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                        cellEmp.HorizontalAlignment = 1;
                        pdfTable.AddCell(cellEmp);
                    }



                    int cellcount = gvDept.Columns.Count;   //Finding Number of Coulumns in a Gridview
                    int rowcount = gvDept.Rows.Count;   //Finding Number of Rows in a Gridview

                    for (int i = 0; i < rowcount; i++)     //Executes no. of times equal to rows
                    {
                        for (int j = 0; j < cellcount; j++)     //Executes no. of times equals to columns.
                        {
                            // Cell text is read after gvRowDataBound has replaced the codes, and
                            // the "&nbsp;" that GridView renders for empty cells is turned into a
                            // plain space.
                            PdfPCell cellemp = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            cellemp.Phrase.Font.Size = 9;
                            cellemp.HorizontalAlignment = 0;
                            pdfTable.AddCell(cellemp);
                        }
                    }

                    PdfPCell cellemp1 = new PdfPCell(new Phrase(""));
                    pdfTable.AddCell(cellemp1);


                    document.Add(pdfTable);
                    // Closing the document finishes writing the PDF into the response;
                    // Response.End then stops the page's HTML from being added after it.
                    document.Close();



                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Transporter_Info_" + date + "_" + time + ".pdf");
                    Response.End();
                }

            }

            catch (System.Threading.ThreadAbortException)
            {
                // Response.End raises ThreadAbortException. Rethrowing it here keeps the general
                // catch below from treating a successful download as a failure.
                throw;
            }
            catch
            {
                // On any other error, the partly written output is cleared and replaced by an HTML
                // page that shows an alert.
                Response.Clear();
                Response.ContentType = "text/html";
                Alert(Page, "PDF export failed");
            }

        }
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime d = System.DateTime.Now;
                string date = d.ToString("dd/MM/yyyy");
                string time = System.DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;
                Registration ls = new Registration();
                gvDept.DataSource = ls.GetAllRegDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    ExcelPackage excel = new ExcelPackage();
                    var workSheet = excel.Workbook.Worksheets.Add("TransporterInfo");
                    int iCol = gvDept.Columns.Count;
                    int iRow = gvDept.Rows.Count;



                    GridViewRow HeaderRow = gvDept.HeaderRow;

                    // Worksheet cells are 1-based. Row 1 takes the rendered header texts, and grid
                    // row i-1 goes to sheet row i+1; for example, the first data row (index 0)
                    // lands in sheet row 2.
                    for (int i = 1; i <= iCol; i++)
                    {
                        workSheet.Cells[1, i].Value = HeaderRow.Cells[i - 1].Text;
                    }

                    for (int i = 1; i <= iRow; i++)
                    {
                        for (int j = 1; j <= iCol; j++)
                        {
                            workSheet.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The workbook is saved to memory first and then copied into the response.
                    // Response.End throws ThreadAbortException, which the runtime raises again
                    // after the empty catch below; any other error ends the click with no file and
                    // no message.
                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Transporter_Info" + date + "_" + time + ".xlsx");
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();

                    }


                }
            }
            catch
            {

            }


        }


        /// <summary>
        /// Unlike the alerts on the other admin pages, this one only shows the message and does not
        /// reload the page.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        #region "Properties"

        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }

        #endregion
    }
}
