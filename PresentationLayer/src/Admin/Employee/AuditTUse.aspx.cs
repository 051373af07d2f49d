/*
 * Shows the terms-of-use audit trail in a paged grid and exports it to PDF or Excel. Page_Load
 * checks the session and the "Audit Trail" rights for the user's role code, shows each button from
 * one rights flag, and on first load binds the full audit list. Submit and both exports bind the
 * list filtered by the From and To boxes, and paging does the same when both boxes hold dates. The
 * exports turn paging off so the grid holds every filtered row, copy the grid's cell text into the
 * file and end the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.Common;
using System.IO;
using OfficeOpenXml;


namespace PresentationLayer.Admin.Employee
{
    public partial class AuditTUse : System.Web.UI.Page
    {
        /// <summary>
        /// Typed access to the master page so its lbl_User property can be set.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a designation in session the user goes to the start page; the redirect ends
            // the request, so the session reads below do not run.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ARights __ARights = new ARights();
            string __MCode = string.Empty;
            string __SCode = string.Empty;
            __SCode = Session["RCODE"].ToString();
            // MCode comes from GetScreen_EMP_Trans; if that returns null, the empty MCode is still
            // passed to GetScreen.
            ARights __Codes = __ARights.GetScreen_EMP_Trans(__SCode);
            if (__Codes != null)
            {
                __MCode = __Codes.MCode;
            }
            ARights __Rights = __ARights.GetScreen(__SCode, __MCode, "Audit Trail");
            if (__Rights != null)
            {
                // A rights record with all four flags "N" counts as no access, as does no record
                // at all (the else below); both go to the dashboard.
                if (__Rights.Add == "N" && __Rights.Update == "N" && __Rights.Delete == "N" && __Rights.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                else
                {
                    // Each flag controls one button: View shows Submit, Add shows PDF and Update
                    // shows Excel; any value other than "Y" hides it.
                    if (__Rights.View == "Y")
                        btnSubmit.Visible = true;
                    else
                        btnSubmit.Visible = false;
                    if (__Rights.Add == "Y")
                        btnPdf.Visible = true;
                    else
                        btnPdf.Visible = false;
                    if (__Rights.Update == "Y")
                        btnExcel.Visible = true;
                    else
                        btnExcel.Visible = false;
                }
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }

            // Rights are checked on every request, postbacks included, but the grid is filled here
            // only on first load; later binds come from the event handlers.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Page.DataBind();
                cmpVal.Validate();
                T_Use __T_Use = new T_Use();
                // First load shows every audit row, with no date filter.
                gvDept.DataSource = __T_Use.GetTerms_Audit();
                gvDept.DataBind();
                
            }
        }

        /// <summary>
        /// Empty override: the base method throws when a control is rendered outside a server form,
        /// and this turns that check off for the page.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime fDate, tDate;
            // Paging keeps the user's filter only when both boxes hold parseable dates; for
            // example an empty To box pages through the unfiltered list instead.
            if (txtFDate.Text != "" && txtTDate.Text != "" && DateTime.TryParse(txtFDate.Text, out fDate) && DateTime.TryParse(txtTDate.Text, out tDate))
            {
                // PageIndex is set before DataBind so the bind renders the requested page.
                gvDept.PageIndex = e.NewPageIndex;
                T_Use __T_Use = new T_Use();
                gvDept.DataSource = __T_Use.GetTerms_Audit_Date(fDate, tDate);
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;
                T_Use __T_Use = new T_Use();
                gvDept.DataSource = __T_Use.GetTerms_Audit();
                gvDept.DataBind();
            }
        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped; only data rows carry an action code.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column 1 holds the action code; I, U and D become Insert, Update and Delete, and
                // any other text is left as it is.
                TableCell AType = e.Row.Cells[1];
                if (AType.Text == "I")
                {
                    AType.Text = "Insert";
                }
                if (AType.Text == "U")
                {
                    AType.Text = "Update";
                }
                if (AType.Text == "D")
                {
                    AType.Text = "Delete";
                }
            }
        }
     
       
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid is hidden first and shown again only if the filtered query returns rows, so
            // an empty result leaves no stale grid on screen.
            gvDept.Visible = false;
            T_Use __T_Use = new T_Use();
            // Both boxes go through DateTime.Parse, so each must hold a valid date when Submit is
            // clicked.
            gvDept.DataSource = __T_Use.GetTerms_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

             DateTime dt = System.DateTime.Now;
            // Date and 12-hour time of the export become part of the download file name.
            string date1 = dt.ToString("dd/MM/yyyy");
            string time = System.DateTime.Now.ToString("hh:mm:ss");
            // Paging is turned off before binding so gvDept.Rows holds every filtered record, not
            // one page; for example 45 records with a page size of 20 export all 45 rather than
            // 20.
            gvDept.AllowPaging = false;

            T_Use __TUse = new T_Use();
            gvDept.DataSource = __TUse.GetTerms_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();
            gvDept.Visible = false;
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
            }
            else
            {
                gvDept.Visible = true;

                // One table column per declared grid column; the heading, image and range cells
                // span all of them.
                int columnsCount = gvDept.Columns.Count;
                // Landscape A4 with left, right, top and bottom margins of 12, 12, 30 and 5
                // points; the writer streams the PDF straight into the response body.
                Document pdfDoc = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);
                PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
                pdfDoc.Open();

                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(System.Web.HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                gif.ScalePercent(50f);

                PdfPTable datatable = new PdfPTable(columnsCount);
                PdfPCell cell1 = new PdfPCell(gif);
                cell1.Colspan = columnsCount;
                cell1.BorderWidth = 0;
                cell1.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                PdfPCell cell = new PdfPCell(new Phrase("SAMPLE STATE ADMINISTRATION \n DEPARTMENT FOR INFRASTRUCTURE SERVICES \n"));
                cell.Colspan = columnsCount;
                cell.Phrase.Font.Size = 12;
                cell.Phrase.Font.SetStyle(1); //Normal=0,Bold=1,Italic=2
                cell.BorderWidth = 0;
                cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

                // Cells are laid out in the order they are added, so the heading text appears
                // above the image even though the image cell was built first.
                datatable.AddCell(cell);
                datatable.AddCell(cell1);


                DateTime dtF = Convert.ToDateTime(txtFDate.Text);
                DateTime dtT = Convert.ToDateTime(txtTDate.Text);
                // The range line parses the same boxes again with Convert.ToDateTime and prints
                // them in dd/MMM/yyyy form.
                PdfPCell cellT = new PdfPCell(new Phrase("\n Terms of Use  \n\n  From  " + dtF.ToString("dd/MMM/yyyy") + "  To  " + dtT.ToString("dd/MMM/yyyy") + " \n\n"));
                cellT.Colspan = columnsCount;
                cellT.Phrase.Font.Size = 12;
                cellT.Phrase.Font.SetStyle(1); //Normal=0,Bold=1,Italic=2
                cellT.BorderWidth = 0;
                cellT.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                datatable.AddCell(cellT);

                for (int k = 0; k < columnsCount; k++)
                {
                    PdfPCell cell11 = new PdfPCell(new Phrase(gvDept.Columns[k].HeaderText));
                    cell11.Phrase.Font.Size = 10;
                    cell11.Phrase.Font.SetStyle(1);
                    cell11.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
                    datatable.AddCell(cell11);
                   
                }


                int colCount = gvDept.Columns.Count;

                for (int i = 0; i < gvDept.Rows.Count; i++)
                {

                    for (int k = 0; k < colCount; k++)
                    {
                        PdfPCell cell11;
                        // GridView renders an empty cell as "&nbsp;", which would otherwise print
                        // literally, so it is swapped for a space.
                        cell11 = new PdfPCell(new Phrase((gvDept.Rows[i].Cells[k].Text).Replace("&nbsp;", " ")));
                        cell11.Phrase.Font.Size = 9;
                        cell11.HorizontalAlignment = 0; //0=Left, 1=Centre, 2=Right
                        datatable.AddCell(cell11);

                    }

                }

                PdfPCell cell2 = new PdfPCell(new Phrase(""));
                datatable.AddCell(cell2);

                pdfDoc.Add(datatable);
                pdfDoc.Close();
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename=Terms_Use_" + date1 + "_" + time + ".pdf");//pdf file name
                // Response.End sends the finished PDF and stops the page so no HTML is appended;
                // it does so by throwing ThreadAbortException.
                Response.End();
            }

            }
            catch (System.Threading.ThreadAbortException)
            {
                // The abort from Response.End is rethrown here before the general catch below can
                // take it, which would otherwise clear the finished file and show the error alert.
                throw;
            }
            catch (Exception)
            {
                // Any other failure discards what was written to the response and reports it with
                // a script alert instead.
                Response.Clear();
                Alert(this.Page, "Unable to export the PDF.");
            }

        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {

            DateTime dt = System.DateTime.Now;
            string date1 = dt.ToString("dd/MM/yyyy");
            string time = System.DateTime.Now.ToString("hh:mm:ss");
            // As with the PDF, paging is off so every filtered record reaches the sheet.
            gvDept.AllowPaging = false;

            T_Use __TUse = new T_Use();
            gvDept.DataSource = __TUse.GetTerms_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            
            gvDept.DataBind();
            gvDept.Visible = false;
            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
            }
            else
            {
                gvDept.Visible = true;

                //export to excel
                ExcelPackage pack = new ExcelPackage();
            // A single worksheet; EPPlus cell indexes start at 1, not 0.
            ExcelWorksheet ws = pack.Workbook.Worksheets.Add("TermsUse");

            //add headers

            int colCount = gvDept.Columns.Count;
            int rowCount = gvDept.Rows.Count;
            // Sheet headers come from the rendered header row's text rather than from each
            // column's HeaderText.
            GridViewRow dataRow = gvDept.HeaderRow;
            for (int i = 1; i <= colCount; i++)
            {
                ws.Cells[1, i].Value = dataRow.Cells[i - 1].Text;
            }

            // Grid row i-1 goes to sheet row i+1 below the header; for example the first grid row,
            // index 0, lands in sheet row 2.
            for (int i = 1; i <= rowCount; i++)
            {
                for (int k = 1; k <= colCount; k++)
                {
                    ws.Cells[i + 1, k].Value = (gvDept.Rows[i - 1].Cells[k - 1].Text).Replace("&nbsp;", " ");
                }
            }

            // The package is saved to memory first, then copied to the response and flushed before
            // Response.End stops the page.
            using (MemoryStream MyMemoryStream = new MemoryStream())
            {
                try
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Terms_Use_" + date1 + "_" + time + ".xlsx");//excel file name
                    pack.SaveAs(MyMemoryStream);
                    MyMemoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
                finally
                {

                }
            }
            }

            }
            catch (System.Threading.ThreadAbortException)
            {
                // Same rethrow as in the PDF export, so the completed download is not cleared.
                throw;
            }
            catch (Exception)
            {
                Response.Clear();
                Alert(this.Page, "Unable to export the Excel file.");
            }

        }


       

      

        public void Alert(System.Web.UI.Page page, String message)
        {
            // The message is placed inside single quotes as it is, so it must not contain an
            // apostrophe or line break; the script is registered under the fixed key MyApplication
            // and runs when the returned page loads.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
      
    
    }
}
