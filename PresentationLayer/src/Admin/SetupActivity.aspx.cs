/*
 * Admin page for creating, editing and deleting activities, each tied to a module. On the first
 * GET it fills the module list, binds all activities to gvDept and proposes the next activity
 * code. Checking a row's radio button loads that record into the form and switches the page to
 * update mode. Update and Delete then find the chosen record again by scanning the grid for the
 * checked row. Each action ends with a script alert, and Alert also sends the browser back to this
 * page so it reloads. Requests without Session["AID"] are sent to the start page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupActivity : System.Web.UI.Page
    {
        /// <summary>
        /// act serves two roles: its methods load, add, update and delete activities, and its
        /// properties carry the form values into AddActivity and UpdateActivity. A new page
        /// instance, and so a new act, exists for every request.
        /// </summary>
        Activities act = new Activities();
        /// <summary>
        /// Used only to read the active modules for the drop-down.
        /// </summary>
        Modules module = new Modules();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every request, postback or not, needs Session["AID"]; without it the user is
            // redirected to the start page.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            // The grid, the module list and the code are filled only on the first GET; on
            // postbacks they come back from view state.
            if (!Page.IsPostBack)
            {

                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                dynamicClass(ddlmodule);
                gvDept.DataSource = act.GetActivities();
                gvDept.DataBind();
                gvDept.DataBind();

                // Proposes the next code from the most recently inserted activity. Its Code is
                // parsed as a number, incremented and prefixed with "00", so "007" gives 7, then
                // 8, then "008", and "0012" gives "0013". If no record comes back, the box keeps
                // its markup text. Any exception, such as a non-numeric code, falls to the catch
                // and gives "001".
                long a = 0;
                try
                {
                    long inputValue = 0;
                    a = act.GetLastInsertedId();
                    var d = act.EditActivity((int)a);
                    if (d != null)
                    {
                        inputValue = long.Parse(d.Code);
                        inputValue = inputValue + 1;
                        txtCode.Text = "00" + inputValue.ToString();
                    }
                }
                catch
                {
                    a = 1;
                    txtCode.Text = "00" + a;
                }
            }
        }
        #region Dynamic Void
        /// <summary>
        /// Refills ddl with a "Select Module" item whose value is empty, then adds one item per
        /// active module, with Name as the text and Sno as the value. A null list leaves only the
        /// placeholder.
        /// </summary>
        public void dynamicClass(DropDownList ddl)
        {
            ddl.Items.Clear();
            ddl.Items.Add(new ListItem("Select Module", ""));
            List<Modules> mod = module.GetModules_Active();
            if (mod != null)
            {
                foreach (Modules m in mod)
                {
                    ddl.Items.Add(new ListItem(m.Name, Convert.ToString(m.Sno)));
                }
            }
        }
        #endregion
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // ValidateMdoule receives the selected module's text and the activity name. A
                    // true result counts as a duplicate, and nothing is saved.
                    if (act.ValidateMdoule(ddlmodule.SelectedItem.Text.Trim(),txtaname.Text.Trim()))
                    {
                        Alert1(this.Page, "Activity name is already exists,please enter new one");
                    }
                    else
                    {
                        act.Code = txtCode.Text.Trim();
                        act.Desc = txtaname.Text.Trim();
                        // long.Parse throws on the placeholder's empty value; the catch below then
                        // writes the message into the response.
                        act.MSno = long.Parse(ddlmodule.SelectedValue);
                        act.MName = ddlmodule.SelectedItem.Text.Trim();
                        act.Activity_Status = rbStatus.SelectedItem.Text;
                        act.AddActivity(act);
                        Alert(this.Page, "Activity successfully added");
                    }

                }
                catch (Exception ex)
                {
                    // The exception text is HTML-encoded before it is written into the page.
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
                    long ActivitiesID = 0;
                    bool Not_Selected = true;
                    // Scans every row for a checked rbDept, and if several are checked the last
                    // one wins. Cell 1 holds the activity id as text.
                    for (int i = 0; i < gvDept.Rows.Count;i++ )
                    {
                        RadioButton rdo = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                        if (rdo.Checked == true)
                        {
                            ActivitiesID = long.Parse(gvDept.Rows[i].Cells[1].Text);
                            Not_Selected = false;
                        }
                    }
                    if (Not_Selected == false)
                    {
                        act.Sno = (int)ActivitiesID;
                        act.MName = ddlmodule.SelectedItem.Text;
                        act.Desc = txtaname.Text.Trim();
                        act.Activity_Status = rbStatus.SelectedItem.Text;
                        act.UpdateActivity(act);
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
            // The grid's data source is not kept across postbacks, so each page change must reload
            // and rebind it.
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = act.GetActivities();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long id = 0;
            // Unchecks every row first so the per-row radio buttons behave as a single group.
            for (int i = 0; i < gvDept.Rows.Count; i++)
            {
                RadioButton rb = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                rb.Checked = false;
            }
            RadioButton rb1 = (RadioButton)sender;
            // The sender's NamingContainer is its GridViewRow, which gives access to the id cell.
            GridViewRow row = (GridViewRow)rb1.NamingContainer;
            RadioButton rb2 = (RadioButton)row.FindControl("rbDept");
            rb2.Checked = true;
            id = long.Parse(row.Cells[1].Text);
            var b = act.EditActivity((int)id);
            if (b != null)
            {
                txtCode.Text = b.Code;
                txtaname.Text = b.Desc;
                // Enters edit mode: the name becomes read-only, the module list is disabled with
                // its validator hidden, and Submit is swapped for Update.
                txtaname.ReadOnly = true;
                ddlmodule.SelectedItem.Text = b.MName;
                ddlmodule.Enabled = false;
                rfvmodule.Visible = false;
                // Status is saved as the item's text but restored by value, so the list's values
                // must equal their text; a value not in the list throws.
                rbStatus.SelectedValue = b.Activity_Status;
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long ActivitiesID = 0;
            bool Not_Selected = true;
            for (int i = 0; i < gvDept.Rows.Count;i++ )
            {
                RadioButton rdo = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                if (rdo.Checked == true)
                {
                    ActivitiesID = long.Parse(gvDept.Rows[i].Cells[1].Text);
                    Not_Selected = false;
                }
            }

            if (Not_Selected == false)
            {
                act.Sno = ActivitiesID;
                act.DeleteActivity(ActivitiesID);
                Alert(this.Page, "successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the activity");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the same page discards the postback state, giving a fresh form and a
            // newly proposed code.
            Response.Redirect("SetupActivity.aspx");
        }
        /// <summary>
        /// After the alert the browser loads SetupActivity.aspx again, so the grid and the proposed
        /// code reflect the change.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" + "window.location='SetupActivity.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the message only and leaves the form as it is. It uses the same type and key
        /// "ALPS" as Alert, and ScriptManager keeps one script per type and key, so a request shows
        /// at most one of them.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Typed access to the master page; the cast throws if the page's master is not a
        /// Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
