/*
 * Shows one archived transport permit application, read-only, to a signed-in employee and streams
 * its stored attachment files. Page_Load decodes the pID query value into the pID field on every
 * request. On the first request only, it loads the permit record and fills the navigation links,
 * dimension boxes, owner and hauler details, attachment rows and fee totals from it. The axle,
 * registration, horse-card and escort rows are built in code, so Page_Load rebuilds the first
 * three on each postback before click events fire, and the comment pager rebuilds the escort rows.
 * The click and row-bound handlers read pID from the field and reload the permit themselves, while
 * flagE and flagAC carry escort and attachment findings from helper code back to Page_Load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Configuration;
using BusinessLayer.BusinessEntities.Admin;
using Newtonsoft.Json;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewArchPermit : System.Web.UI.Page
    {
        /// <summary>
        /// Decoded application id, set from the query string in every Page_Load. Page_Load runs
        /// before any click handler, so the handlers can pass it straight to GePDetails and the
        /// other lookups.
        /// </summary>
        public long pID;
        /// <summary>
        /// Starts true on each request. ERegistration clears it when the category calls for one or
        /// more escort vehicles, and Page_Load then shows fsEscort.
        /// </summary>
        public bool flagE = true;
        /// <summary>
        /// Starts true. Page_Load clears it when at least one listed attachment file name or horse
        /// registration card is stored, and that is what makes fsAttach visible.
        /// </summary>
        public bool flagAC = true;
        public bool whis = true;
        #region Permit_Declarations
        /// <summary>
        /// Entity objects used as lookup services by several methods. A fresh page object is built
        /// for each request, so none of these carry anything between requests.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.Registration rg = new BusinessLayer.BusinessEntities.Transporter.Registration();
        BusinessLayer.BusinessEntities.Admin.MassWeight mw = new BusinessLayer.BusinessEntities.Admin.MassWeight();
        BusinessLayer.BusinessEntities.Admin.TInfo ti = new BusinessLayer.BusinessEntities.Admin.TInfo();
        BusinessLayer.BusinessEntities.Admin.Load ld = new BusinessLayer.BusinessEntities.Admin.Load();
        BusinessLayer.BusinessEntities.Admin.LoadC ldc = new BusinessLayer.BusinessEntities.Admin.LoadC();
        BusinessLayer.BusinessEntities.Admin.V_Types vt = new BusinessLayer.BusinessEntities.Admin.V_Types();
        BusinessLayer.BusinessEntities.Admin.Surcharge sch = new BusinessLayer.BusinessEntities.Admin.Surcharge();
        BusinessLayer.BusinessEntities.Transporter.NewPermit viewPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wta = new BusinessLayer.BusinessEntities.Admin.WeightTicketAxel();
        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wtg = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
        #endregion

        /// <summary>
        /// Root folder for uploaded files, read from the FilePath app setting when the page object
        /// is constructed. Each download handler appends its own subfolder and then the file name.
        /// If the key is absent, ToString throws before Page_Load runs.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();


        /// <summary>
        /// Order matters here. The session check and pID decoding come first because every later
        /// step and every click handler depends on pID. The dynamic rows are rebuilt before the
        /// !IsPostBack block because the events raised after Page_Load look them up by ID.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // No Designation value in session means no employee is signed in. Redirect ends the
            // response, so nothing below runs.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
          
            // Lets long comment text break anywhere inside the grid instead of widening the page.
            gvComments.Attributes.Add("style", "word-break:break-all; " + "word-wrap:break-word");
            try
            {
                // The value is decoded with DecodeFrom64 and parsed as an int. An absent value
                // goes to the dashboard, and a failure in either decoding or parsing lands in the
                // catch below.
                if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch
            {
                // A malformed pID, one that fails to decode or is not a number, sends the user to
                // the dashboard instead of loading a record.
                Response.Redirect("Dashboard.aspx");
            }

            // These link buttons send files by writing straight to Response, so they must cause
            // full postbacks. Registering them with the ScriptManager keeps the UpdatePanel from
            // turning their clicks into partial updates, which cannot carry a file.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(this.lnkTan);
            scriptManager.RegisterPostBackControl(this.lnkPolice);
            scriptManager.RegisterPostBackControl(this.lnkRoute);
            scriptManager.RegisterPostBackControl(this.lnkTanesco);
            scriptManager.RegisterPostBackControl(this.lnkAdvg);
            scriptManager.RegisterPostBackControl(this.lnkImages);
            scriptManager.RegisterPostBackControl(this.lnkEMass);
            scriptManager.RegisterPostBackControl(this.lnkEIND);
            scriptManager.RegisterPostBackControl(this.lnkTrans);
            scriptManager.RegisterPostBackControl(this.lnkHire);

            // Controls built in code are not kept between requests, so on postback the axle,
            // registration and horse-card rows are rebuilt here, before control events fire. This
            // keeps lnkHorse_Click wired and lets FindControl see the generated IDs. lblAC holds
            // the axle configuration from the first load; empty text means nothing was built then,
            // so nothing is rebuilt now.
            if (this.Page.IsPostBack && lblAC.Text.Length > 0)
            {
                dynamicTextboxes();
                dynamicRegistration();
                dynamicHorseAttachments();
            }

            // Everything that reads the database to fill the page runs only on the first request;
            // later postbacks rely on ViewState for these values. Any exception in the block is
            // caught at its end and its message written to the page, and the fields filled so far
            // stay as they are.
            if (!IsPostBack)
            {
                try
                {
                    AddComments ac = new AddComments();
                    NewPermit np = new NewPermit();
                    VehicleRegistration vr = new VehicleRegistration();
                    P_Vehicle pv = new P_Vehicle();
                    Vehicle v = new Vehicle();
                    EVRegistration er = new EVRegistration();
                    Cargo c = new Cargo();
                    PermitAmount pm = new PermitAmount();
                    BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    HorseRegistration hr = new HorseRegistration();
                    // Comment history for the application. gvComments_PageIndexChanging rebinds
                    // the same source when the user changes page.
                    gvComments.DataSource = ac.CheckComments(pID);
                    gvComments.DataBind();
                    // If EFullName is absent from session, ToString throws and the catch at the
                    // end of this block reports it.
                    Master.lbl_User = Session["EFullName"].ToString();
                    lbldesi.Text = Session["Designation"].ToString() + " - ";
                    // All of the page's fields come from this one permit record. A null result
                    // leaves the page without data.
                    NewPermit npv = viewPermit.GePDetails(pID);
                    if (npv != null)
                    {
                        // Escort vehicle registrations and per-axle weight ticket rows are keyed
                        // by the application number, not by pID. They are read here and used
                        // further down.
                        List<EVRegistration> ereg = er.GetEReg(npv.Permit_Application_No);
                        List<WeightTicketAxel> wtan = wta.CheckPDetails(npv.Permit_Application_No);
                        // Navigation links carry pID re-encoded with GetEncryptedData, so the
                        // target pages can decode it the same way this page does.
                        lbltpd.Text = "<a class='navigationbar' " + "href='TPDetails.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + "Transporter Details</a>" +
                            "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        lblview.Text = "<font color='black'>" + "&nbsp;&gt;&gt;&nbsp;" + "</font>" + "<a class='navigationbar' " + "href='ViewArchPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + "View Archive Application</a>";

                        // Which documents are linked depends on Status. For example, "Fee Paid"
                        // shows the receipt and invoice links and the fee section but no permit
                        // link, while "Issued Permit" shows all three.
                        if (npv.Status == "Issued Permit")
                        {
                            lblper.Text = "<a class='navigationbar' " + "href='PermitView.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + "View Permit</a>" +
                            "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        if (npv.Status == "Fee Paid" || npv.Status == "Issued Permit")
                        {
                            lblrec.Text = "<a class='navigationbar' " + "href='ViewReceipt.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + "View Receipt</a>" +
                            "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                        }
                        // The fee section is shown for the approval, payment, issue and
                        // expired-invoice statuses. For any other status it stays hidden, even
                        // though the fee labels further down may still be filled.
                        if (npv.Status == "Approved for Payment" || npv.Status == "Fee Paid" || npv.Status == "Issued Permit" || npv.Status == "Invoice Expired")
                        {
                            lblinv.Text = "</font>" + "<a class='navigationbar' " + "href='ViewInvoice.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>" + "View Invoice</a>" +
                            "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                            fsFee.Visible = true;
                        }
                        else 
                        {
                            fsFee.Visible = false;
                        }
                        // Cargo_Type holds a numeric type id. It is parsed as an int here, and the
                        // dynamic row builders parse it again from lblCtype on postback, so a
                        // non-numeric value makes the load throw.
                        lblCtype.Text = npv.Cargo_Type;
                        P_Vehicle vl = pv.GetVehicleName(int.Parse(lblCtype.Text));
                        // The transporter registration supplies the owner name and address block
                        // further down.
                        Registration r = rg.GetRegDetails(npv.Transporter_ID);
                        lblVN.Text = vl.Vehicle_Name;
                        // The displayed cargo name comes from the cargo lookup. If no row matches,
                        // lblCName stays empty and the towing check below does not match.
                        Cargo tc = c.EditCargo(npv.Cargo_Name);
                        if (tc != null)
                        {
                            lblCName.Text = tc.Cargo_Name.ToString();
                        }
                        lnkEMass.Text = npv.Mas_FileName;
                        // The mass document rows appear only when a file name was stored for it.
                        if (!string.IsNullOrEmpty(npv.Mas_FileName))
                        {
                            trMass.Visible = true;
                            trgMass.Visible = true;
                        }
                        lblDCargo.Text = npv.CargoLoad;
                        // lblLoad's text also decides whether the indivisible-load cells are shown
                        // further down.
                        lblLoad.Text = npv.LoadCat;

                        // When To_Transport is null, txtTo1 stays empty.
                        if (npv.To_Transport != null)
                        {
                            txtTo1.Text = Convert.ToDateTime(npv.To_Transport).ToString("dd/MM/yyyy");
                        }

                        // TInfo rows are read by position. Rows 0 to 3 fill the Length, Height,
                        // Width and Mass boxes with unladen, load and laden values, and rows 4, 5
                        // and 6 fill txtHang, txtHand and txtFront with their laden value.
                        List<TInfo> tnifo = ti.GetVehicleName(npv.Permit_Application_No);
                        if (tnifo != null)
                        {
                            // lblLength, lblHeight and lblWidth set in this block are replaced
                            // further down by the permit's Total_ values.
                            txtLength2.Text = tnifo[0].Unladen;
                            txtLength1.Text = tnifo[0].Load;
                            lblLength.Text = tnifo[0].Laden;
                            txtHeight2.Text = tnifo[1].Unladen;
                            txtHeight1.Text = tnifo[1].Load;
                            lblHeight.Text = tnifo[1].Laden;
                            txtWidth2.Text = tnifo[2].Unladen;
                            txtWidth1.Text = tnifo[2].Load;
                            lblWidth.Text = tnifo[2].Laden;
                            txtMass2.Text = tnifo[3].Unladen;
                            txtMass1.Text = tnifo[3].Load;
                            txtMass.Text = tnifo[3].Laden;
                            txtHang.Text = tnifo[4].Laden;
                            txtHand.Text = tnifo[5].Laden;
                            txtFront.Text = tnifo[6].Laden;
                            // Rows 7 and 8 are optional. An index past the end of the list lands
                            // in the empty catch, which leaves the remaining box blank while
                            // loading carries on.
                            try
                            {
                                txtORight.Text = tnifo[7].Laden;
                                txtOLeft.Text = tnifo[8].Laden;
                            }
                            catch
                            {
                            }

                        }

                        // A transporter with no company name is shown by its contact person
                        // instead.
                        if (!string.IsNullOrEmpty(r.Transporter_Name))
                        {
                            txtOApp.Text = r.Transporter_Name;
                        }
                        else
                        {
                            txtOApp.Text = r.Contact_Person;
                        }
                        txtOSt.Text = r.Address1;
                        txtOCity.Text = r.City;
                        txtOZip.Text = r.Pobox;
                        txtOCou.Text = r.Country;
                        txtOTel.Text = r.Mobile_Number;
                        txtOEmail.Text = r.Email_ID;

                        // OwnHire "2" marks a hired vehicle: the hauler's details are filled and
                        // their label and box pairs shown. Any other value shows "Own" and hides
                        // all sixteen hauler controls.
                        if (npv.OwnHire == "2")
                        {
                            lblVeh.Text = "Hire";
                            txtHApp.Text = npv.Hauler_Name;
                            txtHCity.Text = npv.Hauler_City;
                            txtHSt.Text = npv.Hauler_Street;
                            txtHCou.Text = npv.Hauler_Country;
                            txtHZip.Text = npv.Hauler_Zip;
                            txtHEmail.Text = npv.Hauler_Email;
                            txtHFax.Text = npv.Hauler_Fax;
                            txtHTel.Text = npv.Hauler_Telephone;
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
                        lblCtype.Text = npv.Cargo_Type;
                        lblCDetails.Text = npv.Cargo_Details;
                        lblapp.Text = npv.Permit_Application_No ;
                        lblAC.Text = npv.Axel_Configuration;
                        // Total weight is shown with thousands separators and no decimals, e.g.
                        // 45000 becomes "45,000" under an English culture.
                        lblWT.Text = string.Format("{0:n0}", npv.Total_Weight);
                        lblADate.Text = string.Format("{0:dd/MM/yyyy hh:mm:ss}", npv.Posted_Date);

                        // An unset Application_Date holds DateTime's default value, which prints
                        // as "1/1/0001" when the short date pattern is M/d/yyyy. In that case the
                        // date box is left blank.
                        if (npv.Application_Date.ToShortDateString() == "1/1/0001")
                        {
                            lblJDate.Text = "";
                        }
                        else
                        {
                            lblJDate.Text = npv.Application_Date.ToString("dd/MM/yyyy");
                        }
                        lblFrom.Text = npv.Route_From;
                        lblTo.Text = npv.Route_To;
                        lblVia.Text = npv.Route_Via;
                        // Overall dimensions come from the permit's totals and replace the TInfo
                        // laden values set earlier.
                        lblLength.Text = Convert.ToString(npv.Total_Length);
                        lblHeight.Text = Convert.ToString(npv.Total_Height);
                        lblWidth.Text = Convert.ToString(npv.Total_Width);
                        // The link buttons show the stored file names. Their click handlers read
                        // this Text back to locate the file on disk, so it must equal the stored
                        // name.
                        lnkHire.Text = npv.Hire_FileName;
                        lnkImages.Text = npv.Cargo_Drawings;
                        lnkTan.Text = npv.Weight_Ticket;
                        lnkPolice.Text = npv.Letter_Trafic_Police;
                        lblNOP.Text = npv.No_Polices.ToString();
                        lblNOV.Text = npv.No_Vehicles.ToString();
                        // lnkTanesco's text is the stored file name from Tanesco_Required. When it
                        // is empty, its rows are hidden further down.
                        lnkTanesco.Text = npv.Tanesco_Required;
                        lnkRoute.Text = npv.Survey_Route_Report;
                        lnkAdvg.Text = npv.Advertisement;
                        lnkTrans.Text = npv.Desig_FileName;
                        txtTP.Text = npv.Trailer_No;
                        lnkEIND.Text = npv.Indivi_FileName;
                        // The indivisible-load document cells show only when the load category
                        // reads "indivisible", in any letter case.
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
                        // Only towing cargo shows the lblCReg/txtCReg pair, which holds
                        // Torre_Regno.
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
                        txtCReg.Text = npv.Torre_Regno;
                        txtTP.Text = npv.Trailer_No;
                        
                        // fsTrans, which holds the lnkTrans download, is shown only when
                        // ValidateTransDoc returns true for this application.
                        if (np.ValidateTransDoc(pID))
                        {
                            fsTrans.Visible = true;
                        }
                        // On the first request the dynamic rows must exist before they can be
                        // filled, so they are built here. The postback rebuild near the top of
                        // Page_Load does not run on this request.
                        if (lblAC.Text.Length > 0)
                        {
                            dynamicTextboxes();
                            dynamicRegistration();
                            dynamicHorseAttachments();
                            try
                            {
                                // Weight ticket rows fill the axle boxes in list order from index
                                // 0, matching the 0-based IDs made by dynamicTextboxes. With three
                                // boxes and four rows, the fourth row finds no txtAxle3.
                                // FindControl returns null, and the resulting exception ends the
                                // loop in the empty catch, leaving the first three rows filled.
                                int pi = 0;
                                if (wtan != null)
                                {
                                    // phPermit is a PlaceHolder, which is not a naming container,
                                    // so its FindControl searches the enclosing naming container.
                                    // That is how it finds the boxes that dynamicTextboxes added
                                    // to phPermit1.
                                    foreach (WeightTicketAxel wti in wtan)
                                    {
                                        ((System.Web.UI.WebControls.TextBox)phPermit.FindControl("txtAxle" + pi)).Text = Convert.ToString(wti.Axel_No);
                                        ((System.Web.UI.WebControls.TextBox)phPermit.FindControl("txtActual" + pi)).Text = Convert.ToString(wti.Axel_Allowed_Weight);
                                        ((System.Web.UI.WebControls.TextBox)phPermit.FindControl("txtSpace" + pi)).Text = Convert.ToString(wti.Axle_Space);
                                        ((System.Web.UI.WebControls.TextBox)phPermit.FindControl("lblWeight" + pi)).Text = Convert.ToString(wti.Axel_Actual_Weight);
                                        pi++;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        ////Horse registration 
                        bool d=true;

                        // Horse and trailer registration cards are matched to lnkHorse1, lnkHorse2
                        // and so on by position, starting at 1, as dynamicHorseAttachments numbers
                        // them. Each stored card reveals its row and clears d, which records that
                        // at least one card exists.
                        List<HorseRegistration> HReg = hr.GetHorseReg(int.Parse(lblCtype.Text), npv.Permit_Application_No);
                        {
                            int h = 1;
                            if (HReg != null)
                            {
                                foreach (HorseRegistration hrv in HReg)
                                {
                                    ((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + h)).Text = hrv.Horse_FileName;
                                    ((System.Web.UI.WebControls.TableRow)phHorse.FindControl("trlnkHorse" + h)).Visible = true;
                                    // The link was created in code, so it is registered here for a
                                    // full postback, letting its download write to Response.
                                    ScriptManager sm = ScriptManager.GetCurrent(this.Page);
                                    sm.RegisterPostBackControl(((System.Web.UI.WebControls.LinkButton)phHorse.FindControl("lnkHorse" + h)));
                                    h++;
                                    d = false;
                                }

                            }

                            // Any stored drawing, weight ticket, police letter, route survey,
                            // advertisement, lnkTanesco file, hire file or horse card clears
                            // flagAC, and clearing it turns on the attachments section.
                            if ((!string.IsNullOrEmpty(npv.Cargo_Drawings) || !string.IsNullOrEmpty(npv.Weight_Ticket) || !string.IsNullOrEmpty(npv.Letter_Trafic_Police)
                                || !string.IsNullOrEmpty(npv.Survey_Route_Report) || !string.IsNullOrEmpty(npv.Advertisement) || !string.IsNullOrEmpty(npv.Tanesco_Required) || !string.IsNullOrEmpty(npv.Hire_FileName) || !d))
                            {
                                flagAC = false;
                            }
                        }
                        if (!flagAC)
                        {
                            fsAttach.Visible = true;
                        }
                        // The hire, drawing and weight rows show only when their file name is
                        // stored. The police, route and advertisement rows are decided later from
                        // the category details.
                        if (!string.IsNullOrEmpty(npv.Hire_FileName))
                        {
                            trHire.Visible = true;
                            trgHire.Visible = true;
                        }
                        if (!string.IsNullOrEmpty(npv.Cargo_Drawings))
                        {
                            trDraw.Visible = true;
                            trgDraw.Visible = true;
                        }
                        if (!string.IsNullOrEmpty(npv.Weight_Ticket))
                        {
                            trWeight.Visible = true;
                            trgWeight.Visible = true;
                        }
                        decimal validate2 = decimal.Parse(lblWidth.Text);
                        float validate3 = float.Parse(lblHeight.Text);

                        {
                            int i = 0;
                            if (wtan != null && !whis)
                            {
                                foreach (WeightTicketAxel wti1 in wtan)
                                {
                                    string inx = string.Format("{0:n0}", wti1.Axel_Actual_Weight);
                                    ((System.Web.UI.WebControls.TextBox)phPermit.FindControl("lblWeight" + i)).Text = inx;
                                    i++;
                                }
                            }
                        }
                        ////// Registration

                        List<VehicleRegistration> vReg = vr.GetVehicleReg(int.Parse(lblCtype.Text), npv.Permit_Application_No);
                        {
                            // Vehicle registrations fill lblVR1/txtCR1 onward, the 1-based IDs
                            // made by dynamicRegistration. The first entry is labelled as the
                            // vehicle and later ones as trailers.
                            int i = 1;
                            if (vReg != null)
                            {
                                foreach (VehicleRegistration vrv in vReg)
                                {
                                    ((System.Web.UI.WebControls.TextBox)phAxel.FindControl("lblVR" + i)).Text = vrv.Registration_No;
                                    ((System.Web.UI.WebControls.TextBox)phAxel.FindControl("txtCR" + i)).Text = vrv.Certificate_No;
                                    i++;
                                }
                            }

                            // ERegistration both builds the escort rows and clears flagE when
                            // escorts are required, so it must run before the flagE check.
                            ERegistration();
                            if (!flagE)
                            {
                                fsEscort.Visible = true;
                            }
                            CategoryDetails cd = new CategoryDetails();
                            Tanesco_Height th = new Tanesco_Height();
                            // The category row is chosen by the permit's escort vehicle count. It
                            // decides which supporting documents apply and whether the escort rows
                            // show.
                            CategoryDetails cd1 = cd.CheckCategoryDetailsByNo(npv.No_Of_Escor_Veh);
                            Tanesco_Height th1 = th.GetVHeight();
                            int mth = 0;
                            if (th1 != null)
                            {
                                mth = (int)th1.Height;
                            }
                            // lnkTanesco's rows follow whether a file name is stored, not the
                            // category.
                            if (!string.IsNullOrEmpty(npv.Tanesco_Required))
                            {
                                trTanesco.Visible = true;
                                trgTanesco.Visible = true;
                            }
                            else
                            {
                                trTanesco.Visible = false;
                                trgTanesco.Visible = false;
                            }

                            // Without a category row, the escort, police, route and advertisement
                            // rows keep the visibility the markup gives them.
                            if (cd1 != null)
                            {
                                int i1 = 1;
                                if (ereg != null)
                                {
                                    // Escort entries fill ddlEType1/txtEVR1 onward, which
                                    // ERegistration built as disabled text boxes. An entry whose
                                    // vehicle lookup returns null is skipped without advancing i1,
                                    // so later entries move up and no gap is left. Both lookups
                                    // resolve through the shared naming container, so it does not
                                    // matter which placeholder FindControl is called on.
                                    foreach (EVRegistration evr in ereg)
                                    {
                                        Vehicle evl = v.EditVehicle(evr.Vehicle_SNO);
                                        if (evl != null)
                                        {
                                            ((System.Web.UI.WebControls.TextBox)phEscort.FindControl("ddlEType" + i1)).Text = Convert.ToString(evl.Vehicle_Name);
                                            ((System.Web.UI.WebControls.TextBox)phAxel.FindControl("txtEVR" + i1)).Text = evr.Registration_No;
                                            i1++;
                                        }
                                    }
                                }

                                // Category flags are compared with the exact lowercase string
                                // "yes". Any other value hides the police letter row and the
                                // police and vehicle count rows.
                                if (cd1.Letter_Trafic_Police == "yes")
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

                                if (cd1.Survey_Route_Report == "yes")
                                {
                                    trRoute.Visible = true;
                                    trgRoute.Visible = true;
                                }
                                else
                                {
                                    trRoute.Visible = false;
                                    trgRoute.Visible = false;
                                }

                                if (cd1.Advertisement == "yes")
                                {
                                    trAdvg.Visible = true;
                                    trgAdvg.Visible = true;
                                }
                                else
                                {
                                    trAdvg.Visible = false;
                                    trgAdvg.Visible = false;
                                }
                                // phEscort shows only for a positive escort count, the same
                                // condition under which ERegistration builds its rows.
                                if (cd1.No_Of_Escor_Veh > 0)
                                {
                                    phEscort.Visible = true;
                                }
                                else
                                {
                                    phEscort.Visible = false;
                                }
                            }

                            //Surcharges,GVM and Permit Fee
                            String str1 = "";
                            decimal Tot;

                            // The application number is fetched again by pID for the fee grids.
                            // Each grid's RowDataBound handler reformats its rows as they are
                            // bound.
                            NewPermit np1 = np.GetAppNo(pID);
                            str1 = np1.Permit_Application_No;

                            gvSurcharge.DataSource = wta.GetAxels(str1);
                            gvSurcharge.DataBind();
                            gvGVM.DataSource = wtg.GetGVM(str1);
                            gvGVM.DataBind();
                            // Without a weight ticket header row for the application, the fee,
                            // surcharge and total labels are left empty.
                            WeightTicketGVM wtdf = wtg.GetWeightNo(str1);
                            if (npv.Status != "" || npv.Status != null)
                            {
                                // For statuses at or after payment approval, the fee and the
                                // surcharge multiplier come from the keys GetDFHS returns for this
                                // application; for other statuses the current fee and rate are
                                // used. Example: a fee of 200, a GVM surcharge total of 1.5 and a
                                // multiplier of 3 give a surcharge of 4.50 and "204.50 USD".
                                if (npv.Status == "Fee Paid" || npv.Status == "Issued Permit" || npv.Status == "Approved for Payment")
                                {
                                    if (wtdf != null)
                                    {
                                        long PFee1 = 0, S1 = 0;
                                        decimal GVSurcharge = 0;
                                        long id = wtdf.Weight_Ticket_SNo;
                                        WeightTicketGVM wgdf2 = wtg.GetDFHS(str1);
                                        // If no fee or surcharge row matches, PFee1 or S1 stays 0.
                                        // A zero multiplier is skipped, so the surcharge is then
                                        // the unscaled total.
                                        PermitAmount pm1 = pm.EditFee(wgdf2.PFee);
                                        if (pm1 != null)
                                        {
                                            PFee1 = pm1.Fee;
                                        }
                                        Surcharge s2 = sch.EditSurcharge(wgdf2.PSurcharge);
                                        if (s2 != null)
                                        {
                                            S1 = s2.S_Surcharge;
                                        }
                                        // The surcharge total is summed from the axle and GVM rows
                                        // of this weight ticket, which is found by
                                        // Weight_Ticket_SNo.
                                        WeightTicketAxel wgv1 = wta.GetTotalSurcharge(id);
                                        GVSurcharge = wgv1.Axel_GVM_Surcharge;
                                        if (S1 > 0)
                                        {
                                            GVSurcharge = GVSurcharge * S1;
                                        }
                                        Tot = PFee1 + GVSurcharge;
                                        // The fee is shown with no decimals, while the surcharge
                                        // and the total keep two.
                                        lblPFee.Text = string.Format("{0:n0}", PFee1);
                                        lblSF.Text = string.Format("{0:n2}", GVSurcharge);
                                        lblTF.Text = string.Format("{0:n2}", Tot) + " USD";
                                    }
                                }
                                else
                                {
                                    if (wtdf != null)
                                    {
                                        // In this branch the multiplier is applied without a
                                        // check, so a rate of 0 zeroes the surcharge. Example: a
                                        // fee of 150, a surcharge total of 2.25 and a rate of 2
                                        // give a surcharge of 4.50 and "154.50 USD".
                                        long S1 = 1;
                                        WeightTicketAxel wg = wta.GetSurchargeRate();
                                        S1 = wg.Surcharge_Rate;
                                        long id = wtdf.Weight_Ticket_SNo;
                                        WeightTicketGVM wgdf1 = wtg.GetPFee();
                                        long fee = wgdf1.Permit_Fee;
                                        WeightTicketAxel wgv = wta.GetTotalSurcharge(id);
                                        decimal Surcharge = wgv.Axel_GVM_Surcharge;
                                        Surcharge = Surcharge * S1;
                                        decimal Total = fee + Surcharge;
                                        lblPFee.Text = string.Format("{0:n0}", fee);
                                        lblSF.Text = string.Format("{0:n2}", Surcharge);
                                        lblTF.Text = string.Format("{0:n2}", Total) + " USD";
                                    }

                                }

                            }//Surcharges,  and Permit Fee Ends
                        }
                    }
                }
                catch (Exception rm)
                {
                    // Any failure during the first load, such as a non-numeric cargo type or a
                    // lookup that returns null, is reported by writing its message into the page.
                    // Fields filled before the failure stay filled.
                    Response.Write(rm.Message);
                }
            }

        }

        #region Vehicle Attachment
        /// <summary>
        /// The download handlers share one pattern. Each reloads the permit by pID and sends the
        /// file named by its link's text from the subfolder for that document. With a stored
        /// content type the file is sent inline so the browser can show it; without one it is sent
        /// as an octet-stream attachment.
        /// </summary>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Indivisible/";
                // Clearing first drops any buffered page output that would otherwise be mixed into
                // the file bytes.
                Response.Clear();
                if (npv.Indivi_CT != null)
                {
                    Response.ContentType = npv.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);
                    // ReadAllBytes holds the whole file in memory before sending it, whereas
                    // TransmitFile in the other branch streams the file from disk.
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkEIND.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEIND.Text);
                    Response.TransmitFile(fpath + lnkEIND.Text);
                }
                // End stops page processing, so no HTML follows the file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// Same pattern as lnkEIND_Click, reading from the Mass subfolder with Mas_CT as the
        /// content type.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Mass/";
                Response.Clear();
                if (npv.Mas_CT != null)
                {
                    Response.ContentType = npv.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkEMass.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(fpath + lnkEMass.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Unlike the other downloads, this one never uses a stored content type. The file is
        /// always sent as an octet-stream attachment from the Transporter subfolder.
        /// </summary>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Transporter/";
                Response.Clear();
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(fpath + lnkTrans.Text);
                Response.End();
            }
        }

        #endregion

        #region Surcharge,GVM and Permit Fee
        /// <summary>
        /// Reformats each data row of gvSurcharge and recomputes column 5 as column 4 times a
        /// multiplier. The multiplier starts at the current rate from GetSurchargeRate and, for
        /// statuses at or after payment approval, is replaced by the surcharge stored for this
        /// application. Example: column 4 holding "12.5" with a multiplier of 4 shows "50.00".
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows carry no numbers to parse.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long S = 1;
                TableCell id1Cell = e.Row.Cells[1];
                TableCell id2Cell = e.Row.Cells[2];
                TableCell id3Cell = e.Row.Cells[3];
                TableCell id4Cell = e.Row.Cells[4];
                TableCell id5Cell = e.Row.Cells[5];
                // Cells hold the raw bound values. A value that does not parse throws out of
                // DataBind, and Page_Load's catch reports it.
                int id1 = int.Parse(id1Cell.Text);
                int id2 = int.Parse(id2Cell.Text);
                int id3 = int.Parse(id3Cell.Text);
                decimal id4 = decimal.Parse(id4Cell.Text);
                decimal id5 = decimal.Parse(id5Cell.Text);
                // The permit is reloaded for each row because the handler has only pID to work
                // from.
                NewPermit npv = viewPermit.GePDetails(pID);
                if (npv != null)
                {
                    WeightTicketAxel wg = wta.GetSurchargeRate();
                    S = wg.Surcharge_Rate;
                    if (npv.Status != "" || npv.Status != null)
                    {
                        if (npv.Status == "Fee Paid" || npv.Status == "Issued Permit" || npv.Status == "Approved for Payment")
                        {
                            // When no stored fee row exists for these statuses, column 5 keeps its
                            // bound value instead of being recomputed.
                            WeightTicketGVM wgdf2 = wtg.GetDFHS(npv.Permit_Application_No);
                            if (wgdf2 != null)
                            {
                                Surcharge s2 = sch.EditSurcharge(wgdf2.PSurcharge);
                                if (s2 != null)
                                {
                                    S = s2.S_Surcharge;
                                }
                                id5 = id4 * (int)S;
                            }
                        }
                        else
                        {
                            id5 = id4 * (int)S;
                        }
                    }
                }
                // Columns 1 to 3 are shown as whole numbers with separators and columns 4 and 5
                // with two decimals, e.g. 12000 becomes "12,000".
                id1Cell.Text = string.Format("{0:n0}", id1);
                id2Cell.Text = string.Format("{0:n0}", id2);
                id3Cell.Text = string.Format("{0:n0}", id3);
                id4Cell.Text = string.Format("{0:n2}", id4);
                id5Cell.Text = string.Format("{0:n2}", id5);
            }
        }

        /// <summary>
        /// Same multiplier choice, recomputation of column 5 and formatting as schRowDataBound,
        /// applied to the rows of gvGVM.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long S = 1;
                TableCell id1Cell = e.Row.Cells[1];
                TableCell id2Cell = e.Row.Cells[2];
                TableCell id3Cell = e.Row.Cells[3];
                TableCell id4Cell = e.Row.Cells[4];
                TableCell id5Cell = e.Row.Cells[5];
                int id1 = int.Parse(id1Cell.Text);
                int id2 = int.Parse(id2Cell.Text);
                int id3 = int.Parse(id3Cell.Text);
                decimal id4 = decimal.Parse(id4Cell.Text);
                decimal id5 = decimal.Parse(id5Cell.Text);
                NewPermit npv = viewPermit.GePDetails(pID);
                if (npv != null)
                {
                    WeightTicketAxel wg = wta.GetSurchargeRate();
                    S = wg.Surcharge_Rate;
                    if (npv.Status != "" || npv.Status != null)
                    {
                        if (npv.Status == "Fee Paid" || npv.Status == "Issued Permit" || npv.Status == "Approved for Payment")
                        {
                            WeightTicketGVM wgdf2 = wtg.GetDFHS(npv.Permit_Application_No);
                            if (wgdf2 != null)
                            {
                                Surcharge s2 = sch.EditSurcharge(wgdf2.PSurcharge);
                                if (s2 != null)
                                {
                                    S = s2.S_Surcharge;
                                }
                                id5 = id4 * (int)S;
                            }
                        }
                        else
                        {
                            id5 = id4 * (int)S;
                        }
                    }
                }//S, GVM, Fee
                id1Cell.Text = string.Format("{0:n0}", id1);
                id2Cell.Text = string.Format("{0:n0}", id2);
                id3Cell.Text = string.Format("{0:n0}", id3);
                id4Cell.Text = string.Format("{0:n2}", id4);
                id5Cell.Text = string.Format("{0:n2}", id5);
            }
        }
        #endregion
        #region Proceed to Schedule 2
        /// <summary>
        /// Opens the schedules page for the same application, passing pID re-encoded the same way
        /// as the navigation links.
        /// </summary>
        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            Response.Redirect("VASchedules.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }

        #endregion
        #region Check and Modify Approved Permit
        /// <summary>
        /// Paging rebinds the comments from the database because the grid is not bound on
        /// postbacks. ERegistration is called because Page_Load does not rebuild the escort rows on
        /// postback, so they would otherwise be absent after paging.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments ac = new AddComments();
            gvComments.DataSource = ac.CheckComments(pID);
            gvComments.DataBind();
            ERegistration();
        }

        #endregion

        #region Dynamic Tables
        /// <summary>
        /// Builds one row of four disabled boxes per axle in phPermit1, named txtAxle, txtSpace,
        /// txtActual and lblWeight with a 0-based suffix, each followed by a spacer row. The count
        /// comes from AxelCount for the cargo type in lblCtype and the trimmed axle configuration
        /// in lblAC, so both must already hold first-load values. Example: a count of 3 gives
        /// txtAxle0 to txtAxle2 and six rows; the build must repeat identically on each postback.
        /// </summary>
        public void dynamicTextboxes()
        {
            long No_Axels;

            AxelDetails axl = new AxelDetails();
            long id = long.Parse(lblCtype.Text);
            // A null result adds no rows. lblCtype must parse as a long, or the parse above throws
            // before this call.
            AxelDetails ad1 = axl.AxelCount(id, lblAC.Text.Trim());
            {
                if (ad1 != null)
                {
                    No_Axels = ad1.No_Axels;
                    for (int i = 0; i < No_Axels; i++)
                    {
                        TableRow tr1 = new TableRow();
                        TableRow tr2 = new TableRow();
                        TableCell td1 = new TableCell();
                        TableCell td3 = new TableCell();
                        TableCell td5 = new TableCell();
                        TableCell td7 = new TableCell();

                        TableCell td16 = new TableCell();
                        TableCell td17 = new TableCell();
                        TableCell td18 = new TableCell();
                        TableCell td19 = new TableCell();
 
                        TextBox txt1 = new TextBox();
                        TextBox txt2 = new TextBox();
                        TextBox txt3 = new TextBox();
                        TextBox txts = new TextBox();

                        td1.Width = Unit.Percentage(25);
                        td3.Width = Unit.Percentage(25);
                        td5.Width = Unit.Percentage(25);
                        td7.Width = Unit.Percentage(25);

                        td16.Width = Unit.Percentage(25);
                        td17.Width = Unit.Percentage(25);
                        td18.Width = Unit.Percentage(25);
                        td19.Width = Unit.Percentage(25);

                        // All four boxes are read-only views of the weight ticket data.
                        txt1.Enabled = false;
                        txt2.Enabled = false;
                        txt3.Enabled = false;
                        txts.Enabled = false;

                        txt1.ID = "txtAxle" + i;
                        txt1.MaxLength = 5;
                        txt1.Enabled = false;
                        txt2.ID = "txtSpace" + i;
                        txt2.MaxLength = 5;
                        txt3.ID = "txtActual" + i;
                        txt3.MaxLength = 5;
                        txt3.Enabled = false;
                        txt1.CssClass = "form-control";
                        txt2.CssClass = "form-control";
                        txt3.CssClass = "form-control";
                        txts.CssClass = "form-control";
                        txts.ID = "lblWeight" + i;
                        txts.MaxLength = 5;
                        txt1.EnableViewState = true;
                        td1.Controls.Add(txt1);
                        td3.Controls.Add(txt2);
                        td5.Controls.Add(txt3);
                        td7.Controls.Add(txts);
                        
                        tr1.Controls.Add(td1);
                        tr1.Controls.Add(td3);
                        tr1.Controls.Add(td5);
                        tr1.Controls.Add(td7);

                        tr2.Controls.Add(td16);
                        tr2.Controls.Add(td17);
                        tr2.Controls.Add(td18);
                        tr2.Controls.Add(td19);

                        // Only the first spacer cell gets a height, which gives the spacer row its
                        // 10-pixel gap.
                        td16.Height = Unit.Pixel(10);
                        phPermit1.Controls.Add(tr1);
                        phPermit1.Controls.Add(tr2);

                    }
                }
            }
        }

        /// <summary>
        /// Builds one pair of form groups for each registration the cargo type needs: a
        /// registration box lblVR{n} with a required validator and a certificate box txtCR{n},
        /// numbered from 1. Example: NO_Registrations of 3 gives one "Vehicle Registration No."
        /// entry and two "Trailer Registration No." entries. Page_Load fills these boxes by the
        /// same 1-based numbers.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle pv1 = pv.RegCount(int.Parse(lblCtype.Text));
            if (pv1 != null)
            {
                int Count_RegNo = pv1.NO_Registrations;
                // Runs from 1 through Count_RegNo inclusive, so a count of 0 or less adds nothing.
                for (int i2 = 1; i2 < Count_RegNo + 1; i2++)
                {
                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");

                    div1.ID = "div1" + i2;
                    div2.ID = "div2" + i2;

                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    Label lb3 = new Label();
                    TextBox txt2 = new TextBox();
                    TextBox txt4 = new TextBox();
                    RequiredFieldValidator rvf1 = new RequiredFieldValidator();

                    div1.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";
                    div2.Attributes["class"] = "form-group mx-0 mb-3 col-sm-6 col-xl-3";

                    lb1.ID = "lb1" + i2;
                    lb2.ID = "lb2" + i2;
                    lb3.ID = "lb3" + i2;

                    lb1.CssClass = "col-auto ps-0";
                    lb2.CssClass = "col-auto ps-0";
                    lb3.CssClass = "red";


                    if (i2 > 1)
                    {
                        lb1.Text = "Trailer Registration No. <span class=red>*</span>";
                    }
                    else
                    {
                        lb1.Text = "Vehicle Registration No. <span class=red>*</span>";
                    }
                    lb2.Text = "Certificate No. ";

                    txt2.ID = "lblVR" + i2;
                    txt2.CssClass = "form-control";
                    txt4.ID = "txtCR" + i2;
                    txt4.CssClass = "form-control";

                    rvf1.ErrorMessage = "Please enter registration number";
                    rvf1.CssClass = "red";
                    // ControlToValidate takes the box's ID, so it must be set after txt2.ID is
                    // assigned, and the validator must sit in the same naming container as the
                    // box.
                    rvf1.ControlToValidate = txt2.ID;
                    rvf1.ID = "rfvVR" + i2;
                    rvf1.Display = ValidatorDisplay.Dynamic;

                    div1.Controls.Add(lb1);
                    div1.Controls.Add(txt2);
                    div1.Controls.Add(rvf1);

                    div2.Controls.Add(lb2);
                    div2.Controls.Add(txt4);

                    phAxel.Controls.Add(div1);
                    phAxel.Controls.Add(div2);

                }
            }
        }

        /// <summary>
        /// For each registration the cargo type needs, adds a hidden row trlnkHorse{n} holding a
        /// link button lnkHorse{n}, numbered from 1. The link is labelled as the horse card for n =
        /// 1 and as a trailer card after that. Page_Load reveals the rows that have a stored card
        /// and puts the file name in the link text. Because the Click handler is attached in code,
        /// this method must run on every postback before events fire, or lnkHorse_Click is never
        /// called.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            Language_Permit lang = new Language_Permit();
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle pv1 = pv.RegCount(int.Parse(lblCtype.Text));
            if (pv1 != null)
            {
                int Count_RegNo = pv1.NO_Registrations;
                for (int i2 = 1; i2 < Count_RegNo + 1; i2++)
                {
                    TableRow tr1 = new TableRow();
                    TableRow tr2 = new TableRow();
                    TableRow tr3 = new TableRow();
                    TableRow tr4 = new TableRow();
                    FileUpload fu = new FileUpload();
                    LinkButton lnk = new LinkButton();
                    TextBox txt2 = new TextBox();
                    RequiredFieldValidator rfv = new RequiredFieldValidator();
                    RegularExpressionValidator rev = new RegularExpressionValidator();
                    CustomValidator cv1 = new CustomValidator();
                    TableCell th1 = new TableCell();
                    TableCell th2 = new TableCell();
                    TableCell th3 = new TableCell();
                    TableCell th4 = new TableCell();

                    HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl div2 = new HtmlGenericControl("DIV");

                    div1.ID = "div1H" + i2;
                    div2.ID = "div2H" + i2;

                    Label lb1 = new Label();
                    lb1.CssClass = "col-auto ps-0 sm_label-165px";
                    div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-12";
                    div2.Attributes["class"] = "form-group col-sm-12 col-md-12 col-xl-12 px-0";

                    lb1.ID = "lb1H" + i2;

                    if (i2 == 1)
                    {
                        lb1.Text = "Horse registration card";
                    }
                    else
                    {
                        lb1.Text = "Trailer registration card";

                    }


                    th2.Width = Unit.Percentage(60);

                    lnk.ID = "lnkHorse" + i2;
                    // Points the form at a new window just before the postback, so the file opens
                    // there while this page stays in place.
                    lnk.OnClientClick = "window.document.forms[0].target='_blank'";
                    lnk.Click += new EventHandler(lnkHorse_Click);
                    // Skips page validation, so the required registration validators do not block
                    // a download.
                    lnk.CausesValidation = false;
                    lnk.Text = "";
                    tr3.ID = "trlnkHorse" + i2;
                    tr3.Visible = false;

                    th3.Width = Unit.Percentage(40);
                    th3.Height = Unit.Pixel(10);

                    th4.Width = Unit.Percentage(60);

                    tr2.Controls.Add(th3);
                    tr2.Controls.Add(th4);

                    div2.Controls.Add(lnk);
                    div1.Controls.Add(lb1);
                    div1.Controls.Add(div2);

                    th1.Controls.Add(div1);

                    tr3.Controls.Add(th1);

                    phHorse.Controls.Add(tr3);
                    phHorse.Controls.Add(tr2);

                }
            }
        }

        #region Downloads
        /// <summary>
        /// Finds which horse-card link was clicked by comparing the sender's ID with lnkHorse1,
        /// lnkHorse2 and so on, in the order GetHorseReg returns the records. It then sends that
        /// record's file from the Horse subfolder. Example: clicking lnkHorse2 matches on the
        /// second pass, which uses the second record's Horse_CT. The file name is the link's Text,
        /// restored on postback.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            HorseRegistration hr = new HorseRegistration();

            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            int hid;
            try
            {
                // A cargo type that fails to parse falls back to 0 for the lookup instead of
                // throwing.
                hid = int.Parse(lblCtype.Text);
            }
            catch
            {
                hid = 0;
            }
            LinkButton lnk = (LinkButton)sender;
            List<HorseRegistration> HReg = hr.GetHorseReg(hid, npv.Permit_Application_No);
            int h = 1;
            if (HReg != null)
            {
                foreach (HorseRegistration hrv in HReg)
                {
                    // phHorse is not a naming container, so this lookup resolves in the enclosing
                    // naming container, just as in Page_Load.
                    if (lnk.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + h)).ID)
                    {
                        string fpath = f_Path + "/Horse/";
                        Response.Clear();
                        if (hrv.Horse_CT != null)
                        {
                            Response.ContentType = hrv.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + h)).Text);
                            Byte[] buffer = File.ReadAllBytes(fpath + ((LinkButton)phHorse.FindControl("lnkHorse" + h)).Text);
                            Response.BinaryWrite(buffer);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + h)).Text);
                            Response.TransmitFile(fpath + ((LinkButton)phHorse.FindControl("lnkHorse" + h)).Text);
                        }
                        // End stops the request, so after a match the loop never reaches later
                        // records.
                        Response.End();
                    }
                    h++;

                }
            }
        }

        /// <summary>
        /// Same pattern as lnkEIND_Click, reading from the Hire subfolder with Hire_CT as the
        /// content type.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Hire/";
                Response.Clear();
                if (npv.Hire_CT != null)
                {
                    Response.ContentType = npv.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkHire.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(fpath + lnkHire.Text);
                }
                Response.End();
            }
        }

        public void dynamicVehicles()
        {
            decimal validate1 = decimal.Parse(lblWidth.Text);
            CategoryDetails cd = new CategoryDetails();
            NewPermit np = viewPermit.GePDetails(pID);
            CategoryDetails cd1 = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
            int No_Escort = 0;
            if (cd1 != null)
            {
                No_Escort = (int)cd1.No_Of_Escor_Veh;
                if (No_Escort > 0)
                {
                    for (int i1 = 1; i1 < No_Escort + 1; i1++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i1)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i1)).Items.Add(new ListItem("Select Escort Type", ""));
                        Vehicle v1 = new Vehicle();
                        List<Vehicle> vlst = v1.GetVehicles();
                        if (vlst != null)
                        {
                            foreach (Vehicle vl in vlst)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i1)).Items.Add(new ListItem(vl.Vehicle_Name, Convert.ToString(vl.SNO)));
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Builds the escort rows in phEscort when the category for the permit's escort vehicle
        /// count asks for at least one. Each escort gets a disabled box ddlEType{n} for the vehicle
        /// type and txtEVR{n} for the registration, numbered from 1. The method also clears flagE,
        /// which Page_Load reads to show fsEscort. Example: a category count of 2 gives ddlEType1,
        /// txtEVR1, ddlEType2 and txtEVR2, with the second pair labelled as a trailer registration.
        /// </summary>
        public void ERegistration()
        {
            decimal validate1 = decimal.Parse(lblWidth.Text);
            CategoryDetails cd = new CategoryDetails();
            // The permit is reloaded by pID so the method also works from the paging handler,
            // where no permit object is at hand.
            NewPermit np = viewPermit.GePDetails(pID);
            CategoryDetails cd1 = cd.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
            int No_Escort = 0;
            if (cd1 != null)
            {
                No_Escort = (int)cd1.No_Of_Escor_Veh;
                if (No_Escort > 0)
                {
                    flagE = false;
                    for (int i1 = 1; i1 < No_Escort + 1; i1++)
                    {
                        TextBox txt1 = new TextBox();
                        TextBox txt2 = new TextBox();

                        txt1.CssClass = "form-control";
                        txt2.CssClass = "form-control";


                        HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                        HtmlGenericControl div2 = new HtmlGenericControl("DIV");

                        div1.ID = "div1E" + i1;
                        div2.ID = "div2E" + i1;
                        Label lb1 = new Label();
                        Label lb2 = new Label();
                        div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        div2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        lb1.ID = "lb1E" + i1;
                        lb2.ID = "lb2E" + i1;

                        lb1.CssClass = "col-auto ps-0 label-165px";
                        lb2.CssClass = "col-auto ps-0 label-165px";

                        // These are TextBoxes, and Page_Load casts them as such when writing the
                        // vehicle name.
                        txt1.ID = "ddlEType" + i1;
                        txt1.Enabled = false;

                        lb1.Text = "Escort Vehicle Type";
                        if (i1 > 1)
                        {
                            lb2.Text = "Trailer Registration";
                        }
                        else
                        {
                            lb2.Text = "Vehicle Registration";
                        }
                        txt2.ID = "txtEVR" + i1;
                        txt2.Enabled = false;
                        txt2.Width = Unit.Pixel(190);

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
        /// Same pattern as lnkEIND_Click, reading from the Weight subfolder with Weight_CT as the
        /// content type.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Weight/";
                Response.Clear();
                if (npv.Weight_CT != null)
                {
                    Response.ContentType = npv.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkTan.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(fpath + lnkTan.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same pattern as lnkEIND_Click, reading from the Police subfolder with Police_CT as the
        /// content type.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Police/";
                Response.Clear();
                if (npv.Police_CT != null)
                {
                    Response.ContentType = npv.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkPolice.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(fpath + lnkPolice.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same pattern as lnkEIND_Click, reading from the Tanesco subfolder with Tanesco_CT as the
        /// content type.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Tanesco/";
                Response.Clear();
                if (npv.Tanesco_CT != null)
                {
                    Response.ContentType = npv.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkTanesco.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(fpath + lnkTanesco.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same pattern as lnkEIND_Click, reading from the Survey subfolder with Survey_CT as the
        /// content type.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Survey/";
                Response.Clear();
                if (npv.Survey_CT != null)
                {
                    Response.ContentType = npv.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkRoute.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(fpath + lnkRoute.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same pattern as lnkEIND_Click, reading from the Advg subfolder with Advg_CT as the
        /// content type.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Advg/";
                Response.Clear();
                if (npv.Advg_CT != null)
                {
                    Response.ContentType = npv.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkAdvg.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(fpath + lnkAdvg.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same pattern as lnkEIND_Click, reading from the Drawings subfolder with Drawings_CT as
        /// the content type.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                string fpath = f_Path + "/Drawings/";
                Response.Clear();
                if (npv.Drawings_CT != null)
                {
                    Response.ContentType = npv.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    Byte[] buffer = File.ReadAllBytes(fpath + lnkImages.Text);
                    Response.BinaryWrite(buffer);

                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(fpath + lnkImages.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Records an applicant request to modify the issued permit with four writes, in this
        /// order: the permit status text, a comment row, the application status record with
        /// Comments_Return "yes", and the permit record's Status set to "false". It then returns to
        /// the dashboard. Nothing is written when the permit lookup returns null.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments ac = new AddComments();
            NewPermit np = new NewPermit();
            ApplicationStatus ap = new ApplicationStatus();
            BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit npv = np.GePDetails(pID);
            if (npv != null)
            {
                np.Application_No = pID;
                np.Status = "Applicant want to Modify issued Permit";
                np.UpdateStatus(np);

                // The comment is written with zero employee and status ids and "Applicant" in each
                // source field. The commenter's name comes from Session["Contact"], which must be
                // set.
                ac.Emp_Detail_ID = 0;
                ac.Application_No = npv.Application_No;
                ac.Transporter_ID = npv.Transporter_ID;
                ac.Comments = "Applicant want to Modify issued Permit";
                ac.FullName = Session["Contact"].ToString();
                ac.Designation = "Applicant";
                ac.Status = "Applicant want to Modify issued Permit";
                ac.Status_ID = 0;
                ac.Comments_Given = "Applicant";
                ac.Comments_From = "Applicant";
                ac.InsertComments(ac);

                ap.Application_No = pID;
                ap.Status = "Applicant";
                ap.Status_ID = 0;
                ap.Comments_From = "Applicant";
                ap.Comments_Return = "yes";
                ap.UpdateComments(ap);

                // The permit record is fetched by pID only to get its Permit_Application_No, which
                // keys the status update.
                BusinessLayer.BusinessEntities.Transporter.Permit pm = p.GetApplication(pID);
                string x = pm.Permit_Application_No;
                p.Permit_Application_No = x;
                p.Status = "false";
                p.UpdatePermitStatus(p);
                // Redirect ends the response, so the page is not rendered after the writes.
                Response.Redirect("Dashboard.aspx");
            }

        }
        #endregion
        #endregion
    }
}
