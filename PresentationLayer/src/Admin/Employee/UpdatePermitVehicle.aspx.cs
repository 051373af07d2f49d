/*
 * Edits the name of one permit vehicle, chosen by the aID query string, and shows its registration
 * count read-only. The id is decoded on every request, and the first load fills txtVehicle and
 * lblNR from EditVehicle. Submit stops when ValidateVehicle returns true for the trimmed name.
 * Otherwise it saves the name together with the unchanged count and returns to
 * PermitVehicles.aspx.
 */
using System;
using System.Web;
using BusinessLayer.BusinessEntities.Admin;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLayer.Common;


namespace PresentationLayer.Admin.Employee
{
    public partial class UpdatePermitVehicle : System.Web.UI.Page
    {
        private int aID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            
            if (!string.IsNullOrEmpty(Request.QueryString["aID"]))
            {
                aID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["aID"])));
            }
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                P_Vehicle vehicle = new P_Vehicle();
                P_Vehicle obj_vehicle = vehicle.EditVehicle(aID);
                if (obj_vehicle != null)
                {
                    txtVehicle.Text =obj_vehicle.Vehicle_Name;
                    // The count sits in a label, so it survives postbacks in view state and can be
                    // written back unchanged on submit.
                    lblNR.Text = Convert.ToString(obj_vehicle.NO_Registrations);
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            
            if (Page.IsValid)
            {
                try
                {
                    P_Vehicle vehicle = new P_Vehicle();
                    // The check gets the same trimmed string that is saved below.
                    if(vehicle.ValidateVehicle(txtVehicle.Text.Trim()))
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                        return;
                    }
                    vehicle.Vehicle_SNO = aID;
                    vehicle.Vehicle_Name = txtVehicle.Text.Trim();
                    // Parses the count shown in lblNR, so the update resends the stored value,
                    // e.g. 4 stays 4; text that is not an integer throws and ends in the catch
                    // below.
                    vehicle.NO_Registrations = int.Parse(lblNR.Text);
                    vehicle.UpdateVehicle(vehicle);

                    Alert(this.Page, "Vehicle successfully updated");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }



        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" +
                            "window.location='PermitVehicles.aspx';";

            // Alert and Alert1 share this key, so only the first script registered under it in one
            // response runs.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Reloads the page for the same vehicle through a fresh request, dropping any unsaved
        /// edit.
        /// </summary>
        protected void lnkeupv_Click(object sender, EventArgs e)
        {
            
             Response.Redirect("UpdatePermitVehicle.aspx?aID=" + Utility.GetEncryptedData(aID.ToString()));

        }
        /// <summary>
        /// Typed access to the master page, so Page_Load can set its lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }

        }
    }
}
