/*
 * Maintains vehicle type names through the V_Types business object. The records are listed in a
 * grid with a radio button per row. Checking a radio puts that vehicle's name in the text box.
 * Update and Delete identify the target by scanning the posted radio states for the checked row
 * and reading its ID cell. Successful changes show a message and reload the page. Refusals only
 * show a message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupVTypes : System.Web.UI.Page
    {
        /// <summary>
        /// The page is created anew on every request, and this instance with it. The update handler
        /// fills its Vehicle_SNO and Vehicle_Name before saving.
        /// </summary>
        V_Types dep = new V_Types();
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request with no "AID" in session is redirected, and Response.Redirect stops the
            // rest of the request from running.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                // The grid is filled only on the first request. Postbacks restore rows and radio
                // states from view state, and the buttons look for the selection there.
                gvDept.DataSource = dep.GetVehicles();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    V_Types dep = new V_Types();
                    // A true result from ValidateVehicle is treated as an existing name, and the
                    // add is refused.
                    if (dep.ValidateVehicle(txtVeh.Text.Trim()))
                    {
                        this.Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        dep.Vehicle_Name = txtVeh.Text.Trim();
                        // A new vehicle type always starts with a registration count of 0.
                        dep.NO_Registrations =0;
                        dep.AddVehicle(dep);
                        this.Alert(this.Page, "New vehicle name successfully added");
                    }
                }
                catch (Exception ex)
                { Response.Write(ex.Message); }
            }
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long i = 0;
                    bool sel = true;
                    // The last checked row in the scan gives the ID, read from cell index 2. sel
                    // stays true when no radio is checked, which leads to the "select" prompt.
                    foreach (GridViewRow gr in gvDept.Rows)
                    {
                        RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                        if (rw.Checked == true)
                        {
                            i = long.Parse(gr.Cells[2].Text);
                            sel = false;
                        }
                    }
                    if (sel == false)
                    {
                        if (dep.ValidateVehicle(txtVeh.Text.Trim()))
                        {
                            this.Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                        }
                        else
                        {
                            dep.Vehicle_SNO = i;
                            dep.Vehicle_Name = txtVeh.Text.Trim();
                            dep.UpdateVehicle(dep);
                            this.Alert(this.Page, "Existing vehicle name successfully updated");
                        }

                    }
                    else { this.Alert1(this.Page, "Please select the vehicle name"); }
                }
                catch (Exception ex)
                { Response.Write(ex.Message); }

            }
        }

        /// <summary>
        /// Setting PageIndex alone does not reload the rows. The list is fetched and bound again so
        /// the requested page shows.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            V_Types dep = new V_Types();
            gvDept.DataSource = dep.GetVehicles();
            gvDept.DataBind();
        }

        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long i = 0;

            // Radios in different rows do not share a group, because each row is its own naming
            // container. Unchecking all of them and then checking the sender's row gives one
            // selection.
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                rw.Checked = false;
            }

            RadioButton rd = (RadioButton)sender;

            GridViewRow grd = (GridViewRow)rd.NamingContainer;
            RadioButton rw1 = (RadioButton)grd.FindControl("rbDept");
            rw1.Checked = true;
            i = long.Parse(grd.Cells[2].Text);

            // EditVehicle takes the long ID as is. A null result leaves the text box unchanged.
            V_Types emp = dep.EditVehicle(i);

            if (emp != null)
            {
                txtVeh.Text = emp.Vehicle_Name;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long i = 0;
            bool sel = true;
            // This scan is the same as in btnUpdate_Click but has no try block, so a non-numeric
            // ID cell throws out of the handler.
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                if (rw.Checked == true)
                {
                    i = long.Parse(gr.Cells[2].Text);
                    sel = false;
                }
            }
            if (sel == false)
            {
                dep.DeleteVehicle(i);
                this.Alert(this.Page, "Existing vehicle name successfully deleted");
            }
            else { this.Alert1(this.Page, "Please select the vehicle"); }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupVTypes.aspx");
        }

        public void Alert(Page page, string message)
        {
            // Navigating back to SetupVTypes.aspx after the alert makes the next load a first
            // request, which rebinds the grid and empties the box.
            string script = "alert('" + message + "');window.location='SetupVTypes.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Exposes the master page as Default1_admin. The cast fails with an exception under any
        /// other master.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

    }
}
