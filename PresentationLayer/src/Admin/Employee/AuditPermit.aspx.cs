/*
 * Shows permit audit records in a grid and exports the records for a date range as a landscape PDF
 * or an Excel sheet. Page_Load checks the session designation and the "Audit Trail" rights, then
 * shows or hides the search and export buttons from View, Add and Update. On the first load it
 * binds the unfiltered permit audit list. Every bind runs gvRowDataBound, which renames action
 * codes, fills in registration numbers and looks up a person's name for each row's status. The PDF
 * and Excel exports rebind without paging and read the rewritten cell text, so the files match the
 * grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Security;
using System.IO;
using System.Collections.Generic;
using System.Net.Mail;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

using BusinessLayer.BusinessEntities.Transporter;


namespace PresentationLayer.Admin.Employee
{
    public partial class AuditPermit : System.Web.UI.Page
    {
       

        protected void Page_Load(object sender, EventArgs e)
        {


            // Redirect with one argument ends the request, so the session reads below run only
            // when a designation is in session.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights AR = new ARights();
            string RCode = string.Empty; string MCode = string.Empty;
            RCode = Session["RCODE"].ToString();
            // MCode stays empty when no record is found for the role, and the rights lookup runs
            // with it anyway.
            ARights AR1 = AR.GetScreen_EMP_Trans(RCode);
            if (AR1 != null)
            {
                MCode = AR1.MCode;
            }
            ARights AR2 = AR.GetScreen(RCode, MCode, "Audit Trail");
            if (AR2 == null)
            {
                Response.Redirect("Dashboard.aspx");
            }
            if (AR2 != null)
            {
                // The user is sent away only when every right is exactly "N". Anything other than
                // "Y" hides the matching button, and Delete counts only in this test.
                if (AR2.Add == "N" && AR2.Update == "N" && AR2.Delete == "N" && AR2.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // View controls the search button, Add the PDF button and Update the Excel button.
                if (AR2.View == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                if (AR2.Add == "Y")
                {
                    btnPdf.Visible = true;
                }
                else
                {
                    btnPdf.Visible = false;
                }
                if (AR2.Update == "Y")
                {
                    btnExcel.Visible = true;
                }
                else
                {
                    btnExcel.Visible = false;
                }

            }
            // Runs only on the first request: labels, data-binding expressions and the unfiltered
            // list. Later requests change the grid only through the handlers below.
            if (!Page.IsPostBack)
            {
                
                lbldesi.Text = Session["Designation"].ToString()+" - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();

                NewPermit NP = new NewPermit();
                gvDept.DataSource = NP.GetTPDetails_Audit();
                gvDept.DataBind();
            }


        }

        /// <summary>
        /// The empty override drops the server-form check, so rendering a control outside a form
        /// tag raises no exception.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control) { }
        
        /// <summary>
        /// Each page change queries again. It uses the date-range list when both boxes hold text
        /// and the full list otherwise. Text that is not a date makes Convert.ToDateTime throw.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;

                NewPermit NP = new NewPermit();
                gvDept.DataSource = NP.GetTPDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
                gvDept.DataBind();
         
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;

                NewPermit NP = new NewPermit();
                gvDept.DataSource = NP.GetTPDetails_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Runs for each row as the grid binds, with fixed cell positions: 1 is the action code, 2
        /// the key for both lookups, 3 receives registration numbers, 11 is the status, and 13
        /// receives a name. Moving grid columns means changing these indexes.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {

            P_Vehicle P_V = new P_Vehicle();
            NewPermit NP = new NewPermit();
            AddComments AD = new AddComments();

            VehicleRegistration VL = new VehicleRegistration();

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                
                TableCell tc = e.Row.Cells[1];
                TableCell tc1 = e.Row.Cells[3];
                TableCell tc2 = e.Row.Cells[2];
                TableCell tc3 = e.Row.Cells[11];
                TableCell tc4 = e.Row.Cells[13];
                
                // The tests run in turn on the same cell. A mapped label no longer matches the
                // later codes, and any other code is left unchanged.
                if (tc.Text == "I")
                {
                    tc.Text = "Insert";
                }
                if (tc.Text == "U")
                {
                    tc.Text = "Update";
                }
                if (tc.Text == "D")
                {
                    tc.Text = "Delete";
                }

                // The registration numbers for the key in cell 2 are joined with "/", so a list
                // holding "A1" and "B2" gives "A1/B2". A null or empty list, or any exception from
                // the lookup, leaves cell 3 blank.
                try
                {
                    string regstr = "";
                    List<VehicleRegistration> regLIST = VL.GetReg(tc2.Text);

                    if (regLIST != null)
                    {
                        foreach (var xx in regLIST)
                        {
                            if (string.IsNullOrEmpty(regstr))
                            {
                                regstr = xx.Registration_No;
                            }
                            else
                            {
                                regstr = regstr + "/" + xx.Registration_No;
                            }

                        }
                    }

                    if (!string.IsNullOrEmpty(regstr))
                    {
                        tc1.Text = regstr;
                    }
                    else
                    {
                        tc1.Text = "";
                    }

                }
                catch
                {
                    tc1.Text = "";
                }

                {
                    // The permit found from cell 2 supplies Application_No, which stays 0 when no
                    // permit matches.
                    long TYPE_A = 0;
                    string TP = tc2.Text;
                    NewPermit PermitObj = NP.GetTID(TP);
                    if (PermitObj != null)
                    {
                        TYPE_A = PermitObj.Application_No;
                    }

                    string STATUS;

                    STATUS = tc3.Text;
                    // Rows with "Issued Permit" are looked up under the status "Approved for
                    // Payment". Any other status is passed as shown.
                    if (STATUS == "Issued Permit")
                    {
                        STATUS = "Approved for Payment";
                    }

                    // When no matching record is returned, cell 13 keeps its bound text.
                    AddComments _AD = AD.GetFName(STATUS, TYPE_A);
                    if (_AD != null)
                    {
                        tc4.Text = _AD.FullName;
                    }

                }

            }

        }

        /// <summary>
        /// The grid is hidden before binding, so an empty date range leaves it hidden with an
        /// alert. It is shown again only when rows come back.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            NewPermit NP = new NewPermit();
            gvDept.DataSource = NP.GetTPDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            gvDept.Visible = true;

        }

        /// <summary>
        /// Streams the date-range rows into the response as a PDF table with a heading, logo,
        /// caption, headers and data cells.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {

            try
            {
                DateTime dt = DateTime.Now;
                string date = dt.ToString("dd/MM/yyyy"); //Method used to store the current date.
                string time = DateTime.Now.ToString("hh:mm:ss");
                // Paging is turned off so Rows holds every matching record; with paging on, the
                // export would hold only the current page.
                gvDept.AllowPaging = false;


                NewPermit NP = new NewPermit();
                gvDept.DataSource = NP.GetTPDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                gvDept.Visible = true;


                // One PDF column per grid column keeps the full-width heading cells and the
                // per-cell loops aligned.
                int columncountTPLLIST = gvDept.Columns.Count;

                // A4 landscape with margins of 12 left, 12 right, 30 top and 5 bottom points.
                Document docSLIST = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 05f);
                PdfWriter.GetInstance(docSLIST, Response.OutputStream);
                docSLIST.Open();

                iTextSharp.text.Image jpeg_AddEvt = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                // Draws the logo at half size.
                jpeg_AddEvt.ScalePercent(50f, 50f);

                PdfPTable tableSLIST = new PdfPTable(columncountTPLLIST);

                PdfPCell cell_Logo = new PdfPCell(jpeg_AddEvt);
                cell_Logo.Colspan = columncountTPLLIST;
                cell_Logo.BorderWidth = 0;
                cell_Logo.HorizontalAlignment = Element.ALIGN_CENTER;

                PdfPCell cell_Head = new PdfPCell(new Phrase("EXAMPLE STATE GOVERNMENT \n" + " PERMITS DEPARTMENT \n"));
                cell_Head.Colspan = columncountTPLLIST;
                cell_Head.Phrase.Font.Size = 12;
                cell_Head.Phrase.Font.SetStyle(Font.BOLD);
                cell_Head.BorderWidth = 0;
                cell_Head.HorizontalAlignment = Element.ALIGN_CENTER;

                // The heading text goes in before the logo, so it prints above the image, each on
                // its own full-width row.
                tableSLIST.AddCell(cell_Head);
                tableSLIST.AddCell(cell_Logo);

                DateTime frmDt = Convert.ToDateTime(txtFDate.Text);
                DateTime ToDt = Convert.ToDateTime(txtTDate.Text);

                // The dd/MMM/yyyy format shows each month by its short name.
                PdfPCell cell_head1 = new PdfPCell(new Phrase("\n Permit Details  \n\n  From  " + frmDt.ToString("dd/MMM/yyyy") + "  To  " + ToDt.ToString("dd/MMM/yyyy") + " \n\n"));

                cell_head1.Colspan = columncountTPLLIST;
                cell_head1.Phrase.Font.Size = 12;
                cell_head1.Phrase.Font.SetStyle(Font.BOLD);
                cell_head1.BorderWidth = 0;
                cell_head1.HorizontalAlignment = Element.ALIGN_CENTER;
                tableSLIST.AddCell(cell_head1);


                // Header cells use each column's HeaderText from the grid definition.
                for (int k = 0; k < columncountTPLLIST; k++)
                {
                    //Headerstyling

                    PdfPCell cell = new PdfPCell(new Phrase(gvDept.Columns[k].HeaderText));

                    cell.Phrase.Font.Size = 10;
                    cell.Phrase.Font.SetStyle(Font.BOLD);
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    tableSLIST.AddCell(cell);

                }
                int columncount = gvDept.Columns.Count;
                int rowcount = gvDept.Rows.Count;

                for (int k = 0; k < rowcount; k++)
                {

                    for (int j = 0; j < columncount; j++)
                    {
                        // The text comes from after gvRowDataBound, so the mapped values are
                        // exported. "&nbsp;" is the rendered empty cell.
                        PdfPCell cell = new PdfPCell(new Phrase(gvDept.Rows[k].Cells[j].Text.Replace("&nbsp;", " ")));
                        cell.Phrase.Font.Size = 09;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        tableSLIST.AddCell(cell);

                    }

                }

                PdfPCell blank_cell = new PdfPCell(new Phrase(""));
                tableSLIST.AddCell(blank_cell);

                docSLIST.Add(tableSLIST);
                docSLIST.Close();
                Response.ContentType = "application/pdf";
                // The file name is stamped with the date and time taken at the start of the
                // handler.
                Response.AddHeader("content-disposition", "attachment; filename=Permit_Details_" + date + "_" + time + ".pdf");
                // Response.End throws ThreadAbortException, which is let through; any real export
                // error clears the partial output and shows a message.
                Response.End();

            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch
            {
                // Output and headers are both cleared, so neither partial PDF bytes nor an
                // attachment header set earlier go out with the alert page.
                Response.Clear();
                Response.ClearHeaders();
                Alert(this.Page, "Unable to generate the PDF. Please check the dates and try again.");
            }

        }

        /// <summary>
        /// Builds the date-range rows into an EPPlus worksheet named "PermitDetails" and sends it
        /// as a download. It follows the same paging, empty-result and visibility steps as the PDF
        /// export.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime dt = DateTime.Now;
                string date = dt.ToString("dd/MM/yyyy"); //Method used to store the current date.
                string time = DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;


                NewPermit NP = new NewPermit();
                gvDept.DataSource = NP.GetTPDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }
                gvDept.Visible = true;

                ExcelPackage pck = new ExcelPackage();
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("PermitDetails");

                int colcount = gvDept.Columns.Count;
                int rwcount = gvDept.Rows.Count;

                GridViewRow HeaderRow = gvDept.HeaderRow;

                //Headers
                for (int j = 1; j <= colcount; j++)
                {
                    // Sheet columns start at 1 and grid cells at 0, so column j reads grid cell
                    // j-1, and row 1 holds the header text.
                    ws.Cells[1, j].Value = HeaderRow.Cells[j - 1].Text;

                }

                //DataRows
                for (int k = 1; k <= rwcount; k++)
                {
                    for (int j = 1; j <= colcount; j++)
                    {
                        // Grid row k-1 goes to sheet row k+1. With k=1 and j=1, grid row 0, cell 0
                        // lands in sheet cell row 2, column 1.
                        ws.Cells[k + 1, j].Value = gvDept.Rows[k - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                    }
                }


                // The workbook is saved into memory, copied to the response, flushed and ended.
                using (var memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Permit_Details_" + date + "_" + time + ".xlsx");
                    pck.SaveAs(memoryStream);
                    memoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch
            {
                // Clearing output and headers drops any workbook bytes and attachment header
                // before the alert is shown.
                Response.Clear();
                Response.ClearHeaders();
                Alert(this.Page, "Unable to generate the Excel file. Please check the dates and try again.");
            }

        }

        /// <summary>
        /// Puts message into a browser alert run at page load. The script is registered under the
        /// fixed key "MyApplication", so only the first such script in a request for this page type
        /// is sent.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Gives typed access to the master page for setting lbl_User. The cast throws under any
        /// other master type.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
    }
}
