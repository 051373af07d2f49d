/*
 * Lets an administrator view and change which screens and workflow actions a designation may use,
 * through a checkbox list indexed 0 through 40. On the first load the designation name comes from
 * the desig query parameter. Its stored Assign record is fetched, and each property equal to "yes"
 * ticks the checkbox at a fixed index. Submit does the reverse: it copies the checked boxes into a
 * new Assign and passes it to UpdateAssign. Picking another designation in the dropdown redirects,
 * carrying the name in the query string, to this page or to AssignScreens.aspx, depending on
 * ValidateAssign.
 */
using System;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;


namespace PresentationLayer.Admin
{
    public partial class UpdateScreens : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the designation name decoded from the query string for the current request. A new
        /// page instance is built per request, so it starts empty each time and stays empty when
        /// the desig parameter is absent.
        /// </summary>
        private string desig = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without an AID session value are sent to the default page.
            // Response.Redirect ends the response here by default, so nothing below runs for them.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if ((!string.IsNullOrEmpty(Request.QueryString["desig"])))
            {

                // Page_Load runs before button click events, so this value is already set when
                // lnkeas_Click uses it on a postback.
                desig = Utility.DecodeFrom64(Request.QueryString["desig"]);
            }
           

            // The stored flags are loaded only on the first GET. On a postback the checkboxes keep
            // the user's current choices instead of being overwritten by the database values.
            if (!Page.IsPostBack)
            {
                // Every box is cleared first, so only flags that read "yes" end up ticked. A
                // record that is missing or partly filled leaves the rest unchecked.
                foreach (ListItem chk in chkOpt.Items)
                {

                    chk.Selected = false;
                }
                Assign objassign = new Assign();

                // Looks the record up by designation name, which is an empty string when no query
                // parameter was given. A null result leaves the dropdown at its default and all
                // boxes cleared.
                Assign objAssign = objassign.GetScreens(desig);

                if (objAssign != null)
                {
                    // The dropdown is matched by Status_ID, not by the name used for the lookup.
                    // If no list item has that value, ListControl throws when the selection is
                    // applied.
                    ddlDesig.SelectedValue = objAssign.Status_ID.ToString();

                    // Each comparison is exact and case-sensitive, so "Yes", "YES" or null all
                    // leave the box unchecked. The index used for each property must match the
                    // order of items in chkOpt and the same mapping in btnSubmit_Click. Shifting
                    // one item in the markup would attach every later flag to the wrong screen.
                    if (objAssign.FWD_ALE_ALC == "yes")
                    {
                        chkOpt.Items[0].Selected = true;
                    }

                    if (objAssign.FWD_ADS_ALE == "yes")
                    {
                        chkOpt.Items[1].Selected = true;
                    }
                    if (objAssign.R_ALC_ALE == "yes")
                    {
                        chkOpt.Items[2].Selected = true;
                    }
                    if (objAssign.FWD_DSE_ADS == "yes")
                    {
                        chkOpt.Items[3].Selected = true;
                    }
                    if (objAssign.R_ALE_ADS == "yes")
                    {
                        chkOpt.Items[4].Selected = true;
                    }
                    if (objAssign.A_Payment_DSE == "yes")
                    {
                        chkOpt.Items[5].Selected = true;
                    }
                    if (objAssign.A_Permit_DSE == "yes")
                    {
                        chkOpt.Items[6].Selected = true;
                    }
                    if (objAssign.FWD_DPS_DSE == "yes")
                    {
                        chkOpt.Items[7].Selected = true;
                    }
                    if (objAssign.FWD_PS_DSE == "yes")
                    {
                        chkOpt.Items[8].Selected = true;
                    }
                    if (objAssign.R_ADS_DSE == "yes")
                    {
                        chkOpt.Items[9].Selected = true;
                    }
                    if (objAssign.R_Transporter_DSE == "yes")
                    {
                        chkOpt.Items[10].Selected = true;
                    }
                    if (objAssign.FWD_PS_DPS == "yes")
                    {
                        chkOpt.Items[11].Selected = true;
                    }
                    if (objAssign.R_DSE_DPS == "yes")
                    {
                        chkOpt.Items[12].Selected = true;
                    }
                    if (objAssign.FWD_DM_PS == "yes")
                    {
                        chkOpt.Items[13].Selected = true;
                    }
                    if (objAssign.FWD_Minister_PS == "yes")
                    {
                        chkOpt.Items[14].Selected = true;
                    }
                    if (objAssign.R_DSE_PS == "yes")
                    {
                        chkOpt.Items[15].Selected = true;
                    }
                    if (objAssign.FWD_Minister_DM == "yes")
                    {
                        chkOpt.Items[16].Selected = true;
                    }
                    if (objAssign.R_PS_DM == "yes")
                    {
                        chkOpt.Items[17].Selected = true;
                    }
                    if (objAssign.R_PS_Minister == "yes")
                    {
                        chkOpt.Items[18].Selected = true;
                    }
                    // This property name starts with a lowercase r, unlike the other R_
                    // properties, and must be used exactly as declared.
                    if (objAssign.r_DM_Minister == "yes")
                    {
                        chkOpt.Items[19].Selected = true;
                    }
                    if (objAssign.Search_Permit_PO_WB == "yes")
                    {
                        chkOpt.Items[20].Selected = true;
                    }
                    if (objAssign.Outbox == "yes")
                    {
                        chkOpt.Items[21].Selected = true;
                    }
                    if (objAssign.Assign_User == "yes")
                    {
                        chkOpt.Items[22].Selected = true;
                    }
                    if (objAssign.Transporter_Details == "yes")
                    {
                        chkOpt.Items[23].Selected = true;
                    }
                    if (objAssign.Change_Password == "yes")
                    {
                        chkOpt.Items[24].Selected = true;
                    }
                    if (objAssign.S_Categories == "yes")
                    {
                        chkOpt.Items[25].Selected = true;
                    }
                    if (objAssign.S_Depts == "yes")
                    {
                        chkOpt.Items[26].Selected = true;
                    }
                    if (objAssign.S_Axles == "yes")
                    {
                        chkOpt.Items[27].Selected = true;
                    }
                    if (objAssign.S_Axle_Overload == "yes")
                    {
                        chkOpt.Items[28].Selected = true;
                    }
                    if (objAssign.S_GVM_Overload == "yes")
                    {
                        chkOpt.Items[29].Selected = true;
                    }
                    if (objAssign.S_P_Vehicles == "yes")
                    {
                        chkOpt.Items[30].Selected = true;
                    }
                    if (objAssign.S_S_Vehicles == "yes")
                    {
                        chkOpt.Items[31].Selected = true;
                    }
                    if (objAssign.S_Employees == "yes")
                    {
                        chkOpt.Items[32].Selected = true;
                    }
                    if (objAssign.S_P_Fees == "yes")
                    {
                        chkOpt.Items[33].Selected = true;
                    }
                    if (objAssign.S_P_Surcharge == "yes")
                    {
                        chkOpt.Items[34].Selected = true;
                    }
                    if (objAssign.S_P_Days == "yes")
                    {
                        chkOpt.Items[35].Selected = true;
                    }
                    if (objAssign.S_TANESCO_Height == "yes")
                    {
                        chkOpt.Items[36].Selected = true;
                    }
                    if (objAssign.Audit_Trail == "yes")
                    {
                        chkOpt.Items[37].Selected = true;
                    }
                    if (objAssign.Reports == "yes")
                    {
                        chkOpt.Items[38].Selected = true;
                    }
                    if (objAssign.Dynamic_Reports == "yes")
                    {
                        chkOpt.Items[39].Selected = true;
                    }
                    if (objAssign.Assign_Screens == "yes")
                    {
                        // Index 40 is the highest index read, so chkOpt needs at least 41 items;
                        // with fewer, the indexer throws ArgumentOutOfRangeException.
                        chkOpt.Items[40].Selected = true;
                    }

                }
            }

        }

        /// <summary>
        /// Hides the base Master property with a typed version, so the page can reach members of
        /// Default1_admin directly. The cast throws InvalidCastException if the page is given a
        /// different master page type.
        /// </summary>
        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }

        /// <summary>
        /// Builds a new Assign from the current form state and saves it. Only checked boxes assign
        /// "yes". An unchecked box leaves that property at whatever default the Assign constructor
        /// gives it, not at an explicit "no".
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Nothing is saved when any validator on the page has failed.
            if (Page.IsValid)
            {
                try
                {
                    Assign objssign = new Assign();

                    // int.Parse throws FormatException if the selected value is not an integer.
                    // The catch below turns that into a written message instead of an unhandled
                    // error.
                    objssign.Status_ID = int.Parse(ddlDesig.SelectedValue);
                    // The display text is sent as Designation alongside the numeric id, the same
                    // text that ValidateAssign and the query string use.
                    objssign.Designation = ddlDesig.SelectedItem.Text;

                    // This index-to-property mapping is the mirror of the one in Page_Load. Both
                    // lists have to change together when a screen is added, removed or reordered.
                    if (chkOpt.Items[0].Selected)
                    {
                        objssign.FWD_ALE_ALC = "yes";
                    }

                    if (chkOpt.Items[1].Selected)
                    {
                        objssign.FWD_ADS_ALE = "yes";
                    }
                    if (chkOpt.Items[2].Selected)
                    {
                        objssign.R_ALC_ALE = "yes";
                    }
                    if (chkOpt.Items[3].Selected)
                    {
                        objssign.FWD_DSE_ADS = "yes";
                    }
                    if (chkOpt.Items[4].Selected)
                    {
                        objssign.R_ALE_ADS = "yes";
                    }
                    if (chkOpt.Items[5].Selected)
                    {
                        objssign.A_Payment_DSE = "yes";
                    }
                    if (chkOpt.Items[6].Selected)
                    {
                        objssign.A_Permit_DSE = "yes";
                    }
                    if (chkOpt.Items[7].Selected)
                    {
                        objssign.FWD_DPS_DSE = "yes";
                    }
                    if (chkOpt.Items[8].Selected)
                    {
                        objssign.FWD_PS_DSE = "yes";
                    }
                    if (chkOpt.Items[9].Selected)
                    {
                        objssign.R_ADS_DSE = "yes";
                    }
                    if (chkOpt.Items[10].Selected)
                    {
                        objssign.R_Transporter_DSE = "yes";
                    }
                    if (chkOpt.Items[11].Selected)
                    {
                        objssign.FWD_PS_DPS = "yes";
                    }
                    if (chkOpt.Items[12].Selected)
                    {
                        objssign.R_DSE_DPS = "yes";
                    }
                    if (chkOpt.Items[13].Selected)
                    {
                        objssign.FWD_DM_PS = "yes";
                    }
                    if (chkOpt.Items[14].Selected)
                    {
                        objssign.FWD_Minister_PS = "yes";
                    }
                    if (chkOpt.Items[15].Selected)
                    {
                        objssign.R_DSE_PS = "yes";
                    }
                    if (chkOpt.Items[16].Selected)
                    {
                        objssign.FWD_Minister_DM = "yes";
                    }
                    if (chkOpt.Items[17].Selected)
                    {
                        objssign.R_PS_DM = "yes";
                    }
                    if (chkOpt.Items[18].Selected)
                    {
                        objssign.R_PS_Minister = "yes";
                    }
                    if (chkOpt.Items[19].Selected)
                    {
                        objssign.r_DM_Minister = "yes";
                    }
                    if (chkOpt.Items[20].Selected)
                    {
                        objssign.Search_Permit_PO_WB = "yes";
                    }
                    if (chkOpt.Items[21].Selected)
                    {
                        objssign.Outbox = "yes";
                    }
                    if (chkOpt.Items[22].Selected)
                    {
                        objssign.Assign_User = "yes";
                    }
                    if (chkOpt.Items[23].Selected)
                    {
                        objssign.Transporter_Details = "yes";
                    }
                    if (chkOpt.Items[24].Selected)
                    {
                        objssign.Change_Password = "yes";
                    }
                    if (chkOpt.Items[25].Selected)
                    {
                        objssign.S_Categories = "yes";
                    }
                    if (chkOpt.Items[26].Selected)
                    {
                        objssign.S_Depts = "yes";
                    }
                    if (chkOpt.Items[27].Selected)
                    {
                        objssign.S_Axles = "yes";
                    }
                    if (chkOpt.Items[28].Selected)
                    {
                        objssign.S_Axle_Overload = "yes";
                    }
                    if (chkOpt.Items[29].Selected)
                    {
                        objssign.S_GVM_Overload = "yes";
                    }
                    if (chkOpt.Items[30].Selected)
                    {
                        objssign.S_P_Vehicles = "yes";
                    }
                    if (chkOpt.Items[31].Selected)
                    {
                        objssign.S_S_Vehicles = "yes";
                    }
                    if (chkOpt.Items[32].Selected)
                    {
                        objssign.S_Employees = "yes";
                    }
                    if (chkOpt.Items[33].Selected)
                    {
                        objssign.S_P_Fees = "yes";
                    }
                    if (chkOpt.Items[34].Selected)
                    {
                        objssign.S_P_Surcharge = "yes";
                    }
                    if (chkOpt.Items[35].Selected)
                    {
                        objssign.S_P_Days = "yes";
                    }
                    if (chkOpt.Items[36].Selected)
                    {
                        objssign.S_TANESCO_Height = "yes";
                    }
                    if (chkOpt.Items[37].Selected)
                    {
                        objssign.Audit_Trail = "yes";
                    }
                    if (chkOpt.Items[38].Selected)
                    {
                        objssign.Reports = "yes";
                    }
                    if (chkOpt.Items[39].Selected)
                    {
                        objssign.Dynamic_Reports = "yes";
                    }
                    if (chkOpt.Items[40].Selected)
                    {
                        objssign.Assign_Screens = "yes";
                    }

                    // UpdateAssign is called on the object it is also given as its argument. Every
                    // property assigned above is therefore what the update receives.
                    objssign.UpdateAssign(objssign);
                    // On success the alert script also sends the browser to AssignScreens.aspx, so
                    // the user leaves this page after confirming.
                    Alert(this.Page, "Assign screens successfully added");

                }
                catch (Exception ex)
                {
                    // Any failure from parsing or from UpdateAssign ends up here. Only the
                    // exception message is written into the response, no alert is shown, and the
                    // page stays where it is.
                    Response.Write(ex.Message);
                }




            }

        }
        /// <summary>
        /// The cancel button posts back and then only reruns Page_Load, which skips reloading the
        /// flags because the request is a postback.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows a browser alert after the page renders, then moves to AssignScreens.aspx. The
        /// message is placed inside single quotes in the script.
        /// </summary>
        public void Alert(Page page, string message)
        {

            string script = "alert('" + message + "');window.location='AssignScreens.aspx';";
            // Alert and Alert1 register under the same type and key "ALPS". ScriptManager keeps
            // only the first script registered with a given type and key in a request, so calling
            // both in one request runs only the first. The final true wraps the text in script
            // tags.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Same as Alert but without the navigation, so the user stays on the current page after
        /// dismissing the message.
        /// </summary>
        public void Alert1(Page page, string message)
        {

            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Uses the selected designation's display text to decide where to go. When ValidateAssign
        /// returns true the user is sent back to this page to edit. Otherwise they go to
        /// AssignScreens.aspx to create a new assignment.
        /// </summary>
        protected void ddlDesig_SelectedIndexChanged(object sender, EventArgs e)
        {
            Assign objassign = new Assign();

            if (objassign.ValidateAssign(ddlDesig.SelectedItem.Text))
            {
                // The name is passed through Utility.GetEncryptedData here, while Page_Load reads
                // it back with Utility.DecodeFrom64, so those two helpers have to agree on the
                // format. A redirect also drops any unsaved checkbox changes.
                Response.Redirect("UpdateScreens.aspx?desig=" + Utility.GetEncryptedData(ddlDesig.SelectedItem.Text));

            }
            else
            {
                Response.Redirect("AssignScreens.aspx?desig=" + Utility.GetEncryptedData(ddlDesig.SelectedItem.Text));
            }
        }
        protected void lnkeas_Click(object sender, EventArgs e)
        {
            // Reloads this page for the designation that arrived in the current query string. The
            // redirect is a fresh GET, so Page_Load reloads the stored flags and discards any
            // unsaved checkbox changes. If no desig parameter was present, the link carries an
            // encoded empty string.
            Response.Redirect("UpdateScreens.aspx?desig=" + Utility.GetEncryptedData(desig.ToString()));
        }

    }
}
