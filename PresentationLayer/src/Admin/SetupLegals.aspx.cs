/*
 * Runs an admin page that stores length, width and height for vehicle types. Each request requires
 * an AID in the session. On first load the vehicle drop-down is filled from P_Vehicle and the grid
 * from Legal. Selecting a row's radio button loads its dimensions and vehicle into the form.
 * Update and Delete then rescan the grid for the checked button and read the serial from the third
 * cell. Add refuses a vehicle that ValidateLegal reports as already recorded, and successful
 * changes alert and reload the page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;

namespace PresentationLayer.Admin
{
    public partial class SetupLegals : System.Web.UI.Page
    {
        #region Variables
        /// <summary>
        /// Entity filled from the form for add and update and used for grid reads. It is created
        /// with each page object, so nothing set on it survives to the next request.
        /// </summary>
        Legal dep = new Legal();
        #endregion

        #region Page Level events
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session check runs on every request; the first-load branch repeats it.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                    Response.Redirect("~/Default.aspx");
                // The drop-down is built before the grid so its items exist when a row is later
                // selected.
                dynamicVehicles();
                gvDept.DataSource = dep.GetLegals();
                gvDept.DataBind();
            }
        }
        #endregion
        #region Vehicles Retrieving/Operations
        /// <summary>
        /// Rebuilds the vehicle list with a placeholder first item whose value is empty, then one
        /// item per vehicle with its name as text and its serial as value. If GetVehicles returns
        /// null, only the placeholder remains.
        /// </summary>
        public void dynamicVehicles()
        {
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new System.Web.UI.WebControls.ListItem("Select Vehicle Type", ""));
            P_Vehicle p = new P_Vehicle();
            List<P_Vehicle> Items = p.GetVehicles();
            if (Items != null)
            {
                foreach (P_Vehicle cItems in Items)
                {
                    ddlCargo.Items.Add(new System.Web.UI.WebControls.ListItem(cItems.Vehicle_Name, Convert.ToString(cItems.Vehicle_SNO)));
                }
            }
        }
        #endregion
        #region Button Events
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The duplicate check is by vehicle serial: the selected value is parsed to a
                    // long and passed to ValidateLegal.
                    if (dep.ValidateLegal(long.Parse(ddlCargo.SelectedValue)))
                    {
                        Alert1(this.Page, "Vehicle name alredy exists, please enter new one");
                    }
                    else
                    {
                        // Dimensions are parsed as decimals from the trimmed text, in the server's
                        // current culture.
                        dep.Length = decimal.Parse(txtLength.Text.Trim());
                        dep.Width = decimal.Parse(txtWidth.Text.Trim());
                        dep.Height = decimal.Parse(txtHeight.Text.Trim());
                        // Weight has no field on this form and is always saved as 0.
                        dep.Weight = 0;
                        dep.VNO = long.Parse(ddlCargo.SelectedValue);
                        // Both the vehicle's serial and its display text are stored with the
                        // record.
                        dep.VName = ddlCargo.SelectedItem.Text;
                        dep.AuditBy = 0;
                        
                        dep.AddLegal(dep);
                        Alert(this.Page, "Legals successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Overwrites the checked row's record with the form's vehicle and dimensions. If several
        /// rows were checked, the last one scanned is used.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
            try
            {
                long lSNO1 = 0;
                bool dirborder = true;
                foreach (GridViewRow Row in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)Row.FindControl("rbDept");
                    if (rb.Checked)
                    {
                        // Cell index 2 must hold the serial number, so this depends on the column
                        // order in the grid markup.
                        lSNO1 = long.Parse(Row.Cells[2].Text);
                        dirborder = false;
                    }

                }
                if (!dirborder)
                {
                    dep.SNO = lSNO1;
                    dep.Length = decimal.Parse(txtLength.Text.Trim());
                    dep.Width = decimal.Parse(txtWidth.Text.Trim());
                    dep.Height = decimal.Parse(txtHeight.Text.Trim());
                    dep.Weight = 0;
                    dep.VNO = long.Parse(ddlCargo.SelectedValue);
                    dep.VName = ddlCargo.SelectedItem.Text;
                    dep.UpdateLegal(dep);
                    Alert(this.Page, "Existing legal successfully updated");
                }
                else
                {
                    Alert1(this.Page, "Please select the legals");
                }

            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
          }
        }

        /// <summary>
        /// Shows the requested page of records, fetched again because the bound data is not kept
        /// between requests.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetLegals();
            gvDept.DataBind();
        }

        /// <summary>
        /// Clears all row radio buttons, re-checks the sender's row and copies its record into the
        /// form for editing.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long hfSNO = 0;
            foreach (GridViewRow Row in gvDept.Rows)
            {
                ((RadioButton)Row.FindControl("rbDept")).Checked = false;
            }

            RadioButton lnk = (RadioButton)sender;
            GridViewRow gvRow = (GridViewRow)lnk.NamingContainer;
            ((RadioButton)gvRow.FindControl("rbDept")).Checked = true;
            // The serial comes from the selected row's third cell, as in Update and Delete.
            hfSNO = long.Parse(gvRow.Cells[2].Text);
            
            Legal p = dep.EditLegal(hfSNO);
            if (p != null)
            {
                txtLength.Text = p.Length.ToString();
                txtWidth.Text = p.Width.ToString();
                txtHeight.Text = p.Height.ToString();
                // The vehicle is re-selected only when a name is stored. Setting SelectedValue to
                // a value missing from the list throws ArgumentOutOfRangeException.
                if (p.VName != null)
                { ddlCargo.SelectedValue = p.VNO.ToString(); }
            }
        }

        /// <summary>
        /// Deletes the checked row's record, found by the same grid scan; this handler does not
        /// test Page.IsValid.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long lSNO1 = 0;
            bool dirborder = true;
            foreach (GridViewRow Row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)Row.FindControl("rbDept");
                if (rb.Checked)
                {
                    lSNO1 = long.Parse(Row.Cells[2].Text);
                    dirborder = false;
                }
            }
            if (!dirborder)
            {
                dep.DeleteLegal(lSNO1);
                Alert(this.Page, "Existing legal successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the leagals");
            }
        }
        /// <summary>
        /// Reloads the page itself, clearing the form and the row selection.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupLegals.aspx");
        }
        #endregion
        #region Miscellaneous Functions
        /// <summary>
        /// Shows the message and then navigates back to SetupLegals.aspx so the grid is rebuilt.
        /// The message is placed inside single quotes in the script.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupLegals.aspx';";
            // The key "ALPS" is shared with Alert1; a repeated type and key in one request is
            // ignored.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Message-only alert that keeps the page and the user's input.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// This page runs under Default1_admin; the cast throws if it is given another master.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        #endregion
    }
}
