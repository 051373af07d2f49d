/*
 * Shows one permit application, read-only, to the transporter who owns it, and serves that
 * application's stored attachments for download. Page_Load checks the session and decodes the pID
 * query value. It then checks that the application's Transporter_ID matches the session's TID. On
 * postbacks it rebuilds the axle, registration and horse-attachment controls that were created in
 * code. On the first load it fills labels (with Swahili wording when the user's stored language is
 * "swahili"), shows or hides rows by application status and content, binds the two surcharge grids
 * and works out the fee totals. The click handlers read pID, which Page_Load sets again on every
 * request before any event runs, and build each file path from the FilePath app setting and a
 * subfolder.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using System.IO;
using System.Web.Configuration;

namespace PresentationLayer.Permit
{
    public partial class ViewPermit : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer objects used as lookup gateways by Page_Load, the row-bound handlers and
        /// ERegistration; each page instance, and so each request, gets a fresh set.
        /// </summary>
        MassWeight MW = new MassWeight();
        TInfo TI = new TInfo();
        Load LD = new Load();
        LoadC LDC = new LoadC();
        V_Types VT = new V_Types();
        Surcharge SCH = new Surcharge();
        NewPermit viewPermit = new NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        WeightTicketGVM wtg = new WeightTicketGVM();
        /// <summary>
        /// Starts true; ERegistration sets it false once the escort category for the application
        /// calls for at least one escort vehicle, and Page_Load then reveals fsEscort.
        /// </summary>
        public bool flagE = true;
        /// <summary>
        /// Starts true; Page_Load clears it when the application has any stored attachment or horse
        /// file, which makes the attachments fieldset visible.
        /// </summary>
        public bool flagAC = true;
        /// <summary>
        /// Stays empty unless a language record is found, so every check against "swahili" falls
        /// back to the built-in English texts; ERegistration may also overwrite it from the
        /// "language" query value.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Not kept between requests: Page_Load decodes it from the query string each time, and
        /// because Load runs before postback events, the click and paging handlers see the value
        /// for the current request.
        /// </summary>
        public long pID;
        /// <summary>
        /// Shared Registration gateway for the language lookup, the activity timestamp, the owner's
        /// contact details and storing a changed language choice.
        /// </summary>
        private Registration empUser = new Registration();
        /// <summary>
        /// Read from the FilePath app setting when the page object is built, so a missing key
        /// throws before Page_Load runs; every download handler appends a subfolder and the link's
        /// file name to it.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// Typed view of the master page; the cast throws InvalidCastException if the page is ever
        /// given a master that is not Default1.
        /// </summary>
        public Default1 Master
        {
            get { return (Default1)this.Page.Master; }
        }

        /// <summary>
        /// The order of steps matters: session check, pID decoding, ownership check, activity
        /// stamp, postback-control registration, rebuilding controls made in code, and only then
        /// the first-load data fill.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no Contact in session the user is sent to the start page;
            // Response.Redirect(string) ends the response by throwing ThreadAbortException, so
            // nothing below runs.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Lets long comment text wrap inside the grid instead of widening the page.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
            try
            {
                // The query value goes through Utility.DecodeFrom64 and Convert.ToInt32. A missing
                // value, a value that fails to decode, non-numeric text or a number outside the
                // int range all end on Dashboard.aspx.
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
            // Ownership guard: the application's Transporter_ID, as a string, must equal the
            // session TID text or the user is redirected. When GePDetails returns null the guard
            // is skipped and later lookups run against the unknown pID.
            NewPermit ownerCheck = viewPermit.GePDetails(pID);
            if (ownerCheck != null && Convert.ToString(ownerCheck.Transporter_ID) != Session["TID"].ToString())
            {
                Response.Redirect("Dashboard.aspx");
            }
            // Stamps the transporter's activity time on every request to this page, postbacks
            // included.
            empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);

            // Registers the download links as full postback controls, so that inside an
            // UpdatePanel their handlers can replace the whole response with file bytes instead of
            // running as partial updates.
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

            // On postbacks the controls created in code must be added again with the same IDs.
            // Otherwise the FindControl lookups fail and the Click handler wired to each horse
            // link never fires. lblAC keeps the axle configuration in view state from the first
            // load; when it is empty nothing is rebuilt. On the first load this branch is skipped
            // and the controls are built further down, after lblAC is filled.
            if (this.Page.IsPostBack && lblAC.Text.Length > 0)
            {
                dynamicTextboxes();
                dynamicRegistration();
                dynamicHorseAttachments();
            }

            // Everything below runs only on the first GET; on postbacks the labels and grids keep
            // their values through view state.
            if (!IsPostBack)
            {
                Master.lbl_User = Session["Contact"].ToString();

                // flag stays true while the English link captions are used; it turns false once
                // the Swahili captions for fee, invoice, receipt and permit are loaded into the
                // four strings below.
                bool flag = true;
                string fee = "";
                string invoice = "";
                string receipt = "";
                string permit = "";

                Language_Fees LF = new Language_Fees();

                Language_Others lo = new Language_Others();

                try
                {
                    
                    // The unboxing cast needs Session["TID"] to hold a boxed long; any other boxed
                    // type throws InvalidCastException. The empty catch below swallows that and
                    // leaves lang empty. The stored language comes back in the record's Veh_Reg_No
                    // property.
                    Registration userDetils = empUser.GetLanguage((long)Session["TID"]);
                    if (userDetils != null)
                    {
                        lang = userDetils.Veh_Reg_No;
                    }

                    Language_Permit lp = new Language_Permit();

                    // For Swahili users the Swahili toggle is hidden and the captions are replaced
                    // from the language tables; for everyone else the English toggle is hidden. An
                    // exception anywhere in this block leaves the default markup texts in place.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        // Each language table is queried only after its Validate call returns
                        // true, and its Get result is used only when not null; otherwise the
                        // English captions remain.
                        if (lo.ValidateOthers())
                        {
                            Language_Others LO = lo.GetOthers();
                            if (LO != null)
                            {
                                flag = false;
                                fee = LO.Other1;
                                invoice = LO.Other2;
                                receipt = LO.Other3;
                                permit = LO.Other4;
                                gvComments.EmptyDataText = LO.No_Comment;
                            }
                        }

                        if (lp.ValidatePermit())
                        {
                            Language_Permit LP = lp.GetPermitDetails();
                            if (LP != null)
                            {
                                // Copies the Swahili captions onto the static field labels one by
                                // one; the applicant and hauler address labels share the same
                                // caption properties.
                                lblVAP.Text = LP.View_Application;
                                lblVC.Text = LP.V_Cargo_Details;
                                lblCargo.Text = LP.Type_Vehicle;
                                lblTCN.Text = LP.Cargo_Name;
                                lblCD.Text = LP.Cargo_Details;
                                lblACF.Text = LP.Axle_Config;
                                lblTW.Text = LP.Total_Weight;
                                lblJD.Text = LP.Journey_Date;
                                lblDH.Text = LP.Height;
                                lblDW.Text = LP.Width;
                                lblDL.Text = LP.Length;
                                lblNumP.Text = LP.No_Police;
                                lblNumV.Text = LP.No_Vehicle;
                                lblRoute.Text = LP.Route;
                                lblF.Text = LP.From;
                                lblT.Text = LP.To;
                                lblV.Text = LP.Via;
                                lblEV.Text = LP.Escort;
                                lblAttach.Text = LP.Attach;
                                lblEHire.Text = LP.Add3;
                                lblCID.Text = LP.Cargo_Image;
                                lblWTT.Text = LP.Belnolio;
                                lblWTT.Text = LP.Belnolio;
                                lblCLP.Text = LP.Police;
                                lblCLT.Text = LP.Tanesco;
                                lblDFM.Text = LP.Mowtc;
                                lblPS.Text = LP.Fee_Sur;
                                lblCmts.Text = LP.Comments;
                                lblLease.Text = LP.VLease;

                                lblAPD.Text = LP.APDetails;
                                lblNApp.Text = LP.NApplicant;
                                lblHApp.Text = LP.NHauler;
                                lblSt.Text = LP.Street;
                                lblHSt.Text = LP.Street;
                                lblCity.Text = LP.City;
                                lblHCity.Text = LP.City;
                                lblZip.Text = LP.Zip;
                                lblHZip.Text = LP.Zip;
                                lblCou.Text = LP.Country;
                                lblHCou.Text = LP.Country;
                                lblTel.Text = LP.Telephone;
                                lblHTel.Text = LP.Telephone;
                                lblFax.Text = LP.Fax;
                                lblHFax.Text = LP.Fax;
                                lblEmail.Text = LP.Email;
                                lblHEmail.Text = LP.Email;

                                lblJou.Text = LP.Journey;
                                lblTInfo.Text = LP.TInfo;
                                lblULaden.Text = LP.ULaden;
                                lblLoad1.Text = LP.Load;
                                lblLaden.Text = LP.Laden;
                                lblMass.Text = LP.Mass;
                                lblORear.Text = LP.ORear;
                                lblOFront.Text = LP.OFront;
                                lblOLeft.Text = LP.OLeft;
                                lblORight.Text = LP.ORight;
                                lblDraw.Text = LP.ODrawbar;
                                lblVConfig.Text = LP.VConfig;
                                lblVRD.Text = LP.VRDetails;
                                lblAInfo.Text = LP.AInfo;
                                lblANo.Text = LP.Axleno;
                                lblASpace.Text = LP.AxleSpace;
                                lblRAL.Text = LP.RAxleLoad;
                                lblAAL.Text = LP.AAxleLoad;
                                lblLInfo.Text = LP.LoadInfo;
                                lblLType.Text = LP.LoadType;
                                lblLCat.Text = LP.LoadCat;

                                lblTP.Text = LP.Phone1;
                                lblUD.Text = LP.UDocument;
                                lblCReg.Text = LP.VRDet;
                                lblMD.Text = LP.Add5;
                                lblADT.Text = LP.Add4;
                            }
                        }

                    }
                    else
                    {
                        // The page is already in English, so only the Swahili toggle is offered.
                        lnkEnglish.Visible = false;
                    }
                }
                catch
                {

                }

                // Gateways used only by the first-load fill below.
                AddComments AC = new AddComments();
                NewPermit NP = new NewPermit();
                VehicleRegistration VR = new VehicleRegistration();
                P_Vehicle PV = new P_Vehicle();
                Vehicle V = new Vehicle();
                EVRegistration ER = new EVRegistration();
                Cargo c = new Cargo();
                PermitAmount PA = new PermitAmount();
                BusinessLayer.BusinessEntities.Transporter.Permit P = new BusinessLayer.BusinessEntities.Transporter.Permit();
                HorseRegistration HR = new HorseRegistration();

                // Binds the comment history for this application, filtered by the two Applicant
                // and Return to Applicant arguments; the paging handler repeats the same call.
                gvComments.DataSource = AC.AppComments(pID, "Applicant", "Return to Applicant");
                gvComments.DataBind();

                // The application is loaded again here for the fill. If it comes back null, no
                // field, link or grid below is populated.
                NewPermit UD = viewPermit.GePDetails(pID);
                if (UD != null)
                {

                    // Escort registrations and axle weight tickets are both keyed by the permit
                    // application number, not by pID.
                    List<EVRegistration> reg = ER.GetEReg(UD.Permit_Application_No);
                    List<WeightTicketAxel> wk = wta.CheckPDetails(UD.Permit_Application_No);
                    // Breadcrumb link back to this page; pID is passed through
                    // Utility.GetEncryptedData for the query value.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";

                    // The status string picks which action links appear. For example, "Fee Paid"
                    // yields the receipt and invoice links but not the pay or permit links.
                    if (UD.Status == "Approved for Payment")
                    {
                        if (flag == false)
                        {
                            lblfee.Text = "<a class='navigationbar' href='PayOptions.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + fee + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblfee.Text = "<a class='navigationbar' href='PayOptions.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Pay Permit Fee</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }

                    // The permit download link appears only once the status is exactly "Issued
                    // Permit".
                    if (UD.Status == "Issued Permit")
                    {
                        if (flag == false)
                        {
                            lblper.Text = "<a class='navigationbar' href='GeneratePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + permit + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblper.Text = "<a class='navigationbar' href='GeneratePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Permit</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }

                    // The receipt link is available for both "Fee Paid" and "Issued Permit".
                    if (UD.Status == "Fee Paid" || UD.Status == "Issued Permit")
                    {
                        if (flag == false)
                        {
                            lblrec.Text = "<a class='navigationbar' href='GenerateReceipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + receipt + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        else
                        {
                            lblrec.Text = "<a class='navigationbar' href='GenerateReceipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Receipt</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                    }

                    // The invoice link and the fee fieldset appear for these four statuses; any
                    // other status hides the fee section, including the totals worked out further
                    // down.
                    if (UD.Status == "Approved for Payment" || UD.Status == "Fee Paid" || UD.Status == "Issued Permit" || UD.Status == "Invoice Expired")
                    {
                        if (flag == false)
                        {
                            lblinv.Text = "</font><a class='navigationbar' href='GenerateInvoice.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>" + invoice + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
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

                    // lblCtype holds the numeric cargo type id. dynamicTextboxes,
                    // dynamicRegistration and dynamicHorseAttachments parse it again on every
                    // postback, so it must stay numeric.
                    lblCtype.Text = UD.Cargo_Type;
                    P_Vehicle PVL = PV.GetVehicleName(System.Convert.ToInt32(int.Parse(lblCtype.Text)));
                    this.lblVN.Text = PVL.Vehicle_Name;

                    // The mass-related rows appear only when a file name was stored; the link text
                    // is the file name that lnkEMass_Click reads back.
                    lnkEMass.Text = UD.Mas_FileName;
                    if (!string.IsNullOrEmpty(UD.Mas_FileName))
                    {
                        trMass.Visible = true;
                        trgMass.Visible = true;
                    }

                    lblDCargo.Text = UD.CargoLoad;
                    lblLoad.Text = UD.LoadCat;

                    // To_Transport is nullable. A null value gives "" from ToString, so only a
                    // real date reaches .Value and is shown as, for example, 05/03/2024.
                    if (!string.IsNullOrEmpty(UD.To_Transport.ToString()))
                    {
                        txtTo1.Text = UD.To_Transport.Value.ToString("dd/MM/yyyy");
                    }

                    // Rows are read by position: 0 length, 1 height, 2 width, 3 mass, then 4 to 6
                    // for the three single-value fields. Items 7 and 8 sit in their own try, so a
                    // list with only seven rows still fills the rest. The laden length, height and
                    // width written here are replaced further down by UD's totals.
                    List<TInfo> EVD = TI.GetVehicleName(UD.Permit_Application_No);
                    if (EVD != null)
                    {
                        txtLength2.Text = EVD[0].Unladen;
                        txtLength1.Text = EVD[0].Load;
                        lblLength.Text = EVD[0].Laden;

                        txtHeight2.Text = EVD[1].Unladen;
                        txtHeight1.Text = EVD[1].Load;
                        lblHeight.Text = EVD[1].Laden;

                        txtWidth2.Text = EVD[2].Unladen;
                        txtWidth1.Text = EVD[2].Load;
                        lblWidth.Text = EVD[2].Laden;

                        txtMass2.Text = EVD[3].Unladen;
                        txtMass1.Text = EVD[3].Load;
                        txtMass.Text = EVD[3].Laden;

                        txtHang.Text = EVD[4].Laden;
                        txtHand.Text = EVD[5].Laden;
                        txtFront.Text = EVD[6].Laden;
                        try
                        {
                            txtORight.Text = EVD[7].Laden;
                            txtOLeft.Text = EVD[8].Laden;
                        }
                        catch
                        {

                        }
                    }

                    // Owner contact details come from the session transporter's registration. The
                    // company name is used when present, otherwise the contact person's name.
                    Registration RD = empUser.GetRegDetails(Int64.Parse(Session["TID"].ToString()));
                    if(!string.IsNullOrEmpty(RD.Transporter_Name))
                    {
                        txtOApp.Text = RD.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = RD.Contact_Person;
                    }
                    
                    txtTP.Text = UD.Trailer_No;
                    txtOSt.Text = RD.Address1;
                    txtOCity.Text = RD.City;
                    txtOZip.Text = RD.Pobox;
                    txtOCou.Text = RD.Country;
                    txtOTel.Text = RD.Mobile_Number;
                    txtOEmail.Text = RD.Email_ID;

                    // An OwnHire value of "2" marks a hired vehicle and shows the hauler fields
                    // filled from the application; any other value, including null, counts as Own
                    // and hides every hauler label and box.
                    if (UD.OwnHire == "2")
                    {
                        lblVeh.Text = "Hire";
                        txtHApp.Text = UD.Hauler_Name;
                        txtHCity.Text = UD.Hauler_City;
                        txtHSt.Text = UD.Hauler_Street;
                        txtHCou.Text = UD.Hauler_Country;
                        txtHZip.Text = UD.Hauler_Zip;
                        txtHEmail.Text = UD.Hauler_Email;
                        txtHFax.Text = UD.Hauler_Fax;
                        txtHTel.Text = UD.Hauler_Telephone;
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

                    lblCtype.Text = UD.Cargo_Type;

                    // UD.Cargo_Name is passed as the key to EditCargo and the displayed name comes
                    // from the returned cargo record. When no record is found, lblCName keeps its
                    // markup text, which decides the towing check below.
                    Cargo _cargo = c.EditCargo(UD.Cargo_Name);

                    if (_cargo != null)
                    {
                        lblCName.Text = _cargo.Cargo_Name.ToString();
                    }

                    lblCDetails.Text = UD.Cargo_Details;
                    lblapp.Text = UD.Permit_Application_No;
                    // This value both gates the control rebuild on later postbacks and is passed,
                    // trimmed, to AxelCount to find how many axle rows to build.
                    lblAC.Text = UD.Axel_Configuration;
                    // "n0" groups digits and drops decimals in the current culture, so 45000 shows
                    // as "45,000" under an English culture.
                    lblWT.Text = string.Format("{0:n0}", UD.Total_Weight);

                    // Detects an unset DateTime by comparing text. This works only where the
                    // culture renders DateTime.MinValue as "1/1/0001", as en-US does; the journey
                    // date is then left blank.
                    string date = UD.Application_Date.ToShortDateString();
                    // Uses "hh", a 12-hour clock with no AM/PM marker, so 14:30 displays as 02:30.
                    lblADate.Text = String.Format("{0:dd/MM/yyyy hh:mm:ss}", UD.Posted_Date);

                    if (date == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = UD.Application_Date.ToString("dd/MM/yyyy");
                    }

                    lblFrom.Text = UD.Route_From;
                    lblTo.Text = UD.Route_To;
                    lblVia.Text = UD.Route_Via;
                    lblLength.Text = Convert.ToString(UD.Total_Length);
                    lblHeight.Text = Convert.ToString(UD.Total_Height);
                    lblWidth.Text = Convert.ToString(UD.Total_Width);

                    // Each link's text is the stored file name. The matching Click handler reads
                    // it back from view state to locate the file, so an empty name gives an empty
                    // link.
                    lnkHire.Text = UD.Hire_FileName;
                    lnkImages.Text = UD.Cargo_Drawings;
                    lnkTan.Text = UD.Weight_Ticket;
                    lnkPolice.Text = UD.Letter_Trafic_Police;
                    this.lblNOP.Text = UD.No_Polices.ToString();
                    this.lblNOV.Text = UD.No_Vehicles.ToString();
                    lnkTanesco.Text = UD.Tanesco_Required;
                    lnkRoute.Text = UD.Survey_Route_Report;
                    lnkAdvg.Text = UD.Advertisement;
                    lnkTrans.Text = UD.Desig_FileName;
                    lnkEIND.Text = UD.Indivi_FileName;

                    // Matches case-insensitively, so "Indivisible" and "INDIVISIBLE" both show the
                    // indivisible-load cells.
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

                    // The cargo registration field appears only for the cargo name "towing", in
                    // any case.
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

                    txtCReg.Text = UD.Torre_Regno;

                    if (NP.ValidateTransDoc(pID))
                    {
                        fsTrans.Visible = true;
                    }
                    // First-load build of the axle, registration and horse controls, now that
                    // lblAC and lblCtype hold values. Ticket rows fill the axle boxes by index
                    // from 0 in list order. An exception inside the loop is swallowed and leaves
                    // later boxes empty.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                        dynamicHorseAttachments();


                        try
                        {
                            int j = 0;
                            if (wk != null)
                            {
                                foreach (WeightTicketAxel WA in wk)
                                {

                                    ((TextBox)phPermit.FindControl("txtAxle" + j)).Text = Convert.ToString(WA.Axel_No);
                                    ((TextBox)phPermit.FindControl("txtActual" + j)).Text = Convert.ToString(WA.Axel_Allowed_Weight);
                                    ((TextBox)phPermit.FindControl("txtSpace" + j)).Text = Convert.ToString(WA.Axle_Space);
                                    ((TextBox)phPermit.FindControl("lblWeight" + j)).Text = Convert.ToString(WA.Axel_Actual_Weight);
                                    j++;

                                }
                            }

                        }
                        catch
                        {

                        }
                    }

                    // Stays true until at least one horse registration file is found; it feeds the
                    // attachment fieldset decision below.
                    bool flag1 = true;
                    {
                        // Horse files fill lnkHorse1, lnkHorse2 and so on, in list order, with
                        // numbering from 1 as in dynamicHorseAttachments. Each matching hidden row
                        // is revealed and its link registered for a full postback. The record
                        // count has to stay within the NO_Registrations rows built there, or
                        // FindControl returns null.
                        List<HorseRegistration> HR1 = HR.GetHorseReg(System.Convert.ToInt32(int.Parse(lblCtype.Text)), UD.Permit_Application_No);
                        int j = 1;
                        if (HR1 != null)
                        {
                            foreach (HorseRegistration TPF in HR1)
                            {
                                ((LinkButton)phHorse.FindControl("lnkHorse" + j)).Text = TPF.Horse_FileName;
                                ((TableRow)phHorse.FindControl("trlnkHorse" + j)).Visible = true;
                                scriptManager.RegisterPostBackControl((LinkButton)phHorse.FindControl("lnkHorse" + j));
                                j++;
                                flag1 = false;
                            }
                        }


                        // Any stored attachment name or any horse file makes the attachments
                        // fieldset visible.
                        if (!string.IsNullOrEmpty(UD.Cargo_Drawings) || !string.IsNullOrEmpty(UD.Weight_Ticket) || !string.IsNullOrEmpty(UD.Letter_Trafic_Police) || !string.IsNullOrEmpty(UD.Survey_Route_Report) || !string.IsNullOrEmpty(UD.Advertisement) || !string.IsNullOrEmpty(UD.Tanesco_Required) || !string.IsNullOrEmpty(UD.Hire_FileName) || !flag1)
                        {
                            flagAC = false;
                        }
                        if (flagAC == false)
                        {
                            fsAttach.Visible = true;
                        }

                        if (!string.IsNullOrEmpty(UD.Hire_FileName))
                        {
                            trHire.Visible = true;
                            trgHire.Visible = true;
                        }
                        if (!string.IsNullOrEmpty(UD.Cargo_Drawings))
                        {
                            trDraw.Visible = true;
                            trgDraw.Visible = true;
                        }

                        if (!string.IsNullOrEmpty(UD.Weight_Ticket))
                        {
                            trWeight.Visible = true;
                            trgWeight.Visible = true;
                        }

                        decimal.Parse(lblWidth.Text);
                        float.Parse(lblHeight.Text);

                        // Reformats each actual axle weight with digit grouping; for example 10500
                        // becomes "10,500". Failures are swallowed.
                        try
                        {
                            int n = 0;
                            if (wk != null)
                            {
                                foreach (WeightTicketAxel WA in wk)
                                {
                                    string f_weight = string.Format("{0:n0}", WA.Axel_Actual_Weight);
                                    ((TextBox)phPermit.FindControl("lblWeight" + n)).Text = f_weight;
                                    n++;
                                }
                            }
                        }
                        catch
                        {

                        }

                        // Fills the vehicle and trailer registration boxes lblVR1, txtCR1 and so
                        // on in list order. These IDs are the ones dynamicRegistration creates.
                        List<VehicleRegistration> x = VR.GetVehicleReg(System.Convert.ToInt32(int.Parse(lblCtype.Text)), UD.Permit_Application_No);

                        int i = 1;

                        if (x != null)
                        {
                            foreach (VehicleRegistration tmp in x)
                            {
                                ((TextBox)phAxel.FindControl("lblVR" + i)).Text = tmp.Registration_No;
                                ((TextBox)phAxel.FindControl("txtCR" + i)).Text = tmp.Certificate_No;
                                i++;
                            }
                        }

                        // Builds the escort fields and sets flagE. Page_Load does not rebuild them
                        // on postbacks; only the comment paging handler calls this again.
                        ERegistration();

                        if (flagE == false)
                        {
                            fsEscort.Visible = true;
                        }

                        CategoryDetails CVD = new CategoryDetails();
                        Tanesco_Height TH = new Tanesco_Height();

                        // The escort category is looked up by the application's number of escort
                        // vehicles; its flags drive the police, route survey, advertisement and
                        // escort placeholder rows.
                        CategoryDetails FCCD = CVD.CheckCategoryDetailsByNo(UD.No_Of_Escor_Veh);

                        Tanesco_Height FTH = TH.GetVHeight();

                        if (FTH != null)
                        {
                            float value = (float)FTH.Height;
                        }

                        // The Tanesco rows follow the stored file name alone, independent of the
                        // category flags.
                        if (!string.IsNullOrEmpty(UD.Tanesco_Required))
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }

                        // Fills each escort type and registration box from the stored escort
                        // registrations. PlaceHolder is not a naming container, so
                        // phAxel.FindControl searches the shared naming container and finds the
                        // txtEVR boxes added under phEscort. Records whose vehicle lookup returns
                        // null are skipped without advancing k.
                        if (FCCD != null)
                        {
                            int k = 1;
                            if (reg != null)
                            {
                                foreach (EVRegistration tmp in reg)
                                {

                                    Vehicle FCV = V.EditVehicle(tmp.Vehicle_SNO);
                                    if (FCV != null)
                                    {
                                        ((TextBox)phEscort.FindControl("ddlEType" + k)).Text = System.Convert.ToString(FCV.Vehicle_Name);
                                        ((TextBox)phAxel.FindControl("txtEVR" + k)).Text = tmp.Registration_No;
                                        k++;
                                    }
                                }
                            }

                            // The category flags match only the exact lowercase string "yes"; any
                            // other value hides the rows.
                            if (FCCD.Letter_Trafic_Police == "yes")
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


                            if (FCCD.Survey_Route_Report == "yes")
                            {
                                trRoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trRoute.Visible = false;
                                trgRoute.Visible = false;
                            }

                            if (FCCD.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                            }

                            if (FCCD.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                            {
                                phEscort.Visible = false;
                            }
                        }

                        // Fetches the application number again by pID for the grid and fee lookups
                        // below.
                        NewPermit APP = NP.GetAppNo(pID);

                        string app_no = APP.Permit_Application_No;

                        // Binding raises a row data-bound event for each row, where the surcharge
                        // column is worked out again with the applicable rate.
                        gvSurcharge.DataSource = wta.GetAxels(app_no);
                        gvSurcharge.DataBind();

                        gvGVM.DataSource = wtg.GetGVM(app_no);
                        gvGVM.DataBind();

                        // Swahili users get translated header cells for both grids and translated
                        // fee captions, provided the fee language table validates and returns a
                        // record.
                        if(lang == "swahili")
                        {
                            if (LF.ValidateFee())
                            {
                                Language_Fees LO = LF.GetFees();
                                if (LO != null)
                                {
                                    gvSurcharge.HeaderRow.Cells[0].Text = LO.Axle;
                                gvSurcharge.HeaderRow.Cells[1].Text = LO.Axle_Actual;
                                gvSurcharge.HeaderRow.Cells[2].Text = LO.Axle_Allowed;
                                gvSurcharge.HeaderRow.Cells[3].Text = LO.Over_Weight;
                                gvSurcharge.HeaderRow.Cells[4].Text = LO.Fees;
                                gvSurcharge.HeaderRow.Cells[5].Text = LO.Axle_Surcharge;

                                gvGVM.HeaderRow.Cells[0].Text = LO.Axle_Config;
                                gvGVM.HeaderRow.Cells[1].Text = LO.GVM_Actual;
                                gvGVM.HeaderRow.Cells[2].Text = LO.GVM_Allowed;
                                gvGVM.HeaderRow.Cells[3].Text = LO.Over_Weight;
                                gvGVM.HeaderRow.Cells[4].Text = LO.Fees;
                                gvGVM.HeaderRow.Cells[5].Text = LO.GVM_Surcharge;

                                lblPermit_Fee.Text = LO.Permit_Fee;
                                lblPermit_Fee1.Text = LO.Permit_Fee;
                                lblPermit_Fee2.Text = LO.Permit_Fee;
                                lblSurcharge_Fee.Text = LO.Surcharge_Fee;
                                lblSurcharge_Fee1.Text = LO.Surcharge_Fee;
                                lblTotal_Permit_Fee.Text = LO.Total_Per_Fee;
                            }
                                }
                            
                        }
                        


                        // The fee totals are shown only when a GVM weight ticket exists for the
                        // application number.
                        WeightTicketGVM WT = wtg.GetWeightNo(app_no);

                        if (WT != null)
                        {
                            // For statuses past approval, the permit fee and surcharge multiplier
                            // come from the ids stored against the application, via GetDFHS,
                            // EditFee and EditSurcharge. The multiplier is applied only when it is
                            // positive. Example: fee 500, surcharge units 12.5, multiplier 20
                            // gives surcharge 250.00 and total "750.00 USD". With a zero
                            // multiplier the raw 12.5 is kept.
                            if (UD.Status == "Fee Paid" || UD.Status == "Issued Permit" || UD.Status == "Approved for Payment")
                            {
                                long AF = 0;
                                decimal FSS = 0;
                                long SCF = 0;
                                long WTS = WT.Weight_Ticket_SNo;

                                WeightTicketGVM WPF = wtg.GetDFHS(app_no);

                                Amount AO = PA.EditFee(WPF.PFee);
                                if (AO != null)
                                {
                                    AF = AO.Fee;
                                }

                                Surcharge SCHH = SCH.EditSurcharge(WPF.PSurcharge);

                                if (SCHH != null)
                                {
                                    SCF = SCHH.S_Surcharge;
                                }

                                WeightTicketAxel WTA = wta.GetTotalSurcharge(WTS);

                                FSS = WTA.Axel_GVM_Surcharge;

                                if (SCF > 0)
                                {
                                    FSS = FSS * SCF;
                                }

                                decimal TF5 = AF + FSS;

                                lblPFee.Text = string.Format("{0:n0}", AF);
                                lblSF.Text = string.Format("{0:n2}", FSS);
                                lblTF.Text = string.Format("{0:n2}", TF5) + " USD";
                            }
                            else if (WT != null)
                            {
                                WeightTicketAxel WTA = wta.GetSurchargeRate();
                                long SCF = WTA.Surcharge_Rate;
                                long WTS = WT.Weight_Ticket_SNo;

                                WeightTicketGVM AF = wtg.GetPFee();
                                long AF1 = AF.Permit_Fee;

                                WeightTicketAxel WTA1 = wta.GetTotalSurcharge(WTS);

                                decimal FSS = WTA1.Axel_GVM_Surcharge;


                                FSS = FSS * SCF;


                                decimal TF5 = AF1 + FSS;

                                lblPFee.Text = string.Format("{0:n0}", AF1);
                                lblSF.Text = string.Format("{0:n2}", FSS);
                                lblTF.Text = string.Format("{0:n2}", TF5) + " USD";

                            }
                        }
                    }


                }

            }
        }

        /// <summary>
        /// Streams the mass file named by the link text from the Mass subfolder. When a content
        /// type was stored, the bytes are sent inline with that type; otherwise the file goes as an
        /// octet-stream attachment. Response.End throws ThreadAbortException, so the page does not
        /// render after the file.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path1 = f_Path + "/Mass/";

                Response.Clear();

                if (RA.Mas_CT != null)
                {
                    Response.ContentType = RA.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    Byte[] Img = File.ReadAllBytes(path1 + lnkEMass.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(path1 + lnkEMass.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Always sends the file from the Transporter subfolder as a download attachment; no stored
        /// content type is consulted.
        /// </summary>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path1 = f_Path + "/Transporter/";

                Response.Clear();


                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(path1 + lnkTrans.Text);


                Response.End();
            }
        }

        /// <summary>
        /// Runs once per data row of the axle surcharge grid. Cells 1 to 5 are parsed with the
        /// current culture, cell 5 is replaced by cell 4 times the applicable rate, and then all
        /// five are reformatted. Example: 3.5 over-weight units at rate 20 shows "70.00".
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long fee;

                TableCell chkFM = e.Row.Cells[1];
                TableCell chkFA = e.Row.Cells[2];
                TableCell chkFO = e.Row.Cells[3];
                TableCell chkFT = e.Row.Cells[4];
                TableCell chkFS = e.Row.Cells[5];

                int FM = int.Parse(chkFM.Text);
                int FA = int.Parse(chkFA.Text);
                int FO = int.Parse(chkFO.Text);
                decimal FT = decimal.Parse(chkFT.Text);
                decimal FS = decimal.Parse(chkFS.Text);

                NewPermit viewPermit1 = viewPermit.GePDetails(pID);

                if (viewPermit1 != null)
                {
                    // The current rate is the default. For settled statuses a stored surcharge
                    // record replaces it, and when GetDFHS finds nothing the original cell 5 value
                    // is kept.
                    WeightTicketAxel WTA = wta.GetSurchargeRate();
                    fee = WTA.Surcharge_Rate;
                    if (viewPermit1.Status == "Fee Paid" || viewPermit1.Status == "Issued Permit" || viewPermit1.Status == "Approved for Payment")
                    {


                        WeightTicketGVM FC = wtg.GetDFHS(viewPermit1.Permit_Application_No);

                        if (FC != null)
                        {
                            Surcharge surcharge = SCH.EditSurcharge(FC.PSurcharge);

                            if (surcharge != null)
                            {
                                fee = surcharge.S_Surcharge;
                            }

                            FS = FT * fee;
                        }
                    }
                    else
                    {
                        FS = FT * fee;
                    }
                }

                chkFM.Text = string.Format("{0:n0}", FM);
                chkFA.Text = string.Format("{0:n0}", FA);
                chkFO.Text = string.Format("{0:n0}", FO);
                chkFT.Text = string.Format("{0:n2}", FT);
                chkFS.Text = string.Format("{0:n2}", FS);
            }
        }

        /// <summary>
        /// Same calculation as schRowDataBound, applied to the GVM grid's rows, so a change to one
        /// rate rule needs the same change here.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long fee;

                TableCell chkFM = e.Row.Cells[1];
                TableCell chkFA = e.Row.Cells[2];
                TableCell chkFO = e.Row.Cells[3];
                TableCell chkFT = e.Row.Cells[4];
                TableCell chkFS = e.Row.Cells[5];

                int FM = int.Parse(chkFM.Text);
                int FA = int.Parse(chkFA.Text);
                int FO = int.Parse(chkFO.Text);
                decimal FT = decimal.Parse(chkFT.Text);
                decimal FS = decimal.Parse(chkFS.Text);

                NewPermit viewPermit1 = viewPermit.GePDetails(pID);

                if (viewPermit1 != null)
                {
                    WeightTicketAxel WTA = wta.GetSurchargeRate();
                    fee = WTA.Surcharge_Rate;
                    if (viewPermit1.Status == "Fee Paid" || viewPermit1.Status == "Issued Permit" || viewPermit1.Status == "Approved for Payment")
                    {


                        WeightTicketGVM FC = wtg.GetDFHS(viewPermit1.Permit_Application_No);

                        if (FC != null)
                        {
                            Surcharge surcharge = SCH.EditSurcharge(FC.PSurcharge);

                            if (surcharge != null)
                            {
                                fee = surcharge.S_Surcharge;
                            }

                            FS = FT * fee;
                        }
                    }
                    else
                    {
                        FS = FT * fee;
                    }
                }

                chkFM.Text = string.Format("{0:n0}", FM);
                chkFA.Text = string.Format("{0:n0}", FA);
                chkFO.Text = string.Format("{0:n0}", FO);
                chkFT.Text = string.Format("{0:n2}", FT);
                chkFS.Text = string.Format("{0:n2}", FS);
            }
        }

        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            // Sends the user to the schedules page, carrying pID through Utility.GetEncryptedData.
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// Rebinds the comment grid at the new page index. The escort fields are then rebuilt,
        /// because Page_Load does not recreate them on postbacks.
        /// </summary>
        protected void gvComments_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments AC = new AddComments();
            gvComments.DataSource = AC.AppComments(pID, "Applicant", "Return to Applicant");
            gvComments.DataBind();

            ERegistration();
        }
        /// <summary>
        /// For Swahili users, replaces three labels in each comment row with captions from the fee
        /// language table. On a postback lang is set only if Page_Load rebuilt the dynamic
        /// controls, since those methods refresh it. Any failure leaves the row unchanged.
        /// </summary>
        protected void gvComments_RowDatabound(Object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    Label lblCBy = (Label)e.Row.FindControl("lblCBy");
                    Label lblCDate = (Label)e.Row.FindControl("lblCDate");
                    Label lblCMT = (Label)e.Row.FindControl("lblCMT");

                    Language_Fees lf = new Language_Fees();

                    if (lang == "swahili")
                    {
                        if (lf.ValidateFee())
                        {
                            Language_Fees LF = lf.GetFees();
                            if (LF != null)
                            {
                                lblCBy.Text = LF.Other1;
                                lblCDate.Text = LF.Other2;
                                lblCMT.Text = LF.Other3;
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
        /// Builds one pair of table rows per axle, using the axle count for the cargo type and
        /// configuration. The first row has four boxes with IDs txtAxle, txtSpace, txtActual and
        /// lblWeight plus the index from 0; the second row is an empty spacer. Example: 3 axles
        /// give IDs 0 to 2 and six rows in phPermit1. The IDs must stay in step with the lookups in
        /// Page_Load.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails AD = new AxelDetails();

            long ANo;

            // On postbacks lblCtype.Text comes back from view state; a non-numeric value throws
            // FormatException before any rows are made.
            long TP = long.Parse(lblCtype.Text);
            AxelDetails FCAD = AD.AxelCount(TP, lblAC.Text.Trim());

            if (FCAD != null)
            {
                ANo = FCAD.No_Axels;

                for (int i = 0; i < ANo; i++)
                {
                    TableRow r1 = new TableRow();
                    TableRow r2 = new TableRow();
                    TableCell c1 = new TableCell();
                    TableCell c2 = new TableCell();
                    TableCell c3 = new TableCell();
                    TableCell c4 = new TableCell();
                    TableCell c5 = new TableCell();
                    TableCell c6 = new TableCell();
                    TableCell c7 = new TableCell();
                    TableCell c8 = new TableCell();

                    TextBox txt1 = new TextBox();
                    TextBox txt2 = new TextBox();
                    TextBox txt3 = new TextBox();
                    TextBox txt4 = new TextBox();

                    txt1.CssClass = "form-control";
                    txt2.CssClass = "form-control";
                    txt3.CssClass = "form-control";
                    txt4.CssClass = "form-control";

                    c1.Width = Unit.Percentage(25);
                    c2.Width = Unit.Percentage(25);
                    c3.Width = Unit.Percentage(25);
                    c4.Width = Unit.Percentage(25);

                    c5.Width = Unit.Percentage(25);
                    c6.Width = Unit.Percentage(25);
                    c7.Width = Unit.Percentage(25);
                    c8.Width = Unit.Percentage(25);

                    // The axle number and allowed-weight boxes end up disabled, while the spacing
                    // and weight boxes stay enabled.
                    txt1.Enabled = false;
                    txt2.Enabled = false;
                    txt3.Enabled = false;
                    txt4.Enabled = false;

                    txt1.ID = "txtAxle" + i;
                    txt1.MaxLength = 5;
                    txt1.Enabled = false;

                    txt2.ID = "txtSpace" + i;
                    txt2.MaxLength = 5;

                    txt3.ID = "txtActual" + i;
                    txt3.MaxLength = 5;
                    txt3.Enabled = false;

                    txt1.CssClass = "form-control";
                    txt2.CssClass = "form-control min-w-150px";
                    txt3.CssClass = "form-control min-w-150px";
                    txt4.CssClass = "form-control min-w-150px";

                    txt4.ID = "lblWeight" + i;
                    txt4.MaxLength = 5;



                    txt1.EnableViewState = true;

                    c1.Controls.Add(txt1);
                    c2.Controls.Add(txt2);
                    c3.Controls.Add(txt3);
                    c4.Controls.Add(txt4);

                    r1.Controls.Add(c1);
                    r1.Controls.Add(c2);
                    r1.Controls.Add(c3);
                    r1.Controls.Add(c4);

                    r2.Controls.Add(c5);
                    r2.Controls.Add(c6);
                    r2.Controls.Add(c7);
                    r2.Controls.Add(c8);

                    // Gives the spacer row a visible 10-pixel gap between axle rows.
                    c5.Height = Unit.Pixel(10);

                    phPermit1.Controls.Add(r1);
                    phPermit1.Controls.Add(r2);
                }
            }
        }

        /// <summary>
        /// Builds a compact weight row instead: per axle, a disabled 60-pixel box with ID lblWeight
        /// plus the index from 0, then a "Kg" label and spacing, all added to phPermit.
        /// </summary>
        public void dynamicTextboxes11()
        {
            AxelDetails AD = new AxelDetails();

            long ANo;

            // The cargo type is parsed as int and then widened to long for AxelCount.
            long TP = int.Parse(lblCtype.Text);

            AxelDetails FCAD = AD.AxelCount(TP, lblAC.Text.Trim());

            if (FCAD != null)
            {
                ANo = FCAD.No_Axels;

                for (int i = 0; i < ANo; i++)
                {
                    TextBox txt2 = new TextBox();
                    Label lblTxt = new Label();


                    txt2.Width = Unit.Pixel(60);

                    txt2.ID = "lblWeight" + i;
                    lblTxt.ID = "lblWt" + i;

                    txt2.Enabled = false;

                    lblTxt.Text = "&nbsp;Kg";

                    phPermit.Controls.Add(txt2);
                    phPermit.Controls.Add(lblTxt);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                }
            }
        }


        /// <summary>
        /// Builds the registration field pairs: the count comes from the cargo type's
        /// NO_Registrations. Slot 1 is captioned for the vehicle and later slots for trailers.
        /// Example: a count of 3 gives boxes lblVR1 to lblVR3 and txtCR1 to txtCR3, captioned
        /// vehicle, trailer, trailer. It also refreshes lang, which is how postback handlers learn
        /// the language.
        /// </summary>
        public void dynamicRegistration()
        {
            Registration userDetils = empUser.GetLanguage((long)Session["TID"]);
            if (userDetils != null)
            {
                lang = userDetils.Veh_Reg_No;
            }

            Language_Permit lp = new Language_Permit();


            P_Vehicle PV = new P_Vehicle();

            P_Vehicle PVD = PV.RegCount(int.Parse(lblCtype.Text));

            if (PVD != null)
            {
                Int32 FQP = (Int32)PVD.NO_Registrations;

                Int32 iMax = FQP;

                // The loop runs from 1 to the count inclusive, matching the numbering Page_Load
                // uses when filling these boxes.
                for (int i = 1; i <= iMax; i++)
                {
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1" + i;
                    div2.ID = "div2" + i;

                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    Label lb3 = new Label();
                    TextBox txt1 = new TextBox();
                    TextBox txt2 = new TextBox();
                    RequiredFieldValidator rfv = new RequiredFieldValidator();

                    div1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";

                    div2.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";

                    lb1.ID = "lb1" + i;
                    lb2.ID = "lb2" + i;
                    lb3.ID = "lb3" + i;

                    lb1.CssClass = "col-auto ps-0";
                    lb2.CssClass = "col-auto ps-0";
                    lb3.CssClass = "red";

                    txt1.ID = "lblVR" + i;
                    txt1.CssClass = "form-control";
                    txt2.ID = "txtCR" + i;
                    txt2.CssClass = "form-control";
                    rfv.ErrorMessage = "Please enter registration number";
                    rfv.CssClass = "red";
                    rfv.ControlToValidate = txt1.ID;
                    rfv.ID = "rfvVR" + i;
                    rfv.Display = ValidatorDisplay.Dynamic;

                    // For Swahili users whose permit language table validates but returns no
                    // record, both captions stay empty rather than falling back to English.
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit LP = lp.GetPermitDetails();
                                if (LP != null)
                                {
                                    lb1.Text = LP.T_Registration + " <span class=red>*</span>";
                                    lb2.Text = LP.Certificate;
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
                            if (lp.ValidatePermit())
                            {
                                Language_Permit LP = lp.GetPermitDetails();
                                if (LP != null)
                                {
                                    lb1.Text = LP.V_Registration + " <span class=red>*</span>";
                                    lb2.Text = LP.Certificate;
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

                    div1.Controls.Add(lb1);
                    div1.Controls.Add(txt1);

                    div2.Controls.Add(lb2);
                    div2.Controls.Add(txt2);

                    phAxel.Controls.Add(div1);
                    phAxel.Controls.Add(div2);
                }

            }
        }
        /// <summary>
        /// For each registration slot, builds a hidden row trlnkHorse plus the index from 1,
        /// holding a caption and an empty link lnkHorse plus the same index. Page_Load later fills
        /// the link and shows the row when a file exists. Slot 1 is captioned for the horse card
        /// and later slots for trailer cards.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            Registration userDetils = empUser.GetLanguage((long)Session["TID"]);
            if (userDetils != null)
            {
                lang = userDetils.Veh_Reg_No;
            }

            Language_Permit lp = new Language_Permit();

            P_Vehicle PV = new P_Vehicle();

            P_Vehicle PVD = PV.RegCount(int.Parse(lblCtype.Text));

            if (PVD != null)
            {
                Int32 FQP = (Int32)PVD.NO_Registrations;

                Int32 iMax = FQP;

                for (int i = 1; i <= iMax; i++)
                {
                    TableRow r4 = new TableRow();
                    TableRow r41 = new TableRow();
                    TableRow r5 = new TableRow();
                    TableRow r51 = new TableRow();
                    FileUpload fu2 = new FileUpload();
                    LinkButton lnkHorse = new LinkButton();
                    TextBox txtHorseReg = new TextBox();
                    txtHorseReg.CssClass = "form-control";
                    RequiredFieldValidator rfvHorse = new RequiredFieldValidator();
                    RegularExpressionValidator regHorse = new RegularExpressionValidator();
                    CustomValidator cutHorse = new CustomValidator();
                    TableCell t1 = new TableCell();
                    TableCell t2 = new TableCell();
                    TableCell t3 = new TableCell();
                    TableCell t4 = new TableCell();



                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1H" + i;
                    div2.ID = "div2H" + i;

                    Label lb1 = new Label();
                    Label lb2 = new Label();

                    div1.Attributes["class"] = "form-group mx-0 row mb-3 col-sm-12";

                    div2.Attributes["class"] = "col-sm-6 col-xl-4 px-0";

                    lb1.ID = "lb1H" + i;
                    lb2.ID = "lb2H" + i;

                    lb1.CssClass = "col-sm-6 col-xl-4 ps-0";
                    lb2.CssClass = "col-sm-6 col-xl-4 ps-0";

                    if (i == 1)
                    {

                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit LP = lp.GetPermitDetails();
                                if (LP != null)
                                {
                                    lb1.Text = LP.Add1 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb1.Text = "Horse registration card";
                            }
                        }
                        else
                        {
                            lb1.Text = "Horse registration card";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit LP = lp.GetPermitDetails();
                                if (LP != null)
                                {
                                    lb1.Text = LP.Add2 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb1.Text = "Trailer registration card";
                            }
                        }
                        else
                        {
                            lb1.Text = "Trailer registration card";
                        }
                    }


                    // Each link is wired to lnkHorse_Click on every build; this is why the
                    // controls must be recreated on postbacks for the click to be dispatched. The
                    // script opens the response in a new window, and validation is skipped so the
                    // download is not blocked.
                    lnkHorse.ID = "lnkHorse" + i;
                    lnkHorse.OnClientClick = "window.document.forms[0].target='_blank'";
                    lnkHorse.Click += new EventHandler(lnkHorse_Click);
                    lnkHorse.CausesValidation = false;
                    lnkHorse.Text = "";
                    r41.ID = "trlnkHorse" + i;
                    r41.Visible = false;


                    r4.Controls.Add(t2);
                    r4.Controls.Add(t4);

                    div1.Controls.Add(lb1);
                    div1.Controls.Add(lnkHorse);

                    t1.Controls.Add(div1);

                    r41.Controls.Add(t1);
                    phHorse.Controls.Add(r41);
                }

            }
        }

        /// <summary>
        /// Finds which horse file to send by walking the horse records in order and comparing the
        /// clicked link's ID with lnkHorse1, lnkHorse2 and so on. The matching position's link text
        /// names the file in the Horse subfolder. A cargo type that fails to parse falls back to 0.
        /// Response.End stops the loop at the first match.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();
            HorseRegistration HR = new HorseRegistration();
            NewPermit RA = R.GePDetails(pID);
            int cID = 0;
            try
            {
                cID = int.Parse(lblCtype.Text);
            }
            catch
            {
                cID = 0;
            }

            LinkButton lnk = (LinkButton)sender;

            List<HorseRegistration> hor = HR.GetHorseReg(cID, RA.Permit_Application_No);

            int i = 1;

            if (hor != null)
            {
                foreach (HorseRegistration B in hor)
                {
                    if (lnk.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + i)).ID)
                    {
                        string path = f_Path + "/Horse/";

                        Response.Clear();

                        if (B.Horse_CT != null)
                        {
                            Response.ContentType = B.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                            Byte[] Img = File.ReadAllBytes(path + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);

                            Response.BinaryWrite(Img);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                            Response.TransmitFile(path + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                        }

                        Response.End();
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Same streaming pattern as lnkEMass_Click, using the Hire subfolder and the stored hire
        /// content type.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "/Hire/";

                Response.Clear();

                if (RA.Hire_CT != null)
                {
                    Response.ContentType = RA.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkHire.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(path + lnkHire.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// For each escort slot from 1 to the category's count, clears the ddlEType dropdown and
        /// refills it. The first item is a "Select Escort Type" placeholder with an empty value,
        /// followed by every vehicle name with its SNO as the value.
        /// </summary>
        public void dynamicVehicles()
        {
            decimal.Parse(lblWidth.Text);

            CategoryDetails CVD = new CategoryDetails();

            NewPermit VP = viewPermit.GePDetails(pID);

            CategoryDetails FCCD = CVD.CheckCategoryDetailsByNo(VP.No_Of_Escor_Veh);

            int FCCDVE = 0;

            if (FCCD != null)
            {
                FCCDVE = (int)FCCD.No_Of_Escor_Veh;

                if (FCCDVE > 0)
                {
                    for (int j = 1; j < FCCDVE + 1; j++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + j)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + j)).Items.Add(new ListItem("Select Escort Type", ""));

                        Vehicle V = new Vehicle();

                        List<Vehicle> FCV = V.GetVehicles();

                        if (FCV != null)
                        {
                            foreach (Vehicle cp in FCV)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + j)).Items.Add(new ListItem(cp.Vehicle_Name, System.Convert.ToString(cp.SNO)));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one pair of disabled fields per escort vehicle the category requires, ddlEType
        /// and txtEVR numbered from 1, inside phEscort. Example: a count of 2 gives four divs. A
        /// "language" query value, passed through Utility.DecodeFrom64, overrides lang before the
        /// captions are chosen.
        /// </summary>
        public void ERegistration()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["language"]))
            {
                lang = Utility.DecodeFrom64(Request.QueryString["language"]);
            }

            Language_Permit lp = new Language_Permit();

            decimal.Parse(lblWidth.Text);

            CategoryDetails CVD = new CategoryDetails();

            NewPermit VP = viewPermit.GePDetails(pID);

            CategoryDetails FCCD = CVD.CheckCategoryDetailsByNo(VP.No_Of_Escor_Veh);

            int FCCDVE = 0;

            if (FCCD != null)
            {
                FCCDVE = (int)FCCD.No_Of_Escor_Veh;

                if (FCCDVE > 0)
                {
                    flagE = false;

                    // The count is captured once in j1, so the loop runs exactly the category's
                    // escort-vehicle count, numbering from 1.
                    for (int j1 = FCCDVE, i = 1; i < j1 + 1; i++)
                    {
                        TextBox txt1 = new TextBox();
                        TextBox txt2 = new TextBox();

                        txt1.CssClass = "form-control";
                        txt2.CssClass = "form-control";

                        HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                        HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                        div1.ID = "div1E" + i;
                        div2.ID = "div2E" + i;

                        Label lb1 = new Label();
                        Label lb2 = new Label();

                        div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";

                        div2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";

                        lb1.ID = "lb1E" + i;
                        lb2.ID = "lb2E" + i;

                        lb1.CssClass = "col-auto ps-0 label-165px";
                        lb2.CssClass = "col-auto ps-0 label-165px";

                        // When the Swahili table validates, the caption is the table text followed
                        // by the slot number, for example the escort type caption plus "1".
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit LP = lp.GetPermitDetails();
                                if (LP != null)
                                {
                                    lb1.Text = LP.EV_Type + i + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                lb1.Text = "Escort Vehicle Type " + i + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            lb1.Text = "Escort Vehicle Type " + i + " <span class=red>*</span>";
                        }

                        txt1.ID = "ddlEType" + i;
                        txt1.Enabled = false;

                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                Language_Permit LP = lp.GetPermitDetails();
                                if (LP != null)
                                {
                                    lb2.Text = LP.EV_Reg + i + " <span class=red>*</span>";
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
                        txt2.ID = "txtEVR" + i;
                        txt2.Enabled = false;




                        div1.Controls.Add(lb1);
                        div1.Controls.Add(txt1);
                        div2.Controls.Add(lb2);
                        div2.Controls.Add(txt2);



                        phEscort.Controls.Add(div1);
                        phEscort.Controls.Add(div2);
                    }
                }
            }
        }

        /// <summary>
        /// Same streaming pattern as lnkEMass_Click, using the Weight subfolder and the stored
        /// weight content type.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "/Weight/";

                Response.Clear();

                if (RA.Weight_CT != null)
                {
                    Response.ContentType = RA.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkTan.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(path + lnkTan.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Same streaming pattern, reading from the Police subfolder under f_Path with the stored
        /// police content type.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "//Police/";

                Response.Clear();

                if (RA.Police_CT != null)
                {
                    Response.ContentType = RA.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkPolice.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(path + lnkPolice.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Same streaming pattern, using the Tanesco subfolder and the stored Tanesco content type.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "/Tanesco/";

                Response.Clear();

                if (RA.Tanesco_CT != null)
                {
                    Response.ContentType = RA.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkTanesco.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(path + lnkTanesco.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Same streaming pattern, using the Survey subfolder and the stored survey content type.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "/Survey/";

                Response.Clear();

                if (RA.Survey_CT != null)
                {
                    Response.ContentType = RA.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkRoute.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(path + lnkRoute.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Same streaming pattern, using the Advg subfolder and the stored advertisement content
        /// type.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "/Advg/";

                Response.Clear();

                if (RA.Advg_CT != null)
                {
                    Response.ContentType = RA.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkAdvg.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(path + lnkAdvg.Text);
                }

                Response.End();
            }
        }
        /// <summary>
        /// Same streaming pattern, using the Indivisible subfolder and the stored indivisible
        /// content type.
        /// </summary>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "/Indivisible/";

                Response.Clear();

                if (RA.Indivi_CT != null)
                {
                    Response.ContentType = RA.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkEIND.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEIND.Text);
                    Response.TransmitFile(path + lnkEIND.Text);
                }

                Response.End();
            }
        }

        /// <summary>
        /// Same streaming pattern, using the Drawings subfolder and the stored drawings content
        /// type.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit R = new NewPermit();

            NewPermit RA = R.GePDetails(pID);

            if (RA != null)
            {
                string path = f_Path + "/Drawings/";

                Response.Clear();

                if (RA.Drawings_CT != null)
                {
                    Response.ContentType = RA.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    Byte[] Img = File.ReadAllBytes(path + lnkImages.Text);

                    Response.BinaryWrite(Img);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(path + lnkImages.Text);
                }

                Response.End();
            }
        }


        /// <summary>
        /// Stores English as the user's language and reloads the page by redirect, so the
        /// first-load branch applies the English captions again.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));

        }

        /// <summary>
        /// Stores Swahili as the user's language and reloads, so the next first load picks the
        /// Swahili captions and hides this link.
        /// </summary>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// Records a request to modify the issued permit, in order. First the application status
        /// text changes. Next a comment is logged as from the Applicant with employee id 0, and the
        /// status table is marked as returned with Comments_Return set to "yes". Finally the permit
        /// record found by its application number gets Status "false". The user then goes to the
        /// dashboard. Nothing happens when the application is not found.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments AD = new AddComments();
            NewPermit VP = new NewPermit();
            ApplicationStatus AS = new ApplicationStatus();
            
            BusinessLayer.BusinessEntities.Transporter.Permit P = new BusinessLayer.BusinessEntities.Transporter.Permit();

            NewPermit VP1 = VP.GePDetails(pID);
            if (VP1 != null)
            {
                VP.Application_No = pID;
                VP.Status = "Applicant want to Modify issued Permit";
                VP.UpdateStatus(VP);
                AD.Emp_Detail_ID = 0;
                AD.Application_No = VP1.Application_No;
                AD.Transporter_ID = VP1.Transporter_ID;
                AD.Comments = "Applicant want to Modify issued Permit";
                AD.FullName = Session["Contact"].ToString();
                AD.Designation = "Applicant";
                AD.Status = "Applicant want to Modify issued Permit";
                AD.Status_ID = 0;
                AD.Comments_Given = "Applicant";
                AD.Comments_From = "Applicant";
                AD.InsertComments(AD);
                // pID came from Convert.ToInt32 in Page_Load, so converting it back to int cannot
                // overflow.
                AS.Application_No = Convert.ToInt32(pID);
                AS.Status = "Applicant";
                AS.Status_ID = 0;
                AS.Comments_From = "Applicant";
                AS.Comments_Return = "yes";
                AS.UpdateComments(AS);
                BusinessLayer.BusinessEntities.Transporter.Permit PA = P.GetApplication(Convert.ToInt32(pID));
                string AP = PA.Permit_Application_No;

                P.Permit_Application_No = AP;
                P.Status = "false";
                P.UpdatePermitStatus(P);
                Response.Redirect("Dashboard.aspx");
            }
        }
    }
}
