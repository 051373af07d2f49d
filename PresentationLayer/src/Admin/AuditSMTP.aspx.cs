/*
 * Lists audit rows from S_SMTP in a paged grid and exports a chosen date range of them as a PDF or
 * Excel download. Page_Load sends visitors with no AID session value to the start page and, on
 * first load, binds the unfiltered audit list. The from and to date boxes feed the date-range
 * query used by the submit, paging and both export handlers. Each export rebinds the grid without
 * paging and reads its rendered cells, so the I/U/D wording set in gvRowDataBound also appears in
 * the files. Alert reports empty results and export failures through a startup script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;
using System.Xml.XPath;
using System.IO;
using OfficeOpenXml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using System.Drawing;

namespace PresentationLayer.Admin
{
public partial class AuditSMTP : System.Web.UI.Page
{
    #region "Properties"
    /// <summary>
    /// Typed view of the page's master; the cast throws InvalidCastException if the page runs under
    /// a master of another type.
    /// </summary>
    public Default1_admin Master
    {
        get { return (Default1_admin)base.Master; }
    }

    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Response.Redirect with one argument ends the request, so nothing below runs for a
        // visitor without an AID session value.
        if (Session["AID"] == null)
        {

            Response.Redirect("~/Default.aspx");

        }
        // First load only; on postbacks the paging and button handlers rebind the grid themselves.
        if (!Page.IsPostBack)
        {
            Page.DataBind();
            // Runs cmpVal's check once against the initial contents of the date boxes.
            cmpVal.Validate();
            S_SMTP S_SMTP = new S_SMTP();
            // No dates have been chosen yet, so the unfiltered audit list is shown.
            this.gvDept.DataSource = S_SMTP.GetSMTPS_Audit();
            this.gvDept.DataBind(); 
        
          
        }

    }
    /// <summary>
    /// Left empty so the base check that a control renders inside a runat=server form is not
    /// applied.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    /// <summary>
    /// Paging rebinds with the query that produced the current rows: the date-range query when both
    /// boxes hold text, otherwise the full list. Text that DateTime.Parse cannot read makes this
    /// handler throw.
    /// </summary>
    protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        if (txtFDate.Text != "" && txtTDate.Text != "")
        {
            this.gvDept.PageIndex = e.NewPageIndex;
            S_SMTP S_SMTP = new S_SMTP();
            this.gvDept.DataSource =S_SMTP.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            this.gvDept.DataBind();
        }
        else
        {
            this.gvDept.PageIndex = e.NewPageIndex;
            S_SMTP S_SMTP = new S_SMTP();
            this.gvDept.DataSource = S_SMTP.GetSMTPS_Audit();
            this.gvDept.DataBind();
        }

    }
    /// <summary>
    /// Turns the one-letter action code in the second column (index 1) into a word, for example "U"
    /// becomes "Update". A replaced word matches none of the later checks, so each cell changes at
    /// most once, and any other value is left as it is.
    /// </summary>
    protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
    {
       
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            TableCell cell = e.Row.Cells[1];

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

        }
    }
    /// <summary>
    /// The grid is hidden before binding, so when the range returns no rows it stays hidden and
    /// only the alert shows. Unreadable date text throws out of this handler.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        gvDept.Visible = false;
        S_SMTP S_SMTP = new S_SMTP();
        this.gvDept.DataSource = S_SMTP.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text),DateTime.Parse(txtTDate.Text));
        this.gvDept.DataBind();
        if (gvDept.Rows.Count == 0)
        {
            Alert(this.Page, "No data found");
            return;
        }
        gvDept.Visible = true;

    }
    /// <summary>
    /// Writes the date range as a landscape A4 PDF straight into the response. The table has one
    /// column per grid column: heading, image and range description each span the full width, then
    /// one bold header row and one row per grid row.
    /// </summary>
    protected void btnPdf_Click(object sender, EventArgs e)
    {
        try
        {
            string as_date = DateTime.Now.ToString("dd/MM/yyyy");
            string as_time = DateTime.Now.ToString("hh:mm:ss");
            // Paging is turned off before binding so Rows holds every row in the range, not just
            // the current page.
            this.gvDept.AllowPaging = false;
            S_SMTP S_SMTP = new S_SMTP();
            this.gvDept.DataSource = S_SMTP.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            this.gvDept.DataBind();
            gvDept.Visible = false;
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            gvDept.Visible = true;
            int columnscount = gvDept.Columns.Count;


            // Margins in points: 12 left, 12 right, 30 top, 5 bottom.
            Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);

            // The writer sends the PDF bytes to the response output stream as the document is
            // built and closed.
            PdfWriter.GetInstance(document, Response.OutputStream);

            document.Open();

            iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            // Halves the image in both directions.
            jpg.ScalePercent(50f, 50f);

            PdfPTable table = new PdfPTable(columnscount);

            PdfPCell cell_img = new PdfPCell(jpg);
            cell_img.Colspan = columnscount;
            cell_img.BorderWidth = 0f;
            // 1 centres the content; the data cells below use 0 for left alignment.
            cell_img.HorizontalAlignment = 1;

            PdfPCell cell = new PdfPCell(new Phrase("NATIONAL GOVERNMENT \n DEPARTMENT OF INFRASTRUCTURE SERVICES \n"));
            cell.Colspan = columnscount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1;
            // The heading cell is added before the image cell, so the heading row sits above the
            // image.
            table.AddCell(cell);
            table.AddCell(cell_img);

            // Reads the same text DateTime.Parse read above and reprints it in dd/MMM/yyyy form
            // with a short month name.
            DateTime txt_fdt = Convert.ToDateTime(txtFDate.Text);
            DateTime txt_tdt= Convert.ToDateTime(txtTDate.Text);
            PdfPCell report_desc = new PdfPCell(new Phrase("\n SMTP Settings  \n\n  From  " + txt_fdt.ToString("dd/MMM/yyyy") + "  To  " + txt_tdt.ToString("dd/MMM/yyyy") + " \n\n"));
            report_desc.Colspan = columnscount;
            report_desc.Phrase.Font.Size = 12;
            report_desc.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            report_desc.BorderWidth = 0f;
            report_desc.HorizontalAlignment = 1;
            table.AddCell(report_desc);

            // Header texts come from the column definitions, not from the rendered header row that
            // the Excel export reads.
            for (int column = 0; column < columnscount; column++)
            {
                PdfPCell cellHeader = new PdfPCell(new Phrase(gvDept.Columns[column].HeaderText));
                cellHeader.Phrase.Font.Size = 10;
                cellHeader.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                cellHeader.HorizontalAlignment = 1;
                table.AddCell(cellHeader);
                

            }

            int columnscount1 = gvDept.Columns.Count;

            // Each grid row fills one table row of exactly columnscount cells.
            for (int j = 0; j < gvDept.Rows.Count; j++)
            {
                for (int k = 0; k < columnscount1; k++)
                {
                    // Rendered empty cells hold &nbsp;, which is replaced so the entity text does
                    // not show in the PDF.
                    PdfPCell cellText = new PdfPCell(new Phrase(gvDept.Rows[j].Cells[k].Text.Replace("&nbsp;", " ")));
                    cellText.Phrase.Font.Size = 9;
                    cellText.HorizontalAlignment = 0;
                    table.AddCell(cellText);


                }
            }

            PdfPCell cellfooter = new PdfPCell(new Phrase(""));
            table.AddCell(cellfooter);




            document.Add(table);
            // Closing finishes writing the PDF; the content type and an attachment name built from
            // the stamp, SMTP_<date>_<time>.pdf, follow.
            document.Close();
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename=SMTP_" + as_date + "_" + as_time + ".pdf");
           
            // Response.End throws ThreadAbortException, which is passed on; any real error clears
            // the response and shows a message.
            Response.End();
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception)
        {
            // Clears the buffered output and headers so the alert script can be returned in their
            // place.
            Response.Clear();
            Alert(this.Page, "PDF export failed");
        }
    }
    /// <summary>
    /// Builds the same date-range listing as an .xlsx workbook with EPPlus and sends it as a
    /// download.
    /// </summary>
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        try
        {
			string as_date = DateTime.Now.ToString("dd/MM/yyyy");
			string as_time = DateTime.Now.ToString("hh:mm:ss");
            this.gvDept.AllowPaging = false;
            S_SMTP S_SMTP = new S_SMTP();
            this.gvDept.DataSource = S_SMTP.GetSMTPS_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            this.gvDept.DataBind();
            gvDept.Visible = false;
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            gvDept.Visible = true;
            // The using block disposes the package even when Response.End below throws.
            using (ExcelPackage pck = new OfficeOpenXml.ExcelPackage())
            {
                //Create the worksheet 
                ExcelWorksheet ws;
                ws = pck.Workbook.Worksheets.Add("SMTP");

                //Loop through the columns


                int colCount = gvDept.Columns.Count;
                int rowscount = gvDept.Rows.Count;

                // Worksheet cells are 1-based and grid cells 0-based, hence the i - 1 and j - 1
                // offsets. Row 1 holds the header texts and grid row j - 1 lands on sheet row j +
                // 1, so grid row 0 fills sheet row 2.
                GridViewRow headerrow = gvDept.HeaderRow;
                for (int i = 1; i <= colCount; i++)
                {
                    ws.Cells[1, i].Value = headerrow.Cells[i - 1].Text; // content of the header cell    
                }

                for (int j = 1; j <= rowscount; j++) // for all the data rows   
                {
                    for (int i = 1; i <= colCount; i++) // read columns   
                    {
                        ws.Cells[j + 1, i].Value = gvDept.Rows[j - 1].Cells[i - 1].Text.Replace("&nbsp;", " "); // content of the data cell  
                    }
                }



                // The workbook is saved to memory first and then copied to the response, after the
                // headers have been set.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=SMTP_" + as_date + "_" + as_time + ".xlsx");
                    pck.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();

                }

            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Rethrown so the abort raised by Response.End ends the request instead of reaching
            // the generic handler below.
            throw;
        }
        catch (Exception)
        {
            // Clears the output and headers written before the failure so the alert can be sent.
            Response.Clear();
            Alert(this.Page, "Excel export failed");
        }

    }
    #region "Methods"

    /// <summary>
    /// Registers a JavaScript alert of the message as a startup script. Going through ScriptManager
    /// lets it run after partial postbacks in an UpdatePanel as well. The type and key never
    /// change, so a second call in the same request is not added again.
    /// </summary>
    public void Alert(Page page, string message)
    {
        string script = "alert('" + message + "');";
        ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
    }
    #endregion


}
}
