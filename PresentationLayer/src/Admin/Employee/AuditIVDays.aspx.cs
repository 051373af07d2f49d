/*
 * Shows audit records for invoice valid days in a grid, lets the user filter them by a from/to
 * date range, and exports the filtered rows to a PDF or an Excel download. Page_Load checks the
 * session and the role's rights for the "Audit Trail" screen. Those rights decide which of the
 * three buttons are visible, and on first load the grid is filled with the unfiltered audit list.
 * The submit, paging and export handlers all rebind the same grid from the two date text boxes,
 * and the exports then read their cell texts back out of the bound grid rows. gvRowDataBound
 * rewrites the one-letter action codes as words on every bind.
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
    public partial class AuditIVDays : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // A missing designation means there is no signed-in session. Response.Redirect with
            // one argument ends the request, so the Session reads below never run for such a user.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights objrights = new ARights();
            string strRoleCode = string.Empty;
            string strMaincode = string.Empty;
            // RCODE must be in session whenever Designation is, because ToString on a missing
            // entry throws.
            strRoleCode = Session["RCODE"].ToString();
            // The role's transaction-screen row supplies the main code. When none is found,
            // strMaincode stays empty and is still passed to GetScreen below.
            ARights obj = objrights.GetScreen_EMP_Trans(strRoleCode);
            if (obj != null)
            {
                strMaincode = obj.MCode;
            }

            // If no rights row is found for this role and screen, the user is sent to the
            // dashboard.
            ARights objRIGHT = objrights.GetScreen(strRoleCode, strMaincode, "Audit Trail");
            if (objRIGHT != null)
            {
                // Delete counts in this all-N test even though no button depends on it, so a role
                // with only Delete rights still reaches the page.
                if ((objRIGHT.Add == "N") && (objRIGHT.Update == "N") && (objRIGHT.Delete == "N") && (objRIGHT.View == "N"))
                {
                    Response.Redirect("Dashboard.aspx");
                }

                // Rights map to buttons: View shows the date search button, Add shows the PDF
                // export and Update shows the Excel export.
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

            // The labels and the first grid fill run only on the first request; postbacks rebind
            // the grid in the event handlers.
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                cmpVal.Validate();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // Master is the typed property at the end of this class, so that master page must
                // expose lbl_User.
                Master.lbl_User = Session["EFullName"].ToString();

                InvoiceDays obj1 = new InvoiceDays();
                // Before any date is chosen, the grid lists the unfiltered audit records.
                gvDept.DataSource = obj1.GetDays_Audit();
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
        /// Paging rebinds the same kind of data the grid showed: the date-filtered list when both
        /// date boxes hold text, otherwise the unfiltered list. Setting PageIndex before DataBind
        /// makes the grid render the new page. DateTime.Parse reads the text in the current culture
        /// and throws on text it cannot parse.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                InvoiceDays obj1 = new InvoiceDays();
                gvDept.DataSource = obj1.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                InvoiceDays obj1 = new InvoiceDays();
                gvDept.DataSource = obj1.GetDays_Audit();
                gvDept.DataBind();
            }

        }

        /// <summary>
        /// Column 1 holds each audit row's action code and is rewritten for display: "I" becomes
        /// "Insert", "U" becomes "Update" and "D" becomes "Delete", while any other text is left as
        /// is. Header and footer rows are skipped. The exports read these rewritten texts, so they
        /// show the words too.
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
        /// Both dates are needed here. The grid is hidden first and shown again only when the
        /// filtered bind yields rows, so an empty result leaves it hidden with an alert.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            InvoiceDays obj1 = new InvoiceDays();
            gvDept.DataSource = obj1.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
            // Any failure in the export clears the output and alerts the user.
            try
            {
                // The date and 12-hour time of the export are used only in the download file name.
                DateTime dt15 = System.DateTime.Now;
                String date = dt15.ToString("dd/MM/yyyy");
                String time = System.DateTime.Now.ToString("hh:mm:ss");

                // Paging is turned off before binding so that gvDept.Rows holds every filtered row
                // rather than one page, since the PDF rows are read from the grid.
                gvDept.AllowPaging = false;
                InvoiceDays obj1 = new InvoiceDays();
                gvDept.DataSource = obj1.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

                    // The page is landscape A4 with 12-point left and right margins, a 30-point
                    // top margin and a 5-point bottom margin. The writer is attached to
                    // Response.OutputStream, so the PDF is written straight into the response.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    PdfWriter.GetInstance(document, Response.OutputStream);


                    document.Open();

                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    logo.ScalePercent(50f, 50f);
                    // The table has one column per grid column. The title, logo and date-range
                    // cells each span all columns and so each takes a full row.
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

                    // The title cell is added before the logo cell, so the heading text sits above
                    // the image.
                    pdftable.AddCell(cell1);
                    pdftable.AddCell(cell);
                    DateTime fromDate = (Convert.ToDateTime(txtFDate.Text));
                    DateTime toDate = (Convert.ToDateTime(txtTDate.Text));

                    // The dates print as day, abbreviated month and year.
                    PdfPCell cell3 = new PdfPCell(new Phrase("\n Invoice Valid Days  \n\n  From  " + fromDate.ToString("dd/MMM/yyyy") + "  To  " + toDate.ToString("dd/MMM/yyyy") + " \n\n"));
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
                            // Header texts come from the grid's column definitions, not from the
                            // rendered header row.
                            PdfPCell cell5 = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                            cell5.Phrase.Font.Size = 10;
                            cell5.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                            cell5.HorizontalAlignment = 1;// PdfPCell.ALIGN_CENTER;
                            pdftable.AddCell(cell5);
                        }
                    }



                    int cellcount = gvDept.Columns.Count;

                    int rowcount = gvDept.Rows.Count;



                    // Cells fill the table left to right, so each grid row of cellcount cells
                    // becomes one table row.
                    for (int k = 0; k < rowcount; k++)
                    {
                        for (int l = 0; l < cellcount; l++)
                        {
                            // Empty grid cells render as &nbsp;. That text is replaced so it does
                            // not show literally in the PDF.
                            PdfPCell cell7 = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[l].Text.Replace("&nbsp;", " ")));
                            cell7.Phrase.Font.Size = 9;
                            cell7.HorizontalAlignment = 0;
                            pdftable.AddCell(cell7);
                        }
                    }

                    PdfPCell cell9 = new PdfPCell(new Phrase(""));
                    pdftable.AddCell(cell9);
                    document.Add(pdftable);
                    // Close finishes the PDF in the response stream. The content type and
                    // attachment header are then set before End sends the response.
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Invoice_Days_" + date + "_" + time + ".pdf");


                    // Response.End stops the request by throwing ThreadAbortException. The first
                    // catch rethrows it unchanged so it is not reported as an export failure.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                // Clear drops whatever was buffered for the response before the alert script is
                // registered.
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

                // As in the PDF export, paging is off so that every filtered row is written, not
                // just the current page.
                gvDept.AllowPaging = false;
                InvoiceDays obj1 = new InvoiceDays();
                gvDept.DataSource = obj1.GetDays_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                    // EPPlus cells are 1-based: headers go in row 1, and grid row i-1 goes in
                    // sheet row i+1. For example, grid row 0 lands in sheet row 2.
                    var workSheet = excel.Workbook.Worksheets.Add("InvoiceDays");
                    int colCount = gvDept.Columns.Count;
                    int rowCount = gvDept.Rows.Count;


                    // Headers here come from the rendered header row's cell texts, unlike the PDF
                    // export, which uses the columns' HeaderText.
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

                    // The package is saved into memory and then copied to the response. Flush
                    // sends the bytes before End stops the request, which the ThreadAbortException
                    // catch lets through.
                    using (System.IO.MemoryStream MyMemoryStream = new System.IO.MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Invoice_Days_" + date + "_" + time + ".xlsx");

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
        /// Registers a startup script that shows message in a browser alert once the page or
        /// partial update renders. The last argument makes ScriptManager add the script tags.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            //method to view error message
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Gives typed access to the master page; the cast throws InvalidCastException if the page
        /// uses a master of another type.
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
