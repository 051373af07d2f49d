/*
 * Admin form that adds a vehicle name. The trimmed name is checked with Vehicle.ValidateVehicle. A
 * match shows an alert and keeps the form. Otherwise the name is saved with AddVehicle, and the
 * browser is alerted and sent to Vehicles.aspx. Requests without an "AID" session value are
 * redirected to the default page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AddVehicle : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The only guard on this page; because it runs on every request, postbacks are
            // redirected as well when the session lapses.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    Vehicle ve = new Vehicle();
                    // A true result means the name already exists and nothing is saved.
                    if (ve.ValidateVehicle(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        ve.Vehicle_Name = txtVeh.Text.Trim();
                        // The entity passes itself to AddVehicle, with only Vehicle_Name set here.
                        ve.AddVehicle(ve);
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
            // Redirecting from the script rather than the server lets the success alert show
            // before Vehicles.aspx loads.
            String js = "alert('" + message + "');" +
                     "window.location='Vehicles.aspx';";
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
