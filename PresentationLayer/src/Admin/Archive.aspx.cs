/*
 * An admin page that lists archived permit applications in the gvPermit grid, filters them by
 * application number, date range, status, cargo or From/To places, and exports a date-range list
 * as a PDF or Excel download. Page_Load sends a request with no "AID" session value to the start
 * page and binds the unfiltered archive on the first GET. btnSubmit_Click picks one NewPermit
 * query from the filled boxes, and gvPermit_PageIndexChanging runs the matching query again for
 * the new page, because the grid is rebound on every page change. Both export handlers turn paging
 * off, rebind the date-range list and copy the grid's text into the file written to the response.
 * Alert queues a JavaScript alert box for the next render.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class Archive : System.Web.UI.Page
    {
        /// <summary>
        /// Shared NewPermit instance used only by the paging handler; the other handlers create
        /// their own.
        /// </summary>
        NewPermit np = new NewPermit();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an "AID" session value the request is redirected; Response.Redirect with one
            // argument ends the response, so the grid is never bound.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // The full archive is bound only on the first GET; on postbacks the grid is refilled
            // by the handler that raised the event.
            if (!this.Page.IsPostBack)
            {

                NewPermit gf = new NewPermit();
                Page.DataBind();
                // Runs the cmpVal compare validator once on first load, when both date boxes are
                // still as the markup left them.
                cmpVal.Validate();


                gvPermit.DataSource = gf.GetTPDetailsArcAdmin();
                gvPermit.DataBind();

            }
        }
        /// <summary>
        /// The empty override skips the framework's check that a control is rendered inside a
        /// server form, so rendering the grid on its own does not throw.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus ae = new ApplicationStatus();

            // The link's NamingContainer is the GridViewRow holding it, so FindControl finds the
            // "lblID" label of the clicked row and not of another row.
            GridViewRow gvRow = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblUserId = (Label)gvRow.FindControl("lblID");
            // The row ID is passed through Utility.GetEncryptedData before it goes into the query
            // string of ViewArchPermit.aspx; the redirect ends this request.
            Response.Redirect("ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(lblUserId.Text));

        }

        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Hides the base Master with a typed one; the cast throws InvalidCastException if the
        /// page's master page is not a Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

        /// <summary>
        /// Follows the same branch order as btnSubmit_Click, minus its alerts and its
        /// application-number branch, so after a search by number the next page is chosen from the
        /// other boxes alone.
        /// </summary>
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The first matching branch wins. A date range is checked together with status first,
            // then dates alone (no cargo, From or To), then status alone. Cargo, From/To, From and
            // To are only tried after those.
            if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue != "Select Status")
            {
                // PageIndex is set before DataBind, because binding uses the current index to pick
                // the rows of the page to show.
                gvPermit.PageIndex = e.NewPageIndex;
                // DateTime.Parse reads the box with the current culture; text that does not parse
                // throws FormatException, which this handler does not catch.
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Status_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), ddlStatus.SelectedValue);
                gvPermit.DataBind();
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue == "Select Status" && txtCargo.Text.Trim() == "" && txtFrom.Text.Trim() == "" && txtTo.Text.Trim() == "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && ddlStatus.SelectedValue != "Select Status")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Status(ddlStatus.SelectedValue);
                gvPermit.DataBind();
            }

            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_Cargo(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtCargo.Text.Trim());
                gvPermit.DataBind();
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Cargo(txtCargo.Text.Trim());
                gvPermit.DataBind();
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_FT(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_FT(txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_F(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim());
                gvPermit.DataBind();
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_F(txtFrom.Text.Trim());
                gvPermit.DataBind();
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_T(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtTo.Text.Trim());
                gvPermit.DataBind();
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_T(txtTo.Text.Trim());
                gvPermit.DataBind();
            }
            else
            {
                // No filter matched, so the new page is taken from the full unfiltered archive.
                gvPermit.PageIndex = e.NewPageIndex;
                NewPermit gf = new NewPermit();
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin();
                gvPermit.DataBind();
            }
        }
        /// <summary>
        /// Checks run in order: every box empty gives an alert, an application number wins over
        /// every other filter, and a half-filled date range with no status gives an alert. Only
        /// then does the same chain as paging run. Example: both dates filled, no status and cargo
        /// "steel": the dates-only branch fails on cargo, the status-only branch fails on dates,
        /// and the date-plus-cargo branch is taken.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            NewPermit gf = new NewPermit();

            if (txtFDate.Text.Trim() == "" && txtTDate.Text.Trim() == "" && txtTo.Text.Trim() == "" && txtFrom.Text.Trim() == "" && txtCargo.Text.Trim() == "" && txtApp.Text.Trim() == "" && ddlStatus.SelectedValue == "Select Status")
            {
                // Shown only when every filter box is empty and no status is chosen.
                Alert(Page, "Please select Dates and Status (or) Application No (or) Dates (or) Status (or) Cargo (or) From (or) To");
            }

            else if (txtApp.Text.Trim() != "")
            {
                // The grid is hidden before binding and shown again only when rows came back, so
                // an empty result shows just the alert.
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_AppNo(txtApp.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text.Trim() == "" && txtTDate.Text.Trim() != "" && ddlStatus.SelectedValue == "Select Status")
            {
                // Reached when only the To date is filled and no status is chosen, whatever cargo
                // or place boxes hold.
                Alert(Page, "Please select From Date and To Date ");
            }
            else if (txtFDate.Text.Trim() != "" && txtTDate.Text.Trim() == "" && ddlStatus.SelectedValue == "Select Status")
            {
                // Same check for a From date without a To date.
                Alert(Page, "Please select From Date and To Date ");
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue != "Select Status")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Status_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), ddlStatus.SelectedValue);
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue == "Select Status" && txtCargo.Text.Trim() == "" && txtFrom.Text.Trim() == "" && txtTo.Text.Trim() == "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && ddlStatus.SelectedValue != "Select Status")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Status(ddlStatus.SelectedValue);
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }

            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Date_Cargo(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtCargo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Cargo(txtCargo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Date_FT(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_FT(txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Date_F(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_F(txtFrom.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text != "" && txtTDate.Text != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_Date_T(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else if (txtFDate.Text == "" && txtTDate.Text == "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin_T(txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {
                    gvPermit.Visible = true;
                }
            }
            else
            {
                // Reached when no branch matches, for example a single date together with a chosen
                // status; it binds the full archive and leaves gvPermit.Visible as it was.
                gvPermit.DataSource = gf.GetTPDetailsArcAdmin();
                gvPermit.DataBind();
            }
        }

        /// <summary>
        /// Builds the PDF in memory with iTextSharp and streams it as an attachment, or shows an
        /// alert when no rows are found or any step throws.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime now = DateTime.Now;
                // In these patterns "/" and ":" become the current culture's separators, and "hh"
                // is the 12-hour clock, so 2 a.m. and 2 p.m. both give "02".
                string CurrDate = now.ToString("dd/MM/yyyy");
                string CurrTime = System.DateTime.Now.ToString("hh:mm:ss");
                // With paging off, DataBind fills gvPermit.Rows with every result and not just one
                // page; the export loops read those rows.
                gvPermit.AllowPaging = false;
                NewPermit n = new NewPermit();
                // The PDF always lists the date range only, whatever status, cargo or place filter
                // is on screen. Both date boxes must parse, or the exception is caught below and
                // an alert is shown instead of a file.
                gvPermit.DataSource = n.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();
                gvPermit.Visible = false;

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {

                    gvPermit.Visible = true;
                    // Column 1 is turned visible for the export; cols_count still counts every
                    // grid column, visible or not, so the table has one PDF column per grid
                    // column.
                    gvPermit.Columns[1].Visible = true;
                    int cols_count = gvPermit.Columns.Count;
                    // A4 turned to landscape, with left, right, top and bottom margins of 12, 12,
                    // 30 and 5 points.
                    iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);

                    // The writer sends the PDF bytes into the response output; ContentType and the
                    // header can still be set after Close because the response is buffered until
                    // it is flushed.
                    iTextSharp.text.pdf.PdfWriter pdfWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);

                    document.Open();
                    // The image path is mapped from the application root; a missing file throws
                    // and ends in the generic catch and its date alert.
                    iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    jpg.ScalePercent(50f, 50f);

                    // Each cell with Colspan equal to cols_count fills a whole table row; other
                    // cells fill one column each, and the table starts a new row after cols_count
                    // of them.
                    iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(cols_count);

                    iTextSharp.text.pdf.PdfPCell cell0 = new iTextSharp.text.pdf.PdfPCell(jpg);
                    cell0.Colspan = cols_count;
                    cell0.BorderWidth = 0f;
                    // In iTextSharp 1 is centre alignment; 0, used for data cells, is left.
                    cell0.HorizontalAlignment = 1;

                    iTextSharp.text.pdf.PdfPCell cell01 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("STATE OF NORTHLAND \n DEPARTMENT FOR HIGHWAY PERMITS \n"));
                    cell01.Colspan = cols_count;
                    cell01.Phrase.Font.Size = 12;
                    // Style 1 is bold.
                    cell01.Phrase.Font.SetStyle(1);
                    cell01.BorderWidth = 0f;
                    cell01.HorizontalAlignment = 1;

                    // The text cell is added before the image cell, so the heading is printed
                    // above the image.
                    table.AddCell(cell01);
                    table.AddCell(cell0);

                    // Same texts already parsed above, so these conversions get the same dates and
                    // do not throw here.
                    DateTime d1 = Convert.ToDateTime(txtFDate.Text);
                    DateTime d2 = Convert.ToDateTime(txtTDate.Text);
                    // "MMM" writes the month as its abbreviated name, giving the heading an
                    // unambiguous date range.
                    iTextSharp.text.pdf.PdfPCell cell1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n View Archive Applications  \n\n  From  " + d1.ToString("dd/MMM/yyyy") + "  To  " + d2.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell1.Colspan = cols_count;
                    cell1.Phrase.Font.Size = 12;
                    cell1.Phrase.Font.SetStyle(1);
                    cell1.BorderWidth = 0f;
                    cell1.HorizontalAlignment = 1;
                    table.AddCell(cell1);

                    for (int j = 0; j < cols_count; j++)
                    {


                        // Header cells come from each column's HeaderText, including columns
                        // hidden on screen.
                        iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvPermit.Columns[j].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(1);
                        cell.HorizontalAlignment = 1;
                        table.AddCell(cell);
                    }

                    int totalColumns = gvPermit.Columns.Count;
                    int totalRows = gvPermit.Rows.Count;

                    // Rows times columns cells are added in row order, so each grid row fills
                    // exactly one PDF table row.
                    for (int i = 0; i < totalRows; i++)
                    {
                        for (int j = 0; j < totalColumns; j++)
                        {
                            // GridView renders an empty bound cell as "&nbsp;", which is replaced
                            // by a space here. Template-field cells have empty Text, because their
                            // content lives in child controls.
                            iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvPermit.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            cell.Phrase.Font.Size = 9;
                            cell.HorizontalAlignment = 0;
                            table.AddCell(cell);
                        }
                    }

                    iTextSharp.text.pdf.PdfPCell cell11 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));

                    table.AddCell(cell11);

                    document.Add(table);

                    // Close finishes the PDF and writes it to the response output.
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=" + "Archive_" + CurrDate + "_" + CurrTime + ".pdf");
                    // Response.End throws ThreadAbortException to stop the page; the first catch
                    // swallows it, so no error alert appears after a good download.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch
            {
                // Any other failure, for example an empty or unparsable date box in
                // DateTime.Parse, shows this alert and no file is sent.
                Alert(Page, "Unable to create the PDF. Please check the From Date and To Date.");
            }
        }
        /// <summary>
        /// Exports the same date-range list as the PDF handler, one sheet with one header row and
        /// then one row per grid row, using EPPlus.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime now = DateTime.Now;
                string CurrDate = now.ToString("dd/MM/yyyy");
                string CurrTime = System.DateTime.Now.ToString("hh:mm:ss");
                gvPermit.AllowPaging = false;
                NewPermit n = new NewPermit();
                gvPermit.DataSource = n.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();
                gvPermit.Visible = false;

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                }
                else
                {

                    gvPermit.Visible = true;

                    OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage();
                    // The workbook holds a single sheet named "Archive".
                    OfficeOpenXml.ExcelWorksheet ws = package.Workbook.Worksheets.Add("Archive");

                    int totalCols = gvPermit.Columns.Count;
                    int totalRows = gvPermit.Rows.Count;

                    // Header text is read from the rendered header row's cells, not from
                    // Columns[i].HeaderText as the PDF export does.
                    GridViewRow headerRow = gvPermit.HeaderRow;

                    // EPPlus cells are 1-based and row 1 holds the headers, so grid row j-1 goes
                    // to sheet row j+1; the first grid row, index 0, lands on sheet row 2.
                    for (int i = 1; i <= totalCols; i++)
                    {
                        ws.Cells[1, i].Value = headerRow.Cells[i - 1].Text;
                    }

                    for (int j = 1; j <= totalRows; j++)
                    {
                        for (int k = 1; k <= totalCols; k++)
                        {
                            ws.Cells[j + 1, k].Value = gvPermit.Rows[j - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The package is saved to a memory stream and then copied to the response,
                    // because the sheet must be complete before any byte is sent.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        // The content type and the "Categories_" file-name prefix are sent as
                        // written here, with a .xlsx extension.
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Categories_" + CurrDate + "_" + CurrTime + ".xlsx");
                        package.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Response.End throws ThreadAbortException, swallowed by the first catch
                        // like in the PDF handler.
                        Response.End();
                    }

                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch
            {
                // Shown for any other failure, such as an empty or unparsable date box.
                Alert(Page, "Unable to create the Excel file. Please check the From Date and To Date.");
            }
        }
        /// <summary>
        /// Wraps the message in a JavaScript alert call and registers it with ScriptManager as a
        /// startup script, so it runs after the page loads on both full and partial postbacks.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string sb = "alert('" + message + "');";
            // The key "MyApplication" is the same for every call, so when two alerts are
            // registered for this page type in one request, only the first one runs.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", sb, true);
        }
    }
}
