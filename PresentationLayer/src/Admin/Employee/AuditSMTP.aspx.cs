/*
 * Lists audit records for SMTP settings in a grid, filters them by a from/to date range, and
 * exports the filtered rows as a PDF or an Excel download. Page_Load sends users without a session
 * or without "Audit Trail" rights away, and uses those rights to show or hide the search, PDF and
 * Excel buttons. On the first request the grid gets the unfiltered audit list. After that, the
 * submit, paging and export handlers rebind the grid from the date text boxes. gvRowDataBound
 * turns action codes into words on each bind, and the exports copy the grid's cell texts into
 * their output.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.IO;
using System.Net.Mail;
using BusinessLayer.BusinessEntities.Admin;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Web.Services;
using Newtonsoft.Json.Linq;
using AjaxControlToolkit;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.UI.DataVisualization.Charting;
using Newtonsoft.Json;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditSMTP : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Without a designation in session the user goes to the start page. The one-argument
            // Redirect ends the request, so the later Session reads are skipped.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights objrights = new ARights();
            string strRoleCode = string.Empty;
            string strMaincode = string.Empty;
            // RCODE is expected in session alongside Designation; ToString on a missing entry
            // throws.
            strRoleCode = Session["RCODE"].ToString();
            // The main code comes from the role's transaction-screen row. If there is no row, an
            // empty main code is passed to GetScreen.
            ARights obj = objrights.GetScreen_EMP_Trans(strRoleCode);
            if (obj != null)
            {
                strMaincode = obj.MCode;
            }

            // Without a rights row for this role and screen, the user is sent to the dashboard.
            ARights objRIGHT = objrights.GetScreen(strRoleCode, strMaincode, "Audit Trail");
            if (objRIGHT != null)
            {
                // The page is left only when every right, Delete included, is "N". No button below
                // is tied to Delete.
                if ((objRIGHT.Add == "N") && (objRIGHT.Update == "N") && (objRIGHT.Delete == "N") && (objRIGHT.View == "N"))
                {
                    Response.Redirect("Dashboard.aspx");
                }

                // View controls the search button, Add controls the PDF export and Update controls
                // the Excel export.
                if (objRIGHT.View == "Y")
                    btnSubmit.Visible = true;
                else
                    btnSubmit.Visible = false;

                if (objRIGHT.Add == "Y")
                    btnPdf.Visible = true;
                else
                    btnPdf.Visible = false;

                if (objRIGHT.Update == "Y")
                    btnExcel.Visible = true;
                else
                    btnExcel.Visible = false;
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }

            // Runs only on the first request. Here the labels are set before Page.DataBind, and
            // the grid is filled last.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // Relies on the typed Master property below and the lbl_User member of that master
                // page.
                Master.lbl_User = Session["EFullName"].ToString();

                Page.DataBind();
                cmpVal.Validate();
                S_SMTP obj1 = new S_SMTP();
                // The first view shows the unfiltered audit records.
                gvDept.DataSource = obj1.GetSMTPS_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>  
        /// Skips the check that a control is rendered inside a server form.  
        /// </summary>  
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        /// <summary>
        /// The rebind matches what the grid shows: both date boxes filled selects the date-filtered
        /// list, otherwise the full list is used. The new PageIndex is set before DataBind so the
        /// requested page renders. DateTime.Parse uses the current culture and throws on text it
        /// cannot read.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                S_SMTP obj1 = new S_SMTP();
                gvDept.DataSource = obj1.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                S_SMTP obj1 = new S_SMTP();
                gvDept.DataSource = obj1.GetSMTPS_Audit();
                gvDept.DataBind();
            }

        }

        /// <summary>
        /// Data rows only: cell 1 holds the action code, and "I", "U" and "D" are replaced by
        /// "Insert", "Update" and "Delete". Other values stay unchanged. Because the exports read
        /// cell texts, they carry the words as well.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tcell = e.Row.Cells[1];
                if (tcell.Text == "I")
                {
                    tcell.Text = "Insert";
                }
                if (tcell.Text == "U")
                {
                    tcell.Text = "Update";
                }
                if (tcell.Text == "D")
                {
                    tcell.Text = "Delete";
                }

            }
        }

        /// <summary>
        /// Hides the grid, binds the date-filtered list, and shows the grid again only if rows came
        /// back; otherwise an alert says no data was found.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            S_SMTP obj1 = new S_SMTP();
            gvDept.DataSource = obj1.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
            // Errors clear the output and alert the user.
            try
            {
                // The current date and 12-hour time go only into the download file name.
                DateTime dt15 = System.DateTime.Now;
                String date = dt15.ToString("dd/MM/yyyy");
                String time = System.DateTime.Now.ToString("hh:mm:ss");

                // With paging off, gvDept.Rows holds all filtered rows, which the PDF loop reads.
                gvDept.AllowPaging = false;
                S_SMTP obj1 = new S_SMTP();
                gvDept.DataSource = obj1.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

                    // The document is landscape A4 with margins of 12 points left and right, 30
                    // points top and 5 points bottom. The PDF is written directly into
                    // Response.OutputStream.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    PdfWriter.GetInstance(document, Response.OutputStream);


                    document.Open();

                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    logo.ScalePercent(50f, 50f);
                    // There is one table column per grid column. Each of the title, logo and range
                    // cells spans every column, filling a whole row.
                    PdfPTable pdftable = new PdfPTable(columnscount);
                    PdfPCell cell = new PdfPCell(logo);
                    cell.Colspan = columnscount;
                    cell.BorderWidth = 0f;
                    cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                    PdfPCell cell1 = new PdfPCell(new Phrase("NORTHWIND STATE GOVERNMENT \n DEPARTMENT FOR INFRASTRUCTURE SERVICES \n"));
                    cell1.Colspan = columnscount;
                    cell1.Phrase.Font.Size = 12;
                    cell1.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cell1.BorderWidth = 0f;
                    cell1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                    // The title is added first, so it appears above the logo.
                    pdftable.AddCell(cell1);
                    pdftable.AddCell(cell);
                    DateTime fromDate = (Convert.ToDateTime(txtFDate.Text));
                    DateTime toDate = (Convert.ToDateTime(txtTDate.Text));

                    // The range heading prints both dates as day, abbreviated month and year.
                    PdfPCell cell3 = new PdfPCell(new Phrase("\n SMTP Settings  \n\n  From  " + fromDate.ToString("dd/MMM/yyyy") + "  To  " + toDate.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell3.Colspan = columnscount;
                    cell3.Phrase.Font.Size = 12;
                    cell3.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    cell3.BorderWidth = 0f;
                    cell3.HorizontalAlignment = 1;

                    pdftable.AddCell(cell3);
                    if (columnscount > 0)
                    {
                        for (int j = 0; j < columnscount; j++)
                        {
                            // Column headers are taken from the grid's column definitions.
                            PdfPCell cell5 = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                            cell5.Phrase.Font.Size = 10;
                            cell5.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                            cell5.HorizontalAlignment = 1;// PdfPCell.ALIGN_CENTER;
                            pdftable.AddCell(cell5);
                        }
                    }



                    int cellcount = gvDept.Columns.Count;

                    int rowcount = gvDept.Rows.Count;



                    // Table cells wrap after cellcount entries, so each grid row becomes one PDF
                    // row.
                    for (int k = 0; k < rowcount; k++)
                    {
                        for (int l = 0; l < cellcount; l++)
                        {
                            // Replaces the &nbsp; placeholder that the grid uses for empty cells.
                            PdfPCell cell7 = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[l].Text.Replace("&nbsp;", " ")));
                            cell7.Phrase.Font.Size = 9;
                            cell7.HorizontalAlignment = 0;
                            pdftable.AddCell(cell7);
                        }
                    }

                    PdfPCell cell9 = new PdfPCell(new Phrase(""));
                    pdftable.AddCell(cell9);
                    document.Add(pdftable);
                    // After Close completes the PDF in the stream, the content type and attachment
                    // header are set, and End sends the response.
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=SMTP_" + date + "_" + time + ".pdf");


                    // End throws ThreadAbortException to stop the request. The first catch
                    // rethrows it so a completed export is not reported as a failure.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Buffered response output is discarded before the failure alert is registered.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }
        }


        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime dt15 = System.DateTime.Now;
                String date = dt15.ToString("dd/MM/yyyy");
                String time = System.DateTime.Now.ToString("hh:mm:ss");

                // Paging is turned off so the workbook gets all filtered rows.
                gvDept.AllowPaging = false;
                S_SMTP obj1 = new S_SMTP();
                gvDept.DataSource = obj1.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    ExcelPackage excel = new ExcelPackage();
                    // EPPlus uses 1-based cells. Row 1 holds headers, and grid row i-1 is written
                    // to sheet row i+1, so grid row 0 goes to row 2.
                    var workSheet = excel.Workbook.Worksheets.Add("SMTP");
                    int colCount = gvDept.Columns.Count;
                    int rowCount = gvDept.Rows.Count;


                    // These headers come from the rendered header row, whereas the PDF export uses
                    // column HeaderText.
                    GridViewRow row = gvDept.HeaderRow;
                    for (int i = 1; i <= colCount; i++)
                    {
                        workSheet.Cells[1, i].Value = row.Cells[i - 1].Text;
                    }
                    for (int i = 1; i <= rowCount; i++)
                    {
                        for (int j = 1; j <= colCount; j++)
                        {
                            workSheet.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " "); ;
                        }
                    }

                    // The workbook is saved to memory and copied into the response. Flush sends
                    // it, then End stops the request.
                    using (System.IO.MemoryStream MyMemoryStream = new System.IO.MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=SMTP_" + date + "_" + time + ".xlsx");

                        excel.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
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
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }
        }

        /// <summary>
        /// Queues a browser alert with message as a startup script that runs after the page or
        /// partial update renders. ScriptManager adds the script tags because the last argument is
        /// true.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            //method to view error message
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Casts the master page to Default1_custom; any other master type makes the cast throw
        /// InvalidCastException.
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
