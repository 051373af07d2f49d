/*
 * Admin page that records a height and width pair for a chosen vehicle. On first load it checks
 * the session, fills the header labels and fills ddlCargo from P_Vehicle.GetVehicles. On submit it
 * parses the selected vehicle number and both decimal boxes, and asks ValidateHW whether that
 * combination already exists. If it does not, AddVehicleHW saves it. A successful save alerts and
 * then moves the browser to PermitVehiclesHW.aspx.
 */
using System;
using System.Collections.Generic;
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
    public partial class AdddVehicleHW : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                this.Response.Redirect("~/Default.aspx");
            }

            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                // Filled only on the first request; on postbacks the dropdown keeps its items and
                // selection from view state.
                dynamicVehicles();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    P_Vehicle_H_W v = new P_Vehicle_H_W();

                    // The placeholder item has an empty value, so if it is submitted int.Parse
                    // throws FormatException and the catch below prints the message.
                    int VS_ID = int.Parse(ddlCargo.SelectedValue);

                    // decimal.Parse uses the server's current culture, so the decimal separator it
                    // accepts follows that culture; text it cannot read throws into the catch.
                    if (v.ValidateHW(decimal.Parse(txtVH.Text), decimal.Parse(txtVW.Text), VS_ID))
                    {
                        Alert1(this.Page, "Vehicle height and width is alredy exists, please enter new one");
                    }
                    else
                    {
                        v.Vehicle_SNO = int.Parse(ddlCargo.SelectedValue);
                        // The height box is stored as H_W_From and the width box as H_W_To.
                        v.H_W_From = decimal.Parse(txtVH.Text);
                        v.H_W_To = decimal.Parse(txtVW.Text);
                        v.AddVehicleHW(v);

                        // Success

                        Alert(this.Page, "New vehicle height and width successfully added");


                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        //Get Vehicles

        public void dynamicVehicles()
        {
            // Clearing first keeps a repeated call from stacking a second copy of every item.
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new ListItem("Select Cargo Type", ""));
            P_Vehicle p = new P_Vehicle();

            List<P_Vehicle> listVehIndent = new List<P_Vehicle>();
            listVehIndent = p.GetVehicles();

            // A null list leaves only the placeholder in the dropdown.
            if (listVehIndent != null)
            {
                foreach (P_Vehicle pv in listVehIndent)
                {
                    // Each item shows the vehicle name and carries its Vehicle_SNO as text, which
                    // btnSubmit_Click parses back to an int.
                    ddlCargo.Items.Add(new ListItem(pv.Vehicle_Name, Convert.ToString(pv.Vehicle_SNO)));

                }
            }
        }



        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');window.location='PermitVehiclesHW.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }


        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
