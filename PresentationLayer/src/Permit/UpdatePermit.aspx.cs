/*
 * Declares the server controls that the UpdatePermit page's logic works with, as fields of a
 * partial class derived from System.Web.UI.Page: labels, text boxes, drop-down lists, file
 * uploads, placeholders, table rows and cells, and their validators, plus one public long, pID.
 * The compiler merges this partial declaration with any other part of UpdatePermit into one class,
 * so all parts share these fields on the same page instance. ASP.NET fills a field while building
 * the control tree only when the page markup declares a runat=server control with an ID matching
 * the field name. Any other field stays null, so code that touches its members throws
 * NullReferenceException.
 */
using System.Web;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class UpdatePermit :System.Web.UI.Page
    {
        /// <summary>
        /// Starts at 0 on every request. ASP.NET creates a new page object for each request,
        /// postbacks included, so a value set here is lost on the next request unless it is written
        /// to view state, session or the query string and read back from there.
        /// </summary>
        public long pID;

        /// <summary>
        /// An UpdatePanel refreshes its content through asynchronous partial postbacks and needs a
        /// ScriptManager on the page. The full server page lifecycle still runs on each partial
        /// refresh, so load-time code runs again every time, not only on first display.
        /// </summary>
        protected System.Web.UI.UpdatePanel upAPermit;
        protected System.Web.UI.WebControls.Label lblAP;
        protected System.Web.UI.WebControls.Label lbluapp;
        /// <summary>
        /// A LinkButton posts back through JavaScript, so it does nothing with script disabled. Its
        /// CausesValidation defaults to true, so unless the markup turns that off, a click is held
        /// back on the client while any validator in its group fails.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected System.Web.UI.WebControls.Label lblVC;
        protected System.Web.UI.WebControls.Label lblCargo;
        /// <summary>
        /// A RequiredFieldValidator on a DropDownList fails only while the selected value equals
        /// the validator's InitialValue. A list whose first item is a prompt with a non-empty value
        /// therefore passes unless InitialValue is set to that prompt's value.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlCargo;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvCargo;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected System.Web.UI.WebControls.Label lblLease;
        protected System.Web.UI.WebControls.DropDownList ddlVeh;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Label lblAPD;
        protected System.Web.UI.WebControls.Label lblNApp;
        /// <summary>
        /// No validator fields are declared next to the txtO text boxes in this block, while each
        /// txtH text box below has both a required check and a format check.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtOApp;
        protected System.Web.UI.WebControls.Label lblHApp;
        protected System.Web.UI.WebControls.TextBox txtHApp;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHApp;
        /// <summary>
        /// A RegularExpressionValidator treats empty input as valid and checks only the format of
        /// non-empty text. In the pairs that follow, the RequiredFieldValidator is what rejects
        /// blank input; removing it lets blank values through even though the format check stays.
        /// </summary>
        protected System.Web.UI.WebControls.RegularExpressionValidator revnum;
        protected System.Web.UI.WebControls.Label lblSt;
        protected System.Web.UI.WebControls.TextBox txtOSt;
        protected System.Web.UI.WebControls.Label lblHSt;
        protected System.Web.UI.WebControls.TextBox txtHSt;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHSt;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator16;
        protected System.Web.UI.WebControls.Label lblCity;
        protected System.Web.UI.WebControls.TextBox txtOCity;
        protected System.Web.UI.WebControls.Label lblHCity;
        protected System.Web.UI.WebControls.TextBox txtHCity;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHCity;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator17;
        protected System.Web.UI.WebControls.Label lblZip;
        protected System.Web.UI.WebControls.TextBox txtOZip;
        protected System.Web.UI.WebControls.Label lblHZip;
        protected System.Web.UI.WebControls.TextBox txtHZip;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHZip;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator19;
        protected System.Web.UI.WebControls.Label lblCou;
        protected System.Web.UI.WebControls.TextBox txtOCou;
        protected System.Web.UI.WebControls.Label lblHCou;
        protected System.Web.UI.WebControls.TextBox txtHCou;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHCou;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator20;
        protected System.Web.UI.WebControls.Label lblTel;
        protected System.Web.UI.WebControls.TextBox txtOTel;
        protected System.Web.UI.WebControls.Label lblHTel;
        protected System.Web.UI.WebControls.TextBox txtHTel;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHTel;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator22;
        protected System.Web.UI.WebControls.Label lblFax;
        protected System.Web.UI.WebControls.TextBox txtOFax;
        protected System.Web.UI.WebControls.Label lblHFax;
        protected System.Web.UI.WebControls.TextBox txtHFax;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHFax;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator23;
        protected System.Web.UI.WebControls.Label lblEmail;
        protected System.Web.UI.WebControls.TextBox txtOEmail;
        protected System.Web.UI.WebControls.Label lblHEmail;
        protected System.Web.UI.WebControls.TextBox txtHEmail;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator rev1;
        protected System.Web.UI.WebControls.Label lblLInfo;
        protected System.Web.UI.WebControls.Label lblLType;
        protected System.Web.UI.WebControls.DropDownList ddlDCargo;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvDCargo;
        protected System.Web.UI.WebControls.Label lblLCat;
        protected System.Web.UI.WebControls.DropDownList ddlLoad;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvLoad;
        /// <summary>
        /// HtmlTableRow and HtmlTableCell fields let server code show or hide whole rows and cells
        /// through Visible. A hidden one is not rendered at all, so the controls inside it post
        /// nothing back.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableCell tdin;
        protected System.Web.UI.WebControls.Label lblUD;
        protected System.Web.UI.HtmlControls.HtmlTableCell tddin;
        protected System.Web.UI.WebControls.LinkButton lnkEIND;
        /// <summary>
        /// FileUpload exposes a posted file only on a full postback. HasFile is false when no file
        /// was chosen or the file has zero length. An asynchronous UpdatePanel postback carries no
        /// file unless a PostBackTrigger forces a full postback.
        /// </summary>
        protected System.Web.UI.WebControls.FileUpload fuIND;
        /// <summary>
        /// A regular-expression check on a FileUpload sees only the file name text sent by the
        /// browser, not the file's content, so any content rule has to be enforced in server code.
        /// </summary>
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator10;
        /// <summary>
        /// A CustomValidator validates on the server only through a ServerValidate handler, and on
        /// the client only through ClientValidationFunction. With no handler it reports valid. When
        /// ControlToValidate is set, empty input skips it unless ValidateEmptyText is true.
        /// </summary>
        protected System.Web.UI.WebControls.CustomValidator cvIND;
        protected System.Web.UI.WebControls.Label lblTCN;
        protected System.Web.UI.WebControls.DropDownList ddlCName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvCName;
        protected System.Web.UI.WebControls.Label lblCReg;
        protected System.Web.UI.WebControls.TextBox txtCReg;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvCReg;
        protected System.Web.UI.WebControls.Label lblCD;
        protected System.Web.UI.WebControls.TextBox txtCDetails;
        protected System.Web.UI.WebControls.Label lblCDetails;
        protected System.Web.UI.WebControls.Label lblTP;
        protected System.Web.UI.WebControls.TextBox txtCD;
        protected System.Web.UI.WebControls.TextBox txtTP;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvTP;
        protected System.Web.UI.WebControls.RegularExpressionValidator revPhone;
        /// <summary>
        /// A PlaceHolder renders nothing of its own. Controls added to its Controls collection at
        /// runtime are not kept across postbacks, so code that builds them must rebuild the same
        /// controls, with the same IDs, on every request, early enough for their posted values and
        /// view state to be restored.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder phPermit;
        protected System.Web.UI.HtmlControls.HtmlTableRow trnop;
        protected System.Web.UI.WebControls.Label lblNumP;
        protected System.Web.UI.WebControls.TextBox txtNOP;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvNOP;
        protected System.Web.UI.WebControls.RegularExpressionValidator revNOP;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgnop;
        protected System.Web.UI.HtmlControls.HtmlTableRow trnov;
        protected System.Web.UI.WebControls.Label lblNumV;
        protected System.Web.UI.WebControls.TextBox txtNOV;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvNOV;
        protected System.Web.UI.WebControls.RegularExpressionValidator revNOV;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgnov;
        protected System.Web.UI.WebControls.Label lblJou;
        protected System.Web.UI.WebControls.Label lblJD;
        /// <summary>
        /// txtJDate is tied to a RequiredFieldValidator, a CalendarExtender and a CompareValidator.
        /// The server always receives plain text here, whether it was typed or picked from the
        /// calendar.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtJDate;
        protected System.Web.UI.WebControls.ImageButton iPopup;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvJDate;
        /// <summary>
        /// The CalendarExtender comes from the AjaxControlToolkit assembly, which the project must
        /// reference. It works only in the browser, writing the picked date into its target text
        /// box as text in the format it is configured with.
        /// </summary>
        protected AjaxControlToolkit.CalendarExtender Calendar1;
        /// <summary>
        /// A CompareValidator converts the text using its Type before comparing against another
        /// control or a fixed value. With Type set to Date, parsing follows the culture in effect,
        /// so a real date typed in a different format still fails.
        /// </summary>
        protected System.Web.UI.WebControls.CompareValidator cmpJDate;
        protected System.Web.UI.WebControls.Label lblED;
        protected System.Web.UI.WebControls.TextBox txtTo1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator12;
        protected System.Web.UI.WebControls.Label lblTInfo;
        protected System.Web.UI.WebControls.Label lblULaden;
        protected System.Web.UI.WebControls.Label lblLoad;
        protected System.Web.UI.WebControls.Label lblLaden;
        protected System.Web.UI.WebControls.Label lblDL;
        /// <summary>
        /// For length, height, width and mass, three text boxes are declared (for example
        /// txtLength2, txtLength1 and txtLength), and each has its own RequiredFieldValidator and
        /// RegularExpressionValidator. While those validators are active, all twelve boxes must be
        /// filled and well-formed for the page to be valid.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtLength2;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvLength;
        protected System.Web.UI.WebControls.RegularExpressionValidator revLength2;
        protected System.Web.UI.WebControls.TextBox txtLength1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.TextBox txtLength;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.Label lblDH;
        protected System.Web.UI.WebControls.TextBox txtHeight2;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHeight;
        protected System.Web.UI.WebControls.RegularExpressionValidator revHeight;
        protected System.Web.UI.WebControls.TextBox txtHeight1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator16;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
        protected System.Web.UI.WebControls.TextBox txtHeight;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
        protected System.Web.UI.WebControls.Label lblDW;
        protected System.Web.UI.WebControls.TextBox txtWidth2;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvWidth;
        protected System.Web.UI.WebControls.RegularExpressionValidator revWidth;
        protected System.Web.UI.WebControls.TextBox txtWidth1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator14;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected System.Web.UI.WebControls.TextBox txtWidth;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator15;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        protected System.Web.UI.WebControls.Label lblMass;
        protected System.Web.UI.WebControls.TextBox txtMass2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator20;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
        protected System.Web.UI.WebControls.TextBox txtMass1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator21;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator11;
        protected System.Web.UI.WebControls.TextBox txtMass;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator22;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator12;
        protected System.Web.UI.WebControls.Label lblORear;
        /// <summary>
        /// txtHang, txtHand, txtORight, txtOLeft and txtFront are single boxes, each paired with a
        /// required check and a format check in the same way as the dimension boxes.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHang;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator25;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator15;
        protected System.Web.UI.WebControls.Label lblOFront;
        protected System.Web.UI.WebControls.TextBox txtHand;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator28;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator18;
        protected System.Web.UI.WebControls.Label lblORight;
        protected System.Web.UI.WebControls.TextBox txtORight;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator13;
        protected System.Web.UI.WebControls.Label lblOLeft;
        protected System.Web.UI.WebControls.TextBox txtOLeft;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator14;
        protected System.Web.UI.WebControls.Label lblDraw;
        protected System.Web.UI.WebControls.TextBox txtFront;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator31;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator21;
        protected System.Web.UI.WebControls.Label lblVConfig;
        protected System.Web.UI.WebControls.Label lblACF;
        /// <summary>
        /// ddlAC carries a RequiredFieldValidator, so the InitialValue rule described for ddlCargo
        /// applies here too.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlAC;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvAC;
        protected System.Web.UI.WebControls.Label lblVRD;
        /// <summary>
        /// phAxel, like phPermit and phPermit1, holds content added at runtime. Whatever code fills
        /// it must do so again on each request, or the controls and their values vanish after a
        /// postback.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder phAxel;
        protected System.Web.UI.WebControls.Label lblAInfo;
        protected System.Web.UI.WebControls.Label lblANo;
        protected System.Web.UI.WebControls.Label lblASpace;
        protected System.Web.UI.WebControls.Label lblRAL;
        protected System.Web.UI.WebControls.Label lblAAL;
        protected System.Web.UI.WebControls.PlaceHolder phPermit1;
        protected System.Web.UI.WebControls.Label lblTW;
        protected System.Web.UI.WebControls.TextBox txtWT;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvWT;
        protected System.Web.UI.WebControls.RegularExpressionValidator revWT;
        protected System.Web.UI.WebControls.Label lblRoute;
        protected System.Web.UI.WebControls.Label lblF;
        protected System.Web.UI.WebControls.TextBox txtFrom;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvFrom;
        protected System.Web.UI.WebControls.Label lblT;
        protected System.Web.UI.WebControls.TextBox txtTo;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvTo;
        protected System.Web.UI.WebControls.Label lblV;
        protected System.Web.UI.WebControls.TextBox txtVia;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvVia;
        /// <summary>
        /// HtmlGenericControl represents any runat=server HTML element that has no dedicated server
        /// class. Setting Visible to false on it drops the whole element and all of its children
        /// from the output.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl fsEscort;
        protected System.Web.UI.WebControls.Label lblEV;
        protected System.Web.UI.WebControls.PlaceHolder phEscort;
        protected System.Web.UI.WebControls.Label lblAttach;
        protected System.Web.UI.WebControls.PlaceHolder phHorse;
        /// <summary>
        /// Each attachment group from here to trgMass, except the one around lnkERoute, declares a
        /// LinkButton, a FileUpload, a RegularExpressionValidator and a CustomValidator, with
        /// HtmlTableRow fields so whole rows can be shown or hidden from code. The FileUpload and
        /// validator notes on fuIND apply to each group.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow trHire;
        protected System.Web.UI.WebControls.Label lblEHire;
        protected System.Web.UI.WebControls.LinkButton lnkHire;
        protected System.Web.UI.WebControls.Label lblHire;
        protected System.Web.UI.WebControls.FileUpload fuHire;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.CustomValidator cvHire;
        protected System.Web.UI.HtmlControls.HtmlTableRow treDraw;
        protected System.Web.UI.WebControls.Label lblECID;
        protected System.Web.UI.WebControls.LinkButton lnkImages;
        protected System.Web.UI.WebControls.Label lblCID;
        protected System.Web.UI.WebControls.FileUpload fuImages;
        protected System.Web.UI.WebControls.Label lblfuImages;
        protected System.Web.UI.WebControls.RegularExpressionValidator revImages;
        protected System.Web.UI.WebControls.CustomValidator cvImages;
        protected System.Web.UI.HtmlControls.HtmlTableRow trEWeight;
        protected System.Web.UI.WebControls.Label lblEWTT;
        protected System.Web.UI.WebControls.LinkButton lnkEWeight;
        protected System.Web.UI.HtmlControls.HtmlTableRow trWeight;
        protected System.Web.UI.WebControls.Label lblWTT;
        protected System.Web.UI.WebControls.FileUpload fuTan;
        protected System.Web.UI.WebControls.Label lblfuTan;
        protected System.Web.UI.WebControls.RegularExpressionValidator revTan;
        protected System.Web.UI.WebControls.CustomValidator cvTan;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgWeight;
        protected System.Web.UI.HtmlControls.HtmlTableRow trEPolice;
        protected System.Web.UI.WebControls.Label lblECLP;
        protected System.Web.UI.WebControls.LinkButton lnkEPolice;
        protected System.Web.UI.HtmlControls.HtmlTableRow trPolice;
        protected System.Web.UI.WebControls.Label lblCLP;
        protected System.Web.UI.WebControls.FileUpload fuPolice;
        protected System.Web.UI.WebControls.RegularExpressionValidator revPolice;
        protected System.Web.UI.WebControls.CustomValidator cvPolice;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgPolice;
        protected System.Web.UI.HtmlControls.HtmlTableRow trETanesco;
        protected System.Web.UI.WebControls.Label lblECLT;
        protected System.Web.UI.WebControls.LinkButton lnkETanesco;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTanesco;
        protected System.Web.UI.WebControls.Label lblCLT;
        protected System.Web.UI.WebControls.FileUpload fuTanesco;
        protected System.Web.UI.WebControls.RegularExpressionValidator revTanesco;
        protected System.Web.UI.WebControls.CustomValidator cvTanesco;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgTanesco;
        protected System.Web.UI.HtmlControls.HtmlTableRow trERoute;
        protected System.Web.UI.WebControls.Label lblERS;
        protected System.Web.UI.WebControls.LinkButton lnkERoute;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgRoute;
        protected System.Web.UI.HtmlControls.HtmlTableRow trEAdvg;
        protected System.Web.UI.WebControls.Label lblEAdvg;
        protected System.Web.UI.WebControls.LinkButton lnkEAdvg;
        protected System.Web.UI.HtmlControls.HtmlTableRow trAdvg;
        protected System.Web.UI.WebControls.Label lblAdvg;
        protected System.Web.UI.WebControls.FileUpload fuAdvg;
        protected System.Web.UI.WebControls.RegularExpressionValidator revAdvg;
        protected System.Web.UI.WebControls.CustomValidator cvAdvg;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgAdvg;
        protected System.Web.UI.HtmlControls.HtmlTableRow trEMass;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.LinkButton lnkEMass;
        protected System.Web.UI.HtmlControls.HtmlTableRow trMass;
        protected System.Web.UI.WebControls.Label lblMD;
        protected System.Web.UI.WebControls.FileUpload fuMass;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
        protected System.Web.UI.WebControls.CustomValidator cuMass;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgMass;
        protected System.Web.UI.WebControls.Label lblEBC;
        /// <summary>
        /// txtCaptcha has a required check and a CustomValidator. Any comparison against the image
        /// text can only happen in cvCaptcha's ServerValidate handler, so the rule lives in code,
        /// not markup.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtCaptcha;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvCaptcha;
        protected System.Web.UI.WebControls.CustomValidator cvCaptcha;
        protected System.Web.UI.WebControls.Image imgCaptcha;
        /// <summary>
        /// An ImageButton posts back on every click, and by default it also runs validation first,
        /// so a failing required field elsewhere can block it unless CausesValidation is turned
        /// off.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton imgCaptcha1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fsTrans;
        protected System.Web.UI.WebControls.Label lblDFM;
        protected System.Web.UI.WebControls.LinkButton lnkTrans;
        protected System.Web.UI.WebControls.Label lblCmts;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgrid;
        /// <summary>
        /// A GridView shows only data bound to it through DataBind. If binding happens only on the
        /// first request, its rows are restored from view state on postbacks, and with view state
        /// disabled they disappear.
        /// </summary>
        protected System.Web.UI.WebControls.GridView gvComments;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgv;
        protected System.Web.UI.HtmlControls.HtmlTableRow tralc;
        protected System.Web.UI.WebControls.Label lblComments;
        /// <summary>
        /// While rfvComments is active, a submit with this box empty is rejected.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtComments;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvComments;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgalc;
        /// <summary>
        /// A Button runs validation by default before its Click handler. Server code must still
        /// test Page.IsValid, because a request can arrive without any client script having run.
        /// </summary>
        protected System.Web.UI.WebControls.Button btnSubmit;
        /// <summary>
        /// Unless the markup sets CausesValidation to false, a click here is held back on the
        /// client by the same failing validators as btnSubmit.
        /// </summary>
        protected System.Web.UI.WebControls.Button btnCancel;
    }
}
