/*
 * Runs a web form on which a signed-in transporter applies for a vehicle permit, rebuilding on
 * every request the controls whose number depends on earlier choices: axle weight rows from the
 * axle configuration, registration and registration-card rows from the vehicle type, and escort
 * rows from the entered width. Page_Load does this rebuilding before any click or change handler
 * runs, so btnSubmit_Click can read posted values by ID (txtWeight0.., txtVR1.., txtEVR1..,
 * fuHorse1..) and the change handlers only toggle rows or refill lists. On submit the page sums
 * axle weights and compares them with allowed weights from the business layer. It then saves
 * uploaded files, checks registrations for duplicates, and writes the permit, dimension rows,
 * registrations, weight ticket, per-axle charges, a combined surcharge and a first status,
 * followed by SMS notices. The session keys Contact and TID identify the user throughout, and a
 * session captcha plus size and extension checks gate the submission.
 */
using BusinessLayer.BusinessEntities.Admin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.Common;
using System.Web.Configuration;
using System.Text;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using System.IO;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class ApplyPermit_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Narrows the inherited Master to Default1 so Page_Load can set lbl_User; the cast throws
        /// InvalidCastException if the page is hosted by any other master type.
        /// </summary>
        public Default1 Master
        {
            get
            {
                return (Default1)base.Master;
            }
        }
        /// <summary>
        /// Starts true on each request because a new page object is built per request;
        /// ERegistration sets it to false when the width category needs escort vehicles, and
        /// Page_Load reads it right after to show or hide fsEscort.
        /// </summary>
        bool flagE = true;
        /// <summary>
        /// Language of the signed-in transporter, read from the Veh_Reg_No field of the record
        /// GetLanguage returns; the label code compares it with "swahili" and uses English text for
        /// any other value, including the empty default.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Root folder for every uploaded document, with subfolders such as /Hire/ or /Drawings/
        /// beneath it. It is read while the page object is constructed, so a missing FilePath
        /// setting makes ToString throw before any handler runs.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// Used for session upkeep, registration details and the language preference, in each case
        /// keyed by the transporter ID held in Session["TID"].
        /// </summary>
        Registration empUser = new Registration();
        MassWeight mw = new MassWeight();
        /// <summary>
        /// Reused for all nine dimension rows written after a permit is added: each AddVehicle call
        /// stores whatever Type, Unladen, Load and Laden hold at that moment.
        /// </summary>
        TInfo ti = new TInfo();
        /// <summary>
        /// Holds the value AddPermit returns for the saved application; it is set only on the path
        /// of btnSubmit_Click that actually adds the permit.
        /// </summary>
        public long pano;
        Load ld = new Load();
        LoadC ldc = new LoadC();
        V_Types vt = new V_Types();
        /// <summary>
        /// Runs on first load and on every postback, and must recreate all dynamically added
        /// controls here, because the framework applies posted values to controls added during Load
        /// in a second post-data pass before click and change handlers read them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Without a Contact in session the user is sent to the start page; Redirect ends the
            // request by default, so the TID lookup below is reached only by signed-in users.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // TID must be present and its text numeric, otherwise Parse throws and the request
            // fails unhandled; UpdateTime is then called for the transporter on every request.
            empUser.Transporter_ID = long.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            // Disables the button in the browser as soon as it is clicked and then posts back
            // through the generated postback call; the explicit call is needed because a disabled
            // button no longer submits the form by itself, and the disable stops a second click
            // from sending the form again.
            btnSubmit.Attributes.Add("onclick", " this.disabled = true; " +
ClientScript.GetPostBackEventReference(btnSubmit, null) + ";");

            #region
            try
            {
                string postEventSourceValue = string.Empty;
                // Finds the control that raised the postback; when it is ddlCargo the vehicle type
                // has just changed, so the registration rows, card uploads and axle list are built
                // for the new type. Any failure in this block, such as FindControl returning null,
                // is swallowed by the empty catch.
                if (!string.IsNullOrEmpty(Request.Form[postEventSourceID]))
                {
                    postEventSourceValue = this.Page.Request.Params[postEventSourceID];
                    Control postEventSourceControl = this.Page.FindControl(postEventSourceValue);
                    if (postEventSourceControl.ID == "ddlCargo")
                    {
                        dynamicRegistration();
                        dynamicHorseAttachments();
                        // dynamicAxels clears ddlAC back to its empty-valued placeholder, so the
                        // ddlAC check just below finds no selection and does not add the
                        // registration and card rows a second time in the same request.
                        dynamicAxels();

                    }
                }
            }
            catch { }
            #endregion
            // Once an axle configuration is chosen, its weight rows plus the registration and card
            // rows are rebuilt on every postback; the controls exist only for the current request,
            // so skipping this would leave btnSubmit_Click with no txtWeight, txtVR or fuHorse
            // controls to read.
            if (ddlAC.SelectedValue != "")
            {

                dynamicTextboxes123();
                dynamicRegistration();
                dynamicHorseAttachments();
            }
            // The width decides the escort category. ERegistration must run before dynamicVehicles
            // because the latter looks up the ddlEType dropdowns that ERegistration adds, and
            // flagE is only meaningful after ERegistration has run.
            if (txtWidth.Text.Trim() != "")
            {
                ERegistration();
                dynamicVehicles();
                if (flagE == false)
                {
                    fsEscort.Visible = true;
                }
                else
                {
                    fsEscort.Visible = false;
                }
            }
             
            // RegisterPostBackControl makes txtJDate cause a full page postback rather than a
            // partial one; GetCurrent needs a ScriptManager on the page or master.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(txtJDate);
            // Multipart encoding is what lets FileUpload controls, including the fuHorse controls
            // created in code, send their file contents with the form.
            this.Page.Form.Attributes.Add("enctype", "multipart/form-data");
            // Lists, captcha and prefilled owner details are set only on the first request; on
            // postbacks the dropdowns keep their items through view state, apart from those
            // rebuilt above.
            if (!Page.IsPostBack)
            {
                dynamicCargoTypes();
                dynamicLoad();
                dynamicLoadC();
                // The cargo name list starts with only its placeholder;
                // ddlDCargo_SelectedIndexChanged fills it once a load type is chosen.
                ddlCName.Items.Clear();
                ddlCName.Items.Add(new ListItem("Select Cargo Name", ""));
                this.Page.DataBind();
                FillCapctha();
                this.Master.lbl_User = Session["Contact"].ToString();
                Vehicle v = new Vehicle();
                // This lookup sits outside the try below, so an exception from it is not
                // swallowed; a null rd, by contrast, fails inside the try and leaves the rest of
                // the prefill and labels at their markup defaults.
                Registration rd = empUser.GetRegDetails(long.Parse(Session["TID"].ToString()));
                try
                {
                    // The session value is unboxed straight to long, so TID must have been stored
                    // as a boxed long; any other stored type makes the cast throw into the empty
                    // catch below.
                    Registration r = empUser.GetLanguage((long)Session["TID"]);
                    if (r != null)
                    {
                        lang = r.Veh_Reg_No;
                    }
                    Language_Permit lp = new Language_Permit();
                    // The owner name falls back to the contact person when the transporter name is
                    // empty.
                    if (!string.IsNullOrEmpty(rd.Transporter_Name))
                    {
                        txtOApp.Text = rd.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = rd.Contact_Person;
                    }
                    txtOSt.Text = rd.Address1;
                    txtOCity.Text = rd.City;
                    txtOZip.Text = rd.Pobox;
                    txtOCou.Text = rd.Country;
                    txtOTel.Text = rd.Mobile_Number;
                    txtOEmail.Text = rd.Email_ID;
                    // Only the stored value "swahili" switches the labels; the link for the
                    // language already in use is hidden, leaving the link to the other one.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        // When ValidatePermit returns false or GetPermitDetails returns null,
                        // every label keeps its markup text.
                        if (lp.ValidatePermit())
                        {
                            Language_Permit p = lp.GetPermitDetails();
                            if (p != null)
                            {
                                lblAP.Text = p.Add_Application;
                                lblVC.Text = p.V_Cargo_Details;
                                lblCargo.Text = p.Type_Vehicle;
                                lblTCN.Text = p.Type_CNames;
                                lblCD.Text = p.Cargo_Details;
                                lblACF.Text = p.Axle_Config;
                                lblTW.Text = p.Total_Weight;
                                lblED.Text = p.App_Date_Time;
                                lblJD.Text = p.Journey_Date;
                                lblDH.Text = p.Height;
                                lblDW.Text = p.Width;
                                lblDL.Text = p.Length;
                                lblNumP.Text = p.No_Police;
                                lblNumV.Text = p.No_Vehicle;
                                lblEBC.Text = p.Captcha;
                                lblRoute.Text = p.Route;
                                lblF.Text = p.From;
                                lblT.Text = p.To;
                                lblV.Text = p.Via;
                                lblEV.Text = p.Escort;
                                lblAttach.Text = p.Attach;
                                lblHire.Text = p.Add3;
                                lblCID.Text = p.Cargo_Image;
                                lblWTT.Text = p.Belnolio;
                                
                                lblCLP.Text = p.Police;
                                lblCLT.Text = p.Tanesco;
                                lblAdvg.Text = p.Advg;
                                btnSubmit.Text = p.Submit;
                                btnCancel.Text = p.Cancel;
                                lblLease.Text = p.VLease;
                                lblAPD.Text = p.APDetails;
                                lblNApp.Text = p.NApplicant;
                                lblHApp.Text = p.NHauler;
                                lblSt.Text = p.Street;
                                // Owner and hauler labels share one translated text each, so
                                // p.Street fills both lblSt and lblHSt, and likewise for city,
                                // zip, country, telephone, fax and email.
                                lblHSt.Text = p.Street;
                                lblCity.Text = p.City;
                                lblHCity.Text = p.City;
                                lblZip.Text = p.Zip;
                                lblHZip.Text = p.Zip;
                                lblCou.Text = p.Country;
                                lblHCou.Text = p.Country;
                                lblTel.Text = p.Telephone;
                                lblHTel.Text = p.Telephone;
                                lblFax.Text = p.Fax;
                                lblHFax.Text = p.Fax;
                                lblEmail.Text = p.Email;
                                lblHEmail.Text = p.Email;
                                lblJou.Text = p.Journey;
                                lblTInfo.Text = p.TInfo;
                                lblULaden.Text = p.ULaden;
                                lblLoad.Text = p.Load;
                                lblLaden.Text = p.Laden;
                                lblMass.Text = p.Mass;
                                lblORear.Text = p.ORear;
                                lblOFront.Text = p.OFront;
                                lblOLeft.Text = p.OLeft;
                                lblORight.Text = p.ORight;
                                lblDraw.Text = p.ODrawbar;
                                lblVConfig.Text = p.VConfig;
                                lblVRD.Text = p.VRDetails;
                                lblAInfo.Text = p.AInfo;
                                lblANo.Text = p.Axleno;
                                lblASpace.Text = p.AxleSpace;
                                lblRAL.Text = p.RAxleLoad;
                                lblAAL.Text = p.AAxleLoad;
                                lblLInfo.Text = p.LoadInfo;
                                lblLType.Text = p.LoadType;
                                lblLCat.Text = p.LoadCat;
                                lblTP.Text = p.Phone1;
                                lblUD.Text = p.UDocument;
                                lblCReg.Text = p.VRDet;
                                lblMD.Text = p.Add5;
                            }
                        }
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }
                }
                catch
                {
                }

            }
        }
        /// <summary>
        /// Rebuilds the load-type list with an empty-valued placeholder first, so an unchosen list
        /// has value "", which dynamicCargoNames maps to 0 and which btnSubmit_Click cannot parse
        /// into CargoLoadNo. Item values are the SNO numbers.
        /// </summary>
        public void dynamicLoad()
        {
            ddlDCargo.Items.Clear();
            ddlDCargo.Items.Add(new ListItem("Select Load Type", ""));
            List<Load> per = ld.GetLoads();
            if (per != null)
            {
                foreach (Load c in per)
                {
                    ddlDCargo.Items.Add(new ListItem(c.Load_Name, Convert.ToString(c.SNO)));
                }
            }
        }
        /// <summary>
        /// Same pattern for load categories: the selected text decides, in
        /// ddlLoad_SelectedIndexChanged, whether the indivisible-load cells show, and the value
        /// becomes LoadNo on submit.
        /// </summary>
        public void dynamicLoadC()
        {
            ddlLoad.Items.Clear();
            ddlLoad.Items.Add(new ListItem("Select Load Category", ""));
            List<LoadC> per = ldc.GetLoadCs();
            if (per != null)
            {
                foreach (LoadC c in per)
                {
                    ddlLoad.Items.Add(new ListItem(c.LoadC_Name, Convert.ToString(c.SNO)));
                }
            }
        }
        /// <summary>
        /// Registers a form submit script that refuses every submit after the first, and makes the
        /// given button skip its own disabling when client validation fails, so a form with errors
        /// can still be corrected and sent. Otherwise the button shows the wait text and disables
        /// itself before posting back. The doubled braces are literal braces in the format string;
        /// {0} is the postback call and {1} the wait text.
        /// </summary>
        public void AvoidMultipleSubmit(Button button, string text = "wait...")
        {
            this.Page.ClientScript.RegisterOnSubmitStatement(
            this.GetType(),
            "ServerForm",
            "if(this.submitted) return false; this.submitted = true;");

            button.Attributes.Add(
            "onclick",
            string.Format(
            "if(typeof(Page_ClientValidate)=='function' && !Page_ClientValidate()){{return true;}}this.value='{1}';this.disabled=true;{0}",
            Page.ClientScript.GetPostBackEventReference(button, string.Empty), text));
        }
        /// <summary>
        /// Nothing is saved unless every validator on the page passed, including the captcha and
        /// file-size checks. Any exception inside, from parsing the many text fields or from the
        /// business calls, lands in the outer catch, which shows a generic alert and leaves the
        /// user on the page.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    NewPermit np = new NewPermit();
                    ApplicationStatus applicationStatus = new ApplicationStatus();
                    OverloadGVM ogvm = new OverloadGVM();
                    OverloadAxel oaxel = new OverloadAxel();
                    AxelDetails ad = new AxelDetails();
                    WeightTicketAxel wta = new WeightTicketAxel();
                    WeightTicketGVM wgvm = new WeightTicketGVM();
                    Vehicle v = new Vehicle();
                    Tanesco_Height th = new Tanesco_Height();
                    P_Vehicle pv = new P_Vehicle();
                    VehicleRegistration vr = new VehicleRegistration();
                    EVRegistration evr = new EVRegistration();
                    PermitAmount pa = new PermitAmount();
                    Surcharge s = new Surcharge();
                    PermitDays pd = new PermitDays();
                    EText et = new EText();
                    SText st = new SText();
                    S_SMTP smtp = new S_SMTP();
                    TRI_Info tri = new TRI_Info();
                    UserDetails ud = new UserDetails();
                    SText str = new SText();
                    S_SMS objsms = new S_SMS();
                    HorseRegistration horse = new HorseRegistration();
                    Boolean hauler = true;
                    long Weight = 0;
                    Random rm = new Random();
                    int Randomapin = rm.Next(100000, 999999);
                    long Actual_Weight = 0;
                    long Allowed_Weight = 0;
                    long overload_Weight = 0;
                    long axle_Overload = 0;
                    decimal surcharge_value = 0;
                    float VHeight = 0;
                    decimal WidthA = decimal.Parse(txtWidth.Text);
                    float HeightA = float.Parse(txtHeight.Text);
                    long pa_max_no = 0;
                    try
                    {
                        // The next application number is the last inserted ID plus one, or 1 when
                        // the lookup throws, with 1000 then added: a last ID of 41 gives 42, pan
                        // 1042 and the number EFP1042, which also prefixes every stored file name.
                        pa_max_no = np.GetLastInsertedId() + 1;
                    }
                    catch
                    {
                        pa_max_no = 1;
                    }
                    long pan = 1000 + pa_max_no;
                    // GetSurchargeRate must return a record; reading Surcharge_Rate from null
                    // throws and ends the submission in the outer catch.
                    WeightTicketAxel wt = wta.GetSurchargeRate();
                    string appno = "EFP" + pan;
                    decimal surchargerate = wt.Surcharge_Rate;
                    np.Permit_Application_No = "EFP" + pan;
                    wgvm.Permit_Application_No = "EFP" + pan;
                    // Each configuration lookup below is optional: when it finds nothing, the
                    // matching wgvm field keeps its default and VHeight stays 0, which makes any
                    // positive height count as above the threshold.
                    Tanesco_Height t = th.GetVHeight();
                    if (t != null)
                    {
                        VHeight = (float)t.Height;
                    }
                    PermitDays p = pd.GetVDays();
                    if (p != null)
                    {
                        wgvm.PDays = p.SNO;
                    }
                    PermitAmount am = pa.GetVFee();
                    if (am != null)
                    {
                        wgvm.PFee = am.Permit_Fee_SNO;
                    }
                    Surcharge sv = s.getSurcharge();
                    if (sv != null)
                    {
                        wgvm.PSurcharge = sv.Sno;
                    }
                    EText et11 = et.getEText();
                    if (et11 != null)
                    {
                        wgvm.EText = et11.SNO;
                    }
                    SText st11 = st.getSText();
                    if (st11 != null)
                    {
                        wgvm.SText = st11.SNO;
                    }
                    S_SMTP sm11 = smtp.getSMTPText();
                    if (sm11 != null)
                    {
                        wgvm.SMTP = sm11.SNO;
                    }
                    if (!string.IsNullOrEmpty(txtJDate.Text))
                    {
                        np.Application_Date = Convert.ToDateTime(txtJDate.Text);
                    }
                    // An "others" cargo name needs free-text details; hauler here only records
                    // that rule, and the decision chain near the end shows lblCDetails instead of
                    // saving when it is false.
                    if (ddlCName.SelectedItem.Text.ToLower() == "others" && string.IsNullOrEmpty(txtCDetails.Text.Trim()))
                    {
                    hauler = false;
                    }
                    np.Cargo_Type = ddlCargo.SelectedValue;
                    np.Cargo_Name = long.Parse(ddlCName.SelectedValue);
                    np.Cargo_Details = txtCDetails.Text;
                    wgvm.Cargo_Details = txtCDetails.Text;
                    np.Trailer_No = "255" + txtTP.Text.Trim();
                    np.Axel_Configuration = ddlAC.SelectedItem.Text;
                    wgvm.Axel_Configuration = ddlAC.SelectedItem.Text;
                    string Prime = ddlAC.SelectedItem.Text;
                    // Splits the configuration text into axle parts by turning both '-' and '+'
                    // into '.': "1-2+2" becomes "1.2.2" and then {"1","2","2"}. Each part must
                    // parse as a long later, and the number of parts decides how many txtWeight
                    // boxes are read, so it must not exceed the No_Axels rows dynamicTextboxes123
                    // built.
                    string ax = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.');
                    string[] axelarr = ax.Split('.');
                    for (int i = 0; i < axelarr.Length; i++)
                    {
                        // Indexes run from 0, matching the IDs dynamicTextboxes123 gives the
                        // boxes; a missing box or one that is empty or non-numeric throws.
                        Weight = Weight + long.Parse(((TextBox)phPermit1.FindControl("txtWeight" + i.ToString())).Text);
                    }
                    long Type_No = long.Parse(ddlCargo.SelectedValue);
                    long ax_sno = 0;
                    // AxelCount_UP supplies the allowed gross weight and the Gvm_Cal_Sno key used
                    // for the per-axle lookups; when it returns null both stay 0, so the whole
                    // summed weight counts as overload.
                    AxelDetails a = ad.AxelCount_UP(Type_No, ddlAC.SelectedItem.Text);
                    if (a != null)
                    {
                        Allowed_Weight = a.Total_GVM;
                        wgvm.GVM_Allowed_Weight = Allowed_Weight;
                        ax_sno = a.Gvm_Cal_Sno;
                    }
                    wgvm.GVM_Actual_Weight = Weight;
                    // A positive difference is the gross overload: 52000 summed against 48000
                    // allowed gives 4000, whose charge band GVMODWeight looks up; that band's
                    // Charge_Amount also feeds the combined surcharge written near the end.
                    overload_Weight = Weight - Allowed_Weight;
                    if (overload_Weight > 0)
                    {
                        OverloadGVM o = ogvm.GVMODWeight(overload_Weight);
                        wgvm.Overload_GVM_Weight = overload_Weight;
                        if (o != null)
                        {
                            wgvm.GVM_Surcharge_Amount = o.Over_Gvm_Charg_Sno;
                            wgvm.Overload_GVM_Fee = o.Charge_Amount;
                            surcharge_value = o.Charge_Amount;
                        }
                        else
                        {
                            wgvm.Overload_GVM_Fee = 0;
                        }
                    }
                    else
                    {
                        wgvm.Overload_GVM_Weight = 0;
                            wgvm.Overload_GVM_Fee = 0;
                            wgvm.GVM_Surcharge_Amount = 0;
                    }
                    // txtWT must still parse as a long even though Total_Weight is assigned again
                    // a few lines below with the summed axle weights, which is the value kept.
                    np.Total_Weight = long.Parse(txtWT.Text.Trim());
                    np.Total_Height = decimal.Parse(txtHeight.Text.Trim());
                    np.Total_Length = decimal.Parse(txtLength.Text.Trim());
                    np.Total_Width = decimal.Parse(txtWidth.Text.Trim());
                    np.Total_Weight = Weight;
                    // Parsed as a long here, so a mass with a fraction makes the submission fail;
                    // it is parsed again as a decimal further down for the mass document rule.
                    np.Mass_Weight = long.Parse(txtMass.Text);
                    np.Route_From = txtFrom.Text;
                    wgvm.Route_From = txtFrom.Text;
                    np.Route_To = txtTo.Text;
                    wgvm.Route_To = txtTo.Text;
                    np.Route_Via = txtVia.Text;
                    wgvm.Route_Via = txtVia.Text;
                    wgvm.Transporter_Name = Session["Contact"].ToString();
                    wgvm.Driver = "Driver";
                    np.Status = "Process";

                    #region uploading the Images & Updating the DB'S
                    // Every optional upload follows one rule: only when a file is present and
                    // HasAllowedExtension accepts it is it saved as appno_originalname in its
                    // subfolder of f_Path, with name and content type recorded on np; a file with
                    // another extension is skipped without a message. These saves come before the
                    // duplicate and overload checks, so the files are written even when the
                    // application is then not added.
                    if (fuHire.HasFile && HasAllowedExtension(fuHire.FileName))  
                    {
                        string filename = Path.GetFileName(fuHire.FileName);
                        fuHire.SaveAs(f_Path + "/Hire/" + appno + "_" + filename);
                        np.Hire_CT = fuHire.PostedFile.ContentType;
                        np.Hire_FileName = appno + "_" + filename;
                    }

                    if (fuImages.HasFile && HasAllowedExtension(fuImages.FileName))
                    {
                        string filename1 = Path.GetFileName(fuImages.FileName);
                        fuImages.SaveAs(f_Path + "/Drawings/" + appno + "_" + filename1);
                        np.Cargo_Drawings = appno + "_" + filename1;
                        np.Drawings_CT = fuImages.PostedFile.ContentType;
                    }
                    // The height document is kept only when the laden height is above the
                    // configured threshold; with no threshold record t is null and VHeight is 0.
                    if (HeightA > VHeight)
                    {
                        
                        if (t != null)
                        {
                            wgvm.TANESCO = t.SNO;
                        }
                        if (fuTanesco.HasFile && HasAllowedExtension(fuTanesco.FileName))
                        {
                            string filename2 = Path.GetFileName(fuTanesco.FileName);
                            fuTanesco.SaveAs(f_Path + "/Tanesco/" + appno + "_" + filename2);
                            np.Tanesco_Required = appno + "_" + filename2;
                            np.Tanesco_CT = fuTanesco.PostedFile.ContentType;
                        }
                    }
                    if (fuTan.HasFile && HasAllowedExtension(fuTan.FileName))
                    {
                        string filename6 = Path.GetFileName(fuTan.FileName);
                        fuTan.SaveAs(f_Path + "/Weight/" + appno + "_" + filename6);
                        np.Weight_Ticket = appno + "_" + filename6;
                        np.Weight_CT = fuTan.PostedFile.ContentType;
                    }
                    if (fuIND.HasFile && HasAllowedExtension(fuIND.FileName))
                    {
                        string filename7 = Path.GetFileName(fuIND.FileName);
                        fuIND.SaveAs(f_Path + "/Indivisible/" + appno + "_" + filename7);
                        np.Indivi_FileName = appno + "_" + filename7;
                        np.Indivi_CT = fuIND.PostedFile.ContentType;
                    }
                    np.Torre_Regno = txtCReg.Text.Trim();
                    CategoryDetails CategoryDetails = new CategoryDetails();
                    // The width category decides which extra documents apply and how many escort
                    // rows exist; a null category means none apply. np.No_Of_Escor_Veh receives
                    // the category's Dim_Cat_Sno, while the escort loops further down use
                    // cd.No_Of_Escor_Veh.
                    CategoryDetails cd = CategoryDetails.CheckCategoryDetails(WidthA);
                    if (cd != null)
                    {
                        np.No_Of_Escor_Veh = cd.Dim_Cat_Sno;
                        // The police and vehicle counts are parsed only when a police letter is
                        // actually saved, so their boxes may stay empty otherwise.
                        if (cd.Letter_Trafic_Police == "yes")
                        {
                            if (fuPolice.HasFile && HasAllowedExtension(fuPolice.FileName))
                            {
                                string filename3 = Path.GetFileName(fuPolice.FileName);
                                fuPolice.SaveAs(f_Path + "/Police/" + appno + "_" + filename3);
                                np.Letter_Trafic_Police = appno + "_" + filename3;
                                np.Police_CT = fuPolice.PostedFile.ContentType;
                                np.No_Polices = long.Parse(txtNOP.Text);
                                np.No_Vehicles = long.Parse(txtNOV.Text);
                            }
                        }
                        if (cd.Advertisement == "yes")
                        {
                            
                            if (fuAdvg.HasFile && HasAllowedExtension(fuAdvg.FileName))
                            {
                                string filename5 = Path.GetFileName(fuAdvg.FileName);
                                fuAdvg.SaveAs(f_Path + "/Advg/" + appno + "_" + filename5);
                                np.Advertisement = appno + "_" + filename5;
                                np.Advg_CT = fuAdvg.PostedFile.ContentType;
                            }
                        }
                    }
                    np.Transporter_ID = (long)Session["TID"];

                    np.AuditBy = (long)Session["TID"];
                    decimal m = decimal.Parse(txtMass.Text);
                    // The mass rule takes the decimal mass; only "yes" in Doc1_Required makes the
                    // mass document count.
                    MassWeight mas = mw.CheckMassWeight(m);
                    if (mas != null)
                    {
                        if (mas.Doc1_Required == "yes")
                        { 
                        if (fuMass.HasFile && HasAllowedExtension(fuMass.FileName))
                        {
                            string filename4 = Path.GetFileName(fuMass.FileName);
                            fuMass.SaveAs(f_Path + "/Mass/" + appno + "_" + filename4);
                            np.Mas_FileName = appno + "_" + filename4;
                            np.Mas_CT = fuMass.PostedFile.ContentType;
                        }
                        }
                    }
                    // Value "2" is the choice that shows the hauler fields (see
                    // ddlVeh_SelectedIndexChanged); for any other value the hauler fields are
                    // stored as empty strings rather than left unset.
                    if (ddlVeh.SelectedValue == "2")
                    {
                        np.Hauler_Name = txtHApp.Text;
                        np.Hauler_City = txtHCity.Text;
                        np.Hauler_Street = txtHSt.Text;
                        np.Hauler_Country = txtHCou.Text;
                        np.Hauler_Zip = txtHZip.Text;
                        np.Hauler_Email = txtHEmail.Text;
                        np.Hauler_Fax = txtHFax.Text;
                        np.Hauler_Telephone = txtHTel.Text;
                    }
                    else
                    {
                        np.Hauler_Name = string.Empty;
                        np.Hauler_City = string.Empty;
                        np.Hauler_Street = string.Empty;
                        np.Hauler_Country = string.Empty;
                        np.Hauler_Zip = string.Empty;
                        np.Hauler_Email = string.Empty;
                        np.Hauler_Fax = string.Empty;
                        np.Hauler_Telephone = string.Empty;
                    }
                    // txtTo1 is filled by txtDate_TextChanged; both dates are parsed with the
                    // server's current culture, the same culture that formatted txtTo1.
                    np.Date_Transport = DateTime.Parse(txtJDate.Text);
                    np.To_Transport = DateTime.Parse(txtTo1.Text);
                    np.CargoLoad = ddlDCargo.SelectedItem.Text;
                    np.CargoLoadNo = long.Parse(ddlDCargo.SelectedValue);
                    np.LoadCat = ddlLoad.SelectedItem.Text;
                    np.LoadNo = long.Parse(ddlLoad.SelectedValue);
                    np.OwnHire = ddlVeh.SelectedValue;
                    #endregion

                    #region validating axels duplication
                    Boolean st_value = true;
                    Boolean st_value1 = true;
                    string axelno = "";
                    string axelno1 = "";
                    int cnt = 0;
                    // cnt is the number of registrations the vehicle type needs, and the nested
                    // loops compare every txtVR box with every other: with cnt 3 and texts A, B,
                    // A, the pair 1 and 3 matches and st_value becomes false. Here RegCount's
                    // result is used without a null check, so a null ends in the outer catch.
                    P_Vehicle cat = pv.RegCount(long.Parse(ddlCargo.SelectedValue));
                    cnt = cat.NO_Registrations;
                    for (int i = 1; i < cnt + 1; i++)
                    {
                        axelno = ((TextBox)phAxel.FindControl("txtVR" + i.ToString())).Text;
                        for (int j = 1; j < cnt + 1; j++)
                        {
                            if (i != j)
                            {
                                if (axelno == ((TextBox)phAxel.FindControl("txtVR" + j.ToString())).Text)
                                {
                                    st_value = false;
                                    break;
                                }
                            }
                        }
                        if (st_value == false)
                            break;
                    }
                    // Escort checks run only when the vehicle registrations are distinct: first
                    // each vehicle registration against each escort registration, then the escorts
                    // against each other; st_value1 stops the loops at the first match.
                    if (st_value == true)
                    {
                        if (cd != null)
                        {
                            if (cd.No_Of_Escor_Veh > 0)
                            {
                                for (int i = 1; i < cnt + 1; i++)
                                {
                                    axelno = ((TextBox)phAxel.FindControl("txtVR" + i.ToString())).Text;
                                    for (int j = 1; j < cd.No_Of_Escor_Veh + 1; j++)
                                    {
                                        // phAxel is a PlaceHolder, which is not a naming
                                        // container, so its FindControl searches the enclosing
                                        // naming container; that is how txtEVR boxes added to
                                        // phEscort by ERegistration are found here, provided both
                                        // placeholders share that container.
                                        if (axelno == ((TextBox)phAxel.FindControl("txtEVR" + j.ToString())).Text)
                                        {
                                            st_value1 = false;
                                            break;
                                        }
                                    }
                                    if (st_value1 == false)
                                        break;
                                }
                                for (int j = 1; j < cd.No_Of_Escor_Veh + 1; j++)
                                {
                                    if (st_value1 == false)
                                        break;
                                    axelno1 = ((TextBox)phAxel.FindControl("txtEVR" + j.ToString())).Text;
                                    for (int i = 1; i < cd.No_Of_Escor_Veh + 1; i++)
                                    {
                                        if (j != i)
                                        {
                                            if (axelno1 == ((TextBox)phAxel.FindControl("txtEVR" + i.ToString())).Text)
                                            {
                                                st_value1 = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (st_value1 == false)
                                        break;
                                }

                            }

                        }
                    }

                    #endregion
                    string Laxle = "";
                    // Builds a comma list of the Gvm_Cal_Sno keys for the configuration's axles
                    // and splits it, so awarr[i] pairs by position with axelarr[i]. If the list is
                    // empty, awarr is {""} and the first Parse throws; if it is shorter than the
                    // parts, indexing past it throws; both end in the outer catch.
                    List<AxelDetails> ret = ad.AxelWeight_SNo_List(ax_sno);
                    foreach (AxelDetails email in ret)
                    {
                        if (string.IsNullOrEmpty(Laxle))
                        {
                            Laxle = email.Gvm_Cal_Sno.ToString();
                        }
                        else
                        {
                            Laxle = Laxle + "," + email.Gvm_Cal_Sno.ToString();
                        }
                    }
                    string[] awarr = Laxle.Split(',');

                    Boolean sp_ax = true;
                    // Stops at the first axle whose typed weight is above its allowed weight: 9000
                    // typed against 8000 allowed leaves 1000 and sets sp_ax false. An axle for
                    // which no rule is found is treated as within limits.
                    for (int i = 0; i < axelarr.Length; i++)
                    {

                        Actual_Weight = long.Parse(((TextBox)phPermit1.FindControl("txtWeight" + i.ToString())).Text);
                        AxelDetails axls = ad.AxelWeight_Auto_SNO(Prime, long.Parse(axelarr[i].ToString()), ax_sno, long.Parse(awarr[i].ToString()));
                        if (axls != null)
                        {
                            Allowed_Weight = axls.Axel_Allowed_Weight;
                            axle_Overload = Actual_Weight - Allowed_Weight;
                            if ((axle_Overload) > 0)
                            {
                                
                                sp_ax = false;
                                break;
                                
                            }
                        }
                    }
                        // Outcomes are tried in order and only the last one saves: any overload,
                        // gross or per axle, without both the drawings upload and the weight
                        // ticket upload shows the missing-file labels; then duplicate
                        // registrations raise an alert; then missing details for an "others" cargo
                        // show lblCDetails; otherwise the application is added.
                        if ((overload_Weight > 0 || sp_ax == false) && (!fuImages.HasFile || !fuTan.HasFile))
                        {
                            if (!fuImages.HasFile)
                            {
                                lblfuImages.Visible = true;
                                fuImages.Focus();
                            }
                            else
                            {
                                lblfuImages.Visible = false;
                            }
                            if (!fuTan.HasFile)
                            {
                                lblfuTan.Visible = true;
                                fuTan.Focus();
                            }
                            else
                            {
                                lblfuTan.Visible = false;
                            }
                        }
                            
                        else if (st_value == false || st_value1 == false)
                        {
                            Alert1(this.Page, "Duplicate registration numbers are not allowed");
                        }
                        else if ( hauler==false)
                        {
                            lblCDetails.Visible = true;
                            txtCDetails.Focus();
                        }
                        else
                        {
                        // AddPermit writes the main record; the rows that follow are tied to it by
                        // the EFP number, except the status row, which uses the ID read back after
                        // the weight ticket is added.
                        pano = np.AddPermit(np);
                        #region adding height,length.....
                        Weight = 0;
                        Weight = 0;
                        Weight = 0;
                        // Nine dimension rows follow through the one ti object: length, height,
                        // width and mass with unladen, load and laden texts, then five overhang
                        // and side rows that carry only a laden value, their unladen and load set
                        // to empty strings.
                        ti.Application_No = appno;
                        ti.Type = "Length";
                        ti.Unladen = txtLength2.Text;
                        ti.Load = txtLength1.Text;
                        ti.Laden = txtLength.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Height";
                        ti.Unladen = txtHeight2.Text;
                        ti.Load = txtHeight1.Text;
                        ti.Laden = txtHeight.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Width";
                        ti.Unladen = txtWidth2.Text;
                        ti.Load = txtWidth1.Text;
                        ti.Laden = txtWidth.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Mass";
                        ti.Unladen = txtMass2.Text;
                        ti.Load = txtMass1.Text;
                        ti.Laden = txtMass.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Over Rang Real";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtHang.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Over Hand Front";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtHand.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Overhang Front";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtFront.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Right";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtORight.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);
                        ti.Type = "Left";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtOLeft.Text;
                        ti.AuditBy = (long)Session["TID"];
                        ti.AddVehicle(ti);

                        #endregion

                        #region add Vehicle Registration Numbers
                        // One registration row per i from 1 to cnt, reading txtVR and txtCR by the
                        // IDs dynamicRegistration created. The card for each is optional at this
                        // point and is saved with i in its name, such as EFP1042_2_card.pdf for
                        // the second, which keeps two cards with the same original name from
                        // sharing a path.
                        for (int i = 1; i < cnt + 1; i++)
                        {
                            vr.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                            vr.Permit_App_No = "EFP" + pan;
                            vr.Registration_No = ((TextBox)phAxel.FindControl("txtVR" + i.ToString())).Text;
                            vr.Certificate_No = ((TextBox)phAxel.FindControl("txtCR" + i.ToString())).Text;
                            vr.AddVehicleRegistration(vr);
                            if (((FileUpload)phHorse.FindControl("fuHorse" + i.ToString())).HasFile && HasAllowedExtension(((FileUpload)phHorse.FindControl("fuHorse" + i.ToString())).FileName))
                            {
                                horse.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                                horse.Permit_App_No = "EFP" + pan;
                                string filename1 = Path.GetFileName(((FileUpload)phHorse.FindControl("fuHorse" + i.ToString())).FileName);
                                ((FileUpload)phHorse.FindControl("fuHorse" + i.ToString())).SaveAs(f_Path + "/Horse/" + appno + "_" + i + "_" + filename1);
                                horse.Horse_CT = ((FileUpload)phHorse.FindControl("fuHorse" + i.ToString())).PostedFile.ContentType;
                                horse.Horse_FileName = appno + "_" + i+ "_" + filename1;
                                horse.AddHorseRegistration(horse);
                            }
                        }
                        #endregion

                        #region add Escort Vehicle Registration Numbers
                        // Escort rows use the same count as the checks above; each type comes from
                        // ddlEType in phEscort and each registration from txtEVR, found through
                        // phAxel in the same way as in the duplicate check.
                        if (cd != null)
                        {
                            if (cd.No_Of_Escor_Veh > 0)
                            {
                                for (int i = 1; i < cd.No_Of_Escor_Veh + 1; i++)
                                {
                                    evr.Vehicle_SNO = long.Parse(((DropDownList)phEscort.FindControl("ddlEType" + i.ToString())).SelectedValue);
                                    evr.Permit_App_No = "EFP" + pan;
                                    evr.Registration_No = ((TextBox)phAxel.FindControl("txtEVR" + i.ToString())).Text;
                                    evr.AddEVehicleRegistration(evr);
                                }

                            }

                        }
                        #endregion

                        #region Weight Added
                        long Weight_Ticket_SNo = 0;


                        // The gross weight ticket is written first because its returned key is
                        // stamped on every per-axle row and on the combined surcharge row.
                        Weight_Ticket_SNo = wgvm.AddWeightGVM(wgvm);

                        #region Adding status
                        // The application ID for the status row is read back as the last inserted
                        // ID rather than taken from pano.
                        long An = np.GetLastInsertedId();
                        decimal sur_val = 0;
                        // Writes one row per axle part in the same order as axelarr, recomputing
                        // each axle's allowed weight and overload just as the earlier check did,
                        // and reading the spacing from txtSpace with the same index.
                        for (int i = 0; i < axelarr.Length; i++)
                        {
                            wta.Weight_Ticket_SNo = Weight_Ticket_SNo;
                            wta.Axel_No = axelarr[i].ToString();
                            Weight = long.Parse(((TextBox)phPermit1.FindControl("txtWeight" + i.ToString())).Text);
                            wta.Axel_Actual_Weight = Weight;
                            wta.Axle_Space = ((TextBox)phPermit1.FindControl("txtSpace" + i.ToString())).Text;
                            AxelDetails axl = ad.AxelWeight_Auto_SNO(Prime, long.Parse(axelarr[i].ToString()), ax_sno, long.Parse(awarr[i].ToString()));
                            if (axl != null)
                            {
                                Allowed_Weight = axl.Axel_Allowed_Weight;
                                wta.Axel_Allowed_Weight = Allowed_Weight;
                                overload_Weight = Weight - Allowed_Weight;
                                if ((overload_Weight) > 0)
                                {

                                    wta.Overload_Weight = overload_Weight;
                                    // For an overloaded axle the band from AxelODWeight gives
                                    // defaults, Over_Charg_Sno and Charge_Amount, which the group
                                    // value for axl.GSno 1 to 4 replaces. sur_val adds
                                    // Charge_Amount and then, for a matched group, takes it back
                                    // off and adds the group value, so the net is the group value:
                                    // with Charge_Amount 100, GSno 2 and Group2 150, both the fee
                                    // and the amount added are 150.
                                    OverloadAxel OD = oaxel.AxelODWeight(wta.Overload_Weight);
                                    if (OD != null)
                                    {
                                        wta.Adjusted_Weight = OD.Over_Charg_Sno;
                                        if (axl.GSno == 1 && axl.GSno!=null)
                                        {
                                            wta.Adjusted_Weight = (long)OD.Group1.Value;
                                        }
                                        if (axl.GSno == 2 && axl.GSno != null)
                                        {
                                            wta.Adjusted_Weight = (long)OD.Group2.Value;
                                        }
                                        if (axl.GSno == 3 && axl.GSno != null)
                                        {
                                            wta.Adjusted_Weight = (long)OD.Group3.Value;
                                        }
                                        if (axl.GSno == 4 && axl.GSno != null)
                                        {
                                            wta.Adjusted_Weight = (long)OD.Group4.Value;
                                        }

                                        wta.Fees = (decimal)OD.Charge_Amount;
                                        sur_val = sur_val + (decimal)OD.Charge_Amount;

                                        if (axl.GSno == 1 && axl.GSno != null)
                                        {
                                            wta.Fees = OD.Group1.Value;
                                            sur_val = sur_val - (decimal)OD.Charge_Amount + OD.Group1.Value;
                                        }
                                        if (axl.GSno == 2 && axl.GSno != null)
                                        {
                                            wta.Fees = OD.Group2.Value;
                                            sur_val = sur_val - (decimal)OD.Charge_Amount + OD.Group2.Value;
                                        }
                                        if (axl.GSno == 3 && axl.GSno != null)
                                        {
                                            wta.Fees = OD.Group3.Value;
                                            sur_val = sur_val - (decimal)OD.Charge_Amount + OD.Group3.Value;
                                        }
                                        if (axl.GSno == 4 && axl.GSno != null)
                                        {
                                            wta.Fees = OD.Group4.Value;
                                            sur_val = sur_val - (decimal)OD.Charge_Amount + OD.Group4.Value;
                                        }
                                    }
                                    else
                                    {
                                        wta.Fees = 0;
                                        wta.Surcharge_Rate = 0;
                                        wta.Axel_Surcharge_Amount = 0;
                                    }

                                }
                                else
                                {
                                    wta.Overload_Weight = 0;
                                    wta.Fees = 0;
                                    wta.Surcharge_Rate = 0;
                                    wta.Axel_Surcharge_Amount = 0;

                                }
                            }
                            wta.AddWeightAxel(wta);
                        }
                        wta.Weight_Ticket_SNo = Weight_Ticket_SNo;
                        wta.Surcharge = sur_val;
                        // The combined row adds the gross overload fee from earlier to the
                        // per-axle total: a gross fee of 200 and axle fees of 150 give 350, stored
                        // with type "gvmaxel"; with no gross overload surcharge_value stays 0.
                        wta.Axel_GVM_Surcharge = surcharge_value + sur_val;
                        wta.Surcharge_Type = "gvmaxel";
                        wta.AxelSurcharge(wta);
                        #region Add status
                        // Each new application starts with status ID 1 and code "ALC", marked as
                        // coming from the applicant and forwarded; the same code selects the
                        // recipients of the first SMS below.
                        applicationStatus.Application_No = An;
                        applicationStatus.Status_ID = 1;
                        applicationStatus.Status = "ALC";
                        applicationStatus.Comments_From = "Applicant";
                        applicationStatus.Comments_Forward = "yes";
                        applicationStatus.AddStatus(applicationStatus);
                        #endregion
                        #endregion
                        #endregion

                        #region add sms functionality for approver and DSE
                        // Notifications are best effort: any failure inside, including a missing
                        // DSE user record, is swallowed so the success alert still appears. Both
                        // need the SMS settings record; the first goes to each user returned for
                        // "ALC" with text "1", the second to the single "DSE" user with text "20",
                        // each prefixed with the application number.
                        try
                        {
                            S_SMS smssend = objsms.getSMSText();
                            if (smssend != null)
                            {
                                List<UserDetails> objst = ud.GetMobileList("ALC");
                                SText st1 = str.GetSMST("1");
                                if (objst != null)
                                    foreach (UserDetails ud11 in objst)
                                    {
                                        if (str.ValidateSMSText("1"))
                                        {
                                           
                                            string Username = smssend.UserName;
                                            string Password = Utility.DecodeFrom64(smssend.PWD);
                                            string From = smssend.From_Address;
                                            string messageBody = "Application No : EFP" + pan + " " + st1.E_Text;
                                            string Tonumber = ud11.Mobile_Number;
                                            // When the digits 255 appear nowhere in the stored
                                            // number they are put in front; otherwise the number
                                            // is sent as stored.
                                            if (!Tonumber.Contains("255"))
                                            {
                                                Tonumber = "255" + Tonumber;
                                            }
                                            string Servicename = smssend.Mobile_Service;
                                            SMSGateway.PushSMS(Password, Username, From, Servicename, messageBody, Tonumber);
                                        }
                                    }
                            }

                            if (smssend != null)
                            {

                                UserDetails objstd = ud.GetMobile("DSE");
                                SText st1 = str.GetSMST("20");
                                if (!string.IsNullOrEmpty(objstd.Mobile_Number))
                                {
                                    if (str.ValidateSMSText("20"))
                                    {
                                        string Username = smssend.UserName;
                                        string Password = Utility.DecodeFrom64(smssend.PWD);
                                        string From = smssend.From_Address;
                                        string messageBody = "Application No : EFP" + pan + " " + st1.E_Text;
                                        string Tonumber = objstd.Mobile_Number;
                                        if (!Tonumber.Contains("255"))
                                        {
                                            Tonumber = "255" + Tonumber;
                                        }
                                        string Servicename = smssend.Mobile_Service;
                                        SMSGateway.PushSMS(Password, Username, From, Servicename, messageBody, Tonumber);
                                    }
                                }
                            }
                        }
                        catch
                        { }
                        
                        #endregion
                       
                        // Alert also moves the browser to Dashboard.aspx once the message is
                        // closed.
                        Alert(this.Page, "Your permit application successfully submitted"); 
                   }
                }
                catch (Exception)
                {
                    Alert1(this.Page, "Unable to submit the application. Please check the entered details.");
                }
            }
        }
        /// <summary>
        /// Tests only the last extension of the name, ignoring case: "Scan.PDF" passes, while
        /// "photo.jpg.exe" and a name with no extension fail. The list matches the extensions the
        /// card-upload pattern in dynamicHorseAttachments allows.
        /// </summary>
        private static bool HasAllowedExtension(string fileName)
        {
            string ext = Path.GetExtension(Path.GetFileName(fileName));
            return new[] { ".gif", ".jpg", ".jpeg", ".pdf", ".png", ".txt" }.Contains(ext, StringComparer.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Picks six characters from the 62-character set with a cryptographic generator, taking
        /// each 32-bit random value modulo 62, and stores the string in Session["captcha"] for
        /// cvCaptcha_ServerValidate to compare with. The tick count in the image URL changes on
        /// every call, so the browser requests the image again rather than reuse a cached copy.
        /// Errors are swallowed, so a failure can leave the session value and image from an earlier
        /// call.
        /// </summary>
        private void FillCapctha()
        {
            try
            {
                //Generate random number
                string combination = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
                StringBuilder captcha = new StringBuilder();
                using (System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider())
                {
                    byte[] buffer = new byte[4];
                    for (int i = 0; i < 6; i++)
                    {
                        random.GetBytes(buffer);
                        captcha.Append(combination[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)combination.Length)]);
                    }
                }

                Session["captcha"] = captcha.ToString();

                imgCaptcha.ImageUrl = "GenerateCaptcha.aspx?" + DateTime.Now.Ticks.ToString();
            }
            catch 
            { }
        }

        /// <summary>
        /// Replaces the session code, so only the code behind the newest image can pass validation.
        /// </summary>
        protected void imgCaptcha1_Click(object sender, EventArgs e)
        {
            FillCapctha();
        }
        /// <summary>
        /// The comparison is exact and case-sensitive with no trimming: for the code "aB3xY9",
        /// typing "ab3xy9" fails and the focus returns to the captcha box.
        /// </summary>
        protected void cvCaptcha_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (Session["captcha"].ToString() != txtCaptcha.Text)
            {
                args.IsValid = false;
                txtCaptcha.Focus();
                return;
            }
            args.IsValid = true;
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shows only the document rows that the width category and current height call for: police
        /// letter and counts, the height document, the advertisement and the escort placeholder.
        /// txtHeight must already hold a number, since it is parsed without a guard. The escort
        /// rows themselves were built by Page_Load in this same request, because the new width is
        /// posted before this handler runs.
        /// </summary>
        protected void txtWidth_TextChanged(object sender, EventArgs e)
        {
            #region permit length
            decimal Width = decimal.Parse(txtWidth.Text);
            float Height = float.Parse(txtHeight.Text);
            CategoryDetails cat = new CategoryDetails();
            Tanesco_Height th = new Tanesco_Height();
            CategoryDetails cd = cat.CheckCategoryDetails(Width);
            float h1 = 0;
            Tanesco_Height t = th.GetVHeight();
            if (t != null)
            {
                h1 = (float)t.Height;
            }
            // With no category for the width, every row keeps the visibility it already had.
            if (cd != null)
            {
                if (cd.Letter_Trafic_Police == "yes")
                {
                    trPolice.Visible = true;
                    trgPolice.Visible = true;
                    trnop.Visible = true;
                    trgnop.Visible = true;
                    trnov.Visible = true;
                    trgnov.Visible = true;
                }
                else
                {
                    trPolice.Visible = false;
                    trgPolice.Visible = false;
                    trnop.Visible = false;
                    trgnop.Visible = false;
                    trnov.Visible = false;
                    trgnov.Visible = false;
                }
                // Repeats the rule from txtHeight_TextChanged, so the height rows are set again
                // after a width change.
                if (Height > h1)
                {
                    trTanesco.Visible = true;
                    trgTanesco.Visible = true;
                }
                else
                {
                    trTanesco.Visible = false;
                    trgTanesco.Visible = false;
                }
                if (cd.Advertisement == "yes")
                {
                    trAdvg.Visible = true;
                    trgAdvg.Visible = true;
                }
                else
                {
                    trAdvg.Visible = false;
                    trgAdvg.Visible = false;
                }
                if (cd.No_Of_Escor_Veh > 0)
                {
                    phEscort.Visible = true;
                }
                else
                {
                    phEscort.Visible = false;
                }

            }
            #endregion

            txtMass2.Focus();
        }
        /// <summary>
        /// Shows the mass document rows only when the rule for this decimal mass asks for one; if
        /// CheckMassWeight finds no rule the rows keep their current state. txtMass must hold a
        /// number or Parse throws.
        /// </summary>
        protected void txtMass_TextChanged(object sender, EventArgs e)
        {
            #region permit length
            decimal Mass = decimal.Parse(txtMass.Text);
            MassWeight mas = mw.CheckMassWeight(Mass);
            if (mas != null)
            {
                if (mas.Doc1_Required == "yes")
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
            #endregion

            txtHang.Focus();
        }
        /// <summary>
        /// Lists the axle configurations for the selected vehicle type, with the configuration text
        /// as both label and value; btnSubmit_Click and dynamicTextboxes_change split that text
        /// into axle parts, so its format carries meaning. ddlCargo must hold a numeric value, or
        /// Parse throws.
        /// </summary>
        public void dynamicAxels()
        {
            ddlAC.Items.Clear();
            ddlAC.Items.Add(new ListItem("Select Axle Configuration", ""));

            AxelDetails AxelDetails = new AxelDetails();
            long Type_No = long.Parse(ddlCargo.SelectedValue);
            List<AxelDetails> Axel = AxelDetails.GetTypeAxel(Type_No);
            foreach (AxelDetails c in Axel)
            {
                ddlAC.Items.Add(new ListItem(c.Axel_Configuration, c.Axel_Configuration));
            }
        }
        /// <summary>
        /// Vehicle types, with Vehicle_SNO as the value that the registration, axle and escort code
        /// parse back into a long.
        /// </summary>
        public void dynamicCargoTypes()
        {
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new ListItem("Select Vehicle Type", ""));
            P_Vehicle v = new P_Vehicle();
            List<P_Vehicle> p = v.GetVehicles();
            if (p != null)
            {
                foreach (P_Vehicle c in p)
                {
                    ddlCargo.Items.Add(new ListItem(c.Vehicle_Name, Convert.ToString(c.Vehicle_SNO)));
                }
            }
        }
        /// <summary>
        /// Refills cargo names for the chosen load type; an empty selection still queries, with
        /// type 0, instead of skipping the lookup.
        /// </summary>
        public void dynamicCargoNames()
        {
            ddlCName.Items.Clear();
            ddlCName.Items.Add(new ListItem("Select Load Name", ""));
            Cargo cty = new Cargo();
            long Type_No;
            if (string.IsNullOrEmpty(ddlDCargo.SelectedValue))
            {
                Type_No = 0;
            }
            else
            {
                Type_No = long.Parse(ddlDCargo.SelectedValue);
            }
            List<Cargo> city = cty.GetCargos_New1(Type_No);
            if (city != null)
            {
                foreach (Cargo c in city)
                {
                    ddlCName.Items.Add(new ListItem(c.Cargo_Name, Convert.ToString(c.SNO)));
                }
            }
        }
        /// <summary>
        /// Builds one plain weight box per axle, txtWeight0 upward and each followed by a "Kg"
        /// label, into phPermit, with a required and a digits-only validator; each box posts back
        /// on change so t1_TextChanged can refresh the total.
        /// </summary>
        public void dynamicTextboxes()
        {
            #region permit
            AxelDetails AxelDetails = new AxelDetails();
            long Axels;
            long Type_No = long.Parse(ddlCargo.SelectedValue);
            AxelDetails a = AxelDetails.AxelCount(Type_No, ddlAC.SelectedItem.Text);
            if (a != null)
            {
                Axels = a.No_Axels;
                for (int index = 0; index < Axels; index++)
                {
                    TextBox txt = new TextBox();
                    RequiredFieldValidator rrq = new RequiredFieldValidator();
                    RegularExpressionValidator rrv = new RegularExpressionValidator();
                    txt.Width = System.Web.UI.WebControls.Unit.Pixel(60);
                    txt.ID = "txtWeight" + index;
                    txt.MaxLength = 5;
                    rrq.ErrorMessage = "Please enter Weight";
                    rrq.CssClass = "red";
                    rrv.CssClass = "red";
                    rrv.ErrorMessage = "Please enter valid weight";
                    rrv.ValidationExpression = @"^[0-9]+$";
                    rrq.ControlToValidate = txt.ID;
                    rrv.ControlToValidate = txt.ID;
                    txt.AutoPostBack = true;
                    txt.TextChanged += new EventHandler(t1_TextChanged);
                    txt.EnableViewState = true;
                    rrq.ID = "rfvWeight" + index;
                    rrv.ID = "revWeight" + index;
                    rrq.Display = ValidatorDisplay.Dynamic;
                    rrv.Display = ValidatorDisplay.Dynamic;
                    this.phPermit.Controls.Add(rrq);
                    this.phPermit.Controls.Add(txt);
                    this.phPermit.Controls.Add(rrv);
                    this.phPermit.Controls.Add(new LiteralControl("&nbsp;Kg&nbsp;&nbsp;"));
                }
                dynamicWeight();
            }
            #endregion
        }
        /// <summary>
        /// Builds a four-column row per axle in phPermit1: read-only axle number (txtAxle), spacing
        /// (txtSpace), read-only allowed weight (txtActual) and the entered weight (txtWeight) with
        /// its validators, then an empty spacer row. The count is No_Axels for the type and
        /// configuration, and IDs run from 0 to match the indexes btnSubmit_Click and
        /// dynamicTextboxes_change use.
        /// </summary>
        public void dynamicTextboxes123()
        {
            #region permit
            AxelDetails AxelDetails = new AxelDetails();
            long Axels;
            long Type_No = long.Parse(ddlCargo.SelectedValue);
            AxelDetails a = AxelDetails.AxelCount(Type_No, ddlAC.SelectedItem.Text);
            if (a != null)
            {
                Axels = a.No_Axels;
                for (int index = 0; index < Axels; index++)
                {
                    TableRow t = new TableRow();
                    TableRow t1 = new TableRow();
                    TableCell tc = new TableCell();
                    TableCell tc1 = new TableCell();
                    TableCell tc2 = new TableCell();
                    TableCell tc3 = new TableCell();
                    TableCell tc4 = new TableCell();
                    TableCell tc5 = new TableCell();
                    TableCell tc6 = new TableCell();
                    TableCell tc7 = new TableCell();
                    TextBox txt = new TextBox();
                    TextBox txt1 = new TextBox();
                    TextBox txt2 = new TextBox();
                    TextBox txt3 = new TextBox();
                    RequiredFieldValidator rrq = new RequiredFieldValidator();
                    RegularExpressionValidator rrv = new RegularExpressionValidator();
                    tc.Width = Unit.Percentage(25);
                    tc1.Width = Unit.Percentage(25);
                    tc2.Width = Unit.Percentage(25);
                    tc3.Width = Unit.Percentage(25);
                    tc4.Width = Unit.Percentage(25);
                    tc5.Width = Unit.Percentage(25);
                    tc6.Width = Unit.Percentage(25);
                    tc7.Width = Unit.Percentage(25);
                    txt.Width = Unit.Pixel(190);
                    txt.ID = "txtAxle" + index;
                    txt.MaxLength = 5;
                    txt.Enabled = false;
                    txt1.Width = Unit.Pixel(190);
                    txt1.ID = "txtSpace" + index;
                    txt1.MaxLength = 5;
                    txt2.Width = Unit.Pixel(190);
                    txt2.ID = "txtActual" + index;
                    txt2.MaxLength = 5;
                    txt2.Enabled = false;
                    txt3.Width = Unit.Pixel(190);
                    txt3.ID = "txtWeight" + index;
                    txt3.MaxLength = 5;
                    rrq.ErrorMessage = "Please enter Weight";
                    rrq.CssClass = "red";
                    rrv.CssClass = "red";
                    rrv.ErrorMessage = "Please enter valid weight";
                    // Digits only, at least one: "12000" passes, "12 000" and "-5" fail; with
                    // MaxLength 5 a typed weight is at most 99999.
                    rrv.ValidationExpression = @"^[0-9]+$";
                    rrq.ControlToValidate = txt3.ID;
                    rrv.ControlToValidate = txt3.ID;
                    txt3.AutoPostBack = true;
                    // The handler is attached again on every build because dynamically created
                    // controls carry no event wiring from one request to the next.
                    txt3.TextChanged += new EventHandler(t1_TextChanged);
                    txt.EnableViewState = true;
                    rrq.ID = "rfvWt" + index;
                    rrv.ID = "revWt" + index;
                    rrq.Display = ValidatorDisplay.Dynamic;
                    rrv.Display = ValidatorDisplay.Dynamic;
                    tc7.Controls.Add(rrq);
                    tc7.Controls.Add(rrv);
                    tc.Controls.Add(txt);
                    tc1.Controls.Add(txt1);
                    tc2.Controls.Add(txt2);
                    tc7.Controls.Add(txt3);
                    t.Controls.Add(tc);
                    t.Controls.Add(tc1);
                    t.Controls.Add(tc2);
                    t.Controls.Add(tc7);
                    t1.Controls.Add(tc3);
                    t1.Controls.Add(tc4);
                    t1.Controls.Add(tc5);
                    t1.Controls.Add(tc6);
                    tc3.Height = Unit.Pixel(10);
                    this.phPermit1.Controls.Add(t);
                    this.phPermit1.Controls.Add(t1);
                }
                dynamicWeight();
            }
            #endregion
        }
        /// <summary>
        /// Fills each axle row's read-only boxes after the configuration changes: for index i it
        /// pairs the i-th part of the configuration text with the i-th key from AxelWeight_SNo_List
        /// and writes the rule's Axel_No and Axel_Allowed_Weight. It relies on Page_Load having
        /// built the rows for the new selection earlier in the same request, and No_Axels must not
        /// exceed the number of parts or keys.
        /// </summary>
        public void dynamicTextboxes_change()
        {
            #region permit
            AxelDetails AxelDetails = new AxelDetails();
            long Axels;
            long Type_No = long.Parse(ddlCargo.SelectedValue);
            string wt = "";
            string ax = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.');
            string[] axel = ax.Split('.');
            AxelDetails a = AxelDetails.AxelCount(Type_No, ddlAC.SelectedItem.Text);
            if (a != null)
            {
                Axels = a.No_Axels;
                List<AxelDetails> ret = AxelDetails.AxelWeight_SNo_List(a.Gvm_Cal_Sno);
                foreach (AxelDetails email in ret)
                {
                    if (string.IsNullOrEmpty(wt))
                    {
                        wt = email.Gvm_Cal_Sno.ToString();
                    }
                    else
                    {
                        wt = wt + "," + email.Gvm_Cal_Sno.ToString();
                    }
                }
                string[] arr = wt.Split(',');
                // Lookups go through phPermit, which as a non-naming container resolves IDs in its
                // naming container, where the phPermit1 rows are found as long as both
                // placeholders share it.
                for (int index = 0; index < Axels; index++)
                {
                    AxelDetails an = AxelDetails.AxelWeight_Auto_SNO(ddlAC.SelectedItem.Text, long.Parse(axel[index].ToString()), a.Gvm_Cal_Sno, long.Parse(arr[index].ToString()));
                    if (an != null)
                    {
                        ((TextBox)phPermit.FindControl("txtAxle" + index.ToString())).Text = an.Axel_No.ToString();
                        ((TextBox)phPermit.FindControl("txtActual" + index.ToString())).Text = an.Axel_Allowed_Weight.ToString();
                    }

                }
                dynamicWeight();
            }
            #endregion
        }
        /// <summary>
        /// Adds up the non-empty weight boxes into txtWT: 7000, empty and 9000 give 16000. A box
        /// holding anything but digits makes Parse throw; boxes are found through phPermit as in
        /// dynamicTextboxes_change.
        /// </summary>
        public void dynamicWeight()
        {
            AxelDetails AxelDetails = new AxelDetails();
            long Axels;
            long Type_No = long.Parse(ddlCargo.SelectedValue);
            AxelDetails a = AxelDetails.AxelCount(Type_No, ddlAC.SelectedItem.Text);
            if (a != null)
            {
                Axels = a.No_Axels;
                long glab = 0;
                for (int index = 0; index < Axels; index++)
                {
                    if (!string.IsNullOrEmpty(((TextBox)phPermit.FindControl("txtWeight" + index.ToString())).Text))
                    {
                        glab = glab + long.Parse(((TextBox)phPermit.FindControl("txtWeight" + index.ToString())).Text);
                    }
                }
                txtWT.Text = Convert.ToString(glab);
            }
        }
        /// <summary>
        /// Fires for any weight box, so the total is rebuilt from all boxes rather than adjusted by
        /// the one that changed.
        /// </summary>
        protected void t1_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }
        /// <summary>
        /// Left empty because Page_Load already rebuilds the rows and the axle list when it sees
        /// ddlCargo as the postback source.
        /// </summary>
        protected void ddlCargo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Only the cargo name "towing", in any case, shows the extra registration box and its
        /// validator; txtCReg is still stored as Torre_Regno on submit whether shown or not.
        /// </summary>
        protected void ddlCName_SelectedIndexChanged(object sender, EventArgs e)
        {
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
        }
        /// <summary>
        /// Changing the load type replaces the cargo name list, dropping any name chosen before.
        /// </summary>
        protected void ddlDCargo_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicCargoNames();
        }
        /// <summary>
        /// The cells for the indivisible-load document show only for the category text
        /// "indivisible" in any case.
        /// </summary>
        protected void ddlLoad_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
            {
                tddin.Visible = true;
                tdin.Visible = true;
            }
            else
            {
                tddin.Visible = false;
                tdin.Visible = false;
            }
        }
        /// <summary>
        /// Shows or hides the eight hauler fields with their labels and required validators
        /// together; a validator that is not visible does not fail validation, so the hauler fields
        /// are required only while value "2" is selected.
        /// </summary>
        protected void ddlVeh_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlVeh.SelectedValue == "2")
            {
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
            }
            else
            {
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
            }
        }
        /// <summary>
        /// Alert and Alert1 both register under the key "MyApplication" for the page type, so a
        /// later registration with that key in the same request is treated as a duplicate.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Shows the message and leaves the user on the form, as used for the duplicate and failure
        /// cases.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        protected void ddlAC_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicTextboxes_change();
        }
        /// <summary>
        /// Leaves args at its default, so this validator always passes.
        /// </summary>
        protected void cvImgSur_ServerValidate(object source, ServerValidateEventArgs args)
        {
           
        }
        /// <summary>
        /// Attached to every card-size validator that dynamicHorseAttachments creates, so each run
        /// checks the card uploads as a group rather than only its own. The vehicle type falls back
        /// to 0 when ddlCargo holds no number, and with cnt 0 args keeps its default. The loop
        /// starts at 1 and steps by two, so with cnt 3 it checks fuHorse1 and fuHorse3.
        /// </summary>
        protected void cvHorse_ServerValidate(object source, ServerValidateEventArgs args)
        {
            NewPermit np = new NewPermit();
            VehicleRegistration vr = new VehicleRegistration();
            HorseRegistration horse = new HorseRegistration();
            P_Vehicle cat = new P_Vehicle();
            long myInt=0;
            try
            {
                myInt = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                myInt = 0;
            }
            int cnt = 0;
            P_Vehicle c = cat.RegCount(myInt);
            if (c != null)
            {
                cnt = c.NO_Registrations;
            }
            if(cnt> 0)
            {
                for (int i = 1; i < cnt + 1; i += 2)
                {
                    // 20971520 bytes is 20 × 1024 × 1024, the 20 MB named in the validator's
                    // message; a larger file fails at once.
                    if (((FileUpload)phHorse.FindControl("fuHorse" + i)).FileBytes.Length > 20971520)
                    {
                        args.IsValid = false;
                        return;
                    }
                    args.IsValid = true;
                }
            }
        }
        /// <summary>
        /// Same 20971520-byte limit for the hire document; FileBytes reads the whole posted file,
        /// and an upload with no file passes, leaving the need for a file to other checks.
        /// </summary>
        protected void cvHire_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuHire.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Same size limit for the indivisible-load document.
        /// </summary>
        protected void cvIND_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuIND.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Same size limit for the drawings upload, which the overload rule in btnSubmit_Click
        /// requires.
        /// </summary>
        protected void cvImages_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuImages.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Same size limit for the weight ticket upload, also required by the overload rule.
        /// </summary>
        protected void cvTan_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuTan.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Same size limit for the police letter.
        /// </summary>
        protected void cvPolice_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuPolice.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Same size limit for the height document.
        /// </summary>
        protected void cvTanesco_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuTanesco.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Same size limit for the advertisement document.
        /// </summary>
        protected void cvAdvg_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuAdvg.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Same size limit for the mass document.
        /// </summary>
        protected void cvMass_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuMass.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Builds one pair of rows in phAxel per registration the vehicle type needs: a label with
        /// txtVR and a required validator, a label with txtCR and no validator, then an empty
        /// spacer row. The language is read again here because this runs before Page_Load's own
        /// lookup on postbacks.
        /// </summary>
        public void dynamicRegistration()
        {
            Registration r = empUser.GetLanguage((long)Session["TID"]);
            if (r != null)
            {
                lang = r.Veh_Reg_No;
            }
            Language_Permit lp = new Language_Permit();
            P_Vehicle cat = new P_Vehicle();
            P_Vehicle c = cat.RegCount(long.Parse(ddlCargo.SelectedValue));
            if (c != null)
            {
                int cnt = c.NO_Registrations;
                for (int i = 1; i < cnt + 1; i++)
                {
                    TableRow tr = new TableRow();
                    TableRow trg = new TableRow();
                    TableRow tr1 = new TableRow();
                    TableRow trg1 = new TableRow();
                    TextBox txt = new TextBox();
                    TextBox txt1 = new TextBox();
                    RequiredFieldValidator rfv = new RequiredFieldValidator();
                    RequiredFieldValidator rfv1 = new RequiredFieldValidator();
                    TableCell td = new TableCell();
                    TableCell td1 = new TableCell();
                    TableCell td2 = new TableCell();
                    TableCell td3 = new TableCell();
                    TableCell td4 = new TableCell();
                    TableCell td5 = new TableCell();
                    TableCell td6 = new TableCell();
                    TableCell td7 = new TableCell();
                    td.Width = Unit.Percentage(25);
                    td1.Width = Unit.Percentage(25);
                    // i starts at 1, so the first registration is labelled as the vehicle and
                    // those from 2 on as trailers; with Swahili stored, ValidatePermit true and
                    // GetPermitDetails null, both label cells stay blank.
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit or = lp.GetPermitDetails();
                                if (or != null)
                                {
                                    td1.Text = or.T_Registration + " <span class=red>*</span>";
                                    td.Text = or.Certificate;
                                }
                            }
                            else
                            {
                                td1.Text = "Trailer Registration No. <span class=red>*</span>";
                                td.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            td1.Text = "Trailer Registration No. <span class=red>*</span>";
                            td.Text = "Certificate No. ";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit or = lp.GetPermitDetails();
                                if (or != null)
                                {
                                    td1.Text = or.V_Registration + " <span class=red>*</span>";
                                    td.Text = or.Certificate;
                                }
                            }
                            else
                            {
                                td1.Text = "Vehicle Registration No. <span class=red>*</span>";
                                td.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            td1.Text = "Vehicle Registration No. <span class=red>*</span>";
                            td.Text = "Certificate No. ";
                        }
                    }
                    td2.Width = Unit.Percentage(25);
                    td2.Controls.Add(txt);
                    td3.Width = Unit.Percentage(25);
                    td3.Controls.Add(txt1);
                    txt.ID = "txtVR" + i;
                    txt.Width = Unit.Pixel(190);
                    txt1.ID = "txtCR" + i;
                    txt1.Width = Unit.Pixel(190);
                    tr.Controls.Add(td1);
                    tr.Controls.Add(td2);
                    tr.Controls.Add(td);
                    tr.Controls.Add(td3);
                    td4.Width = Unit.Percentage(25);
                    td4.Height = Unit.Pixel(10);
                    td5.Width = Unit.Percentage(25);
                    td6.Width = Unit.Percentage(25);
                    td7.Width = Unit.Percentage(25);
                    trg.Controls.Add(td4);
                    trg.Controls.Add(td5);
                    trg.Controls.Add(td6);
                    trg.Controls.Add(td7);
                    rfv.ErrorMessage = "Please enter registration number";
                    rfv.CssClass = "red";
                    rfv.ControlToValidate = txt.ID;
                    rfv.ID = "rfvVR" + i;
                    rfv.Display = ValidatorDisplay.Dynamic;
                    td2.Controls.Add(rfv);
                    td2.Controls.Add(rfv);
                    this.phAxel.Controls.Add(tr);
                    this.phAxel.Controls.Add(trg);
                }
            }
        }
        /// <summary>
        /// Adds one upload row per registration in phHorse, IDs fuHorse1 upward to match
        /// btnSubmit_Click and cvHorse_ServerValidate. Each upload has a required validator, a
        /// name-and-extension pattern and a size check wired to cvHorse_ServerValidate; row 1 is
        /// the horse card and later rows are trailer cards.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            Registration r = empUser.GetLanguage((long)Session["TID"]);
            if (r != null)
            {
                lang = r.Veh_Reg_No;
            }
            Language_Permit lp = new Language_Permit();
            P_Vehicle cat = new P_Vehicle();
            P_Vehicle c = cat.RegCount(long.Parse(ddlCargo.SelectedValue));
            if (c != null)
            {
                int cnt = c.NO_Registrations;
                for (int i = 1; i < cnt + 1; i++)
                {
                    TableRow tr = new TableRow();
                    TableRow trg = new TableRow();
                    TableRow tr1 = new TableRow();
                    TableRow trg1 = new TableRow();
                    FileUpload fu = new FileUpload();
                    TextBox txt1 = new TextBox();
                    RequiredFieldValidator rfv = new RequiredFieldValidator();
                    RegularExpressionValidator rv = new RegularExpressionValidator();
                    CustomValidator cv = new CustomValidator();
                    TableCell td = new TableCell();
                    TableCell td1 = new TableCell();
                    TableCell td2 = new TableCell();
                    TableCell td3 = new TableCell();
                    TableCell td4 = new TableCell();
                    TableCell td5 = new TableCell();
                    TableCell td6 = new TableCell();
                    TableCell td7 = new TableCell();
                    td.Width = Unit.Percentage(40);
                    if (i == 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit or = lp.GetPermitDetails();
                                if (or != null)
                                {
                                    td.Text = or.Add1 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                td.Text = "Upload Horse registration card <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            td.Text = "Upload Horse registration card <span class=red>*</span>";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit or = lp.GetPermitDetails();
                                if (or != null)
                                {
                                    td.Text = or.Add2 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                td.Text = "Upload Trailer registration card <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            td.Text = "Upload Trailer registration card <span class=red>*</span>";
                        }

                    }
                    td1.Width = Unit.Percentage(60);
                    td1.Controls.Add(fu);
                    fu.ID = "fuHorse" + i;
                    fu.Width = Unit.Pixel(190);
                    fu.ToolTip = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";
                    tr.Controls.Add(td);
                    tr.Controls.Add(td1);
                    td2.Width = Unit.Percentage(40);
                    td2.Height = Unit.Pixel(10);
                    td3.Width = Unit.Percentage(60);
                    trg.Controls.Add(td2);
                    trg.Controls.Add(td3);
                    rfv.ErrorMessage = "Please upload document";
                    rfv.CssClass = "red";
                    rfv.ControlToValidate = fu.ID;
                    rfv.ID = "rfvHorse" + i;
                    rfv.Display = ValidatorDisplay.Dynamic;
                    td1.Controls.Add(rfv);
                    // The validator accepts a value only when the whole name matches: letters,
                    // digits, spaces, underscore, dot, hyphen and colon followed by one of the
                    // listed extensions, so "card_01.pdf" passes and "card#1.pdf" fails on the
                    // '#'.
                    rv.ValidationExpression = @"([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$";
                    rv.ErrorMessage = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";
                    rv.CssClass = "red";
                    rv.ID = "revHorse" + i;
                    rv.ControlToValidate = fu.ID;
                    rv.Display = ValidatorDisplay.Dynamic;
                    cv.ErrorMessage = "File size should not be greater than 20 MB.";
                    cv.CssClass = "red";
                    cv.ControlToValidate = fu.ID;
                    cv.Display = ValidatorDisplay.Dynamic;
                    cv.ServerValidate += new ServerValidateEventHandler(cvHorse_ServerValidate);
                    td1.Controls.Add(cv);
                    this.phHorse.Controls.Add(tr);
                    this.phHorse.Controls.Add(trg);
                }
            }
        }
        /// <summary>
        /// Fills ddlEType1 up to the width's escort count with every vehicle from
        /// Vehicle.GetVehicles, placeholder first. ERegistration must have added those dropdowns
        /// already, or FindControl returns null; filling them during Page_Load puts the options in
        /// place before the framework applies the posted selection to controls added during Load.
        /// </summary>
        public void dynamicVehicles()
        {
            decimal WidthA = decimal.Parse(txtWidth.Text);
            CategoryDetails cat = new CategoryDetails();
            CategoryDetails cd = cat.CheckCategoryDetails(WidthA);
            int cnt = 0;
            if (cd != null)
            {
                cnt = (int)cd.No_Of_Escor_Veh;
                if (cnt > 0)
                {
                    for (int i = 1; i < cnt + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i.ToString())).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i.ToString())).Items.Add(new ListItem("Select Escort Type", ""));
                        Vehicle v = new Vehicle();
                        List<Vehicle> p = v.GetVehicles();
                        if (p != null)
                        {
                            foreach (Vehicle c in p)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i.ToString())).Items.Add(new ListItem(c.Vehicle_Name, Convert.ToString(c.SNO)));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a width whose category needs escorts, adds per escort j a type row (ddlEType with a
        /// required validator), a spacer row, a registration row (txtEVR with a required validator)
        /// and another spacer row to phEscort, and clears flagE so Page_Load shows the escort
        /// section. Labels carry j and use the Swahili texts when that language is stored.
        /// </summary>
        public void ERegistration()
        {
            Registration r = empUser.GetLanguage((long)Session["TID"]);
            if (r != null)
            {
                lang = r.Veh_Reg_No;
            }
            Language_Permit lp = new Language_Permit();
            decimal Width = decimal.Parse(txtWidth.Text);
            CategoryDetails cat = new CategoryDetails();
            CategoryDetails cd = cat.CheckCategoryDetails(Width);
            int cnt = 0;
            if (cd != null)
            {
                cnt = (int)cd.No_Of_Escor_Veh;
                if (cnt > 0)
                {
                    flagE = false;
                    // i only holds the count while j runs from 1 to it, so a count of 2 gives
                    // ddlEType1, txtEVR1, ddlEType2 and txtEVR2.
                    for (int i = cnt, j = 1; j < i + 1; j++)
                    {
                        TableRow tr = new TableRow();
                        TableRow trg = new TableRow();
                        TableRow tr1 = new TableRow();
                        TableRow tr2 = new TableRow();
                        TextBox txt = new TextBox();
                        DropDownList dd = new DropDownList();
                        RequiredFieldValidator rfv = new RequiredFieldValidator();
                        RequiredFieldValidator rf1 = new RequiredFieldValidator();
                        TableCell td = new TableCell();
                        TableCell td1 = new TableCell();
                        TableCell td2 = new TableCell();
                        TableCell td3 = new TableCell();
                        TableCell td4 = new TableCell();
                        TableCell td5 = new TableCell();
                        TableCell td6 = new TableCell();
                        TableCell td7 = new TableCell();
                        TableCell td8 = new TableCell();
                        TableCell td9 = new TableCell();
                        TableCell td10 = new TableCell();
                        TableCell td11 = new TableCell();
                        TableCell td12 = new TableCell();
                        TableCell td13 = new TableCell();
                        TableCell td14 = new TableCell();
                        TableCell td15 = new TableCell();
                        td2.Width = Unit.Percentage(10);
                        td3.Width = Unit.Percentage(40);
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit or = lp.GetPermitDetails();
                                if (or != null)
                                {
                                    td3.Text = or.EV_Type + j + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                td3.Text = "Escort Vehicle Type " + j + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            td3.Text = "Escort Vehicle Type " + j + " <span class=red>*</span>";
                        }
                        td4.Width = Unit.Percentage(60);
                        td4.Controls.Add(dd);
                        dd.ID = "ddlEType" + j;
                        dd.Width = Unit.Pixel(190);
                        td5.Width = Unit.Percentage(10);
                        tr1.Controls.Add(td3);
                        tr1.Controls.Add(td4);
                        td6.Width = Unit.Percentage(10);
                        td6.Height = Unit.Pixel(10);
                        td7.Width = Unit.Percentage(40);
                        td7.Height = Unit.Pixel(10);
                        td8.Width = Unit.Percentage(60);
                        td9.Width = Unit.Percentage(10);
                        tr2.Controls.Add(td7);
                        tr2.Controls.Add(td8);
                        rf1.CssClass = "red";
                        rf1.ErrorMessage = "Please select escort vehicle type";
                        rf1.ControlToValidate = dd.ID;
                        rf1.ID = "rfvEType" + j;
                        rf1.Display = ValidatorDisplay.Dynamic;
                        td4.Controls.Add(rf1);
                        td10.Width = Unit.Percentage(10);
                        td11.Width = Unit.Percentage(40);
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit or = lp.GetPermitDetails();
                                if (or != null)
                                {
                                    td11.Text = or.EV_Reg + j + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                td11.Text = "Vehicle Registration No. " + j + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            td11.Text = "Vehicle Registration No. " + j + " <span class=red>*</span>";
                        }
                        td12.Width = Unit.Percentage(60);
                        td12.Controls.Add(txt);
                        txt.ID = "txtEVR" + j;
                        txt.Width = Unit.Pixel(190);
                        td13.Width = Unit.Percentage(10);
                        tr.Controls.Add(td11);
                        tr.Controls.Add(td12);
                        td14.Width = Unit.Percentage(10);
                        td14.Height = Unit.Pixel(10);
                        td15.Width = Unit.Percentage(40);
                        td9.Height = Unit.Pixel(10);
                        td1.Width = Unit.Percentage(60);
                        td.Width = Unit.Percentage(10);
                        trg.Controls.Add(td15);
                        trg.Controls.Add(td1);
                        rfv.CssClass = "red";
                        rfv.ErrorMessage = "Please enter registration number";
                        rfv.ControlToValidate = txt.ID;
                        rfv.ID = "rfvEVR" + j;
                        rfv.Display = ValidatorDisplay.Dynamic;
                        td12.Controls.Add(rfv);
                        this.phEscort.Controls.Add(tr1);
                        this.phEscort.Controls.Add(tr2);
                        this.phEscort.Controls.Add(tr);
                        this.phEscort.Controls.Add(trg);
                    }
                }
            }
        }

        /// <summary>
        /// Stores "english" for the session's transporter, the value Page_Load and the row builders
        /// later compare with "swahili", then starts a fresh first load of ApplyPermit.aspx.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("ApplyPermit.aspx");
        }
        /// <summary>
        /// Same as lnkEnglish_Click but stores "swahili", which switches the labels on the next
        /// first load.
        /// </summary>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("ApplyPermit.aspx");
        }
        /// <summary>
        /// Shows the height document rows when the laden height is above the configured threshold,
        /// or above 0 when no threshold record exists: with a threshold of 5.0, a height of 5.2
        /// shows them and 5.0 hides them. Focus then moves to txtWidth2.
        /// </summary>
        protected void txtHeight_TextChanged(object sender, EventArgs e)
        {
            float Height = float.Parse(txtHeight.Text);
            Tanesco_Height th = new Tanesco_Height();
            float h1 = 0;
            Tanesco_Height t = th.GetVHeight();
            if (t != null)
            {
                h1 = (float)t.Height;
            }
            if (Height > h1)
            {
                trTanesco.Visible = true;
                trgTanesco.Visible = true;
            }
            else
            {
                trTanesco.Visible = false;
                trgTanesco.Visible = false;
            }

            
            txtWidth2.Focus();
        }
        /// <summary>
        /// Sets the end date to the journey date plus the configured Valid_Days, or to the same
        /// date when no record exists, so 14 valid days give a date two weeks later. The result is
        /// written in the server's short date format, which btnSubmit_Click parses back into
        /// To_Transport.
        /// </summary>
        protected void txtDate_TextChanged(object sender, EventArgs e)
        {
            DateTime date = DateTime.Parse(txtJDate.Text);
            PermitDays vh = new PermitDays();
            PermitDays vh1 = vh.GetVDays();
            long Days =0;
            if (vh1 != null)
            {
                Days = vh1.Valid_Days;
            }
            date = date.AddDays(Days);
            txtTo1.Text = date.ToShortDateString();
            txtLength2.Focus();
        }
    }
}
