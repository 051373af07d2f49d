/*
 * Shows administrators an audit log of user assignments in a paged GridView, and can export it as
 * a PDF or an Excel file. Each handler creates a fresh AUSer and rebinds gvDept. It calls the
 * date-range query when txtFDate and txtTDate are filled, and the full list on first load. Each
 * bind raises gvRowDataBound, which rewrites action codes, IDs and dates in place, and the exports
 * copy those rewritten cell texts so they match the grid. A request with no Session["AID"] is
 * redirected before any data loads.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using BusinessLayer.BusinessEntities.Employee;
using OfficeOpenXml;

namespace PresentationLayer.Admin
{
    public partial class AuditAUser : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so nothing below runs for a
            // visitor with no AID in session.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // The grid is filled only on the first request; on postbacks it keeps its view state
            // until a handler rebinds it.
            if (!Page.IsPostBack)
            {
                Page.DataBind();
                cmpVal.Validate();
                AUSer aUSer = new AUSer();

                // The first load shows every audit record, with no date filter.
                gvDept.DataSource =aUSer.GetAssignList_Audit();
                gvDept.DataBind();

            }
        }
        /// <summary>
        /// Gives typed access to the master page; the cast throws if the page is hosted by a master
        /// of another type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return ((Default1_admin)base.Master);
            }
        }
        /// <summary>
        /// Left empty, so the base check that a control sits inside a server-side form is skipped
        /// instead of throwing.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Verifies that the control is rendered */
        }

        /// <summary>
        /// The grid keeps no data source between requests, so each page change re-runs the query.
        /// The date filter is reapplied only when both boxes are non-empty; otherwise paging walks
        /// the unfiltered list.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                // PageIndex is set before DataBind so that the bind renders the requested page.
                gvDept.PageIndex = e.NewPageIndex;

                AUSer aUSer = new AUSer();
                gvDept.DataSource =aUSer.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();


            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                AUSer aUSer = new AUSer();
                gvDept.DataSource = aUSer.GetAssignList_Audit();
                gvDept.DataBind();
            }
        }


        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // One lookup helper is created for every row event, header and footer included, and it
            // is reused for the ID lookups below.
            BusinessLayer.BusinessEntities.Employee.UserDetails ud = new BusinessLayer.BusinessEntities.Employee.UserDetails();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell positions follow the grid's column order: 1 holds the action code, 3 and 4
                // hold dates, 5 and 6 hold IDs, and 8 holds an ID or "0". Reordering columns in
                // the markup breaks this mapping.
                TableCell tcell = e.Row.Cells[1];
                TableCell tcell1 = e.Row.Cells[3];
                TableCell tcell2 = e.Row.Cells[4];
                TableCell tcell3 = e.Row.Cells[5];
                TableCell tcell4 = e.Row.Cells[6];
                TableCell tcell5 = e.Row.Cells[8];

                // The three tests run in sequence, but no rewritten text equals a later code, so
                // at most one rewrite happens. For example, "U" becomes "Update", and any other
                // code stays as it is.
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


                // long.Parse needs cells 5 and 6 to hold whole-number text; "42", for example, is
                // looked up as 42. A null result leaves the raw ID in that cell.
                UserDetails ud10 = ud.GetEmpDetails(long.Parse(tcell3.Text));
                UserDetails ud11 = ud.GetEmpDetails(long.Parse(tcell4.Text));

                // Cell 8 is rewritten only inside this branch, so when the lookup for cell 5
                // returns null, cell 8 keeps its raw value as well.
                if (ud10 != null)
                {
                    tcell3.Text = ud10.Email_ID;
                    // A value of "0" in cell 8 is shown as admin. Any other value is replaced with
                    // the email found for the ID in cell 8 itself.
                    if (tcell5.Text == "0")
                    {
                        tcell5.Text = "admin";
                    }
                   else
                    {
                        long changedBy;
                        // TryParse leaves non-numeric text untouched; a failed parse or a missing
                        // employee leaves the cell as it was.
                        UserDetails ud12 = long.TryParse(tcell5.Text, out changedBy) ? ud.GetEmpDetails(changedBy) : null;
                        if (ud12 != null)
                        {
                            tcell5.Text = ud12.Email_ID;
                        }
                    }
                    }

                if (ud11 != null)
                {
                    tcell4.Text = ud11.Email_ID;

                }

                // Cells 3 and 4 arrive as full date-time text. Reparsing them and writing
                // ToShortDateString drops the time part, using the server culture both ways.
                DateTime dtf = DateTime.Parse(tcell1.Text);
                DateTime dtt = DateTime.Parse(tcell2.Text);

                tcell1.Text = dtf.ToShortDateString();
                tcell2.Text = dtt.ToShortDateString();

            }
        }

        /// <summary>
        /// Hides the grid first, so an empty result shows only the alert; the grid becomes visible
        /// again only when the bound page has rows.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            gvDept.Visible = false;
            AUSer aUSer = new AUSer();
            // DateTime.Parse needs both boxes to hold text that the server culture can parse as a
            // date.
            gvDept.DataSource =aUSer.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();


            // Rows counts only the rows of the current page, so this tests whether the bound page
            // is empty.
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
        /// Writes the filtered list straight into the response as a landscape A4 PDF: a heading, an
        /// image, a date-range line, a header row and then one row for each record.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                string date, time;
                // The file-name stamp uses day/month/year and a 12-hour clock.
                date = DateTime.Now.ToString("dd/MM/yyyy");
                time = DateTime.Now.ToString("hh:mm:ss");

                // Paging is turned off so that the rebind fills Rows with every record in the
                // range, not just one page.
                gvDept.AllowPaging = false;

                AUSer aUSer = new AUSer();
                gvDept.DataSource = aUSer.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
                    // The margins are 12 points left, 12 right, 30 top and 5 bottom.
                    iTextSharp.text.Document pdfPage = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    iTextSharp.text.pdf.PdfWriter pdfWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfPage, Response.OutputStream);
                    pdfPage.Open();
                    iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    gif.ScalePercent(50f, 50f);
                    // The table has one column for each grid column; the heading, image and
                    // date-range cells use columnCount as their Colspan so each fills a whole row.
                    iTextSharp.text.pdf.PdfPTable pdfTable = new iTextSharp.text.pdf.PdfPTable(columnCount);
                    iTextSharp.text.pdf.PdfPCell pdfCell = new iTextSharp.text.pdf.PdfPCell(gif);
                    pdfCell.Colspan = columnCount;

                    pdfCell.BorderWidth = 0f;
                    pdfCell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;

                    iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("EXAMPLE NATIONAL GOVERNMENT \n DEPARTMENT OF SAMPLE SERVICES \n"));
                    cell.Colspan = columnCount;
                    cell.Phrase.Font.Size = 12;
                    // Style 1 is bold.
                    cell.Phrase.Font.SetStyle(1);
                    cell.BorderWidth = 0f;
                    cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;



                    // The text cell is added before the image cell, so the heading sits above the
                    // picture.
                    pdfTable.AddCell(cell);
                    pdfTable.AddCell(pdfCell);
                    DateTime FromDate;
                    DateTime ToDate;
                    FromDate = Convert.ToDateTime(txtFDate.Text);
                    ToDate = Convert.ToDateTime(txtTDate.Text);


                    // The range dates are shown as day, abbreviated month and year.
                    iTextSharp.text.pdf.PdfPCell cellhead = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n Assign User  \n\n  From  " + FromDate.ToString("dd/MMM/yyyy") + "  To  " + ToDate.ToString("dd/MMM/yyyy") + " \n\n"));
                    cellhead.Colspan = columnCount;
                    cellhead.Phrase.Font.Size = 12;
                    cellhead.Phrase.Font.SetStyle(1);
                    cellhead.BorderWidth = 0f;
                    cellhead.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                    pdfTable.AddCell(cellhead);


                    for (var h = 0; h < columnCount; h++)
                    {

                        // Header texts come from the column definitions, not from the rendered
                        // header row.
                        iTextSharp.text.pdf.PdfPCell pdfCell1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Columns[h].HeaderText));
                        pdfCell1.Phrase.Font.Size = 10;
                        pdfCell1.Phrase.Font.SetStyle(1);
                        pdfCell1.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                        pdfTable.AddCell(pdfCell1);
                    }

                    int CC = gvDept.Columns.Count;
                    for (int i = 0; i < gvDept.Rows.Count; i++)
                    {
                        for (int j = 0; j < CC; j++)
                        {
                            // Cell text is taken after gvRowDataBound has run, so the PDF shows
                            // Insert/Update/Delete, emails and short dates rather than the raw
                            // values. "&nbsp;" marks a blank cell and becomes a space.
                            iTextSharp.text.pdf.PdfPCell pdfCell1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            pdfCell1.Phrase.Font.Size = 9;
                            pdfCell1.HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                            pdfTable.AddCell(pdfCell1);
                        }
                    }
                    iTextSharp.text.pdf.PdfPCell pdfcell3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                    pdfTable.AddCell(pdfcell3);

                    pdfPage.Add(pdfTable);
                    // Close finishes writing the PDF into the output stream; the content type, the
                    // file name header and Response.End follow.
                    pdfPage.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Assign_User_" + date + "_" + time + ".pdf");
                    // Response.End stops the page by throwing ThreadAbortException; the empty
                    // catch below lets that pass, so the finished file goes out instead of the
                    // page.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Any other failure discards the headers and any partly written output, then shows
                // an alert.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

        }


        /// <summary>
        /// Builds an .xlsx file of the filtered range with EPPlus. Row 1 takes the grid's header
        /// texts and each grid row follows one row lower. The package is saved to memory, then
        /// copied into the response.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string date, time;
                date = DateTime.Now.ToString("dd/MM/yyyy");
                time = DateTime.Now.ToString("hh:mm:ss");
                // Paging is turned off so that every record in the range lands in the sheet.
                gvDept.AllowPaging = false;

                AUSer aUSer = new AUSer();
                gvDept.DataSource = aUSer.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    //Creates a new Excel Package.
                    using (ExcelPackage Ep = new ExcelPackage())
                    {

                        //Gets our Sheet from the package.
                        var Sheet = Ep.Workbook.Worksheets.Add("AssignUser");
                        int TCol = gvDept.Columns.Count;
                        int TRow = gvDept.Rows.Count;

                        //We get our Headers from our Gridview
                        GridViewRow HeaderRow = gvDept.HeaderRow;
                        //We set up our Headers manually [row, col] Row 1, Cell ColN - 1 [The -1 is due to our first cell being A1, while our row 1 starts at 0, so we need to negate 1 to match the two values.].
                        for (int i = 1; i <= TCol; i++)
                            Sheet.Cells[1, i].Value = HeaderRow.Cells[i - 1].Text;

                        //We start at row 2
                        for (int Row = 1; Row <= TRow; Row++)
                        {
                            for (int Col = 1; Col <= TCol; Col++)
                            {

                                // The values are cell texts taken after gvRowDataBound, so the
                                // sheet holds the same rewritten texts as the grid.
                                Sheet.Cells[Row + 1, Col].Value = gvDept.Rows[Row - 1].Cells[Col - 1].Text.Replace("&nbsp;", " ");

                            }

                        }

                        // The package is saved to a MemoryStream first, then copied out in one
                        // write.
                        MemoryStream stream = new MemoryStream();
                        try
                        {
                            Response.ContentType = "application/vnd.ms-excel";
                            Response.AddHeader("content-disposition", "attachment;  filename=Assign_User_" + date + "_" + time + ".xlsx");

                            Ep.SaveAs(stream);
                            stream.WriteTo(this.Response.OutputStream);
                            Response.Flush();
                            // Response.End raises ThreadAbortException after the flush; the
                            // finally still disposes the stream, and the outer catch swallows the
                            // abort.
                            Response.End();
                        }
                        finally
                        {
                            if (stream != null)
                                stream.Dispose();
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Any other failure clears the headers and content and reports the failure through
                // an alert.
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }

        }

        /// <summary>
        /// Registers a startup script that shows the message in a browser alert, which also runs
        /// after UpdatePanel partial postbacks. Because the key and page type are fixed,
        /// ScriptManager keeps only the first such script in a request.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }


    }
}
