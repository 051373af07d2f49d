/*
 * Admin page that grants screen and action rights to a designation. The designation dropdown's
 * value becomes Status_ID and its text becomes Designation. If the chosen designation already has
 * an assignment, the selection handler sends the user to UpdateScreens.aspx instead. On submit,
 * each of the 41 items of chkOpt is read by position and, when ticked, sets one matching Assign
 * property to "yes". AddAssign then stores the whole record, and the success alert reloads
 * AssignScreens.aspx so the form starts empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class AssignScreens : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The designation check and the header labels run only on the first request; postbacks
            // skip this whole block.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    // Redirect ends the response, so the session reads below are not reached
                    // without a Designation.
                    this.Response.Redirect("~/Default.aspx");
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
                    Assign a = new Assign();

                    // int.Parse throws if the selected value is empty or not a number, and the
                    // catch below then writes the message.
                    a.Status_ID = int.Parse(ddlDesig.SelectedValue);
                    a.Designation = ddlDesig.SelectedItem.Text;

                    // Positions are fixed: item 0 maps to FWD_ALE_ALC, item 1 to FWD_ADS_ALE and
                    // so on to item 40. Reordering the list items in the markup moves each right
                    // onto a different property with no error.
                    if (chkOpt.Items[0].Selected == true)
                    {
                        // Unticked items leave their property untouched, so this handler only ever
                        // writes "yes".
                        a.FWD_ALE_ALC = "yes";
                    }

                    if (chkOpt.Items[1].Selected == true)
                    {
                        a.FWD_ADS_ALE = "yes";
                    }

                    if (chkOpt.Items[2].Selected == true)
                    {
                        a.R_ALC_ALE = "yes";
                    }

                    if (chkOpt.Items[3].Selected == true)
                    {
                        a.FWD_DSE_ADS = "yes";
                    }

                    if (chkOpt.Items[4].Selected == true)
                    {
                        a.R_ALE_ADS = "yes";
                    }

                    if (chkOpt.Items[5].Selected == true)
                    {
                        a.A_Payment_DSE = "yes";
                    }

                    if (chkOpt.Items[6].Selected == true)
                    {
                        a.A_Permit_DSE = "yes";
                    }

                    if (chkOpt.Items[7].Selected == true)
                    {
                        a.FWD_DPS_DSE = "yes";
                    }

                    if (chkOpt.Items[8].Selected == true)
                    {
                        a.FWD_PS_DSE = "yes";
                    }

                    if (chkOpt.Items[9].Selected == true)
                    {
                        a.R_ADS_DSE = "yes";
                    }

                    if (chkOpt.Items[10].Selected == true)
                    {
                        a.R_Transporter_DSE = "yes";
                    }

                    if (chkOpt.Items[11].Selected == true)
                    {
                        a.FWD_PS_DPS = "yes";
                    }

                    if (chkOpt.Items[12].Selected == true)
                    {
                        a.R_DSE_DPS = "yes";
                    }


                    // Each remaining block follows the same pattern: one index, one property, and
                    // the same "yes" value.
                    if (chkOpt.Items[13].Selected == true)
                    {
                        a.FWD_DM_PS = "yes";
                    }

                    if (chkOpt.Items[14].Selected == true)
                    {
                        a.FWD_Minister_PS = "yes";
                    }

                    if (chkOpt.Items[15].Selected == true)
                    {
                        a.R_DSE_PS = "yes";
                    }

                    if (chkOpt.Items[16].Selected == true)
                    {
                        a.FWD_Minister_DM = "yes";
                    }

                    if (chkOpt.Items[17].Selected == true)
                    {
                        a.R_PS_DM = "yes";
                    }

                    if (chkOpt.Items[18].Selected == true)
                    {
                        a.R_PS_Minister = "yes";
                    }

                    if (chkOpt.Items[19].Selected == true)
                    {
                        a.r_DM_Minister = "yes";
                    }

                    if (chkOpt.Items[20].Selected == true)
                    {
                        a.Search_Permit_PO_WB = "yes";
                    }

                    if (chkOpt.Items[21].Selected == true)
                    {
                        a.Outbox = "yes";
                    }

                    if (chkOpt.Items[22].Selected == true)
                    {
                        a.Assign_User = "yes";
                    }

                    if (chkOpt.Items[23].Selected == true)
                    {
                        a.Transporter_Details = "yes";
                    }

                    if (chkOpt.Items[24].Selected == true)
                    {
                        a.Change_Password = "yes";
                    }


                    if (chkOpt.Items[25].Selected == true)
                    {
                        // Items 25 to 36 fill the run of properties whose names start with S_.
                        a.S_Categories = "yes";
                    }

                    if (chkOpt.Items[26].Selected == true)
                    {
                        a.S_Depts = "yes";
                    }
                    if (chkOpt.Items[27].Selected == true)
                    {
                        a.S_Axles = "yes";
                    }

                    if (chkOpt.Items[28].Selected == true)
                    {
                        a.S_Axle_Overload = "yes";
                    }

                    if (chkOpt.Items[29].Selected == true)
                    {
                        a.S_GVM_Overload = "yes";
                    }
                    if (chkOpt.Items[30].Selected == true)
                    {
                        a.S_P_Vehicles = "yes";
                    }

                    if (chkOpt.Items[31].Selected == true)
                    {
                        a.S_S_Vehicles = "yes";
                    }
                    if (chkOpt.Items[32].Selected == true)
                    {
                        a.S_Employees = "yes";
                    }

                    if (chkOpt.Items[33].Selected == true)
                    {
                        a.S_P_Fees = "yes";
                    }

                    if (chkOpt.Items[34].Selected == true)
                    {
                        a.S_P_Surcharge = "yes";
                    }
                    if (chkOpt.Items[35].Selected == true)
                    {
                        a.S_P_Days = "yes";
                    }

                    if (chkOpt.Items[36].Selected == true)
                    {
                        a.S_TANESCO_Height = "yes";
                    }

                    if (chkOpt.Items[37].Selected == true)
                    {
                        // Items 37 to 40 set the last four properties, ending with Assign_Screens.
                        a.Audit_Trail = "yes";
                    }
                    if (chkOpt.Items[38].Selected == true)
                    {
                        a.Reports = "yes";
                    }

                    if (chkOpt.Items[39].Selected == true)
                    {
                        a.Dynamic_Reports = "yes";
                    }
                    if (chkOpt.Items[40].Selected == true)
                    {
                        // Item 40 is the last index read. A chkOpt with fewer than 41 items makes
                        // the first missing index throw ArgumentOutOfRangeException, which lands
                        // in the catch before anything is saved.
                        a.Assign_Screens = "yes";
                    }

                    // Every flag is collected before this single save, so an exception earlier in
                    // the handler stores nothing.
                    a.AddAssign(a);

                    // Success

                    Alert(this.Page, "Assign screens successfully added");
                }
                catch (Exception ex)
                {
                    // Errors are written as raw text into the response and no alert is registered.
                    Response.Write(ex.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');window.location='AssignScreens.aspx';";
            // Alert and Alert1 share the key ALPS, so only the first one registered in a request
            // takes effect.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void ddlDesig_SelectedIndexChanged(object sender, EventArgs e)
        {
            Assign a = new Assign();
            // A true result from ValidateAssign is treated as an existing assignment for this
            // designation text.
            if (a.ValidateAssign(ddlDesig.SelectedItem.Text) == true)
            {
                // The designation text goes through Utility.GetEncryptedData before entering the
                // query string. Redirect then ends this request, so the form is never shown for an
                // already assigned designation.
                this.Response.Redirect("UpdateScreens.aspx?desig=" + Utility.GetEncryptedData(ddlDesig.SelectedItem.Text));
            }
        }

        public Default1_custom Master
        {
            // The cast gives access to lbl_User on the master; a different master type would throw
            // InvalidCastException.
            get { return (Default1_custom)base.Master; }
        }
    }
}
