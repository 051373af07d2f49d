/*
 * Admin page listing roles in gvDept, with a form to add a role or change a role's status. The
 * first GET binds the roles and proposes the next role code from the last inserted one. Checking a
 * row's radio button loads that role read-only into the form. Update finds the checked row again
 * by scanning the grid and saves the new status. Requests without Session["AID"] are redirected to
 * the start page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupRoles : System.Web.UI.Page
    {
        /// <summary>
        /// Acts as both the role service and the entity passed to AddRole and UpdateRole; it is
        /// created anew per request.
        /// </summary>
        Roles role = new Roles();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Guards every request, postback or not.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                gvDept.DataSource = role.GetRoles();
                gvDept.DataBind();

                // Proposes the next code as the last inserted role's Code plus one, prefixed with
                // "00": "004" gives "005". Any exception gives "001", and a null record leaves the
                // box as it is.
                long a = 0;
                try
                {
                    long inputValue = 0;
                    a = role.GetLastInsertedId();
                    var d = role.EditRole((int)a);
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
                    role.Code = txtCode.Text.Trim();
                    role.Desc = txtRole.Text.Trim();
                    // Every role added here is stored with Admin1 set to "Y".
                    role.Admin1 = "Y";
                    // Status comes from the selected item's value, matching how the edit handler
                    // restores it.
                    role.Role_Status = rbStatus.SelectedValue;
                    role.AddRole(role);
                    Alert(this.Page, "Role successfully added");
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
                    long SDid = 0;
                    bool Not_Selected = true;
                    // Scans every row for the checked rbDept; cell 1 holds the role id, and the
                    // last checked row wins.
                    for (int i = 0; i < gvDept.Rows.Count;i++ )
                    {
                        RadioButton rdo = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                        if (rdo.Checked == true)
                        {
                            SDid = long.Parse(gvDept.Rows[i].Cells[1].Text);
                            Not_Selected = false;
                        }
                    }
                    if (Not_Selected == false)
                    {
                        S_SMS obj = new S_SMS();  
                        // Only Sno and status are set before UpdateRole; the code and description
                        // boxes are not read.
                        role.Sno = (int)SDid;
                        role.Role_Status = rbStatus.SelectedValue;
                        role.UpdateRole(role);
                        Alert(this.Page, "Successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the role");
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
            // Rebinding is required because the grid's data source does not survive postbacks.
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = role.GetRoles();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long id = 0;
            // Unchecks all rows so the radio buttons act as a single group across rows.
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
            var b = role.EditRole((int)id);
            if (b != null)
            {
                txtCode.Text = b.Code;
                txtRole.Text = b.Desc;
                // Shows the role's name read-only and hides Submit while an existing role is
                // selected.
                txtRole.ReadOnly = true;
                rbStatus.SelectedValue = b.Role_Status;
                btnSubmit.Visible = false;
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long SDID = 0;
            bool Not_Selected = true;
            // Reads the id of the checked row from cell 1; with no checked row, the else branch
            // shows a prompt.
            for (int i = 0; i < gvDept.Rows.Count; i++)
            {
                RadioButton rdo = (RadioButton)gvDept.Rows[i].FindControl("rbDept");
                if (rdo.Checked == true)
                {
                    SDID = long.Parse(gvDept.Rows[i].Cells[1].Text);
                    Not_Selected = false;
                }
            }

            if (Not_Selected == false)
            {
                role.Sno = (int)SDID;
            }
            else
            {
                Alert1(this.Page, "Please select the sms settings");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloads the page to return to a blank form.
            Response.Redirect("SetupRoles.aspx");
        }
        /// <summary>
        /// Alerts, then reloads SetupRoles.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" + "window.location='SetupRoles.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Alert only. It shares the key "ALPS" with Alert, so a request shows at most one of them.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Typed master page access; the cast throws if the master is not a Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
