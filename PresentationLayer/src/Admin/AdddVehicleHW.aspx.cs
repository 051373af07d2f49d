/*
 * Admin form that records a height and width pair for a permit vehicle chosen from a drop-down.
 * The list is filled once from P_Vehicle.GetVehicles on first load. On submit, the selected
 * vehicle number and the two parsed decimals go to P_Vehicle_H_W.ValidateHW. An existing
 * combination only raises an alert. Otherwise AddVehicleHW saves the pair, and the browser is
 * alerted and sent to PermitVehiclesHW.aspx. Requests without an "AID" session value are
 * redirected to the default page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AdddVehicleHW : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            // Filling only on first load means a postback does not rebuild the list, so the user's
            // selection is not reset by a refill.
            if (!this.Page.IsPostBack)
            {
                dynamicVehicles();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    P_Vehicle_H_W obj = new P_Vehicle_H_W();
                    // The placeholder item's value is "", so submitting without choosing a vehicle
                    // makes int.Parse throw, and the exception message is written out.
                    int ct = int.Parse(ddlCargo.SelectedValue);
                    // The boxes are not trimmed, but decimal.Parse's default style accepts leading
                    // and trailing spaces.
                    if (obj.ValidateHW(decimal.Parse(txtVH.Text), decimal.Parse(txtVW.Text), ct))
                    {
                        Alert1(this.Page, "Vehicle height and width is alredy exists, please enter new one");
                    }
                    else
                    {
                        obj.Vehicle_SNO = int.Parse(ddlCargo.SelectedValue);
                        // The height box is stored as H_W_From and the width box as H_W_To.
                        obj.H_W_From = decimal.Parse(txtVH.Text);
                        obj.H_W_To = decimal.Parse(txtVW.Text);
                        obj.AddVehicleHW(obj);
                        Alert(this.Page, "New vehicle height and width successfully added");
                    }
                }
                catch (Exception Ex)
                {
                    Response.Write(Ex.Message);
                }
            }
        }
        public void dynamicVehicles()
        {
            // Clearing first keeps a repeated call from duplicating entries; the placeholder is
            // always item 0.
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new ListItem("Select Cargo Type", ""));
            P_Vehicle obj = new P_Vehicle();
            List<BusinessLayer.BusinessEntities.Admin.P_Vehicle> lstPVehicles = obj.GetVehicles();
            // A null list leaves only the placeholder.
            if (lstPVehicles != null)
                foreach (BusinessLayer.BusinessEntities.Admin.P_Vehicle vehicle in lstPVehicles)
                {
                    // The serial number becomes the item value that btnSubmit_Click parses back;
                    // for example, Vehicle_SNO 7 gives value "7".
                    ddlCargo.Items.Add(new ListItem(vehicle.Vehicle_Name, Convert.ToString(vehicle.Vehicle_SNO)));
                }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            
        }
        public void Alert(Page page, string message)
        {
            String js = "alert('" + message + "');" +
                     "window.location='PermitVehiclesHW.aspx';";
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
