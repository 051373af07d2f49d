/*
 * Admin form that registers a permit vehicle type. The trimmed name is checked with
 * P_Vehicle.ValidateVehicle. A match only raises an in-page alert. A new name is saved with its
 * registration count through AddVehicle, then the browser is alerted and sent to
 * PermitVehicles.aspx. Any request without an "AID" session value is redirected to the default
 * page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AddPermitVehicle : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Together with the check below, this redirects both postbacks and first loads when
            // "AID" is absent.
            if (this.Page.IsPostBack && Session["AID"] == null)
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
                    P_Vehicle nv = new P_Vehicle();
                    // The name is trimmed before both the check and the save, so " Truck " and
                    // "Truck" are treated as the same text.
                    if (nv.ValidateVehicle(txtVehicle.Text.Trim()))
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        nv.Vehicle_Name = txtVehicle.Text.Trim();
                        // The count is parsed only for new names; a non-integer or out-of-range
                        // value throws here, and the exception message is written out.
                        nv.NO_Registrations = int.Parse(txtNR.Text.Trim());
                        nv.AddVehicle(nv);
                        Alert(this.Page, "New vehicle successfully added");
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
            // Navigation to PermitVehicles.aspx happens after the user dismisses the alert.
            String js = "alert('" + message + "');" +
                     "window.location='PermitVehicles.aspx';";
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
