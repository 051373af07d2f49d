/*
 * An admin screen for groups: adding a group, changing a chosen group's description, or deleting
 * it, all through the Groups object dep and the paged gvDept grid. Access needs only
 * Session["AID"]. There are no per-screen rights, so every button works for any session that has
 * an admin id. Choosing a row with rbDept loads that group into the form, and update and delete
 * take the checked row's id from the grid's third cell. Alert reloads the page after a change,
 * while Alert1 only shows a message.
 */
using BusinessLayer.BusinessEntities.Admin;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Admin
{
    public partial class SetupGroups : System.Web.UI.Page
    {
        /// <summary>
        /// Serves as the data service and as the entity passed to AddGrade and UpdateGroups.
        /// </summary>
        Groups dep = new Groups();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the response, so nothing below runs without an admin id. This check
            // also runs on postbacks.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // The grid is bound only on the first load; postbacks rely on the rows kept in view
            // state for the selection.
            if (!Page.IsPostBack)
            {
                gvDept.DataSource = dep.GetGroups();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // ValidateGroup returns true when the trimmed name already exists, and then
                    // nothing is added.
                    if (dep.ValidateGroup(txtDept.Text.Trim()))
                    {
                        Alert1(this.Page, "Group name is alredy exists, please enter new one");
                    }
                    else
                    {
                        dep.Group_Name = txtDept.Text.Trim();
                        dep.Desc = txtDesc.Text.Trim();
                        dep.AddGrade(dep);

                        Alert(this.Page, "New group successfully added");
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

                    // d shows that no row is checked yet, and the last checked row's third-cell
                    // value becomes sno, so "3" gives 3. Int64.Parse throws on text that is not a
                    // number, and the catch below handles it.
                    Int64 sno = 0;
                    Boolean d = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            sno = Int64.Parse(row.Cells[2].Text);
                            d = false;
                        }
                    }

                    if (!d)
                    {
                       

                        // Only the id and description change, because the name box is locked once
                        // a row is selected.
                        dep.SNO = sno;
                        dep.Desc = txtDesc.Text.Trim();
                        dep.UpdateGroups(dep);

                        Alert(Page, "Existing group successfully updated");
                    }
                    else
                    {
                        Alert1(Page, "Please select the group");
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
            // The page change takes effect only after the grid is bound again from GetGroups.
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetGroups();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            Int64 sno = 0;

            // Unchecks every row so that only the clicked one stays selected.
            foreach (GridViewRow g1 in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)g1.FindControl("rbDept");
                rb.Checked = false;
            }

            RadioButton radioBtn = (RadioButton)sender;
            GridViewRow row = (GridViewRow)radioBtn.NamingContainer;

            RadioButton rdbtn = (RadioButton)row.FindControl("rbDept");
            rdbtn.Checked = true;
            // The id comes from the third cell and EditGroups loads the rest. If it returns null,
            // the form is left as it was.
            sno = Int64.Parse(row.Cells[2].Text);

            Groups GRD = dep.EditGroups(sno);
            if (GRD != null)
            {
                txtDept.Text = GRD.Group_Name;
                txtDept.Enabled = false;
                txtDesc.Text = GRD.Desc;
                btnUpdate.Visible = true;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Int64 sno = 0;
            Boolean d = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                if (rb.Checked)
                {
                    sno = Int64.Parse(row.Cells[2].Text);
                    d = false;
                }
            }

            // With nothing checked, the user is asked to choose a group instead.
            if (!d)
            {

                dep.DeleteGroups(sno);
                Alert(Page, "Existing group successfully deleted");
            }
            else
            {
                Alert1(Page, "Please select the group");
            }
        }
        /// <summary>
        /// Loads the page again from scratch, clearing the form and the selection.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupGroups.aspx");
        }

        /// <summary>
        /// Shows the message, then goes back to SetupGroups.aspx so the grid shows the change. The
        /// scripts share the key "ALPS", so only the first one in a request is registered.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" + "window.location='SetupGroups.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the message only; the entered values stay on the page.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed access to the Default1_admin master page.
        /// </summary>
        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }
    }
}
