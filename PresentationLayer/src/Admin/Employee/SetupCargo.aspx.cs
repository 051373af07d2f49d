/*
 * Maintains the list of cargo names: the grid shows the records, choosing a row's radio button
 * loads its name into txtVeh, and Submit, Update and Delete add, change or remove a record through
 * the Cargo business object. Page_Load looks up the role's rights for the "Cargo" screen on every
 * request and shows only the buttons that role may use. Update and Delete find their target by
 * scanning the grid for the checked radio button and reading the record key from that row's third
 * cell. After a successful change, Alert reloads the page so the grid is rebound with current
 * data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using System.Data.OleDb;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupCargo : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, postbacks included, so button visibility is recomputed each time.
        /// The grid, in contrast, is bound only on the first load and is kept in view state after
        /// that.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights rights = new ARights();
            string retCode = string.Empty;
            string MCode = string.Empty;

            // Response.Redirect with one argument ends the request, so the ToString below is not
            // reached when there is no role code.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            retCode = Session["RCODE"].ToString();

            ARights objParnt = rights.GetScreen_EMP_Admin(retCode);

            if (objParnt != null)
            {
                MCode = objParnt.MCode;
            }

            ARights objchld = rights.GetScreen(retCode, MCode, "Cargo");

            if (objchld != null)
            {

                // Only a role with all four flags set to "N" is sent to the dashboard; for
                // example, a role with View "N" and Add "Y" stays on the page.
                if (objchld.Add == "N" && objchld.Update == "N" && objchld.Delete == "N" && objchld.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (objchld.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                if (objchld.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                if (objchld.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }

            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Cargo cg = new Cargo();
                gvDept.DataSource = cg.GetCargos();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Refuses a trimmed name that ValidateCargo reports as existing, showing a message without
        /// reloading; otherwise it adds the name with the session's EID as AuditBy. Any exception
        /// has its message written to the response.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Cargo ve = new Cargo();

                    if (ve.ValidateCargo(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Cargo name is alredy exists, please enter new one");
                    }
                    else
                    {
                        ve.Cargo_Name = txtVeh.Text.Trim();
                        ve.AuditBy = long.Parse(Session["EID"].ToString());
                        ve.AddCargo(ve);
                        Alert(this.Page, "New cargo name successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Refuses a name that already exists, then asks ValidateAppCargo about the selected key.
        /// If it returns true, the old record goes to UpdateCargoHist and the new name is inserted
        /// by AddCargo on the same object, with SNO still set. If it returns false, UpdateCargo
        /// renames the record in place.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long ECode = 0;
                    bool autCode = true;

                    // If several radio buttons were checked, the last one in grid order would win;
                    // rbDept_CheckedChanged normally leaves exactly one checked.
                    foreach (GridViewRow gr in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)gr.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // Cells[2] holds the key as text, so "7" yields ECode 7; non-numeric
                            // text makes long.Parse throw, and the catch below reports it.
                            ECode = long.Parse(gr.Cells[2].Text);
                            autCode = false;
                        }
                    }

                    if (!autCode)
                    {
                        Cargo ve = new Cargo();
                        if (ve.ValidateCargo(txtVeh.Text.Trim()))
                        {
                            Alert1(this.Page, "Cargo name is alredy exists, please enter new one");
                        }
                        else if (ve.ValidateAppCargo(ECode))
                        {
                            ve.SNO = (int)ECode;
                            ve.AuditBy = long.Parse(Session["EID"].ToString());

                            ve.UpdateCargoHist(ve);

                            ve.Cargo_Name = txtVeh.Text.Trim();
                            ve.AuditBy = long.Parse(Session["EID"].ToString());
                            ve.AddCargo(ve);
                            Alert(this.Page, "Existing cargo name successfully updated");
                        }
                        else
                        {
                            ve.SNO = (int)ECode;

                            ve.Cargo_Name = txtVeh.Text.Trim();
                            ve.AuditBy = long.Parse(Session["EID"].ToString());
                            ve.UpdateCargo(ve);
                            Alert(this.Page, "Existing cargo name successfully updated");
                        }

                    }
                    else
                    {
                        Alert1(this.Page, "Please select the cargo name");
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
            gvDept.PageIndex = e.NewPageIndex;
            Cargo gt = new Cargo();
            gvDept.DataSource = gt.GetCargos();
            gvDept.DataBind();
        }

        /// <summary>
        /// Makes the per-row radio buttons act as one group: all are cleared, the one in the
        /// sender's row is checked, and EditCargo loads that record's name into txtVeh. If
        /// EditCargo returns null, txtVeh keeps its old text.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long ECode = 0;
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)gr.FindControl("rbDept");

                rb.Checked = false;
            }

            RadioButton rc = (RadioButton)sender;
            GridViewRow gvrow = (GridViewRow)rc.NamingContainer;
            RadioButton rc1 = (RadioButton)gvrow.FindControl("rbDept");
            rc1.Checked = true;
            ECode = long.Parse(gvrow.Cells[2].Text);
            Cargo ve = new Cargo();
            Cargo vem = ve.EditCargo((int)ECode);
            if (vem != null)
            {
                txtVeh.Text = vem.Cargo_Name;
            }
        }
        /// <summary>
        /// Deletes the selected cargo unless ValidateAppCargo returns true for its key, in which
        /// case only a message is shown. This handler has no Page.IsValid check and no try/catch.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long ECode = 0;
            bool autCode = true;

            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)gr.FindControl("rbDept");
                if (rb.Checked)
                {
                    ECode = long.Parse(gr.Cells[2].Text);
                    autCode = false;
                }
            }

            if (!autCode)
            {
                Cargo ve = new Cargo();
                if (ve.ValidateAppCargo(ECode))
                {
                    Alert1(this.Page, "Cargo name is mapped with application, you cannot delete this cargo name");
                }
                else
                {
                    ve.DeleteCargo(ECode);
                    Alert(this.Page, "Existing cargo name successfully deleted");
                }

            }
            else
            {
                Alert1(this.Page, "Please select the cargo");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupCargo.aspx");
        }
        /// <summary>
        /// Shows the message, then navigates to SetupCargo.aspx for a fresh load. The message is
        /// embedded in a single-quoted script string. Alert1 uses the same key "ALPS", and only the
        /// first script registered under a key in a response is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupCargo.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the message without navigating, so the form and the grid selection stay as they
        /// are.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Typed view of the Default1_custom master, so that lbl_User can be set; the cast throws
        /// if the page runs under any other master.
        /// </summary>
        new public Default1_custom Master
        {
            get { return ((Default1_custom)base.Master); }
        }
    }
}
