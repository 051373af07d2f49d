/*
 * Shows payment audit records in a grid and exports the records for a date range as a landscape
 * PDF or an Excel sheet. Page_Load turns away users with no designation in session or no rights on
 * the "Audit Trail" screen, and decides from those rights which buttons show. On the first load it
 * fills the grid with the unfiltered audit list. Every bind of gvDept runs gvRowDataBound, which
 * rewrites codes into labels and fills in a contact name for each row. Both exports read that
 * rewritten cell text, so they show what the grid shows. Paging, submit and both exports each
 * query again instead of keeping data between postbacks.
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
using System.Net.Mail;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditPayment : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Redirect with one argument ends the request, so the session reads below run only for
            // a user who has a designation in session.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights AR = new ARights();
            string RCode = string.Empty; string MCode = string.Empty;
            RCode = Session["RCODE"].ToString();
            // MCode comes from the role's record when one is found and stays empty otherwise. It
            // is then passed with RCode to look up the rights for the "Audit Trail" screen.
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
                // Each right is compared with the exact strings "N" and "Y". The user is sent away
                // only when all four rights are "N". Any value other than "Y" hides the matching
                // button. Delete has no button here and counts only in this test.
                if (AR2.Add == "N" && AR2.Update == "N" && AR2.Delete == "N" && AR2.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // View shows the date-range search, Add shows the PDF export and Update shows the
                // Excel export.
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
            // Runs only on the first request, binding the labels and the unfiltered audit list.
            // Later requests change the grid only through the event handlers below.
            if (!Page.IsPostBack)
            {
               
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();

                Payment PY = new Payment();
                gvDept.DataSource = PY.GetPaymentDetails_Audit();
                gvDept.DataBind();
            }


        }

        /// <summary>
        /// The empty override drops the check that a control renders inside a server form tag, so
        /// no exception is raised when a control renders outside one.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control) { }

        /// <summary>
        /// Every page change queries again. When both date boxes hold text, the date-range list is
        /// used; otherwise the unfiltered list is used. Paging therefore follows whatever dates are
        /// in the boxes, and Convert.ToDateTime throws on text that is not a date.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                Payment PY = new Payment();
                gvDept.DataSource = PY.GetPaymentDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
                gvDept.DataBind();

            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                Payment PY = new Payment();
                gvDept.DataSource = PY.GetPaymentDetails_Audit();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Runs for each row as the grid binds. Cell positions are fixed: 1 holds the action code,
        /// 5 the lookup key, 6 the card code, and 11 receives the contact name. Changing the grid's
        /// column order means changing these indexes.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {

            NewPermit NP = new NewPermit();
            Registration RG = new Registration();

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                TableCell tc = e.Row.Cells[1];
                TableCell tc1 = e.Row.Cells[5];
                TableCell tc2 = e.Row.Cells[11];
                TableCell tc3 = e.Row.Cells[6];

                // The three tests run in turn on the same cell. Once "I" becomes "Insert" it no
                // longer matches "U" or "D", and any other code is left as it is.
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

                string TP = tc1.Text;

                // Two lookups run per row. The text in cell 5 finds a permit, and that permit's
                // Transporter_ID selects the registration. When no permit is found, TP_ID stays 0
                // and the registration lookup still runs with 0. A null registration blanks cell
                // 11.
                long TP_ID = 0;
                NewPermit _NP = NP.GetTID(TP);
                if (_NP != null)
                {
                    TP_ID = _NP.Transporter_ID;
                }

                Registration _RG = RG.GetRegDetails(TP_ID);
                if (_RG != null)
                {
                    tc2.Text = _RG.Contact_Person;
                }
                else
                {
                    tc2.Text = "";
                }

                // Only "VC" and "MC" are renamed; other card codes show unchanged.
                if (tc3.Text == "VC")
                {
                    tc3.Text = "Visa Card";
                }
                if (tc3.Text == "MC")
                {
                    tc3.Text = "Master Card";
                }

            }

        }

        /// <summary>
        /// The grid is hidden before binding so that an empty result leaves it hidden, with an
        /// alert. It is shown again only when the date range returns rows.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            gvDept.Visible = false;
            Payment PY = new Payment();
            gvDept.DataSource = PY.GetPaymentDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
            gvDept.DataBind();
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }
            gvDept.Visible = true;
        }

        /// <summary>
        /// Writes the date-range rows straight into the response as a PDF table. The table holds a
        /// heading, the logo, a range caption, column headers and one cell per grid cell.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {

            try
            {
                DateTime dt = DateTime.Now;
                string date = dt.ToString("dd/MM/yyyy"); //Method used to store the current date.
                string time = DateTime.Now.ToString("hh:mm:ss");
                // Paging is turned off before binding so Rows holds every matching record rather
                // than one page. With paging on, only the current page would be exported.
                gvDept.AllowPaging = false;
              

                Payment PY = new Payment();
                gvDept.DataSource = PY.GetPaymentDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvDept.Visible = true;

                // The PDF table has one column per grid column, so the full-width heading cells
                // and the cell loops below stay aligned with the grid.
                int columncountTPLLIST = gvDept.Columns.Count;

                // A4 turned to landscape, with margins of 12 left, 12 right, 30 top and 5 bottom
                // points.
                Document docSLIST = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 05f);
                // The document's bytes go to the response output stream rather than to a file.
                PdfWriter.GetInstance(docSLIST, Response.OutputStream);
                docSLIST.Open();

                iTextSharp.text.Image jpeg_AddEvt = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                // Draws the image at half its size in both directions.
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

                // The heading is added before the logo, so the text prints above the image. Both
                // span the full width and take one row each.
                tableSLIST.AddCell(cell_Head);
                tableSLIST.AddCell(cell_Logo);

                DateTime frmDt = Convert.ToDateTime(txtFDate.Text);
                DateTime ToDt = Convert.ToDateTime(txtTDate.Text);

                // The dd/MMM/yyyy format prints each month as its short name between the day and
                // the year.
                PdfPCell cell_head1 = new PdfPCell(new Phrase("\n Permit Payment  \n\n  From  " + frmDt.ToString("dd/MMM/yyyy") + "  To  " + ToDt.ToString("dd/MMM/yyyy") + " \n\n"));

                cell_head1.Colspan = columncountTPLLIST;
                cell_head1.Phrase.Font.Size = 12;
                cell_head1.Phrase.Font.SetStyle(Font.BOLD);
                cell_head1.BorderWidth = 0;
                cell_head1.HorizontalAlignment = Element.ALIGN_CENTER;
                tableSLIST.AddCell(cell_head1);


                // Headers come from the column definitions' HeaderText, whereas the Excel export
                // reads the rendered header row.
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
                        // Reads the text after gvRowDataBound has run, so the export shows the
                        // mapped labels and names. "&nbsp;" is how an empty grid cell renders.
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
                // The file name carries the date and time captured at the start of the handler.
                Response.AddHeader("content-disposition", "attachment; filename=Permit_Payment_" + date + "_" + time + ".pdf");
                // Response.End throws ThreadAbortException, which the first catch lets pass. Any
                // other error clears the partial output and shows a message.
                Response.End();

            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch
            {
                // Clear drops any PDF bytes already written, so the alert goes out in a normal
                // page.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF");
            }

        }

        /// <summary>
        /// Builds the same date-range rows into an EPPlus worksheet named "PermitPayment" and sends
        /// it as a download, with the same paging, empty-result and visibility steps as the PDF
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


                Payment PY = new Payment();
                gvDept.DataSource = PY.GetPaymentDetails_Audit_Date(Convert.ToDateTime(txtFDate.Text), Convert.ToDateTime(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvDept.Visible = true;

                ExcelPackage pck = new ExcelPackage();
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("PermitPayment");

                int colcount = gvDept.Columns.Count;
                int rwcount = gvDept.Rows.Count;

                GridViewRow HeaderRow = gvDept.HeaderRow;

                //Headers
                for (int j = 1; j <= colcount; j++)
                {
                    // Worksheet cells are 1-based and grid cells are 0-based, so sheet column j
                    // takes grid cell j-1, and row 1 holds the headers.
                    ws.Cells[1, j].Value = HeaderRow.Cells[j - 1].Text;

                }

                //DataRows
                for (int k = 1; k <= rwcount; k++)
                {
                    for (int j = 1; j <= colcount; j++)
                    {
                        // Grid row k-1 goes to sheet row k+1, leaving row 1 for the headers. The
                        // first grid row (k=1) lands on sheet row 2, column 1 taking grid cell 0.
                        ws.Cells[k + 1, j].Value = gvDept.Rows[k - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                    }
                }

                
                // The package is saved into memory first, then copied to the response, flushed and
                // ended.
                using (var memoryStream = new MemoryStream())
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Permit_Payment" + date + "_" + time + ".xlsx");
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
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file");
            }

        }
        /// <summary>
        /// Shows message in a browser alert when the page loads. The script is built by joining
        /// strings and registered under the fixed key "MyApplication", so within one request only
        /// the first script with that key for this page type is sent.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Gives typed access to the master page so lbl_User can be set. The cast throws if the
        /// page runs under a different master.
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
