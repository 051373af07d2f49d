/*
 * Lets an administrator list, add, edit and delete permit vehicle records, each with a name and a
 * registration count, gated by the role's rights for the "Permit Vehicle" screen. Page_Load runs
 * on every request and sets the three rights flags before any button handler runs, and each
 * handler returns at once when its flag is false. A grid row's radio button picks a record:
 * rbDept_CheckedChanged copies it into the text boxes, and Update and Delete read the serial
 * number from the checked row's third cell. Successful actions call Alert, which reloads the page
 * so the grid is bound again from GetVehicles.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public class SetupPermitV : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected TextBox txtVehicle;
        protected RequiredFieldValidator rfvVehicle;
        protected RegularExpressionValidator revnum;
        protected TextBox txtNR;
        protected RequiredFieldValidator rfvNR;
        protected RegularExpressionValidator revNR;
        protected Button btnSubmit;
        protected Button btnUpdate;
        protected Button btnDelete;
        protected Button btnCancel;
        protected GridView gvDept;

        /// <summary>
        /// Rights flags are plain instance fields, so they start false on every request and are set
        /// only in Page_Load; when GetScreen returns null they stay false and every action handler
        /// exits without doing anything.
        /// </summary>
        private bool _bAdd = false;
        private bool _bUpdate = false;
        private bool _bDelete = false;

        #region Page Load

        protected void Page_Load(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.ARights oArights = new BusinessLayer.BusinessEntities.Admin.ARights();
            string sRCode = string.Empty;
            string sMId = string.Empty;
            // RCODE in session holds the role code used for every rights lookup below; without it
            // the request is sent to the site's default page.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            sRCode = Session["RCODE"].ToString();
            // The MCode of the role's employee-admin entry becomes the menu id passed to
            // GetScreen; if no entry is found, sMId stays empty.
            BusinessLayer.BusinessEntities.Admin.ARights oArights_MID = oArights.GetScreen_EMP_Admin(sRCode);
            if (oArights_MID != null)
            {
                sMId = oArights_MID.MCode;
            }
            BusinessLayer.BusinessEntities.Admin.ARights oArights_Screen = oArights.GetScreen(sRCode, sMId, "Permit Vehicle");
            if (oArights_Screen != null)
            {
                _bAdd = oArights_Screen.Add == "Y";
                _bUpdate = oArights_Screen.Update == "Y";
                _bDelete = oArights_Screen.Delete == "Y";
                // The redirect happens only when all four rights are exactly "N"; for example Add,
                // Update and Delete "N" with View "Y" keeps the user here with all three action
                // buttons hidden.
                if (oArights_Screen.Add == "N" && oArights_Screen.Update == "N" && oArights_Screen.Delete == "N" && oArights_Screen.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // Button visibility mirrors the flags, and the click handlers test the flags
                // again, so a postback from a hidden button still does nothing.
                if (oArights_Screen.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                if (oArights_Screen.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                if (oArights_Screen.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }
            // The label, user name and grid are filled only on first load; on postbacks the grid's
            // rows come back from view state, which is what lets the handlers below find the
            // checked radio button.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVeh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                gvDept.DataSource = oPVeh.GetVehicles();
                gvDept.DataBind();
            }
        }

        #endregion


        /// <summary>
        /// Adds a vehicle once the page validators pass, refusing any name for which
        /// ValidateVehicle returns true.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (!_bAdd)
            {
                return;
            }
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVeh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                    if (oPVeh.ValidateVehicle(txtVehicle.Text.Trim()) == true)
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        oPVeh.Vehicle_Name = txtVehicle.Text.Trim();
                        // Convert.ToInt32 throws on non-numeric or out-of-range text; that
                        // exception, like any other in this block, is caught below and its message
                        // written into the response.
                        oPVeh.NO_Registrations = Convert.ToInt32(txtNR.Text.Trim());
                        // AuditBy is parsed from the employee id in session, so Session["EID"]
                        // must hold a number string.
                        oPVeh.AuditBy = long.Parse(Session["EID"].ToString());
                        oPVeh.AddVehicle(oPVeh);
                        Alert(this.Page, "New vehicle successfully added");
                    }
                }
                catch (Exception Ex)
                {
                    Response.Write(Ex.Message);
                }
            }
        }
        /// <summary>
        /// Updates the vehicle whose row radio button is checked, applying the same duplicate-name
        /// rule as adding, except when the record keeps its own name.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (!_bUpdate)
            {
                return;
            }
            if (Page.IsValid)
            {
                try
                {

                    Int64 _SNo = 0;
                    bool _Result = true;
                    // The serial number comes from cell index 2 of the checked row; if several
                    // rows are checked the last one wins, and if none is, _Result stays true and
                    // the user is asked to select one.
                    foreach (GridViewRow gvr in gvDept.Rows)
                    {
                        RadioButton rdBtn = (RadioButton)gvr.FindControl("rbDept");
                        if (rdBtn.Checked == true)
                        {
                            _SNo = Convert.ToInt64(gvr.Cells[2].Text);
                            _Result = false;
                        }
                    }

                    if (_Result == true)
                    {
                        Alert1(this.Page, "Please select the vehicle");
                    }
                    else
                    {

                        BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVeh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                        BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVehCur = oPVeh.EditVehicle((int)_SNo);
                        // Compares the stored and typed names after trimming and ignoring case, so
                        // keeping "Truck" as "truck " skips the duplicate check that would
                        // otherwise match the record itself.
                        bool bSameName = oPVehCur != null && string.Equals((oPVehCur.Vehicle_Name ?? string.Empty).Trim(), txtVehicle.Text.Trim(), StringComparison.OrdinalIgnoreCase);

                        if (!bSameName && oPVeh.ValidateVehicle(txtVehicle.Text.Trim()) == true)
                        {
                            Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                        }
                        else
                        {


                            BusinessLayer.BusinessEntities.Transporter.VehicleRegistration oVehReg = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();
                            // When ValidatePermitReg returns true for this vehicle, the current
                            // record goes through UpdateVehHist and the new name and count are
                            // saved as a new record with AddVehicle, rather than being edited in
                            // place.
                            if (oVehReg.ValidatePermitReg(_SNo) == true)
                            {
                                oPVeh.Vehicle_SNO = (int)_SNo;
                                oPVeh.AuditBy = long.Parse(Session["EID"].ToString());
                                oPVeh.UpdateVehHist(oPVeh);
                                oPVeh.Vehicle_Name = txtVehicle.Text.Trim();
                                oPVeh.NO_Registrations = Convert.ToInt32(txtNR.Text.Trim());
                                oPVeh.AddVehicle(oPVeh);
                                Alert(this.Page, "Existing vehicle successfully updated");
                            }
                            else
                            {
                                // Otherwise the existing row is changed in place through
                                // UpdateVehicle, under the same serial number.
                                oPVeh.Vehicle_SNO = (int)_SNo;
                                oPVeh.Vehicle_Name = txtVehicle.Text.Trim();
                                oPVeh.NO_Registrations = Convert.ToInt32(txtNR.Text.Trim());
                                oPVeh.AuditBy = long.Parse(Session["EID"].ToString());
                                oPVeh.UpdateVehicle(oPVeh);
                                Alert(this.Page, "Existing vehicle successfully updated");
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    Response.Write(Ex.Message);
                }
            }
        }

        /// <summary>
        /// The grid is bound only on first load, so a page change sets the new index and then binds
        /// again from GetVehicles; any checked radio button is lost in the rebind.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVeh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            gvDept.DataSource = oPVeh.GetVehicles();
            gvDept.DataBind();
        }
        /// <summary>
        /// Keeps a single row selected: every row's radio button is cleared, then the one in the
        /// sender's row is checked, and that record is loaded into the text boxes.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Int64 _SNo = 0;
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rdBtn = (RadioButton)row.FindControl("rbDept");
                    rdBtn.Checked = false;
                }

                RadioButton rdbtn = (RadioButton)sender;
                // The NamingContainer of a control inside a grid template is its GridViewRow,
                // which gives access to that row's cells.
                GridViewRow gvr = (GridViewRow)rdbtn.NamingContainer;
                RadioButton rdbtn1 = (RadioButton)gvr.FindControl("rbDept");
                rdbtn1.Checked = true;
                _SNo = Convert.ToInt64(gvr.Cells[2].Text);
                BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVeh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();

                // If EditVehicle returns null the text boxes keep their current values; any
                // exception here, such as non-numeric cell text, is dropped by the empty catch.
                BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVeh1 = oPVeh.EditVehicle((int)_SNo);

                if (oPVeh1 != null)
                {
                    txtVehicle.Text = oPVeh1.Vehicle_Name;
                    txtNR.Text = oPVeh1.NO_Registrations.ToString();

                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Deletes the checked vehicle unless ValidatePermitReg returns true for its serial number,
        /// in which case the user is told it is mapped and the page stays as it is. This handler
        /// has no try block, so exceptions from the data calls leave it.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (!_bDelete)
            {
                return;
            }
            Int64 _SNo = 0;
            bool _Result = true;
            foreach (GridViewRow gvr in gvDept.Rows)
            {
                RadioButton rdBtn = (RadioButton)gvr.FindControl("rbDept");
                if (rdBtn.Checked == true)
                {
                    _SNo = Convert.ToInt64(gvr.Cells[2].Text);
                    _Result = false;
                }
            }
            if (_Result == true)
            {
                Alert1(this.Page, "Please select the vehicle");
                return;
            }
            else
            {
                BusinessLayer.BusinessEntities.Admin.P_Vehicle oPVeh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                BusinessLayer.BusinessEntities.Transporter.VehicleRegistration oVehReg = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();
                if (oVehReg.ValidatePermitReg(_SNo) == true)
                {
                    Alert1(this.Page, "Permit vehicle name is mapped with application, you cannot delete this vehicle");
                    return;
                }
                else
                {
                    oPVeh.DeleteVehicle(_SNo);
                    Alert(this.Page, "Existing vehicle successfully deleted");
                }
            }

        }
        /// <summary>
        /// Redirecting back to the page discards the text box values and the selected row.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupPermitV.aspx");
        }
        #region Alert message

        /// <summary>
        /// Shows the message, then navigates back to this page; that fresh GET binds the grid
        /// again. Alert and Alert1 register under the same type and key "ALPS", so only the first
        /// registration in a request is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string sScript = "alert('" + message + "');" + "window.location='SetupPermitV.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", sScript, true);
        }

        /// <summary>
        /// Shows the message without reloading, so the form keeps what the user entered.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string sScript = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", sScript, true);
        }

        #endregion

        /// <summary>
        /// Hides Page.Master with a typed view of the master page so that lbl_User can be set; the
        /// cast throws InvalidCastException if the page uses another master.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
