/*
 * Admin page for creating, editing and deleting modules, following a grid-and-form pattern. The
 * first GET binds all modules to gvDept and proposes the next module code. Checking a row's radio
 * button loads that module into the form and switches to update mode. Update and Delete find the
 * record again by scanning the grid for the checked row, then alert and reload the page. Requests
 * without Session["AID"] go to the start page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupModules : System.Web.UI.Page
    {
        /// <summary>
        /// Serves both as the service for module reads and writes and as the entity passed to
        /// AddModule and UpdateModule; it is recreated on each request.
        /// </summary>
        Modules module = new Modules();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, including postbacks.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                gvDept.DataSource = module.GetModules();
                gvDept.DataBind();

                // The next code is the last inserted module's Code plus one, prefixed with "00":
                // "0099" gives 99, then 100, then "00100". A null record leaves the box unchanged,
                // and any exception yields "001".
                long a = 0;
                try
                {
                    long inputValue = 0;
                    a = module.GetLastInsertedId();
                    var d = module.EditModule((int)a);
                    if (d != null)
                    {
                        inputValue = long.Parse(d.Code);
                        inputValue = inputValue + 1;
                        txtCode.Text = "00" + inputValue.ToString();
                    }
                }
                catch
                { 
                    a=1;
                    txtCode.Text = "00" + a;
                }
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    // Status is stored as the selected radio item's trimmed text.
                    module.Code = txtCode.Text.Trim();
                    module.Name = txtname.Text.Trim();
                    module.Module_Status = rbStatus.SelectedItem.Text.Trim();
                    module.AddModule(module);
                    Alert(this.Page, "Module successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long ModuleID = 0;
                    bool Not_Selected = true;
                    // Looks for the checked rbDept in the rows currently rendered; the id is the
                    // text of cell 1, and the last checked row wins.
                    for (int i = 0; i < gvDept.Rows.Count;i++ )
                    {
                        RadioButton rdo = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                        if (rdo.Checked == true)
                        {
                            ModuleID = long.Parse(gvDept.Rows[i].Cells[1].Text);
                            Not_Selected = false;
                        }
                    }
                    if (Not_Selected == false)
                    {
                        // Only the name and status are taken from the form; the code stays as
                        // stored.
                        module.Sno = (int)ModuleID;
                        module.Name = txtname.Text.Trim();
                        module.Module_Status = rbStatus.SelectedItem.Text.Trim();
                        module.UpdateModule(module);
                        Alert(this.Page, "Successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the module");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The data source is not persisted, so changing pages must reload modules and rebind.
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = module.GetModules();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long id = 0;
            // Clears every row's radio button so only the sender's row ends up checked.
            for (int i = 0; i < gvDept.Rows.Count; i++)
            {
                RadioButton rb = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                rb.Checked = false;
            }
            RadioButton rb1 = (RadioButton)sender;
            GridViewRow row = (GridViewRow)rb1.NamingContainer;
            RadioButton rb2 = (RadioButton)row.FindControl("rbDept");
            rb2.Checked = true;
            id = long.Parse(row.Cells[1].Text);
            var b = module.EditModule((int)id);
            if (b != null)
            {
                txtCode.Text = b.Code;
                txtname.Text = b.Name;
                // The name is locked, and Submit is replaced by Update. Status is restored by
                // value although it is saved as text, so the two must match.
                txtname.ReadOnly = true;
                rbStatus.SelectedValue = b.Module_Status;
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long ModuleID = 0;
            bool Not_Selected = true;
            for (int i = 0; i < gvDept.Rows.Count; i++)
            {
                RadioButton rdo = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                if (rdo.Checked == true)
                {
                    ModuleID = long.Parse(gvDept.Rows[i].Cells[1].Text);
                    Not_Selected = false;
                }
            }
            
            if (Not_Selected == false)
            {
                module.Sno = ModuleID;
                // Deletes by the id read from the checked row; Alert then reloads the page so the
                // grid is rebuilt.
                module.DeleteModule(ModuleID);
                Alert(this.Page, "Existing module successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the module");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page discards edit mode and any selection.
            Response.Redirect("SetupModules.aspx");
        }
        /// <summary>
        /// Alerts, then navigates back to SetupModules.aspx to rebuild the page.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" + "window.location='SetupModules.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Alert without navigation. It shares the type and key "ALPS" with Alert, so only the
        /// first of them registered in a request runs.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Typed access to the master page; the cast throws if the master is of another type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
