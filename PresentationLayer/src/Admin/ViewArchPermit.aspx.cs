/*
 * Shows one archived permit application, read-only, to a logged-in admin and serves the
 * application's uploaded documents as downloads. Page_Load decodes the application id from the
 * query string into pID. On the first request it fills labels and text boxes from the application,
 * transporter, cargo, axle, vehicle, escort and weight-ticket records, then computes a fee
 * summary. Several sections are dynamic controls whose count comes from the cargo type and axle
 * configuration, so they are rebuilt on postbacks before handlers look them up by id. The
 * link-button handlers reload the application by pID and stream a file from a per-type subfolder
 * of the configured FilePath, after ResolveDocPath checks the name.
 */
#region Using Directives

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using PresentationLayer.Admin;
using System.Web;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Data;

#endregion

namespace PresentationLayer.Admin
{
    #region Class Header

    /***********************************************************
     * Purpose      : This page provides the archived permit
     *                  application details.
     * ***************************************************************/

    #endregion

    public partial class ViewArchPermit : System.Web.UI.Page
    {
        #region Variables
        /// <summary>
        /// The entity instances declared here serve as receivers for lookup calls such as
        /// rg.GetRegDetails, ti.GetVehicleName, wta.GetAxels and wtg.GetDFHS. The page reads only
        /// the values those calls return, never the fields' own properties.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.Registration rg = new BusinessLayer.BusinessEntities.Transporter.Registration();
        BusinessLayer.BusinessEntities.Admin.MassWeight mw = new BusinessLayer.BusinessEntities.Admin.MassWeight();
        BusinessLayer.BusinessEntities.Admin.TInfo ti = new BusinessLayer.BusinessEntities.Admin.TInfo();
        BusinessLayer.BusinessEntities.Admin.Load ld = new BusinessLayer.BusinessEntities.Admin.Load();
        BusinessLayer.BusinessEntities.Admin.LoadC ldc = new BusinessLayer.BusinessEntities.Admin.LoadC();
        BusinessLayer.BusinessEntities.Admin.V_Types vt = new BusinessLayer.BusinessEntities.Admin.V_Types();
        BusinessLayer.BusinessEntities.Admin.Surcharge sch = new BusinessLayer.BusinessEntities.Admin.Surcharge();
        /// <summary>
        /// viewPermit reloads the application by pID in the grid row handlers, in dynamicVehicles
        /// and in ERegistration. Each of those calls is a separate lookup.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.NewPermit viewPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wta = new BusinessLayer.BusinessEntities.Admin.WeightTicketAxel();
        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wtg = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
        /// <summary>
        /// flagE starts true on every request. ERegistration sets it to false when the escort
        /// category needs at least one escort vehicle, and Page_Load then shows fsEscort.
        /// </summary>
        public bool flagE = true;
        /// <summary>
        /// flagAC starts true and becomes false once any document file name or horse registration
        /// card is found for the application. That reveals the fsAttach fieldset.
        /// </summary>
        public bool flagAC = true;
        /// <summary>
        /// The loop in Page_Load that rewrites the lblWeight boxes with thousands separators runs
        /// only while this flag is false.
        /// </summary>
        public bool whis = true;
        /// <summary>
        /// This value is read from the FilePath appSetting when the page object is constructed. If
        /// the key is absent, ToString is called on null and the page fails before Page_Load. Every
        /// download handler appends a subfolder such as "/Mass/" to it.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// pID is set by Page_Load on every request, postbacks included, before any click handler
        /// runs. All handlers depend on it to reload the application, so it must be decoded before
        /// events fire.
        /// </summary>
        public long pID;
        #endregion
        #region pageload
        /// <summary>
        /// Method which loads on Page load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session id the request goes back to the start page.
            // Response.Redirect with a single argument ends the response, so none of the code
            // below runs for such a request.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // The inline style lets long unbroken comment text wrap inside the grid cells instead
            // of widening the table.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
            try
            {
                // The query value is decoded with Utility.DecodeFrom64 and then parsed as an int.
                // A missing value, a bad encoding or a non-numeric result all lead to
                // Dashboard.aspx instead of a page with pID left at 0.
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32((Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"].ToString()))));
                }
                else
                    Response.Redirect("Dashboard.aspx");
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            // RegisterPostBackControl makes each download link perform a full postback rather than
            // an asynchronous one. Only a full postback lets the handlers replace the response
            // with file bytes. GetCurrent returns null when the page has no ScriptManager, in
            // which case the calls below throw.
            ScriptManager sm = ScriptManager.GetCurrent(this.Page);
            sm.RegisterPostBackControl(this.lnkTan);
            sm.RegisterPostBackControl(this.lnkPolice);
            sm.RegisterPostBackControl(this.lnkRoute);
            sm.RegisterPostBackControl(this.lnkTanesco);
            sm.RegisterPostBackControl(this.lnkAdvg);
            sm.RegisterPostBackControl(this.lnkImages);
            sm.RegisterPostBackControl(this.lnkEMass);
            sm.RegisterPostBackControl(this.lnkEIND);
            sm.RegisterPostBackControl(this.lnkTrans);
            sm.RegisterPostBackControl(this.lnkHire);
            // Dynamic controls are not kept between requests, so they are rebuilt here on
            // postback. lblAC keeps its text through view state, which makes it non-empty only if
            // the first load found an axle configuration. Without this rebuild the lnkHorse
            // buttons would not exist and lnkHorse_Click could not be raised.
            if (this.Page.IsPostBack && lblAC.Text.Length > 0)
            {
                dynamicTextboxes();
                dynamicRegistration();
                dynamicHorseAttachments();
            }
            if (!IsPostBack)
            {
                try
                {
                    // These locals act only as receivers for their lookup methods. Their own
                    // properties are never filled.
                    AddComments aComments = new AddComments();
                    NewPermit app = new NewPermit();
                    VehicleRegistration r = new VehicleRegistration();
                    BusinessLayer.BusinessEntities.Admin.P_Vehicle pv = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                    BusinessLayer.BusinessEntities.Admin.Vehicle v = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                    EVRegistration er = new EVRegistration();
                    BusinessLayer.BusinessEntities.Admin.Cargo cg = new BusinessLayer.BusinessEntities.Admin.Cargo();
                    BusinessLayer.BusinessEntities.Admin.PermitAmount pa = new BusinessLayer.BusinessEntities.Admin.PermitAmount();
                    HorseRegistration h = new HorseRegistration();
                    // The comments grid is bound before the application lookup, so comments appear
                    // even when no application is found for pID.
                    gvComments.DataSource = aComments.CheckComments(pID);
                    gvComments.DataBind();
                    // If GePDetails finds nothing, np is null. The page then shows only the
                    // comments grid and the controls' markup defaults.
                    NewPermit np = viewPermit.GePDetails(pID);
                    if (np != null)
                    {

                        DateTime d;
                        // The escort registrations and weight-ticket axles are fetched once by
                        // application number. They are used much later, when the escort boxes and
                        // axle boxes exist.
                        List<EVRegistration> Et = er.GetEReg(np.Permit_Application_No);
                        List<WeightTicketAxel> axel = wta.CheckPDetails(np.Permit_Application_No);
                        // The breadcrumb links carry pID re-encrypted with
                        // Utility.GetEncryptedData rather than the raw value taken from the query
                        // string.
                        lbltpd.Text = "<a class='navigationbar' href='TPDetails.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Transporter Details</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Archive Application</a>";
                        // The links shown depend on the status. For example, "Fee Paid" gets the
                        // receipt and invoice links but no permit link, while "Issued Permit" gets
                        // all three. "Invoice Expired" gets only the invoice.
                        if (np.Status == "Issued Permit")
                        {
                            lblper.Text = "<a class='navigationbar' href='PermitView.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Permit</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        if (np.Status == "Fee Paid" || np.Status == "Issued Permit")
                        {
                            lblrec.Text = "<a class='navigationbar' href='ViewReceipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Receipt</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        // The fee fieldset is shown for exactly the four statuses that have an
                        // invoice. For any other status it is hidden, even though the fee labels
                        // are filled further down.
                        if (np.Status == "Approved for Payment" || np.Status == "Fee Paid" || np.Status == "Issued Permit" || np.Status == "Invoice Expired")
                        {
                            lblinv.Text = "</font><a class='navigationbar' href='ViewInvoice.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Invoice</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                            fsFee.Visible = true;
                        }
                        else
                        {
                            fsFee.Visible = false;
                        }
                        lblCtype.Text = np.Cargo_Type;
                        // The cargo type must parse as an int. If it does not, or if
                        // GetVehicleName returns null so that v1.Vehicle_Name throws, control
                        // jumps to the outer catch and the message is written to the response.
                        BusinessLayer.BusinessEntities.Admin.P_Vehicle v1 = pv.GetVehicleName(int.Parse(lblCtype.Text));
                        BusinessLayer.BusinessEntities.Transporter.Registration reg = rg.GetRegDetails(np.Transporter_ID);
                        lblVN.Text = v1.Vehicle_Name;
                        // When EditCargo finds no cargo, lblCName keeps its markup text. The
                        // towing check further down then compares that text instead of a cargo
                        // name.
                        BusinessLayer.BusinessEntities.Admin.Cargo ca = cg.EditCargo(np.Cargo_Name);
                        if (ca != null)
                        {
                            lblCName.Text = ca.Cargo_Name.ToString();
                        }
                        // The mass file link always gets its text, but its rows are shown only
                        // when a file name exists.
                        lnkEMass.Text = np.Mas_FileName;
                        if (!string.IsNullOrEmpty(np.Mas_FileName))
                        {
                            trMass.Visible = true;
                            trgMass.Visible = true;
                        }
                        lblDCargo.Text = np.CargoLoad;
                        lblLoad.Text = np.LoadCat;
                        // To_Transport is nullable. When it is null, the date box keeps its
                        // default text.
                        if (np.To_Transport != null)
                        {
                            d = (DateTime)np.To_Transport;
                            txtTo1.Text = d.ToString("dd/MM/yyyy");
                        }

                        // The dimension list is positional: entries 0 to 3 are length, height,
                        // width and mass with unladen, load and laden values. Entries 4 to 6
                        // supply single laden values. A list with fewer than 7 entries throws into
                        // the outer catch.
                        List<BusinessLayer.BusinessEntities.Admin.TInfo> j = ti.GetVehicleName(np.Permit_Application_No);
                        if (j != null)
                        {
                            txtLength2.Text = j[0].Unladen;
                            txtLength1.Text = j[0].Load;
                            // The length, height and width labels set from the list here are
                            // overwritten below from the application totals.
                            lblLength.Text = j[0].Laden;

                            txtHeight2.Text = j[1].Unladen;
                            txtHeight1.Text = j[1].Load;
                            lblHeight.Text = j[1].Laden;

                            txtWidth2.Text = j[2].Unladen;
                            txtWidth1.Text = j[2].Load;
                            lblWidth.Text = j[2].Laden;

                            txtMass2.Text = j[3].Unladen;
                            txtMass1.Text = j[3].Load;
                            txtMass.Text = j[3].Laden;

                            txtHang.Text = j[4].Laden;
                            txtHand.Text = j[5].Laden;
                            txtFront.Text = j[6].Laden;
                            // Entries 7 and 8 may be missing from shorter lists. The empty catch
                            // keeps the ArgumentOutOfRangeException from aborting the page and
                            // leaves both boxes blank.
                            try
                            {
                                txtORight.Text = j[7].Laden;
                                txtOLeft.Text = j[8].Laden;
                            }
                            catch { }
                        }
                        // When the transporter record has no company name, the contact person is
                        // shown as the applicant instead.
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
                        // An OwnHire value of "2" marks a hired vehicle. Only then are the
                        // hauler's name, address and contact fields filled and made visible.
                        if (np.OwnHire == "2")
                        {
                            lblVeh.Text = "Hire";
                            txtHApp.Text = np.Hauler_Name;
                            txtHCity.Text = np.Hauler_City;
                            txtHSt.Text = np.Hauler_Street;
                            txtHCou.Text = np.Hauler_Country;
                            txtHZip.Text = np.Hauler_Zip;
                            txtHEmail.Text = np.Hauler_Email;
                            txtHFax.Text = np.Hauler_Fax;
                            txtHTel.Text = np.Hauler_Telephone;
                            lblHApp.Visible = true; txtHApp.Visible = true;
                            lblHSt.Visible = true; txtHSt.Visible = true;
                            lblHCity.Visible = true; txtHCity.Visible = true;
                            lblHZip.Visible = true; txtHZip.Visible = true;
                            lblHCou.Visible = true; txtHCou.Visible = true;
                            lblHTel.Visible = true; txtHTel.Visible = true;
                            lblHFax.Visible = true; txtHFax.Visible = true;
                            lblHEmail.Visible = true; txtHEmail.Visible = true;
                        }
                        else
                        {
                            // Any other OwnHire value, including null, is treated as an own
                            // vehicle, and all hauler labels and boxes are hidden.
                            lblVeh.Text = "Own";

                            lblHApp.Visible = false; txtHApp.Visible = false;
                            lblHSt.Visible = false; txtHSt.Visible = false;
                            lblHCity.Visible = false; txtHCity.Visible = false;
                            lblHZip.Visible = false; txtHZip.Visible = false;
                            lblHCou.Visible = false; txtHCou.Visible = false;
                            lblHTel.Visible = false; txtHTel.Visible = false;
                            lblHFax.Visible = false; txtHFax.Visible = false;
                            lblHEmail.Visible = false; txtHEmail.Visible = false;
                        }

                        lblCtype.Text = np.Cargo_Type;
                        lblCDetails.Text = np.Cargo_Details;
                        lblapp.Text = np.Permit_Application_No;
                        // The axle configuration stored here decides whether the dynamic axle,
                        // registration and horse controls are built. It is read again from view
                        // state on postbacks.
                        lblAC.Text = np.Axel_Configuration;
                        // The "n0" format adds group separators and drops decimals. Under an en-US
                        // culture, 45000 becomes "45,000".
                        lblWT.Text = string.Format("{0:n0}", np.Total_Weight);
                        // An unset Application_Date (DateTime.MinValue) gives "1/1/0001" under an
                        // M/d/yyyy short-date culture. In that case the date label is left empty
                        // rather than showing year 1.
                        string t = np.Application_Date.ToShortDateString();

                        // The posted date uses "hh", a 12-hour hour with no AM/PM marker.
                        lblADate.Text = string.Format("{0:dd/MM/yyyy hh:mm:ss}", np.Posted_Date);
                        if (t == "1/1/0001")
                            lblJDate.Text = "";
                        else
                            lblJDate.Text = np.Application_Date.ToString("dd/MM/yyyy");
                        lblFrom.Text = np.Route_From; lblTo.Text = np.Route_To; lblVia.Text = np.Route_Via;
                        // These totals replace the laden values written from the dimension list.
                        // They are also the text that decimal.Parse and float.Parse check further
                        // down.
                        lblLength.Text = Convert.ToString(np.Total_Length);
                        lblHeight.Text = Convert.ToString(np.Total_Height);
                        lblWidth.Text = Convert.ToString(np.Total_Width);
                        // Each link's text is the stored file name. The download handlers read it
                        // back from the link, through view state, to build the path.
                        this.lnkHire.Text = np.Hire_FileName;
                        this.lnkImages.Text = np.Cargo_Drawings;
                        this.lnkTan.Text = np.Weight_Ticket;
                        this.lnkPolice.Text = np.Letter_Trafic_Police;
                        lblNOP.Text = np.No_Polices.ToString();
                        lblNOV.Text = np.No_Vehicles.ToString();
                        this.lnkTanesco.Text = np.Tanesco_Required;
                        this.lnkRoute.Text = np.Survey_Route_Report;
                        this.lnkAdvg.Text = np.Advertisement;
                        this.lnkTrans.Text = np.Desig_FileName;
                        txtTP.Text = np.Trailer_No;
                        this.lnkEIND.Text = np.Indivi_FileName;
                        // The indivisible-load cells are shown only for the load category
                        // "indivisible", compared case-insensitively.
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
                        // The cargo registration field appears only when the cargo name is
                        // "towing", compared case-insensitively.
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
                        txtCReg.Text = np.Torre_Regno;
                        txtTP.Text = np.Trailer_No;

                        // The transporter-document fieldset is shown only when ValidateTransDoc
                        // reports a document for pID. Otherwise it keeps its markup visibility.
                        if (app.ValidateTransDoc(pID))
                        {
                            fsTrans.Visible = true;
                        }

                        // The dynamic controls must exist before the FindControl lookups below.
                        // Building them first in this branch lets the axle, horse, registration
                        // and escort values be written into them.
                        if (lblAC.Text.Length > 0)
                        {
                            dynamicTextboxes();
                            dynamicRegistration();
                            dynamicHorseAttachments();
                            try
                            {
                                // The axle boxes are numbered from 0 in dynamicTextboxes, so c
                                // starts at 0. Ticket row k fills txtAxle k, txtActual k, txtSpace
                                // k and lblWeight k.
                                int c = 0;
                                if (axel != null)
                                {
                                    // If the ticket has more axles than boxes were built,
                                    // FindControl returns null and the cast throws. The empty
                                    // catch then stops filling, and later rows stay blank.
                                    foreach (WeightTicketAxel w in axel)
                                    {
                                        ((TextBox)phPermit.FindControl("txtAxle" + c)).Text = Convert.ToString(w.Axel_No);
                                        ((TextBox)phPermit.FindControl("txtActual" + c)).Text = Convert.ToString(w.Axel_Allowed_Weight);
                                        ((TextBox)phPermit.FindControl("txtSpace" + c)).Text = Convert.ToString(w.Axle_Space);
                                        ((TextBox)phPermit.FindControl("lblWeight" + c)).Text = Convert.ToString(w.Axel_Actual_Weight);

                                        c++;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }


                        // flagHorse turns false as soon as one horse registration card is found.
                        // That counts as an attachment for the fsAttach decision.
                        bool flagHorse = true;
                        {
                            // The horse and trailer card links are numbered from 1 in
                            // dynamicHorseAttachments. The k-th card returned fills lnkHorse k and
                            // reveals row trlnkHorse k.
                            List<HorseRegistration> HR = h.GetHorseReg(long.Parse(lblCtype.Text), np.Permit_Application_No);
                            {
                                int c = 1;
                                if (HR != null)
                                {
                                    foreach (HorseRegistration r1 in HR)
                                    {
                                        ((LinkButton)phHorse.FindControl("lnkHorse" + c)).Text = r1.Horse_FileName;
                                        ((TableRow)phHorse.FindControl("trlnkHorse" + c)).Visible = true;
                                        // Each revealed card link is registered for full postback,
                                        // like the static links, so lnkHorse_Click can stream the
                                        // file.
                                        sm.RegisterPostBackControl((LinkButton)phHorse.FindControl("lnkHorse" + c));
                                        c++;
                                        flagHorse = false;
                                    }
                                }
                                // flagAC turns false when any of the stored document names is
                                // non-empty or a horse card exists. The fieldset then becomes
                                // visible, for example with only a weight ticket uploaded.
                                if (!string.IsNullOrEmpty(np.Cargo_Drawings) || !string.IsNullOrEmpty(np.Weight_Ticket) || !string.IsNullOrEmpty(np.Letter_Trafic_Police) || !string.IsNullOrEmpty(np.Survey_Route_Report) || !string.IsNullOrEmpty(np.Advertisement) || !string.IsNullOrEmpty(np.Tanesco_Required) || !string.IsNullOrEmpty(np.Hire_FileName) || !flagHorse)
                                    flagAC = false;
                                if (!flagAC)
                                {
                                    fsAttach.Visible = true;
                                }
                                // The hire, drawing and weight-ticket rows are shown one by one,
                                // each only when its own file name is present.
                                if (!string.IsNullOrEmpty(np.Hire_FileName))
                                {
                                    trHire.Visible = true;
                                    trgHire.Visible = true;
                                }
                                if (!string.IsNullOrEmpty(np.Cargo_Drawings))
                                {
                                    trDraw.Visible = true;
                                    trgDraw.Visible = true;
                                }
                                if (!string.IsNullOrEmpty(np.Weight_Ticket))
                                {
                                    trWeight.Visible = true;
                                    trgWeight.Visible = true;
                                }
                                // A width or height label that is not numeric throws here. The
                                // escort and fee sections are then skipped, and the outer catch
                                // reports the message.
                                decimal.Parse(lblWidth.Text);
                                float.Parse(lblHeight.Text);
                                {
                                    int a = 0;
                                    // When enabled, this rewrites each axle's actual weight with
                                    // group separators, so 12500 becomes "12,500" under en-US, in
                                    // the same order as the first fill loop.
                                    if (axel != null && !whis)
                                    {
                                        foreach (WeightTicketAxel w in axel)
                                        {
                                            string wd = String.Format("{0:n0}", w.Axel_Actual_Weight);
                                            ((TextBox)phPermit.FindControl("lblWeight" + a)).Text = wd;
                                            a++;
                                        }
                                    }
                                }
                                // Registration boxes are numbered from 1. The first returned
                                // registration goes to the vehicle box, and the later ones go to
                                // the trailer boxes.
                                List<VehicleRegistration> vr = r.GetVehicleReg(long.Parse(lblCtype.Text), np.Permit_Application_No);
                                {
                                    int i = 1;
                                    if (vr != null)
                                    {
                                        foreach (VehicleRegistration vr1 in vr)
                                        {
                                            ((TextBox)phAxel.FindControl("lblVR" + i)).Text = vr1.Registration_No;
                                            ((TextBox)phAxel.FindControl("txtCR" + i)).Text = vr1.Certificate_No;
                                            i++;
                                        }
                                    }
                                    // ERegistration builds the escort boxes and clears flagE. It
                                    // must run before the flagE test below and before the escort
                                    // values are written into ddlEType and txtEVR.
                                    ERegistration();
                                    if (!flagE)
                                    {
                                        fsEscort.Visible = true;
                                    }
                                    CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                                    Tanesco_Height th = new Tanesco_Height();
                                    {
                                        // The escort category is looked up by the application's
                                        // escort vehicle count. Its yes/no columns decide which
                                        // police, route and advertisement rows appear.
                                        CategoryDetails cD = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
                                        Tanesco_Height h1 = th.GetVHeight();
                                        // The Tanesco rows follow whether a Tanesco file name is
                                        // stored, not the category.
                                        if (!string.IsNullOrEmpty(np.Tanesco_Required))
                                        {
                                            trTanesco.Visible = true;
                                            trgTanesco.Visible = true;
                                        }
                                        else { trTanesco.Visible = false; trgTanesco.Visible = false; }
                                        {
                                            // When no category matches, the police, route,
                                            // advertisement and escort sections keep their markup
                                            // visibility.
                                            if (cD != null)
                                            {
                                                // i is reused from the vehicle loop and reset,
                                                // because the escort boxes are numbered from 1.
                                                i = 1;
                                                {
                                                    if (Et != null)
                                                    {
                                                        foreach (EVRegistration v2 in Et)
                                                        {
                                                            // An escort registration whose vehicle type is not
                                                            // found is skipped without advancing i. The next
                                                            // found vehicle then takes that box number.
                                                            BusinessLayer.BusinessEntities.Admin.Vehicle v3 = v.EditVehicle(v2.Vehicle_SNO);
                                                            if (v3 != null)
                                                            {
                                                                ((TextBox)phEscort.FindControl("ddlEType" + i)).Text = Convert.ToString(v3.Vehicle_Name);
                                                                ((TextBox)phAxel.FindControl("txtEVR" + i)).Text = v2.Registration_No;
                                                                i++;
                                                            }
                                                        }
                                                    }
                                                    // Each requirement column is compared to the exact
                                                    // lowercase "yes". Any other value hides the
                                                    // matching rows.
                                                    if (cD.Letter_Trafic_Police == "yes")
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
                                                    if (cD.Survey_Route_Report == "yes")
                                                    {
                                                        trRoute.Visible = true;
                                                        trgRoute.Visible = true;

                                                    }
                                                    else
                                                    {
                                                        trRoute.Visible = false;

                                                        trgRoute.Visible = false;
                                                    }
                                                    if (cD.Advertisement == "yes")
                                                    {
                                                        trAdvg.Visible = true;
                                                        trgAdvg.Visible = true;

                                                    }
                                                    else
                                                    {
                                                        trAdvg.Visible = false;
                                                        trgAdvg.Visible = false;
                                                    }
                                                    // The escort placeholder is shown only when the
                                                    // category requires at least one escort vehicle.
                                                    // This matches the condition under which
                                                    // ERegistration adds its boxes.
                                                    if (cD.No_Of_Escor_Veh > 0)
                                                    {
                                                        phEscort.Visible = true;
                                                    }
                                                    else
                                                    {
                                                        phEscort.Visible = false;
                                                    }

                                                }
                                            }
                                            #region WeightTicket
                                            {
                                                // The application number is fetched again by pID for
                                                // the weight-ticket grids. Their row handlers
                                                // reformat and recompute each surcharge as the rows
                                                // bind.
                                                NewPermit gg = app.GetAppNo(pID);
                                                {
                                                    var AppNo = gg.Permit_Application_No;
                                                    gvSurcharge.DataSource = wta.GetAxels(AppNo);
                                                    gvSurcharge.DataBind();

                                                    gvGVM.DataSource = wtg.GetGVM(AppNo);
                                                    gvGVM.DataBind();
                                                    #region Weight Price Calculation
                                                    // No fee figures are written unless a weight ticket
                                                    // exists for the application. Without one, the fee
                                                    // labels keep their markup text.
                                                    WeightTicketGVM wtn = wtg.GetWeightNo(AppNo);
                                                    {
                                                        {
                                                            {
                                                                {
                                                                    {
                                                                        {
                                                                            {
                                                                                {
                                                                                    {
                                                                                        {
                                                                                            {
                                                                                                {
                                                                                                    {
                                                                                                        // For finalized statuses the fee and surcharge come
                                                                                                        // from the references saved with the weight ticket
                                                                                                        // (PFee and PSurcharge through GetDFHS). Other
                                                                                                        // statuses use the current rate and permit fee.
                                                                                                        if (np.Status == "Fee Paid" || np.Status == "Issued Permit" || np.Status == "Approved for Payment")
                                                                                                        {
                                                                                                            if (wtn != null)
                                                                                                            {
                                                                                                                long PPrice = 0;
                                                                                                                decimal Pweight = 0;
                                                                                                                long conversion = 0;
                                                                                                                decimal TPrice;
                                                                                                                long WT = wtn.Weight_Ticket_SNo;
                                                                                                                WeightTicketGVM wt = wtg.GetDFHS(AppNo);
                                                                                                                // A fee reference that is not found leaves PPrice at
                                                                                                                // 0. A surcharge reference that is not found leaves
                                                                                                                // conversion at 0, which skips the multiplication
                                                                                                                // below.
                                                                                                                BusinessLayer.BusinessEntities.Admin.PermitAmount pe = pa.EditFee(wt.PFee);
                                                                                                                if (pe != null)
                                                                                                                {
                                                                                                                    PPrice = pe.Fee;
                                                                                                                }
                                                                                                                BusinessLayer.BusinessEntities.Admin.Surcharge sr = sch.EditSurcharge(wt.PSurcharge);
                                                                                                                if (sr != null)
                                                                                                                {
                                                                                                                    conversion = sr.S_Surcharge;
                                                                                                                }
                                                                                                                // The total surcharge figure is looked up by the
                                                                                                                // weight ticket's serial number, not by application
                                                                                                                // number.
                                                                                                                BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wt1 = wta.GetTotalSurcharge(WT);
                                                                                                                Pweight = wt1.Axel_GVM_Surcharge;
                                                                                                                {
                                                                                                                    if (conversion > 0)
                                                                                                                    {
                                                                                                                        Pweight = Pweight * conversion;
                                                                                                                    }
                                                                                                                    // Worked example: a fee of 500, a surcharge figure
                                                                                                                    // of 12.5 and a conversion of 3 give a surcharge of
                                                                                                                    // 37.5 and a total of 537.5. Under en-US these show
                                                                                                                    // as "500", "37.50" and "537.50 USD".
                                                                                                                    TPrice = PPrice + Pweight;
                                                                                                                    lblPFee.Text = String.Format("{0:n0}", PPrice);
                                                                                                                    lblSF.Text = String.Format("{0:n2}", Pweight);
                                                                                                                    lblTF.Text = String.Format("{0:n2}", TPrice) + " USD";
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {

                                                                                                            // For other statuses the current surcharge rate and
                                                                                                            // permit fee are used. The surcharge is always
                                                                                                            // multiplied here, so a rate of 0 gives a surcharge
                                                                                                            // of 0 and a total equal to the fee.
                                                                                                            if (wtn != null)
                                                                                                            {
                                                                                                                decimal Pweight;
                                                                                                                decimal TPrice;



                                                                                                                BusinessLayer.BusinessEntities.Admin.WeightTicketAxel w = wta.GetSurchargeRate();
                                                                                                                long conversion = w.Surcharge_Rate;
                                                                                                                long WT = wtn.Weight_Ticket_SNo;
                                                                                                                BusinessLayer.BusinessEntities.Admin.WeightTicketGVM w1 = wtg.GetPFee();
                                                                                                                long PPrice = w1.Permit_Fee;
                                                                                                                BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wt1 = wta.GetTotalSurcharge(WT);
                                                                                                                Pweight = wt1.Axel_GVM_Surcharge;
                                                                                                                {
                                                                                                                    Pweight = Pweight * conversion;
                                                                                                                    TPrice = PPrice + Pweight;
                                                                                                                    lblPFee.Text = String.Format("{0:n0}", PPrice);
                                                                                                                    lblSF.Text = String.Format("{0:n2}", Pweight);
                                                                                                                    lblTF.Text = String.Format("{0:n2}", TPrice) + " USD";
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
                                                    #endregion
                                                }

                                            }
                                        }
                                            #endregion
                                    }


                                }
                            }
                        }

                    }

                }
                catch (Exception ex)
                {
                    // Any failure while filling the page writes only the exception message into
                    // the response. Controls filled before the failure stay populated.
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion


        #region Events

        /// <summary>
        /// Method which calls on eind link button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            // The record is reloaded by pID, and the file name is taken from the link text
            // restored from view state. With no record for pID, nothing is written and the normal
            // page is returned.
            NewPermit app = new NewPermit();
            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Indivisible/";
                Response.Clear();

                // With a stored content type, the file is read whole into memory and sent inline
                // so the browser can display it. Otherwise it is streamed with TransmitFile as a
                // generic download.
                if (np.Indivi_CT != null)
                {
                    Response.ContentType = np.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkEIND.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEIND.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkEIND.Text));
                }
                // Response.End stops the page here, so the normal page markup is not appended
                // after the file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// Method which calls on emass link button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            // This handler follows the same inline-or-download pattern as lnkEIND_Click, using the
            // Mass subfolder and the Mas_CT content type.
            NewPermit app = new NewPermit();
            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Mass/";
                Response.Clear();

                if (np.Mas_CT != null)
                {
                    Response.ContentType = np.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkEMass.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkEMass.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Method which calls on trans link button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            // Transporter documents are always sent as an attachment download, because no content
            // type is consulted.
            NewPermit app = new NewPermit();
            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Transporter/";
                Response.Clear();

                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(ResolveDocPath(docPath, lnkTrans.Text));

                Response.End();
            }
        }
        /// <summary>
        /// Cells 1 to 5 of each axle row must contain plain unformatted numbers. int.Parse and
        /// decimal.Parse throw on text that already has group separators or is empty.
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell avc = e.Row.Cells[1];
                TableCell ac = e.Row.Cells[2];
                TableCell asp = e.Row.Cells[3];
                TableCell aaw = e.Row.Cells[4];
                TableCell ts = e.Row.Cells[5];

                int avcc = int.Parse(avc.Text);
                int acc = int.Parse(ac.Text);
                int aspc = int.Parse(asp.Text);
                decimal aawc = decimal.Parse(aaw.Text);
                decimal tss = decimal.Parse(ts.Text);

                long surcharge = 0;
                // The application is fetched again for every data row, which means one lookup per
                // axle row while binding.
                NewPermit np = viewPermit.GePDetails(pID);
                if (np != null)
                {
                    // The current rate is the default. For finalized statuses it is replaced by
                    // the surcharge saved with the weight ticket, when one is found.
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel w = wta.GetSurchargeRate();
                    surcharge = w.Surcharge_Rate;
                    // If a finalized application has no saved ticket reference, cell 5 keeps its
                    // bound value instead of being recomputed.
                    if (np.Status == "Fee Paid" || np.Status == "Issued Permit" || np.Status == "Approved for Payment")
                    {
                        WeightTicketGVM wn = wtg.GetDFHS(np.Permit_Application_No);
                        if (wn != null)
                        {
                            Surcharge sh = sch.EditSurcharge(wn.PSurcharge);
                            if (sh != null)
                            {
                                surcharge = sh.S_Surcharge;

                            }
                            // The recomputed surcharge is the cell 4 value multiplied by the rate,
                            // which is cast to int. For example, 2.5 × 40 gives 100, shown as
                            // "100.00".
                            tss = aawc * (int)surcharge;
                        }
                    }
                    else
                    {
                        tss = aawc * (int)surcharge;
                    }
                }
                // The integer columns are shown with group separators and the decimal columns with
                // two places. For example, 1500 becomes "1,500" and 2.5 becomes "2.50" under
                // en-US.
                avc.Text = String.Format("{0:n0}", avcc);
                ac.Text = String.Format("{0:n0}", acc);
                asp.Text = String.Format("{0:n0}", aspc);
                aaw.Text = String.Format("{0:n2}", aawc);
                ts.Text = String.Format("{0:n2}", tss);
            }
        }
        /// <summary>
        /// This applies to the GVM grid the same column layout, rate choice and formatting as
        /// schRowDataBound.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                TableCell avc = e.Row.Cells[1];
                TableCell ac = e.Row.Cells[2];
                TableCell asp = e.Row.Cells[3];
                TableCell aaw = e.Row.Cells[4];
                TableCell ts = e.Row.Cells[5];

                int avcc = int.Parse(avc.Text);
                int acc = int.Parse(ac.Text);
                int aspc = int.Parse(asp.Text);
                decimal aawc = decimal.Parse(aaw.Text);
                decimal tss = decimal.Parse(ts.Text);

                long surcharge = 0;
                NewPermit np = viewPermit.GePDetails(pID);
                if (np != null)
                {
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel w = wta.GetSurchargeRate();
                    surcharge = w.Surcharge_Rate;
                    if (np.Status == "Fee Paid" || np.Status == "Issued Permit" || np.Status == "Approved for Payment")
                    {
                        WeightTicketGVM wn = wtg.GetDFHS(np.Permit_Application_No);
                        if (wn != null)
                        {
                            Surcharge sh = sch.EditSurcharge(wn.PSurcharge);
                            if (sh != null)
                            {
                                surcharge = sh.S_Surcharge;

                            }
                            tss = aawc * (int)surcharge;
                        }
                    }
                    else
                    {
                        tss = aawc * (int)surcharge;
                    }
                }
                avc.Text = String.Format("{0:n0}", avcc);
                ac.Text = String.Format("{0:n0}", acc);
                asp.Text = String.Format("{0:n0}", aspc);
                aaw.Text = String.Format("{0:n2}", aawc);
                ts.Text = String.Format("{0:n2}", tss);
            }
        }
        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            // The schedule page receives the same encrypted pID format that the breadcrumb links
            // use.
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Paging rebinds the comments for the new page index. The escort boxes are not rebuilt by
        /// the postback branch of Page_Load, so ERegistration is called here to add them back.
        /// </summary>
        protected void gvComments_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments aComments = new AddComments();
            gvComments.DataSource = aComments.CheckComments(pID);
            gvComments.DataBind();
            ERegistration();
        }
        #endregion

        #region Functions

        /// <summary>
        /// Method to create dynamic textboxes
        /// </summary>
        public void dynamicTextboxes()
        {
            // The number of axle rows comes from the axle-details record for the cargo type and
            // the trimmed axle configuration. When no record is found, no rows are built.
            BusinessLayer.BusinessEntities.Admin.AxelDetails ad = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
            long axels;
            long len = long.Parse(lblCtype.Text);
            BusinessLayer.BusinessEntities.Admin.AxelDetails q = ad.AxelCount(len, lblAC.Text.Trim());
            if (q != null)
            {
                axels = q.No_Axels;

                // Each axle adds two rows to phPermit1: one with the four value boxes and one
                // empty spacer row 10 px high. Three axles therefore add six rows, with ids
                // txtAxle0 to txtAxle2 and so on.
                for (int i = 0; i < axels; i++)
                {

                    TableRow axel = new TableRow();
                    TableRow axel1 = new TableRow();

                    TableCell axelCell1 = new TableCell();
                    TableCell axelCell2 = new TableCell();
                    TableCell axelCell3 = new TableCell();
                    TableCell axelCell4 = new TableCell();

                    TableCell axelCell11 = new TableCell();
                    TableCell axelCell12 = new TableCell();
                    TableCell axelCell13 = new TableCell();
                    TableCell axelCell14 = new TableCell();

                    TextBox t1 = new TextBox();
                    TextBox t2 = new TextBox();
                    TextBox t3 = new TextBox();
                    TextBox t4 = new TextBox();
                    t1.CssClass = "form-control"; t2.CssClass = "form-control";
                    t3.CssClass = "form-control"; t4.CssClass = "form-control";

                    axelCell1.Width = Unit.Percentage(25);
                    axelCell2.Width = Unit.Percentage(25);
                    axelCell3.Width = Unit.Percentage(25);
                    axelCell4.Width = Unit.Percentage(25);
                    axelCell11.Width = Unit.Percentage(25);
                    axelCell12.Width = Unit.Percentage(25);
                    axelCell13.Width = Unit.Percentage(25);
                    axelCell14.Width = Unit.Percentage(25);


                    // All four boxes are disabled, so an admin can see the ticket values but
                    // cannot edit them.
                    t1.Enabled = false; t2.Enabled = false; t3.Enabled = false; t4.Enabled = false;

                    // The ids with suffix i must match the names Page_Load uses in FindControl.
                    // Changing the prefixes or the zero-based numbering would leave the boxes
                    // empty.
                    t1.ID = "txtAxle" + i; t1.MaxLength = 5; t1.Enabled = false;
                    t2.ID = "txtSpace" + i; t2.MaxLength = 5;
                    t3.ID = "txtActual" + i; t3.MaxLength = 5; t3.Enabled = false;
                    t1.CssClass = "form-control"; t2.CssClass = "form-control min-w-150px"; t3.CssClass = "form-control min-w-150px"; t4.CssClass = "form-control min-w-150px";
                    t4.ID = "lblWeight" + i; t4.MaxLength = 5;

                    t1.EnableViewState = true;

                    axelCell1.Controls.Add(t1); axelCell2.Controls.Add(t2);
                    axelCell3.Controls.Add(t3); axelCell4.Controls.Add(t4);

                    axel.Controls.Add(axelCell1); axel.Controls.Add(axelCell2);
                    axel.Controls.Add(axelCell3); axel.Controls.Add(axelCell4);

                    axel1.Controls.Add(axelCell11); axel1.Controls.Add(axelCell12);
                    axel1.Controls.Add(axelCell13); axel1.Controls.Add(axelCell14);
                    axelCell11.Height = Unit.Pixel(10);
                    phPermit1.Controls.Add(axel);
                    phPermit1.Controls.Add(axel1);

                }
            }
        }

        /// <summary>
        /// Method to create dynamic registration
        /// </summary>
        public void dynamicRegistration()
        {
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pv = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pp = pv.RegCount(long.Parse(lblCtype.Text));
            if (pp != null)
            {
                int axels = pp.NO_Registrations;

                // The registration count comes from the vehicle record for the cargo type, and
                // boxes are numbered from 1. With a count of 3, the boxes are lblVR1 to lblVR3,
                // and only the first is labelled as the vehicle.
                for (int i = 1; i < axels + 1; i++)
                {
                    HtmlGenericControl div = new HtmlGenericControl("DIV");
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    div.ID = "div1" + i;
                    div1.ID = "div2" + i;

                    Label l = new Label();
                    Label l1 = new Label();
                    Label l2 = new Label();
                    TextBox t1 = new TextBox();
                    TextBox t2 = new TextBox();
                    RequiredFieldValidator req = new RequiredFieldValidator();

                    div.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    div1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    l.ID = "lb1" + i; l1.ID = "lb2" + i; l2.ID = "lb3" + i;
                    l.CssClass = "col-auto ps-0"; l1.CssClass = "col-auto ps-0"; l2.CssClass = "red";
                    if (i > 1)
                        l.Text = "Trailer Registration No. <span class=red>*</span>";
                    else
                        l.Text = "Vehicle Registration No. <span class=red>*</span>";
                    l1.Text = "Certificate No. ";
                    t1.ID = "lblVR" + i; t2.ID = "txtCR" + i;
                    t1.CssClass = "form-control"; t2.CssClass = "form-control";

                    req.ErrorMessage = "Please enter registration number";
                    // Each registration box gets a required-field validator tied to its id. A
                    // postback from a control that causes validation therefore fails validation
                    // while a box is empty.
                    req.CssClass = "red"; req.ControlToValidate = t1.ID; req.ID = "rfvVR" + i;
                    req.Display = ValidatorDisplay.Dynamic;

                    div.Controls.Add(l); div.Controls.Add(t1);
                    div.Controls.Add(req);
                    div1.Controls.Add(l1); div1.Controls.Add(t2);
                    phAxel.Controls.Add(div);
                    phAxel.Controls.Add(div1);
                }
            }
        }

        /// <summary>
        /// Method to create dynamic links to horse attachments
        /// </summary>
        public void dynamicHorseAttachments()
        {
            // One hidden card row is built for each registration on the cargo type's vehicle
            // record. Position 1 is the horse card and later positions are trailer cards.
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pv = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pp = pv.RegCount(long.Parse(lblCtype.Text));
            if (pp != null)
            {
                int axels = pp.NO_Registrations;

                for (int i = 1; i < axels + 1; i++)
                {
                    TableRow axel;
                    TableRow axel2;
                    LinkButton l;

                    TableCell axelCell1;
                    TableCell axelCell3;
                    TableCell axelCell4;

                    axel = new TableRow();
                    axel2 = new TableRow();
                    l = new LinkButton();

                    axelCell1 = new TableCell();
                    axelCell3 = new TableCell();
                    axelCell4 = new TableCell();

                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1H" + i;
                    div2.ID = "div2H" + i;

                    Label l1 = new Label();
                    l1.CssClass = "col-sm-6 col-xl-4 ps-0";
                    div1.Attributes["class"] = "form-group mx-0 row mb-3 col-sm-12";
                    div2.Attributes["class"] = "form-group mx-0 row mb-3 col-sm-12";
                    l1.ID = "lb1H" + i;
                    if (i == 1)
                        l1.Text = "Horse registration card";
                    else
                        l1.Text = "Trailer registration card";

                    // The link id and its Click wiring must be created identically on every
                    // request so that ASP.NET can route the postback to lnkHorse_Click.
                    l.ID = "lnkHorse" + i;
                    // The client script points the form at a new window before posting, so the
                    // streamed card opens in a separate tab. The form keeps that target for later
                    // submissions.
                    l.OnClientClick = "window.document.forms[0].target='_blank'";
                    l.Click += new EventHandler(lnkHorse_Click);
                    l.CausesValidation = false;
                    l.Text = "";
                    // The row starts hidden and gets the id trlnkHorse i, which Page_Load uses to
                    // reveal it once a card file exists for that position.
                    axel2.ID = "trlnkHorse" + i;
                    axel2.Visible = false;
                    axelCell3.Width = Unit.Percentage(40);
                    axelCell3.Height = Unit.Pixel(10);
                    axelCell4.Width = Unit.Percentage(60);
                    axel.Controls.Add(axelCell3);

                    axel.Controls.Add(axelCell4);

                    div1.Controls.Add(l1); div1.Controls.Add(l);
                    axelCell1.Controls.Add(div1);
                    axel2.Controls.Add(axelCell1);

                    // Only the hidden row that holds the link is added to phHorse.
                    phHorse.Controls.Add(axel2);

                }
            }
        }

        /// <summary>
        /// This handler streams the card file for the clicked horse or trailer link. It walks the
        /// stored cards in the same order Page_Load used to number the links.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();
            HorseRegistration r = new HorseRegistration();
            NewPermit np = app.GePDetails(pID);
            int CType = 0;
            try
            {
                // A cargo type that is not numeric falls back to 0 for the card lookup instead of
                // throwing.
                CType = int.Parse(lblCtype.Text);
            }
            catch { CType = 0; }
            LinkButton l = (LinkButton)sender;
            List<HorseRegistration> HR = r.GetHorseReg(CType, np.Permit_Application_No);
            int c = 1;
            if (HR != null)
            {
                foreach (HorseRegistration r1 in HR)
                {
                    // The clicked button is matched by comparing ids with lnkHorse c. The card at
                    // list position c therefore belongs to the link that Page_Load numbered c.
                    if (l.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + c)).ID)
                    {
                        var docPath = f_Path + "/Horse/";
                        Response.Clear();
                        if (r1.Horse_CT != null)
                        {
                            Response.ContentType = r1.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + c)).Text);

                            byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, ((LinkButton)phHorse.FindControl("lnkHorse" + c)).Text));
                            Response.BinaryWrite(pdfByte);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + c)).Text);
                            Response.TransmitFile(ResolveDocPath(docPath, ((LinkButton)phHorse.FindControl("lnkHorse" + c)).Text));
                        }
                        // Ending the response stops both the loop and the page, so at most one
                        // file is sent per click.
                        Response.End();
                    }
                    c++;
                }
            }

        }
        /// <summary>
        /// This handler follows the same inline-or-download pattern as the other document handlers,
        /// using the Hire subfolder and the Hire_CT content type.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();
            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Hire/";
                Response.Clear();

                if (np.Hire_CT != null)
                {
                    Response.ContentType = np.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkHire.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkHire.Text));
                }
                Response.End();
            }
        }
        /// <summary>
        /// This fills each ddlEType control, numbered from 1 up to the category's escort count,
        /// with a placeholder item and then every vehicle from GetVehicles. It casts each ddlEType
        /// control to DropDownList.
        /// </summary>
        public void dynamicVehicles()
        {
            // A width label that is not numeric throws before any list is touched.
            decimal Tot_Width = decimal.Parse(lblWidth.Text);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            BusinessLayer.BusinessEntities.Transporter.NewPermit np = viewPermit.GePDetails(pID);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails cD = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
            int noe = 0;
            if (cD != null)
            {
                noe = (int)cD.No_Of_Escor_Veh;
                if (noe > 0)
                {
                    for (int j = 1; j < noe + 1; j++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + j)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + j)).Items.Add(new ListItem("Select Escort Type", ""));
                        // The vehicle list is fetched once for each dropdown, so every escort list
                        // gets the same complete set of items.
                        BusinessLayer.BusinessEntities.Admin.Vehicle v = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                        List<BusinessLayer.BusinessEntities.Admin.Vehicle> v1 = v.GetVehicles();
                        if (v1 != null)
                        {
                            foreach (BusinessLayer.BusinessEntities.Admin.Vehicle v2 in v1)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + j)).Items.Add(new ListItem(v2.Vehicle_Name, Convert.ToString(v2.SNO)));
                            }
                        }
                    }
                }
            }


        }
        /// <summary>
        /// This builds a pair of disabled boxes for each escort vehicle the category requires: the
        /// escort type (ddlEType j) and the registration (txtEVR j), numbered from 1. It also
        /// clears flagE.
        /// </summary>
        public void ERegistration()
        {
            // A non-numeric width throws here, and in Page_Load that ends at the outer catch.
            decimal Tot_Width = decimal.Parse(lblWidth.Text);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            BusinessLayer.BusinessEntities.Transporter.NewPermit np = viewPermit.GePDetails(pID);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails cD = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
            int noe = 0;
            if (cD != null)
            {
                noe = (int)cD.No_Of_Escor_Veh;
                if (noe > 0)
                {
                    // flagE is cleared only when escorts are required, so fsEscort stays hidden
                    // for categories with zero escorts or with no category.
                    flagE = false;
                    for (int j = 1; j < noe + 1; j++)
                    {
                        TextBox t = new TextBox();
                        TextBox t1 = new TextBox();
                        t.CssClass = "form-control"; t1.CssClass = "form-control";
                        HtmlGenericControl div = new HtmlGenericControl("DIV");
                        HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                        div.ID = "div1E" + j;
                        div1.ID = "div2E" + j;

                        Label l = new Label();
                        Label l1 = new Label();

                        div.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        l.ID = "lb1E" + j; l1.ID = "lb2E" + j;
                        l.CssClass = "col-auto ps-0 label-165px"; l1.CssClass = "col-auto ps-0 label-165px";
                        // In this page the escort type is shown in a disabled TextBox with the
                        // ddlEType id. Page_Load therefore writes the vehicle name into its Text.
                        t1.ID = "ddlEType" + j;
                        t1.Enabled = false;
                        l.Text = "Escort Vehicle Type";
                        // The first escort pair is labelled as the vehicle registration and the
                        // later pairs as trailer registrations.
                        if (j > 1)
                            l1.Text = "Trailer Registration";
                        else
                            l1.Text = "Vehicle Registration";
                        t.ID = "txtEVR" + j; t.Enabled = false;
                        t.Width = Unit.Pixel(190);

                        div.Controls.Add(l); div.Controls.Add(t1);
                        div1.Controls.Add(l1); div1.Controls.Add(t);
                        phEscort.Controls.Add(div);
                        phEscort.Controls.Add(div1);
                    }
                }
            }
        }
        /// <summary>
        /// This handler follows the same pattern for the weight-ticket file: the Weight subfolder
        /// and the Weight_CT content type.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();
            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Weight/";
                Response.Clear();

                if (np.Weight_CT != null)
                {
                    Response.ContentType = np.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkTan.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkTan.Text));
                }
                Response.End();
            }
        }
        /// <summary>
        /// This handler follows the same pattern for the traffic-police letter: the Police
        /// subfolder and the Police_CT content type.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();
            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Police/";
                Response.Clear();

                if (np.Police_CT != null)
                {
                    Response.ContentType = np.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkPolice.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkPolice.Text));
                }
                Response.End();
            }
        }
        /// <summary>
        /// This handler follows the same pattern for the Tanesco document: the Tanesco subfolder
        /// and the Tanesco_CT content type.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();

            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Tanesco/";
                Response.Clear();

                if (np.Tanesco_CT != null)
                {
                    Response.ContentType = np.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkTanesco.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkTanesco.Text));
                }
                Response.End();
            }
        }
        /// <summary>
        /// This handler follows the same pattern for the route survey report: the Survey subfolder
        /// and the Survey_CT content type.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();

            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Survey/";
                Response.Clear();

                if (np.Survey_CT != null)
                {
                    Response.ContentType = np.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkRoute.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkRoute.Text));
                }
                Response.End();
            }
        }
        /// <summary>
        /// This handler follows the same pattern for the advertisement document: the Advg subfolder
        /// and the Advg_CT content type.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();
            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Advg/";
                Response.Clear();

                if (np.Advg_CT != null)
                {
                    Response.ContentType = np.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkAdvg.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkAdvg.Text));
                }
                Response.End();
            }
        }
        /// <summary>
        /// This handler follows the same pattern for cargo drawings: the Drawings subfolder and the
        /// Drawings_CT content type.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit app = new NewPermit();

            NewPermit np = app.GePDetails(pID);
            if (np != null)
            {

                var docPath = f_Path + "/Drawings/";
                Response.Clear();

                if (np.Drawings_CT != null)
                {
                    Response.ContentType = np.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);

                    byte[] pdfByte = System.IO.File.ReadAllBytes(ResolveDocPath(docPath, lnkImages.Text));
                    Response.BinaryWrite(pdfByte);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(ResolveDocPath(docPath, lnkImages.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Both paths are normalised with GetFullPath, and the requested file must stay under the
        /// folder. For example, with a folder of C:\Docs\Mass\ and a name of ..\x.pdf, the full
        /// path becomes C:\Docs\x.pdf, the prefix test fails and UnauthorizedAccessException is
        /// thrown. The trailing separator on every docPath keeps a sibling such as C:\Docs\MassOld
        /// from passing the prefix test. The unnormalised concatenation is what gets returned.
        /// </summary>
        private static string ResolveDocPath(string docPath, string fileName)
        {
            string basePath = System.IO.Path.GetFullPath(docPath);
            string fullPath = System.IO.Path.GetFullPath(docPath + fileName);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The requested document is outside the document folder.");
            }
            return docPath + fileName;
        }

        /// <summary>
        /// This marks the application as one whose issued permit the applicant wants modified,
        /// records a matching comment, resets the status-comment record, flags the permit status as
        /// "false", and finally redirects.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments ac = new AddComments();
            NewPermit np = new NewPermit();
            ApplicationStatus ps = new ApplicationStatus();
            BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
            NewPermit n = np.GePDetails(pID);
            if (n != null)
            {
                // The same NewPermit instance that did the lookup is reused to carry only the id
                // and the new status into UpdateStatus.
                np.Application_No = pID;
                np.Status = "Applicant want to Modify issued Permit";
                np.UpdateStatus(np);
                ac.Emp_Detail_ID = 0;
                ac.Application_No = n.Application_No;
                ac.Transporter_ID = n.Transporter_ID;
                ac.Comments = "Applicant want to Modify issued Permit";
                // The comment's author name comes from Session["Contact"]. If that key is missing,
                // ToString throws, and the status has already been updated by then.
                ac.FullName = Session["Contact"].ToString();
                ac.Designation = "Applicant";
                ac.Status = "Applicant want to Modify issued Permit";
                ac.Status_ID = 0;
                ac.Comments_From = "Applicant";
                ac.Comments_Given = "Applicant";
                ac.InsertComments(ac);
                // pID is a long and is cast to int here and below. Ids above int.MaxValue would
                // not survive the cast.
                ps.Application_No = (int)pID;
                ps.Status = "Applicant";
                ps.Status_ID = 0;
                ps.Comments_From = "Applicant";
                ps.Comments_Return = "yes";
                ps.UpdateComments(ps);
                // The permit row is looked up by the same id to get its application number, which
                // UpdatePermitStatus needs.
                BusinessLayer.BusinessEntities.Transporter.Permit pt = p.GetApplication((int)pID);
                var appNo = pt.Permit_Application_No;
                p.Permit_Application_No = appNo;
                p.Status = "false";
                p.UpdatePermitStatus(p);
                // The redirect happens only when the application exists. Otherwise the click
                // simply re-renders the page.
                Response.Redirect("Dashboard.aspx");
            }
        }
        #endregion

        /// <summary>
        /// Gets the Reference to the Master Page
        /// </summary>
        public Default1_admin Master
        {
            // Casting base.Master gives typed access to the Default1_admin master page. The cast
            // throws if the page runs under a different master.
            get { return (Default1_admin)base.Master; }
        }
    }
}
