#region USING DIRECTIVES
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
#endregion

namespace PresentationLayer.Admin
{
    /// <summary>
    /// Class specified to escort vehicle.
    /// </summary>
    public partial class SetupEscortV : System.Web.UI.Page
    {
        #region EVENT HANDLERS
        /// <summary>
        /// Event triggered on Page Load.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            //Checkpage is not a post back
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                Vehicle objVeh = new Vehicle();
                //Get all the escort vehicles to data source
                gvDept.DataSource = objVeh.GetVehicles();
                //Bind instance to the grid view.
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Event triggered on click of Add button.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //Check page validation false.
            if (Page.IsValid)
            {
                try
                {
                    Vehicle objVeh = new Vehicle();
                    if (objVeh.ValidateVehicle(txtVeh.Text.Trim()))
                    {
                        //Display alert message window.
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        objVeh.Vehicle_Name = txtVeh.Text.Trim();
                        //Add vehicle object to data base.
                        objVeh.AddVehicle(objVeh);
                        Alert(this.Page, "New vehicle successfully added");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Event triggered on click of Update button.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            //Check page validation false.
            if (Page.IsValid)
            {
                try
                {
                    long oid = 0;
                    bool flag = true;
                    foreach (GridViewRow gvrow in gvDept.Rows)
                    {
                        RadioButton rbselct = (RadioButton)gvrow.FindControl("rbDept");
                        if (rbselct.Checked)
                        {
                            oid = long.Parse(gvrow.Cells[2].Text);
                            flag = false;
                        }
                    }
                    
                    if (!flag)
                    {
                        Vehicle objVeh = new Vehicle();
                        EVRegistration objVReg = new EVRegistration();
                        if (objVeh.ValidateVehicle(txtVeh.Text.Trim()))
                        {
                            Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                        }
                        else
                        {
                            if (objVReg.ValidateEscortReg(oid))
                            {
                                objVeh.SNO = (int)oid;
                                objVeh.UpdateVehHist(objVeh);
                                objVeh.Vehicle_Name = txtVeh.Text.Trim();
                                objVeh.AddVehicle(objVeh);
                                Alert(this.Page, "Existing vehicle successfully updated");
                            }
                            else
                            {
                                objVeh.SNO = (int)oid;
                                objVeh.Vehicle_Name = txtVeh.Text.Trim();
                                objVeh.UpdateVehicle(objVeh);
                                Alert(this.Page, "Existing vehicle successfully updated");
                            }
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the vehicle");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion
        #region GRIDVIEW EVENTS
        /// <summary>
        /// Event triggered on page index change of the Grid.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An GridViewPageEventArgs that contains no event data.</param>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            Vehicle objVeh = new Vehicle();
            //Get all the escort vehicles to data source
            gvDept.DataSource = objVeh.GetVehicles();
            //Bind instance to the grid view.
            gvDept.DataBind();
        }
        /// <summary>
        /// Event triggered on select of radio button from the grid.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long oid = 0;
            foreach (GridViewRow gvrow in gvDept.Rows)
            {
                RadioButton rbselct = (RadioButton)gvrow.FindControl("rbDept");
                rbselct.Checked = false;
            }
            RadioButton rbselect = (RadioButton)(sender);
            GridViewRow currentrow = (GridViewRow)rbselect.NamingContainer;
            RadioButton rbselc = (RadioButton)currentrow.FindControl("rbDept");
            rbselc.Checked = true;
            oid = long.Parse(currentrow.Cells[2].Text);
            Vehicle objVeh = new Vehicle();
            Vehicle objEditVeh = objVeh.EditVehicle((int)oid);

            if (objEditVeh != null)
            {
                txtVeh.Text = objEditVeh.Vehicle_Name;
            }
        }
        #endregion
        /// <summary>
        /// Event triggered on click of Delete button.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long oid = 0;
            bool flag = true;
            foreach (GridViewRow gvrow in gvDept.Rows)
            {
                RadioButton rbselct = (RadioButton)gvrow.FindControl("rbDept");
                if (rbselct.Checked)
                {
                    oid = long.Parse(gvrow.Cells[2].Text);
                    flag = false;
                }
            }
            if (!flag)
            {
                Vehicle objVeh = new Vehicle();
                EVRegistration objVReg = new EVRegistration();
                if (objVReg.ValidateEscortReg(oid))
                {
                    Alert1(this.Page, "Escort vehicle name is mapped with application, you cannot delete this vehicle");
                    return;
                }
                objVeh.DeleteVehicle(oid);
                Alert(this.Page, "Existing vehicle successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the vehicle");
            }
        }
        /// <summary>
        /// Event triggered on click of Cancel button.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupEscortV.aspx");
        }
        /// <summary>
        /// Method to display alert messages on page
        /// </summary>
        /// <param name="page">instance of the page which launches the alert message.</param>
        /// <param name="message">Message to be displayed</param>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupEscortV.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Method to display alert on page using java script.
        /// </summary>
        /// <param name="page">instance of the page which launches the alert message.</param>
        /// <param name="message">Message to be displayed</param>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Property to access master page controls and methods.
        /// </summary>
        new public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
