/*
 * Shows one permit application, read-only, to the transporter who owns it. Page_Load decodes pID
 * from the query string and sends other transporters or bad ids to Dashboard.aspx. On first load
 * it fills labels, attachment links, Swahili captions and fee totals from the business layer.
 * Axle, registration and horse-link fields are built in code and are rebuilt on each postback when
 * lblAC holds text; escort fields come from ERegistration. The link handlers send stored files
 * from subfolders of the FilePath setting, using each link's text as the file name, and the fields
 * pID, lang, flagE and flagAC carry state between methods within one request.
 */
using BusinessLayer.Common;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Permit
{
    public partial class ViewApplication : System.Web.UI.Page
    {
        /// <summary>
        /// Application id, reassigned from the pID query value in Page_Load on every request,
        /// postbacks included. The click and row-binding handlers run after Page_Load and read it
        /// from here. It goes through Convert.ToInt32, so only values in int range are accepted.
        /// Its default of 0 lasts only when the query value is missing, and that case is
        /// redirected.
        /// </summary>
        public long pID;
        MassWeight mw = new MassWeight();
        TInfo ti = new TInfo();
        Load ld = new Load();
        LoadC ldc = new LoadC();
        V_Types vt = new V_Types();
        /// <summary>
        /// Inside Page_Load's current-rate branch, a local long named sch hides this field, so the
        /// field is reached only from the row-binding handlers and the stored-rate branch.
        /// </summary>
        Surcharge sch = new Surcharge();
        /// <summary>
        /// Used here only to call GePDetails. Page_Load, both grid row handlers, dynamicVehicles
        /// and ERegistration each reload the application through it rather than share one loaded
        /// copy.
        /// </summary>
        NewPermit viewPermit = new NewPermit();
        /// <summary>
        /// Axle weight-ticket service: CheckPDetails gives the per-axle rows, GetAxels feeds
        /// gvSurcharge, GetTotalSurcharge sums the surcharge quantity for one ticket, and
        /// GetSurchargeRate gives the current rate.
        /// </summary>
        WeightTicketAxel wta = new WeightTicketAxel();
        /// <summary>
        /// GVM weight-ticket service: GetGVM feeds gvGVM, GetWeightNo gives the ticket serial,
        /// GetDFHS gives the fee and surcharge ids stored with the application, and GetPFee gives
        /// the current permit fee.
        /// </summary>
        WeightTicketGVM wtg = new WeightTicketGVM();

        /// <summary>
        /// flagE starts true and is cleared by ERegistration once it builds at least one escort
        /// row; Page_Load then shows fsEscort. flagAC is cleared when any attachment file name or
        /// horse file exists, which shows fsAttach.
        /// </summary>
        public bool flagE = true;
        public bool flagAC = true;
        /// <summary>
        /// Language preference for this request. Only the exact lowercase value "swahili" switches
        /// captions; any other value, including empty, keeps the English markup text. It is set by
        /// Page_Load, dynamicRegistration and dynamicHorseAttachments, and ERegistration can
        /// override it from the language query value.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Carrier for calls on the transporter's registration: UpdateTime, GetLanguage,
        /// GetRegDetails and UpdateLanguage are all called on this one instance.
        /// </summary>
        Registration empUser = new Registration();
        /// <summary>
        /// Base folder for stored uploads, read from appSettings when the page object is built, so
        /// the FilePath key must exist. Only lnkHorse_Click uses this field; the other download
        /// handlers declare a local f_Path of the same name that hides it.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no Contact in session the user is treated as logged out.
            // Response.Redirect(string) ends the response, so none of the code below runs.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // The inline style breaks long comment text inside gvComments cells so the grid does
            // not widen the layout.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The query value goes through Utility.DecodeFrom64 and then Convert.ToInt32.
                    // If decoding or conversion throws, the catch below sends the user to
                    // Dashboard.aspx.
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
                    NewPermit owner = viewPermit.GePDetails(pID);
                    // Ownership check: the application's Transporter_ID and the session TID are
                    // compared as strings. If no application is found, owner is null and no
                    // redirect happens; the first-load code then finds n null and fills nothing.
                    if (owner != null && owner.Transporter_ID.ToString() != Session["TID"].ToString())
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            // Runs on every request, postbacks included. Session["TID"] is parsed as a string here
            // but unboxed with (long) elsewhere, so it must be stored as a boxed long.
            empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            // ScriptManager.GetCurrent returns the page's or master's ScriptManager, which must
            // exist. Registering each link as a postback control makes its click a full postback,
            // so the handler can replace the Response with file bytes, which a partial postback
            // could not deliver.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(lnkTan);
            scriptManager.RegisterPostBackControl(lnkPolice);
            scriptManager.RegisterPostBackControl(lnkRoute);
            scriptManager.RegisterPostBackControl(lnkTanesco);
            scriptManager.RegisterPostBackControl(lnkAdvg);
            scriptManager.RegisterPostBackControl(lnkImages);

            scriptManager.RegisterPostBackControl(lnkEMass);
            scriptManager.RegisterPostBackControl(lnkEIND);
            scriptManager.RegisterPostBackControl(lnkTrans);
            scriptManager.RegisterPostBackControl(lnkHire);

            // lblAC keeps its text through ViewState only after the first load has filled it. In
            // that case the dynamic axle, registration and horse controls are re-created here
            // before click events are raised, so the LinkButtons in phHorse can dispatch to
            // lnkHorse_Click and the textboxes get their posted state back.
            if (this.Page.IsPostBack && lblAC.Text.Length > 0)
            {
                dynamicTextboxes();
                dynamicRegistration();
                dynamicHorseAttachments();
            }
            if (!IsPostBack)
            {
                Master.lbl_User = Session["Contact"].ToString();

                // flag stays true unless Swahili texts are loaded from Language_Others. When it is
                // false, the navigation links below use the translated view, invoice, receipt and
                // permit captions instead of the English literals.
                bool flag = true;
                string view = "", invoice = "", receipt = "", permit = "";
                Language_Fees fee1 = new Language_Fees();
                Language_Others lo = new Language_Others();
                try
                {
                    // The stored language preference is read from the Veh_Reg_No property of the
                    // returned registration. Any exception in this block lands in the empty catch
                    // below, which leaves the default English captions in place.
                    Registration email = empUser.GetLanguage((long)Session["TID"]);
                    if (email != null)
                    {
                        lang = email.Veh_Reg_No;
                    }
                    Language_Permit lp = new Language_Permit();
                    // Only the link for the other language is shown: Swahili users see lnkEnglish,
                    // and everyone else sees lnkSwahili.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        // Each translation set is used only when its Validate call returns true
                        // and its Get call returns an object; otherwise the markup captions stay.
                        if (lo.ValidateOthers())
                        {
                            Language_Others l = lo.GetOthers();
                            if (l != null)
                            {
                                flag = false;
                                view = l.Other1;
                                invoice = l.Other2;
                                receipt = l.Other3;
                                permit = l.Other4;
                                gvComments.EmptyDataText = l.No_Comment;
                            }
                        }
                        if (lp.ValidatePermit())
                        {
                            Language_Permit l = lp.GetPermitDetails();
                            if (l != null)
                            {
                                lblVAP.Text = l.View_Application;
                                lblVC.Text = l.V_Cargo_Details;
                                lblCargo.Text = l.Type_Vehicle;
                                lblTCN.Text = l.Cargo_Name;
                                lblCD.Text = l.Cargo_Details;
                                lblACF.Text = l.Axle_Config;
                                lblTW.Text = l.Total_Weight;
                                lblJD.Text = l.Journey_Date;
                                lblDH.Text = l.Height;
                                lblDW.Text = l.Width;
                                lblDL.Text = l.Length;
                                lblNumP.Text = l.No_Police;
                                lblNumV.Text = l.No_Vehicle;
                                lblRoute.Text = l.Route;
                                lblF.Text = l.From;
                                lblT.Text = l.To;
                                lblV.Text = l.Via;
                                lblEV.Text = l.Escort;
                                lblAttach.Text = l.Attach;
                                lblEHire.Text = l.Add3;
                                lblCID.Text = l.Cargo_Image;
                                lblWTT.Text = l.Belnolio;
                                lblWTT.Text = l.Belnolio;
                                lblCLP.Text = l.Police;
                                lblCLT.Text = l.Tanesco;
                                lblDFM.Text = l.Mowtc;
                                lblPS.Text = l.Fee_Sur;
                                lblCmts.Text = l.Comments;
                                lblLease.Text = l.VLease;
                                lblAPD.Text = l.APDetails;
                                lblNApp.Text = l.NApplicant;
                                lblHApp.Text = l.NHauler;
                                // The applicant and hauler address blocks use the same translated
                                // field captions, so one Language_Permit value fills both labels
                                // of each pair.
                                lblSt.Text = l.Street;
                                lblHSt.Text = l.Street;
                                lblCity.Text = l.City;
                                lblHCity.Text = l.City;
                                lblZip.Text = l.Zip;
                                lblHZip.Text = l.Zip;
                                lblCou.Text = l.Country;
                                lblHCou.Text = l.Country;
                                lblTel.Text = l.Telephone;
                                lblHTel.Text = l.Telephone;
                                lblFax.Text = l.Fax;
                                lblHFax.Text = l.Fax;
                                lblEmail.Text = l.Email;
                                lblHEmail.Text = l.Email;
                                lblJou.Text = l.Journey;
                                lblTInfo.Text = l.TInfo;
                                lblULaden.Text = l.ULaden;
                                lblLoad1.Text = l.Load;
                                lblLaden.Text = l.Laden;
                                lblMass.Text = l.Mass;
                                lblORear.Text = l.ORear;
                                lblOFront.Text = l.OFront;
                                lblOLeft.Text = l.OLeft;
                                lblORight.Text = l.ORight;
                                lblDraw.Text = l.ODrawbar;
                                lblVConfig.Text = l.VConfig;
                                lblVRD.Text = l.VRDetails;
                                lblAInfo.Text = l.AInfo;
                                lblANo.Text = l.Axleno;
                                lblASpace.Text = l.AxleSpace;
                                lblRAL.Text = l.RAxleLoad;
                                lblAAL.Text = l.AAxleLoad;
                                lblLInfo.Text = l.LoadInfo;
                                lblLType.Text = l.LoadType;
                                lblLCat.Text = l.LoadCat;
                                lblTP.Text = l.Phone1;
                                lblUD.Text = l.UDocument;
                                lblCReg.Text = l.VRDet;
                                lblMD.Text = l.Add5;
                                lblADT.Text = l.Add4;
                            }
                        }
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }
                }
                catch { }

                // The page loads the application again through viewPermit. The local np is used
                // only for ValidateTransDoc and GetAppNo further down.
                AddComments ac = new AddComments();
                NewPermit np = new NewPermit();
                VehicleRegistration vr = new VehicleRegistration();
                P_Vehicle pv = new P_Vehicle();
                Vehicle passV = new Vehicle();
                EVRegistration er = new EVRegistration();
                Cargo c = new Cargo();
                PermitAmount permitamount = new PermitAmount();
                BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
                HorseRegistration hr = new HorseRegistration();
                // The AppComments arguments are literal filter strings.
                // gvComments_PageIndexChanging repeats the same call, so paging shows the same
                // set.
                gvComments.DataSource = ac.AppComments(pID, "Applicant", "Return to Applicant");
                gvComments.DataBind();
                NewPermit n = viewPermit.GePDetails(pID);

                if (n != null)
                {
                    // Escort registrations and axle weight tickets are looked up by
                    // Permit_Application_No, not by pID, and are reused by the axle and escort
                    // fills below.
                    List<EVRegistration> egr = er.GetEReg(n.Permit_Application_No);
                    List<WeightTicketAxel> wtr = wta.CheckPDetails(n.Permit_Application_No);
                    // The breadcrumb links to ViewPermit.aspx with pID re-encoded through
                    // Utility.GetEncryptedData, the same helper used for every link this page
                    // writes.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    // Status picks the document links: Approved for Payment gives pay and invoice;
                    // Fee Paid gives receipt and invoice; Issued Permit gives permit, receipt and
                    // invoice; Invoice Expired gives invoice only. Any other status gives none and
                    // hides fsFee.
                    if (n.Status == "Approved for Payment")
                    {
                        if (!flag)
                        {
                            lblfee.Text = "<a class='navigationbar' href='PayOptions.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + view + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblfee.Text = "<a class='navigationbar' href='PayOptions.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Pay Permit Fee</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }
                    if (n.Status == "Issued Permit")
                    {
                        if (!flag)
                        {
                            lblper.Text = "<a class='navigationbar' href='GeneratePermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + permit + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblper.Text = "<a class='navigationbar' href='GeneratePermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Download Permit</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }
                    if (n.Status == "Fee Paid" || n.Status == "Issued Permit")
                    {
                        if (!flag)
                        {
                            lblrec.Text = "<a class='navigationbar' href='GenerateReceipt.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + receipt + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblrec.Text = "<a class='navigationbar' href='GenerateReceipt.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Download Receipt</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }
                    // The fee fieldset is shown only for the four statuses that get an invoice
                    // link; the totals computed at the end of Page_Load fill it.
                    if (n.Status == "Approved for Payment" || n.Status == "Fee Paid" || n.Status == "Issued Permit" || n.Status == "Invoice Expired")
                    {
                        if (!flag)
                        {
                            lblinv.Text = "</font><a class='navigationbar' href='GenerateInvoice.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + invoice + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblinv.Text = "</font><a class='navigationbar' href='GenerateInvoice.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Download Invoice</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        fsFee.Visible = true;
                    }
                    else
                    {
                        fsFee.Visible = false;
                    }
                    lblCtype.Text = n.Cargo_Type;
                    // Cargo_Type must hold an integer, because int.Parse has no catch here. The
                    // vehicle returned by GetVehicleName is used at once, so it is expected to
                    // exist for that type.
                    P_Vehicle g = pv.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = g.Vehicle_Name;
                    // Like the other attachment links, the link text is the stored file name. On
                    // postback it comes back from ViewState, and lnkEMass_Click builds the file
                    // path from it.
                    lnkEMass.Text = n.Mas_FileName;
                    if (!string.IsNullOrEmpty(n.Mas_FileName))
                    {
                        trMass.Visible = true;
                        trgMass.Visible = true;
                    }
                    lblDCargo.Text = n.CargoLoad;
                    lblLoad.Text = n.LoadCat;
                    // To_Transport is nullable. A null Nullable<DateTime> gives an empty string
                    // from ToString, so this test works as a HasValue check before .Value is read.
                    if (!string.IsNullOrEmpty(n.To_Transport.ToString()))
                    {
                        txtTo1.Text = n.To_Transport.Value.ToString("dd/MM/yyyy");
                    }
                    // The rows are read by position. Rows 0 to 3 fill the length, height, width
                    // and mass triples (unladen, load, laden). Rows 4 to 6 fill only a laden value
                    // each, and rows 7 and 8 are optional.
                    List<TInfo> info = ti.GetVehicleName(n.Permit_Application_No);
                    if (info != null)
                    {
                        txtLength2.Text = info[0].Unladen;
                        txtLength1.Text = info[0].Load;
                        lblLength.Text = info[0].Laden;

                        // The laden height here, like the laden length and width around it, is
                        // overwritten further down by the application's Total_Height, Total_Length
                        // and Total_Width.
                        txtHeight2.Text = info[1].Unladen;
                        txtHeight1.Text = info[1].Load;
                        lblHeight.Text = info[1].Laden;

                        txtWidth2.Text = info[2].Unladen;
                        txtWidth1.Text = info[2].Load;
                        lblWidth.Text = info[2].Laden;

                        txtMass2.Text = info[3].Unladen;
                        txtMass1.Text = info[3].Load;
                        txtMass.Text = info[3].Laden;

                        txtHang.Text = info[4].Laden;
                        txtHand.Text = info[5].Laden;
                        txtFront.Text = info[6].Laden;
                        // When the list has only seven rows, reading index 7 throws and the empty
                        // catch leaves txtORight and txtOLeft blank; with eight rows only txtOLeft
                        // stays blank.
                        try
                        {
                            txtORight.Text = info[7].Laden;
                            txtOLeft.Text = info[8].Laden;
                        }
                        catch { }
                    }

                    // The applicant block always shows the logged-in transporter's registration,
                    // not data stored on the application. The company name falls back to the
                    // contact person when the name is empty.
                    Registration reg = empUser.GetRegDetails(long.Parse(Session["TID"].ToString()));
                    if (!string.IsNullOrEmpty(reg.Transporter_Name))
                    {
                        txtOApp.Text = reg.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = reg.Contact_Person;
                    }
                    txtOSt.Text = reg.Address1;
                    txtOCity.Text = reg.City;
                    txtOZip.Text = reg.Pobox;
                    txtOCou.Text = reg.Country;
                    txtOTel.Text = reg.Mobile_Number;
                    txtOEmail.Text = reg.Email_ID;

                    // Only the string "2" counts as hired. It shows the hauler's details; any
                    // other value, null included, shows "Own" and hides all sixteen hauler labels
                    // and textboxes.
                    if (n.OwnHire == "2")
                    {
                        lblVeh.Text = "Hire";
                        txtHApp.Text = n.Hauler_Name;
                        txtHCity.Text = n.Hauler_City;
                        txtHSt.Text = n.Hauler_Street;
                        txtHCou.Text = n.Hauler_Country;
                        txtHZip.Text = n.Hauler_Zip;
                        txtHEmail.Text = n.Hauler_Email;
                        txtHFax.Text = n.Hauler_Fax;
                        txtHTel.Text = n.Hauler_Telephone;
                        lblHApp.Visible = true;
                        txtHApp.Visible = true;
                        lblHSt.Visible = true;
                        txtHSt.Visible = true;
                        lblHCity.Visible = true;
                        txtHCity.Visible = true;
                        lblHZip.Visible = true;
                        txtHZip.Visible = true;
                        lblHCou.Visible = true;
                        txtHCou.Visible = true;
                        lblHTel.Visible = true;
                        txtHTel.Visible = true;
                        lblHFax.Visible = true;
                        txtHFax.Visible = true;
                        lblHEmail.Visible = true;
                        txtHEmail.Visible = true;
                    }
                    else
                    {
                        lblVeh.Text = "Own";
                        lblHApp.Visible = false;
                        txtHApp.Visible = false;
                        lblHSt.Visible = false;
                        txtHSt.Visible = false;
                        lblHCity.Visible = false;
                        txtHCity.Visible = false;
                        lblHZip.Visible = false;
                        txtHZip.Visible = false;
                        lblHCou.Visible = false;
                        txtHCou.Visible = false;
                        lblHTel.Visible = false;
                        txtHTel.Visible = false;
                        lblHFax.Visible = false;
                        txtHFax.Visible = false;
                        lblHEmail.Visible = false;
                        txtHEmail.Visible = false;
                    }
                    lblCtype.Text = n.Cargo_Type;
                    // If no cargo matches, lblCName keeps its markup text, and the towing check
                    // below compares against that text instead.
                    Cargo cn = c.EditCargo(n.Cargo_Name);
                    if (cn != null)
                    {
                        lblCName.Text = cn.Cargo_Name.ToString();
                    }
                    lblCDetails.Text = n.Cargo_Details;
                    lblapp.Text = n.Permit_Application_No;
                    lblAC.Text = n.Axel_Configuration;
                    // Uses the current culture's grouping, for example 45000 becomes "45,000"
                    // under en-US. The posted date uses the hh specifier, a 12-hour clock.
                    lblWT.Text = string.Format("{0:n0}", n.Total_Weight);
                    lblADate.Text = String.Format("{0:dd/MM/yyyy hh:mm:ss}", n.Posted_Date);
                    var jdate = n.Application_Date;
                    // Detects an unset DateTime (DateTime.MinValue) by its short-date text. The
                    // comparison depends on the culture's short date pattern: under en-US MinValue
                    // renders as 1/1/0001 and the label is left blank.
                    String myDateString1 = jdate.ToShortDateString();
                    if (myDateString1 == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = n.Application_Date.ToString("dd/MM/yyyy");
                    }
                    lblFrom.Text = n.Route_From;
                    lblTo.Text = n.Route_To;
                    lblVia.Text = n.Route_Via;
                    lblLength.Text = Convert.ToString(n.Total_Length);
                    lblHeight.Text = Convert.ToString(n.Total_Height);
                    lblWidth.Text = Convert.ToString(n.Total_Width);
                    // These link texts are stored file names. The matching click handlers join
                    // them to a folder path, so the text must stay exactly as stored.
                    lnkHire.Text = n.Hire_FileName;
                    lnkImages.Text = n.Cargo_Drawings;
                    lnkTan.Text = n.Weight_Ticket;
                    lnkPolice.Text = n.Letter_Trafic_Police;
                    lblNOP.Text = n.No_Polices.ToString();
                    lblNOV.Text = n.No_Vehicles.ToString();
                    lnkTanesco.Text = n.Tanesco_Required;
                    lnkRoute.Text = n.Survey_Route_Report;
                    lnkAdvg.Text = n.Advertisement;
                    lnkTrans.Text = n.Desig_FileName;
                    txtTP.Text = n.Trailer_No;
                    lnkEIND.Text = n.Indivi_FileName;
                    // Case-insensitive through ToLower: a load category of Indivisible or
                    // INDIVISIBLE also shows the two cells for the indivisible-load document.
                    if (lblLoad.Text.ToLower() == "indivisible")
                    {
                        tddin.Visible = true;
                        tdin.Visible = true;
                    }
                    else
                    {
                        tddin.Visible = false;
                        tdin.Visible = false;
                    }
                    // The extra registration field appears only when the cargo name, in any letter
                    // case, is exactly towing. Its text is filled whether or not it is shown.
                    if (lblCName.Text.ToLower() == "towing")
                    {
                        lblCReg.Visible = true;
                        txtCReg.Visible = true;
                    }
                    else
                    {
                        lblCReg.Visible = false;
                        txtCReg.Visible = false;
                    }
                    txtCReg.Text = n.Torre_Regno;
                    // The transporter-document fieldset is only ever switched on here, so its
                    // markup default applies when ValidateTransDoc returns false.
                    if (np.ValidateTransDoc(pID))
                    {
                        fsTrans.Visible = true;
                    }
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                        dynamicHorseAttachments();
                        try
                        {
                            // Ticket rows fill the axle textboxes in order from index 0, matching
                            // the txtAxle0, txtActual0 and similar ids from dynamicTextboxes.
                            // phPermit is not a naming container, so its FindControl also reaches
                            // controls added to phPermit1. If there are more tickets than rows, a
                            // null lookup throws and the empty catch stops the fill.
                            int axels = 0;
                            if (wtr != null)
                            {
                                foreach (WeightTicketAxel wl in wtr)
                                {
                                    ((TextBox)phPermit.FindControl("txtAxle" + axels)).Text = Convert.ToString(wl.Axel_No);
                                    ((TextBox)phPermit.FindControl("txtActual" + axels)).Text = Convert.ToString(wl.Axel_Allowed_Weight);
                                    ((TextBox)phPermit.FindControl("txtSpace" + axels)).Text = Convert.ToString(wl.Axle_Space);
                                    ((TextBox)phPermit.FindControl("lblWeight" + axels)).Text = Convert.ToString(wl.Axel_Actual_Weight);
                                    axels++;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    {
                        // flag4 turns false as soon as one horse registration exists, and counts
                        // as an attachment in the flagAC test below.
                        Boolean flag4 = true;
                        // Horse links are numbered from 1, matching the lnkHorse1 and trlnkHorse1
                        // ids from dynamicHorseAttachments. Each filled link is registered for
                        // full postback so its click can send a file.
                        List<HorseRegistration> hr4 = hr.GetHorseReg(int.Parse(lblCtype.Text), n.Permit_Application_No);
                        int counter5 = 1;
                        if (hr4 != null)
                        {
                            foreach (HorseRegistration cable in hr4)
                            {
                                ((LinkButton)phHorse.FindControl("lnkHorse" + counter5)).Text = cable.Horse_FileName;
                                ((TableRow)phHorse.FindControl("trlnkHorse" + counter5)).Visible = true;
                                scriptManager.RegisterPostBackControl(((LinkButton)phHorse.FindControl("lnkHorse" + counter5)));
                                counter5++;
                                flag4 = false;
                            }
                        }
                        // Only these seven file names and the horse files decide fsAttach. The
                        // mass, indivisible and transporter-document files have their own rows and
                        // fieldsets.
                        if (!string.IsNullOrEmpty(n.Cargo_Drawings) || !string.IsNullOrEmpty(n.Weight_Ticket) || !string.IsNullOrEmpty(n.Letter_Trafic_Police) || !string.IsNullOrEmpty(n.Survey_Route_Report) || !string.IsNullOrEmpty(n.Advertisement) || !string.IsNullOrEmpty(n.Tanesco_Required) || !string.IsNullOrEmpty(n.Hire_FileName) || !flag4)
                        {
                            flagAC = false;
                        }
                        if (!flagAC)
                        {
                            fsAttach.Visible = true;
                        }
                        if (!string.IsNullOrEmpty(n.Hire_FileName))
                        {
                            trHire.Visible = true;
                            trgHire.Visible = true;
                        }
                        if (!string.IsNullOrEmpty(n.Cargo_Drawings))
                        {
                            trDraw.Visible = true;
                            trgDraw.Visible = true;
                        }
                        if (!string.IsNullOrEmpty(n.Weight_Ticket))
                        {
                            trWeight.Visible = true;
                            trgWeight.Visible = true;
                        }

                        // Both texts were just set from Total_Width and Total_Height. The parses
                        // use the current culture and throw on non-numeric text, which stops the
                        // rest of this first-load block.
                        Decimal width = decimal.Parse(lblWidth.Text);
                        float height = float.Parse(lblHeight.Text);
                        // This overwrites the raw weights written into lblWeight0 and the
                        // following boxes with grouped text. For example 12500 is shown as
                        // "12,500" under en-US.
                        int counter4 = 0;
                        if (wtr != null)
                        {
                            foreach (WeightTicketAxel w in wtr)
                            {
                                String value4 = string.Format("{0:n0}", w.Axel_Actual_Weight);
                                ((TextBox)phPermit.FindControl("lblWeight" + counter4)).Text = value4;
                                counter4++;
                            }
                        }

                        // Registrations fill the lblVR and txtCR textboxes numbered from 1, which
                        // dynamicRegistration created for the NO_Registrations of this cargo type.
                        // There must be no more rows than that count, because each lookup is cast
                        // and used without a check.
                        List<VehicleRegistration> bank = vr.GetVehicleReg(int.Parse(lblCtype.Text), n.Permit_Application_No);
                        int counter3 = 1;
                        if (bank != null)
                        {
                            foreach (VehicleRegistration credit in bank)
                            {
                                ((TextBox)phAxel.FindControl("lblVR" + counter3)).Text = credit.Registration_No;
                                ((TextBox)phAxel.FindControl("txtCR" + counter3)).Text = credit.Certificate_No;
                                counter3++;
                            }
                        }
                        // ERegistration creates the escort textboxes now, so the fill below can
                        // find ddlEType and txtEVR. It also clears flagE when the category
                        // requires escorts.
                        ERegistration();
                        if (!flagE)
                        {
                            fsEscort.Visible = true;
                        }
                        CategoryDetails cd = new CategoryDetails();
                        Tanesco_Height th = new Tanesco_Height();
                        // The category is found by the application's escort count. A null result
                        // skips all escort, police, route and advertisement visibility changes
                        // below, so their markup defaults stay.
                        CategoryDetails tcd = cd.CheckCategoryDetailsByNo(n.No_Of_Escor_Veh);
                        Tanesco_Height tn = th.GetVHeight();
                        if (tn != null)
                        {
                            Single Vh = (float)tn.Height;
                        }

                        // Unlike the police, route and advertisement rows, this row depends on
                        // whether a file was uploaded, not on the category.
                        if (!string.IsNullOrEmpty(n.Tanesco_Required))
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }
                        if (tcd != null)
                        {
                            // The counter advances only when the escort's vehicle is found. A
                            // missing vehicle is skipped, and the next escort fills the same
                            // numbered slot, so slots stay contiguous.
                            int counter6 = 1;
                            if (egr != null)
                            {
                                foreach (EVRegistration escort in egr)
                                {
                                    Vehicle ev = passV.EditVehicle(escort.Vehicle_SNO);
                                    if (ev != null)
                                    {
                                        ((TextBox)phEscort.FindControl("ddlEType" + counter6)).Text = Convert.ToString(ev.Vehicle_Name);
                                        ((TextBox)phAxel.FindControl("txtEVR" + counter6)).Text = escort.Registration_No;
                                        counter6++;
                                    }
                                }
                            }
                            // Category flags must equal the lowercase literal yes. Anything else
                            // hides the matching rows, including the police and vehicle counts.
                            if (tcd.Letter_Trafic_Police == "yes")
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
                            if (tcd.Survey_Route_Report == "yes")
                            {
                                trRoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trRoute.Visible = false;
                                trgRoute.Visible = false;
                            }
                            if (tcd.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                            }
                            if (tcd.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                            {
                                phEscort.Visible = false;
                            }
                        }
                        // GetAppNo takes an int, so pID is narrowed here. Its
                        // Permit_Application_No keys both fee grids and the weight-ticket lookups
                        // below.
                        NewPermit app = np.GetAppNo((int)pID);
                        string appno = app.Permit_Application_No;
                        gvSurcharge.DataSource = wta.GetAxels(appno);
                        gvSurcharge.DataBind();
                        gvGVM.DataSource = wtg.GetGVM(appno);
                        gvGVM.DataBind();
                        if (lang == "swahili")
                        {
                            if (fee1.ValidateFee())
                            {
                                Language_Fees fs = fee1.GetFees();
                                if (fs != null)
                                {
                                    // Header cells are replaced by position, so indexes 0 to 5
                                    // must keep matching the column order of each grid in the
                                    // markup.
                                    gvSurcharge.HeaderRow.Cells[0].Text = fs.Axle;
                                    gvSurcharge.HeaderRow.Cells[1].Text = fs.Axle_Actual;
                                    gvSurcharge.HeaderRow.Cells[2].Text = fs.Axle_Allowed;
                                    gvSurcharge.HeaderRow.Cells[3].Text = fs.Over_Weight;
                                    gvSurcharge.HeaderRow.Cells[4].Text = fs.Fees;
                                    gvSurcharge.HeaderRow.Cells[5].Text = fs.Axle_Surcharge;
                                    gvGVM.HeaderRow.Cells[0].Text = fs.Axle_Config;
                                    gvGVM.HeaderRow.Cells[1].Text = fs.GVM_Actual;
                                    gvGVM.HeaderRow.Cells[2].Text = fs.GVM_Allowed;
                                    gvGVM.HeaderRow.Cells[3].Text = fs.Over_Weight;
                                    gvGVM.HeaderRow.Cells[4].Text = fs.Fees;
                                    gvGVM.HeaderRow.Cells[5].Text = fs.GVM_Surcharge;
                                    lblPermit_Fee.Text = fs.Permit_Fee;
                                    lblPermit_Fee1.Text = fs.Permit_Fee;
                                    lblPermit_Fee2.Text = fs.Permit_Fee;
                                    lblSurcharge_Fee.Text = fs.Surcharge_Fee;
                                    lblSurcharge_Fee1.Text = fs.Surcharge_Fee;
                                    lblTotal_Permit_Fee.Text = fs.Total_Per_Fee;
                                }
                            }
                        }
                        // Two fee paths. For Approved for Payment, Fee Paid and Issued Permit, the
                        // fee and surcharge ids saved with the application (GetDFHS) are resolved
                        // to amounts. For any other status the current permit fee and surcharge
                        // rate are used. Nothing is computed when the application has no GVM
                        // weight ticket.
                        WeightTicketGVM wgvm = wtg.GetWeightNo(appno);
                        if (n.Status == "Fee Paid" || n.Status == "Issued Permit" || n.Status == "Approved for Payment")
                        {
                            if (wgvm != null)
                            {
                                long pfee = 0;
                                decimal sRate = 0;
                                long surcharge = 0;
                                long weightnosno = wgvm.Weight_Ticket_SNo;
                                WeightTicketGVM wtgvm3 = wtg.GetDFHS(appno);
                                // pfee stays 0 when the saved fee id matches no PermitAmount
                                // record, and the total is then the surcharge alone.
                                PermitAmount pa3 = permitamount.EditFee(wtgvm3.PFee);
                                if (pa3 != null)
                                {
                                    pfee = pa3.Fee;
                                }
                                Surcharge sc3 = sch.EditSurcharge(wtgvm3.PSurcharge);
                                if (sc3 != null)
                                {
                                    surcharge = sc3.S_Surcharge;
                                }
                                // Example: a surcharge quantity of 3.5 at a rate of 20 gives
                                // 70.00, and with a fee of 500 the total reads 570.00 USD. If no
                                // rate record is found, surcharge stays 0 and the unmultiplied
                                // quantity is shown as the surcharge.
                                WeightTicketAxel wtgh = wta.GetTotalSurcharge(weightnosno);
                                sRate = wtgh.Axel_GVM_Surcharge;
                                if (surcharge > 0)
                                {
                                    sRate = sRate * surcharge;
                                }

                                decimal total = pfee + sRate;
                                lblPFee.Text = string.Format("{0:n0}", pfee);
                                lblSF.Text = string.Format("{0:n2}", sRate);
                                lblTF.Text = String.Format("{0:n2}", total) + " USD";
                            }
                        }
                        else if (wgvm != null)
                        {
                            // This local sch hides the Surcharge field of the same name within
                            // this block. The current rate is always multiplied in here, with no
                            // zero check.
                            WeightTicketAxel ws1 = wta.GetSurchargeRate();
                            long sch = ws1.Surcharge_Rate;
                            long weightnosno = wgvm.Weight_Ticket_SNo;
                            WeightTicketGVM wtgvm1 = wtg.GetPFee();
                            long pfee = wtgvm1.Permit_Fee;
                            WeightTicketAxel wtgh = wta.GetTotalSurcharge(weightnosno);
                            Decimal sRate = wtgh.Axel_GVM_Surcharge;
                            sRate = sRate * sch;
                            Decimal total = pfee + sRate;
                            lblPFee.Text = string.Format("{0:n0}", pfee);
                            lblSF.Text = string.Format("{0:n2}", sRate);
                            lblTF.Text = String.Format("{0:n2}", total) + " USD";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends the transporter document from the Transporter subfolder, always as a download with
        /// a generic content type. Response.End stops the page, so nothing else is rendered.
        /// </summary>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit n = np.GePDetails(pID);
            if (n != null)
            {
                // This local hides the f_Path field, and the doubled assignment just stores the
                // same concatenated path. The file name comes from the link text restored from
                // ViewState.
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Transporter/";
                Response.Clear();
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(f_Path + lnkTrans.Text);
                Response.End();
            }
        }
        /// <summary>
        /// Reformats each data row of the axle grid. Cells 1 to 5 are parsed from the raw bound
        /// text as int, int, int, decimal and decimal before being formatted. Parsing must come
        /// first, because grouped text such as 1,500 would fail int.Parse.
        /// </summary>
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];
                int axel = int.Parse(cell1.Text);
                int agvm = int.Parse(cell2.Text);
                int overfee = int.Parse(cell3.Text);
                decimal overweight = decimal.Parse(cell4.Text);
                decimal sRate = decimal.Parse(cell5.Text);
                long surcharge = 0;
                // The application and rates are looked up again for every row. The current rate is
                // the default; for the three fee-stage statuses the saved surcharge record
                // replaces it when found.
                NewPermit nnp = viewPermit.GePDetails(pID);
                if (nnp != null)
                {
                    WeightTicketAxel ws = wta.GetSurchargeRate();
                    surcharge = ws.Surcharge_Rate;
                    if (nnp.Status == "Fee Paid" || nnp.Status == "Issued Permit" || nnp.Status == "Approved for Payment")
                    {
                        WeightTicketGVM wtgvm = wtg.GetDFHS(nnp.Permit_Application_No);
                        // If no saved fee record exists, cell 5 keeps its bound value. If the
                        // saved surcharge id finds nothing, the current rate stays and is applied.
                        if (wtgvm != null)
                        {
                            Surcharge sc = sch.EditSurcharge(wtgvm.PSurcharge);
                            if (sc != null)
                            {
                                surcharge = sc.S_Surcharge;
                            }
                            // Example: an overweight of 1500.5 at a rate of 20 gives 30010, shown
                            // as 30,010.00 under en-US.
                            sRate = overweight * surcharge;
                        }
                    }
                    else
                    {
                        sRate = overweight * surcharge;
                    }
                }
                cell1.Text = String.Format("{0:n0}", axel);
                cell2.Text = String.Format("{0:n0}", agvm);
                cell3.Text = String.Format("{0:n0}", overfee);
                cell4.Text = String.Format("{0:n2}", overweight);
                cell5.Text = String.Format("{0:n2}", sRate);
            }
        }
        /// <summary>
        /// Same reformatting and surcharge rule as schRowDataBound, applied to the GVM grid. Its
        /// cells 1 to 5 must therefore hold the same numeric kinds in the same order.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];
                int axel = int.Parse(cell1.Text);
                int agvm = int.Parse(cell2.Text);
                int overfee = int.Parse(cell3.Text);
                decimal overweight = decimal.Parse(cell4.Text);
                decimal sRate = decimal.Parse(cell5.Text);
                long surcharge = 0;
                NewPermit nnp = viewPermit.GePDetails(pID);
                if (nnp != null)
                {
                    WeightTicketAxel ws = wta.GetSurchargeRate();
                    surcharge = ws.Surcharge_Rate;
                    if (nnp.Status == "Fee Paid" || nnp.Status == "Issued Permit" || nnp.Status == "Approved for Payment")
                    {
                        WeightTicketGVM wtgvm = wtg.GetDFHS(nnp.Permit_Application_No);
                        if (wtgvm != null)
                        {
                            Surcharge sc = sch.EditSurcharge(wtgvm.PSurcharge);
                            if (sc != null)
                            {
                                surcharge = sc.S_Surcharge;
                            }
                            sRate = overweight * surcharge;
                        }
                    }
                    else
                    {
                        sRate = overweight * surcharge;
                    }
                }
                cell1.Text = String.Format("{0:n0}", axel);
                cell2.Text = String.Format("{0:n0}", agvm);
                cell3.Text = String.Format("{0:n0}", overfee);
                cell4.Text = String.Format("{0:n2}", overweight);
                cell5.Text = String.Format("{0:n2}", sRate);
            }
        }
        /// <summary>
        /// Translates the lblCBy, lblCDate and lblCMT captions in each comment row from
        /// Language_Fees Other1 to Other3. It depends on lang being set earlier in the same
        /// request; otherwise the rows keep their template text. Any failure, such as a missing
        /// label, is swallowed.
        /// </summary>
        protected void gvComments_RowDatabound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    Language_Fees fee1 = new Language_Fees();
                    Label l1 = (Label)e.Row.FindControl("lblCBy");
                    Label l2 = (Label)e.Row.FindControl("lblCDate");
                    Label l3 = (Label)e.Row.FindControl("lblCMT");
                    if (lang == "swahili")
                    {
                        if (fee1.ValidateFee())
                        {
                            Language_Fees f = fee1.GetFees();
                            if (f != null)
                            {
                                l1.Text = f.Other1;
                                l2.Text = f.Other2;
                                l3.Text = f.Other3;
                            }
                        }
                    }
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Moves to VASchedules.aspx for the same application, with pID re-encoded the same way as
        /// the page's other links.
        /// </summary>
        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            Response.Redirect("VASchedules.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Rebinds the comments with the same filters for the new page. ERegistration then re-adds
        /// the escort fields on this postback; it parses lblWidth and reloads the application, so
        /// both must be available.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments ac = new AddComments();
            gvComments.DataSource = ac.AppComments(pID, "Applicant", "Return to Applicant");
            gvComments.DataBind();
            ERegistration();
        }
        /// <summary>
        /// Builds one row of four disabled textboxes per axle, plus a spacer row with a 10px first
        /// cell, in phPermit1. Ids run from 0: with No_Axels 3 it creates txtAxle0 to txtAxle2, and
        /// likewise txtSpace, txtActual and lblWeight. The same count must be built on every
        /// request so posted values and ViewState line up.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails ax = new AxelDetails();
            long noaxels = 0;
            long ctype = long.Parse(lblCtype.Text);
            // The axle count comes from the cargo type in lblCtype and the trimmed axle
            // configuration in lblAC, so both must be filled first. No match builds no rows.
            AxelDetails axel = ax.AxelCount(ctype, lblAC.Text.Trim());
            if (axel != null)
            {
                noaxels = axel.No_Axels;
                for (int i = 0; i < noaxels; i++)
                {
                    TableRow r = new TableRow();
                    TableRow r1 = new TableRow();
                    TableCell c = new TableCell();
                    TableCell c1 = new TableCell();
                    TableCell c2 = new TableCell();
                    TableCell c3 = new TableCell();
                    TableCell c4 = new TableCell();
                    TableCell c5 = new TableCell();
                    TableCell c6 = new TableCell();
                    TableCell c7 = new TableCell();
                    TextBox t = new TextBox();
                    TextBox t1 = new TextBox();
                    TextBox t2 = new TextBox();
                    TextBox t3 = new TextBox();
                    t.CssClass = "form-control";
                    t1.CssClass = "form-control";
                    t2.CssClass = "form-control";
                    t3.CssClass = "form-control";
                    c.Width = Unit.Percentage(25);
                    c1.Width = Unit.Percentage(25);
                    c2.Width = Unit.Percentage(25);
                    c3.Width = Unit.Percentage(25);
                    c4.Width = Unit.Percentage(25);
                    c5.Width = Unit.Percentage(25);
                    c6.Width = Unit.Percentage(25);
                    c7.Width = Unit.Percentage(25);
                    // All four textboxes end up disabled, so the axle grid is display-only. The
                    // later CssClass lines replace the plain class on the last three with a
                    // minimum-width variant.
                    t.Enabled = false;
                    t1.Enabled = false;
                    t2.Enabled = false;
                    t3.Enabled = false;
                    t.ID = "txtAxle" + i;
                    t.MaxLength = 5;
                    t.Enabled = false;
                    t1.ID = "txtSpace" + i;
                    t1.MaxLength = 5;
                    t2.ID = "txtActual" + i;
                    t2.MaxLength = 5;
                    t2.Enabled = false;
                    t.CssClass = "form-control";
                    t1.CssClass = "form-control min-w-150px";
                    t2.CssClass = "form-control min-w-150px";
                    t3.CssClass = "form-control min-w-150px";
                    t3.ID = "lblWeight" + i;
                    t3.MaxLength = 5;
                    t.EnableViewState = true;
                    c.Controls.Add(t);
                    c1.Controls.Add(t1);
                    c2.Controls.Add(t2);
                    c3.Controls.Add(t3);
                    r.Controls.Add(c);
                    r.Controls.Add(c1);
                    r.Controls.Add(c2);
                    r.Controls.Add(c3);
                    r1.Controls.Add(c4);
                    r1.Controls.Add(c5);
                    r1.Controls.Add(c6);
                    r1.Controls.Add(c7);
                    c4.Height = Unit.Pixel(10);
                    phPermit1.Controls.Add(r);
                    phPermit1.Controls.Add(r1);
                }
            }
        }
        /// <summary>
        /// Builds two label-and-textbox blocks per registration in phAxel, with ids numbered from 1
        /// (lblVR1 and txtCR1). The first pair is captioned for the vehicle and later pairs for
        /// trailers. It reloads the language preference, because on postback this runs before
        /// Page_Load's first-load branch would have set lang.
        /// </summary>
        public void dynamicRegistration()
        {
            Registration email = empUser.GetLanguage((long)Session["TID"]);
            if (email != null)
            {
                lang = email.Veh_Reg_No;
            }
            Language_Permit lp = new Language_Permit();
            P_Vehicle pv = new P_Vehicle();
            // The number of registrations per cargo type comes from RegCount.
            // dynamicHorseAttachments uses the same count, so horse links and registration fields
            // always come in equal numbers.
            P_Vehicle rc = pv.RegCount(int.Parse(lblCtype.Text));
            if (rc != null)
            {
                int noofregs = rc.NO_Registrations;
                for (int i = 1; i < noofregs + 1; i++)
                {
                    HtmlGenericControl div = new HtmlGenericControl("DIV");
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    div.ID = "div1" + i;
                    div1.ID = "div2" + i;
                    Label l1 = new Label();
                    Label l2 = new Label();
                    Label l3 = new Label();
                    TextBox t1 = new TextBox();
                    TextBox t2 = new TextBox();
                    RequiredFieldValidator requiredfield1 = new RequiredFieldValidator();
                    div.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    div1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    l1.ID = "lb1" + i;
                    l2.ID = "lb2" + i;
                    l3.ID = "lb3" + i;
                    l1.CssClass = "col-auto ps-0";
                    l2.CssClass = "col-auto ps-0";
                    l3.CssClass = "red";
                    t1.ID = "lblVR" + i;
                    t1.CssClass = "form-control";
                    t2.ID = "txtCR" + i;
                    t2.CssClass = "form-control";
                    requiredfield1.ErrorMessage = "Please enter registration number";
                    requiredfield1.CssClass = "red";
                    requiredfield1.ControlToValidate = t1.ID;
                    requiredfield1.ID = "rfvVR" + i;
                    requiredfield1.Display = ValidatorDisplay.Dynamic;
                    // In Swahili, when ValidatePermit fails the English captions are used. When it
                    // passes but GetPermitDetails returns null, both labels stay blank.
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit l1L = lp.GetPermitDetails();
                                if (l1L != null)
                                {
                                    l1.Text = l1L.T_Registration + " <span class=red>*</span>";
                                    l2.Text = l1L.Certificate;
                                }
                            }
                            else
                            {
                                l1.Text = "Trailer Registration No. <span class=red>*</span>";
                                l2.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            l1.Text = "Trailer Registration No. <span class=red>*</span>";
                            l2.Text = "Certificate No. ";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit l1L = lp.GetPermitDetails();
                                if (l1L != null)
                                {
                                    l1.Text = l1L.V_Registration + " <span class=red>*</span>";
                                    l2.Text = l1L.Certificate;
                                }
                            }
                            else
                            {
                                l1.Text = "Vehicle Registration No. <span class=red>*</span>";
                                l2.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            l1.Text = "Vehicle Registration No. <span class=red>*</span>";
                            l2.Text = "Certificate No. ";
                        }

                    }
                    div.Controls.Add(l1);
                    div.Controls.Add(t1);
                    div1.Controls.Add(l2);
                    div1.Controls.Add(t2);
                    phAxel.Controls.Add(div);
                    phAxel.Controls.Add(div1);
                }
            }
        }
        /// <summary>
        /// Builds one table row per registration in phHorse, with id trlnkHorse{h}. Each row holds
        /// a caption and a LinkButton lnkHorse{h} wired to lnkHorse_Click. Row 1 is captioned as
        /// the horse card and later rows as trailer cards. The link text starts empty; Page_Load
        /// fills it on first load and ViewState restores it on postback.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            Registration email = empUser.GetLanguage((long)Session["TID"]);
            if (email != null)
            {
                lang = email.Veh_Reg_No;
            }
            Language_Permit lp = new Language_Permit();
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle rc = pv.RegCount(int.Parse(lblCtype.Text));
            if (rc != null)
            {
                int noofregs = rc.NO_Registrations;
                for (int h = 1; h < noofregs + 1; h++)
                {
                    TableRow r = new TableRow();
                    FileUpload fileupload1 = new FileUpload();
                    LinkButton lb1 = new LinkButton();
                    TextBox t1 = new TextBox();
                    t1.CssClass = "form-control";
                    RequiredFieldValidator requiredfield1 = new RequiredFieldValidator();
                    RegularExpressionValidator regularexpressionvalidator1 = new RegularExpressionValidator();
                    CustomValidator customvalidator1 = new CustomValidator();
                    TableCell c = new TableCell();
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1H" + h;
                    div2.ID = "div2H" + h;
                    Label l1 = new Label();
                    Label l2 = new Label();
                    div1.Attributes["class"] = "form-group mx-0 row mb-3 col-sm-12";
                    div2.Attributes["class"] = "col-sm-6 col-xl-4 px-0";
                    l1.ID = "lb1H" + h;
                    l2.ID = "lb2H" + h;
                    l1.CssClass = "col-sm-6 col-xl-4 ps-0";
                    l2.CssClass = "col-sm-6 col-xl-4 ps-0";
                    if (h == 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit l1L = lp.GetPermitDetails();
                                if (l1L != null)
                                {
                                    l1.Text = l1L.Add1 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                l1.Text = "Horse registration card";
                            }
                        }
                        else
                        {
                            l1.Text = "Horse registration card";
                        }
                    }
                    else
                    {

                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit l1L = lp.GetPermitDetails();
                                if (l1L != null)
                                {
                                    l1.Text = l1L.Add2 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                l1.Text = "Trailer registration card";
                            }
                        }
                        else
                        {
                            l1.Text = "Trailer registration card";
                        }
                    }
                    lb1.ID = "lnkHorse" + h;
                    // The client script points the form at a new window before posting, so the
                    // file response opens in a separate tab. CausesValidation is off so no page
                    // validator blocks the download.
                    lb1.OnClientClick = "window.document.forms[0].target='_blank'";
                    lb1.Click += new EventHandler(lnkHorse_Click);
                    lb1.CausesValidation = false;
                    lb1.Text = "";
                    r.ID = "trlnkHorse" + h;
                    div1.Controls.Add(l1);
                    div1.Controls.Add(lb1);
                    c.Controls.Add(div1);
                    r.Controls.Add(c);
                    phHorse.Controls.Add(r);
                }
            }
        }
        /// <summary>
        /// Works out which registration the clicked link stands for by matching its id against
        /// lnkHorse1, lnkHorse2 and so on, in the order GetHorseReg returns rows. An unparsable
        /// lblCtype falls back to type 0. Response.End in the matching branch stops the loop and
        /// the page.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            HorseRegistration hh = new HorseRegistration();
            NewPermit b = nn.GePDetails(pID);
            int a = 0;
            try
            {
                a = int.Parse(lblCtype.Text);
            }
            catch
            {
                a = 0;
            }
            LinkButton link = (LinkButton)sender;
            List<HorseRegistration> hr4 = hh.GetHorseReg(a, b.Permit_Application_No);
            int counter5 = 1;
            if (hr4 != null)
            {
                foreach (HorseRegistration h in hr4)
                {
                    if (link.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + counter5)).ID)
                    {
                        string path = f_Path + "/Horse/";
                        Response.Clear();
                        // With a stored content type the file is read fully into memory and sent
                        // inline for the browser to show. Without one it is streamed as an
                        // attachment with a generic type through TransmitFile.
                        if (h.Horse_CT != null)
                        {
                            Response.ContentType = h.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + counter5)).Text);
                            byte[] path1 = System.IO.File.ReadAllBytes(path + ((LinkButton)phHorse.FindControl("lnkHorse" + counter5)).Text);
                            Response.BinaryWrite(path1);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + counter5)).Text);
                            Response.TransmitFile(path + ((LinkButton)phHorse.FindControl("lnkHorse" + counter5)).Text);
                        }
                        Response.End();
                    }
                    counter5++;
                }
            }
        }
        /// <summary>
        /// Sends the indivisible-load document from the Indivisible subfolder. It uses the stored
        /// content type inline when one is recorded, and a generic download otherwise.
        /// </summary>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Indivisible/";
                Response.Clear();
                if (b.Indivi_CT != null)
                {
                    Response.ContentType = b.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkEIND.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEIND.Text);
                    Response.TransmitFile(f_Path + lnkEIND.Text);
                }
                Response.End();
            }

        }
        /// <summary>
        /// Same pattern for the mass document, taken from the Mass subfolder and named by
        /// lnkEMass's text.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Mass/";
                Response.Clear();
                if (b.Mas_CT != null)
                {
                    Response.ContentType = b.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkEMass.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(f_Path + lnkEMass.Text);
                }
                Response.End();
            }

        }
        /// <summary>
        /// Same pattern for the hire document, taken from the Hire subfolder and named by lnkHire's
        /// text.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Hire/";
                Response.Clear();
                if (b.Hire_CT != null)
                {
                    Response.ContentType = b.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkHire.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(f_Path + lnkHire.Text);
                }
                Response.End();
            }

        }
        /// <summary>
        /// Refills the drop-down lists ddlEType1 to ddlEType{n} with a blank Select Escort Type
        /// item and one item per vehicle, valued by SNO. The count comes from the category for the
        /// application's escort number, and each control is cast to DropDownList. The vehicle list
        /// is fetched again for each escort.
        /// </summary>
        public void dynamicVehicles()
        {
            Decimal width = decimal.Parse(lblWidth.Text);
            CategoryDetails cd = new CategoryDetails();
            NewPermit np = viewPermit.GePDetails(pID);
            CategoryDetails tcd = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
            int noEscort = 0;
            if (tcd != null)
            {
                noEscort = (int)tcd.No_Of_Escor_Veh;
                if (noEscort > 0)
                {
                    for (int i = 1; i < noEscort + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem("Select Escort Type", ""));
                        Vehicle pa1 = new Vehicle();
                        List<Vehicle> pal1 = pa1.GetVehicles();
                        if (pal1 != null)
                        {
                            foreach (Vehicle ag1 in pal1)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem(ag1.Vehicle_Name, Convert.ToString(ag1.SNO)));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds two disabled textboxes per required escort in phEscort. ddlEType{j} holds the
        /// vehicle type and txtEVR{j} the registration, with j from 1. For example, two escorts
        /// create div1E1, div2E1, div1E2 and div2E2, captioned Escort Vehicle Type 1 and 2. A
        /// base64-style language query value, when present, overrides lang for these captions.
        /// </summary>
        public void ERegistration()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["language"]))
            {
                lang = (BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["language"]));
            }
            Language_Permit lp = new Language_Permit();
            // lblWidth must hold a number, since decimal.Parse throws otherwise. This also applies
            // when gvComments paging calls this method on a postback.
            Decimal width = decimal.Parse(lblWidth.Text);
            CategoryDetails cd = new CategoryDetails();
            NewPermit np = viewPermit.GePDetails(pID);
            CategoryDetails tcd = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
            int noEscort = 0;
            if (tcd != null)
            {
                noEscort = (int)tcd.No_Of_Escor_Veh;
                if (noEscort > 0)
                {
                    // Clearing flagE is what makes Page_Load show fsEscort. It happens only when
                    // the category needs at least one escort.
                    flagE = false;
                    // i is fixed at the escort count and j runs from 1 up to it, so the captions
                    // and ids carry the 1-based escort number.
                    for (int i = noEscort, j = 1; j < i + 1; j++)
                    {
                        TextBox t1 = new TextBox();
                        TextBox t2 = new TextBox();
                        t1.CssClass = "form-control";
                        t2.CssClass = "form-control";
                        HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                        HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                        div1.ID = "div1E" + j;
                        div2.ID = "div2E" + j;
                        Label l1 = new Label();
                        Label l2 = new Label();
                        div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        div2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        l1.ID = "lb1E" + j;
                        l2.ID = "lb2E" + j;
                        l1.CssClass = "col-auto ps-0 label-165px";
                        l2.CssClass = "col-auto ps-0 label-165px";
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit l1L = lp.GetPermitDetails();
                                if (l1L != null)
                                {
                                    l1.Text = l1L.EV_Type + j + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                l1.Text = "Escort Vehicle Type " + j + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            l1.Text = "Escort Vehicle Type " + j + " <span class=red>*</span>";
                        }
                        t2.ID = "ddlEType" + j;
                        t2.Enabled = false;
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit l1L = lp.GetPermitDetails();
                                if (l1L != null)
                                {
                                    l2.Text = l1L.EV_Reg + j + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                l2.Text = "Vehicle Registration No. " + j + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            l2.Text = "Vehicle Registration No. " + j + " <span class=red>*</span>";
                        }
                        t1.ID = "txtEVR" + j;
                        t1.Enabled = false;
                        div1.Controls.Add(l1);
                        div1.Controls.Add(t2);
                        div2.Controls.Add(l2);
                        div2.Controls.Add(t1);
                        phEscort.Controls.Add(div1);
                        phEscort.Controls.Add(div2);
                    }
                }
            }
        }
        /// <summary>
        /// Sends the weight ticket from the Weight subfolder, using its stored content type inline
        /// when one is recorded and a generic download otherwise.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Weight/";
                Response.Clear();
                if (b.Weight_CT != null)
                {
                    Response.ContentType = b.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkTan.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(f_Path + lnkTan.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the traffic police letter from the Police subfolder, following the same
        /// inline-or-download rule.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Police/";
                Response.Clear();
                if (b.Police_CT != null)
                {
                    Response.ContentType = b.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkPolice.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(f_Path + lnkPolice.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the file named by lnkTanesco's text from that subfolder, following the same
        /// inline-or-download rule.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Tanesco/";
                Response.Clear();
                if (b.Tanesco_CT != null)
                {
                    Response.ContentType = b.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkTanesco.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(f_Path + lnkTanesco.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the route survey report from the Survey subfolder, following the same
        /// inline-or-download rule.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Survey/";
                Response.Clear();
                if (b.Survey_CT != null)
                {
                    Response.ContentType = b.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkRoute.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(f_Path + lnkRoute.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the advertisement file from the Advg subfolder, following the same
        /// inline-or-download rule.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Advg/";
                Response.Clear();
                if (b.Advg_CT != null)
                {
                    Response.ContentType = b.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkAdvg.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(f_Path + lnkAdvg.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the cargo drawings from the Drawings subfolder, following the same
        /// inline-or-download rule.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit nn = new NewPermit();
            NewPermit b = nn.GePDetails(pID);
            if (b != null)
            {
                string f_Path = f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString() + "/Drawings/";
                Response.Clear();
                if (b.Drawings_CT != null)
                {
                    Response.ContentType = b.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    byte[] path1 = System.IO.File.ReadAllBytes(f_Path + lnkImages.Text);
                    Response.BinaryWrite(path1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(f_Path + lnkImages.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Saves the language preference, then reloads this page for the same application, so
        /// Page_Load reads the new preference on a fresh first load.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("ViewApplication.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("ViewApplication.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// Marks the application for modification. It updates the application's status text, adds
        /// an applicant comment with the same text, updates the comment-return status, sets the
        /// permit record's status to false, and returns to Dashboard.aspx. If the application is
        /// not found, nothing changes and the page simply re-renders.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments ac = new AddComments();
            NewPermit np = new NewPermit();
            ApplicationStatus astatus = new ApplicationStatus();
            BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
            NewPermit n = np.GePDetails(pID);
            if (n != null)
            {
                // The np instance, used above for the lookup, now also carries the update. Only
                // Application_No and Status are set on it before UpdateStatus.
                np.Application_No = pID;
                np.Status = "Applicant want to Modify issued Permit";
                np.UpdateStatus(np);

                ac.Emp_Detail_ID = 0;
                ac.Application_No = n.Application_No;
                ac.Transporter_ID = n.Transporter_ID;
                ac.Comments = "Applicant want to Modify issued Permit";
                ac.FullName = Session["Contact"].ToString();
                ac.Designation = "Applicant";
                ac.Status = "Applicant want to Modify issued Permit";
                ac.Status_ID = 0;
                ac.Comments_Given = "Applicant";
                ac.Comments_From = "Applicant";

                ac.InsertComments(ac);

                astatus.Application_No = pID;
                astatus.Status = "Applicant";
                astatus.Status_ID = 0;
                astatus.Comments_From = "Applicant";
                astatus.Comments_Return = "yes";
                astatus.UpdateComments(astatus);
                // The permit record is looked up by pID to get its application number. The same
                // Permit instance then carries that number and the false status into
                // UpdatePermitStatus.
                BusinessLayer.BusinessEntities.Transporter.Permit per = p.GetApplication(pID);
                string pn = per.Permit_Application_No;
                p.Permit_Application_No = pn;
                p.Status = "false";
                p.UpdatePermitStatus(p);
                Response.Redirect("Dashboard.aspx");
            }
        }
    }
}
