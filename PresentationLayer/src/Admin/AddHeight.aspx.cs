/*
 * Admin form that adds a height value. The text box is parsed as a decimal and passed to
 * Zallalin_Height.ValidateHeight. A true result only shows an alert and keeps the form. Otherwise
 * the value is saved with AddHeight and the browser is sent to Heights.aspx. Requests without an
 * "AID" session value are redirected to the default page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AddHeight : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Covers first loads and any request missing "AID", so postbacks without a session are
            // redirected too.
            if (!this.Page.IsPostBack || Session["AID"] == null)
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
                    Zallalin_Height obj = new Zallalin_Height();
                    // A true result is treated as "already stored". The same text is parsed again
                    // for the save, so a value accepted here also parses there.
                    if (obj.ValidateHeight(decimal.Parse(txtHeight.Text.Trim())))
                    {
                        // Alert1 keeps the user on the form to enter another height.
                        Alert1(this.Page, "Height is alredy exists, please enter new one");
                    }
                    else
                    {
                        // decimal.Parse uses the server's current culture for the decimal
                        // separator, so input must match it.
                        obj.Height = decimal.Parse(txtHeight.Text.Trim());
                        obj.AddHeight(obj);
                        Alert(this.Page, "Height successfully added");
                    }
                    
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
            // After the alert, the script moves to Heights.aspx.
            String js = "alert('" + message + "');" +
                     "window.location='Heights.aspx';";
            ScriptManager.RegisterStartupScript(page,
                page.GetType(),
                "ALPS",
                js,
                true);
        }
        public void Alert1(Page page, string message)
        {
            String js = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page,
                page.GetType(),
                "ALPS",
                js,
                true);
        }
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
      
    }
}
