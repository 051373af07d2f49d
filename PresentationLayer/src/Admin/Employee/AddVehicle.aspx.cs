/*
 * Admin page that adds a new vehicle name. Page_Load sends requests without a Designation in
 * session back to the start page, and fills the header labels once. The submit handler checks the
 * trimmed name with ValidateVehicle, then saves it through AddVehicle. Both outcomes are reported
 * by startup-script alerts, and only the success alert moves the browser on to Vehicles.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class AddVehicle : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                // Redirect ends the response here, so the session reads below never run without a
                // Designation.
                this.Response.Redirect("~/Default.aspx");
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
                    Vehicle v = new Vehicle();

                    // A true result is taken to mean the name is already stored, and nothing is
                    // inserted.
                    if (v.ValidateVehicle(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        v.Vehicle_Name = txtVeh.Text.Trim();
                        v.AddVehicle(v);

                        // Success

                        Alert(this.Page, "New vehicle successfully added");


                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including one from the business layer, is written as raw text
                    // into the response rather than shown as an alert.
                    Response.Write(ex.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            
        }

        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');window.location='Vehicles.aspx';";
            // Alert and Alert1 register under the same key ALPS for this page type, so only the
            // first one registered in a request takes effect.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public Default1_custom Master
        {
            // The cast lets the page set lbl_User on its master; a page placed under a different
            // master would throw InvalidCastException here.
            get { return (Default1_custom)base.Master; }
        }
    }
}
