/*
 * Runs an admin page for keeping a list of cargo names. On first load it checks the session, shows
 * the user's designation and name, and binds every record from the Load entity to a paged grid.
 * Choosing a row's radio button copies that record's name into the text box. The Update and Delete
 * buttons then find the checked row again by scanning the grid and reading its serial number from
 * the third cell. Successful changes show an alert that reloads the page, while rejected input
 * shows an alert that leaves the form as it is.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupLoad : System.Web.UI.Page
    {
        #region Variables
        /// <summary>
        /// Entity used for listing, reading, updating and deleting. A new page object, and so a new
        /// instance, is created for each request, so values set on it do not carry over between
        /// postbacks.
        /// </summary>
        Load dep = new Load();
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; postbacks rely on view state for the label and
            // the grid rows.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                    Response.Redirect("~/Default.aspx");
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // The grid is bound only here and in gvDept_PageIndexChanging; other handlers
                // reload the page to show changes.
                gvDept.DataSource = dep.GetLoads();
                gvDept.DataBind();
            }
        }
        #endregion
        #region "CARGO NAMES"
        /// <summary>
        /// Adds a cargo name once the page validators pass. A separate Load object is used for the
        /// duplicate check and the insert, so nothing set earlier on the dep field goes into the
        /// new record.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Load VM = new Load();
                    // ValidateLoad is given the trimmed name; when it returns true, nothing is
                    // inserted and the typed text stays in the box.
                    if (VM.ValidateLoad(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Cargo name is alredy exists, please enter new one");
                    }
                    else
                    {
                        VM.Load_Name = txtVeh.Text.Trim();
                        VM.AddLoad(VM);
                        Alert(this.Page, "New cargo name successfully added");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the entity layer are written straight into the response
                    // instead of being shown in an alert.
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Renames the checked grid row's record. Each checked row overwrites lSNO1, so if several
        /// were checked the last one in grid order is used.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
            try
            {
                long lSNO1 = 0;
                // dirborder stays true until a checked row is found, so it marks the "nothing
                // selected" case.
                bool dirborder = true;
                foreach (GridViewRow Row in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)Row.FindControl("rbDept");
                    if (rb.Checked)
                    {
                        // Cell index 2 must hold the serial number, which ties this code to the
                        // grid's column order in the markup.
                        lSNO1 = long.Parse(Row.Cells[2].Text);
                        dirborder = false;
                    }

                }
                if (!dirborder)
                {
                    // The same name check as on insert runs here; it receives only the name, not
                    // the selected serial.
                    if (dep.ValidateLoad(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Cargo name is alredy exists, please enter new one");
                    }
                    else
                    {
                        dep.SNO = lSNO1;
                        dep.Load_Name = txtVeh.Text.Trim();
                        dep.UpdateLoad(dep);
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

        /// <summary>
        /// Moves to the requested page and rebinds from a fresh GetLoads call, since the data
        /// source itself is not kept between requests.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetLoads();
            gvDept.DataBind();
        }

        /// <summary>
        /// Makes the radio buttons behave as one group across rows: all are cleared, the sender's
        /// row is checked again, and that row's record is loaded for editing.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long hfSNO = 0;
            foreach (GridViewRow Row in gvDept.Rows)
            {
                ((RadioButton)Row.FindControl("rbDept")).Checked = false;
            }

            RadioButton lnk = (RadioButton)sender;
            // A control inside a grid row has that GridViewRow as its NamingContainer, which gives
            // access to the row's cells.
            GridViewRow gvRow = (GridViewRow)lnk.NamingContainer;
            ((RadioButton)gvRow.FindControl("rbDept")).Checked = true;
            hfSNO = long.Parse(gvRow.Cells[2].Text);
            
            // EditLoad takes an int, so the serial read as a long is cast down here.
            Load um = dep.EditLoad((int)hfSNO);
            if (um != null)
            {
                txtVeh.Text = um.Load_Name;
            }
        }

        /// <summary>
        /// Deletes the checked row's record using the same row scan as btnUpdate_Click; this
        /// handler does not consult Page.IsValid.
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
                dep.DeleteLoad(lSNO1);
                Alert(this.Page, "Existing cargo name successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the cargo");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself drops the typed text and the row selection and
            // rebinds the grid from scratch.
            Response.Redirect("SetupLoad.aspx");
        }
        #endregion
        #region Miscellaneous Functions
        /// <summary>
        /// Registers a startup script that shows the message and then navigates back to
        /// SetupLoad.aspx, so the grid is rebuilt with the change. The message is placed inside a
        /// single-quoted JavaScript string.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupLoad.aspx';";
            // Both alert helpers register under the key "ALPS" for the page type; a second
            // registration with the same type and key in one request is ignored.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Shows the message only, keeping the page and its form state; it is used for a duplicate
        /// name or a missing selection.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Typed access to the master page so lbl_User can be set; the cast throws if the page runs
        /// under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        #endregion
    }
}
