/*
 * Handles the axle, captcha and document-download parts of a permit update page. Picking a vehicle
 * type fills the axle-configuration list. That configuration's axle count decides how many weight
 * boxes are built into phPermit (or table rows into phPermit1), and each box posts back so
 * dynamicWeight can total the weights into txtWT. The page's dropdowns are read repeatedly, so
 * ddlCargo, ddlAC, ddlDCargo, ddlLoad and ddlCName must hold selections before the axle methods
 * run. Download handlers look up the permit by pID and stream a file from a subfolder of f_Path,
 * using ResolveDocumentPath to keep the resolved path inside that subfolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Security.Cryptography;


namespace PresentationLayer.Permit
{
    public partial class UpdatePermit : System.Web.UI.Page
    {
        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Joins folder and fileName by plain concatenation, so callers pass folders ending in "/".
        /// GetFullPath normalises "." and ".." segments, and the result must still begin with the
        /// folder's own full path. Otherwise the method throws a 404 HttpException instead of
        /// returning a path. Example: folder ".../Weight/" and name "../Police/a.pdf" normalise to
        /// ".../Police/a.pdf", which does not start with ".../Weight/", so the request ends in 404.
        /// </summary>
        private static string ResolveDocumentPath(string folder, string fileName)
        {
            // Computed from the folder alone, so it keeps the folder's trailing separator. A
            // sibling folder whose name merely starts with the same letters therefore does not
            // pass the prefix test.
            string basePath = System.IO.Path.GetFullPath(folder);
            string fullPath = System.IO.Path.GetFullPath(folder + fileName);
            // Uses an ordinal, case-insensitive comparison, so the prefix test ignores differences
            // in letter case only.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new HttpException(404, "File not found");
            return fullPath;
        }

        /// <summary>
        /// Builds a six-character code, stores it in session for cvCaptcha_ServerValidate to
        /// compare against, and points the captcha image at a new URL. Any exception is swallowed,
        /// and then the previous session value and image URL stay as they were.
        /// </summary>
        private void FillCapctha()
        {

            try
            {
                // Uses the cryptographic generator rather than System.Random, so the code cannot
                // be predicted from a time-based seed.
                RandomNumberGenerator random = RandomNumberGenerator.Create();

                // The 62 symbols the code can contain: digits at indexes 0 to 9, upper-case
                // letters at 10 to 35, lower-case letters at 36 to 61.
                string combination = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
                StringBuilder captcha = new StringBuilder();
                byte[] randomBytes = new byte[6];
                // Six random bytes give one character each. A byte value of 200 gives 200 % 62 =
                // 14, which selects 'E'.
                random.GetBytes(randomBytes);
                for (int i = 0; i < 6; i++)
                    captcha.Append(combination[randomBytes[i] % combination.Length]);
                // cvCaptcha_ServerValidate compares typed input against this value. Every call to
                // this method replaces it, so a refreshed code invalidates the old one.
                Session["captcha"] = captcha.ToString();
                // The tick count makes the query string differ on each call, so the browser
                // requests the image again instead of reusing a cached copy.
                imgCaptcha.ImageUrl = "GenerateCaptcha.aspx?" + DateTime.Now.Ticks.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Refresh button for the captcha; it only regenerates the code and image URL.
        /// </summary>
        protected void imgCaptcha1_Click(object sender, EventArgs e)
        {
            FillCapctha();
        }

        /// <summary>
        /// Validation passes only when a code exists in session and the typed text equals it
        /// exactly. The comparison is ordinal and case-sensitive, so "aB3" does not match "Ab3". On
        /// failure the cursor goes back to the captcha box.
        /// </summary>
        protected void cvCaptcha_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (Session["captcha"] == null || Session["captcha"].ToString() != txtCaptcha.Text)
            {
                args.IsValid = false;
                txtCaptcha.Focus();
            }
            else
            {
                args.IsValid = true;
            }
        }



        /// <summary>
        /// Refills the axle-configuration dropdown for the vehicle type chosen in ddlCargo. Both
        /// the text and the value of each item are the configuration string, which AxelCount later
        /// receives through ddlAC.SelectedItem.Text.
        /// </summary>
        public void dynamicAxels()
        {
            try
            {
                // Cleared first so a change of vehicle type does not leave the previous type's
                // configurations in the list.
                ddlAC.Items.Clear();

                ddlAC.Items.Add(new ListItem("Select Axle Configuration", ""));

                BusinessLayer.BusinessEntities.Admin.AxelDetails axels = new BusinessLayer.BusinessEntities.Admin.AxelDetails();

                // When the "Select Vehicle Type" placeholder is chosen, its empty value makes
                // long.Parse throw. The catch below then leaves only the "Select Axle
                // Configuration" entry in the list.
                long vTypeSNO = long.Parse(ddlCargo.SelectedValue);
                List<BusinessLayer.BusinessEntities.Admin.AxelDetails> allAxels;
                allAxels = axels.GetTypeAxel(vTypeSNO);

                foreach (BusinessLayer.BusinessEntities.Admin.AxelDetails Axel in allAxels)
                {
                    ddlAC.Items.Add(new ListItem(Axel.Axel_Configuration, Axel.Axel_Configuration));
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Refills the load-name dropdown from the cargo class selected in ddlDCargo. Item values
        /// are the cargo SNO as text, and item text is the name that the axle methods compare with
        /// "animals".
        /// </summary>
        public void dynamicCargoNames()
        {
            ddlCName.Items.Clear();

            ddlCName.Items.Add(new ListItem("Select Load Name", ""));
            long cSno;
            // An unselected cargo class (empty value) is sent to GetCargos_New1 as 0 instead of
            // failing to parse.
            if (string.IsNullOrEmpty(ddlDCargo.SelectedValue))
                cSno = 0;
            else
                cSno = long.Parse(ddlDCargo.SelectedValue);

            BusinessLayer.BusinessEntities.Admin.Cargo cargoOBJ = new BusinessLayer.BusinessEntities.Admin.Cargo();

            List<BusinessLayer.BusinessEntities.Admin.Cargo> Cargos;
            Cargos = cargoOBJ.GetCargos_New1(cSno);

            // A null result leaves only the placeholder item in the list.
            if (Cargos != null)
                foreach (BusinessLayer.BusinessEntities.Admin.Cargo cargo in Cargos)
                {
                    ddlCName.Items.Add(new ListItem(cargo.Cargo_Name,Convert.ToString(cargo.SNO)));
                }
        }






        /// <summary>
        /// Builds one weight textbox per axle of the selected configuration into phPermit, then
        /// totals the weights. ASP.NET raises TextChanged and restores posted text only for
        /// controls that exist when the postback is processed, so this has to run again on each
        /// postback for the boxes to keep their values. It requires a vehicle type and
        /// configuration to be selected: an empty ddlCargo value makes long.Parse throw, and this
        /// method has no catch.
        /// </summary>
        public void dynamicTextboxes()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails axels = new BusinessLayer.BusinessEntities.Admin.AxelDetails();

            long AxleCount;

            long vTypeSNO = long.Parse(ddlCargo.SelectedValue);

            // Looks up the configuration record by vehicle type and configuration text. No_Axels
            // on that record sets how many boxes are made; a null record means no boxes and no
            // total.
            BusinessLayer.BusinessEntities.Admin.AxelDetails axelCount = axels.AxelCount(vTypeSNO, ddlAC.SelectedItem.Text);

            if (axelCount != null)
            {
                AxleCount = axelCount.No_Axels;

                for (int i = 0; i < AxleCount; i++)
                {
                    TextBox t1 = new TextBox();
                    RequiredFieldValidator r1 = new RequiredFieldValidator();
                    RegularExpressionValidator r2 = new RegularExpressionValidator();

                    t1.Width = Unit.Pixel(60);
                    // dynamicWeight and dynamicTextboxes_change find the boxes by this pattern
                    // (txtWeight0, txtWeight1, ...), so the IDs must stay zero-based and
                    // consecutive.
                    t1.ID = "txtWeight" + i;
                    // Five characters combined with the digits-only expression below allow weights
                    // from 0 to 99999.
                    t1.MaxLength = 5;
                    r1.CssClass = "red";
                    r2.CssClass = "red";

                    r1.ErrorMessage = "Please enter Weight";
                    r2.ErrorMessage = "Please enter valid weight";
                    // Digits only: no sign, decimal point or spaces, which lets dynamicWeight
                    // parse the text as a long.
                    r2.ValidationExpression = @"^[0-9]+$";

                    r1.ControlToValidate = t1.ID;                   
                    r2.ControlToValidate = t1.ID;

                    // Each edit posts back at once, so t1_TextChanged can refresh the total
                    // without a separate button.
                    t1.AutoPostBack = true;

                    t1.TextChanged += new EventHandler(t1_TextChanged);


                    t1.EnableViewState = true;

                    r1.ID = "rfvWeight" + i;                
                    r2.ID = "revWeight" + i;

                    r1.Display = ValidatorDisplay.Dynamic;                   
                    r2.Display = ValidatorDisplay.Dynamic;
                    // Controls render in the order they are added: required-field message, box,
                    // format message, then the " Kg " label. That gives one inline group per axle.
                    phPermit.Controls.Add(r1);
                    phPermit.Controls.Add(t1);
                    
                    phPermit.Controls.Add(r2);

                    phPermit.Controls.Add(new LiteralControl("&nbsp;Kg&nbsp;&nbsp;"));
                                       
                }

                // Runs once after all boxes exist, because dynamicWeight looks up every txtWeight
                // box and would fail on one that was not yet added.
                dynamicWeight();
            }
        }


        /// <summary>
        /// Table-based layout of the axle inputs, written into phPermit1. Each axle gets a content
        /// row and a spacer row. The content row holds four cells: the axle number (disabled), the
        /// axle spacing, the allowed weight (disabled) and the editable weight with its validators.
        /// It ends with the same total calculation as dynamicTextboxes.
        /// </summary>
        public void dynamicTextboxes123()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails axels = new BusinessLayer.BusinessEntities.Admin.AxelDetails();

            long AxleCount;

            long vTypeSNO = long.Parse(ddlCargo.SelectedValue);

            BusinessLayer.BusinessEntities.Admin.AxelDetails axelCount = axels.AxelCount(vTypeSNO, ddlAC.SelectedItem.Text);

            if (axelCount != null)
            {
                AxleCount = axelCount.No_Axels;

                // Eight cells at 25% each give two rows of four equal columns per axle.
                for (int i = 0; i < AxleCount; i++)
                {
                    TableRow tr1 = new TableRow();
                    TableRow tr2 = new TableRow();
                    TableCell tc1 = new TableCell();
                    TableCell tc2 = new TableCell();
                    TableCell tc3 = new TableCell();
                    TableCell tc4 = new TableCell();
                    TableCell tc5 = new TableCell();
                    TableCell tc6 = new TableCell();
                    TableCell tc7 = new TableCell();
                    TableCell tc8 = new TableCell();

                    TextBox t3 = new TextBox();
                    TextBox t4 = new TextBox();
                    TextBox t5 = new TextBox();
                    TextBox t1 = new TextBox();
                    RequiredFieldValidator r1 = new RequiredFieldValidator();
                    RegularExpressionValidator r2 = new RegularExpressionValidator();
                    RegularExpressionValidator r3 = new RegularExpressionValidator();

                    tc1.Width = Unit.Percentage(25);
                    tc2.Width = Unit.Percentage(25);
                    tc3.Width = Unit.Percentage(25);
                    tc4.Width = Unit.Percentage(25);
                    tc5.Width = Unit.Percentage(25);
                    tc6.Width = Unit.Percentage(25);
                    tc7.Width = Unit.Percentage(25);
                    tc8.Width = Unit.Percentage(25);
                    // Disabled because the axle number comes from the axle-weight lookup, not from
                    // the user.
                    t3.ID = "txtAxle" + i;
                    t3.MaxLength = 5;
                    t3.Enabled = false;

                    t4.ID = "txtSpace" + i;
                    t4.MaxLength = 5;                    

                    // Disabled for the same reason: the allowed weight per axle comes from the
                    // lookup.
                    t5.ID = "txtActual" + i;
                    t5.MaxLength = 5;
                    t5.Enabled = false;


                    t3.CssClass = "form-control";
                    t4.CssClass = "form-control min-w-150px";
                    t5.CssClass = "form-control min-w-150px";

                    t1.CssClass = "form-control min-w-150px";

                    t1.ID = "txtWeight" + i;
                    t1.MaxLength = 5;


                    r1.ErrorMessage = "Please enter Weight";
                    r1.CssClass = "red";
                    r2.CssClass = "red";
                    r2.ErrorMessage = "Please enter valid weight";
                    r2.ValidationExpression = @"^[0-9]+$";

                    r1.ControlToValidate = t1.ID; 
                    r2.ControlToValidate = t1.ID; 

                    r3.CssClass = "red";
                    r3.ErrorMessage = "Please enter valid axle spacing";
                    // Spacing accepts digits and dots, so decimal distances such as "1.35" pass,
                    // unlike the digits-only weight expression.
                    r3.ValidationExpression = @"^[0-9.]+$";
                    r3.ControlToValidate = t4.ID;

                    t1.AutoPostBack = true;

                    t1.TextChanged += new EventHandler(t1_TextChanged);


                    t3.EnableViewState = true;

                    r1.ID = "rfvWt" + i;
                    r2.ID = "revWt" + i;
                    r3.ID = "revAA" + i;

                    r1.Display = ValidatorDisplay.Dynamic;
                    r2.Display = ValidatorDisplay.Dynamic;
                    // The validators go into the same cell as the weight box, ahead of it, so
                    // their messages appear beside that box.
                    tc4.Controls.Add(r1);
                    tc4.Controls.Add(r2);                    

                    tc1.Controls.Add(t3);
                    tc2.Controls.Add(t4);
                    tc3.Controls.Add(t5);
                    tc4.Controls.Add(t1);

                    tr1.Controls.Add(tc1);
                    tr1.Controls.Add(tc2);
                    tr1.Controls.Add(tc3);
                    tr1.Controls.Add(tc4);

                    tr2.Controls.Add(tc5);
                    tr2.Controls.Add(tc6);
                    tr2.Controls.Add(tc7);
                    tr2.Controls.Add(tc8);

                    // Only the first cell gets a height, which sets the height of the second row
                    // and makes it a 10-pixel gap between axles.
                    tc5.Height = Unit.Pixel(10);
                    phPermit1.Controls.Add(tr1);
                    phPermit1.Controls.Add(tr2);

                }

                dynamicWeight();
            }
        }
        /// <summary>
        /// Builds the same per-axle weight boxes and validators in phPermit as dynamicTextboxes,
        /// without the CSS classes and without calling dynamicWeight. A ddlCargo value that does
        /// not parse is sent to AxelCount as 0 instead of throwing.
        /// </summary>
        public void dynamicTextboxes1()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails axels = new BusinessLayer.BusinessEntities.Admin.AxelDetails();

            long AxleCount;

            long vTypeSNO;
            try
            {
                vTypeSNO = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                // Falling back to 0 means AxelCount is asked about type 0, and a null result
                // simply creates no boxes.
                vTypeSNO = 0;
            }

            BusinessLayer.BusinessEntities.Admin.AxelDetails axelCount = axels.AxelCount(vTypeSNO, ddlAC.SelectedItem.Text);

            if (axelCount != null)
            {
                AxleCount = axelCount.No_Axels;

                for (int i = 0; i < AxleCount; i++)
                {


                    TextBox t1 = new TextBox();
                    RequiredFieldValidator r1 = new RequiredFieldValidator();
                    RegularExpressionValidator r2 = new RegularExpressionValidator();

                    t1.Width = Unit.Pixel(60);
                    t1.ID = "txtWeight" + i;
                    t1.MaxLength = 5;

                    r1.ErrorMessage = "Please enter Weight";
                    r2.ErrorMessage = "Please enter valid weight";
                    r2.ValidationExpression = @"^[0-9]+$";

                    r1.ControlToValidate = t1.ID;
                    r2.ControlToValidate = t1.ID;

                    t1.AutoPostBack = true;

                    t1.TextChanged += new EventHandler(t1_TextChanged);


                    t1.EnableViewState = true;

                    r1.ID = "rfvWeight" + i;
                    r2.ID = "revWeight" + i;

                    r1.Display = ValidatorDisplay.Dynamic;
                    r2.Display = ValidatorDisplay.Dynamic;
                    // Same order of controls and same IDs as dynamicTextboxes, so dynamicWeight
                    // and dynamicTextboxes_change can find these boxes as well.
                    phPermit.Controls.Add(r1);
                    phPermit.Controls.Add(t1);

                    phPermit.Controls.Add(r2);

                    phPermit.Controls.Add(new LiteralControl("&nbsp;Kg&nbsp;&nbsp;"));

                }
            }
        }



        /// <summary>
        /// Refills the per-axle boxes after the configuration changes. For each axle it fetches the
        /// axle number and allowed weight, writes them into txtAxle and txtActual, and then either
        /// presets and locks the weight and spacing boxes or clears and unlocks them. The boxes
        /// must already exist in phPermit, because each FindControl result is cast and used
        /// directly.
        /// </summary>
        public void dynamicTextboxes_change()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails axels = new BusinessLayer.BusinessEntities.Admin.AxelDetails();

            long AxleCount;

            long vTypeSNO = long.Parse(ddlCargo.SelectedValue);

            string Axle_Sno = "";

            // Turns the configuration text into one number per axle by treating '-', '+' and '.'
            // alike as separators. Example: "1-2+2" becomes ["1", "2", "2"]. The text therefore
            // needs at least No_Axels numeric parts, or s[i] runs out of range.
            string[] s = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.').Split('.');

            BusinessLayer.BusinessEntities.Admin.AxelDetails axelCount = axels.AxelCount(vTypeSNO, ddlAC.SelectedItem.Text);

            if (axelCount != null)
            {
                AxleCount = axelCount.No_Axels;

                // Fetches the axle-weight records for this configuration. Their Gvm_Cal_Sno values
                // are matched to axles by position further down.
                List<BusinessLayer.BusinessEntities.Admin.AxelDetails> axelWeights = axels.AxelWeight_SNo_List(axelCount.Gvm_Cal_Sno);

                foreach (BusinessLayer.BusinessEntities.Admin.AxelDetails axelWeight in axelWeights)
                {
                   // Joins the record numbers into one comma-separated string, so records numbered
                   // 11, 12 and 13 give "11,12,13".
                   if(string.IsNullOrEmpty(Axle_Sno))
                   {
                       Axle_Sno = axelWeight.Gvm_Cal_Sno.ToString();
                   }
                   else
                   {
                       Axle_Sno = Axle_Sno + "," + axelWeight.Gvm_Cal_Sno.ToString();
                   }
                    
                }

                // sno[i] pairs the i-th record with the i-th axle, so the records must come back
                // in axle order and number at least No_Axels.
                String[] sno = Axle_Sno.Split(',');

                for (int i = 0; i < AxleCount; i++)
                {
                    BusinessLayer.BusinessEntities.Admin.AxelDetails axelWeight3;

                    // Looks up one axle's data from the configuration text, that axle's part of
                    // the configuration, the configuration's Gvm_Cal_Sno and the matching record
                    // number. A null result leaves that axle's boxes unchanged.
                    axelWeight3 = axels.AxelWeight_Auto_SNO(ddlAC.SelectedItem.Text, long.Parse(s[i].ToString()), axelCount.Gvm_Cal_Sno, long.Parse(sno[i].ToString()));

                    if (axelWeight3 != null)
                    {
                        ((TextBox)phPermit.FindControl("txtWeight" + i)).Text= string.Empty;
                        ((TextBox)phPermit.FindControl("txtAxle" + i)).Text = axelWeight3.Axel_No.ToString();
                        ((TextBox)phPermit.FindControl("txtActual" + i)).Text = axelWeight3.Axel_Allowed_Weight.ToString();                        

                        // Only the combination cargo class "unstable", load "divisible" or
                        // "indivisible", and load name "animals" presets the weight. All three
                        // comparisons ignore letter case because the text is lowered first.
                        if ((ddlDCargo.SelectedItem.Text.ToLower() == "unstable"))
                        {
                            if ((ddlLoad.SelectedItem.Text.ToLower() == "divisible") || (ddlLoad.SelectedItem.Text.ToLower() == "indivisible"))
                            {
                                // For animals the weight is fixed at the allowed axle weight and
                                // locked, and spacing is set to "0" and locked, so the user cannot
                                // edit either.
                                if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                                {
                                    ((TextBox)phPermit.FindControl("txtWeight" + i)).Text = axelWeight3.Axel_Allowed_Weight.ToString();
                                    ((TextBox)phPermit.FindControl("txtWeight" + i)).Enabled = false;
                                    ((TextBox)phPermit.FindControl("txtSpace" + i)).Enabled = false;
                                    ((TextBox)phPermit.FindControl("txtSpace" + i)).Text = "0";
                                }
                                else
                                {
                                    ((TextBox)phPermit.FindControl("txtWeight" + i)).Text = string.Empty;
                                    ((TextBox)phPermit.FindControl("txtWeight" + i)).Enabled = true;
                                    ((TextBox)phPermit.FindControl("txtSpace" + i)).Text = string.Empty;
                                    ((TextBox)phPermit.FindControl("txtSpace" + i)).Enabled = true;

                                }
                            }
                            else
                            {
                                ((TextBox)phPermit.FindControl("txtWeight" + i)).Text = string.Empty;
                                ((TextBox)phPermit.FindControl("txtWeight" + i)).Enabled = true;
                                ((TextBox)phPermit.FindControl("txtSpace" + i)).Text = string.Empty;
                                ((TextBox)phPermit.FindControl("txtSpace" + i)).Enabled = true;
                            }
                        }
                        else
                        {
                            ((TextBox)phPermit.FindControl("txtWeight" + i)).Text = string.Empty;
                            ((TextBox)phPermit.FindControl("txtWeight" + i)).Enabled = true;
                            ((TextBox)phPermit.FindControl("txtSpace" + i)).Text = string.Empty;
                            ((TextBox)phPermit.FindControl("txtSpace" + i)).Enabled = true;

                        }

                    }
                }
                // Recomputes the total after the loop, because the weight boxes were just cleared
                // or preset.
                dynamicWeight();
            }
        }




        /// <summary>
        /// Adds up the weight boxes of the selected configuration and writes the sum to txtWT. Only
        /// in the unstable / divisible-or-indivisible / animals case is the same sum also copied
        /// into txtMass and txtMass2. Example: boxes holding 6000, empty and 8000 give 14000. It
        /// expects one txtWeight box per axle in phPermit; a missing box makes the cast FindControl
        /// result null, and reading its Text throws.
        /// </summary>
        public void dynamicWeight()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails axels = new BusinessLayer.BusinessEntities.Admin.AxelDetails();

            long AxleCount;

            long vTypeSNO = long.Parse(ddlCargo.SelectedValue);


            BusinessLayer.BusinessEntities.Admin.AxelDetails axelCount = axels.AxelCount(vTypeSNO, ddlAC.SelectedItem.Text);

            if (axelCount != null)
            {
                // Uses the stored axle count rather than counting the boxes, so the loop covers
                // exactly the boxes the build methods created for this configuration.
                AxleCount = axelCount.No_Axels;
                long total;
                total = 0;
                for (int i = 0; i < AxleCount; i++)
                {


                    // An empty axle box counts as zero, as does one that does not parse as a long. The
                    // validators allow digits only, and MaxLength 5 limits each value to 99999 kg.
                    long weight;
                    if (long.TryParse(((TextBox)phPermit.FindControl("txtWeight" + i + "")).Text, out weight))
                    {
                        total = total + weight;
                    }
                }

                txtWT.Text = Convert.ToString(total);

                // The same three-way test as in dynamicTextboxes_change. In every other case
                // txtMass and txtMass2 keep whatever they already held.
                if ((ddlDCargo.SelectedItem.Text.ToLower() == "unstable"))
                {
                    if ((ddlLoad.SelectedItem.Text.ToLower() == "divisible") || (ddlLoad.SelectedItem.Text.ToLower() == "indivisible"))
                    {
                        if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                        {
                            txtMass2.Text = Convert.ToString(total);
                            txtMass.Text = Convert.ToString(total);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wired to every dynamically created weight box, so an edit to any axle weight refreshes
        /// the total.
        /// </summary>
        protected void t1_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }
                
        protected void txtWidth_TextChanged(object sender, EventArgs e)
        {
            // Width and height must both parse, or this handler returns without changing the rows.
            // Width selects the category row that drives the police, route survey, advertisement
            // and escort rows.
            Decimal Width;
            float Height;
            if (!decimal.TryParse(txtWidth.Text, out Width) || !float.TryParse(txtHeight.Text, out Height))
                return;
            BusinessLayer.BusinessEntities.Admin.CategoryDetails categorys = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height height=new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
            // A threshold of 0 is used when GetVHeight returns no record, so any positive height
            // then shows the height-related rows.
            float thight = 0;
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height h1 = height.GetVHeight();
            if (h1 != null)
            {
                thight = (float)h1.Height;
            }
            // A null category changes no rows at all. Only the focus move at the end still runs.
            BusinessLayer.BusinessEntities.Admin.CategoryDetails category = categorys.CheckCategoryDetails(Width);
            if (category != null)
            {
                // The flag must equal "yes" exactly in lower case; any other value, such as "Yes",
                // hides the police rows.
                if (category.Letter_Trafic_Police == "yes")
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

                // Strictly greater: a height of 5.2 against a threshold of 5.0 shows the rows,
                // while a height equal to the threshold hides them.
                if (Height > thight)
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

                if (category.Survey_Route_Report == "yes")
                {
                    trERoute.Visible = true;
                    trgRoute.Visible = true;
                }
                else
                {
                    trERoute.Visible = false;
                    trgRoute.Visible = false;
                }

                if (category.Advertisement == "yes")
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

                // The escort section is shown when at least one escort vehicle is required.
                if (category.No_Of_Escor_Veh > 0)
                {
                    phEscort.Visible = true;
                }
                else
                {
                    phEscort.Visible = false;
                }
            }
            // Moves the cursor to the mass field after the width or height changes, whether or not
            // a category was found.
            txtMass2.Focus();
        }

        /// <summary>
        /// Fills the vehicle-type dropdown. Each item's value is Vehicle_SNO, which the axle
        /// methods parse from ddlCargo.SelectedValue.
        /// </summary>
        public void dynamicCargoTypes()
        {
            ddlCargo.Items.Clear();

            ddlCargo.Items.Add(new ListItem("Select Vehicle Type", ""));

            BusinessLayer.BusinessEntities.Admin.P_Vehicle cargoOBJ = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();

            List<BusinessLayer.BusinessEntities.Admin.P_Vehicle> Cargos;
            Cargos = cargoOBJ.GetVehicles();

            if (Cargos != null)
                foreach (BusinessLayer.BusinessEntities.Admin.P_Vehicle cargo in Cargos)
                {
                    ddlCargo.Items.Add(new ListItem(cargo.Vehicle_Name, Convert.ToString(cargo.Vehicle_SNO)));
                }
        }

        /// <summary>
        /// Sends the weight document of permit pID. The file name is the link's text, resolved
        /// under f_Path + "/Weight/". If the permit record is null, nothing is written and the page
        /// renders normally.
        /// </summary>
        protected void lnkEWeight_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Weight/";
                Response.Clear();
                // With a stored content type the file is read fully into memory and sent inline,
                // so the browser may display it. With no stored type it is sent as a generic
                // attachment by TransmitFile, which streams it without buffering it in the page.
                if (pDetail.Weight_CT != null)
                {
                    Response.ContentType = pDetail.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEWeight.Text);
                    // ResolveDocumentPath throws a 404 before any read when the link text resolves
                    // outside the Weight folder. A missing file makes ReadAllBytes throw.
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkEWeight.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEWeight.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkEWeight.Text));
                }
                // Response.End stops page processing here, so nothing from the normal page is
                // appended after the file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// Same download flow for the police document: Police subfolder, content type from
        /// Police_CT.
        /// </summary>
        protected void lnkEPolice_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Police/";
                Response.Clear();
                if (pDetail.Police_CT != null)
                {
                    Response.ContentType = pDetail.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEPolice.Text);
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkEPolice.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEPolice.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkEPolice.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same download flow for the document in the Tanesco subfolder, typed by Tanesco_CT.
        /// </summary>
        protected void lnkETanesco_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Tanesco/";
                Response.Clear();
                if (pDetail.Tanesco_CT != null)
                {
                    Response.ContentType = pDetail.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkETanesco.Text);
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkETanesco.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkETanesco.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkETanesco.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Route survey document: the Survey subfolder, typed by Survey_CT. The file name comes
        /// from lnkERoute's text.
        /// </summary>
        protected void lnkERoute_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Survey/";
                Response.Clear();
                if (pDetail.Survey_CT != null)
                {
                    Response.ContentType = pDetail.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkERoute.Text);
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkERoute.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkERoute.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkERoute.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Advertisement document from the Advg subfolder, typed by Advg_CT, with the same inline
        /// or attachment choice.
        /// </summary>
        protected void lnkEAdvg_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Advg/";
                Response.Clear();
                if (pDetail.Advg_CT != null)
                {
                    Response.ContentType = pDetail.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEAdvg.Text);
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkEAdvg.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEAdvg.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkEAdvg.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Mass document from the Mass subfolder. Mas_CT decides between inline display and a
        /// generic attachment.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Mass/";
                Response.Clear();
                if (pDetail.Mas_CT != null)
                {
                    Response.ContentType = pDetail.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkEMass.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkEMass.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Indivisible-load document from the Indivisible subfolder, typed by Indivi_CT.
        /// </summary>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Indivisible/";
                Response.Clear();
                if (pDetail.Indivi_CT != null)
                {
                    Response.ContentType = pDetail.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkEIND.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEIND.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkEIND.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Drawings document, served from the Drawings subfolder and typed by Drawings_CT.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            if (pDetail != null)
            {
                string filepath =f_Path + "/Drawings/";
                Response.Clear();
                if (pDetail.Drawings_CT != null)
                {
                    Response.ContentType = pDetail.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, lnkImages.Text));
                    Response.BinaryWrite(contentBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(ResolveDocumentPath(filepath, lnkImages.Text));
                }
                Response.End();
            }
        }
        /// <summary>
        /// Shared click handler for the numbered horse links in phHorse. It matches the clicked
        /// link to a horse record by position: the first record goes with lnkHorse1, the second
        /// with lnkHorse2, and so on. Each horse file has its own content type, so the inline or
        /// attachment choice is made per record. pDetail must not be null, because its application
        /// number is read without a check.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit permitDetail = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.HorseRegistration PresentationLayerDetail = new BusinessLayer.BusinessEntities.Transporter.HorseRegistration();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pDetail = permitDetail.GePDetails(pID);
            long vType;
            // A vehicle type that does not parse is sent as 0 to the horse lookup instead of
            // throwing.
            try
            {
                vType = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                vType = 0;
            }

            // The sender identifies which of the numbered links was clicked.
            LinkButton lnk = (LinkButton)sender;

            List<BusinessLayer.BusinessEntities.Transporter.HorseRegistration> horseDetails = PresentationLayerDetail.GetHorseReg(vType, pDetail.Permit_Application_No);
            // Starts at 1 because the horse links are numbered from lnkHorse1.
            int i = 1;


            if (horseDetails != null)
            {

                foreach (BusinessLayer.BusinessEntities.Transporter.HorseRegistration horseDetail in horseDetails)
                {
                    // Compares the clicked link's ID with the ID of lnkHorse{i}. Example: clicking
                    // lnkHorse2 matches on the second pass, so the second record's content type is
                    // used. The cast result must not be null, so there must be a link for every
                    // record reached before the match.
                    if (lnk.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + i)).ID)
                    {
                        // Horse files live in the Horse subfolder, and the file name is the
                        // matched link's text.
                        string filepath =f_Path + "/Horse/";
                        Response.Clear();
                        if (horseDetail.Horse_CT != null)
                        {
                            Response.ContentType = horseDetail.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                            byte[] contentBytes = System.IO.File.ReadAllBytes(ResolveDocumentPath(filepath, ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text));
                            Response.BinaryWrite(contentBytes);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                            Response.TransmitFile(ResolveDocumentPath(filepath, ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text));
                        }
                        // Ending the response here also ends the loop, so at most one file is sent
                        // per click.
                        Response.End();
                    }

                    // Advances in step with the record loop, so the i-th record is always paired
                    // with lnkHorse{i}.
                    i++;

                }
            }
        }

    }
}
