/*
 * Code-behind for the page where a transporter views one permit application. Page_Load checks the
 * session and decodes pID from the query string. It then redirects away unless the permit's
 * transporter matches the session's TID. On first load it fills labels, boxes, grids, status links
 * and fee totals from the permit and related business-layer lookups, and switches captions to
 * Swahili when the transporter's stored language is "swahili". Axle, registration, horse-card and
 * escort rows are built as dynamic controls whose counts come from the vehicle category, the axle
 * configuration and the escort category, and three of these builders run again on postback. Click
 * handlers stream stored attachments from folders under the FilePath setting; the other handlers
 * change language, page the comments or flag the issued permit for modification.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using PresentationLayer;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class ViewPermit1 : System.Web.UI.Page
    {
        MassWeight mw = new MassWeight();
        /// <summary>
        /// Dimension lookup for the application. Page_Load reads the rows GetVehicleName returns by
        /// position to fill the length, height, width and mass boxes and the single-value boxes
        /// after them.
        /// </summary>
        TInfo ti = new TInfo();
        Load ld = new Load();
        LoadC ldc = new LoadC();
        V_Types vt = new V_Types();
        /// <summary>
        /// Surcharge lookup. EditSurcharge turns the surcharge key stored on the application's
        /// weight ticket record into the S_Surcharge multiplier used by the fee summary and by both
        /// grid row handlers.
        /// </summary>
        Surcharge sch = new Surcharge();
        /// <summary>
        /// Shared loader for the permit record. Page_Load, the two row-bound handlers,
        /// dynamicVehicles and ERegistration each call GePDetails(pID) on it, so the record is
        /// fetched again at each of those points.
        /// </summary>
        NewPermit viewPermit = new NewPermit();
        /// <summary>
        /// Axle weight ticket lookups: axle rows for the grid and the boxes, the current surcharge
        /// rate, and the total surcharge for a weight ticket number.
        /// </summary>
        WeightTicketAxel wta = new WeightTicketAxel();
        /// <summary>
        /// GVM weight ticket lookups: GVM grid rows, the current permit fee, the weight ticket
        /// number and the record holding the stored fee and surcharge keys.
        /// </summary>
        WeightTicketGVM wtg = new WeightTicketGVM();
        /// <summary>
        /// Stays true unless ERegistration builds at least one escort row. Page_Load makes fsEscort
        /// visible only after this has become false.
        /// </summary>
        public bool flagE = true;
        /// <summary>
        /// Set to false in Page_Load when any of the checked attachments or any horse card exists;
        /// fsAttach is then made visible.
        /// </summary>
        public bool flagAC = true;
        /// <summary>
        /// Decoded application id. Page_Load sets it on every request before control events fire,
        /// so the click and paging handlers can rely on it. Fields are not kept between requests.
        /// </summary>
        public long pID = 0;
        /// <summary>
        /// Language for this request. "swahili" switches captions; any other value, including
        /// empty, keeps English. Because fields start fresh on each request, the builders read it
        /// again from the transporter's record.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Used both as a lookup object (language, registration details, language updates) and as a
        /// carrier whose Transporter_ID is passed to UpdateTime.
        /// </summary>
        Registration empUser = new Registration();
        /// <summary>
        /// Root folder for uploaded attachments. Each download handler appends its own subfolder
        /// and the file name shown in its link. The value is read when the page object is created,
        /// and calling ToString requires the FilePath key to be present in configuration.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();

        /// <summary>
        /// Runs on every request, and the order of its steps matters. Access checks come first.
        /// Dynamic controls are then rebuilt on postback before control events fire. The first-load
        /// branch fills everything once and relies on view state for later postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a logged-in contact the request goes to the start page. Response.Redirect
            // ends the request, so nothing below runs for an anonymous visitor.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
            try
            {

                // pID arrives encoded. A missing value, or one that Utility.DecodeFrom64 cannot
                // decode or that does not convert to an integer, sends the user to Dashboard.aspx.
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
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
            NewPermit ownedPermit = viewPermit.GePDetails(pID);
            // Ownership check: the permit's Transporter_ID is compared as text with the session's
            // TID, and a mismatch goes to the dashboard. A pID with no permit record is not
            // redirected here; the first-load block later skips all permit fields because
            // GePDetails returns null.
            if (ownedPermit != null && Convert.ToString(ownedPermit.Transporter_ID) != Session["TID"].ToString())
            {
                Response.Redirect("Dashboard.aspx");
            }
            // Records activity for the transporter on each request. Only Transporter_ID is set on
            // the carrier object before UpdateTime is called.
            empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            // These link buttons write files straight into the response, which needs a full
            // postback. Registering them stops the ScriptManager from sending their clicks as
            // partial updates, where a file response could not be delivered.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(this.lnkTan);
            scriptManager.RegisterPostBackControl(this.lnkPolice);
            scriptManager.RegisterPostBackControl(this.lnkRoute);
            scriptManager.RegisterPostBackControl(this.lnkTanesco);
            scriptManager.RegisterPostBackControl(this.lnkAdvg);
            scriptManager.RegisterPostBackControl(this.lnkImages);
            scriptManager.RegisterPostBackControl(this.lnkTrans);
            scriptManager.RegisterPostBackControl(this.lnkEMass);
            scriptManager.RegisterPostBackControl(this.lnkEIND);
            scriptManager.RegisterPostBackControl(this.lnkHire);
            // On postback the axle, registration and horse-card controls are added again with the
            // same IDs, so that view state and the lnkHorse click events can attach to them. lblAC
            // keeps its text through view state, so a permit with no axle configuration builds
            // none of them on postback either.
            if (this.Page.IsPostBack)
            {
                if (lblAC.Text.Length > 0)
                {
                    dynamicTextboxes();
                    dynamicRegistration();
                    dynamicHorseAttachments();
                }
            }
            if (!IsPostBack)
            {
                // First load only. Everything from here fills controls once; later postbacks keep
                // the values through view state.
                Master.lbl_User = Session["Contact"].ToString();
                // flag stays true, meaning English link captions, until Swahili texts load. Then
                // vs holds the pay link text, ms the invoice, ps the receipt and xs the permit
                // download caption.
                bool flag = true;
                string vs = "";
                string ms = "";
                string ps = "";
                string xs = "";
                Language_Fees fee = new Language_Fees();
                Language_Others o = new Language_Others();
                try
                {
                    // The transporter's stored language comes back in the Veh_Reg_No property of
                    // the Registration that GetLanguage returns.
                    Registration r = empUser.GetLanguage(Int64.Parse(Session["TID"].ToString()));
                    if (r != null)
                    {
                        lang = r.Veh_Reg_No;
                    }
                    Language_Permit l = new Language_Permit();

                    // Swahili path. The link that switches to Swahili is hidden. Link texts and
                    // the empty-comments text come from Language_Others, and the static labels
                    // from Language_Permit. Each set is used only when its Validate call passes
                    // and its record is not null; otherwise the English texts stay. Any exception
                    // in this block is swallowed and the page continues in English.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        if (o.ValidateOthers())
                        {
                            Language_Others lo = o.GetOthers();
                            if (lo != null)
                            {
                                flag = false;
                                vs = lo.Other1;
                                ms = lo.Other2;
                                ps = lo.Other3;
                                xs = lo.Other4;
                                gvComments.EmptyDataText = lo.No_Comment;
                            }
                        }
                        if (l.ValidatePermit())
                        {
                            Language_Permit lp = l.GetPermitDetails();
                            if (lp != null)
                            {
                                lblVAP.Text = lp.View_Application;
                                lblVC.Text = lp.V_Cargo_Details;
                                lblCargo.Text = lp.Type_Vehicle;
                                lblTCN.Text = lp.Cargo_Name;
                                lblCD.Text = lp.Cargo_Details;
                                lblACF.Text = lp.Axle_Config;
                                lblNumP.Text = lp.No_Police;
                                lblNumV.Text = lp.No_Vehicle;
                                lblF.Text = lp.From;
                                lblT.Text = lp.To;
                                lblV.Text = lp.Via;
                                lblEV.Text = lp.Escort;
                                lblEHire.Text = lp.Add3;
                                lblDFM.Text = lp.Mowtc;
                                lblPS.Text = lp.Fee_Sur;
                                lblCmts.Text = lp.Comments;
                            }
                        }
                    }
                    else
                    {
                        // English or no stored language: only the link to switch to English is
                        // hidden, leaving the Swahili link on the page.
                        lnkEnglish.Visible = false;
                    }
                }
                catch
                {
                }
                AddComments comments = new AddComments();
                NewPermit td = new NewPermit();
                VehicleRegistration vr = new VehicleRegistration();
                P_Vehicle pv = new P_Vehicle();
                Vehicle vv = new Vehicle();
                EVRegistration evre = new EVRegistration();
                Cargo cg = new Cargo();
                PermitAmount np = new PermitAmount();
                HorseRegistration hre = new HorseRegistration();
                // The comments grid is bound after lang has been set, so gvComments_RowDatabound
                // already sees the language when rows are created. The two strings are passed
                // unchanged to AppComments together with pID.
                gvComments.DataSource = comments.AppComments(pID, "Applicant", "Return to Applicant");
                gvComments.DataBind();
                // The permit is fetched again. When it is null, nothing below runs and the page
                // shows only static captions and the comments grid.
                NewPermit newPermit = viewPermit.GePDetails(pID);
                if (newPermit != null)
                {
                    List<EVRegistration> evr = evre.GetEReg(newPermit.Permit_Application_No);
                    List<WeightTicketAxel> wt = wta.CheckPDetails(newPermit.Permit_Application_No);
                    // Breadcrumb link back to the view page. pID is encoded with
                    // Utility.GetEncryptedData, the same encoding used by every link built below.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    // Status decides which document links appear. Approved for Payment gives the
                    // pay and invoice links. Fee Paid gives receipt and invoice. Issued Permit
                    // gives permit, receipt and invoice. Invoice Expired gives the invoice only.
                    // Statuses are compared as exact strings, case included.
                    if (newPermit.Status == "Approved for Payment")
                    {
                        if (flag == false)
                        {
                            lblfee.Text = "<a class='navigationbar' href='PayOptions.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + vs + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblfee.Text = "<a class='navigationbar' href='PayOptions.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Pay Permit Fee</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }
                    if (newPermit.Status == "Issued Permit")
                    {
                        if (flag == false)
                        {
                            lblper.Text = "<a class='navigationbar' href='GeneratePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + xs + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblper.Text = "<a class='navigationbar' href='GeneratePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Permit</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }
                    if (newPermit.Status == "Fee Paid" || (newPermit.Status == "Issued Permit"))
                    {
                        if (flag == false)
                        {
                            lblrec.Text = "<a class='navigationbar' href='GenerateReceipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + ps + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblrec.Text = "<a class='navigationbar' href='GenerateReceipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Receipt</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }
                    // The fee fieldset is shown only for the four statuses that carry an invoice
                    // link and hidden for every other status.
                    if ((newPermit.Status == "Approved for Payment") || (newPermit.Status == "Fee Paid") || (newPermit.Status == "Issued Permit") || (newPermit.Status == "Invoice Expired"))
                    {
                        if (flag == false)
                        {
                            lblinv.Text = "</font><a class='navigationbar' href='GenerateInvoice.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + ms + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {

                            lblinv.Text = "</font><a class='navigationbar' href='GenerateInvoice.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Invoice</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        fsFee.Visible = true;
                    }
                    else
                    {
                        fsFee.Visible = false;
                    }
                    // Cargo_Type holds the numeric category code that drives the vehicle name, the
                    // registration count, the axle count and the horse-card lookup. int.Parse
                    // throws if it is not numeric, and nothing here catches that.
                    lblCtype.Text = newPermit.Cargo_Type;
                    P_Vehicle pvehicle = pv.GetVehicleName((long)int.Parse(lblCtype.Text));
                    lblVN.Text = pvehicle.Vehicle_Name;
                    // The mass-file rows appear only when a file name is stored. The link's text
                    // is also the file name that lnkEMass_Click reads from disk.
                    this.lnkEMass.Text = newPermit.Mas_FileName;
                    if (!string.IsNullOrEmpty(newPermit.Mas_FileName))
                    {
                        this.trMass.Visible = true;
                        this.trgMass.Visible = true;
                    }

                    lblDCargo.Text = newPermit.CargoLoad;
                    lblLoad.Text = newPermit.LoadCat;

                    // To_Transport is nullable. ToString on an empty nullable gives an empty
                    // string, so this test is the has-value check before .Value is read.
                    if (!string.IsNullOrEmpty(newPermit.To_Transport.ToString()))
                    {
                        DateTime tt = newPermit.To_Transport.Value;
                        txtTo1.Text = tt.ToString("dd/MM/yyyy");
                    }
                    // Rows are read by position. Rows 0 to 3 give the unladen, load and laden
                    // values for length, height, width and mass; rows 4 to 6 give single laden
                    // values. A non-null list must hold at least seven rows. Rows 7 and 8 are
                    // optional: a missing index is caught and those two boxes stay blank.
                    List<TInfo> ti1 = ti.GetVehicleName(newPermit.Permit_Application_No);
                    if (ti1 != null)
                    {
                        txtLength2.Text = ti1[0].Unladen;
                        txtLength1.Text = ti1[0].Load;
                        lblLength.Text = ti1[0].Laden;
                        txtHeight2.Text = ti1[1].Unladen;
                        txtHeight1.Text = ti1[1].Load;
                        lblHeight.Text = ti1[1].Laden;
                        txtWidth2.Text = ti1[2].Unladen;
                        txtWidth1.Text = ti1[2].Load;
                        lblWidth.Text = ti1[2].Laden;
                        txtMass2.Text = ti1[3].Unladen;
                        txtMass1.Text = ti1[3].Load;
                        txtMass.Text = ti1[3].Laden;
                        txtHang.Text = ti1[4].Laden;
                        txtHand.Text = ti1[5].Laden;
                        txtFront.Text = ti1[6].Laden;
                        try
                        {
                            txtORight.Text = ti1[7].Laden;
                            txtOLeft.Text = ti1[8].Laden;
                        }
                        catch
                        {
                        }
                    }
                    // The owner block comes from the logged-in transporter's registration, not
                    // from the permit. The applicant name falls back to Contact_Person when
                    // Transporter_Name is empty.
                    Registration registration = empUser.GetRegDetails(long.Parse(Session["TID"].ToString()));
                    if (!string.IsNullOrEmpty(registration.Transporter_Name))
                    {
                        txtOApp.Text = registration.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = registration.Contact_Person;
                    }
                    txtTP.Text = newPermit.Trailer_No;
                    txtOSt.Text = registration.Address1;
                    txtOCity.Text = registration.City;
                    txtOZip.Text = registration.Pobox;
                    txtOCou.Text = registration.Country;
                    txtOTel.Text = registration.Mobile_Number;
                    txtOEmail.Text = registration.Email_ID;
                    // OwnHire "2" marks a hired vehicle: the hauler fields are filled and every
                    // hauler label and box is shown. Any other value, null included, shows "Own"
                    // and hides all of them.
                    if (newPermit.OwnHire == "2")
                    {
                        lblVeh.Text = "Hire";
                        txtHApp.Text = newPermit.Hauler_Name;
                        txtHCity.Text = newPermit.Hauler_City;
                        txtHSt.Text = newPermit.Hauler_Street;
                        txtHCou.Text = newPermit.Hauler_Country;
                        txtHZip.Text = newPermit.Hauler_Zip;
                        txtHEmail.Text = newPermit.Hauler_Email;
                        txtHFax.Text = newPermit.Hauler_Fax;
                        txtHTel.Text = newPermit.Hauler_Telephone;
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
                    lblCtype.Text = newPermit.Cargo_Type;

                    // The permit's Cargo_Name is a key. EditCargo resolves it to the display name,
                    // and lblCName keeps its markup text when no cargo matches. The towing test
                    // below depends on this text.
                    Cargo cargo = cg.EditCargo(newPermit.Cargo_Name);
                    if (cargo != null)
                    {
                        lblCName.Text = cargo.Cargo_Name.ToString();
                    }
                    lblCDetails.Text = newPermit.Cargo_Details;
                    lblapp.Text = newPermit.Permit_Application_No;
                    lblAC.Text = newPermit.Axel_Configuration;
                    // n0 groups thousands and rounds to whole units. For example, 45230.6 shows as
                    // 45,231 under an en-US culture.
                    lblWT.Text = String.Format("{0:n0}", newPermit.Total_Weight);
                    // Application_Date is not nullable. Its default value, which an en-US short
                    // date renders as 1/1/0001, is shown as an empty date; any real date is shown
                    // day first.
                    string datestring = newPermit.Application_Date.ToShortDateString();

                    // hh is a 12-hour clock with no AM/PM marker, so a posting at 14:05:09 shows
                    // as 02:05:09.
                    lblADate.Text = String.Format("{0:dd/MM/yyyy hh:mm:ss}", newPermit.Posted_Date);
                    if (datestring == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = newPermit.Application_Date.ToString("dd/MM/yyyy");
                    }
                    lblFrom.Text = newPermit.Route_From;
                    lblTo.Text = newPermit.Route_To;
                    lblVia.Text = newPermit.Route_Via;
                    // These overwrite the laden values set from the dimension rows above with the
                    // permit totals. Later code parses lblWidth and lblHeight as numbers, so these
                    // totals must convert to numeric text.
                    lblLength.Text = System.Convert.ToString(newPermit.Total_Length);
                    lblHeight.Text = System.Convert.ToString(newPermit.Total_Height);
                    lblWidth.Text = System.Convert.ToString(newPermit.Total_Width);
                    // Each attachment link shows the stored file name. Its click handler uses that
                    // same text as the file name under its own subfolder.
                    lnkHire.Text = newPermit.Hire_FileName;
                    lnkImages.Text = newPermit.Cargo_Drawings;
                    lnkTan.Text = newPermit.Weight_Ticket;
                    lnkPolice.Text = newPermit.Letter_Trafic_Police;
                    lblNOP.Text = newPermit.No_Polices.ToString();
                    lblNOV.Text = newPermit.No_Vehicles.ToString();
                    lnkTanesco.Text = newPermit.Tanesco_Required;
                    lnkRoute.Text = newPermit.Survey_Route_Report;
                    lnkAdvg.Text = newPermit.Advertisement;
                    lnkTrans.Text = newPermit.Desig_FileName;
                    lnkEIND.Text = newPermit.Indivi_FileName;
                    // An Indivisible load category, matched without regard to case, shows the two
                    // cells for the indivisible-load document. Any other category hides them.
                    if (lblLoad.Text.ToLower() == "indivisible")
                    {
                        this.tddin.Visible = true;
                        this.tdin.Visible = true;
                    }
                    else
                    {
                        this.tddin.Visible = false;
                        this.tdin.Visible = false;
                    }

                    // Only a cargo whose resolved name is "towing", in any case, shows the towed
                    // registration label and box. The box is filled either way.
                    if (lblCName.Text.ToLower() == "towing")
                    {
                        this.lblCReg.Visible = true;
                        this.txtCReg.Visible = true;
                    }
                    else
                    {
                        this.lblCReg.Visible = false;
                        this.txtCReg.Visible = false;
                    }

                    txtCReg.Text = newPermit.Torre_Regno;

                    // The transporter document fieldset appears only when ValidateTransDoc reports
                    // true for this application. It is never hidden again here.
                    if (td.ValidateTransDoc(pID))
                    {
                        this.fsTrans.Visible = true;
                    }
                    // Axle rows exist only for a permit with an axle configuration. The three
                    // builders run before filling so that FindControl can reach the new boxes. ss
                    // counts from 0 to match the IDs txtAxle0, txtActual0, txtSpace0 and
                    // lblWeight0. Any failure during filling is swallowed and the remaining boxes
                    // stay empty.
                    if (lblAC.Text.Length > 0)
                    {

                        dynamicTextboxes();
                        dynamicRegistration();
                        dynamicHorseAttachments();
                        try
                        {
                            int ss = 0;
                            if (wt != null)
                            {
                                foreach (WeightTicketAxel w1 in wt)
                                {
                                    ((TextBox)phPermit.FindControl("txtAxle" + ss)).Text = Convert.ToString(w1.Axel_No);
                                    ((TextBox)phPermit.FindControl("txtActual" + ss)).Text = Convert.ToString(w1.Axel_Allowed_Weight);
                                    ((TextBox)phPermit.FindControl("txtSpace" + ss)).Text = Convert.ToString(w1.Axle_Space);
                                    ((TextBox)phPermit.FindControl("lblWeight" + ss)).Text = Convert.ToString(w1.Axel_Actual_Weight);
                                    ss++;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    {
                        // flagH stays true until at least one horse-card file has been placed in a
                        // row.
                        bool flagH = true;
                        {
                            {
                                // Horse-card links are numbered from 1, matching the IDs from
                                // dynamicHorseAttachments. Each filled row is made visible and
                                // registered for full postback so that its download works. The row
                                // count is fixed by the category's registration count.
                                List<HorseRegistration> hr1 = hre.GetHorseReg((long)int.Parse(lblCtype.Text), newPermit.Permit_Application_No);
                                {
                                    int cni = 1;
                                    if (hr1 != null)
                                    {
                                        foreach (HorseRegistration hrr in hr1)
                                        {
                                            ((LinkButton)phHorse.FindControl("lnkHorse" + cni)).Text = hrr.Horse_FileName;
                                            ((TableRow)phHorse.FindControl("trlnkHorse" + cni)).Visible = true;
                                            scriptManager.RegisterPostBackControl((LinkButton)phHorse.FindControl("lnkHorse" + cni));
                                            cni++;
                                            flagH = false;
                                        }
                                    }
                                    // The attachment fieldset opens when any of these seven file
                                    // names is set or any horse card exists. Mas_FileName,
                                    // Desig_FileName and Indivi_FileName are not part of this
                                    // test.
                                    if ((!string.IsNullOrEmpty(newPermit.Cargo_Drawings))
                                || (!string.IsNullOrEmpty(newPermit.Weight_Ticket))
                                || (!string.IsNullOrEmpty(newPermit.Letter_Trafic_Police))
                                || (!string.IsNullOrEmpty(newPermit.Survey_Route_Report))
                                || (!string.IsNullOrEmpty(newPermit.Advertisement))
                                || (!string.IsNullOrEmpty(newPermit.Tanesco_Required))
                                || (!string.IsNullOrEmpty(newPermit.Hire_FileName))
                                || !flagH)
                                    {
                                        flagAC = false;
                                    }
                                    if (!flagAC)
                                    { fsAttach.Visible = true; }
                                    // The hire, drawing and weight-ticket rows show only when
                                    // their file name is stored. This code only switches them on;
                                    // it never hides them.
                                    if (!string.IsNullOrEmpty(newPermit.Hire_FileName))
                                    {
                                        trHire.Visible = true;
                                        trgHire.Visible = true;
                                    }
                                    if (!string.IsNullOrEmpty(newPermit.Cargo_Drawings))
                                    {
                                        trDraw.Visible = true;
                                        trgDraw.Visible = true;
                                    }
                                    if (!string.IsNullOrEmpty(newPermit.Weight_Ticket))
                                    {
                                        trWeight.Visible = true;
                                        trgWeight.Visible = true;
                                    }
                                    decimal wd1 = decimal.Parse(lblWidth.Text);
                                    float hi1 = float.Parse(lblHeight.Text);
                                    // Second pass over the same axle tickets: actual weights are
                                    // rewritten with thousand separators, so 12500 becomes 12,500.
                                    // ss starts at 1 and the code indexes ss - 1, so the IDs still
                                    // start at lblWeight0. Failures are swallowed as before.
                                    try
                                    {
                                        int ss = 1;
                                        if (wt != null)
                                        {
                                            foreach (WeightTicketAxel wa in wt)
                                            {
                                                string aw = String.Format("{0:n0}", wa.Axel_Actual_Weight);
                                                ((TextBox)phPermit.FindControl("lblWeight" + (ss - 1))).Text = aw;
                                                ss++;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    {
                                        {
                                            // Vehicle and trailer registrations fill the boxes
                                            // built by dynamicRegistration in list order, starting
                                            // at lblVR1 and txtCR1. List order decides which row
                                            // carries the vehicle caption (the first) and which
                                            // carry trailer captions.
                                            List<VehicleRegistration> v1 = vr.GetVehicleReg((long)int.Parse(lblCtype.Text), newPermit.Permit_Application_No);
                                            {
                                                int cnt = 1;
                                                if (v1 != null)
                                                {
                                                    foreach (VehicleRegistration v in v1)
                                                    {
                                                        ((TextBox)phAxel.FindControl("lblVR" + cnt)).Text = v.Registration_No;
                                                        ((TextBox)phAxel.FindControl("txtCR" + cnt)).Text = v.Certificate_No;
                                                        cnt++;
                                                    }
                                                }
                                                // ERegistration adds the escort rows during first
                                                // load. It also clears flagE when the escort
                                                // category needs vehicles, which opens fsEscort
                                                // here.
                                                ERegistration();
                                                if (!flagE)
                                                { fsEscort.Visible = true; }

                                                {
                                                    CategoryDetails catd = new CategoryDetails();
                                                    {
                                                        Tanesco_Height th = new Tanesco_Height();
                                                        {
                                                            CategoryDetails catdet = catd.CheckCategoryDetailsByNo(newPermit.No_Of_Escor_Veh);
                                                            {
                                                                Tanesco_Height th1 = th.GetVHeight();
                                                                if (th1 != null)
                                                                {
                                                                    float thn = (float)th1.Height;
                                                                }
                                                                // This row pair depends only on whether
                                                                // Tanesco_Required holds a file name, not on the
                                                                // escort category.
                                                                if (!string.IsNullOrEmpty(newPermit.Tanesco_Required))
                                                                {
                                                                    trTanesco.Visible = true;
                                                                    trgTanesco.Visible = true;
                                                                }
                                                                else
                                                                {
                                                                    trTanesco.Visible = false;
                                                                    trgTanesco.Visible = false;
                                                                }
                                                                {
                                                                    // Escort details apply only when
                                                                    // CheckCategoryDetailsByNo finds a category for the
                                                                    // permit's No_Of_Escor_Veh. numVeh advances only for
                                                                    // escorts whose vehicle is found, so an unknown
                                                                    // vehicle leaves no gap between filled rows. The
                                                                    // type box is looked up under phEscort and the
                                                                    // registration box under phAxel.
                                                                    if (catdet != null)
                                                                    {
                                                                        int numVeh = 1;
                                                                        if (evr != null)
                                                                        {
                                                                            foreach (EVRegistration ev in evr)
                                                                            {
                                                                                Vehicle pvv = vv.EditVehicle(ev.Vehicle_SNO);
                                                                                if (pvv != null)
                                                                                {
                                                                                    ((TextBox)phEscort.FindControl("ddlEType" + numVeh)).Text = Convert.ToString(pvv.Vehicle_Name);
                                                                                    ((TextBox)phAxel.FindControl("txtEVR" + numVeh)).Text = ev.Registration_No;
                                                                                    numVeh++;
                                                                                }
                                                                            }
                                                                        }
                                                                        // Category flags are compared with the exact
                                                                        // lowercase "yes". The police letter, police count
                                                                        // and vehicle count rows share this one flag.
                                                                        if (catdet.Letter_Trafic_Police == "yes")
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
                                                                        // The route survey and advertisement rows each
                                                                        // follow their own category flag, shown only on
                                                                        // "yes".
                                                                        if (catdet.Survey_Route_Report == "yes")
                                                                        {
                                                                            trRoute.Visible = true;
                                                                            trgRoute.Visible = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            trRoute.Visible = false;
                                                                            trgRoute.Visible = false;
                                                                        }
                                                                        if (catdet.Advertisement == "yes")
                                                                        {
                                                                            trAdvg.Visible = true;
                                                                            trgAdvg.Visible = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            trAdvg.Visible = false;
                                                                            trgAdvg.Visible = false;
                                                                        }
                                                                        // phEscort is shown only when the category requires
                                                                        // at least one escort vehicle; it stays hidden
                                                                        // otherwise.
                                                                        if (catdet.No_Of_Escor_Veh > 0)
                                                                        {
                                                                            phEscort.Visible = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            phEscort.Visible = false;
                                                                        }

                                                                    }

                                                                    {
                                                                        // The application number for both grids comes from
                                                                        // GetAppNo. While each grid binds, its RowDataBound
                                                                        // handler reformats the cells and recomputes the
                                                                        // surcharge column.
                                                                        NewPermit nnper = td.GetAppNo(pID);
                                                                        {
                                                                            string appNo = nnper.Permit_Application_No;
                                                                            gvSurcharge.DataSource = wta.GetAxels(appNo);
                                                                            gvSurcharge.DataBind();

                                                                            gvGVM.DataSource = wtg.GetGVM(appNo);
                                                                            gvGVM.DataBind();
                                                                            // Header captions are replaced only after DataBind,
                                                                            // because HeaderRow exists once the grid has bound.
                                                                            // Columns are addressed by position 0 to 5 and must
                                                                            // match the grid's column order.
                                                                            if (lang == "swahili")
                                                                            {
                                                                                if (fee.ValidateFee())
                                                                                {
                                                                                    Language_Fees f = fee.GetFees();
                                                                                    if (f != null)
                                                                                    {
                                                                                        #region Use of Column Name swahili version
                                                                                        gvSurcharge.HeaderRow.Cells[0].Text = f.Axle;
                                                                                        gvSurcharge.HeaderRow.Cells[1].Text = f.Axle_Actual;
                                                                                        gvSurcharge.HeaderRow.Cells[2].Text = f.Axle_Allowed;
                                                                                        gvSurcharge.HeaderRow.Cells[3].Text = f.Over_Weight;
                                                                                        gvSurcharge.HeaderRow.Cells[4].Text = f.Fees;
                                                                                        gvSurcharge.HeaderRow.Cells[5].Text = f.Axle_Surcharge;

                                                                                        gvGVM.HeaderRow.Cells[0].Text = f.Axle_Config;
                                                                                        gvGVM.HeaderRow.Cells[1].Text = f.GVM_Actual;
                                                                                        gvGVM.HeaderRow.Cells[2].Text = f.GVM_Allowed;
                                                                                        gvGVM.HeaderRow.Cells[3].Text = f.Over_Weight;
                                                                                        gvGVM.HeaderRow.Cells[4].Text = f.Fees;
                                                                                        gvGVM.HeaderRow.Cells[5].Text = f.GVM_Surcharge;

                                                                                        lblPermit_Fee.Text = f.Permit_Fee;
                                                                                        lblPermit_Fee1.Text = f.Permit_Fee;
                                                                                        lblPermit_Fee2.Text = f.Permit_Fee;
                                                                                        lblSurcharge_Fee.Text = f.Surcharge_Fee;
                                                                                        lblSurcharge_Fee1.Text = f.Surcharge_Fee;
                                                                                        lblTotal_Permit_Fee.Text = f.Total_Per_Fee;
                                                                                        #endregion
                                                                                    }
                                                                                }
                                                                            }
                                                                            // Fee summary. For Fee Paid, Issued Permit and
                                                                            // Approved for Payment, the fee and multiplier are
                                                                            // the entries referenced by the application's
                                                                            // GetDFHS record. Every other status uses the
                                                                            // current surcharge rate and permit fee. Nothing is
                                                                            // written when the application has no GVM weight
                                                                            // ticket.
                                                                            WeightTicketGVM wtp = wtg.GetWeightNo(appNo);
                                                                            {
                                                                                {
                                                                                    if (newPermit.Status == "Fee Paid" || (newPermit.Status == "Issued Permit") || (newPermit.Status == "Approved for Payment"))
                                                                                    {
                                                                                        if (wtp != null)
                                                                                        {

                                                                                            // Example: a fee of 400, a total surcharge of 120.50
                                                                                            // and a multiplier of 15 give a TotalAmount of
                                                                                            // 1,807.50 and a T_Fee of 2,207.50, shown as 400,
                                                                                            // 1,807.50 and 2,207.50 USD. A multiplier of 0 (no
                                                                                            // surcharge entry) leaves the total surcharge
                                                                                            // unmultiplied.
                                                                                            long oversizes = 0;
                                                                                            decimal TotalAmount = 0;
                                                                                            long PermitF = 0;
                                                                                            long wtsNo = wtp.Weight_Ticket_SNo;
                                                                                            WeightTicketGVM wgp = wtg.GetDFHS(appNo);
                                                                                            // When no fee entry matches PFee, oversizes stays 0
                                                                                            // and the total is the surcharge alone.
                                                                                            PermitAmount pamt = np.EditFee(wgp.PFee);
                                                                                            if (pamt != null)
                                                                                            {
                                                                                                oversizes = pamt.Fee;
                                                                                            }
                                                                                            Surcharge sr = sch.EditSurcharge(wgp.PSurcharge);
                                                                                            if (sr != null)
                                                                                            {
                                                                                                PermitF = sr.S_Surcharge;
                                                                                            }
                                                                                            WeightTicketAxel tsur = wta.GetTotalSurcharge(wtsNo);


                                                                                            TotalAmount = tsur.Axel_GVM_Surcharge;
                                                                                            if (PermitF > 0)
                                                                                            {
                                                                                                TotalAmount = TotalAmount * PermitF;
                                                                                            }

                                                                                            decimal T_Fee = oversizes + TotalAmount;
                                                                                            lblPFee.Text = String.Format("{0:n0}", (oversizes));
                                                                                            lblSF.Text = String.Format("{0:n2}", (TotalAmount));
                                                                                            lblTF.Text = String.Format("{0:n2}", (T_Fee)) + " USD";
                                                                                        }


                                                                                    }

                                                                                    else
                                                                                    {
                                                                                        // Current-rate branch. There is no zero guard here,
                                                                                        // so a rate of 0 makes the surcharge 0. Example:
                                                                                        // rate 20, a total surcharge of 35.75 and a fee of
                                                                                        // 300 give 715.00 and 1,015.00 USD.
                                                                                        if (wtp != null)
                                                                                        {
                                                                                            WeightTicketAxel ch = wta.GetSurchargeRate();
                                                                                            long max = ch.Surcharge_Rate;

                                                                                            long wtsNo = wtp.Weight_Ticket_SNo;
                                                                                            WeightTicketGVM gv = wtg.GetPFee();
                                                                                            long pp = gv.Permit_Fee;
                                                                                            WeightTicketAxel dt = wta.GetTotalSurcharge(wtsNo);
                                                                                            decimal TotalAmount = dt.Axel_GVM_Surcharge;
                                                                                            TotalAmount = TotalAmount * max;
                                                                                            decimal T_Fee = pp + TotalAmount;
                                                                                            lblPFee.Text = String.Format("{0:n0}", (pp));
                                                                                            lblSF.Text = String.Format("{0:n2}", (TotalAmount));
                                                                                            lblTF.Text = String.Format("{0:n2}", (T_Fee)) + " USD";
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Streams the mass file. The attachment handlers share this pattern. The permit is
        /// reloaded with the pID that Page_Load set, and the path is f_Path plus a subfolder plus
        /// the link's text. A stored content type sends the file inline after reading it fully into
        /// memory; otherwise it goes out as an octet-stream attachment through TransmitFile.
        /// Response.End stops the page from rendering after the file bytes.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Mass/";
                Response.Clear();
                if (permit.Mas_CT != null)
                {
                    Response.ContentType = permit.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkEMass.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(filepath + lnkEMass.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// The transporter document is always sent as a download attachment; no stored content type
        /// is consulted.
        /// </summary>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Transporter/";
                Response.Clear();
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(filepath + lnkTrans.Text);
                Response.End();
            }
        }


        /// <summary>
        /// Axle grid rows. Cells 1 to 3 must be integer text and cells 4 and 5 decimal text, or
        /// parsing throws. All five cells are rewritten with separators, and cell 0 is left as
        /// bound. Cell 5 becomes cell 4 times a multiplier. Example: 8.25 with rate 20 shows
        /// 165.00.
        /// </summary>
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tcGVMfrom = e.Row.Cells[1];
                TableCell tcGVMto = e.Row.Cells[2];
                TableCell tcGVMovr = e.Row.Cells[3];
                TableCell tcGVMfee = e.Row.Cells[4];
                TableCell tcGVMsur = e.Row.Cells[5];

                int gvmf = int.Parse(tcGVMfrom.Text);
                int gvmt = int.Parse(tcGVMto.Text);
                int gvmo = int.Parse(tcGVMovr.Text);
                decimal gvmp = decimal.Parse(tcGVMfee.Text);
                decimal gvms = decimal.Parse(tcGVMsur.Text);
                long surs = 0;
                // Reloads the permit and the current rate for every data row. A missing permit
                // leaves the bound surcharge value, only reformatted.
                NewPermit per = viewPermit.GePDetails(pID);
                if (per != null)
                {
                    WeightTicketAxel ch = wta.GetSurchargeRate();
                    surs = ch.Surcharge_Rate;
                    if (per.Status == "Fee Paid" || (per.Status == "Issued Permit") || (per.Status == "Approved for Payment"))
                    {
                        WeightTicketGVM wgp = wtg.GetDFHS(per.Permit_Application_No);
                        // For the three later statuses the stored surcharge entry replaces the
                        // current rate. If that entry is missing, the current rate is used. If
                        // GetDFHS finds no record, the bound surcharge value is kept.
                        if (wgp != null)
                        {
                            Surcharge sr = sch.EditSurcharge(wgp.PSurcharge);
                            if (sr != null)
                            {
                                surs = sr.S_Surcharge;
                            }

                            gvms = gvmp * surs;
                        }


                    }
                    else
                    {
                        gvms = gvmp * surs;
                    }
                }

                tcGVMfrom.Text = String.Format("{0:n0}", gvmf);
                tcGVMto.Text = String.Format("{0:n0}", gvmt);
                tcGVMovr.Text = String.Format("{0:n0}", gvmo);
                tcGVMfee.Text = String.Format("{0:n2}", gvmp);
                tcGVMsur.Text = String.Format("{0:n2}", gvms);
            }
        }

        /// <summary>
        /// GVM grid rows. The same parsing, formatting and surcharge rules as schRowDataBound are
        /// applied to gvGVM. Cell 0 is left as bound, and cells 1 to 5 must hold plain numeric
        /// text.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tcGVMfrom = e.Row.Cells[1];
                TableCell tcGVMto = e.Row.Cells[2];
                TableCell tcGVMovr = e.Row.Cells[3];
                TableCell tcGVMfee = e.Row.Cells[4];
                TableCell tcGVMsur = e.Row.Cells[5];

                int gvmf = int.Parse(tcGVMfrom.Text);
                int gvmt = int.Parse(tcGVMto.Text);
                int gvmo = int.Parse(tcGVMovr.Text);
                decimal gvmp = decimal.Parse(tcGVMfee.Text);
                decimal gvms = decimal.Parse(tcGVMsur.Text);
                long surs = 0;

                NewPermit per = viewPermit.GePDetails(pID);
                if (per != null)
                {
                    WeightTicketAxel ch = wta.GetSurchargeRate();
                    surs = ch.Surcharge_Rate;
                    if (per.Status == "Fee Paid" || (per.Status == "Issued Permit") || (per.Status == "Approved for Payment"))
                    {
                        WeightTicketGVM wgp = wtg.GetDFHS(per.Permit_Application_No);
                        if (wgp != null)
                        {
                            Surcharge sr = sch.EditSurcharge(wgp.PSurcharge);
                            if (sr != null)
                            {
                                surs = sr.S_Surcharge;
                            }

                            gvms = gvmp * surs;
                        }


                    }
                    else
                    {
                        gvms = gvmp * surs;
                    }
                }

                tcGVMfrom.Text = String.Format("{0:n0}", gvmf);
                tcGVMto.Text = String.Format("{0:n0}", gvmt);
                tcGVMovr.Text = String.Format("{0:n0}", gvmo);
                tcGVMfee.Text = String.Format("{0:n2}", gvmp);
                tcGVMsur.Text = String.Format("{0:n2}", gvms);
            }
        }


        /// <summary>
        /// Opens the schedules page for this application, passing pID encoded the same way as the
        /// other links.
        /// </summary>
        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// Rebinds the comments for the new page index. The postback branch of Page_Load does not
        /// rebuild the escort rows, so ERegistration adds them again here to keep them on the page.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments comments = new AddComments();
            gvComments.DataSource = comments.AppComments(pID, "Applicant", "Return to Applicant");
            gvComments.DataBind();
            ERegistration();
        }
        /// <summary>
        /// For each comment row, replaces the three caption labels with Swahili texts from
        /// Language_Fees when lang is swahili. A missing label, a failed validation or any
        /// exception leaves the English captions.
        /// </summary>
        protected void gvComments_RowDatabound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    Label lblBy = (Label)e.Row.FindControl("lblCBy");
                    Label lblDate = (Label)e.Row.FindControl("lblCDate");
                    Label lblMT = (Label)e.Row.FindControl("lblCMT");
                    Language_Fees lf = new Language_Fees();
                    if (lang == "swahili")
                    {
                        if (lf.ValidateFee())
                        {
                            Language_Fees fee = lf.GetFees();
                            if (fee != null)
                            {
                                lblBy.Text = fee.Other1;
                                lblDate.Text = fee.Other2;
                                lblMT.Text = fee.Other3;
                            }
                        }
                    }
                }
                catch
                {
                }

            }
        }
        /// <summary>
        /// Builds, in phPermit1, one row of four disabled boxes per axle followed by an empty
        /// spacer row. The count comes from AxelCount for the category code and the trimmed axle
        /// configuration. IDs start at 0: three axles give txtAxle0 to txtAxle2 and six table rows.
        /// This runs on first load and on postback, so the IDs must stay the same each time.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails ad = new AxelDetails();
            long tA;
            long vCode = long.Parse(lblCtype.Text);
            AxelDetails md2 = ad.AxelCount(vCode, lblAC.Text.Trim());
            if (md2 != null)
            {
                tA = md2.No_Axels;
                for (int i = 0; i < tA; i++)
                {
                    TableRow row = new TableRow();
                    TableRow rowI = new TableRow();

                    TableCell cell = new TableCell();
                    TableCell cell4 = new TableCell();
                    TableCell cell1 = new TableCell();
                    TableCell cell7 = new TableCell();
                    TableCell cell2 = new TableCell();
                    TableCell cell3 = new TableCell();
                    TableCell cell5 = new TableCell();
                    TableCell cell6 = new TableCell();

                    TextBox txtBox = new TextBox();
                    TextBox txtBox1 = new TextBox();
                    TextBox txtBox3 = new TextBox();
                    TextBox txtBox2 = new TextBox();

                    cell.Width = Unit.Percentage(25);
                    cell4.Width = Unit.Percentage(25);
                    cell1.Width = Unit.Percentage(25);
                    cell7.Width = Unit.Percentage(25);
                    cell2.Width = Unit.Percentage(25);
                    cell3.Width = Unit.Percentage(25);
                    cell5.Width = Unit.Percentage(25);
                    cell6.Width = Unit.Percentage(25);

                    // All four boxes end up disabled, so they only display values. MaxLength
                    // limits typing, not values set from code, so longer numbers still show.
                    txtBox.Enabled = false;
                    txtBox1.Enabled = false;
                    txtBox3.Enabled = false;
                    txtBox2.Enabled = false;
                    txtBox.Width = Unit.Pixel(190);
                    txtBox.ID = "txtAxle" + i;
                    txtBox.MaxLength = 5;

                    txtBox.Enabled = false;

                    txtBox1.Width = Unit.Pixel(190);
                    txtBox1.ID = "txtSpace" + i;
                    txtBox1.MaxLength = 5;

                    txtBox3.Width = Unit.Pixel(190);
                    txtBox3.ID = "txtActual" + i;
                    txtBox3.MaxLength = 5;
                    txtBox3.Enabled = false;

                    txtBox2.Width = Unit.Pixel(190);
                    txtBox2.ID = "lblWeight" + i;
                    txtBox2.MaxLength = 5;

                    txtBox.EnableViewState = true;
                    cell.Controls.Add(txtBox);
                    cell4.Controls.Add(txtBox1);
                    cell1.Controls.Add(txtBox3);
                    cell7.Controls.Add(txtBox2);

                    row.Controls.Add(cell);
                    row.Controls.Add(cell4);
                    row.Controls.Add(cell1);
                    row.Controls.Add(cell7);
                    rowI.Controls.Add(cell2);
                    rowI.Controls.Add(cell3);
                    rowI.Controls.Add(cell5);
                    rowI.Controls.Add(cell6);

                    // Only cell2 of the spacer row gets a height; the four empty cells separate
                    // one axle row from the next.
                    cell2.Height = Unit.Pixel(10);
                    phPermit1.Controls.Add(row);
                    phPermit1.Controls.Add(rowI);
                }
            }
        }

        /// <summary>
        /// Alternative axle weight layout: for each axle, a disabled lblWeight box followed by a Kg
        /// label and spacing, placed inline in phPermit. The count comes from the same AxelCount
        /// call, and IDs start at 0.
        /// </summary>
        public void dynamicTextboxes11()
        {
            AxelDetails ad = new AxelDetails();
            long tA;
            long vCode = int.Parse(lblCtype.Text);
            AxelDetails md2 = ad.AxelCount(vCode, lblAC.Text.Trim());
            if (md2 != null)
            {
                tA = md2.No_Axels;
                for (int i = 0; i < tA; i++)
                {
                    TextBox txtBox = new TextBox();
                    txtBox.Width = Unit.Pixel(60);
                    txtBox.ID = "lblWeight" + i;
                    Label lblW = new Label();
                    lblW.ID = "lblWt" + i;
                    txtBox.Enabled = false;
                    lblW.Text = "&nbsp;Kg";
                    phPermit.Controls.Add(txtBox);
                    phPermit.Controls.Add(lblW);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                }
            }
        }
        /// <summary>
        /// Builds the registration rows in phAxel, one per registration reported by RegCount for
        /// the category. lang is read again because fields start empty on each request and this
        /// also runs on postback, before the first-load code.
        /// </summary>
        public void dynamicRegistration()
        {

            Registration rs = empUser.GetLanguage(Int64.Parse(Session["TID"].ToString()));
            if (rs != null)
            {
                lang = rs.Veh_Reg_No;
            }
            Language_Permit l = new Language_Permit();
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle md2 = pv.RegCount((long)int.Parse(lblCtype.Text));
            if (md2 != null)
            {
                int tA = md2.NO_Registrations;
                // i runs from 1, so the IDs are lblVR1, txtCR1 and so on. Row 1 is captioned as
                // the vehicle and later rows as trailers. Swahili captions come from
                // Language_Permit, with English text when ValidatePermit fails. If the record is
                // null, the caption stays empty.
                for (int i = 1; i < tA + 1; i++)
                {
                    TableRow row = new TableRow();
                    TableRow rowR = new TableRow();
                    TableRow rowI = new TableRow();
                    TableRow rowC = new TableRow();

                    TextBox txtBox = new TextBox();
                    TextBox txtBox1 = new TextBox();

                    RequiredFieldValidator reqreg = new RequiredFieldValidator();
                    RequiredFieldValidator reqcert = new RequiredFieldValidator();

                    TableCell cell2 = new TableCell();
                    TableCell cell3 = new TableCell();
                    TableCell cell5 = new TableCell();
                    TableCell cell6 = new TableCell();

                    TableCell cell = new TableCell();
                    TableCell cell4 = new TableCell();
                    TableCell cell1 = new TableCell();
                    TableCell cell7 = new TableCell();
                    cell2.Width = Unit.Percentage(25);
                    cell3.Width = Unit.Percentage(25);
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (l.ValidatePermit())
                            {
                                Language_Permit lp = l.GetPermitDetails();
                                if (lp != null)
                                {
                                    cell3.Text = lp.T_Registration + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                cell3.Text = "Trailer Registration No. <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            cell3.Text = "Trailer Registration No. <span class=red>*</span>";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (l.ValidatePermit())
                            {
                                Language_Permit lp = l.GetPermitDetails();
                                if (lp != null)
                                {
                                    cell3.Text = lp.V_Registration + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                cell3.Text = "Vehicle Registration No. <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            cell3.Text = "Vehicle Registration No. <span class=red>*</span>";
                        }
                    }
                    cell2.Text = "Certificate No. ";
                    cell5.Width = Unit.Percentage(25);
                    cell5.Controls.Add(txtBox);
                    cell6.Width = Unit.Percentage(25);
                    cell6.Controls.Add(txtBox1);
                    txtBox.ID = "lblVR" + i;
                    txtBox.Width = Unit.Pixel(190);
                    txtBox1.ID = "txtCR" + i;
                    txtBox1.Width = Unit.Pixel(190);

                    // Each registration produces a row of caption, registration box, certificate
                    // caption and certificate box, then a four-cell spacer row.
                    rowC.Controls.Add(cell3);
                    rowC.Controls.Add(cell5);
                    rowC.Controls.Add(cell2);
                    rowC.Controls.Add(cell6);
                    cell.Width = Unit.Percentage(25);
                    cell.Height = Unit.Pixel(10);
                    cell4.Width = Unit.Percentage(25);
                    cell1.Width = Unit.Percentage(25);
                    cell7.Width = Unit.Percentage(25);
                    rowR.Controls.Add(cell);
                    rowR.Controls.Add(cell4);
                    rowR.Controls.Add(cell1);
                    rowR.Controls.Add(cell7);
                    // The required validator targets the registration box by its ID. lnkHorse sets
                    // CausesValidation false so that these validators do not block horse-card
                    // downloads.
                    reqreg.ErrorMessage = "Please enter registration number";
                    reqreg.CssClass = "red";
                    reqreg.ControlToValidate = txtBox.ID;
                    reqreg.ID = "rfvVR" + i;
                    reqreg.Display = ValidatorDisplay.Dynamic;
                    cell5.Controls.Add(reqreg);

                    cell5.Controls.Add(reqreg);
                    phAxel.Controls.Add(rowC);
                    phAxel.Controls.Add(rowR);
                }
            }
        }


        /// <summary>
        /// Builds one hidden link row per registration in phHorse, using the same count as
        /// dynamicRegistration. Row 1 is the horse card and later rows are trailer cards. Page_Load
        /// shows only the rows that have a file. The click handler is attached here, so this must
        /// also run on postback for lnkHorse_Click to fire.
        /// </summary>
        public void dynamicHorseAttachments()
        {

            Registration rs = empUser.GetLanguage(Int64.Parse(Session["TID"].ToString()));
            if (rs != null)
            {
                lang = rs.Veh_Reg_No;
            }
            Language_Permit l = new Language_Permit();
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle md2 = pv.RegCount((long)int.Parse(lblCtype.Text));
            if (md2 != null)
            {
                int tA = md2.NO_Registrations;
                for (int i = 1; i < tA + 1; i++)
                {
                    TableRow rowH = new TableRow();
                    TableRow rowHE = new TableRow();
                    TableCell cell2 = new TableCell();
                    TableCell cell3 = new TableCell();
                    TableCell cell5 = new TableCell();
                    TableCell cell6 = new TableCell();
                    FileUpload fyHorse = new FileUpload();
                    LinkButton lnkHorse = new LinkButton();
                    TextBox txtMass = new TextBox();
                    RequiredFieldValidator reqMass = new RequiredFieldValidator();
                    RegularExpressionValidator reExp = new RegularExpressionValidator();
                    CustomValidator custMap = new CustomValidator();

                    cell2.Width = Unit.Percentage(40);
                    // English captions here carry no red required marker; the Swahili captions add
                    // one.
                    if (i == 1)
                    {
                        if (lang == "swahili")
                        {
                            if (l.ValidatePermit())
                            {
                                Language_Permit lp = l.GetPermitDetails();
                                if (lp != null)
                                {
                                    cell2.Text = lp.Add1 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                cell2.Text = "Horse registration card";
                            }
                        }
                        else
                        {
                            cell2.Text = "Horse registration card";
                        }
                    }

                    else
                    {
                        if (lang == "swahili")
                        {
                            if (l.ValidatePermit())
                            {
                                Language_Permit lp = l.GetPermitDetails();
                                if (lp != null)
                                {
                                    cell2.Text = lp.Add2 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                cell2.Text = "Trailer registration card";
                            }
                        }
                        else
                        {
                            cell2.Text = "Trailer registration card";
                        }
                    }
                    cell5.Width = Unit.Percentage(60);
                    cell5.Controls.Add(lnkHorse);
                    lnkHorse.ID = "lnkHorse" + i;
                    // Before posting back, sets the form target to a new window so the streamed
                    // file opens outside the current page.
                    lnkHorse.OnClientClick = "window.document.forms[0].target='_blank'";
                    lnkHorse.Click += new EventHandler(lnkHorse_Click);
                    lnkHorse.CausesValidation = false;
                    lnkHorse.Text = "";

                    rowH.Controls.Add(cell2);
                    rowH.Controls.Add(cell5);
                    rowH.ID = "trlnkHorse" + i;
                    rowH.Visible = false;
                    cell3.Width = Unit.Percentage(40);
                    cell3.Height = Unit.Pixel(10);
                    cell6.Width = Unit.Percentage(60);

                    rowHE.Controls.Add(cell3);
                    rowHE.Controls.Add(cell6);

                    phHorse.Controls.Add(rowH);
                    phHorse.Controls.Add(rowHE);
                }
            }
        }
        /// <summary>
        /// Finds which horse link was clicked. It walks the horse records in order with a counter
        /// from 1 and matches the sender's ID against lnkHorse plus the counter. The matching
        /// record's content type picks inline or attachment delivery. A category code that does not
        /// parse falls back to 0 for the lookup.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            HorseRegistration hr = new HorseRegistration();
            NewPermit permit = per.GePDetails(pID);
            int catCode = 0;
            try
            {
                catCode = int.Parse(lblCtype.Text);
            }
            catch
            {
                catCode = 0;
            }
            LinkButton lnkTxt = (LinkButton)sender;
            List<HorseRegistration> hrr = hr.GetHorseReg(catCode, permit.Permit_Application_No);
            int cnt = 1;
            if (hrr != null)
            {
                foreach (HorseRegistration hh in hrr)
                {
                    if (lnkTxt.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + cnt)).ID)
                    {
                        string filepath = f_Path + "/Horse/";
                        Response.Clear();
                        if (hh.Horse_CT != null)
                        {
                            Response.ContentType = hh.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + cnt)).Text);
                            Byte[] fontData =
                                           System.IO.File.ReadAllBytes(filepath + ((LinkButton)phHorse.FindControl("lnkHorse" + cnt)).Text);
                            Response.BinaryWrite(fontData);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + cnt)).Text);
                            Response.TransmitFile(filepath + ((LinkButton)phHorse.FindControl("lnkHorse" + cnt)).Text);
                        }
                        // Response.End ends the request once the matching file is sent, so the
                        // loop does not continue.
                        Response.End();
                    }
                    cnt++;
                }
            }
        }

        /// <summary>
        /// Streams the hire file from the Hire subfolder, inline when Hire_CT is set and as an
        /// attachment otherwise.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Hire/";
                Response.Clear();
                if (permit.Hire_CT != null)
                {
                    Response.ContentType = permit.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkHire.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(filepath + lnkHire.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Refills each escort dropdown, ddlEType1 to ddlEType n, with a blank "Select Escort Type"
        /// entry followed by every vehicle as name and SNO. The vehicle list is loaded again for
        /// each dropdown. The count comes from the category matched by the permit's
        /// No_Of_Escor_Veh.
        /// </summary>
        public void dynamicVehicles()
        {
            decimal wd1 = decimal.Parse(lblWidth.Text);
            CategoryDetails catd = new CategoryDetails();
            NewPermit perm = viewPermit.GePDetails(pID);
            CategoryDetails catdet = catd.CheckCategoryDetailsByNo(perm.No_Of_Escor_Veh);
            int no_esc = 0;
            if (catdet != null)
            {
                no_esc = (int)catdet.No_Of_Escor_Veh;

                if (no_esc > 0)
                {
                    for (int i = 1; i < no_esc + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem("Select Escort Type", ""));
                        Vehicle vv = new Vehicle();
                        List<Vehicle> lv = vv.GetVehicles();
                        if (lv != null)
                        {
                            foreach (Vehicle vh in lv)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem(vh.Vehicle_Name, Convert.ToString(vh.SNO)));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds four rows per required escort in phEscort: a type caption with a disabled box, a
        /// spacer, a registration caption with a disabled box, and a spacer. A base64 language
        /// query parameter, when present, overrides lang. flagE is cleared as soon as at least one
        /// escort is required.
        /// </summary>
        public void ERegistration()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["language"]))
            {
                lang = Utility.DecodeFrom64(Request.QueryString["language"]);
            }
            Language_Permit l = new Language_Permit();
            // lblWidth must hold numeric text when this runs, or decimal.Parse throws. That
            // includes the paging postback, where the text comes from view state.
            decimal wd1 = decimal.Parse(lblWidth.Text);
            CategoryDetails catd = new CategoryDetails();
            NewPermit perm = viewPermit.GePDetails(pID);
            // The escort count comes from the category that matches the permit's No_Of_Escor_Veh,
            // not from that field directly.
            CategoryDetails catdet = catd.CheckCategoryDetailsByNo(perm.No_Of_Escor_Veh);
            int no_esc = 0;
            if (catdet != null)
            {
                no_esc = (int)catdet.No_Of_Escor_Veh;

                if (no_esc > 0)
                {
                    flagE = false;
                    int numVeh = no_esc;
                    for (int i = 1; i < numVeh + 1; i++)
                    {
                        TableRow rowescT = new TableRow();
                        TableRow rowescR = new TableRow();
                        TableRow rowciT = new TableRow();
                        TableRow rowciR = new TableRow();
                        TableCell cellT = new TableCell();
                        TableCell cell1 = new TableCell();
                        TableCell cell2 = new TableCell();
                        TableCell cell3 = new TableCell();
                        TableCell cell4 = new TableCell();
                        TableCell cellE = new TableCell();
                        TableCell cell5 = new TableCell();
                        TableCell cell6 = new TableCell();

                        TableCell cell7 = new TableCell();
                        TableCell cellE1 = new TableCell();
                        TableCell cell8 = new TableCell();
                        TableCell cell9 = new TableCell();
                        TableCell cell10 = new TableCell();
                        TableCell cell11 = new TableCell();
                        TableCell cell12 = new TableCell();
                        TextBox eType = new TextBox();
                        TextBox eReg = new TextBox();
                        cell1.Width = Unit.Percentage(10);
                        cell2.Width = Unit.Percentage(40);
                        if (lang == "swahili")
                        {
                            if (l.ValidatePermit())
                            {
                                Language_Permit lp = l.GetPermitDetails();
                                if (lp != null)
                                {
                                    // The row number is appended to the caption, so the English
                                    // text reads "Escort Vehicle Type 2" plus the marker. In
                                    // Swahili the number follows the EV_Type text directly.
                                    cell2.Text = lp.EV_Type + i + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                cell2.Text = "Escort Vehicle Type " + i + " <span class=red>*</span>";
                            }
                        }

                        else
                        {
                            cell2.Text = "Escort Vehicle Type " + i + " <span class=red>*</span>";
                        }
                        cell3.Width = Unit.Percentage(60);
                        cell3.Controls.Add(eType);
                        // IDs start at 1 (ddlEType1, txtEVR1), matching the numVeh counter
                        // Page_Load uses to fill them.
                        eType.ID = "ddlEType" + i;
                        eType.Enabled = false;
                        eType.Width = Unit.Pixel(190);
                        cell4.Width = Unit.Percentage(10);
                        rowescT.Controls.Add(cell2);
                        rowescT.Controls.Add(cell3);
                        cell5.Width = Unit.Percentage(10);

                        cell5.Height = Unit.Pixel(10);
                        cell6.Width = Unit.Percentage(40);
                        cell6.Height = Unit.Pixel(10);
                        cell7.Width = Unit.Percentage(60);
                        cell8.Width = Unit.Percentage(10);
                        rowciR.Controls.Add(cell6);
                        rowciR.Controls.Add(cell7);
                        cellT.Width = Unit.Percentage(10);
                        cell10.Width = Unit.Percentage(40);
                        if (lang == "swahili")
                        {
                            if (l.ValidatePermit())
                            {
                                Language_Permit lp = l.GetPermitDetails();
                                if (lp != null)
                                {
                                    cell10.Text = lp.EV_Reg + i + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                cell10.Text = "Vehicle Registration No. " + i + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            cell10.Text = "Vehicle Registration No. " + i + " <span class=red>*</span>";
                        }
                        cell11.Width = Unit.Percentage(60);
                        cell11.Controls.Add(eReg);
                        eReg.ID = "txtEVR" + i;
                        eReg.Enabled = false;
                        eReg.Width = Unit.Pixel(190);
                        cell9.Width = Unit.Percentage(10);
                        rowciT.Controls.Add(cell10);
                        rowciT.Controls.Add(cell11);
                        cellE.Width = Unit.Percentage(10);
                        cellE.Height = Unit.Pixel(10);
                        cellE1.Width = Unit.Percentage(40);
                        cellE1.Height = Unit.Pixel(10);
                        cell12.Width = Unit.Percentage(60);
                        rowescR.Controls.Add(cellE1);
                        rowescR.Controls.Add(cell12);
                        // Row order per escort is type row, spacer, registration row, spacer.
                        phEscort.Controls.Add(rowescT);
                        phEscort.Controls.Add(rowciR);
                        phEscort.Controls.Add(rowciT);
                        phEscort.Controls.Add(rowescR);
                    }
                }
            }
        }
        /// <summary>
        /// Streams the weight ticket from the Weight subfolder, inline when Weight_CT is set and as
        /// an attachment otherwise.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Weight/";
                Response.Clear();
                if (permit.Weight_CT != null)
                {
                    Response.ContentType = permit.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkTan.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(filepath + lnkTan.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Streams the police letter from the Police subfolder, inline when Police_CT is set and as
        /// an attachment otherwise.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "//Police/";
                Response.Clear();
                if (permit.Police_CT != null)
                {
                    Response.ContentType = permit.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkPolice.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(filepath + lnkPolice.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Streams the document named by Tanesco_Required from its subfolder, inline when
        /// Tanesco_CT is set.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Tanesco/";
                Response.Clear();
                if (permit.Tanesco_CT != null)
                {
                    Response.ContentType = permit.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkTanesco.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(filepath + lnkTanesco.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Streams the route survey report from the Survey subfolder, inline when Survey_CT is set
        /// and as an attachment otherwise.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Survey/";
                Response.Clear();
                if (permit.Survey_CT != null)
                {
                    Response.ContentType = permit.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkRoute.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(filepath + lnkRoute.Text);
                }

                Response.End();
            }
        }
        /// <summary>
        /// Streams the advertisement file from the Advg subfolder, inline when Advg_CT is set and
        /// as an attachment otherwise.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Advg/";
                Response.Clear();
                if (permit.Advg_CT != null)
                {
                    Response.ContentType = permit.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkAdvg.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(filepath + lnkAdvg.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Streams the indivisible-load document from the Indivisible subfolder, inline when
        /// Indivi_CT is set.
        /// </summary>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Indivisible/";
                Response.Clear();
                if (permit.Indivi_CT != null)
                {
                    Response.ContentType = permit.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkEIND.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEIND.Text);
                    Response.TransmitFile(filepath + lnkEIND.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Streams the cargo drawings from the Drawings subfolder, inline when Drawings_CT is set
        /// and as an attachment otherwise.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit per = new NewPermit();
            NewPermit permit = per.GePDetails(pID);
            if (permit != null)
            {
                string filepath = f_Path + "/Drawings/";
                Response.Clear();
                if (permit.Drawings_CT != null)
                {
                    Response.ContentType = permit.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    Byte[] fontData =
                                   System.IO.File.ReadAllBytes(filepath + lnkImages.Text);
                    Response.BinaryWrite(fontData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(filepath + lnkImages.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Stores "english" as the transporter's language, then reloads the view page, whose first
        /// load reads the language back.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage(int.Parse(Session["TID"].ToString()), "english");
            Response.Redirect("ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Stores "swahili" as the transporter's language, then reloads the view page so that all
        /// captions are rebuilt in Swahili.
        /// </summary>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage(int.Parse(Session["TID"].ToString()), "swahili");
            Response.Redirect("ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }


        /// <summary>
        /// Flags an issued permit for modification, in this order: set the application status, add
        /// an applicant comment with the same text, mark the comment status as returned, set the
        /// permit record's status to "false" by application number, then go to the dashboard.
        /// Nothing happens when the permit is not found.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments ac = new AddComments();
            NewPermit np = new NewPermit();
            ApplicationStatus st = new ApplicationStatus();
            BusinessLayer.BusinessEntities.Transporter.Permit per = new BusinessLayer.BusinessEntities.Transporter.Permit();
            NewPermit newPermit = np.GePDetails(pID);
            if (newPermit != null)
            {
                // np first served as the loader and now carries the update. UpdateStatus receives
                // Application_No set to pID together with the new status text.
                np.Application_No = pID;
                np.Status = "Applicant want to Modify issued Permit";
                np.UpdateStatus(np);
                ac.Emp_Detail_ID = 0;
                ac.Application_No = newPermit.Application_No;
                ac.Transporter_ID = newPermit.Transporter_ID;
                ac.Comments = "Applicant want to Modify issued Permit";
                ac.FullName = Session["Contact"].ToString();
                ac.Designation = "Applicant";
                ac.Status = "Applicant want to Modify issued Permit";
                ac.Status_ID = 0;
                ac.Comments_Given = "Applicant";
                ac.Comments_From = "Applicant";
                ac.InsertComments(ac);
                st.Application_No = long.Parse(Convert.ToString(pID));
                st.Status = "Applicant";
                st.Status_ID = 0;
                st.Comments_From = "Applicant";
                st.Comments_Return = "yes";
                st.UpdateComments(st);
                // GetApplication supplies the permit application number, which keys the
                // UpdatePermitStatus call on a separate Permit carrier.
                BusinessLayer.BusinessEntities.Transporter.Permit ptt = per.GetApplication(pID);
                string app = ptt.Permit_Application_No;
                per.Permit_Application_No = app;
                per.Status = "false";
                per.UpdatePermitStatus(per);

                Response.Redirect("Dashboard.aspx");
            }
        }
    }
}
