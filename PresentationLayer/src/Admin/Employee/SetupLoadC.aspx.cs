/*
 * Runs an admin page for keeping a list of load category names, backed by the LoadC entity. The
 * first request checks the session, shows the user's designation and name, and binds all
 * categories to a paged grid. Choosing a row's radio button loads that category's name into the
 * text box. Update and Delete then rescan the grid for the checked button and take its serial
 * number from the third cell. Add and Update reject a name that LoadC reports as existing.
 * Successful changes alert and reload the page; rejections alert without reloading.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupLoadC : System.Web.UI.Page
    {
        #region Variables
        /// <summary>
        /// Entity shared by the grid binding, row lookup, update and delete. It is created with
        /// each page object, so it starts empty on every request.
        /// </summary>
        LoadC dep = new LoadC();
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request does setup; on postbacks the label and grid come back from
            // view state.
            if (!Page.IsPostBack)
            {
                // Sessions without a designation are sent to the start page.
                if (Session["Designation"] == null)
                    Response.Redirect("~/Default.aspx");
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                gvDept.DataSource = dep.GetLoadCs();
                gvDept.DataBind();
            }
        }
        #endregion
        #region "LOAD CATEGORIES"
        /// <summary>
        /// Inserts a new category after page validation. A separate LoadC object is used here
        /// rather than the dep field, so the duplicate check and insert start from a clean object.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    LoadC VM = new LoadC();
                    // When ValidateLoadC returns true for the trimmed name, the insert is skipped
                    // and the form keeps its text.
                    if (VM.ValidateLoadC(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Load category name is alredy exists, please enter new one");
                    }
                    else
                    {
                        VM.LoadC_Name = txtVeh.Text.Trim();
                        VM.AddLoadC(VM);
                        // Alert navigates back to this page, which rebinds the grid with the new
                        // category.
                        Alert(this.Page, "New load category name successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Renames the checked category. If several rows were checked, the last one scanned sets
        /// lSNO1.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
            try
            {
                long lSNO1 = 0;
                // dirborder remains true while no checked row has been seen; it is the "no
                // selection" flag for the branch below.
                bool dirborder = true;
                foreach (GridViewRow Row in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)Row.FindControl("rbDept");
                    if (rb.Checked)
                    {
                        // Column 2 of the row must contain the serial number; moving columns in
                        // the markup changes what is parsed here.
                        lSNO1 = long.Parse(Row.Cells[2].Text);
                        dirborder = false;
                    }

                }
                if (!dirborder)
                {
                    // The duplicate test receives only the new name, not the serial of the row
                    // being edited.
                    if (dep.ValidateLoadC(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Load category name is alredy exists, please enter new one");
                    }
                    else
                    {
                        dep.SNO = lSNO1;
                        dep.LoadC_Name = txtVeh.Text.Trim();
                        dep.UpdateLoadC(dep);
                        Alert(this.Page, "Existing load category name successfully updated");
                    }
                }
                else
                {
                    Alert1(this.Page, "Please select the load category name");
                }

            }
            catch (Exception ex)
            {
                // Entity-layer exceptions are written directly to the response output.
                Response.Write(ex.Message);
            }
          }
        }

        /// <summary>
        /// Shows the requested grid page, fetching the categories again because the bound data
        /// source is not stored between requests.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetLoadCs();
            gvDept.DataBind();
        }

        /// <summary>
        /// Clears every row's radio button, re-checks the one that raised the event, and copies
        /// that category's name into the text box.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long hfSNO = 0;
            foreach (GridViewRow Row in gvDept.Rows)
            {
                ((RadioButton)Row.FindControl("rbDept")).Checked = false;
            }

            RadioButton lnk = (RadioButton)sender;
            // The sender's NamingContainer is its GridViewRow, which gives access to the serial
            // cell.
            GridViewRow gvRow = (GridViewRow)lnk.NamingContainer;
            ((RadioButton)gvRow.FindControl("rbDept")).Checked = true;
            hfSNO = long.Parse(gvRow.Cells[2].Text);
            
            // EditLoadC takes an int, so the long serial is cast before the lookup.
            LoadC um = dep.EditLoadC((int)hfSNO);
            if (um != null)
            {
                txtVeh.Text = um.LoadC_Name;
            }
        }

        /// <summary>
        /// Deletes the checked category found by the same row scan; Page.IsValid is not consulted
        /// in this handler.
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
                dep.DeleteLoadC(lSNO1);
                Alert(this.Page, "Existing load category successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the cargo");
            }
        }
        /// <summary>
        /// Reloads the page itself, which clears the form and the row selection.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupLoadC.aspx");
        }
        #endregion
        #region Miscellaneous Functions
        /// <summary>
        /// Builds a script that shows the message and then navigates back to SetupLoadC.aspx. The
        /// message is inserted between single quotes.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupLoadC.aspx';";
            // The script is registered under the key "ALPS"; another registration with the same
            // type and key in the same request is skipped.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Shows only the message, without navigation, so the user's input stays in the form.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Casts the master page to Default1_custom so lbl_User can be set; a different master
        /// makes the cast throw.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        #endregion
    }
}
