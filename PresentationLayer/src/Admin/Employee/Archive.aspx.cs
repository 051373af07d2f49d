/*
 * Serves an admin screen that lists archived permit applications in the gvPermit grid, filters
 * them, opens one for viewing, and exports a date range to PDF or Excel. Page_Load gates the page
 * on session values and screen rights, then fills the grid with the unfiltered archive list on
 * first load. btnSubmit_Click and gvPermit_PageIndexChanging run the same ordered chain of filter
 * checks, so the filter fields must still hold their values when paging or the rows shown switch
 * to another query. Both export handlers rebind the grid without paging from the date filter and
 * read the rendered cells back out.
 */
using System;



using System.Web;

using System.Web.UI;

using System.Web.UI.WebControls;

using BusinessLayer.BusinessEntities.Admin;

using BusinessLayer.BusinessEntities.Transporter;

using BusinessLayer.Common;

using iTextSharp.text;

using iTextSharp.text.pdf;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.IO;

namespace PresentationLayer.Admin.Employee
{
    public partial class Archive : System.Web.UI.Page
    {
        #region Variables

        /// <summary>
        /// Created with each page instance, so it lasts for one request only; the submit and export
        /// handlers create a local NewPermit instead.
        /// </summary>
        NewPermit np = new NewPermit();



        #endregion

        #region Events
        /// <summary>
        /// Runs on every request, postbacks included, so the rights check and btnSubmit visibility
        /// are reapplied each time before any click handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a designation in session the user is sent to the start page;
            // Response.Redirect(string) ends the response by throwing, so nothing below runs for
            // that request.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            //User Rights
            ARights rl = new ARights();

            string roleid = string.Empty;
            string mcode = string.Empty;

            roleid = Session["RCODE"].ToString();

            // Rights are looked up in two steps: the role's module code comes first, and mcode
            // stays empty when no module record is found, so the screen lookup below then runs
            // with an empty module code.
            ARights r0 = rl.GetScreen_EMP_Admin(roleid);

            if (r0 != null)
            {
                mcode = r0.MCode;
            }

            ARights r = rl.GetScreen(roleid, mcode, "Archive");

            // When no rights record exists for this screen, neither redirect nor visibility change
            // happens and the page loads with btnSubmit as declared in markup.
            if (r != null)
            {
                // A role with every flag set to "N" is sent to the dashboard; any flag holding
                // something other than "N" is enough to stay.
                if (r.Add == "N" && r.Update == "N" && r.Delete == "N" && r.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }

                // Only the Add flag controls the search button; a role without Add still sees the
                // grid but has no btnSubmit, so it cannot filter.
                if (r.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

            }



            // First load only: fills the header labels from session, evaluates data-binding
            // expressions, runs the cmpVal validator and binds the full archive list; on postbacks
            // rebinding is left to the handlers.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";

                Master.lbl_User = Session["EFullName"].ToString();

                Page.DataBind();
                cmpVal.Validate();

                gvPermit.DataSource = np.GetTPDetailsArcAdmin();
                gvPermit.DataBind();
            }



        }
        /// <summary>
        /// Left empty so the base check, which throws when a server control renders outside a form
        /// with runat=server, is skipped for this page.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        /// <summary>
        /// Finds the clicked link's grid row through NamingContainer, reads that row's lblID label
        /// and passes its text, encrypted by Utility.GetEncryptedData, as the pID query value of
        /// the view page.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus sc = new ApplicationStatus();


            LinkButton lb = (LinkButton)sender;

            GridViewRow gvrow = (GridViewRow)lb.NamingContainer;


            Label lblid = (Label)gvrow.FindControl("lblID");

            Response.Redirect("ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(lblid.Text));
        }

        protected void InbRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            NewPermit sc = new NewPermit();
        }

        /// <summary>
        /// Sets the new page index and rebinds from the same query btnSubmit would pick, since a
        /// grid bound in code must be given its data again to page. Branches are tried in order and
        /// the first match wins: with both dates, a status and a cargo filled, the status-and-date
        /// query runs and the cargo is ignored. Each date branch needs both dates filled and each
        /// non-date branch needs both empty, so with exactly one date filled the handler falls
        /// through to the unfiltered list.
        /// </summary>
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue != "Select Status")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                NewPermit sc = new NewPermit();
                gvPermit.DataSource = sc.GetTPDetailsArcAdmin_Status_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), ddlStatus.SelectedValue);
                gvPermit.DataBind();
                return;

            }

            // Dates alone: this branch requires status, cargo, From and To to be empty, so dates
            // combined with cargo, From or To fall to the later branches.
            if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue == "Select Status" && txtCargo.Text.Trim() == "" && txtFrom.Text.Trim() == "" && txtTo.Text.Trim() == "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                NewPermit sc = new NewPermit();
                gvPermit.DataSource = sc.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();
                return;

            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && ddlStatus.SelectedValue != "Select Status")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                NewPermit sc = new NewPermit();
                gvPermit.DataSource = sc.GetTPDetailsArcAdmin_Status(ddlStatus.SelectedValue);
                gvPermit.DataBind();
                return;

            }

            // Cargo is checked before From and To, so a cargo value wins over place filters when
            // both are entered.
            if (txtFDate.Text != "" && txtTDate.Text != "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_Cargo(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtCargo.Text.Trim());
                gvPermit.DataBind();
                return;

            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Cargo(txtCargo.Text.Trim());
                gvPermit.DataBind();
                return;

            }

            // Both From and To are tried before either alone; with dates, From and To all filled,
            // this branch runs and the single-field Date_F and Date_T branches are never reached.
            if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_FT(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();
                return;

            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_FT(txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();
                return;

            }

            if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_F(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim());
                gvPermit.DataBind();
                return;

            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_F(txtFrom.Text.Trim());
                gvPermit.DataBind();
                return;

            }

            if (txtFDate.Text != "" && txtTDate.Text != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_T(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtTo.Text.Trim());
                gvPermit.DataBind();
                return;

            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtTo.Text.Trim() != "")
            {
                gvPermit.PageIndex = e.NewPageIndex;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_T(txtTo.Text.Trim());
                gvPermit.DataBind();
                return;

            }


            // Fallback when no branch matched: the full archive list at the new page index.
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit np0 = new NewPermit();
            gvPermit.DataSource = np0.GetTPDetailsArcAdmin();
            gvPermit.DataBind();
        }

        #endregion

        /// <summary>
        /// Picks one query from the filter fields in a fixed order and binds its result, hiding the
        /// grid and alerting when nothing comes back. The application number overrides every other
        /// field; after it, a single missing date is rejected only when no status is chosen, and
        /// the remaining branches follow the same order as gvPermit_PageIndexChanging so paging
        /// reruns the same query for those cases.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Local instance that hides the page's np field for the rest of this method.
            NewPermit np = new NewPermit();

            // Every field empty and no status chosen: there is nothing to search by, so the user
            // is told and the grid is left as it is.
            if (txtFDate.Text.Trim() == "" && txtTDate.Text.Trim() == "" && txtTo.Text.Trim() == "" && txtFrom.Text.Trim() == "" && txtCargo.Text.Trim() == "" && txtApp.Text.Trim() == "" && ddlStatus.SelectedValue == "Select Status")
            {
                Alert(this.Page, "Please select Dates and Status (or) Application No (or) Dates (or) Status (or) Cargo (or) From (or) To");
                return;
            }

            // An application number is searched on its own, even when dates or other filters are
            // also filled.
            if (txtApp.Text.Trim() != "")
            {
                // The grid is hidden before binding and shown only after rows came back, so an
                // empty result leaves it hidden rather than showing an empty table; every branch
                // below repeats this.
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_AppNo(txtApp.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            // Exactly one date with no status is rejected here; with a status chosen, a single
            // date passes these checks and falls through branches that need both dates or none,
            // ending at the unfiltered list at the bottom.
            if (txtFDate.Text.Trim() == "" && txtTDate.Text.Trim() != "" && ddlStatus.SelectedValue == "Select Status")
            {
                Alert(this.Page, "Please select From Date and To Date ");
                return;
            }

            if (txtFDate.Text.Trim() != "" && txtTDate.Text.Trim() == "" && ddlStatus.SelectedValue == "Select Status")
            {
                Alert(this.Page, "Please select From Date and To Date ");
                return;
            }

            // A chosen status with both dates wins over cargo, From and To, which are then
            // ignored.
            if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue != "Select Status")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Status_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), ddlStatus.SelectedValue);
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text != "" && txtTDate.Text != "" && ddlStatus.SelectedValue == "Select Status" && txtCargo.Text.Trim() == "" && txtFrom.Text.Trim() == "" && txtTo.Text.Trim() == "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && ddlStatus.SelectedValue != "Select Status")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Status(ddlStatus.SelectedValue);
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text != "" && txtTDate.Text != "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_Cargo(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtCargo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtCargo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Cargo(txtCargo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_FT(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_FT(txtFrom.Text.Trim(), txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;

            }

            if (txtFDate.Text != "" && txtTDate.Text != "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_F(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtFrom.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtFrom.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_F(txtFrom.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text != "" && txtTDate.Text != "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date_T(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            if (txtFDate.Text == "" && txtTDate.Text == "" && txtTo.Text.Trim() != "")
            {
                gvPermit.Visible = false;
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_T(txtTo.Text.Trim());
                gvPermit.DataBind();

                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                return;
            }

            // Fallback when no branch matched: binds the full list and leaves the grid's Visible
            // setting as it was.
            gvPermit.DataSource = np.GetTPDetailsArcAdmin();
            gvPermit.DataBind();
        }

        #region Report Code

        /// <summary>
        /// Exports the date-range query as a landscape PDF written straight into the response. It
        /// always uses GetTPDetailsArcAdmin_Date with both date boxes, whatever status, cargo or
        /// place filters are entered, so empty or unparsable dates throw in DateTime.Parse and end
        /// in the catch block with the "Unable to export" alert.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                string date = DateTime.Now.ToString("dd/MM/yyyy");
                // hh is the 12-hour clock, so a morning and an afternoon export at the same clock
                // time get the same time part in the file name.
                string time = DateTime.Now.ToString("hh:mm:ss");

                // Paging is turned off before binding so gvPermit.Rows holds every result row
                // rather than one page, which the cell loops below read.
                gvPermit.AllowPaging = false;

                NewPermit np = new NewPermit();
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();

                gvPermit.Visible = false;
                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                //hide/show grid columns
                gvPermit.Visible = true;
                // The second column is forced visible for the export; columnsCount counts every
                // declared column, hidden or not, and sets the PDF table's width in cells.
                gvPermit.Columns[1].Visible = true;
                int columnsCount = gvPermit.Columns.Count;

                // Rotated A4 gives a landscape page; the margins are left 12, right 12, top 30 and
                // bottom 5 points.
                Document pdfDoc = new Document(PageSize.A4.Rotate(), 12f, 12, 30, 5f);
                // The writer streams into Response.OutputStream, so the PDF bytes go into the
                // response body rather than a file.
                PdfWriter writer = PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
                pdfDoc.Open();

                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                gif.ScalePercent(50f, 50f);

                PdfPTable pdfPTable = new PdfPTable(columnsCount);

                // Title and logo cells span all columns with no border; the title is added first,
                // so it sits above the logo.
                PdfPCell pdfPCelllogo = new PdfPCell(gif);
                pdfPCelllogo.Colspan = columnsCount;
                pdfPCelllogo.BorderWidth = 0f;
                pdfPCelllogo.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                PdfPCell pdfPCellTitle = new PdfPCell(new Phrase("NORTHWIND STATE \n DEPARTMENT OF PERMITS AND LICENSING \n"));
                pdfPCellTitle.Colspan = columnsCount;
                pdfPCellTitle.Phrase.Font.Size = 12;
                pdfPCellTitle.Phrase.Font.SetStyle(Font.BOLD);
                pdfPCellTitle.BorderWidth = 0f;
                pdfPCellTitle.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                pdfPTable.AddCell(pdfPCellTitle);
                pdfPTable.AddCell(pdfPCelllogo);

                DateTime dt1 = Convert.ToDateTime(txtFDate.Text);
                DateTime dt2 = Convert.ToDateTime(txtTDate.Text);

                // dt1 and dt2 read the same text as the query above, both with the current
                // culture, so the printed range matches the rows.
                PdfPCell pdfPCell1 = new PdfPCell(new Phrase("\n View Archive Applications  \n\n  From  " + dt1.ToString("dd/MMM/yyyy") + "  To  " + dt2.ToString("dd/MMM/yyyy") + " \n\n"));
                pdfPCell1.Colspan = columnsCount;
                pdfPCell1.Phrase.Font.Size = 12;
                pdfPCell1.Phrase.Font.SetStyle(Font.BOLD);
                pdfPCell1.BorderWidth = 0f;
                pdfPCell1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                pdfPTable.AddCell(pdfPCell1);

                //integrate headers to PDF
                for (int column = 0; column < columnsCount; column++)
                {
                    // Header cells come from each column's HeaderText and form the first full row
                    // after the spanning cells.
                    PdfPCell pdfPCell = new PdfPCell(new Phrase(gvPermit.Columns[column].HeaderText));
                    pdfPCell.Phrase.Font.Size = 10;
                    pdfPCell.Phrase.Font.SetStyle(Font.BOLD);
                    pdfPCell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                    pdfPTable.AddCell(pdfPCell);
                }

                //assign grid data to string so to integrate to PDF

                int columnCount = gvPermit.Columns.Count;
                int rowscount = gvPermit.Rows.Count;

                for (int rows = 0; rows < rowscount; rows++)
                {
                    for (int column = 0; column < columnCount; column++)
                    {
                        // Each body cell takes the rendered text of the grid cell; "&nbsp;" is
                        // what GridView renders for an empty value, so it is turned back into a
                        // space. A cell whose content lives in child controls, such as a template,
                        // has empty Text and prints blank.
                        PdfPCell pdfPCell = new PdfPCell(new Phrase(gvPermit.Rows[rows].Cells[column].Text.Replace("&nbsp;", " ")));
                        pdfPCell.Phrase.Font.Size = 9;
                        pdfPCell.HorizontalAlignment = 0; //0=Left, 1=Centre, 2=Right
                        pdfPTable.AddCell(pdfPCell);
                    }
                }

                PdfPCell pdfPCelllogoEnd = new PdfPCell(new Phrase(""));
                pdfPTable.AddCell(pdfPCelllogoEnd);

                //add content every time before end pdf
                pdfDoc.Add(pdfPTable);
                pdfDoc.Close();

                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition",
                "attachment; filename=Archive_" + date + "_" + time + ".pdf");


                // Response.End stops the request by throwing ThreadAbortException after the
                // buffered output is sent.
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so the general catch below does not clear the finished file and post an
                // error alert.
                throw;
            }
            catch (Exception)
            {
                // On any other failure, buffered output, including partly written PDF bytes, is
                // discarded and an alert is registered instead.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }
        }
        /// <summary>
        /// Builds an .xlsx workbook with one sheet from the same date-only query as the PDF export
        /// and sends it as an attachment; the same rules on dates, paging and exceptions apply.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string date = DateTime.Now.ToString("dd/MM/yyyy");
                string time = DateTime.Now.ToString("hh:mm:ss");

                gvPermit.AllowPaging = false;

                NewPermit np = new NewPermit();
                gvPermit.DataSource = np.GetTPDetailsArcAdmin_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvPermit.DataBind();

                gvPermit.Visible = false;
                if (gvPermit.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvPermit.Visible = true;
                //start of adding data into excel
                ExcelPackage excel = new ExcelPackage();
                var workSheet = excel.Workbook.Worksheets.Add("Archive");

                int totalCols = gvPermit.Columns.Count;
                int totalRows = gvPermit.Rows.Count;

                GridViewRow headerRow = gvPermit.HeaderRow;

                // EPPlus cells are 1-based: header texts fill row 1, columns 1 to totalCols, taken
                // from HeaderRow cells 0 to totalCols-1.
                for (int i = 1; i <= totalCols; i++)
                {
                    workSheet.Cells[1, i].Value = headerRow.Cells[i - 1].Text;
                }

                // Grid row j-1 goes to sheet row j+1, one below the header: the first grid row
                // (index 0) lands in sheet row 2, and with 40 rows the last fills row 41.
                for (int j = 1; j <= totalRows; j++)
                {
                    for (int k = 1; k <= totalCols; k++)
                    {
                        workSheet.Cells[j + 1, k].Value = gvPermit.Rows[j - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");
                    }
                }

                // The package is saved to a memory stream first and then copied into the response;
                // Flush sends it before Response.End stops the request.
                using (var memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Categories_" + date + "_" + time + ".xlsx");
                    excel.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception)
            {
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }
        }

        #endregion

        #region Message Box

        /// <summary>
        /// Registers a JavaScript alert that runs when the page or a partial UpdatePanel update
        /// loads; ScriptManager emits only the first script registered under one type and key, so
        /// if two alerts are raised on one request only the first shows.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        #endregion

        #region Master Properties

        /// <summary>
        /// Typed access to the master page, used by Page_Load to set lbl_User; the cast throws
        /// InvalidCastException if the page runs under a master of another type.
        /// </summary>
        public new Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        #endregion
    }
}
