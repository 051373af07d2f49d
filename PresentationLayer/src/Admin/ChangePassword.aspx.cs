/*
 * Lets the signed-in admin change their password. The stored encrypted password, loaded through
 * UserDetails.GetEmpDetails_Admin, is compared with the encrypted forms of the current and new
 * entries. UpdatePassword_Admin is called only when the current entry matches and the new one
 * differs. Because the comparison works on encrypted values, it only works if
 * Utility.GetEncryptedData gives the same output for the same input every time.
 */
using System;

using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin
{
    public partial class ChangePassword : System.Web.UI.Page
    {

        #region "Page events"

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
        }

        #endregion

        #region "Methods"

        protected void btnReg_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // The session value serves as the e-mail ID both for loading the record and for
                // the update.
                string EmailID = Session["AID"].ToString();
                string pwd;
                UserDetails ud = new UserDetails();
                UserDetails det = ud.GetEmpDetails_Admin(EmailID);
                // If no record is found for the ID, the click does nothing and shows no message.
                if (!(det == null))
                {
                    pwd = det.Pwd;
                    if (!(pwd.Equals(Utility.GetEncryptedData(txtCurrent.Text))))
                    {
                        Alert1(Page, "You entered wrong current password, please enter correct current password");
                        return;
                    }
                    else if (pwd.Equals(Utility.GetEncryptedData(txtPass.Text)))
                    {
                        Alert1(Page, "Current password and new password should not be same");
                        return;
                    }
                    else
                    {
                        ud.Email_ID = EmailID;
                        // The saved value comes from txtConfirm, while the sameness check above
                        // used txtPass; the two checks agree only when both fields hold the same
                        // text.
                        ud.Pwd = Utility.GetEncryptedData(txtConfirm.Text);
                    

                        ud.UpdatePassword_Admin(ud);

                        // Alert reloads ChangePassword.aspx after success, while the error paths
                        // use Alert1 and keep the page.
                        Alert(Page, "Password successfully changed");
                    }
                }
            }
        }


        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='ChangePassword.aspx';";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        #endregion

        #region "Properties"

        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }

        #endregion
    }
}
