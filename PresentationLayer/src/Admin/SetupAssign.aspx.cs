/*
 * Lets an administrator pick a designation from a drop-down and record which screens and workflow
 * actions it may use. There is one checkbox per permission, and each ticked box is stored on an
 * Assign object as the string "yes". The drop-down is filled on the first, non-postback request
 * from Designation.GetDesignations_Assign. Choosing an entry clears every box and asks
 * Assign.ValidateAssign whether the designation has a record; if GetScreens then returns one, the
 * boxes whose fields equal "yes" are ticked and Update replaces Submit. Submit builds a new Assign
 * with the designation text, a status from Designation.GetStatus and the ticked flags, then calls
 * AddAssign; Update builds the same flags without a status and calls UpdateAssign. Both end with
 * an alert that reloads the page, and the selected item's text, not its value, is the key passed
 * to every business call.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupAssign : System.Web.UI.Page
    {
        /// <summary>
        /// Load runs on every request, before postback event handlers, so the session check below
        /// also guards the button and drop-down handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing "AID" session value sends the browser to the site root page;
            // Response.Redirect with one argument ends the current response, so no event handler
            // on this page runs for that request.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            // The list is built only on the first request; on postbacks its items and selection
            // come back from view state, and rebuilding them here would reset the selection before
            // ddlDesig_SelectedIndexChanged or the button handlers read it.
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null) { Response.Redirect("~/Default.aspx"); }

                dynamicDesignations();

            }
        }

        /// <summary>
        /// Creates a new assignment record for the chosen designation. The button is offered when
        /// the drop-down handler found no existing record, or while the placeholder is selected.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's validators, such as rfvDesig on the drop-down; when it
            // is false nothing is saved and no message is shown.
            if (Page.IsValid)
            {
                try
                {
                    // A fresh object on each click: every flag not set below keeps whatever value
                    // the Assign constructor gives it, so an unticked box is sent as "not yes"
                    // rather than as any explicit negative value.
                    Assign ae = new Assign();
                    // Created only to call GetStatus; its own fields are not read.
                    Designation ad = new Designation();

                    // The status lookup uses the same display text that is saved as Designation.
                    // If GetStatus returns null, Status_ID is left at its default and the insert
                    // still goes ahead.
                    Designation ab = ad.GetStatus(ddlDesig.SelectedItem.Text);
                    if (ab != null)
                    {
                        ae.Status_ID = ab.StatusCodes;
                    }

                    // SelectedItem.Text is the Desig column shown in the list (see
                    // dynamicDesignations), and later ValidateAssign, GetScreens and UpdateAssign
                    // calls use this same text to find the record.
                    ae.Designation = ddlDesig.SelectedItem.Text;

                    #region Chk

                    // Each block copies one checkbox into one field as the literal "yes". The
                    // pairing of checkbox IDs to fields is fixed only by these lines and the
                    // matching reads in ddlDesig_SelectedIndexChanged. For example, ticking only
                    // chkAT and chkReports sends Audit_Trail = "yes" and Reports = "yes" and
                    // leaves every other flag unset.
                    if (chkFALE.Checked == true)
                    {
                        ae.FWD_ALE_ALC = "yes";
                    }

                    if (chkFADS.Checked == true)
                    {
                        ae.FWD_ADS_ALE = "yes";
                    }

                    if (chkRALC.Checked == true)
                    {
                        ae.R_ALC_ALE = "yes";
                    }

                    if (chkFDSE.Checked == true)
                    {
                        ae.FWD_DSE_ADS = "yes";
                    }

                    if (chkRALE.Checked == true)
                    {
                        ae.R_ALE_ADS = "yes";
                    }

                    if (chkAP.Checked == true)
                    {
                        ae.A_Payment_DSE = "yes";
                    }

                    if (chkIP.Checked == true)
                    {
                        ae.A_Permit_DSE = "yes";
                    }

                    if (chkFDPS.Checked == true)
                    {
                        ae.FWD_DPS_DSE = "yes";
                    }

                    // chkFPS drives two fields: FWD_PS_DSE here and FWD_PS_DPS further down, so
                    // this form always saves both with the same value. The same pattern holds for
                    // chkRDSE (R_DSE_DPS, R_DSE_PS), chkFM (FWD_Minister_PS, FWD_Minister_DM) and
                    // chkRPS (R_PS_DM, R_PS_Minister).
                    if (chkFPS.Checked == true)
                    {
                        ae.FWD_PS_DSE = "yes";
                    }

                    if (chkRADS.Checked == true)
                    {
                        ae.R_ADS_DSE = "yes";
                    }

                    if (chkRA.Checked == true)
                    {
                        ae.R_Transporter_DSE = "yes";
                    }

                    // Second field driven by chkFPS.
                    if (chkFPS.Checked == true)
                    {
                        ae.FWD_PS_DPS = "yes";
                    }

                    if (chkRDSE.Checked == true)
                    {
                        ae.R_DSE_DPS = "yes";
                    }

                    if (chkFDM.Checked == true)
                    {
                        ae.FWD_DM_PS = "yes";
                    }

                    if (chkFM.Checked == true)
                    {
                        ae.FWD_Minister_PS = "yes";
                    }

                    // chkRDSE was already read for R_DSE_DPS; this sets R_DSE_PS from the same
                    // box.
                    if (chkRDSE.Checked == true)
                    {
                        ae.R_DSE_PS = "yes";
                    }

                    // chkFM was already read for FWD_Minister_PS; this sets FWD_Minister_DM from
                    // the same box.
                    if (chkFM.Checked == true)
                    {
                        ae.FWD_Minister_DM = "yes";
                    }

                    if (chkRPS.Checked == true)
                    {
                        ae.R_PS_DM = "yes";
                    }

                    // chkRPS was already read for R_PS_DM; this sets R_PS_Minister from the same
                    // box.
                    if (chkRPS.Checked == true)
                    {
                        ae.R_PS_Minister = "yes";
                    }

                    if (chkRDM.Checked == true)
                    {
                        ae.r_DM_Minister = "yes";
                    }

                    if (chkOutB.Checked == true)
                    {
                        ae.Outbox = "yes";
                    }

                    if (chkAU.Checked == true)
                    {
                        ae.Assign_User = "yes";
                    }

                    if (chkTD.Checked == true)
                    {
                        ae.Transporter_Details = "yes";
                    }

                    if (chkCP.Checked == true)
                    {
                        ae.Change_Password = "yes";
                    }

                    if (chkCat.Checked == true)
                    {
                        ae.S_Categories = "yes";
                    }

                    if (chkDept.Checked == true)
                    {
                        ae.S_Depts = "yes";
                    }

                    if (chkAC.Checked == true)
                    {
                        ae.S_Axles = "yes";
                    }

                    if (chkOLA.Checked == true)
                    {
                        ae.S_Axle_Overload = "yes";
                    }

                    if (chkOLGVM.Checked == true)
                    {
                        ae.S_GVM_Overload = "yes";
                    }

                    if (chkVC.Checked == true)
                    {
                        ae.S_P_Vehicles = "yes";
                    }

                    if (chkEV.Checked == true)
                    {
                        ae.S_S_Vehicles = "yes";
                    }

                    if (chkUsers.Checked == true)
                    {
                        ae.S_Employees = "yes";
                    }

                    if (chkPF.Checked == true)
                    {
                        ae.S_P_Fees = "yes";
                    }

                    if (chkSurcharge.Checked == true)
                    {
                        ae.S_P_Surcharge = "yes";
                    }

                    if (chkPD.Checked == true)
                    {
                        ae.S_P_Days = "yes";
                    }

                    if (chkTH.Checked == true)
                    {
                        ae.S_TANESCO_Height = "yes";
                    }

                    if (chkAT.Checked == true)
                    {
                        ae.Audit_Trail = "yes";
                    }

                    // chkAU is read a second time here; Assign_User was already set from it above,
                    // so this assignment leaves the object unchanged.
                    if (chkAU.Checked == true)
                    {
                        ae.Assign_User = "yes";
                    }

                    if (chkReports.Checked == true)
                    {
                        ae.Reports = "yes";
                    }

                    if (chkDR.Checked == true)
                    {
                        ae.Dynamic_Reports = "yes";
                    }

                    if (chkAS.Checked == true)
                    {
                        ae.Assign_Screens = "yes";
                    }

                    if (chkArch.Checked == true)
                    {
                        ae.Archive = "yes";
                    }

                    if (chkCargo.Checked == true)
                    {
                        ae.Cargo_Names = "yes";
                    }

                    if (chkIValidity.Checked == true)
                    {
                        ae.Invoice_Validity = "yes";
                    }

                    if (chkDesig.Checked == true)
                    {
                        ae.Desig = "yes";
                    }

                    if (chketext.Checked == true)
                    {
                        ae.Email_Text = "yes";
                    }

                    if (chkstext.Checked == true)
                    {
                        ae.SMS_Text = "yes";
                    }

                    if (chksmtp.Checked == true)
                    {
                        ae.SMTP_Set = "yes";
                    }

                    if (chksms.Checked == true)
                    {
                        ae.SMS_Set = "yes";
                    }

                    if (chktuse.Checked == true)
                    {
                        ae.T_Use = "yes";
                    }

                    if (chkAUS.Checked == true)
                    {
                        ae.A_Users = "yes";
                    }

                    if (chklang.Checked == true)
                    {
                        ae.Language = "yes";
                    }

                    // Misc1 through Misc9 are filled from chkRec, chkCan, chkGrp, chkFWDE,
                    // chkRETE, chkWeight, chkHang, chkNot and chkResend, in that order. The
                    // read-back in ddlDesig_SelectedIndexChanged uses the same order; if the two
                    // differ, saved flags reappear on the wrong boxes.
                    if (chkRec.Checked == true)
                    {
                        ae.Misc1 = "yes";
                    }

                    if (chkCan.Checked == true)
                    {
                        ae.Misc2 = "yes";
                    }

                    if (chkGrp.Checked == true)
                    {
                        ae.Misc3 = "yes";
                    }

                    if (chkFWDE.Checked == true)
                    {
                        ae.Misc4 = "yes";
                    }

                    if (chkRETE.Checked == true)
                    {
                        ae.Misc5 = "yes";
                    }

                    if (chkWeight.Checked == true)
                    {
                        ae.Misc6 = "yes";
                    }

                    if (chkHang.Checked == true)
                    {
                        ae.Misc7 = "yes";
                    }

                    if (chkNot.Checked == true)
                    {
                        ae.Misc8 = "yes";
                    }

                    if (chkResend.Checked == true)
                    {
                        ae.Misc9 = "yes";
                    }

                    #endregion

                    // AddAssign is an instance method given its own object as the argument. Alert
                    // runs only if the call returns without throwing; an exception skips the
                    // alert, and the catch writes its message into the response.
                    ae.AddAssign(ae);
                    // The alert script also navigates back to SetupAssign.aspx, so the next view
                    // is a fresh first load with an empty form.
                    Alert(Page, "Assign screens successfully added");

                }
                catch (Exception ex) { Response.Write(ex.Message); }

            }
        }

        /// <summary>
        /// Sends the current flags for a designation that already has a record. The button is
        /// offered after ddlDesig_SelectedIndexChanged found one, and also while the placeholder is
        /// selected.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // Built from scratch rather than from the object GetScreens loaded, so
                    // UpdateAssign receives only the boxes ticked now, and every unticked field
                    // keeps the constructor default. Unlike btnSubmit_Click, no Status_ID is
                    // looked up or set.
                    Assign ae = new Assign();

                    ae.Designation = ddlDesig.SelectedItem.Text;

                    #region Chk

                    // Uses the same checkbox-to-field mapping as btnSubmit_Click, including the
                    // paired fields driven by chkFPS, chkRDSE, chkFM and chkRPS. A change to
                    // either list has to be mirrored in the other and in the read-back below.
                    if (chkFALE.Checked == true)
                    {
                        ae.FWD_ALE_ALC = "yes";
                    }

                    if (chkFADS.Checked == true)
                    {
                        ae.FWD_ADS_ALE = "yes";
                    }

                    if (chkRALC.Checked == true)
                    {
                        ae.R_ALC_ALE = "yes";
                    }

                    if (chkFDSE.Checked == true)
                    {
                        ae.FWD_DSE_ADS = "yes";
                    }

                    if (chkRALE.Checked == true)
                    {
                        ae.R_ALE_ADS = "yes";
                    }

                    if (chkAP.Checked == true)
                    {
                        ae.A_Payment_DSE = "yes";
                    }

                    if (chkIP.Checked == true)
                    {
                        ae.A_Permit_DSE = "yes";
                    }

                    if (chkFDPS.Checked == true)
                    {
                        ae.FWD_DPS_DSE = "yes";
                    }

                    if (chkFPS.Checked == true)
                    {
                        ae.FWD_PS_DSE = "yes";
                    }

                    if (chkRADS.Checked == true)
                    {
                        ae.R_ADS_DSE = "yes";
                    }

                    if (chkRA.Checked == true)
                    {
                        ae.R_Transporter_DSE = "yes";
                    }

                    if (chkFPS.Checked == true)
                    {
                        ae.FWD_PS_DPS = "yes";
                    }

                    if (chkRDSE.Checked == true)
                    {
                        ae.R_DSE_DPS = "yes";
                    }

                    if (chkFDM.Checked == true)
                    {
                        ae.FWD_DM_PS = "yes";
                    }

                    if (chkFM.Checked == true)
                    {
                        ae.FWD_Minister_PS = "yes";
                    }

                    if (chkRDSE.Checked == true)
                    {
                        ae.R_DSE_PS = "yes";
                    }

                    if (chkFM.Checked == true)
                    {
                        ae.FWD_Minister_DM = "yes";
                    }

                    if (chkRPS.Checked == true)
                    {
                        ae.R_PS_DM = "yes";
                    }

                    if (chkRPS.Checked == true)
                    {
                        ae.R_PS_Minister = "yes";
                    }

                    if (chkRDM.Checked == true)
                    {
                        ae.r_DM_Minister = "yes";
                    }

                    if (chkOutB.Checked == true)
                    {
                        ae.Outbox = "yes";
                    }

                    // Audit_Trail is set here and again from chkAT further down, with the same
                    // result; in this handler Assign_User is read from chkAU only once.
                    if (chkAT.Checked == true)
                    {
                        ae.Audit_Trail = "yes";
                    }

                    if (chkAU.Checked == true)
                    {
                        ae.Assign_User = "yes";
                    }

                    if (chkTD.Checked == true)
                    {
                        ae.Transporter_Details = "yes";
                    }

                    if (chkCP.Checked == true)
                    {
                        ae.Change_Password = "yes";
                    }

                    if (chkCat.Checked == true)
                    {
                        ae.S_Categories = "yes";
                    }

                    if (chkDept.Checked == true)
                    {
                        ae.S_Depts = "yes";
                    }

                    if (chkAC.Checked == true)
                    {
                        ae.S_Axles = "yes";
                    }

                    if (chkOLA.Checked == true)
                    {
                        ae.S_Axle_Overload = "yes";
                    }

                    if (chkOLGVM.Checked == true)
                    {
                        ae.S_GVM_Overload = "yes";
                    }

                    if (chkVC.Checked == true)
                    {
                        ae.S_P_Vehicles = "yes";
                    }

                    if (chkEV.Checked == true)
                    {
                        ae.S_S_Vehicles = "yes";
                    }

                    if (chkUsers.Checked == true)
                    {
                        ae.S_Employees = "yes";
                    }

                    if (chkPF.Checked == true)
                    {
                        ae.S_P_Fees = "yes";
                    }

                    if (chkSurcharge.Checked == true)
                    {
                        ae.S_P_Surcharge = "yes";
                    }

                    if (chkPD.Checked == true)
                    {
                        ae.S_P_Days = "yes";
                    }

                    if (chkTH.Checked == true)
                    {
                        ae.S_TANESCO_Height = "yes";
                    }

                    if (chkAT.Checked == true)
                    {
                        ae.Audit_Trail = "yes";
                    }

                    if (chkReports.Checked == true)
                    {
                        ae.Reports = "yes";
                    }

                    if (chkDR.Checked == true)
                    {
                        ae.Dynamic_Reports = "yes";
                    }

                    if (chkAS.Checked == true)
                    {
                        ae.Assign_Screens = "yes";
                    }

                    if (chkArch.Checked == true)
                    {
                        ae.Archive = "yes";
                    }

                    if (chkCargo.Checked == true)
                    {
                        ae.Cargo_Names = "yes";
                    }

                    if (chkIValidity.Checked == true)
                    {
                        ae.Invoice_Validity = "yes";
                    }

                    if (chkDesig.Checked == true)
                    {
                        ae.Desig = "yes";
                    }

                    if (chketext.Checked == true)
                    {
                        ae.Email_Text = "yes";
                    }

                    if (chkstext.Checked == true)
                    {
                        ae.SMS_Text = "yes";
                    }

                    if (chksmtp.Checked == true)
                    {
                        ae.SMTP_Set = "yes";
                    }

                    if (chksms.Checked == true)
                    {
                        ae.SMS_Set = "yes";
                    }

                    if (chktuse.Checked == true)
                    {
                        ae.T_Use = "yes";
                    }

                    if (chkAUS.Checked == true)
                    {
                        ae.A_Users = "yes";
                    }

                    if (chklang.Checked == true)
                    {
                        ae.Language = "yes";
                    }

                    // Misc1 to Misc9 follow the same checkbox order as in btnSubmit_Click.
                    if (chkRec.Checked == true)
                    {
                        ae.Misc1 = "yes";
                    }

                    if (chkCan.Checked == true)
                    {
                        ae.Misc2 = "yes";
                    }

                    if (chkGrp.Checked == true)
                    {
                        ae.Misc3 = "yes";
                    }

                    if (chkFWDE.Checked == true)
                    {
                        ae.Misc4 = "yes";
                    }

                    if (chkRETE.Checked == true)
                    {
                        ae.Misc5 = "yes";
                    }

                    if (chkWeight.Checked == true)
                    {
                        ae.Misc6 = "yes";
                    }

                    if (chkHang.Checked == true)
                    {
                        ae.Misc7 = "yes";
                    }

                    if (chkNot.Checked == true)
                    {
                        ae.Misc8 = "yes";
                    }

                    if (chkResend.Checked == true)
                    {
                        ae.Misc9 = "yes";
                    }

                    #endregion

                    // As with AddAssign, the alert and reload happen only when UpdateAssign
                    // returns normally.
                    ae.UpdateAssign(ae);
                    Alert(Page, "Assign screens successfully updated");

                }
                catch (Exception ex) { Response.Write(ex.Message); }

            }
        }

        /// <summary>
        /// Runs on the postback raised when the designation selection changes. It reloads the
        /// checkbox state for the new choice and decides whether Submit, Update or both are shown.
        /// </summary>
        protected void ddlDesig_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Used only for its lookup methods; its own fields are not read.
                Assign ae = new Assign();

                #region Uncheck

                // Every box is cleared first, so ticks for the previously chosen designation,
                // restored from view state, do not carry over when the new one has no record or
                // fewer flags. chkFPS, chkRDSE, chkFM and chkRPS appear twice because each one
                // backs two fields.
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

                #endregion


                // A true result is taken to mean a record exists: Submit is hidden and Update
                // shown before the flags are loaded. The placeholder's text is passed here too, so
                // how the placeholder is handled depends on what ValidateAssign returns for it.
                if (ae.ValidateAssign(ddlDesig.SelectedItem.Text))
                {
                    btnSubmit.Visible = false;
                    btnUpdate.Visible = true;

                    // GetScreens looks up by the same display text; a null result falls to the
                    // else branch, which switches back to Submit.
                    Assign ab = ae.GetScreens(ddlDesig.SelectedItem.Text);
                    if (ab != null)
                    {
                        btnSubmit.Visible = false;
                        btnUpdate.Visible = true;

                        #region Check

                        // A box is ticked only when its field equals "yes" exactly. The comparison
                        // is case-sensitive, so "Yes", null or any other value leaves the box
                        // cleared from the reset above.
                        if (ab.FWD_ALE_ALC == "yes")
                        {
                            chkFALE.Checked = true;
                        }

                        if (ab.FWD_ADS_ALE == "yes")
                        {
                            chkFADS.Checked = true;
                        }

                        if (ab.R_ALC_ALE == "yes")
                        {
                            chkRALC.Checked = true;
                        }

                        if (ab.FWD_DSE_ADS == "yes")
                        {
                            chkFDSE.Checked = true;
                        }

                        if (ab.R_ALE_ADS == "yes")
                        {
                            chkRALE.Checked = true;
                        }

                        if (ab.A_Payment_DSE == "yes")
                        {
                            chkAP.Checked = true;
                        }

                        if (ab.A_Permit_DSE == "yes")
                        {
                            chkIP.Checked = true;
                        }

                        if (ab.FWD_DPS_DSE == "yes")
                        {
                            chkFDPS.Checked = true;
                        }

                        if (ab.FWD_PS_DSE == "yes")
                        {
                            chkFPS.Checked = true;
                        }

                        if (ab.R_ADS_DSE == "yes")
                        {
                            chkRADS.Checked = true;
                        }

                        if (ab.R_Transporter_DSE == "yes")
                        {
                            chkRA.Checked = true;
                        }

                        // Both FWD_PS_DSE and FWD_PS_DPS feed chkFPS, so the box is ticked when
                        // either one is "yes". For example, a record with FWD_PS_DSE unset and
                        // FWD_PS_DPS = "yes" shows chkFPS ticked; an Update that leaves the box
                        // alone then sends both as "yes". The same merging applies to chkRDSE,
                        // chkFM and chkRPS below.
                        if (ab.FWD_PS_DPS == "yes")
                        {
                            chkFPS.Checked = true;
                        }

                        if (ab.R_DSE_DPS == "yes")
                        {
                            chkRDSE.Checked = true;
                        }

                        if (ab.FWD_DM_PS == "yes")
                        {
                            chkFDM.Checked = true;
                        }

                        if (ab.FWD_Minister_PS == "yes")
                        {
                            chkFM.Checked = true;
                        }

                        if (ab.R_DSE_PS == "yes")
                        {
                            chkRDSE.Checked = true;
                        }

                        if (ab.FWD_Minister_DM == "yes")
                        {
                            chkFM.Checked = true;
                        }

                        if (ab.R_PS_DM == "yes")
                        {
                            chkRPS.Checked = true;
                        }

                        if (ab.R_PS_Minister == "yes")
                        {
                            chkRPS.Checked = true;
                        }

                        if (ab.r_DM_Minister == "yes")
                        {
                            chkRDM.Checked = true;
                        }

                        if (ab.Outbox == "yes")
                        {
                            chkOutB.Checked = true;
                        }

                        if (ab.Assign_User == "yes")
                        {
                            chkAU.Checked = true;
                        }

                        if (ab.Transporter_Details == "yes")
                        {
                            chkTD.Checked = true;
                        }

                        if (ab.Change_Password == "yes")
                        {
                            chkCP.Checked = true;
                        }

                        if (ab.S_Categories == "yes")
                        {
                            chkCat.Checked = true;
                        }

                        if (ab.S_Depts == "yes")
                        {
                            chkDept.Checked = true;
                        }

                        if (ab.S_Axles == "yes")
                        {
                            chkAC.Checked = true;
                        }

                        if (ab.S_Axle_Overload == "yes")
                        {
                            chkOLA.Checked = true;
                        }

                        if (ab.S_GVM_Overload == "yes")
                        {
                            chkOLGVM.Checked = true;
                        }

                        if (ab.S_P_Vehicles == "yes")
                        {
                            chkVC.Checked = true;
                        }

                        if (ab.S_S_Vehicles == "yes")
                        {
                            chkEV.Checked = true;
                        }

                        if (ab.S_Employees == "yes")
                        {
                            chkUsers.Checked = true;
                        }

                        if (ab.S_P_Fees == "yes")
                        {
                            chkPF.Checked = true;
                        }

                        if (ab.S_P_Surcharge == "yes")
                        {
                            chkSurcharge.Checked = true;
                        }

                        if (ab.S_P_Days == "yes")
                        {
                            chkPD.Checked = true;
                        }

                        if (ab.S_TANESCO_Height == "yes")
                        {
                            chkTH.Checked = true;
                        }

                        if (ab.Audit_Trail == "yes")
                        {
                            chkAT.Checked = true;
                        }

                        if (ab.Reports == "yes")
                        {
                            chkReports.Checked = true;
                        }

                        if (ab.Dynamic_Reports == "yes")
                        {
                            chkDR.Checked = true;
                        }

                        if (ab.Assign_Screens == "yes")
                        {
                            chkAS.Checked = true;
                        }

                        if (ab.Archive == "yes")
                        {
                            chkArch.Checked = true;
                        }

                        if (ab.Cargo_Names == "yes")
                        {
                            chkCargo.Checked = true;
                        }

                        if (ab.Invoice_Validity == "yes")
                        {
                            chkIValidity.Checked = true;
                        }

                        if (ab.Desig == "yes")
                        {
                            chkDesig.Checked = true;
                        }

                        if (ab.Email_Text == "yes")
                        {
                            chketext.Checked = true;
                        }

                        if (ab.SMS_Text == "yes")
                        {
                            chkstext.Checked = true;
                        }

                        if (ab.SMTP_Set == "yes")
                        {
                            chksmtp.Checked = true;
                        }

                        if (ab.SMS_Set == "yes")
                        {
                            chksms.Checked = true;
                        }

                        if (ab.T_Use == "yes")
                        {
                            chktuse.Checked = true;
                        }

                        if (ab.A_Users == "yes")
                        {
                            chkAUS.Checked = true;
                        }

                        if (ab.Language == "yes")
                        {
                            chklang.Checked = true;
                        }

                        // Misc1 to Misc9 map back to chkRec through chkResend, in the same order
                        // used when saving.
                        if (ab.Misc1 == "yes")
                        {
                            chkRec.Checked = true;
                        }

                        if (ab.Misc2 == "yes")
                        {
                            chkCan.Checked = true;
                        }

                        if (ab.Misc3 == "yes")
                        {
                            chkGrp.Checked = true;
                        }

                        if (ab.Misc4 == "yes")
                        {
                            chkFWDE.Checked = true;
                        }

                        if (ab.Misc5 == "yes")
                        {
                            chkRETE.Checked = true;
                        }

                        if (ab.Misc6 == "yes")
                        {
                            chkWeight.Checked = true;
                        }

                        if (ab.Misc7 == "yes")
                        {
                            chkHang.Checked = true;
                        }

                        if (ab.Misc8 == "yes")
                        {
                            chkNot.Checked = true;
                        }

                        if (ab.Misc9 == "yes")
                        {
                            chkResend.Checked = true;
                        }

                        #endregion

                    }
                    else
                    {
                        // Reached when ValidateAssign reported a record but GetScreens returned
                        // none: all boxes stay cleared and only Submit is shown.
                        btnSubmit.Visible = true;
                        btnUpdate.Visible = false;
                    }

                }
                else if (ddlDesig.SelectedItem.Text == "Select Designation")
                {
                    // Reached only when ValidateAssign returned false for the placeholder text;
                    // both buttons are shown, and either one still has to pass Page.IsValid before
                    // anything is sent.
                    btnSubmit.Visible = true;
                    btnUpdate.Visible = true;
                }
                else
                {
                    // No record for this designation: the cleared form is offered as a new insert
                    // through Submit only.
                    btnSubmit.Visible = true;
                    btnUpdate.Visible = false;
                }

            }
            catch (Exception ex) { Response.Write(ex.Message); }
        }

        /// <summary>
        /// Rebuilds ddlDesig from scratch; clearing first means repeated calls do not duplicate
        /// entries.
        /// </summary>
        public void dynamicDesignations()
        {
            ddlDesig.Items.Clear();
            // The placeholder comes first and has an empty value; its text "Select Designation" is
            // what the drop-down handler compares against.
            ddlDesig.Items.Add(new ListItem("Select Designation", ""));

            Designation gm = new Designation();

            // A null list leaves only the placeholder, so no designation can be chosen.
            List<Designation> arg = gm.GetDesignations_Assign();
            if (arg != null)
            {
                foreach (Designation gd in arg)
                {
                    // The visible text is Desig and the value is Desig_Name. Every handler on this
                    // page reads SelectedItem.Text, so Desig is what reaches the business layer.
                    ddlDesig.Items.Add(new ListItem(gd.Desig, gd.Desig_Name));
                }
            }
        }

        /// <summary>
        /// Redirecting to the page itself starts a fresh request: IsPostBack is false, the list is
        /// rebuilt, and every tick and selection in the current view is dropped.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupAssign.aspx");
        }

        /// <summary>
        /// Shows the message in a browser alert and then sends the browser back to
        /// SetupAssign.aspx. The text goes unescaped into a single-quoted JavaScript literal, so
        /// callers pass plain text without quotes or line breaks. ScriptManager's
        /// RegisterStartupScript also emits the script during UpdatePanel partial postbacks.
        /// </summary>
        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');" + "window.location='SetupAssign.aspx';";
            // The final true makes ScriptManager add the script tags itself. The page type and the
            // "ALPS" key together identify the script, so only one script under that key is
            // registered per request.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// The same alert as Alert but without navigation, so the current form state stays on
        /// screen. It shares the "ALPS" key with Alert, so only one of the two can register in a
        /// given request.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Gives typed access to the master page and hides the base Master property; the cast
        /// throws InvalidCastException if the page uses a master of any other type.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
