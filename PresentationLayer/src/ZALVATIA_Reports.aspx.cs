/*
 * Gates access to the reports area by checking a user ID and password against the ReportsUserID
 * and ReportsPassword app settings. On the first load the values come from the query string, and
 * on postback they come from the login form. Both paths pass the input through DecodeFrom64 before
 * comparing. On a match they set the EPSMIS session entry and redirect to the report options page,
 * and otherwise they register a browser alert that says which check failed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer
{
    public partial class ZALVATIA_Reports : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query-string login runs only on the first request, so a button postback is
            // handled by btnLogin_Click alone.
            if (!IsPostBack)
            {
                string Enc_UserID = "", Enc_Password = "";
                if (!string.IsNullOrEmpty(Request.QueryString["userid"]))
                {
                    Enc_UserID = BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["userid"]);                    
                }
                if (!string.IsNullOrEmpty(Request.QueryString["password"]))
                {
                    Enc_Password = BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["password"]);
                }   
                // Both decoded values must be non-empty; if either is missing, the form is shown
                // with no alert.
                if (!string.IsNullOrEmpty(Enc_UserID) && !string.IsNullOrEmpty(Enc_Password))
                {
                    if (Enc_UserID == System.Web.Configuration.WebConfigurationManager.AppSettings["ReportsUserID"])
                    {
                        if (Enc_Password == System.Web.Configuration.WebConfigurationManager.AppSettings["ReportsPassword"])
                        {
                            Session["EPSMIS"] = txtEmail.Text;
                            // Response.Redirect(string) ends the current response, so on success
                            // nothing after this line runs.
                            Response.Redirect("RALRERIA/OptReports.aspx");
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "alertmessage", "javascript:alert('Please enter correct password')", true);
                        }
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "alertmessage", "javascript:alert('Please enter valid user ID')", true);
                    }
                }             
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            // If any validator on the page fails, no credentials are compared and no alert is
            // registered.
            if (Page.IsValid)
            {                
                // The user ID is trimmed before decoding but the password is not, so spaces around
                // the password change the comparison.
                if (BusinessLayer.Common.Utility.DecodeFrom64(txtEmail.Text.Trim()) == System.Web.Configuration.WebConfigurationManager.AppSettings["ReportsUserID"])
                {
                    if (BusinessLayer.Common.Utility.DecodeFrom64(txtPwd.Text) == System.Web.Configuration.WebConfigurationManager.AppSettings["ReportsPassword"])
                    {
                        // Stores the entered text as typed, not its decoded value.
                        Session["EPSMIS"] = txtEmail.Text;
                        Response.Redirect("RALRERIA/OptReports.aspx");
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "alertmessage", "javascript:alert('Please enter correct password')", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertmessage", "javascript:alert('Please enter valid user ID')", true);
                }
            }
        }

        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            // ScriptManager keeps only the first script registered under a given type and key in a
            // request, so with the fixed key "MyApplication" later calls in the same request are
            // ignored.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        public Default1_Plain Master
        {
            get
            {
                // The cast throws InvalidCastException if the page's master is another type, and a
                // null master yields null.
                return (Default1_Plain)base.Master;
            }
        }
    }
}
