using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Transporter;
using System.IO;
using System.Text;
using BusinessLayer.Common;
using System.Net.Mail;
using System.Data;
using BusinessLayer.BusinessEntities.Admin;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.NetworkInformation;
using BusinessLayer.BusinessEntities.Employee;
using System.Configuration;
using System.Security.Cryptography;
using System.Xml;
using System.Web.Configuration;
using System.Text.RegularExpressions;


namespace PresentationLayer.Permit
{
    public partial class ApplyPermit : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the key returned by AddPermit for the current submission. The automatic billing
        /// path reuses it as the application number for the comment, status and UpdateStatus calls.
        /// </summary>
        public long pano;
        /// <summary>
        /// Root folder for every saved upload and every bill archive file, read once when the page
        /// object is created, so a FilePath setting that is not configured makes ToString throw
        /// before any handler runs. Subfolders such as /Hire, /Drawings, /Horse or /XML_Sub are
        /// appended by plain string concatenation with a forward slash.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();

        /// <summary>
        /// Used with Session["TID"] to stamp the transporter's activity, read registration details
        /// and the stored language, and write language changes from the two language links.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.Registration empUser = new BusinessLayer.BusinessEntities.Transporter.Registration();
        BusinessLayer.BusinessEntities.Admin.MassWeight mw = new BusinessLayer.BusinessEntities.Admin.MassWeight();
        BusinessLayer.BusinessEntities.Admin.TInfo ti = new BusinessLayer.BusinessEntities.Admin.TInfo();
        BusinessLayer.BusinessEntities.Admin.Load ld = new BusinessLayer.BusinessEntities.Admin.Load();
        BusinessLayer.BusinessEntities.Admin.LoadC ldc = new BusinessLayer.BusinessEntities.Admin.LoadC();
        BusinessLayer.BusinessEntities.Admin.V_Types vt = new BusinessLayer.BusinessEntities.Admin.V_Types();
        BusinessLayer.BusinessEntities.Transporter.DollarConversion dc = new BusinessLayer.BusinessEntities.Transporter.DollarConversion();
        /// <summary>
        /// Shared by the billing path: Sign produces the signature over the bill request, and the
        /// same object is then filled with the fee figures and passed to AddInvoice.
        /// </summary>
        BusinessLayer.BusinessEntities.Employee.Invoice inv = new BusinessLayer.BusinessEntities.Employee.Invoice();
        /// <summary>
        /// Filled once per billed submission with fixed Automatic Invoice texts and the DSE
        /// employee id, then stored through InsertComments.
        /// </summary>
        BusinessLayer.BusinessEntities.Employee.AddComments acc = new BusinessLayer.BusinessEntities.Employee.AddComments();
        /// <summary>
        /// Used to move a billed application to the status Waiting for Control No through
        /// UpdateStatus.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.NewPermit viewPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Employee.UserDetails ud = new UserDetails();
        /// <summary>
        /// Supplies the legal Length, Width and Height for a vehicle type through GLegal when the
        /// unstable animals combination prefills the dimensions.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.Legal leg = new Legal();
        AxelDetails ad = new AxelDetails();

        /// <summary>
        /// Typed view of the master page so Page_Load can set lbl_User; the cast throws if the page
        /// is placed under a master of another type.
        /// </summary>
        public PresentationLayer.Default1 Master
        {
            get { return (PresentationLayer.Default1)Page.Master; }
        }
        /// <summary>
        /// Starts true on each request and is cleared by ERegistration when the width category
        /// needs escort vehicles; Page_Load then shows fsEscort. Example: a category with
        /// No_Of_Escor_Veh 2 sets it false and the escort fieldset appears.
        /// </summary>
        bool flagE = true;
        /// <summary>
        /// Holds the transporter's language as GetLanguage returns it in its Veh_Reg_No property.
        /// Only the exact value "swahili" switches captions to the Language_Permit texts; anything
        /// else, including an empty value, keeps the English captions.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Runs on each request in a fixed order: session check, activity stamp, rebuild of
        /// generated inputs, then first-request population of lists and captions. The rebuild must
        /// happen here, before the click and change handlers, so the posted values of the generated
        /// boxes and uploads are in place when those handlers call FindControl.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // No Contact in session means no signed-in transporter; Redirect ends the response, so
            // the TID reads below are not reached for such a request.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // TID has to be present whenever Contact is, or the ToString and long.Parse here
            // throw. UpdateTime stamps the transporter record on every request, postbacks
            // included.
            empUser.Transporter_ID = long.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);

            // The button disables itself on click to block a second submission. A disabled submit
            // button is not posted with the form, so the explicit postback reference is what still
            // raises btnSubmit_Click on the server.
            btnSubmit.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnSubmit, null) + ";");
            try
            {
                // Finds the control that caused this postback, so a vehicle type change can
                // rebuild its dependent inputs before anything reads them.
                string eventSourceID = string.Empty;
                if (!String.IsNullOrEmpty(Request.Form[postEventSourceID]))
                {
                    eventSourceID = this.Page.Request.Params[postEventSourceID];

                    // If no control carries that id, ctl is null and the ID read throws; the empty
                    // catch below swallows that and any other lookup failure, and loading
                    // continues.
                    Control ctl = this.Page.FindControl(eventSourceID);
                    // A vehicle type change rebuilds the registration and horse rows for the new
                    // type and refills ddlAC. Because dynamicAxels resets ddlAC to its placeholder
                    // item, ddlAC.SelectedValue is empty afterwards, so the block below does not
                    // build the same rows a second time in this request.
                    if (ctl.ID == "ddlCargo")
                    {
                        dynamicRegistration();                        
                        dynamicHorseAttachments();
                        dynamicAxels();
                    }
                }
            }
            catch
            {
            }

            // With an axle configuration chosen, the axle rows, registration rows and horse
            // uploads are recreated from the posted ddlAC value on each postback, so they match
            // the configuration being changed or submitted and their posted values can be read
            // back.
            if (ddlAC.SelectedValue != "")
            {
                dynamicTextboxes123();
                dynamicRegistration();
                dynamicHorseAttachments();
            }
            // Width decides the escort category, so escort rows are rebuilt whenever a width is
            // present. ERegistration must run before dynamicVehicles, which fills the ddlEType
            // lists that ERegistration creates; ERegistration also clears flagE when escorts are
            // needed, which decides the fieldset visibility set here.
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

            ScriptManager manager = ScriptManager.GetCurrent(this.Page);
            // Registers txtJDate with the ScriptManager for full postbacks rather than
            // asynchronous ones.
            manager.RegisterPostBackControl(txtJDate);
            Page.Form.Attributes.Add("enctype", "multipart/form-data"); //enables file uploads
            // Lists, captcha, the prefilled applicant and the captions are set only on the first
            // request; later postbacks keep them through view state.
            if (!Page.IsPostBack)
            {
                // Vehicle types, load types and load categories are filled here; cargo names stay
                // at their placeholder until a load type is picked, when dynamicCargoNames refills
                // them.
                dynamicCargoTypes();
                dynamicLoad();
                dynamicLoadC();
                ddlCName.Items.Clear();
                ddlCName.Items.Add(new ListItem("Select Cargo Name", ""));
                Page.DataBind();
                Calendar1.StartDate = DateTime.Now;
                // Stores a fresh captcha code in session and gives the captcha image a new URL
                // before the form is first shown.
                FillCapctha();

                // Shows the signed-in contact name in the master page's user label.
                Master.lbl_User = Session["Contact"].ToString();
                BusinessLayer.BusinessEntities.Admin.Vehicle vc = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                // The applicant fields are prefilled from the transporter's registration; the
                // company name is used, or the contact person when the name is null or empty. A
                // null registration throws on the first property read and is caught below.
                BusinessLayer.BusinessEntities.Transporter.Registration regd = empUser.GetRegDetails(long.Parse(Session["TID"].ToString()));
                try
                {
                    // Session["TID"] is unboxed directly here, which needs it to be stored as a
                    // boxed long; the reads above parse its string form instead.
                    BusinessLayer.BusinessEntities.Transporter.Registration langd = empUser.GetLanguage((long)Session["TID"]);
                    if (langd != null)
                    {
                        lang = langd.Veh_Reg_No;
                    }
                    BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
                    if (!string.IsNullOrEmpty(regd.Transporter_Name))
                    {
                        txtOApp.Text = regd.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = regd.Contact_Person;
                    }
                    txtOSt.Text = regd.Address1;
                    txtOCity.Text = regd.City;
                    txtOZip.Text = regd.Pobox;
                    txtOCou.Text = regd.Country;
                    txtOTel.Text = regd.Mobile_Number;
                    txtOEmail.Text = regd.Email_ID;
                    // For Swahili the Swahili link is hidden and, when ValidatePermit succeeds,
                    // each caption, button text and section label takes the matching
                    // Language_Permit property; if GetPermitDetails returns null the markup's own
                    // captions stay. For any other language only the English link is hidden.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        if (lp.ValidatePermit())
                        {
                            BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                            if (swd != null)
                            {
                                lblAP.Text = swd.Add_Application;
                                lblVC.Text = swd.V_Cargo_Details;
                                lblCargo.Text = swd.Type_Vehicle;
                                lblTCN.Text = swd.Type_CNames;
                                lblCD.Text = swd.Cargo_Details;
                                lblACF.Text = swd.Axle_Config;
                                lblTW.Text = swd.Total_Weight;
                                lblED.Text = swd.App_Date_Time;
                                lblJD.Text = swd.Journey_Date;
                                lblDH.Text = swd.Height;
                                lblDW.Text = swd.Width;
                                lblDL.Text = swd.Length;
                                lblNumP.Text = swd.No_Police;
                                lblNumV.Text = swd.No_Vehicle;
                                lblEBC.Text = swd.Captcha;
                                lblRoute.Text = swd.Route;
                                lblF.Text = swd.From;
                                lblT.Text = swd.To;
                                lblV.Text = swd.Via;
                                lblEV.Text = swd.Escort;
                                lblAttach.Text = swd.Attach;
                                lblHire.Text = swd.Add3;
                                lblCID.Text = swd.Cargo_Image;
                                lblWTT.Text = swd.Belnolio;
                                lblCLP.Text = swd.Police;
                                lblCLT.Text = swd.Tanesco;
                                lblAdvg.Text = swd.Advg;
                                btnSubmit.Text = swd.Submit;
                                btnCancel.Text = swd.Cancel;
                                lblLease.Text = swd.VLease;
                                lblAPD.Text = swd.APDetails;
                                lblNApp.Text = swd.NApplicant;
                                lblHApp.Text = swd.NHauler;
                                lblSt.Text = swd.Street;
                                lblHSt.Text = swd.Street;
                                lblCity.Text = swd.City;
                                lblHCity.Text = swd.City;
                                lblZip.Text = swd.Zip;
                                lblHZip.Text = swd.Zip;
                                lblCou.Text = swd.Country;
                                lblHCou.Text = swd.Country;
                                lblTel.Text = swd.Telephone;
                                lblHTel.Text = swd.Telephone;
                                lblFax.Text = swd.Fax;
                                lblHFax.Text = swd.Fax;
                                lblEmail.Text = swd.Email;
                                lblHEmail.Text = swd.Email;
                                lblJou.Text = swd.Journey;
                                lblTInfo.Text = swd.TInfo;
                                lblULaden.Text = swd.ULaden;
                                lblLoad.Text = swd.Load;
                                lblLaden.Text = swd.Laden;
                                lblMass.Text = swd.Mass;
                                lblORear.Text = swd.ORear;
                                lblOFront.Text = swd.OFront;
                                lblOLeft.Text = swd.OLeft;
                                lblORight.Text = swd.ORight;
                                lblDraw.Text = swd.ODrawbar;
                                lblVConfig.Text = swd.VConfig;
                                lblVRD.Text = swd.VRDetails;
                                lblAInfo.Text = swd.AInfo;
                                lblANo.Text = swd.Axleno;
                                lblASpace.Text = swd.AxleSpace;
                                lblRAL.Text = swd.RAxleLoad;
                                lblAAL.Text = swd.AAxleLoad;
                                lblLInfo.Text = swd.LoadInfo;
                                lblLType.Text = swd.LoadType;
                                lblLCat.Text = swd.LoadCat;
                                lblTP.Text = swd.Phone1;
                                lblUD.Text = swd.UDocument;
                                lblCReg.Text = swd.VRDet;
                                lblMD.Text = swd.Add5;
                            }
                        }
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Rebuilds ddlDCargo with a placeholder whose value is empty, followed by each load type
        /// keyed by its SNO. A null list leaves only the placeholder, whose empty value Int64.Parse
        /// rejects on submit.
        /// </summary>
        public void dynamicLoad()
        {
            ddlDCargo.Items.Clear();
            ddlDCargo.Items.Add(new ListItem("Select Load Type", ""));
            List<Load> resp = ld.GetLoads();
            if (resp != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.Load datarow in resp)
                {
                    // The SNO is stored as text; the submit handler parses it back and also stores
                    // the item text as CargoLoad.
                    ddlDCargo.Items.Add(new ListItem(datarow.Load_Name, Convert.ToString(datarow.SNO)));
                }
            }
        }

        /// <summary>
        /// Same pattern as dynamicLoad for the load categories in ddlLoad. The category texts
        /// divisible and indivisible are compared case-insensitively by the handlers, so those
        /// spellings carry behaviour.
        /// </summary>
        public void dynamicLoadC()
        {
            ddlLoad.Items.Clear();
            ddlLoad.Items.Add(new ListItem("Select Load Category", ""));
            List<LoadC> resp = ldc.GetLoadCs();
            if (resp != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.LoadC datarow in resp)
                {
                    ddlLoad.Items.Add(new ListItem(datarow.LoadC_Name, Convert.ToString(datarow.SNO)));
                }
            }
        }
        /// <summary>
        /// Guards a button against double submission in two layers: a form onsubmit script that
        /// refuses a second submit once the form's submitted flag is set, and an onclick that first
        /// runs client validation and only then relabels the button with text, disables it and
        /// posts back. When validation fails the onclick returns true early, leaving the button
        /// enabled so the user can correct the form. The doubled braces in the format string are
        /// literal script braces, and {0} and {1} take the postback call and the label.
        /// </summary>
        public void AvoidMultipleSubmit(Button button, string text = "wait...")
        {
            Page.ClientScript.RegisterOnSubmitStatement(this.GetType(), "ServerForm", "if(this.submitted) return false; this.submitted = true;");
            button.Attributes.Add("onclick", string.Format("if(typeof(Page_ClientValidate)=='function' && !Page_ClientValidate()){{return true;}}" +
                "this.value='{1}';" +
                "this.disabled=true;{0}",
                ClientScript.GetPostBackEventReference(button, string.Empty), text));
        }
        /// <summary>
        /// Runs only when every validator on the page, including the captcha and upload size
        /// checks, has passed. It derives the application number, reads fee and limit settings,
        /// compares axle and gross weights with their limits, saves uploads, then either reports a
        /// blocking problem or stores the permit and its detail rows. Any exception in the whole
        /// sequence, including a number box that does not parse, ends in the generic failure alert.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    ApplicationStatus apstatus = new ApplicationStatus();
                    OverloadGVM omw = new OverloadGVM();
                    OverloadAxel om = new OverloadAxel();
                    AxelDetails ad = new AxelDetails();
                    WeightTicketAxel wta = new WeightTicketAxel();
                    WeightTicketGVM wt = new WeightTicketGVM();
                    BusinessLayer.BusinessEntities.Admin.Vehicle vc = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                    Tanesco_Height th = new Tanesco_Height();
                    P_Vehicle pv = new P_Vehicle();
                    VehicleRegistration vr = new VehicleRegistration();
                    EVRegistration evr = new EVRegistration();
                    PermitAmount pa = new PermitAmount();
                    Surcharge s = new Surcharge();
                    PermitDays pd = new PermitDays();
                    EText et = new EText();
                    SText srt = new SText();
                    S_SMTP smtp = new S_SMTP();
                    TRI_Info tri = new TRI_Info();
                    BusinessLayer.BusinessEntities.Employee.UserDetails ud = new UserDetails();
                    SText sm = new SText();
                    S_SMS ss = new S_SMS();
                    HorseRegistration hr = new HorseRegistration();
                    InvoiceDays id = new InvoiceDays();
                    // Tracks the rule that cargo named others needs a description; false blocks
                    // saving later.
                    bool fname = true;
                    long tweight = 0;
                    long axelweight = 0;
                    long totalweight = 0;
                    // Gross overload charge; it is added to the axle charges for the summary row
                    // and, in the billing path, for the bill.
                    decimal totalcharge = 0;
                    long veh_sno = 0;
                    long diffweight = 0;
                    long axeldiff = 0;
                    Random rand = new Random();
                    rand.Next(100000, 999999);
                    // Width and height are parsed up front; text that is not a number throws into
                    // the outer catch before anything is stored.
                    decimal twidth = decimal.Parse(txtWidth.Text);
                    float theight = float.Parse(txtHeight.Text);
                    float vh = 0;
                    long lastid = 0;
                    // The next application number is one more than the last stored id, falling
                    // back to 1 when the lookup throws. Example: a last id of 41 gives lastid 42,
                    // appn 1042 and the number EFP1042; a failing lookup gives EFP1001.
                    try
                    {
                        lastid = np.GetLastInsertedId() + 1;
                    }
                    catch
                    {
                        lastid = 1;
                    }
                    long appn = 1000 + lastid;
                    long pcharge = 0;
                    long scharge = 0;
                    // Validity in days for the bill expiry and the invoice expiry, defaulting to
                    // 10 when no setting row is returned.
                    BusinessLayer.BusinessEntities.Admin.InvoiceDays invoiceDays = id.GetVDays();
                    long invoiceD = 0;
                    if (invoiceDays != null)
                    {
                        invoiceD = invoiceDays.Valid_Days;
                    }
                    else
                    {
                        invoiceD = 10;
                    }
                    // A null result from GetSurchargeRate throws on the property read below and
                    // sends control to the failure alert.
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel weight_ticket = wta.GetSurchargeRate();
                    // appno prefixes every saved upload and identifies the weight ticket and the
                    // bill, so all records of one submission share it.
                    string appno = "EFP" + appn;
                    long rate = weight_ticket.Surcharge_Rate;
                    np.Permit_Application_No = "EFP" + appn;
                    wt.Permit_Application_No = "EFP" + appn;
                    // The height threshold stays 0 when no Tanesco_Height row exists, so then any
                    // positive laden height counts as above it and the fuTanesco upload is taken.
                    Tanesco_Height th1 = th.GetVHeight();
                    if (th1 != null)
                    {
                        vh = (float)th1.Height;
                    }
                    // Each settings lookup stores its row key on the gross weight ticket, so the
                    // ticket records which permit days, fee, surcharge, texts and SMTP setting
                    // applied. The Valid_Days, Fee and S_Surcharge reads need their rows to exist;
                    // a null row throws into the failure alert.
                    BusinessLayer.BusinessEntities.Admin.PermitDays pd1 = pd.GetVDays();
                    if (pd1 != null)
                    {
                        wt.PDays = pd1.SNO;
                    }
                    long availableDays = pd1.Valid_Days;
                    BusinessLayer.BusinessEntities.Admin.PermitAmount pa1 = pa.GetVFee();
                    if (pa1 != null)
                    {
                        wt.PFee = pa1.Permit_Fee_SNO;
                    }
                    // Base permit fee, added to the scaled overload charges when a bill is built.
                    pcharge = pa1.Fee;
                    BusinessLayer.BusinessEntities.Admin.Surcharge s1 = s.getSurcharge();
                    if (s1 != null)
                    {
                        wt.PSurcharge = s1.Sno;
                    }
                    // Surcharge multiplier for the billing path: when it is above zero it
                    // multiplies the combined overload charges.
                    scharge = s1.S_Surcharge;
                    BusinessLayer.BusinessEntities.Admin.EText et1 = et.getEText();
                    if (et1 != null)
                    {
                        wt.EText = et1.SNO;
                    }
                    BusinessLayer.BusinessEntities.Admin.SText srt1 = srt.getSText();
                    if (srt1 != null)
                    {
                        wt.SText = srt1.SNO;
                    }
                    BusinessLayer.BusinessEntities.Admin.S_SMTP smtp1 = smtp.getSMTPText();
                    if (smtp1 != null)
                    {
                        wt.SMTP = smtp1.SNO;
                    }
                    // An empty journey date leaves Application_Date unset here, but Date_Transport
                    // below parses the same text and throws on empty.
                    if (!string.IsNullOrEmpty(txtJDate.Text))
                    {
                        np.Application_Date = Convert.ToDateTime(txtJDate.Text);
                    }
                    // Choosing the cargo name others requires a description. The flag is acted on
                    // only after the weight checks, where it shows lblCDetails instead of saving.
                    if (ddlCName.SelectedItem.Text.ToLower() == "others" && string.IsNullOrEmpty(txtCDetails.Text.Trim()))
                    {
                        fname = false;
                    }
                    np.Cargo_Type = ddlCargo.SelectedValue;
                    // The cargo name value must be a number; the placeholder's empty value throws.
                    np.Cargo_Name = Int64.Parse(ddlCName.SelectedValue);
                    np.Cargo_Details = txtCDetails.Text;
                    wt.Cargo_Details = txtCDetails.Text;
                    // Stores txtTP with "255" in front; the same prefixed text is sent as
                    // PyrCellNum in the bill.
                    np.Trailer_No = "255" + txtTP.Text.Trim();
                    np.Axel_Configuration = ddlAC.SelectedItem.Text;
                    wt.Axel_Configuration = ddlAC.SelectedItem.Text;
                    string axelc = ddlAC.SelectedItem.Text;
                    // The axle configuration text is split on '-', '+' and '.' into axle numbers.
                    // Example: "1-2+3" becomes "1.2.3" and then the entries 1, 2 and 3, so the
                    // three boxes txtWeight0 to txtWeight2 are summed. The entry count, not
                    // No_Axels, decides how many boxes are read, so the two must agree or
                    // FindControl returns null and the text read throws.
                    string axele = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.');
                    string[] axler = axele.Split('.');
                    for (int li = 0; li < axler.Length; li++)
                    {
                        tweight += Int64.Parse(((TextBox)phPermit1.FindControl("txtWeight" + li)).Text);
                    }

                    // AxelCount_UP gives the allowed gross weight and the GVM calculation key for
                    // this vehicle type and configuration; with no match, totalweight and gvms
                    // stay 0.
                    long cargono = Int64.Parse(ddlCargo.SelectedValue);
                    long gvms = 0;
                    AxelDetails ad1 = ad.AxelCount_UP(cargono, ddlAC.SelectedItem.Text);
                    if (ad1 != null)
                    {
                        totalweight = ad1.Total_GVM;
                        wt.GVM_Allowed_Weight = totalweight;
                        gvms = ad1.Gvm_Cal_Sno;
                    }
                    wt.GVM_Actual_Weight = tweight;
                    // Gross overload is actual minus allowed. Example: axle weights 10000, 18000
                    // and 20000 sum to 48000; against an allowed 45000 the overload is 3000,
                    // GVMODWeight prices it, and its Charge_Amount becomes totalcharge. Zero or
                    // below means no overload and the three GVM overload fields are zeroed.
                    diffweight = tweight - totalweight;
                    if (diffweight > 0)
                    {
                        OverloadGVM omw1 = omw.GVMODWeight(diffweight);
                        wt.Overload_GVM_Weight = diffweight;
                        if (omw1 != null)
                        {
                            wt.GVM_Surcharge_Amount = omw1.Over_Gvm_Charg_Sno;
                            wt.Overload_GVM_Fee = omw1.Charge_Amount;
                            totalcharge = omw1.Charge_Amount;
                        }
                        else
                        {
                            wt.Overload_GVM_Fee = 0;
                        }
                    }
                    else
                    {
                        wt.Overload_GVM_Weight = 0;
                        wt.Overload_GVM_Fee = 0;
                        wt.GVM_Surcharge_Amount = 0;
                    }
                    // txtWT must parse as a whole number even though Total_Weight is replaced just
                    // below by the summed axle weights.
                    np.Total_Weight = Int64.Parse(txtWT.Text.Trim());
                    np.Total_Height = decimal.Parse(txtHeight.Text.Trim());
                    np.Total_Length = decimal.Parse(txtLength.Text.Trim());
                    np.Total_Width = decimal.Parse(txtWidth.Text.Trim());
                    np.Total_Weight = tweight;
                    // Laden mass must be a whole number here, although the mass band lookup
                    // further down parses the same text as a decimal.
                    np.Mass_Weight = Int64.Parse(txtMass.Text);
                    np.Route_From = txtFrom.Text;
                    wt.Route_From = txtFrom.Text;
                    np.Route_To = txtTo.Text;
                    wt.Route_To = txtTo.Text;
                    np.Route_Via = txtVia.Text;
                    wt.Route_Via = txtVia.Text;
                    wt.Transporter_Name = Session["Contact"].ToString();
                    wt.Driver = "Driver";
                    np.Status = "Process";
                    // Each optional upload is saved only when present and when its file name
                    // satisfies the page's regular-expression validators for that control.
                    // Path.GetFileName drops any client-side folder, and the application prefix
                    // keeps files of different applications apart. Example: permit.pdf for EFP1042
                    // is saved as EFP1042_permit.pdf under /Hire. Uploads are written before the
                    // checks that may stop the permit from being stored.
                    if (fuHire.HasFile && HasAllowedName(fuHire))
                    {
                        string DocName = System.IO.Path.GetFileName(fuHire.FileName);
                        fuHire.SaveAs(f_Path + "/Hire/" + appno + "_" + DocName);
                        np.Hire_CT = fuHire.PostedFile.ContentType;
                        np.Hire_FileName = appno + "_" + DocName;
                    }

                    if (fuImages.HasFile && HasAllowedName(fuImages))
                    {
                        string DocName = System.IO.Path.GetFileName(fuImages.FileName);
                        fuImages.SaveAs(f_Path + "/Drawings/" + appno + "_" + DocName);
                        np.Cargo_Drawings = appno + "_" + DocName;
                        np.Drawings_CT = fuImages.PostedFile.ContentType;
                    }
                    // The fuTanesco document and the TANESCO key on the ticket are taken only when
                    // the laden height exceeds the threshold, matching the row visibility the
                    // height handlers set.
                    if (theight > vh)
                    {
                        if (th1 != null)
                        {
                            wt.TANESCO = th1.SNO;
                        }
                        if (fuTanesco.HasFile && HasAllowedName(fuTanesco))
                        {
                            string DocName = System.IO.Path.GetFileName(fuTanesco.FileName);
                            fuTanesco.SaveAs(f_Path + "/Tanesco/" + appno + "_" + DocName);
                            np.Tanesco_Required = appno + "_" + DocName;
                            np.Tanesco_CT = fuTanesco.PostedFile.ContentType;
                        }

                    }
                    if (fuTan.HasFile && HasAllowedName(fuTan))
                    {
                        string DocName = System.IO.Path.GetFileName(fuTan.FileName);
                        fuTan.SaveAs(f_Path + "/Weight/" + appno + "_" + DocName);
                        np.Weight_Ticket = appno + "_" + DocName;
                        np.Weight_CT = fuTan.PostedFile.ContentType;
                    }
                    if (fuIND.HasFile && HasAllowedName(fuIND))
                    {
                        string DocName = System.IO.Path.GetFileName(fuIND.FileName);
                        fuIND.SaveAs(f_Path + "/Indivisible/" + appno + "_" + DocName);
                        np.Indivi_FileName = appno + "_" + DocName;
                        np.Indivi_CT = fuIND.PostedFile.ContentType;
                    }
                    np.Torre_Regno = txtCReg.Text.Trim();



                    // The width category decides the escort count, the police letter and the
                    // advertisement document. No_Of_Escor_Veh on the permit receives the
                    // category's Dim_Cat_Sno, while the escort loops further down use the
                    // category's own No_Of_Escor_Veh. txtNOP and txtNOV are parsed only when a
                    // police letter was uploaded.
                    CategoryDetails c = new CategoryDetails();
                    CategoryDetails cat = c.CheckCategoryDetails(twidth);
                    if (cat != null)
                    {
                        np.No_Of_Escor_Veh = cat.Dim_Cat_Sno;
                        if (cat.Letter_Trafic_Police == "yes")
                        {
                            if (fuPolice.HasFile && HasAllowedName(fuPolice))
                            {
                                string DocName = System.IO.Path.GetFileName(fuPolice.FileName);
                                fuPolice.SaveAs(f_Path + "/Police/" + appno + "_" + DocName);
                                np.Letter_Trafic_Police = appno + "_" + DocName;
                                np.Police_CT = fuPolice.PostedFile.ContentType;
                                np.No_Polices = long.Parse(txtNOP.Text);
                                np.No_Vehicles = long.Parse(txtNOV.Text);
                            }
                        }
                        if (cat.Advertisement == "yes")
                        {
                            if (fuAdvg.HasFile && HasAllowedName(fuAdvg))
                            {
                                string DocName = System.IO.Path.GetFileName(fuAdvg.FileName);
                                fuAdvg.SaveAs(f_Path + "/Advg/" + appno + "_" + DocName);
                                np.Advertisement = appno + "_" + DocName;
                                np.Advg_CT = fuAdvg.PostedFile.ContentType;
                            }
                        }
                    }


                    // Session["TID"] is unboxed as a long for both the owner and the audit field,
                    // so it must be stored as a boxed long.
                    np.Transporter_ID = (long)Session["TID"];

                    np.AuditBy = (long)Session["TID"];
                    // The laden mass selects a MassWeight band; the fuMass document is kept only
                    // when that band marks Doc1_Required as yes.
                    decimal m = decimal.Parse(txtMass.Text);
                    MassWeight mr = mw.CheckMassWeight(m);
                    if (mr != null)
                    {
                        if (mr.Doc1_Required == "yes")
                        {
                            if (fuMass.HasFile && HasAllowedName(fuMass))
                            {
                                string DocName = System.IO.Path.GetFileName(fuMass.FileName);
                                fuMass.SaveAs(f_Path + "/Mass/" + appno + "_" + DocName);
                                np.Mas_FileName = appno + "_" + DocName;
                                np.Mas_CT = fuMass.PostedFile.ContentType;
                            }
                        }
                    }
                    // When ddlVeh is "2" the hauler fields that ddlVeh_SelectedIndexChanged shows
                    // are copied; any other value stores empty hauler fields. OwnHire keeps the
                    // raw value either way.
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
                    // txtTo1 is filled by txtDate_TextChanged from the journey date plus the
                    // permit validity days; both boxes must parse as dates in the server culture.
                    np.Date_Transport = DateTime.Parse(txtJDate.Text);
                    np.To_Transport = DateTime.Parse(txtTo1.Text);
                    // Load type and category are stored as both text and SNO; their placeholders
                    // have empty values, so leaving either unselected throws on Int64.Parse.
                    np.CargoLoad = ddlDCargo.SelectedItem.Text;
                    np.CargoLoadNo = Int64.Parse(ddlDCargo.SelectedValue);
                    np.LoadCat = ddlLoad.SelectedItem.Text;
                    np.LoadNo = Int64.Parse(ddlLoad.SelectedValue);
                    np.OwnHire = ddlVeh.SelectedValue;
                    // Both flags start true and are cleared only when a repeated registration is
                    // found.
                    bool ign = true;
                    bool egn = true;
                    string ig = "";
                    string eg = "";
                    int totregs = 0;
                    // Repeat check across vehicle registrations: each pair i, j with i different
                    // from j is compared, and the first equal pair clears ign and stops both
                    // loops. Example: with three slots, txtVR1 "A1" and txtVR2 "A1" stop the
                    // search at i 1, j 2. The slot count comes from RegCount for the selected
                    // vehicle type and must match what dynamicRegistration built.
                    P_Vehicle vct = pv.RegCount(Int64.Parse(ddlCargo.SelectedValue));
                    totregs = vct.NO_Registrations;
                    for (int i = 1; i < totregs + 1; i++)
                    {
                        ig = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                        for (int j = 1; j < totregs + 1; j++)
                        {
                            if (i != j)
                            {
                                if (ig == ((TextBox)phAxel.FindControl("txtVR" + j)).Text)
                                {
                                    ign = false;
                                    break;
                                }
                            }
                        }
                        if (ign == false)
                        {
                            break;
                        }
                    }
                    // Escort checks run only when the vehicle registrations are distinct and the
                    // width category needs escorts. The first loop compares each vehicle
                    // registration with every escort registration; the second looks for repeats
                    // among the escort registrations and is skipped once egn is false. Either
                    // clash blocks saving with the repeat alert.
                    if (ign == true)
                    {
                        if (cat != null)
                        {
                            if (cat.No_Of_Escor_Veh > 0)
                            {
                                for (int i = 1; i < totregs + 1; i++)
                                {
                                    // phAxel is a PlaceHolder, which is not a naming container, so
                                    // FindControl searches the enclosing naming container and also
                                    // finds the txtEVR boxes that ERegistration added to phEscort.
                                    ig = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                                    for (int j = 1; j < cat.No_Of_Escor_Veh + 1; j++)
                                    {
                                        if (ig == ((TextBox)phAxel.FindControl("txtEVR" + j)).Text)
                                        {
                                            egn = false;
                                            break;
                                        }
                                    }
                                    if (egn == false)
                                    {
                                        break;
                                    }

                                }
                                for (int i = 1; i < cat.No_Of_Escor_Veh + 1; i++)
                                {
                                    if (egn == false)
                                    {
                                        break;
                                    }
                                    eg = ((TextBox)phAxel.FindControl("txtEVR" + i)).Text;
                                    for (int j = 1; j < cat.No_Of_Escor_Veh + 1; j++)
                                    {
                                        if (i != j)
                                        {
                                            if (eg == ((TextBox)phAxel.FindControl("txtEVR" + j)).Text)
                                            {
                                                egn = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (egn == false)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Builds the per-axle calculation keys for this GVM calculation as a
                    // comma-joined string and splits it, so axels[k] is the key for the axle at
                    // position k. ad1 must be non-null here; an empty key list leaves one empty
                    // entry that Int64.Parse rejects, and fewer keys than axles runs past the
                    // array; each case ends in the failure alert.
                    string span = "";
                    List<AxelDetails> resp = ad.AxelWeight_SNo_List(ad1.Gvm_Cal_Sno);
                    foreach (AxelDetails datarow in resp)
                    {
                        if (string.IsNullOrEmpty(span))
                        {
                            span = datarow.Gvm_Cal_Sno.ToString();
                        }
                        else
                        {
                            span = span + "," + datarow.Gvm_Cal_Sno.ToString();
                        }
                    }
                    string[] axels = span.Split(',');
                    bool actweight = true;
                    // Each entered axle weight is compared with the allowed weight
                    // AxelWeight_Auto_SNO returns for the configuration, axle number, GVM key and
                    // per-axle key. The first axle above its allowance clears actweight and stops
                    // the loop; axles with no matching row are skipped. Example: 11000 entered
                    // against an allowed 10000 gives axeldiff 1000 and actweight false.
                    for (int j1 = 0; j1 < axler.Length; j1++)
                    {
                        axelweight = Int64.Parse(((TextBox)phPermit1.FindControl("txtWeight" + j1)).Text);
                        AxelDetails ad2 = ad.AxelWeight_Auto_SNO(axelc, Int64.Parse(axler[j1].ToString()), gvms, Int64.Parse(axels[j1].ToString()));
                        if (ad2 != null)
                        {
                            veh_sno = ad2.Axel_Allowed_Weight;
                            axeldiff = axelweight - veh_sno;
                            if (axeldiff > 0)
                            {
                                actweight = false;
                                break;
                            }
                        }
                    }
                    // Any gross or axle overload needs both the drawings in fuImages and the
                    // weight ticket in fuTan; each absent one shows its label and takes focus, and
                    // nothing is stored. The remaining checks run only once this gate passes, so
                    // these upload messages come before the description and repeat messages.
                    if ((diffweight > 0 || actweight == false) && (fuImages.HasFile == false || fuTan.HasFile == false))
                    {
                        if (fuImages.HasFile == false)
                        {
                            lblfuImages.Visible = true;
                            fuImages.Focus();
                        }
                        else
                        {
                            lblfuImages.Visible = false;
                        }
                        if (fuTan.HasFile == false)
                        {
                            lblfuTan.Visible = true;
                            fuTan.Focus();
                        }
                        else
                        {
                            lblfuTan.Visible = false;
                        }
                    }
                    else
                    {
                        // Remaining order: a description for others first, then repeated
                        // registrations, and only then are the permit and its detail rows stored.
                        if (fname == false)
                        {
                            lblCDetails.Visible = true;
                            txtCDetails.Focus();
                        }
                        else if (ign == false || egn == false)
                        {
                            Alert1(this.Page, "Registration numbers of vehicles and escort vehicles must not repeat");
                        }
                        else
                        {
                            // AddPermit stores the main record and returns its key, kept in pano
                            // and later used as the application number for status, comment and
                            // invoice rows. Each write below is a separate call; an exception
                            // part-way reaches the failure alert after the earlier calls have
                            // returned.
                            pano = np.AddPermit(np);
                            axelweight = 0;
                            // The same object is refilled and passed to AddVehicle nine times,
                            // once per Type string. Length, Height, Width and Mass carry the
                            // unladen, load and laden boxes (the 2-suffixed, 1-suffixed and plain
                            // boxes); the five overhang entries carry only a laden value. The Type
                            // strings are stored as written, so respelling them changes the stored
                            // rows.
                            ti.Application_No = "EFP" + appn;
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
                            // For each registration slot the registration and certificate texts
                            // are stored against the vehicle type. A horse or trailer card is
                            // saved only when that slot's upload is present and its name passes
                            // HasAllowedName, as appno_slot_name under /Horse so slots with the
                            // same file name do not clash. Example: slot 2 of EFP1042 with
                            // card.pdf becomes EFP1042_2_card.pdf.
                            for (int i = 1; i < totregs + 1; i++)
                            {
                                vr.Vehicle_SNO = Int64.Parse(ddlCargo.SelectedValue);
                                vr.Permit_App_No = "EFP" + appn;
                                vr.Registration_No = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                                vr.Certificate_No = ((TextBox)phAxel.FindControl("txtCR" + i)).Text;
                                vr.AddVehicleRegistration(vr);
                                if (((FileUpload)phHorse.FindControl("fuHorse" + i)).HasFile && HasAllowedName((FileUpload)phHorse.FindControl("fuHorse" + i)))
                                {
                                    hr.Vehicle_SNO = Int64.Parse(ddlCargo.SelectedValue);
                                    hr.Permit_App_No = "EFP" + appn;
                                    string horse = System.IO.Path.GetFileName(((FileUpload)phHorse.FindControl("fuHorse" + i)).FileName);
                                    ((FileUpload)phHorse.FindControl("fuHorse" + i)).SaveAs(f_Path + "/Horse/" + appno + "_" + i + "_" + horse);
                                    hr.Horse_CT = ((FileUpload)phHorse.FindControl("fuHorse" + i)).PostedFile.ContentType;
                                    hr.Horse_FileName = appno + "_" + i + "_" + horse;
                                    hr.AddHorseRegistration(hr);
                                }
                            }
                            // One escort registration row per required escort, pairing the
                            // selected value of ddlEType j with the text of txtEVR j; an
                            // unselected type has an empty value, which throws on Int64.Parse.
                            if (cat != null)
                            {
                                if (cat.No_Of_Escor_Veh > 0)
                                {
                                    for (int i = 1; i < cat.No_Of_Escor_Veh + 1; i++)
                                    {
                                        evr.Vehicle_SNO = Int64.Parse(((DropDownList)phEscort.FindControl("ddlEType" + i)).SelectedValue);
                                        evr.Permit_App_No = "EFP" + appn;
                                        evr.Registration_No = ((TextBox)phAxel.FindControl("txtEVR" + i)).Text;
                                        evr.AddEVehicleRegistration(evr);
                                    }
                                }
                            }
                            long axel_sno = 0;
                            // AddWeightGVM stores the gross weight ticket and returns its key,
                            // which each axle row and the surcharge summary below point to.
                            axel_sno = wt.AddWeightGVM(wt);
                            long payid = pano;
                            decimal total = 0;
                            // One axle row per axle position with its actual weight, spacing and
                            // allowed weight. When an axle is over its allowance, AxelODWeight
                            // prices the excess; if the allowed-weight row has a GSno of 1 to 4,
                            // the matching Group1 to Group4 value becomes Adjusted_Weight and Fees
                            // and is added to total, otherwise Charge_Amount is. Example: an
                            // excess with GSno 2 adds Group2 to total and stores it as Fees.
                            for (int i = 0; i < axler.Length; i++)
                            {
                                wta.Weight_Ticket_SNo = axel_sno;
                                wta.Axel_No = axler[i].ToString();
                                axelweight = Int64.Parse(((TextBox)phPermit1.FindControl("txtWeight" + i)).Text);
                                wta.Axel_Actual_Weight = axelweight;
                                wta.Axle_Space = ((TextBox)phPermit1.FindControl("txtSpace" + i)).Text;

                                AxelDetails ad2 = ad.AxelWeight_Auto_SNO(axelc, Int64.Parse(axler[i].ToString()), gvms, Int64.Parse(axels[i].ToString()));
                                if (ad2 != null)
                                {
                                    veh_sno = ad2.Axel_Allowed_Weight;
                                    wta.Axel_Allowed_Weight = veh_sno;
                                    axeldiff = axelweight - veh_sno;
                                    if (axeldiff > 0)
                                    {
                                        wta.Overload_Weight = axeldiff;
                                        OverloadAxel overloadAxel = om.AxelODWeight(wta.Overload_Weight);
                                        if (overloadAxel != null)
                                        {
                                            // Adjusted_Weight first takes the charge row's
                                            // Over_Charg_Sno and is overwritten by the group value
                                            // when GSno is 1 to 4. The group values are nullable,
                                            // and .Value throws when the matched group is null.
                                            wta.Adjusted_Weight = overloadAxel.Over_Charg_Sno;
                                            if (ad2.GSno == 1 && ad2.GSno != null)
                                            {
                                                wta.Adjusted_Weight = (long)overloadAxel.Group1.Value;
                                            }
                                            if (ad2.GSno == 2 && ad2.GSno != null)
                                            {
                                                wta.Adjusted_Weight = (long)overloadAxel.Group2.Value;
                                            }
                                            if (ad2.GSno == 3 && ad2.GSno != null)
                                            {
                                                wta.Adjusted_Weight = (long)overloadAxel.Group3.Value;
                                            }
                                            if (ad2.GSno == 4 && ad2.GSno != null)
                                            {
                                                wta.Adjusted_Weight = (long)overloadAxel.Group4.Value;
                                            }
                                            // Fees first takes Charge_Amount and keeps it only
                                            // when GSno is outside 1 to 4. A null GSno fails each
                                            // group test and the range test, so it is charged
                                            // Charge_Amount as well.
                                            wta.Fees = overloadAxel.Charge_Amount;
                                            if (!(ad2.GSno >= 1 && ad2.GSno <= 4))
                                            {
                                                total += overloadAxel.Charge_Amount;
                                            }
                                            if (ad2.GSno == 1 && ad2.GSno != null)
                                            {
                                                wta.Fees = overloadAxel.Group1.Value;
                                                total += overloadAxel.Group1.Value;
                                            }
                                            if (ad2.GSno == 2 && ad2.GSno != null)
                                            {
                                                wta.Fees = overloadAxel.Group2.Value;
                                                total += overloadAxel.Group2.Value;
                                            }
                                            if (ad2.GSno == 3 && ad2.GSno != null)
                                            {
                                                wta.Fees = overloadAxel.Group3.Value;
                                                total += overloadAxel.Group3.Value;
                                            }
                                            if (ad2.GSno == 4 && ad2.GSno != null)
                                            {
                                                wta.Fees = overloadAxel.Group4.Value;
                                                total += overloadAxel.Group4.Value;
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
                            // Summary row for the whole ticket: Surcharge holds the axle charges
                            // and Axel_GVM_Surcharge adds the gross overload charge. Example:
                            // totalcharge 500 and total 300 store 300 and 800 with the type
                            // gvmaxel.
                            wta.Weight_Ticket_SNo = axel_sno;
                            wta.Surcharge = total;
                            wta.Axel_GVM_Surcharge = totalcharge + total;
                            wta.Surcharge_Type = "gvmaxel";
                            wta.AxelSurcharge(wta);

                            // An unstable load type, a divisible or indivisible category and the
                            // cargo name animals, all compared case-insensitively, take the
                            // automatic billing path: the application is billed and approved for
                            // payment at once, and the method returns before the ALC status and
                            // SMS steps below.
                            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
                            {
                                if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                                {
                                    if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                                    {
                                        decimal newamt = 0;
                                        // Stays at the default DateTime when no conversion row is
                                        // found; it is stored as the invoice's Exchange_Date.
                                        DateTime pyear = default(DateTime);

                                        // Bill amount: the overload charges, multiplied by the
                                        // surcharge setting when it is above zero, plus the base
                                        // fee, then converted by the latest Spot_Selling rate.
                                        // Example: charges 0, fee 100 and rate 2300.5 give newamt
                                        // 100 and curf 230050. With no conversion row the rate
                                        // stays 0, so the bill amount is 0.
                                        decimal cfee1 = (totalcharge + total);
                                        if (scharge > 0)
                                        {
                                            cfee1 = cfee1 * scharge;
                                        }
                                        newamt = pcharge + cfee1;
                                        decimal twice = 0;
                                        decimal curf = 0;
                                        DollarConversion d = dc.GetLatestConversion();
                                        if (d != null)
                                        {
                                            pyear = d.Payment_Date;
                                            // Spot_Selling is text and must parse as a decimal in
                                            // the server culture, or the failure alert is shown
                                            // after the permit rows were stored.
                                            twice = decimal.Parse(d.Spot_Selling);
                                        }
                                        curf = newamt * twice;
                                        // The payer name follows the same rule as the prefilled
                                        // applicant: company name, else contact person.
                                        BusinessLayer.BusinessEntities.Transporter.Registration regd = empUser.GetRegDetails((long)Session["TID"]);
                                        string apname = "";
                                        if (!string.IsNullOrEmpty(regd.Transporter_Name))
                                        {
                                            apname = regd.Transporter_Name;
                                        }
                                        else
                                        {
                                            apname = regd.Contact_Person;
                                        }
                                        // The bill expiry is now plus the invoice validity days;
                                        // the invoice record uses the same offset.
                                        DateTime transd;
                                        transd = DateTime.Now;
                                        transd = transd.AddDays(invoiceD);

                                        // The active DSE holder's employee id becomes the author
                                        // of the automatic comment; a null result from
                                        // ViewDesignation_Active1 throws into the failure alert.
                                        UserDetails ud1 = ud.ViewDesignation_Active1("DSE");
                                        ud.GetEmpDetails(ud1.Emp_Details_ID);
                                        ASCIIEncoding asci = new ASCIIEncoding();

                                        // The bill request is assembled as a string in a fixed
                                        // element order. Only the payer name and the generated-by
                                        // texts pass through Utility.escapeXML; the email, phone
                                        // and amounts are inserted as they are. Dates use the
                                        // format yyyy-MM-ddTHH:mm:ss in server local time.
                                        string send = "<gepgBillSubReq><BillHdr><SpCode>SP_CODE_PLACEHOLDER</SpCode><RtrRespFlg>true</RtrRespFlg></BillHdr><BillTrxInf>";

                                        send += "<BillId>EFP" + appn + "</BillId>" +
                                                    "<SubSpCode>1001</SubSpCode>" +
                                                   "<SpSysId>SP_SYSID_PLACEHOLDER</SpSysId>";

                                        // Casting to long truncates toward zero, so a converted
                                        // amount of 230050.9 is sent as 230050 in each amount
                                        // element.
                                        send += "<BillAmt>" + ((long)curf) + "</BillAmt>" +
                                                     "<MiscAmt>0</MiscAmt>" +
                                                     "<BillExprDt>" + transd.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillExprDt>";

                                        send += "<PyrId>" + Utility.escapeXML(apname) + "</PyrId>" +
                                                    "<PyrName>" + Utility.escapeXML(apname) + "</PyrName>" +
                                                    "<BillDesc>Bill Number EFP" + appn + "</BillDesc>";

                                        send += "<BillGenDt>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillGenDt>" +
                       "<BillGenBy>" + Utility.escapeXML("Automatic Invoice") + "</BillGenBy>" +
                       "<BillApprBy>" + Utility.escapeXML("Automatic Invoice") + "</BillApprBy>";
                                        send += "<PyrCellNum>255" + txtTP.Text.Trim() + "</PyrCellNum>" +
                                                     "<PyrEmail>" + regd.Email_ID + "</PyrEmail>";
                                        send += "<Ccy>TZS</Ccy>" +
                        "<BillEqvAmt>" + ((long)curf) + "</BillEqvAmt>" +
                        "<RemFlag>true</RemFlag>" +
                       "<BillPayOpt>3</BillPayOpt>" +
                           "<BillItems><BillItem>";

                                        send += "<BillItemRef>EFP" + appn + "</BillItemRef>" +
                                                   "<UseItemRefOnPay>N</UseItemRefOnPay>" +
                                                    "<BillItemAmt>" + ((long)curf) + "</BillItemAmt>";
                                        send += "<BillItemEqvAmt>" + ((long)curf) + "</BillItemEqvAmt>" +
                                                "<BillItemMiscAmt>0</BillItemMiscAmt>" +
                                                "<GfsCode>142202580001</GfsCode></BillItem></BillItems></BillTrxInf></gepgBillSubReq>";

                                        // The signature covers the bill request element exactly as
                                        // built, not the Gepg wrapper, and is Base64-encoded into
                                        // gepgSignature; any edit to send belongs before this
                                        // call.
                                        byte[] signature = inv.Sign(send, "ALPS");
                                        string sign = Convert.ToBase64String(signature);
                                        string doc = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                                        doc += "<Gepg>";
                                        doc += send;
                                        doc += "<gepgSignature>" + sign + "</gepgSignature>";
                                        doc += "</Gepg>";
                                        List<KeyValuePair<string, string>> urlData = new List<KeyValuePair<string, string>>();
                                        // A six-character reference drawn from digits and
                                        // upper-case letters names the three archive files of this
                                        // request. When a file with that name already exists, it
                                        // is left as it is and the new content is not written.
                                        string RandomReference = string.Empty;
                                        Random random = new Random();
                                        const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                                        StringBuilder builder = new StringBuilder();
                                        for (int i = 0; i < 6; i++)
                                        {
                                            builder.Append(chars[random.Next(chars.Length)]);
                                        }
                                        RandomReference = builder.ToString();
                                        string file_path = WebConfigurationManager.AppSettings["FilePath"].ToString();
                                        string fullPath_Sub = file_path + "/XML_Sub/" + RandomReference + ".xml";
                                        string fullPath_Sub1 = file_path + "/XML_Sub1/" + RandomReference + ".xml";
                                        string fullPath_STA = file_path + "/XML_STA/" + RandomReference + ".xml";
                                        // The XML_Sub archive holds the two header values as text
                                        // followed by the signed document, XML_Sub1 holds the
                                        // unsigned request, and XML_STA holds the server's reply.
                                        string headers = "Gepg-Com=default.sp.in Gepg-Code=SP_CODE_PLACEHOLDER";
                                        headers += doc;
                                        FileStream fs = null;
                                        // File.Create makes the empty file and the using block
                                        // closes it again, so WriteAllText can open the same path
                                        // and write the content.
                                        if (!File.Exists(fullPath_Sub))
                                        {
                                            using (fs = File.Create(fullPath_Sub))
                                            {

                                            }
                                            File.WriteAllText(fullPath_Sub, headers);
                                            fs.Close();
                                        }
                                        FileStream fs1 = null;
                                        if (!File.Exists(fullPath_Sub1))
                                        {
                                            using (fs1 = File.Create(fullPath_Sub1))
                                            {

                                            }
                                            File.WriteAllText(fullPath_Sub1, send);
                                            fs1.Close();
                                        }
                                        // Posts the signed document to the GePGServer setting plus
                                        // /api/bill/sigqrequest with the Gepg-Com and Gepg-Code
                                        // headers. The body is encoded as ASCII, so a character
                                        // outside ASCII in the payer name or email is sent as '?';
                                        // ContentLength is set from the encoded bytes before the
                                        // request stream is opened.
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigqrequest");
                                        var body = new XmlDocument();

                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/xml";
                                        httpWebRequest.Accept = "application/xml";
                                        httpWebRequest.Headers["Gepg-Com"] = "default.sp.in";
                                        httpWebRequest.Headers["Gepg-Code"] = "SP_CODE_PLACEHOLDER";

                                        var data = System.Text.Encoding.ASCII.GetBytes(doc);

                                        httpWebRequest.ContentLength = data.Length;
                                        var stream = httpWebRequest.GetRequestStream();
                                        stream.Write(data, 0, data.Length);
                                        stream.Close();
                                        // GetResponse throws on an error status or a network
                                        // failure, and the reply must be XML holding TrxStsCode
                                        // and gepgSignature elements, or SelectSingleNode returns
                                        // null and the InnerText read throws. Each case ends in
                                        // the failure alert with the permit rows above already
                                        // stored.
                                        var response1 = (HttpWebResponse)httpWebRequest.GetResponse();
                                        StreamReader streamReader = new StreamReader(response1.GetResponseStream(), System.Text.Encoding.Default);
                                        string result = streamReader.ReadToEnd();
                                        body.LoadXml(result);
                                        streamReader.Close();
                                        response1.Close();
                                        string status = body.SelectSingleNode("//TrxStsCode").InnerText;
                                        string signature1 = body.SelectSingleNode("//gepgSignature").InnerText;
                                        FileStream fs2 = null;
                                        if (!File.Exists(fullPath_STA))
                                        {
                                            using (fs2 = File.Create(fullPath_STA))
                                            {

                                            }
                                            File.WriteAllText(fullPath_STA, result);
                                            fs2.Close();
                                        }
                                        // The automatic path records the decision under the DSE
                                        // designation: an Approved for Payment comment, a status
                                        // row with Status_ID 0 and Comments_Forward yes, and the
                                        // permit status moved to Waiting for Control No.
                                        acc.Emp_Detail_ID = ud1.Emp_Details_ID;
                                        acc.Application_No = payid;
                                        acc.Transporter_ID = (long)Session["TID"];
                                        acc.Comments = "Automatic Invoice";
                                        acc.FullName = "Automatic Invoice";
                                        acc.Designation = "DSE";
                                        acc.Status = "Approved for Payment";
                                        acc.Status_ID = 0;
                                        acc.Comments_Given = "Applicant";
                                        acc.Comments_From = "Applicant";
                                        acc.AuditBy = (long)Session["TID"];
                                        acc.InsertComments(acc);

                                        apstatus.Application_No = payid;
                                        apstatus.Status_ID = 0;
                                        apstatus.Status = "Approved for Payment";
                                        apstatus.Comments_From = "Applicant";
                                        apstatus.Comments_Forward = "yes";
                                        apstatus.AddStatus(apstatus);

                                        viewPermit.Application_No = pano;
                                        viewPermit.Status = "Waiting for Control No";
                                        viewPermit.UpdateStatus(viewPermit);
                                        // The invoice key is one more than the last invoice id, or
                                        // the fixed number 2341201 when the lookup throws. The
                                        // invoice stores the base fee, the scaled charges, the
                                        // total, the truncated local amount, the rate and its
                                        // Payment_Date.
                                        long millId = 0;
                                        try
                                        {
                                            millId = inv.GetLastInsertedId() + 1;
                                        }
                                        catch
                                        {
                                            millId = 2341201;
                                        }
                                        inv.SNO = millId;
                                        inv.Permit_Application_No = "EFP" + appn;
                                        inv.Permit_Fee = pcharge;
                                        inv.Surcharge_Fee = cfee1;
                                        inv.Paid_Fee = 0;
                                        inv.Total_Fee = newamt;
                                        inv.AuditBy = long.Parse(Session["TID"].ToString());
                                        inv.Expired_Date = DateTime.Now.AddDays(invoiceD);
                                        // Total_Fee_Local is the same truncated amount that was
                                        // sent in the bill.
                                        inv.Total_Fee_Local = (long)curf;
                                        inv.BOT = twice;
                                        inv.Exchange_Date = pyear;
                                        inv.AddInvoice(inv);

                                        // Alert navigates to Dashboard.aspx after the message; the
                                        // return skips the ALC status and SMS steps.
                                        Alert(this.Page, "Your permit application successfully approved for payment");
                                        return;
                                    }
                                }
                            }
                            // Every submission outside the automatic billing path is stored with
                            // status ALC, Status_ID 1 and Comments_Forward yes.
                            apstatus.Application_No = payid;
                            apstatus.Status_ID = 1;
                            apstatus.Status = "ALC";
                            apstatus.Comments_From = "Applicant";
                            apstatus.Comments_Forward = "yes";
                            apstatus.AddStatus(apstatus);
                            // Messages go out only when an SMS setting row exists: each mobile in
                            // the ALC list gets SMS text 1, and the DSE holder gets SMS text 20,
                            // each prefixed with the application number. Any failure here is
                            // swallowed, so the success alert still follows even when no message
                            // was sent.
                            try
                            {
                                BusinessLayer.BusinessEntities.Admin.S_SMS smst = ss.getSMSText();
                                if (smst != null)
                                {
                                    List<UserDetails> umd = ud.GetMobileList("ALC");
                                    BusinessLayer.BusinessEntities.Admin.SText m_smst = sm.GetSMST("1");
                                    if (umd != null)
                                    {
                                        foreach (UserDetails udm in umd)
                                        {
                                            // ValidateSMSText is checked per recipient; when it is
                                            // false, nobody in the list receives text 1.
                                            if (sm.ValidateSMSText("1"))
                                            {
                                                string username = smst.UserName;
                                                // PWD is decoded with Utility.DecodeFrom64 before it
                                                // is passed to PushSMS.
                                                string pwd = Utility.DecodeFrom64(smst.PWD);
                                                string source = smst.From_Address;
                                                string msg = "Application No : EFP" + appn + " " + m_smst.E_Text;
                                                string mobile = udm.Mobile_Number;
                                                // A number is prefixed with "255" only when "255"
                                                // appears nowhere in it; a number holding those
                                                // digits anywhere is sent unchanged.
                                                if (!mobile.Contains("255"))
                                                {
                                                    mobile = "255" + mobile;
                                                }
                                                string service = smst.Mobile_Service;

                                                SMSGateway.PushSMS(pwd, username, source, service, msg, mobile);
                                            }
                                        }
                                    }
                                }
                                if (smst != null)
                                {
                                    UserDetails umd = ud.GetMobile("DSE");
                                    BusinessLayer.BusinessEntities.Admin.SText m_smst = sm.GetSMST("20");
                                    // A null result from GetMobile throws here and is swallowed by
                                    // the catch, which skips this message and nothing else.
                                    if (!string.IsNullOrEmpty(umd.Mobile_Number))
                                    {
                                        if (sm.ValidateSMSText("20"))
                                        {
                                            string username = smst.UserName;
                                            string pwd = Utility.DecodeFrom64(smst.PWD);
                                            string source = smst.From_Address;
                                            string msg = "Application No : EFP" + appn + " " + m_smst.E_Text;
                                            string mobile = umd.Mobile_Number;
                                            if (!mobile.Contains("255"))
                                            {
                                                mobile = "255" + mobile;
                                            }
                                            string service = smst.Mobile_Service;

                                            SMSGateway.PushSMS(pwd, username, source, service, msg, mobile);
                                        }
                                    }
                                }
                            }
                            catch { }
                            // The success alert also navigates to Dashboard.aspx.
                            Alert(this.Page, "Your permit application successfully submitted");
                        }
                    }
                }
                catch (Exception)
                {
                    // Every exception from parsing, lookups, file saving, storage or the bill
                    // request lands here. Alert1 does not navigate away, so the filled form stays
                    // on screen for correction.
                    Alert1(this.Page, "Unable to submit the application. Please check the entered details.");
                }
            }
        }

        /// <summary>
        /// Re-runs on the server each RegularExpressionValidator that targets this upload and
        /// requires the whole file name to match. Regex.Match may find a match inside the name, so
        /// the index and length test turns it into a full match. Example: with the horse-card
        /// pattern, "card 1.pdf" matches from index 0 over its full length and passes, while
        /// "a#b.pdf" only matches "b.pdf" from index 2 and fails. A null FileName counts as empty,
        /// and an upload with no such validator passes.
        /// </summary>
        private bool HasAllowedName(FileUpload upload)
        {
            string name = upload.FileName ?? string.Empty;
            foreach (IValidator v in Page.Validators)
            {
                RegularExpressionValidator re = v as RegularExpressionValidator;
                if (re != null && re.ControlToValidate == upload.ID && !string.IsNullOrEmpty(re.ValidationExpression))
                {
                    Match m = Regex.Match(name, re.ValidationExpression);
                    if (!(m.Success && m.Index == 0 && m.Length == name.Length))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a six-character code from 62 digits and letters with a cryptographic random
        /// source and stores it in Session["captcha"] for cvCaptcha_ServerValidate. The ticks query
        /// string gives the image a new URL each time, so the browser fetches it again instead of
        /// reusing a cached picture. Any exception is swallowed, and the code already in session
        /// stays.
        /// </summary>
        private void FillCapctha()
        {
            try
            {
                string combination = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
                StringBuilder captcha = new StringBuilder();
                using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
                {
                    byte[] data = new byte[4];
                    for (int i = 0; i < 6; i++)
                    {
                        random.GetBytes(data);
                        // Each character uses a fresh four-byte draw reduced modulo 62. Example: a
                        // draw of 4000000000 leaves remainder 2 and picks '2'.
                        captcha.Append(combination[(int)(BitConverter.ToUInt32(data, 0) % (uint)combination.Length)]);
                    }
                }
                Session["captcha"] = captcha.ToString();
                imgCaptcha.ImageUrl = "GenerateCaptcha.aspx?" + DateTime.Now.Ticks.ToString();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Issues a new captcha code, so the one shown before stops validating.
        /// </summary>
        protected void imgCaptcha1_Click(object sender, EventArgs e)
        {
            FillCapctha();
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the code in session; no code in session fails
        /// validation, which keeps btnSubmit_Click from running through Page.IsValid.
        /// </summary>
        protected void cvCaptcha_ServerValidate(object source, ServerValidateEventArgs args)
        {

            if (Session["captcha"] == null || Session["captcha"].ToString() != txtCaptcha.Text)
            {
                args.IsValid = false;
                txtCaptcha.Focus();
                return;
            }
            else
            {
                args.IsValid = true;
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recomputes which extra document rows apply when the width changes: the width category
        /// controls the police letter and counts, the advertisement and the escort section, and the
        /// height threshold controls the fuTanesco rows. Width and height must both parse,
        /// otherwise the handler returns with nothing changed and focus left in place. With no
        /// category for the width, only the focus moves.
        /// </summary>
        protected void txtWidth_TextChanged(object sender, EventArgs e)
        {
            decimal twidth;
            float theight;
            if (!Decimal.TryParse(txtWidth.Text, out twidth) || !float.TryParse(txtHeight.Text, out theight))
                return;
            CategoryDetails c = new CategoryDetails();
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height th = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
            Tanesco_Height th1;
            CategoryDetails cat = c.CheckCategoryDetails(twidth);
            float vh = 0;
            th1 = th.GetVHeight();
            if (th1 != null)
            {
                vh = (float)th1.Height;
            }
            if (cat != null)
            {
                if (cat.Letter_Trafic_Police == "yes")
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
                if (theight > vh)
                {
                    trTanesco.Visible = true;
                    trgTanesco.Visible = true;
                }
                else
                {
                    trTanesco.Visible = false;
                    trgTanesco.Visible = false;
                }
                if (cat.Advertisement == "yes")
                {
                    trAdvg.Visible = true;
                    trgAdvg.Visible = true;
                }
                else
                {
                    trAdvg.Visible = false;
                    trgAdvg.Visible = false;
                }
                // Page_Load has already built the escort rows for this width in the same request,
                // because the posted width is loaded before Page_Load runs; this only toggles the
                // placeholder.
                if (cat.No_Of_Escor_Veh > 0)
                {
                    phEscort.Visible = true;
                }
                else
                {
                    phEscort.Visible = false;
                }
            }
            txtMass2.Focus();
        }

        /// <summary>
        /// Shows the mass document rows when the laden mass falls in a MassWeight band with
        /// Doc1_Required yes and hides them for other bands; with no band the rows keep their
        /// state. Text that is not a number throws from Decimal.Parse.
        /// </summary>
        protected void txtMass_TextChanged(object sender, EventArgs e)
        {
            decimal m = Decimal.Parse(txtMass.Text);
            MassWeight mr = mw.CheckMassWeight(m);
            if (mr != null)
            {
                if (mr.Doc1_Required == "yes")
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
            txtHang.Focus();
        }
        /// <summary>
        /// Refills ddlAC with the axle configurations for the selected vehicle type. The
        /// configuration text serves as both label and value, because the submit handler and
        /// dynamicTextboxes_change parse that text into axle numbers.
        /// </summary>
        public void dynamicAxels()
        {
            ddlAC.Items.Clear();
            ddlAC.Items.Add(new ListItem("Select Axle Configuration", ""));
            AxelDetails ad = new AxelDetails();
            long rsno = long.Parse(ddlCargo.SelectedValue);
            List<AxelDetails> resp = ad.GetTypeAxel(rsno);
            foreach (BusinessLayer.BusinessEntities.Admin.AxelDetails datarow in resp)
            {
                ddlAC.Items.Add(new ListItem(datarow.Axel_Configuration, Convert.ToString(datarow.Axel_Configuration)));


            }
        }
        /// <summary>
        /// Refills ddlCargo with vehicle types keyed by Vehicle_SNO; that value feeds RegCount,
        /// AxelCount and GLegal elsewhere, so it must parse as a long once a type is chosen.
        /// </summary>
        public void dynamicCargoTypes()
        {
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new ListItem("Select Vehicle Type", ""));
            P_Vehicle pv = new P_Vehicle();
            List<P_Vehicle> response = pv.GetVehicles();
            if (response != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.P_Vehicle datarow in response)
                {
                    ddlCargo.Items.Add(new ListItem(datarow.Vehicle_Name, Convert.ToString(datarow.Vehicle_SNO)));
                }
            }
        }
        /// <summary>
        /// Refills ddlCName with the cargo names for the chosen load type, asking for load 0 when
        /// no load type is selected. Other handlers compare the names by text (others, towing,
        /// animals, ignoring case), so those spellings carry behaviour.
        /// </summary>
        public void dynamicCargoNames()
        {
            ddlCName.Items.Clear();
            ddlCName.Items.Add(new ListItem("Select Load Name", ""));
            Int64 load = 0;
            if (string.IsNullOrEmpty(ddlDCargo.SelectedValue))
            {
                load = 0;
            }
            else
            {
                load = Int64.Parse(ddlDCargo.SelectedValue);
            }
            Cargo pv = new Cargo();
            List<Cargo> response = pv.GetCargos_New1(load);
            if (response != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.Cargo datarow in response)
                {
                    ddlCName.Items.Add(new ListItem(datarow.Cargo_Name, Convert.ToString(datarow.SNO)));
                }
            }
        }
        /// <summary>
        /// Builds one weight box per axle into phPermit in an inline layout, each with a required
        /// check, a digits-only check and an auto-postback that recomputes the total. It shares the
        /// txtWeight ids with dynamicTextboxes123 but uses the validator ids rfvWeight and
        /// revWeight; building both in one request would repeat the txtWeight ids.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails ad = new AxelDetails();
            long axle;
            long rsno = long.Parse(ddlCargo.SelectedValue);
            AxelDetails ad1 = ad.AxelCount(rsno, ddlAC.SelectedItem.Text);
            if (ad1 != null)
            {
                axle = ad1.No_Axels;
                for (int i = 0; i < axle; i++)
                {
                    TextBox tb = new TextBox();
                    RequiredFieldValidator rf = new RequiredFieldValidator();
                    RegularExpressionValidator re = new RegularExpressionValidator();
                    tb.Width = Unit.Pixel(60);
                    tb.ID = "txtWeight" + i;
                    // Five characters cap a single axle weight at 99999.
                    tb.MaxLength = 5;
                    rf.ErrorMessage = "Please enter Weight";
                    rf.CssClass = "red";
                    re.CssClass = "red";
                    re.ErrorMessage = "Please enter valid weight";
                    re.ValidationExpression = "^[0-9]+$";
                    rf.ControlToValidate = tb.ID;
                    re.ControlToValidate = tb.ID;
                    tb.AutoPostBack = true;
                    tb.TextChanged += t1_TextChanged;
                    tb.EnableViewState = true;
                    rf.ID = "rfvWeight" + i;
                    re.ID = "revWeight" + i;
                    rf.Display = ValidatorDisplay.Dynamic;
                    re.Display = ValidatorDisplay.Dynamic;
                    phPermit.Controls.Add(rf);
                    phPermit.Controls.Add(tb);
                    phPermit.Controls.Add(re);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;Kg&nbsp;&nbsp;"));
                }
                dynamicWeight();
            }
        }
        /// <summary>
        /// Builds the axle table rows: for each axle a disabled axle-number box, an editable
        /// spacing box, a disabled allowed-weight box and an editable weight box, followed by a
        /// spacer row. The ids txtAxle, txtSpace, txtActual and txtWeight with the zero-based axle
        /// index are what dynamicTextboxes_change fills and btnSubmit_Click reads, so they must
        /// stay as they are. Weight boxes post back on change so t1_TextChanged can refresh the
        /// total.
        /// </summary>
        public void dynamicTextboxes123()
        {
            AxelDetails ad = new AxelDetails();
            long axle;
            long rsno = long.Parse(ddlCargo.SelectedValue);
            AxelDetails ad1 = ad.AxelCount(rsno, ddlAC.SelectedItem.Text);
            if (ad1 != null)
            {
                axle = ad1.No_Axels;
                // The row count is No_Axels for the vehicle type and configuration, while the
                // submit handler counts the entries in the configuration text; the two have to
                // match.
                for (int i = 0; i < axle; i++)
                {
                    TableRow tr = new TableRow();
                    TableRow tr1 = new TableRow();
                    TableCell tp = new TableCell();
                    TableCell tp1 = new TableCell();
                    TableCell tp3 = new TableCell();
                    TableCell tp4 = new TableCell();
                    TableCell tp5 = new TableCell();
                    TableCell tp6 = new TableCell();
                    TableCell tp7 = new TableCell();
                    TableCell tp8 = new TableCell();
                    TextBox otb = new TextBox();
                    TextBox ostb = new TextBox();
                    TextBox ostb1 = new TextBox();
                    TextBox tb = new TextBox();

                    RequiredFieldValidator rf = new RequiredFieldValidator();
                    RegularExpressionValidator re = new RegularExpressionValidator();
                    RegularExpressionValidator ere = new RegularExpressionValidator();
                    tp.Width = Unit.Percentage(25);
                    tp1.Width = Unit.Percentage(25);
                    tp3.Width = Unit.Percentage(25);
                    tp4.Width = Unit.Percentage(25);
                    tp5.Width = Unit.Percentage(25);
                    tp6.Width = Unit.Percentage(25);
                    tp7.Width = Unit.Percentage(25);
                    tp8.Width = Unit.Percentage(25);
                    otb.ID = "txtAxle" + i;
                    otb.MaxLength = 5;
                    otb.Enabled = false;
                    ostb.ID = "txtSpace" + i;
                    ostb.MaxLength = 5;
                    ostb1.ID = "txtActual" + i;
                    ostb1.MaxLength = 5;
                    ostb1.Enabled = false;
                    otb.CssClass = "form-control";
                    ostb.CssClass = "form-control min-w-150px";
                    ostb1.CssClass = "form-control min-w-150px";
                    tb.CssClass = "form-control min-w-150px";
                    tb.ID = "txtWeight" + i;
                    tb.MaxLength = 5;
                    rf.ErrorMessage = "Please enter Weight";
                    rf.CssClass = "red";
                    ere.CssClass = "red";
                    ere.ErrorMessage = "Please enter valid axle spacing";
                    // Spacing accepts digits and dots, so 1.35 passes, while weights accept digits
                    // only. Spacing has no required check, so an empty spacing is stored as empty
                    // text.
                    ere.ValidationExpression = "^[0-9.]+$";
                    ere.ControlToValidate = ostb.ID;
                    re.CssClass = "red";
                    re.ErrorMessage = "Please enter valid weight";
                    re.ValidationExpression = "^[0-9]+$";
                    rf.ControlToValidate = tb.ID;
                    re.ControlToValidate = tb.ID;
                    tb.AutoPostBack = true;
                    tb.TextChanged += t1_TextChanged;
                    otb.EnableViewState = true;
                    rf.ID = "rfvWt" + i;
                    re.ID = "revWt" + i;
                    ere.ID = "revAA" + i;
                    rf.Display = ValidatorDisplay.Dynamic;
                    re.Display = ValidatorDisplay.Dynamic;
                    ere.Display = ValidatorDisplay.Dynamic;
                    tp4.Controls.Add(rf);
                    tp4.Controls.Add(re);
                    tp1.Controls.Add(ere);
                    tp.Controls.Add(otb);
                    tp1.Controls.Add(ostb);
                    tp3.Controls.Add(ostb1);
                    tp4.Controls.Add(tb);
                    tr.Controls.Add(tp);
                    tr.Controls.Add(tp1);
                    tr.Controls.Add(tp3);
                    tr.Controls.Add(tp4);
                    tr1.Controls.Add(tp5);
                    tr1.Controls.Add(tp6);
                    tr1.Controls.Add(tp7);
                    tr1.Controls.Add(tp8);
                    tp5.Height = Unit.Pixel(10);
                    phPermit1.Controls.Add(tr);
                    phPermit1.Controls.Add(tr1);
                }
                dynamicWeight();
            }
        }
        /// <summary>
        /// Runs when the axle configuration changes, after Page_Load has already rebuilt the axle
        /// rows for the newly posted configuration. For each axle it shows the axle number and
        /// allowed weight; for the unstable animals combination it also copies the allowed weight
        /// into the weight box and locks weight and spacing, with spacing set to 0, otherwise it
        /// clears and unlocks both. dynamicWeight then refreshes the total.
        /// </summary>
        public void dynamicTextboxes_change()
        {
            AxelDetails ad = new AxelDetails();
            long axle;
            long rsno = long.Parse(ddlCargo.SelectedValue);
            string avg = "";
            // Same parsing as the submit handler: the configuration text split on '-', '+' and '.'
            // gives one axle number per entry.
            string[] axler = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.').Split('.');
            AxelDetails ad1 = ad.AxelCount(rsno, ddlAC.SelectedItem.Text);
            if (ad1 != null)
            {
                axle = ad1.No_Axels;
                // Joining and splitting the per-axle keys mirrors the submit handler so that
                // axels[i] pairs with axle position i; both arrays need at least No_Axels entries.
                List<AxelDetails> resp = ad.AxelWeight_SNo_List(ad1.Gvm_Cal_Sno);
                foreach (AxelDetails datarow in resp)
                {
                    if (string.IsNullOrEmpty(avg))
                    {
                        long s = datarow.Gvm_Cal_Sno;
                        avg = s.ToString();
                    }
                    else
                    {
                        avg = avg + "," + datarow.Gvm_Cal_Sno.ToString();
                    }
                }
                string[] axels = avg.Split(',');

                for (int i = 0; i < axle; i++)
                {
                    AxelDetails ad2 = ad.AxelWeight_Auto_SNO(ddlAC.SelectedItem.Text, Int64.Parse(axler[i].ToString()), ad1.Gvm_Cal_Sno, Int64.Parse(axels[i].ToString()));
                    if (ad2 != null)
                    {
                        ((TextBox)phPermit.FindControl("txtAxle" + i)).Text = ad2.Axel_No.ToString();
                        ((TextBox)phPermit.FindControl("txtActual" + i)).Text = ad2.Axel_Allowed_Weight.ToString();
                        if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
                        {
                            if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                            {
                                if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                                {
                                    ((TextBox)phPermit.FindControl("txtWeight" + i)).Text = ad2.Axel_Allowed_Weight.ToString();
                                    ((TextBox)phPermit.FindControl("txtWeight" + i)).Enabled = false;
                                    ((TextBox)phPermit.FindControl("txtSpace" + i)).Enabled = false;
                                    ((TextBox)phPermit.FindControl("txtSpace" + i)).Text = "0";
                                    // continue keeps the locked values by skipping the clearing
                                    // below.
                                    continue;
                                }
                            }
                        }
                        ((TextBox)phPermit.FindControl("txtWeight" + i)).Text = string.Empty;
                        ((TextBox)phPermit.FindControl("txtWeight" + i)).Enabled = true;
                        ((TextBox)phPermit.FindControl("txtSpace" + i)).Text = string.Empty;
                        ((TextBox)phPermit.FindControl("txtSpace" + i)).Enabled = true;
                    }
                }
                dynamicWeight();
            }

        }
        /// <summary>
        /// Sums the weight boxes into txtWT, skipping any box whose text is not a whole number.
        /// Example: 6000, empty and 9000 give 15000. For the unstable animals combination the sum
        /// also becomes the unladen and laden mass, because those boxes are locked there.
        /// </summary>
        public void dynamicWeight()
        {
            AxelDetails ad = new AxelDetails();
            long axle;
            long tot;
            long rsno = long.Parse(ddlCargo.SelectedValue);
            AxelDetails ad1 = ad.AxelCount(rsno, ddlAC.SelectedItem.Text);
            if (ad1 != null)
            {
                axle = ad1.No_Axels;
                tot = 0;
                for (int i = 0; i < axle; i++)
                {
                    long weight;
                    if (Int64.TryParse(((TextBox)phPermit.FindControl("txtWeight" + i)).Text, out weight))
                    {
                        tot += weight;
                    }
                }
                txtWT.Text = Convert.ToString(tot);
                if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
                {
                    if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                    {
                        if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                        {
                            txtMass2.Text = Convert.ToString(tot);
                            txtMass.Text = Convert.ToString(tot);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Each weight box's auto-postback lands here to refresh the running total.
        /// </summary>
        protected void t1_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }

        /// <summary>
        /// A new vehicle type resets the total weight. For the unstable animals combination the
        /// size and mass boxes are locked at 0, and once a type is chosen, length, width and height
        /// come from that type's GLegal row into both the laden and unladen boxes before the
        /// document rows are recomputed. For other combinations the size boxes are cleared and
        /// unlocked without the enabled check the other selection handlers use, so changing the
        /// vehicle type discards typed dimensions.
        /// </summary>
        protected void ddlCargo_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtWT.Text = string.Empty;
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
            {
                if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                {
                    if (ddlCName.SelectedItem.Text.ToLower() == "animals")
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
                        // Without a GLegal row for the type, the dimensions stay at 0 and the
                        // document rows keep their state.
                        if (ddlCargo.SelectedValue != "")
                        {
                            BusinessLayer.BusinessEntities.Admin.Legal l = leg.GLegal(Int64.Parse(ddlCargo.SelectedValue));
                            if (l != null)
                            {
                                txtLength.Text = l.Length.ToString();
                                txtWidth.Text = l.Width.ToString();
                                txtHeight.Text = l.Height.ToString();

                                txtLength2.Text = l.Length.ToString();
                                txtWidth2.Text = l.Width.ToString();
                                txtHeight2.Text = l.Height.ToString();


                                float theight = float.Parse(txtHeight.Text);
                                BusinessLayer.BusinessEntities.Admin.Tanesco_Height th = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
                                Tanesco_Height th1;
                                float vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (theight > vh)
                                {
                                    trTanesco.Visible = true;
                                    trgTanesco.Visible = true;
                                }
                                else
                                {
                                    trTanesco.Visible = false;
                                    trgTanesco.Visible = false;
                                }
                                // Width and height come from the legal dimensions just written, so
                                // the category and threshold tests reflect the type's legal size,
                                // not anything typed.
                                decimal twidth = Decimal.Parse(txtWidth.Text);
                                theight = float.Parse(txtHeight.Text);
                                CategoryDetails c = new CategoryDetails();
                                CategoryDetails cat = c.CheckCategoryDetails(twidth);
                                vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (cat != null)
                                {
                                    if (cat.Letter_Trafic_Police == "yes")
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
                                    if (theight > vh)
                                    {
                                        trTanesco.Visible = true;
                                        trgTanesco.Visible = true;
                                    }
                                    else
                                    {
                                        trTanesco.Visible = false;
                                        trgTanesco.Visible = false;
                                    }
                                    if (cat.Advertisement == "yes")
                                    {
                                        trAdvg.Visible = true;
                                        trgAdvg.Visible = true;
                                    }
                                    else
                                    {
                                        trAdvg.Visible = false;
                                        trgAdvg.Visible = false;
                                    }
                                    if (cat.No_Of_Escor_Veh > 0)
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
                                txtLength.Text = "0";
                                txtHeight.Text = "0";
                                txtWidth.Text = "0";
                                txtLength2.Text = "0";
                                txtHeight2.Text = "0";
                                txtWidth2.Text = "0";
                            }
                        }
                        return;
                    }
                }
            }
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
        /// <summary>
        /// Towing reveals the towed-vehicle registration box with its required validator; hiding
        /// that validator for other names keeps it from blocking submission. The animals handling
        /// repeats the one in ddlCargo_SelectedIndexChanged.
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
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
            {
                if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                {
                    if (ddlCName.SelectedItem.Text.ToLower() == "animals")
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
                            BusinessLayer.BusinessEntities.Admin.Legal l = leg.GLegal(Int64.Parse(ddlCargo.SelectedValue));
                            if (l != null)
                            {
                                txtLength.Text = l.Length.ToString();
                                txtWidth.Text = l.Width.ToString();
                                txtHeight.Text = l.Height.ToString();

                                txtLength2.Text = l.Length.ToString();
                                txtWidth2.Text = l.Width.ToString();
                                txtHeight2.Text = l.Height.ToString();


                                float theight = float.Parse(txtHeight.Text);
                                BusinessLayer.BusinessEntities.Admin.Tanesco_Height th = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
                                Tanesco_Height th1;
                                float vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (theight > vh)
                                {
                                    trTanesco.Visible = true;
                                    trgTanesco.Visible = true;
                                }
                                else
                                {
                                    trTanesco.Visible = false;
                                    trgTanesco.Visible = false;
                                }
                                decimal twidth = Decimal.Parse(txtWidth.Text);
                                theight = float.Parse(txtHeight.Text);
                                CategoryDetails c = new CategoryDetails();
                                CategoryDetails cat = c.CheckCategoryDetails(twidth);
                                vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (cat != null)
                                {
                                    if (cat.Letter_Trafic_Police == "yes")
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
                                    if (theight > vh)
                                    {
                                        trTanesco.Visible = true;
                                        trgTanesco.Visible = true;
                                    }
                                    else
                                    {
                                        trTanesco.Visible = false;
                                        trgTanesco.Visible = false;
                                    }
                                    if (cat.Advertisement == "yes")
                                    {
                                        trAdvg.Visible = true;
                                        trgAdvg.Visible = true;
                                    }
                                    else
                                    {
                                        trAdvg.Visible = false;
                                        trgAdvg.Visible = false;
                                    }
                                    if (cat.No_Of_Escor_Veh > 0)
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
                                txtLength.Text = "0";
                                txtHeight.Text = "0";
                                txtWidth.Text = "0";
                                txtLength2.Text = "0";
                                txtHeight2.Text = "0";
                                txtWidth2.Text = "0";
                            }
                        }
                        return;
                    }
                }
            }
            // Only leaving the unstable-animals combination, which locks the size boxes, clears
            // and unlocks them.
            if (txtLength.Enabled)
                return;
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

        /// <summary>
        /// Refills the cargo names for the new load type, which resets ddlCName to its placeholder.
        /// Exactly "Unstable", compared case-sensitively, also preselects Divisible and Animals;
        /// since the names were just reset, only that exact text can reach the locked branch below,
        /// even though its own test ignores case.
        /// </summary>
        protected void ddlDCargo_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicCargoNames();
            if (ddlDCargo.SelectedItem.Text == "Unstable")
            {
                ddlLoad.ClearSelection();
                ddlCName.ClearSelection();
                ddlLoad.Items.FindByText("Divisible").Selected = true;
                ddlCName.Items.FindByText("Animals").Selected = true;
            }
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
            {
                if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                {
                    if (ddlCName.SelectedItem.Text.ToLower() == "animals")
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
                            BusinessLayer.BusinessEntities.Admin.Legal l = leg.GLegal(Int64.Parse(ddlCargo.SelectedValue));
                            if (l != null)
                            {
                                txtLength.Text = l.Length.ToString();
                                txtWidth.Text = l.Width.ToString();
                                txtHeight.Text = l.Height.ToString();

                                txtLength2.Text = l.Length.ToString();
                                txtWidth2.Text = l.Width.ToString();
                                txtHeight2.Text = l.Height.ToString();


                                float theight = float.Parse(txtHeight.Text);
                                BusinessLayer.BusinessEntities.Admin.Tanesco_Height th = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
                                Tanesco_Height th1;
                                float vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (theight > vh)
                                {
                                    trTanesco.Visible = true;
                                    trgTanesco.Visible = true;
                                }
                                else
                                {
                                    trTanesco.Visible = false;
                                    trgTanesco.Visible = false;
                                }
                                decimal twidth = Decimal.Parse(txtWidth.Text);
                                theight = float.Parse(txtHeight.Text);
                                CategoryDetails c = new CategoryDetails();
                                CategoryDetails cat = c.CheckCategoryDetails(twidth);
                                vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (cat != null)
                                {
                                    if (cat.Letter_Trafic_Police == "yes")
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
                                    if (theight > vh)
                                    {
                                        trTanesco.Visible = true;
                                        trgTanesco.Visible = true;
                                    }
                                    else
                                    {
                                        trTanesco.Visible = false;
                                        trgTanesco.Visible = false;
                                    }
                                    if (cat.Advertisement == "yes")
                                    {
                                        trAdvg.Visible = true;
                                        trgAdvg.Visible = true;
                                    }
                                    else
                                    {
                                        trAdvg.Visible = false;
                                        trgAdvg.Visible = false;
                                    }
                                    if (cat.No_Of_Escor_Veh > 0)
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
                                txtLength.Text = "0";
                                txtHeight.Text = "0";
                                txtWidth.Text = "0";
                                txtLength2.Text = "0";
                                txtHeight2.Text = "0";
                                txtWidth2.Text = "0";
                            }
                        }
                        return;
                    }
                }
            }
            // Only leaving the unstable-animals combination, which locks the size boxes, clears
            // and unlocks them.
            if (txtLength.Enabled)
                return;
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
        /// <summary>
        /// Divisible shows the tddin and tdin cells and other categories hide them. The animals
        /// handling repeats the one in ddlCargo_SelectedIndexChanged, with the same early return
        /// and guarded reset.
        /// </summary>
        protected void ddlLoad_SelectedIndexChanged(object sender, EventArgs e)
        {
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
            if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
            {
                if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                {
                    if (ddlCName.SelectedItem.Text.ToLower() == "animals")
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
                            BusinessLayer.BusinessEntities.Admin.Legal l = leg.GLegal(Int64.Parse(ddlCargo.SelectedValue));
                            if (l != null)
                            {
                                txtLength.Text = l.Length.ToString();
                                txtWidth.Text = l.Width.ToString();
                                txtHeight.Text = l.Height.ToString();

                                txtLength2.Text = l.Length.ToString();
                                txtWidth2.Text = l.Width.ToString();
                                txtHeight2.Text = l.Height.ToString();


                                float theight = float.Parse(txtHeight.Text);
                                BusinessLayer.BusinessEntities.Admin.Tanesco_Height th = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
                                Tanesco_Height th1;
                                float vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (theight > vh)
                                {
                                    trTanesco.Visible = true;
                                    trgTanesco.Visible = true;
                                }
                                else
                                {
                                    trTanesco.Visible = false;
                                    trgTanesco.Visible = false;
                                }
                                decimal twidth = Decimal.Parse(txtWidth.Text);
                                theight = float.Parse(txtHeight.Text);
                                CategoryDetails c = new CategoryDetails();
                                CategoryDetails cat = c.CheckCategoryDetails(twidth);
                                vh = 0;
                                th1 = th.GetVHeight();
                                if (th1 != null)
                                {
                                    vh = (float)th1.Height;
                                }
                                if (cat != null)
                                {
                                    if (cat.Letter_Trafic_Police == "yes")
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
                                    if (theight > vh)
                                    {
                                        trTanesco.Visible = true;
                                        trgTanesco.Visible = true;
                                    }
                                    else
                                    {
                                        trTanesco.Visible = false;
                                        trgTanesco.Visible = false;
                                    }
                                    if (cat.Advertisement == "yes")
                                    {
                                        trAdvg.Visible = true;
                                        trgAdvg.Visible = true;
                                    }
                                    else
                                    {
                                        trAdvg.Visible = false;
                                        trgAdvg.Visible = false;
                                    }
                                    if (cat.No_Of_Escor_Veh > 0)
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
                                txtLength.Text = "0";
                                txtHeight.Text = "0";
                                txtWidth.Text = "0";
                                txtLength2.Text = "0";
                                txtHeight2.Text = "0";
                                txtWidth2.Text = "0";
                            }
                        }
                        return;
                    }
                }
            }
            // Only leaving the unstable-animals combination, which locks the size boxes, clears
            // and unlocks them.
            if (txtLength.Enabled)
                return;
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

        /// <summary>
        /// Value "2" shows the hauler block with its required and format validators; any other
        /// value hides them, and a hidden validator does not block submission. The submit handler
        /// copies the hauler fields under the same value test.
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
        /// Shows a browser alert and then navigates to Dashboard.aspx; used after a successful
        /// save. Both alert helpers register under the same key, so the ScriptManager emits only
        /// the first alert registered in a request.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string Script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", Script, true);
        }

        /// <summary>
        /// Alert without navigation, used for blocking messages so the filled form stays on screen.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string Script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", Script, true);
        }
        /// <summary>
        /// Page_Load has already rebuilt the rows for the new configuration, because the posted
        /// ddlAC value is loaded before Page_Load; this handler only fills them.
        /// </summary>
        protected void ddlAC_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicTextboxes_change();

        }

        protected void cvImgSur_ServerValidate(object source, ServerValidateEventArgs args)
        {
        }

        /// <summary>
        /// Attached to each generated horse-card validator, so each of them checks every
        /// registration slot. The first upload larger than 20971520 bytes, which is 20 × 1024 ×
        /// 1024 and matches the 20 MB in the error text, fails; empty slots measure 0 bytes and
        /// pass. With no registration slots, args keeps its default.
        /// </summary>
        protected void cvHorse_ServerValidate(object source, ServerValidateEventArgs args)
        {
            NewPermit np = new NewPermit();
            VehicleRegistration vr = new VehicleRegistration();
            HorseRegistration hr = new HorseRegistration();
            P_Vehicle vc = new P_Vehicle();
            long vid = 0;
            try
            {
                vid = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                vid = 0;
            }
            int totregs = 0;
            P_Vehicle vct = vc.RegCount(vid);
            if (vct != null)
            {
                totregs = vct.NO_Registrations;
            }
            if (totregs > 0)
            {
                int i = 1;
                for (i = 1; i < totregs + 1; i++)
                {
                    if (((FileUpload)phHorse.FindControl("fuHorse" + i)).FileBytes.Length > 20971520)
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
        /// <summary>
        /// Same 20971520-byte limit as the other size validators. FileBytes reads the whole upload
        /// into memory to measure it, and an absent file measures 0 and passes.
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
        /// Same size limit applied to the fuIND upload.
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
        /// Same size limit applied to the drawings upload, which the overload gate in the submit
        /// handler requires.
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
        /// Same size limit applied to the weight ticket upload, also required by the overload gate.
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
        /// Same size limit for the police letter, which is only kept when the width category asks
        /// for it.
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
        /// Same size limit for fuTanesco, which is only kept when the height is above the
        /// threshold.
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
        /// Same size limit for the advertisement document.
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
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// Creates one block per registration slot from RegCount for the selected vehicle type: a
        /// caption, the txtVR box with a required validator, and a caption with the txtCR
        /// certificate box. Slot 1 is captioned as the vehicle and later slots as trailers, with
        /// the Swahili texts when lang is swahili and ValidatePermit succeeds. The certificate box
        /// is disabled for the unstable animals combination. The submit handler reads these ids for
        /// the repeat check and the registration rows, so they must stay the same between requests.
        /// </summary>
        public void dynamicRegistration()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration langd = empUser.GetLanguage((long)Session["TID"]);
            if (langd != null)
            {
                lang = langd.Veh_Reg_No;
            }
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            P_Vehicle vc = new P_Vehicle();
            long vid = long.Parse(ddlCargo.SelectedValue);
            P_Vehicle vct = vc.RegCount(vid);
            int totregs = 0;
            if (vct != null)
            {
                totregs = vct.NO_Registrations;
                for (int i = 1; i < totregs + 1; i++)
                {
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1" + i;
                    div2.ID = "div2" + i;
                    Label lb = new Label();
                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    TextBox tb = new TextBox();
                    TextBox tb1 = new TextBox();
                    RequiredFieldValidator rf = new RequiredFieldValidator();
                    div1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    div2.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    lb.ID = "lb1" + i;
                    lb1.ID = "lb2" + i;
                    lb2.ID = "lb3" + i;
                    lb.CssClass = "col-auto ps-0";
                    lb1.CssClass = "col-auto ps-0";
                    lb2.CssClass = "red";
                    tb.ID = "txtVR" + i;
                    tb1.ID = "txtCR" + i;
                    tb.CssClass = "form-control";
                    tb1.CssClass = "form-control";
                    rf.ErrorMessage = "Please enter registration number";
                    rf.CssClass = "red";
                    rf.ControlToValidate = tb.ID;
                    rf.ID = "rfvVR" + i;
                    rf.Display = ValidatorDisplay.Dynamic;
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    // When ValidatePermit succeeds but GetPermitDetails returns
                                    // null, both captions stay empty.
                                    lb.Text = swd.T_Registration + " <span class=red>*</span>";
                                    lb1.Text = swd.Certificate;
                                }
                            }
                            else
                            {
                                lb.Text = "Trailer Registration No. <span class=red>*</span>";
                                lb1.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            lb.Text = "Trailer Registration No. <span class=red>*</span>";
                            lb1.Text = "Certificate No. ";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    lb.Text = swd.V_Registration + " <span class=red>*</span>";
                                    lb1.Text = swd.Certificate;
                                }
                            }
                            else
                            {
                                lb.Text = "Vehicle Registration No. <span class=red>*</span>";
                                lb1.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            lb.Text = "Vehicle Registration No. <span class=red>*</span>";
                            lb1.Text = "Certificate No. ";
                        }
                    }
                    if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
                    {
                        if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                        {
                            if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                            {
                                tb1.Enabled = false;
                            }
                            else
                            {
                                tb1.Enabled = true;
                            }
                        }
                        else
                        {
                            tb1.Enabled = true;
                        }
                    }
                    else
                    {
                        tb1.Enabled = true;
                    }
                    div1.Controls.Add(lb);
                    div1.Controls.Add(tb);
                    div1.Controls.Add(rf);
                    div2.Controls.Add(lb1);
                    div2.Controls.Add(tb1);
                    phAxel.Controls.Add(div1);
                    phAxel.Controls.Add(div2);
                }
            }
        }
        /// <summary>
        /// Table-row form of dynamicRegistration with the same txtVR, txtCR and rfvVR ids and the
        /// same caption and lock rules; running both in one request would repeat those ids. Cells
        /// go in caption, registration box, certificate caption, certificate box order, with a
        /// spacer row after each slot.
        /// </summary>
        public void dynamicRegistration_SK()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration langd = empUser.GetLanguage((long)Session["TID"]);
            if (langd != null)
            {
                lang = langd.Veh_Reg_No;
            }
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            P_Vehicle vc = new P_Vehicle();
            long vid = long.Parse(ddlCargo.SelectedValue);
            P_Vehicle vct = vc.RegCount(vid);
            int totregs = 0;
            if (vct != null)
            {
                totregs = vct.NO_Registrations;
                for (int i = 1; i < totregs + 1; i++)
                {
                    TableRow tr = new TableRow();
                    TableRow tr1 = new TableRow();
                    TextBox tb = new TextBox();
                    TextBox tb1 = new TextBox();
                    RequiredFieldValidator rf = new RequiredFieldValidator();
                    TableCell tp = new TableCell();
                    TableCell tp1 = new TableCell();
                    TableCell tp2 = new TableCell();
                    TableCell tp3 = new TableCell();
                    TableCell tp4 = new TableCell();
                    TableCell tp5 = new TableCell();
                    TableCell tp6 = new TableCell();
                    TableCell tp7 = new TableCell();
                    tp.Width = Unit.Percentage(25);
                    tp1.Width = Unit.Percentage(25);
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    tp1.Text = swd.T_Registration + " <span class=red>*</span>";
                                    tp.Text = swd.Certificate;
                                }
                            }
                            else
                            {
                                tp1.Text = "Trailer Registration No. <span class=red>*</span>";
                                tp.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            tp1.Text = "Trailer Registration No. <span class=red>*</span>";
                            tp.Text = "Certificate No. ";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    tp1.Text = swd.V_Registration + " <span class=red>*</span>";
                                    tp.Text = swd.Certificate;
                                }
                            }
                            else
                            {
                                tp1.Text = "Vehicle Registration No. <span class=red>*</span>";
                                tp.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            tp1.Text = "Vehicle Registration No. <span class=red>*</span>";
                            tp.Text = "Certificate No. ";
                        }
                    }
                    tp2.Width = Unit.Percentage(25);
                    tp2.Controls.Add(tb);
                    tp3.Width = Unit.Percentage(25);
                    tp3.Controls.Add(tb1);
                    tb.ID = "txtVR" + i;
                    tb.Width = Unit.Pixel(190);
                    tb1.ID = "txtCR" + i;
                    tb1.Width = Unit.Pixel(190);
                    if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
                    {
                        if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                        {
                            if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                            {
                                tb1.Enabled = false;
                            }
                            else
                            {
                                tb1.Enabled = true;
                            }
                        }
                        else
                        {
                            tb1.Enabled = true;
                        }
                    }
                    else
                    {
                        tb1.Enabled = true;
                    }
                    tr.Controls.Add(tp1);
                    tr.Controls.Add(tp2);
                    tr.Controls.Add(tp);
                    tr.Controls.Add(tp3);
                    tp4.Width = Unit.Percentage(25);
                    tp4.Height = Unit.Pixel(10);
                    tp5.Width = Unit.Percentage(25);
                    tp6.Width = Unit.Percentage(25);
                    tp7.Width = Unit.Percentage(25);
                    tr1.Controls.Add(tp4);
                    tr1.Controls.Add(tp5);
                    tr1.Controls.Add(tp6);
                    tr1.Controls.Add(tp7);
                    rf.ErrorMessage = "Please enter registration number";
                    rf.CssClass = "red";
                    rf.ControlToValidate = tb.ID;
                    rf.ID = "rfvVR" + i;
                    rf.Display = ValidatorDisplay.Dynamic;
                    tp2.Controls.Add(rf);
                    phAxel.Controls.Add(tr);
                    phAxel.Controls.Add(tr1);
                }
            }
        }
        /// <summary>
        /// One upload per registration slot, fuHorse plus the slot number, each with a required
        /// check, a file-name pattern of letters, digits, whitespace, underscore, dot, dash and
        /// colon followed by one of the listed extensions, and a size check handled by
        /// cvHorse_ServerValidate. Slot 1 asks for the horse card and later slots for trailer
        /// cards. The submit handler saves each slot through HasAllowedName, which applies this
        /// same pattern again on the server.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration langd = empUser.GetLanguage((long)Session["TID"]);
            if (langd != null)
            {
                lang = langd.Veh_Reg_No;
            }
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            P_Vehicle vc = new P_Vehicle();
            long vid = long.Parse(ddlCargo.SelectedValue);
            P_Vehicle vct = vc.RegCount(vid);
            int totregs = 0;
            if (vct != null)
            {
                totregs = vct.NO_Registrations;
                for (int i = 1; i < totregs + 1; i++)
                {
                    FileUpload fu1 = new FileUpload();
                    TextBox tb = new TextBox();
                    RequiredFieldValidator rf = new RequiredFieldValidator();
                    RegularExpressionValidator re = new RegularExpressionValidator();
                    CustomValidator cv = new CustomValidator();
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1H" + i;
                    div2.ID = "div2H" + i;
                    Label lb = new Label();
                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    div1.Attributes["class"] = "form-group mx-0 row mb-3 col-sm-12";
                    div2.Attributes["class"] = "col-sm-6 col-xl-4 px-0";
                    lb.ID = "lb1H" + i;
                    lb1.ID = "lb2H" + i;
                    lb2.ID = "lb3H" + i;
                    lb.CssClass = "col-sm-6 col-xl-4 ps-0";
                    lb1.CssClass = "col-sm-6 col-xl-4 ps-0";
                    lb2.CssClass = "red";
                    if (i == 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    lb.Text = swd.Add1 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb.Text = "Upload Horse registration card <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            lb.Text = "Upload Horse registration card <span class=red>*</span>";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    lb.Text = swd.Add2 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb.Text = "Upload Trailer registration card <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            lb.Text = "Upload Trailer registration card <span class=red>*</span>";
                        }
                    }

                    fu1.ID = "fuHorse" + i;
                    fu1.ToolTip = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";
                    rf.ErrorMessage = "Please upload document";
                    rf.CssClass = "red";
                    rf.ControlToValidate = fu1.ID;
                    rf.ID = "rfvHorse" + i;
                    rf.Display = ValidatorDisplay.Dynamic;
                    re.ValidationExpression = "([a-zA-Z0-9\\s_\\.\\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$";
                    re.ErrorMessage = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";
                    re.CssClass = "red";
                    re.ID = "revHorse" + i;
                    re.ControlToValidate = fu1.ID;
                    re.Display = ValidatorDisplay.Dynamic;
                    cv.ErrorMessage = "File size should not be greater than 20 MB.";
                    cv.CssClass = "red";
                    cv.ControlToValidate = fu1.ID;
                    cv.Display = ValidatorDisplay.Dynamic;
                    // Event wiring on generated controls is not kept between requests, so the
                    // handler is attached again on each rebuild.
                    cv.ServerValidate += cvHorse_ServerValidate;
                    div2.Controls.Add(fu1);
                    div2.Controls.Add(rf);
                    div2.Controls.Add(re);
                    div2.Controls.Add(cv);
                    div1.Controls.Add(lb);
                    div1.Controls.Add(div2);
                    phHorse.Controls.Add(div1);

                }
            }
        }
        /// <summary>
        /// Fills each escort type list that ERegistration created with the Vehicle types keyed by
        /// SNO, after a placeholder with an empty value. It must run after ERegistration in the
        /// same request, or FindControl returns null. Running during Page_Load, before ASP.NET
        /// applies the posted data of controls added late, lets the posted escort choice find its
        /// item.
        /// </summary>
        public void dynamicVehicles()
        {
            decimal twidth = Decimal.Parse(txtWidth.Text);
            CategoryDetails c = new CategoryDetails();
            CategoryDetails cat = c.CheckCategoryDetails(twidth);
            int escors = 0;
            if (cat != null)
            {
                escors = (int)cat.No_Of_Escor_Veh;
                if (escors > 0)
                {
                    for (int i = 1; i < escors + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem("Select Escort Type", ""));
                        BusinessLayer.BusinessEntities.Admin.Vehicle vc = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                        List<BusinessLayer.BusinessEntities.Admin.Vehicle> resp = vc.GetVehicles();
                        if (resp != null)
                        {
                            foreach (BusinessLayer.BusinessEntities.Admin.Vehicle datarow in resp)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem(datarow.Vehicle_Name, Convert.ToString(datarow.SNO)));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates the escort rows for the number of escorts the width category needs: for each
        /// escort a ddlEType list and a txtEVR box, both required and numbered from 1. It clears
        /// flagE so Page_Load shows the escort fieldset. The count is worked out again from the
        /// current width on each request, so changing the width changes how many escort ids exist
        /// for the submit loops.
        /// </summary>
        public void ERegistration()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration langd = empUser.GetLanguage((long)Session["TID"]);
            if (langd != null)
            {
                lang = langd.Veh_Reg_No;
            }
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            decimal twidth = Decimal.Parse(txtWidth.Text);
            CategoryDetails c = new CategoryDetails();
            CategoryDetails cat = c.CheckCategoryDetails(twidth);
            int escors = 0;
            if (cat != null)
            {
                escors = (int)cat.No_Of_Escor_Veh;
                if (escors > 0)
                {
                    flagE = false;
                    // i only holds the escort count and j numbers the rows from 1 to it. Example:
                    // two escorts create ddlEType1, txtEVR1, ddlEType2 and txtEVR2.
                    for (int i = escors, j = 1; j < i + 1; j++)
                    {
                        TextBox tb = new TextBox();
                        DropDownList ddl = new DropDownList();
                        RequiredFieldValidator rf = new RequiredFieldValidator();
                        RequiredFieldValidator rf1 = new RequiredFieldValidator();
                        tb.CssClass = "form-control";
                        ddl.CssClass = "form-control";
                        HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                        HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                        div1.ID = "div1E" + j;
                        div2.ID = "div2E" + j;
                        Label lb = new Label();
                        Label lb1 = new Label();
                        Label lb2 = new Label();
                        div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        div2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        lb.ID = "lb1E" + j;
                        lb1.ID = "lb2E" + j;
                        lb2.ID = "lb3E" + j;
                        lb.CssClass = "col-auto ps-0 label-165px";
                        lb1.CssClass = "col-auto ps-0 label-165px";
                        lb2.CssClass = "red";
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    // The row number follows the Swahili caption text directly,
                                    // with no space between them.
                                    lb.Text = swd.EV_Type + j + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb.Text = "Escort Vehicle Type " + j + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            lb.Text = "Escort Vehicle Type " + j + " <span class=red>*</span>";
                        }
                        ddl.ID = "ddlEType" + j;
                        rf.CssClass = "red";
                        rf.ErrorMessage = "Please select escort vehicle type";
                        rf.ControlToValidate = ddl.ID;
                        rf.ID = "rfvEType" + j;
                        rf.Display = ValidatorDisplay.Dynamic;
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit swd = lp.GetPermitDetails();
                                if (swd != null)
                                {
                                    lb1.Text = swd.EV_Reg + j + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb1.Text = "Vehicle Registration No. " + j + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            lb1.Text = "Vehicle Registration No. " + j + " <span class=red>*</span>";
                        }
                        tb.ID = "txtEVR" + j;
                        rf1.CssClass = "red";
                        rf1.ErrorMessage = "Please enter registration number";
                        rf1.ControlToValidate = tb.ID;
                        rf1.ID = "rfvEVR" + j;
                        rf1.Display = ValidatorDisplay.Dynamic;
                        div1.Controls.Add(lb);
                        div1.Controls.Add(ddl);
                        div1.Controls.Add(rf);
                        div2.Controls.Add(lb1);
                        div2.Controls.Add(tb);
                        div2.Controls.Add(rf1);
                        phEscort.Controls.Add(div1);
                        phEscort.Controls.Add(div2);
                    }
                }
            }
        }
        /// <summary>
        /// Stores the preference and redirects to the page itself; the redirect arrives as a new
        /// request that is not a postback, so Page_Load applies the captions for the new language.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {

            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("ApplyPermit.aspx");
        }

        /// <summary>
        /// Same as the English link, storing "swahili", which Page_Load and the row builders
        /// compare against.
        /// </summary>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {

            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("ApplyPermit.aspx");
        }
        /// <summary>
        /// Shows the fuTanesco rows when the height is above the threshold, which is 0 when none is
        /// configured, and hides them otherwise; text that is not a number returns with nothing
        /// changed. Focus then moves to the unladen width box.
        /// </summary>
        protected void txtHeight_TextChanged(object sender, EventArgs e)
        {
            float theight;
            if (!float.TryParse(txtHeight.Text, out theight))
                return;
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height th = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
            Tanesco_Height th1;
            float vh = 0;
            th1 = th.GetVHeight();
            if (th1 != null)
            {
                vh = (float)th1.Height;
            }
            if (theight > vh)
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
        /// Sets the end date to the journey date plus Valid_Days from PermitDays, or plus 0 days
        /// when there is no row. Example: 30 valid days give an end date 30 days after the journey
        /// date. ToShortDateString formats in the server culture, the culture DateTime.Parse uses
        /// on submit, so the text reads back as the same date.
        /// </summary>
        protected void txtDate_TextChanged(object sender, EventArgs e)
        {
            DateTime jd = DateTime.Parse(txtJDate.Text);
            PermitDays pd = new PermitDays();
            PermitDays pd1 = pd.GetVDays();
            long lz = 0;
            if (pd1 != null)
            {
                lz = pd1.Valid_Days;
            }
            jd = jd.AddDays(lz);
            txtTo1.Text = jd.ToShortDateString();
            txtLength2.Focus();
        }
    }
}
