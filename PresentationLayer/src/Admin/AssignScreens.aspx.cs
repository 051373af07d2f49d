/*
 * Records which screens a chosen designation may use. On submit, each of the first 41 items of the
 * chkOpt checkbox list, read by position, sets one string flag on a new Assign object to "yes",
 * and the object is then saved through AddAssign. Picking a designation first asks ValidateAssign
 * about its text; when that returns true, the user leaves for UpdateScreens.aspx with the text
 * encrypted in the query string. Any request without Session["AID"] is redirected to
 * ~/Default.aspx. Messages reach the browser as startup scripts registered through ScriptManager,
 * so they also run after partial postbacks.
 */
using System;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using System.Security.Cryptography;

namespace PresentationLayer.Admin
{
    public partial class AssignScreens : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, so a session that ends between clicks
            // still sends the user away. Response.Redirect with one argument ends the response, so
            // nothing below runs for such a request.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }


                
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Page.IsValid is false when any validator on the page failed, such as rfvDesig on the
            // designation list, and nothing is saved then.
            if (Page.IsValid)
            {
                try
                {


                    Assign obj = new Assign();

                    // Status_ID comes from the item value and Designation from its visible text. A
                    // value that is not an integer makes int.Parse throw, which lands in the catch
                    // below before anything is saved.
                    obj.Status_ID = int.Parse(ddlDesig.SelectedValue);
                    obj.Designation = ddlDesig.SelectedItem.Text;
                    
                    // Items are matched by index, not by value or text, so the order of items in
                    // chkOpt must follow this sequence from 0 to 40; inserting or moving an item
                    // shifts every later flag. Flags for unchecked items are not assigned here and
                    // keep whatever Assign starts them with. A list with fewer than 41 items makes
                    // Items[n] throw ArgumentOutOfRangeException, which the catch handles.
                    if (chkOpt.Items[0].Selected)
                    {
                        obj.FWD_ALE_ALC = "yes";
                    }

                    if (chkOpt.Items[1].Selected)
                    {
                        obj.FWD_ADS_ALE = "yes";
                    }

                    if (chkOpt.Items[2].Selected)
                    {
                        obj.R_ALC_ALE = "yes";
                    }

                    if (chkOpt.Items[3].Selected)
                    {
                        obj.FWD_DSE_ADS = "yes";
                    }

                    if (chkOpt.Items[4].Selected)
                    {
                        obj.R_ALE_ADS = "yes";
                    }

                    if (chkOpt.Items[5].Selected)
                    {
                        obj.A_Payment_DSE = "yes";
                    }

                    if (chkOpt.Items[6].Selected)
                    {
                        obj.A_Permit_DSE = "yes";
                    }

                    if (chkOpt.Items[7].Selected)
                    {
                        obj.FWD_DPS_DSE = "yes";
                    }

                    if (chkOpt.Items[8].Selected)
                    {
                        obj.FWD_PS_DSE = "yes";
                    }

                    if (chkOpt.Items[9].Selected)
                    {
                        obj.R_ADS_DSE = "yes";
                    }

                    if (chkOpt.Items[10].Selected)
                    {
                        obj.R_Transporter_DSE = "yes";
                    }

                    if (chkOpt.Items[11].Selected)
                    {
                        obj.FWD_PS_DPS = "yes";
                    }

                    if (chkOpt.Items[12].Selected)
                    {
                        obj.R_DSE_DPS = "yes";
                    }

                    if (chkOpt.Items[13].Selected)
                    {
                        obj.FWD_DM_PS = "yes";
                    }

                    if (chkOpt.Items[14].Selected)
                    {
                        obj.FWD_Minister_PS = "yes";
                    }
                    
                    if (chkOpt.Items[15].Selected)
                    {
                        obj.R_DSE_PS = "yes";
                    }

                    if (chkOpt.Items[16].Selected)
                    {
                        obj.FWD_Minister_DM = "yes";
                    }

                    if (chkOpt.Items[17].Selected)
                    {
                        obj.R_PS_DM = "yes";
                    }

                    if (chkOpt.Items[18].Selected)
                    {
                        obj.R_PS_Minister = "yes";
                    }

                    if (chkOpt.Items[19].Selected)
                    {
                        obj.r_DM_Minister = "yes";
                    }

                    if (chkOpt.Items[20].Selected)
                    {
                        obj.Search_Permit_PO_WB = "yes";
                    }

                    if (chkOpt.Items[21].Selected)
                    {
                        obj.Outbox = "yes";
                    }

                    
                    if (chkOpt.Items[22].Selected)
                    {
                        obj.Assign_User = "yes";
                    }

                    if (chkOpt.Items[23].Selected)
                    {
                        obj.Transporter_Details = "yes";
                    }

                    if (chkOpt.Items[24].Selected)
                    {
                        obj.Change_Password = "yes";
                    }

                    if (chkOpt.Items[25].Selected)
                    {
                        obj.S_Categories = "yes";
                    }

                    if (chkOpt.Items[26].Selected)
                    {
                        obj.S_Depts = "yes";
                    }

                    if (chkOpt.Items[27].Selected)
                    {
                        obj.S_Axles = "yes";
                    }

                    if (chkOpt.Items[28].Selected)
                    {
                        obj.S_Axle_Overload = "yes";
                    }

                    if (chkOpt.Items[29].Selected)
                    {
                        obj.S_GVM_Overload = "yes";
                    }

                    if (chkOpt.Items[30].Selected)
                    {
                        obj.S_P_Vehicles = "yes";
                    }

                    if (chkOpt.Items[31].Selected)
                    {
                        obj.S_S_Vehicles = "yes";
                    }

                    if (chkOpt.Items[32].Selected)
                    {
                        obj.S_Employees = "yes";
                    }

                    if (chkOpt.Items[33].Selected)
                    {
                        obj.S_P_Fees = "yes";
                    }

                    if (chkOpt.Items[34].Selected)
                    {
                        obj.S_P_Surcharge = "yes";
                    }

                    if (chkOpt.Items[35].Selected)
                    {
                        obj.S_P_Days = "yes";
                    }

                    if (chkOpt.Items[36].Selected)
                    {
                        obj.S_TANESCO_Height = "yes";
                    }
                    if (chkOpt.Items[37].Selected)
                    {
                        obj.Audit_Trail = "yes";
                    }
                    if (chkOpt.Items[38].Selected)
                    {
                        obj.Reports = "yes";
                    }
                    if (chkOpt.Items[39].Selected)
                    {
                        obj.Dynamic_Reports = "yes";
                    }
                    if (chkOpt.Items[40].Selected)
                    {
                        obj.Assign_Screens = "yes";
                    }
                    // The object passes itself to AddAssign, so the designation, Status_ID and
                    // every flag set above travel together as one record.
                    obj.AddAssign(obj);
                    // Besides showing the message, this alert sends the browser back to
                    // AssignScreens.aspx, a fresh GET that clears the selections.
                    Alert(this.Page, "Assign screens successfully added");
                }
                catch (Exception ex)
                {
                    // On failure the exception text is written into the response and no alert is
                    // registered.
                    Response.Write(ex.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a script that shows the message and then reloads this page. The key "ALPS" with
        /// the page type is shared with Alert1, and ScriptManager keeps only the first script
        /// registered under one type and key, so within one request only the first of the two calls
        /// takes effect.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
             string script = "alert('" + message + "');window.location='AssignScreens.aspx';";
             System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Same alert as Alert, without navigating away, so the user stays on the current form.
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void ddlDesig_SelectedIndexChanged(object sender, EventArgs e)
        {
            Assign obj = new Assign();

            // When ValidateAssign returns true for the selected text, the user goes to
            // UpdateScreens.aspx with that text, encrypted by Utility.GetEncryptedData, under the
            // "desig" key; otherwise the page stays and the submit path applies.
            if (obj.ValidateAssign(ddlDesig.SelectedItem.Text))
            {
                Response.Redirect("UpdateScreens.aspx?desig=" + Utility.GetEncryptedData(ddlDesig.SelectedItem.Text));
            }
            
        }

       
        
        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page runs
        /// under a master of another type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
