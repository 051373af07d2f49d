/*
 * Adds a department after checking that its trimmed name is not already stored, then returns to
 * Departments.aspx.
 */
using System;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class AddDept : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session check runs only on the first request; postbacks skip it.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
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
                    BusinessLayer.BusinessEntities.Admin.Department obj = new BusinessLayer.BusinessEntities.Admin.Department();
                    // The name is trimmed both for the lookup and for the save, so " Sales " and
                    // "Sales" are checked and stored as the same value.
                    if (obj.ValidateDept(txtDept.Text.Trim()))
                    {
                        // On a duplicate, the message is shown without navigating, so the user can
                        // change the name.
                        Alert1(this.Page, "Department name is alredy exists, please enter new one");
                    }
                    else
                    {
                        obj.Department_Name = txtDept.Text.Trim();
                        obj.AddDept(obj);
                        Alert(this.Page, "New department successfully added");
                    }

                }
                catch (Exception ex)
                {
                    // Failures from the lookup or the insert are written HTML-encoded into the
                    // page.
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        #region Specific

        /// <summary>
        /// Shows the message, then navigates to Departments.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Departments.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message only; it shares the "ALPS" key with Alert.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts base.Master so lbl_User can be set; it throws if the master page is another type.
        /// </summary>
        public PresentationLayer.Default1_custom Master
        {
            get { return (PresentationLayer.Default1_custom)base.Master; }
        }

        #endregion
    }
}
