/*
 * ASP.NET Web Forms code-behind for a page where an admin picks a designation from a drop-down and
 * ticks the screens and workflow actions that designation may use. On the first request it checks
 * the session, shows the signed-in user and fills the drop-down. Choosing a designation clears
 * every checkbox and asks the business layer whether a record exists for it. If one exists, the
 * stored flags are loaded into the boxes and the Update button is shown; otherwise the Submit
 * button is shown. Submit and Update each turn every ticked box into a "yes" on a fresh Assign
 * object, hand it to AddAssign or UpdateAssign, and on success show a script alert that reloads
 * the page. The checkbox-to-field mapping is written out three times, once in each handler, and
 * all three copies must change together.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupAssign : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request, but its setup runs only on the first request. Postbacks from the
        /// buttons and the drop-down skip it, so the chosen designation and ticked boxes survive
        /// the round trip.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without this guard, every postback would rebuild the drop-down. That would drop the
            // user's selection before the button handlers read ddlDesig.SelectedItem.
            if (!Page.IsPostBack)
            {
                // A missing designation in session is treated as "not signed in".
                // Response.Redirect with only a URL ends the response, so the label and
                // master-page lines below are not reached in that case.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                // Shows the session designation followed by a dash; for example, a session value
                // of "Admin" gives the label text "Admin - ".
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // The designer's Master property is already typed as Default1_custom, so lbl_User
                // can be set here without a cast.
                Master.lbl_User = Session["EFullName"].ToString();
                // Called only on the first request. Later postbacks rely on the drop-down keeping
                // its items between round trips; calling this again on postback would wipe the
                // current selection.
                dynamicDesignations();
            }
        }
        /// <summary>
        /// Creates a new screen assignment for the selected designation.
        /// ddlDesig_SelectedIndexChanged shows this button when no stored record is found for that
        /// designation.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Page.IsValid reflects the page's validators, such as rfvDesig on the drop-down. If
            // validation fails, nothing is saved and no alert is registered.
            if (Page.IsValid)
            {
                try
                {
                    // A fresh Assign serves both as the data carrier and as the object whose
                    // AddAssign is called at the end, so no field from an earlier request can leak
                    // in.
                    BusinessLayer.BusinessEntities.Admin.Assign objAssign = new BusinessLayer.BusinessEntities.Admin.Assign();
                    BusinessLayer.BusinessEntities.Admin.Designation objDesignation = new BusinessLayer.BusinessEntities.Admin.Designation();
                    // The status is looked up by the designation's display text. When GetStatus
                    // returns null, Status_ID keeps whatever a new Assign starts with, and the
                    // save still goes ahead.
                    BusinessLayer.BusinessEntities.Admin.Designation obj = objDesignation.GetStatus(ddlDesig.SelectedItem.Text);
                    if (obj != null)
                    {
                        objAssign.Status_ID = obj.StatusCodes;
                    }
                    // Uses SelectedItem.Text, which is the Desig field filled in
                    // dynamicDesignations, not the item value (Desig_Name). The same text is the
                    // key passed to GetStatus, ValidateAssign and GetScreens.
                    objAssign.Designation = ddlDesig.SelectedItem.Text;
                    // Each ticked box sets its field to the lowercase string "yes". Unticked boxes
                    // leave their field as a new Assign has it, so this handler never writes any
                    // value other than "yes". The reload code compares against exactly "yes", so
                    // the two spellings must match.
                    if (chkFALE.Checked == true)
                    {
                        objAssign.FWD_ALE_ALC = "yes";
                    }
                    if (chkFADS.Checked == true)
                    {
                        objAssign.FWD_ADS_ALE = "yes";
                    }
                    if (chkRALC.Checked == true)
                    {
                        objAssign.R_ALC_ALE = "yes";
                    }
                    if (chkFDSE.Checked == true)
                    {
                        objAssign.FWD_DSE_ADS = "yes";
                    }
                    if (chkRALE.Checked == true)
                    {
                        objAssign.R_ALE_ADS = "yes";
                    }
                    if (chkAP.Checked == true)
                    {
                        objAssign.A_Payment_DSE = "yes";
                    }
                    if (chkIP.Checked == true)
                    {
                        objAssign.A_Permit_DSE = "yes";
                    }
                    if (chkFDPS.Checked == true)
                    {
                        objAssign.FWD_DPS_DSE = "yes";
                    }
                    // chkFPS drives two fields: FWD_PS_DSE here and FWD_PS_DPS a few blocks down,
                    // so ticking this one box grants both.
                    if (chkFPS.Checked == true)
                    {
                        objAssign.FWD_PS_DSE = "yes";
                    }
                    if (chkRADS.Checked == true)
                    {
                        objAssign.R_ADS_DSE = "yes";
                    }
                    if (chkRA.Checked == true)
                    {
                        objAssign.R_Transporter_DSE = "yes";
                    }
                    if (chkFPS.Checked == true)
                    {
                        objAssign.FWD_PS_DPS = "yes";
                    }
                    // chkRDSE likewise sets two fields, R_DSE_DPS here and R_DSE_PS a few blocks
                    // down.
                    if (chkRDSE.Checked == true)
                    {
                        objAssign.R_DSE_DPS = "yes";
                    }
                    if (chkFDM.Checked == true)
                    {
                        objAssign.FWD_DM_PS = "yes";
                    }
                    // chkFM sets FWD_Minister_PS here and FWD_Minister_DM two blocks later, so one
                    // box controls both.
                    if (chkFM.Checked == true)
                    {
                        objAssign.FWD_Minister_PS = "yes";
                    }
                    if (chkRDSE.Checked == true)
                    {
                        objAssign.R_DSE_PS = "yes";
                    }
                    if (chkFM.Checked == true)
                    {
                        objAssign.FWD_Minister_DM = "yes";
                    }
                    // chkRPS sets R_PS_DM here and R_PS_Minister in the next block, so a save from
                    // this form always gives the two fields the same value.
                    if (chkRPS.Checked == true)
                    {
                        objAssign.R_PS_DM = "yes";
                    }
                    if (chkRPS.Checked == true)
                    {
                        objAssign.R_PS_Minister = "yes";
                    }
                    if (chkRDM.Checked == true)
                    {
                        objAssign.r_DM_Minister = "yes";
                    }
                    if (chkOutB.Checked == true)
                    {
                        objAssign.Outbox = "yes";
                    }
                    // chkAU is tested again further down for the same Assign_User field; the
                    // second test writes the same "yes" and has no further effect.
                    if (chkAU.Checked == true)
                    {
                        objAssign.Assign_User = "yes";
                    }
                    if (chkTD.Checked == true)
                    {
                        objAssign.Transporter_Details = "yes";
                    }
                    if (chkCP.Checked == true)
                    {
                        objAssign.Change_Password = "yes";
                    }
                    if (chkCat.Checked == true)
                    {
                        objAssign.S_Categories = "yes";
                    }
                    if (chkDept.Checked == true)
                    {
                        objAssign.S_Depts = "yes";
                    }
                    if (chkAC.Checked == true)
                    {
                        objAssign.S_Axles = "yes";
                    }
                    if (chkOLA.Checked == true)
                    {
                        objAssign.S_Axle_Overload = "yes";
                    }
                    if (chkOLGVM.Checked == true)
                    {
                        objAssign.S_GVM_Overload = "yes";
                    }
                    if (chkVC.Checked == true)
                    {
                        objAssign.S_P_Vehicles = "yes";
                    }
                    if (chkEV.Checked == true)
                    {
                        objAssign.S_S_Vehicles = "yes";
                    }
                    if (chkUsers.Checked == true)
                    {
                        objAssign.S_Employees = "yes";
                    }
                    if (chkPF.Checked == true)
                    {
                        objAssign.S_P_Fees = "yes";
                    }
                    if (chkSurcharge.Checked == true)
                    {
                        objAssign.S_P_Surcharge = "yes";
                    }
                    if (chkPD.Checked == true)
                    {
                        objAssign.S_P_Days = "yes";
                    }
                    if (chkTH.Checked == true)
                    {
                        objAssign.S_TANESCO_Height = "yes";
                    }
                    // Audit_Trail is set only at this point in this handler, after the settings
                    // boxes; the update handler sets it in a different place.
                    if (chkAT.Checked == true)
                    {
                        objAssign.Audit_Trail = "yes";
                    }
                    if (chkAU.Checked == true)
                    {
                        objAssign.Assign_User = "yes";
                    }
                    if (chkReports.Checked == true)
                    {
                        objAssign.Reports = "yes";
                    }
                    if (chkDR.Checked == true)
                    {
                        objAssign.Dynamic_Reports = "yes";
                    }
                    if (chkAS.Checked == true)
                    {
                        objAssign.Assign_Screens = "yes";
                    }
                    if (chkArch.Checked == true)
                    {
                        objAssign.Archive = "yes";
                    }
                    if (chkCargo.Checked == true)
                    {
                        objAssign.Cargo_Names = "yes";
                    }
                    if (chkIValidity.Checked == true)
                    {
                        objAssign.Invoice_Validity = "yes";
                    }
                    if (chkDesig.Checked == true)
                    {
                        objAssign.Desig = "yes";
                    }
                    if (chketext.Checked == true)
                    {
                        objAssign.Email_Text = "yes";
                    }
                    if (chkstext.Checked == true)
                    {
                        objAssign.SMS_Text = "yes";
                    }
                    if (chksmtp.Checked == true)
                    {
                        objAssign.SMTP_Set = "yes";
                    }
                    if (chksms.Checked == true)
                    {
                        objAssign.SMS_Set = "yes";
                    }
                    if (chktuse.Checked == true)
                    {
                        objAssign.T_Use = "yes";
                    }
                    if (chkAUS.Checked == true)
                    {
                        objAssign.A_Users = "yes";
                    }
                    if (chklang.Checked == true)
                    {
                        objAssign.Language = "yes";
                    }
                    // The boxes from chkRec through chkResend map in order onto the generic fields
                    // Misc1 through Misc9. ddlDesig_SelectedIndexChanged reads them back with the
                    // same pairing, so each Misc field's meaning is fixed only by this order.
                    if (chkRec.Checked == true)
                    {
                        objAssign.Misc1 = "yes";
                    }
                    if (chkCan.Checked == true)
                    {
                        objAssign.Misc2 = "yes";
                    }
                    if (chkGrp.Checked == true)
                    {
                        objAssign.Misc3 = "yes";
                    }
                    if (chkFWDE.Checked == true)
                    {
                        objAssign.Misc4 = "yes";
                    }
                    if (chkRETE.Checked == true)
                    {
                        objAssign.Misc5 = "yes";
                    }
                    if (chkWeight.Checked == true)
                    {
                        objAssign.Misc6 = "yes";
                    }
                    if (chkHang.Checked == true)
                    {
                        objAssign.Misc7 = "yes";
                    }
                    if (chkNot.Checked == true)
                    {
                        objAssign.Misc8 = "yes";
                    }
                    if (chkResend.Checked == true)
                    {
                        objAssign.Misc9 = "yes";
                    }
                    // The object is passed to its own AddAssign, and every field set above travels
                    // with it, including the designation text and Status_ID.
                    objAssign.AddAssign(objAssign);
                    // Alert also sends the browser back to SetupAssign.aspx after the message is
                    // closed, so the form reopens fresh with no designation selected.
                    Alert(this.Page, "Assign screens successfully added");
                }
                catch (Exception ex)
                {
                    // Any exception from GetStatus or AddAssign is caught here and only its
                    // message text is written to the response. In that case the success alert is
                    // never registered.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Saves changes for a designation that already has a record. ddlDesig_SelectedIndexChanged
        /// shows this button when ValidateAssign returns true and GetScreens returns data.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // Unlike btnSubmit_Click, this handler makes no GetStatus lookup, so Status_ID
                    // is never set on this object.
                    BusinessLayer.BusinessEntities.Admin.Assign objAssign = new BusinessLayer.BusinessEntities.Admin.Assign();
                    // Uses the same designation-text key as btnSubmit_Click; UpdateAssign receives
                    // it on the object rather than as a separate argument.
                    objAssign.Designation = ddlDesig.SelectedItem.Text;
                    // The box-to-field mapping below matches btnSubmit_Click, including the shared
                    // boxes chkFPS, chkRDSE, chkFM and chkRPS that each feed two fields. Only the
                    // order of a few blocks differs.
                    if (chkFALE.Checked == true)
                    {
                        objAssign.FWD_ALE_ALC = "yes";
                    }
                    if (chkFADS.Checked == true)
                    {
                        objAssign.FWD_ADS_ALE = "yes";
                    }
                    if (chkRALC.Checked == true)
                    {
                        objAssign.R_ALC_ALE = "yes";
                    }
                    if (chkFDSE.Checked == true)
                    {
                        objAssign.FWD_DSE_ADS = "yes";
                    }
                    if (chkRALE.Checked == true)
                    {
                        objAssign.R_ALE_ADS = "yes";
                    }
                    if (chkAP.Checked == true)
                    {
                        objAssign.A_Payment_DSE = "yes";
                    }
                    if (chkIP.Checked == true)
                    {
                        objAssign.A_Permit_DSE = "yes";
                    }
                    if (chkFDPS.Checked == true)
                    {
                        objAssign.FWD_DPS_DSE = "yes";
                    }
                    if (chkFPS.Checked == true)
                    {
                        objAssign.FWD_PS_DSE = "yes";
                    }
                    if (chkRADS.Checked == true)
                    {
                        objAssign.R_ADS_DSE = "yes";
                    }
                    if (chkRA.Checked == true)
                    {
                        objAssign.R_Transporter_DSE = "yes";
                    }
                    if (chkFPS.Checked == true)
                    {
                        objAssign.FWD_PS_DPS = "yes";
                    }
                    if (chkRDSE.Checked == true)
                    {
                        objAssign.R_DSE_DPS = "yes";
                    }
                    if (chkFDM.Checked == true)
                    {
                        objAssign.FWD_DM_PS = "yes";
                    }
                    if (chkFM.Checked == true)
                    {
                        objAssign.FWD_Minister_PS = "yes";
                    }
                    if (chkRDSE.Checked == true)
                    {
                        objAssign.R_DSE_PS = "yes";
                    }
                    if (chkFM.Checked == true)
                    {
                        objAssign.FWD_Minister_DM = "yes";
                    }
                    if (chkRPS.Checked == true)
                    {
                        objAssign.R_PS_DM = "yes";
                    }
                    if (chkRPS.Checked == true)
                    {
                        objAssign.R_PS_Minister = "yes";
                    }
                    if (chkRDM.Checked == true)
                    {
                        objAssign.r_DM_Minister = "yes";
                    }
                    if (chkOutB.Checked == true)
                    {
                        objAssign.Outbox = "yes";
                    }
                    // Audit_Trail and Assign_User are set here, earlier than in the submit
                    // handler. chkAT is tested again further down with the same result.
                    if (chkAT.Checked == true)
                    {
                        objAssign.Audit_Trail = "yes";
                    }
                    if (chkAU.Checked == true)
                    {
                        objAssign.Assign_User = "yes";
                    }
                    if (chkTD.Checked == true)
                    {
                        objAssign.Transporter_Details = "yes";
                    }
                    if (chkCP.Checked == true)
                    {
                        objAssign.Change_Password = "yes";
                    }
                    if (chkCat.Checked == true)
                    {
                        objAssign.S_Categories = "yes";
                    }
                    if (chkDept.Checked == true)
                    {
                        objAssign.S_Depts = "yes";
                    }
                    if (chkAC.Checked == true)
                    {
                        objAssign.S_Axles = "yes";
                    }
                    if (chkOLA.Checked == true)
                    {
                        objAssign.S_Axle_Overload = "yes";
                    }
                    if (chkOLGVM.Checked == true)
                    {
                        objAssign.S_GVM_Overload = "yes";
                    }
                    if (chkVC.Checked == true)
                    {
                        objAssign.S_P_Vehicles = "yes";
                    }
                    if (chkEV.Checked == true)
                    {
                        objAssign.S_S_Vehicles = "yes";
                    }
                    if (chkUsers.Checked == true)
                    {
                        objAssign.S_Employees = "yes";
                    }
                    if (chkPF.Checked == true)
                    {
                        objAssign.S_P_Fees = "yes";
                    }
                    if (chkSurcharge.Checked == true)
                    {
                        objAssign.S_P_Surcharge = "yes";
                    }
                    if (chkPD.Checked == true)
                    {
                        objAssign.S_P_Days = "yes";
                    }
                    if (chkTH.Checked == true)
                    {
                        objAssign.S_TANESCO_Height = "yes";
                    }
                    if (chkAT.Checked == true)
                    {
                        objAssign.Audit_Trail = "yes";
                    }
                    if (chkReports.Checked == true)
                    {
                        objAssign.Reports = "yes";
                    }
                    if (chkDR.Checked == true)
                    {
                        objAssign.Dynamic_Reports = "yes";
                    }
                    if (chkAS.Checked == true)
                    {
                        objAssign.Assign_Screens = "yes";
                    }
                    if (chkArch.Checked == true)
                    {
                        objAssign.Archive = "yes";
                    }
                    if (chkCargo.Checked == true)
                    {
                        objAssign.Cargo_Names = "yes";
                    }
                    if (chkIValidity.Checked == true)
                    {
                        objAssign.Invoice_Validity = "yes";
                    }
                    if (chkDesig.Checked == true)
                    {
                        objAssign.Desig = "yes";
                    }
                    if (chketext.Checked == true)
                    {
                        objAssign.Email_Text = "yes";
                    }
                    if (chkstext.Checked == true)
                    {
                        objAssign.SMS_Text = "yes";
                    }
                    if (chksmtp.Checked == true)
                    {
                        objAssign.SMTP_Set = "yes";
                    }
                    if (chksms.Checked == true)
                    {
                        objAssign.SMS_Set = "yes";
                    }
                    if (chktuse.Checked == true)
                    {
                        objAssign.T_Use = "yes";
                    }
                    if (chkAUS.Checked == true)
                    {
                        objAssign.A_Users = "yes";
                    }
                    if (chklang.Checked == true)
                    {
                        objAssign.Language = "yes";
                    }
                    // As on submit, chkRec through chkResend fill Misc1 through Misc9 in order;
                    // this order must stay aligned with the reload code.
                    if (chkRec.Checked == true)
                    {
                        objAssign.Misc1 = "yes";
                    }
                    if (chkCan.Checked == true)
                    {
                        objAssign.Misc2 = "yes";
                    }
                    if (chkGrp.Checked == true)
                    {
                        objAssign.Misc3 = "yes";
                    }
                    if (chkFWDE.Checked == true)
                    {
                        objAssign.Misc4 = "yes";
                    }
                    if (chkRETE.Checked == true)
                    {
                        objAssign.Misc5 = "yes";
                    }
                    if (chkWeight.Checked == true)
                    {
                        objAssign.Misc6 = "yes";
                    }
                    if (chkHang.Checked == true)
                    {
                        objAssign.Misc7 = "yes";
                    }
                    if (chkNot.Checked == true)
                    {
                        objAssign.Misc8 = "yes";
                    }
                    if (chkResend.Checked == true)
                    {
                        objAssign.Misc9 = "yes";
                    }
                    // Unticked boxes reach UpdateAssign with their fields as a new Assign has
                    // them, not as "yes". What that does to the stored rights is decided by
                    // UpdateAssign.
                    objAssign.UpdateAssign(objAssign);
                    // The success alert reloads the page, which resets the drop-down to the
                    // placeholder and clears the Update mode set during selection.
                    Alert(this.Page, "Assign screens successfully updated");
                }
                catch (Exception ex)
                {
                    // As in the submit handler, a failure writes only the exception message and
                    // skips the alert, so the page stays in its current state.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Switches the form between add mode and edit mode for the newly chosen designation and
        /// loads that designation's stored flags into the boxes.
        /// </summary>
        protected void ddlDesig_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This object is used only to call ValidateAssign and GetScreens; the loaded flags
                // come back in a separate object.
                BusinessLayer.BusinessEntities.Admin.Assign objAssign = new BusinessLayer.BusinessEntities.Admin.Assign();
                // Every box is cleared first because ticked boxes keep their state across
                // postbacks. Without this reset, a designation with no record, or with fewer
                // rights, would show the previous designation's ticks. Some boxes appear twice in
                // the list; the repeat has no extra effect.
                chkFALE.Checked = false;
                chkFADS.Checked = false;
                chkRALC.Checked = false;
                chkFDSE.Checked = false;
                chkRALE.Checked = false;
                chkAP.Checked = false;
                chkIP.Checked = false;
                chkFDPS.Checked = false;
                chkFPS.Checked = false;
                chkRADS.Checked = false;
                chkRA.Checked = false;
                chkFPS.Checked = false;
                chkRDSE.Checked = false;
                chkFDM.Checked = false;
                chkFM.Checked = false;
                chkRDSE.Checked = false;
                chkFM.Checked = false;
                chkRPS.Checked = false;
                chkRPS.Checked = false;
                chkRDM.Checked = false;
                chkOutB.Checked = false;
                chkAU.Checked = false;
                chkTD.Checked = false;
                chkCP.Checked = false;
                chkCat.Checked = false;
                chkDept.Checked = false;
                chkAC.Checked = false;
                chkOLA.Checked = false;
                chkOLGVM.Checked = false;
                chkVC.Checked = false;
                chkEV.Checked = false;
                chkUsers.Checked = false;
                chkPF.Checked = false;
                chkSurcharge.Checked = false;
                chkPD.Checked = false;
                chkTH.Checked = false;
                chkAT.Checked = false;
                chkReports.Checked = false;
                chkDR.Checked = false;
                chkAS.Checked = false;
                chkArch.Checked = false;
                chkCargo.Checked = false;
                chkIValidity.Checked = false;
                chkDesig.Checked = false;
                chketext.Checked = false;
                chkstext.Checked = false;
                chksmtp.Checked = false;
                chksms.Checked = false;
                chktuse.Checked = false;
                chkAUS.Checked = false;
                chklang.Checked = false;
                chkRec.Checked = false;
                chkCan.Checked = false;
                chkGrp.Checked = false;
                chkFWDE.Checked = false;
                chkRETE.Checked = false;
                chkWeight.Checked = false;
                chkHang.Checked = false;
                chkNot.Checked = false;
                chkResend.Checked = false;
                // ValidateAssign is given the designation text, and a true result is taken to mean
                // a stored record exists. This call also runs for the placeholder text, before the
                // placeholder test below.
                if (objAssign.ValidateAssign(ddlDesig.SelectedItem.Text))
                {//true
                    // The buttons switch to Update mode before GetScreens runs. If GetScreens
                    // throws, the catch writes the message and the page stays in Update mode.
                    btnSubmit.Visible = false;
                    btnUpdate.Visible = true;
                    // Loads the stored flags for the same display text that ValidateAssign just
                    // checked.
                    BusinessLayer.BusinessEntities.Admin.Assign objAssignScreens = objAssign.GetScreens(ddlDesig.SelectedItem.Text);
                    // A null result, even though ValidateAssign returned true, falls through to
                    // the else branch below and puts the page back in Submit mode with all boxes
                    // cleared.
                    if (objAssignScreens != null)
                    {
                        btnSubmit.Visible = false;
                        btnUpdate.Visible = true;
                        // Each stored field equal to exactly "yes" (a case-sensitive comparison)
                        // ticks its box. Any other value, including null, leaves the box cleared
                        // by the reset above.
                        if (objAssignScreens.FWD_ALE_ALC == "yes")
                        {
                            chkFALE.Checked = true;
                        }
                        if (objAssignScreens.FWD_ADS_ALE == "yes")
                        {
                            chkFADS.Checked = true;
                        }
                        if (objAssignScreens.R_ALC_ALE == "yes")
                        {
                            chkRALC.Checked = true;
                        }
                        if (objAssignScreens.FWD_DSE_ADS == "yes")
                        {
                            chkFDSE.Checked = true;
                        }
                        if (objAssignScreens.R_ALE_ADS == "yes")
                        {
                            chkRALE.Checked = true;
                        }
                        if (objAssignScreens.A_Payment_DSE == "yes")
                        {
                            chkAP.Checked = true;
                        }
                        if (objAssignScreens.A_Permit_DSE == "yes")
                        {
                            chkIP.Checked = true;
                        }
                        if (objAssignScreens.FWD_DPS_DSE == "yes")
                        {
                            chkFDPS.Checked = true;
                        }
                        // chkFPS is ticked when either FWD_PS_DSE or FWD_PS_DPS is "yes". For
                        // example, if only FWD_PS_DSE is stored as "yes", the box is ticked, and a
                        // following Update writes "yes" to both fields.
                        if (objAssignScreens.FWD_PS_DSE == "yes")
                        {
                            chkFPS.Checked = true;
                        }
                        if (objAssignScreens.R_ADS_DSE == "yes")
                        {
                            chkRADS.Checked = true;
                        }
                        if (objAssignScreens.R_Transporter_DSE == "yes")
                        {
                            chkRA.Checked = true;
                        }
                        if (objAssignScreens.FWD_PS_DPS == "yes")
                        {
                            chkFPS.Checked = true;
                        }
                        // The same either-of-two rule applies to chkRDSE (R_DSE_DPS, R_DSE_PS),
                        // chkFM (FWD_Minister_PS, FWD_Minister_DM) and chkRPS (R_PS_DM,
                        // R_PS_Minister).
                        if (objAssignScreens.R_DSE_DPS == "yes")
                        {
                            chkRDSE.Checked = true;
                        }
                        if (objAssignScreens.FWD_DM_PS == "yes")
                        {
                            chkFDM.Checked = true;
                        }
                        if (objAssignScreens.FWD_Minister_PS == "yes")
                        {
                            chkFM.Checked = true;
                        }
                        if (objAssignScreens.R_DSE_PS == "yes")
                        {
                            chkRDSE.Checked = true;
                        }
                        if (objAssignScreens.FWD_Minister_DM == "yes")
                        {
                            chkFM.Checked = true;
                        }
                        if (objAssignScreens.R_PS_DM == "yes")
                        {
                            chkRPS.Checked = true;
                        }
                        if (objAssignScreens.R_PS_Minister == "yes")
                        {
                            chkRPS.Checked = true;
                        }
                        if (objAssignScreens.r_DM_Minister == "yes")
                        {
                            chkRDM.Checked = true;
                        }
                        if (objAssignScreens.Outbox == "yes")
                        {
                            chkOutB.Checked = true;
                        }
                        // Assign_User maps back onto chkAU, the box both save handlers read for
                        // this field.
                        if (objAssignScreens.Assign_User == "yes")
                        {
                            chkAU.Checked = true;
                        }
                        if (objAssignScreens.Transporter_Details == "yes")
                        {
                            chkTD.Checked = true;
                        }
                        if (objAssignScreens.Change_Password == "yes")
                        {
                            chkCP.Checked = true;
                        }
                        if (objAssignScreens.S_Categories == "yes")
                        {
                            chkCat.Checked = true;
                        }
                        if (objAssignScreens.S_Depts == "yes")
                        {
                            chkDept.Checked = true;
                        }
                        if (objAssignScreens.S_Axles == "yes")
                        {
                            chkAC.Checked = true;
                        }
                        if (objAssignScreens.S_Axle_Overload == "yes")
                        {
                            chkOLA.Checked = true;
                        }
                        if (objAssignScreens.S_GVM_Overload == "yes")
                        {
                            chkOLGVM.Checked = true;
                        }
                        if (objAssignScreens.S_P_Vehicles == "yes")
                        {
                            chkVC.Checked = true;
                        }
                        if (objAssignScreens.S_S_Vehicles == "yes")
                        {
                            chkEV.Checked = true;
                        }
                        if (objAssignScreens.S_Employees == "yes")
                        {
                            chkUsers.Checked = true;
                        }
                        if (objAssignScreens.S_P_Fees == "yes")
                        {
                            chkPF.Checked = true;
                        }
                        if (objAssignScreens.S_P_Surcharge == "yes")
                        {
                            chkSurcharge.Checked = true;
                        }
                        if (objAssignScreens.S_P_Days == "yes")
                        {
                            chkPD.Checked = true;
                        }
                        if (objAssignScreens.S_TANESCO_Height == "yes")
                        {
                            chkTH.Checked = true;
                        }
                        // Audit_Trail is read back into chkAT here, after the settings fields,
                        // matching the position it has in btnSubmit_Click.
                        if (objAssignScreens.Audit_Trail == "yes")
                        {
                            chkAT.Checked = true;
                        }
                        if (objAssignScreens.Reports == "yes")
                        {
                            chkReports.Checked = true;
                        }
                        if (objAssignScreens.Dynamic_Reports == "yes")
                        {
                            chkDR.Checked = true;
                        }
                        if (objAssignScreens.Assign_Screens == "yes")
                        {
                            chkAS.Checked = true;
                        }
                        if (objAssignScreens.Archive == "yes")
                        {
                            chkArch.Checked = true;
                        }
                        if (objAssignScreens.Cargo_Names == "yes")
                        {
                            chkCargo.Checked = true;
                        }
                        if (objAssignScreens.Invoice_Validity == "yes")
                        {
                            chkIValidity.Checked = true;
                        }
                        if (objAssignScreens.Desig == "yes")
                        {
                            chkDesig.Checked = true;
                        }
                        if (objAssignScreens.Email_Text == "yes")
                        {
                            chketext.Checked = true;
                        }
                        if (objAssignScreens.SMS_Text == "yes")
                        {
                            chkstext.Checked = true;
                        }
                        if (objAssignScreens.SMTP_Set == "yes")
                        {
                            chksmtp.Checked = true;
                        }
                        if (objAssignScreens.SMS_Set == "yes")
                        {
                            chksms.Checked = true;
                        }
                        if (objAssignScreens.T_Use == "yes")
                        {
                            chktuse.Checked = true;
                        }
                        if (objAssignScreens.A_Users == "yes")
                        {
                            chkAUS.Checked = true;
                        }
                        if (objAssignScreens.Language == "yes")
                        {
                            chklang.Checked = true;
                        }
                        // Misc1 through Misc9 map back onto chkRec through chkResend in the same
                        // order used when saving, so a change to one side must be made on both.
                        if (objAssignScreens.Misc1 == "yes")
                        {
                            chkRec.Checked = true;
                        }
                        if (objAssignScreens.Misc2 == "yes")
                        {
                            chkCan.Checked = true;
                        }
                        if (objAssignScreens.Misc3 == "yes")
                        {
                            chkGrp.Checked = true;
                        }
                        if (objAssignScreens.Misc4 == "yes")
                        {
                            chkFWDE.Checked = true;
                        }
                        if (objAssignScreens.Misc5 == "yes")
                        {
                            chkRETE.Checked = true;
                        }
                        if (objAssignScreens.Misc6 == "yes")
                        {
                            chkWeight.Checked = true;
                        }
                        if (objAssignScreens.Misc7 == "yes")
                        {
                            chkHang.Checked = true;
                        }
                        if (objAssignScreens.Misc8 == "yes")
                        {
                            chkNot.Checked = true;
                        }
                        if (objAssignScreens.Misc9 == "yes")
                        {
                            chkResend.Checked = true;
                        }
                    }
                    else
                    {
                        // Record reported but no data returned: Submit is offered instead, so the
                        // next save goes through AddAssign.
                        btnSubmit.Visible = true;
                        btnUpdate.Visible = false;
                    }
                }
                else if (ddlDesig.SelectedItem.Text == "Select Designation")
                {
                    // Reached only when ValidateAssign returns false for the placeholder text.
                    // Both buttons are then shown, and Page.IsValid in their handlers decides
                    // whether anything is saved.
                    btnSubmit.Visible = true;
                    btnUpdate.Visible = true;
                }
                else
                {
                    // Any other designation without a stored record gets only the Submit button,
                    // so its first save goes through AddAssign with all boxes starting cleared.
                    btnSubmit.Visible = true;
                    btnUpdate.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Errors from ValidateAssign or GetScreens are written as message text only. Any
                // button visibility or checkbox changes made before the throw are kept.
                Response.Write(ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the drop-down from the business layer's designation list. Clearing the items
        /// first means a repeated call replaces the list instead of doubling it.
        /// </summary>
        public void dynamicDesignations()
        {
            ddlDesig.Items.Clear();
            // The placeholder goes first and has an empty value. ddlDesig_SelectedIndexChanged
            // matches its exact text "Select Designation", so the placeholder text and that
            // comparison must stay in step.
            ddlDesig.Items.Add(new ListItem("Select Designation", ""));
            BusinessLayer.BusinessEntities.Admin.Designation objDesignation = new BusinessLayer.BusinessEntities.Admin.Designation();
            // GetDesignations_Assign is called on a throwaway Designation object, the same pattern
            // used for GetStatus in the submit handler.
            List<BusinessLayer.BusinessEntities.Admin.Designation> colDesignations = objDesignation.GetDesignations_Assign();
            // A null list leaves only the placeholder, so the page still renders, just with
            // nothing to choose.
            if (colDesignations != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.Designation designation in colDesignations)
                {
                    // Desig becomes the visible text and Desig_Name the item value. All handlers
                    // read SelectedItem.Text, so Desig is the key that reaches the business layer;
                    // changing which field is the text would change every lookup.
                    ddlDesig.Items.Add(new ListItem(designation.Desig, designation.Desig_Name));
                }
            }
        }
        /// <summary>
        /// Discards the current selection and ticks without saving anything.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself makes a fresh first request: Page_Load refills the
            // list, and every box and button returns to its initial markup state.
            Response.Redirect("SetupAssign.aspx");
        }
        /// <summary>
        /// Shows a browser alert after a successful add or update and then reloads this page. The
        /// message is placed inside single quotes in the generated script.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            // For example, "Assign screens successfully added" becomes alert('Assign screens
            // successfully added');window.location='SetupAssign.aspx'; and the navigation runs
            // once the user closes the alert box.
            string message1 = "alert('" + message + "');" + "window.location='SetupAssign.aspx';";
            // The ScriptManager version delivers the script for UpdatePanel partial postbacks as
            // well as full ones. The final true argument makes it wrap the text in script tags.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", message1, true);
        }
        /// <summary>
        /// Same alert as Alert but without the reload, so the page keeps its current state. It
        /// shares the key "ALPS" with Alert, and the ScriptManager registers only one script per
        /// type and key in a single response.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Only the alert call is built here; no window.location step follows it.
            string message1 = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", message1, true);
        }
    }
}
