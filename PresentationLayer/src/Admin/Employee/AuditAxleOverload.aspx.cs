/*
 * Audit-trail page for axle overload records, with filtering by date range and export to PDF or
 * Excel. Every request, postbacks included, first checks the session and then loads the Audit
 * Trail rights for the user's role code. From those flags it shows or hides the three buttons, or
 * leaves for Dashboard.aspx. The first request lists all audit rows; the filter, paging and export
 * handlers bind gvDept from GetOverloadAxel_Audit_Date when dates are used. Both exports bind
 * again without paging and read cell text from the bound grid rows, so they carry the status words
 * set in gvRowDataBound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;

using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using OfficeOpenXml;

namespace PresentationLayer.Admin.Employee
{
    public partial class AuditAxleOverload : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                // Redirect ends the response, so the rights lookup below is not reached without a
                // Designation.
                this.Response.Redirect("~/Default.aspx");
            }

            ARights a = new ARights();

            string RCode = string.Empty;
            string MCode = string.Empty;

            // RCODE must be present in session; ToString on a missing entry throws
            // NullReferenceException.
            RCode = Session["RCODE"].ToString();

            // This first lookup supplies the MCode needed by the screen lookup below; a null
            // result leaves MCode as an empty string.
            ARights rights = a.GetScreen_EMP_Trans(RCode);

            if (rights != null)
            {
                MCode = rights.MCode;
            }

            ARights rights1 = a.GetScreen(RCode, MCode, "Audit Trail");

            if (rights1 != null)
            {
                // Having none of the four rights is handled the same way as having no rights row
                // at all.
                if (rights1.Add == "N" && rights1.Update == "N" && rights1.Delete == "N" && rights1.View == "N")
                {
                    this.Response.Redirect("Dashboard.aspx");
                }
                else
                {

                    // Flags map to buttons as View to the filter button, Add to PDF and Update to
                    // Excel; Delete only counts toward the all-N test above.
                    if (rights1.View == "Y")
                    {
                        btnSubmit.Visible = true;
                    }
                    else
                    {
                        btnSubmit.Visible = false;
                    }

                    if (rights1.Add == "Y")
                    {
                        btnPdf.Visible = true;
                    }
                    else
                    {
                        btnPdf.Visible = false;
                    }

                    if (rights1.Update == "Y")
                    {
                        btnExcel.Visible = true;
                    }
                    else
                    {
                        btnExcel.Visible = false;
                    }



                }
            }
            else
            {
                this.Response.Redirect("Dashboard.aspx");
            }

            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                // Binding the page and running cmpVal happen before the grid is filled, and only
                // on the first request.
                this.Page.DataBind();
                cmpVal.Validate();

                OverloadAxel overload = new OverloadAxel();

                // With no dates entered yet, the first view shows the unfiltered audit list.
                gvDept.DataSource = overload.GetOverloadAxel_Audit();
                gvDept.DataBind();

            }


        }

        /// <summary>
        /// The empty override removes the page's check that server controls are rendered inside a
        /// server form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging keeps the date filter only when both date boxes are filled; otherwise the new
            // page comes from the full list.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                // PageIndex is set before DataBind so the grid renders the requested page of the
                // newly bound data.
                gvDept.PageIndex = e.NewPageIndex;

                OverloadAxel Overload = new OverloadAxel();

                gvDept.DataSource = Overload.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }

            else
            {
                gvDept.PageIndex = e.NewPageIndex;

                OverloadAxel Overload = new OverloadAxel();

                gvDept.DataSource = Overload.GetOverloadAxel_Audit();
                gvDept.DataBind();
            }
        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column 1 holds the one-letter action code: I, U and D become words, and any
                // other value is left as it is.
                TableCell status = e.Row.Cells[1];
                if (status.Text == "I")
                {
                    status.Text = "Insert";
                }

                if (status.Text == "U")
                {
                    status.Text = "Update";
                }

                if (status.Text == "D")
                {
                    status.Text = "Delete";
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid stays hidden unless the filtered bind yields at least one row on its
            // current page.
            gvDept.Visible = false;
            OverloadAxel Overload = new OverloadAxel();

            // DateTime.Parse reads the boxes with the server culture and throws FormatException on
            // text it cannot read.
            gvDept.DataSource = Overload.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();

            if (gvDept.Rows.Count == 0)
            {
                // The grid stays hidden when no rows match.
                Alert(this.Page, "No data found");
            }
            else
            {
                gvDept.Visible = true;
            }


        }

        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {

                //---Get current date n time---

                String Date = DateTime.Now.ToString("dd/MM/yyyy");
                String Time = DateTime.Now.ToString("hh:mm:ss");


                //-- code for disable grid view page size--

                gvDept.AllowPaging = false;

                // Paging was turned off just above, so this bind puts every matching row into
                // gvDept.Rows, not just one page.
                OverloadAxel Overload = new OverloadAxel();

                gvDept.DataSource = Overload.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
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

                    // A4 turned to landscape, with left, right, top and bottom margins of 12, 12,
                    // 30 and 5 points.
                    Document document = new Document(PageSize.A4.Rotate(), 12, 12, 30, 5);

                    // The writer sends the PDF straight into the response output stream rather
                    // than to a file.
                    PdfWriter writer = PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    iTextSharp.text.Image myImage = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    myImage.ScalePercent(50f);

                    // One table column per grid column; the title, image and date cells use
                    // Colspan so each fills a whole row.
                    PdfPTable pdftable = new PdfPTable(columnscount);

                    PdfPCell imageCell = new PdfPCell(myImage);
                    imageCell.Colspan = columnscount;
                    imageCell.BorderWidth = 0;
                    imageCell.HorizontalAlignment = Element.ALIGN_CENTER;

                    PdfPCell titleCell1 = new PdfPCell(new Phrase("THE STATE OF NORTHWIND \n DEPARTMENT OF ROADS, FREIGHT AND HAULAGE \n"));
                    titleCell1.Colspan = columnscount;
                    titleCell1.Phrase.Font.Size = 12;
                    titleCell1.Phrase.Font.SetStyle(Font.BOLD);
                    titleCell1.BorderWidth = 0;
                    titleCell1.HorizontalAlignment = Element.ALIGN_CENTER;
                    // The title is added before the image, so the image row appears below it.
                    pdftable.AddCell(titleCell1);

                    pdftable.AddCell(imageCell);

                    DateTime dateOfBirth1 = Convert.ToDateTime(txtFDate.Text);
                    DateTime dateOfBirth2 = Convert.ToDateTime(txtTDate.Text);

                    PdfPCell titleCell = new PdfPCell(new Phrase("\n Axles Overload  \n\n  From  " + dateOfBirth1.ToString("dd/MMM/yyyy") + "  To  " + dateOfBirth2.ToString("dd/MMM/yyyy") + " \n\n"));

                    titleCell.Colspan = columnscount;
                    titleCell.Phrase.Font.Size = 12;
                    titleCell.Phrase.Font.SetStyle(Font.BOLD);
                    titleCell.BorderWidth = 0;
                    titleCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdftable.AddCell(titleCell);

                    // Header texts come from the declared column definitions, matching the
                    // Columns.Count used for the body rows.
                    for (int k = 0; k < columnscount; k++)
                    {
                        PdfPCell cell = new PdfPCell(new Phrase(gvDept.Columns[k].HeaderText));
                        cell.Phrase.Font.Size = 10;
                        cell.Phrase.Font.SetStyle(Font.BOLD);
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdftable.AddCell(cell);
                    }

                    int colCountExport = gvDept.Columns.Count;
                    int rowCountExport = gvDept.Rows.Count;

                    for (int row = 0; row < rowCountExport; row++)
                    {
                        for (int col = 0; col < colCountExport; col++)
                        {
                            // GridView renders empty cells as &nbsp;, which is replaced by a space
                            // so the entity does not print literally.
                            PdfPCell cell = new PdfPCell(new Phrase(gvDept.Rows[row].Cells[col].Text.Replace("&nbsp;", " ")));

                            cell.Phrase.Font.Size = 9;

                            cell.HorizontalAlignment = Element.ALIGN_LEFT;

                            pdftable.AddCell(cell);
                        }
                    }

                    PdfPCell footerCell = new PdfPCell(new Phrase(""));

                    // One empty cell is added after the body rows as the footer.
                    pdftable.AddCell(footerCell);


                    document.Add(pdftable);
                    document.Close();



                    Response.ContentType = "application/pdf";

                    Response.AddHeader("content-disposition", "attachment; filename=Axles_Overload" + Date + "_" + Time + ".pdf");


                    // Response.End stops the request by raising ThreadAbortException, so nothing
                    // after it in this block runs.
                    Response.End();

                }


            }

            catch (System.Threading.ThreadAbortException)
            {
                // Rethrowing keeps the general catch below from treating the normal Response.End
                // abort as a failure and clearing the finished file.
                throw;
            }
            catch (Exception)
            {
                // Clearing discards any partial PDF output before the alert script is registered.
                Response.Clear();
                Alert(this.Page, "PDF export could not be completed.");
            }

        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                //---Get current date n time---

                String Date = DateTime.Now.ToString("dd/MM/yyyy");
                String Time = DateTime.Now.ToString("hh:mm:ss");

                //-- code for disable grid view page size--

                gvDept.AllowPaging = false;

                OverloadAxel Overload = new OverloadAxel();

                // As with the PDF export, paging is off, so this bind loads every row in the date
                // range.
                gvDept.DataSource = Overload.GetOverloadAxel_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
                gvDept.Visible = false;


                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {
                    gvDept.Visible = true;
                    var excelPackage = new ExcelPackage();

                    // The workbook gets a single sheet named AxlesOverload.
                    var worksheet = excelPackage.Workbook.Worksheets.Add("AxlesOverload");

                    int totalCols = gvDept.Columns.Count;
                    int totalRows = gvDept.Rows.Count;

                    GridViewRow excelHeader = gvDept.HeaderRow;

                    // EPPlus cells are 1-based, so grid column i - 1 goes to sheet column i, and
                    // row 1 holds the HeaderRow texts.
                    for (int i = 1; i <= totalCols; i++)
                    {
                        worksheet.Cells[1, i].Value = excelHeader.Cells[i - 1].Text;
                    }

                    for (int row = 1; row <= totalRows; row++)
                    {
                        for (int col = 1; col <= totalCols; col++)
                        {
                            // Data starts on sheet row 2: grid row 0, column 0 lands in cell [2,
                            // 1], and grid row 4, column 2 lands in cell [6, 3].
                            worksheet.Cells[row + 1, col].Value = gvDept.Rows[row - 1].Cells[col - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    using (var memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";

                        Response.AddHeader("content-disposition", "attachment;  filename=Axles_Overload" + Date + "_" + Time + ".xlsx");
                        // The workbook is saved to memory after the headers are set, then copied
                        // to the output and flushed before Response.End.
                        excelPackage.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }

            }

            catch (System.Threading.ThreadAbortException)
            {
                // Rethrowing lets the Response.End abort pass through instead of being handled as
                // an export failure.
                throw;
            }
            catch (Exception)
            {
                // Clearing drops any partial workbook output before the alert script is
                // registered.
                Response.Clear();
                Alert(this.Page, "Excel export could not be completed.");
            }
        }

        public Default1_custom Master
        {
            // The cast gives access to lbl_User on the master; a different master type would throw
            // InvalidCastException.
            get { return (Default1_custom)base.Master; }
        }
    }
}
