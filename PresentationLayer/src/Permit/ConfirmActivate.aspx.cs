/*
 * Activates a transporter account from the code in the activation link, and only on the first,
 * non-postback request. The code is looked up through Registration.GetActivation. A match has its
 * password reset and is saved with UpdateActiveT, and then a startup alert tells the user what to
 * do next. A missing or unknown code does nothing and shows no message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class ConfirmActivate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {

            }
            else
            {
                // The link of the activation mail (Registration.aspx) comes back here with the code it stored as
                // A_Code; the account is activated as the administrator's ActEmail activates one.
                if (!String.IsNullOrEmpty(Request.QueryString["ActivationCode"]))
                {
                    BusinessLayer.BusinessEntities.Transporter.Registration reg = new BusinessLayer.BusinessEntities.Transporter.Registration();
                    BusinessLayer.BusinessEntities.Transporter.Registration account = reg.GetActivation(Request.QueryString["ActivationCode"]);
                    if (account != null)
                    {
                        // The password is set to the encrypted form of a fixed value before
                        // UpdateActiveT saves the record. The alert below sends the user to Forgot
                        // password to receive it by mail.
                        account.Pwd = BusinessLayer.Common.Utility.GetEncryptedData("12345678");
                        account.UpdateActiveT(account);
                        string script = "alert('Your account has been activated. Use Forgot password to get your password by e-mail, then sign in.');";
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "MyApplication", script, true);
                    }
                }
            }
        }
        public new Default1_Plain Master
        {
            get { return ((Default1_Plain)base.Master); }
        }

    }
}
