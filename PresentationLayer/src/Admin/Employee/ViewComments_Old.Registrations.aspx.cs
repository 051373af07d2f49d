/*
 * Serves stored supporting documents (transporter, hire, and horse or trailer registration cards)
 * to the browser, and builds table rows for vehicle registrations on the fly. Each download
 * handler gets the permit details and takes the file name from a link's text. It then checks
 * through IsInsideFolder that the name stays inside its subfolder of f_Path before writing the
 * file. A stored content type makes the file open inline; without one, it is sent as a generic
 * attachment. The two row builders ask RegCount for the same registration count, and
 * lnkHorse_Click matches its buttons to horse registration records by position.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using PresentationLayer.Global.classes;
using System.Collections.Generic;


using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Security.Cryptography;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET builds a new page object for every request, so these business objects and the
        /// flags below are created fresh each time.
        /// </summary>
        Surcharge sch = new Surcharge();
        NewPermit viewPermit = new NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        WeightTicketGVM wtg = new WeightTicketGVM();
        SText smst = new SText();
        EText emt = new EText();
        S_SMS smss = new S_SMS();

        public bool flagE = true;
        public bool flagAC = true;
        public bool whis = true;
        /// <summary>
        /// Read when the page object is built, so the FilePath app setting must exist or ToString
        /// throws before any handler runs; subfolders are appended with forward slashes.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();

        /// <summary>
        /// 20971520 is 20 × 1024 × 1024 bytes, so a file of exactly 20 MiB passes and one byte more
        /// fails; an empty upload has length 0 and passes.
        /// </summary>
        protected void cvTrans_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuTrans.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            NewPermit nw = new NewPermit();
            NewPermit dr = nw.GePDetails(pID);
            if (dr != null)
            {
                // With FilePath set to D:\Files this gives D:\Files/Transporter/, and the link
                // text is appended directly as the file name.
                string strPath = f_Path + "/Transporter/";
                if (!IsInsideFolder(strPath, lnkTrans.Text))
                    return;
                Response.Clear();

                // A stored content type lets the browser show the file inline; with none, the
                // generic binary type and attachment disposition make it a download.
                if (dr.Desig_CT != null)
                {
                    Response.ContentType = dr.Desig_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTrans.Text);
                    // ReadAllBytes holds the whole file in memory, while the TransmitFile branch
                    // streams it from disk.
                    Byte[] bytes = System.IO.File.ReadAllBytes(strPath + lnkTrans.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                    Response.TransmitFile(strPath + lnkTrans.Text);
                }
                // Ending the response here keeps the page's own markup from being added after the
                // file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// Adds one disabled text box row and one spacer row to phAxel for each registration, with
        /// IDs numbered from 1 (lblVR1, lblVR2, and so on).
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle vr = pv.RegCount(int.Parse(lblCtype.Text));
            if (vr != null)
            {
                int noVr = vr.NO_Registrations;
                // The loop is inclusive of the count, so 3 registrations give i = 1, 2, 3; a count
                // of zero or less adds no rows.
                for (int i = 1; i < noVr + 1; i++)
                {
                    TableRow tr = new TableRow();
                    TableRow tr1 = new TableRow();
                    TextBox tb = new TextBox();
                    TableCell tbl3 = new TableCell();
                    TableCell tbl4 = new TableCell();

                    TableCell tbl6 = new TableCell();
                    TableCell tbl7 = new TableCell();

                    tbl3.Width = Unit.Percentage(40);
                    tbl3.Text = "Vehicle Registration " + i;
                    tbl4.Width = Unit.Percentage(60);
                    tbl4.Controls.Add(tb);
                    tb.ID = "lblVR" + i;
                    tb.Enabled = false;
                    tb.Width = Unit.Pixel(190);

                    tr.Controls.Add(tbl3);
                    tr.Controls.Add(tbl4);

                    // Spacer row of 10 pixels that separates one registration row from the next.
                    tbl6.Width = Unit.Percentage(40);
                    tbl6.Height = Unit.Pixel(10);
                    tbl7.Width = Unit.Percentage(60);

                    tr1.Controls.Add(tbl6);
                    tr1.Controls.Add(tbl7);

                    phAxel.Controls.Add(tr);
                    phAxel.Controls.Add(tr1);
                }
            }
        }

        /// <summary>
        /// Builds the same number of rows as dynamicRegistration, but each holds a link button
        /// wired to lnkHorse_Click. The first row is labelled as the horse card and every later one
        /// as a trailer card.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle vr = pv.RegCount(int.Parse(lblCtype.Text));
            if (vr != null)
            {
                int noVr = vr.NO_Registrations;
                for (int i = 1; i < noVr + 1; i++)
                {
                    TableRow tr = new TableRow();
                    TableRow tr1 = new TableRow();


                    LinkButton tb = new LinkButton();



                    TableCell tbl3 = new TableCell();
                    TableCell tbl4 = new TableCell();
                    TableCell tbl6 = new TableCell();
                    TableCell tbl7 = new TableCell();


                    tbl3.Width = Unit.Percentage(40);
                    if (i == 1)
                        tbl3.Text = "Horse registration card";
                    else
                        tbl3.Text = "Trailer registration card";

                    tbl4.Width = Unit.Percentage(60);
                    tbl4.Controls.Add(tb);

                    tb.ID = "lnkHorse" + i;
                    // Sets the form target to a new window on the client, so the postback's
                    // response, which is the file, opens there.
                    tb.OnClientClick = "window.document.forms[0].target='_blank'";
                    tb.Click += new EventHandler(lnkHorse_Click);
                    // Without this, clicking the link would run page validators such as cvTrans
                    // and could block the download.
                    tb.CausesValidation = false;
                    tb.Text = "";

                    tr.Controls.Add(tbl3);
                    tr.Controls.Add(tbl4);

                    tr.ID = "trlnkHorse" + i;
                    // The row starts hidden and the link text starts empty; lnkHorse_Click later
                    // uses that text as the file name.
                    tr.Visible = false;
                    tbl6.Width = Unit.Percentage(40);
                    tbl6.Height = Unit.Pixel(10);
                    tbl7.Width = Unit.Percentage(60);

                    tr1.Controls.Add(tbl6);
                    tr1.Controls.Add(tbl7);

                    phHorse.Controls.Add(tr);
                    phHorse.Controls.Add(tr1);


                }
            }
        }

        /// <summary>
        /// Finds which link was clicked by walking the horse registration records alongside a
        /// counter. The i-th record supplies the content type for the file named by lnkHorse i;
        /// clicking lnkHorse2, for example, uses the second record's Horse_CT.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit nw = new NewPermit();
            HorseRegistration horseRegistration = new HorseRegistration();

            NewPermit dr = nw.GePDetails(pID);

            // If lblCtype does not hold an integer, 0 is passed to GetHorseReg instead of the
            // request failing.
            int ctype = 0;
            try
            {
                ctype = int.Parse(lblCtype.Text);
            }
            catch
            {
                ctype = 0;
            }

            LinkButton lnkHorse = (LinkButton)sender;
            List<HorseRegistration> lstRPermit = horseRegistration.GetHorseReg(ctype, dr.Permit_Application_No);
            int i = 1;

            if (lstRPermit != null)
            {
                foreach (HorseRegistration drRPermit in lstRPermit)
                {
                    // Compares the clicked button's ID with lnkHorse i, so only the record at the
                    // same position is served.
                    if (lnkHorse.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + i)).ID)
                    {
                        string strPath = f_Path + "/Horse/";
                        if (!IsInsideFolder(strPath, ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text))
                            return;
                        Response.Clear();

                        if (drRPermit.Horse_CT != null)
                        {
                            Response.ContentType = drRPermit.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                            Byte[] bytes = System.IO.File.ReadAllBytes(strPath + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                            Response.BinaryWrite(bytes);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                            Response.TransmitFile(strPath + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                        }
                        // The response ends here, so the loop does not go on to later records
                        // after a file is sent.
                        Response.End();
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Same flow as lnkTrans_Click, but it uses the Hire subfolder and Hire_CT.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit nw = new NewPermit();
            NewPermit dr = nw.GePDetails(pID);
            if (dr != null)
            {
                string strPath = f_Path + "/Hire/";
                if (!IsInsideFolder(strPath, lnkHire.Text))
                    return;
                Response.Clear();

                if (dr.Hire_CT != null)
                {
                    Response.ContentType = dr.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    Byte[] bytes = System.IO.File.ReadAllBytes(strPath + lnkHire.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(strPath + lnkHire.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Resolves both the folder and the folder plus file name to absolute paths, then requires
        /// the file path to begin with the folder path. For example, folder C:\Files/Horse/ and
        /// file ..\Hire\a.pdf resolve to C:\Files\Horse\ and C:\Files\Hire\a.pdf, so the check
        /// returns false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string fileName)
        {
            string basePath = Path.GetFullPath(folder);
            // The trailing separator stops a sibling such as C:\Files\Horse2 from matching the
            // base C:\Files\Horse.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(folder + fileName);
            // The comparison ignores case to match Windows file names.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Shows the message and then sends the browser to Dashboard.aspx.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            // Both alert helpers register under the same key "RALRERIA", so only the first one
            // registered in a request runs.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Shows the message only and leaves the browser on the current page.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Hides the inherited Master with a typed version; if the page uses a different master
        /// page, the cast throws InvalidCastException.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        /// <summary>
        /// Parallel lists where index k pairs a symbol with its value, in descending order. Read
        /// greedily from the front, 1994 becomes M, CM, XC, IV. Both lists are static and mutable,
        /// so every request shares them.
        /// </summary>
        public static List<string> romanNumerals = new List<string>() { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        public static List<int> numerals = new List<int>() { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
    }
}
