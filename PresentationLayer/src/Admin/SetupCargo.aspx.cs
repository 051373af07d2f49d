/*
 * Admin page for maintaining cargo names, each linked to a load chosen from a dropdown. The grid
 * lists cargos with one radio button per row. Choosing a radio copies that cargo into the form,
 * and Update or Delete then act on the checked row, whose id is read from the text of the row's
 * third cell. Adding is refused for a name that ValidateCargo reports as existing. Deleting is
 * refused while ValidateAppCargo reports the cargo as used by an application. Successful changes
 * show an alert and then reload the page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public class SetupCargo : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected TextBox txtVeh;
        protected RequiredFieldValidator rfvVeh;
        protected RegularExpressionValidator revnum;
        protected DropDownList ddlCargo;
        protected RequiredFieldValidator rfvCargo;
        protected Button btnSubmit;
        protected Button btnUpdate;
        protected Button btnDelete;
        protected Button btnCancel;
        protected GridView gvDept;
        /// <summary>
        /// ld supplies the load list that dynamicLoad puts into the dropdown.
        /// </summary>
        Load ld = new Load();
        LoadC ldc = new LoadC();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requires an admin session (AID). The dropdown and grid are filled only on the first
            // request and kept across postbacks by view state.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                dynamicLoad();
                Cargo objd = new Cargo();
                gvDept.DataSource = objd.GetCargos();
                gvDept.DataBind();
            }
        }       
        public void dynamicLoad()
        {
            // The list is rebuilt from scratch with an empty-valued placeholder first. Each load's
            // SNO becomes the item value, which the submit and update handlers parse back with
            // Int64.Parse.
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new System.Web.UI.WebControls.ListItem("Select Cargo", ""));
            List<Load> ll = ld.GetLoads();
            if (ll != null)
            {
                foreach (Load l in ll)
                {
                    ddlCargo.Items.Add(new System.Web.UI.WebControls.ListItem(l.Load_Name, Convert.ToString(l.SNO)));
                }
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Cargo obj = new Cargo();
                    // A name that ValidateCargo reports for the trimmed text only raises an alert
                    // and leaves the form as it is. Otherwise the load's id and its display text
                    // are both stored with the cargo.
                    if (obj.ValidateCargo(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Cargo name is alredy exists, please enter new one");
                    }
                    else
                    {
                        obj.Cargo_Name = txtVeh.Text.Trim();
                        obj.Clno = Int64.Parse(ddlCargo.SelectedValue);
                        obj.Cload = ddlCargo.SelectedItem.Text;
                        obj.AddCargo(obj);
                        Alert(this.Page, "New cargo name successfully added");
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
                    long valid = 0;
                    bool check = true;
                    // The loop does not stop at the first checked row, so the last checked row
                    // wins; rbDept_CheckedChanged keeps the selection to one. Cells[2] must hold
                    // the numeric cargo SNO, or Int64.Parse throws and the catch writes the
                    // message to the response.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rdb = (RadioButton)row.FindControl("rbDept");

                        if (rdb.Checked)
                        {
                            valid = Int64.Parse(row.Cells[2].Text);
                            check = false;
                        }
                    }
                    if (!check)
                    {
                        Cargo obj = new Cargo();
                        obj.SNO = valid;
                        obj.Cargo_Name = txtVeh.Text.Trim();
                        obj.Clno = Int64.Parse(ddlCargo.SelectedValue);
                        obj.Cload = ddlCargo.SelectedItem.Text;
                        obj.UpdateCargo(obj);
                        Alert(this.Page, "Existing cargo name successfully updated");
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
            Cargo objd = new Cargo();
            gvDept.DataSource = objd.GetCargos();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            // ClearSelection runs first, so a cargo without a load leaves the placeholder selected
            // instead of the previous row's load. Every other radio is then unchecked so only the
            // clicked row stays selected.
            ddlCargo.ClearSelection();
            long ccid = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdb = (RadioButton)row.FindControl("rbDept");
                rdb.Checked = false;
            }
            RadioButton rd1 = (RadioButton)sender;
            GridViewRow gr = (GridViewRow)rd1.NamingContainer;
            RadioButton rdb1 = (RadioButton)gr.FindControl("rbDept");
            rdb1.Checked = true;
            ccid = Int64.Parse(gr.Cells[2].Text);
            Cargo obj = new Cargo();
            Cargo edit = obj.EditCargo(Convert.ToInt64(ccid));
            if (edit != null)
            {
                txtVeh.Text = edit.Cargo_Name;
                if (!String.IsNullOrEmpty(edit.Cload))
                {
                    // Clno must match one of the dropdown values, or assigning SelectedValue
                    // throws.
                    ddlCargo.SelectedValue = edit.Clno.ToString();
                }
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long valid = 0;
            bool check = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdb = (RadioButton)row.FindControl("rbDept");

                if (rdb.Checked)
                {
                    valid = Int64.Parse(row.Cells[2].Text);
                    check = false;
                }
            }
            if (!check)
            {
                Cargo o1 = new Cargo();
                // Deletion is refused while the cargo is reported as mapped to an application.
                if (o1.ValidateAppCargo(valid))
                {
                    Alert1(this.Page, "Cargo name is mapped with application, you cannot delete this cargo name");
                }
                else
                {
                    o1.DeleteCargo(valid);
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
            // Reloads the page with a fresh request, which clears the form and the radio
            // selection.
            Response.Redirect("SetupCargo.aspx");
        }
        /// <summary>
        /// Shows the message and then reloads SetupCargo.aspx so the grid shows the change. It
        /// registers under the key "ALPS", and a startup script with the same type and key is
        /// registered only once per response.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');window.location='SetupCargo.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the message without navigating, so the form and the selection stay in place.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)(base.Master);
            }
        }
    }
}
