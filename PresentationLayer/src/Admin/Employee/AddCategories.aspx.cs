/*
 * Saves a width category, with its permit, escort and other yes/no requirements, after checking
 * that the width range is not already stored; on success it returns to Categories.aspx.
 */
using System;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class AddCategories : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // The session check sits inside the first-request branch, so postbacks are not
            // redirected when the session is missing.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.CategoryDetails obj = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                    // Both bounds are parsed before the lookup, so a non-decimal entry ends in the
                    // catch block rather than in the duplicate check.
                    if (obj.ValidateCategory(Decimal.Parse(txtWFrom.Text), Decimal.Parse(txtWTo.Text)))
                    {
                        Alert1(this.Page, "Width alredy exists, please enter new one");
                    }
                    else
                    {
                        obj.Width_From = Decimal.Parse(txtWFrom.Text);
                        obj.Width_To = Decimal.Parse(txtWTo.Text);
                        obj.Permit_Required = rblPR.SelectedValue;
                        obj.Weight_Ticket = rblWeight.SelectedValue;
                        obj.Escort_Veh_Required = rblEVR.SelectedValue;
                        // The escort vehicle count is optional and is only assigned when the box
                        // has text, because Int32.Parse throws on empty input.
                        if (!String.IsNullOrEmpty(txtNVR.Text))
                        {
                            obj.No_Of_Escor_Veh = Int32.Parse(txtNVR.Text);
                        }
                        obj.Letter_Trafic_Police = rblPolice.SelectedValue;
                        obj.Survey_Route_Report = rblRoute.SelectedValue;
                        obj.Advertisement = rblAdvg.SelectedValue;
                        obj.AddCategory(obj);
                        Alert(this.Page, "New category successfully added");
                    }

                }
                catch (Exception ex)
                {
                    // Parse or data-layer failures are written as HTML-encoded text into the
                    // response.
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        #region Specific

        /// <summary>
        /// Shows the message, then navigates to Categories.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Categories.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        /// <summary>
        /// Shows the message only and keeps the user on the form to change the widths.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        /// <summary>
        /// The escort count becomes required only when the selected value is exactly "yes". The
        /// comparison is case-sensitive, so any other value turns the validator off.
        /// </summary>
        protected void rblEVR_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rblEVR.SelectedValue.ToString() == "yes")
            {
                rfvNVR.Enabled = true;
            }
            else
            {
                rfvNVR.Enabled = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts base.Master so lbl_User can be set; it throws if the master page is another type.
        /// </summary>
        public PresentationLayer.Default1_custom Master
        {
            get { return (PresentationLayer.Default1_custom)base.Master; }
        }

        #endregion
    }
}
