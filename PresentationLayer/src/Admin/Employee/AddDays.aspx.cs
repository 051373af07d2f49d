/*
 * Stores a permit validity period in days from a single number field and returns to Days.aspx on
 * success; no duplicate check is made before saving.
 */
using System;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class AddDays : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request. Response.Redirect ends the response, so the session reads
            // below never run without a Designation.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.PermitDays obj = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                    // Int32.Parse throws on text that is not a whole number in range, and the
                    // catch below writes that message out.
                    obj.Valid_Days = Int32.Parse(txtDays.Text.Trim());
                    obj.AddDays(obj);
                    Alert(this.Page, "Number of days successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        #region Specific

        /// <summary>
        /// Shows the message, then navigates to Days.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Days.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message without navigating. It shares the "ALPS" key with Alert, so only one
        /// of them registers per request.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Typed access to the master page, used to set lbl_User.
        /// </summary>
        public PresentationLayer.Default1_custom Master
        {
            get { return (PresentationLayer.Default1_custom)base.Master; }
        }

        #endregion
    }
}
