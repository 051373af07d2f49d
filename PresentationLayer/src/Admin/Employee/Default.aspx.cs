/*
 * Handles the employee sign-in form. On a valid submit it checks the email first, then the
 * password, and on success stores the employee's id, full name and designation in session before
 * sending the user to Dashboard.aspx. A failed check shows a browser alert and leaves the user on
 * the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Admin.Exceptions;
using BusinessLayer.Common;
using BusinessLayer.Common.Exceptions;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Exceptions;


namespace PresentationLayer.Admin.Employee
{
    public partial class Default : System.Web.UI.Page
    {
        #region Protected Controls
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void lnkBtnForget_Click(object sender, EventArgs e)
        {
        }
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            UserDetails up = new UserDetails();
            // IsValid is false when any validator on the page failed, and in that case the handler
            // does nothing.
            if (Page.IsValid)
            {
                if (up.IsAuthenticated(txtEmail.Text))
                {
                    // The typed password goes through Utility.GetEncryptedData before the
                    // comparison, so it is matched against a stored value kept in that same form.
                    if (up.ValidateCredentials(txtEmail.Text, Utility.GetEncryptedData(txtPwd.Text)))
                    {



                        UserDetails upd = up.GetLoginUserDetails(txtEmail.Text);
                        // Inbox and Logout read these three session keys. Inbox sends any request
                        // without Designation back to the start page.
                        Session["EID"] = upd.Emp_Details_ID;
                        Session["EFullName"] = upd.Full_Name;
                        Session["Designation"] = upd.Designation;
                        Response.Redirect("Dashboard.aspx");

                    }
                    else
                    {
                        // Both failure branches use the key "alertmessage", but only one of them
                        // runs per click.
                        ScriptManager.RegisterStartupScript(this, GetType(), "alertmessage", "javascript:alert('Please enter correct password')", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertmessage", "javascript:alert('Please register before login')", true);
                }
            }
        }

        #endregion
        
    }
}
