/*
 * Lets an administrator add, edit and delete dimension categories. Each category is a width range
 * and a length range with yes/no answers for permit, escort vehicles, traffic police letter, route
 * survey and advertisement. Page_Load checks the session role, fetches this screen's rights and
 * shows only the permitted buttons, then fills the grid on the first request. Picking a row's
 * radio button loads that record into the form. Update and Delete later find the chosen row by
 * scanning the grid for the checked radio and reading its key from the second cell. Successful
 * writes end with Alert, which reloads the page; refusals use Alert1 and keep the form as it is.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupCategory : System.Web.UI.Page
    {
        #region Page Load
        /// <summary>
        /// Runs on every request, postbacks included, so the rights check and button visibility are
        /// applied again each time; labels and grid data are set only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights ar = new ARights();
            string Urole = string.Empty;
            string SCode = string.Empty;
            // Response.Redirect with only a URL ends the response, so the Session read below is
            // not reached when the role key is missing.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            Urole = Session["RCODE"].ToString();
            // The admin menu record for the role supplies the menu code; when none comes back,
            // SCode stays empty and is still passed to GetScreen.
            ARights MScreen = ar.GetScreen_EMP_Admin(Urole);
            if (MScreen != null)
            {
                SCode = MScreen.MCode;
            }
            // Rights flags are compared with the literal strings Y and N. When no rights record
            // comes back, the buttons keep their markup visibility and the page goes on loading.
            ARights AR = ar.GetScreen(Urole, SCode, "Category");
            if (AR != null)
            {
                // Only an all-N record sends the user to the dashboard. A record with Y for View
                // and N for the rest stays on the page with all three action buttons hidden.
                if (AR.Add == "N" && AR.Update == "N" && AR.Delete == "N" && AR.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                else
                {
                    if (AR.Add == "Y")
                    {
                        btnSubmit.Visible = true;
                    }
                    else
                    {
                        btnSubmit.Visible = false;
                    }
                    if (AR.Update == "Y")
                    {
                        btnUpdate.Visible = true;
                    }
                    else
                    {
                        btnUpdate.Visible = false;
                    }
                    if (AR.Delete == "Y")
                    {
                        btnDelete.Visible = true;
                    }
                    else
                    {
                        btnDelete.Visible = false;
                    }
                }
            }
            if (!this.Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // Matches the escort-count box to the escort answer on first render; the same rule
                // runs in rblEVR_SelectedIndexChanged and after a row is loaded.
                if (rblEVR.SelectedValue == "yes")
                {
                    txtNVR.Enabled = true;
                }
                else
                {
                    txtNVR.Enabled = false;
                    txtNVR.Text = "";
                }
                CategoryDetails CD = new CategoryDetails();
                // The grid is bound only here and on paging, so on other postbacks its rows are
                // rebuilt from view state; the Update and Delete scans read those rows.
                gvDept.DataSource = CD.GetCategoryDetails();
                gvDept.DataBind();
            }
        }
        #endregion

        #region Button Click Events

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    CategoryDetails Cate = new CategoryDetails();
                    // Only the width range is checked against existing categories; the lengths and
                    // answers play no part. A non-numeric width throws here, and the catch below
                    // writes the message to the response.
                    if (Cate.ValidateCategory(decimal.Parse(txtWFrom.Text), decimal.Parse(txtWTo.Text)))
                    {
                        Alert1(this.Page, "Width alredy exists, please enter new one");
                    }
                    else
                    {
                        Cate.Width_From = decimal.Parse(txtWFrom.Text);
                        Cate.Width_To = decimal.Parse(txtWTo.Text);
                        Cate.Length_From = decimal.Parse(txtLFrom.Text);
                        Cate.Length_To = decimal.Parse(txtLTo.Text);
                        Cate.Permit_Required = rblPR.SelectedValue;
                        Cate.Escort_Veh_Required = rblEVR.SelectedValue;
                        // A blank escort count, as when the escort answer is not yes, leaves
                        // No_Of_Escor_Veh at whatever the new object holds.
                        if (!string.IsNullOrEmpty(txtNVR.Text))
                        {
                            Cate.No_Of_Escor_Veh = int.Parse(txtNVR.Text);
                        }
                        Cate.Letter_Trafic_Police = rblPolice.SelectedValue;
                        Cate.Survey_Route_Report = rblRoute.SelectedValue;
                        Cate.Advertisement = rblAdvg.SelectedValue;
                        Cate.AddCategory(Cate);
                        // Alert reloads the page after the message, which clears the form and
                        // rebinds the grid.
                        Alert(this.Page, "New category successfully added");
                    }
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    //FIND RADIOBUTTON
                    long rw = 0;
                    bool empty = true;
                    // Every row is scanned, and if more than one radio were checked the last one
                    // wins. The key is the second cell's text, e.g. a cell showing 12 gives rw =
                    // 12.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                        if (rdoTick.Checked == true)
                        {
                            rw = long.Parse(row.Cells[1].Text);
                            empty = false;
                        }
                    }
                    if (!empty)
                    {
                        CategoryDetails Cate = new CategoryDetails();
                        NewPermit Np = new NewPermit();
                        Cate.ECategoryDetails(rw);
                        Cate.Dim_Cat_Sno = (int)rw;
                        // The row is overwritten with the form values; no width-range check runs
                        // on this path.
                        Cate.Width_From = decimal.Parse(txtWFrom.Text);
                        Cate.Width_To = decimal.Parse(txtWTo.Text);
                        Cate.Length_From = decimal.Parse(txtLFrom.Text);
                        Cate.Length_To = decimal.Parse(txtLTo.Text);
                        Cate.Permit_Required = rblPR.SelectedValue;
                        Cate.Escort_Veh_Required = rblEVR.SelectedValue;
                        if (!string.IsNullOrEmpty(txtNVR.Text))
                        {
                            // Same rule as on add: a blank count sets nothing.
                            Cate.No_Of_Escor_Veh = int.Parse(txtNVR.Text);
                        }
                        Cate.Letter_Trafic_Police = rblPolice.SelectedValue;
                        Cate.Survey_Route_Report = rblRoute.SelectedValue;
                        Cate.Advertisement = rblAdvg.SelectedValue;
                        Cate.UpdateCategory(Cate);
                        Alert(this.Page, "Category data successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the category");
                    }
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index has to be set before rebinding, and the data is fetched again
            // because the grid keeps no data source between requests.
            gvDept.PageIndex = e.NewPageIndex;
            CategoryDetails CD = new CategoryDetails();
            gvDept.DataSource = CD.GetCategoryDetails();
            gvDept.DataBind();
        }

        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long did = 0;
                // Radio buttons in different grid rows sit in different naming containers, so they
                // do not clear each other; this loop unchecks all of them before checking the
                // sender's row, which leaves one selection.
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                    rdoTick.Checked = false;
                }
                RadioButton rb = (RadioButton)sender;
                GridViewRow currentRow = (GridViewRow)rb.NamingContainer;
                RadioButton rbtn = ((RadioButton)currentRow.FindControl("rbDept"));
                rbtn.Checked = true;
                did = long.Parse(currentRow.Cells[1].Text);
                CategoryDetails Cate = new CategoryDetails();
                // The record for the key in the second cell is copied into the form so that Update
                // edits it.
                CategoryDetails CD = Cate.ECategoryDetails(did);
                if (CD != null)
                {
                    txtWFrom.Text = Convert.ToString(CD.Width_From);
                    txtWTo.Text = Convert.ToString(CD.Width_To);
                    txtLFrom.Text = Convert.ToString(CD.Length_From);
                    txtLTo.Text = Convert.ToString(CD.Length_To);
                    rblPR.SelectedValue = CD.Permit_Required;
                    txtNVR.Text = Convert.ToString(CD.No_Of_Escor_Veh);
                    // A stored count of 0 is shown as a blank box.
                    if (txtNVR.Text == "0")
                    {
                        txtNVR.Text = "";
                    }
                    // Assigning SelectedValue with a value that is not in the list throws; the
                    // empty catch below then leaves the form partly filled and shows no message.
                    rblEVR.SelectedValue = CD.Escort_Veh_Required;
                    rblPolice.SelectedValue = CD.Letter_Trafic_Police;
                    rblRoute.SelectedValue = CD.Survey_Route_Report;
                    rblAdvg.SelectedValue = CD.Advertisement;
                    // Runs after the stored values are in place, so a record whose escort answer
                    // is not yes ends with a disabled, empty count box.
                    if (rblEVR.SelectedValue == "yes")
                    {
                        txtNVR.Enabled = true;
                    }
                    else
                    {
                        txtNVR.Enabled = false;
                        txtNVR.Text = "";
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unlike Submit and Update, this handler does not check Page.IsValid and has no try/catch.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            //FIND RADIOBUTTON
            long rw = 0;
            bool empty = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                if (rdoTick.Checked == true)
                {
                    rw = long.Parse(row.Cells[1].Text);
                    empty = false;
                }
            }
            if (!empty)
            {
                CategoryDetails Cate = new CategoryDetails();
                NewPermit Np = new NewPermit();
                CategoryDetails CD = Cate.ECategoryDetails(rw);
                // When the selected key no longer has a record, nothing happens and no message
                // shows.
                if (CD != null)
                {
                    // A category still linked to a permit is refused with Alert1, which keeps the
                    // selection on screen.
                    if (Np.ValidateCategory(rw))
                    {
                        Alert1(this.Page, "This category mapped with existing permit, you cannot delete this category");
                    }
                    else
                    {
                        Cate.DeleteCategory((int)rw);
                        Alert(this.Page, "Category data successfully deleted");
                    }
                }
            }
            else
            {
                Alert1(this.Page, "Please select the category");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself drops all input and the row selection and runs a
            // fresh first load.
            Response.Redirect("SetupCategory.aspx");
        }

        protected void rblEVR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The compare is against lowercase yes; any other value disables and empties the count
            // box, so Submit and Update then skip the count.
            if (rblEVR.SelectedValue == "yes")
            {
                txtNVR.Enabled = true;
            }
            else
            {
                txtNVR.Enabled = false;
                txtNVR.Text = "";
            }
        }
        #endregion

        #region For Msg bOX
        /// <summary>
        /// Both helpers register under the same type and the key ALPS, so only the first
        /// registration in a request is emitted. ScriptManager's RegisterStartupScript also works
        /// on UpdatePanel partial postbacks. The message sits inside single quotes, so it must not
        /// contain one.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupCategory.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message without navigating, so the form and grid selection stay as they were.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        /// <summary>
        /// Hides Page.Master behind a cast to the site master type so Page_Load can set lbl_User;
        /// the cast throws if the page runs under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
    }
}
