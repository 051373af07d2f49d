/*
 * Adds a permit vehicle, with its name and registration count, after checking that the trimmed
 * name is not already stored, then returns to PermitVehicles.aspx. P_Vehicle is the same entity
 * whose GetVehicles fills the configuration-type list in AddAxel.
 */
using System;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class AddPermitVehicle : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request. The redirect ends the response before the session values
            // below are read.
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
                    BusinessLayer.BusinessEntities.Admin.P_Vehicle obj = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                    // The duplicate check uses the name only; the registration count plays no part
                    // in it.
                    if (obj.ValidateVehicle(txtVehicle.Text.Trim()))
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        obj.Vehicle_Name = txtVehicle.Text.Trim();
                        // The count is parsed only after the name check passes, so a duplicate
                        // name is reported even when the count is not a number.
                        obj.NO_Registrations = Int32.Parse(txtNR.Text.Trim());
                        obj.AddVehicle(obj);
                        Alert(this.Page, "New vehicle successfully added");
                    }

                }
                catch (Exception ex)
                {
                    // Parse or data-layer failures are written HTML-encoded into the page.
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        #region Specific

        /// <summary>
        /// Shows the message, then navigates to PermitVehicles.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='PermitVehicles.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message only, leaving the user on the form.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        #endregion

        #region Properties

        public PresentationLayer.Default1_custom Master
        {
            get { return (PresentationLayer.Default1_custom)base.Master; }
        }

        #endregion
    }
}
