/*
 * Drives the server-side reactions of the permit update form. Each handler reads the value the
 * user just changed, looks up a limit, rule or category through business-layer objects, and then
 * shows, hides, fills or locks related form rows before the page renders again. Height is compared
 * with a stored height limit and mass with a mass rule. Width selects a category that decides the
 * police, route survey, advertisement and escort rows, and ERegistration builds one pair of escort
 * inputs for each escort vehicle that category asks for. The cargo-type, cargo-name and load-type
 * handlers carry identical copies of one rule: unstable animal cargo locks every dimension box at
 * zero, then refills length, width and height from the legal dimensions of the selected cargo. The
 * handlers share page fields such as pID, lang, empUser, mw and leg.
 */
using BusinessLayer;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PresentationLayer.Permit
{
    public partial class UpdatePermit : System.Web.UI.Page
    {
        /// <summary>
        /// Adds the escort vehicle inputs to phEscort. The number of escorts comes from the
        /// category that matches the entered width. For each escort it builds two divs: one with a
        /// label, a drop-down and a required validator, and one with a label, a text box and a
        /// required validator. Labels come from the Swahili permit texts when lang is "swahili" and
        /// those texts are available; otherwise they are English. When no category matches, or the
        /// category asks for zero escorts, nothing is added.
        /// </summary>
        public void ERegistration()
        {
            // The session value is unboxed with a (long) cast, so Session["TID"] must hold a boxed
            // long. If GetLanguage returns null, lang keeps whatever value it already had.
            Registration ru = empUser.GetLanguage((long)Session["TID"]);
            if (ru != null)
            {
                lang = ru.Veh_Reg_No;
            }
            // Holds the Swahili label texts. It is only consulted when lang is "swahili".
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            // txtWidth must hold a decimal number in the current culture here, because
            // decimal.Parse throws on empty or non-numeric text.
            decimal width = decimal.Parse(txtWidth.Text);

            CategoryDetails cd = new CategoryDetails();
            BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            np.GePDetails(pID);
            // Looks up the category by width. A null result skips the whole escort block, so
            // phEscort gets no new controls.
            CategoryDetails cd1 = cd.CheckCategoryDetails(width);
            int escort_veh = 0;
            if (cd1 != null)
            {
                // Converts the escort count to int through its string form. A value of 0 or below
                // builds no rows.
                escort_veh= Int32.Parse(cd1.No_Of_Escor_Veh.ToString());

                if (escort_veh > 0)
                {
                    // flagE is cleared only when at least one escort row is about to be built.
                    // When there are no escorts it keeps its previous value.
                    flagE = false;
                    int i;
                    // Runs from 1 to escort_veh inclusive, so the IDs and label numbers start at
                    // 1. For example, escort_veh = 3 gives i = 1, 2, 3. That adds six divs and the
                    // inputs ddlEType1..3 and txtEVR1..3.
                    for (i = 1; i < escort_veh + 1; i++)
                    {
                        TextBox txt = new TextBox();
                        DropDownList ddl = new DropDownList();
                        RequiredFieldValidator rfv1 = new RequiredFieldValidator();
                        RequiredFieldValidator rfv2 = new RequiredFieldValidator();
                        txt.CssClass = "form-control";
                        ddl.CssClass = "form-control";
                        HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                        HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                        // Every ID carries the escort index, so the controls stay distinct inside
                        // phEscort and each validator can find its own input by ID.
                        div1.ID = "div1E" + i;
                        div2.ID = "div2E" + i;
                        div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        div2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        Label lb1 = new Label();
                        Label lb2 = new Label();
                        Label lb3 = new Label();
                        lb1.ID = "lb1E" + i;
                        lb2.ID = "lb2E" + i;
                        lb3.ID = "lb3E" + i;
                        lb1.CssClass = "col-auto ps-0 label-165px";
                        lb2.CssClass = "col-auto ps-0 label-165px";
                        lb3.CssClass = "red";
                       
                        // Picks the type label. With "swahili" and ValidatePermit true, the text
                        // is EV_Type followed by the index. If GetPermitDetails then returns null,
                        // the label is left without text. Any other case uses the English text.
                        // ValidatePermit and GetPermitDetails are called again for each label in
                        // each iteration.
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit p = lp.GetPermitDetails();
                                if (p != null)
                                {
                                    lb1.Text = p.EV_Type + i + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb1.Text = "Escort Vehicle Type "+ i +" <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            lb1.Text = "Escort Vehicle Type " + i + " <span class=red>*</span>";
                        }
                        // ddl.ID must be set before rfv1.ControlToValidate reads it on the lines
                        // below. If the order were reversed, the validator would point at an empty
                        // ID.
                        ddl.ID = "ddlEType" + i;

                        rfv1.CssClass = "red";
                        rfv1.ErrorMessage = "Please select escort vehicle type";
                        rfv1.ControlToValidate = ddl.ID;
                        rfv1.ID = "rfvEType" + i;
                        // Dynamic display reserves no space for the message until the validator
                        // fails.
                        rfv1.Display = ValidatorDisplay.Dynamic;

                        // Same language choice as the type label, but it uses the EV_Reg text for
                        // the registration number label.
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit p = lp.GetPermitDetails();
                                if (p != null)
                                {
                                    lb2.Text = p.EV_Reg + i + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb2.Text = "Vehicle Registration No. " + i + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            lb2.Text = "Vehicle Registration No. " + i + " <span class=red>*</span>";
                        }
                        // txt.ID is set before rfv2.ControlToValidate copies it, for the same
                        // ordering reason as the drop-down.
                        txt.ID = "txtEVR" + i;

                        rfv2.CssClass = "red";
                        rfv2.ErrorMessage = "Please enter registration number";
                        rfv2.ControlToValidate = txt.ID;
                        rfv2.ID = "rfvEVR" + i;
                        rfv2.Display = ValidatorDisplay.Dynamic;

                        // Each div holds its label, its input and its validator, in that order.
                        // Both divs are appended per iteration, so the page shows escort 1 type,
                        // escort 1 registration, escort 2 type, and so on.
                        div1.Controls.Add(lb1);
                        div1.Controls.Add(ddl);
                        div1.Controls.Add(rfv1);
                        div2.Controls.Add(lb2);
                        div2.Controls.Add(txt);
                        div2.Controls.Add(rfv2);
                        phEscort.Controls.Add(div1);
                        phEscort.Controls.Add(div2);
                    }
                }
            }
        }
        /// <summary>
        /// Stores "english" as the user's language and reloads the page, so labels are rebuilt from
        /// the new setting. Like the Swahili link, it needs Session["TID"] to hold a long.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "english");
            // The permit id goes back through Utility.GetEncryptedData, so the reloaded page
            // receives it in the same encrypted form as its query string. The redirect issues a
            // fresh GET, so nothing posted in the current form is carried over.
            Response.Redirect("UpdatePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Stores "swahili", the exact value that ERegistration compares lang against, and then
        /// reloads the page with the encrypted permit id.
        /// </summary>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("UpdatePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Shows the extra height clearance rows when the entered height is greater than the stored
        /// limit. If GetVHeight returns nothing, the limit stays 0, so any positive height shows
        /// the rows. An empty or non-numeric entry leaves the rows as they are.
        /// </summary>
        protected void txtHeight_TextChanged(object sender, EventArgs e)
        {
            float vheight;
            if (!float.TryParse(txtHeight.Text, out vheight))
                return;
            // The limit comes from GetVHeight. Its Height is converted through its string form so
            // that any numeric type fits into a float.
            Tanesco_Height th = new Tanesco_Height();
            float h_value = 0;
            Tanesco_Height th1 = th.GetVHeight();
            if (th1 != null)
            {
                h_value = float.Parse(th1.Height.ToString());
            }
            if (vheight > h_value)
            {
                trTanesco.Visible = true;
                trgTanesco.Visible = true;
            }
            else
            {
                trTanesco.Visible = false;
                trgTanesco.Visible = false;
            }
            // Moves the cursor to width, the next field in the entry order, after the postback.
            txtWidth.Focus();

        }
        /// <summary>
        /// Reloads the page for the same permit through a fresh GET with the encrypted pID. The
        /// current postback state is not carried into the new request.
        /// </summary>
        protected void lnkeapp_Click(object sender, EventArgs e)
        {
            Response.Redirect("UpdatePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Shows the extra address and contact block only when the vehicle list value is "2". Any
        /// other value hides it.
        /// </summary>
        protected void ddlVeh_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares the item's value string, not its text, so changing the list's values
            // changes which choice opens the block.
            if (ddlVeh.SelectedValue == "2")
            {
                // Each field comes as a label, a text box and a required validator. All three are
                // toggled together, so a hidden field never keeps a visible error or a visible
                // label.
                lblHApp.Visible = true;
                txtHApp.Visible = true;
                rfvHApp.Visible = true;

                lblHSt.Visible = true;
                txtHSt.Visible = true;
                rfvHSt.Visible = true;

                lblHCity.Visible = true;
                txtHCity.Visible = true;
                rfvHCity.Visible = true;

                lblHZip.Visible = true;
                txtHZip.Visible = true;
                rfvHZip.Visible = true;

                lblHCou.Visible = true;
                txtHCou.Visible = true;
                rfvHCou.Visible = true;

                lblHTel.Visible = true;
                txtHTel.Visible = true;
                rfvHTel.Visible = true;

                lblHFax.Visible = true;
                txtHFax.Visible = true;
                rfvHFax.Visible = true;

                lblHEmail.Visible = true;
                txtHEmail.Visible = true;
                rfvHEmail.Visible = true;

                // The format validators for the same block are shown together with the fields they
                // check.
                revnum.Visible = true;
                RegularExpressionValidator16.Visible = true;
                RegularExpressionValidator17.Visible = true;
                RegularExpressionValidator19.Visible = true;
                RegularExpressionValidator20.Visible = true;
                RegularExpressionValidator22.Visible = true;
                RegularExpressionValidator23.Visible = true;
                rev1.Visible = true;
            }
            else
            {
                // A validator with Visible false is skipped during page validation. Hiding the
                // block therefore also stops its fields from being required.
                lblHApp.Visible = false;
                txtHApp.Visible = false;
                rfvHApp.Visible = false;

                lblHSt.Visible = false;
                txtHSt.Visible = false;
                rfvHSt.Visible = false;

                lblHCity.Visible = false;
                txtHCity.Visible = false;
                rfvHCity.Visible = false;

                lblHZip.Visible = false;
                txtHZip.Visible = false;
                rfvHZip.Visible = false;

                lblHCou.Visible = false;
                txtHCou.Visible = false;
                rfvHCou.Visible = false;

                lblHTel.Visible = false;
                txtHTel.Visible = false;
                rfvHTel.Visible = false;

                lblHFax.Visible = false;
                txtHFax.Visible = false;
                rfvHFax.Visible = false;

                lblHEmail.Visible = false;
                txtHEmail.Visible = false;
                rfvHEmail.Visible = false;

                // The block's format validators are hidden along with their fields.
                revnum.Visible = false;
                RegularExpressionValidator16.Visible = false;
                RegularExpressionValidator17.Visible = false;
                RegularExpressionValidator19.Visible = false;
                RegularExpressionValidator20.Visible = false;
                RegularExpressionValidator22.Visible = false;
                RegularExpressionValidator23.Visible = false;
                rev1.Visible = true;
            }
        }

        /// <summary>
        /// Fills the end date of the permit from the start date in txtJDate plus the number of
        /// valid days from GetVDays.
        /// </summary>
        protected void txtDate_TextChanged(object sender, EventArgs e)
        {
            // Reads txtJDate, not the control that raised the event. DateTime.Parse uses the
            // current culture and throws on empty or unreadable text.
            DateTime dt = DateTime.Parse(txtJDate.Text);
            PermitDays pd = new PermitDays();
            // If GetVDays returns null, permit_days stays 0, so the end date equals the start
            // date.
            PermitDays pd1 = pd.GetVDays();
            long permit_days = 0;
            if (pd1 != null)
            {
                permit_days = pd1.Valid_Days;
            }
            // For example, a start date of 1 March and Valid_Days = 30 give 31 March. AddDays also
            // carries the result across month and year ends.
            dt = dt.AddDays(permit_days);
            // The end date is written in the current culture's short date format, with no time
            // part.
            txtTo1.Text = dt.ToShortDateString();
            txtLength2.Focus();
        }
        /// <summary>
        /// Shows or hides the extra mass document rows according to the mass rule that matches the
        /// entered mass.
        /// </summary>
        protected void txtMass_TextChanged(object sender, EventArgs e)
        {
            // txtMass must hold a decimal number here, or decimal.Parse throws.
            decimal w = decimal.Parse(txtMass.Text);
            // If no mass rule matches, vm is null and the mass rows keep their current visibility.
            MassWeight vm = mw.CheckMassWeight(w);
            if (vm != null)
            {
                // The comparison is exact and case-sensitive: only "yes" shows the rows, and any
                // other value hides them.
                if (vm.Doc1_Required == "yes")
                {
                    trMass.Visible = true;
                    trgMass.Visible = true;
                }
                else
                {
                    trMass.Visible = false;
                    trgMass.Visible = false;
                }
            }
            // Moves the cursor on to the next dimension field after the postback.
            txtHang.Focus();
        }

        /// <summary>
        /// Reacts to a change of cargo name. It toggles the towing registration field and then
        /// applies the unstable animal cargo rule that is shared with ddlDCargo and ddlLoad.
        /// </summary>
        protected void ddlCName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text is lowercased before comparing, so "Towing" and "TOWING" also show the
            // registration field.
            if (ddlCName.SelectedItem.Text.ToLower() == "towing")
            {
                lblCReg.Visible = true;
                txtCReg.Visible = true;
                rfvCReg.Visible = true;
            }
            else
            {
                lblCReg.Visible = false;
                txtCReg.Visible = false;
                rfvCReg.Visible = false;
            }
            // Unstable cargo with a divisible or indivisible load and the name animals locks the
            // dimensions. The same block appears in ddlDCargo_SelectedIndexChanged and
            // ddlLoad_SelectedIndexChanged, so a change here needs the same change there.
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable"
                && (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                && ddlCName.SelectedItem.Text.ToLower() == "animals")
            {
                // Every length, height, width, mass and overhang box is set to "0" and disabled,
                // so the user cannot type over the values the rule supplies.
                txtLength2.Text = "0";
                txtLength1.Text = "0";
                txtLength.Text = "0";
                txtLength2.Enabled = false;
                txtLength1.Enabled = false;
                txtLength.Enabled = false;

                txtHeight2.Text = "0";
                txtHeight1.Text = "0";
                txtHeight.Text = "0";
                txtHeight2.Enabled = false;
                txtHeight1.Enabled = false;
                txtHeight.Enabled = false;

                txtWidth2.Text = "0";
                txtWidth1.Text = "0";
                txtWidth.Text = "0";
                txtWidth2.Enabled = false;
                txtWidth1.Enabled = false;
                txtWidth.Enabled = false;

                txtMass2.Text = "0";
                txtMass1.Text = "0";
                txtMass.Text = "0";
                txtMass2.Enabled = false;
                txtMass1.Enabled = false;
                txtMass.Enabled = false;


                txtHand.Text = "0";
                txtHang.Text = "0";
                txtOLeft.Text = "0";
                txtORight.Text = "0";
                txtFront.Text = "0";
                txtHand.Enabled = false;
                txtHang.Enabled = false;
                txtOLeft.Enabled = false;
                txtORight.Enabled = false;
                txtFront.Enabled = false;

                // An empty cargo value leaves every box at the zero just written.
                if (ddlCargo.SelectedValue != "")
                {


                    // The selected cargo value must be a whole number, because long.Parse throws
                    // otherwise. GLegal supplies the legal dimensions for that cargo.
                    Legal lg = leg.GLegal(long.Parse(ddlCargo.SelectedValue));
                    if (lg != null)
                    {
                        // Legal dimensions go into the base and "2" columns. The "1" columns stay
                        // at the zero set above.
                        txtLength.Text = lg.Length.ToString();
                        txtWidth.Text = lg.Width.ToString();
                        txtHeight.Text = lg.Height.ToString();
                        txtLength2.Text = lg.Length.ToString();
                        txtWidth2.Text = lg.Width.ToString();
                        txtHeight2.Text = lg.Height.ToString();

                        // First height check against the stored limit, for example a limit of 5
                        // and a legal height of 5.2. Because the test is strictly greater, a
                        // height equal to the limit hides the rows.
                        float vheight = float.Parse(txtHeight.Text);
                        Tanesco_Height th = new Tanesco_Height();
                        float h_value = 0;
                        Tanesco_Height th1 = th.GetVHeight();
                        if (th1 != null)
                        {
                            h_value = float.Parse(th1.Height.ToString());
                        }
                        if (vheight > h_value)
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }
                        // Width and height are parsed back from the text just written. This works
                        // because ToString and Parse both use the current culture.
                        decimal width = decimal.Parse(txtWidth.Text);
                        vheight = float.Parse(txtHeight.Text);
                        CategoryDetails cd = new CategoryDetails();
                        h_value = 0;
                        th1 = th.GetVHeight();
                        if (th1 != null)
                        {
                            h_value = float.Parse(th1.Height.ToString());
                        }
                        // The category is looked up by the legal width. When none matches, only
                        // the first height check above has an effect, and the police, route,
                        // advertisement, escort and trETanesco rows keep their earlier state.
                        CategoryDetails cd1 = cd.CheckCategoryDetails(width);
                        if (cd1 != null)
                        {
                            // An exact "yes" shows all seven police-related rows. Anything else
                            // hides all seven.
                            if (cd1.Letter_Trafic_Police == "yes")
                            {
                                trPolice.Visible = true;
                                trEPolice.Visible = true;
                                trgPolice.Visible = true;

                                trnop.Visible = true;
                                trgnop.Visible = true;

                                trnov.Visible = true;
                                trgnov.Visible = true;
                            }
                            else
                            {
                                trEPolice.Visible = false;
                                trPolice.Visible = false;
                                trgPolice.Visible = false;

                                trnop.Visible = false;
                                trgnop.Visible = false;

                                trnov.Visible = false;
                                trgnov.Visible = false;
                            }
                            // Repeats the height test and also toggles trETanesco. When a category
                            // exists, this result replaces the one set by the first check.
                            if (vheight > h_value)
                            {
                                trTanesco.Visible = true;
                                trgTanesco.Visible = true;
                                trETanesco.Visible = true;
                            }
                            else
                            {
                                trTanesco.Visible = false;
                                trgTanesco.Visible = false;
                                trETanesco.Visible = false;
                            }

                            // The route survey rows follow an exact "yes" in Survey_Route_Report.
                            if (cd1.Survey_Route_Report == "yes")
                            {
                                trERoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trERoute.Visible = false;
                                trgRoute.Visible = false;
                            }
                            // The advertisement rows follow an exact "yes" in Advertisement.
                            if (cd1.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                                trEAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                                trEAdvg.Visible = false;
                            }
                            // Only shows or hides the placeholder. The escort inputs inside it are
                            // built by ERegistration.
                            if (cd1.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                            {
                                phEscort.Visible = false;
                            }
                        }


                    }
                    else
                    {
                        // No legal dimensions for the cargo: the main and "2" boxes are set back
                        // to zero and stay disabled.
                        txtLength.Text = "0";
                        txtHeight.Text = "0";
                        txtWidth.Text = "0";

                        txtLength2.Text = "0";
                        txtHeight2.Text = "0";
                        txtWidth2.Text = "0";
                    }
                }
            }
            else if (!txtLength.Enabled)
            {
                // Locked zeros and legal values are replaced with empty text, so the user starts
                // from blank boxes.
                txtLength2.Text = string.Empty;
                txtLength1.Text = string.Empty;
                txtLength.Text = string.Empty;
                txtLength2.Enabled = true;
                txtLength1.Enabled = true;
                txtLength.Enabled = true;

                txtHeight2.Text = string.Empty;
                txtHeight1.Text = string.Empty;
                txtHeight.Text = string.Empty;
                txtHeight2.Enabled = true;
                txtHeight1.Enabled = true;
                txtHeight.Enabled = true;

                txtWidth2.Text = string.Empty;
                txtWidth1.Text = string.Empty;
                txtWidth.Text = string.Empty;
                txtWidth2.Enabled = true;
                txtWidth1.Enabled = true;
                txtWidth.Enabled = true;

                txtMass2.Text = string.Empty;
                txtMass1.Text = string.Empty;
                txtMass.Text = string.Empty;
                txtMass2.Enabled = true;
                txtMass1.Enabled = true;
                txtMass.Enabled = true;

                txtHand.Text = string.Empty;
                txtHang.Text = string.Empty;
                txtOLeft.Text = string.Empty;
                txtORight.Text = string.Empty;
                txtFront.Text = string.Empty;
                txtHand.Enabled = true;
                txtHang.Enabled = true;
                txtOLeft.Enabled = true;
                txtORight.Enabled = true;
                txtFront.Enabled = true;
            }
        }

        /// <summary>
        /// Reacts to a change of cargo type. It refreshes the cargo names, preselects Divisible and
        /// Animals for unstable cargo, and then applies the same lock rule as
        /// ddlCName_SelectedIndexChanged.
        /// </summary>
        protected void ddlDCargo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cargo name list is refreshed before the name is read below, so the checks see
            // the refreshed items.
            dynamicCargoNames();
            // This test is case-sensitive, unlike the lowercased test that follows. Only the exact
            // text "Unstable" triggers the preselection.
            if (ddlDCargo.SelectedItem.Text == "Unstable")
            {
                // ClearSelection runs first because a DropDownList with two selected items throws
                // when it renders.
                ddlLoad.ClearSelection();
                ddlCName.ClearSelection();
                // FindByText returns null when no item has that text, so both lists must contain
                // "Divisible" and "Animals". After this preselection the lock condition below is
                // met in the same postback.
                ddlLoad.Items.FindByText("Divisible").Selected = true;
                ddlCName.Items.FindByText("Animals").Selected = true;
            }

            // Same lock rule and legal-dimension refill as in ddlCName_SelectedIndexChanged.
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable"
                && (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                && ddlCName.SelectedItem.Text.ToLower() == "animals")
            {
                txtLength2.Text = "0";
                txtLength1.Text = "0";
                txtLength.Text = "0";
                txtLength2.Enabled = false;
                txtLength1.Enabled = false;
                txtLength.Enabled = false;

                txtHeight2.Text = "0";
                txtHeight1.Text = "0";
                txtHeight.Text = "0";
                txtHeight2.Enabled = false;
                txtHeight1.Enabled = false;
                txtHeight.Enabled = false;

                txtWidth2.Text = "0";
                txtWidth1.Text = "0";
                txtWidth.Text = "0";
                txtWidth2.Enabled = false;
                txtWidth1.Enabled = false;
                txtWidth.Enabled = false;

                txtMass2.Text = "0";
                txtMass1.Text = "0";
                txtMass.Text = "0";
                txtMass2.Enabled = false;
                txtMass1.Enabled = false;
                txtMass.Enabled = false;


                txtHand.Text = "0";
                txtHang.Text = "0";
                txtOLeft.Text = "0";
                txtORight.Text = "0";
                txtFront.Text = "0";
                txtHand.Enabled = false;
                txtHang.Enabled = false;
                txtOLeft.Enabled = false;
                txtORight.Enabled = false;
                txtFront.Enabled = false;

                if (ddlCargo.SelectedValue != "")
                {


                    // Legal dimensions of the selected cargo. The following steps repeat the
                    // height, category, police, route, advertisement and escort toggles of the
                    // cargo-name handler.
                    Legal lg = leg.GLegal(long.Parse(ddlCargo.SelectedValue));
                    if (lg != null)
                    {
                        txtLength.Text = lg.Length.ToString();
                        txtWidth.Text = lg.Width.ToString();
                        txtHeight.Text = lg.Height.ToString();
                        txtLength2.Text = lg.Length.ToString();
                        txtWidth2.Text = lg.Width.ToString();
                        txtHeight2.Text = lg.Height.ToString();

                        float vheight = float.Parse(txtHeight.Text);
                        Tanesco_Height th = new Tanesco_Height();
                        float h_value = 0;
                        Tanesco_Height th1 = th.GetVHeight();
                        if (th1 != null)
                        {
                            h_value = float.Parse(th1.Height.ToString());
                        }
                        if (vheight > h_value)
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }
                        decimal width = decimal.Parse(txtWidth.Text);
                        vheight = float.Parse(txtHeight.Text);
                        CategoryDetails cd = new CategoryDetails();
                        h_value = 0;
                        th1 = th.GetVHeight();
                        if (th1 != null)
                        {
                            h_value = float.Parse(th1.Height.ToString());
                        }
                        CategoryDetails cd1 = cd.CheckCategoryDetails(width);
                        if (cd1 != null)
                        {
                            if (cd1.Letter_Trafic_Police == "yes")
                            {
                                trPolice.Visible = true;
                                trEPolice.Visible = true;
                                trgPolice.Visible = true;

                                trnop.Visible = true;
                                trgnop.Visible = true;

                                trnov.Visible = true;
                                trgnov.Visible = true;
                            }
                            else
                            {
                                trEPolice.Visible = false;
                                trPolice.Visible = false;
                                trgPolice.Visible = false;

                                trnop.Visible = false;
                                trgnop.Visible = false;

                                trnov.Visible = false;
                                trgnov.Visible = false;
                            }
                            // This second height test also sets trETanesco and, when a category
                            // exists, replaces the first result.
                            if (vheight > h_value)
                            {
                                trTanesco.Visible = true;
                                trgTanesco.Visible = true;
                                trETanesco.Visible = true;
                            }
                            else
                            {
                                trTanesco.Visible = false;
                                trgTanesco.Visible = false;
                                trETanesco.Visible = false;
                            }

                            if (cd1.Survey_Route_Report == "yes")
                            {
                                trERoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trERoute.Visible = false;
                                trgRoute.Visible = false;
                            }
                            if (cd1.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                                trEAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                                trEAdvg.Visible = false;
                            }
                            if (cd1.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                            {
                                phEscort.Visible = false;
                            }
                        }


                    }
                    else
                    {
                        // No legal dimensions: the main and "2" boxes are set back to zero and
                        // stay locked.
                        txtLength.Text = "0";
                        txtHeight.Text = "0";
                        txtWidth.Text = "0";

                        txtLength2.Text = "0";
                        txtHeight2.Text = "0";
                        txtWidth2.Text = "0";
                    }
                }
            }
            else if (!txtLength.Enabled)
            {
                txtLength2.Text = string.Empty;
                txtLength1.Text = string.Empty;
                txtLength.Text = string.Empty;
                txtLength2.Enabled = true;
                txtLength1.Enabled = true;
                txtLength.Enabled = true;

                txtHeight2.Text = string.Empty;
                txtHeight1.Text = string.Empty;
                txtHeight.Text = string.Empty;
                txtHeight2.Enabled = true;
                txtHeight1.Enabled = true;
                txtHeight.Enabled = true;

                txtWidth2.Text = string.Empty;
                txtWidth1.Text = string.Empty;
                txtWidth.Text = string.Empty;
                txtWidth2.Enabled = true;
                txtWidth1.Enabled = true;
                txtWidth.Enabled = true;

                txtMass2.Text = string.Empty;
                txtMass1.Text = string.Empty;
                txtMass.Text = string.Empty;
                txtMass2.Enabled = true;
                txtMass1.Enabled = true;
                txtMass.Enabled = true;

                txtHand.Text = string.Empty;
                txtHang.Text = string.Empty;
                txtOLeft.Text = string.Empty;
                txtORight.Text = string.Empty;
                txtFront.Text = string.Empty;
                txtHand.Enabled = true;
                txtHang.Enabled = true;
                txtOLeft.Enabled = true;
                txtORight.Enabled = true;
                txtFront.Enabled = true;
            }
        }

        /// <summary>
        /// Reacts to a change of load type. It shows the divisible-only cells, then applies the
        /// same lock rule as the other cargo handlers.
        /// </summary>
        protected void ddlLoad_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only "divisible", compared in lower case, shows the tddin and tdin cells.
            // "indivisible" and any other load hide them.
            if (ddlLoad.SelectedItem.Text.ToLower() == "divisible")
            {
                tddin.Visible = true;
                tdin.Visible = true;
            }
            else
            {
                tddin.Visible = false;
                tdin.Visible = false;
            }
            // Same lock rule and refill as in the cargo-name handler. Divisible and indivisible
            // loads both qualify here.
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable"
                && (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                && ddlCName.SelectedItem.Text.ToLower() == "animals")
            {
                txtLength2.Text = "0";
                txtLength1.Text = "0";
                txtLength.Text = "0";
                txtLength2.Enabled = false;
                txtLength1.Enabled = false;
                txtLength.Enabled = false;

                txtHeight2.Text = "0";
                txtHeight1.Text = "0";
                txtHeight.Text = "0";
                txtHeight2.Enabled = false;
                txtHeight1.Enabled = false;
                txtHeight.Enabled = false;

                txtWidth2.Text = "0";
                txtWidth1.Text = "0";
                txtWidth.Text = "0";
                txtWidth2.Enabled = false;
                txtWidth1.Enabled = false;
                txtWidth.Enabled = false;

                txtMass2.Text = "0";
                txtMass1.Text = "0";
                txtMass.Text = "0";
                txtMass2.Enabled = false;
                txtMass1.Enabled = false;
                txtMass.Enabled = false;


                txtHand.Text = "0";
                txtHang.Text = "0";
                txtOLeft.Text = "0";
                txtORight.Text = "0";
                txtFront.Text = "0";
                txtHand.Enabled = false;
                txtHang.Enabled = false;
                txtOLeft.Enabled = false;
                txtORight.Enabled = false;
                txtFront.Enabled = false;

                if (ddlCargo.SelectedValue != "")
                {


                    // Legal dimensions for the selected cargo. The toggles below match those in
                    // the other two handlers.
                    Legal lg = leg.GLegal(long.Parse(ddlCargo.SelectedValue));
                    if (lg != null)
                    {
                        txtLength.Text = lg.Length.ToString();
                        txtWidth.Text = lg.Width.ToString();
                        txtHeight.Text = lg.Height.ToString();
                        txtLength2.Text = lg.Length.ToString();
                        txtWidth2.Text = lg.Width.ToString();
                        txtHeight2.Text = lg.Height.ToString();

                        float vheight = float.Parse(txtHeight.Text);
                        Tanesco_Height th = new Tanesco_Height();
                        float h_value = 0;
                        Tanesco_Height th1 = th.GetVHeight();
                        if (th1 != null)
                        {
                            h_value = float.Parse(th1.Height.ToString());
                        }
                        if (vheight > h_value)
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }
                        decimal width = decimal.Parse(txtWidth.Text);
                        vheight = float.Parse(txtHeight.Text);
                        CategoryDetails cd = new CategoryDetails();
                        h_value = 0;
                        th1 = th.GetVHeight();
                        if (th1 != null)
                        {
                            h_value = float.Parse(th1.Height.ToString());
                        }
                        CategoryDetails cd1 = cd.CheckCategoryDetails(width);
                        if (cd1 != null)
                        {
                            if (cd1.Letter_Trafic_Police == "yes")
                            {
                                trPolice.Visible = true;
                                trEPolice.Visible = true;
                                trgPolice.Visible = true;

                                trnop.Visible = true;
                                trgnop.Visible = true;

                                trnov.Visible = true;
                                trgnov.Visible = true;
                            }
                            else
                            {
                                trEPolice.Visible = false;
                                trPolice.Visible = false;
                                trgPolice.Visible = false;

                                trnop.Visible = false;
                                trgnop.Visible = false;

                                trnov.Visible = false;
                                trgnov.Visible = false;
                            }
                            // The second height test sets trETanesco as well and overrides the
                            // first result whenever a category was found.
                            if (vheight > h_value)
                            {
                                trTanesco.Visible = true;
                                trgTanesco.Visible = true;
                                trETanesco.Visible = true;
                            }
                            else
                            {
                                trTanesco.Visible = false;
                                trgTanesco.Visible = false;
                                trETanesco.Visible = false;
                            }

                            if (cd1.Survey_Route_Report == "yes")
                            {
                                trERoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trERoute.Visible = false;
                                trgRoute.Visible = false;
                            }
                            if (cd1.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                                trEAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                                trEAdvg.Visible = false;
                            }
                            if (cd1.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                            {
                                phEscort.Visible = false;
                            }
                        }


                    }
                    else
                    {
                        // No legal dimensions: zeros in the main and "2" boxes, which remain
                        // disabled.
                        txtLength.Text = "0";
                        txtHeight.Text = "0";
                        txtWidth.Text = "0";

                        txtLength2.Text = "0";
                        txtHeight2.Text = "0";
                        txtWidth2.Text = "0";
                    }
                }
            }
            else if (!txtLength.Enabled)
            {
                txtLength2.Text = string.Empty;
                txtLength1.Text = string.Empty;
                txtLength.Text = string.Empty;
                txtLength2.Enabled = true;
                txtLength1.Enabled = true;
                txtLength.Enabled = true;

                txtHeight2.Text = string.Empty;
                txtHeight1.Text = string.Empty;
                txtHeight.Text = string.Empty;
                txtHeight2.Enabled = true;
                txtHeight1.Enabled = true;
                txtHeight.Enabled = true;

                txtWidth2.Text = string.Empty;
                txtWidth1.Text = string.Empty;
                txtWidth.Text = string.Empty;
                txtWidth2.Enabled = true;
                txtWidth1.Enabled = true;
                txtWidth.Enabled = true;

                txtMass2.Text = string.Empty;
                txtMass1.Text = string.Empty;
                txtMass.Text = string.Empty;
                txtMass2.Enabled = true;
                txtMass1.Enabled = true;
                txtMass.Enabled = true;

                txtHand.Text = string.Empty;
                txtHang.Text = string.Empty;
                txtOLeft.Text = string.Empty;
                txtORight.Text = string.Empty;
                txtFront.Text = string.Empty;
                txtHand.Enabled = true;
                txtHang.Enabled = true;
                txtOLeft.Enabled = true;
                txtORight.Enabled = true;
                txtFront.Enabled = true;
            }
        }

        /// <summary>
        /// Hides Page.Master with a typed version. The cast throws InvalidCastException if the page
        /// runs under a master page of another type.
        /// </summary>
        public new Default1 Master
        {
            get { return (Default1)base.Master; }
        }
        
    }
}
