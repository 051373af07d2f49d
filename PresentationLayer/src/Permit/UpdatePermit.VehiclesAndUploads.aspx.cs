/*
 * Builds and drives the vehicle, trailer and upload parts of the permit update page. It creates
 * numbered registration textboxes, horse/trailer upload rows and escort dropdowns at run time,
 * refills and toggles them when the cargo selection changes, checks upload sizes, and sends a
 * stored hire document to the browser. The number of rows comes from P_Vehicle.RegCount for the
 * selected cargo. dynamicRegistration and dynamicHorseAttachments create controls named txtVR1,
 * fuHorse1, lnkHorse1 and so on up to that count. ddlCargo_SelectedIndexChanged and
 * cvHorse_ServerValidate then look those controls up by the same names, so the builders must have
 * run earlier in the same request with the same count. Cargo, load and width-based category
 * settings decide which document rows are visible.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System.Collections.Generic;
using System.IO;
using PresentationLayer.Permit;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class UpdatePermit : System.Web.UI.Page
    {
        # region Link Button Clicks

        /// <summary>
        /// Sends the hire document named by lnkHire.Text from the Hire folder under f_Path, but
        /// only when a permit record exists for pID.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();


            // The permit record supplies the stored content type Hire_CT, which decides below
            // whether the file opens inline or downloads.
            NewPermit ap = np.GePDetails(pID);
            if (ap != null)
            {
                string path = f_Path + "/Hire/";
                // Both paths are fully resolved so that ".." segments in the link text are
                // collapsed before the containment check below.
                string baseDir = Path.GetFullPath(path);
                string filePath = Path.GetFullPath(path + lnkHire.Text);
                // The resolved file must lie under the Hire folder and be longer than the folder
                // path. For example, "card.pdf" resolves to the folder path plus "card.pdf" and
                // passes, while an empty link text resolves to the folder itself, the lengths
                // match, and the method returns without writing anything.
                if (!filePath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || filePath.Length == baseDir.Length)
                {
                    return;
                }

                // Clearing the buffered output first keeps page markup already rendered out of the
                // file body.
                Response.Clear();
                // With a stored content type the browser is asked to show the file inline; without
                // one it gets a generic binary attachment.
                if (ap.Hire_CT != null)
                {
                    Response.ContentType = ap.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);

                    // The whole file is read into memory before it is written, unlike the
                    // TransmitFile branch below.
                    byte[] data_str = File.ReadAllBytes(filePath);
                    Response.BinaryWrite(data_str);
                }
                else
                {
                    // Without a stored type, octet-stream together with "attachment" makes the
                    // browser download the file rather than display it.
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(filePath);
                }
                // Ends the response so the rest of the page life cycle cannot append HTML to the
                // file. In ASP.NET this is done by throwing a thread-abort exception.
                Response.End();
            }
        }

        #endregion

        #region Validators

        /// <summary>
        /// Rejects an IND upload above 20971520 bytes (20 × 1024 × 1024), the "20 MB" limit. A file
        /// of exactly that size passes. With no file chosen the byte array is empty, so the length
        /// is 0 and the check passes.
        /// </summary>
        protected void cvIND_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuIND.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Same 20971520-byte limit, applied to the mass document upload.
        /// </summary>
        protected void cvMass_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuMass.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Server size check shared by every dynamic horse/trailer upload row. Each row's
        /// CustomValidator calls it, and each call checks all fuHorse1..count uploads, not only its
        /// own row.
        /// </summary>
        protected void cvHorse_ServerValidate(object source, ServerValidateEventArgs args)
        {


            NewPermit nem = new NewPermit();
            VehicleRegistration vr = new VehicleRegistration();
            HorseRegistration hr = new HorseRegistration();
            P_Vehicle pv = new P_Vehicle();
            long cargoID = 0;
            try
            {
                // An empty or non-numeric cargo selection makes long.Parse throw, and the catch
                // falls back to 0.
                cargoID = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                cargoID = 0;
            }
            int count = 0;
            // The registration count for the cargo sets how many fuHorse controls are expected. If
            // no count record is found, count stays 0 and the loop is skipped.
            P_Vehicle regCount = pv.RegCount(cargoID);
            if (regCount != null)
                count = regCount.NO_Registrations;
            NewPermit np = nem.GePDetails(pID);
            // Without a permit record for pID, the user is redirected to the dashboard instead of
            // having uploads validated.
            if (np != null)
            {
                if (count > 0)
                {
                    // Indexes run from 1 to count inclusive, matching the IDs given in
                    // dynamicHorseAttachments. With count 2, the method checks fuHorse1 and
                    // fuHorse2.
                    for (int i = 1; i < count + 1; i++)
                    {
                        FileUpload FU = ((FileUpload)phHorse.FindControl("fuHorse" + i));
                        // The first oversized file marks the whole check invalid and stops. Files
                        // passing earlier only set IsValid true, which a later oversized file
                        // overrides.
                        if (FU.FileBytes.Length > 20971520)
                        {
                            args.IsValid = false;
                            return;
                        }
                        else
                        {
                            args.IsValid = true;
                        }
                    }
                }
            }
            else
            {
                // Response.Redirect with a single argument ends the current response, so no
                // validation result is used after it.
                Response.Redirect("Dashboard.aspx");
            }
        }
        /// <summary>
        /// Same 20971520-byte limit, applied to the hire document upload.
        /// </summary>
        protected void cvHire_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuHire.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Same 20971520-byte limit, applied to the images upload.
        /// </summary>
        protected void cvImages_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuImages.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Same 20971520-byte limit, applied to the fuTan upload.
        /// </summary>
        protected void cvTan_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuTan.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Same 20971520-byte limit, applied to the police letter upload.
        /// </summary>
        protected void cvPolice_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuPolice.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Same 20971520-byte limit, applied to the fuTanesco upload.
        /// </summary>
        protected void cvTanesco_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuTanesco.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Same 20971520-byte limit, applied to the advertisement document upload.
        /// </summary>
        protected void cvAdvg_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuAdvg.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        # endregion
        #region Common Functions
        /// <summary>
        /// Shows a browser alert once the page loads and then sends the browser to Dashboard.aspx.
        /// The final true argument makes ScriptManager wrap the text in script tags.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');" + "window.location='Dashboard.aspx';";
            // Both alert helpers register under the same key "RALRERIA". Only the first registration
            // with that key and type is emitted in a request.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Shows a browser alert without leaving the page.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        #endregion

        #region Other Events
        /// <summary>
        /// Reloads the saved vehicle registrations and horse/trailer files for the chosen cargo,
        /// then sets the dimension fields. Animal cargo gets fixed legal dimensions and read-only
        /// fields; any other cargo gets empty, editable fields.
        /// </summary>
        protected void ddlCargo_SelectedIndexChanged(object sender, EventArgs e)
        {

            #region Code

            NewPermit nem = new NewPermit();
            VehicleRegistration vr = new VehicleRegistration();
            HorseRegistration hr = new HorseRegistration();
            P_Vehicle pv = new P_Vehicle();
            long cargoID = 0;
            try
            {
                // The same parse fallback as the validator: a non-numeric selection gives cargo ID
                // 0.
                cargoID = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                cargoID = 0;
            }
            int count = 0;
            // This count bounds the numbered txtVR, rfvHorse and trlnkHorse controls touched
            // below.
            P_Vehicle regCount = pv.RegCount(cargoID);
            if (regCount != null)
                count = regCount.NO_Registrations;

            // Everything that reads saved data is skipped when no permit exists for pID; the user
            // is redirected instead.
            NewPermit np = nem.GePDetails(pID);
            if (np != null)
            {

                long permitAppNo = 0;
                try
                {
                    // The same dropdown value is parsed again and passed as the first key of the
                    // vehicle and horse lookups, together with the permit's application number.
                    permitAppNo = long.Parse(ddlCargo.SelectedValue);
                }
                catch
                {
                    permitAppNo = 0;
                }
                List<VehicleRegistration> vehicles = vr.GetVehicleReg(permitAppNo, np.Permit_Application_No);
                int i = 1;
                if (vehicles != null)
                {
                    // Saved registrations fill txtVR1, txtVR2 and so on in list order. The textbox
                    // count comes from dynamicRegistration, so the list is consumed one textbox
                    // per entry.
                    foreach (VehicleRegistration v in vehicles)
                    {
                        ((TextBox)phAxel.FindControl("txtVR" + i)).Text = v.Registration_No;
                        i++;
                    }

                    // The hire link row is shown only when saved vehicles exist, and its text is
                    // the stored hire file name that lnkHire_Click later resolves.
                    lnkHire.Text = np.Hire_FileName;
                    trHire.Visible = true;
                }
                else
                {
                    // With no saved vehicles, the textboxes are blanked and the hire link hidden,
                    // but only when count is positive. With count 0, the hire row keeps whatever
                    // visibility it had.
                    if (count > 0)
                    {
                        for (int i1 = 1; i1 < count + 1; i1++)
                        {
                            ((TextBox)phAxel.FindControl("txtVR" + i1)).Text = "";
                        }
                        trHire.Visible = false;
                        lnkHire.Text = "";
                    }
                }

                // Horse/trailer card files are looked up with the same two keys as the vehicles.
                List<HorseRegistration> horses = hr.GetHorseReg(permitAppNo, np.Permit_Application_No);

                int i2 = 1;
                if (horses != null)
                {
                    // Each saved card shows its file name in the matching link row, and the row's
                    // required-upload validator is turned off. A hidden validator is not rendered
                    // and does not run, so an existing card does not demand a new upload.
                    foreach (HorseRegistration h1 in horses)
                    {
                        ((LinkButton)phHorse.FindControl("lnkHorse" + i2)).Text = h1.Horse_FileName;
                        ((RequiredFieldValidator)phHorse.FindControl("rfvHorse" + i2)).Visible = false;
                        ((TableRow)phHorse.FindControl("trlnkHorse" + i2)).Visible = true;
                        i2++;
                    }
                }
                else
                {
                    // With no saved cards, every row requires an upload again and the
                    // existing-file rows are hidden.
                    if (count > 0)
                    {
                        for (int i4 = 1; i4 < count + 1; i4++)
                        {
                            ((RequiredFieldValidator)phHorse.FindControl("rfvHorse" + i4)).Visible = true;
                            ((TableRow)phHorse.FindControl("trlnkHorse" + i4)).Visible = false;
                        }
                    }
                }
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }
            // The weight box is cleared on every cargo change, in both branches below.
            txtWT.Text = String.Empty;

            #endregion

            // Only the combination unstable + (divisible or indivisible) + animals takes the
            // fixed-dimension path. Text is compared in lower case, so "Animals" also matches.
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
            {
                if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                {
                    if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                    {
                        // All dimension, mass and overhang fields are zeroed and disabled first.
                        // Length, width and height are then overwritten from the legal record when
                        // one exists, while the "1" fields and mass stay at 0.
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

                        // An empty cargo value skips the legal lookup, but the method still
                        // returns below with all fields zeroed.
                        if (ddlCargo.SelectedValue != "")
                        {

                            Legal lg = leg.GLegal(long.Parse(ddlCargo.SelectedValue));

                            if (lg != null)
                            {
                                // The plain fields and the "2" fields get the same legal length,
                                // width and height.
                                txtLength.Text = lg.Length.ToString();
                                txtWidth.Text = lg.Width.ToString();
                                txtHeight.Text = lg.Height.ToString();

                                txtLength2.Text = lg.Length.ToString();
                                txtWidth2.Text = lg.Width.ToString();
                                txtHeight2.Text = lg.Height.ToString();

                                // The height is read back from the text just written, so it equals
                                // lg.Height as formatted by ToString in the current culture.
                                float height = float.Parse(txtHeight.Text);
                                Tanesco_Height th = new Tanesco_Height();
                                // If no reference height record exists, Vheight stays 0, and any
                                // positive height shows the Tanesco rows.
                                float Vheight = 0;
                                Tanesco_Height t = th.GetVHeight();
                                if (t != null)
                                {
                                    Vheight = (float)t.Height;
                                }
                                // Example: a height of 5.2 against a reference of 4.5 shows
                                // trTanesco and trgTanesco; 4.0 hides them. The category block
                                // below repeats this test and also toggles trETanesco.
                                if (height > Vheight)
                                {
                                    trTanesco.Visible = true;
                                    trgTanesco.Visible = true;
                                }
                                else
                                {
                                    trTanesco.Visible = false;
                                    trgTanesco.Visible = false;
                                }
                                // The width chooses the category record that decides which
                                // supporting-document rows and escort section appear.
                                decimal width = decimal.Parse(txtWidth.Text);
                                height = float.Parse(txtHeight.Text);
                                CategoryDetails cd = new CategoryDetails();
                                Vheight = 0;
                                t = th.GetVHeight();
                                if (t != null)
                                {
                                    Vheight = (float)t.Height;
                                }
                                CategoryDetails cda = cd.CheckCategoryDetails(width);
                                if (cda != null)
                                {
                                    // Flags are compared with the exact string "yes", so any other
                                    // value, including "Yes", hides the related rows.
                                    if (cda.Letter_Trafic_Police == "yes")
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

                                    // Applies the same height test as above, now also covering the
                                    // trETanesco row. It is reached only when a category record
                                    // was found.
                                    if (height > Vheight)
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

                                    if (cda.Survey_Route_Report == "yes")
                                    {
                                        trERoute.Visible = true;
                                        trgRoute.Visible = true;
                                    }
                                    else
                                    {
                                        trERoute.Visible = false;
                                        trgRoute.Visible = false;
                                    }

                                    if (cda.Advertisement == "yes")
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

                                    // The escort placeholder is shown only for categories that
                                    // need at least one escort vehicle; dynamicVehicles fills one
                                    // dropdown per required escort.
                                    if (cda.No_Of_Escor_Veh > 0)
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
                                // Without a legal record, the dimension fields stay at zero.
                                txtLength.Text = "0";
                                txtHeight.Text = "0";
                                txtWidth.Text = "0";

                                txtLength2.Text = "0";
                                txtHeight2.Text = "0";
                                txtWidth2.Text = "0";
                            }
                        }
                        // Returning here skips the block below that would clear and re-enable the
                        // fields just set.
                        return;
                    }
                }
            }

            // Any cargo other than the animal case restores blank, editable dimension, mass and
            // overhang fields.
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

        protected void ddlAC_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicTextboxes_change();
        }

        #endregion

        #region Genarate Dynamic Components
        //Dynamic Vehicle.
        public void dynamicRegistration()
        {
            // Session["TID"] is unboxed to long, so the session must hold a long under that key.
            // If no registration record is found, lang keeps its previous value.
            BusinessLayer.BusinessEntities.Transporter.Registration regn = empUser.GetLanguage((long)Session["TID"]);
            if (regn != null)
            {
                lang = regn.Veh_Reg_No;
            }

            Language_Permit l_Permit = new Language_Permit();

            P_Vehicle pv = new P_Vehicle();
            // Unlike the cargo handler, this parses with no fallback, so it needs a numeric cargo
            // selection.
            P_Vehicle p1 = pv.RegCount(long.Parse(ddlCargo.SelectedValue));
            if (p1 != null)
            {
                int count = p1.NO_Registrations;


                // Creates count pairs of blocks numbered from 1. Dynamic controls are not kept
                // across postbacks, so the txtVR lookups elsewhere in this class find them only
                // after this method has run in the same request.
                for (int i = 1; i < count + 1; i++)
                {

                    HtmlGenericControl DIV1 = new HtmlGenericControl("DIV");

                    HtmlGenericControl DIV2 = new HtmlGenericControl("DIV");
                    DIV1.ID = "div1" + i;
                    DIV2.ID = "div2" + i;


                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    Label lb3 = new Label();
                    TextBox txtVR = new TextBox();
                    TextBox txtCR = new TextBox();
                    RequiredFieldValidator rfvVR = new RequiredFieldValidator();

                    DIV1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    DIV2.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";


                    lb1.ID = "lb1" + i;
                    lb2.ID = "lb2" + i;
                    lb3.ID = "lb3" + i;

                    lb1.CssClass = "col-auto ps-0";
                    lb2.CssClass = "col-auto ps-0";
                    lb3.CssClass = "red";

                    // The textbox ID ends in the row number, and the required validator is bound
                    // to that ID. The cargo handler fills this textbox through FindControl("txtVR"
                    // + i).
                    txtVR.ID = "txtVR" + i;
                    txtVR.CssClass = "form-control";

                    txtCR.ID = "txtCR" + i;
                    txtCR.CssClass = "form-control";

                    rfvVR.ErrorMessage = "Please enter registration number";
                    rfvVR.CssClass = "red";
                    rfvVR.ControlToValidate = txtVR.ID;
                    rfvVR.ID = "rfvVR" + i;
                    rfvVR.Display = ValidatorDisplay.Dynamic;
                    // Row 1 is labeled as the vehicle and later rows as trailers. Swahili labels
                    // come from the Language_Permit record when ValidatePermit succeeds; if that
                    // record is null, both labels stay empty.
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (l_Permit.ValidatePermit())
                            {
                                Language_Permit dt_VType = l_Permit.GetPermitDetails();
                                if (dt_VType != null)
                                {
                                    lb1.Text = dt_VType.T_Registration + " <span class=red>*</span>";
                                    lb2.Text = dt_VType.Certificate;

                                }
                            }
                            else
                            {
                                lb1.Text = "Trailer Registration No. <span class=red>*</span>";
                                lb2.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            lb1.Text = "Trailer Registration No. <span class=red>*</span>";
                            lb2.Text = "Certificate No. ";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (l_Permit.ValidatePermit())
                            {
                                Language_Permit dt_VType = l_Permit.GetPermitDetails();
                                if (dt_VType != null)
                                {
                                    lb1.Text = dt_VType.V_Registration + " <span class=red>*</span>";
                                    lb2.Text = dt_VType.Certificate;

                                }
                            }
                            else
                            {
                                lb1.Text = "Vehicle Registration No. <span class=red>*</span>";
                                lb2.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            lb1.Text = "Vehicle Registration No. <span class=red>*</span>";
                            lb2.Text = "Certificate No. ";
                        }
                    }

                    // The first block holds the registration label, textbox and validator; the
                    // second holds the certificate label and textbox. Both go into phAxel in row
                    // order.
                    DIV1.Controls.Add(lb1);
                    DIV1.Controls.Add(txtVR);
                    DIV1.Controls.Add(rfvVR);

                    DIV2.Controls.Add(lb2);
                    DIV2.Controls.Add(txtCR);
                    phAxel.Controls.Add(DIV1);
                    phAxel.Controls.Add(DIV2);
                }
            }
        }


        #region Dynamic Attachments

        public void dynamicHorseAttachments()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration regn = empUser.GetLanguage((long)Session["TID"]);
            if (regn != null)
            {
                lang = regn.Veh_Reg_No;
            }

            Language_Permit l_Permit = new Language_Permit();

            P_Vehicle pv = new P_Vehicle();
            // As in dynamicRegistration, the cargo value is parsed without a fallback, and the
            // count sets how many upload rows exist.
            P_Vehicle p1 = pv.RegCount(long.Parse(ddlCargo.SelectedValue));
            if (p1 != null)
            {
                int count = p1.NO_Registrations;
                // Each row i gets fuHorse i, lnkHorse i, rfvHorse i, revHorse i and trlnkHorse i.
                // The cargo handler and cvHorse_ServerValidate look these up by name.
                for (int i = 1; i < count + 1; i++)
                {

                    TableRow tr1 = new TableRow();
                    TableRow tr1G = new TableRow();
                    TableRow tr1lnk = new TableRow();
                    TableRow tr3 = new TableRow();

                    FileUpload fu = new FileUpload();
                    LinkButton lnk = new LinkButton();
                    TextBox txt = new TextBox();
                    RequiredFieldValidator rfv = new RequiredFieldValidator();
                    RegularExpressionValidator REV = new RegularExpressionValidator();
                    CustomValidator cv = new CustomValidator();
                    TableCell t1 = new TableCell();
                    TableCell t2 = new TableCell();
                    TableCell t2lnk = new TableCell();
                    TableCell t3 = new TableCell();
                    TableCell t3lnk = new TableCell();
                    TableCell t4 = new TableCell();
                    TableCell t5 = new TableCell();
                    TableCell t6 = new TableCell();

                    HtmlGenericControl DIV1 = new HtmlGenericControl("DIV");

                    HtmlGenericControl DIV2 = new HtmlGenericControl("DIV");
                    DIV1.ID = "div1H" + i;
                    DIV2.ID = "div2H" + i;
                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    Label lb3 = new Label();
                    Label lb4 = new Label();

                    lb1.CssClass = "col-sm-6 col-xl-4 ps-0";
                    lb2.CssClass = "col-sm-6 col-xl-4 ps-0";
                    lb3.CssClass = "col-sm-6 col-xl-4 ps-0";
                    lb4.CssClass = "col-sm-6 col-xl-4 ps-0";




                    DIV1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-12";
                    DIV2.Attributes["class"] = "form-group mx-0 row mb-3 col-sm-12";



                    lb1.ID = "lb1H" + i;
                    lb2.ID = "lb2H" + i;
                    lb3.ID = "lb3H" + i;
                    lb4.ID = "lb4H" + i;
                    // Row 1 is labeled for the horse card and later rows for trailer cards. In
                    // Swahili mode the upload label and the existing-file label get the same text.
                    if (i == 1)
                    {
                        if (lang == "swahili")
                        {
                            if (l_Permit.ValidatePermit())
                            {
                                Language_Permit dt_VType = l_Permit.GetPermitDetails();
                                if (dt_VType != null)
                                {
                                    lb1.Text = dt_VType.Add1 + " <span class=red>*</span>";
                                    lb2.Text = dt_VType.Add1 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb1.Text = "Upload Horse registration card <span class=red>*</span>";
                                lb2.Text = "Existing Horse registration card";
                            }
                        }
                        else
                        {
                            lb1.Text = "Upload Horse registration card <span class=red>*</span>";
                            lb2.Text = "Existing Horse registration card";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (l_Permit.ValidatePermit())
                            {
                                Language_Permit dt_VType = l_Permit.GetPermitDetails();
                                if (dt_VType != null)
                                {
                                    lb1.Text = dt_VType.Add2 + " <span class=red>*</span>";
                                    lb2.Text = dt_VType.Add2 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb1.Text = "Upload Trailer registration card <span class=red>*</span>";
                                lb2.Text = "Existing Trailer registration card";
                            }
                        }
                        else
                        {
                            lb1.Text = "Upload Trailer registration card <span class=red>*</span>";
                            lb2.Text = "Existing Trailer registration card";
                        }
                    }


                    t2lnk.Width = Unit.Percentage(60);

                    lnk.ID = "lnkHorse" + i;
                    // Setting the form target on the client makes the postback from this link open
                    // in a new window.
                    lnk.OnClientClick = "window.document.forms[0].target='_blank'";
                    lnk.Click += new EventHandler(lnkHorse_Click);
                    lnk.CssClass = "col-sm-6 col-xl-4 px-0";
                    // Viewing an existing file does not run the upload validators, so an empty
                    // required upload does not block the click.
                    lnk.CausesValidation = false;
                    lnk.Text = "";

                    tr1lnk.ID = "trlnkHorse" + i;
                    // The existing-file row starts hidden. The cargo handler shows it when a saved
                    // card exists for this row number.
                    tr1lnk.Visible = false;

                    fu.ID = "fuHorse" + i;
                    fu.CssClass = "col-sm-6 col-xl-4 px-0";
                    fu.ToolTip = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";


                    rfv.ErrorMessage = "Please upload document";
                    rfv.CssClass = "red";
                    rfv.ControlToValidate = fu.ID;
                    rfv.ID = "rfvHorse" + i;
                    rfv.Display = ValidatorDisplay.Dynamic;
                    // The required check starts on; the cargo handler turns it off for rows that
                    // already have a saved card.
                    rfv.Visible = true;


                    // The whole file name must match. It needs one or more letters or digits
                    // followed by one of the listed extensions in all lower or all upper case, so
                    // "card1.pdf" passes and "card1.Pdf" fails.
                    REV.ValidationExpression = @"([a-zA-Z0-9])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$"; //Supported file formats are gif,jpg,jpeg,pdf,png,txt
                    REV.ErrorMessage = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";
                    REV.CssClass = "red";
                    REV.ID = "revHorse" + i;
                    REV.ControlToValidate = fu.ID;
                    REV.Display = ValidatorDisplay.Dynamic;


                    cv.ErrorMessage = "File size should not be greater than 20 MB.";
                    cv.CssClass = "red";
                    // Because ControlToValidate is set, the size check does not run when the
                    // upload box is empty.
                    cv.ControlToValidate = fu.ID;
                    cv.Display = ValidatorDisplay.Dynamic;
                    // Every row's size validator is wired to the same handler, which checks all
                    // rows' uploads.
                    cv.ServerValidate += new ServerValidateEventHandler(cvHorse_ServerValidate);


                    t3lnk.Controls.Add(lb2);
                    t3lnk.Controls.Add(lnk);

                    tr1lnk.Controls.Add(t3lnk);

                    DIV1.Controls.Add(tr1lnk);
                    DIV2.Controls.Add(lb1);
                    DIV2.Controls.Add(fu);
                    DIV2.Controls.Add(rfv);
                    DIV2.Controls.Add(REV);
                    DIV2.Controls.Add(cv);
                    // The hidden existing-file row goes first, then the upload block, both
                    // appended to phHorse in row order.
                    phHorse.Controls.Add(DIV1);
                    phHorse.Controls.Add(DIV2);
                }
            }
        }
        #endregion

        #endregion


        public void dynamicVehicles()
        {
            // The width box must hold a decimal number here, since decimal.Parse has no fallback.
            decimal width = decimal.Parse(txtWidth.Text);
            CategoryDetails cd = new CategoryDetails();

            NewPermit nem = new NewPermit();
            NewPermit np = nem.GePDetails(pID);

            // The category found for this width sets how many escort dropdowns (ddlEType1..n) are
            // filled. With no category record, nothing is changed.
            CategoryDetails cda = cd.CheckCategoryDetails(width);
            int count = 0;
            if (cda != null)
            {
                count = (int)cda.No_Of_Escor_Veh;
                if (count > 0)
                {
                    // Each dropdown is emptied and restarted with a placeholder whose value is
                    // empty, so nothing is preselected. Example: a category needing 2 escorts
                    // resets ddlEType1 and ddlEType2.
                    for (int i = 1; i < count + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem("Select Escort Type", ""));


                        Vehicle v = new Vehicle();
                        // The vehicle list is fetched again for each dropdown. Each entry's name
                        // is the display text and its SNO the value.
                        List<Vehicle> vDetails = v.GetVehicles();
                        if (vDetails != null)
                        {
                            foreach (Vehicle v1 in vDetails)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem(v1.Vehicle_Name, Convert.ToString(v1.SNO)));
                            }
                        }
                    }
                }
            }
        }
    }
}
