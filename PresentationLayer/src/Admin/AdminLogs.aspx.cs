/*
 * Shows a paged grid of admin tracking records and exports a date-bounded slice of them as a PDF
 * or Excel download. The first page load binds every record from Track_Emp.Admin_Track. The
 * submit, paging and export handlers query Admin_Track_Date with the two date textboxes instead,
 * paging doing so only when both boxes are filled. Both exports turn paging off, rebind gvDept and
 * then read its rendered cell text, so the grid decides the report's columns and values. A request
 * without an admin session entry is sent back to the start page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer;
using BusinessLayer.BusinessEntities.Admin;
using System.Net.Mail;
using System.IO;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.Services;
using Newtonsoft.Json;
using System.Drawing.Printing;
using OfficeOpenXml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Emp = BusinessLayer.BusinessEntities.Employee;
using File = System.IO.File;

namespace PresentationLayer.Admin
{
    public partial class AdminLogs : System.Web.UI.Page
    {
        #region "Event"
        protected void Page_Load(object sender, EventArgs e)
        {

            // Response.Redirect with one argument ends the response, so a request with no session
            // entry never reaches the binding below.
            if ((Session["AID"] == null))
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!(Page.IsPostBack))
            {

                // DataBind evaluates the page's data-binding expressions. cmpVal.Validate then
                // checks that comparison against the current control values, so its IsValid state
                // is set on the first render.
                Page.DataBind();
                cmpVal.Validate();

                // The first view is unfiltered because the date boxes are still empty on first
                // load.
                BusinessLayer.BusinessEntities.Admin.Track_Emp c = new BusinessLayer.BusinessEntities.Admin.Track_Emp();
                gvDept.DataSource = c.Admin_Track();
                gvDept.DataBind();

            }

        }



        /// <summary>
        /// An empty override switches off the runtime check that throws when a server control
        /// renders outside a server-side form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        //overrides for report
        #endregion
        #region "Btn Events"

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data between requests, so each page change must set a source and
            // rebind. The filtered query is used only when both date boxes hold text; otherwise
            // the full list is used, as on first load.
            BusinessLayer.BusinessEntities.Admin.Track_Emp c = new BusinessLayer.BusinessEntities.Admin.Track_Emp();


            if (txtFDate.Text != "" && txtTDate.Text != "")
            {

                // PageIndex is set before DataBind so that the bind renders the requested page.
                gvDept.PageIndex = e.NewPageIndex;

                gvDept.DataSource = c.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));


                gvDept.DataBind();
            }
            else
            {

                gvDept.PageIndex = e.NewPageIndex;

                gvDept.DataSource = c.Admin_Track();


                gvDept.DataBind();
            }


        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid is hidden first so an empty result leaves it invisible; only a non-empty
            // result shows it again.
            gvDept.Visible = false;
            BusinessLayer.BusinessEntities.Admin.Track_Emp c = new BusinessLayer.BusinessEntities.Admin.Track_Emp();
            gvDept.DataSource = c.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));

            gvDept.DataBind();

            // Zero rows after the bind means the date range matched no records.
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
                var getDate = DateTime.Now;
                // These are the timestamp parts of the download file name. hh is the 12-hour hour,
                // so 14:05:09 becomes 02:05:09.
                string GetDate = getDate.ToString("dd/MM/yyyy");
                string GetTime = DateTime.Now.ToString("hh:mm:ss");
                // With paging off, the rebind below creates a GridView row for every matched
                // record, so the report covers the whole range rather than one page.
                gvDept.AllowPaging = false;


                BusinessLayer.BusinessEntities.Admin.Track_Emp c = new BusinessLayer.BusinessEntities.Admin.Track_Emp();


                gvDept.DataSource = c.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {

                    gvDept.Visible = true;
                    int columnCount = gvDept.Columns.Count;

                    // The page is landscape A4 with margins of 12 left, 12 right, 30 top and 5
                    // bottom points. The writer streams the PDF straight into the response body.
                    Document objdocument = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    PdfWriter.GetInstance(objdocument, Response.OutputStream);
                    objdocument.Open();

                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    image.ScalePercent(50f, 50f);


                    // The table has one column per declared grid column. A cell whose Colspan
                    // equals that count fills a whole row, so the title, the crest image and the
                    // date line each take their own row, in the order they are added.
                    PdfPTable objtable = new PdfPTable(columnCount);

                    PdfPCell cell_image = new PdfPCell(image);
                    cell_image.Colspan = columnCount;
                    cell_image.BorderWidth = 0;
                    cell_image.HorizontalAlignment = Element.ALIGN_CENTER;


                    PdfPCell objcell1 = new PdfPCell(new Phrase("STATE OF EXAMPLELAND \n DEPARTMENT OF PUBLIC INFRASTRUCTURE \n"));
                    objcell1.Colspan = columnCount;
                    objcell1.Phrase.Font.Size = 12;
                    objcell1.Phrase.Font.SetStyle(Font.BOLD);
                    objcell1.BorderWidth = 0;
                    objcell1.HorizontalAlignment = Element.ALIGN_CENTER;
                    objtable.AddCell(objcell1);
                    objtable.AddCell(cell_image);



                    // The dates are re-read from the textboxes and printed as dd/MMM/yyyy, which
                    // gives a three-letter month name rather than a number.
                    DateTime startDate = Convert.ToDateTime(txtFDate.Text);
                    DateTime endDate = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell objcell2 = new PdfPCell(new Phrase("\n Admin Logs  \n\n  From  " + startDate.ToString("dd/MMM/yyyy") + "  To  " + endDate.ToString("dd/MMM/yyyy") + " \n\n"));
                    objcell2.Colspan = columnCount;
                    objcell2.Phrase.Font.Size = 12;
                    objcell2.Phrase.Font.SetStyle(Font.BOLD);
                    objcell2.BorderWidth = 0;
                    objcell2.HorizontalAlignment = Element.ALIGN_CENTER;
                    objtable.AddCell(objcell2);


                    // There is one bold header cell per column, taken from HeaderText, which
                    // completes a single table row.
                    for (int i = 0; i < columnCount; i++)
                    {
                        PdfPCell objcell = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        objcell.Phrase.Font.Size = 10;
                        objcell.Phrase.Font.SetStyle(Font.BOLD);
                        objcell.HorizontalAlignment = Element.ALIGN_CENTER;
                        objtable.AddCell(objcell);

                    }

                    int rowscount = gvDept.Columns.Count;
                    // Data cells are added row by row, left to right. With 5 columns and 3 grid
                    // rows that is 15 cells, filling exactly 3 table rows after the banner and
                    // header rows.
                    for (int k = 0, loopTo = gvDept.Rows.Count - 1; k <= loopTo; k++)
                    {
                        for (int j = 0, loopTo1 = rowscount - 1; j <= loopTo1; j++)
                        {
                            // Empty GridView cells render as "&nbsp;". Replacing it keeps the
                            // literal entity out of the report.
                            PdfPCell objcell3 = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[j].Text.Replace("&nbsp;", " ")));
                            objcell3.Phrase.Font.Size = 9;
                            objcell3.HorizontalAlignment = Element.ALIGN_LEFT;
                            objtable.AddCell(objcell3);
                        }
                    }

                    PdfPCell objcell4 = new PdfPCell(new Phrase(""));
                    objtable.AddCell(objcell4);

                    // Close finishes writing the PDF into the response output stream.
                    objdocument.Add(objtable);
                    objdocument.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=" + "Admin_Logs_" + GetDate + "_" + GetTime + ".pdf");

                    // Response.End raises ThreadAbortException. The empty catch absorbs it; any
                    // other failure clears the partial output and shows an alert.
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

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                var getDate = DateTime.Now;
                string GetDate = getDate.ToString("dd/MM/yyyy");
                string GetTime = DateTime.Now.ToString("hh:mm:ss");
                // As in the PDF export, paging is off here so that every matched record becomes a
                // grid row to copy.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Track_Emp c = new BusinessLayer.BusinessEntities.Admin.Track_Emp();

                gvDept.DataSource = c.Admin_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));



                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {

                    gvDept.Visible = true;
                    // EPPlus cells are 1-based. Worksheet row 1 holds the header, and grid row j-1
                    // lands in worksheet row j+1, so grid row 0 becomes row 2.
                    var workbook = new ExcelPackage();
                    var worksheet = workbook.Workbook.Worksheets.Add("AdminLogs");
                    int totalcols = gvDept.Columns.Count;
                    int rowcount = gvDept.Rows.Count;
                    // The column titles are read from the rendered header row, which exists here
                    // because the grid has at least one data row.
                    var row = gvDept.HeaderRow;


                    for (int i = 1; i <= totalcols; i++)
                    {
                        // Add Header row to excel file  
                        worksheet.Cells[1, i].Value = row.Cells[i - 1].Text;
                    }
                    for (int j = 1; j <= rowcount; j++)
                    {
                        for (int k = 1; k <= totalcols; k++)
                        {
                            // Add row data to excel file  
                            worksheet.Cells[j + 1, k].Value = gvDept.Rows[j - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    using (var memoryStream = new MemoryStream())
                    {
                        // The content type and attachment file name are set before any workbook
                        // bytes are written into the response.
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=" + "Admin_Logs" + GetDate + "_" + GetTime + ".xlsx");


                        //Save the Excel spreadsheet to a MemoryStream and write it out as a file to the client.  
                        workbook.SaveAs(memoryStream);
                        // The whole package is saved to memory first and then copied into the
                        // response in one write. Flush sends it, and End stops the page from
                        // appending its own HTML.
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
                // Clearing the headers drops the attachment disposition and content type, so the
                // page renders normally and the alert can show.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

           
        }
        #endregion

        #region "Alert Dialouge"

        /// <summary>
        /// Wraps the message in a JavaScript alert call. Registering it through ScriptManager makes
        /// it run after a partial postback in the update panel as well as after a full one. Because
        /// the key is fixed, a second alert in the same request with the same type is ignored.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        #endregion
        /// <summary>
        /// Hides the base Master with a typed version; the cast throws if the page's master is of
        /// any other type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
    }


}
