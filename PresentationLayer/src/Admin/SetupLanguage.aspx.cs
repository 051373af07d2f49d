/*
 * Code-behind for an admin page that stores one set of display texts for each of ten sections:
 * Registration, Dashboard, Inbox, Change Password, Templates, Permit Apply, Menu, Others, Fees and
 * Travel Schedule. Each section is saved through its own Language_* entity from
 * BusinessLayer.BusinessEntities.Admin. On every request it sends callers without Session["AID"]
 * to Default.aspx. On the first GET it asks each entity whether its record exists, fills that
 * section's boxes from it, and hides either Submit or Update. The dropdown shows one section at a
 * time. Submit handlers add records and Update handlers update them, and a successful save alerts
 * and reloads the page so the first-load path runs again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;


namespace PresentationLayer.Admin
{
    /// <summary>
    /// The page keeps no state of its own beyond the controls declared below and the Session["AID"]
    /// check in Page_Load. Every click handler builds a fresh Language_* entity, copies the
    /// relevant text boxes into it and hands it to the business layer. The only link between
    /// requests is therefore whatever that layer has stored.
    /// </summary>
    public class SetupLanguage : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        /// <summary>
        /// Section selector. Its SelectedValue is compared with exact literals in
        /// ddlPage_SelectedIndexChanged, so each item value has to equal one of those ten strings
        /// for its section to appear.
        /// </summary>
        protected DropDownList ddlPage;
        /// <summary>
        /// Like every RequiredFieldValidator declared here, its result counts toward Page.IsValid.
        /// All ten Submit handlers and btnUpdate_Click test that before saving.
        /// </summary>
        protected RequiredFieldValidator rfvPage;
        /// <summary>
        /// Fieldset for the Registration section. In this class its Visible is set only by
        /// ddlPage_SelectedIndexChanged, and the other nine fs* fieldsets are switched the same
        /// way.
        /// </summary>
        protected HtmlGenericControl fsReg;
        /// <summary>
        /// Fields in the section blocks come in threes: a leading TextBox such as this one, then
        /// the txt* box whose Text Page_Load fills and the click handlers read, then a
        /// RequiredFieldValidator.
        /// </summary>
        protected TextBox lblTrans;
        /// <summary>
        /// Holds the Transporter text. Page_Load writes it from GetRegDetails, and btnSubmit_Click
        /// and btnUpdate_Click read it back trimmed.
        /// </summary>
        protected TextBox txtTrans;
        protected RequiredFieldValidator rfvTrans;
        protected TextBox lblReg;
        protected TextBox txtReg;
        protected RequiredFieldValidator rfvReg;
        protected TextBox lblTType;
        /// <summary>
        /// Holds Transporter_Type, a separate property from Transporter on txtTrans; the two boxes
        /// must not be swapped in any of the three mapping lists.
        /// </summary>
        protected TextBox txtTType;
        protected RequiredFieldValidator rfvTType;
        protected TextBox TextBox1;
        protected TextBox txtCN;
        protected RequiredFieldValidator rfvCN;
        protected TextBox TextBox3;
        protected TextBox txtTIN;
        protected RequiredFieldValidator rfvTIN;
        protected TextBox TextBox5;
        protected TextBox txtContact;
        protected RequiredFieldValidator rfvContact;
        protected TextBox TextBox7;
        protected TextBox txtTitle;
        protected RequiredFieldValidator rfvTitle;
        protected TextBox TextBox9;
        protected TextBox txtPO;
        protected RequiredFieldValidator rfvPO;
        protected TextBox TextBox11;
        protected TextBox txtCity;
        protected RequiredFieldValidator rfvCity;
        protected TextBox TextBox13;
        protected TextBox txtCountry;
        protected RequiredFieldValidator rfvCountry;
        protected TextBox TextBox15;
        protected TextBox txtZip;
        protected RequiredFieldValidator rfvZip;
        protected TextBox TextBox17;
        protected TextBox txtAdd2;
        protected RequiredFieldValidator rfvAdd2;
        protected TextBox TextBox19;
        protected TextBox txtMobile;
        protected RequiredFieldValidator rfvMobile;
        protected TextBox TextBox21;
        protected TextBox txtLand;
        protected RequiredFieldValidator rfvLand;
        protected TextBox TextBox23;
        protected TextBox txtEmail;
        protected RequiredFieldValidator rfvEmail;
        protected TextBox TextBox25;
        protected TextBox txtCaptcha;
        protected RequiredFieldValidator rfvCaptcha;
        protected TextBox TextBox2;
        /// <summary>
        /// Mapped to the Home property rather than to a property named after the box. The same
        /// pairing appears in Page_Load, btnSubmit_Click and btnUpdate_Click, and it must stay
        /// identical in all three or a saved value reloads into the wrong box.
        /// </summary>
        protected TextBox txtVPD;
        protected RequiredFieldValidator RequiredFieldValidator17;
        protected TextBox TextBox27;
        protected TextBox txtRegister;
        protected RequiredFieldValidator rfvRegister;
        protected TextBox TextBox29;
        protected TextBox txtCancel;
        protected RequiredFieldValidator rfvCancel;
        /// <summary>
        /// Page_Load hides this button when ValidateReg reports an existing record on the first
        /// load. Its handler creates the record with AddUser.
        /// </summary>
        protected Button btnSubmit;
        /// <summary>
        /// Page_Load hides this button when ValidateReg reports no record on the first load. Its
        /// handler saves through UpdateContact.
        /// </summary>
        protected Button btnUpdate;
        /// <summary>
        /// Its handler only shows a fixed message through Alert1; no entity is created and the page
        /// is not reloaded.
        /// </summary>
        protected Button btnDelete;
        /// <summary>
        /// Its handler redirects to this same page, which discards typed text and runs the
        /// first-load branch of Page_Load again.
        /// </summary>
        protected Button btnCancel;
        /// <summary>
        /// Dashboard section, shown when ddlPage posts "Dashboard". Its seven txt* boxes map onto
        /// Language_Dash properties with similar names.
        /// </summary>
        protected HtmlGenericControl fsDash;
        protected TextBox lblDash;
        protected TextBox txtDash;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox lblView;
        protected TextBox txtView;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox lblTA;
        protected TextBox txtTA;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox lblIP;
        protected TextBox txtIP;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox lblAPa;
        protected TextBox txtAPa;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected TextBox lblAPe;
        protected TextBox txtAPe;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox lblPR;
        protected TextBox txtPR;
        protected RequiredFieldValidator RequiredFieldValidator7;
        /// <summary>
        /// Dashboard's Submit/Update pair follows the registration rule. Page_Load hides btnDSubmit
        /// when ValidateDash is true and btnDUpdate when it is false.
        /// </summary>
        protected Button btnDSubmit;
        protected Button btnDUpdate;
        protected Button Button3;
        protected Button btnDCancel;
        /// <summary>
        /// Inbox section, shown for the "Inbox" item. Its nine boxes map onto Language_Inbox.
        /// </summary>
        protected HtmlGenericControl fsInbox;
        protected TextBox lblInb;
        protected TextBox txtInb;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected TextBox lblViewI;
        protected TextBox txtViewI;
        protected RequiredFieldValidator RequiredFieldValidator9;
        protected TextBox lblAppI;
        protected TextBox txtAppI;
        protected RequiredFieldValidator RequiredFieldValidator10;
        protected TextBox lblCnameI;
        protected TextBox txtCnameI;
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected TextBox lblRfromI;
        protected TextBox txtRfromI;
        protected RequiredFieldValidator RequiredFieldValidator12;
        protected TextBox lblRtoI;
        protected TextBox txtRtoI;
        protected RequiredFieldValidator RequiredFieldValidator13;
        protected TextBox lblADTI;
        protected TextBox txtADTI;
        protected RequiredFieldValidator RequiredFieldValidator14;
        protected TextBox lblStatusI;
        protected TextBox txtStatusI;
        protected RequiredFieldValidator RequiredFieldValidator15;
        protected TextBox lblAppSI;
        /// <summary>
        /// Stored in the AColumn property; Page_Load, btnISubmit_Click and btnIUpdate_Click all use
        /// this pairing.
        /// </summary>
        protected TextBox txtAppSI;
        protected RequiredFieldValidator RequiredFieldValidator16;
        protected Button btnISubmit;
        protected Button btnIUpdate;
        protected Button btnIDelete;
        protected Button btnICancel;
        /// <summary>
        /// Password section, shown for the literal "Change Password", which includes a space. Its
        /// seven boxes map onto Language_Password.
        /// </summary>
        protected HtmlGenericControl fsPassword;
        protected TextBox TextBox4;
        protected TextBox txtCP;
        protected RequiredFieldValidator RequiredFieldValidator18;
        protected TextBox TextBox8;
        /// <summary>
        /// Paired with the PExpired property in all three mapping lists.
        /// </summary>
        protected TextBox txtDays;
        protected RequiredFieldValidator RequiredFieldValidator19;
        protected TextBox TextBox12;
        protected TextBox txtCurrent;
        protected RequiredFieldValidator RequiredFieldValidator20;
        protected TextBox TextBox16;
        protected TextBox txtNew;
        protected RequiredFieldValidator RequiredFieldValidator21;
        protected TextBox TextBox20;
        protected TextBox txtRetype;
        protected RequiredFieldValidator RequiredFieldValidator22;
        protected TextBox TextBox24;
        protected TextBox txtSubmitP;
        protected RequiredFieldValidator RequiredFieldValidator23;
        protected TextBox TextBox28;
        protected TextBox txtResetP;
        protected RequiredFieldValidator RequiredFieldValidator24;
        protected Button btnPSubmit;
        protected Button btnPUpdate;
        protected Button btnPDelete;
        protected Button btnPCancel;
        /// <summary>
        /// Templates section, the smallest one. Its single box txtTemp maps to the Templates
        /// property.
        /// </summary>
        protected HtmlGenericControl fsTemplates;
        protected TextBox TextBox6;
        protected TextBox txtTemp;
        protected RequiredFieldValidator RequiredFieldValidator25;
        protected Button btnTSubmit;
        protected Button btnTUpdate;
        protected Button btnTDelete;
        protected Button btnTCancel;
        /// <summary>
        /// Permit section, shown for "Permit Apply". Its 82 text boxes are each copied in
        /// Page_Load, btnASubmit_Click and btnAUpdate_Click, so adding or renaming a box means
        /// editing all three lists in step.
        /// </summary>
        protected HtmlGenericControl fsPermit;
        protected TextBox TextBox10;
        protected TextBox txtPAP;
        protected RequiredFieldValidator RequiredFieldValidator26;
        protected TextBox TextBox18;
        protected TextBox txtPEA;
        protected RequiredFieldValidator RequiredFieldValidator27;
        protected TextBox TextBox26;
        protected TextBox txtPVA;
        protected RequiredFieldValidator RequiredFieldValidator28;
        protected TextBox TextBox31;
        protected TextBox txtPVCD;
        protected RequiredFieldValidator RequiredFieldValidator29;
        protected TextBox TextBox33;
        protected TextBox txtPTV;
        protected RequiredFieldValidator RequiredFieldValidator30;
        protected TextBox TextBox114;
        /// <summary>
        /// Holds VLease; its neighbours txtNApp and txtHApp map to NApplicant and NHauler
        /// respectively.
        /// </summary>
        protected TextBox txtVLease;
        protected RequiredFieldValidator RequiredFieldValidator127;
        protected TextBox TextBox118;
        protected TextBox txtNApp;
        protected RequiredFieldValidator RequiredFieldValidator128;
        protected TextBox TextBox120;
        /// <summary>
        /// Paired with NHauler, not with a property named after the box.
        /// </summary>
        protected TextBox txtHApp;
        protected RequiredFieldValidator RequiredFieldValidator129;
        protected TextBox TextBox122;
        protected TextBox txtStreet;
        protected RequiredFieldValidator RequiredFieldValidator130;
        protected TextBox TextBox124;
        protected TextBox txtCity1;
        protected RequiredFieldValidator RequiredFieldValidator131;
        protected TextBox TextBox126;
        protected TextBox txtZip1;
        protected RequiredFieldValidator RequiredFieldValidator132;
        protected TextBox TextBox128;
        protected TextBox txtCountry1;
        protected RequiredFieldValidator RequiredFieldValidator133;
        protected TextBox TextBox130;
        protected TextBox txtTel;
        protected RequiredFieldValidator RequiredFieldValidator134;
        protected TextBox TextBox132;
        protected TextBox txtFax;
        protected RequiredFieldValidator RequiredFieldValidator135;
        protected TextBox TextBox133;
        protected TextBox txtEmail1;
        protected RequiredFieldValidator RequiredFieldValidator136;
        protected TextBox TextBox134;
        protected TextBox txtMass;
        protected RequiredFieldValidator RequiredFieldValidator137;
        protected TextBox TextBox135;
        protected TextBox txtORear;
        protected RequiredFieldValidator RequiredFieldValidator138;
        protected TextBox TextBox137;
        protected TextBox txtOFront;
        protected RequiredFieldValidator RequiredFieldValidator139;
        protected TextBox TextBox139;
        protected TextBox txtORight;
        protected RequiredFieldValidator RequiredFieldValidator140;
        protected TextBox TextBox141;
        protected TextBox txtOLeft;
        protected RequiredFieldValidator RequiredFieldValidator141;
        protected TextBox TextBox143;
        protected TextBox txtDraw;
        protected RequiredFieldValidator RequiredFieldValidator142;
        protected TextBox TextBox136;
        /// <summary>
        /// Holds VRDetails. txtReg1 further down holds the similarly named VRDet, and the two must
        /// not be confused.
        /// </summary>
        protected TextBox txtVRDet;
        protected RequiredFieldValidator RequiredFieldValidator143;
        protected TextBox TextBox138;
        protected TextBox txtCert;
        protected RequiredFieldValidator RequiredFieldValidator144;
        protected TextBox TextBox140;
        protected TextBox txtVConfig;
        protected RequiredFieldValidator RequiredFieldValidator145;
        protected TextBox TextBox142;
        protected TextBox txtJour;
        protected RequiredFieldValidator RequiredFieldValidator146;
        protected TextBox TextBox144;
        protected TextBox txtAPD;
        protected RequiredFieldValidator RequiredFieldValidator160;
        protected TextBox TextBox145;
        protected TextBox txtTInfo;
        protected RequiredFieldValidator RequiredFieldValidator147;
        protected TextBox TextBox146;
        protected TextBox txtULV;
        protected RequiredFieldValidator RequiredFieldValidator148;
        protected TextBox TextBox147;
        protected TextBox txtLoad;
        protected RequiredFieldValidator RequiredFieldValidator149;
        protected TextBox TextBox148;
        protected TextBox txtLV;
        protected RequiredFieldValidator RequiredFieldValidator150;
        protected TextBox TextBox149;
        protected TextBox txtAInfo;
        protected RequiredFieldValidator RequiredFieldValidator151;
        protected TextBox TextBox150;
        protected TextBox txtANo;
        protected RequiredFieldValidator RequiredFieldValidator152;
        protected TextBox TextBox151;
        protected TextBox txtASpace;
        protected RequiredFieldValidator RequiredFieldValidator153;
        protected TextBox TextBox152;
        protected TextBox txtRALoad;
        protected RequiredFieldValidator RequiredFieldValidator154;
        protected TextBox TextBox153;
        protected TextBox txtAALoad;
        protected RequiredFieldValidator RequiredFieldValidator155;
        protected TextBox TextBox154;
        protected TextBox txtLInfo;
        protected RequiredFieldValidator RequiredFieldValidator156;
        protected TextBox TextBox155;
        protected TextBox txtLType;
        protected RequiredFieldValidator RequiredFieldValidator157;
        protected TextBox TextBox156;
        protected TextBox txtLCat;
        protected RequiredFieldValidator RequiredFieldValidator158;
        protected TextBox TextBox157;
        protected TextBox txtPhone1;
        protected RequiredFieldValidator RequiredFieldValidator159;
        protected TextBox TextBox35;
        protected TextBox txtPTCN;
        protected RequiredFieldValidator RequiredFieldValidator31;
        protected TextBox TextBox37;
        protected TextBox txtPCN;
        protected RequiredFieldValidator RequiredFieldValidator32;
        protected TextBox TextBox39;
        protected TextBox txtPCD;
        protected RequiredFieldValidator RequiredFieldValidator33;
        protected TextBox TextBox38;
        protected TextBox txtPVRN;
        protected RequiredFieldValidator RequiredFieldValidator51;
        protected TextBox TextBox40;
        protected TextBox txtPTRN;
        protected RequiredFieldValidator RequiredFieldValidator52;
        protected TextBox TextBox41;
        protected TextBox txtPAC;
        protected RequiredFieldValidator RequiredFieldValidator34;
        protected TextBox TextBox43;
        protected TextBox txtPWA;
        protected RequiredFieldValidator RequiredFieldValidator35;
        protected TextBox TextBox45;
        protected TextBox txtPTW;
        protected RequiredFieldValidator RequiredFieldValidator36;
        protected TextBox TextBox47;
        protected TextBox txtPADT;
        protected RequiredFieldValidator RequiredFieldValidator37;
        protected TextBox TextBox49;
        protected TextBox txtPJD;
        protected RequiredFieldValidator RequiredFieldValidator38;
        protected TextBox TextBox158;
        /// <summary>
        /// Paired with the generic property Add4 in all three permit mapping lists.
        /// </summary>
        protected TextBox txtADT;
        protected RequiredFieldValidator RequiredFieldValidator161;
        protected TextBox TextBox159;
        protected TextBox txtDoc;
        protected RequiredFieldValidator RequiredFieldValidator162;
        protected TextBox TextBox160;
        /// <summary>
        /// Paired with the generic property Add5.
        /// </summary>
        protected TextBox txtMDoc;
        protected RequiredFieldValidator RequiredFieldValidator163;
        protected TextBox TextBox161;
        /// <summary>
        /// Paired with VRDet, a different property from VRDetails on txtVRDet.
        /// </summary>
        protected TextBox txtReg1;
        protected RequiredFieldValidator RequiredFieldValidator164;
        protected TextBox TextBox51;
        protected TextBox txtPH;
        protected RequiredFieldValidator RequiredFieldValidator39;
        protected TextBox TextBox53;
        protected TextBox txtPW;
        protected RequiredFieldValidator RequiredFieldValidator40;
        protected TextBox TextBox55;
        protected TextBox txtPL;
        protected RequiredFieldValidator RequiredFieldValidator41;
        protected TextBox TextBox57;
        protected TextBox txtPNOP;
        protected RequiredFieldValidator RequiredFieldValidator42;
        protected TextBox TextBox14;
        protected TextBox txtPNOV;
        protected RequiredFieldValidator RequiredFieldValidator45;
        protected TextBox TextBox22;
        protected TextBox txtPCaptcha;
        protected RequiredFieldValidator RequiredFieldValidator46;
        protected TextBox TextBox30;
        protected TextBox txtPRoute;
        protected RequiredFieldValidator RequiredFieldValidator47;
        protected TextBox TextBox32;
        protected TextBox txtPFrom;
        protected RequiredFieldValidator RequiredFieldValidator48;
        protected TextBox TextBox34;
        protected TextBox txtPTo;
        protected RequiredFieldValidator RequiredFieldValidator49;
        protected TextBox TextBox36;
        protected TextBox txtPVia;
        protected RequiredFieldValidator RequiredFieldValidator50;
        protected TextBox TextBox42;
        protected TextBox txtPEV;
        protected RequiredFieldValidator RequiredFieldValidator53;
        protected TextBox TextBox44;
        protected TextBox txtPEVT;
        protected RequiredFieldValidator RequiredFieldValidator54;
        protected TextBox TextBox46;
        /// <summary>
        /// Paired with EV_Reg, alongside txtPEV with Escort and txtPEVT with EV_Type.
        /// </summary>
        protected TextBox txtPVRNO;
        protected RequiredFieldValidator RequiredFieldValidator55;
        protected TextBox TextBox48;
        protected TextBox txtPAttach;
        protected RequiredFieldValidator RequiredFieldValidator56;
        protected TextBox txtHRC123;
        /// <summary>
        /// Paired with the generic property Add1. txtTRC and txtHA below take Add2 and Add3.
        /// </summary>
        protected TextBox txtHRC;
        protected RequiredFieldValidator RequiredFieldValidator124;
        protected TextBox TextBox112;
        protected TextBox txtTRC;
        protected RequiredFieldValidator RequiredFieldValidator125;
        protected TextBox TextBox116;
        protected TextBox txtHA;
        protected RequiredFieldValidator RequiredFieldValidator126;
        protected TextBox TextBox50;
        /// <summary>
        /// Paired with the Cargo_Image property.
        /// </summary>
        protected TextBox txtPCID;
        protected RequiredFieldValidator RequiredFieldValidator57;
        protected TextBox TextBox52;
        protected TextBox txtPWTA;
        protected RequiredFieldValidator RequiredFieldValidator58;
        protected TextBox TextBox54;
        protected TextBox txtPCLP;
        protected RequiredFieldValidator RequiredFieldValidator59;
        protected TextBox TextBox56;
        protected TextBox txtPCLT;
        protected RequiredFieldValidator RequiredFieldValidator60;
        protected TextBox TextBox58;
        protected TextBox txtPRS;
        protected RequiredFieldValidator RequiredFieldValidator61;
        protected TextBox TextBox63;
        protected TextBox txtPAdvg;
        protected RequiredFieldValidator RequiredFieldValidator62;
        protected TextBox TextBox64;
        protected TextBox txtMOWTC;
        protected RequiredFieldValidator RequiredFieldValidator63;
        protected TextBox TextBox65;
        protected TextBox txtPTS;
        protected RequiredFieldValidator RequiredFieldValidator64;
        protected TextBox TextBox66;
        protected TextBox txtPFSD;
        protected RequiredFieldValidator RequiredFieldValidator65;
        protected TextBox TextBox67;
        protected TextBox txtPComments;
        protected RequiredFieldValidator RequiredFieldValidator66;
        protected TextBox TextBox59;
        protected TextBox txtPSubmit;
        protected RequiredFieldValidator RequiredFieldValidator43;
        protected TextBox TextBox61;
        protected TextBox txtPCancel;
        protected RequiredFieldValidator RequiredFieldValidator44;
        /// <summary>
        /// Permit buttons use the A prefix. Page_Load hides btnASubmit or btnAUpdate depending on
        /// ValidatePermit.
        /// </summary>
        protected Button btnASubmit;
        protected Button btnAUpdate;
        protected Button btnADelete;
        protected Button btnACancel;
        /// <summary>
        /// Menu section, shown for "Menu". Its eight boxes map onto Language_Menu properties with
        /// matching names.
        /// </summary>
        protected HtmlGenericControl fsMenu;
        protected TextBox TextBox60;
        protected TextBox txtMDash;
        protected RequiredFieldValidator RequiredFieldValidator67;
        protected TextBox TextBox68;
        protected TextBox txtMInbox;
        protected RequiredFieldValidator RequiredFieldValidator68;
        protected TextBox TextBox70;
        protected TextBox txtMAP;
        protected RequiredFieldValidator RequiredFieldValidator69;
        protected TextBox TextBox72;
        protected TextBox txtMUA;
        protected RequiredFieldValidator RequiredFieldValidator70;
        protected TextBox TextBox74;
        protected TextBox txtMVPD;
        protected RequiredFieldValidator RequiredFieldValidator71;
        protected TextBox TextBox76;
        protected TextBox txtMArch;
        protected RequiredFieldValidator RequiredFieldValidator72;
        protected TextBox TextBox78;
        protected TextBox txtMTemp;
        protected RequiredFieldValidator RequiredFieldValidator73;
        protected TextBox TextBox62;
        protected TextBox txtMCP;
        protected RequiredFieldValidator RequiredFieldValidator74;
        protected Button btnMSubmit;
        protected Button btnMUpdate;
        protected Button btnMDelete;
        protected Button btnMCancel;
        /// <summary>
        /// Others section, shown for "Others". Its ten boxes map onto Language_Others, four of them
        /// to generic Other1 to Other4 properties.
        /// </summary>
        protected HtmlGenericControl fsOthers;
        protected TextBox TextBox69;
        protected TextBox txtWel;
        protected RequiredFieldValidator RequiredFieldValidator75;
        protected TextBox TextBox73;
        /// <summary>
        /// Paired with the Logtime property.
        /// </summary>
        protected TextBox txtLogin;
        protected RequiredFieldValidator RequiredFieldValidator76;
        protected TextBox TextBox77;
        protected TextBox txtLogout;
        protected RequiredFieldValidator RequiredFieldValidator77;
        protected TextBox TextBox80;
        /// <summary>
        /// Paired with the No_Comment property.
        /// </summary>
        protected TextBox txtCExists;
        protected RequiredFieldValidator RequiredFieldValidator78;
        protected TextBox TextBox82;
        protected TextBox txtPolice;
        protected RequiredFieldValidator RequiredFieldValidator79;
        protected TextBox TextBox84;
        protected TextBox txtTanesco;
        protected RequiredFieldValidator RequiredFieldValidator80;
        protected TextBox TextBox75;
        /// <summary>
        /// Paired with Other1. txtDInvoice, txtDReceipt and txtDPermit follow as Other2, Other3 and
        /// Other4.
        /// </summary>
        protected TextBox txtPFee;
        protected RequiredFieldValidator RequiredFieldValidator82;
        protected TextBox TextBox71;
        protected TextBox txtDInvoice;
        protected RequiredFieldValidator RequiredFieldValidator81;
        protected TextBox TextBox79;
        protected TextBox txtDReceipt;
        protected RequiredFieldValidator RequiredFieldValidator83;
        protected TextBox TextBox81;
        protected TextBox txtDPermit;
        protected RequiredFieldValidator RequiredFieldValidator84;
        protected Button btnOTSubmit;
        protected Button btnOTUpdate;
        protected Button Button4;
        protected Button btnOTCancel;
        /// <summary>
        /// Fees section, shown for "Fees". Its 26 boxes map onto Language_Fees, the last five to
        /// Other1 to Other5.
        /// </summary>
        protected HtmlGenericControl fsFees;
        protected TextBox TextBox83;
        protected TextBox txtAxle;
        protected RequiredFieldValidator RequiredFieldValidator85;
        protected TextBox TextBox86;
        protected TextBox txtAWK;
        protected RequiredFieldValidator RequiredFieldValidator86;
        protected TextBox TextBox88;
        protected TextBox txtALWK;
        protected RequiredFieldValidator RequiredFieldValidator87;
        protected TextBox TextBox90;
        protected TextBox txtOWK;
        protected RequiredFieldValidator RequiredFieldValidator88;
        protected TextBox TextBox92;
        protected TextBox txtFees;
        protected RequiredFieldValidator RequiredFieldValidator89;
        protected TextBox TextBox94;
        protected TextBox txtAS;
        protected RequiredFieldValidator RequiredFieldValidator90;
        protected TextBox TextBox96;
        protected TextBox txtAConfig;
        protected RequiredFieldValidator RequiredFieldValidator91;
        protected TextBox TextBox98;
        protected TextBox txtAGK;
        protected RequiredFieldValidator RequiredFieldValidator92;
        protected TextBox TextBox100;
        protected TextBox txtALGK;
        protected RequiredFieldValidator RequiredFieldValidator93;
        protected TextBox TextBox102;
        protected TextBox txtGVMS;
        protected RequiredFieldValidator RequiredFieldValidator94;
        protected TextBox TextBox85;
        protected TextBox txtPerFee;
        protected RequiredFieldValidator RequiredFieldValidator95;
        protected TextBox TextBox87;
        protected TextBox txtSurFee;
        protected RequiredFieldValidator RequiredFieldValidator96;
        protected TextBox TextBox89;
        protected TextBox txtTPerFee;
        protected RequiredFieldValidator RequiredFieldValidator97;
        protected TextBox TextBox104;
        protected TextBox txtTF;
        protected RequiredFieldValidator RequiredFieldValidator105;
        protected TextBox TextBox91;
        protected TextBox txtSurcharges;
        protected RequiredFieldValidator RequiredFieldValidator98;
        protected TextBox TextBox108;
        protected TextBox txtALPS;
        protected RequiredFieldValidator RequiredFieldValidator109;
        protected TextBox txtPayFee123;
        /// <summary>
        /// Paired with Other5, the last of the generic Fees properties.
        /// </summary>
        protected TextBox txtPayFee;
        protected RequiredFieldValidator RequiredFieldValidator110;
        protected TextBox TextBox105;
        /// <summary>
        /// Paired with Other1. txtCDate, txtCMT and txtALPS take Other2, Other3 and Other4.
        /// </summary>
        protected TextBox txtCBy;
        protected RequiredFieldValidator RequiredFieldValidator106;
        protected TextBox TextBox106;
        protected TextBox txtCDate;
        protected RequiredFieldValidator RequiredFieldValidator107;
        protected TextBox TextBox107;
        protected TextBox txtCMT;
        protected RequiredFieldValidator RequiredFieldValidator108;
        protected TextBox TextBox93;
        protected TextBox txtMean;
        protected RequiredFieldValidator RequiredFieldValidator99;
        protected TextBox TextBox95;
        /// <summary>
        /// Paired with the property spelled Sport_Buying, next to txtSSelling with Spot_Selling.
        /// </summary>
        protected TextBox txtSBuying;
        protected RequiredFieldValidator RequiredFieldValidator100;
        protected TextBox TextBox97;
        protected TextBox txtSSelling;
        protected RequiredFieldValidator RequiredFieldValidator101;
        protected TextBox TextBox99;
        protected TextBox txtRefNo;
        protected RequiredFieldValidator RequiredFieldValidator102;
        protected TextBox TextBox101;
        protected TextBox txtOne;
        protected RequiredFieldValidator RequiredFieldValidator103;
        protected TextBox TextBox103;
        protected TextBox txtAsOn;
        protected RequiredFieldValidator RequiredFieldValidator104;
        protected Button btnFSubmit;
        protected Button btnFUpdate;
        protected Button Button5;
        protected Button btnFCancel;
        /// <summary>
        /// Travel section, shown for the literal "Travel Schedule". Its thirteen boxes map onto
        /// Language_Travel.
        /// </summary>
        protected HtmlGenericControl fsTravel;
        protected TextBox TextBox110;
        /// <summary>
        /// Paired with Other1 of Language_Travel.
        /// </summary>
        protected TextBox txtTS;
        protected RequiredFieldValidator RequiredFieldValidator123;
        protected TextBox TextBox109;
        protected TextBox txtTAppNo;
        protected RequiredFieldValidator RequiredFieldValidator111;
        protected TextBox TextBox111;
        protected TextBox txtTDate;
        protected RequiredFieldValidator RequiredFieldValidator112;
        protected TextBox TextBox113;
        protected TextBox txtTFrom;
        protected RequiredFieldValidator RequiredFieldValidator113;
        protected TextBox TextBox115;
        protected TextBox txtTTo;
        protected RequiredFieldValidator RequiredFieldValidator114;
        protected TextBox TextBox117;
        protected TextBox txtTTFrom;
        protected RequiredFieldValidator RequiredFieldValidator115;
        protected TextBox TextBox119;
        protected TextBox txtTTTo;
        protected RequiredFieldValidator RequiredFieldValidator116;
        protected TextBox TextBox121;
        protected TextBox txtDistance;
        protected RequiredFieldValidator RequiredFieldValidator117;
        protected TextBox TextBox123;
        protected TextBox txtParking;
        protected RequiredFieldValidator RequiredFieldValidator118;
        protected TextBox TextBox125;
        protected TextBox txtTCreate;
        protected RequiredFieldValidator RequiredFieldValidator119;
        protected TextBox TextBox127;
        protected TextBox txtTUpdate;
        protected RequiredFieldValidator RequiredFieldValidator120;
        protected TextBox TextBox129;
        protected TextBox txtTDelete;
        protected RequiredFieldValidator RequiredFieldValidator121;
        protected TextBox TextBox131;
        protected TextBox txtTCancel;
        protected RequiredFieldValidator RequiredFieldValidator122;
        /// <summary>
        /// Travel buttons use the Tr prefix, which keeps them apart from the T-prefixed Templates
        /// buttons. Page_Load hides one of the pair depending on ValidateTravel.
        /// </summary>
        protected Button btnTrSubmit;
        protected Button btnTrUpdate;
        protected Button btnTrDelete;
        protected Button btnTrCancel;

        /// <summary>
        /// Runs on every request before any click handler. The session check applies to postbacks
        /// too, while the per-section loading is limited to the first GET.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked outside the IsPostBack test, so no click handler runs without
            // Session["AID"]. Response.Redirect(string) ends the response by default, so nothing
            // after it executes for such a request.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            // Loading runs only on the first GET. On a postback it is skipped so that the text
            // typed by the user is still in the boxes when the click handler, which runs after
            // Page_Load, reads them. The reload issued by Alert and the redirect in
            // btnCancel_Click both come back through this branch.
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                // One probe entity per section, each used only for its own Validate* and Get*
                // calls below. Sections are handled independently, so one section's result never
                // changes another section's buttons.
                BusinessLayer.BusinessEntities.Admin.Language_Reg objRe = new BusinessLayer.BusinessEntities.Admin.Language_Reg();
                BusinessLayer.BusinessEntities.Admin.Language_Dash objDa = new BusinessLayer.BusinessEntities.Admin.Language_Dash();
                BusinessLayer.BusinessEntities.Admin.Language_Inbox objIn = new BusinessLayer.BusinessEntities.Admin.Language_Inbox();
             
                BusinessLayer.BusinessEntities.Admin.Language_Password objPa = new BusinessLayer.BusinessEntities.Admin.Language_Password();
                BusinessLayer.BusinessEntities.Admin.Language_Templates objTe = new BusinessLayer.BusinessEntities.Admin.Language_Templates();
                BusinessLayer.BusinessEntities.Admin.Language_Permit objPe = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
                BusinessLayer.BusinessEntities.Admin.Language_Menu objMe = new BusinessLayer.BusinessEntities.Admin.Language_Menu();
                BusinessLayer.BusinessEntities.Admin.Language_Others objOt = new BusinessLayer.BusinessEntities.Admin.Language_Others();
                BusinessLayer.BusinessEntities.Admin.Language_Fees objFe = new BusinessLayer.BusinessEntities.Admin.Language_Fees();
                BusinessLayer.BusinessEntities.Admin.Language_Travel objTr = new BusinessLayer.BusinessEntities.Admin.Language_Travel();
                // A true result is treated as "a record already exists", matching btnSubmit_Click,
                // which refuses to add in that case. True hides Submit and loads the record; false
                // hides Update, so one of the two buttons is hidden either way.
                if (objRe.ValidateReg())
                {
                    btnSubmit.Visible = false;

                    // GetRegDetails returns a Language_Reg whose properties fill the registration
                    // boxes.
                    BusinessLayer.BusinessEntities.Admin.Language_Reg objApp =objRe.GetRegDetails();
                    // If the call returns null, every registration box stays empty while Submit is
                    // already hidden. Update is then the only save route, and it fills all
                    // nineteen properties from whatever the boxes hold.
                    if (objApp != null)
                    {
                        txtTType.Text = objApp.Transporter_Type;
                        txtCN.Text = objApp.Company_Name;
                        txtTIN.Text = objApp.TIN;
                        txtContact.Text = objApp.Contact_Person;
                        txtTitle.Text = objApp.Title;
                        txtPO.Text = objApp.Pobox;
                        txtCity.Text = objApp.City;
                        txtCountry.Text = objApp.Country;
                        txtZip.Text = objApp.Zip;
                        txtAdd2.Text = objApp.Address2;
                        txtMobile.Text = objApp.Mobile;
                        txtLand.Text = objApp.Land;
                        txtEmail.Text = objApp.Email_ID;
                        txtCaptcha.Text = objApp.Captcha;
                        txtRegister.Text = objApp.Register;
                        txtCancel.Text = objApp.Cancel;
                        // Home goes into txtVPD, mirroring the pairing used by both registration
                        // click handlers.
                        txtVPD.Text = objApp.Home;
                        txtTrans.Text = objApp.Transporter;
                        txtReg.Text = objApp.Registration;
                    }
                }
                else
                {
                    // No record yet, so Update is hidden and the boxes keep their markup text; the
                    // section can only be created through Submit.
                    btnUpdate.Visible = false;

                }



                // Same exists-then-load pattern as the registration block, using ValidateDash,
                // GetDashDetails and the btnD* buttons.
                if (objDa.ValidateDash())
                {
                    btnDSubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Dash objDda = objDa.GetDashDetails();
                    if (objDda != null)
                    {
                      
                        txtDash.Text = objDda.Dashboard;
                        txtView.Text = objDda.View;
                        txtTA.Text = objDda.TApplications;
                        txtIP.Text = objDda.Inprocess;
                        txtAPa.Text = objDda.APayment;
                        txtAPe.Text = objDda.APermit;
                        txtPR.Text = objDda.PReceived;
                    }
                }
                else
                {
                    btnDUpdate.Visible = false;

                }

                // Same pattern for the Inbox section, using ValidateInbox and GetInboxDetails.
                if (objIn.ValidateInbox())
                {
                    btnISubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Inbox objInbox = objIn.GetInboxDetails();
                    if (objInbox != null)
                    {

                        txtInb.Text = objInbox.Inbox;
                        txtViewI.Text = objInbox.View;
                        txtAppI.Text = objInbox.AppNo;
                        txtCnameI.Text = objInbox.CName;
                        txtRfromI.Text = objInbox.Rfrom;
                        txtRtoI.Text = objInbox.Rto;
                        txtADTI.Text = objInbox.AppDate;
                        txtStatusI.Text = objInbox.Status;
                        // AColumn goes into txtAppSI, the pairing repeated in both Inbox click
                        // handlers.
                        txtAppSI.Text = objInbox.AColumn;
                       
                    }
                }
                else
                {
                    btnIUpdate.Visible = false;

                }

                // Same pattern for the password section. Its getter is GetPassword, and the result
                // fills seven boxes.
                if (objPa.ValidatePassword())
                {
                    btnPSubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Password objPass = objPa.GetPassword();
                    if (objPass != null)
                    {

                        txtCP.Text = objPass.CPass;
                        // PExpired goes into txtDays.
                        txtDays.Text = objPass.PExpired;
                        txtCurrent.Text = objPass.CurPassword;
                        txtNew.Text = objPass.NewPassword;
                        txtRetype.Text = objPass.RePassword;
                        txtSubmitP.Text = objPass.Submit;
                        txtResetP.Text = objPass.Reset;
                        
                    }
                }
                else
                {
                    btnPUpdate.Visible = false;

                }
                // Templates section: a single property, Templates, fills txtTemp.
                if (objTe.ValidateTemplates())
                {
                    btnTSubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Templates objTemp = objTe.GetTemplates();
                    if (objTemp != null)
                    {
                        txtTemp.Text = objTemp.Templates;

                    }
                }
                else
                {
                    btnTUpdate.Visible = false;

                }
                // Permit block with 82 assignments. Each line here has a counterpart in
                // btnASubmit_Click and btnAUpdate_Click with the same box and property.
                if (objPe.ValidatePermit())
                {
                    // The permit section's create button carries the A prefix; it is hidden here
                    // because a record exists.
                    btnASubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Permit objPermit = objPe.GetPermitDetails();
                    if (objPermit != null)
                    {
                        txtPAP.Text = objPermit.Add_Application;
                        txtPEA.Text = objPermit.Edit_Application;
                        txtPVA.Text = objPermit.View_Application;
                        txtPVCD.Text = objPermit.V_Cargo_Details;
                        txtPTV.Text = objPermit.Type_Vehicle;
                        txtPTCN.Text = objPermit.Type_CNames;
                        txtPCN.Text = objPermit.Cargo_Name;
                        txtPCD.Text = objPermit.Cargo_Details;
                        txtPVRN.Text = objPermit.V_Registration;
                        txtPTRN.Text = objPermit.T_Registration;
                        txtPAC.Text = objPermit.Axle_Config;
                        txtPWA.Text = objPermit.Axle_Weight;
                        txtPTW.Text = objPermit.Total_Weight;
                        txtPADT.Text = objPermit.App_Date_Time;
                        txtPJD.Text = objPermit.Journey_Date;
                        txtPH.Text = objPermit.Height;
                        txtPW.Text = objPermit.Width;
                        txtPL.Text = objPermit.Length;
                        txtPNOP.Text = objPermit.No_Police;
                        txtPNOV.Text = objPermit.No_Vehicle;
                        txtPCaptcha.Text = objPermit.Captcha;
                        txtPRoute.Text = objPermit.Route;
                        txtPFrom.Text = objPermit.From;
                        txtPTo.Text = objPermit.To;
                        txtPVia.Text = objPermit.Via;
                        txtPEV.Text = objPermit.Escort;
                        txtPEVT.Text = objPermit.EV_Type;
                        txtPVRNO.Text = objPermit.EV_Reg;
                        txtPAttach.Text = objPermit.Attach;
                        // The generic properties Add1, Add2 and Add3 go to txtHRC, txtTRC and
                        // txtHA. These names give no hint of the pairing, so it has to be kept by
                        // hand.
                        txtHRC.Text = objPermit.Add1;
                        txtTRC.Text = objPermit.Add2;
                        txtHA.Text = objPermit.Add3;
                        txtPCID.Text = objPermit.Cargo_Image;
                        txtPWTA.Text = objPermit.Tanroads;
                        txtPCLP.Text = objPermit.Police;
                        txtPCLT.Text = objPermit.Tanesco;
                        txtPRS.Text = objPermit.Route_Survey;
                        txtPAdvg.Text = objPermit.Advg;
                        txtMOWTC.Text = objPermit.Mowtc;
                        txtPTS.Text = objPermit.T_Schedule;
                        txtPFSD.Text = objPermit.Fee_Sur;
                        txtPComments.Text = objPermit.Comments;
                        txtPSubmit.Text = objPermit.Submit;
                        txtPCancel.Text = objPermit.Cancel;
                        txtVLease.Text = objPermit.VLease;
                        txtNApp.Text = objPermit.NApplicant;
                        txtHApp.Text = objPermit.NHauler;
                        txtStreet.Text = objPermit.Street;
                        txtCity1.Text = objPermit.City;
                        txtZip1.Text = objPermit.Zip;
                        txtCountry1.Text = objPermit.Country;
                        txtTel.Text = objPermit.Telephone;
                        txtFax.Text = objPermit.Fax;
                        txtEmail1.Text = objPermit.Email;
                        txtMass.Text = objPermit.Mass;
                        txtORear.Text = objPermit.ORear;
                        txtOFront.Text = objPermit.OFront;
                        txtOLeft.Text = objPermit.OLeft;
                        txtORight.Text = objPermit.ORight;
                        txtDraw.Text = objPermit.ODrawbar;
                        txtVRDet.Text = objPermit.VRDetails;
                        txtCert.Text = objPermit.Certificate;
                        txtANo.Text = objPermit.Axleno;
                        txtASpace.Text = objPermit.AxleSpace;
                        txtRALoad.Text = objPermit.RAxleLoad;
                        txtAALoad.Text = objPermit.AAxleLoad;
                        txtLInfo.Text = objPermit.LoadInfo;
                        txtLType.Text = objPermit.LoadType;
                        txtLCat.Text = objPermit.LoadCat;
                        txtPhone1.Text = objPermit.Phone1;
                        txtVConfig.Text = objPermit.VConfig;
                        txtJour.Text = objPermit.Journey;
                        txtTInfo.Text = objPermit.TInfo;
                        txtULV.Text = objPermit.ULaden;
                        txtLV.Text = objPermit.Laden;
                        txtLoad.Text = objPermit.Load;
                        txtAInfo.Text = objPermit.AInfo;
                        txtAPD.Text = objPermit.APDetails;
                        txtDoc.Text = objPermit.UDocument;
                        // Add4 and Add5 go to txtADT and txtMDoc, and VRDet goes to txtReg1,
                        // distinct from VRDetails on txtVRDet a few lines up.
                        txtADT.Text = objPermit.Add4;
                        txtMDoc.Text = objPermit.Add5;
                        txtReg1.Text = objPermit.VRDet;

                    }
                }
                else
                {
                    btnAUpdate.Visible = false;

                }
                // Same pattern for the Menu section: eight properties from GetMenuDetails.
                if (objMe.ValidateMenu())
                {
                    btnMSubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Menu objMenu = objMe.GetMenuDetails();
                    if (objMenu != null)
                    {
                       
                        txtMDash.Text = objMenu.Dashboard;
                        txtMInbox.Text = objMenu.Inbox;
                        txtMAP.Text = objMenu.Apermit;
                        txtMUA.Text = objMenu.UApplications;
                        txtMVPD.Text = objMenu.VPdata;
                        txtMArch.Text = objMenu.Archive;
                        txtMTemp.Text = objMenu.Templates;
                        txtMCP.Text = objMenu.CPassword;
                        
                    }
                }
                else
                {
                    btnMUpdate.Visible = false;

                }

                // Same pattern for the Others section, using ValidateOthers and GetOthers.
                if (objOt.ValidateOthers())
                {
                    btnOTSubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Others objOthers = objOt.GetOthers();
                    if (objOthers != null)
                    {
                     

                        txtWel.Text = objOthers.Welcome;
                        txtLogin.Text = objOthers.Logtime;
                        txtLogout.Text = objOthers.Logout;
                        txtCExists.Text = objOthers.No_Comment;
                        txtPolice.Text = objOthers.Police;
                        txtTanesco.Text = objOthers.Tanesco;
                        // The generic Other1 to Other4 properties fill txtPFee, txtDInvoice,
                        // txtDReceipt and txtDPermit in that order.
                        txtPFee.Text = objOthers.Other1;
                        txtDInvoice.Text = objOthers.Other2;
                        txtDReceipt.Text = objOthers.Other3;
                        txtDPermit.Text = objOthers.Other4;
                        
                    }
                }
                else
                {
                    btnOTUpdate.Visible = false;

                }

                // Fees section; note the singular ValidateFee beside GetFees.
                if (objFe.ValidateFee())
                {
                    btnFSubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Fees objFees = objFe.GetFees();
                    if (objFees != null)
                    {


                        txtAxle.Text = objFees.Axle;
                        txtAWK.Text = objFees.Axle_Actual;
                        txtALWK.Text = objFees.Axle_Allowed;
                        txtOWK.Text = objFees.Over_Weight;
                        txtFees.Text = objFees.Fees;
                        txtAS.Text = objFees.Axle_Surcharge;
                        txtAConfig.Text = objFees.Axle_Config;
                        txtAGK.Text = objFees.GVM_Actual;
                        txtALGK.Text = objFees.GVM_Allowed;
                        txtGVMS.Text = objFees.GVM_Surcharge;
                        txtPerFee.Text = objFees.Permit_Fee;
                        txtTF.Text = objFees.Total_Fee;
                        txtSurFee.Text = objFees.Surcharge_Fee;
                        txtTPerFee.Text = objFees.Total_Per_Fee;
                        txtSurcharges.Text = objFees.Surcharges;
                        txtMean.Text = objFees.Mean;
                        // Sport_Buying is the property name as spelled; it fills txtSBuying, while
                        // Spot_Selling fills txtSSelling.
                        txtSBuying.Text = objFees.Sport_Buying;
                        txtSSelling.Text = objFees.Spot_Selling;
                        txtRefNo.Text = objFees.Ref_No;
                        txtOne.Text = objFees.One;
                        txtAsOn.Text = objFees.As_On;
                        // Other1 to Other5 fill txtCBy, txtCDate, txtCMT, txtALPS and txtPayFee in
                        // that order.
                        txtCBy.Text = objFees.Other1;
                        txtCDate.Text = objFees.Other2;
                        txtCMT.Text = objFees.Other3;
                        txtALPS.Text = objFees.Other4;
                        txtPayFee.Text = objFees.Other5;
                        
                    }
                }
                else
                {
                    btnFUpdate.Visible = false;

                }

                // Same pattern for the Travel section: thirteen properties from GetTravelDetails.
                if (objTr.ValidateTravel())
                {
                    btnTrSubmit.Visible = false;

                    BusinessLayer.BusinessEntities.Admin.Language_Travel objTravel = objTr.GetTravelDetails();
                    if (objTravel != null)
                    {


                        txtTAppNo.Text = objTravel.AppNo;
                        txtTDate.Text = objTravel.TDate;
                        txtTFrom.Text = objTravel.TFrom;
                        txtTTo.Text = objTravel.TTo;
                        txtTTFrom.Text = objTravel.TTFrom;
                        txtTTTo.Text = objTravel.TTTo;
                        txtDistance.Text = objTravel.Distance;
                        txtParking.Text = objTravel.Parking;
                        txtTCreate.Text = objTravel.Create;
                        txtTUpdate.Text = objTravel.Update;
                        txtTDelete.Text = objTravel.Delete;
                        txtTCancel.Text = objTravel.Cancel;
                        // Other1 goes into txtTS, the first box of the travel block even though it
                        // is assigned last here.
                        txtTS.Text = objTravel.Other1;
                       
                    }
                }
                else
                {
                    btnTrUpdate.Visible = false;

                }

               
            }
        }

        /// <summary>
        /// Create path for the registration texts. It validates, re-checks existence, copies
        /// nineteen trimmed boxes into a new entity and calls AddUser.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // When any validator fails, IsValid is false and the handler returns without saving or
            // alerting.
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Reg objReg = new BusinessLayer.BusinessEntities.Admin.Language_Reg();
                    // Re-checked at click time rather than relying on the button's visibility,
                    // which was decided on the first load. If a record exists now, the add is
                    // refused.
                    if (objReg.ValidateReg())
                    {
                        // Alert1 shows the message without reloading, so the boxes keep what was
                        // typed.
                        Alert1(this.Page, "Record already exists");
                    
                    }
                    else
                    {
                        // TextBox.Text returns an empty string rather than null for an empty box,
                        // so Trim cannot throw here. For example, "  Register  " is stored as
                        // "Register". The property-to-box pairing must match Page_Load, or a saved
                        // value reloads into a different box.
                        objReg.Transporter_Type = txtTType.Text.Trim();
                        objReg.Company_Name = txtCN.Text.Trim();
                        objReg.TIN = txtTIN.Text.Trim();
                        objReg.Contact_Person = txtContact.Text.Trim();
                        objReg.Title = txtTitle.Text.Trim();
                        objReg.Pobox = txtPO.Text.Trim();
                        objReg.City = txtCity.Text.Trim();
                        objReg.Country = txtCountry.Text.Trim();
                        objReg.Zip = txtZip.Text.Trim();
                        objReg.Address2 = txtAdd2.Text.Trim();
                        objReg.Mobile = txtMobile.Text.Trim();
                        objReg.Land = txtLand.Text.Trim();
                        objReg.Email_ID = txtEmail.Text.Trim();
                        objReg.Captcha = txtCaptcha.Text.Trim();
                        objReg.Register = txtRegister.Text.Trim();
                        objReg.Cancel = txtCancel.Text.Trim();
                        objReg.Home = txtVPD.Text.Trim();
                        objReg.Transporter = txtTrans.Text.Trim();
                        objReg.Registration = txtReg.Text.Trim();
                        // The filled entity is both the receiver and the argument. Any exception
                        // from the business layer skips the success alert and is handled by the
                        // catch below.
                        objReg.AddUser(objReg);
                        // Alert reloads SetupLanguage.aspx after the message. The first-load
                        // branch of Page_Load then finds the record, hides btnSubmit and leaves
                        // btnUpdate showing.
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    // Only the exception's Message is written to the response. The section
                    // handlers further down write ToString(), which also includes the stack trace.
                    Response.Write(objException.Message);
                }
            }
        }
        /// <summary>
        /// Update path for registration. It checks both Page.IsValid and ValidateReg, so when no
        /// record exists it does nothing, not even an alert.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Reg objReg = new BusinessLayer.BusinessEntities.Admin.Language_Reg();

                    // Runs only when the record exists. The nineteen assignments mirror those of
                    // btnSubmit_Click, with Zip and Country set in the opposite order, which does
                    // not change the result.
                    if (objReg.ValidateReg())
                    {
                        objReg.Transporter_Type = txtTType.Text.Trim();
                        objReg.Company_Name = txtCN.Text.Trim();
                        objReg.TIN = txtTIN.Text.Trim();
                        objReg.Contact_Person = txtContact.Text.Trim();
                        objReg.Title = txtTitle.Text.Trim();
                        objReg.Pobox = txtPO.Text.Trim();
                        objReg.City = txtCity.Text.Trim();
                        objReg.Zip = txtZip.Text.Trim();
                        objReg.Country = txtCountry.Text.Trim();
                        objReg.Address2 = txtAdd2.Text.Trim();
                        objReg.Mobile = txtMobile.Text.Trim();
                        objReg.Land = txtLand.Text.Trim();
                        objReg.Email_ID = txtEmail.Text.Trim();
                        objReg.Captcha = txtCaptcha.Text.Trim();
                        objReg.Register = txtRegister.Text.Trim();
                        objReg.Cancel = txtCancel.Text.Trim();
                        objReg.Home = txtVPD.Text.Trim();
                        objReg.Transporter = txtTrans.Text.Trim();
                        objReg.Registration = txtReg.Text.Trim();
                        // The entity passed to UpdateContact carries all nineteen texts, not just
                        // the ones the user changed. Success reloads the page through Alert, and
                        // failure is reported in the catch.
                        objReg.UpdateContact(objReg);
                        Alert(this.Page, "Language settings successfully updated");
                    }

                }
                catch (Exception objException)
                {
                    Response.Write(objException.Message);
                }
            }
        }

        /// <summary>
        /// Only displays a fixed message through Alert1; no entity is created and no reload
        /// happens.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Alert1(this.Page, "Please select the sms settings");
        }

        /// <summary>
        /// A redirect to this page is a fresh GET: typed text is dropped and Page_Load refills the
        /// boxes from the stored records.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupLanguage.aspx");
        }

        /// <summary>
        /// Registers a startup script that shows the message and then navigates to
        /// SetupLanguage.aspx. Every successful add or update goes through here, so the page is
        /// always rebuilt from stored data afterwards.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            // The message is placed inside single quotes without escaping, so it must not contain
            // a quote or a line break. Every message passed in this class is a fixed literal that
            // meets this rule.
            string script = "alert('" + message + "');window.location='SetupLanguage.aspx';";
            // ScriptManager.RegisterStartupScript covers both full and partial postbacks, and the
            // final true makes it add the script tags. Alert1 uses the same type and key "ALPS",
            // and a second registration with that pair in one request is not added, so at most one
            // message per request is shown.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Same as Alert but without the navigation, so the page and its typed text stay as they
        /// are. Every call in this class uses it for the "Record already exists" refusal or the
        /// btnDelete_Click message.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

      

        /// <summary>
        /// Hides the inherited Page.Master with a view typed as Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                // The cast returns null when the page has no master page, and throws
                // InvalidCastException when the master is of a different type.
                return ((Default1_admin)(this.Page.Master));
            }

        }

        /// <summary>
        /// Shows the fieldset whose literal equals the selected value and hides the other nine.
        /// Every block sets Visible both ways, so a previously shown section is hidden again on the
        /// next change.
        /// </summary>
        protected void ddlPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: selecting "Registration" makes fsReg visible here, and each later block
            // hides its own fieldset, leaving exactly one section on screen.
            if(ddlPage.SelectedValue == "Registration")
            {
                fsReg.Visible = true;
            }
            else
            {
                fsReg.Visible = false;

            }
            if (ddlPage.SelectedValue == "Dashboard")
            {
                fsDash.Visible = true;
            }
            else
            {
                fsDash.Visible = false;

            }
            if (ddlPage.SelectedValue == "Inbox")
            {
                fsInbox.Visible = true;
            }
            else
            {
                fsInbox.Visible = false;

            }
            // The comparison is ordinal and case-sensitive, so "change password" or a trailing
            // space would not match and the section would stay hidden.
            if (ddlPage.SelectedValue == "Change Password")
            {
                fsPassword.Visible = true;
            }
            else
            {
                fsPassword.Visible = false;

            }
            if (ddlPage.SelectedValue == "Templates")
            {
                fsTemplates.Visible = true;
            }
            else
            {
                fsTemplates.Visible = false;

            }
            // "Permit Apply" opens the 82-box permit section; its buttons are the btnA* group.
            if (ddlPage.SelectedValue == "Permit Apply")
            {
                fsPermit.Visible = true;
            }
            else
            {
                fsPermit.Visible = false;

            }
          
            if (ddlPage.SelectedValue == "Menu")
            {
                fsMenu.Visible = true;
            }
            else
            {
                fsMenu.Visible = false;

            }
            if (ddlPage.SelectedValue == "Others")
            {
                fsOthers.Visible = true;
            }
            else
            {
                fsOthers.Visible = false;

            }
            if (ddlPage.SelectedValue == "Fees")
            {
                fsFees.Visible = true;
            }
            else
            {
                fsFees.Visible = false;

            }

            // A value that matches none of the ten literals reaches the end with every fieldset
            // hidden.
            if (ddlPage.SelectedValue == "Travel Schedule")
            {
                fsTravel.Visible = true;
            }
            else
            {
                fsTravel.Visible = false;

            }

        }
        #region "CYRETIX"
        #region "DashboardBlock"
        /// <summary>
        /// Dashboard create path with the same steps as btnSubmit_Click: IsValid, a fresh
        /// ValidateDash check, seven trimmed properties, then AddUser and the reloading alert.
        /// </summary>
        protected void btnDSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Dash objReg = new BusinessLayer.BusinessEntities.Admin.Language_Dash();
                    if (objReg.ValidateDash())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        // Box-to-property pairs must match the Dashboard block of Page_Load and
                        // btnDUpdate_Click.
                        objReg.Dashboard = txtDash.Text.Trim();
                        objReg.View = txtView.Text.Trim();
                        objReg.TApplications = txtTA.Text.Trim();
                        objReg.Inprocess = txtIP.Text.Trim();
                        objReg.APayment = txtAPa.Text.Trim();
                        objReg.APermit = txtAPe.Text.Trim();
                        objReg.PReceived = txtPR.Text.Trim();
                        // Success reloads through Alert, which flips the Dashboard buttons on the
                        // next first load.
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    // Writes the full exception text, including the stack trace, into the response
                    // instead of alerting.
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Goes straight to UpdateContact without consulting Page.IsValid or ValidateDash.
        /// Page_Load hides this button when ValidateDash was false on the first load.
        /// </summary>
        protected void btnDUpdate_Click(object sender, EventArgs e)
        {
           
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Dash objReg = new BusinessLayer.BusinessEntities.Admin.Language_Dash();
                        objReg.Dashboard = txtDash.Text.Trim();
                        objReg.View = txtView.Text.Trim();
                        objReg.TApplications = txtTA.Text.Trim();
                        objReg.Inprocess = txtIP.Text.Trim();
                        objReg.APayment = txtAPa.Text.Trim();
                        objReg.APermit = txtAPe.Text.Trim();
                        objReg.PReceived = txtPR.Text.Trim();
                        // All seven Dashboard texts are sent together; success reloads the page so
                        // the boxes show the stored values.
                        objReg.UpdateContact(objReg);
                        Alert(this.Page, "Language settings successfully updated");

                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            
        }
        protected void btnDCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "InboxBlock"
        /// <summary>
        /// Inbox create path: IsValid, a fresh ValidateInbox check, nine trimmed properties, then
        /// AddUser.
        /// </summary>
        protected void btnISubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Inbox objReg = new BusinessLayer.BusinessEntities.Admin.Language_Inbox();
                    if (objReg.ValidateInbox())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        objReg.Inbox = txtInb.Text.Trim();
                        objReg.View = txtViewI.Text.Trim();
                        objReg.AppNo = txtAppI.Text.Trim();
                        objReg.CName = txtCnameI.Text.Trim();
                        objReg.Rfrom = txtRfromI.Text.Trim();
                        objReg.Rto = txtRtoI.Text.Trim();
                        objReg.AppDate = txtADTI.Text.Trim();
                        objReg.Status = txtStatusI.Text.Trim();
                        // AColumn comes from txtAppSI, as in Page_Load and btnIUpdate_Click.
                        objReg.AColumn = txtAppSI.Text.Trim();
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Inbox update. Like the other section updates it skips the IsValid and existence checks
        /// and relies on Page_Load having hidden the button when no record existed.
        /// </summary>
        protected void btnIUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Inbox objReg = new BusinessLayer.BusinessEntities.Admin.Language_Inbox();
                objReg.Inbox = txtInb.Text.Trim();
                objReg.View = txtViewI.Text.Trim();
                objReg.AppNo = txtAppI.Text.Trim();
                objReg.CName = txtCnameI.Text.Trim();
                objReg.Rfrom = txtRfromI.Text.Trim();
                objReg.Rto = txtRtoI.Text.Trim();
                objReg.AppDate = txtADTI.Text.Trim();
                objReg.Status = txtStatusI.Text.Trim();
                objReg.AColumn = txtAppSI.Text.Trim();
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnICancel_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region "PasswordBlock"
        /// <summary>
        /// Password-section create path with seven properties, using the same check-then-add steps
        /// as the other Submit handlers.
        /// </summary>
        protected void btnPSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Password objReg = new BusinessLayer.BusinessEntities.Admin.Language_Password();
                    if (objReg.ValidatePassword())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        objReg.CPass = txtCP.Text.Trim();
                        // PExpired comes from txtDays in all three password mapping lists.
                        objReg.PExpired = txtDays.Text.Trim();
                        objReg.CurPassword = txtCurrent.Text.Trim();
                        objReg.NewPassword = txtNew.Text.Trim();
                        objReg.RePassword = txtRetype.Text.Trim();
                        objReg.Submit = txtSubmitP.Text.Trim();
                        objReg.Reset = txtResetP.Text.Trim();
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Password update, sending all seven trimmed texts to UpdateContact.
        /// </summary>
        protected void btnPUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Password objReg = new BusinessLayer.BusinessEntities.Admin.Language_Password();
                objReg.CPass = txtCP.Text.Trim();
                objReg.PExpired = txtDays.Text.Trim();
                objReg.CurPassword = txtCurrent.Text.Trim();
                objReg.NewPassword = txtNew.Text.Trim();
                objReg.RePassword = txtRetype.Text.Trim();
                objReg.Submit = txtSubmitP.Text.Trim();
                objReg.Reset = txtResetP.Text.Trim();
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnPCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "TemplatesBlock"
        /// <summary>
        /// Templates create path; only one property is copied before AddUser.
        /// </summary>
        protected void btnTSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Templates objReg = new BusinessLayer.BusinessEntities.Admin.Language_Templates();
                    if (objReg.ValidateTemplates())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        // Trimmed, so "  Templates " is stored as "Templates".
                        objReg.Templates = txtTemp.Text.Trim();
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Templates update: the single Templates property is sent to UpdateContact.
        /// </summary>
        protected void btnTUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Templates objReg = new BusinessLayer.BusinessEntities.Admin.Language_Templates();
                objReg.Templates = txtTemp.Text.Trim();
              
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnTCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "Permit"
        /// <summary>
        /// Permit create path, the largest one. It re-checks ValidatePermit, then copies all 82
        /// boxes before AddUser.
        /// </summary>
        protected void btnASubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Permit objReg = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
                    if (objReg.ValidatePermit())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        // This list must stay in step with the permit block of Page_Load and with
                        // btnAUpdate_Click; a box left out here is saved with whatever the new
                        // entity holds by default.
                        objReg.Add_Application = txtPAP.Text.Trim();
                        objReg.Edit_Application = txtPEA.Text.Trim();
                        objReg.View_Application = txtPVA.Text.Trim();
                        objReg.V_Cargo_Details = txtPVCD.Text.Trim();
                        objReg.Type_Vehicle = txtPTV.Text.Trim();
                        objReg.Type_CNames = txtPTCN.Text.Trim();
                        objReg.Cargo_Name = txtPCN.Text.Trim();
                        objReg.Cargo_Details = txtPCD.Text.Trim();
                        objReg.V_Registration = txtPVRN.Text.Trim();
                        objReg.T_Registration = txtPTRN.Text.Trim();
                        objReg.Axle_Config = txtPAC.Text.Trim();
                        objReg.Axle_Weight = txtPWA.Text.Trim();
                        objReg.Total_Weight = txtPTW.Text.Trim();
                        objReg.App_Date_Time = txtPADT.Text.Trim();
                        objReg.Journey_Date = txtPJD.Text.Trim();
                        objReg.Height = txtPH.Text.Trim();
                        objReg.Width = txtPW.Text.Trim();
                        objReg.Length = txtPL.Text.Trim();
                        objReg.No_Police = txtPNOP.Text.Trim();
                        objReg.No_Vehicle = txtPNOV.Text.Trim();
                        objReg.Captcha = txtPCaptcha.Text.Trim();
                        objReg.Route = txtPRoute.Text.Trim();
                        objReg.From = txtPFrom.Text.Trim();
                        objReg.To = txtPTo.Text.Trim();     
                        objReg.Via = txtPVia.Text.Trim();
                        objReg.Escort = txtPEV.Text.Trim();
                        objReg.EV_Type = txtPEVT.Text.Trim();
                        objReg.EV_Reg = txtPVRNO.Text.Trim();
                        objReg.Attach = txtPAttach.Text.Trim();
                        // Add1 to Add3 come from txtHRC, txtTRC and txtHA, the same generic
                        // pairing used when loading.
                        objReg.Add1 = txtHRC.Text.Trim();
                        objReg.Add2 = txtTRC.Text.Trim();
                        objReg.Add3 = txtHA.Text.Trim();
                        objReg.Cargo_Image = txtPCID.Text.Trim();
                        objReg.Tanroads = txtPWTA.Text.Trim();
                        objReg.Police = txtPCLP.Text.Trim();
                        objReg.Tanesco = txtPCLT.Text.Trim();
                        objReg.Route_Survey = txtPRS.Text.Trim();
                        objReg.Advg = txtPAdvg.Text.Trim();
                        objReg.Mowtc = txtMOWTC.Text.Trim();
                        objReg.T_Schedule = txtPTS.Text.Trim();
                        objReg.Fee_Sur = txtPFSD.Text.Trim();
                        objReg.Comments = txtPComments.Text.Trim();
                        objReg.Submit = txtPSubmit.Text.Trim();
                        objReg.Cancel = txtPCancel.Text.Trim();
                        objReg.VLease = txtVLease.Text.Trim();
                        objReg.NApplicant = txtNApp.Text.Trim();
                        objReg.NHauler = txtHApp.Text.Trim();
                        objReg.Street = txtStreet.Text.Trim();
                        objReg.City = txtCity1.Text.Trim();
                        objReg.Zip = txtZip1.Text.Trim();
                        objReg.Country = txtCountry1.Text.Trim();
                        objReg.Telephone = txtTel.Text.Trim();
                        objReg.Fax = txtFax.Text.Trim();
                        objReg.Email = txtEmail1.Text.Trim();
                        objReg.Mass = txtMass.Text.Trim();
                        objReg.ORear = txtORear.Text.Trim();
                        objReg.OFront = txtOFront.Text.Trim();
                        objReg.OLeft = txtOLeft.Text.Trim();
                        objReg.ORight = txtORight.Text.Trim();
                        objReg.ODrawbar = txtDraw.Text.Trim();
                        objReg.VRDetails = txtVRDet.Text.Trim();
                        objReg.Certificate = txtCert.Text.Trim();
                        objReg.Axleno = txtANo.Text.Trim();
                        objReg.AxleSpace = txtASpace.Text.Trim();
                        objReg.RAxleLoad = txtRALoad.Text.Trim();
                        objReg.AAxleLoad = txtAALoad.Text.Trim();
                        objReg.LoadInfo = txtLInfo.Text.Trim();
                        objReg.LoadType = txtLType.Text.Trim();
                        objReg.LoadCat = txtLCat.Text.Trim();
                        objReg.Phone1 = txtPhone1.Text.Trim();
                        objReg.VConfig = txtVConfig.Text.Trim();
                        objReg.Journey = txtJour.Text.Trim();
                        objReg.TInfo = txtTInfo.Text.Trim();
                        objReg.ULaden = txtULV.Text.Trim();
                        objReg.Laden = txtLV.Text.Trim();
                        objReg.Load = txtLoad.Text.Trim();
                        objReg.AInfo = txtAInfo.Text.Trim();
                        objReg.APDetails = txtAPD.Text.Trim();
                        objReg.UDocument = txtDoc.Text.Trim();
                        // Add4, Add5 and VRDet come from txtADT, txtMDoc and txtReg1.
                        objReg.Add4 = txtADT.Text.Trim();
                        objReg.Add5 = txtMDoc.Text.Trim();
                        objReg.VRDet = txtReg1.Text.Trim();
                     

                        // Called only after all 82 assignments. An exception here leaves no
                        // success alert, and its text is written to the response.
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Permit update. It copies the same 82 boxes and calls UpdateContact without an IsValid or
        /// ValidatePermit check.
        /// </summary>
        protected void btnAUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Permit objReg = new BusinessLayer.BusinessEntities.Admin.Language_Permit();
                objReg.Add_Application = txtPAP.Text.Trim();
                objReg.Edit_Application = txtPEA.Text.Trim();
                objReg.View_Application = txtPVA.Text.Trim();
                objReg.V_Cargo_Details = txtPVCD.Text.Trim();
                objReg.Type_Vehicle = txtPTV.Text.Trim();
                objReg.Type_CNames = txtPTCN.Text.Trim();
                objReg.Cargo_Name = txtPCN.Text.Trim();
                objReg.Cargo_Details = txtPCD.Text.Trim();
                objReg.V_Registration = txtPVRN.Text.Trim();
                objReg.T_Registration = txtPTRN.Text.Trim();
                objReg.Axle_Config = txtPAC.Text.Trim();
                objReg.Axle_Weight = txtPWA.Text.Trim();
                objReg.Total_Weight = txtPTW.Text.Trim();
                objReg.App_Date_Time = txtPADT.Text.Trim();
                objReg.Journey_Date = txtPJD.Text.Trim();
                objReg.Height = txtPH.Text.Trim();
                objReg.Width = txtPW.Text.Trim();
                objReg.Length = txtPL.Text.Trim();
                objReg.No_Police = txtPNOP.Text.Trim();
                objReg.No_Vehicle = txtPNOV.Text.Trim();
                objReg.Captcha = txtPCaptcha.Text.Trim();
                objReg.Route = txtPRoute.Text.Trim();
                objReg.From = txtPFrom.Text.Trim();
                objReg.To = txtPTo.Text.Trim();
                objReg.Via = txtPVia.Text.Trim();
                objReg.Escort = txtPEV.Text.Trim();
                objReg.EV_Type = txtPEVT.Text.Trim();
                objReg.EV_Reg = txtPVRNO.Text.Trim();
                objReg.Attach = txtPAttach.Text.Trim();
                objReg.Add1 = txtHRC.Text.Trim();
                objReg.Add2 = txtTRC.Text.Trim();
                objReg.Add3 = txtHA.Text.Trim();
                objReg.Cargo_Image = txtPCID.Text.Trim();
                objReg.Tanroads = txtPWTA.Text.Trim();
                objReg.Police = txtPCLP.Text.Trim();
                objReg.Tanesco = txtPCLT.Text.Trim();
                objReg.Route_Survey = txtPRS.Text.Trim();
                objReg.Advg = txtPAdvg.Text.Trim();
                objReg.Mowtc = txtMOWTC.Text.Trim();
                objReg.T_Schedule = txtPTS.Text.Trim();
                objReg.Fee_Sur = txtPFSD.Text.Trim();
                objReg.Comments = txtPComments.Text.Trim();
                objReg.Submit = txtPSubmit.Text.Trim();
                objReg.Cancel = txtPCancel.Text.Trim();
                objReg.VLease = txtVLease.Text.Trim();
                objReg.NApplicant = txtNApp.Text.Trim();
                objReg.NHauler = txtHApp.Text.Trim();
                objReg.Street = txtStreet.Text.Trim();
                objReg.City = txtCity1.Text.Trim();
                objReg.Zip = txtZip1.Text.Trim();
                objReg.Country = txtCountry1.Text.Trim();
                objReg.Telephone = txtTel.Text.Trim();
                objReg.Fax = txtFax.Text.Trim();
                objReg.Email = txtEmail1.Text.Trim();
                objReg.Mass = txtMass.Text.Trim();
                objReg.ORear = txtORear.Text.Trim();
                objReg.OFront = txtOFront.Text.Trim();
                objReg.OLeft = txtOLeft.Text.Trim();
                objReg.ORight = txtORight.Text.Trim();
                objReg.ODrawbar = txtDraw.Text.Trim();
                objReg.VRDetails = txtVRDet.Text.Trim();
                objReg.Certificate = txtCert.Text.Trim();
                objReg.Axleno = txtANo.Text.Trim();
                objReg.AxleSpace = txtASpace.Text.Trim();
                objReg.RAxleLoad = txtRALoad.Text.Trim();
                objReg.AAxleLoad = txtAALoad.Text.Trim();
                objReg.LoadInfo = txtLInfo.Text.Trim();
                objReg.LoadType = txtLType.Text.Trim();
                objReg.LoadCat = txtLCat.Text.Trim();
                objReg.Phone1 = txtPhone1.Text.Trim();
                objReg.VConfig = txtVConfig.Text.Trim();
                objReg.Journey = txtJour.Text.Trim();
                objReg.TInfo = txtTInfo.Text.Trim();
                objReg.ULaden = txtULV.Text.Trim();
                objReg.Laden = txtLV.Text.Trim();
                objReg.Load = txtLoad.Text.Trim();
                objReg.AInfo = txtAInfo.Text.Trim();
                objReg.APDetails = txtAPD.Text.Trim();
                objReg.UDocument = txtDoc.Text.Trim();
                objReg.Add4 = txtADT.Text.Trim();
                objReg.Add5 = txtMDoc.Text.Trim();
                objReg.VRDet = txtReg1.Text.Trim();
          
                // Every permit text is sent, so a box cleared by the user is saved as an empty
                // string.
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnACancel_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "MenuBlock"
        /// <summary>
        /// Menu create path with eight properties.
        /// </summary>
        protected void btnMSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Menu objReg = new BusinessLayer.BusinessEntities.Admin.Language_Menu();
                    if (objReg.ValidateMenu())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        // Each Menu property takes the box with the matching txtM* name, the same
                        // pairs Page_Load uses.
                        objReg.Dashboard = txtMDash.Text.Trim();
                        objReg.Inbox = txtMInbox.Text.Trim();
                        objReg.Apermit = txtMAP.Text.Trim();
                        objReg.UApplications = txtMUA.Text.Trim();
                        objReg.VPdata = txtMVPD.Text.Trim();
                        objReg.Archive = txtMArch.Text.Trim();
                        objReg.Templates = txtMTemp.Text.Trim();
                        objReg.CPassword = txtMCP.Text.Trim();
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Menu update, sending all eight texts to UpdateContact.
        /// </summary>
        protected void btnMUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Menu objReg = new BusinessLayer.BusinessEntities.Admin.Language_Menu();
                objReg.Dashboard = txtMDash.Text.Trim();
                objReg.Inbox = txtMInbox.Text.Trim();
                objReg.Apermit = txtMAP.Text.Trim();
                objReg.UApplications = txtMUA.Text.Trim();
                objReg.VPdata = txtMVPD.Text.Trim();
                objReg.Archive = txtMArch.Text.Trim();
                objReg.Templates = txtMTemp.Text.Trim();
                objReg.CPassword = txtMCP.Text.Trim();
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnMCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "Others"
        /// <summary>
        /// Others create path: it checks ValidateOthers, copies ten trimmed boxes, then calls
        /// AddUser.
        /// </summary>
        protected void btnOTSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Others objReg = new BusinessLayer.BusinessEntities.Admin.Language_Others();
                    if (objReg.ValidateOthers())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                     

                        objReg.Welcome = txtWel.Text.Trim();
                        objReg.Logtime = txtLogin.Text.Trim();
                        objReg.Logout = txtLogout.Text.Trim();
                        objReg.No_Comment = txtCExists.Text.Trim();
                        objReg.Police = txtPolice.Text.Trim();
                        objReg.Tanesco = txtTanesco.Text.Trim();
                        // Other1 to Other4 come from txtPFee, txtDInvoice, txtDReceipt and
                        // txtDPermit in that order, matching Page_Load.
                        objReg.Other1 = txtPFee.Text.Trim();
                        objReg.Other2 = txtDInvoice.Text.Trim();
                        objReg.Other3 = txtDReceipt.Text.Trim();
                        objReg.Other4 = txtDPermit.Text.Trim();
                   
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }

        }
        /// <summary>
        /// Others update, sending all ten texts, including the four generic ones.
        /// </summary>
        protected void btnOTUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Others objReg = new BusinessLayer.BusinessEntities.Admin.Language_Others();
                objReg.Welcome = txtWel.Text.Trim();
                objReg.Logtime = txtLogin.Text.Trim();
                objReg.Logout = txtLogout.Text.Trim();
                objReg.No_Comment = txtCExists.Text.Trim();
                objReg.Police = txtPolice.Text.Trim();
                objReg.Tanesco = txtTanesco.Text.Trim();
                objReg.Other1 = txtPFee.Text.Trim();
                objReg.Other2 = txtDInvoice.Text.Trim();
                objReg.Other3 = txtDReceipt.Text.Trim();
                objReg.Other4 = txtDPermit.Text.Trim();
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnOTCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "FeesBlock"
        /// <summary>
        /// Fees create path with 26 properties. It re-checks ValidateFee before AddUser.
        /// </summary>
        protected void btnFSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Fees objReg = new BusinessLayer.BusinessEntities.Admin.Language_Fees();
                    if (objReg.ValidateFee())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        objReg.Axle = txtAxle.Text.Trim();
                        objReg.Axle_Actual = txtAWK.Text.Trim();
                        objReg.Axle_Allowed = txtALWK.Text.Trim();
                        objReg.Over_Weight = txtOWK.Text.Trim();
                        objReg.Fees = txtFees.Text.Trim();
                        objReg.Axle_Surcharge = txtAS.Text.Trim();
                        objReg.Axle_Config = txtAConfig.Text.Trim();
                        objReg.GVM_Actual = txtAGK.Text.Trim();
                        objReg.GVM_Allowed = txtALGK.Text.Trim();
                        objReg.GVM_Surcharge = txtGVMS.Text.Trim();
                        objReg.Permit_Fee = txtPerFee.Text.Trim();
                        objReg.Total_Fee = txtTF.Text.Trim();
                        objReg.Surcharge_Fee = txtSurFee.Text.Trim();
                        objReg.Total_Per_Fee = txtTPerFee.Text.Trim();
                        objReg.Surcharges = txtSurcharges.Text.Trim();
                        objReg.Mean = txtMean.Text.Trim();
                        // Sport_Buying is filled from txtSBuying and Spot_Selling from
                        // txtSSelling.
                        objReg.Sport_Buying = txtSBuying.Text.Trim();
                        objReg.Spot_Selling = txtSSelling.Text.Trim();
                        objReg.Ref_No = txtRefNo.Text.Trim();
                        objReg.One = txtOne.Text.Trim();
                        objReg.As_On = txtAsOn.Text.Trim();
                        // Other1 to Other5 come from txtCBy, txtCDate, txtCMT, txtALPS and
                        // txtPayFee.
                        objReg.Other1 = txtCBy.Text.Trim();
                        objReg.Other2 = txtCDate.Text.Trim();
                        objReg.Other3 = txtCMT.Text.Trim();
                        objReg.Other4 = txtALPS.Text.Trim();
                        objReg.Other5 = txtPayFee.Text.Trim();
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Fees update, sending all 26 trimmed texts to UpdateContact.
        /// </summary>
        protected void btnFUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Fees objReg = new BusinessLayer.BusinessEntities.Admin.Language_Fees();
                objReg.Axle = txtAxle.Text.Trim();
                objReg.Axle_Actual = txtAWK.Text.Trim();
                objReg.Axle_Allowed = txtALWK.Text.Trim();
                objReg.Over_Weight = txtOWK.Text.Trim();
                objReg.Fees = txtFees.Text.Trim();
                objReg.Axle_Surcharge = txtAS.Text.Trim();
                objReg.Axle_Config = txtAConfig.Text.Trim();
                objReg.GVM_Actual = txtAGK.Text.Trim();
                objReg.GVM_Allowed = txtALGK.Text.Trim();
                objReg.GVM_Surcharge = txtGVMS.Text.Trim();
                objReg.Permit_Fee = txtPerFee.Text.Trim();
                objReg.Total_Fee = txtTF.Text.Trim();
                objReg.Surcharge_Fee = txtSurFee.Text.Trim();
                objReg.Total_Per_Fee = txtTPerFee.Text.Trim();
                objReg.Surcharges = txtSurcharges.Text.Trim();
                objReg.Mean = txtMean.Text.Trim();
                objReg.Sport_Buying = txtSBuying.Text.Trim();
                objReg.Spot_Selling = txtSSelling.Text.Trim();
                objReg.Ref_No = txtRefNo.Text.Trim();
                objReg.One = txtOne.Text.Trim();
                objReg.As_On = txtAsOn.Text.Trim();
                objReg.Other1 = txtCBy.Text.Trim();
                objReg.Other2 = txtCDate.Text.Trim();
                objReg.Other3 = txtCMT.Text.Trim();
                objReg.Other4 = txtALPS.Text.Trim();
                objReg.Other5 = txtPayFee.Text.Trim();
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnFCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region "TravelBlock"
        /// <summary>
        /// Travel create path with thirteen properties. It re-checks ValidateTravel before AddUser.
        /// </summary>
        protected void btnTrSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Travel objReg = new BusinessLayer.BusinessEntities.Admin.Language_Travel();
                    if (objReg.ValidateTravel())
                    {
                        Alert1(this.Page, "Record already exists");

                    }
                    else
                    {
                        objReg.AppNo = txtTAppNo.Text.Trim();
                        objReg.TDate = txtTDate.Text.Trim();
                        objReg.TFrom = txtTFrom.Text.Trim();
                        objReg.TTo = txtTTo.Text.Trim();
                        objReg.TTFrom = txtTTFrom.Text.Trim();
                        objReg.TTTo = txtTTTo.Text.Trim();
                        objReg.Distance = txtDistance.Text.Trim();
                        objReg.Parking = txtParking.Text.Trim();
                        objReg.Create = txtTCreate.Text.Trim();
                        objReg.Update = txtTUpdate.Text.Trim();
                        objReg.Delete = txtTDelete.Text.Trim();
                        objReg.Cancel = txtTCancel.Text.Trim();
                        // Other1 is filled from txtTS, the same pairing Page_Load uses to show it.
                        objReg.Other1 = txtTS.Text.Trim();
                        objReg.AddUser(objReg);
                        Alert(this.Page, "Language settings successfully added");
                    }
                }
                catch (Exception objException)
                {
                    Response.Write(objException.ToString());
                }
            }
        }
        /// <summary>
        /// Travel update, sending all thirteen texts to UpdateContact.
        /// </summary>
        protected void btnTrUpdate_Click(object sender, EventArgs e)
        {

            try
            {
                BusinessLayer.BusinessEntities.Admin.Language_Travel objReg = new BusinessLayer.BusinessEntities.Admin.Language_Travel();
                objReg.AppNo = txtTAppNo.Text.Trim();
                objReg.TDate = txtTDate.Text.Trim();
                objReg.TFrom = txtTFrom.Text.Trim();
                objReg.TTo = txtTTo.Text.Trim();
                objReg.TTFrom = txtTTFrom.Text.Trim();
                objReg.TTTo = txtTTTo.Text.Trim();
                objReg.Distance = txtDistance.Text.Trim();
                objReg.Parking = txtParking.Text.Trim();
                objReg.Create = txtTCreate.Text.Trim();
                objReg.Update = txtTUpdate.Text.Trim();
                objReg.Delete = txtTDelete.Text.Trim();
                objReg.Cancel = txtTCancel.Text.Trim();
                objReg.Other1 = txtTS.Text.Trim();
               
                // Success reloads through Alert, so the travel boxes show the stored values on the
                // next first load.
                objReg.UpdateContact(objReg);
                Alert(this.Page, "Language settings successfully updated");

            }
            catch (Exception objException)
            {
                Response.Write(objException.ToString());
            }

        }
        protected void btnTrCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #endregion
    }
}
