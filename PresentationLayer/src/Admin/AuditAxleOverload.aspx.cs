/*
 * Shows axle overload audit records in a paged grid and exports a date-filtered range as a PDF or
 * Excel download. The first request checks the session and then binds the full audit list. The
 * Submit, PDF and Excel handlers each query OverloadAxel for the range in the two date boxes and
 * rebind gvDept. gvRowDataBound expands the action code in column 1 while rows bind. Each export
 * turns paging off, copies the text of the bound grid cells into the file, writes the file
 * straight into the response and ends it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using System.Data.SqlClient;
using OfficeOpenXml;
using System.IO;
namespace PresentationLayer.Admin
{
    public partial class AuditAxleOverload : System.Web.UI.Page
    {
        /// <summary>
        /// Response.Redirect with only a URL ends the response, so a request without Session["AID"]
        /// never reaches the binding below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Only the first request binds the unfiltered list here; postbacks rebind inside the
            // handler that raised them.
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                // Evaluates cmpVal once on first load, which sets its IsValid for this request.
                cmpVal.Validate();
                OverloadAxel b1 = new OverloadAxel();
                gvDept.DataSource = b1.GetOverloadAxel_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Left empty to suppress the base check that throws when a server control is rendered
        /// outside a runat=server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        /// <summary>
        /// A GridView bound in code must be given the new PageIndex and rebound by hand. When both
        /// date boxes hold text, the page comes from the date-filtered query; otherwise it comes
        /// from the full list. Each page change queries the data again.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if ((txtFDate.Text != "") && (txtTDate.Text != ""))
            {
                gvDept.PageIndex = e.NewPageIndex;

                OverloadAxel b1 = new OverloadAxel();
                // DateTime.Parse uses the server's current culture; box text it cannot read throws
                // FormatException out of this handler.
                gvDept.DataSource = b1.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
            gvDept.PageIndex = e.NewPageIndex;

            OverloadAxel b1 = new OverloadAxel();
            gvDept.DataSource = b1.GetOverloadAxel_Audit();
            gvDept.DataBind();
            }

        }
        /// <summary>
        /// Cell 1 of each data row holds a one-letter action code: I, U and D become Insert, Update
        /// and Delete, and any other text is kept. The tests run in sequence, but a replaced word
        /// never equals a later code. For example, "U" fails the first test and becomes "Update",
        /// and the "D" test then fails.
        /// </summary>
        protected void gvRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell t = e.Row.Cells[1];

                if (t.Text == "I")
                {
                    t.Text = "Insert";
                }
                if (t.Text == "U")
                {
                    t.Text = "Update";
                }
                if (t.Text == "D")
                {
                    t.Text = "Delete";
                }
            }
        }
        /// <summary>
        /// The grid is hidden first and shown again only when the filtered query returns rows, so
        /// an empty range leaves it hidden and raises the alert.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            OverloadAxel s = new OverloadAxel();

            gvDept.DataSource = s.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(Page, "No data found");
                return;
            }
            else
                gvDept.Visible = true;
        }

        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                // The download name carries the current date and a 12-hour time without AM/PM; for
                // example, 14:05:09 gives 02:05:09.
                string filename1 = DateTime.Now.ToString("dd/MM/yyyy");
                string filename2 = System.DateTime.Now.ToString("hh:mm:ss");

                // Paging is turned off before binding so that gvDept.Rows holds every row in the
                // range rather than one page, because the loops below read the grid rows, not the
                // data source.
                gvDept.AllowPaging = false;
                OverloadAxel ttp = new OverloadAxel();

                gvDept.DataSource = ttp.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;

                    int columnscount = gvDept.Columns.Count;
                    // Landscape A4 with left, right, top and bottom margins of 12, 12, 30 and 5
                    // points.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);

                    // The writer is attached to the response stream, so the document body is
                    // written directly into the response output.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();


                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    //Resize image depend upon your need  
                    image.ScalePercent(50f, 50f);

                    // The table has one column per declared grid column and fills cells left to
                    // right. Each cell spanning columnscount therefore takes a whole row, in this
                    // order: title, image, date range, then a header row, then one row per grid
                    // row.
                    PdfPTable table = new PdfPTable(columnscount);
                    PdfPCell cell = new PdfPCell(image);
                    cell = new PdfPCell(image);

                    cell.Colspan = columnscount;
                    cell.BorderWidth = 0f;
                    // In iText, 1 means centred; the data cells below use 0, which means left.
                    cell.HorizontalAlignment = 1;


                    PdfPCell cell1 = new PdfPCell(new Phrase("SAMPLE STATE GOVERNMENT \n FREIGHT CONTROL AUTHORITY \n"));


                    cell1.Colspan = columnscount;
                    cell1.Phrase.Font.Size = 12;
                    cell1.Phrase.Font.SetStyle(Font.BOLD);
                    cell1.BorderWidth = 0f;
                    cell1.HorizontalAlignment = 1;


                    table.AddCell(cell1);
                    table.AddCell(cell);

                    // The same box text is parsed again, here only to print both ends as
                    // dd/MMM/yyyy in the heading.
                    DateTime fromd = Convert.ToDateTime(txtFDate.Text);
                    DateTime tod = Convert.ToDateTime(txtTDate.Text);
                    PdfPCell cell3 = new PdfPCell(new Phrase("\n Axles Overload  \n\n  From  " + fromd.ToString("dd/MMM/yyyy") + "  To  " + tod.ToString("dd/MMM/yyyy") + " \n\n"));


                    cell3.Colspan = columnscount;
                    cell3.Phrase.Font.Size = 12;
                    cell3.Phrase.Font.SetStyle(Font.BOLD);
                    cell3.BorderWidth = 0f;
                    cell3.HorizontalAlignment = 1;


                    table.AddCell(cell3);


                    for (int j = 0; j < columnscount; j++)
                    {
                        // Header cells take each column's declared HeaderText, not the rendered
                        // header row.
                        PdfPCell cell2 = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                        cell2.Phrase.Font.Size = 10;

                        cell2.Phrase.Font.SetStyle(Font.BOLD);
                        cell2.HorizontalAlignment = 1;

                        table.AddCell(cell2);
                    }

                    int columnscount1 = gvDept.Columns.Count;

                    for (int k = 0; k < gvDept.Rows.Count; k++)
                    {



                        for (int l = 0; l < columnscount1; l++)
                        {
                            // GridView renders an empty value as the entity &nbsp;, which would
                            // otherwise appear literally in the PDF.
                            PdfPCell cell5 = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[l].Text.Replace("&nbsp;", " ")));
                            cell5.Phrase.Font.Size = 9;

                            cell5.HorizontalAlignment = 0;
                            table.AddCell(cell5);
                        }
                    }
                    PdfPCell cell4 = new PdfPCell(new Phrase(""));


                    table.AddCell(cell4);
                    document.Add(table);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Axles_Overload" + filename1 + "_" + filename2 + ".pdf");
                    // Response.End stops the page by throwing ThreadAbortException, and the first
                    // catch swallows it so a finished download is not reported as a failure.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception)
            {
                // Any other error, including an unparseable date, discards the headers and
                // buffered output and shows an alert instead.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(Page, "Export failed");
            }
        }
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string filename1 = DateTime.Now.ToString("dd/MM/yyyy");
                string filename2 = System.DateTime.Now.ToString("hh:mm:ss");
                // Paging is disabled here as well, so every row in the range is bound and copied.
                gvDept.AllowPaging = false;
                OverloadAxel ttp = new OverloadAxel();

                gvDept.DataSource = ttp.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                    var workSheet = excel.Workbook.Worksheets.Add("AxlesOverload");

                    int totalCols = gvDept.Columns.Count;
                    int totalRows = gvDept.Rows.Count;
                    // The Excel headers come from the rendered header cells, whereas the PDF uses
                    // Columns[j].HeaderText.
                    GridViewRow headerRow = gvDept.HeaderRow;

                    for (int i = 1; i <= totalCols; i++)
                    {
                        workSheet.Cells[1, i].Value = headerRow.Cells[i - 1].Text;
                    }

                    for (int j = 1; j <= totalRows; j++)
                    {
                        for (int i = 1; i <= totalCols; i++)
                        {
                            // EPPlus cells are 1-based and row 1 holds the headers, so grid row
                            // j-1 goes to sheet row j+1. For example, grid row 0, cell 0 lands at
                            // sheet row 2, column 1.
                            workSheet.Cells[j + 1, i].Value = gvDept.Rows[j - 1].Cells[i - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The package is saved to memory and copied into the response; Flush sends it
                    // before End stops the page.
                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Axles_Overload" + filename1 + "_" + filename2 + ".xlsx");
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception)
            {
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(Page, "Export failed");
            }
        }
        /// <summary>
        /// Wraps the message in a JavaScript alert call and registers it through ScriptManager, so
        /// it runs after full and partial postbacks alike. The message goes between single quotes
        /// as given, and every caller in this file passes fixed text.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(),
                                                "MyApplication", script, true);
        }
        /// <summary>
        /// Returns the master page typed as Default1_admin; the cast throws InvalidCastException if
        /// the page has a master of another type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

    }
}
