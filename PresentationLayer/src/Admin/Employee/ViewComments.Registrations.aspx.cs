/*
 * Serves the registration and attachment part of the comments view for a permit application. Three
 * click handlers stream stored documents (transporter, horse and hire) from folders under the
 * FilePath setting. Each handler first uses IsInFolder to confirm the requested name stays inside
 * its folder, then sends the file inline when a content type is stored and as a download
 * otherwise. The dynamic* methods build one set of controls per registration counted for the
 * vehicle type in lblCtype, and lnkHorse_Click matches the horse links back to records by their
 * numeric suffix. The file also holds alert helpers and Roman numeral lookup tables.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Net.Mail;
using System.Web.Configuration;
namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page //BasePage
    {
        #region Class Level Variables
        BusinessLayer.BusinessEntities.Transporter.Registration empUser = new BusinessLayer.BusinessEntities.Transporter.Registration();
        MassWeight mw = new MassWeight();
        TInfo ti = new TInfo();
        Load ld = new Load();
        LoadC ldc = new LoadC();
        V_Types vt = new V_Types();
        Surcharge sch = new Surcharge();
        NewPermit viewPermit = new NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        Legal leg = new Legal();
        WeightTicketGVM wtg = new WeightTicketGVM();
        SText smst = new SText();
        EText emt = new EText();
        S_SMS smss = new S_SMS();
        public bool flagE = true;
        public bool flagAC = true;
        public bool whis = true;
        public string dse_desg = string.Empty;
        /// <summary>
        /// Read when the page is constructed, so a missing FilePath key makes ToString throw before
        /// any handler runs. Folder names are appended with a forward slash, for example FilePath
        /// plus "/Hire/".
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        #endregion

        #region Protected Section

        protected void cvTrans_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Rejects uploads larger than 20 × 1024 × 1024 = 20,971,520 bytes; a file of exactly
            // that size passes. FileBytes holds the whole upload in memory.
            if (fuTrans.FileBytes.Length > 20 * 1024 * 1024)
            {
                args.IsValid = false;
            }
            else
                args.IsValid = true;
        }

        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            NewPermit div = new NewPermit();
            // Streams the transporter document named by the link text for the application pID.
            // Nothing is sent when no application is found or the name leaves the Transporter
            // folder.
            NewPermit ap = div.GePDetails(pID);
            if (ap != null)
            {
                string oPath = f_Path + "/Transporter/";
                if (!IsInFolder(oPath, lnkTrans.Text))
                {
                    return;
                }
                Response.Clear();
                // With a stored content type the browser may display the file inline; without one
                // it is sent as a generic download. The inline branch reads the whole file into
                // memory, while the other branch lets TransmitFile write it.
                if (ap.Desig_CT != null)
                {
                    Response.ContentType = ap.Desig_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTrans.Text);
                    byte[] bytes = System.IO.File.ReadAllBytes(oPath + lnkTrans.Text);
                    Response.BinaryWrite(bytes);// create the file
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                    Response.TransmitFile(oPath + lnkTrans.Text); // send it to the client to download   

                }
                // Response.End stops the page, so no page markup is appended after the file bytes.
                Response.End();
            }
        }

        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit appDets = new NewPermit();
            HorseRegistration hor = new HorseRegistration();
            NewPermit ap = appDets.GePDetails(pID);
           
            int vId = 0;
            try
            {
                // lblCtype holds the vehicle type id; a non-numeric value falls back to 0 instead
                // of failing.
                vId = int.Parse(lblCtype.Text);
            }
            catch
            {
                vId = 0;
            }
            LinkButton link = (LinkButton)sender;
            // The k-th record returned is taken to belong to link lnkHorse{k}, the k-th link built
            // by dynamicHorseAttachments, so both must follow the same order. For example,
            // clicking lnkHorse2 skips the first record and serves the second, using that link's
            // text as the file name.
            List<HorseRegistration> hors = hor.GetHorseReg(vId,ap.Permit_Application_No);
            int k = 1;
            if(hors!=null)
            {
                foreach (HorseRegistration h in hors)
                {
                    if (link.ID == ((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + k)).ID)
                    {
                        var oPath = f_Path + "/Horse/";
                        if (!IsInFolder(oPath, ((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + k)).Text))
                        {
                            return;
                        }
                        Response.Clear();
                            if (h.Horse_CT != null)
                            {
                                Response.ContentType = h.Horse_CT;
                                Response.AddHeader("content-disposition", "inline;filename=" +
                                ((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + k)).Text);
                                byte[] bytes = System.IO.File.ReadAllBytes(oPath +
                                        ((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + k)).Text);//get name of file selected
                                Response.BinaryWrite(bytes);// create the file
                            }
                            else
                            {
                                Response.ContentType = "application/octet-stream";
                                Response.AddHeader("content-disposition", "attachment;filename=" +
                                ((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + k)).Text);
                                Response.TransmitFile(oPath + ((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + k)).Text); // send it to the client to download   

                            }
                            // Response.End ends the request, so the loop never continues after a
                            // file is sent.
                            Response.End();
                        
                    }

                    k++;
                }
            }

        }
        /// <summary>
        /// Follows the same flow as lnkTrans_Click, but uses the Hire folder and the application's
        /// Hire_CT.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit ap = new NewPermit();
            NewPermit permit = ap.GePDetails(pID);
            if (permit != null)
            {
                string oPath = f_Path + "/Hire/";
                if (!IsInFolder(oPath, lnkHire.Text))
                {
                    return;
                }
                Response.Clear();
                if (permit.Hire_CT != null)
                {
                    Response.ContentType = permit.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    byte[] bytes = System.IO.File.ReadAllBytes(oPath + lnkHire.Text);
                    Response.BinaryWrite(bytes);// create the file
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(oPath + lnkHire.Text); // send it to the client to download   

                }
                Response.End();
            }
            
        }

        /// <summary>
        /// Resolves both the folder and the folder plus file name to absolute paths, and accepts
        /// only when the file's path starts with the folder's path, compared without regard to
        /// case. The trailing separator keeps a sibling such as Hire2 from counting as inside Hire.
        /// A name like ..\x.pdf resolves above the folder and returns false.
        /// </summary>
        private static bool IsInFolder(string folder, string fileName)
        {
            string root = System.IO.Path.GetFullPath(folder);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(folder + fileName);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Dynamic Creation Of Registration Controls

        /// <summary>
        /// For each registration counted for the vehicle type in lblCtype, adds a div with a
        /// required registration text box lblVR{i} and a div with a certificate text box txtCR{i},
        /// numbered from 1. lblCtype must hold an integer or int.Parse throws; a null RegCount
        /// result adds nothing.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle vDetails = new P_Vehicle();
            P_Vehicle vt = vDetails.RegCount(int.Parse(lblCtype.Text));
            if(vt!=null)
            {
            int regCount = vt.NO_Registrations;

            for (int i = 1; i < regCount + 1; i++)
            {
                HtmlGenericControl div = new HtmlGenericControl("DIV");
                HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                div.ID = "div1" + i;
                div2.ID = "div2" + i;
                Label lbn = new Label();
                Label lbn1 = new Label();
                Label lbn3 = new Label();
                TextBox lb = new TextBox();
                TextBox lb4 = new TextBox();
                RequiredFieldValidator rfvVR = new RequiredFieldValidator();

                div.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                div2.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";

                lbn.ID = "lb1" + i;
                lbn1.ID = "lb2" + i;
                lbn3.ID = "lb3" + i;
                lbn.CssClass = "col-auto ps-0";
                lbn1.CssClass = "col-auto ps-0";
                lbn3.CssClass = "red";
                // The first entry is the vehicle itself, and entries from 2 onward are labelled as
                // trailers. The label text contains markup, which a Label renders as HTML.
                if (i>1)
                {
                    lbn.Text = "Trailer Registration No. <span class=red>*</span>";
                }
                else
                {
                    lbn.Text = "Vehicle Registration No. <span class=red>*</span>";
                }
                lbn1.Text = "Certificate No. ";
                lb.ID = "lblVR" + i;
                lb.CssClass = "form-control";
                lb4.ID = "txtCR" + i;
                lb4.CssClass = "form-control";

                rfvVR.ErrorMessage = "Please enter registration number";
                rfvVR.CssClass = "red";
                // The validator finds its text box by id, so the text box must already have its ID
                // and share the validator's naming container.
                rfvVR.ControlToValidate = lb.ID;
                rfvVR.ID = "rfvVR" + i;
                rfvVR.Display = ValidatorDisplay.Dynamic;


                div.Controls.Add(lbn);
                div.Controls.Add(lb);
                div.Controls.Add(rfvVR);

                div2.Controls.Add(lbn1);
                div2.Controls.Add(lb4);
                
                this.phAxel.Controls.Add(div);
                this.phAxel.Controls.Add(div2);
            }
            }
        }
        /// <summary>
        /// Builds the registration list as table rows. Each registration gets a row with a caption
        /// and a disabled 190-pixel text box, followed by a spacer row. The text boxes reuse the
        /// ids lblVR{i}, so this method and dynamicRegistration cannot both fill phAxel in one
        /// request without duplicate ids.
        /// </summary>
        public void dynamicRegistration5()
        {
            P_Vehicle vDetails = new P_Vehicle();
            P_Vehicle vt = vDetails.RegCount(int.Parse(lblCtype.Text));
            if (vt != null)
            {
                int regCount = vt.NO_Registrations;

                for (int i = 1; i < regCount + 1; i++)
                {
                    TableRow trow = new TableRow();
                    TableRow trow1 = new TableRow();
                    TableRow trow2 = new TableRow();
                    TableRow trow3 = new TableRow();
                    
                   System.Web.UI.WebControls.TextBox textbox = new System.Web.UI.WebControls.TextBox();
                   TableCell tCell = new TableCell();
                   TableCell cCell = new TableCell();
                   TableCell xCell = new TableCell();
                   TableCell cCell2 = new TableCell();
                   TableCell cCell3 = new TableCell();
                   TableCell tCell2 = new TableCell();
                   TableCell cCell4 = new TableCell();
                   TableCell xCell2 = new TableCell();

                    cCell.Width = Unit.Percentage(40);
                    cCell.Text = "Vehicle Registration " + i;

                    xCell.Width = Unit.Percentage(60);
                    xCell.Controls.Add(textbox);

                    textbox.ID = "lblVR"+i;
                    textbox.Enabled = false;
                    textbox.Width = Unit.Pixel(190); //width
                    trow.Controls.Add(cCell);
                    trow.Controls.Add(xCell);

                    cCell3.Width = Unit.Percentage(40);
                    cCell3.Height = Unit.Pixel(10);
                    xCell2.Width = Unit.Percentage(60);
                    trow1.Controls.Add(cCell3);
                    trow1.Controls.Add(xCell2);

                    this.phAxel.Controls.Add(trow);
                    this.phAxel.Controls.Add(trow1);

                }
            }

        }

        /// <summary>
        /// Adds one hidden table row per registration, holding a label and a link lnkHorse{i} wired
        /// to lnkHorse_Click, followed by a spacer row. The first card is labelled for the horse
        /// and the rest for trailers. Because these links are created in code, they must be rebuilt
        /// with the same ids on postback before events are handled, or their Click will not fire.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            Language_Permit lang = new Language_Permit();

            P_Vehicle vDetails = new P_Vehicle();
            P_Vehicle vt = vDetails.RegCount(int.Parse(lblCtype.Text));
            if (vt != null)
            {
                int regCount = vt.NO_Registrations;

                for (int i = 1; i < regCount+1; i++)
                {
                    TableRow trow = new TableRow();
                    TableRow trow1 = new TableRow();
                    TableRow trow2 = new TableRow();
                    TableRow trow3 = new TableRow();
                    System.Web.UI.WebControls.FileUpload fu = new System.Web.UI.WebControls.FileUpload();
                    LinkButton lk = new LinkButton();
                    System.Web.UI.WebControls.TextBox textbox = new System.Web.UI.WebControls.TextBox();
                    System.Web.UI.WebControls.RequiredFieldValidator rf = new System.Web.UI.WebControls.RequiredFieldValidator();
                    System.Web.UI.WebControls.RegularExpressionValidator rfe = new System.Web.UI.WebControls.RegularExpressionValidator();
                    System.Web.UI.WebControls.CustomValidator cv = new System.Web.UI.WebControls.CustomValidator();
                    TableCell cCell = new TableCell();
                    TableCell cCell2 = new TableCell();
                    TableCell cCell3 = new TableCell();
                    TableCell cCell4 = new TableCell();
                    HtmlGenericControl div = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div.ID = "div1H" + i;
                    div2.ID = "div2H" + i;
                    Label lbn = new Label();
                    lbn.CssClass = "col-sm-6 col-xl-4 ps-0";
                    div.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-12";
                    div2.Attributes["class"] = "col-sm-6 px-0";
                    lbn.ID = "lb1H" + i;
                    if (i == 1)
                    {
                        lbn.Text = "Horse registration card";
                    }
                    else
                    {
                        lbn.Text = "Trailer registration card";
                    }

                    cCell.Width = Unit.Percentage(60);
                    lk.ID = "lnkHorse" + i;
                    // Points the form at a new window just before the postback, so the file
                    // response opens separately instead of replacing this page.
                    lk.OnClientClick = "window.document.forms[0].target='_blank'";
                    lk.Click += new EventHandler(lnkHorse_Click);
                    lk.CausesValidation = false;
                    // The link starts with no text and its row starts hidden. lnkHorse_Click uses
                    // the link text as the file name, so the text must be filled in before a click
                    // can fetch anything.
                    lk.Text = "";
                    lk.CssClass = "btn btn-primary btn-sm py-4 doc-icon";

                    trow1.ID = "trlnkHorse" + i;
                    trow1.Visible = false;

                    cCell3.Width = Unit.Percentage(40);
                    cCell3.Height = Unit.Pixel(10);
                    cCell4.Width = Unit.Percentage(60);
                    trow.Controls.Add(cCell3);
                    trow.Controls.Add(cCell4);

                    div2.Controls.Add(lk);
                    div.Controls.Add(lbn);
                    div.Controls.Add(div2);
                    cCell2.Controls.Add(div);
                    trow1.Controls.Add(cCell2);
                    this.phHorse.Controls.Add(trow1);
                    this.phHorse.Controls.Add(trow);

                }
            }

        }

        #endregion
        #region Alert Message Functions

        /// <summary>
        /// 
        /// </summary>
        /// <param name="page"></param>
        /// <param name="message"></param>
        public void Alert(Page page, string message)
        {
            // The message is placed unescaped inside a single-quoted script string, so it must not
            // contain an apostrophe or a line break. After the alert, the browser goes to
            // Dashboard.aspx.
            string s = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", s, true);
        }
        /// <summary>
        /// Works like Alert without the redirect. Both use the same script key on the page's type,
        /// so once one has registered a script in a request, later calls with that key are ignored.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string s = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", s, true);
        }
        #endregion
        #region Number Converter
        /// <summary>
        /// Paired by index with numerals, from largest to smallest and including the subtractive
        /// pairs. Repeatedly taking the largest value not above the remainder spells a number: 1994
        /// gives M, CM, XC, IV.
        /// </summary>
        public static List<string> romanNumerals = new List<string>
             {
                 "M","CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I"
             };
        public static List<int> numerals = new List<int> { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        #endregion

        #region Master Property
        /// <summary>
        /// Gives typed access to the master page; the cast throws if the page uses a different
        /// master type.
        /// </summary>
        public Default1_custom Master
        {

            get { return (Default1_custom)this.Page.Master; }
        }
        #endregion
    }
}
