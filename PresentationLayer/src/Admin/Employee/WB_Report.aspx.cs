/*
 * Serves a weighbridge report page. It checks the session role and screen rights, fills three
 * cascading filters (region, weighbridge station, weighbridge), and binds WBS_Details.Wb_Report
 * results for a date range into the gvDept grid. Submit, paging, PDF and Excel each rebuild the
 * same filter values and query again rather than reusing earlier results. For the two numeric IDs,
 * All becomes 0; the weighbridge filter passes the literal All. The PDF and Excel handlers switch
 * paging off, bind every matching row, read the rendered cell text back out of the grid, and write
 * the file straight to the response.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using MySql.Data.MySqlClient;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using iTextSharp.text;


using System.Web.UI.WebControls.WebParts;
using iTextSharp.text.pdf;

namespace PresentationLayer.Admin.Employee
{
    public partial class WB_Report : System.Web.UI.Page
    {
        Registration rg = new Registration();
        BusinessLayer.BusinessEntities.Transporter.Permit pm = new BusinessLayer.BusinessEntities.Transporter.Permit();
        WBS_Details veh = new WBS_Details();
        NewPermit np = new NewPermit();

        /// <summary>
        /// Runs on every request. It resolves the role's report menu code, then looks up the rights
        /// for the weighbridge verification screen under that menu to set button visibility. The
        /// filter lists are built only on the first request, so postbacks keep the user's
        /// selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights setup = new ARights();
            String Group = string.Empty;
            String Menu = string.Empty;

            // A missing role code sends the user to the start page. Response.Redirect ends the
            // request here, so the ToString below never runs on a null session value.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            Group = Session["RCODE"].ToString();
            // If no report menu is found for the role, Menu stays empty, and that empty code is
            // what GetScreen receives.
            ARights mcode = setup.GetScreen_EMP_Reports(Group);
            if (mcode != null)
            {
                Menu = mcode.MCode;

            }

            // When GetScreen returns null, no rights check runs and the three buttons keep
            // whatever visibility the markup gives them.
            ARights ss = setup.GetScreen(Group, Menu, "Weighbridge Verification");
            if (ss != null)
            {


                // A role with every right set to N is sent to the dashboard.
                if ((ss.Add == "N") && (ss.Update == "N") && (ss.Delete == "N") && (ss.View == "N"))
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // VIEW
                if (ss.View == "Y")
                {
                    btnSubmit.Visible = true;
                    btnPdf.Visible = true;
                    btnExcel.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                    btnPdf.Visible = false;
                    btnExcel.Visible = false;
                }
                // ADD
                if (ss.Add == "Y")
                {


                    btnSubmit.Visible = true;
                    btnPdf.Visible = true;
                    btnExcel.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                    btnPdf.Visible = false;
                    btnExcel.Visible = false;
                }


                // UPDATE

                if (ss.Update == "Y" || ss.View == "Y" || ss.Add == "Y")
                {

                    // This block runs last, so it alone decides the final visibility: the three
                    // buttons show when any of Update, View or Add is Y, whatever the two blocks
                    // above set. Example: View N, Add N, Update Y leaves all three buttons
                    // visible.
                    btnSubmit.Visible = true;
                    btnPdf.Visible = true;
                    btnExcel.Visible = true;


                }
                else
                {
                    btnSubmit.Visible = false;
                    btnPdf.Visible = false;
                    btnExcel.Visible = false;
                }


            }

            // First load only. DataBind evaluates any binding expressions in the markup, the
            // to-date comparison validator runs once, and the region list is filled, which also
            // resets the station and weighbridge lists to just All.
            if (!this.Page.IsPostBack)
            {
                this.Page.DataBind();
                cmpVal.Validate();
                dynamicRegions();


            }
        }

        /// <summary>
        /// An empty override turns off the page's check that a control being rendered sits inside a
        /// server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

            
        }
        /// <summary>
        /// Refills the weighbridge list for the selected station. The list always starts with All,
        /// and an empty or All station choice queries with id 0. Items take Wb_Name as text and
        /// WbID as value.
        /// </summary>
        public void dynamicWeighbridges()
        {
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new System.Web.UI.WebControls.ListItem("All", "All"));

            Int64 regid = 0;
            if (ddlWBS.SelectedValue == "" || ddlWBS.SelectedValue == "All")
            {

                regid = 0;

            }
            else
            {

                regid = Int64.Parse(ddlWBS.SelectedValue);

            }

            // A null result leaves the list holding only All.
            List<WBS_Details> ws = veh.GetWNames_Select(regid);


            if (ws != null)
            {



                foreach (var wb1 in ws)
                {
                    ddlWB.Items.Add(new System.Web.UI.WebControls.ListItem(wb1.Wb_Name, wb1.WbID));
                }
            }

        }
        /// <summary>
        /// Resets all three lists to a single All entry and fills only the region list. The station
        /// and weighbridge lists stay at All until a region is picked.
        /// </summary>
        public void dynamicRegions()
        {

            ddlRegion.Items.Clear();
            ddlRegion.Items.Add(new System.Web.UI.WebControls.ListItem("All", "All"));
            ddlWBS.Items.Clear();
            ddlWBS.Items.Add(new System.Web.UI.WebControls.ListItem("All", "All"));
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new System.Web.UI.WebControls.ListItem("All", "All"));
            Region objRegion = new Region();

            List<Region> regions = objRegion.GetRegions();

            if (regions != null)
            {

                foreach (var rr in regions)
                {

                    ddlRegion.Items.Add(new System.Web.UI.WebControls.ListItem(rr.Region_Name, Convert.ToString(rr.RegionID)));


                }
            }

        }
        /// <summary>
        /// Refills the station list for the chosen region and clears the weighbridge list back to
        /// All, so a weighbridge from the previous region cannot stay selected.
        /// </summary>
        public void dynamicWStations()
        {

            ddlWBS.Items.Clear();
            ddlWBS.Items.Add(new System.Web.UI.WebControls.ListItem("All", "All"));
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new System.Web.UI.WebControls.ListItem("All", "All"));

            WBS wbk = new WBS();

            Int64 regid = 0;
            if (ddlRegion.SelectedValue == "" || ddlRegion.SelectedValue == "All")
            {

                regid = 0;

            }
            else
            {

                regid = Int64.Parse(ddlRegion.SelectedValue);

            }

            // An empty or All region is sent as id 0; any other value is parsed from the region ID
            // stored as the item value.
            List<WBS> wk = wbk.GetWStations_Select(regid);
            

            if (wk != null)
            {



                foreach (var rr1 in wk)
                {
                    ddlWBS.Items.Add(new System.Web.UI.WebControls.ListItem(rr1.Wbs_Name, Convert.ToString(rr1.WbsID)));
                }
            }

        }
        /// <summary>
        /// Cascades a region change. It hides the old results and reloads stations. With All, it
        /// locks both lower lists on All, so the report then runs with station 0 and weighbridge
        /// All.
        /// </summary>
        protected void ddlRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            dynamicWStations();
           

            if (ddlRegion.SelectedValue == "All")
            {
                ddlWBS.ClearSelection();
                // FindByValue finds an item here because dynamicWStations has just added All to
                // both lists.
                ddlWBS.Items.FindByValue("All").Selected = true;
                ddlWBS.Enabled = false;

                ddlWB.ClearSelection();
                ddlWB.Items.FindByValue("All").Selected = true;
                ddlWB.Enabled = false;
            }
            else
            {
                ddlWBS.Enabled = true;
                ddlWB.Enabled = true;


            }
        }

        /// <summary>
        /// Cascades a station change. It hides the old results and reloads the weighbridges for
        /// that station. With All, it locks the weighbridge list on All.
        /// </summary>
        protected void ddlWBS_SelectedIndexChanged(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            dynamicWeighbridges();
           
            if (ddlWBS.SelectedValue == "All")
            {


                ddlWB.ClearSelection();
                // dynamicWeighbridges has just added All as the first item, so this lookup finds
                // it.
                ddlWB.Items.FindByValue("All").Selected = true;
                ddlWB.Enabled = false;
            }
            else
            {


                ddlWB.Enabled = true;


            }
        }
        /// <summary>
        /// Adjusts each data row. Cell 3 gets the transporter name, looked up through the value in
        /// cell 1, or the contact person when that name is null or empty. Cell 2 gets the EAC-EP
        /// prefix. Each data row makes its own GetTID and GetRegDetails calls.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {

            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    TableCell tc = e.Row.Cells[10];
                    TableCell tc1 = e.Row.Cells[1];
                    TableCell tc2 = e.Row.Cells[2];
                    TableCell tc3 = e.Row.Cells[3];
                    TableCell tc4 = e.Row.Cells[4];
                    TableCell tc5 = e.Row.Cells[5];
                    NewPermit pp = np.GetTID(tc1.Text);
                    // When GetTID returns null, cell 3 keeps its bound text and only the prefix is
                    // applied.
                    if (pp != null)
                    {
                        // If anything in this lookup throws, the empty catch skips the rest of the
                        // row, including the prefix on cell 2.
                        Registration tt = rg.GetRegDetails(pp.Transporter_ID);

                        if (!string.IsNullOrEmpty(tt.Transporter_Name))
                        {
                            tc3.Text = tt.Transporter_Name;
                        }
                        else
                        {
                            tc3.Text = tt.Contact_Person;
                        }

                    }
                    // Example: a bound value of 1045 is shown as EAC-EP1045.
                    tc2.Text = "EAC-EP" + tc2.Text;

                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// Paging queries the report again with the current dates and filters instead of caching,
        /// so a change made since Submit shows up on the new page. DateTime.Parse throws on an
        /// empty or unreadable date.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            Int64 reg = 0;
            Int64 wbs = 0;
            String wb = "";
            if (ddlRegion.SelectedValue == "All")
            {
                reg = 0;
            }
            else
            {
                reg = Int64.Parse(ddlRegion.SelectedValue);
            }
            if (ddlWBS.SelectedValue == "All")
            {
                wbs = 0;
            }
            else
            {
                wbs = Int64.Parse(ddlWBS.SelectedValue);
            }
            if (ddlWB.SelectedValue == "All")
            {
                wb = "All";
            }
            else
            {
                wb = ddlWB.SelectedValue;
            }
            // The page index is set before binding so the grid shows the requested page of the new
            // result.
            gvDept.PageIndex = e.NewPageIndex;
            Department bl = new Department();
            gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), reg, wbs, wb);
            gvDept.DataBind();

        }

        /// <summary>
        /// Hides the grid before binding and shows it again only when rows come back. With no rows,
        /// the grid stays hidden and a browser alert is queued instead.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Int64 reg = 0;
            Int64 wbs = 0;
            String wb = "";
            if (ddlRegion.SelectedValue == "All")
            {
                reg = 0;
            }
            else
            {
                reg = Int64.Parse(ddlRegion.SelectedValue);
            }
            if (ddlWBS.SelectedValue == "All")
            {
                wbs = 0;
            }
            else
            {
                wbs = Int64.Parse(ddlWBS.SelectedValue);
            }
            if (ddlWB.SelectedValue == "All")
            {
                wb = "All";
            }
            else
            {
                wb = ddlWB.SelectedValue;
            }
            gvDept.Visible = false;
            gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), reg, wbs, wb);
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
        /// Builds a landscape A4 PDF from the grid. Paging is turned off so the bind holds every
        /// matching row, and the table has one column fewer than the grid, which leaves out the
        /// grid's last column.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                Int64 reg = 0;
                Int64 wbs = 0;
                String wb = "";
                if (ddlRegion.SelectedValue == "All")
                {
                    reg = 0;
                }
                else
                {
                    reg = Int64.Parse(ddlRegion.SelectedValue);
                }
                if (ddlWBS.SelectedValue == "All")
                {
                    wbs = 0;
                }
                else
                {
                    wbs = Int64.Parse(ddlWBS.SelectedValue);
                }
                if (ddlWB.SelectedValue == "All")
                {
                    wb = "All";
                }
                else
                {
                    wb = ddlWB.SelectedValue;
                }
                string strDate, strTime;
                DateTime dt = DateTime.Now;
                strDate = dt.ToString("dd/MM/yyyy");
                // hh is the 12-hour clock without an AM/PM marker, so 2 am and 2 pm give the same
                // time text in the file name.
                strTime = System.DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;

                gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), reg, wbs, wb);
                gvDept.DataBind();
                int count = gvDept.Rows.Count;

                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");

                }
                else
                {
                    gvDept.Visible = true;


                    // Example: a grid with 12 columns gives an 11-column table, and both title
                    // cells span all 11.
                    int columnscount = gvDept.Columns.Count - 1;

                    // Margins in points are left 1, right 1, top 5 and bottom 1.
                    Document document = new Document(PageSize.A4.Rotate(), 1f, 1f, 5f, 1f);

                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    PdfPTable pdfTable = new PdfPTable(columnscount);

                    PdfPCell clTitle = new PdfPCell(new Phrase("NATIONAL ROAD AGENCY \n"));
                    clTitle.Colspan = columnscount;
                    clTitle.Phrase.Font.Size = 12;
                    clTitle.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    clTitle.BorderWidth = 0;
                    clTitle.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdfTable.AddCell(clTitle);
                    // Convert.ToDateTime parses the same text boxes as the query, with the current
                    // culture.
                    DateTime fdate = Convert.ToDateTime(txtFDate.Text);
                    DateTime tdate = Convert.ToDateTime(txtTDate.Text);
                    PdfPCell clTitle1 = new PdfPCell(new Phrase("\n Weighbridge Verify Report  \n\n  From  "
                      + fdate.ToString("dd/MMM/yyyy") + "  To  " + tdate.ToString("dd/MMM/yyyy") + " \n\n"));
                    clTitle1.Colspan = columnscount;
                    clTitle1.Phrase.Font.Size = 12;
                    clTitle1.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    clTitle1.BorderWidth = 0;
                    clTitle1.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdfTable.AddCell(clTitle1);

                    for (int h = 0; h < columnscount; h++)
                    {
                        // Header text comes from the column definitions, with <br /> turned into a
                        // line break.
                        PdfPCell cell = new PdfPCell(new Phrase((gvDept.Columns[h].HeaderText).Replace("<br />", System.Environment.NewLine)));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                        cell.HorizontalAlignment = 1;
                        pdfTable.AddCell(cell);

                    }

                    int columncount = gvDept.Columns.Count - 1;
                    for (int rows = 0; rows < gvDept.Rows.Count; rows++)
                    {
                        for (int column = 0; column < columncount; column++)
                        {
                            // The first cell of each row is overwritten with its 1-based position
                            // before copying, so the PDF numbers rows 1, 2, 3 whatever column 0
                            // was bound to.
                            gvDept.Rows[rows].Cells[0].Text = (rows + 1).ToString();

                            // Cells hold rendered HTML text, so &nbsp; (the text of an empty cell)
                            // becomes a space and <br> becomes a line break. Other HTML entities
                            // are copied as they are.
                            PdfPCell cell = new PdfPCell(new Phrase((gvDept.Rows[rows].Cells[column].Text).Replace("&nbsp;", " ").Replace("<br>", System.Environment.NewLine)));
                            cell.Phrase.Font.Size = 9;
                            cell.HorizontalAlignment = 0;
                            pdfTable.AddCell(cell);

                        }
                    }
                    PdfPCell cell1 = new PdfPCell(new Phrase(""));
                    pdfTable.AddCell(cell1);
                    // The whole table is added in one step once every header and data cell is in
                    // place.
                    document.Add(pdfTable);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=WB_Report_" + strDate + "_" + strTime + ".pdf");
                    // Response.End stops the page, so no page HTML is appended after the PDF
                    // bytes.
                    Response.End();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Like the PDF export, it binds all rows with paging off and drops the last grid column.
        /// It writes an EPPlus worksheet: headers from the grid's rendered header row in sheet row
        /// 1, and data from sheet row 2 onward.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                Int64 reg = 0;
                Int64 wbs = 0;
                String wb = "";
                if (ddlRegion.SelectedValue == "All")
                {
                    reg = 0;
                }
                else
                {
                    reg = Int64.Parse(ddlRegion.SelectedValue);
                }
                if (ddlWBS.SelectedValue == "All")
                {
                    wbs = 0;
                }
                else
                {
                    wbs = Int64.Parse(ddlWBS.SelectedValue);
                }
                if (ddlWB.SelectedValue == "All")
                {
                    wb = "All";
                }
                else
                {
                    wb = ddlWB.SelectedValue;
                }
                string strDate, strTime;
                DateTime dt = DateTime.Now;
                strDate = dt.ToString("dd/MM/yyyy");
                strTime = System.DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;



                gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), reg, wbs, wb);
                gvDept.DataBind();

                if (gvDept.Rows.Count > 0)
                {
                    // With at least one row, footer cell 10 is labelled Total. This text stays in
                    // the grid footer, since the loops below copy only the header and data rows.
                    gvDept.FooterRow.Cells[10].Text = "Total";
                }

                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");

                }
                else
                {
                    gvDept.Visible = true;
                    ExcelPackage pack = new ExcelPackage();
                    ExcelWorksheet ws = pack.Workbook.Worksheets.Add("WBReport");

                    int colCount = gvDept.Columns.Count - 1;
                    int rowCount = gvDept.Rows.Count;

                    GridViewRow gvHdrRow = gvDept.HeaderRow;
                    // EPPlus cells are 1-based and grid cells are 0-based, hence j - 1 and the +1
                    // row offset that keeps row 1 for headers. Example: grid row 0, cell 2 goes to
                    // sheet cell [2, 3].
                    for (int j = 1; j <= colCount; j++)
                    {

                        ws.Cells[1, j].Value = (gvHdrRow.Cells[j - 1].Text).Replace("<br />", " ");
                    }
                    for (int i = 1; i <= rowCount; i++)
                    {
                        for (int j = 1; j <= colCount; j++)
                        {
                            // Column 0 is overwritten with the 1-based row number, as in the PDF
                            // export.
                            gvDept.Rows[i - 1].Cells[0].Text = i.ToString();
                            // Here <br> becomes a comma instead of a line break, so multi-line
                            // cells turn into comma-separated text.
                            ws.Cells[i + 1, j].Value = (gvDept.Rows[i - 1].Cells[j - 1].Text).Replace("&nbsp;", " ").Replace("<br>", ",");
                        }
                    }

                    // The package is saved to memory first and then copied to the response. Flush
                    // sends the bytes, and End stops the page from adding its HTML.
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=WB_" + strDate + "_" + strTime + ".xlsx");
                        pack.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Queues a JavaScript alert that runs once the page or partial update has loaded. The key
        /// ALPS is fixed, so a second call with the same page type in one request adds no second
        /// alert.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }

        /// <summary>
        /// Gives typed access to the master page. The direct cast throws if the page runs under a
        /// master of another type.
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
