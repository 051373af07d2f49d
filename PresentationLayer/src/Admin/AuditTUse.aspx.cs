/*
 * Shows an admin audit list in a paged grid and exports a date range of it as PDF or Excel; the
 * PDF title reads Terms of Use. T_Use supplies the data: GetTerms_Audit for the full list on first
 * load, and GetTerms_Audit_Date for submit, filtered paging and both exports. gvRowDataBound
 * rewrites action codes on every bind. The exports read the rendered grid, so they carry those
 * words. Handlers share only the grid and the two date text boxes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;



using System.IO;
using BusinessLayer.BusinessEntities.Admin;

using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace PresentationLayer.Admin
{
    public partial class AuditTUse : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // A session without AID is redirected to the start page. Redirect ends the request
            // there, so the first-load binding never runs for it.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {

                // Evaluates the markup's data-binding expressions once. The grid is then bound
                // separately to the unfiltered terms list.
                Page.DataBind();
                cmpVal.Validate();
                T_Use obj = new T_Use();
                gvDept.DataSource = obj.GetTerms_Audit();
                gvDept.DataBind();
               
            }
        }



        /// <summary>
        /// An empty body means ASP.NET never throws its check that a control must sit inside a
        /// server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        /// <summary>
        /// Rebinds on every page change because the grid keeps no data source across postbacks; the
        /// branch keeps the date filter applied when both boxes hold valid dates.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Both boxes must hold valid dates to page through the filtered list; if either is
            // blank or not a date, paging falls back to the full, unfiltered list.
            DateTime fDate, tDate;
            if ((txtFDate.Text != "") && (txtTDate.Text != "") && DateTime.TryParse(txtFDate.Text, out fDate) && DateTime.TryParse(txtTDate.Text, out tDate))
            {
                // The index must be set before DataBind, or the grid would render the old page of
                // the new data.
                gvDept.PageIndex = e.NewPageIndex;
                T_Use obj3 = new T_Use();
                gvDept.DataSource = obj3.GetTerms_Audit_Date(fDate, tDate);
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                T_Use obj = new T_Use();
                gvDept.DataSource = obj.GetTerms_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Maps the single-letter code in the second cell of each data row to a word. For example,
        /// "D" becomes "Delete", while any other text stays as it is. Because this runs during
        /// binding, both the screen and the exports show the word.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell item = e.Row.Cells[1];

                if (item.Text == "I")
                {
                    item.Text = "Insert";
                }
                
                if (item.Text == "U")
                {
                    item.Text = "Update";
                }
                if (item.Text == "D")
                {
                    item.Text = "Delete";
                }
             
            }
        }

        /// <summary>
        /// Hides the grid, binds the filtered range, and shows the grid again only when at least
        /// one row came back. Otherwise an alert explains the empty result.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;


       
                T_Use obj2 = new T_Use();
                gvDept.DataSource = obj2.GetTerms_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();



            if (gvDept.Rows.Count == 0)
            {
               
                Alert(this.Page,"No data found");
            }
            else
            {
                gvDept.Visible = true;
            }

        }

        /// <summary>
        /// Produces the PDF by rebinding the full date range, copying the grid into a PdfPTable and
        /// writing it to the response as an attachment.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                String my_date = DateTime.Now.ToString("dd/MM/yyyy");
                string my_time = DateTime.Now.ToString("hh:mm:ss");
                // Paging is switched off so the bind renders every matching row, not only one
                // page's worth.
                gvDept.AllowPaging = false;

          
                T_Use obj2 = new T_Use();
                gvDept.DataSource = obj2.GetTerms_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {

                    this.Alert(this.Page,"No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    int x = gvDept.Columns.Count;

                    // A4 turned to landscape, with 12-point side margins, 30 at the top and 5 at
                    // the bottom.
                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);

                    // Ties the document to the response stream, so each Add writes PDF content
                    // there directly.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    //T Add logo image to pdf document
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));

                    gif.ScalePercent(50f);
         
                    // Cells fill rows of x in order. The three title cells each span x and use a
                    // full row, and each grid row contributes exactly x cells. With 4 columns,
                    // record two starts at the table's sixth row.
                    PdfPTable table = new PdfPTable(x);
                    PdfPCell cellgif = new PdfPCell(gif);
                    cellgif.Colspan = x;
                    cellgif.BorderWidth = 0;
                    cellgif.HorizontalAlignment = 1;

                    //T Add Header text
                    PdfPCell cellheader = new PdfPCell(new Phrase("EXAMPLELAND GOVERNMENT \n PUBLIC INFRASTRUCTURE DEPARTMENT \n"));
                    cellheader.Colspan = x;
                    cellheader.Phrase.Font.Size = 12;
                    cellheader.Phrase.Font.SetStyle(Font.BOLD);
                    cellheader.BorderWidth = 0;
                    cellheader.HorizontalAlignment = 1;

                    // Adding the department text first places it above the logo.
                    table.AddCell(cellheader);
                    table.AddCell(cellgif);

                    DateTime datem = Convert.ToDateTime(txtFDate.Text);
                    DateTime datemend = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell cellheader1 = new PdfPCell(new Phrase("\n Terms of Use  \n\n  From  " + datem.ToString("dd/MMM/yyyy") + "  To  " + datemend.ToString("dd/MMM/yyyy") + " \n\n"));
                    cellheader1.Colspan = x;
                    cellheader1.Phrase.Font.Size = 12;
                    cellheader1.Phrase.Font.SetStyle(Font.BOLD);
                    cellheader1.BorderWidth = 0;
                    cellheader1.HorizontalAlignment = 1;

                    table.AddCell(cellheader1);

                    //T Add the column headers
                    for (int i = 0; i < x; i++)
                    {
                        //T The header names

                        PdfPCell cell = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(Font.BOLD);
                        cell.HorizontalAlignment = 1;
                        table.AddCell(cell);

                    }

                    //T Add the rest of the rows

                    int columncount = gvDept.Columns.Count;

                    for (int pp = 0; pp < gvDept.Rows.Count; pp++)
                    {
                        for (int pc = 0; pc < columncount; pc++)
                        {

                            // Cell text already carries the full action word from gvRowDataBound;
                            // &nbsp; marks an empty cell and becomes a space.
                            PdfPCell cell = new PdfPCell(new Phrase(gvDept.Rows[pp].Cells[pc].Text.Replace("&nbsp;", " ")));


                            cell.Phrase.Font.Size = 9;
                            cell.HorizontalAlignment = 0;
                            table.AddCell(cell);
                        }
                    }

                    PdfPCell cell1 = new PdfPCell(new Phrase(""));
                    table.AddCell(cell1);

                    //T Add the created table to the document
                    document.Add(table);

                    document.Close();


                    // The content type and attachment name are set after the document was written
                    // into the stream; that depends on the response still being buffered.
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Terms_Use_" + my_date + "_" + my_time + ".pdf");
                    // Response.End throws ThreadAbortException, which the empty catch below
                    // swallows; any other failure clears the partial output and shows an alert.
                    Response.End();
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
        /// Builds an Excel workbook from the same rebinding of the date range and sends it as a
        /// download.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {

                String my_date = DateTime.Now.ToString("dd/MM/yyyy");
                string my_time = DateTime.Now.ToString("hh:mm:ss");
                // Paging is turned off so all rows of the range are rendered and copied.
                gvDept.AllowPaging = false;

               
                T_Use obj2 = new T_Use();
                gvDept.DataSource = obj2.GetTerms_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {


                    this.Alert(this.Page,"No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    OfficeOpenXml.ExcelPackage excel = new OfficeOpenXml.ExcelPackage();
                    var workSheet = excel.Workbook.Worksheets.Add("TermsUse");
                    int totalCols = this.gvDept.Columns.Count;
                    int totalRows = this.gvDept.Rows.Count;


                    var headerRow = this.gvDept.HeaderRow;
                    
                    for (int i = 1; i <= totalCols; i++)
                    {
                        // EPPlus indexes from 1 and the grid from 0, hence i-1.
                        workSheet.Cells[1, i].Value = headerRow.Cells[i - 1].Text;
                    }
                    // fill in the table 
                    for (int rw = 1; rw <= totalRows; rw++)
                    {
                        for (int col = 1; col <= totalCols; col++)
                        {
                            // The header takes sheet row 1, so grid row rw-1 lands on sheet row
                            // rw+1. The third record, grid row 2, goes to sheet row 4.
                            workSheet.Cells[rw + 1, col].Value = gvDept.Rows[rw - 1].Cells[col - 1].Text.Replace("&nbsp;", " ");
                        }
                    }


                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Terms_Use_" + my_date + "_" + my_time + ".xlsx");
                        // Saves the workbook into memory, then copies it to the response.
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Flush pushes the file out before End aborts the thread. The empty
                        // ThreadAbortException catch below absorbs that abort.
                        Response.End();
                    }


                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Removes the download headers and any written bytes so the normal page returns
                // with the failure alert.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }

              /// <summary>
              /// Places the message inside a JavaScript alert call and registers it to run once the
              /// page loads, including after UpdatePanel partial postbacks. The fixed key means one
              /// alert per request.
              /// </summary>
              public void Alert(System.Web.UI.Page page, String message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Gives typed access to the master page. The cast fails if the page is placed under
        /// another master class.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }


        
        
    }
    }
