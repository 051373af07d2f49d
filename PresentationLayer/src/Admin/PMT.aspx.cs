/*
 * Shows the payment audit log in a paged grid, optionally filtered by a date range, and exports
 * the filtered records as a landscape PDF or an Excel workbook. The grid is the only data path for
 * the exports: each export rebinds it with paging off and reads back its cell text. As a result,
 * the translations made in gvRowDataBound (action words, card names, contact person) also appear
 * in the files. Paging reuses the date range whenever both date boxes hold text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using BusinessLayer.BusinessEntities.Transporter;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using System.Drawing;


namespace PresentationLayer.Admin
{
    public partial class PMT : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // The first request shows every audit record, unfiltered.
            if (!IsPostBack)
            {
                Page.DataBind();

                cmpVal.Validate();

                Payment regdet = new Payment();
                gvDept.DataSource = regdet.GetPaymentDetails_Audit();
                gvDept.DataBind();
                
            }
        }


        /// <summary>
        /// This empty override skips ASP.NET's check that a control is rendered inside a
        /// server-side form tag.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Both boxes filled means a filter is in effect, for example after btnSubmit, so
            // paging stays within that range; otherwise it pages the unfiltered list.
            if ((txtFDate.Text != "") && (txtTDate.Text != ""))
            {
                gvDept.PageIndex = e.NewPageIndex;

                Payment regdet = new Payment();
                gvDept.DataSource = regdet.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();
            }
            else
            {
                gvDept.PageIndex = e.NewPageIndex;

                Payment regdet = new Payment();
                gvDept.DataSource = regdet.GetPaymentDetails_Audit();
                gvDept.DataBind();
            }

        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit tnsr = new NewPermit();
            Registration reg = new Registration(); //register details
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cells are read by fixed position, so the grid's column order must match: 1 is
                // the action code, 5 the permit number, 6 the card type and 11 the contact person.
                TableCell statCell = e.Row.Cells[1];
                TableCell objCell = e.Row.Cells[5]; //obj code
                TableCell CondCell = e.Row.Cells[11]; //contact person
                
                TableCell CardCell = e.Row.Cells[6]; //Card Type

                // I, U and D become words. The checks run in sequence, but a replaced word never
                // equals a later code, so at most one applies. Other values stay as they are.
                if (statCell.Text == "I")
                {
                    statCell.Text = "Insert";
                }
                if (statCell.Text == "U")
                {
                    statCell.Text = "Update";
                }
                if (statCell.Text == "D")
                {
                    statCell.Text = "Delete";
                }

                // Each data row costs two lookups: GetTID turns the permit number into a
                // transporter id, and GetRegDetails turns that id into the registration whose
                // contact person fills cell 11. An unknown permit leaves the id at 0, and a
                // missing registration blanks the cell.
                string PNumber = objCell.Text;
                Int64 TID = 0;

                //to get the Transporter id
                NewPermit tDetails = tnsr.GetTID(PNumber);

                if (tDetails != null)
                {
                    TID = tDetails.Transporter_ID;
                }


                Registration regDetails = reg.GetRegDetails(TID); //register table

                if (regDetails != null)
                {
                    CondCell.Text = regDetails.Contact_Person;
                }
                else
                {
                    CondCell.Text = "";
                }

                // VC and MC become full card names; any other code is left unchanged.
                if (CardCell.Text == "VC")
                {
                    CardCell.Text = "Visa Card";
                }
                if (CardCell.Text == "MC")
                {
                    CardCell.Text = "Master Card";
                }

            }
        }

        #region Events
        public void Alert(System.Web.UI.Page page, String message)
        {
            // The message is placed unchanged inside a single-quoted script string. The fixed key
            // means only the first alert registered in a request appears.
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(),
                    "MyApplication", script, true);
        }
        #endregion

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The grid is hidden while binding and shown again only when the range returns rows,
            // so an empty result leaves it hidden and shows a message.
            gvDept.Visible = false;

            Payment payDet = new Payment();
            gvDept.DataSource = payDet.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
            gvDept.DataBind();

            if (gvDept.Rows.Count == 0)
            {
                Alert(this.Page, "No data found");
                return;
            }

            gvDept.Visible = true;
        }


        protected void btnPdf_Click(object sender, EventArgs e)
        {
            // Any exception in the export, such as a date that does not parse, is caught by the
            // empty catch below, so the user sees no message.
            try
            {
                string DateNow = DateTime.Now.ToString("dd/MM/yyyy");
                string TimeNow = DateTime.Now.ToString("hh:mm:ss");
                int GvCellCount = 0;

                // With paging off, Rows holds every matching record rather than one page. The
                // query is the same range-filtered one btnSubmit uses.
                gvDept.AllowPaging = false; //Extraction of entire data list
                Payment paydet = new Payment();
                gvDept.DataSource = paydet.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvDept.Visible = true;

                GvCellCount = gvDept.Columns.Count;

                // Landscape A4 with left, right, top and bottom margins of 12, 12, 30 and 5
                // points. The writer streams the PDF straight into the response.
                Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 12, 12, 30, 5);
                PdfWriter.GetInstance(document, Response.OutputStream);
                document.Open();

                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                image.ScalePercent(50f, 50f);

                // The table has one column per grid column. Heading cells span the full width with
                // no border and centred text (alignment 1), and the title cell is added before the
                // image, so it prints above it.
                iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(GvCellCount);

                iTextSharp.text.pdf.PdfPCell c2 = new PdfPCell(image);
                c2.Colspan = GvCellCount;
                c2.BorderWidth = 0;
                c2.HorizontalAlignment = 1;


                iTextSharp.text.pdf.PdfPCell c3 = new PdfPCell(new iTextSharp.text.Phrase("STATE AUTHORITY FOR ROADS \n PERMITS DIVISION \n"));
                c3.Colspan = GvCellCount;
                c3.Phrase.Font.Size = 12;
                c3.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                c3.BorderWidth = 0;
                c3.HorizontalAlignment = 1;
                table.AddCell(c3);
                table.AddCell(c2);

                DateTime dt1 = Convert.ToDateTime(txtFDate.Text);
                DateTime dt2 = Convert.ToDateTime(txtTDate.Text);

                // The date-range line re-parses both boxes and prints them as day/month-name/year.
                iTextSharp.text.pdf.PdfPCell c4 = new PdfPCell(new iTextSharp.text.Phrase("\n Permit Payment  \n\n  From  " + dt1.ToString("dd/MMM/yyyy") + "  To  " + dt2.ToString("dd/MMM/yyyy") + " \n\n"));
                c4.Colspan = GvCellCount;
                c4.Phrase.Font.Size = 12;
                c4.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                c4.BorderWidth = 0;
                c4.HorizontalAlignment = 1;
                table.AddCell(c4);


                // Header cells come from the column definitions' HeaderText. Body cells follow in
                // row-major order, so each grid row fills exactly one table row.
                for (int j = 0; j < GvCellCount; j++)
                {
                    iTextSharp.text.pdf.PdfPCell c = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Columns[j].HeaderText));
                    c.Phrase.Font.Size = 10;
                    c.Phrase.Font.SetStyle(iTextSharp.text.Font.BOLD);
                    c.HorizontalAlignment = 1;
                    table.AddCell(c);
                }

                int g_cell = gvDept.Columns.Count;
                int g_row = gvDept.Rows.Count;

                for (int h = 0; h < g_row; h++)
                {
                    for (int w = 0; w < g_cell; w++)
                    {
                        // GridView renders empty cells as "&nbsp;", which is turned back into a
                        // space; body text is left-aligned (alignment 0).
                        iTextSharp.text.pdf.PdfPCell c = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(gvDept.Rows[h].Cells[w].Text.Replace("&nbsp;", " ")));
                        c.Phrase.Font.Size = 9;
                        c.HorizontalAlignment = 0;
                        table.AddCell(c);

                    }
                }

                iTextSharp.text.pdf.PdfPCell c5 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(""));
                table.AddCell(c5);
                document.Add(table);
                document.Close();
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename=Permit_Payment_" + DateNow + "_" + TimeNow + ".pdf");
                // Response.End stops the request, so no page markup is appended after the PDF
                // bytes.
                Response.End();

            }
            catch
            {

            }
        }

        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string DateNow = DateTime.Now.ToString("dd/MM/yyyy");
                string TimeNow = DateTime.Now.ToString("hh:mm:ss");
                gvDept.AllowPaging = false; //Extraction of entire data list


                Payment paydet = new Payment();
                gvDept.DataSource = paydet.GetPaymentDetails_Audit_Date(DateTime.Parse(txtFDate.Text), DateTime.Parse(txtTDate.Text));
                gvDept.DataBind();

                gvDept.Visible = false;

                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                    return;
                }

                gvDept.Visible = true;


                // instantiate a new worksheet using ExcelPackage  
                ExcelPackage pck = new ExcelPackage();
                ExcelWorksheet ws = pck.Workbook.Worksheets.Add("PermitPayment");

                //dynamically define number of columns and rows in excel workbook  
                int columnCount = gvDept.Columns.Count;
                int rowCount = gvDept.Rows.Count;

                // copy the gridheader and export it to excel  
                GridViewRow row = gvDept.HeaderRow;
                // EPPlus cells are 1-based. Header text from the grid's header row goes to sheet
                // row 1, and grid row i-1 goes to sheet row i+1, so grid row 0 lands on sheet row
                // 2.
                for (int i = 1; i <= columnCount; i++)
                {
                    ws.Cells[1, i].Value = row.Cells[i - 1].Text;

                }

                //copy the gridview data and export it to excel  
                for (int i = 1; i <= rowCount; i++)
                {
                    for (int j = 1; j <= columnCount; j++)
                    {
                        // As in the PDF export, "&nbsp;" from empty grid cells is replaced by a
                        // space.
                        ws.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                    }
                }
                MemoryStream mem = new MemoryStream();

                try
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;  filename=Permit_Payment" + DateNow + "_" + TimeNow + ".xlsx");
                    // The workbook is saved to a memory stream and copied to the response. The
                    // finally block disposes the stream even when Response.End ends the request.
                    pck.SaveAs(mem);
                    mem.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
                finally
                {
                    mem.Dispose();
                }

            }
            catch
            {

            }
        }

        #region Code to get the Master Page property


        /// <summary>
        /// Gets a reference to the default.master master page
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                // Casts the master page to its admin layout type; a master page of another type
                // makes this cast throw.
                return (Default1_admin)base.Master;
            }
        }
        #endregion

    }


}
