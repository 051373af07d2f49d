/*
 * Holds the server-side state and control references for a Web Forms page that shows an
 * application's details and comments, and contains no logic of its own. A few public fields carry
 * plain values. The protected fields give code access to server controls: labels, text boxes,
 * table rows and cells, placeholders, grids, file uploads with their validators, and a set of
 * action buttons. ASP.NET fills each control field from the server control whose ID matches the
 * field name, so renaming a field breaks that link.
 */
namespace PresentationLayer.Admin.Employee
{
    using BusinessLayer.BusinessEntities.Employee;
    using BusinessLayer.BusinessEntities.Transporter;
    using PresentationLayer;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;





    public partial class ViewComments : System.Web.UI.Page
    {
        /// <summary>
        /// Declared without an initializer, so it is 0 until some code assigns it.
        /// </summary>
        public long pID;
        /// <summary>
        /// These strings start as empty rather than null, so comparing or concatenating them before
        /// any assignment is safe and yields the empty string.
        /// </summary>
        public string designation = "";
        public string desg = "";
        public string assu = "";
        public string dnation = "";
        /// <summary>
        /// Starts as false on every request, because a new page instance is created for each
        /// request, including postbacks.
        /// </summary>
        public bool result = false;
        /// <summary>
        /// If no control with a matching ID exists, the field stays null and any access to it
        /// throws a NullReferenceException.
        /// </summary>
        protected Label lbldesi;
        protected Label lblapp;
        protected Label lblview;
        protected Label lbltpd;
        protected Label lblter;
        protected LinkButton lnkTRA;
        protected Label lblVC;
        protected Label lblDSE;
        protected Label lblCargo;
        protected Label lblCtype;
        /// <summary>
        /// Several fields with a lbl prefix, such as this one, are declared as TextBox rather than
        /// Label. Code must treat them as TextBox, which still exposes Text but also has members
        /// like ReadOnly and TextMode.
        /// </summary>
        protected TextBox lblVN;
        /// <summary>
        /// An HtmlTableRow lets code set Visible on a whole row. A row with Visible set to false is
        /// not rendered at all, so it is not just hidden by styling.
        /// </summary>
        protected HtmlTableRow tr2;
        protected Label Label1;
        protected TextBox lblVeh;
        protected Label Label3;
        protected Label Label4;
        protected TextBox txtOApp;
        protected Label lblHApp;
        protected TextBox txtHApp;
        protected Label Label6;
        protected TextBox txtOSt;
        protected Label lblHSt;
        protected TextBox txtHSt;
        protected Label Label8;
        protected TextBox txtOCity;
        protected Label lblHCity;
        protected TextBox txtHCity;
        protected Label Label10;
        protected TextBox txtOZip;
        protected Label lblHZip;
        protected TextBox txtHZip;
        protected Label Label12;
        protected TextBox txtOCou;
        protected Label lblHCou;
        protected TextBox txtHCou;
        protected Label Label14;
        protected TextBox txtOTel;
        protected Label lblHTel;
        protected TextBox txtHTel;
        protected Label Label16;
        protected TextBox txtOFax;
        protected Label lblHFax;
        protected TextBox txtHFax;
        protected Label Label18;
        protected TextBox txtOEmail;
        protected Label lblHEmail;
        protected TextBox txtHEmail;
        protected Label Label20;
        protected TextBox lblADate;
        protected TextBox lblJDate;
        protected Label Label23;
        protected TextBox txtTo1;
        protected Label Label24;
        protected Label Label26;
        protected Label Label27;
        protected Label Label25;
        protected TextBox txtLength2;
        protected TextBox txtLength1;
        protected TextBox lblLength;
        protected TextBox txtHeight2;
        protected TextBox txtHeight1;
        protected TextBox lblHeight;
        protected TextBox txtWidth2;
        protected TextBox txtWidth1;
        protected TextBox lblWidth;
        protected TextBox txtMass2;
        protected TextBox txtMass1;
        protected TextBox txtMass;
        protected TextBox txtHang;
        protected TextBox txtHand;
        protected TextBox txtORight;
        protected TextBox txtOLeft;
        protected TextBox txtFront;
        protected Label Label32;
        protected Label lblACF;
        protected TextBox lblAC;
        protected Label Label29;
        /// <summary>
        /// A PlaceHolder renders no markup of its own. Only controls added to its Controls
        /// collection appear, and dynamically added controls must be re-added on each postback to
        /// keep their state.
        /// </summary>
        protected PlaceHolder phAxel;
        protected Label Label28;
        protected PlaceHolder phPermit1;
        protected TextBox lblWT;
        protected Label Label33;
        protected TextBox lblDCargo;
        protected TextBox lblLoad;
        /// <summary>
        /// An HtmlTableCell gives code control of a single cell, which can be hidden or changed
        /// separately from its row.
        /// </summary>
        protected HtmlTableCell tdin;
        protected Label Label7;
        protected HtmlTableCell tddin;
        protected LinkButton lnkEIND;
        protected Label lblTCN;
        protected TextBox lblCName;
        protected Label lblCReg;
        protected TextBox txtCReg;
        protected Label lblCD;
        protected TextBox lblCDetails;
        protected Label lblTP;
        protected TextBox txtCD;
        protected TextBox txtTP;
        protected PlaceHolder phPermit;
        protected HtmlTableRow trnop;
        protected Label lblNumP;
        protected TextBox lblNOP;
        protected HtmlTableRow trgnop;
        protected HtmlTableRow trnov;
        protected Label lblNumV;
        protected TextBox lblNOV;
        protected HtmlTableRow trgnov;
        protected Label lblRoute;
        protected Label lblF;
        protected TextBox lblFrom;
        protected Label lblT;
        protected TextBox lblTo;
        protected Label lblV;
        protected TextBox lblVia;
        /// <summary>
        /// An HtmlGenericControl can change its attributes, InnerHtml or Visible for an element
        /// that has no more specific server control class.
        /// </summary>
        protected HtmlGenericControl fsEscort;
        protected Label lblEV;
        protected PlaceHolder phEscort;
        protected HtmlGenericControl fsTRA;
        /// <summary>
        /// A GridView renders rows only after its DataSource is set and DataBind is called. With no
        /// data it shows its EmptyDataText or nothing.
        /// </summary>
        protected GridView gvRegStatus;
        protected HtmlGenericControl fsAttach;
        protected PlaceHolder phHorse;
        protected HtmlTableRow trHire;
        protected Label lblEHire;
        protected LinkButton lnkHire;
        protected HtmlTableRow trgHire;
        protected HtmlTableRow trDraw;
        protected Label lblCID;
        protected LinkButton lnkImages;
        protected HtmlTableRow trgDraw;
        protected HtmlTableRow trWeight;
        protected Label Label2;
        protected LinkButton lnkTan;
        protected HtmlTableRow trgWeight;
        protected HtmlTableRow trPolice;
        protected Label Label9;
        protected LinkButton lnkPolice;
        protected HtmlTableRow trgPolice;
        protected HtmlTableRow trTanesco;
        protected Label Label11;
        protected LinkButton lnkTanesco;
        protected HtmlTableRow trgTanesco;
        protected HtmlTableRow trRoute;
        protected Label Label13;
        protected LinkButton lnkRoute;
        protected HtmlTableRow trERoute;
        protected Label Label15;
        /// <summary>
        /// Each FileUpload here is followed by a RegularExpressionValidator and a CustomValidator.
        /// Together they check the chosen file before any code should read PostedFile.
        /// </summary>
        protected FileUpload fuRoute;
        protected RegularExpressionValidator revRoute;
        /// <summary>
        /// A CustomValidator's server check runs in its ServerValidate handler, and Page.IsValid
        /// reflects it only after validation has run.
        /// </summary>
        protected CustomValidator cvRoute;
        protected HtmlTableRow trgRoute;
        protected HtmlTableRow trAdvg;
        protected Label Label17;
        protected LinkButton lnkAdvg;
        protected HtmlTableRow trgAdvg;
        protected HtmlTableRow trMass;
        protected Label lblMD;
        protected LinkButton lnkEMass;
        protected HtmlTableRow trgMass;
        protected HtmlTableRow trEALE;
        protected Label Label5;
        protected LinkButton lnkEALE;
        protected HtmlTableRow trale;
        protected Label Label40;
        protected FileUpload fuALE;
        protected RegularExpressionValidator RegularExpressionValidator9;
        protected CustomValidator cuALE;
        protected HtmlTableRow trgale;
        protected HtmlTableRow trsch;
        protected LinkButton lnkAddSch;
        protected HtmlTableRow trschemp;
        protected LinkButton lnkEmpSch;
        protected HtmlGenericControl fsTrans;
        protected Label lblTrans;
        protected HtmlTableRow trTrans;
        protected FileUpload fuTrans;
        protected RegularExpressionValidator revTrans;
        protected CustomValidator cvTrans;
        protected HtmlTableRow truTrans;
        protected LinkButton lnkTrans;
        /// <summary>
        /// These grids and the fee labels after them form a separate display area and are filled
        /// independently of the comments grid.
        /// </summary>
        protected GridView gvSurcharge;
        protected GridView gvGVM;
        protected Label lblPFee;
        protected Label lblSF;
        protected Label lblTF;
        protected HtmlTableRow trgrid;
        protected GridView gvComments;
        protected HtmlTableRow trgv;
        protected HtmlTableRow tralc;
        protected TextBox txtComments;
        /// <summary>
        /// The RequiredFieldValidator fails when the trimmed text equals its InitialValue, which is
        /// empty by default, so a box holding only spaces counts as empty.
        /// </summary>
        protected RequiredFieldValidator rfvComments;
        protected HtmlTableRow trgalc;
        /// <summary>
        /// Each Button posts back when clicked. With CausesValidation at its default of true, the
        /// validators in its ValidationGroup run first, so a button meant to skip the comment check
        /// needs CausesValidation false or a different group.
        /// </summary>
        protected Button btnFALE;
        protected Button btnFADS;
        protected Button btnFSE;
        protected Button btnRALC;
        protected Button btnFDSE;
        protected Button btnRALE;
        protected Button btnApprove;
        protected Button btnVReceipt;
        protected Button btnVPermit;
        protected Button btnAPermit;
        protected Button btnFDPS;
        protected Button btnFPS;
        protected Button btnRADS;
        protected Button btnRSE;
        protected Button btnDSERT;
        protected Button btnDPSFPS;
        protected Button btnRDSE;
        protected Button btFDM;
        protected Button btnFM;
        protected Button btnDRDSE;
        protected Button btnDFM;
        protected Button btnRPS;
        protected Button btnMRPS;
        protected Button btnRDM;

    }
}
