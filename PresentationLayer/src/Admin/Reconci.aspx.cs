/*
 * Serves a reconciliation admin page with four jobs: it lists the reconciliation inbox from rec in
 * two grids, totals the amounts, exports the list as PDF or Excel, and sends a signed XML
 * reconciliation request for a chosen date. gvDept and gvCopy are bound from the same
 * GetRecon_Inbox call. The instance fields gvcnt and gvcnt1 build up totals while rows are
 * data-bound and are read when a footer row binds, so bind order decides what the footer shows.
 * The exports rebind gvDept without paging and read its rendered cell text, including the
 * thousands separators added during binding. btnSearch_Click builds the request XML, signs it,
 * saves a copy to disk, posts it and shows the returned status code.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web;
using BusinessLayer.BusinessEntities.Employee;
using System.Text;
using System.Data.Odbc;
using System.Data;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;

using iTextSharp.text.html.simpleparser;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Net;
using System.Web.Configuration;

namespace PresentationLayer.Admin
{
    public partial class Reconci : System.Web.UI.Page
    {

        Invoice inv = new Invoice();
        BusinessLayer.BusinessEntities.Transporter.Payment pay = new BusinessLayer.BusinessEntities.Transporter.Payment();
        Reconciliation rec = new Reconciliation();
        /// <summary>
        /// Read when the page object is constructed. If the FilePath setting is missing, ToString
        /// on null throws and the page cannot be created.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// gvcnt is the running sum of Amount for data rows bound through gvRowDataBound. gvcnt1
        /// sums the first cell of rows bound through gvCopyRowDataBound. A new page object is built
        /// for each request, so both start at zero every time.
        /// </summary>
        private long gvcnt;
        private long gvcnt1;
        public long pID;
        public string designation;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // gvcnt1 is filled only by gvCopyRowDataBound and read only in the footer branch of
            // gvRowDataBound. Whichever grid raises the latter must therefore bind after the one
            // raising the former, which is why gvCopy is bound first.
            if (!IsPostBack)
            {
                Page.DataBind();
                gvCopy.DataSource = rec.GetRecon_Inbox();
                gvCopy.DataBind();
                gvDept.DataSource = rec.GetRecon_Inbox();
                gvDept.DataBind();
                // FooterRow is only used when rows exist. The fifth cell gets two captions stacked
                // by the <br/>.
                if (gvDept.Rows.Count > 0)
                {
                    gvDept.FooterRow.Cells[4].Text = "Page Total:"
                            + "<br/>" + "Grand Total:";

                }
            }
        }

        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Both grids are rebound after the new index is set. A paged grid only data-binds the
            // rows of the current page, so gvcnt sums just that page, which matches the "Page
            // Total" caption.
            gvDept.PageIndex = e.NewPageIndex;
            gvCopy.DataSource = rec.GetRecon_Inbox();
            gvCopy.DataBind();
            gvDept.DataSource = rec.GetRecon_Inbox();
            gvDept.DataBind();
            gvDept.FooterRow.Cells[4].Text = "Page Total:"
             + "<br/>" + "Grand Total:";
        }

        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Any exception here is swallowed. A missing footer label or an unparsable amount
            // leaves the rest of that row's work undone.
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    TableCell TotalAmountCell = e.Row.Cells[5];
                    // Convert.ToInt64 rounds half to even, so an Amount of 2500.5 shows as 2500
                    // and 2501.5 as 2502. The cell is rewritten as plain digits so the next parse
                    // succeeds.
                    long intTotalAmts = Convert.ToInt64(DataBinder.Eval(e.Row.DataItem, "Amount"));
                    TotalAmountCell.Text = intTotalAmts.ToString();
                    long TotalAmts = long.Parse(TotalAmountCell.Text);
                    //Update the Grand Total.
                    gvcnt += TotalAmts;
                }

                if (e.Row.RowType == DataControlRowType.Footer)
                {
                    Label lbl = (Label)e.Row.FindControl("lblGAMT");
                    // The "n0" format uses the current culture's group separator, e.g. 1234567
                    // becomes "1,234,567".
                    lbl.Text = string.Format("{0:n0}", gvcnt);

                    Label lbl1 = (Label)e.Row.FindControl("lblGAMT1");
                    lbl1.Text = string.Format("{0:n0}", gvcnt1);
                }

                // Formatting is done after summing because long.Parse of the already-separated
                // text would throw.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    TableCell cell = e.Row.Cells[5];
                    long Amts = long.Parse(cell.Text);
                    cell.Text = string.Format("{0:n0}", Amts);
                }
            }
            catch (Exception err)
            {
            }
        }

        protected void gvCopyRowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {

                    TableCell TotalAmountCell = e.Row.Cells[0];
                    // Text with separators, or a blank cell rendered as "&nbsp;", throws here. The
                    // catch drops that row from gvcnt1.
                    long TotalAmts = long.Parse(TotalAmountCell.Text);
                    //Update the Grand Total.
                    gvcnt1 += TotalAmts;
                }

            }
            catch (Exception err)
            {
            }
        }

        protected void btnPdf_Click(object sender, EventArgs e)
        {
            try
            {
                string strDate = "";
                string strTime = "";

                DateTime curDate = DateTime.Now;
                // The file name embeds day/month/year and a 12-hour time, with the separators
                // these formats produce.
                strDate = curDate.ToString("dd/MM/yyyy");
                strTime = System.DateTime.Now.ToString("hh:mm:ss");

                // Paging is turned off so the rebind covers every row. The grid is hidden and only
                // shown again when there is data to export.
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

                    // A4 turned to landscape, with left, right, top and bottom margins of 12, 12,
                    // 30 and 5 points.
                    Document pdfDoc = new Document(iTextSharp.text.PageSize.A4.Rotate(), 12f, 12f, 30f, 5f);

                    // The writer streams straight into the response. Response output is buffered
                    // by default, so the content type and header set after Close still go out
                    // ahead of the body.
                    PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
                    pdfDoc.Open();
                    iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
                    jpg.ScalePercent(50f, 50f);

                    // One table column per grid column. The title text, the image and the
                    // "Reconciliation" heading each span the full width.
                    PdfPTable PdfTable = new PdfPTable(columnscount);
                    PdfPCell PdfPSpace = new PdfPCell(jpg);
                    PdfPSpace.Colspan = columnscount;
                    PdfPSpace.BorderWidth = 0f;
                    PdfPSpace.HorizontalAlignment = 1; //0=Left,1=Centre,2=Right

                    PdfPCell PdfPad = new PdfPCell(new Phrase("THE UNITED REPUBLIC OF TANZANIA \n MINISTRY OF WORKS, TRANSPORT AND COMMUNICATION \n" +
                                "")); //Assign mult cell.

                    PdfPad.Colspan = columnscount;
                    PdfPad.Phrase.Font.Size = 12;
                    PdfPad.Phrase.Font.SetStyle(1);
                    PdfPad.BorderWidth = 0f;
                    PdfPad.HorizontalAlignment = 1; //0=Left,1=Centre,2=Right
                    PdfTable.AddCell(PdfPad);
                    PdfTable.AddCell(PdfPSpace);

                    PdfPCell PdfPad2 = new PdfPCell(new Phrase("\n Reconciliation  \n\n  ")); //Assign mult cell.

                    PdfPad2.Colspan = columnscount;
                    PdfPad2.Phrase.Font.Size = 12;
                    PdfPad2.Phrase.Font.SetStyle(1);
                    PdfPad2.BorderWidth = 0f;
                    PdfPad2.HorizontalAlignment = 1; //0=Left,1=Centre,2=Right
                    PdfTable.AddCell(PdfPad2);
                    //Adding HeaderRow.
                    for (int i = 0; i < columnscount; i++)
                    {
                        PdfPCell PdfPCell = new PdfPCell(new Phrase(gvDept.Columns[i].HeaderText));
                        PdfPCell.Phrase.Font.Size = 10;
                        PdfPCell.Phrase.Font.SetStyle(1);
                        PdfPCell.HorizontalAlignment = 1; //0=Left,1=Centre,2=Right
                        PdfTable.AddCell(PdfPCell);
                    }

                    int TcolumnsCount = gvDept.Columns.Count;

                    int TrowsCount = gvDept.Rows.Count;

                    long GrandTotal = 0;

                    for (int j = 0; j < TrowsCount; j++)
                    {
                        for (int k = 0; k < TcolumnsCount; k++)
                        {
                            if (k == 5)
                            {
                                // Column 5 already holds "n0" text from gvRowDataBound, so commas
                                // are stripped before parsing. For example, "12,500" adds 12500 to
                                // GrandTotal.
                                GrandTotal += long.Parse(gvDept.Rows[j].Cells[k].Text.Replace(",", ""));
                            }

                            // GridView renders empty cells as "&nbsp;", which would otherwise
                            // print literally.
                            PdfPCell PdfPCell = new PdfPCell(new Phrase(gvDept.Rows[j].Cells[k].Text.Replace("&nbsp;", " ")));
                            PdfPCell.Phrase.Font.Size = 9;

                            if (k == 5)
                            {
                                PdfPCell.HorizontalAlignment = 2; //0=Left,1=Centre,2=Right
                            }
                            else
                            {
                                PdfPCell.HorizontalAlignment = 0;
                            }
                            PdfTable.AddCell(PdfPCell);

                        }

                    }

                    // The 4-column blank plus the "TOTAL" cell fill indexes 0 to 4, so the grand
                    // total lands under column 5, the amount column. The 5-column blank pads the
                    // row after it.
                    PdfPCell PdfPad5 = new PdfPCell(new Phrase("")); //Assign mult cell.
                    PdfPad5.Colspan = 4;
                    PdfTable.AddCell(PdfPad5);

                    PdfPCell PdfPAmt2 = new PdfPCell(new Phrase("TOTAL"));
                    PdfPAmt2.Phrase.Font.Size = 10;
                    PdfPAmt2.Phrase.Font.SetStyle(1);
                    PdfTable.AddCell(PdfPAmt2);

                    PdfPCell PdfPAmt3 = new PdfPCell(new Phrase(string.Format("{0:n0}", GrandTotal)));
                    PdfPAmt3.Phrase.Font.Size = 10;
                    PdfPAmt3.Phrase.Font.SetStyle(1);
                    PdfPAmt3.HorizontalAlignment = 2;

                    PdfTable.AddCell(PdfPAmt3);


                    PdfPCell PdfPad10 = new PdfPCell(new Phrase("")); //Assign mult cell.
                    PdfPad10.Colspan = 5;
                    PdfTable.AddCell(PdfPad10);

                    pdfDoc.Add(PdfTable);

                    pdfDoc.Close();

                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition",
                    "attachment; filename=Recon_" + strDate + "_" + strTime + ".pdf");
                    // Ending the response keeps the page's normal HTML from being appended after
                    // the PDF bytes.
                    Response.End();
                }



            }
            catch (Exception err)
            {
            }

        }
        protected void btnExcel_Click(object sender, EventArgs e)
        {

            try
            {
                string strDate = "";
                string strTime = "";

                DateTime curDate = DateTime.Now;
                strDate = curDate.ToString("dd/MM/yyyy");
                strTime = System.DateTime.Now.ToString("hh:mm:ss");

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

                    var totalCols = gvDept.Columns.Count;

                    var totalRows = gvDept.Rows.Count;

                    var headerRow = gvDept.HeaderRow;

                    // EPPlus cells are 1-based. Header text goes into sheet row 1, and grid row
                    // i-1 goes into sheet row i+1, so the first grid row lands in row 2. Amounts
                    // are copied as their separated display text.
                    for (var j = 1; j <= totalCols; j++)
                    {
                        workSheet.Cells[1, j].Value = headerRow.Cells[j - 1].Text;
                    }

                    for (var i = 1; i <= totalRows; i++)
                    {
                        for (var j = 1; j <= totalCols; j++)
                        {
                            workSheet.Cells[i + 1, j].Value = gvDept.Rows[i - 1].Cells[j - 1].Text.Replace("&nbsp;", " ");
                        }
                    }

                    // The workbook is saved to memory first and then copied into the response,
                    // which is flushed and ended so no page markup follows.
                    using (var memoryStream = new MemoryStream())
                    {

                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("content-disposition", "attachment;  filename=Recon_" + strDate + "_" + strTime + ".xlsx");
                        excel.SaveAs(memoryStream);
                        memoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.End();
                    }
                }

            }
            catch (Exception err)
            {
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    Reconciliation recon = new Reconciliation();


                    // Stored reconciliation details for the chosen date are deleted before the new
                    // request is sent. DateTime.Parse uses the current culture and throws on
                    // unreadable text, which reaches the catch below.
                    recon.DeleteReconcDetails(DateTime.Parse(txtFDate.Text));

                    Random randNum = new Random();
                    // Thirteen symbols with '1', '2' and '3' listed twice, so each of those comes
                    // up with chance 2/13 and the other digits 1/13. Ten draws make a ten-digit
                    // request id, which also names the saved XML file.
                    string chars = "0123456789123";
                    StringBuilder codeValue = new StringBuilder();

                    for (int i = 0; i <= 10 - 1; i++)
                    {
                        codeValue.Append(chars[randNum.Next(chars.Length)]);
                    }
                    string invoice = codeValue.ToString();

                    string fileName = WebConfigurationManager.AppSettings["FilePath"].ToString() + "/XML_Recon/" + invoice + ".xml";

                    ASCIIEncoding encoding = new ASCIIEncoding();

                    string encodedSignature;


                    // RECONCILIATION REQUEST SENT
                    string req_msg = "<gepgSpReconcReq><SpReconcReqId>" + invoice + "</SpReconcReqId><SpCode>YOUR_SP_CODE</SpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>"
                                + "<TnxDt>" + DateTime.Parse(txtFDate.Text).ToString("yyyy-MM-dd") + "</TnxDt><ReconcOpt>" + ddlOpt.SelectedValue + "</ReconcOpt></gepgSpReconcReq>";

                    // The signature covers exactly req_msg. The gepgSpReconcReq element rebuilt in
                    // strMsg must stay character-for-character the same as req_msg, or the
                    // signature will not match what is sent.
                    Byte[] originalBytes = inv.Sign(req_msg, "ALPS");
                    encodedSignature = Convert.ToBase64String(originalBytes);

                    // Putting the data together
                    string strMsg = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                    strMsg += "<Gepg>";
                    strMsg += "<gepgSpReconcReq><SpReconcReqId>" + invoice + "</SpReconcReqId><SpCode>YOUR_SP_CODE</SpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>"
                                            + "<TnxDt>" + DateTime.Parse(txtFDate.Text).ToString("yyyy-MM-dd") + "</TnxDt><ReconcOpt>" + ddlOpt.SelectedValue + "</ReconcOpt></gepgSpReconcReq>";

                    strMsg += "<gepgSignature>" + encodedSignature + "</gepgSignature>";

                    strMsg += "</Gepg>";

                    FileStream fs = null;
                    // A copy is written only when no file of that name exists. The using block
                    // creates the empty file and releases it so WriteAllText can open it.
                    if (!System.IO.File.Exists(fileName))
                    {
                        //Create a file to write to.
                        using (fs = System.IO.File.Create(fileName))
                        {
                        }

                        System.IO.File.WriteAllText(fileName, strMsg);

                        fs.Close();
                    }

                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(WebConfigurationManager.AppSettings["GePGServer"] + "/api/reconciliations/sig_sp_qrequest");
                    XmlDocument msg = new XmlDocument();
                    // With no resolver, loading the response does not fetch external resources
                    // named in it.
                    msg.XmlResolver = null;

                    req.Method = "POST";
                    req.ContentType = "application/xml";
                    req.Accept = "application/xml";
                    req.Headers["Gepg-Com"] = "default.sp.in";
                    req.Headers["Gepg-Code"] = "YOUR_SP_CODE";

                    ASCIIEncoding encoding1 = new ASCIIEncoding();
                    // ASCII encoding turns non-ASCII characters into '?'. ContentLength comes from
                    // this same array.
                    byte[] data = encoding1.GetBytes(strMsg);
                    req.ContentLength = data.Length;
                    Stream dataStream = req.GetRequestStream();
                    dataStream.Write(data, 0, data.Length);
                    dataStream.Close();
                    HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                    // Encoding.Default is the system's ANSI code page, not the encoding declared
                    // in the response.
                    System.IO.StreamReader strReader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);
                    string line = strReader.ReadToEnd();
                    msg.LoadXml(line);
                    strReader.Close();
                    response.Close();
                    // The XPath finds ReconcStsCode at any depth. If it is absent,
                    // SelectSingleNode returns null, the InnerText access throws, and the catch
                    // writes the full exception text, stack trace included.
                    string strSt = msg.SelectSingleNode("//ReconcStsCode").InnerText;
                    Alert(this.Page, strSt + ": Code");


                }
                catch (Exception err)
                {
                    Response.Write(err.ToString());
                }

            }
        }

        /// <summary>
        /// Same popup as Alert1, but afterwards the browser reloads Reconci.aspx. Both helpers
        /// register under the "ALPS" key, so only the first one registered in a request is emitted.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string scriptText = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');window.location='Reconci.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", scriptText, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string scriptText = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", scriptText, true);
        }
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
