/*
 * Runs the admin page for escort vehicles, which gvDept lists with their serial number in column
 * 2. Page_Load applies the role's rights for the "Escort Vehicle" screen to the add, update and
 * delete buttons and, on first load, binds the vehicle list. Selecting a row's radio button loads
 * that vehicle's name into txtVeh; the update and delete handlers then find the checked row again
 * and ask EVRegistration whether an escort registration uses the vehicle. A vehicle in use cannot
 * be deleted, and on update it goes through UpdateVehHist followed by AddVehicle instead of an
 * in-place UpdateVehicle.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupEscortV : System.Web.UI.Page
    {
        #region Events
        /// <summary>
        /// Runs on every request, so the rights check and button visibility are redone before each
        /// click handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights aAdmin = new ARights();
            string RCode = string.Empty;
            string MCode = string.Empty;
            if (Session["RCODE"] == null)
            {
                // Response.Redirect with one argument ends the response, so nothing below runs
                // without a role code.
                Response.Redirect("~/Default.aspx");
            }
            RCode = Session["RCODE"].ToString();

            // The admin-screen row supplies the module code; without one, MCode stays empty for
            // GetScreen.
            ARights a = aAdmin.GetScreen_EMP_Admin(RCode);

            if (a != null)
            {
                MCode = a.MCode;
            }

            ARights o = aAdmin.GetScreen(RCode,MCode, "Escort Vehicle");
            // When no rights row comes back, the buttons keep the visibility the markup gives
            // them.
            if(o!=null)
            {
                //check for view permission
                if (o.Add == "N" && o.Update == "N" && o.Delete == "N" && o.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                //check for add button permission
                if (o.Add == "Y")
                {
                    // Only the exact value Y shows a button; any other value hides it.
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                //check for update button permission
                if (o.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                //check for delete button permission
                if (o.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }


            // The labels and the vehicle grid are filled only on the first load.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                 Vehicle ev = new Vehicle();

                 gvDept.DataSource = ev.GetVehicles();
                 gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                 Vehicle v = new Vehicle();

                 // The trimmed name is checked with ValidateVehicle before adding; a true result
                 // is taken as a duplicate and nothing is saved.
                 if (v.ValidateVehicle(txtVeh.Text.Trim()))
                 {
                     Alert1(Page, "Vehicle name is alredy exists, please enter new one");
                 }
                 else
                 {
                 v.Vehicle_Name = txtVeh.Text.Trim();
                 // A missing or non-numeric EID in the session throws here, and the catch below
                 // writes the message into the response.
                 v.AuditBy = Int64.Parse(Session["EID"].ToString());
                 v.AddVehicle(v);
                 Alert(Page, "New vehicle successfully added");
                 }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Int64 ID = 0;
                    bool blnErrorValue = true;

                    // If several rows were checked, the last one wins; blnErrorValue stays true
                    // when none is checked.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // Column 2 holds the serial number on this grid; a non-numeric cell
                            // throws and is handled by the catch below.
                            ID = Int64.Parse(row.Cells[2].Text);
                            blnErrorValue = false;
                        }
                    }

                    if (!blnErrorValue)
                    {
                        Vehicle v = new Vehicle();
                        EVRegistration evr = new EVRegistration();

                        // The duplicate check goes by name alone, so saving the selected vehicle
                        // under the name it already has is also refused.
                        if (v.ValidateVehicle(txtVeh.Text.Trim()))
                        {
                            Alert1(Page, "Vehicle name is alredy exists, please enter new one");
                        }
                        else if (evr.ValidateEscortReg(ID))
                        {
                            // When a registration uses this vehicle, UpdateVehHist is called for
                            // the old serial number and the new name is then added as a new
                            // vehicle through AddVehicle on the same object, whose SNO is still
                            // set. The cast to int keeps only the low 32 bits of ID in the default
                            // unchecked context.
                            v.SNO = (int)ID;
                            v.AuditBy = Int64.Parse(Session["EID"].ToString());
                            v.UpdateVehHist(v);
                            
                            v.Vehicle_Name = txtVeh.Text.Trim();
                            v.AddVehicle(v);
                            Alert(Page, "Existing vehicle successfully updated");
                        }
                        else
                        {
                            // A vehicle with no registration is renamed in place through
                            // UpdateVehicle.
                            v.SNO = (int)ID;
                            v.Vehicle_Name = txtVeh.Text.Trim();

                            v.AuditBy = Int64.Parse(Session["EID"].ToString());

                            v.UpdateVehicle(v);
                            Alert(Page, "Existing vehicle successfully updated");
                        }
                    }
                    else
                    {
                        Alert1(Page, "Please select the vehicle");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data source across postbacks, so changing page rereads the list
            // and rebinds it at the new index.
            gvDept.PageIndex = e.NewPageIndex;

             Vehicle ev = new Vehicle();

             gvDept.DataSource = ev.GetVehicles();
             gvDept.DataBind();
        }

        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {

            Int64 ID = 0;
            // Clearing every row first keeps at most one radio button checked for the update and
            // delete scans.
            foreach (GridViewRow gvrow in gvDept.Rows)
            {
                ((RadioButton)gvrow.FindControl("rbDept")).Checked = false;
            }

            RadioButton rb = (RadioButton)sender;
            GridViewRow row = (GridViewRow)rb.NamingContainer;
            ((RadioButton)row.FindControl("rbDept")).Checked = true;
            // Reads the serial number from column 2, as the update and delete handlers do.
            ID = Int64.Parse(row.Cells[2].Text);

            Vehicle v = new Vehicle();

            // A null result leaves txtVeh holding whatever text it had before.
            Vehicle ev = v.EditVehicle((int)ID);
            if (ev != null)
            {
                txtVeh.Text = ev.Vehicle_Name;
            }
        }

        /// <summary>
        /// Unlike update, delete has no try block, so a parse or data error here propagates out of
        /// the handler.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Int64 ID = 0;
            bool blnErrorValue = true;

            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                if (rb.Checked)
                {
                    ID = Int64.Parse(row.Cells[2].Text);
                    blnErrorValue = false;
                }
            }

            if (!blnErrorValue)
            {
                Vehicle v = new Vehicle();
                EVRegistration evr = new EVRegistration();

                // A true result means an escort registration uses the vehicle, so deletion is
                // refused with an alert that leaves the page as it is.
                if (evr.ValidateEscortReg(ID))
                {
                    Alert1(Page, "Escort vehicle name is mapped with application, you cannot delete this vehicle");
                }
                else
                {
                v.DeleteVehicle(ID);
                Alert(Page, "Existing vehicle successfully deleted");
                }
            }
            else
            {
                Alert1(Page, "Please select the vehicle");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself drops the form and grid state and runs a fresh first
            // load.
            Response.Redirect("SetupEscortV.aspx");
        }

        /// <summary>
        /// Shows the message and then reloads this page, so the grid is reread; Alert1 shows the
        /// message only. Both register under the key ALPS.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupEscortV.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Casts the master page to Default1_custom so Page_Load can set lbl_User; the cast throws
        /// under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        #endregion
    }
}
