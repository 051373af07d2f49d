/*
 * Admin page for maintaining dimension categories: width and length ranges together with permit,
 * escort vehicle, police letter, route survey and advertisement choices. A GridView lists the
 * categories from CategoryDetails.GetCategoryDetails. Choosing a row's radio button copies that
 * record into the form, and Submit, Update and Delete then act on the form fields and on whichever
 * row is checked. Results are shown through startup-script alerts: Alert also sends the browser
 * back to SetupCategory.aspx so the grid reloads, while Alert1 leaves the form as it is. Requests
 * whose session holds no AID are redirected to the start page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Admin
{
    public partial class SetupCategory : System.Web.UI.Page
    {
        /// <summary>
        /// Typed access to the master page; the explicit cast throws if the page runs under a
        /// master of any other type.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

        /// <summary>
        /// Runs on every request, so the session check guards postbacks as well as the first load,
        /// while grid binding and the escort field state are set only on the first, non-postback
        /// load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                // Response.Redirect ends the response, so nothing below runs for a visitor without
                // an AID.
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                /* Load category details*/
                BusinessLayer.BusinessEntities.Admin.CategoryDetails ObjCat = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                gvDept.DataSource = ObjCat.GetCategoryDetails();
                gvDept.DataBind();

                // The vehicle count box is usable only when escort vehicles is "yes"; any other
                // value, including no selection (an empty SelectedValue), disables and clears it
                // so no stale count is carried into a save.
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
        #region Create category
        /// <summary>
        /// Creates a category from the form once the page validators pass. ValidateCategory is
        /// checked first on the width range, and a true result stops the insert with a
        /// non-redirecting alert so the entered values stay in the form.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    /* Create category details*/
                    BusinessLayer.BusinessEntities.Admin.CategoryDetails ObjCat = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();

                    // decimal.Parse throws on text it cannot read; that lands in the catch below,
                    // which writes only the exception message to the response.
                    if (ObjCat.ValidateCategory(decimal.Parse(txtWFrom.Text), decimal.Parse(txtWTo.Text)))
                    {
                        Alert1(this.Page, "Width alredy exists, please enter new one");
                    }
                    else {

                        ObjCat.Width_From = decimal.Parse(txtWFrom.Text);
                        ObjCat.Width_To = decimal.Parse(txtWTo.Text);
                        ObjCat.Length_From = decimal.Parse(txtLFrom.Text);
                        ObjCat.Length_To = decimal.Parse(txtLTo.Text);
                        ObjCat.Permit_Required = rblPR.SelectedValue;
                        ObjCat.Escort_Veh_Required = rblEVR.SelectedValue;
                        // An empty count box, as when escort is not "yes" and the box was cleared,
                        // leaves No_Of_Escor_Veh at the value the new object starts with.
                        if (!string.IsNullOrEmpty(txtNVR.Text))
                        {
                            ObjCat.No_Of_Escor_Veh = int.Parse(txtNVR.Text);
                        }

                        ObjCat.Letter_Trafic_Police = rblPolice.SelectedValue;
                        ObjCat.Survey_Route_Report = rblRoute.SelectedValue;
                        ObjCat.Advertisement = rblAdvg.SelectedValue;

                        /* add entry into database*/
                        ObjCat.AddCategory(ObjCat);
                        // Alert navigates back to this page after the message, so the grid is
                        // bound again with the new row on a fresh load.
                        Alert(this.Page, "New category successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion

        #region Update category
        /// <summary>
        /// Updates the category whose grid radio button is checked. The row scan keeps the serial
        /// number from column 1 of the last checked row; if none is checked the user is asked to
        /// select one. The new data comes entirely from the form fields.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long SNo = 0;
                    bool Not_Selected = true;
                    foreach (GridViewRow gvRow in gvDept.Rows)
                    {
                        RadioButton rbtn = (RadioButton)gvRow.FindControl("rbDept");
                        if (rbtn.Checked == true)
                        {
                            // Cell 1 holds the serial number as text; long.Parse throws if it is
                            // empty or not numeric, and the catch reports the message.
                            SNo = long.Parse(gvRow.Cells[1].Text);
                            Not_Selected = false;
                        }
                    }
                    /* Update category details*/
                    if (Not_Selected == false)
                    {

                        BusinessLayer.BusinessEntities.Admin.CategoryDetails ObjCat = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                        BusinessLayer.BusinessEntities.Transporter.NewPermit ObjPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();

                        ObjCat.ECategoryDetails(SNo);
                        // The cast to int runs unchecked by default, so a serial number beyond int
                        // range would wrap rather than throw.
                        ObjCat.Dim_Cat_Sno = (int)SNo;
                        ObjCat.Width_From = decimal.Parse(txtWFrom.Text);
                        ObjCat.Width_To = decimal.Parse(txtWTo.Text);
                        ObjCat.Length_From = decimal.Parse(txtLFrom.Text);
                        ObjCat.Length_To = decimal.Parse(txtLTo.Text);
                        ObjCat.Permit_Required = rblPR.SelectedValue;
                        ObjCat.Escort_Veh_Required = rblEVR.SelectedValue;
                        if (!string.IsNullOrEmpty(txtNVR.Text))
                        {
                            ObjCat.No_Of_Escor_Veh = int.Parse(txtNVR.Text);
                        }
                        ObjCat.Letter_Trafic_Police = rblPolice.SelectedValue;
                        ObjCat.Survey_Route_Report = rblRoute.SelectedValue;
                        ObjCat.Advertisement = rblAdvg.SelectedValue;
                        ObjCat.UpdateCategory(ObjCat);

                        Alert(this.Page, "Category data successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the category");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Because the grid is bound only on the first load, paging must set the data source again
        /// and rebind for the new page index to render.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            /* Load category details*/
            BusinessLayer.BusinessEntities.Admin.CategoryDetails ObjCat = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            gvDept.DataSource = ObjCat.GetCategoryDetails();
            gvDept.DataBind();
        }

        #region Grid function

        /// <summary>
        /// Handles a change on a row's radio button. Buttons in separate grid rows do not form one
        /// group, so all rows are unchecked and the sender's row is rechecked to keep a single
        /// selection. The selected record is then loaded into the form; any exception is ignored,
        /// so fields filled before the failure keep their new values.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long SNo = 0;
                /* Clear all the radion buttons in gird*/
                foreach (GridViewRow gvRow in gvDept.Rows)
                {                   
                    RadioButton rbtn = (RadioButton)gvRow.FindControl("rbDept");
                    rbtn.Checked = false;
                }

                RadioButton rb = (RadioButton)sender;
                // A control inside a grid template has its GridViewRow as naming container, which
                // yields the row of the clicked button.
                GridViewRow row = (GridViewRow)rb.NamingContainer;

                RadioButton rb1 = (RadioButton)row.FindControl("rbDept");
                rb1.Checked = true;

                /* get the Selected SlNo from Grid view */
                SNo = long.Parse(row.Cells[1].Text);

               
                /*Load selected record in edit mode */
                BusinessLayer.BusinessEntities.Admin.CategoryDetails ObjAtt = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                BusinessLayer.BusinessEntities.Admin.CategoryDetails Att = ObjAtt.ECategoryDetails(SNo);

                if (Att != null)
                {
                    txtWFrom.Text = Convert.ToString(Att.Width_From);
                    txtWTo.Text = Convert.ToString(Att.Width_To);
                    txtLFrom.Text = Convert.ToString(Att.Length_From);
                    txtLTo.Text = Convert.ToString(Att.Length_To);
                    // Setting SelectedValue to a value absent from the list throws, which ends
                    // filling here and is absorbed by the empty catch.
                    rblPR.SelectedValue = Att.Permit_Required;
                    txtNVR.Text = Convert.ToString(Att.No_Of_Escor_Veh);
                    // A stored count of 0 is shown as an empty box rather than "0".
                    if (txtNVR.Text == "0") { txtNVR.Text = ""; }
                    rblEVR.SelectedValue = Att.Escort_Veh_Required;
                    rblPolice.SelectedValue = Att.Letter_Trafic_Police;
                    rblRoute.SelectedValue = Att.Survey_Route_Report;
                    rblAdvg.SelectedValue = Att.Advertisement;

                    // Reapplies the escort rule after loading, so a record whose escort value is
                    // not "yes" disables and clears the count just shown.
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
            catch (Exception ex)
            { }
        }

        #endregion

        #region Delete Category
        /// <summary>
        /// Deletes the checked category unless NewPermit.ValidateCategory returns true for its
        /// serial number, in which case the user is told it is mapped to a permit and nothing is
        /// removed. No try/catch surrounds this handler, so parse or data errors propagate from
        /// here.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long SNo = 0;

            bool Not_Selected = true;
            foreach (GridViewRow gvRow in gvDept.Rows)
            {
                RadioButton rbtn = (RadioButton)gvRow.FindControl("rbDept");
                if (rbtn.Checked == true)
                {
                    SNo = long.Parse(gvRow.Cells[1].Text);
                    Not_Selected = false;
                }
            }
            if (Not_Selected == false)
            {

                BusinessLayer.BusinessEntities.Admin.CategoryDetails ObjCat = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                BusinessLayer.BusinessEntities.Transporter.NewPermit ObjPermit1 = new BusinessLayer.BusinessEntities.Transporter.NewPermit();

                BusinessLayer.BusinessEntities.Admin.CategoryDetails ObjCatDetails = ObjCat.ECategoryDetails(SNo);
                // When no record is found for the serial number, nothing is deleted and no alert
                // is shown.
                if (ObjCatDetails != null)
                {
                   if(ObjPermit1.ValidateCategory(SNo))
                    {
                        Alert1(this.Page,"This category mapped with existing permit, you cannot delete this category");
                        return;
                    }
                    ObjCat.DeleteCategory((int)SNo);
                    Alert(this.Page, "Category data successfully deleted");
                }
            }
            else
            {
                Alert1(this.Page, "Please select the category");
            }
        }
        #endregion

        /// <summary>
        /// Redirecting to the page itself discards the form and selection and reloads the grid on a
        /// fresh request.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupCategory.aspx");
        }

        /// <summary>
        /// Same escort rule as on first load, applied whenever the escort choice changes.
        /// </summary>
        protected void rblEVR_SelectedIndexChanged(object sender, EventArgs e)
        {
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

        #region Alert Functions
        /// <summary>
        /// Both alert helpers register under the same type and key "ALPS", so only the first script
        /// registered during a request is emitted. This one follows the message by navigating to
        /// SetupCategory.aspx, reloading the page.
        /// </summary>
        public void Alert(System.Web.UI.Page page, String message)
        {
            string script = "alert('" + message + "');window.location='SetupCategory.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message without navigating, leaving the form values in place for correction.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, String message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion
    }
}
