/*
 * Lets an admin view and change which screens a designation may open, using chkOpt items 0 through
 * 40, one per Assign flag. Page_Load decodes the designation from the desig query string on every
 * request. On first load it fetches that designation's Assign record and checks each box whose
 * flag is "yes". btnSubmit_Click builds a fresh Assign from the dropdown and the boxes and passes
 * it to UpdateAssign. Both methods rely on the same fixed index-to-flag order, which must match
 * the item order of chkOpt in the markup. Changing the dropdown reloads either this page or
 * AssignScreens.aspx, depending on ValidateAssign.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateScreens : System.Web.UI.Page
    {
        /// <summary>
        /// Designation text from the desig query string. A new page instance is created per
        /// request, so this is refilled in Page_Load on every request, postbacks included, and
        /// keeps its initial value when the parameter is missing.
        /// </summary>
        string desig = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the postback check, so event handlers such as lnkeas_Click see the
            // decoded value on postbacks too.
            if (!string.IsNullOrEmpty(Request.QueryString["desig"]))
            {
                desig = Utility.DecodeFrom64(Request.QueryString["desig"]);
            }

            if (!Page.IsPostBack)
            {

                // This guard runs on first load only. Without a Designation in session the user is
                // sent to the default page. Response.Redirect(string) ends the response, so the
                // code below is not reached in that case.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";

                Master.lbl_User = Session["EFullName"].ToString();

                // Clears every box first, so only flags read back below as "yes" end up checked,
                // whatever selected state the markup declares.
                foreach(ListItem li in chkOpt.Items)
                {
                    li.Selected = false;
                }

                Assign assign = new Assign();
                // The lookup is keyed by the designation text. A null result leaves every box
                // unchecked and the dropdown at its default selection.
                Assign screens = assign.GetScreens(desig);
                if (screens != null)
                {

                    // Selects the designation by Status_ID, so the dropdown's item values must be
                    // status IDs. These are the same values btnSubmit_Click parses back with
                    // int.Parse.
                    ddlDesig.SelectedValue = screens.Status_ID.ToString();


                    // Each flag maps to one fixed index in chkOpt. The comparison is an exact,
                    // case-sensitive string match, so a stored "Yes" or "yes " leaves its box
                    // unchecked. The index order here must match btnSubmit_Click and the markup,
                    // or flags are shown and saved against the wrong screen.
                    if (screens.FWD_ALE_ALC == "yes")
                    {
                        chkOpt.Items[0].Selected = true;
                    }

                    if (screens.FWD_ADS_ALE == "yes")
                    {
                        chkOpt.Items[1].Selected = true;
                    }

                    if (screens.R_ALC_ALE == "yes")
                    {
                        chkOpt.Items[2].Selected = true;
                    }

                    if (screens.FWD_DSE_ADS == "yes")
                    {
                        chkOpt.Items[3].Selected = true;
                    }

                    if (screens.R_ALE_ADS == "yes")
                    {
                        chkOpt.Items[4].Selected = true;
                    }

                    if (screens.A_Payment_DSE == "yes")
                    {
                        chkOpt.Items[5].Selected = true;
                    }

                    if (screens.A_Permit_DSE == "yes")
                    {
                        chkOpt.Items[6].Selected = true;
                    }

                    if (screens.FWD_DPS_DSE == "yes")
                    {
                        chkOpt.Items[7].Selected = true;
                    }

                    if (screens.FWD_PS_DSE == "yes")
                    {
                        chkOpt.Items[8].Selected = true;
                    }

                    if (screens.R_ADS_DSE == "yes")
                    {
                        chkOpt.Items[9].Selected = true;
                    }

                    if (screens.R_Transporter_DSE == "yes")
                    {
                        chkOpt.Items[10].Selected = true;
                    }

                    if (screens.FWD_PS_DPS == "yes")
                    {
                        chkOpt.Items[11].Selected = true;
                    }

                    if (screens.R_DSE_DPS == "yes")
                    {
                        chkOpt.Items[12].Selected = true;
                    }

                    if (screens.FWD_DM_PS == "yes")
                    {
                        chkOpt.Items[13].Selected = true;
                    }

                    if (screens.FWD_Minister_PS == "yes")
                    {
                        chkOpt.Items[14].Selected = true;
                    }

                    if (screens.R_DSE_PS == "yes")
                    {
                        chkOpt.Items[15].Selected = true;
                    }

                    if (screens.FWD_Minister_DM == "yes")
                    {
                        chkOpt.Items[16].Selected = true;
                    }

                    if (screens.R_PS_DM == "yes")
                    {
                        chkOpt.Items[17].Selected = true;
                    }

                    if (screens.R_PS_Minister == "yes")
                    {
                        chkOpt.Items[18].Selected = true;
                    }

                    if (screens.r_DM_Minister == "yes")
                    {
                        chkOpt.Items[19].Selected = true;
                    }

                    if (screens.Search_Permit_PO_WB == "yes")
                    {
                        chkOpt.Items[20].Selected = true;
                    }

                    if (screens.Outbox == "yes")
                    {
                        chkOpt.Items[21].Selected = true;
                    }

                    if (screens.Assign_User == "yes")
                    {
                        chkOpt.Items[22].Selected = true;
                    }

                    if (screens.Transporter_Details == "yes")
                    {
                        chkOpt.Items[23].Selected = true;
                    }

                    if (screens.Change_Password == "yes")
                    {
                        chkOpt.Items[24].Selected = true;
                    }

                    if (screens.S_Categories == "yes")
                    {
                        chkOpt.Items[25].Selected = true;
                    }

                    if (screens.S_Depts == "yes")
                    {
                        chkOpt.Items[26].Selected = true;
                    }

                    if (screens.S_Axles == "yes")
                    {
                        chkOpt.Items[27].Selected = true;
                    }

                    if (screens.S_Axle_Overload == "yes")
                    {
                        chkOpt.Items[28].Selected = true;
                    }

                    if (screens.S_GVM_Overload == "yes")
                    {
                        chkOpt.Items[29].Selected = true;
                    }

                    if (screens.S_P_Vehicles == "yes")
                    {
                        chkOpt.Items[30].Selected = true;
                    }

                    if (screens.S_S_Vehicles == "yes")
                    {
                        chkOpt.Items[31].Selected = true;
                    }

                    if (screens.S_Employees == "yes")
                    {
                        chkOpt.Items[32].Selected = true;
                    }

                    if (screens.S_P_Fees == "yes")
                    {
                        chkOpt.Items[33].Selected = true;
                    }

                    if (screens.S_P_Surcharge == "yes")
                    {
                        chkOpt.Items[34].Selected = true;
                    }

                    if (screens.S_P_Days == "yes")
                    {
                        chkOpt.Items[35].Selected = true;
                    }

                    if (screens.S_TANESCO_Height == "yes")
                    {
                        chkOpt.Items[36].Selected = true;
                    }

                    if (screens.Audit_Trail == "yes")
                    {
                        chkOpt.Items[37].Selected = true;
                    }

                    if (screens.Reports == "yes")
                    {
                        chkOpt.Items[38].Selected = true;
                    }

                    if (screens.Dynamic_Reports == "yes")
                    {
                        chkOpt.Items[39].Selected = true;
                    }

                    // Index 40 is the last item read here and in btnSubmit_Click. Any further
                    // chkOpt item is neither filled from nor saved to the record.
                    if (screens.Assign_Screens == "yes")
                    {
                        chkOpt.Items[40].Selected = true;
                    }
                }
                
              
            }
           
        }

        /// <summary>
        /// Saves the checkbox state for the selected designation by building a new Assign object
        /// and handing it to UpdateAssign. It does not reuse the record loaded in Page_Load.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Page.IsValid reflects the page's validators, such as the required-field check on the
            // dropdown. When any of them fails, nothing is saved.
            if (Page.IsValid)
            {
                try
                {
                    Assign assign = new Assign();

                    // int.Parse throws FormatException for an empty or non-numeric value. The
                    // catch below then writes the message to the response instead of showing an
                    // alert.
                    assign.Status_ID = int.Parse(ddlDesig.SelectedValue);
                    assign.Designation = ddlDesig.SelectedItem.Text;

                    // Only checked boxes set their property, to "yes". Unchecked ones leave the
                    // property at whatever a new Assign holds, so this handler writes no other
                    // value itself. Indices follow the same order as in Page_Load.
                    if (chkOpt.Items[0].Selected)
                    {
                        assign.FWD_ALE_ALC = "yes";
                    }

                    if (chkOpt.Items[1].Selected)
                    {
                        assign.FWD_ADS_ALE = "yes";
                    }

                    if (chkOpt.Items[2].Selected)
                    {
                        assign.R_ALC_ALE = "yes";
                    }

                    if (chkOpt.Items[3].Selected)
                    {
                        assign.FWD_DSE_ADS = "yes";
                    }

                    if (chkOpt.Items[4].Selected)
                    {
                        assign.R_ALE_ADS = "yes";
                    }

                    if (chkOpt.Items[5].Selected)
                    {
                        assign.A_Payment_DSE = "yes";
                    }

                    if (chkOpt.Items[6].Selected)
                    {
                        assign.A_Permit_DSE = "yes";
                    }

                    if (chkOpt.Items[7].Selected)
                    {
                        assign.FWD_DPS_DSE = "yes";
                    }

                    if (chkOpt.Items[8].Selected)
                    {
                        assign.FWD_PS_DSE = "yes";
                    }

                    if (chkOpt.Items[9].Selected)
                    {
                        assign.R_ADS_DSE = "yes";
                    }

                    if (chkOpt.Items[10].Selected)
                    {
                        assign.R_Transporter_DSE = "yes";
                    }

                    if (chkOpt.Items[11].Selected)
                    {
                        assign.FWD_PS_DPS = "yes";
                    }

                    if (chkOpt.Items[12].Selected)
                    {
                        assign.R_DSE_DPS = "yes";
                    }

                    if (chkOpt.Items[13].Selected)
                    {
                        assign.FWD_DM_PS = "yes";
                    }

                    if (chkOpt.Items[14].Selected)
                    {
                        assign.FWD_Minister_PS = "yes";
                    }

                    if (chkOpt.Items[15].Selected)
                    {
                        assign.R_DSE_PS = "yes";
                    }

                    if (chkOpt.Items[16].Selected)
                    {
                        assign.FWD_Minister_DM = "yes";
                    }

                    if (chkOpt.Items[17].Selected)
                    {
                        assign.R_PS_DM = "yes";
                    }

                    if (chkOpt.Items[18].Selected)
                    {
                        assign.R_PS_Minister = "yes";
                    }

                    if (chkOpt.Items[19].Selected)
                    {
                        assign.r_DM_Minister = "yes";
                    }

                    if (chkOpt.Items[20].Selected)
                    {
                        assign.Search_Permit_PO_WB  = "yes";
                    }

                    if (chkOpt.Items[21].Selected)
                    {
                        assign.Outbox = "yes";
                    }

                    if (chkOpt.Items[22].Selected)
                    {
                        assign.Assign_User = "yes";
                    }

                    if (chkOpt.Items[23].Selected)
                    {
                        assign.Transporter_Details = "yes";
                    }

                    if (chkOpt.Items[24].Selected)
                    {
                        assign.Change_Password = "yes";
                    }

                    if (chkOpt.Items[25].Selected)
                    {
                        assign.S_Categories = "yes";
                    }

                    if (chkOpt.Items[26].Selected)
                    {
                        assign.S_Depts = "yes";
                    }

                    if (chkOpt.Items[27].Selected)
                    {
                        assign.S_Axles = "yes";
                    }

                    if (chkOpt.Items[28].Selected)
                    {
                        assign.S_Axle_Overload = "yes";
                    }

                    if (chkOpt.Items[29].Selected)
                    {
                        assign.S_GVM_Overload = "yes";
                    }

                    if (chkOpt.Items[30].Selected)
                    {
                        assign.S_P_Vehicles = "yes";
                    }

                    if (chkOpt.Items[31].Selected)
                    {
                        assign.S_S_Vehicles = "yes";
                    }

                    if (chkOpt.Items[32].Selected)
                    {
                        assign.S_Employees = "yes";
                    }

                    if (chkOpt.Items[33].Selected)
                    {
                        assign.S_P_Fees = "yes";
                    }

                    if (chkOpt.Items[34].Selected)
                    {
                        assign.S_P_Surcharge = "yes";
                    }

                    if (chkOpt.Items[35].Selected)
                    {
                        assign.S_P_Days = "yes";
                    }

                    if (chkOpt.Items[36].Selected)
                    {
                        assign.S_TANESCO_Height = "yes";
                    }

                    if (chkOpt.Items[37].Selected)
                    {
                        assign.Audit_Trail = "yes";
                    }

                    if (chkOpt.Items[38].Selected)
                    {
                        assign.Reports = "yes";
                    }

                    if (chkOpt.Items[39].Selected)
                    {
                        assign.Dynamic_Reports = "yes";
                    }

                    if (chkOpt.Items[40].Selected)
                    {
                        assign.Assign_Screens = "yes";
                    }

                    // The same object acts both as the caller and as the data passed in.
                    assign.UpdateAssign(assign);

                    // Alert sends the browser to AssignScreens.aspx once the message is dismissed.
                    Alert(this.Page, "Assign screens successfully added");

                }
                catch (Exception ex)
                {
                    // Any failure from parsing or UpdateAssign ends here. The message text is
                    // written directly into the response and no alert is registered.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Registers a script that runs once the page loads in the browser: it shows the message in
        /// an alert box, then sends the browser to AssignScreens.aspx.
        /// ScriptManager.RegisterStartupScript also lets the script run after partial postbacks
        /// inside an UpdatePanel. The key "ALPS" with the page type means only the first
        /// registration in a request is kept.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='AssignScreens.aspx';";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Same as Alert but without navigation, so the user stays on the page. It shares the
        /// "ALPS" key, so within one request whichever of the two is registered first is the one
        /// that runs.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Hides Page.Master with a typed view of the master page, so lbl_User can be set directly.
        /// The cast throws InvalidCastException if the page uses a different master type.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        /// <summary>
        /// Fires when a designation is picked and asks ValidateAssign about the chosen item's
        /// display text. A true result reloads this page for that designation; false goes to
        /// AssignScreens.aspx. Both pass the text through Utility.GetEncryptedData in the desig
        /// parameter. Response.Redirect ends the request, so nothing is saved on this postback.
        /// </summary>
        protected void ddlDesig_SelectedIndexChanged(object sender, EventArgs e)
        {
            Assign assign = new Assign();
            if (assign.ValidateAssign(ddlDesig.SelectedItem.Text))
            {
                Response.Redirect("UpdateScreens.aspx?desig=" + Utility.GetEncryptedData(ddlDesig.SelectedItem.Text));
            }
            else
            {
                Response.Redirect("AssignScreens.aspx?desig=" + Utility.GetEncryptedData(ddlDesig.SelectedItem.Text));
            }
        }
        /// <summary>
        /// Reloads this page for the designation decoded in Page_Load, discarding any unsaved
        /// checkbox changes. The query-string value is re-encoded here, not the dropdown's current
        /// selection.
        /// </summary>
        protected void lnkeas_Click(object sender, EventArgs e)
        {
            Response.Redirect("UpdateScreens.aspx?desig=" + Utility.GetEncryptedData(desig.ToString()));
        }
        }
    }
