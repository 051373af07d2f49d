/*
 * Lets a session-holding admin add a category made of a width range and several yes/no requirement
 * choices. Page_Load sends visitors without an AID session value to Default.aspx. On a valid
 * submit, ValidateCategory checks the range; if it is free, the form values go onto a
 * CategoryDetails and are saved with AddCategory. Results appear as JavaScript alerts registered
 * through ScriptManager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class AddCategories : System.Web.UI.Page
    {
        /// <summary>
        /// Casts the base master page to Default1_admin, so this property is typed for that master
        /// page.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the response by default, so no later handlers run for visitors without
            // an AID value.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                {
                    try
                    {
                        CategoryDetails clsloc = new CategoryDetails();
                        
                        // A true result means the range is taken, and nothing is saved; a
                        // non-numeric width makes decimal.Parse throw, ending in the catch below.
                        if (clsloc.ValidateCategory(decimal.Parse(txtWFrom.Text), decimal.Parse(txtWTo.Text)))
                        {
                            Alert1(this.Page, "Width alredy exists, please enter new one");
                        }
                        else
                        {
                            clsloc.Width_From = decimal.Parse(txtWFrom.Text);
                            clsloc.Width_To = decimal.Parse(txtWTo.Text);
                            clsloc.Permit_Required = rblPR.SelectedValue;
                            clsloc.Weight_Ticket = rblWeight.SelectedValue;
                            clsloc.Escort_Veh_Required = rblEVR.SelectedValue;
                            // An empty count leaves No_Of_Escor_Veh at whatever CategoryDetails
                            // gives it by default.
                            if (!string.IsNullOrEmpty(txtNVR.Text))
                            {
                                clsloc.No_Of_Escor_Veh = Int32.Parse(txtNVR.Text);
                            }
                            clsloc.Letter_Trafic_Police = rblPolice.SelectedValue;
                            clsloc.Survey_Route_Report = rblRoute.SelectedValue;
                            clsloc.Advertisement = rblAdvg.SelectedValue;
                            clsloc.AddCategory(clsloc);
                            this.Alert(this.Page, "New category successfully added");
                        }

                    }
                    catch (Exception ex)
                    {
                        Response.Write(ex.Message);
                    }

                }
            }
        }


        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }
        public void Alert(System.Web.UI.Page page, string message)
        {
            // After the alert is dismissed, the browser goes to Categories.aspx.
            string script = "alert('" + message + "');" + "window.location='Categories.aspx';";
            // Both alert helpers register under the key "RALRERIA", so only the first script registered
            // in a request is emitted.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Unlike Alert, this keeps the user on the form.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        protected void rblEVR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The comparison is case-sensitive, so only the exact value "yes" makes the vehicle
            // count required.
            if (rblEVR.SelectedValue == "yes")
            {
                rfvNVR.Enabled = true;
            }
            else
            {
                rfvNVR.Enabled = false;
            }
        }
    }
}
