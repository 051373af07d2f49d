/*
 * Shows one permit application in read-only form for a signed-in staff user, along with its
 * earlier comments, fee figures and schedules, and sends its attached files on request. Page_Load
 * first checks the session and decodes the application key from the query string. On the first
 * request it loads the application and fills labels, grids and fee totals. When lblAC has text it
 * also rebuilds the axle, registration and horse-card controls on every request, so those controls
 * and their click events exist again on each postback. The dynamic controls use numbered IDs
 * (txtAxle0, lblVR1, lnkHorse1 and so on) that Page_Load and lnkHorse_Click look up again with
 * FindControl, so the builders and the readers must agree on prefixes and numbering. Link click
 * handlers reload the application through pID and send a file from a subfolder of the configured
 * FilePath, checked by AttachmentPath, while the row-bound handlers reformat the fee grids and
 * recompute their last column from a rate.
 */
using System;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System.Data.SqlClient;
using System.Configuration;
using System.Data.OleDb;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using System.IO;

using System.Net.Mail;
namespace PresentationLayer.Admin.Employee
{
    public partial class ViewPreviousComments : System.Web.UI.Page
    {
        # region CLASS OBJECTS
        Registration empUser = new Registration();
        /// <summary>
        /// Starts true on every request. ERegistration sets it to false when the escort-vehicle
        /// category asks for at least one vehicle, and Page_Load shows fsEscort only in that case.
        /// </summary>
        public bool flagE = true;
        /// <summary>
        /// Starts true. Page_Load sets it to false when the application has any attachment file
        /// name or any horse registration card, and that is what makes fsAttach visible.
        /// </summary>
        public bool flagAC = true;
        /// <summary>
        /// Application key decoded from the query string at the start of Page_Load. Page_Load runs
        /// before postback event handlers, so every click, paging and row-bound handler that
        /// reloads the application through GePDetails(pID) sees the decoded value.
        /// </summary>
        public long pID;
        public string designation;
        /// <summary>
        /// These data-layer helpers are created again with each page instance, so each request gets
        /// new ones. wta, wtg, sch and viewPermit are also used by the row-bound and click handlers
        /// further down.
        /// </summary>
        MassWeight mw = new MassWeight();
        TInfo ti = new TInfo();
        Load ld = new Load();
        LoadC ldc = new LoadC();
        V_Types vt = new V_Types();
        Surcharge sch = new Surcharge();
        NewPermit viewPermit = new NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        WeightTicketGVM wtg = new WeightTicketGVM();
        /// <summary>
        /// Starts true. Only dynamicTextboxes12 sets it to false, and the axle-weight region in
        /// Page_Load reformats the weight boxes only when it is false.
        /// </summary>
        public bool whis = true;
        /// <summary>
        /// Read from appSettings when the page object is built. If the FilePath key is missing,
        /// calling ToString on null throws before Page_Load runs. Each download handler adds its
        /// own subfolder to this root.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        #endregion
        /// <summary>
        /// Runs on every request. The guard and key decoding always run; the dynamic-control
        /// rebuild runs only on postbacks; the full data load runs only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a Designation in the session the user is sent to the start page. Redirect
            // ends the response, so the session reads further down are never reached in that case.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Lets long comment text without spaces wrap inside the comments grid instead of
            // widening the page.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
            try
            {

                // An absent or empty pID sends the user back to the dashboard. A value that does
                // not decode to an integer throws inside Convert, and the catch sends the user to
                // the same place.
                if (string.IsNullOrEmpty(Request.QueryString["pID"]) == false)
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
            designation = Session["Designation"].ToString();
            UserDetails ud = new UserDetails();
            // EID must hold integer text. It is parsed as an int and then widened to long before
            // the last-activity time is updated.
            ud.Emp_Details_ID = (long)int.Parse(Session["EID"].ToString());
            ud.UpdateTime(ud);
            // Registering these links makes their clicks do a full postback instead of an
            // asynchronous one. Their handlers write a file straight into the response, which
            // needs a full postback.
            ScriptManager sm = ScriptManager.GetCurrent(this.Page);
            sm.RegisterPostBackControl(this.lnkTan);
            sm.RegisterPostBackControl(this.lnkPolice);
            sm.RegisterPostBackControl(this.lnkRoute);
            sm.RegisterPostBackControl(this.lnkTanesco);
            sm.RegisterPostBackControl(this.lnkAdvg);
            sm.RegisterPostBackControl(this.lnkImages);
            sm.RegisterPostBackControl(this.lnkEMass);
            sm.RegisterPostBackControl(this.lnkHire);
            // Controls created in code are lost between requests. On a postback they are rebuilt
            // here, in the same order and with the same IDs, so that view state, posted values and
            // the lnkHorse click events can reach them.
            if (this.Page.IsPostBack == true)
            {
                // lblAC keeps the axle configuration from the first request in view state, which
                // is loaded before Page_Load. An empty value means no dynamic controls were built
                // at first, so none are built now.
                if (lblAC.Text.Length > 0)
                {
                    dynamicTextboxes();
                    dynamicRegistration();
                    dynamicHorseAttachments();
                }
            }

            // Everything below fills the page only once. Later postbacks rely on view state for
            // label, grid and textbox contents.
            if (!IsPostBack)
            {

                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // Master is the typed accessor at the end of this class. It casts base.Master to
                // Default1_custom so the user label can be set.
                Master.lbl_User = Session["EFullName"].ToString();
                AddComments addc = new AddComments();

                NewPermit np = new NewPermit();
                VehicleRegistration vr = new VehicleRegistration();
                P_Vehicle Pv = new P_Vehicle();
                Vehicle vht = new Vehicle();
                EVRegistration er = new EVRegistration();
                Schedule sd = new Schedule();
                Schedule_Emp sde = new Schedule_Emp();
                Cargo ca = new Cargo();
                PermitAmount pamt = new PermitAmount();
                TRI_Info tri1 = new TRI_Info();
                TRA_Reg_Sta Tregn = new TRA_Reg_Sta();
                HorseRegistration hr = new HorseRegistration();
                Registration empDetails = new Registration();
                // Loads the application record that the rest of this block reads. Its
                // Permit_Application_No is the key for most of the lookups that follow.
                NewPermit co = viewPermit.GePDetails(pID);


                // Escort-vehicle registrations for this application, loaded here and used in the
                // EVR region to fill the escort boxes.
                List<EVRegistration> er2 = er.GetEReg(co.Permit_Application_No);

                // Axle rows from the weight ticket, in the order the axle boxes are filled. They
                // are used twice: first for the raw values, then for the reformatted weights.
                List<WeightTicketAxel> wadded = wta.CheckPDetails(co.Permit_Application_No);
                addc.ViewComments((long)Session["EID"], co.Transporter_ID, pID);
                // Binds the earlier comments for this application, with pID first turned into an
                // int.
                gvComments.DataSource = addc.CheckComments(int.Parse(pID.ToString()));
                gvComments.DataBind();


                if (co != null)
                {
                    // Breadcrumb link back to this same page. The key is passed through
                    // GetEncryptedData before it goes into the URL.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPreviousComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblCtype.Text = co.Cargo_Type;
                    // Cargo_Type holds a numeric vehicle-type key. The same lblCtype text is later
                    // parsed by RegCount, AxelCount, GetHorseReg and GetVehicleReg, so text that
                    // is not an integer throws a FormatException here.
                    P_Vehicle pv = Pv.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = pv.Vehicle_Name;
                    Cargo c = ca.EditCargo(co.Cargo_Name);
                    if (c != null)
                    {
                        lblCName.Text = c.Cargo_Name.ToString();
                    }

                    #region VEHICLE SELECTION

                    lblapp.Text = co.Permit_Application_No;
                    lblCDetails.Text = co.Cargo_Details;
                    // The axle configuration stored here decides whether the dynamic axle,
                    // registration and horse controls are built, both now and on every later
                    // postback.
                    lblAC.Text = co.Axel_Configuration;
                    // n0 adds group separators and drops decimals. For example, 45250 shows as
                    // 45,250 where the culture groups with commas.
                    lblWT.Text = string.Format("{0:n0}", co.Total_Weight);
                    // hh gives a 12-hour hour, and the pattern has no AM/PM marker.
                    lblADate.Text = string.Format("{0:dd/MM/yyyy hh:mm:ss}", co.Posted_Date);
                    // A date that was never set holds the default DateTime. Its short-date text is
                    // compared here, and a match leaves the journey date blank instead of showing
                    // year 1.
                    if (co.Application_Date.ToShortDateString() == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = co.Application_Date.ToString("dd/MM/yyyy");
                    }
                    lblFrom.Text = co.Route_From;
                    lblTo.Text = co.Route_To;
                    lblVia.Text = co.Route_Via;
                    // These three totals are replaced by the Laden values of the first three
                    // dimension rows when the dimension list is loaded below.
                    lblLength.Text = Convert.ToString(co.Total_Length);
                    lblHeight.Text = Convert.ToString(co.Total_Height);
                    lblWidth.Text = Convert.ToString(co.Total_Width);

                    // Each link's text is the stored file name. The matching click handler later
                    // uses this text, kept in view state, as the file name on disk and in the
                    // download header.
                    lnkHire.Text = co.Hire_FileName;
                    lnkImages.Text = co.Cargo_Drawings;
                    lnkTan.Text = co.Weight_Ticket;
                    lnkPolice.Text = co.Letter_Trafic_Police;
                    lblNOP.Text = co.No_Polices.ToString();
                    lblNOV.Text = co.No_Vehicles.ToString();

                    //Attachments
                    lnkTanesco.Text = co.Tanesco_Required;
                    lnkRoute.Text = co.Survey_Route_Report;
                    lnkAdvg.Text = co.Advertisement;
                    lnkEMass.Text = co.Mas_FileName;
                    // The mass-file rows are shown only when the application has a mass file name.
                    if (!string.IsNullOrEmpty(co.Mas_FileName))
                    {
                        trMass.Visible = true;
                        trgMass.Visible = true;
                    }
                    lblDCargo.Text = co.CargoLoad;
                    lblLoad.Text = co.LoadCat;
                    // For a nullable date with no value, ToString returns an empty string, so the
                    // box is filled only when a date is present.
                    if (!string.IsNullOrEmpty(co.To_Transport.ToString()))
                    {
                        txtTo1.Text = co.To_Transport.Value.ToString("dd/MM/yyyy");
                    }

                    // The dimension rows come in a fixed order: 0 length, 1 height, 2 width, 3
                    // mass, then 4 to 6 as single values. Rows 7 and 8 may be absent.
                    List<TInfo> tri = ti.GetVehicleName(co.Permit_Application_No);
                    if (tri != null)
                    {
                        //Length
                        txtLength2.Text = tri[0].Unladen;
                        txtLength1.Text = tri[0].Load;
                        lblLength.Text = tri[0].Laden;
                        //Height
                        txtHeight2.Text = tri[1].Unladen;
                        txtHeight1.Text = tri[1].Load;
                        lblHeight.Text = tri[1].Laden;
                        //Width
                        txtWidth2.Text = tri[2].Unladen;
                        txtWidth1.Text = tri[2].Load;
                        // lblWidth and lblHeight are parsed as numbers later, and lblWidth is
                        // parsed again in ERegistration. The Laden text written to them must
                        // therefore be numeric.
                        lblWidth.Text = tri[2].Laden;
                        //Mass
                        txtMass2.Text = tri[3].Unladen;
                        txtMass1.Text = tri[3].Load;
                        txtMass.Text = tri[3].Laden;

                        txtHang.Text = tri[4].Laden;
                        txtHand.Text = tri[5].Laden;
                        txtFront.Text = tri[6].Laden;
                        // Rows 7 and 8 are optional. When the list has only seven rows the index
                        // throws, the empty catch swallows it, and both boxes stay empty.
                        try
                        {
                            txtORight.Text = tri[7].Laden;
                            txtOLeft.Text = tri[8].Laden;
                        }
                        catch
                        {
                        }
                    }
                    #endregion

                    #region TRANSPORTER DETAILS
                    Registration tr = empDetails.GetRegDetails(co.Transporter_ID);
                    // Shows the transporter name when there is one. Otherwise the contact person's
                    // name is shown in its place.
                    if (!string.IsNullOrEmpty(tr.Transporter_Name))
                    {
                        txtOApp.Text = tr.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = tr.Contact_Person;
                    }

                    txtOSt.Text = tr.Address1;
                    txtOCity.Text = tr.City;
                    txtOZip.Text = tr.Pobox;
                    txtOCou.Text = tr.Country;
                    txtOTel.Text = tr.Mobile_Number;
                    txtOEmail.Text = tr.Email_ID;
                    // OwnHire "2" means a hired vehicle and shows the hauler's details. Any other
                    // value, including null, is treated as Own and hides the hauler fields.
                    if (co.OwnHire == "2")
                    {
                        lblVeh.Text = "Hire";
                        txtHApp.Text = co.Hauler_Name;
                        txtHCity.Text = co.Hauler_City;
                        txtHSt.Text = co.Hauler_Street;
                        txtHCou.Text = co.Hauler_Country;
                        txtHZip.Text = co.Hauler_Zip;
                        txtHEmail.Text = co.Hauler_Email;
                        txtHFax.Text = co.Hauler_Fax;
                        txtHTel.Text = co.Hauler_Telephone;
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
                    lblCtype.Text = co.Cargo_Type;
                    lblapp.Text = co.Permit_Application_No;
                    // The registration-status grid and its fieldset are shown only when the status
                    // check returns true for this application number.
                    if (Tregn.ValidateRegStatus(co.Permit_Application_No) == true)
                    {
                        gvRegStatus.DataSource = Tregn.GetTRAStaList(co.Permit_Application_No);
                        gvRegStatus.DataBind();
                        fsTRA.Visible = true;
                    }
                    else
                    {
                        fsTRA.Visible = false;
                    }
                    #endregion

                    // On the first request the dynamic controls are built here, after lblAC is set
                    // and before their values are filled in below.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                        dynamicHorseAttachments();

                        #region AXLE VALUES

                        // Fills each axle's boxes by its 0-based index, which matches the IDs
                        // dynamicTextboxes gives them. The empty catch stops filling at the first
                        // lookup or conversion that fails, without stopping the page.
                        try
                        {
                            int j = 0;
                            if (wadded != null)
                            {
                                foreach (WeightTicketAxel axel in wadded)
                                {
                                    TextBox ax = (TextBox)phPermit.FindControl("txtAxle" + j);
                                    ax.Text = Convert.ToString(axel.Axel_No);
                                    TextBox ax1 = (TextBox)phPermit.FindControl("txtActual" + j);
                                    ax1.Text = Convert.ToString(axel.Axel_Allowed_Weight);
                                    TextBox ax3 = (TextBox)phPermit.FindControl("txtSpace" + j);
                                    ax3.Text = Convert.ToString(axel.Axle_Space);
                                    // lblWeight is a TextBox despite its prefix; the builders
                                    // create it as one.
                                    TextBox ax2 = (TextBox)phPermit.FindControl("lblWeight" + j);
                                    ax2.Text = Convert.ToString(axel.Axel_Actual_Weight);
                                    j++;

                                }
                            }

                        }
                        catch
                        {
                        }

                        #endregion
                    }

                    #region REGISTRATION NUMBERS
                    // Becomes false as soon as one horse registration card exists. That alone is
                    // enough to show the attachments fieldset.
                    bool flag1 = true;
                    List<HorseRegistration> hr1 = hr.GetHorseReg(int.Parse(lblCtype.Text), co.Permit_Application_No);

                    // Numbering starts at 1 to match lnkHorse1 and trlnkHorse1 from
                    // dynamicHorseAttachments. Each record shows its hidden row and registers its
                    // link for a full postback, since these links are not among those registered
                    // near the top.
                    int l = 1;
                    if (hr1 != null)
                    {
                        foreach (HorseRegistration hry in hr1)
                        {
                            LinkButton lk = (LinkButton)phHorse.FindControl("lnkHorse" + l);
                            lk.Text = hry.Horse_FileName;
                            TableRow Rlk = (TableRow)phHorse.FindControl("trlnkHorse" + l);
                            Rlk.Visible = true;
                            sm.RegisterPostBackControl((LinkButton)phHorse.FindControl("lnkHorse" + l));
                            l++;
                            flag1 = false;
                        }
                    }
                    // The attachments fieldset is shown when any one of these file names is set or
                    // any horse card exists. With none of them, fsAttach keeps its markup default.
                    if (!string.IsNullOrEmpty(co.Cargo_Drawings) || !string.IsNullOrEmpty(co.Weight_Ticket) || !string.IsNullOrEmpty(co.Letter_Trafic_Police) || !string.IsNullOrEmpty(co.Survey_Route_Report) || !string.IsNullOrEmpty(co.Advertisement) || !string.IsNullOrEmpty(co.Tanesco_Required) || !string.IsNullOrEmpty(co.Hire_FileName) || flag1 == false)
                    {
                        flagAC = false;
                    }
                    if (flagAC == false)
                    {
                        fsAttach.Visible = true;
                    }
                    // Each attachment's row pair is shown only when its file name is set.
                    // Otherwise the rows keep their markup defaults.
                    if (!string.IsNullOrEmpty(co.Hire_FileName))
                    {
                        trHire.Visible = true;
                        trgHire.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(co.Cargo_Drawings))
                    {
                        trDraw.Visible = true;
                        trgDraw.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(co.Weight_Ticket))
                    {
                        trWeight.Visible = true;
                        trgWeight.Visible = true;
                    }
                    #endregion
                    #region SHEDULE

                    // The first grid lists schedules without any application filter. The second is
                    // filtered by this application number through Application_No.
                    gvSch.DataSource = sd.GetSchedules();
                    gvSch.DataBind();
                    // After binding, Rows.Count counts only the rows on the current grid page. It
                    // is zero only for an empty source, and then the section is hidden.
                    if (gvSch.Rows.Count > 0)
                    {
                        trsch.Visible = true;
                    }
                    else
                    {
                        trsch.Visible = false;
                    }
                    sde.Application_No = co.Permit_Application_No;
                    gvSchemp.DataSource = sde.GetSchedules();
                    gvSchemp.DataBind();
                    if (gvSchemp.Rows.Count > 0)
                    {
                        tremp.Visible = true;
                    }
                    else
                    {
                        tremp.Visible = false;
                    }

                    #endregion

                    #region ESCORT VEHICLES

                    // Builds the escort boxes before they are filled in the EVR region. It also
                    // sets flagE, which decides whether fsEscort is shown.
                    ERegistration();
                    if (flagE == false)
                    {
                        fsEscort.Visible = true;
                    }


                    #endregion

                    #region DO VALIDATIONS

                    decimal l1 = decimal.Parse(lblWidth.Text);
                    float h1 = float.Parse(lblHeight.Text);

                    #endregion

                    #region AXLE WEIGHT
                    {
                        int j = 0;
                        // Runs only after dynamicTextboxes12 has set whis to false. It rewrites
                        // each weight box by the same 0-based index with group separators, so
                        // 12000 becomes 12,000.
                        if (wadded != null && whis == false)
                        {
                            foreach (WeightTicketAxel axel in wadded)
                            {
                                // Adding , for Axel weight 
                                string a = string.Format("{0:n0}", axel.Axel_Actual_Weight);
                                TextBox ax = (TextBox)phPermit.FindControl("lblWeight" + j);
                                ax.Text = a;
                                j++;

                            }
                        }
                    }
                    #endregion

                    #region REGISTRATION DETAILS
                    {
                        // Fills the registration and certificate boxes made by
                        // dynamicRegistration. Numbering is 1-based, so the first record goes to
                        // lblVR1 and txtCR1.
                        List<VehicleRegistration> reg = vr.GetVehicleReg(int.Parse(lblCtype.Text), co.Permit_Application_No);
                        int i = 1;
                        if (reg != null)
                        {
                            foreach (VehicleRegistration pp in reg)
                            {
                                TextBox tx1 = (TextBox)phAxel.FindControl("lblVR" + i);
                                tx1.Text = pp.Registration_No;
                                TextBox tx2 = (TextBox)phAxel.FindControl("txtCR" + i);
                                tx2.Text = pp.Certificate_No;
                                i++;
                            }
                        }
                    }
                    #endregion

                    #region EVR

                    CategoryDetails cd = new CategoryDetails();
                    Tanesco_Height th = new Tanesco_Height();
                    Tanesco_Height h = th.GetVHeight();
                    if (h != null)
                    {
                        float height = (float)h.Height;
                    }


                    // The rows for the lnkTanesco file are shown only when that file name is set.
                    if (!string.IsNullOrEmpty(co.Tanesco_Required))
                    {
                        trTanesco.Visible = true;
                        trgTanesco.Visible = true;
                    }
                    else
                    {
                        trTanesco.Visible = false;
                        trgTanesco.Visible = false;
                    }

                    // Looks up the category by the application's escort-vehicle count. When none
                    // is found, the escort boxes stay empty and the police, route and
                    // advertisement rows keep their markup defaults.
                    CategoryDetails cdf = cd.CheckCategoryDetailsByNo(co.No_Of_Escor_Veh);
                    {
                        if (cdf != null)
                        {

                            int k = 1;
                            // k moves forward only when the vehicle record is found, so the filled
                            // boxes stay consecutive from 1 even if a registration is skipped.
                            if (er2 != null)
                            {
                                foreach (EVRegistration eve in er2)
                                {
                                    Vehicle vhc = vht.EditVehicle(eve.Vehicle_SNO);
                                    if (vhc != null)
                                    {

                                        // ddlEType is a disabled TextBox built by ERegistration,
                                        // not a drop-down list. It shows the escort vehicle's type
                                        // name.
                                        TextBox dd = (TextBox)phEscort.FindControl("ddlEType" + k);
                                        dd.Text = Convert.ToString(vhc.Vehicle_Name);

                                        TextBox tx1 = (TextBox)phAxel.FindControl("txtEVR" + k);
                                        tx1.Text = eve.Registration_No;
                                        k++;
                                    }
                                }
                            }

                            // Only the exact lowercase text "yes" shows these rows. Any other
                            // value, including "Yes", hides them.
                            if (cdf.Letter_Trafic_Police == "yes")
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
                            if (cdf.Survey_Route_Report == "yes")
                            {
                                trRoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trRoute.Visible = false;
                                trgRoute.Visible = false;
                            }
                            if (cdf.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                            }

                            // The escort placeholder is shown only when the category asks for at
                            // least one escort vehicle.
                            if (cdf.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                            {
                                phEscort.Visible = false;
                            }
                        }
                    }

                    #endregion
                    #region FEE CALCULATION
                    {
                        // Gets the application number again from pID. It is the key for the axle
                        // and GVM grids and for the fee lookups below.
                        NewPermit p = np.GetAppNo(int.Parse("" + pID));
                        string pi = p.Permit_Application_No;

                        #region AXLE WEIGHT
                        {
                            // Binding these grids fires schRowDataBound and gvmRowDataBound for
                            // each row, and those handlers recompute each row's surcharge.
                            gvSurcharge.DataSource = wta.GetAxels(pi);
                            gvSurcharge.DataBind();
                            gvGVM.DataSource = wtg.GetGVM(pi);
                            gvGVM.DataBind();
                        }
                        #endregion
                        {
                            // When no weight ticket is found, the fee labels keep their markup
                            // text.
                            WeightTicketGVM w1 = wtg.GetWeightNo(pi);
                            if (w1 != null)
                            {

                                // For these statuses the fee and surcharge are taken from the
                                // records that the application's GetDFHS row points to. The
                                // current rates used in the else branch are not used here.
                                if (co.Status == "Fee Paid" || co.Status == "Issued Permit" || co.Status == "Approved for Payment")
                                {
                                    if (w1 != null)
                                    {
                                        long pValue = 0;
                                        decimal aValue = 0;

                                        long pSurcharge = 0;

                                        long PermitWeightNo = w1.Weight_Ticket_SNo;
                                        WeightTicketGVM DFHS = wtg.GetDFHS(pi);
                                        PermitAmount feeAmt = pamt.EditFee(DFHS.PFee);
                                        if (feeAmt != null)
                                        {
                                            pValue = feeAmt.Fee;
                                        }

                                        Surcharge feeSurcharge = sch.EditSurcharge(DFHS.PSurcharge);
                                        if (feeSurcharge != null)
                                        {
                                            pSurcharge = feeSurcharge.S_Surcharge;
                                        }

                                        // Example: a permit fee of 500, a surcharge total of 12.5
                                        // and a surcharge of 3 give aValue 37.5 and a total shown
                                        // as 537.50 USD. A surcharge of 0 leaves aValue at the raw
                                        // total of 12.5.
                                        WeightTicketAxel wtsur = wta.GetTotalSurcharge(PermitWeightNo);
                                        aValue = wtsur.Axel_GVM_Surcharge;
                                        if (pSurcharge > 0)
                                        {
                                            aValue = aValue * pSurcharge;
                                        }
                                        decimal mFee = pValue + aValue;

                                        lblPFee.Text = string.Format("{0:n0}", pValue);
                                        lblSF.Text = string.Format("{0:n2}", aValue);
                                        lblTF.Text = string.Format("{0:n2}", mFee) + " USD";
                                    }
                                }
                                else
                                {
                                    // For all other statuses the fee is worked out from the
                                    // current permit fee and surcharge rate, which are read
                                    // without any application key.
                                    if (w1 != null)
                                    {
                                        #region CALCULATE FEE

                                        WeightTicketAxel surRate = wta.GetSurchargeRate();
                                        long surRateFigure = surRate.Surcharge_Rate;
                                        long PermitWeightNo = w1.Weight_Ticket_SNo;
                                        WeightTicketGVM gfee = wtg.GetPFee();
                                        long feeF = gfee.Permit_Fee;
                                        WeightTicketAxel wffee = wta.GetTotalSurcharge(PermitWeightNo);
                                        decimal feeS = wffee.Axel_GVM_Surcharge;
                                        // Example: a permit fee of 400, a surcharge total of 10
                                        // and a rate of 5 give feeS 50 and TT 450, shown as 450.00
                                        // USD.
                                        feeS = feeS * surRateFigure;
                                        decimal TT = feeF + feeS;

                                        lblPFee.Text = string.Format("{0:n0}", feeF);
                                        lblSF.Text = string.Format("{0:n2}", feeS);
                                        lblTF.Text = string.Format("{0:n2}", TT) + " USD";
                                        #endregion


                                    }
                                }
                            }
                        }
                    }

                    #endregion

                }
            }

        }
        #region METHODS

        /// <summary>
        /// Adds one pair of read-only escort boxes for each vehicle the escort category asks for,
        /// and sets flagE to false when there is at least one. It reads lblWidth and pID, so it
        /// must run after both are set.
        /// </summary>
        public void ERegistration()
        {
            // lblWidth must hold numeric text at this point, or decimal.Parse throws.
            decimal l1 = decimal.Parse(lblWidth.Text);
            CategoryDetails cd = new CategoryDetails();
            NewPermit np = viewPermit.GePDetails(pID);
            // A category that is not found leaves EV at 0, so no boxes are added and flagE stays
            // true.
            CategoryDetails cdf = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
            int EV = 0;
            if (cdf != null)
            {
                EV = (int)cdf.No_Of_Escor_Veh;
            }

            if (EV > 0)
            {
                flagE = false;
                int count = EV;
                // Numbering runs from 1 to EV, matching the k counter that Page_Load uses to fill
                // ddlEType and txtEVR.
                for (int i = 1; i < count + 1; i++)
                {
                    TextBox tx = new TextBox();

                    TextBox tx1 = new TextBox();


                    tx.CssClass = "form-control";
                    tx1.CssClass = "form-control";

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
                    tx1.ID = "ddlEType" + i;
                    tx1.Enabled = false;

                    lb1.Text = "Escort Vehicle Type";
                    // The first pair is labelled for the vehicle, and every later pair for a
                    // trailer.
                    if (i > 1)
                    {
                        lb2.Text = "Trailer Registration";
                    }
                    else
                    {
                        lb2.Text = "Vehicle Registration";
                    }


                    tx.ID = "txtEVR" + i;
                    tx.Enabled = false;
                    tx.Width = Unit.Pixel(190);




                    div1.Controls.Add(lb1);
                    div1.Controls.Add(tx1);
                    div2.Controls.Add(lb2);
                    div2.Controls.Add(tx);

                    // Each pair of divs goes into phEscort in order, so the page shows type and
                    // registration side by side for each vehicle.
                    phEscort.Controls.Add(div1);
                    phEscort.Controls.Add(div2);


                }
            }
        }
        #endregion
        /// <summary>
        /// Moves the status grid to the requested page and rebinds it from the data layer. Without
        /// the rebind, the grid would still show the old page.
        /// </summary>
        protected void gvRegStatus_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvRegStatus.PageIndex = e.NewPageIndex;
            TRA_Reg_Sta TraReg = new TRA_Reg_Sta();
            NewPermit np = viewPermit.GePDetails(pID);
            if (np != null)
            {
                gvRegStatus.DataSource = TraReg.GetTRAStaList(np.Permit_Application_No);
                gvRegStatus.DataBind();
            }
        }

        #region Schedule scheduled loads
        /// <summary>
        /// Runs for each bound row of the axle grid. It reformats columns 1 to 5 and replaces
        /// column 5 with column 4 multiplied by a surcharge rate.
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The rate defaults to 1 and stays 1 only if the application cannot be loaded. In
                // that case column 5 keeps its bound value.
                long PermitFee = 1;
                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];

                // Cells 1 to 5 must hold plain numeric text when the row is bound, or the parse
                // throws.
                int j = int.Parse((cell1.Text));
                int k = int.Parse((cell2.Text));
                int l = int.Parse((cell3.Text));
                decimal m = decimal.Parse((cell4.Text));
                decimal n = decimal.Parse((cell5.Text));
                // The application is reloaded for every row, so a grid with many rows makes one
                // lookup per row.
                NewPermit sp1 = viewPermit.GePDetails(pID);
                if (sp1 != null)
                {
                    WeightTicketAxel wt = wta.GetSurchargeRate();
                    PermitFee = wt.Surcharge_Rate;

                    // For these statuses the application's own surcharge record replaces the
                    // current rate when it exists. If GetDFHS finds nothing, n keeps the bound
                    // value.
                    if (sp1.Status == "Fee Paid" || sp1.Status == "Issued Permit" || sp1.Status == "Approved for Payment")
                    {
                        WeightTicketGVM w1 = wtg.GetDFHS(sp1.Permit_Application_No);
                        if (w1 != null)
                        {
                            Surcharge feeSurcharge = sch.EditSurcharge(w1.PSurcharge);
                            if (feeSurcharge != null)
                            {
                                PermitFee = feeSurcharge.S_Surcharge;
                            }
                            // Example: a column 4 value of 2.5 and a rate of 4 give n = 10, shown
                            // as 10.00.
                            n = m * PermitFee;
                        }
                    }
                    else
                    {
                        n = m * PermitFee;
                    }


                }

                // Integer columns are shown with group separators and no decimals, and money
                // columns with two decimals.
                cell1.Text = String.Format("{0:n0}", j);
                cell2.Text = String.Format("{0:n0}", k);
                cell3.Text = String.Format("{0:n0}", l);
                cell4.Text = String.Format("{0:n2}", m);
                cell5.Text = String.Format("{0:n2}", n);


            }
        }
        #endregion

        /// <summary>
        /// Does the same work as schRowDataBound for each row of the GVM grid: column 5 becomes
        /// column 4 multiplied by the application's surcharge or the current rate.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long PermitFee = 1;
                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];

                int j = int.Parse((cell1.Text));
                int k = int.Parse((cell2.Text));
                int l = int.Parse((cell3.Text));
                decimal m = decimal.Parse((cell4.Text));
                decimal n = decimal.Parse((cell5.Text));
                // As in schRowDataBound, the application is reloaded for each row.
                NewPermit sp1 = viewPermit.GePDetails(pID);
                if (sp1 != null)
                {
                    WeightTicketAxel wt = wta.GetSurchargeRate();
                    PermitFee = wt.Surcharge_Rate;

                    if (sp1.Status == "Fee Paid" || sp1.Status == "Issued Permit" || sp1.Status == "Approved for Payment")
                    {
                        WeightTicketGVM w1 = wtg.GetDFHS(sp1.Permit_Application_No);
                        if (w1 != null)
                        {
                            Surcharge feeSurcharge = sch.EditSurcharge(w1.PSurcharge);
                            if (feeSurcharge != null)
                            {
                                PermitFee = feeSurcharge.S_Surcharge;
                            }
                            n = m * PermitFee;
                        }
                    }
                    else
                    {
                        n = m * PermitFee;
                    }


                }

                cell1.Text = String.Format("{0:n0}", j);
                cell2.Text = String.Format("{0:n0}", k);
                cell3.Text = String.Format("{0:n0}", l);
                cell4.Text = String.Format("{0:n2}", m);
                cell5.Text = String.Format("{0:n2}", n);


            }
        }
        #region PREVIOUS COMMENTS

        /// <summary>
        /// Moves the comments grid to the requested page and rebinds it from the data layer.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments addc = new AddComments();
            gvComments.DataSource = addc.CheckComments(pID);
            gvComments.DataBind();
            // The escort boxes are built only on the first request and are not rebuilt by
            // Page_Load on postbacks, so paging the comments adds them again here.
            ERegistration();
        }
        #endregion
        #region TEXTBOXES FUNCTION

        /// <summary>
        /// Builds two table rows for each axle. The first holds four read-only boxes (txtAxle,
        /// txtSpace, txtActual, lblWeight) with 0-based indexes, and the second is an empty spacer
        /// row.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails axc = new AxelDetails();
            long noaxel;
            long vehicleTypeNoti = long.Parse(lblCtype.Text);
            // The axle count comes from the vehicle type in lblCtype and the trimmed axle
            // configuration in lblAC. If nothing is found, no controls are added.
            AxelDetails rt = axc.AxelCount(vehicleTypeNoti, lblAC.Text.Trim());
            if (rt != null)
            {
                noaxel = rt.No_Axels;

                for (int i = 0; i < noaxel; i++)
                {

                    TableRow tr1 = new TableRow();
                    TableRow tr2 = new TableRow();

                    TableCell td1 = new TableCell();
                    TableCell td2 = new TableCell();

                    TableCell td3 = new TableCell();
                    TableCell td4 = new TableCell();
                    TableCell td5 = new TableCell();
                    TableCell td6 = new TableCell();
                    TableCell td7 = new TableCell();
                    TableCell td8 = new TableCell();


                    td1.Width = Unit.Percentage(25);
                    td2.Width = Unit.Percentage(25);
                    td3.Width = Unit.Percentage(25);
                    td4.Width = Unit.Percentage(25);

                    td5.Width = Unit.Percentage(25);
                    td6.Width = Unit.Percentage(25);
                    td7.Width = Unit.Percentage(25);
                    td8.Width = Unit.Percentage(25);


                    TextBox tb1 = new TextBox();
                    TextBox tb2 = new TextBox();
                    TextBox tb3 = new TextBox();
                    TextBox tb4 = new TextBox();

                    // All four boxes are disabled, so the axle values can be read but not edited.
                    tb1.Enabled = false;
                    tb2.Enabled = false;
                    tb3.Enabled = false;
                    tb4.Enabled = false;





                    tb1.ID = "txtAxle" + i;
                    tb1.MaxLength = 5;
                    tb1.Enabled = false;

                    tb2.ID = "txtSpace" + i;
                    tb2.MaxLength = 5;

                    tb3.ID = "txtActual" + i;
                    tb3.MaxLength = 5;
                    tb3.Enabled = false;

                    tb1.CssClass = "form-control";
                    tb2.CssClass = "form-control";
                    tb3.CssClass = "form-control";
                    tb4.CssClass = "form-control";

                    tb4.ID = "lblWeight" + i;
                    tb4.MaxLength = 5;

                    tb1.EnableViewState = true;
                    td1.Controls.Add(tb1);
                    td2.Controls.Add(tb2);
                    td3.Controls.Add(tb3);
                    td4.Controls.Add(tb4);

                    tr1.Controls.Add(td1);
                    tr1.Controls.Add(td2);
                    tr1.Controls.Add(td3);
                    tr1.Controls.Add(td4);

                    tr2.Controls.Add(td5);
                    tr2.Controls.Add(td6);
                    tr2.Controls.Add(td7);
                    tr2.Controls.Add(td8);

                    td5.Height = Unit.Pixel(10);
                    // Both rows go into phPermit1. The first row carries the boxes and the second
                    // only adds spacing.
                    phPermit1.Controls.Add(tr1);
                    phPermit1.Controls.Add(tr2);


                }
            }
        }
        /// <summary>
        /// Another axle layout that puts one disabled weight box with a Kg label for each axle into
        /// phPermit. It is the only method that sets whis to false, which lets Page_Load reformat
        /// the weights.
        /// </summary>
        public void dynamicTextboxes12()
        {
            AxelDetails axc = new AxelDetails();
            long noaxel;
            long vehicleTypeNoti = int.Parse(lblCtype.Text);
            AxelDetails rt = axc.AxelCount(vehicleTypeNoti, lblAC.Text.Trim());
            if (rt != null)
            {
                whis = false;
                noaxel = rt.No_Axels;

                for (int i = 0; i < noaxel; i++)
                {

                    TextBox tb1 = new TextBox();

                    Label l1 = new Label();


                    tb1.Width = Unit.Pixel(60);
                    tb1.ID = "lblWeight" + i;

                    l1.ID = "lblWt" + i;
                    tb1.Enabled = false;

                    l1.Text = "&nbsp;Kg";
                    phPermit.Controls.Add(tb1);
                    phPermit.Controls.Add(l1);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));


                }
            }
        }

        /// <summary>
        /// Builds one pair of inputs for each registration that the vehicle type in lblCtype calls
        /// for. Each pair is a registration number box with a required validator and a certificate
        /// box, numbered from 1.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle dr = new P_Vehicle();
            P_Vehicle drr = dr.RegCount(int.Parse(lblCtype.Text));
            if (drr != null)
            {
                int count = drr.NO_Registrations;
                for (int i = 1; i < count + 1; i++)
                {
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1" + i;
                    div2.ID = "div2" + i;
                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    Label lb3 = new Label();
                    TextBox tx1 = new TextBox();
                    TextBox tx2 = new TextBox();
                    RequiredFieldValidator rfv = new RequiredFieldValidator();



                    div1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    div2.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";

                    lb1.ID = "lb1" + i;
                    lb2.ID = "lb2" + i;
                    lb3.ID = "lb3" + i;
                    lb1.CssClass = "col-auto ps-0";
                    lb2.CssClass = "col-auto ps-0";
                    lb3.CssClass = "red";
                    // The first pair is labelled for the vehicle, and later pairs for trailers.
                    if (i > 1)
                    {
                        lb1.Text = "Trailer Registration No. <span class=red>*</span>";
                    }
                    else
                    {
                        lb1.Text = "Vehicle Registration No. <span class=red>*</span>";

                    }
                    lb2.Text = "Certificate No. ";

                    // lblVR and txtCR with 1-based numbers are the IDs Page_Load looks up to fill
                    // in the stored registration and certificate numbers.
                    tx1.ID = "lblVR" + i;
                    tx1.CssClass = "form-control";
                    tx2.ID = "txtCR" + i;
                    tx2.CssClass = "form-control";

                    rfv.ErrorMessage = "Please enter registration number";
                    rfv.CssClass = "red";
                    // The validator finds its target by ID string, so the ID must be set on tx1
                    // before this line.
                    rfv.ControlToValidate = tx1.ID;
                    rfv.ID = "rfvVR" + i;
                    rfv.Display = ValidatorDisplay.Dynamic;

                    div1.Controls.Add(lb1);
                    div1.Controls.Add(tx1);
                    div1.Controls.Add(rfv);

                    div2.Controls.Add(lb2);
                    div2.Controls.Add(tx2);
                    phAxel.Controls.Add(div1);
                    phAxel.Controls.Add(div2);
                }
            }
        }
        /// <summary>
        /// Another registration layout that adds only a disabled lblVR box and a spacer row for
        /// each registration, as table rows in phAxel.
        /// </summary>
        public void dynamicRegistration5()
        {
            P_Vehicle dr = new P_Vehicle();
            P_Vehicle drr = dr.RegCount(int.Parse(lblCtype.Text));
            if (drr != null)
            {
                int count = drr.NO_Registrations;
                for (int i = 1; i < count + 1; i++)
                {



                    TableRow tr1 = new TableRow();
                    TableRow tr2 = new TableRow();
                    TableRow pad1 = new TableRow();
                    TableRow pad2 = new TableRow();

                    TextBox tx1 = new TextBox();

                    RequiredFieldValidator rfv = new RequiredFieldValidator();
                    RegularExpressionValidator regx = new RegularExpressionValidator();
                    CustomValidator cm = new CustomValidator();

                    TableCell tb1 = new TableCell();
                    TableCell tb2 = new TableCell();
                    TableCell tb3 = new TableCell();
                    TableCell tb4 = new TableCell();
                    TableCell tb5 = new TableCell();
                    TableCell tb6 = new TableCell();
                    TableCell tb7 = new TableCell();
                    TableCell tb8 = new TableCell();
                    TableCell tb9 = new TableCell();



                    tb1.Width = Unit.Percentage(50);

                    tb1.Text = "Vehicle Registration " + i;

                    tb2.Width = Unit.Percentage(50);

                    tb2.Controls.Add(tx1);

                    tx1.ID = "lblVR" + i;
                    tx1.Enabled = false;
                    tx1.Width = Unit.Pixel(150);




                    tr1.Controls.Add(tb1);
                    tr1.Controls.Add(tb2);





                    tb4.Width = Unit.Percentage(50);
                    tb4.Height = Unit.Pixel(10);
                    tb5.Width = Unit.Percentage(50);


                    tr2.Controls.Add(tb4);
                    tr2.Controls.Add(tb5);




                    phAxel.Controls.Add(tr1);
                    phAxel.Controls.Add(tr2);



                }
            }
        }

        /// <summary>
        /// Builds one hidden row in phHorse for each registration the vehicle type calls for. Each
        /// row holds a card link, lnkHorse1, lnkHorse2 and so on; Page_Load shows a row and sets
        /// its link text for each stored horse record.
        /// </summary>
        public void dynamicHorseAttachments()
        {

            new Language_Permit();
            P_Vehicle dr = new P_Vehicle();
            P_Vehicle drr = dr.RegCount(int.Parse(lblCtype.Text));
            if (drr != null)
            {
                int count = drr.NO_Registrations;
                for (int i = 1; i < count + 1; i++)
                {

                    TableRow p1 = new TableRow();
                    TableRow tr2 = new TableRow();
                    TableRow tr3 = new TableRow();
                    TableRow pad2 = new TableRow();

                    FileUpload tx2 = new FileUpload();
                    LinkButton lnk = new LinkButton();
                    TextBox tx1 = new TextBox();

                    RequiredFieldValidator rfv = new RequiredFieldValidator();
                    RegularExpressionValidator regx = new RegularExpressionValidator();
                    CustomValidator cm = new CustomValidator();

                    TableCell tb1 = new TableCell();
                    TableCell tb2 = new TableCell();
                    TableCell tb3 = new TableCell();
                    TableCell tb4 = new TableCell();
                    TableCell tb5 = new TableCell();
                    TableCell tb6 = new TableCell();
                    TableCell tb7 = new TableCell();
                    TableCell tb8 = new TableCell();
                    TableCell tb9 = new TableCell();


                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                    div1.ID = "div1H" + i;
                    div2.ID = "div2H" + i;
                    Label lb1 = new Label();
                    lb1.CssClass = "col-auto ps-0 sm_label-165px";
                    div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-12";
                    div2.Attributes["class"] = "form-group col-sm-12 col-md-12 col-xl-12 px-0";

                    lb1.ID = "lb1H" + i;
                    // The first card is labelled as the horse card, and every later one as a
                    // trailer card.
                    if (i == 1)
                    {
                        lb1.Text = "Horse registration card";
                    }
                    else
                    {
                        lb1.Text = "Trailer registration card";

                    }
                    tb8.Width = Unit.Percentage(60);


                    lnk.ID = "lnkHorse" + i;
                    // Sets the form's target to a new window before the postback, so the sent file
                    // opens there.
                    lnk.OnClientClick = "window.document.forms[0].target='_blank'";

                    // The handler is attached each time the link is rebuilt. The rebuild in
                    // Page_Load happens before postback events are raised, so the click reaches
                    // lnkHorse_Click.
                    lnk.Click += new EventHandler(lnkHorse_Click);
                    // Skips page validation, so the required validators added by
                    // dynamicRegistration do not block the download.
                    lnk.CausesValidation = false;
                    lnk.Text = "";

                    // The row stays hidden until Page_Load finds a horse record for this number.
                    p1.ID = "trlnkHorse" + i;
                    p1.Visible = false;

                    tb7.Width = Unit.Percentage(40);
                    tb7.Height = Unit.Pixel(10);
                    tb8.Width = Unit.Percentage(60);


                    tr2.Controls.Add(tb7);
                    tr2.Controls.Add(tb8);

                    div2.Controls.Add(lnk);
                    div1.Controls.Add(lb1);
                    div1.Controls.Add(div2);
                    tb9.Controls.Add(div1);
                    p1.Controls.Add(tb9);





                    phHorse.Controls.Add(p1);
                    phHorse.Controls.Add(tr2);
                }
            }
        }


        /// <summary>
        /// Sends the horse or trailer card file for the clicked link. It walks the stored horse
        /// records in the same order Page_Load used to number the links, and matches the sender's
        /// ID against lnkHorse1, lnkHorse2 and so on.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            HorseRegistration hor = new HorseRegistration();
            NewPermit gatepamit = np.GePDetails(pID);

            int sn = 0;
            try
            {
                // Text in lblCtype that does not parse falls back to type 0 for the record lookup.
                sn = int.Parse(lblCtype.Text);
            }
            catch
            {
                sn = 0;
            }
            LinkButton lnk = (LinkButton)sender;
            List<HorseRegistration> hr = hor.GetHorseReg(sn, gatepamit.Permit_Application_No);
            int l = 1;
            if (hr != null)
            {
                foreach (HorseRegistration a in hr)
                {
                    if (lnk.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + l)).ID)
                    {
                        // Card files are read from the Horse subfolder. The link text, set from
                        // the stored file name, is the file to send.
                        string filePath = f_Path + "/Horse/";
                        Response.Clear();
                        // With a stored content type, the file is read into memory and sent inline
                        // with that type. Without one, it is sent as a generic binary download
                        // named after the link text.
                        if (a.Horse_CT != null)
                        {
                            Response.ContentType = a.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + l)).Text);
                            byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, ((LinkButton)phHorse.FindControl("lnkHorse" + l)).Text));
                            Response.BinaryWrite(bts);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + l)).Text);
                            Response.TransmitFile(AttachmentPath(filePath, ((LinkButton)phHorse.FindControl("lnkHorse" + l)).Text));
                        }
                        // Ends the response after the file, so no page markup is added to it.
                        Response.End();
                    }
                    l++;
                }
            }
        }

        /// <summary>
        /// Joins the folder and file name and returns the joined path only if its full path stays
        /// inside the folder. Otherwise it throws FileNotFoundException. Example: with the folder
        /// ending in Hire/, the name ../Police/a.pdf resolves outside Hire and throws, while a.pdf
        /// is returned as the folder followed by a.pdf.
        /// </summary>
        private static string AttachmentPath(string folder, string fileName)
        {
            string path = folder + fileName;
            string root = Path.GetFullPath(folder);
            // The trailing separator makes the prefix test compare whole folder names. Without it,
            // a folder named Hire would also match a sibling such as HireOld.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new FileNotFoundException("File not found.", fileName);
            }
            return path;
        }

        /// <summary>
        /// Sends the hire file named by the lnkHire text from the Hire subfolder. If the
        /// application is not found, nothing is written and the page renders as usual.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Hire/";
                Response.Clear();

                // A stored content type means the file is shown inline; without one it is sent as
                // a binary attachment. All the download handlers below follow this same pattern.
                if (gatepamit.Hire_CT != null)
                {
                    Response.ContentType = gatepamit.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkHire.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkHire.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Sends the weight-ticket file named by the lnkTan text from the Weight subfolder,
        /// choosing inline or attachment by the stored Weight_CT.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Weight/";
                Response.Clear();
                if (gatepamit.Weight_CT != null)
                {
                    Response.ContentType = gatepamit.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkTan.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkTan.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Sends the police letter named by the lnkPolice text from the Police subfolder, choosing
        /// inline or attachment by Police_CT.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Police/";
                Response.Clear();

                if (gatepamit.Police_CT != null)
                {
                    Response.ContentType = gatepamit.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkPolice.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkPolice.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Sends the file named by the lnkTanesco text from the Tanesco subfolder, choosing inline
        /// or attachment by Tanesco_CT.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Tanesco/";
                Response.Clear();
                if (gatepamit.Tanesco_CT != null)
                {
                    Response.ContentType = gatepamit.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkTanesco.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkTanesco.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Sends the route survey file named by the lnkRoute text from the Survey subfolder,
        /// choosing inline or attachment by Survey_CT.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Survey/";
                Response.Clear();
                if (gatepamit.Survey_CT != null)
                {
                    Response.ContentType = gatepamit.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkRoute.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkRoute.Text));
                }

                Response.End();
            }
        }

        /// <summary>
        /// Sends the mass file named by the lnkEMass text from the Mass subfolder, choosing inline
        /// or attachment by Mas_CT.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Mass/";
                Response.Clear();
                if (gatepamit.Mas_CT != null)
                {
                    Response.ContentType = gatepamit.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkEMass.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkEMass.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Sends the advertisement file named by the lnkAdvg text from the Advg subfolder, choosing
        /// inline or attachment by Advg_CT.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Advg/";
                Response.Clear();
                if (gatepamit.Advg_CT != null)
                {
                    Response.ContentType = gatepamit.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkAdvg.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkAdvg.Text));
                }
                Response.End();
            }
        }

        /// <summary>
        /// Sends the cargo drawings file named by the lnkImages text from the Drawings subfolder,
        /// choosing inline or attachment by Drawings_CT.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit gatepamit = np.GePDetails(pID);

            if (gatepamit != null)
            {
                string filePath = f_Path + "/Drawings/";
                Response.Clear();
                if (gatepamit.Drawings_CT != null)
                {
                    Response.ContentType = gatepamit.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    byte[] bts = System.IO.File.ReadAllBytes(AttachmentPath(filePath, lnkImages.Text));
                    Response.BinaryWrite(bts);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(AttachmentPath(filePath, lnkImages.Text));
                }

                Response.End();
            }
        }



        /// <summary>
        /// Moves the schedules grid to the requested page and rebinds it with the unfiltered
        /// schedule list, matching the first bind in Page_Load.
        /// </summary>
        protected void gvSch_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvSch.PageIndex = e.NewPageIndex;
            Schedule sc = new Schedule();
            gvSch.DataSource = sc.GetSchedules();
            gvSch.DataBind();
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The clicked link's naming container is its grid row. The row's lblSNo label supplies
            // the schedule number for the edit page.
            GridViewRow gr = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label sid = (Label)gr.FindControl("lblSNo");


            // Passes both the schedule number and the application key through GetEncryptedData
            // before they go into the query string.
            Response.Redirect("UpdateSchedule.aspx?sid=" + Utility.GetEncryptedData(sid.Text) + "&pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        protected void lnkViewemp_Click(object sender, EventArgs e)
        {
            GridViewRow gr = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label sid = (Label)gr.FindControl("lblSNo");


            // Same as lnkView_Click, but opens the edit page for the staff schedule grid.
            Response.Redirect("UpdateScheduleEmp.aspx?sid=" + Utility.GetEncryptedData(sid.Text) + "&pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            Response.Redirect("PermitSchedule.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// Shows the date in column 2 of each staff schedule row as a short date. The cell text
        /// must be convertible to a DateTime, or the conversion throws.
        /// </summary>
        protected void SchempRowDataBound(Object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {



                TableCell cell1 = e.Row.Cells[2];
                cell1.Text = System.Convert.ToDateTime(cell1.Text).ToShortDateString();


            }
        }
        /// <summary>
        /// Rebinds the staff schedule grid for the requested page with the same application-number
        /// filter used on the first request. If the application is not found, the filter is left
        /// unset.
        /// </summary>
        protected void gvSchemp_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvSchemp.PageIndex = e.NewPageIndex;
            Schedule_Emp sc = new Schedule_Emp();
            NewPermit np = viewPermit.GePDetails(pID);
            if (np != null)
            {
                sc.Application_No = np.Permit_Application_No;
            }
            gvSchemp.DataSource = sc.GetSchedules();
            gvSchemp.DataBind();
        }
        #endregion

        #region CONTROLLER OBJECTS
        /// <summary>
        /// Typed access to the master page, so members such as lbl_User can be set without casting
        /// at each use.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        #endregion

    }
}
