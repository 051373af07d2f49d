/*
 * Lists Surcharge audit rows in a paged grid and exports a chosen date range of them as a PDF or
 * Excel file titled "Permit Surcharge". A visitor with no AID session value is redirected to the
 * start page. On first load the unfiltered audit list is bound. Later, the from and to date boxes
 * select the date-range query shared by the submit, paging and export handlers. The exports rebind
 * the grid with paging off and copy its rendered cells, so the wording set in gvRowDataBound
 * carries into the files. Alert reports empty results and failures.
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
public partial class AuditSRate : System.Web.UI.Page
{
    #region "Properties"
    /// <summary>
    /// Typed access to the master page; a master of any other type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public Default1_admin Master
    {
        get { return (Default1_admin)base.Master; }
    }

    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // The one-argument Response.Redirect ends the request, so the grid is never bound for a
        // visitor without AID.
        if (Session["AID"] == null)
        {

            Response.Redirect("~/Default.aspx");

        }
        // Postbacks skip this; the handlers below bind the grid themselves when they need rows.
        if (!Page.IsPostBack)
        {
            Page.DataBind();
            // Runs cmpVal's check once against the initial contents of the date boxes.
            cmpVal.Validate();
            Surcharge Surcharge = new Surcharge();
            // Full audit list, since no range has been entered yet.
            this.gvDept.DataSource = Surcharge.GetSurcharges_Audit();
            this.gvDept.DataBind(); 
        
          
        }

    }
    /// <summary>
    /// Overridden empty so the base check that a control lies inside a runat=server form is not
    /// applied.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    /// <summary>
    /// The new page must come from the same query as the old one: the range query when both boxes
    /// are filled, otherwise the full list. Unparsable date text throws here.
    /// </summary>
    protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        if (txtFDate.Text != "" && txtTDate.Text != "")
        {
            this.gvDept.PageIndex = e.NewPageIndex;
            Surcharge Surcharge = new Surcharge();
            this.gvDept.DataSource = Surcharge.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            this.gvDept.DataBind();
        }
        else
        {
            this.gvDept.PageIndex = e.NewPageIndex;
            Surcharge Surcharge = new Surcharge();
            this.gvDept.DataSource = Surcharge.GetSurcharges_Audit();
            this.gvDept.DataBind();
        }

    }
    /// <summary>
    /// Rewrites the action code in column index 1 as a word, so "I" becomes "Insert". After a
    /// replacement none of the later checks match, and codes other than I, U and D stay as they
    /// are.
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
    /// The grid is hidden first and shown again only if the range query returns at least one row;
    /// otherwise only the alert appears.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        gvDept.Visible = false;
        Surcharge surcharge = new Surcharge();
        this.gvDept.DataSource = surcharge.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text),DateTime.Parse(txtTDate.Text));
        this.gvDept.DataBind();
        if (gvDept.Rows.Count == 0)
        {
            Alert(this.Page, "No data found");
            return;
        }
        gvDept.Visible = true;

    }
    /// <summary>
    /// Sends the date range as a landscape A4 PDF written directly to the response. The table has
    /// one column per grid column: full-width heading, image and range description, then a bold
    /// header row and one row per grid row.
    /// </summary>
    protected void btnPdf_Click(object sender, EventArgs e)
    {
        try
        {
            string as_date = DateTime.Now.ToString("dd/MM/yyyy");
            string as_time = DateTime.Now.ToString("hh:mm:ss");
            // With paging off, Rows after DataBind holds every row in the range rather than one
            // page.
            this.gvDept.AllowPaging = false;
            Surcharge surcharge = new Surcharge();
            this.gvDept.DataSource = surcharge.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            this.gvDept.DataBind();
            gvDept.Visible = false;
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            gvDept.Visible = true;
            int columnscount = gvDept.Columns.Count;


            // Landscape A4 with margins of 12, 12, 30 and 5 points (left, right, top, bottom).
            Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);

            // PDF bytes go to the response output stream as the document is filled and closed.
            PdfWriter.GetInstance(document, Response.OutputStream);

            document.Open();

            iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            jpg.ScalePercent(50f, 50f);

            PdfPTable table = new PdfPTable(columnscount);

            PdfPCell cell_img = new PdfPCell(jpg);
            // Spanning columnscount makes the image fill a whole table row.
            cell_img.Colspan = columnscount;
            cell_img.BorderWidth = 0f;
            cell_img.HorizontalAlignment = 1;

            // Heading text is added before the image, so it sits above it.
            PdfPCell cell = new PdfPCell(new Phrase("NATIONAL GOVERNMENT \n DEPARTMENT OF INFRASTRUCTURE SERVICES \n"));
            cell.Colspan = columnscount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1;
            table.AddCell(cell);
            table.AddCell(cell_img);

            // Converts the same box texts that DateTime.Parse read above, reprinted as dd/MMM/yyyy
            // with a short month name.
            DateTime txt_fdt = Convert.ToDateTime(txtFDate.Text);
            DateTime txt_tdt= Convert.ToDateTime(txtTDate.Text);
            PdfPCell report_desc = new PdfPCell(new Phrase("\n Permit Surcharge  \n\n  From  " + txt_fdt.ToString("dd/MMM/yyyy") + "  To  " + txt_tdt.ToString("dd/MMM/yyyy") + " \n\n"));
            report_desc.Colspan = columnscount;
            report_desc.Phrase.Font.Size = 12;
            report_desc.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
            report_desc.BorderWidth = 0f;
            report_desc.HorizontalAlignment = 1;
            table.AddCell(report_desc);

            for (int column = 0; column < columnscount; column++)
            {
                // Header texts are taken from the column definitions, not the rendered header row
                // used by the Excel export.
                PdfPCell cellHeader = new PdfPCell(new Phrase(gvDept.Columns[column].HeaderText));
                cellHeader.Phrase.Font.Size = 10;
                cellHeader.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                cellHeader.HorizontalAlignment = 1;
                table.AddCell(cellHeader);
                

            }

            int columnscount1 = gvDept.Columns.Count;

            // Every grid row yields exactly columnscount cells, so each one fills one table row.
            for (int j = 0; j < gvDept.Rows.Count; j++)
            {
                for (int k = 0; k < columnscount1; k++)
                {
                    // Empty grid cells render as the &nbsp; entity; it is swapped for a space so
                    // the literal entity does not appear in the report.
                    PdfPCell cellText = new PdfPCell(new Phrase(gvDept.Rows[j].Cells[k].Text.Replace("&nbsp;", " ")));
                    cellText.Phrase.Font.Size = 9;
                    cellText.HorizontalAlignment = 0;
                    table.AddCell(cellText);


                }
            }

            // One empty extra cell after the data rows.
            PdfPCell cellfooter = new PdfPCell(new Phrase(""));
            table.AddCell(cellfooter);




            document.Add(table);
            // Closing completes the PDF; then the content type and an attachment name such as
            // Permit_Surcharge_<date>_<time>.pdf are set.
            document.Close();
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "attachment; filename=Permit_Surcharge_" + as_date + "_" + as_time + ".pdf");
           
            // Response.End ends the request by throwing ThreadAbortException, which is caught
            // separately; any other failure clears the partial output and shows a message.
            Response.End();
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch (Exception)
        {
            // Headers and content are cleared separately, and the content type goes back to
            // text/html because the PDF type may already be set.
            Response.ClearHeaders();
            Response.ClearContent();
            Response.ContentType = "text/html";
            Alert(this.Page, "The PDF could not be created.");
        }
    }
    /// <summary>
    /// Produces the same date-range listing as an .xlsx workbook with EPPlus and sends it as an
    /// attachment.
    /// </summary>
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        try
        {
			string as_date = DateTime.Now.ToString("dd/MM/yyyy");
			string as_time = DateTime.Now.ToString("hh:mm:ss");
            this.gvDept.AllowPaging = false;
            Surcharge surcharge = new Surcharge();
            this.gvDept.DataSource = surcharge.GetSurcharges_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            this.gvDept.DataBind();
            gvDept.Visible = false;
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            gvDept.Visible = true;
            // Disposed by the using block even when Response.End throws inside it.
            using (ExcelPackage pck = new OfficeOpenXml.ExcelPackage())
            {
                //Create the worksheet 
                ExcelWorksheet ws;
                ws = pck.Workbook.Worksheets.Add("Permit_Surcharge");

                //Loop through the columns


                int colCount = gvDept.Columns.Count;
                int rowscount = gvDept.Rows.Count;

                // Sheet indexes start at 1 and grid indexes at 0. The header texts take row 1 and
                // grid row j - 1 goes to sheet row j + 1, so the first grid row fills sheet row 2,
                // column 1 onward.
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



                // Saved to memory first, then copied to the output stream once the headers are in
                // place.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Permit_Surcharge_" + as_date + "_" + as_time + ".xlsx");
                    pck.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    // Throws ThreadAbortException, handled by the empty catch below.
                    Response.End();

                }

            }
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch (Exception)
        {
            // Resets headers, content and the content type so the alert script is returned as HTML
            // instead of a broken spreadsheet.
            Response.ClearHeaders();
            Response.ClearContent();
            Response.ContentType = "text/html";
            Alert(this.Page, "The Excel file could not be created.");
        }

    }
    #region "Methods"

    /// <summary>
    /// Adds a JavaScript alert of the message through ScriptManager, so it also runs after
    /// UpdatePanel partial postbacks. The type and key are fixed, so only one such alert is
    /// registered per request.
    /// </summary>
    public void Alert(Page page, string message)
    {
        string script = "alert('" + message + "');";
        ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
    }
    #endregion


}
}
