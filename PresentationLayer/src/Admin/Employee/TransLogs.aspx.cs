/*
 * Lists transporter tracking records in a paged grid, lets the user narrow them to a date range,
 * and downloads that range as a landscape PDF or an Excel sheet. Page_Load binds the unfiltered
 * GetTrans_Track list once. Submit, both exports, and paging while both dates are set build a new
 * Track_Trans and call GetTrans_Track_Date with the two date boxes. The grid does not keep its
 * data between postbacks, so every handler that changes what it shows must rebind it. Both exports
 * disable paging, rebind, and copy the grid's rendered cell text into the file before ending the
 * response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;

namespace PresentationLayer.Admin.Employee
{
    public partial class TransLogs : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A session lacking Designation is redirected to the start page. The one-argument
            // Redirect ends the request there, so the first-load code never runs for it.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                // Binding expressions are evaluated and cmpVal is checked once, on the first
                // request only, before the header labels are filled.
                this.Page.DataBind();
                cmpVal.Validate();
                // Session["EFullName"] is read without a null check, so if it is absent, ToString
                // throws here.
                Master.lbl_User = Session["EFullName"].ToString();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // The initial grid shows every record, with no date filter.
                BusinessLayer.BusinessEntities.Admin.Track_Trans rw = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
                gvDept.DataSource = rw.GetTrans_Track();
                gvDept.DataBind();

            }
        }
        /// <summary>
        /// Left empty to disable the framework's check that server controls render inside a
        /// server-side form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.Track_Trans rw = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
            // When both date boxes hold text, the new page is drawn from the dated query;
            // otherwise it comes from the full list. The data is fetched again because the grid
            // does not keep it across postbacks.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = rw.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = rw.GetTrans_Track();
                gvDept.DataBind();
            }

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid is hidden until the query shows it has rows, so a search with no results
            // shows only the alert.
            gvDept.Visible = false;
            BusinessLayer.BusinessEntities.Admin.Track_Trans rw = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
            // Both boxes go through DateTime.Parse with the server culture. An empty or unreadable
            // value throws and is not caught in this handler.
            gvDept.DataSource = rw.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found"); return;
            }
            else
            {
                gvDept.Visible = true;
            }
        }

        /// <summary>
        /// Shows a browser alert on the next render via ScriptManager, which also works for partial
        /// postbacks. Repeated registrations with the same key in one request are ignored.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        } protected void btnPdf_Click(object sender, EventArgs e)
        {
            // Builds the PDF from the grid itself. The dated query is bound with paging off, then
            // the grid's column titles and cell text become table cells written directly into the
            // response.
            try
            {
                string name;
                int rc;
                DateTime now = System.DateTime.Now;
                name = now.ToString("dd/MM/yyyy");
                // fine uses hh, a 12-hour clock, so 15:05:09 appears as 03:05:09 in the file name.
                string fine = DateTime.Now.ToString("hh:mm:ss");
                // Without paging, Rows covers every matching record instead of one page.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Track_Trans rw = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
                gvDept.DataSource = rw.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;


                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    int columnsCount = gvDept.Columns.Count;
                    // Landscape A4. The four numbers are the left, right, top and bottom margins
                    // in points.
                    Document objRv = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    // From here on, the PDF bytes go straight into the response output.
                    PdfWriter.GetInstance(objRv, Response.OutputStream);
                    objRv.Open();
                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    logo.ScalePercent(50f, 50f);
                    // columnsCount cells make one table row, so a cell spanning columnsCount
                    // columns fills a row by itself.
                    PdfPTable objtable1 = new PdfPTable(columnsCount);

                    PdfPCell logo1 = new PdfPCell(logo);
                    logo1.Colspan = columnsCount;
                    logo1.BorderWidth = 0f;

                    logo1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                    PdfPCell htext = new PdfPCell(new Phrase("SAMPLE STATE GOVERNMENT \n INFRASTRUCTURE DEPARTMENT \n"));

                    htext.Colspan = columnsCount;
                    htext.Phrase.Font.Size = 12; htext.Phrase.Font.SetStyle(Font.BOLD);
                    htext.BorderWidth = 0f;
                    htext.HorizontalAlignment = 1;
                    // The order of the adds sets the layout: heading, then logo, then the
                    // date-range line, then the column titles and data.
                    objtable1.AddCell(htext);
                    objtable1.AddCell(logo1);
                    // The same box text is parsed again here to format the range as day, short
                    // month name and year.
                    DateTime olDate = Convert.ToDateTime(txtFDate.Text);
                    DateTime olDate1 = Convert.ToDateTime(txtTDate.Text);
                    PdfPCell sub = new PdfPCell(new Phrase("\n Transporter Logs  \n\n  From  " + olDate.ToString("dd/MMM/yyyy") + "  To  " + olDate1.ToString("dd/MMM/yyyy") + " \n\n"));
                    sub.Colspan = columnsCount;
                    sub.Phrase.Font.Size = 12; sub.Phrase.Font.SetStyle(Font.BOLD);
                    sub.BorderWidth = 0f;
                    sub.HorizontalAlignment = 1;
                    objtable1.AddCell(sub);

                    // Header cells are taken from the declared column titles, in bold 10-point
                    // text.
                    for (rc = 0; rc < columnsCount; rc++)
                    {
                        {
                            PdfPCell objpdfcelldata1 = new PdfPCell(new Phrase(gvDept.Columns[rc].HeaderText));
                            objpdfcelldata1.Phrase.Font.Size = 10; objpdfcelldata1.Phrase.Font.SetStyle(Font.BOLD);

                            objpdfcelldata1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                            objtable1.AddCell(objpdfcelldata1);
                        }


                    }

                    int size = gvDept.Columns.Count;
                    //add details to report
                    int Count;
                    for (int i = 0; i < gvDept.Rows.Count; i++)
                    {
                        for (Count = 0; Count < size; Count++)
                        {
                            // Each grid cell's text becomes one 9-point, left-aligned cell, with
                            // GridView's &nbsp; placeholder for empty values turned into a space.
                            // The table wraps to a new row after every columnsCount cells.
                            PdfPCell objpdfcelldata = new PdfPCell(new Phrase((gvDept.Rows[i].Cells[Count].Text.Replace("&nbsp;", " "))));
                            objpdfcelldata.Phrase.Font.Size = 9;
                            objpdfcelldata.HorizontalAlignment = 0;
                            objtable1.AddCell(objpdfcelldata);

                        }
                    }
                    PdfPCell objpdfcelld = new PdfPCell(new Phrase(("")));
                    objtable1.AddCell(objpdfcelld);

                    objRv.Add(objtable1);

                    // Close completes the PDF in the response stream. The content type and header
                    // are added afterwards, which works only while the response is still buffered.
                    objRv.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Transporter_Logs_" + name + "_" + fine + ".pdf");
                    // Response.End halts the page with a ThreadAbortException, so no page HTML
                    // follows the PDF.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The abort from Response.End is passed on untouched, so it does not reach the
                // general handler, which would clear the PDF from the response.
                throw;
            }
            catch (Exception)
            {
                // Removes any partly written output before the page re-renders with the failure
                // alert.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string name;
                DateTime now = System.DateTime.Now;
                name = now.ToString("dd/MM/yyyy");
                string fine = DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Track_Trans rw = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
                gvDept.DataSource = rw.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    // The worksheet is filled from the grid. Row 1 holds the headers and each grid
                    // row shifts down one, with 1-based EPPlus indexes mapped to 0-based grid
                    // indexes.
                    ExcelPackage objep = new ExcelPackage();
                    var ws = objep.Workbook.Worksheets.Add("TransporterLogs"); 

                    int colCount = gvDept.Columns.Count;
                    int rowCount = gvDept.Rows.Count;
                    GridViewRow grHeader = gvDept.HeaderRow;

                    for (int j = 1; j <= colCount; j++)
                    {
                        // Headers here come from the grid's rendered header row rather than the
                        // column definitions.
                        ws.Cells[1, j].Value = grHeader.Cells[j - 1].Text;
                    }
                    //add details to report
                    for (int i = 1; i <= rowCount; i++)
                    {
                        for (int j = 1; j <= colCount; j++)
                        {
                            // For example, grid row 0, cell 2 is written to sheet row 2, column 3.
                            // &nbsp; placeholders become spaces.
                            ws.Cells[i + 1, j].Value = (gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " "));
                        }
                    }
                   
                    // The package is saved to a memory buffer and then copied into the response,
                    // after the download headers are set.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Transporter_Logs_" + name + "_" + fine + ".xlsx");
                        objep.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Flush pushes the file to the client. End then aborts the page, and that
                        // abort is rethrown below.
                        Response.End();
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so Response.End's abort skips the general catch and the workbook
                // already sent is not cleared.
                throw;
            }
            catch (Exception)
            {
                // Discards partial output so the page can show the failure message instead.
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }
        }
        /// <summary>
        /// Casts the base master page to Default1_custom so lbl_User can be set. A master of a
        /// different type throws InvalidCastException.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return ((Default1_custom)base.Master);
            }
        }
    }
}
