/*
 * Produces a weighbridge report for a date range, filtered by region, weighbridge station and
 * weighbridge, shows it in gvDept, and exports it as PDF or Excel. Three cascading drop-downs are
 * rebuilt on first load and on each selection change, and choosing "All" at one level pins and
 * disables the levels below it. Every query path turns the selections into RID, WSID and WBID and
 * passes them, with the parsed dates, to WBS_Details.Wb_Report. Row binding rewrites the
 * transporter name and permit number cells, and both exports copy that rendered grid text.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web.UI.WebControls.WebParts;
using ListItem = System.Web.UI.WebControls.ListItem;


namespace PresentationLayer.Admin
{
    public partial class WB_Report : System.Web.UI.Page
    {
        #region "Variables"
        /// <summary>
        /// Looks up a transporter's registration while grid rows bind.
        /// </summary>
        Registration rg = new Registration();
        BusinessLayer.BusinessEntities.Transporter.Permit pm = new BusinessLayer.BusinessEntities.Transporter.Permit();
        /// <summary>
        /// Supplies the weighbridge names for a station and runs the report query itself.
        /// </summary>
        WBS_Details veh = new WBS_Details();
        /// <summary>
        /// Maps a permit ID to its permit record, which carries the transporter ID.
        /// </summary>
        NewPermit np = new NewPermit();
        #endregion
       
            #region "Properties "
        //To Set Manster Page
        public Default1_admin Master
        {
            // Casts the page's master to Default1_admin for typed access to it.
            get { return ((Default1_admin)base.Master); }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Page.DataBind evaluates the data-binding expressions of the page and all its
                // child controls, and it runs only on the first request.
                this.DataBind();
                cmpVal.Validate();

               

                // Resets all three drop-downs to "All" and loads the regions.
                dynamicRegions();
            }
        }
        /// <summary>
        /// An empty override turns off the base check, which throws HttpException when a control
        /// that needs a server form is rendered outside one.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

            /* Verifies that the control is rendered */

        }



        #region Dynamic DDL

        

            /// <summary>
            /// Rebuilds the weighbridge list for the selected station. An empty or "All" station
            /// maps to S_ID 0; otherwise the value is parsed as a long, so "12" gives 12 and
            /// non-numeric text throws.
            /// </summary>
            public void dynamicWeighbridges()
        {
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("All", "All"));
            long S_ID=0;
            if (ddlWBS.SelectedValue == "" || ddlWBS.SelectedValue == "All")
            { S_ID = 0;

            }
            else { S_ID = long.Parse(ddlWBS.SelectedValue); }

            // A null list leaves "All" as the only item, and "All" is always added first.
            List<WBS_Details> lst = veh.GetWNames_Select(S_ID);
            if (lst != null)
            {
                foreach (WBS_Details D in lst)
                {
                    ddlWB.Items.Add(new ListItem(D.Wb_Name,D.WbID));
                    
                }
            }
        }
        /// <summary>
        /// Clears every level and seeds each with "All" before loading the regions, so stations and
        /// weighbridges from an earlier region do not remain.
        /// </summary>
        public void dynamicRegions()
        {
            ddlRegion.Items.Clear();            
            ddlRegion.Items.Add(new ListItem("All", "All"));
            ddlWBS.Items.Clear();            
            ddlWBS.Items.Add(new ListItem("All", "All"));
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("All", "All"));
            Region r = new Region();
            List<Region> lst = r.GetRegions();
            if (lst != null)
            {
                foreach (Region D in lst)
                {
                    // The region ID becomes the item value as a string, and later handlers parse
                    // it back with long.Parse.
                    ddlRegion.Items.Add(new ListItem(D.Region_Name, Convert.ToString(D.RegionID)));
                    
                }
            }
        }
        /// <summary>
        /// Rebuilds stations for the selected region and resets weighbridges to just "All"; an
        /// empty or "All" region is sent as 0.
        /// </summary>
        public void dynamicWStations()
        {
            ddlWBS.Items.Clear();            
            ddlWBS.Items.Add(new ListItem("All", "All"));
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("All", "All"));
            WBS w = new WBS();
            long R_ID=0;
            if (ddlRegion.SelectedValue == "" || ddlRegion.SelectedValue == "All")
            { R_ID = 0;

            }
            else { R_ID = long.Parse(ddlRegion.SelectedValue); }
            List<WBS> lst = w.GetWStations_Select(R_ID);
            if (lst != null)
            {
                foreach (WBS D in lst)
                {
                    ddlWBS.Items.Add(new ListItem(D.Wbs_Name, Convert.ToString(D.WbsID)));
                    
                }
            }
        }
        #endregion

        #region Selected index changed
        protected void ddlRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hidden on any filter change so results from the earlier filter are not left on
            // screen; btnSubmit_Click shows it again.
            gvDept.Visible = false;
            // The lists are rebuilt before the check, so "All" is the first item and
            // FindByValue("All") finds it.
            dynamicWStations();
            if (ddlRegion.SelectedValue == "All")
            {
                // With region "All", both lower levels are pinned to "All" and disabled; picking a
                // region enables them again.
                ddlWBS.ClearSelection();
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
        protected void ddlWBS_SelectedIndexChanged(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            dynamicWeighbridges();
            if (ddlWBS.SelectedValue == "All")
            {
                ddlWB.ClearSelection();
                ddlWB.Items.FindByValue("All").Selected = true;
                ddlWB.Enabled = false;
            }
            else
            {
                ddlWB.Enabled = true;
            }
            
        }
        #endregion
        /// <summary>
        /// Runs for each bound row but changes only data rows. Column positions are fixed: cell 1
        /// holds the permit ID, cell 2 the permit number and cell 3 the transporter name.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {

            // Any exception while a row is rewritten is swallowed, so that row keeps the text it
            // already had and binding goes on to the next row.
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    
                    TableCell transportID = e.Row.Cells[10];
                    TableCell permID = e.Row.Cells[1];
                    TableCell permNumber = e.Row.Cells[2];
                    TableCell transName = e.Row.Cells[3];

                    TableCell amount = e.Row.Cells[4];
                    TableCell paymenttype = e.Row.Cells[5];
                    
                    // The permit ID text maps to a NewPermit whose Transporter_ID gives the
                    // registration. The name cell shows the transporter name when it is non-empty
                    // and the contact person otherwise. If no permit is found, the cell keeps its
                    // bound text.
                    NewPermit ntTF = np.GetTID(permID.Text);
                    if (ntTF != null)
                    {
                        Registration r = rg.GetRegDetails(ntTF.Transporter_ID);

                        if (!string.IsNullOrEmpty(r.Transporter_Name))
                        {
                            transName.Text = r.Transporter_Name;
                        }
                        else
                        {
                            transName.Text = r.Contact_Person;
                        }
                    }

                    // Prefixes the number, so "123" becomes "EAC-EP123"; this runs even when the
                    // permit lookup returned null, and both exports copy this prefixed text.
                    permNumber.Text = "EAC-EP" + permNumber.Text;

                }

            }
            catch
            {
            }

        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // "All" becomes 0 for region and station and stays the string "All" for the
            // weighbridge; other region and station values are parsed as long. Region "3", station
            // "All" and weighbridge "W7" give RID 3, WSID 0 and WBID "W7". Submit and both exports
            // use the same mapping.
            long RID = 0;
            long WSID = 0;
            string WBID = "";
            if (ddlRegion.SelectedValue == "All")
            { RID = 0; }
            else { RID = long.Parse(ddlRegion.SelectedValue); }
            if (ddlWBS.SelectedValue == "All")
            { WSID = 0; }
            else { WSID = long.Parse(ddlWBS.SelectedValue); }
            if (ddlWB.SelectedValue == "All")
            { WBID = "All"; }
            else { WBID = ddlWB.SelectedValue; }
            gvDept.PageIndex = e.NewPageIndex;
            Department dept = new Department();
            // The query is rerun with the current date text; DateTime.Parse throws on text it
            // cannot read.
            gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), RID,WSID,WBID);
            gvDept.DataBind();
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            long RID = 0;
            long WSID = 0;
            string WBID = "";
            if (ddlRegion.SelectedValue == "All")
            { RID = 0; }
            else { RID = long.Parse(ddlRegion.SelectedValue); }
            if (ddlWBS.SelectedValue == "All")
            { WSID = 0; }
            else { WSID = long.Parse(ddlWBS.SelectedValue); }
            if (ddlWB.SelectedValue == "All")
            { WBID = "All"; }
            else { WBID = ddlWB.SelectedValue; }
            // Hidden before binding and shown only when rows come back; when none do, a browser
            // alert is queued instead.
            gvDept.Visible = false;
            gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), RID, WSID, WBID);
            gvDept.DataBind();

            int Count = gvDept.Rows.Count;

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
        /// Builds a landscape A4 PDF from the grid's rendered cells. Paging is turned off first, so
        /// every result row is bound rather than one page. Any exception is caught and dropped, and
        /// the page then renders as usual.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {

            try
            {
                long RID = 0;
                long WSID = 0;
                string WBID = "";
                if (ddlRegion.SelectedValue == "All")
                { RID = 0; }
                else { RID = long.Parse(ddlRegion.SelectedValue); }
                if (ddlWBS.SelectedValue == "All")
                { WSID = 0; }
                else { WSID = long.Parse(ddlWBS.SelectedValue); }
                if (ddlWB.SelectedValue == "All")
                { WBID = "All"; }
                else { WBID = ddlWB.SelectedValue; }
                DateTime currentDateTime = DateTime.Now;
                String date = currentDateTime.ToString("dd/MM/yyyy");
                String time = DateTime.Now.ToString("hh:mm:ss");


                gvDept.AllowPaging = false;
                gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), RID, WSID, WBID);
                gvDept.DataBind();

                int Count = gvDept.Rows.Count;

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    // The last grid column is left out: columnCount is Columns.Count - 1, and the
                    // table width, the header loop and the row loop all use it, so 11 columns give
                    // a 10-column table.
                    int columnCount = gvDept.Columns.Count - 1;

                    Document document = new Document(PageSize.A4.Rotate());

                    document.SetMargins(1f, 1f, 5f, 1f);
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    PdfPTable PdfTable = new PdfPTable(columnCount);
                    PdfPCell PdfPCell = null;

                    // The title rows span the full width, with no border and centred text
                    // (alignment 1).
                    PdfPCell = new PdfPCell(new Phrase("MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION \n"));
                    PdfPCell.Colspan = columnCount;
                    PdfPCell.Phrase.Font.Size = 12;
                    PdfPCell.Phrase.Font.SetStyle(Font.BOLD);
                    PdfPCell.BorderWidth = 0;
                    PdfPCell.HorizontalAlignment = 1;
                    PdfTable.AddCell(PdfPCell);

                  
                    // The dates are parsed again here only to print them in the subtitle as
                    // dd/MMM/yyyy.
                    DateTime fromDate = Convert.ToDateTime(txtFDate.Text);
                    DateTime toDate = Convert.ToDateTime(txtTDate.Text);

                      PdfPCell = new PdfPCell(new Phrase("\n Weighbridge Verify Report  \n\n  From  " + fromDate.ToString("dd/MMM/yyyy") + "  To  " + toDate.ToString("dd/MMM/yyyy") + " \n\n"));  
                      PdfPCell.Colspan = columnCount;
                    PdfPCell.Phrase.Font.Size = 12;
                    PdfPCell.Phrase.Font.SetStyle(Font.BOLD);
                    PdfPCell.BorderWidth = 0;
                    PdfPCell.HorizontalAlignment = 1;
                    PdfTable.AddCell(PdfPCell);

                    // Header texts come from the column definitions, with "<br />" turned into a
                    // line break.
                    for (int k = 0; k < columnCount; k++)
                    {
                        PdfPCell = new PdfPCell(new Phrase(gvDept.Columns[k].HeaderText.Replace("<br />", System.Environment.NewLine)));
                        PdfPCell.Phrase.Font.Size = 10;
                        PdfPCell.Phrase.Font.SetStyle(Font.BOLD);
                        PdfPCell.HorizontalAlignment = 1;
                        PdfTable.AddCell(PdfPCell);

                    }
                    int B = gvDept.Columns.Count - 1;

                    for (int i = 0, loopTo = gvDept.Rows.Count - 1; i <= loopTo; i++)
                    {
                        for (int j = 0; j < B; j++)
                        {
                           
                            // Cell 0 is overwritten with the 1-based row number before it is read,
                            // so the PDF numbers its rows 1, 2, 3 whatever was bound there.
                            TableCell sn = gvDept.Rows[i].Cells[0];
                            sn.Text = (i + 1).ToString();
                            // Grid cell text is HTML; "&nbsp;" (the grid's text for an empty cell)
                            // becomes a space and "<br>" a line break, and other entities stay as
                            // they are.
                            PdfPCell = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ").Replace("<br>", System.Environment.NewLine)));
                            PdfPCell.Phrase.Font.Size = 9;
                            PdfPCell.HorizontalAlignment = 0;
                            PdfTable.AddCell(PdfPCell);
                        }
                    }

                    PdfPCell = new PdfPCell(new Phrase(""));
                    PdfTable.AddCell(PdfPCell);

                    // Closing the document finishes the PDF in the response; Response.End then
                    // stops the page from appending its HTML.
                    document.Add(PdfTable);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=WB_Report_" + date + "_" + time + ".pdf");
                    Response.End();
                }
            }
            catch
            {
               
            }
           
        }

        /// <summary>
        /// Exports the same filtered query to .xlsx with paging off. The sheet is built from the
        /// rendered grid text, so permit numbers carry their prefix and names are the looked-up
        /// ones.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                long RID = 0;
                long WSID = 0;
                string WBID = "";
                if (ddlRegion.SelectedValue == "All")
                { RID = 0; }
                else { RID = long.Parse(ddlRegion.SelectedValue); }
                if (ddlWBS.SelectedValue == "All")
                { WSID = 0; }
                else { WSID = long.Parse(ddlWBS.SelectedValue); }
                if (ddlWB.SelectedValue == "All")
                { WBID = "All"; }
                else { WBID = ddlWB.SelectedValue; }
                DateTime dt = DateTime.Now;
                String date = dt.ToString("dd/MM/yyyy");
                String time = DateTime.Now.ToString("hh:mm:ss");

                gvDept.AllowPaging = false;
                gvDept.DataSource = veh.Wb_Report(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text), RID, WSID, WBID);
                gvDept.DataBind();
                if (gvDept.Rows.Count > 0)
                {
                    // Footer cell 10 is labelled Total, but only data rows are copied into the
                    // sheet below.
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

                    int i;

                    OfficeOpenXml.ExcelPackage package;
                    package = new OfficeOpenXml.ExcelPackage();

                    OfficeOpenXml.ExcelWorksheet workSheet;

                    workSheet = package.Workbook.Worksheets.Add("WBReport");

                    // As in the PDF, the last grid column is skipped.
                    int colnCount = gvDept.Columns.Count - 1;

                    int rowcount = gvDept.Rows.Count;


                    GridViewRow gdHeader;

                    gdHeader = this.gvDept.HeaderRow;

                    for (i = 1; i <= colnCount; i++)
                    {
                        // Header cells are read from the bound header row, with "<br />" turned
                        // into a space.
                        workSheet.Cells[1, i].Value = gdHeader.Cells[i - 1].Text.Replace("<br />", " ");

                    }

                    // Grid row i - 1 goes to sheet row i + 1, below the header. Cell 0 is replaced
                    // by i, so serial numbers start at 1. "<br>" becomes a comma and "&nbsp;" a
                    // space, and every value is written as text.
                    for (i = 1; i <= rowcount; i++)
                    {
                        for (int j = 1; j <= colnCount; j++)
                        {
                            gvDept.Rows[i - 1].Cells[0].Text = i.ToString();
                            workSheet.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ").Replace("<br>", (",").ToString());
                        }
                    }
                    // Saves to memory, copies the bytes to the response, and ends it so no page
                    // HTML follows the file.
                    using (System.IO.MemoryStream MyMemoryStream = new System.IO.MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=WB_" + date + "_" + time + ".xlsx");
                        package.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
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
        /// Queues a JavaScript alert that runs when the page loads in the browser. The message goes
        /// between single quotes unchanged, so it should contain no single quote or line break.
        /// Registering again in one request with the same type and "ALPS" key adds no second
        /// script.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {

            string strScript = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", strScript, true);
        }
    }
}
