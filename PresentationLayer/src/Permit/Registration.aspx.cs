/*
 * Runs a transporter self-registration page. On the first load it builds a captcha, and for the
 * swahili language value it relabels the form. On a valid postback it checks the email address,
 * fills a registration record, mails an activation link and then stores the record. FillCapctha
 * writes the captcha text into Session["captcha"] and cvCaptcha_ServerValidate reads it, so
 * Page.IsValid in btnReg_Click depends on the value set by the latest load or refresh. The same
 * encrypted Guid goes into the stored activation code and into the emailed link to
 * ConfirmActivate.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.Common;
using BusinessLayer;
using BusinessLayer.BusinessEntities.Transporter;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Data;
using System.Web.Configuration;
using BusinessLayer.BusinessEntities.Admin;


namespace PresentationLayer.Permit
{
    public partial class TransporterRegistration : System.Web.UI.Page
    {
        /// <summary>
        /// Folder that holds ISD.json. It is read when the page object is created, and ToString is
        /// called on it directly, so the FilePath app setting must exist.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// Language chosen through the query string. It is assigned only in the first-load branch
        /// of Page_Load, so on a postback such as the register click the new page object holds the
        /// empty string here.
        /// </summary>
        public String lang = "";

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Captcha and labels are set only on the first request; postbacks rely on the captcha
            // already held in session.
            if (!IsPostBack)
            {
                // Called outside the try block, so a failure in the language handling below still
                // leaves a captcha in session.
                FillCapctha();

                try
                {
                    if (!String.IsNullOrEmpty(Request.QueryString["language"]))
                    {
                        // The query value goes through Utility.DecodeFrom64 and is compared below
                        // with the plain words swahili and english. Any other result leaves the
                        // labels as the markup sets them and both language links visible.
                        lang = Utility.DecodeFrom64(Request.QueryString["language"]);
                        
                    }

                    var reg = new Language_Reg();


                    if (lang == "swahili")
                    {
                        // The link for the language already shown is hidden, so only the other one
                        // can be clicked.
                        lnkSwahili.Visible = false;

                        // Labels are replaced only when ValidateReg succeeds and GetRegDetails
                        // returns a record; otherwise the swahili view keeps the markup text.
                        if (reg.ValidateReg())
                        {
                            var reg_mess = reg.GetRegDetails();

                            if (reg_mess != null)
                            {
                                lblTT.Text = reg_mess.Transporter_Type;
                                lblCompany.Text = reg_mess.Company_Name;
                                lblTIN.Text = reg_mess.TIN;
                                lblCPN.Text = reg_mess.Contact_Person;
                                lblDesig.Text = reg_mess.Title;
                                lblPB.Text = reg_mess.Pobox;
                                lblCity.Text = reg_mess.City;
                                lblCountry.Text = reg_mess.Country;
                                lblPostal.Text = reg_mess.Zip;
                                lblADD2.Text = reg_mess.Address2;
                                lblMobile.Text = reg_mess.Mobile;
                                lblLand.Text = reg_mess.Land;
                                lblEmail.Text = reg_mess.Email_ID;
                                lblCaptcha.Text = reg_mess.Captcha;
                                btnReg.Text = reg_mess.Register;
                                btnCancel.Text = reg_mess.Cancel;
                                lblTrans.Text = reg_mess.Transporter;
                                lblReg.Text = reg_mess.Registration;
                            }

                        }
                    }



                    else if (lang == "english")
                    {
                        lnkEnglish.Visible = false;
                    }
                }

                catch
                {

                }
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the ddlTT control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void ddlTT_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The row is hidden first and shown only for value 1; value 0 or any other value
            // leaves it hidden.
            tr1.Visible = false;

            if (ddlTT.SelectedValue == "1")
            {
                tr1.Visible = true;
            }
            if (ddlTT.SelectedValue == "0")
            {
                tr1.Visible = false;
            }
        }

        /// <summary>
        /// Fills the capctha.
        /// </summary>
        private void FillCapctha()
        {
            try
            {
                // 62 symbols: digits at indexes 0-9, upper case at 10-35, lower case at 36-61.
                string combination = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
                StringBuilder captcha = new StringBuilder();
                using (var randomNumber = new System.Security.Cryptography.RNGCryptoServiceProvider())
                {
                    byte[] buffer = new byte[4];
                    // Six characters, each made from four fresh random bytes read as an unsigned
                    // 32-bit number and reduced modulo 62. For example, a value of 100 gives 100 %
                    // 62 = 38, which is the character c.
                    for (int i = 0; i < 6; i++)
                    {
                        randomNumber.GetBytes(buffer);
                        captcha.Append(combination[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)combination.Length)]);
                    }
                }
                // Session holds the expected answer for cvCaptcha_ServerValidate. Each call
                // replaces it, so only the newest captcha can pass.
                Session["captcha"] = captcha.ToString();
                // The tick count gives each image URL a distinct query string, so the browser
                // requests a new image instead of reusing a cached one.
                imgCaptcha.ImageUrl = "GenerateCaptcha.aspx?" + DateTime.Now.Ticks.ToString();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles the Click event of the imgCaptcha1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void imgCaptcha1_Click(object sender, EventArgs e)
        {
            // Regenerating replaces the session value, so text typed for the previous image no
            // longer validates.
            FillCapctha();
        }

        /// <summary>
        /// Handles the ServerValidate event of the cvCaptcha control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="args">The <see cref="System.Web.UI.WebControls.ServerValidateEventArgs"/> instance containing the event data.</param>
        protected void cvCaptcha_ServerValidate(object source, ServerValidateEventArgs args)
        {
            string expectedCaptcha = Session["captcha"] as string;
            // Fails when the session has no captcha, for instance after the session ends, or when
            // the typed text differs. The comparison is exact and case-sensitive, with no
            // trimming.
            if (expectedCaptcha == null || expectedCaptcha != txtCaptcha.Text)
            {
                args.IsValid = false;
                txtCaptcha.Focus();
            }
            else
                args.IsValid = true;
        }

        /// <summary>
        /// Handles the Click event of the btnCan control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void btnCan_Click(object sender, EventArgs e)
        {
            // Clear Controls ..
            Response.Redirect("Registration.aspx");
        }

        /// <summary>
        /// Handles the Click event of the btnReg control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void btnReg_Click(object sender, EventArgs e)
        {
            // Includes the captcha validator, so nothing below runs after a wrong captcha.
            if (Page.IsValid)
            {
                    try
                    {
                        BusinessLayer.BusinessEntities.Transporter.Registration tp = new BusinessLayer.BusinessEntities.Transporter.Registration();

                        BusinessLayer.BusinessEntities.Admin.S_SMTP m1 = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                        BusinessLayer.BusinessEntities.Admin.EText m2 = new BusinessLayer.BusinessEntities.Admin.EText();

                        BusinessLayer.BusinessEntities.Employee.UserDetails s = new BusinessLayer.BusinessEntities.Employee.UserDetails();


                        // Extra closing text for the mail body, looked up by the key 1; it is
                        // appended only when found.
                        BusinessLayer.BusinessEntities.Admin.SText e_Text = m2.GetEmail("1");

                        // Two separate lookups guard the address: the transporter check here and
                        // IsAuthenticated_Plain below. A match in either stops registration with
                        // the same alert.
                        bool email = tp.ValidateEmail(txtEmail.Text.Trim());




                        // One Guid serves as the activation code. Its encrypted form is stored on
                        // the record as A_Code and embedded in the emailed link, so both must come
                        // from this same key.
                        Guid key = Guid.NewGuid();

                        if (email)
                        {
                            Alert(this.Page, "Email already exists, Please enter new one");
                        }

                        else if(s.IsAuthenticated_Plain(txtEmail.Text.Trim()))
                        {
                            Alert(this.Page, "Email already exists, Please enter new one");
                        }

                        else
                        {
                            tp.Transporter_Type = ddlTT.SelectedValue.ToString();

                            // The company name is taken only for transporter type 1, the same
                            // value that makes ddlTT_SelectedIndexChanged show tr1.
                            if (ddlTT.SelectedValue == "1")
                            {
                                tp.Transporter_Name = txtCompany.Text.Trim();
                            }

                            tp.Trans_Comp_Reg_No = txtTIN.Text.Trim();
                            tp.Address1 = txtADD1.Text.Trim();
                            tp.Address2 = txtADD2.Text.Trim();
                            tp.Pobox = txtPostal.Text.Trim();
                            
                            tp.Contact_Person = txtCPN.Text.Trim();
                            tp.Designation = txtDesig.Text.Trim();
                            tp.Contact_Per_Home = txtWork.Text.Trim();
                            tp.Mobile_Number = txtHome.Text.Trim();
                            tp.Email_ID = txtEmail.Text.Trim();
                            tp.A_Code = Utility.GetEncryptedData(key.ToString());
                            tp.City = txtCity.Text.Trim();

                            // The selected country value is also the name matched against the JSON
                            // entries below.
                            tp.Country = ddlCountry.SelectedValue;

                            // Get ISD Code from Json File with respect to country code..

                            StreamReader r = new StreamReader(f_Path + "/ISD.json", Encoding.UTF8);
                            string jsonString = r.ReadToEnd();
                            JObject json = JObject.Parse(jsonString);

                            string x1 = ddlCountry.SelectedValue;
                            string y1 = "";

                            // An entry's code may be a single string or an array, and for an array
                            // its first element is used. The first entry whose name equals the
                            // selected country supplies the code, and the loop stops there.
                            foreach (JToken x in json["countries"])
                            {
                                string y = (string)x["name"];

                                var CodeTokens = x["code"];
                                string Code = "";

                                if (CodeTokens is JValue)
                                {
                                    Code = (string)CodeTokens;
                                }

                                else if (CodeTokens is JArray)
                                {
                                    Code = (string)((JArray)CodeTokens).First;
                                }

                                if (y.Equals(x1))
                                {
                                    y1 = Code;

                                    // Drops the first character of the code, so a code "+44"
                                    // becomes "44". An empty code would make Substring throw,
                                    // which ends in the catch below.
                                    y1 = y1.Substring(1);

                                    break;
                                }

                            }

                            // y1 starts as the empty string and is never null, so when no country
                            // matches, ISD_Code is set to empty.
                            if (y1 != null)
                            {
                                tp.ISD_Code = y1;
                            }

                            String ToAdress = txtEmail.Text;





                            String mailFrom = "" ;
                          


                            SmtpClient smtpClient = new SmtpClient();
                            int port = 0;

                            MailMessage m = new MailMessage();
                            var subject = "Account Activation";

                            // The contact name is HTML-encoded because the body is sent as HTML.
                            var body = "Hello " + HttpUtility.HtmlEncode(txtCPN.Text.Trim()) + ",";
                            body += "<br /><br />Please click the following link to activate your account";

                            // The link reuses the current absolute URL, with Registration.aspx
                            // replaced by ConfirmActivate.aspx plus the encrypted key. With no
                            // language the link ends in an empty language parameter; otherwise the
                            // encrypted language word is appended.
                            if (String.IsNullOrEmpty(lang))
                            {
                                body += "<br /><a href = '" + HttpUtility.HtmlAttributeEncode(Request.Url.AbsoluteUri.Replace("Registration.aspx", "ConfirmActivate.aspx?ActivationCode=" + Utility.GetEncryptedData(key.ToString()) + "&language=")) + "'>Click here to activate your account.</a>";
                            }

                            else
                            {
                                body += "<br /><a href = '" + HttpUtility.HtmlAttributeEncode(Request.Url.AbsoluteUri.Replace("Registration.aspx", "ConfirmActivate.aspx?ActivationCode=" + Utility.GetEncryptedData(key.ToString()) + "&language=" + Utility.GetEncryptedData(lang))) + "'>Click here to activate your account.</a>";

                            }
                            body += "<br /><br />Thanks,<br />Registry Desk<br />Transport Authority<br />";

                            if (e_Text != null)
                            {
                                body += e_Text.E_Text;
                            }

                            // Stored SMTP settings take precedence. The port must parse as an
                            // integer and SSL_Enable must convert to a boolean, or the exception
                            // ends in the catch below. The stored password goes through
                            // Utility.DecodeFrom64 before use.
                            var z = m1.getSMTPText();

                            if (z != null)
                            {
                                port = System.Int32.Parse(z.SMTP_Port);
                                mailFrom = z.From_Address;
                                m = new MailMessage(mailFrom, ToAdress, subject, body);
                                

                                smtpClient = new SmtpClient(z.SMTP_Address, port);
                                smtpClient.UseDefaultCredentials = false;
                                smtpClient.EnableSsl=Convert.ToBoolean(z.SSL_Enable);
                                smtpClient.Credentials = new System.Net.NetworkCredential(z.SMTP_UName, Utility.DecodeFrom64(z.SMTP_Password));

                            }

                            else
                            {

                                // Without stored settings, mail goes through the server named in
                                // the SmtpServer app setting on port 587, using the sender and
                                // credentials written here.
                                mailFrom = "registrations@mailer.example";
                                m = new MailMessage(mailFrom, ToAdress, subject, body);

                                smtpClient = new SmtpClient(WebConfigurationManager.AppSettings["SmtpServer"], 587);
                                smtpClient.UseDefaultCredentials = false;
                                smtpClient.Credentials = new System.Net.NetworkCredential("registrations@mailer.example", "SMTP_PASSWORD_PLACEHOLDER");

                            }

                    m.IsBodyHtml = true;
                            // Sending comes before AddUser, so if delivery throws, no record is
                            // saved and the user sees the catch alert; the record is saved only
                            // after a successful send.
                            smtpClient.Send(m);

                            tp.AddUser(tp);
                            // Sends the browser to the activation page once the record is stored.
                            Response.Redirect("ConfirmActivate.aspx");
                        }
                }
                catch (Exception ex)
                {
                    // Any exception from the lookups, file read, mail or save lands here and shows
                    // the same mail-server message.
                    Alert1(this.Page, "Ooops, Sorry Currently our email server is unreachable, tyr again after 30 minutes..");
                }
            }
        }

        /// <summary>
        /// Shows a browser alert after the page loads by registering a startup script, with the
        /// message placed inside single quotes in the script.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {

            String script = "alert('" + message + "');";
            // Alert and Alert1 register under the same type and key, and ScriptManager emits only
            // the first script registered with a given type and key in a request.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }


        /// <summary>
        /// Same script and registration as Alert, so the two are interchangeable.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Handles the Click event of the lnkEnglish control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            // Reloads the page with the language word passed through Utility.GetEncryptedData;
            // Page_Load reads it on that new first load.
            Response.Redirect("Registration.aspx?language=" + Utility.GetEncryptedData("english"));
        }

        /// <summary>
        /// Handles the Click event of the lnkSwahili control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            // Same reload as lnkEnglish_Click, with the word swahili.
            Response.Redirect("Registration.aspx?language=" + Utility.GetEncryptedData("swahili"));
        }

        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page uses a
        /// different master.
        /// </summary>
        public Default1_Plain Master
        {
            get { return (Default1_Plain)base.Master; }
        }
    }
}
