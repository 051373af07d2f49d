/*
 * Admin form that reads a whole number of days from a text box, stores it through a PermitDays
 * object, then shows a browser alert and sends the browser to Days.aspx. Requests without an "AID"
 * session value are redirected to the default page before any handler runs. A parse or save
 * failure writes the exception message into the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AddDays : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs on every request, postbacks included, so the submit handler is
            // reached only while "AID" is set.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!this.Page.IsPostBack)
            {
                
                if (Session["AID"] == null)
                    Response.Redirect("~/Default.aspx");
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    PermitDays obj = new PermitDays();
                    // int.Parse throws on empty or non-numeric text such as "5d" and on values
                    // outside Int32; either way control goes to the catch below.
                    obj.Valid_Days = int.Parse(txtDays.Text.Trim());
                    obj.AddDays(obj);
                    Alert(this.Page, "Number of days successfully added");
                }
                catch (Exception Ex)
                {
                    Response.Write(Ex.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            
        }
        public void Alert(Page page, string message)
        {
            // The alert is shown first and then the script navigates to Days.aspx, so the user
            // reads the message before the listing loads.
            String js = "alert('" + message + "');" +
                     "window.location='Days.aspx';";
            // The script is registered under the page type and key "ALPS"; a second registration
            // with the same type and key in one request is ignored.
            ScriptManager.RegisterStartupScript(page,
                page.GetType(),
                "ALPS",
                js,
                true);
        }
        /// <summary>
        /// Same as Alert but without navigation, so the browser stays on this form.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            String js = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page,
                page.GetType(),
                "ALPS",
                js,
                true);
        }
        /// <summary>
        /// Typed access to the master page; the cast throws if the page is attached to a master of
        /// another type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
     
    }
}
