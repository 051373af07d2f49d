/*
 * Loads the edit form for an existing permit application belonging to the logged-in transporter,
 * and streams one attached document back as a download. Page_Load first checks the session and
 * that the permit named by the base64 pID query value belongs to the session's transporter,
 * redirecting to the dashboard otherwise. It then re-creates the page's dynamically built controls
 * on every request so that posted values and events can bind to them. On the first request only,
 * it fills the dropdowns, localized labels and every stored permit value into the form. Order
 * matters: lists are filled before values are selected, and dynamic controls are built before
 * FindControl looks up their text boxes by numbered IDs.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using System.Data.SqlClient;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.Common;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Transporter;
using System.Drawing.Imaging;
using MySql.Data.MySqlClient;
using System.Net.Mail;

namespace PresentationLayer.Permit
{
    public partial class UpdatePermit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing "Contact" session value means nobody is logged in, so the user is sent to
            // the start page. Response.Redirect with one argument ends the request, so the rest of
            // the method runs only when the session holds a contact.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // The transporter ID comes from Session["TID"] as text and is parsed to a long before
            // UpdateTime receives the same empUser object it is called on.
            empUser.Transporter_ID = long.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            // Setting the form's enctype to multipart/form-data lets the page's file upload
            // controls post file content, not just file names.
            this.Page.Form.Attributes.Add("enctype", "multipart/form-data");
            try
            {
                // Any failure while decoding or parsing pID goes to the catch below and redirects
                // to the dashboard, as does a missing pID.
                if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The query value is base64 text that Utility.DecodeFrom64 turns back into the
                    // numeric permit ID. The page-level pID field is later read by the first-load
                    // code and by lnkTrans_Click.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                    BusinessLayer.BusinessEntities.Transporter.NewPermit owner = new BusinessLayer.BusinessEntities.Transporter.NewPermit().GePDetails(pID);
                    // The ownership check compares the permit's Transporter_ID with the session
                    // TID as strings. When GePDetails returns null there is no redirect here, and
                    // the first-load code then leaves the form unfilled because np1 is also null.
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
            // These link buttons are registered for full postbacks rather than asynchronous
            // ScriptManager ones. A handler like lnkTrans_Click writes a file straight into the
            // Response, and that output needs a full postback.
            ScriptManager sManager = ScriptManager.GetCurrent(this.Page);
            sManager.RegisterPostBackControl(lnkEWeight);
            sManager.RegisterPostBackControl(lnkEPolice);
            sManager.RegisterPostBackControl(lnkETanesco);
            sManager.RegisterPostBackControl(lnkEAdvg);
            sManager.RegisterPostBackControl(lnkImages);
            sManager.RegisterPostBackControl(lnkTrans);
            sManager.RegisterPostBackControl(lnkHire);

            sManager.RegisterPostBackControl(lnkEMass);
            sManager.RegisterPostBackControl(lnkEIND);

            #region PostBackControls

            // Finds the control that raised the postback from the form field named by
            // postEventSourceID. When it was ddlCargo, the registration, horse-attachment and axle
            // controls are rebuilt for the new cargo type. If no control matches, c is null and
            // the exception is swallowed, so the rebuild is skipped.
            try
            {
                string ctrlname = String.Empty;
                if (!String.IsNullOrEmpty(Page.Request.Form[postEventSourceID]))
                {
                    ctrlname = this.Page.Request.Params[postEventSourceID];

                    Control c = this.Page.FindControl(ctrlname);
                    if (c.ID == "ddlCargo")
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

            // Dynamically created controls do not persist between requests. On every postback with
            // an axle configuration chosen, they are created again so their posted values and view
            // state are restored into them.
            if (Page.IsPostBack && ddlAC.SelectedValue != "")
            {
                dynamicTextboxes123();
                dynamicRegistration();
                dynamicHorseAttachments();
            }
            // The escort vehicle controls are rebuilt whenever the laden width box has text. The
            // flag flagE, set by these builders, decides whether the escort fieldset shows; it is
            // visible only when flagE is false.
            if (txtWidth.Text.Trim() != "")
            {
                ERegistration();
                dynamicVehicles();
                if (!flagE)
                {
                    fsEscort.Visible = true;
                }
                else
                {
                    fsEscort.Visible = false;
                }
            }
            #endregion


            // Everything below runs only on the first request and fills the form from stored data.
            // Later postbacks keep their values through view state and the control rebuilding
            // above.
            if (!Page.IsPostBack)
            {
                dynamicCargoTypes();
                this.Page.DataBind();
                FillCapctha();
                dynamicLoad();
                dynamicLoadC();
                // The cargo name list is reset to just its placeholder. It is filled by
                // dynamicCargoNames further down, once a cargo type has been selected.
                ddlCName.Items.Clear();
                ddlCName.Items.Add(new ListItem("Select Cargo Name", ""));
                Master.lbl_User = Session["Contact"].ToString();
                #region language
                Registration rdet;
                try
                {
                    // The language preference is carried in the Veh_Reg_No field of the object
                    // GetLanguage returns. The direct (long) cast needs Session["TID"] to hold a
                    // boxed long. Any exception lands in the empty catch below, leaving the labels
                    // at their markup text.
                    rdet = empUser.GetLanguage((long)Session["TID"]);
                    if (rdet != null)
                    {
                        lang = rdet.Veh_Reg_No;
                    }
                    Language_Permit eL = new Language_Permit();
                    Language_Others eLO = new Language_Others();
                    // Only the value "swahili" replaces label texts and hides the Swahili link.
                    // Any other value, including an unset lang, just hides the English link, so
                    // whichever link stays visible switches to the other language.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        if (eLO.ValidateOthers())
                        {
                            Language_Others L = eLO.GetOthers();
                            if (L != null)
                            {
                                gvComments.EmptyDataText = L.No_Comment;
                            }
                        }
                        // Label texts come only from what GetPermitDetails returns, and only when
                        // ValidatePermit succeeds. Several label pairs, such as lblHire and
                        // lblEHire, receive the same text.
                        if (eL.ValidatePermit())
                        {
                            Language_Permit L = eL.GetPermitDetails();
                            if (L != null)
                            {
                                lblAP.Text = L.Edit_Application;
                                lblVC.Text = L.V_Cargo_Details;
                                lblCargo.Text = L.Type_Vehicle;
                                lblTCN.Text = L.Type_CNames;
                                lblCD.Text = L.Cargo_Details;
                                lblACF.Text = L.Axle_Config;
                                lblTW.Text = L.Total_Weight;
                                lblJD.Text = L.Journey_Date;
                                lblDH.Text = L.Height;
                                lblDW.Text = L.Width;
                                lblDL.Text = L.Length;
                                lblNumP.Text = L.No_Police;
                                lblNumV.Text = L.No_Vehicle;
                                lblEBC.Text = L.Captcha;
                                lblRoute.Text = L.Route;
                                lblF.Text = L.From;
                                lblT.Text = L.To;
                                lblV.Text = L.Via;
                                lblEV.Text = L.Escort;
                                lblAttach.Text = L.Attach;
                                lblEHire.Text = L.Add3;
                                lblHire.Text = L.Add3;
                                lblCID.Text = L.Cargo_Image;
                                lblECID.Text = L.Cargo_Image;
                                lblWTT.Text = L.Belnolio;
                                lblEWTT.Text = L.Belnolio;
                                lblCLP.Text = L.Police;
                                lblECLP.Text = L.Police;
                                lblCLT.Text = L.Tanesco;
                                lblECLT.Text = L.Tanesco;
                                lblERS.Text = L.Route_Survey;
                                lblAdvg.Text = L.Advg;
                                lblEAdvg.Text = L.Advg;
                                lblDFM.Text = L.Ixlero;
                                lblCmts.Text = L.Comments;
                                lblComments.Text = L.Comments;
                                btnSubmit.Text = L.Submit;
                                btnCancel.Text = L.Cancel;
                                lblLease.Text = L.VLease;
                                lblAPD.Text = L.APDetails;
                                lblNApp.Text = L.NApplicant;
                                lblHApp.Text = L.NHauler;
                                lblSt.Text = L.Street;
                                lblHSt.Text = L.Street;
                                lblCity.Text = L.City;
                                lblHCity.Text = L.City;
                                lblZip.Text = L.Zip;
                                lblHZip.Text = L.Zip;
                                lblCou.Text = L.Country;
                                lblHCou.Text = L.Country;
                                lblTel.Text = L.Telephone;
                                lblHTel.Text = L.Telephone;
                                lblFax.Text = L.Fax;
                                lblHFax.Text = L.Fax;
                                lblEmail.Text = L.Email;
                                lblHEmail.Text = L.Email;
                                lblJou.Text = L.Journey;
                                lblTInfo.Text = L.TInfo;
                                lblULaden.Text = L.ULaden;
                                lblLoad.Text = L.Load;
                                lblLaden.Text = L.Laden;
                                lblMass.Text = L.Mass;
                                lblORear.Text = L.ORear;
                                lblOFront.Text = L.OFront;
                                lblOLeft.Text = L.OLeft;
                                lblORight.Text = L.ORight;
                                lblDraw.Text = L.ODrawbar;
                                lblVConfig.Text = L.VConfig;
                                lblVRD.Text = L.VRDetails;
                                lblAInfo.Text = L.AInfo;
                                lblANo.Text = L.Axleno;
                                lblASpace.Text = L.AxleSpace;
                                lblRAL.Text = L.RAxleLoad;
                                lblAAL.Text = L.AAxleLoad;
                                lblLInfo.Text = L.LoadInfo;
                                lblLType.Text = L.LoadType;
                                lblLCat.Text = L.LoadCat;
                                lblTP.Text = L.Phone1;
                                lblUD.Text = L.UDocument;
                                lblCReg.Text = L.VRDet;
                                lblMD.Text = L.Add5;
                                Label5.Text = L.Add5;
                                lblED.Text = L.App_Date_Time;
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
                #endregion
                NewPermit npbal = new NewPermit();
                Cargo cnew = new Cargo();
                VehicleRegistration vrbal = new VehicleRegistration();
                EVRegistration vcbal = new EVRegistration();
                P_Vehicle pv = new P_Vehicle();
                WeightTicketAxel wtabal = new WeightTicketAxel();
                WeightTicketGVM wgbal = new WeightTicketGVM();
                HorseRegistration hrbal = new HorseRegistration();
                BusinessLayer.BusinessEntities.Transporter.Permit perbal = new BusinessLayer.BusinessEntities.Transporter.Permit();
                PermitDays perdays = new PermitDays();
                AddComments comms = new AddComments();
                // The comments grid shows only comments selected by the "Applicant" and "Return to
                // Applicant" arguments, and it is bound before the status checks below.
                gvComments.DataSource = comms.AppComments(pID, "Applicant", "Return to Applicant");
                gvComments.DataBind();
                // The registration details of the session's transporter fill the applicant section
                // further down.
                Registration rdet1 = empUser.GetRegDetails(Convert.ToInt64(Session["TID"].ToString()));

                NewPermit np1 = npbal.GePDetails(pID);
                // Axle weight rows and escort registrations are fetched by the permit's
                // application number, and only when the permit exists; otherwise they stay null
                // and their fill loops are skipped.
                List<WeightTicketAxel> lsAn = np1 != null ? wtabal.CheckPDetails(np1.Permit_Application_No) : null;
                List<EVRegistration> er = np1 != null ? vcbal.GetEReg(np1.Permit_Application_No) : null;
                if (np1 != null)
                {
                    
                    lbluapp.Text = np1.Permit_Application_No;
                    // The cargo type is selected first because dynamicCargoNames and the cID
                    // lookup further down read ddlCargo's selected value.
                    ddlCargo.SelectedValue = np1.Cargo_Type;
                    txtCDetails.Text = np1.Cargo_Details;
                    // Seven statuses lock the application, and each sends the user back to the
                    // dashboard. Any other status falls through to the editable form.
                    if (np1.Status == "Issued Permit")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (np1.Status == "Approved for Payment" )
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (np1.Status == "Fee Paid")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (np1.Status == "Invoice Expired" )
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (np1.Status == "Cancelled")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (np1.Status == "Deleted")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (np1.Status == "Waiting for Control No")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    // The applicant name shows the company name when one is stored, and the
                    // contact person otherwise.
                    if (!String.IsNullOrEmpty(rdet1.Transporter_Name))
                    {
                        txtOApp.Text = rdet1.Transporter_Name;
                    }//company
                    else
                    {
                        txtOApp.Text = rdet1.Contact_Person;
                    }
                    txtOSt.Text = rdet1.Address1;
                    txtOCity.Text = rdet1.City;
                    txtOZip.Text = rdet1.Pobox;
                    txtOCou.Text = rdet1.Country;
                    txtOTel.Text = rdet1.Mobile_Number;
                    txtOEmail.Text = rdet1.Email_ID;

                    // To_Transport is nullable, and a null nullable prints as an empty string, so
                    // the date box is filled only when a date is stored.
                    if (!String.IsNullOrEmpty(np1.To_Transport.ToString()))
                    {
                        DateTime date = np1.To_Transport.Value;
                        txtTo1.Text = date.ToShortDateString();
                    }
                    // Both load lists are selected by display text rather than value, so the
                    // stored CargoLoad and LoadCat must match an item's text exactly. The lists
                    // were filled by dynamicLoad and dynamicLoadC above.
                    ddlDCargo.ClearSelection();
                    ddlDCargo.Items.FindByText(np1.CargoLoad).Selected = true;

                    ddlLoad.ClearSelection();
                    ddlLoad.Items.FindByText(np1.LoadCat).Selected = true;

                    // The cargo names are built from the cargo type selected above. This must run
                    // before Cargo_Name is selected in ddlCName below.
                    dynamicCargoNames();
                    
                    lnkEIND.Text = np1.Indivi_FileName;

                    // Only the "divisible" load category, in any letter case, shows the two cells
                    // tddin and tdin.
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
                    ddlCName.ClearSelection();
                    ddlCName.SelectedValue = np1.Cargo_Name.ToString();

                    // The cargo name "towing" shows the towed-vehicle registration box with its
                    // validator. Hiding a validator also stops it from validating, so the field is
                    // optional for every other cargo name.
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
                    txtCReg.Text = np1.Torre_Regno;
                    

                    // Rows are read by position: 0 to 3 give length, height, width and mass, each
                    // with unladen, load and laden values. Rows 4 to 6 give only laden values.
                    // Rows 7 and 8 sit inside a try, so a list of seven rows leaves the right and
                    // left overhang boxes empty.
                    List<TInfo> vname = ti.GetVehicleName(np1.Permit_Application_No);
                    if (vname != null)
                    {
                        txtLength2.Text = vname[0].Unladen;
                        txtLength1.Text = vname[0].Load;
                        txtLength.Text = vname[0].Laden;
                        txtHeight2.Text = vname[1].Unladen;
                        txtHeight1.Text = vname[1].Load;
                        txtHeight.Text = vname[1].Laden;
                        txtWidth2.Text = vname[2].Unladen;
                        txtWidth1.Text = vname[2].Load;
                        txtWidth.Text = vname[2].Laden;
                        txtMass2.Text = vname[3].Unladen;
                        txtMass1.Text = vname[3].Load;
                        txtMass.Text = vname[3].Laden;
                        txtHang.Text = vname[4].Laden;
                        txtHand.Text = vname[5].Laden;
                        txtFront.Text = vname[6].Laden;
                        try
                        {
                            txtORight.Text = vname[7].Laden;
                            txtOLeft.Text = vname[8].Laden;
                        }
                        catch { };
                    }

                    // When OwnHire is "2", the stored hauler details are filled in, and the hauler
                    // labels, boxes and validators are shown. Any other value hides all of them
                    // and turns off their validation.
                    ddlVeh.SelectedValue = np1.OwnHire;

                    if (ddlVeh.SelectedValue == "2")
                    {
                        txtHApp.Text = np1.Hauler_Name;
                        txtHCity.Text = np1.Hauler_City;
                        txtHSt.Text = np1.Hauler_Street;
                        txtHCou.Text = np1.Hauler_Country;
                        txtHZip.Text = np1.Hauler_Zip;
                        txtHEmail.Text = np1.Hauler_Email;
                        txtHFax.Text = np1.Hauler_Fax;
                        txtHTel.Text = np1.Hauler_Telephone;
                        lblHApp.Visible = true;
                        txtHApp.Visible = true;
                        rfvHApp.Visible = true;

                        lblHSt.Visible = true;
                        txtHSt.Visible = true;
                        rfvHSt.Visible = true;

                        lblHCity.Visible = true;
                        txtHCity.Visible = true;
                        rfvHCity.Visible=true;

                        lblHZip.Visible = true;
                        txtHZip.Visible = true;
                        rfvHZip.Visible=true;

                        lblHCou.Visible = true;
                        txtHCou.Visible = true;
                        rfvHCou.Visible=true;

                        lblHTel.Visible = true;
                        txtHTel.Visible = true;
                        rfvHTel.Visible=true;

                        lblHFax.Visible = true;
                        txtHFax.Visible = true;
                        rfvHFax.Visible = true;

                        lblHEmail.Visible = true;
                        txtHEmail.Visible = true;
                        rfvHEmail.Visible=true;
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

                    // The cargo name is looked up through EditCargo. When a record is found, its
                    // SNO reselects ddlCName, overriding the selection made from Cargo_Name above.
                    Cargo g = cnew.EditCargo(np1.Cargo_Name);
                    if (g != null)
                    {
                        ddlCName.SelectedValue = g.SNO.ToString();
                    }
                    // The axle controls are built after the cargo type and name are settled,
                    // because they are rebuilt from those selections.
                    dynamicAxels();                  
                    #region Assign Cargo Values
                    DateTime dtm = DateTime.Now;
                    dtm = np1.Application_Date;
                    string date1 = dtm.ToShortDateString();

                    ddlAC.SelectedValue = np1.Axel_Configuration;

                    // "1/1/0001" is how default(DateTime) prints under a month/day/year short date
                    // pattern. It is treated as no journey date and shown as empty; under a
                    // culture with another date pattern this comparison does not match.
                    if (date1 == "1/1/0001")
                    {
                        txtJDate.Text = "";
                    }
                    else
                    {

                        txtJDate.Text = np1.Application_Date.ToShortDateString();
                    }

                    txtTP.Text = np1.Trailer_No;
                    // Replace removes every "255" substring from the stored value, wherever it
                    // occurs, before it is shown in txtTP.
                    txtTP.Text = txtTP.Text.Replace("255", "");
                    txtFrom.Text = np1.Route_From;
                    txtTo.Text = np1.Route_To;
                    txtVia.Text = np1.Route_Via;
                    lnkHire.Text = np1.Hire_FileName;
                    lnkImages.Text = np1.Cargo_Drawings;
                    lnkEWeight.Text = np1.Weight_Ticket;
                    lnkEPolice.Text = np1.Letter_Trafic_Police;
                    txtNOP.Text = np1.No_Polices.ToString();
                    txtNOV.Text = np1.No_Vehicles.ToString();
                    lnkETanesco.Text = np1.Tanesco_Required;
                    // The route survey link keeps its existing text when no report name is stored.
                    if (np1.Survey_Route_Report != null)
                    {
                        lnkERoute.Text = np1.Survey_Route_Report;
                    }
                    lnkEAdvg.Text = np1.Advertisement;
                    lnkEMass.Text = np1.Mas_FileName;
                    // Each document row is made visible only when a file name is stored for it.
                    // The same applies to the mass, hire, drawing and weight ticket rows.
                    if (!String.IsNullOrEmpty(np1.Mas_FileName))
                    {
                        trMass.Visible = true;
                        trgMass.Visible = true;
                        trEMass.Visible = true;
                    }
                    if (!String.IsNullOrEmpty(np1.Hire_FileName))
                    {
                        trHire.Visible = true;
                    }
                    if (!String.IsNullOrEmpty(np1.Cargo_Drawings))
                    {
                        treDraw.Visible = true;
                    }
                    if (!String.IsNullOrEmpty(np1.Weight_Ticket))
                    {
                        trEWeight.Visible = true;
                    }
                    lnkTrans.Text = np1.Desig_FileName;
                    // The transporter designation fieldset is shown only when ValidateTransDoc
                    // reports a document for this permit.
                    if (npbal.ValidateTransDoc(pID))
                    {
                        fsTrans.Visible = true;
                    }
                    #endregion

                    #region Vehiclename
                    // This repeats the escort step from the top of the method. Here txtWidth has
                    // only just been filled from the stored row data, and the top-of-method check
                    // ran before that.
                    ERegistration();
                    dynamicVehicles();
                    if (!flagE)
                    {
                        fsEscort.Visible = true;
                    }
                    else
                    {
                        fsEscort.Visible = false;
                    }
                    #endregion
                    #region Mass
                    // The width and height parses need the laden boxes to hold numbers, so they
                    // rely on the vehicle rows loaded above. Width picks the permit category, and
                    // height is compared with the Tanesco limit.
                    txtWT.Text = Convert.ToString(np1.Total_Weight);
                    decimal width1 = decimal.Parse(txtWidth.Text);
                    float height1 = float.Parse(txtHeight.Text);
                    // The axle text boxes are created here, after ddlAC has been set, so the
                    // FindControl calls below can find them.
                    dynamicTextboxes123();
                    dynamicRegistration();
                    dynamicHorseAttachments();

                    try
                    {
                        // Axle controls are numbered from 0: the first WeightTicketAxel fills
                        // txtAxle0, txtActual0, txtSpace0 and txtWeight0. A missing box throws
                        // into the empty catch, leaving that row and every later one blank, and
                        // dynamicWeight runs only if every row filled.
                        int p = 0;
                        if (lsAn != null)
                        {
                            foreach (WeightTicketAxel wta in lsAn)
                            {
                                ((TextBox)phPermit.FindControl("txtAxle" + p)).Text = Convert.ToString(wta.Axel_No);

                                ((TextBox)phPermit.FindControl("txtActual" + p)).Text = Convert.ToString(wta.Axel_Allowed_Weight);
                                ((TextBox)phPermit.FindControl("txtSpace" + p)).Text = Convert.ToString(wta.Axle_Space);
                                ((TextBox)phPermit.FindControl("txtWeight" + p)).Text = Convert.ToString(wta.Axel_Actual_Weight);
                                p++;
                            }
                            dynamicWeight();
                        }
                    }
                    catch { }
                    // The cargo type value becomes the ID used for the vehicle and horse lookups.
                    // An empty or non-numeric selection falls back to 0.
                    long cID = 0;

                    try
                    {
                        cID = long.Parse(ddlCargo.SelectedValue);
                    }
                    catch
                    {
                        cID = 0;
                    }
                    List<VehicleRegistration> vrr = vrbal.GetVehicleReg(cID, np1.Permit_Application_No);
                    // Vehicle and horse controls are numbered from 1, unlike the axle boxes, so
                    // the first registration fills txtVR1 and txtCR1.
                    int ds = 1;
                    if (vrr != null)
                    {
                        foreach (VehicleRegistration vr in vrr)
                        {
                            ((TextBox)phAxel.FindControl("txtVR" + ds)).Text = vr.Registration_No;
                            ((TextBox)phAxel.FindControl("txtCR" + ds)).Text = vr.Certificate_No;
                            ds++;
                        }

                    }

                    List<HorseRegistration> hors = hrbal.GetHorseReg(cID, np1.Permit_Application_No);
                    int hr1 = 1;
                    if (hors != null)
                    {
                        // For each stored horse file, its link shows the file name and its row is
                        // made visible. The file-required validator is hidden because a file
                        // already exists. The link is registered for a full postback so that
                        // downloading it works.
                        foreach (HorseRegistration hr in hors)
                        {
                            ((LinkButton)phHorse.FindControl("lnkHorse" + hr1)).Text = hr.Horse_FileName;
                            ((RequiredFieldValidator)phHorse.FindControl("rfvHorse" + hr1)).Visible = false;
                            ((TableRow)phHorse.FindControl("trlnkHorse" + hr1)).Visible = true;
                            sManager.RegisterPostBackControl((LinkButton)phHorse.FindControl("lnkHorse" + hr1));
                            hr1++;
                        }
                    }

                    CategoryDetails catdet = new CategoryDetails();
                    Tanesco_Height th = new Tanesco_Height();
                    // When no Tanesco height is configured, ht stays 0, so any positive vehicle
                    // height shows the Tanesco rows.
                    float ht = 0;
                    Tanesco_Height ths = th.GetVHeight();
                    if (ths != null)
                    {
                        ht = (float)ths.Height;
                    }

                    // The permit category is found from the laden width. All the requirement rows
                    // below are changed only when a category is returned; otherwise they keep
                    // their markup visibility.
                    CategoryDetails catdeta = catdet.CheckCategoryDetails(width1);
                    if (catdeta != null)
                    {
                        int rr = 1;
                        if (er != null)
                        {
                            // Escort rows are numbered from 1. The type dropdowns live in
                            // phEscort, while the matching registration boxes are looked up in
                            // phAxel.
                            foreach (EVRegistration vr in er)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + rr)).SelectedValue = Convert.ToString(vr.Vehicle_SNO);
                                ((TextBox)phAxel.FindControl("txtEVR" + rr)).Text = vr.Registration_No;
                                rr++;
                            }
                        }
                        // Each requirement flag is compared with the exact lowercase text "yes".
                        // Any other value, including "Yes", hides the related rows.
                        if (catdeta.Letter_Trafic_Police == "yes")
                        {
                            trEPolice.Visible = true;
                            trPolice.Visible = true;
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
                        // The Tanesco rows show only when the height is strictly greater than the
                        // limit. With a limit of 5.0, a height of 5.2 shows them, and a height of
                        // exactly 5.0 hides them.
                        if (height1 > ht)
                        {
                            trETanesco.Visible = true;
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trETanesco.Visible = false;
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }
                        if (catdeta.Survey_Route_Report == "yes")
                        {
                            trERoute.Visible = true;
                            trgRoute.Visible = true;
                        }
                        else
                        {
                            trERoute.Visible = false;
                            trgRoute.Visible = false;
                        }
                        if (catdeta.Advertisement == "yes")
                        {
                            trEAdvg.Visible = true;
                            trAdvg.Visible = true;
                            trgAdvg.Visible = true;
                        }
                        else
                        {
                            trEAdvg.Visible = false;
                            trAdvg.Visible = false;
                            trgAdvg.Visible = false;
                        }
                        // The escort placeholder shows only when the category calls for at least
                        // one escort vehicle.
                        if (catdeta.No_Of_Escor_Veh > 0)
                        {
                            phEscort.Visible = true;
                        }
                        else
                        {
                            phEscort.Visible = false;
                        }
                    }
                    #endregion

                }
            }
        }

        /// <summary>
        /// Clearing first keeps repeated calls from duplicating items. The placeholder has an empty
        /// value, and each Load is added with its name as text and its SNO as value. A null result
        /// leaves only the placeholder.
        /// </summary>
        public void dynamicLoad()
        {
            ddlDCargo.Items.Clear();
            ddlDCargo.Items.Add(new ListItem("Select Load Type", ""));
            List<Load> l = ld.GetLoads();
            if (l != null)
            {
                foreach (Load ln in l)
                {
                    ddlDCargo.Items.Add(new ListItem(ln.Load_Name, Convert.ToString(ln.SNO)));
                }
            }
        }
        /// <summary>
        /// Builds the load category list the same way: it is cleared first, then gets an
        /// empty-value placeholder, then one item per LoadC with its SNO as value.
        /// </summary>
        public void dynamicLoadC()
        {
            ddlLoad.Items.Clear();
            ddlLoad.Items.Add(new ListItem("Select Load Category", ""));
            List<LoadC> l = ldc.GetLoadCs();
            if (l != null)
            {
                foreach (LoadC ln in l)
                {
                    ddlLoad.Items.Add(new ListItem(ln.LoadC_Name, Convert.ToString(ln.SNO)));
                }
            }
        }
        /// <summary>
        /// Looks up the permit through the pID that Page_Load set. The file name comes from
        /// lnkTrans.Text, which the first load set to Desig_FileName, and the file is read from the
        /// Transporter folder under f_Path. TransmitFile streams it as an attachment, and
        /// Response.End stops any further page output. Nothing is sent when the permit is not
        /// found.
        /// </summary>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            NewPermit npnew = new NewPermit();
            NewPermit np = npnew.GePDetails(pID);
            if (np != null)
            {
                string filePath = f_Path + "/Transporter/";
                Response.Clear();
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(filePath + lnkTrans.Text);
                Response.End();
            }
        }
    }
}
