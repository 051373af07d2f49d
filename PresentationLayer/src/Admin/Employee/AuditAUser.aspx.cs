/*
 * Shows audit records of user assignments in a grid, limited by the rights of the signed-in role,
 * and exports them as a PDF or Excel download. Every request first looks up the role's rights for
 * the "Audit Trail" screen through ARights. It either redirects the user or shows or hides the
 * submit and export buttons accordingly. Rows come from AUSer, either unfiltered or for the two
 * entered dates. As each row binds, gvRowDataBound rewrites its cells in place: action codes
 * become words, employee ids become e-mail addresses, and timestamps become short dates. The PDF
 * and Excel exports rebind with paging off and copy that rewritten cell text into the file.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin.Employee
{
    // ReSharper disable once CheckNamespace
    public partial class AuditAUser : Page
    {
        /// <summary>
        /// Master page variable initialization
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                // Casts the page's master to Default1_custom; under any other master type the cast
                // throws InvalidCastException.
                return (Default1_custom) Page.Master;
            }
        }

        /// <summary>
        /// Page load function
        /// To initialize login user name wherever necessary and populate view grid
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The rights check runs on every request, postbacks included, so button visibility is
            // worked out again each time.
            var arights = new ARights();
            var strRcod = string.Empty;
            var menuId = string.Empty;
            if (Session["RCODE"] == null)
            {
                // Response.Redirect ends the request by throwing ThreadAbortException, so the
                // ToString below never runs on a missing RCODE.
                Response.Redirect("~/Default.aspx");
            }
            strRcod = Session["RCODE"].ToString();

            // The menu code found for the role feeds the screen lookup; when none is found, menuId
            // stays empty and GetScreen is called with an empty string.
            ARights materMenuObj = arights.GetScreen_EMP_Trans(strRcod);
            if (materMenuObj != null) { menuId = materMenuObj.MCode; }

            ARights accessArrayList = arights.GetScreen(strRcod, menuId, "Audit Trail");
            if (accessArrayList != null)     // Authorise the user based on their rights
            {
                // Flags are compared as the strings "Y" and "N". A role with all four flags set to
                // N goes to the dashboard, as does a role with no rights record at all (the else
                // below).
                if (accessArrayList.Add == "N" && accessArrayList.Update == "N" && accessArrayList.Delete == "N" && accessArrayList.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }

                // Each flag controls one button: View shows Submit, Add shows the PDF export and
                // Update shows the Excel export. Any value other than "Y" hides the button. Delete
                // is used only in the all-N check. Example: View Y, Add N, Update Y shows Submit
                // and Excel but not PDF.
                if (accessArrayList.View == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                if (accessArrayList.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }
                if (accessArrayList.Update == "Y")
                {
                    btnExcel.Visible = true;
                }
                else
                {
                    btnExcel.Visible = false;
                }
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }


            // Checked after the rights lookup, so a visitor without a Designation entry has
            // already been through the rights redirects before this one.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Labels, validation and the unfiltered grid are set only on the first GET; on
            // postbacks each handler rebinds the grid itself.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"]+ " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();

                var Phead = new AUSer();
                // The unfiltered audit list; once both dates are entered, the handlers below
                // switch to the date-range query.
                gvDept.DataSource = Phead.GetAssignList_Audit();
                gvDept.DataBind();
            }
        }


       
        /// <summary>
        /// Gridview page index changed event
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // Paging must rebind because the grid keeps no data source between postbacks.
            // PageIndex is set before DataBind so that the new page is the one rendered.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                var PHead = new AUSer();
                gvDept.DataSource = PHead.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                var PHead = new AUSer();
                gvDept.DataSource = PHead.GetAssignList_Audit();
                gvDept.DataBind();
            }
        }


        /// <summary>
        /// Gridview row data bound to swap index code with their corresponding name
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // A single UserDetails instance serves every employee lookup for this row.
            var ud = new UserDetails();
            // Header, footer and pager rows pass through untouched. Data rows are read by
            // position, so the grid's column order must keep the action code at 1, the two dates
            // at 3 and 4, employee ids at 5 and 6, and the changed-by id at 8.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tcell1 = e.Row.Cells[1];
                TableCell tcell3 = e.Row.Cells[3];
                TableCell tcell4 = e.Row.Cells[4];
                TableCell tcell5 = e.Row.Cells[5];
                TableCell tcell6 = e.Row.Cells[6];
                TableCell tcell8 = e.Row.Cells[8];


                // Action codes I, U and D become words, and any other code is left as it is. The
                // three tests run one after another but cannot cascade, because Insert, Update and
                // Delete never match a later single-letter test.
                if (tcell1.Text == "I")
                {
                    tcell1.Text = "Insert";
                }

                if (tcell1.Text == "U")
                {
                    tcell1.Text = "Update";
                }

                if (tcell1.Text == "D")
                {
                    tcell1.Text = "Delete";
                }

                // Cells 5 and 6 must hold whole numbers; Int64.Parse throws FormatException for
                // anything else, including the &nbsp; a GridView renders for an empty value.
                UserDetails ud1 = ud.GetEmpDetails(Int64.Parse(tcell5.Text));
                UserDetails ud2 = ud.GetEmpDetails(Int64.Parse(tcell6.Text));
                // Cell 8 is translated only inside this branch, so it keeps its raw id whenever
                // the cell 5 lookup found no record.
                if (ud1 != null)    // checking value is empty or not 
                {
                    tcell5.Text = ud1.Email_ID;
                    // Id 0 is shown as admin without a lookup.
                    if (tcell8.Text == "0")
                    {
                        tcell8.Text = "admin";
                    }
                    else
                    {
                        long changedBy;
                        // TryParse keeps a non-numeric cell 8 from throwing; an id that is unknown
                        // or cannot be parsed leaves the original text in place.
                        UserDetails ud3 = long.TryParse(tcell8.Text, out changedBy) ? ud.GetEmpDetails(changedBy) : null;
                        if (ud3 != null)
                        {
                            tcell8.Text = ud3.Email_ID;
                        }
                    }
                }
                // Cell 6 is replaced only when its id matched a record; otherwise the number stays
                // visible.
                if (ud2 != null)    // checking value is empty or not 
                {
                    tcell6.Text = ud2.Email_ID;
                }
                // Both timestamps are parsed again and shown with ToShortDateString, which drops
                // the time of day and follows the server's current culture. Text that does not
                // parse as a date throws FormatException.
                DateTime dt = DateTime.Parse(tcell3.Text);
                DateTime dt1 = DateTime.Parse(tcell4.Text);
                tcell3.Text = dt.ToShortDateString();
                tcell4.Text = dt1.ToShortDateString();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSubmit control.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // The grid stays hidden unless the bind yields at least one row; Rows.Count counts
            // only the data rows of the current page.
            gvDept.Visible = false;

            var admin = new AUSer();
            // DateTime.Parse throws FormatException for date text it cannot read, which this
            // handler does not catch.
            gvDept.DataSource = admin.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(Page, "No data found");
                return;
            }

            gvDept.Visible = true;

        }

        /// <summary>
        /// Clicking on Hyper link button of Pdf button to generate records pdf file 
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                ///<summary>
                    ///Getting current date and Time  
                ///</summary>
                DateTime nt = DateTime.Now;
                string stDate = nt.ToString("dd/MM/yyyy");
                string stTime = DateTime.Now.ToString("hh:mm:ss");

                ///<summary>
                ///Data retrieval from DataAccess layer base function 
                ///</summary>
                gvDept.AllowPaging = false;
                // Paging is switched off just above, so this bind puts every matching record into
                // Rows, and row binding has already rewritten each row's cells.
                var Phead = new AUSer();
                gvDept.DataSource = Phead.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                ///<summary>
                    ///setting visible false to hide customized headers
                ///</summary>
                gvDept.Visible = false;


                // When empty, the method returns before the document is opened, so nothing has
                // been written to the response and the page renders normally with the alert.
                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                    return;
                }

                gvDept.Visible = true;

                ///<summary>
                    ///creating customized headers using iTextsharp objects
                ///</summary>
                int coloumcount = gvDept.Columns.Count;
                // Landscape A4 with margins of 12 points left and right, 30 at the top and 5 at
                // the bottom.
                iTextSharp.text.Document document =
                    new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12, 12, 30, 5);
                // The writer streams PDF bytes straight into the response body; on failure the
                // catch calls Response.Clear to drop whatever was already buffered.
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();
                iTextSharp.text.Image pic =
                    iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                pic.ScalePercent(50f, 50f);
                // One table holds everything. Its width is the grid's declared column count, so
                // each cell whose Colspan equals that count fills a whole row. With 9 columns, the
                // title, image and date-range cells take one row each, then come the 9 headers,
                // then 9 cells per grid row.
                var coloumnTable = new iTextSharp.text.pdf.PdfPTable(coloumcount);
                var cell = new iTextSharp.text.pdf.PdfPCell(pic) { Colspan = coloumcount, BorderWidth = 0, HorizontalAlignment = 1 };
                var c1 = new iTextSharp.text.pdf.PdfPCell( new iTextSharp.text.Phrase("NORTHWIND STATE GOVERNMENT \n DEPARTMENT FOR INFRASTRUCTURE AND PUBLIC SERVICES \n")) { Colspan = coloumcount};
                c1.Phrase.Font.Size = 12;               //font size
                c1.Phrase.Font.SetStyle(1);            //1-Bold
                c1.BorderWidth = 0;                     //border width
                c1.HorizontalAlignment = 1;            //0=Left, 1=Centre, 2=Right
                coloumnTable.AddCell(c1);
                coloumnTable.AddCell(cell);
                // The same text already parsed for the query, read again here only to print the
                // range as day/abbreviated month/year.
                DateTime a = Convert.ToDateTime(txtFDate.Text);
                DateTime b = Convert.ToDateTime(txtTDate.Text);

                var c2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n Assign User  \n\n  From  " + a.ToString("dd/MMM/yyyy") + "  To  " + b.ToString("dd/MMM/yyyy") + " \n\n")) { Colspan = coloumcount };
                c2.Phrase.Font.Size = 12;               //font size
                c2.Phrase.Font.SetStyle(1);            //1-Bold
                c2.BorderWidth = 0;                     //border width
                c2.HorizontalAlignment = 1;            //0=Left, 1=Centre, 2=Right
                coloumnTable.AddCell(c2);

                ///<summary>
                    ///Adding header row into pdf generation
                ///</summary>
                for (int k = 0; k < coloumcount; k++)
                {
                    // Header text comes from the column definitions, not from the rendered header
                    // row that the Excel export uses.
                    var hearderCell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Columns[k].HeaderText));
                    hearderCell.Phrase.Font.Size = 10;               //font size
                    hearderCell.Phrase.Font.SetStyle(1);            //1-Bold
                    hearderCell.HorizontalAlignment = 1;            //0=Left, 1=Centre, 2=Right
                    coloumnTable.AddCell(hearderCell);
                }

                ///<summary>
                    ///Adding data rows into pdf generation
                ///</summary>
                int nColoumncount = gvDept.Columns.Count;

                for (int i = 0; i < gvDept.Rows.Count; i++)
                {
                    for (int j = 0; j < nColoumncount; j++)
                    {
                        // The cells already hold the rewritten action words, e-mail addresses and
                        // short dates from row binding, and those are what reach the PDF; &nbsp;
                        // for an empty value becomes a space.
                        var Cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                        Cell.Phrase.Font.Size = 9;               //font size
                        Cell.HorizontalAlignment = 0;            //0=Left, 1=Centre, 2=Right
                        coloumnTable.AddCell(Cell);
                    }
                }


                var c = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                coloumnTable.AddCell(c);
                document.Add(coloumnTable);
                // Closing the document writes the rest of the PDF structure to the response
                // stream.
                document.Close();
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename=Assign_User_" + stDate + "_" + stTime + ".pdf");
                // Response.End sends the buffered file and stops the page lifecycle by throwing
                // ThreadAbortException.
                Response.End();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown ahead of the general catch, so a finished download is not cleared and
                // replaced by the error alert.
                throw;
            }
            catch (Exception)
            {
                // Clearing first drops any partial file bytes, so the normal page HTML is returned
                // and carries the alert.
                Response.Clear();
                Alert(Page, "Unable to export the PDF.");
            }
        }


        /// <summary>
        /// Clicking on Hyper link button of Excel button to generate records xlsx file 
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                ///<summary>
                ///Getting current date and Time  
                ///</summary>
                DateTime nt = DateTime.Now;
                string stDate = nt.ToString("dd/MM/yyyy");
                string stTime = DateTime.Now.ToString("hh:mm:ss");


                ///<summary>
                ///Data retrieval from DataAccess layer base function 
                ///</summary>
                gvDept.AllowPaging = false;
                var Phead = new AUSer();
                // Same bind as the PDF export: with paging off, every matching row is present in
                // gvDept.Rows with its cells already rewritten by row binding.
                gvDept.DataSource = Phead.GetAssignList_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                ///<summary>
                ///setting visible false to avoid customized headers
                ///</summary>
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(Page, "No data found");
                    return;
                }
                gvDept.Visible = true;

                ///<summary>
                ///Instantiating ExcelPackage
                ///Adding Workbook
                ///Adding Worksheets
                ///</summary>
                var p = new OfficeOpenXml.ExcelPackage();
                // EPPlus cells are 1-based. Row 1 holds the text of the grid's rendered header
                // row, and grid row i-1 goes to sheet row i+1, so grid row 0 lands on sheet row 2.
                OfficeOpenXml.ExcelWorksheet ws = p.Workbook.Worksheets.Add("AssignUser");
                int coloumcount = gvDept.Columns.Count;
                int rowcount = gvDept.Rows.Count;
                GridViewRow headerRow = gvDept.HeaderRow;
                for (int k = 1; k <= coloumcount; k++)
                {
                    ws.Cells[1, k].Value = headerRow.Cells[k - 1].Text;
                }
                for (int i = 1; i <= rowcount; i++)
                {
                    for (int j = 1; j <= coloumcount; j++)
                    {
                        // Copies the rewritten display text (words, e-mail addresses, short
                        // dates), not the raw codes and ids.
                        ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                    }
                }



                ///<summary>
                ///opening memory stream
                ///Adding contents of cells to stream
                ///Clearing/Closing stream and Response
                ///</summary>
                using (var memoryStream = new MemoryStream())
                {
                    // The package is saved into memory and then copied to the output. Response.End
                    // inside the using throws ThreadAbortException, and the using still disposes
                    // the stream as it unwinds.
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Assign_User_" + stDate + "_" + stTime + ".xlsx");
                    p.SaveAs(memoryStream);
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
                Alert(Page, "Unable to export the Excel file.");
            }
        }

 
        /// <summary>
        /// Aleart function for the message
        /// </summary>
        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');";
            // Registering through ScriptManager lets the alert run after partial postbacks from
            // the UpdatePanel too. Every alert uses the key MyApplication.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// overriding to Allow running of gridview
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Confirms that an HtmlForm control is rendered for the specified ASP.NET
               server control at run time. */
        }


    }
}
