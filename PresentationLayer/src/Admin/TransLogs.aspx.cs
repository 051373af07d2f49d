/*
 * Lists transporter tracking records in a paged grid and lets an admin download a date-filtered
 * set as a PDF or an .xlsx file. Each handler builds a new Track_Trans and rebinds gvDept, since
 * nothing is kept between requests apart from the controls' own state. The initial load is
 * unfiltered. Submitting, paging and both exports read the range from txtFDate and txtTDate. The
 * exports rebind with paging disabled and then copy the rendered grid cells into the file. Empty
 * results and export errors reach the user through Alert.
 */
using OfficeOpenXml;
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer;
using System.Data.SqlClient;
using BusinessLayer.BusinessEntities.Admin;


namespace PresentationLayer.Admin
{
    public partial class TransLogs : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // An AID entry in session marks an admin. Redirect with only a URL ends the response,
            // so unauthenticated requests stop here.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Only the first request lists every record; on postbacks, the handlers do the
            // binding.
            if (!Page.IsPostBack)
            {

                Page.DataBind();
                cmpVal.Validate();
                BusinessLayer.BusinessEntities.Admin.Track_Trans obj = new BusinessLayer.BusinessEntities.Admin.Track_Trans();

                gvDept.DataSource = obj.GetTrans_Track();
                gvDept.DataBind();


            }
        }


        /// <summary>
        /// An empty body turns off the base check that throws for server controls rendered outside
        /// a server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {


        }

        /// <summary>
        /// The data source has to be supplied again on every page change. PageIndex is set before
        /// binding so that the chosen page is rendered. When either date box is empty, the
        /// unfiltered list is paged.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.Track_Trans obj = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = obj.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                gvDept.DataSource = obj.GetTrans_Track();
                gvDept.DataBind();
            }

        }




        /// <summary>
        /// The grid is hidden first and shown again only if the range returns rows. DateTime.Parse
        /// throws unless both boxes hold dates valid for the current culture.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            BusinessLayer.BusinessEntities.Admin.Track_Trans obj = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
            gvDept.DataSource = obj.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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


        /// <summary>
        /// Writes the filtered logs as a landscape A4 PDF straight into the response; an error
        /// clears the partial output and shows an alert.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {//exporting to PDF

                // Used only to build the download name; "hh" gives 12-hour time without an AM/PM
                // marker.
                String date = DateTime.Now.ToString("dd/MM/yyyy");
                String time = DateTime.Now.ToString("hh:mm:ss");


                // Disabling paging before the bind makes Rows hold every matching record, so the
                // export is not limited to one page.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Track_Trans obj = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
                gvDept.DataSource = obj.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {


                    Alert(this.Page, "No data found");

                }

                else
                {

                    gvDept.Visible = true;
                    // The declared Columns collection sets the table width. The logo, heading and
                    // range cells span every column, so each sits alone on its row.
                    int columnscount = gvDept.Columns.Count;
                    // Landscape A4, with margins of 12, 12, 30 and 5 points for left, right, top
                    // and bottom.
                    Document document = new Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The PDF goes directly into the buffered response body, which is why headers
                    // can still be set after Close and why the catch can clear a half-written
                    // file.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();
                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    //Resize image depend upon your need
                    logo.ScalePercent(50f, 50f);
                    PdfPTable table = new PdfPTable(columnscount);
                    PdfPCell logoByte = new PdfPCell(logo);
                    logoByte.Colspan = columnscount;
                    logoByte.BorderWidth = 0;
                    // In iText, alignment 1 centres the content and 0, used for data cells, aligns
                    // it left.
                    logoByte.HorizontalAlignment = 1;
                    PdfPCell texthead = new PdfPCell(new Phrase("EXAMPLELAND STATE \n INFRASTRUCTURE DIVISION \n"));
                    texthead.Colspan = columnscount;
                    texthead.Phrase.Font.Size = 12;
                    texthead.Phrase.Font.SetStyle(Font.BOLD);
                    texthead.BorderWidth = 0;
                    texthead.HorizontalAlignment = 1;
                    // Order of AddCell decides layout: heading first, then logo, then the date
                    // range, then one header row. Example: with 5 columns, the three full-width
                    // cells take three rows and the header labels fill the fourth.
                    table.AddCell(texthead);

                    table.AddCell(logoByte);

                    // Parsed again only to print the range in the banner as day, short month name
                    // and four-digit year.
                    DateTime my_from_date = Convert.ToDateTime(txtFDate.Text);

                    DateTime my_to_date = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell text = new PdfPCell(new Phrase("\n Transporter Logs  \n\n  From  " + my_from_date.ToString("dd/MMM/yyyy") + "  To  " + my_to_date.ToString("dd/MMM/yyyy") + " \n\n"));
                    text.Colspan = columnscount;
                    text.Phrase.Font.Size = 12;
                    text.Phrase.Font.SetStyle(Font.BOLD);
                    text.BorderWidth = 0;
                    text.HorizontalAlignment = 1;
                    table.AddCell(text);


                    //add header
                    for (int i = 0; i < columnscount; i++)
                    {

                        // Labels are taken from the column definitions; the Excel export instead
                        // reads the rendered header row.
                        PdfPCell cell = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(Font.BOLD);
                        cell.HorizontalAlignment = 1;
                        table.AddCell(cell);

                    }
                    //add GridView Data

                    int cellss = gvDept.Columns.Count;
                    int rows = gvDept.Rows.Count;

                    // Each grid row becomes exactly one table row, since it supplies one cell per
                    // column.
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < cellss; j++)
                        {

                            // Empty grid cells render as "&nbsp;", which would otherwise print
                            // literally in the PDF.
                            PdfPCell cell = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            cell.Phrase.Font.Size = 9;
                            cell.HorizontalAlignment = 0;
                            table.AddCell(cell);

                        }
                    }

                    PdfPCell text1 = new PdfPCell(new Phrase(""));

                    table.AddCell(text1);



                    document.Add(table);

                    // Close completes the document and writes it out, and it must run before
                    // Response.End stops the page.
                    document.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Transporter_Logs_" + date + "_" + time + ".pdf");
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Removing the headers and the buffered bytes lets the normal page, carrying the
                // alert, go back in place of a broken file.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }


        }


        /// <summary>
        /// Same export as the PDF button, but as an .xlsx workbook built with EPPlus; exceptions
        /// are handled in the same way.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {

                String date = DateTime.Now.ToString("dd/MM/yyyy");
                String time = DateTime.Now.ToString("hh:mm:ss");




                // Paging is turned off for the same reason as in the PDF export: every matching
                // row must be in Rows.
                gvDept.AllowPaging = false;
                BusinessLayer.BusinessEntities.Admin.Track_Trans obj = new BusinessLayer.BusinessEntities.Admin.Track_Trans();
                gvDept.DataSource = obj.GetTrans_Track_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {


                    Alert(this.Page, "No data found");

                }

                else
                {

                    gvDept.Visible = true;
                    using (ExcelPackage pck = new ExcelPackage())
                    {


                        // EPPlus indexes from 1. Headers go in row 1, and grid row index k goes in
                        // row k + 2. Example: grid row 0 is written to row 2, and grid row 3 is
                        // written to row 5.
                        ExcelWorksheet ws = pck.Workbook.Worksheets.Add("TransporterLogs");



                        int columnscount = gvDept.Columns.Count;
                        int rowscount = gvDept.Rows.Count;

                        // Reads the rendered header cells' Text, which may differ from the column
                        // HeaderText values the PDF uses.
                        GridViewRow headerrow = gvDept.HeaderRow;

                        for (int i = 1; i <= columnscount; i++)
                        {
                            ws.Cells[1, i].Value = headerrow.Cells[i - 1].Text;
                        }
                        for (int i = 1; i <= rowscount; i++)
                        {
                            for (int j = 1; j <= columnscount; j++)
                            {
                                // Values are stored as strings, so numeric and date columns arrive
                                // in the sheet as text.
                                ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                            }
                        }
                        // The package is saved to memory and then copied into the response in one
                        // write.
                        using (var memoryStream = new MemoryStream())
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=Transporter_Logs_" + date + "_" + time + ".xlsx");
                            pck.SaveAs(memoryStream);
                            memoryStream.WriteTo(Response.OutputStream);
                            // Flush pushes the headers and workbook to the client before End ends
                            // the page; End's ThreadAbortException lands in the empty catch.
                            Response.Flush();
                            Response.End();
                        }








                    }
                }

            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception)
            {
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }



        /// <summary>
        /// Registers a startup script that shows the message in a browser alert, with the text
        /// placed inside single quotes unchanged. Because the type and the key "MyApplication" are
        /// fixed, only the first registration in a request takes effect.
        /// </summary>
        public void Alert(System.Web.UI.Page page, String message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// A typed replacement for Page.Master; the cast throws if the master page is not a
        /// Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

    }
}
