/*
 * Admin audit report of permit changes. First load shows every audit row from
 * NewPermit.GetTPDetails_Audit; Submit narrows it to a date range through GetTPDetails_Audit_Date.
 * Each data row is filled in during binding: the action letter is expanded, the vehicle's
 * registration numbers are joined, and the name tied to the row's status is looked up. The
 * date-filtered rows can also be downloaded as a PDF built with iTextSharp or an xlsx workbook
 * built with EPPlus. Both exports read from the bound grid cells. Requests without an "AID"
 * session value are redirected to the default page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Transporter;
using System.Data.OleDb;
using System.IO;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;

namespace PresentationLayer.Admin
{
    public partial class AuditPermit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!IsPostBack)
            {

                // Evaluates the markup's data-binding expressions before the cmpVal validator is
                // run once and the full audit list is bound.
                Page.DataBind();
                cmpVal.Validate();
                NewPermit np = new NewPermit();
                gvDept.DataSource = np.GetTPDetails_Audit();
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Leaving the body empty replaces the base check, which throws when a control renders
        /// outside the server form, so that exception is never raised for this page.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
            /* Confirms that an HtmlForm control is rendered for the 
            specified ASP.NET server control at run time. */ 
        }
        protected void gvDept_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // The date filter is reused only when both boxes hold text; otherwise paging shows the
            // unfiltered list. Non-date text makes DateTime.Parse throw, and this handler does not
            // catch it.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                gvDept.PageIndex = e.NewPageIndex;
                NewPermit np = new NewPermit();
                gvDept.DataSource = np.GetTPDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                NewPermit np = new NewPermit();
                gvDept.DataSource = np.GetTPDetails_Audit();
                gvDept.DataBind();
            }

        }
        /// <summary>
        /// Called once per grid row, including header and footer, though only data rows are
        /// changed. Cells are read by fixed position (1 action, 2 vehicle key, 3 registrations, 11
        /// status, 13 name), so reordering the grid's columns changes what is read.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            P_Vehicle pv = new P_Vehicle();
            NewPermit np = new NewPermit();
            AddComments ac = new AddComments();
            VehicleRegistration vr = new VehicleRegistration();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tc = e.Row.Cells[1];
                TableCell regis = e.Row.Cells[3];

                TableCell vreg = e.Row.Cells[2];
                TableCell sts1 = e.Row.Cells[11];
                
                TableCell acname = e.Row.Cells[13];
                
                // Only the single letters I, U and D are expanded; any other text is left as
                // bound.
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

                try
                {
                    string ck = "";

                    // Joins all registration numbers for the vehicle in cell 2 with "/"; for
                    // example, "AB1" and "CD2" become "AB1/CD2". With no results, the cell becomes
                    // empty.
                    List<VehicleRegistration> vehreg = vr.GetReg(vreg.Text);

                    if (vehreg != null)
                        foreach (VehicleRegistration r in vehreg)
                        {
                            if (string.IsNullOrEmpty(ck))
                            {
                                ck = r.Registration_No;
                            }
                            else
                            {
                                ck = ck + "/" + r.Registration_No;
                            }
                        }

                    if (!string.IsNullOrEmpty(ck))
                    {
                        regis.Text = ck;
                    }
                    else
                    {
                        regis.Text = "";
                    }
                }
                catch
                {
                    // Any failure in the lookup blanks the registration cell instead of stopping
                    // the whole bind.
                    regis.Text = "";
                }


                {
                    // TID stays 0 when GetTID finds nothing, and GetFName is still called with it.
                    long TID = 0;
                    NewPermit Ntran = np.GetTID(vreg.Text);
                    if (Ntran != null)
                    {
                        TID = Ntran.Application_No;
                    }
                    {
                        string status = sts1.Text;
                        // For rows with status "Issued Permit", the name is looked up under
                        // "Approved for Payment".
                        if (status == "Issued Permit")
                        {
                            status = "Approved for Payment";
                        }

                        AddComments getadcd = ac.GetFName(status, TID);
                        // When no record comes back, cell 13 keeps its bound value.
                        if (getadcd != null)
                        {
                            acname.Text = getadcd.FullName;
                        }

                    }
                }

            }
        }
        //executes when the Submit button is clicked
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid stays hidden until the query returns at least one row; an empty result only
            // shows the "No data found" alert.
            gvDept.Visible = false;
            NewPermit np = new NewPermit();
            // Both dates must parse; an exception from here is not caught in this handler.
            gvDept.DataSource = np.GetTPDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                // Both strings go into the download file name; "hh" is the 12-hour clock, so 2 PM
                // gives "02".
                string d = DateTime.Now.ToString("dd/MM/yyyy");
                string n = DateTime.Now.ToString("hh:mm:ss");
                // Paging is turned off before binding so Rows holds every matching record, not
                // just one page, because the export is built from Rows.
                gvDept.AllowPaging = false;
               
                NewPermit np = new NewPermit();
                gvDept.DataSource = np.GetTPDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    int columnscount = gvDept.Columns.Count;

                    // Landscape A4 with margins of 12 points left and right, 30 points top and 5
                    // points bottom.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The writer is tied to the response stream, so the PDF bytes go directly into
                    // the HTTP response.
                    PdfWriter.GetInstance(document, Response.OutputStream); document.Open();
                    iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    jpg.ScalePercent(50f);

                    // One PDF column per grid column; each cell with Colspan set to columnscount
                    // fills a whole table row. The title is added before the image.
                    PdfPTable table = new PdfPTable(columnscount);
                    PdfPCell cell = new PdfPCell(jpg);
                    cell.Colspan = columnscount;
                    cell.BorderWidth = 0;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    PdfPCell cell1 = new PdfPCell(new Phrase("EXAMPLE STATE \n AGENCY FOR ROAD PERMITS \n"));
                    cell1.Colspan = columnscount;
                    cell1.Phrase.Font.Size = 12f;
                    cell1.Phrase.Font.SetStyle(Font.BOLD);
                    cell1.BorderWidth = 0;
                    cell1.HorizontalAlignment = 1;
                    table.AddCell(cell1);
                    table.AddCell(cell);
                    DateTime f = Convert.ToDateTime(txtFDate.Text);
                    DateTime t = Convert.ToDateTime(txtTDate.Text);
                    PdfPCell cell5 = new PdfPCell(new Phrase("\n Permit Details  \n\n  From  " + f.ToString("dd/MMM/yyyy") + "  To  " + t.ToString("dd/MMM/yyyy") + " \n\n"));
                    cell5.Colspan = columnscount;
                    cell5.Phrase.Font.Size = 12f;
                    cell5.Phrase.Font.SetStyle(Font.BOLD);
                    cell5.BorderWidth = 0;
                    cell5.HorizontalAlignment = 1;
                    table.AddCell(cell5);

                    // Header row taken from the grid's declared column header texts.
                    for (int j = 0; j < columnscount; j++)
                    {
                        PdfPCell cell11 = new PdfPCell(new Phrase(gvDept.Columns[j].HeaderText));
                        cell11.Phrase.Font.Size = 10f;
                        cell11.Phrase.Font.SetStyle(Font.BOLD);
                        cell11.HorizontalAlignment = 1;
                        table.AddCell(cell11);
                    }
                    int columncount = gvDept.Columns.Count;
                    for (int i = 0; i < gvDept.Rows.Count; i++)
                    {
                        for (int j = 0; j < columncount; j++)
                        {
                            // GridView renders empty cells as "&nbsp;", which is replaced with a
                            // space so the entity text does not appear in the PDF.
                            PdfPCell cell21 = new PdfPCell(new Phrase(gvDept.Rows[i].Cells[j].Text.Replace("&nbsp;", " ")));
                            cell21.Phrase.Font.Size = 9f;
                            cell21.HorizontalAlignment = 0;
                            table.AddCell(cell21);

                        }
                    }

                    PdfPCell cell51 = new PdfPCell(new Phrase(""));
                    table.AddCell(cell51);
                    document.Add(table);
                    document.Close();
                    // Headers are set after the PDF bytes are written; this works while the
                    // response is still buffered.
                    Response.ContentType = "application/pdf";
                    Response.AddHeader(
                        "content-disposition", "attachment; filename=Permit_Details_" + d + "_" + n + ".pdf");
                    // Response.End stops the page by throwing ThreadAbortException, which the
                    // empty catch below swallows so a finished download is not reported as a
                    // failure.
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception)
            {
                // For any other error, the headers and partial output are cleared before the alert
                // is registered, so the browser gets the page instead of a broken file.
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
                string n = DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false;
                
                NewPermit np = new NewPermit();
                gvDept.DataSource = np.GetTPDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                
                gvDept.Visible = false;
                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    // The workbook is built in memory with a single sheet named "PermitDetails".
                    ExcelPackage pack = new OfficeOpenXml.ExcelPackage();
                    ExcelWorksheet ws = pack.Workbook.Worksheets.Add("PermitDetails");
                    int colCount = gvDept.Columns.Count;
                    int rowcount = gvDept.Rows.Count;

                    GridViewRow row = this.gvDept.HeaderRow;
                    // EPPlus cells are 1-based. Row 1 holds the header row text, and grid row i-1
                    // goes to sheet row i+1; for example, grid row 0 lands in sheet row 2.
                    for (int i = 1; i <= colCount; i++)
                    {
                        ws.Cells[1, i].Value = row.Cells[i - 1].Text;
                    }

                    for (int i = 1; i <= rowcount; i++)
                    {
                        for (int k = 1; k <= colCount; k++)
                        {
                            // Each grid column k-1 maps to sheet column k, with "&nbsp;" replaced
                            // as in the PDF export.
                            ws.Cells[i + 1, k].Value = this.gvDept.Rows[i - 1].Cells[k - 1].Text.Replace("&nbsp;", " ");
                        }
                    }
                    // The package is saved to a memory stream and then copied into the response;
                    // the MIME type is the older Excel type while the file name ends in .xlsx.
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Permit_Details_" + d + "_" + n + ".xlsx");
                        pack.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // As in the PDF export, this ThreadAbortException is caught and ignored
                        // below.
                        Response.End();
                    }


                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception)
            {
                Response.ClearHeaders();
                Response.ClearContent();
                Alert(this.Page, "Export failed");
            }
        }
        public void Alert(Page page, string message)
        {
            // Unlike the add pages, this alert does not navigate; it is registered under the key
            // "MyApplication".
            String js = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page,
                    page.GetType(),
                    "MyApplication",
                    js,
                    true);

        }
        /// <summary>
        /// Typed access to the master page; the cast throws if the page uses another master type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
