/*
 * Mails a forgotten password to the address typed in txtEmail once the page validators pass. The
 * address is checked against transporter registrations and then against employee users, and a
 * transporter match wins when both exist. For the matched account, the stored password goes
 * through DecodeFrom64 and is appended to the text of mail template 2. The message is sent through
 * the SMTP settings that getSMTPText returns or, when there are none, through the SmtpServer app
 * setting on port 587. An address found in neither list gets an alert and the user stays on the
 * page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;

namespace PresentationLayer.Permit
{
    public partial class ForgotPassword : System.Web.UI.Page
    {


        /// <summary>
        /// Both branches are empty; all the work happens in btnReg_Click.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {

            }
            else
            {

            }
        }
        public new Default1_Plain Master
        {
            get { return ((Default1_Plain)base.Master); }
        }
        protected void btnReg_Click(object sender, EventArgs e)
        {
            // IsValid reflects rfvEmail and revEmail, so a blank or malformed address never
            // reaches the lookups.
            if (this.Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Transporter.Registration empUsername = new BusinessLayer.BusinessEntities.Transporter.Registration();
                    BusinessLayer.BusinessEntities.Admin.S_SMTP obj = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                    BusinessLayer.BusinessEntities.Employee.UserDetails empUsername1 = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    bool exist = empUsername.IsAuthenticated(txtEmail.Text.Trim());
                    bool exist1 = empUsername1.IsAuthenticated(txtEmail.Text.Trim());
                    BusinessLayer.BusinessEntities.Admin.EText etxt = new BusinessLayer.BusinessEntities.Admin.EText();
                    // Template 2 is fetched once, before the branch. When it is missing, the body
                    // holds only the password line.
                    BusinessLayer.BusinessEntities.Admin.SText st = etxt.GetEmail("2");
                    if (exist)
                    {
                        BusinessLayer.BusinessEntities.Transporter.Registration getUDetails = empUsername.GetLoginUserDetails(txtEmail.Text.Trim());
                        // A match from IsAuthenticated whose details come back null ends the click
                        // with no message and no redirect.
                        if (getUDetails != null)
                        {
                            try
                            {
                                BusinessLayer.BusinessEntities.Admin.S_SMTP objNName = obj.getSMTPText();
                                string from = "";
                                System.Net.Mail.SmtpClient net = new System.Net.Mail.SmtpClient();
                                int port = 0;
                                System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();
                                // The stored Pwd goes through DecodeFrom64, so the mail carries
                                // the readable password.
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(getUDetails.Pwd);
                                string toemail = txtEmail.Text.Trim();
                                string bodyText=string.Empty;
                                if(st!=null)
                                {
                                    bodyText = st.E_Text;
                                }
                                string subject = "EPermit Password Recovery";
                                bodyText = bodyText + "<br /><br />Your Password: " + pwd + "<br /><br />";
                                if (objNName != null)
                                {
                                    // The port and the SSL flag are stored as text. int.Parse and
                                    // Convert.ToBoolean throw on values such as 25a or yes, and
                                    // that failure lands in the catch below.
                                    port = int.Parse(objNName.SMTP_Port);
                                    from = objNName.From_Address;
                                    msg = new System.Net.Mail.MailMessage(from, toemail, subject, bodyText);
                                    net = new System.Net.Mail.SmtpClient(objNName.SMTP_Address, port);
                                    net.UseDefaultCredentials = false;
                                    net.EnableSsl = Convert.ToBoolean(objNName.SSL_Enable);
                                    // The SMTP password is kept encoded in the settings record and
                                    // goes through DecodeFrom64 only when the credentials are
                                    // built.
                                    net.Credentials = new System.Net.NetworkCredential(objNName.SMTP_UName, BusinessLayer.Common.Utility.DecodeFrom64(objNName.SMTP_Password));
                                }
                                else
                                {
                                    from = "no-reply@mailer.example";
                                    msg = new System.Net.Mail.MailMessage(from, toemail, subject, bodyText);
                                    // Without a settings record, the host comes from the
                                    // SmtpServer app setting, the port is fixed at 587 and
                                    // EnableSsl keeps its default.
                                    net = new System.Net.Mail.SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                                    net.UseDefaultCredentials = false;
                                    net.Credentials = new System.Net.NetworkCredential("no-reply@mailer.example", "SMTP_PASSWORD");
                                }

                                // The body is built with br tags, so it has to be sent as HTML.
                                msg.IsBodyHtml = true;

                                net.Send(msg);
                                Response.Redirect("PasswordSent.aspx");
                            }
                            catch
                            {
                                // A failed send leads to the same PasswordSent page as a
                                // successful one.
                                Response.Redirect("PasswordSent.aspx");
                            }
                        }
                    }
                    else if (exist1)
                    {
                        // Follows the same flow as the transporter branch, but the password comes
                        // from the employee record.
                        BusinessLayer.BusinessEntities.Employee.UserDetails getUDetails1 = empUsername1.GetLoginUserDetails(txtEmail.Text.Trim());
                        if (getUDetails1 != null)
                        {
                            try
                            {
                                BusinessLayer.BusinessEntities.Admin.S_SMTP objNName = obj.getSMTPText();
                                string from = "";
                                System.Net.Mail.SmtpClient net = new System.Net.Mail.SmtpClient();
                                int port = 0;
                                System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(getUDetails1.Pwd);
                                string toemail = txtEmail.Text.Trim();
                                string bodyText=string.Empty;
                                if(st!=null)
                                {
                                    bodyText = st.E_Text;
                                }
                                string subject = "EPermit Password Recovery";
                                bodyText = bodyText+ "<br /><br />Your Password: " + pwd + "<br /><br />";
                                if (objNName != null)
                                {
                                    port = int.Parse(objNName.SMTP_Port);
                                    from = objNName.From_Address;
                                    msg = new System.Net.Mail.MailMessage(from, toemail, subject, bodyText);
                                    net = new System.Net.Mail.SmtpClient(objNName.SMTP_Address, port);
                                    net.UseDefaultCredentials = false;
                                    net.EnableSsl = Convert.ToBoolean(objNName.SSL_Enable);
                                    net.Credentials = new System.Net.NetworkCredential(objNName.SMTP_UName, BusinessLayer.Common.Utility.DecodeFrom64(objNName.SMTP_Password));
                                }
                                else
                                {
                                    from = "no-reply@mailer.example";
                                    msg = new System.Net.Mail.MailMessage(from, toemail, subject, bodyText);
                                    net = new System.Net.Mail.SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                                    net.UseDefaultCredentials = false;
                                    net.Credentials = new System.Net.NetworkCredential("no-reply@mailer.example", "SMTP_PASSWORD");
                                }

                                msg.IsBodyHtml = true;

                                net.Send(msg);
                                Response.Redirect("PasswordSent.aspx");
                            }
                            catch
                            {
                                Response.Redirect("PasswordSent.aspx");
                            }
                        }
                    }

                    else
                    {
                        Alert(this.Page, "Email is not in our records, Please enter correct Email");

                    }

                }
                catch (Exception ex)
                {
                    // Failures outside the mail blocks, such as in the lookups or in fetching the
                    // template, are written into the response as the exception message.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Registers the alert through ScriptManager so that it also runs after a partial postback
        /// inside upRegistration.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

    }
}
