/*
 * Shows reconciliation records in two grids, exports them to PDF or Excel, and sends a signed
 * reconciliation request for a chosen date to the server named by the GePGServer setting. Session
 * rights decide which of the search, PDF and Excel buttons are visible. The two RowDataBound
 * handlers add into the fields gvcnt and gvcnt1 while the grids bind. gvCopy is therefore always
 * bound before gvDept, so gvcnt1 is complete when gvDept's footer shows it. Both exports rebind
 * gvDept without paging and read the cell text the binding handler wrote.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

//BusinessLayer
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.IO;

using System.Net;

using System.Configuration;
using System.Web.Configuration;

using System.Data;

//iTextSharp
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;



namespace PresentationLayer.Admin.Employee
{
    public class Reconci : System.Web.UI.Page
    {

        /// <summary>
        /// rec supplies the rows for both grids and the exports; inv is used here only to sign the
        /// reconciliation request.
        /// </summary>
        Invoice inv = new Invoice();
        Payment pay = new Payment();
        Reconciliation rec = new Reconciliation();

        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();

        /// <summary>
        /// gvcnt sums the Amount of each gvDept data row bound in this request. GridView raises
        /// RowDataBound only for the rows of the current page, so with paging this is a page total.
        /// gvcnt1 sums the first cell of each gvCopy row. A new page object is created for each
        /// request, so both start at zero.
        /// </summary>
        private long gvcnt;
        private long gvcnt1;
        public long pID;
        public string designation;

        protected Label lbldesi;
        protected TextBox txtFDate;
        protected ImageButton iPopup;
        protected AjaxControlToolkit.CalendarExtender Calendar1;
        protected RequiredFieldValidator rfvFDate;
        protected CompareValidator cmpFDate;
        protected DropDownList ddlOpt;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Button btnSearch;
        protected Button btnPdf;
        protected Button btnExcel;
        protected GridView gvDept;
        protected GridView gvCopy;

        public new Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            #region User Access

            // Without an employee session the user is sent to the start page. Response.Redirect
            // ends the request, so the rights checks below never run for such a user.
            if (Session["EID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights gR = new ARights();
            string strScreenCode = string.Empty;
            string strMenuCode = string.Empty;

            strScreenCode = Session["RCODE"].ToString();

            // The menu code comes from the screen lookup. If that lookup returns null, an empty
            // menu code is passed to GetScreen.
            ARights gVal_M = gR.GetScreen_EMP_Trans(strScreenCode);
            if (gVal_M != null)
            {
                strMenuCode = gVal_M.MCode;
            }

            ARights gVal_S = gR.GetScreen(strScreenCode, strMenuCode, "Reconciliation");
            if (gVal_S != null)
            {
                // A user with all four rights set to "N" is sent to the dashboard. If gVal_S is
                // null, the buttons keep the visibility set in the markup.
                if (((gVal_S.Add == "N") && (gVal_S.Update == "N")) && (gVal_S.Delete == "N") && (gVal_S.View == "N"))
                {
                    Response.Redirect("Dashboard.aspx");
                }

                // The rights map onto buttons as follows: Add shows the search button that sends
                // the request, Update shows the PDF export and Delete shows the Excel export.
                if (gVal_S.Add == "Y")
                {
                    this.btnSearch.Visible = true;
                }
                else
                {
                    this.btnSearch.Visible = false;
                }
            

                if (gVal_S.Update == "Y")
                {
                    this.btnPdf.Visible = true;
                   
                }
                else
                {
                    this.btnPdf.Visible = false;
                   
                }
                
                if (gVal_S.Delete == "Y")
                {
                    this.btnExcel.Visible = true;                    
                }
                else
                {
                    this.btnExcel.Visible = false;                    
                }
            }
            #endregion

            // Grids are bound only on the first load. On postbacks, view state restores them, and
            // the paging handler and exports rebind them.
            if (!IsPostBack)
            {
                this.Page.DataBind();

                // gvCopy must be bound first so that gvcnt1 holds its full sum before gvDept's
                // footer row binds and writes it into lblGAMT1.
                gvCopy.DataSource = rec.GetRecon_Inbox();
                gvCopy.DataBind();

                gvDept.DataSource = rec.GetRecon_Inbox();
                gvDept.DataBind();

                // GridView creates no footer row when there is no data, so this check keeps
                // FooterRow from being null. The two-line label lines up with the page-total and
                // grand-total labels in the footer.
                if (gvDept.Rows.Count > 0)
                {
                    gvDept.FooterRow.Cells[4].Text = "Page Total:<br/>Grand Total:";
                }
                    
                }

        }

        /// <summary>
        /// Rebinds both grids in the same order as the first load, so that the footer's grand total
        /// is filled again for the new page.
        /// </summary>
        protected void gvPermit_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            gvCopy.DataSource = rec.GetRecon_Inbox();
            gvCopy.DataBind();

            gvDept.DataSource = rec.GetRecon_Inbox();
            gvDept.DataBind();

            gvDept.FooterRow.Cells[4].Text = "Page Total:<br/>Grand Total:";           

        }

        /// <summary>
        /// Each data row's Amount is written into cell 5 as plain digits and added to gvcnt. The
        /// footer then shows both totals. Finally the same cell is reformatted with group
        /// separators. For example, Amount 1500 gives cell "1500", gvcnt grows by 1500, and the
        /// cell ends as "1,500". Summing must come before formatting, because long.Parse rejects
        /// "1,500". Any exception ends the handler for that row and leaves the cell as far as it
        /// had been set.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    TableCell tl = e.Row.Cells[5];
                    long i = Convert.ToInt64(DataBinder.Eval(e.Row.DataItem, "Amount"));
                    tl.Text = (i).ToString();
                    Int64 total = Int64.Parse(tl.Text);
                    gvcnt += total;                  
                }

                if (e.Row.RowType == DataControlRowType.Footer)
                {

                    Label lblTotalAmt = (Label)e.Row.FindControl("lblGAMT");
                    lblTotalAmt.Text = String.Format("{0:n0}", gvcnt);

                    Label lblTotalAmt1 = (Label)e.Row.FindControl("lblGAMT1");
                    lblTotalAmt1.Text = String.Format("{0:n0}", gvcnt1);                   
                }

               

                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    TableCell Cell = e.Row.Cells[5];
                    long intValue = long.Parse(Cell.Text);
                    Cell.Text = string.Format("{0:n0}", intValue);
                }

            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Sums gvCopy's first cell into gvcnt1. That cell must hold plain digits; text such as
        /// "1,000" or "&amp;nbsp;" throws, and the catch then leaves gvcnt1 without that row.
        /// </summary>
        protected void gvCopyRowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    TableCell tl = e.Row.Cells[0];
                    long total = long.Parse(tl.Text);
                    gvcnt1 += total;                    
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds a landscape A4 table with one column per gvDept column. It holds a title, the
        /// logo and a heading spanning all columns, then the column headers, every data row, and a
        /// totals row with TOTAL in column 4 and the sum in column 5.
        /// </summary>
        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                string strView = DateTime.Now.ToString("dd/MM/yyyy");
                string strView1 = System.DateTime.Now.ToString("hh:mm:ss");


                // Paging is switched off so that every row is bound and exported. The grid stays
                // hidden if no rows come back, and the alert then sends the browser back to this
                // page.
                gvDept.AllowPaging = false;
                gvDept.DataSource = rec.GetRecon_Inbox();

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
                    // The margins are given as left, right, top and bottom in points: 12, 12, 30
                    // and 5.
                    Document document = new Document(PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);
                    // The PDF is written straight into the response stream. document.Close at the
                    // end completes it, and Response.End then stops the page's HTML from being
                    // appended.
                    PdfWriter.GetInstance(document, Response.OutputStream);
                    document.Open();

                    string imgPath = HttpContext.Current.Server.MapPath("~/images/coarm.JPG");
                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(imgPath);
                    logo.ScalePercent(50f, 50f);

                    PdfPTable pdfPTable = new PdfPTable(columnscount);
                    PdfPCell pdfPCell = new PdfPCell(logo);
                    pdfPCell.Colspan = columnscount;
                    pdfPCell.BorderWidth = 0f;
                    pdfPCell.HorizontalAlignment = Element.ALIGN_CENTER;

                    PdfPCell pdfPCell1 = new PdfPCell(new Phrase("THE STATE OF NORTHLAND " + "\n " + "DEPARTMENT OF ROADS AND PERMITS " + "\n"));
                    pdfPCell1.Colspan = columnscount;
                    pdfPCell1.Phrase.Font.Size = 12;
                    pdfPCell1.Phrase.Font.SetStyle(Font.BOLD);
                    pdfPCell1.BorderWidth = 0f;
                    pdfPCell1.HorizontalAlignment = Element.ALIGN_CENTER;


                    // The title cell is added before the logo cell, so the title appears above the
                    // logo.
                    pdfPTable.AddCell(pdfPCell1);
                    pdfPTable.AddCell(pdfPCell);

                    PdfPCell pdfPCell2 = new PdfPCell(new Phrase("\n " + "Reconciliation " + " \n\n  "));
                    pdfPCell2.Colspan = columnscount;
                    pdfPCell2.Phrase.Font.Size = 12;
                    pdfPCell2.Phrase.Font.SetStyle(Font.BOLD);
                    pdfPCell2.BorderWidth = 0f;
                    pdfPCell2.HorizontalAlignment = Element.ALIGN_CENTER;
                    pdfPTable.AddCell(pdfPCell2);

                    for (int i = 0; i < columnscount; i++)
                    {
                        PdfPCell pdfPCell3 = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        pdfPCell3.Phrase.Font.Size = 10;
                        pdfPCell3.Phrase.Font.SetStyle(Font.BOLD);                        
                        pdfPCell3.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdfPTable.AddCell(pdfPCell3);
                    }

                    int columnscount1 = gvDept.Columns.Count;
                    int rowscount = gvDept.Rows.Count;
                    long G_Total = 0;

                  
                  

                    for (int j = 0; j < rowscount; j++)
                    {
                        for (int i = 0; i < columnscount1; i++)
                        {
                            if (((i == 5)))
                            {
                                // Amounts in column 5 were already formatted by gvRowDataBound
                                // during the rebind, so the commas are removed before parsing. For
                                // example, "12,500" is read as 12500.
                                G_Total += long.Parse(gvDept.Rows[j].Cells[i].Text.Replace(",", ""));
                            }



                            // GridView renders empty cells as "&nbsp;". It is replaced by a space
                            // so the entity text does not appear in the PDF.
                            PdfPCell pdfPCell4 = new PdfPCell(new Phrase((gvDept.Rows[j].Cells[i].Text).Replace("&nbsp;", " ")));
                            pdfPCell4.Phrase.Font.Size = 9;


                           if (((i == 5)))
                            {
                                pdfPCell4.HorizontalAlignment = Element.ALIGN_RIGHT;
                            }
                            else
                            {
                                pdfPCell4.HorizontalAlignment = Element.ALIGN_LEFT;
                            }

                            pdfPTable.AddCell(pdfPCell4);
                        }
                    }

                    PdfPCell pdfPCell44 = new PdfPCell(new Phrase(""));

                    // The filler cell spans four columns so that the TOTAL label lands in column 4
                    // and the sum lands in column 5, under the amounts.
                    pdfPCell44.Colspan = 4;
                    pdfPTable.AddCell(pdfPCell44);

                    PdfPCell pdfPCell441 = new PdfPCell(new Phrase("TOTAL"));
                    pdfPCell441.Phrase.Font.Size = 10;
                    pdfPCell441.Phrase.Font.SetStyle(Font.BOLD);
                    pdfPTable.AddCell(pdfPCell441);

                    PdfPCell pdfPCell442 = new PdfPCell(new Phrase(String.Format("{0:n0}", G_Total)));
                    pdfPCell442.Phrase.Font.Size = 10;
                    pdfPCell442.Phrase.Font.SetStyle(Font.BOLD);
                    pdfPCell442.HorizontalAlignment = Element.ALIGN_RIGHT;
                    pdfPTable.AddCell(pdfPCell442);

                    PdfPCell pdfPCell443 = new PdfPCell(new Phrase(""));

                    pdfPCell443.Colspan = 5 ;
                    pdfPTable.AddCell(pdfPCell443);

                    document.Add(pdfPTable);
                    document.Close();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment; filename=Recon_" + strView + "_" + strView1 + ".pdf");
                    Response.End();

                }

            }
            catch
            {

            }

        }



        /// <summary>
        /// Exports the unpaged gvDept rows to a worksheet. Header texts go in row 1 and the cell
        /// texts follow as strings, including amounts already formatted with separators.
        /// </summary>
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                string strView = DateTime.Now.ToString("dd/MM/yyyy");
                string strView1 = System.DateTime.Now.ToString("hh:mm:ss");


                gvDept.AllowPaging = false;
                gvDept.DataSource = rec.GetRecon_Inbox();
                gvDept.DataBind();
                gvDept.Visible = false;



                if (gvDept.Rows.Count == 0)
                {
                    Alert(this.Page, "No data found");
                }
                else
                {

                    gvDept.Visible = true;


                    ExcelPackage excel = new ExcelPackage();
                    var workSheet = excel.Workbook.Worksheets.Add("Reconciliation");

                    int columnscount = gvDept.Columns.Count;
                    int rowscount = gvDept.Rows.Count;
                    var headerCell = gvDept.HeaderRow;
                    for (int i = 1; i <= columnscount; i++)
                    {
                        // Worksheet cells are 1-based while grid cells are 0-based, hence the i-1.
                        // Data rows are shifted down by one, so grid row 0 lands on sheet row 2.
                        workSheet.Cells[1, i].Value = headerCell.Cells[i-1].Text;
                    }

                    //Populate the sheet with values from the grid data.
                    for (int i = 1; i <= rowscount; i++)
                    {
                        for (int j = 1; j <= columnscount; j++)
                        {
                            workSheet.Cells[i + 1, j].Value = (gvDept.Rows[i - 1].Cells[j - 1].Text).Replace("&nbsp;", " ");
                        }
                    }
                    // The workbook is saved to memory and then copied to the response.
                    // Response.End stops the page from rendering after the file.
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=" + "Recon_" + strView + "_" + strView1 + ".xlsx");
                        excel.SaveAs(memoryStream);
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
        /// Clears the stored reconciliation details for the chosen date, then sends a signed
        /// request for that date and option, and shows the returned status code.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Reconciliation recon = new Reconciliation();
                    // The existing details for the date are removed before the new request is
                    // sent.
                    recon.DeleteReconcDetails(DateTime.Parse(txtFDate.Text));


                    // The 10-character random string serves as SpReconcReqId and as the name of
                    // the saved copy of the request.
                    Random random = new Random();
                    string input = "0123456789123";
                    var builder = new System.Text.StringBuilder();
                    for (int i = 0; i < 10; i++)
                    {
                        builder.Append(input[random.Next(input.Length)]);
                    }
                    string result = builder.ToString();

                    string path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
                    string dt = path + "/XML_Recon/" + result + ".xml";

                    // The signature covers exactly this string. The same markup is built again
                    // inside the envelope below, so any change must be made in both places or the
                    // signed text and the sent text will differ.
                    string unsignResults = "<gepgSpReconcReq><SpReconcReqId>" + result + "</SpReconcReqId><SpCode>SP_CODE_PLACEHOLDER</SpCode><SpSysId>SP_SYS_ID_PLACEHOLDER</SpSysId>";

                    unsignResults = unsignResults + "<TnxDt>" + DateTime.Parse(txtFDate.Text).ToString("yyyy-MM-dd") + "</TnxDt><ReconcOpt>" + ddlOpt.SelectedValue + "</ReconcOpt></gepgSpReconcReq>";

                    byte[] val = inv.Sign(unsignResults, "ALPS");
                    string pp = Convert.ToBase64String(val);


                    string str = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                    str = str + "<Gepg>";
                    str = str + "<gepgSpReconcReq><SpReconcReqId>" + result + "</SpReconcReqId><SpCode>SP_CODE_PLACEHOLDER</SpCode><SpSysId>SP_SYS_ID_PLACEHOLDER</SpSysId>";
                    str = str + "<TnxDt>" + DateTime.Parse(txtFDate.Text).ToString("yyyy-MM-dd")  + "</TnxDt><ReconcOpt>" + ddlOpt.SelectedValue + "</ReconcOpt></gepgSpReconcReq>";                  
                    str = str + "<gepgSignature>" + pp + "</gepgSignature>";
                    str = str + "</Gepg>";

                    FileStream streamWriter = null;
                    // The copy is saved only if no file with that name exists. On a name clash no
                    // copy is kept, but the request is still sent.
                    if (!File.Exists(dt))
                    {
                        // File.Create makes the file and the using block closes it at once.
                        // WriteAllText then writes the content, and the later Close on the
                        // disposed stream does nothing.
                        using (streamWriter = File.Create(dt)) { }
                        File.WriteAllText(dt, str);
                        streamWriter.Close();
                    }


                    HttpWebRequest gepgWebRequest = (HttpWebRequest)WebRequest.Create(WebConfigurationManager.AppSettings["GePGServer"] + "/api/reconciliations/sig_sp_qrequest");
                    XmlDocument gepgxmlDocument = new XmlDocument();
                    // With no resolver, loading the response fetches no external DTDs or entities.
                    gepgxmlDocument.XmlResolver = null;

                    gepgWebRequest.Method = "POST";
                    gepgWebRequest.ContentType = "application/xml";
                    gepgWebRequest.Accept = "application/xml";
                    gepgWebRequest.Headers["Gepg-Com"] = "default.sp.in";
                    gepgWebRequest.Headers["Gepg-Code"] = "SP_CODE_PLACEHOLDER";

                    // The body is encoded as ASCII, so any non-ASCII character is sent as '?'.
                    // ContentLength has to equal this byte count.
                    byte[] contentdata = System.Text.Encoding.ASCII.GetBytes(str);

                    gepgWebRequest.ContentLength = contentdata.Length;

                    //Write the paramaters to the webrequest
                    Stream requestWriter = gepgWebRequest.GetRequestStream();
                    requestWriter.Write(contentdata, 0, contentdata.Length);
                    requestWriter.Close();

                    HttpWebResponse gepgWebResponse = (HttpWebResponse)gepgWebRequest.GetResponse();
                    StreamReader gepgReader = new StreamReader(gepgWebResponse.GetResponseStream(), System.Text.Encoding.Default);

                    string gepgResponsestring = gepgReader.ReadToEnd();

                    gepgxmlDocument.LoadXml(gepgResponsestring);

                    gepgReader.Close();
                    gepgWebResponse.Close();
                    // Takes the first ReconcStsCode anywhere in the response. If it is missing,
                    // InnerText throws and the catch writes the exception text into the page.
                    string m = gepgxmlDocument.SelectSingleNode("//ReconcStsCode").InnerText;

                    Alert(this.Page, m +": "+"Code");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }

            }
        }

        /// <summary>
        /// Shows the message and then reloads Reconci.aspx. ScriptManager ignores a second startup
        /// script registered under the same type and the "ALPS" key in one request, so only the
        /// first alert of a request is shown.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');window.location='Reconci.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Same as Alert but without the reload, and under the same script key, so it competes with
        /// Alert for the single "ALPS" slot.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

    }
}
