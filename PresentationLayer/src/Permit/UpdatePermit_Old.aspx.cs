/*
 * Lets a signed-in transporter edit a stored permit application. Page_Load checks the session and
 * decodes pID. It then rebuilds the axle, registration, card-upload and escort rows that are
 * created in code, and on the first request fills every field from the stored records. Those
 * rebuilt controls must exist before any handler reads them through FindControl. btnSubmit_Click
 * recomputes gross and per-axle overload fees, replaces uploaded files, deletes and re-adds the
 * dependent records, writes the status and comments, and sends SMS notices. The lnk*_Click
 * handlers stream stored files, and the change handlers show or hide rows by width category,
 * height, mass, load and cargo name.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using BusinessLayer.Common;
using System.Web.Configuration;

namespace PresentationLayer.Permit
{
    public partial class UpdatePermit_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Starts true on the new page object each request gets. ERegistration sets it to false
        /// when the width category calls for one or more escort vehicles, and Page_Load reads it
        /// right after that call to decide whether fsEscort is shown.
        /// </summary>
        bool flagE = true;
        /// <summary>
        /// Application number decoded from the pID query value in Page_Load. Every handler that
        /// reloads the application through GePDetails, and the links that rebuild the page URL,
        /// depend on Page_Load having set it earlier in the same request. It stays 0 when no value
        /// was decoded.
        /// </summary>
        public long pID;
        /// <summary>
        /// Typed view of the master page, used in Page_Load to show the signed-in contact through
        /// lbl_User. The cast throws if the page is given a master of any other type.
        /// </summary>
        public Default1 Master
        {
            get
            {
                return (Default1)base.Master;
            }
        }
        /// <summary>
        /// Language choice of the signed-in transporter, copied from the Veh_Reg_No field of the
        /// record GetLanguage returns. Only the exact value "swahili" switches label texts to those
        /// from Language_Permit and Language_Others. Any other value, including the empty default,
        /// keeps the English texts from the markup.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Transporter record shared by the page. Page_Load sets its Transporter_ID from
        /// Session["TID"] and calls UpdateTime, and the same object serves GetLanguage,
        /// GetRegDetails and UpdateLanguage.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.Registration empUser = new BusinessLayer.BusinessEntities.Transporter.Registration();
        /// <summary>
        /// Used by btnSubmit_Click and txtMass_TextChanged to look up the mass rule for the laden
        /// mass. That rule decides whether the mass document is required.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.MassWeight mw = new BusinessLayer.BusinessEntities.Admin.MassWeight();
        /// <summary>
        /// Reads and writes the dimension rows of the application. Page_Load reads them back by
        /// list position, and btnSubmit_Click deletes them and adds nine rows in a fixed order.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.TInfo ti = new BusinessLayer.BusinessEntities.Admin.TInfo();
        /// <summary>
        /// Source of the load types that dynamicLoad lists in ddlDCargo.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.Load ld = new BusinessLayer.BusinessEntities.Admin.Load();
        /// <summary>
        /// Source of the load categories that dynamicLoadC lists in ddlLoad.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.LoadC ldc = new BusinessLayer.BusinessEntities.Admin.LoadC();
        BusinessLayer.BusinessEntities.Admin.V_Types vt = new BusinessLayer.BusinessEntities.Admin.V_Types();
        /// <summary>
        /// Root folder for all stored attachments; each kind of file lives in its own subfolder
        /// such as /Weight/, /Police/ or /Horse/. The value is read when the page object is
        /// created, so a missing FilePath setting makes ToString throw before Page_Load runs.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requests without a Contact in the session are sent to the start page.
            // Response.Redirect with one argument ends the response, so nothing below runs for
            // them.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Session["TID"] holds the signed-in transporter's id and is parsed from its text
            // here. UpdateTime is called with the record on every request, postbacks included.
            empUser.Transporter_ID = long.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            // The form must post as multipart/form-data, or the FileUpload controls in the markup
            // and those created by dynamicHorseAttachments would send no file content.
            this.Page.Form.Attributes.Add("enctype", "multipart/form-data");
            try
            {
                // The query value is passed through Utility.DecodeFrom64 and converted to a
                // number. A missing value, or any exception while decoding or converting, sends
                // the user back to the dashboard. The outer Convert.ToInt32 receives an int and
                // returns it unchanged, and the result is widened into the long pID.
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(
                                   Convert.ToInt32(
                                BusinessLayer.Common.Utility.DecodeFrom64(
                                    Request.QueryString["pID"])));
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
            // These link buttons answer by writing a file into the response, so they are
            // registered as full postback controls; a partial-page postback could not deliver that
            // file to the browser. The links created in code (lnkHorse1, lnkHorse2, ...) are
            // registered later, when their stored files are shown.
            ScriptManager scriptMgr = ScriptManager.GetCurrent(this.Page);
            scriptMgr.RegisterPostBackControl(lnkEWeight);
            scriptMgr.RegisterPostBackControl(lnkEPolice);
            scriptMgr.RegisterPostBackControl(lnkETanesco);
            scriptMgr.RegisterPostBackControl(lnkEAdvg);
            scriptMgr.RegisterPostBackControl(lnkImages);
            scriptMgr.RegisterPostBackControl(lnkTrans);
            scriptMgr.RegisterPostBackControl(lnkHire);
            scriptMgr.RegisterPostBackControl(lnkEMass);
            scriptMgr.RegisterPostBackControl(lnkEIND);
            try
            {
                // postEventSourceID names the posted field that carries the UniqueID of the
                // control that raised the postback. When that control was ddlCargo, the
                // registration, card-upload and axle-option rows are rebuilt for the newly chosen
                // vehicle type before ddlCargo_SelectedIndexChanged runs. That handler fills
                // txtVR, lnkHorse and trlnkHorse controls it finds by ID. Any failure here, such
                // as a sender that FindControl cannot locate, is ignored.
                string strCtrlName = string.Empty;
                if (!string.IsNullOrEmpty(Request.Form[postEventSourceID]))
                {
                    strCtrlName = this.Page.Request.Params[postEventSourceID];
                    System.Web.UI.Control theSender = (System.Web.UI.Control)this.Page.FindControl(strCtrlName);
                    if (theSender.ID == "ddlCargo")
                    {
                        dynamicRegistration();
                        dynamicHorseAttachments();
                        // dynamicAxels refills ddlAC with only its placeholder selected. The next
                        // block needs a chosen axle configuration, so it does not add the same
                        // registration and card rows a second time in this request.
                        dynamicAxels();
                    }
                }
            }
            catch
            { }
            // On postbacks with an axle configuration chosen, the axle, registration and card rows
            // are recreated with the same IDs as before. Controls added during Load still receive
            // their posted values and view state, so txtWeight, txtVR, fuHorse and the dynamic
            // validators keep working in the event handlers and in btnSubmit_Click.
            if (this.Page.IsPostBack && ddlAC.SelectedValue != "")
            {
                dynamicTextboxes123();
                dynamicRegistration();
                dynamicHorseAttachments();
            }
            // On the first request txtWidth is still empty here, because it is filled further
            // down. On postbacks it carries the posted width, so the escort rows are rebuilt and
            // their type lists refilled before the post-Load data pass restores the chosen escort
            // types. The same three steps are repeated after the stored values are loaded on the
            // first request.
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

            // First request only: fill the lists, issue a captcha, apply the language and copy the
            // stored application into the form. Postbacks keep these values through view state and
            // posted data instead.
            if (!this.Page.IsPostBack)
            {

                dynamicCargoTypes();

                this.Page.DataBind();
                // A new captcha text is placed in the session on every first request;
                // imgCaptcha1_Click can replace it later.
                FillCapctha();
                dynamicLoad();
                dynamicLoadC();
                // ddlCName starts with only a placeholder. dynamicCargoNames fills it further
                // down, once the stored load type has been selected in ddlDCargo.
                ddlCName.Items.Clear();
                ddlCName.Items.Add(new ListItem("Select Cargo Name", ""));
                Master.lbl_User = Session["Contact"].ToString();

                try
                {
                    // The language lookup and label replacement run inside a catch-all block, so
                    // any failure leaves the English texts from the markup in place. In Swahili
                    // mode the Swahili link is hidden and each label takes its text from the
                    // Language_Permit record; otherwise the English link is hidden.
                    BusinessLayer.BusinessEntities.Transporter.Registration rlang = empUser.GetLanguage(long.Parse(Session["TID"].ToString()));
                    if (rlang != null)
                    {
                        lang = rlang.Veh_Reg_No;
                    }
                    BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
                    BusinessLayer.BusinessEntities.Admin.Language_Others lo = new BusinessLayer.BusinessEntities.Admin.Language_Others();
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        // gvComments shows No_Comment from Language_Others when there are no
                        // comments to list. Without a valid record the grid keeps its markup text.
                        if (lo.ValidateOthers())
                        {
                            BusinessLayer.BusinessEntities.Admin.Language_Others lot = lo.GetOthers();
                            if (lot != null)
                            {
                                gvComments.EmptyDataText = lot.No_Comment;
                            }
                        }
                        if (lp.ValidatePermit())
                        {
                            BusinessLayer.BusinessEntities.Admin.Language_Permit llp = lp.GetPermitDetails();
                            if (llp != null)
                            {
                                // Several labels appear twice on the form, once beside a new
                                // upload and once beside the existing file, so both take the same
                                // text. For example, lblCID and lblECID both get Cargo_Image, and
                                // lblHire and lblEHire both get Add3.
                                lblAP.Text = llp.Edit_Application;
                                lblVC.Text = llp.V_Cargo_Details;
                                lblCargo.Text = llp.Type_Vehicle;
                                lblTCN.Text = llp.Type_CNames;
                                lblCD.Text = llp.Cargo_Details;
                                lblACF.Text = llp.Axle_Config;
                                lblTW.Text = llp.Total_Weight;
                                lblJD.Text = llp.Journey_Date;
                                lblDH.Text = llp.Height;
                                lblDW.Text = llp.Width;
                                lblDL.Text = llp.Length;
                                lblNumP.Text = llp.No_Police;
                                lblNumV.Text = llp.No_Vehicle;
                                lblEBC.Text = llp.Captcha;
                                lblRoute.Text = llp.Route;
                                lblF.Text = llp.From;
                                lblT.Text = llp.To;
                                lblV.Text = llp.Via;
                                lblEV.Text = llp.Escort;
                                lblAttach.Text = llp.Attach;
                                lblEHire.Text = llp.Add3;
                                lblHire.Text = llp.Add3;
                                lblCID.Text = llp.Cargo_Image;
                                lblECID.Text = llp.Cargo_Image;
                                lblWTT.Text = llp.Belnolio;
                                lblEWTT.Text = llp.Belnolio;
                                lblCLP.Text = llp.Police;
                                lblECLP.Text = llp.Police;
                                lblCLT.Text = llp.Tanesco;
                                lblECLT.Text = llp.Tanesco;
                                lblERS.Text = llp.Route_Survey;
                                lblAdvg.Text = llp.Advg;
                                lblEAdvg.Text = llp.Advg;
                                lblDFM.Text = llp.Ixlero;
                                lblCmts.Text = llp.Comments;
                                lblComments.Text = llp.Comments;
                                btnSubmit.Text = llp.Submit;
                                btnCancel.Text = llp.Cancel;
                                lblLease.Text = llp.VLease;
                                lblAPD.Text = llp.APDetails;
                                lblNApp.Text = llp.NApplicant;
                                lblHApp.Text = llp.NHauler;
                                lblSt.Text = llp.Street;
                                lblHSt.Text = llp.Street;
                                lblCity.Text = llp.City;
                                lblHCity.Text = llp.City;
                                lblZip.Text = llp.Zip;
                                lblHZip.Text = llp.Zip;
                                lblCou.Text = llp.Country;
                                lblHCou.Text = llp.Country;
                                lblTel.Text = llp.Telephone;
                                lblHTel.Text = llp.Telephone;
                                lblFax.Text = llp.Fax;
                                lblHFax.Text = llp.Fax;
                                lblEmail.Text = llp.Email;
                                lblHEmail.Text = llp.Email;
                                lblJou.Text = llp.Journey;
                                lblTInfo.Text = llp.TInfo;
                                lblULaden.Text = llp.ULaden;
                                lblLoad.Text = llp.Load;
                                lblLaden.Text = llp.Laden;
                                lblMass.Text = llp.Mass;
                                lblORear.Text = llp.ORear;
                                lblOFront.Text = llp.OFront;
                                lblOLeft.Text = llp.OLeft;
                                lblORight.Text = llp.ORight;
                                lblDraw.Text = llp.ODrawbar;
                                lblVConfig.Text = llp.VConfig;
                                lblVRD.Text = llp.VRDetails;
                                lblAInfo.Text = llp.AInfo;
                                lblANo.Text = llp.Axleno;
                                lblASpace.Text = llp.AxleSpace;
                                lblRAL.Text = llp.RAxleLoad;
                                lblAAL.Text = llp.AAxleLoad;
                                lblLInfo.Text = llp.LoadInfo;
                                lblLType.Text = llp.LoadType;
                                lblLCat.Text = llp.LoadCat;
                                lblTP.Text = llp.Phone1;
                                lblUD.Text = llp.UDocument;
                                lblCReg.Text = llp.VRDet;
                                lblMD.Text = llp.Add5;
                                Label5.Text = llp.Add5;
                                lblED.Text = llp.App_Date_Time;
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
                BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wl = new BusinessLayer.BusinessEntities.Admin.WeightTicketAxel();
                BusinessLayer.BusinessEntities.Employee.AddComments ac = new BusinessLayer.BusinessEntities.Employee.AddComments();
                BusinessLayer.BusinessEntities.Transporter.VehicleRegistration pv = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();
                BusinessLayer.BusinessEntities.Transporter.EVRegistration ev = new BusinessLayer.BusinessEntities.Transporter.EVRegistration();
                BusinessLayer.BusinessEntities.Admin.P_Vehicle po = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                BusinessLayer.BusinessEntities.Admin.Cargo c = new BusinessLayer.BusinessEntities.Admin.Cargo();
                BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wlg = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
                BusinessLayer.BusinessEntities.Admin.PermitDays pdays = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                BusinessLayer.BusinessEntities.Transporter.HorseRegistration hr = new BusinessLayer.BusinessEntities.Transporter.HorseRegistration();
                BusinessLayer.BusinessEntities.Transporter.Permit pm = new BusinessLayer.BusinessEntities.Transporter.Permit();
                // Only comments addressed to the applicant with the status "Return to Applicant"
                // are listed for this application.
                List<BusinessLayer.BusinessEntities.Employee.PermitComments> lstPComments =
                                ac.AppComments(pID, "Applicant", "Return to Applicant");
                gvComments.DataSource = lstPComments;
                gvComments.DataBind();

                // PRDetails comes from the signed-in transporter and PDetails from pID. pwl and
                // pev hold the stored axle weights and escort registrations, which are used
                // further down to fill the rebuilt rows.
                BusinessLayer.BusinessEntities.Transporter.Registration PRDetails = empUser.GetRegDetails(long.Parse(Session["TID"].ToString()));
                BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
                List<BusinessLayer.BusinessEntities.Admin.WeightTicketAxel> pwl = wl.CheckPDetails(PDetails.Permit_Application_No);
                List<BusinessLayer.BusinessEntities.Transporter.EVRegistration> pev = ev.GetEReg(PDetails.Permit_Application_No);
                if (PDetails != null)
                {
                    lbluapp.Text = PDetails.Permit_Application_No;
                    ddlCargo.SelectedValue = PDetails.Cargo_Type;
                    txtCDetails.Text = PDetails.Cargo_Details;
                    // Applications in any of these seven states can no longer be edited here, so
                    // the user goes back to the dashboard. Every other status continues to the
                    // form. btnSubmit_Click checks only the first four of these states.
                    if (PDetails.Status == "Issued Permit")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (PDetails.Status == "Approved for Payment")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (PDetails.Status == "Fee Paid")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (PDetails.Status == "Invoice Expired")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (PDetails.Status == "Cancelled")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (PDetails.Status == "Deleted")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else if (PDetails.Status == "Waiting for Control No")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    // The applicant name falls back to the contact person when the transporter
                    // record has no company name. The other applicant fields come straight from
                    // the same record.
                    if (!string.IsNullOrEmpty(PRDetails.Transporter_Name))
                    {
                        txtOApp.Text = PRDetails.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = PRDetails.Contact_Person;
                    }
                    txtOSt.Text = PRDetails.Address1;
                    txtOCity.Text = PRDetails.City;
                    txtOZip.Text = PRDetails.Pobox;
                    txtOCou.Text = PRDetails.Country;
                    txtOTel.Text = PRDetails.Mobile_Number;
                    txtOEmail.Text = PRDetails.Email_ID;

                    // To_Transport is a nullable date, and ToString of an empty one gives an empty
                    // string. This test is therefore true only when a date is stored, and .Value
                    // then has a date to return.
                    if (!string.IsNullOrEmpty(PDetails.To_Transport.ToString()))
                    {
                        txtTo1.Text = PDetails.To_Transport.Value.ToShortDateString();
                    }
                    // The stored load type and category are kept as display text, so the items are
                    // matched with FindByText. ddlDCargo must be selected before dynamicCargoNames
                    // runs, because that method filters cargo names by ddlDCargo's selected value.
                    ddlDCargo.ClearSelection();
                    ddlDCargo.Items.FindByText(PDetails.CargoLoad).Selected = true;
                    ddlLoad.ClearSelection();
                    ddlLoad.Items.FindByText(PDetails.LoadCat).Selected = true;
                    dynamicCargoNames();
                    lnkEIND.Text = PDetails.Indivi_FileName;
                    // Indivisible loads show the tddin and tdin cells for the indivisible-load
                    // document. ddlLoad_SelectedIndexChanged applies the same rule when the user
                    // changes the category.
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
                    ddlCName.ClearSelection();

                    // Cargo_Name holds the cargo's SNO, which is also the item value written by
                    // dynamicCargoNames. Choosing a name whose text is "towing" reveals the
                    // towed-vehicle registration box and its validator.
                    ddlCName.SelectedValue = PDetails.Cargo_Name.ToString();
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

                    txtCReg.Text = PDetails.Torre_Regno;

                    // GetVehicleName returns the dimension rows of the application, and the code
                    // reads them by position in the order btnSubmit_Click adds them. Positions 0
                    // to 3 are Length, Height, Width and Mass, each with unladen, load and laden
                    // values. Positions 4 to 8 hold the single laden values read into txtHang,
                    // txtHand, txtFront, txtORight and txtOLeft.
                    List<BusinessLayer.BusinessEntities.Admin.TInfo> atf = ti.GetVehicleName(PDetails.Permit_Application_No);
                    if (atf != null)
                    {
                        txtLength2.Text = atf[0].Unladen;
                        txtLength1.Text = atf[0].Load;
                        txtLength.Text = atf[0].Laden;
                        txtHeight2.Text = atf[1].Unladen;
                        txtHeight1.Text = atf[1].Load;
                        txtHeight.Text = atf[1].Laden;
                        txtWidth2.Text = atf[2].Unladen;
                        txtWidth1.Text = atf[2].Load;
                        txtWidth.Text = atf[2].Laden;
                        txtMass2.Text = atf[3].Unladen;
                        txtMass1.Text = atf[3].Load;
                        txtMass.Text = atf[3].Laden;
                        txtHang.Text = atf[4].Laden;
                        txtHand.Text = atf[5].Laden;
                        txtFront.Text = atf[6].Laden;
                        // A list with fewer than nine rows throws on index 7 or 8. The empty catch
                        // then leaves the right and left boxes blank.
                        try
                        {
                            txtORight.Text = atf[7].Laden;
                            txtOLeft.Text = atf[8].Laden;
                        }
                        catch
                        { }
                    }

                    // OwnHire value "2" means the hauler section is used: its stored fields are
                    // filled and every hauler label, box and required validator is shown. Any
                    // other value hides them, and a hidden validator counts as valid, so they
                    // cannot block submit.
                    ddlVeh.SelectedValue = PDetails.OwnHire;
                    if (ddlVeh.SelectedValue == "2")
                    {
                        txtHApp.Text = PDetails.Hauler_Name;
                        txtHCity.Text = PDetails.Hauler_City;
                        txtHSt.Text = PDetails.Hauler_Street;
                        txtHCou.Text = PDetails.Hauler_Country;
                        txtHZip.Text = PDetails.Hauler_Zip;
                        txtHEmail.Text = PDetails.Hauler_Email;
                        txtHFax.Text = PDetails.Hauler_Fax;
                        txtHTel.Text = PDetails.Hauler_Telephone;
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

                    // EditCargo looks up the stored cargo again and, when found, reselects
                    // ddlCName by that record's SNO.
                    BusinessLayer.BusinessEntities.Admin.Cargo cterms = c.EditCargo(PDetails.Cargo_Name);
                    if (cterms != null)
                    {
                        ddlCName.SelectedValue = cterms.SNO.ToString();
                    }
                    // ddlAC is refilled with the configurations of the selected vehicle type
                    // first. The stored axle configuration can only be selected once the list
                    // holds the configurations for that type.
                    dynamicAxels();
                    string strDate = PDetails.Application_Date.ToShortDateString();

                    ddlAC.SelectedValue = PDetails.Axel_Configuration;
                    // An unset Application_Date is DateTime.MinValue, whose short date reads
                    // "1/1/0001" under a month/day/year culture. In that case the journey date box
                    // stays empty.
                    if (strDate == "1/1/0001")
                    {
                        txtJDate.Text = "";
                    }
                    else
                    {
                        txtJDate.Text = PDetails.Application_Date.ToShortDateString();
                    }
                    // btnSubmit_Click stores the phone number with "255" in front. Replace removes
                    // each occurrence of "255", so the box shows the number without it.
                    txtTP.Text = PDetails.Trailer_No;
                    txtTP.Text = txtTP.Text.Replace("255", "");
                    txtFrom.Text = PDetails.Route_From;
                    txtTo.Text = PDetails.Route_To;
                    txtVia.Text = PDetails.Route_Via;
                    // Each link shows the stored file name. The matching click handler later uses
                    // this link text as the file name inside its subfolder.
                    lnkHire.Text = PDetails.Hire_FileName;
                    lnkImages.Text = PDetails.Cargo_Drawings;
                    lnkEWeight.Text = PDetails.Weight_Ticket;
                    lnkEPolice.Text = PDetails.Letter_Trafic_Police;
                    txtNOP.Text = PDetails.No_Polices.ToString();
                    txtNOV.Text = PDetails.No_Vehicles.ToString();
                    lnkETanesco.Text = PDetails.Tanesco_Required;
                    if (PDetails.Survey_Route_Report != null)
                    {
                        lnkERoute.Text = PDetails.Survey_Route_Report;
                    }
                    lnkEAdvg.Text = PDetails.Advertisement;
                    lnkEMass.Text = PDetails.Mas_FileName;
                    // A stored file makes its rows visible so the user can open or replace it.
                    // Rows for empty names keep their markup visibility.
                    if (!string.IsNullOrEmpty(PDetails.Mas_FileName))
                    {
                        trMass.Visible = true;
                        trgMass.Visible = true;
                        trEMass.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(PDetails.Hire_FileName))
                    {
                        trHire.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(PDetails.Cargo_Drawings))
                    {
                        treDraw.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(PDetails.Weight_Ticket))
                    {
                        trEWeight.Visible = true;
                    }
                    lnkTrans.Text = PDetails.Desig_FileName;
                    // The transporter document section appears only when ValidateTransDoc finds
                    // such a document for this application.
                    if (pd.ValidateTransDoc(pID))
                    {
                        fsTrans.Visible = true;
                    }
                    // txtWidth now holds the stored width, so the escort rows that the earlier
                    // width check skipped are built and their type lists filled. This happens
                    // before the stored escort values are written into them below.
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
                    // txtWT first shows the stored total. dynamicTextboxes123 then calls
                    // dynamicWeight, which replaces it with the sum of the axle weight boxes, and
                    // the sum is taken again after those boxes are filled from pwl.
                    txtWT.Text = Convert.ToString(PDetails.Total_Weight);
                    // The stored width and height drive the category lookup and the height check
                    // below. An empty or non-numeric stored value throws here.
                    decimal pxw = decimal.Parse(txtWidth.Text);
                    float pxh = float.Parse(txtHeight.Text);
                    // The axle, registration and card rows are built now that ddlCargo and ddlAC
                    // hold the stored selections. Each builder reads those selections to decide
                    // how many rows to make.
                    dynamicTextboxes123();
                    dynamicRegistration();
                    dynamicHorseAttachments();
                    try
                    {
                        // Stored axle rows are written in order into txtAxle0, txtAxle1, ... with
                        // their axle number, allowed weight, spacing and actual weight.
                        // dynamicWeight then totals the actual weights into txtWT; for example,
                        // stored weights 7000 and 9000 give 16000. Any lookup or conversion
                        // failure stops the filling silently.
                        int z = 0;
                        if (pwl != null)
                        {
                            foreach (BusinessLayer.BusinessEntities.Admin.WeightTicketAxel ppwl in pwl)
                            {
                                TextBox tyour = (TextBox)phPermit.FindControl("txtAxle" + z);
                                tyour.Text = Convert.ToString(ppwl.Axel_No);
                                TextBox tyourc = (TextBox)phPermit.FindControl("txtActual" + z);
                                tyourc.Text = Convert.ToString(ppwl.Axel_Allowed_Weight);
                                TextBox tyourcs = (TextBox)phPermit.FindControl("txtSpace" + z);
                                tyourcs.Text = Convert.ToString(ppwl.Axle_Space);
                                TextBox tywc = (TextBox)phPermit.FindControl("txtWeight" + z);
                                tywc.Text = Convert.ToString(ppwl.Axel_Actual_Weight);

                                z++;
                            }
                            dynamicWeight();
                        }

                    }
                    catch
                    { }
                    // An empty or non-numeric vehicle type becomes 0 for the registration and card
                    // queries.
                    long n = 0;
                    try
                    {
                        n = long.Parse(ddlCargo.SelectedValue);
                    }
                    catch
                    {
                        n = 0;
                    }
                    List<BusinessLayer.BusinessEntities.Transporter.VehicleRegistration> pvl = pv.GetVehicleReg(n, PDetails.Permit_Application_No);
                    // dynamicRegistration numbers its boxes from 1 (txtVR1, txtCR1, ...), so the
                    // counter starts at 1 and follows the order of the stored list.
                    int y = 1;
                    if (pvl != null)
                    {
                        foreach (BusinessLayer.BusinessEntities.Transporter.VehicleRegistration ppv in pvl)
                        {
                            TextBox tyour = (TextBox)phAxel.FindControl("txtVR" + y);
                            tyour.Text = ppv.Registration_No;
                            TextBox tyourc = (TextBox)phAxel.FindControl("txtCR" + y);
                            tyourc.Text = ppv.Certificate_No;
                            y++;
                        }

                    }

                    List<BusinessLayer.BusinessEntities.Transporter.HorseRegistration> phr = hr.GetHorseReg(n, PDetails.Permit_Application_No);
                    // For each stored registration card, the link row trlnkHorseN is shown with
                    // the stored file name. The slot's required validator is hidden because a file
                    // already exists. The link is registered for full postback here because it is
                    // created in code, after the fixed links near the top were registered.
                    int yh = 1;
                    if (phr != null)
                    {
                        foreach (BusinessLayer.BusinessEntities.Transporter.HorseRegistration pphr in phr)
                        {
                            LinkButton ell = (LinkButton)phHorse.FindControl("lnkHorse" + yh);
                            ell.Text = pphr.Horse_FileName;
                            RequiredFieldValidator erl = (RequiredFieldValidator)phHorse.FindControl("rfvHorse" + yh);
                            erl.Visible = false;
                            TableRow telnk = (TableRow)phHorse.FindControl("trlnkHorse" + yh);
                            telnk.Visible = true;
                            scriptMgr.RegisterPostBackControl((LinkButton)phHorse.FindControl("lnkHorse" + yh));
                            yh++;
                        }

                    }

                    BusinessLayer.BusinessEntities.Admin.CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                    BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
                    // xh stays 0 when no height record exists, so any positive height then counts
                    // as above the threshold.
                    float xh = 0;
                    BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph1 = ph.GetVHeight();
                    if (ph1 != null)
                    {
                        xh = float.Parse(Convert.ToString(ph1.Height));
                    }
                    // The category for the stored width decides the police, route survey,
                    // advertisement and escort rows. When no category matches, these rows keep
                    // their markup visibility. txtWidth_TextChanged applies the same rules on
                    // later edits.
                    BusinessLayer.BusinessEntities.Admin.CategoryDetails p = cd.CheckCategoryDetails(pxw);
                    if (p != null)
                    {
                        int y1 = 1;
                        // The escort dropdowns live in phEscort, but the txtEVR boxes are looked
                        // up through phAxel. FindControl on a placeholder searches its whole
                        // naming container, so it reaches controls created in phEscort as long as
                        // both placeholders share that container.
                        if (pev != null)
                        {
                            foreach (BusinessLayer.BusinessEntities.Transporter.EVRegistration ppv1 in pev)
                            {
                                DropDownList tyour = (DropDownList)phEscort.FindControl("ddlEType" + y1);
                                tyour.SelectedValue = Convert.ToString(ppv1.Vehicle_SNO);
                                TextBox tyourc = (TextBox)phAxel.FindControl("txtEVR" + y1);
                                tyourc.Text = ppv1.Registration_No;

                                y1++;
                            }
                        }
                        // A "yes" police-letter rule shows the police upload rows and the police
                        // and vehicle count rows together.
                        if (p.Letter_Trafic_Police == "yes")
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
                        // A height above the threshold record shows the Tanesco upload rows.
                        if (pxh > xh)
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
                        if (p.Survey_Route_Report == "yes")
                        {
                            trERoute.Visible = true;
                            trgRoute.Visible = true;
                        }
                        else
                        {
                            trERoute.Visible = false;
                            trgRoute.Visible = false;
                        }
                        if (p.Advertisement == "yes")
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
                        // phEscort itself is shown only when the category needs escort vehicles;
                        // ERegistration has already added or skipped its rows.
                        if (p.No_Of_Escor_Veh > 0)
                        {
                            phEscort.Visible = true;

                        }
                        else
                        {
                            phEscort.Visible = false;

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Refills ddlDCargo with an empty-valued placeholder followed by each load type, using the
        /// name as text and the SNO as value. Page_Load selects the stored type by its text, and
        /// btnSubmit_Click saves both text and value.
        /// </summary>
        public void dynamicLoad()
        {
            ddlDCargo.Items.Clear();
            ddlDCargo.Items.Add(new ListItem("Select Load Type", ""));
            List<BusinessLayer.BusinessEntities.Admin.Load> po = ld.GetLoads();
            if (po != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.Load vt in po)
                {
                    ddlDCargo.Items.Add(new ListItem(vt.Load_Name, Convert.ToString(vt.SNO)));
                }
            }
        }
        /// <summary>
        /// Same pattern for ddlLoad: a placeholder with an empty value, then each load category
        /// named by LoadC_Name with its SNO as value.
        /// </summary>
        public void dynamicLoadC()
        {
            ddlLoad.Items.Clear();
            ddlLoad.Items.Add(new ListItem("Select Load Category", ""));
            List<BusinessLayer.BusinessEntities.Admin.LoadC> po = ldc.GetLoadCs();
            if (po != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.LoadC vt in po)
                {
                    ddlLoad.Items.Add(new ListItem(vt.LoadC_Name, Convert.ToString(vt.SNO)));
                }
            }
        }
        /// <summary>
        /// Sends the transporter document named by lnkTrans as a download from the /Transporter/
        /// subfolder. The application is reloaded only to confirm that pID matches a record. The
        /// file name itself comes from the link text kept in view state, and Response.End stops the
        /// page once the file is written.
        /// </summary>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);

            if (PDetails != null)
            {
                string path = f_Path + "/Transporter/";
                Response.Clear();
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(path + lnkTrans.Text);
                Response.End();
            }
        }
        /// <summary>
        /// Saves the edited application. Page.IsValid includes the captcha check and the size
        /// checks of the cv*_ServerValidate handlers, so nothing is written when any of them fails.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.OverloadGVM opg = new BusinessLayer.BusinessEntities.Admin.OverloadGVM();
                    BusinessLayer.BusinessEntities.Admin.OverloadAxel ola = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
                    BusinessLayer.BusinessEntities.Admin.AxelDetails ad = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wl = new BusinessLayer.BusinessEntities.Admin.WeightTicketAxel();
                    BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wlg = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
                    // The stored record supplies the current status and the permit application
                    // number that keys every related row. It also supplies the stored file names
                    // and content types, which are kept when no new file is posted.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus ps = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.PermitComments pc = new BusinessLayer.BusinessEntities.Employee.PermitComments();
                    BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
                    BusinessLayer.BusinessEntities.Admin.P_Vehicle po = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                    BusinessLayer.BusinessEntities.Transporter.VehicleRegistration pv = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();
                    BusinessLayer.BusinessEntities.Transporter.EVRegistration ev = new BusinessLayer.BusinessEntities.Transporter.EVRegistration();
                    BusinessLayer.BusinessEntities.Admin.PermitAmount pa = new BusinessLayer.BusinessEntities.Admin.PermitAmount();
                    BusinessLayer.BusinessEntities.Admin.Surcharge sc = new BusinessLayer.BusinessEntities.Admin.Surcharge();
                    BusinessLayer.BusinessEntities.Admin.PermitDays pdays = new BusinessLayer.BusinessEntities.Admin.PermitDays();
                    BusinessLayer.BusinessEntities.Admin.EText et = new BusinessLayer.BusinessEntities.Admin.EText();
                    BusinessLayer.BusinessEntities.Admin.SText apt = new BusinessLayer.BusinessEntities.Admin.SText();
                    BusinessLayer.BusinessEntities.Admin.S_SMTP smtps = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                    BusinessLayer.BusinessEntities.Transporter.TRI_Info ltrai = new BusinessLayer.BusinessEntities.Transporter.TRI_Info();
                    BusinessLayer.BusinessEntities.Transporter.TRA_Reg_Sta ltrags = new BusinessLayer.BusinessEntities.Transporter.TRA_Reg_Sta();
                    BusinessLayer.BusinessEntities.Admin.MIS_OLP LMIS = new BusinessLayer.BusinessEntities.Admin.MIS_OLP();
                    BusinessLayer.BusinessEntities.Admin.MIS_OLPC LMISC = new BusinessLayer.BusinessEntities.Admin.MIS_OLPC();
                    BusinessLayer.BusinessEntities.Employee.UserDetails ude = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    BusinessLayer.BusinessEntities.Admin.SText smt = new BusinessLayer.BusinessEntities.Admin.SText();
                    BusinessLayer.BusinessEntities.Admin.S_SMS sms = new BusinessLayer.BusinessEntities.Admin.S_SMS();
                    BusinessLayer.BusinessEntities.Transporter.HorseRegistration hr = new BusinessLayer.BusinessEntities.Transporter.HorseRegistration();
                    if (PDetails != null)
                    {
                        // Only these four statuses stop the save here; Page_Load already
                        // redirected away for three more statuses on the first request.
                        if (PDetails.Status == "Issued Permit")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        else if (PDetails.Status == "Approved for Payment")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        else if (PDetails.Status == "Fee Paid")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        else if (PDetails.Status == "Invoice Expired")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    BusinessLayer.BusinessEntities.Transporter.Permit pmts = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    // The current height threshold, permit days, fee, surcharge, email text, SMS
                    // text and SMTP records are looked up. The ids of those found are stored on
                    // the new GVM row, and a missing record leaves the matching wlg property
                    // unset.
                    float xh = 0;
                    BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph1 = ph.GetVHeight();
                    if (ph1 != null)
                    {
                        xh = float.Parse(Convert.ToString(ph1.Height));
                    }
                    BusinessLayer.BusinessEntities.Admin.PermitDays pdays1 = pdays.GetVDays();
                    if (pdays1 != null)
                    {
                        wlg.PDays = pdays1.SNO;
                    }
                    BusinessLayer.BusinessEntities.Admin.PermitAmount pa1 = pa.GetVFee();
                    if (pa1 != null)
                    {
                        wlg.PFee = pa1.Permit_Fee_SNO;
                    }
                    BusinessLayer.BusinessEntities.Admin.Surcharge sc1 = sc.getSurcharge();
                    if (sc1 != null)
                    {
                        wlg.PSurcharge = sc1.Sno;
                    }
                    BusinessLayer.BusinessEntities.Admin.EText et1 = et.getEText();
                    if (et1 != null)
                    {
                        wlg.EText = et1.SNO;
                    }
                    BusinessLayer.BusinessEntities.Admin.SText aph1 = apt.getSText();
                    if (aph1 != null)
                    {
                        wlg.SText = aph1.SNO;
                    }
                    BusinessLayer.BusinessEntities.Admin.S_SMTP smtps1 = smtps.getSMTPText();
                    if (smtps1 != null)
                    {
                        wlg.SMTP = smtps1.SNO;
                    }
                    // Working values: bl turns false when details are missing for "others", and
                    // ods6 is the total posted axle weight. df is the allowed gross weight, ods1
                    // the difference between the two, and ods the gross overload charge. ods7
                    // turns false once any axle is over its limit, and ds and os hold the allowed
                    // weight and excess of the current axle.
                    bool bl = true;
                    long ds = 0, os = 0;
                    long df = 0;
                    decimal ods = 0;
                    long ods1 = 0;
                    long ods2 = 0;
                    long ods6 = 0;
                    decimal xpw = decimal.Parse(txtWidth.Text);
                    float xph = float.Parse(txtHeight.Text);
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wltg = wl.GetSurchargeRate();
                    double tsur = wltg.Surcharge_Rate;
                    string wapp = PDetails.Permit_Application_No;
                    // wlgc is read now, before DeleteGVM removes the same row further down. Its
                    // Weight_Ticket_SNo is needed to delete the old axle rows and surcharge.
                    BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wlgc = wlg.GetWeightNo(PDetails.Permit_Application_No);
                    pd.Application_No = pID;
                    pd.Permit_Application_No = PDetails.Permit_Application_No;
                    wlg.Permit_Application_No = PDetails.Permit_Application_No;
                    if (!string.IsNullOrEmpty(txtJDate.Text))
                    {
                        pd.Application_Date = Convert.ToDateTime(txtJDate.Text);
                    }

                    // A cargo name whose text is "others" needs cargo details. bl only records the
                    // gap; its message is shown after the other checks, before any record is
                    // deleted or re-added.
                    if (ddlCName.SelectedItem.Text.ToLower() == "others")
                    {
                        if (string.IsNullOrEmpty(txtCDetails.Text.Trim()))
                        {
                            bl = false;
                        }
                    }
                    pd.Cargo_Type = ddlCargo.SelectedValue;
                    pd.Cargo_Name = long.Parse(ddlCName.SelectedValue);
                    pd.Cargo_Details = txtCDetails.Text;
                    wlg.Cargo_Details = txtCDetails.Text;
                    // The phone number is stored with the prefix "255", which Page_Load removes
                    // again for display.
                    pd.Trailer_No = "255" + txtTP.Text.Trim();
                    pd.Axel_Configuration = ddlAC.SelectedItem.Text;
                    wlg.Axel_Configuration = ddlAC.SelectedItem.Text;
                    string ac = ddlAC.SelectedItem.Text;
                    // The axle configuration text is split into groups by treating '-' and '+' as
                    // '.'; for example "2-3+3" becomes "2.3.3" and the groups "2", "3", "3". One
                    // txtWeight box is read per group, so the total counts txtWeight0 up to the
                    // group count minus one. For example, 7000, 16000 and 17000 give ods6 = 40000.
                    string ac1 = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.');
                    string[] ody1 = ac1.Split('.');
                    for (int ody2 = 0; ody2 < ody1.Length; ody2++)
                    {
                        ods6 = ods6 + long.Parse(((TextBox)phPermit.FindControl("txtWeight" + ody2)).Text);
                    }
                    long getc = long.Parse(ddlCargo.SelectedValue);
                    long gvm = 0;
                    // AxelCount_UP returns the gross limit for this vehicle type and
                    // configuration. Total_GVM becomes df and the allowed weight on the GVM row,
                    // and Gvm_Cal_Sno keys the per-axle limits used below. Without a record, df
                    // stays 0.
                    BusinessLayer.BusinessEntities.Admin.AxelDetails acu = ad.AxelCount_UP(getc, ddlAC.SelectedItem.Text);
                    if (acu != null)
                    {
                        df = acu.Total_GVM;
                        wlg.GVM_Allowed_Weight = df;
                        gvm = acu.Gvm_Cal_Sno;
                    }
                    wlg.GVM_Actual_Weight = ods6;
                    // The gross overload is the posted total minus the limit. For example, ods6
                    // 40000 and df 38000 give ods1 2000; GVMODWeight(2000) picks a charge record
                    // whose Charge_Amount becomes ods and the GVM fee, and whose
                    // Over_Gvm_Charg_Sno is stored as GVM_Surcharge_Amount. At or below the limit,
                    // all three GVM overload fields are set to 0.
                    ods1 = ods6 - df;
                    if (ods1 > 0)
                    {
                        BusinessLayer.BusinessEntities.Admin.OverloadGVM OPG = opg.GVMODWeight(ods1);
                        wlg.Overload_GVM_Weight = ods1;

                        if (OPG != null)
                        {
                            wlg.GVM_Surcharge_Amount = OPG.Over_Gvm_Charg_Sno;
                            wlg.Overload_GVM_Fee = OPG.Charge_Amount;
                            ods = OPG.Charge_Amount;
                        }
                    }
                    else
                    {
                        wlg.Overload_GVM_Weight = 0;
                        wlg.Overload_GVM_Fee = 0;
                        wlg.GVM_Surcharge_Amount = 0;
                    }
                    // The total weight comes from txtWT, which dynamicWeight keeps as the sum of
                    // the axle weight boxes. The dimensions come from the laden values.
                    pd.Total_Weight = long.Parse(txtWT.Text.Trim());
                    pd.Total_Height = decimal.Parse(txtHeight.Text.Trim());
                    pd.Total_Length = decimal.Parse(txtLength.Text.Trim());
                    pd.Total_Width = decimal.Parse(txtWidth.Text.Trim());
                    pd.Mass_Weight = long.Parse(txtMass.Text);
                    pd.Route_From = txtFrom.Text;
                    wlg.Route_From = txtFrom.Text;
                    pd.Route_To = txtTo.Text;
                    wlg.Route_To = txtTo.Text;
                    pd.Route_Via = txtVia.Text;
                    wlg.Route_Via = txtVia.Text;
                    // The GVM row takes the signed-in contact name as transporter name, and a
                    // fixed text as driver.
                    wlg.Transporter_Name = Session["Contact"].ToString();
                    wlg.Driver = "Driver";
                    // Every saved update puts the application back to the status "Process".
                    pd.Status = "Process";
                    if (fuHire.HasFile)
                    {
                        string pathu = f_Path + "/Hire/" + PDetails.Hire_FileName;
                        if (File.Exists(pathu))
                        {
                            File.Delete(pathu);
                        }
                        string filename = Path.GetFileName(fuHire.FileName);
                        fuHire.SaveAs(f_Path + "/Hire/" + wapp + "_" + filename);
                        pd.Hire_FileName = wapp + "_" + filename;
                        pd.Hire_CT = fuHire.PostedFile.ContentType;
                    }
                    else
                    {
                        // For the hire document only, an empty lnkHire clears the name and type
                        // instead of copying them. ddlCargo_SelectedIndexChanged empties lnkHire
                        // when the chosen vehicle type has no stored registrations.
                        if (lnkHire.Text == "")
                        {
                            pd.Hire_FileName = "";
                            pd.Hire_CT = "";
                        }
                        else
                        {
                            pd.Hire_FileName = PDetails.Hire_FileName;
                            pd.Hire_CT = PDetails.Hire_CT;
                        }
                    }
                    if (fuImages.HasFile)
                    {
                        string pathu1 = f_Path + "/Drawings/" + PDetails.Cargo_Drawings;
                        if (File.Exists(pathu1))
                        {
                            File.Delete(pathu1);
                        }
                        string filename = Path.GetFileName(fuImages.FileName);
                        fuImages.SaveAs(f_Path + "/Drawings/" + wapp + "_" + filename);
                        pd.Cargo_Drawings = wapp + "_" + filename;
                        pd.Drawings_CT = fuImages.PostedFile.ContentType;
                    }
                    else
                    {
                        pd.Cargo_Drawings = PDetails.Cargo_Drawings;
                        pd.Drawings_CT = PDetails.Drawings_CT;
                    }
                    // The Tanesco document is handled only when the posted height is above the
                    // threshold, and the threshold record's SNO is then also stored on the GVM
                    // row. At or below the threshold, pd keeps its unset Tanesco fields.
                    if (xph > xh)
                    {
                        if (ph1 != null)
                        {
                            wlg.TANESCO = ph1.SNO;
                        }
                        if (fuTanesco.HasFile)
                        {
                            string patht3 = f_Path + "/Tanesco/" + PDetails.Tanesco_Required;
                            if (File.Exists(patht3))
                            {
                                File.Delete(patht3);
                            }
                            string filename = Path.GetFileName(fuTanesco.FileName);
                            fuTanesco.SaveAs(f_Path + "/Tanesco/" + wapp + "_" + filename);
                            pd.Tanesco_Required = wapp + "_" + filename;
                            pd.Tanesco_CT = fuTanesco.PostedFile.ContentType;
                        }
                        else
                        {
                            pd.Tanesco_Required = PDetails.Tanesco_Required;
                            pd.Tanesco_CT = PDetails.Tanesco_CT;
                        }

                    }
                    // The weight ticket is handled on every save, whatever the weight.
                    if (fuTan.HasFile)
                    {
                        string patht3 = f_Path + "/Weight/" + PDetails.Weight_Ticket;
                        if (File.Exists(patht3))
                        {
                            File.Delete(patht3);
                        }
                        string filename = Path.GetFileName(fuTan.FileName);
                        fuTan.SaveAs(f_Path + "/Weight/" + wapp + "_" + filename);
                        pd.Weight_Ticket = wapp + "_" + filename;
                        pd.Weight_CT = fuTan.PostedFile.ContentType;
                    }
                    else
                    {
                        pd.Weight_Ticket = PDetails.Weight_Ticket;
                        pd.Weight_CT = PDetails.Weight_CT;
                    }
                    BusinessLayer.BusinessEntities.Admin.CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                    // The width category decides which documents are handled. pd.No_Of_Escor_Veh
                    // receives the category's Dim_Cat_Sno. The police letter, with its police and
                    // vehicle counts, and the advertisement are read only when the category asks
                    // for them.
                    BusinessLayer.BusinessEntities.Admin.CategoryDetails p = cd.CheckCategoryDetails(xpw);
                    if (p != null)
                    {
                        pd.No_Of_Escor_Veh = p.Dim_Cat_Sno;
                        if (p.Letter_Trafic_Police == "yes")
                        {
                            if (fuPolice.HasFile)
                            {
                                string pathp = f_Path + "/Police/" + PDetails.Letter_Trafic_Police;
                                if (File.Exists(pathp))
                                {
                                    File.Delete(pathp);
                                }
                                string filename = Path.GetFileName(fuPolice.FileName);
                                fuPolice.SaveAs(f_Path + "/Police/" + wapp + "_" + filename);
                                pd.Letter_Trafic_Police = wapp + "_" + filename;
                                pd.Police_CT = fuPolice.PostedFile.ContentType;
                            }
                            else
                            {
                                pd.Letter_Trafic_Police = PDetails.Letter_Trafic_Police;
                                pd.Police_CT = PDetails.Police_CT;
                            }
                            // The counts are parsed only in the police case, which is the only
                            // case where txtNOP and txtNOV are shown.
                            pd.No_Polices = long.Parse(txtNOP.Text);
                            pd.No_Vehicles = long.Parse(txtNOV.Text);

                        }
                        if (p.Advertisement == "yes")
                        {
                            if (fuAdvg.HasFile)
                            {
                                string patha = f_Path + "/Advg/" + PDetails.Advertisement;
                                if (File.Exists(patha))
                                {
                                    File.Delete(patha);
                                }
                                string filename = Path.GetFileName(fuAdvg.FileName);
                                fuAdvg.SaveAs(f_Path + "/Advg/" + wapp + "_" + filename);
                                pd.Advertisement = wapp + "_" + filename;
                                pd.Advg_CT = fuAdvg.PostedFile.ContentType;
                            }
                            else
                            {
                                pd.Advertisement = PDetails.Advertisement;
                                pd.Advg_CT = PDetails.Advg_CT;
                            }
                        }

                    }
                    // The laden mass picks a mass rule. When its Doc1_Required is "yes", the mass
                    // document follows the replace rule; otherwise pd keeps its unset mass fields.
                    decimal opw = decimal.Parse(txtMass.Text);
                    BusinessLayer.BusinessEntities.Admin.MassWeight om = mw.CheckMassWeight(opw);
                    if (om != null)
                    {
                        if (om.Doc1_Required == "yes")
                        {
                            if (fuMass.HasFile)
                            {
                                string patha = f_Path + "/Mass/" + PDetails.Mas_FileName;
                                if (File.Exists(patha))
                                {
                                    File.Delete(patha);
                                }
                                string filename = Path.GetFileName(fuMass.FileName);
                                fuMass.SaveAs(f_Path + "/Mass/" + wapp + "_" + filename);
                                pd.Mas_FileName = wapp + "_" + filename;
                                pd.Mas_CT = fuMass.PostedFile.ContentType;
                            }
                            else
                            {
                                pd.Mas_FileName = PDetails.Mas_FileName;
                                pd.Mas_CT = PDetails.Mas_CT;
                            }
                        }
                    }
                    // The indivisible-load document follows the replace rule on every save.
                    if (fuIND.HasFile)
                    {
                        string patha = f_Path + "/Indivisible/" + PDetails.Indivi_FileName;
                        if (File.Exists(patha))
                        {
                            File.Delete(patha);
                        }
                        string filename = Path.GetFileName(fuIND.FileName);
                        fuIND.SaveAs(f_Path + "/Indivisible/" + wapp + "_" + filename);
                        pd.Indivi_FileName = wapp + "_" + filename;
                        pd.Indivi_CT = fuIND.PostedFile.ContentType;
                    }
                    else
                    {
                        pd.Indivi_FileName = PDetails.Indivi_FileName;
                        pd.Indivi_CT = PDetails.Indivi_CT;
                    }

                    pd.Torre_Regno = txtCReg.Text.Trim();
                    // Hauler details are stored only for OwnHire "2". For any other choice they
                    // are saved as empty strings, which clears any earlier hauler data.
                    if (ddlVeh.SelectedValue == "2")
                    {
                        pd.Hauler_Name = txtHApp.Text;
                        pd.Hauler_City = txtHCity.Text;
                        pd.Hauler_Street = txtHSt.Text;
                        pd.Hauler_Country = txtHCou.Text;
                        pd.Hauler_Zip = txtHZip.Text;
                        pd.Hauler_Email = txtHEmail.Text;
                        pd.Hauler_Fax = txtHFax.Text;
                        pd.Hauler_Telephone = txtHTel.Text;

                    }
                    else
                    {
                        pd.Hauler_Name = string.Empty;
                        pd.Hauler_City = string.Empty;
                        pd.Hauler_Street = string.Empty;
                        pd.Hauler_Country = string.Empty;
                        pd.Hauler_Zip = string.Empty;
                        pd.Hauler_Email = string.Empty;
                        pd.Hauler_Fax = string.Empty;
                        pd.Hauler_Telephone = string.Empty;
                    }
                    // The start and end dates are parsed from the boxes; txtTo1 is filled by
                    // txtDate_TextChanged or from the stored end date.
                    pd.Date_Transport = DateTime.Parse(txtJDate.Text);
                    pd.To_Transport = DateTime.Parse(txtTo1.Text);
                    // The load type and category are stored both as display text, which Page_Load
                    // later matches with FindByText, and as their numeric values.
                    pd.CargoLoad = ddlDCargo.SelectedItem.Text;
                    pd.CargoLoadNo = long.Parse(ddlDCargo.SelectedValue);
                    pd.LoadCat = ddlLoad.SelectedItem.Text;
                    pd.LoadNo = long.Parse(ddlLoad.SelectedValue);
                    pd.OwnHire = ddlVeh.SelectedValue;
                    // Duplicate check on vehicle registrations: each txtVR box, from 1 to the
                    // vehicle type's registration count, is compared with every other box. The
                    // first equal pair sets vb to false and ends both loops. For example, boxes
                    // "A", "B", "A" match at i = 1, j = 3.
                    bool vb = true, vo = true; string vn = "", vn1 = "";
                    int vi = 0;
                    // RegCount gives the number of registration slots for the vehicle type. The
                    // same count drives the card slots and the re-added registrations below.
                    BusinessLayer.BusinessEntities.Admin.P_Vehicle PO = po.RegCount(long.Parse(ddlCargo.SelectedValue));
                    vi = PO.NO_Registrations;
                    for (int i = 1; i < vi + 1; i++)
                    {
                        vn = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                        for (int j = 1; j < vi + 1; j++)
                        {
                            if (i != j)
                            {
                                if (vn == ((TextBox)phAxel.FindControl("txtVR" + j)).Text)
                                {
                                    vb = false;
                                    break;
                                }
                            }
                        }
                        if (vb == false)
                        {
                            break;
                        }
                    }
                    if (vb == true)
                    {
                        // The escort checks run only when the vehicle numbers are distinct. vo
                        // turns false when any vehicle number equals an escort number, or when two
                        // escort numbers are equal. Both loops reach the txtEVR boxes in phEscort
                        // through phAxel's naming container.
                        if (p != null)
                        {
                            if (p.No_Of_Escor_Veh > 0)
                            {
                                for (int i = 1; i < vi + 1; i++)
                                {

                                    vn = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                                    for (int k = 1; k < p.No_Of_Escor_Veh + 1; k++)
                                    {

                                        if (vn == ((TextBox)phAxel.FindControl("txtEVR" + k)).Text)
                                        {
                                            vo = false;
                                            break;
                                        }
                                    }
                                    if (vo == false)
                                    {
                                        break;
                                    }

                                }
                                // The check at the top of this loop stops the escort-to-escort
                                // comparison when the first pass has already found a clash.
                                for (int k1 = 1; k1 < p.No_Of_Escor_Veh + 1; k1++)
                                {
                                    if (vo == false)
                                    {
                                        break;
                                    }
                                    vn1 = ((TextBox)phAxel.FindControl("txtEVR" + k1)).Text;
                                    for (int k2 = 1; k2 < p.No_Of_Escor_Veh + 1; k2++)
                                    {
                                        if (k1 != k2)
                                        {
                                            if (vn1 == ((TextBox)phAxel.FindControl("txtEVR" + k2)).Text)
                                            {
                                                vo = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (vo == false)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // ids lists, comma-separated, the Gvm_Cal_Sno of each per-axle limit record
                    // for this gross-weight calculation. After the split, ids1[y] is paired with
                    // axle group ody1[y], so the list must have at least one entry per group. For
                    // example, records 11 and 12 give "11,12" and then ids1 = {"11", "12"}.
                    string ids = ""; string[] ids1;
                    List<BusinessLayer.BusinessEntities.Admin.AxelDetails> lstp =
                        ad.AxelWeight_SNo_List(acu.Gvm_Cal_Sno);
                    foreach (BusinessLayer.BusinessEntities.Admin.AxelDetails pd1 in lstp)
                    {
                        if (string.IsNullOrEmpty(ids))
                        {
                            ids = pd1.Gvm_Cal_Sno.ToString();
                        }
                        else
                        {
                            ids = ids + "," + pd1.Gvm_Cal_Sno.ToString();
                        }
                    }
                    ids1 = ids.Split(',');
                    bool ods7 = true;
                    // Each group's posted weight is compared with its allowed weight from
                    // AxelWeight_Auto_SNO, and the first group over its limit sets ods7 to false.
                    // Groups without a limit record are skipped.
                    for (int y = 0; y < ody1.Length; y++)
                    {
                        ods2 = long.Parse(((TextBox)phPermit.FindControl("txtWeight" + y)).Text);
                        BusinessLayer.BusinessEntities.Admin.AxelDetails ah1 = ad.AxelWeight_Auto_SNO(ac, long.Parse(ody1[y].ToString()), gvm, long.Parse(ids1[y].ToString()));
                        if (ah1 != null)
                        {
                            ds = ah1.Axel_Allowed_Weight;
                            os = ods2 - ds;
                            if (os > 0)
                            {
                                ods7 = false;
                                break;
                            }
                        }
                    }
                    // This applies when neither drawings nor a weight ticket were stored earlier
                    // and the load is over the gross limit or any axle limit. Both files must then
                    // be posted in this request. Each missing upload shows its message label, and
                    // the handler returns before any record is deleted or re-added.
                    if (string.IsNullOrEmpty(lnkImages.Text) && (string.IsNullOrEmpty(lnkEWeight.Text)))
                    {
                        if (ods1 > 0 || ods7 == false)
                        {
                            if (!fuImages.HasFile || !fuTan.HasFile)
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
                                return;
                            }
                        }
                    }
                    // The outcomes are checked in order: missing cargo details, duplicate
                    // registrations, then the actual save. The first two show a message and leave
                    // the stored records as they were.
                    if (bl == false)
                    {
                        lblCDetails.Visible = true;
                        txtCDetails.Focus();
                    }
                    else if (vb == false || vo == false)
                    {
                        Alert1(this.Page, "Duplicate registration numbers are not allowed");
                    }
                    else
                    {
                        // odr tells whether card records already exist for this application and
                        // vehicle type. That decides below whether posted cards update rows in
                        // place or all old cards are removed and re-added.
                        BusinessLayer.BusinessEntities.Transporter.HorseRegistration odr = hr.GetSNO(PDetails.Permit_Application_No, long.Parse(ddlCargo.SelectedValue));
                        BusinessLayer.BusinessEntities.Employee.AddComments ac1s = new BusinessLayer.BusinessEntities.Employee.AddComments();

                        // The old axle rows, the axle surcharge and the GVM row are removed here
                        // and recreated further down from the posted values.
                        wl.DeleteAxel(wlgc.Weight_Ticket_SNo);
                        wl.DeleteAxelSurcharge(wlgc.Weight_Ticket_SNo);
                        wlg.DeleteGVM(PDetails.Permit_Application_No);
                        if (odr != null)
                        {
                            // Only card slots with a newly posted file lose their old file, which
                            // is found by the name shown in that slot's link.
                            for (int i = 1; i < vi + 1; i++)
                            {

                                if (((FileUpload)phHorse.FindControl("fuHorse" + i)).HasFile)
                                {
                                    string pathhr = f_Path + "/Horse/" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text;
                                    if (File.Exists(pathhr))
                                    {
                                        File.Delete(pathhr);
                                    }

                                }
                            }
                        }
                        // Vehicle registrations, escort registrations and dimension rows are
                        // cleared here and re-added in full further down.
                        pv.DeleteRegistration(PDetails.Permit_Application_No);
                        ev.DeleteERegistration(PDetails.Permit_Application_No);

                        ti.DeleteVehicle(PDetails.Permit_Application_No);
                        // AuditBy unboxes Session["TID"] directly, so this cast needs the session
                        // to hold a long. Elsewhere the same value is parsed from its text.
                        pd.AuditBy = (long)Session["TID"];
                        pd.UpdatePermit(pd);
                        // Nine dimension rows are written in the fixed order Page_Load reads back
                        // by position. Length, Height, Width and Mass carry unladen, load and
                        // laden values, and the last five rows carry only a laden value. ti is
                        // reused, so each row sets every property it writes.
                        ti.Application_No = PDetails.Permit_Application_No;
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
                        long swl = 0;
                        // AddWeightGVM stores the GVM row and returns its ticket number. Every
                        // axle row and the surcharge row below are linked to that number.
                        swl = wlg.AddWeightGVM(wlg);

                        if (odr != null)
                        {

                            for (int i = 1; i < vi + 1; i++)
                            {
                                if (((FileUpload)phHorse.FindControl("fuHorse" + i)).HasFile)
                                {
                                    hr.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                                    hr.Permit_App_No = PDetails.Permit_Application_No;
                                    string horseFileName = Path.GetFileName(((FileUpload)phHorse.FindControl("fuHorse" + i)).FileName);
                                    ((FileUpload)phHorse.FindControl("fuHorse" + i)).SaveAs(f_Path + "/Horse/" + wapp + "_" + i + "_" + horseFileName);
                                    hr.Horse_CT = ((FileUpload)phHorse.FindControl("fuHorse" + i)).PostedFile.ContentType;

                                    hr.Horse_FileName = wapp + "_" + i + "_" + horseFileName;
                                    hr.UpdateHorse_Name(hr, PDetails.Permit_Application_No, ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                                }
                            }
                        }
                        else
                        {
                            // No card rows exist for this vehicle type, so every stored card file
                            // and row of the application is deleted. A new row is then added for
                            // each slot that has a posted file.
                            List<BusinessLayer.BusinessEntities.Transporter.HorseRegistration> gethr = hr.GetHorse(PDetails.Permit_Application_No);
                            if (gethr != null)
                            {
                                foreach (BusinessLayer.BusinessEntities.Transporter.HorseRegistration ghr in gethr)
                                {
                                    string pathhr = f_Path + "/Horse/" + ghr.Horse_FileName;
                                    if (File.Exists(pathhr))
                                    {
                                        File.Delete(pathhr);
                                    }
                                }
                            }
                            hr.DeleteHorse(PDetails.Permit_Application_No);
                            for (int i = 1; i < vi + 1; i++)
                            {
                                if (((FileUpload)phHorse.FindControl("fuHorse" + i)).HasFile)
                                {
                                    hr.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                                    hr.Permit_App_No = PDetails.Permit_Application_No;
                                    string horseFileName = Path.GetFileName(((FileUpload)phHorse.FindControl("fuHorse" + i)).FileName);
                                    ((FileUpload)phHorse.FindControl("fuHorse" + i)).SaveAs(f_Path + "/Horse/" + wapp + "_" + i + "_" + horseFileName);
                                    hr.Horse_CT = ((FileUpload)phHorse.FindControl("fuHorse" + i)).PostedFile.ContentType;
                                    hr.Horse_FileName = wapp + "_" + i + "_" + horseFileName;
                                    hr.AddHorseRegistration(hr);
                                }
                            }
                        }

                        // One registration row is added per slot, using the posted vehicle and
                        // certificate numbers.
                        for (int i = 1; i < vi + 1; i++)
                        {
                            pv.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                            pv.Permit_App_No = PDetails.Permit_Application_No;
                            pv.Registration_No = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                            pv.Certificate_No = ((TextBox)phAxel.FindControl("txtCR" + i)).Text;
                            pv.AddVehicleRegistration(pv);

                        }
                        // Escort rows are added from each ddlETypeN and txtEVRN when the width
                        // category has escort vehicles.
                        if (p != null)
                        {
                            if (p.No_Of_Escor_Veh > 0)
                            {
                                for (int i = 1; i < p.No_Of_Escor_Veh + 1; i++)
                                {
                                    ev.Vehicle_SNO = long.Parse(((DropDownList)phEscort.FindControl("ddlEType" + i)).SelectedValue);
                                    ev.Permit_App_No = PDetails.Permit_Application_No;
                                    ev.Registration_No = ((TextBox)phAxel.FindControl("txtEVR" + i)).Text;
                                    ev.AddEVehicleRegistration(ev);

                                }
                            }
                        }

                        // Per-axle fees: for each group the row stores its axle number, actual
                        // weight, spacing from phPermit1 and allowed weight. An overload picks a
                        // charge record with AxelODWeight. For a limit record with GSno 1 to 4,
                        // the adjusted weight and fee come from Group1 to Group4; otherwise
                        // Adjusted_Weight is Over_Charg_Sno and the fee is Charge_Amount. ld sums
                        // the fees. For example, actual 9000, allowed 8000 and GSno 2 give an
                        // overload of 1000 and the fee of.Group2.
                        decimal ld = 0;
                        for (int y = 0; y < ody1.Length; y++)
                        {
                            wl.Weight_Ticket_SNo = swl;
                            wl.Axel_No = ody1[y].ToString();
                            ods2 = long.Parse(((TextBox)phPermit.FindControl("txtWeight" + y)).Text);
                            wl.Axel_Actual_Weight = ods2;
                            wl.Axle_Space = ((TextBox)phPermit1.FindControl("txtSpace" + y)).Text;
                            BusinessLayer.BusinessEntities.Admin.AxelDetails ah2 = ad.AxelWeight_Auto_SNO(ac, long.Parse(ody1[y].ToString()), gvm, long.Parse(ids1[y].ToString()));
                            if (ah2 != null)
                            {
                                ds = ah2.Axel_Allowed_Weight;
                                wl.Axel_Allowed_Weight = ds;
                                os = ods2 - ds;
                                if (os > 0)
                                {
                                    wl.Overload_Weight = os;
                                    BusinessLayer.BusinessEntities.Admin.OverloadAxel of = ola.AxelODWeight(wl.Overload_Weight);
                                    if (of != null)
                                    {
                                        wl.Adjusted_Weight = of.Over_Charg_Sno;
                                        if (ah2.GSno == 1 && ah2.GSno != null)
                                        {
                                            wl.Adjusted_Weight = (long)of.Group1.Value;
                                        }
                                        if (ah2.GSno == 2 && ah2.GSno != null)
                                        {
                                            wl.Adjusted_Weight = (long)of.Group2.Value;
                                        }
                                        if (ah2.GSno == 3 && ah2.GSno != null)
                                        {
                                            wl.Adjusted_Weight = (long)of.Group3.Value;
                                        }
                                        if (ah2.GSno == 4 && ah2.GSno != null)
                                        {
                                            wl.Adjusted_Weight = (long)of.Group4.Value;
                                        }
                                        wl.Fees = of.Charge_Amount;
                                        // ld adds Charge_Amount only for a GSno outside 1 to 4;
                                        // inside that range the matching group value is added
                                        // instead. Each overloaded axle therefore adds exactly one
                                        // fee to ld.
                                        if (!(ah2.GSno >= 1 && ah2.GSno <= 4))
                                        {
                                            ld = ld + of.Charge_Amount;
                                        }
                                        if (ah2.GSno == 1 && ah2.GSno != null)
                                        {
                                            wl.Fees = of.Group1.Value;
                                            ld = ld + of.Group1.Value;
                                        }
                                        if (ah2.GSno == 2 && ah2.GSno != null)
                                        {
                                            wl.Fees = of.Group2.Value;
                                            ld = ld + of.Group2.Value;
                                        }
                                        if (ah2.GSno == 3 && ah2.GSno != null)
                                        {
                                            wl.Fees = of.Group3.Value;
                                            ld = ld + of.Group3.Value;
                                        }
                                        if (ah2.GSno == 4 && ah2.GSno != null)
                                        {
                                            wl.Fees = of.Group4.Value;
                                            ld = ld + of.Group4.Value;
                                        }

                                    }
                                    else
                                    {
                                        // A missing charge record stores a zero fee for the
                                        // overloaded axle and adds nothing to ld.
                                        wl.Fees = 0;
                                        wl.Surcharge_Rate = 0;
                                        wl.Axel_Surcharge_Amount = 0;
                                    }
                                }
                                else
                                {
                                    wl.Overload_Weight = 0;
                                    wl.Fees = 0;
                                    wl.Surcharge_Rate = 0;
                                    wl.Axel_Surcharge_Amount = 0;
                                }
                            }
                            wl.AddWeightAxel(wl);

                        }
                        // The surcharge row joins both charges: Surcharge holds the axle total ld,
                        // and Axel_GVM_Surcharge holds the gross charge plus ld. For example, ods
                        // 500 and ld 300 give 800.
                        wl.Weight_Ticket_SNo = swl;
                        wl.Surcharge = ld;
                        wl.Axel_GVM_Surcharge = ods + ld;
                        wl.Surcharge_Type = "gvmaxel";
                        wl.AxelSurcharge(wl);
                        // The application is forwarded with status "ALC" and status id 1, marked
                        // as coming from the applicant.
                        ps.Application_No = pID;
                        ps.Status_ID = 1;
                        ps.Status = "ALC";
                        ps.Comments_From = "Applicant";
                        ps.Comments_Forward = "yes";
                        ps.UpdateComments(ps);
                        pc.Application_No = (int)pID;
                        // The applicant's comment is HTML-encoded with named entities. It is
                        // stored both through PermitComments and through AddComments with the
                        // status "Forward to ALC".
                        pc.Comments = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                        pc.InsertComments(pc);
                        ac1s.Application_No = PDetails.Application_No;
                        ac1s.Transporter_ID = PDetails.Transporter_ID;
                        ac1s.Comments = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                        ac1s.FullName = Session["Contact"].ToString();
                        ac1s.Designation = "Applicant";
                        ac1s.Status = "Forward to ALC";
                        ac1s.Status_ID = 0;
                        ac1s.Comments_Given = "Applicant";
                        ac1s.Comments_From = "Applicant";
                        ac1s.InsertComments(ac1s);
                        // An existing permit row gets its status updated through UpdatePStatus.
                        // Any TRA status and TRI rows of the application are deleted.
                        if (pmts.ValidatePermit(PDetails.Permit_Application_No))
                        {
                            pmts.Permit_Application_No = PDetails.Permit_Application_No;
                            pmts.UpdatePStatus(pmts);
                        }
                        if (ltrags.ValidateRegStatus(PDetails.Permit_Application_No))
                        {
                            ltrags.DeleteTRAStatus(PDetails.Permit_Application_No);
                        }
                        if (ltrai.ValidateTRA(PDetails.Permit_Application_No))
                        {
                            ltrai.DeleteTRI(PDetails.Permit_Application_No);
                        }
                        // SMS notices: every mobile listed for "ALC" gets SMS text "1", and the
                        // "DSE" mobile gets text "20", each prefixed with the application number.
                        // The gateway password is stored encoded and passed through DecodeFrom64.
                        // A number that does not contain "255" anywhere gets it as a prefix. Any
                        // failure is swallowed, so the save still reports success.
                        try
                        {
                            BusinessLayer.BusinessEntities.Admin.S_SMS gs = sms.getSMSText();
                            if (gs != null)
                            {
                                List<BusinessLayer.BusinessEntities.Employee.UserDetails> REmp = ude.GetMobileList("ALC");
                                BusinessLayer.BusinessEntities.Admin.SText get1 = smt.GetSMST("1");
                                if (REmp != null)
                                {
                                    foreach (BusinessLayer.BusinessEntities.Employee.UserDetails ude1 in REmp)
                                    {
                                        if (smt.ValidateSMSText("1"))
                                        {
                                            string fd = gs.UserName;
                                            string fd1 = Utility.DecodeFrom64(gs.PWD);
                                            string fd2 = gs.From_Address;
                                            string fd3 = "Application No : " + PDetails.Permit_Application_No + " " + get1.E_Text;
                                            string fd4 = ude1.Mobile_Number;
                                            if (!(fd4.Contains("255")))
                                            {
                                                fd4 = "255" + fd4;
                                            }
                                            string fd5 = gs.Mobile_Service;
                                            BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(fd1, fd, fd2, fd5, fd3, fd4);
                                        }
                                    }
                                }
                            }

                            if (gs != null)
                            {
                                BusinessLayer.BusinessEntities.Employee.UserDetails ude1 = ude.GetMobile("DSE");
                                BusinessLayer.BusinessEntities.Admin.SText get1 = smt.GetSMST("20");
                                if (!string.IsNullOrEmpty(ude1.Mobile_Number))
                                {
                                    if (smt.ValidateSMSText("20"))
                                    {
                                        string fd = gs.UserName;
                                        string fd1 = Utility.DecodeFrom64(gs.PWD);
                                        string fd2 = gs.From_Address;
                                        string fd3 = "Application No : " + PDetails.Permit_Application_No + " " + get1.E_Text;
                                        string fd4 = ude1.Mobile_Number;
                                        if (!(fd4.Contains("255")))
                                        {
                                            fd4 = "255" + fd4;
                                        }
                                        string fd5 = gs.Mobile_Service;
                                        BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(fd1, fd, fd2, fd5, fd3, fd4);
                                    }
                                }
                            }
                        }
                        catch
                        { }

                        // Alert shows the message and then sends the browser to the dashboard.
                        Alert(this.Page, "Your permit application successfully updated");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the save writes its message into the page response.
                    Response.Write(ex.Message);
                }

            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
        }
        private void FillCapctha()
        {
            try
            {
                //Generate random string for captcha text
                //Stores the captcha text in the session for later validation
                string combination = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
                StringBuilder captcha = new StringBuilder();
                // Each of the six characters uses four random bytes read as an unsigned number,
                // taken modulo the 62 characters of combination. For example, a value of 125 gives
                // index 125 % 62 = 1, the character '1'.
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    byte[] buffer = new byte[4];
                    for (int i = 0; i < 6; i++)
                    {
                        rng.GetBytes(buffer);
                        captcha.Append(combination[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)combination.Length)]);
                    }
                }
                Session["captcha"] = captcha.ToString();
                // The tick count makes each image URL different, so the browser fetches a new
                // image instead of showing a cached one. Any failure before this point leaves the
                // earlier session text in place.
                imgCaptcha.ImageUrl = "GenerateCaptcha.aspx?" + DateTime.Now.Ticks.ToString();
            }
            catch
            { }
        }
        /// <summary>
        /// Issues a new captcha text and image URL on request.
        /// </summary>
        protected void imgCaptcha1_Click(object sender, EventArgs e)
        {
            FillCapctha();
        }
        /// <summary>
        /// Compares the typed text with the session text exactly, so case matters. A mismatch fails
        /// the page and puts focus on the box.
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
        /// <summary>
        /// Refills ddlAC with the axle configurations of the selected vehicle type, using each
        /// configuration text as both text and value. When no type is selected, or the lookup
        /// fails, only the placeholder remains. Page_Load relies on that placeholder being selected
        /// afterwards.
        /// </summary>
        public void dynamicAxels()
        {
            try
            {
                ddlAC.Items.Clear();
                ddlAC.Items.Add(new ListItem("Select Axle Configuration", ""));
                BusinessLayer.BusinessEntities.Admin.AxelDetails pd1 = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
                long s = long.Parse(ddlCargo.SelectedValue);
                List<BusinessLayer.BusinessEntities.Admin.AxelDetails> plist = pd1.GetTypeAxel(s);
                foreach (BusinessLayer.BusinessEntities.Admin.AxelDetails pd in plist)
                {
                    ddlAC.Items.Add(new ListItem(pd.Axel_Configuration, pd.Axel_Configuration));
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Refills ddlCName with the cargo names for the selected load type, or for 0 when none is
        /// selected. Each item's value is the cargo SNO that btnSubmit_Click saves as Cargo_Name.
        /// </summary>
        public void dynamicCargoNames()
        {
            ddlCName.Items.Clear();
            ddlCName.Items.Add(new ListItem("Select Load Name", ""));
            long c=0;
            if (string.IsNullOrEmpty(ddlDCargo.SelectedValue))
            {
                c =0;
            }
            else
            {
                c = long.Parse(ddlDCargo.SelectedValue);
            }
            BusinessLayer.BusinessEntities.Admin.Cargo Cargo = new BusinessLayer.BusinessEntities.Admin.Cargo();
            List<BusinessLayer.BusinessEntities.Admin.Cargo> plist = Cargo.GetCargos_New1(c);
            if (plist != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.Cargo pd in plist)
                {
                    ddlCName.Items.Add(new ListItem(pd.Cargo_Name, Convert.ToString(pd.SNO)));
                }
            }
        }
        /// <summary>
        /// Builds one weight box per axle (count from AxelCount) directly into phPermit. Each box
        /// gets a required validator, a digits-only validator and an automatic postback that
        /// recalculates txtWT. It uses the same txtWeight IDs as dynamicTextboxes123, so only one
        /// of the two can build them in a request.
        /// </summary>
        public void dynamicTextboxes()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails a = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
            long b, gs = long.Parse(ddlCargo.SelectedValue);
            BusinessLayer.BusinessEntities.Admin.AxelDetails pd1 = a.AxelCount(gs, ddlAC.SelectedItem.Text);
            if (pd1 != null)
            {
                b = pd1.No_Axels;
                for (int i = 0; i < b; i++)
                {
                    TextBox Label1 = new TextBox();


                    RequiredFieldValidator ed = new RequiredFieldValidator();

                    RegularExpressionValidator ed2 = new RegularExpressionValidator();
                    Label1.Width = Unit.Pixel(60);
                    Label1.ID = "txtWeight" + i;
                    // MaxLength limits each entry to five characters in the browser, and the
                    // pattern ^[0-9]+$ rejects signs, spaces and decimals.
                    Label1.MaxLength = 5;
                    ed.CssClass = "red";
                    ed2.CssClass = "red";
                    ed.ErrorMessage = "Please enter Weight";
                    ed2.ErrorMessage = "Please enter valid weight";
                    ed2.ValidationExpression = "^[0-9]+$";
                    ed.ControlToValidate = Label1.ID;
                    ed2.ControlToValidate = Label1.ID;
                    Label1.AutoPostBack = true;
                    Label1.TextChanged += new EventHandler(t1_TextChanged);
                    Label1.EnableViewState = true;
                    ed.ID = "rfvWeight" + i;
                    ed2.ID = "revWeight" + i;
                    ed.Display = ValidatorDisplay.Dynamic;
                    ed2.Display = ValidatorDisplay.Dynamic;

                    phPermit.Controls.Add(ed);
                    phPermit.Controls.Add(Label1);
                    phPermit.Controls.Add(ed2);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;Kg&nbsp;&nbsp;"));
                }
                dynamicWeight();
            }
        }
        /// <summary>
        /// Builds the axle table in phPermit1 from the axle count of the selected type and
        /// configuration. Each axle gets a disabled axle number box, a spacing box, a disabled
        /// allowed-weight box and a weight box with required and digits-only validators, followed
        /// by a spacer row. Other methods find these boxes through phPermit, which shares the
        /// naming container.
        /// </summary>
        public void dynamicTextboxes123()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails a = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
            long b, gs = long.Parse(ddlCargo.SelectedValue);
            BusinessLayer.BusinessEntities.Admin.AxelDetails pd1 = a.AxelCount(gs, ddlAC.SelectedItem.Text);
            if (pd1 != null)
            {
                b = pd1.No_Axels;
                for (int i = 0; i < b; i++)
                {
                    TableRow Label4 = new TableRow();
                    TableRow Label5 = new TableRow();
                    TableCell Label6 = new TableCell();
                    TableCell Label7 = new TableCell();
                    TableCell Label8 = new TableCell();
                    TableCell Label9 = new TableCell();
                    TableCell Label10 = new TableCell();
                    TableCell Label11 = new TableCell();
                    TableCell Label12 = new TableCell();
                    TableCell Label13 = new TableCell();
                    TextBox Label1 = new TextBox();
                    TextBox Label2 = new TextBox();
                    TextBox Label3 = new TextBox();
                    TextBox Label21 = new TextBox();
                    RequiredFieldValidator ed = new RequiredFieldValidator();
                    RegularExpressionValidator ed2 = new RegularExpressionValidator();

                    Label6.Width = Unit.Percentage(25);
                    Label7.Width = Unit.Percentage(25);
                    Label8.Width = Unit.Percentage(25);
                    Label9.Width = Unit.Percentage(25);
                    Label10.Width = Unit.Percentage(25);
                    Label11.Width = Unit.Percentage(25);
                    Label12.Width = Unit.Percentage(25);
                    Label13.Width = Unit.Percentage(25);
                    Label1.Width = Unit.Pixel(190);
                    Label1.ID = "txtAxle" + i;
                    Label1.MaxLength = 5;
                    // Disabled inputs are not posted by the browser, so txtAxle and txtActual keep
                    // their values across postbacks through view state only.
                    Label1.Enabled = false;
                    Label2.Width = Unit.Pixel(190);
                    Label2.ID = "txtSpace" + i;
                    Label2.MaxLength = 5;
                    Label3.Width = Unit.Pixel(190);
                    Label3.ID = "txtActual" + i;
                    Label3.MaxLength = 5;
                    Label3.Enabled = false;
                    Label21.Width = Unit.Pixel(190);
                    Label21.ID = "txtWeight" + i;
                    Label21.MaxLength = 5;
                    ed.ErrorMessage = "Please enter Weight";
                    ed.CssClass = "red";
                    ed2.CssClass = "red";
                    ed2.ErrorMessage = "Please enter valid weight";
                    ed2.ValidationExpression = "^[0-9]+$";
                    ed.ControlToValidate = Label21.ID;
                    ed2.ControlToValidate = Label21.ID;
                    // Changing a weight posts back, and t1_TextChanged recomputes the total.
                    Label21.AutoPostBack = true;
                    Label21.TextChanged += new EventHandler(t1_TextChanged);
                    Label1.EnableViewState = true;
                    ed.ID = "rfvWt" + i;
                    ed2.ID = "revWt" + i;
                    ed.Display = ValidatorDisplay.Dynamic;
                    ed2.Display = ValidatorDisplay.Dynamic;

                    Label12.Controls.Add(ed);
                    Label12.Controls.Add(ed2);
                    Label6.Controls.Add(Label1);
                    Label7.Controls.Add(Label2);
                    Label8.Controls.Add(Label3);
                    Label12.Controls.Add(Label21);

                    Label4.Controls.Add(Label6);
                    Label4.Controls.Add(Label7);
                    Label4.Controls.Add(Label8);
                    Label4.Controls.Add(Label12);
                    Label5.Controls.Add(Label9);
                    Label5.Controls.Add(Label10);
                    Label5.Controls.Add(Label11);
                    Label5.Controls.Add(Label13);
                    Label9.Height = Unit.Pixel(10);
                    phPermit1.Controls.Add(Label4);
                    phPermit1.Controls.Add(Label5);
                }
                // The total is recomputed right away. On a fresh build the boxes are empty, so
                // txtWT becomes 0 until values are written into them.
                dynamicWeight();
            }
        }
        /// <summary>
        /// Builds the same boxes and validators as dynamicTextboxes but without the red style. An
        /// unselected or invalid vehicle type becomes 0 instead of throwing, and the total is not
        /// recalculated.
        /// </summary>
        public void dynamicTextboxes1()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails a = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
            long b, gs = 0;
            try
            {
                gs = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                gs = 0;
            }
            BusinessLayer.BusinessEntities.Admin.AxelDetails pd1 = a.AxelCount(gs, ddlAC.SelectedItem.Text);
            if (pd1 != null)
            {
                b = pd1.No_Axels;
                for (int i = 0; i < b; i++)
                {
                    TextBox Label1 = new TextBox();
                    RequiredFieldValidator ed = new RequiredFieldValidator();
                    RegularExpressionValidator ed2 = new RegularExpressionValidator();
                    Label1.Width = Unit.Pixel(60);
                    Label1.ID = "txtWeight" + i;
                    Label1.MaxLength = 5;
                    ed.ErrorMessage = "Please enter Weight";

                    ed2.ErrorMessage = "Please enter valid weight";
                    ed2.ValidationExpression = "^[0-9]+$";
                    ed.ControlToValidate = Label1.ID;
                    ed2.ControlToValidate = Label1.ID;
                    Label1.AutoPostBack = true;
                    Label1.TextChanged += new EventHandler(t1_TextChanged);
                    Label1.EnableViewState = true;
                    ed.ID = "rfvWeight" + i;
                    ed2.ID = "revWeight" + i;
                    ed.Display = ValidatorDisplay.Dynamic;
                    ed2.Display = ValidatorDisplay.Dynamic;

                    phPermit.Controls.Add(ed);
                    phPermit.Controls.Add(Label1);
                    phPermit.Controls.Add(ed2);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;Kg&nbsp;&nbsp;"));
                }
            }
        }
        /// <summary>
        /// Runs after the axle configuration changes, once Page_Load has built rows for the new
        /// configuration. It fills each axle's number and allowed weight from its limit record and
        /// clears the weight box. The ids and group lists are built as in btnSubmit_Click and both
        /// are indexed up to the axle count, so each must have at least that many entries.
        /// </summary>
        public void dynamicTextboxes_change()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails a = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
            long b, gs = long.Parse(ddlCargo.SelectedValue);
            string ids = ""; string[] ids1;
            string ac1 = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.');
            string[] ody1 = ac1.Split('.');
            BusinessLayer.BusinessEntities.Admin.AxelDetails pd1 = a.AxelCount(gs, ddlAC.SelectedItem.Text);
            if (pd1 != null)
            {
                b = pd1.No_Axels;
                List<BusinessLayer.BusinessEntities.Admin.AxelDetails> lstp =
                    a.AxelWeight_SNo_List(pd1.Gvm_Cal_Sno);
                foreach (BusinessLayer.BusinessEntities.Admin.AxelDetails pd2 in lstp)
                {
                    if (string.IsNullOrEmpty(ids))
                    {
                        ids = pd2.Gvm_Cal_Sno.ToString();
                    }
                    else
                    {
                        ids = ids + "," + pd2.Gvm_Cal_Sno.ToString();
                    }
                }
                ids1 = ids.Split(',');
                for (int j = 0; j < b; j++)
                {
                    BusinessLayer.BusinessEntities.Admin.AxelDetails pd21 = a.AxelWeight_Auto_SNO(ddlAC.SelectedItem.Text, long.Parse(ody1[j].ToString()), pd1.Gvm_Cal_Sno, long.Parse(ids1[j].ToString()));
                    if (pd21 != null)
                    {
                        ((TextBox)phPermit.FindControl("txtWeight" + j)).Text = string.Empty;
                        ((TextBox)phPermit.FindControl("txtAxle" + j)).Text = Convert.ToString(pd21.Axel_No);
                        ((TextBox)phPermit.FindControl("txtActual" + j)).Text = Convert.ToString(pd21.Axel_Allowed_Weight);
                    }
                }
                dynamicWeight();
            }
        }
        /// <summary>
        /// Totals the non-empty txtWeight boxes, from 0 up to the axle count, into txtWT. For
        /// example, 8000, 16000 and an empty third box give 24000. A non-numeric entry throws here.
        /// </summary>
        public void dynamicWeight()
        {
            BusinessLayer.BusinessEntities.Admin.AxelDetails a = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
            long b, gs = long.Parse(ddlCargo.SelectedValue);
            BusinessLayer.BusinessEntities.Admin.AxelDetails pd1 = a.AxelCount(gs, ddlAC.SelectedItem.Text);
            if (pd1 != null)
            {
                b = pd1.No_Axels;
                long c = 0;
                for (int i = 0; i < b; i++)
                {
                    if (!string.IsNullOrEmpty(((TextBox)phPermit.FindControl("txtWeight" + i)).Text))
                    {
                        c = c + long.Parse(((TextBox)phPermit.FindControl("txtWeight" + i)).Text);
                    }
                }
                txtWT.Text = Convert.ToString(c);
            }

        }
        /// <summary>
        /// Shared TextChanged handler of every dynamic weight box.
        /// </summary>
        protected void t1_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }
        /// <summary>
        /// Reapplies the width category and height threshold rules after a width change; the same
        /// rules run in Page_Load on the first request. The escort rows themselves are rebuilt by
        /// Page_Load on each postback, and focus moves on to txtMass2.
        /// </summary>
        protected void txtWidth_TextChanged(object sender, EventArgs e)
        {
            decimal xpw = decimal.Parse(txtWidth.Text);
            float xph = float.Parse(txtHeight.Text);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
            float xh = 0;
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph1 = ph.GetVHeight();
            if (ph1 != null)
            {
                xh = float.Parse(Convert.ToString(ph1.Height));
            }
            BusinessLayer.BusinessEntities.Admin.CategoryDetails p = cd.CheckCategoryDetails(xpw);
            if (p != null)
            {

                if (p.Letter_Trafic_Police == "yes")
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
                if (xph > xh)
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
                if (p.Survey_Route_Report == "yes")
                {
                    trERoute.Visible = true;
                    trgRoute.Visible = true;
                }
                else
                {
                    trERoute.Visible = false;
                    trgRoute.Visible = false;
                }
                if (p.Advertisement == "yes")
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
                if (p.No_Of_Escor_Veh > 0)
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
        /// Refills ddlCargo with a placeholder and the vehicle types, using Vehicle_SNO as value.
        /// The selected value later feeds every count lookup on the page.
        /// </summary>
        public void dynamicCargoTypes()
        {
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new ListItem("Select Vehicle Type", ""));
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pv = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            List<BusinessLayer.BusinessEntities.Admin.P_Vehicle> po = pv.GetVehicles();
            if (po != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.P_Vehicle vt in po)
                {
                    ddlCargo.Items.Add(new ListItem(vt.Vehicle_Name, Convert.ToString(vt.Vehicle_SNO)));
                }
            }
        }
        /// <summary>
        /// Shows the stored weight ticket. With a stored content type, the file is read whole and
        /// sent inline so the browser can display it; without one, it is sent as an octet-stream
        /// attachment. The file name comes from the link text, and Response.End stops the page once
        /// the file is written.
        /// </summary>
        protected void lnkEWeight_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);

            if (PDetails != null)
            {
                string path = f_Path + "/Weight/";
                Response.Clear();
                if (PDetails.Weight_CT != null)
                {
                    Response.ContentType = PDetails.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEWeight.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkEWeight.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEWeight.Text);
                    Response.TransmitFile(path + lnkEWeight.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Same pattern for the police letter, read from /Police/ with Police_CT.
        /// </summary>
        protected void lnkEPolice_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                string path = f_Path + "/Police/";
                Response.Clear();
                if (PDetails.Police_CT != null)
                {
                    Response.ContentType = PDetails.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEPolice.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkEPolice.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEPolice.Text);
                    Response.TransmitFile(path + lnkEPolice.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Same pattern for the Tanesco document, read from /Tanesco/ with Tanesco_CT.
        /// </summary>
        protected void lnkETanesco_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                string path = f_Path + "/Tanesco/";
                Response.Clear();
                if (PDetails.Tanesco_CT != null)
                {
                    Response.ContentType = PDetails.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkETanesco.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkETanesco.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkETanesco.Text);
                    Response.TransmitFile(path + lnkETanesco.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Same pattern for the route survey report, read from /Survey/ with Survey_CT.
        /// </summary>
        protected void lnkERoute_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                string path = f_Path + "/Survey/";
                Response.Clear();
                if (PDetails.Survey_CT != null)
                {
                    Response.ContentType = PDetails.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkERoute.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkERoute.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkERoute.Text);
                    Response.TransmitFile(path + lnkERoute.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Same pattern for the advertisement, read from /Advg/ with Advg_CT.
        /// </summary>
        protected void lnkEAdvg_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                string path = f_Path + "/Advg/";
                Response.Clear();
                if (PDetails.Advg_CT != null)
                {
                    Response.ContentType = PDetails.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEAdvg.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkEAdvg.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEAdvg.Text);
                    Response.TransmitFile(path + lnkEAdvg.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Same pattern for the mass document, read from /Mass/ with Mas_CT.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                string path = f_Path + "/Mass/";
                Response.Clear();
                if (PDetails.Mas_CT != null)
                {
                    Response.ContentType = PDetails.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkEMass.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(path + lnkEMass.Text);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Same pattern for the indivisible-load document, read from /Indivisible/ with Indivi_CT.
        /// </summary>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                string path = f_Path + "/Indivisible/";
                Response.Clear();
                if (PDetails.Indivi_CT != null)
                {
                    Response.ContentType = PDetails.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkEIND.Text);
                    Response.BinaryWrite(bytes);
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
        /// Same pattern for the cargo drawings, read from /Drawings/ with Drawings_CT.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {

            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);

            if (PDetails != null)
            {
                string path = f_Path + "/Drawings/";
                Response.Clear();
                if (PDetails.Drawings_CT != null)
                {
                    Response.ContentType = PDetails.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkImages.Text);
                    Response.BinaryWrite(bytes);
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
        /// Shared click handler of every lnkHorseN link. The stored card rows are walked in order
        /// with a slot counter starting at 1. The row whose slot matches the clicked link's ID
        /// supplies the content type, and the link text names the file in /Horse/, so rows and
        /// links are matched by position only.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.HorseRegistration hr = new BusinessLayer.BusinessEntities.Transporter.HorseRegistration();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            long getc = 0;
            try
            {
                getc = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                getc = 0;
            }
            LinkButton lb1 = (LinkButton)sender;
            List<BusinessLayer.BusinessEntities.Transporter.HorseRegistration> phr = hr.GetHorseReg(getc, PDetails.Permit_Application_No);
            int yh = 1;
            if (phr != null)
            {
                foreach (BusinessLayer.BusinessEntities.Transporter.HorseRegistration pphr in phr)
                {

                    if (lb1.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + yh)).ID)
                    {
                        string path = f_Path + "/Horse/";
                        Response.Clear();

                        if (pphr.Horse_CT != null)
                        {
                            Response.ContentType = pphr.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + yh)).Text);
                            Byte[] bytes = File.ReadAllBytes(path + ((LinkButton)phHorse.FindControl("lnkHorse" + yh)).Text);
                            Response.BinaryWrite(bytes);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + yh)).Text);
                            Response.TransmitFile(path + ((LinkButton)phHorse.FindControl("lnkHorse" + yh)).Text);
                        }
                        Response.End();
                    }
                    yh++;
                }
            }
        }
        /// <summary>
        /// Same pattern for the hire document, read from /Hire/ with Hire_CT.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {

            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);

            if (PDetails != null)
            {
                string path = f_Path + "/Hire/";
                Response.Clear();
                if (PDetails.Hire_CT != null)
                {
                    Response.ContentType = PDetails.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    Byte[] bytes = File.ReadAllBytes(path + lnkHire.Text);
                    Response.BinaryWrite(bytes);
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
        /// 20971520 bytes is 20 × 1024 × 1024, the 20 MB limit also stated on the card validators.
        /// An empty upload has zero bytes and passes. The size handlers below apply the same limit
        /// to their own upload.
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
        /// Each card slot's CustomValidator calls this handler, and each call checks every fuHorse
        /// slot of the selected type: any file over the limit fails it. With no slots the result
        /// keeps its default of valid, and a missing application sends the user to the dashboard.
        /// </summary>
        protected void cvHorse_ServerValidate(object source, ServerValidateEventArgs args)
        {

            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.VehicleRegistration pv = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();
            BusinessLayer.BusinessEntities.Transporter.HorseRegistration odr = new BusinessLayer.BusinessEntities.Transporter.HorseRegistration();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle po = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            long getc = 0;
            try
            {
                getc = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                getc = 0;
            }
            int xi = 0;
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pv1 = po.RegCount(getc);
            if (pv1 != null)
            {
                xi = pv1.NO_Registrations;
            }

            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                if (xi > 0)
                {
                    for (int i = 1; i < xi + 1; i++)
                    {
                        if (((FileUpload)phHorse.FindControl("fuHorse" + i)).FileBytes.Length > 20971520)
                        {
                            args.IsValid = false;
                            return;
                        }
                        args.IsValid = true;
                    }
                    return;
                }
            }
            else
            {

                Response.Redirect("Dashboard.aspx");
            }
        }
        protected void cvHire_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuHire.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        protected void cvImages_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuImages.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        protected void cvTan_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuTan.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        protected void cvPolice_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuPolice.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        protected void cvTanesco_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuTanesco.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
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
        /// Shows a browser alert and then loads the dashboard; Alert1 shows the alert only. Both
        /// register under the same script type and key, so within a request only the first
        /// registration is rendered.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" +
             "window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Runs after Page_Load has rebuilt the registration and card rows for the newly selected
        /// vehicle type. Stored registrations of that type fill the txtVR boxes and keep the hire
        /// link; with none, the boxes are cleared and the hire row and link are hidden. Stored
        /// cards show their link rows with the required validator hidden; with none, every slot
        /// requires an upload again.
        /// </summary>
        protected void ddlCargo_SelectedIndexChanged(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.VehicleRegistration pv = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();
            BusinessLayer.BusinessEntities.Transporter.HorseRegistration odr = new BusinessLayer.BusinessEntities.Transporter.HorseRegistration();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle po = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            long getc = 0;
            try
            {
                getc = long.Parse(ddlCargo.SelectedValue);
            }
            catch
            {
                getc = 0;
            }
            int xi = 0;
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pv1 = po.RegCount(getc);
            if (pv1 != null)
            {
                xi = pv1.NO_Registrations;
            }
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            if (PDetails != null)
            {
                long getc1 = 0;
                try
                {
                    getc1 = long.Parse(ddlCargo.SelectedValue);
                }
                catch
                {
                    getc1 = 0;
                }
                List<BusinessLayer.BusinessEntities.Transporter.VehicleRegistration> pvl = pv.GetVehicleReg(getc1, PDetails.Permit_Application_No);
                int y = 1;
                if (pvl != null)
                {
                    foreach (BusinessLayer.BusinessEntities.Transporter.VehicleRegistration ppv in pvl)
                    {
                        ((TextBox)phAxel.FindControl("txtVR" + y)).Text = ppv.Registration_No;
                        y++;
                    }
                    lnkHire.Text = PDetails.Hire_FileName;
                    trHire.Visible = true;
                }
                else
                {
                    if (xi > 0)
                    {
                        for (int i = 1; i < xi + 1; i++)
                        {

                            ((TextBox)phAxel.FindControl("txtVR" + i)).Text = "";
                        }
                        trHire.Visible = false;
                        lnkHire.Text = "";
                    }
                }

                List<BusinessLayer.BusinessEntities.Transporter.HorseRegistration> phr = odr.GetHorseReg(getc1, PDetails.Permit_Application_No);
                int yh = 1;
                if (phr != null)
                {
                    foreach (BusinessLayer.BusinessEntities.Transporter.HorseRegistration pphr in phr)
                    {
                        LinkButton ell = (LinkButton)phHorse.FindControl("lnkHorse" + yh);
                        ell.Text = pphr.Horse_FileName;
                        RequiredFieldValidator erl = (RequiredFieldValidator)phHorse.FindControl("rfvHorse" + yh);
                        erl.Visible = false;
                        TableRow telnk = (TableRow)phHorse.FindControl("trlnkHorse" + yh);
                        telnk.Visible = true;
                        yh++;
                    }
                }
                else
                {
                    if (xi > 0)
                    {
                        for (int i = 1; i < xi + 1; i++)
                        {
                            RequiredFieldValidator ell = (RequiredFieldValidator)phHorse.FindControl("rfvHorse" + i);
                            ell.Visible = true;
                            TableRow telnk = (TableRow)phHorse.FindControl("trlnkHorse" + i);
                            telnk.Visible = false;
                        }
                        return;
                    }
                }
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }
        }
        /// <summary>
        /// A new axle configuration refills the allowed weights of the rows Page_Load has just
        /// built for it.
        /// </summary>
        protected void ddlAC_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicTextboxes_change();
        }
        /// <summary>
        /// Builds one row per registration slot of the selected vehicle type in phAxel. Slot 1 is
        /// labelled as the vehicle and later slots as trailers, each with txtVRN, txtCRN and a
        /// required validator on the registration box, followed by a spacer row. Swahili labels
        /// come from Language_Permit; if that record is valid but cannot be read, the labels stay
        /// empty.
        /// </summary>
        public void dynamicRegistration()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration rlang = empUser.GetLanguage(long.Parse(Session["TID"].ToString()));
            if (rlang != null)
            {
                lang = rlang.Veh_Reg_No;
            }
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle po = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pd1 = po.RegCount(long.Parse(ddlCargo.SelectedValue));
            if (pd1 != null)
            {
                int c = pd1.NO_Registrations;
                for (int i = 1; i < c + 1; i++)
                {
                    TableRow Label4 = new TableRow();
                    TableRow Label5 = new TableRow();
                    TableRow Label6 = new TableRow();
                    TableRow Label7 = new TableRow();
                    TextBox Label1 = new TextBox();
                    TextBox Label2 = new TextBox();
                    RequiredFieldValidator ed2 = new RequiredFieldValidator();
                    RequiredFieldValidator ed3 = new RequiredFieldValidator();
                    TableCell Label10 = new TableCell();
                    TableCell Label11 = new TableCell();
                    TableCell Label12 = new TableCell();
                    TableCell Label13 = new TableCell();
                    TableCell Label14 = new TableCell();
                    TableCell Label15 = new TableCell();
                    TableCell Label16 = new TableCell();
                    TableCell Label17 = new TableCell();
                    Label12.Width = Unit.Percentage(25);
                    Label13.Width = Unit.Percentage(25);
                    if (i > 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit llp = lp.GetPermitDetails();
                                if (llp != null)
                                {
                                    Label13.Text = llp.T_Registration + " <span class=red>*</span>";
                                    Label12.Text = llp.Certificate;
                                }
                            }
                            else
                            {
                                Label13.Text = "Trailer Registration No. <span class=red>*</span>";
                                Label12.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            Label13.Text = "Trailer Registration No. <span class=red>*</span>";
                            Label12.Text = "Certificate No. ";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit llp = lp.GetPermitDetails();
                                if (llp != null)
                                {
                                    Label13.Text = llp.V_Registration + " <span class=red>*</span>";
                                    Label12.Text = llp.Certificate;
                                }
                            }
                            else
                            {
                                Label13.Text = "Vehicle Registration No. <span class=red>*</span>";
                                Label12.Text = "Certificate No. ";
                            }
                        }
                        else
                        {
                            Label13.Text = "Vehicle Registration No. <span class=red>*</span>";
                            Label12.Text = "Certificate No. ";
                        }
                    }
                    Label15.Width = Unit.Percentage(25);
                    Label16.Width = Unit.Percentage(25);
                    Label15.Controls.Add(Label1);
                    Label16.Controls.Add(Label2);
                    Label1.ID = "txtVR" + i;
                    Label1.Width = Unit.Pixel(190);
                    Label2.ID = "txtCR" + i;
                    Label2.Width = Unit.Pixel(190);
                    Label4.Controls.Add(Label13);
                    Label4.Controls.Add(Label15);
                    Label4.Controls.Add(Label12);
                    Label4.Controls.Add(Label16);
                    Label11.Width = Unit.Percentage(25);
                    Label11.Height = Unit.Pixel(10);
                    Label14.Width = Unit.Percentage(25);
                    Label17.Width = Unit.Percentage(25);
                    Label10.Width = Unit.Percentage(25);
                    Label5.Controls.Add(Label11);
                    Label5.Controls.Add(Label14);
                    Label5.Controls.Add(Label17);
                    Label5.Controls.Add(Label10);
                    ed2.ErrorMessage = "Please enter registration number";
                    ed2.CssClass = "red";
                    ed2.ControlToValidate = Label1.ID;
                    ed2.ID = "rfvVR" + i;
                    ed2.Display = ValidatorDisplay.Dynamic;
                    Label15.Controls.Add(ed2);
                    Label15.Controls.Add(ed2);
                    phAxel.Controls.Add(Label4);
                    phAxel.Controls.Add(Label5);
                }
            }
        }
        /// <summary>
        /// Builds the card slots in phHorse. Each slot gets a hidden row trlnkHorseN with a link to
        /// the stored file, an upload row with fuHorseN, its required validator and size validator,
        /// and a spacer row. Slot 1 is labelled for the horse card and later slots for trailer
        /// cards, in English or from Language_Permit Add1 and Add2.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration rlang = empUser.GetLanguage(long.Parse(Session["TID"].ToString()));
            if (rlang != null)
            {
                lang = rlang.Veh_Reg_No;
            }
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle po = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle pd1 = po.RegCount(long.Parse(ddlCargo.SelectedValue));
            if (pd1 != null)
            {
                int c = pd1.NO_Registrations;
                for (int i = 1; i < c + 1; i++)
                {
                    TableRow Label4 = new TableRow();
                    TableRow Label5 = new TableRow();
                    TableRow Label19 = new TableRow();
                    TableRow Label18 = new TableRow();
                    FileUpload Label1 = new FileUpload();
                    LinkButton Label6 = new LinkButton();
                    TextBox Label7 = new TextBox();
                    RequiredFieldValidator ed2 = new RequiredFieldValidator();
                    RegularExpressionValidator ed3 = new RegularExpressionValidator();
                    CustomValidator cv3 = new CustomValidator();
                    TableCell Label10 = new TableCell();
                    TableCell Label11 = new TableCell();
                    TableCell Label12 = new TableCell();
                    TableCell Label13 = new TableCell();
                    TableCell Label14 = new TableCell();
                    TableCell Label15 = new TableCell();
                    TableCell Label16 = new TableCell();
                    TableCell Label20 = new TableCell();
                    Label13.Width = Unit.Percentage(40);
                    Label12.Width = Unit.Percentage(40);
                    if (i == 1)
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit llp = lp.GetPermitDetails();
                                if (llp != null)
                                {
                                    Label12.Text = llp.Add1 + " <span class=red>*</span>";
                                    Label13.Text = llp.Add1 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                Label12.Text = "Upload Horse registration card <span class=red>*</span>";
                                Label13.Text = "Existing Horse registration card";
                            }
                        }
                        else
                        {
                            Label12.Text = "Upload Horse registration card <span class=red>*</span>";
                            Label13.Text = "Existing Horse registration card";
                        }
                    }
                    else
                    {
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit llp = lp.GetPermitDetails();
                                if (llp != null)
                                {
                                    Label12.Text = llp.Add2 + " <span class=red>*</span>";
                                    Label13.Text = llp.Add2 + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                Label12.Text = "Upload Trailer registration card <span class=red>*</span>";
                                Label13.Text = "Existing Trailer registration card";
                            }
                        }
                        else
                        {
                            Label12.Text = "Upload Trailer registration card <span class=red>*</span>";
                            Label13.Text = "Existing Trailer registration card";
                        }
                    }

                    Label15.Width = Unit.Percentage(60);
                    Label15.Controls.Add(Label6);
                    Label6.ID = "lnkHorse" + i;
                    // The link sets the form target to a new window before posting, so the file
                    // opens there. It skips validation, so empty required uploads do not block it.
                    Label6.OnClientClick = "window.document.forms[0].target='_blank'";
                    Label6.Click += new EventHandler(lnkHorse_Click);
                    Label6.CausesValidation = false;
                    Label6.Text = "";
                    Label18.Controls.Add(Label13);
                    Label18.Controls.Add(Label15);
                    Label18.ID = "trlnkHorse" + i;
                    Label18.Visible = false;
                    Label16.Width = Unit.Percentage(60);
                    Label16.Controls.Add(Label1);
                    Label1.ID = "fuHorse" + i;
                    Label1.Width = Unit.Pixel(190);
                    Label1.ToolTip = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";
                    Label4.Controls.Add(Label12);
                    Label4.Controls.Add(Label16);
                    Label14.Width = Unit.Percentage(40);
                    Label14.Height = Unit.Pixel(10);
                    Label20.Width = Unit.Percentage(60);
                    Label19.Controls.Add(Label14);
                    Label19.Controls.Add(Label20);

                    ed2.ErrorMessage = "Please upload document";
                    ed2.CssClass = "red";
                    ed2.ControlToValidate = Label1.ID;
                    ed2.ID = "rfvHorse" + i;
                    ed2.Display = ValidatorDisplay.Dynamic;
                    ed2.Visible = true;
                    Label16.Controls.Add(ed2);
                    ed3.ValidationExpression = "([a-zA-Z0-9])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$";
                    ed3.ErrorMessage = "Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt";
                    ed3.CssClass = "red";
                    ed3.ID = "revHorse" + i;
                    ed3.ControlToValidate = Label1.ID;
                    ed3.Display = ValidatorDisplay.Dynamic;
                    cv3.ErrorMessage = "File size should not be greater than 20 MB.";
                    cv3.CssClass = "red";
                    cv3.ControlToValidate = Label1.ID;
                    cv3.Display = ValidatorDisplay.Dynamic;
                    cv3.ServerValidate += new ServerValidateEventHandler(cvHorse_ServerValidate);
                    Label16.Controls.Add(cv3);
                    phHorse.Controls.Add(Label18);
                    phHorse.Controls.Add(Label4);
                    phHorse.Controls.Add(Label19);
                }
            }
        }
        /// <summary>
        /// Refills each escort type list, ddlEType1 to ddlETypeN, with a placeholder and the escort
        /// vehicle types; N is the width category's escort count. ERegistration must have created
        /// those lists first.
        /// </summary>
        public void dynamicVehicles()
        {
            decimal xpw = decimal.Parse(txtWidth.Text);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails p = cd.CheckCategoryDetails(xpw);
            int xi = 0;
            if (p != null)
            {
                xi = (int)p.No_Of_Escor_Veh;
                if (xi > 0)
                {
                    for (int i = 1; i < xi + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem("Select Escort Type", ""));
                        BusinessLayer.BusinessEntities.Admin.Vehicle po = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                        List<BusinessLayer.BusinessEntities.Admin.Vehicle> plist = po.GetVehicles();
                        if (plist != null)
                        {
                            foreach (BusinessLayer.BusinessEntities.Admin.Vehicle pd1 in plist)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem(pd1.Vehicle_Name, Convert.ToString(pd1.SNO)));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the escort rows in phEscort when the category for the entered width needs escort
        /// vehicles, and clears flagE so Page_Load shows fsEscort. Each escort gets four rows: a
        /// numbered type label with ddlETypeN and its required validator, a spacer, a numbered
        /// registration label with txtEVRN and its required validator, and another spacer.
        /// </summary>
        public void ERegistration()
        {
            BusinessLayer.BusinessEntities.Transporter.Registration rlang = empUser.GetLanguage(long.Parse(Session["TID"].ToString()));
            if (rlang != null)
            {
                lang = rlang.Veh_Reg_No;
            }
            BusinessLayer.BusinessEntities.Admin.Language_Permit lp = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
            decimal xpw = decimal.Parse(txtWidth.Text);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails cd = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
            BusinessLayer.BusinessEntities.Transporter.NewPermit pd = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Transporter.NewPermit PDetails = pd.GePDetails(pID);
            BusinessLayer.BusinessEntities.Admin.CategoryDetails p = cd.CheckCategoryDetails(xpw);
            int xi = 0;
            if (p != null)
            {
                xi = (int)p.No_Of_Escor_Veh;
                if (xi > 0)
                {
                    flagE = false;
                    for (int i = 1; i < xi + 1; i++)
                    {
                        TableRow Label4 = new TableRow();
                        TableRow Label5 = new TableRow();
                        TableRow Label6 = new TableRow();
                        TableRow Label7 = new TableRow();
                        TextBox Label1 = new TextBox();
                        DropDownList Label2 = new DropDownList();
                        RequiredFieldValidator ed2 = new RequiredFieldValidator();
                        RequiredFieldValidator ed3 = new RequiredFieldValidator();
                        TableCell Label10 = new TableCell();
                        TableCell Label11 = new TableCell();
                        TableCell Label12 = new TableCell();
                        TableCell Label13 = new TableCell();
                        TableCell Label14 = new TableCell();
                        TableCell Label15 = new TableCell();
                        TableCell Label16 = new TableCell();
                        TableCell Label17 = new TableCell();
                        TableCell Label18 = new TableCell();
                        TableCell Label19 = new TableCell();
                        TableCell Label20 = new TableCell();
                        TableCell Label21 = new TableCell();
                        TableCell Label22 = new TableCell();
                        TableCell Label23 = new TableCell();
                        TableCell Label24 = new TableCell();
                        TableCell Label25 = new TableCell();
                        Label12.Width = Unit.Percentage(10);
                        Label13.Width = Unit.Percentage(40);
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit llp = lp.GetPermitDetails();
                                if (llp != null)
                                {
                                    Label13.Text = llp.EV_Type + i + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                Label13.Text = "Escort Vehicle Type " + i + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            Label13.Text = "Escort Vehicle Type " + i + " <span class=red>*</span>";
                        }
                        Label14.Width = Unit.Percentage(60);
                        Label14.Controls.Add(Label2);
                        Label2.ID = "ddlEType" + i;
                        Label2.Width = Unit.Pixel(190);
                        Label16.Width = Unit.Percentage(10);
                        Label4.Controls.Add(Label13);
                        Label4.Controls.Add(Label14);
                        Label18.Width = Unit.Percentage(10);
                        Label18.Height = Unit.Pixel(10);
                        Label19.Width = Unit.Percentage(40);
                        Label19.Height = Unit.Pixel(10);
                        Label20.Width = Unit.Percentage(60);
                        Label21.Width = Unit.Percentage(10);
                        Label5.Controls.Add(Label19);
                        Label5.Controls.Add(Label20);
                        ed3.CssClass = "red";
                        ed3.ErrorMessage = "Please select escort vehicle type";
                        ed3.ControlToValidate = Label2.ID;
                        ed3.ID = "rfvEType" + i;
                        ed3.Display = ValidatorDisplay.Dynamic;
                        Label14.Controls.Add(ed3);
                        Label15.Width = Unit.Percentage(10);
                        Label17.Width = Unit.Percentage(40);
                        if (lang == "swahili")
                        {
                            if (lp.ValidatePermit())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Permit llp = lp.GetPermitDetails();
                                if (llp != null)
                                {
                                    Label17.Text = llp.EV_Reg + i + " <span class=red>*</span>";
                                }
                            }
                            else
                            {
                                Label17.Text = "Vehicle Registration No. " + i + " <span class=red>*</span>";
                            }
                        }
                        else
                        {
                            Label17.Text = "Vehicle Registration No. " + i + " <span class=red>*</span>";
                        }
                        Label22.Width = Unit.Percentage(60);
                        Label22.Controls.Add(Label1);
                        Label1.ID = "txtEVR" + i;
                        Label1.Width = Unit.Pixel(190);
                        Label10.Width = Unit.Percentage(10);
                        Label6.Controls.Add(Label17);
                        Label6.Controls.Add(Label22);
                        Label23.Width = Unit.Percentage(10);
                        Label23.Height = Unit.Pixel(10);
                        Label24.Width = Unit.Percentage(40);
                        Label21.Height = Unit.Pixel(10);
                        Label11.Width = Unit.Percentage(60);
                        Label25.Width = Unit.Percentage(10);
                        Label7.Controls.Add(Label24);
                        Label7.Controls.Add(Label11);
                        ed2.CssClass = "red";
                        ed2.ErrorMessage = "Please enter registration number";
                        ed2.ControlToValidate = Label1.ID;
                        ed2.ID = "rfvEVR" + i;
                        ed2.Display = ValidatorDisplay.Dynamic;
                        Label22.Controls.Add(ed2);
                        phEscort.Controls.Add(Label4);
                        phEscort.Controls.Add(Label5);
                        phEscort.Controls.Add(Label6);
                        phEscort.Controls.Add(Label7);
                    }
                }
            }
        }
        /// <summary>
        /// Stores English as the language and reloads through UpdatePermit.aspx, passing pID
        /// through Utility.GetEncryptedData.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage(long.Parse(Session["TID"].ToString()), "english");
            Response.Redirect("UpdatePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Stores Swahili as the language and reloads the same way as lnkEnglish_Click.
        /// </summary>
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage(long.Parse(Session["TID"].ToString()), "swahili");
            Response.Redirect("UpdatePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Reapplies only the height threshold after a height change. trTanesco and trgTanesco
        /// follow it, while trETanesco is set by txtWidth_TextChanged and Page_Load.
        /// </summary>
        protected void txtHeight_TextChanged(object sender, EventArgs e)
        {
            float xph = float.Parse(txtHeight.Text);
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
            float xh = 0;
            BusinessLayer.BusinessEntities.Admin.Tanesco_Height ph1 = ph.GetVHeight();
            if (ph1 != null)
            {
                xh = float.Parse(Convert.ToString(ph1.Height));
            }
            if (xph > xh)
            {
                trTanesco.Visible = true;
                trgTanesco.Visible = true;
            }
            else
            {
                trTanesco.Visible = false;
                trgTanesco.Visible = false;
            }
            txtWidth.Focus();
        }
        /// <summary>
        /// Reloads the edit page for the same application through UpdatePermit.aspx.
        /// </summary>
        protected void lnkeapp_Click(object sender, EventArgs e)
        {
            Response.Redirect("UpdatePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Same hauler toggle as Page_Load: value "2" shows every hauler label, box and validator,
        /// and anything else hides them so their validators do not block submit.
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
        /// Derives the end date txtTo1 from the journey date plus the Valid_Days of the current
        /// PermitDays record. For example, with 30 valid days the end date is 30 days after the
        /// journey date; with no record it equals the journey date. The date is parsed and printed
        /// with the current culture.
        /// </summary>
        protected void txtDate_TextChanged(object sender, EventArgs e)
        {
            DateTime DT = DateTime.Parse(txtJDate.Text);
            BusinessLayer.BusinessEntities.Admin.PermitDays pdays = new BusinessLayer.BusinessEntities.Admin.PermitDays();
            BusinessLayer.BusinessEntities.Admin.PermitDays pdays1 = pdays.GetVDays();
            long days = 0;
            if (pdays1 != null)
            {
                days = pdays1.Valid_Days;
            }
            DT = DT.AddDays(days);
            txtTo1.Text = DT.ToShortDateString();
            txtLength2.Focus();
        }
        /// <summary>
        /// Shows the mass document rows when the mass rule for the laden mass asks for the
        /// document. With no matching rule, the rows keep their current visibility.
        /// </summary>
        protected void txtMass_TextChanged(object sender, EventArgs e)
        {
            decimal xpw = decimal.Parse(txtMass.Text);
            BusinessLayer.BusinessEntities.Admin.MassWeight pd = mw.CheckMassWeight(xpw);
            if (pd != null)
            {
                if (pd.Doc1_Required == "yes")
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
        /// Shows the towed-vehicle registration box and its validator only for a cargo name that
        /// reads "towing", ignoring case.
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
        /// A new load type refills the cargo names, which drops the earlier cargo name choice.
        /// </summary>
        protected void ddlDCargo_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicCargoNames();
        }
        /// <summary>
        /// Same indivisible rule as Page_Load: the tddin and tdin cells are shown only for the
        /// category "indivisible", ignoring case.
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
    }
}
