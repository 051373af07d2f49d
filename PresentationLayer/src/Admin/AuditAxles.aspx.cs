/*
 * Shows the audit history of axle records in a paged grid and exports a date-bounded slice of it
 * as a PDF or Excel download. The first load binds every audit row from
 * AxelDetails.GetAxelDetails_Audit. Submit, both exports, and paging whenever both date boxes hold
 * text call GetAxelDetails_Audit_Date with the parsed From and To dates. The row-bound handler
 * turns the operation codes in the second column into words. Each export switches paging off,
 * rebinds, and copies the grid's header and cell text into an iTextSharp table or an EPPlus
 * worksheet written straight to the response, which Response.End then closes.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;
using System.Data.SqlClient;
using System.IO;
using OfficeOpenXml;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using BusinessLayer.Common;
using iTextSharp.text.pdf.draw;

namespace PresentationLayer.Admin
{
    public partial class AuditAxles : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, so a lapsed session on any postback is sent to
            // ~/Default.aspx; the one-argument Redirect ends the response there.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }


            if (!Page.IsPostBack)
            {
                // First load only: Page.DataBind resolves the page's data-binding expressions and
                // cmpVal is evaluated once before any user input, then the grid starts with the
                // unfiltered audit list.
                Page.DataBind();
                cmpVal.Validate();

                AxelDetails obj = new AxelDetails();
                gvDept.DataSource = obj.GetAxelDetails_Audit();
                gvDept.DataBind();
                

            }
        }

        /// <summary>
        /// Left empty to turn off the ASP.NET check that throws when a server control renders
        /// outside a form marked runat="server".
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {


            // Paging keeps to the current view: it filters by the two dates when both boxes hold
            // text and shows the full list otherwise. PageIndex is set before DataBind so the bind
            // shows the requested page. There is no try block here, so an unparseable date makes
            // DateTime.Parse throw out of the handler.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                AxelDetails obj = new AxelDetails();
                gvDept.DataSource = obj.GetAxelDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                AxelDetails obj = new AxelDetails();
                gvDept.DataSource = obj.GetAxelDetails_Audit();
                gvDept.DataBind();

            }
        }

        /// <summary>
        /// Cells[1] is taken as the operation column. The three tests run in turn, but once a code
        /// is replaced the text matches no later code, so at most one rewrite happens; any other
        /// value is shown as it came.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tCell = e.Row.Cells[1];
                if (tCell.Text == "I")
                {
                    tCell.Text = "Insert";
                }
                if (tCell.Text == "U")
                {
                    tCell.Text = "Update";
                }
                if (tCell.Text == "D")
                {
                    tCell.Text = "Delete";
                }


            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            AxelDetails obj = new AxelDetails();
            gvDept.DataSource = obj.GetAxelDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                // These stamp the download name. "hh" is the 12-hour clock, so 14:07:09 gives
                // 02:07:09.
                string d = DateTime.Now.ToString("dd/MM/yyyy");
                string ti = System.DateTime.Now.ToString("hh:mm:ss");

                // With paging off, DataBind places every filtered row in gvDept.Rows, which the
                // loops below read in full.
                gvDept.AllowPaging = false;
                AxelDetails obj = new AxelDetails();
                gvDept.DataSource = obj.GetAxelDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                int noofcol = 0;
                if (gvDept.Rows.Count == 0)
                {

                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    noofcol = gvDept.Columns.Count;

                    // A4 turned to landscape, with margins of 12, 12, 30 and 5 points (left,
                    // right, top, bottom). The writer sends its bytes into the response, and the
                    // content type and disposition set after Close still apply because the
                    // response is buffered and not yet sent.
                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    iTextSharp.text.Image image1 = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    image1.ScalePercent(50f);

                    //Creates a table that's   columns wide.
                    PdfPTable tb1 = new PdfPTable(noofcol);
                    //Creates the company  name cell, sets it size, bolds the font, aligns it to the center of the page, then adds it to the table. 
                    PdfPCell clCell = new PdfPCell(image1);
                    clCell.Colspan = noofcol;
                    clCell.BorderWidth = 0;
                    clCell.HorizontalAlignment = 1;
                    PdfPCell clCell1 = new PdfPCell(new Phrase("THE UNITED REPUBLIC OF CYNEFEN \n MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION \n"));
                    clCell1.Colspan = noofcol;
                    clCell1.Phrase.Font.Size = 12;
                    clCell1.Phrase.Font.SetStyle(Font.BOLD);
                    clCell1.BorderWidth = 0;
                    clCell1.HorizontalAlignment = 1;
                    // The heading text is added before the image cell, so it prints above the
                    // image even though the image cell was built first. HorizontalAlignment 1
                    // centres.
                    tb1.AddCell(clCell1);
                    tb1.AddCell(clCell);

                    DateTime dt1 = Convert.ToDateTime(txtFDate.Text);
                    DateTime dt2 = Convert.ToDateTime(txtTDate.Text);

                    //Creates the statement cell, sets it size, bolds the font, aligns it to the center of the page, then adds it to the table. 
                    PdfPCell clCell2 = new PdfPCell(new Phrase("\n Axles  \n\n  From  " + dt1.ToString("dd/MMM/yyyy") + "  To  " + dt2.ToString("dd/MMM/yyyy") + " \n\n"));
                    clCell2.Colspan = noofcol;
                    clCell2.Phrase.Font.Size = 12;
                    clCell2.Phrase.Font.SetStyle(Font.BOLD);
                    clCell2.BorderWidth = 0;
                    clCell2.HorizontalAlignment = 1;
                    tb1.AddCell(clCell2);

                    //Creates the column name cells cells, sets their sizes, bolds the fonts, aligns them to the center of their cells, then adds them to the table. 
                    for (int j = 0; j < noofcol; j++)
                    {
                        PdfPCell clcolname = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                        clcolname.Phrase.Font.Size = 10;
                        clcolname.Phrase.Font.SetStyle(Font.BOLD);
                        clcolname.HorizontalAlignment = 1;
                        tb1.AddCell(clcolname);
                    }
                    int iCol1 = Convert.ToInt32(gvDept.Columns.Count);
                    int iRow1 = Convert.ToInt32(gvDept.Rows.Count);
                    // PdfPTable starts a new row after every noofcol cells, so each grid row fills
                    // exactly one PDF row. The text read is what DataBind left in the cell,
                    // including any word written by the row-bound handler. "&nbsp;" is what
                    // GridView puts in empty cells, and it becomes a space.
                    for (int i = 0; i < iRow1; i++)
                    {
                        for (int iCellNo = 0; iCellNo < iCol1; iCellNo++)
                        {
                            PdfPCell clData = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[iCellNo].Text.Replace("&nbsp;", " ")));
                            clData.Phrase.Font.Size = 9;
                            clData.HorizontalAlignment = 0;
                            tb1.AddCell(clData);
                        }
                    }

                    // This lone cell begins a new row. iTextSharp leaves out incomplete rows, so
                    // with more than one column nothing extra prints, and with a single column it
                    // adds a blank row.
                    PdfPCell clData1 = new PdfPCell(new Phrase(""));
                    tb1.AddCell(clData1);

                    document.Add(tb1);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Axles_" + d + "_" + ti + ".pdf");

                    // Response.End stops the page by raising ThreadAbortException, so no page
                    // markup follows the PDF. The first catch takes it so it never reaches the
                    // generic catch; the runtime raises it again at the end of that block, so the
                    // request still stops.
                    Response.End();

                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception)
            {
                // Clearing headers and buffered content drops any partial PDF bytes and the
                // attachment header, so the page renders normally with the alert.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {

                string d = DateTime.Now.ToString("dd/MM/yyyy");
                string ti = System.DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;
                AxelDetails obj = new AxelDetails();
                gvDept.DataSource = obj.GetAxelDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {

                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    // Sheet row 1 holds the header text, and grid row i-1 goes to sheet row i+1
                    // because EPPlus cells are 1-based and row 1 is taken. For example, grid row
                    // 0, column 0 lands in Cells[2, 1].
                    ExcelPackage Ep = new ExcelPackage();
                    ExcelWorksheet Sheet = Ep.Workbook.Worksheets.Add("Axles");
                    var stCol = gvDept.Columns.Count;
                    var endRow = gvDept.Rows.Count;
                    var headerRow = gvDept.HeaderRow;
                    for (int j = 1; j <= stCol; j++)
                        Sheet.Cells[1, j].Value = headerRow.Cells[j - 1].Text;

                    for (int i = 1; i <= endRow; i++)
                    {
                        for (int j = 1; j <= stCol; j++)
                            Sheet.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                    }

                    // The package is saved into memory, copied to the response and flushed before
                    // End; the stream is disposed as the abort unwinds the using block.
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {

                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Axles_" + d + "_" + ti + ".xlsx");
                        Ep.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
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
                // As in the PDF export, the response is cleared so the alert page replaces any
                // partial file.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }
        
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
