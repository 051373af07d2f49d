/*
 * Declares the fields of an ASP.NET Web Forms page class that derives from System.Web.UI.Page. It
 * holds a few public value fields and protected references to the page's server controls: labels,
 * text boxes, placeholders, table rows, grid views, file uploads with validators, link buttons and
 * buttons. ASP.NET fills each protected control field with the control whose ID matches the field
 * name. No methods are declared here, so the fields share state only as members of the page
 * instance, which ASP.NET creates anew for each request.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using BusinessLayer.BusinessService.Transporter;
using AjaxControlToolkit;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Transactions;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        /// <summary>
        /// These public fields have no initializers, so on each request pID starts at 0, the
        /// strings at null and result at false. A value set during one request is lost on the next
        /// postback unless it is kept elsewhere, such as in view state or session.
        /// </summary>
        public long pID;
        public string designation;
        public string desg;
        public string assu;
        public string dnation;
        public bool result;
        /// <summary>
        /// ASP.NET sets each protected control field to the markup control that has the same ID. If
        /// a field is renamed without changing that ID, or the ID is removed from the markup, the
        /// field stays null and any code that uses it throws NullReferenceException.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblview;
        protected System.Web.UI.WebControls.Label lbltpd;
        protected System.Web.UI.WebControls.Label lblter;
        protected System.Web.UI.WebControls.LinkButton lnkTRA;
        protected System.Web.UI.WebControls.Label lbldesi;
        protected System.Web.UI.WebControls.Label lblapp;
        protected System.Web.UI.WebControls.Label lblCargo;
        protected System.Web.UI.WebControls.Label lblCtype;
        /// <summary>
        /// Some fields with a lbl prefix, such as lblVN, are TextBox rather than Label. Code that
        /// uses them gets TextBox members such as ReadOnly and TextMode, so check the declared type
        /// rather than trusting the prefix.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox lblVN;
        /// <summary>
        /// HtmlTableRow fields wrap table rows marked runat=server. Setting Visible to false leaves
        /// the whole row out of the rendered HTML, so a row such as tr2 is hidden as one unit.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox lblCName;
        protected System.Web.UI.WebControls.TextBox lblCDetails;
        protected System.Web.UI.WebControls.Label lblTP;
        protected System.Web.UI.WebControls.TextBox txtTP;
        /// <summary>
        /// PlaceHolder renders no markup of its own, so phAxel and the other placeholders show only
        /// the child controls added to their Controls collection.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder phAxel;
        protected System.Web.UI.WebControls.TextBox lblAC;
        protected System.Web.UI.WebControls.PlaceHolder phPermit;
        protected System.Web.UI.WebControls.TextBox lblWT;
        protected System.Web.UI.WebControls.TextBox lblADate;
        protected System.Web.UI.WebControls.TextBox lblJDate;
        protected System.Web.UI.WebControls.TextBox lblHeight;
        protected System.Web.UI.WebControls.TextBox lblWidth;
        protected System.Web.UI.WebControls.TextBox lblLength;
        protected System.Web.UI.HtmlControls.HtmlTableRow trnop;
        protected System.Web.UI.WebControls.TextBox lblNOP;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgnop;
        protected System.Web.UI.HtmlControls.HtmlTableRow trnov;
        protected System.Web.UI.WebControls.TextBox lblNOV;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgnov;
        /// <summary>
        /// HtmlGenericControl wraps a server-side HTML element whose tag is set by the markup, so
        /// fsTRA and similar fields can be hidden or given attributes from code.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl fsTRA;
        protected System.Web.UI.WebControls.GridView gvRegStatus;
        protected System.Web.UI.WebControls.TextBox lblFrom;
        protected System.Web.UI.WebControls.TextBox lblTo;
        protected System.Web.UI.WebControls.TextBox lblVia;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fsEscort;
        protected System.Web.UI.WebControls.PlaceHolder phEscort;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fsAttach;
        protected System.Web.UI.WebControls.PlaceHolder phHorse;
        protected System.Web.UI.HtmlControls.HtmlTableRow trHire;
        protected System.Web.UI.WebControls.Label lblEHire;
        protected System.Web.UI.WebControls.LinkButton lnkHire;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgHire;
        protected System.Web.UI.HtmlControls.HtmlTableRow trDraw;
        protected System.Web.UI.WebControls.LinkButton lnkImages;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgDraw;
        protected System.Web.UI.HtmlControls.HtmlTableRow trWeight;
        protected System.Web.UI.WebControls.LinkButton lnkTan;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgWeight;
        protected System.Web.UI.HtmlControls.HtmlTableRow trPolice;
        protected System.Web.UI.WebControls.LinkButton lnkPolice;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgPolice;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTanesco;
        protected System.Web.UI.WebControls.LinkButton lnkTanesco;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgTanesco;
        protected System.Web.UI.HtmlControls.HtmlTableRow trRoute;
        protected System.Web.UI.WebControls.LinkButton lnkRoute;
        protected System.Web.UI.HtmlControls.HtmlTableRow trERoute;
        /// <summary>
        /// fuRoute is checked by two validators: revRoute matches a regular expression against the
        /// posted file name, and cvRoute runs custom logic. Failing validators do not stop server
        /// event handlers, so a handler must check Page.IsValid itself.
        /// </summary>
        protected System.Web.UI.WebControls.FileUpload fuRoute;
        protected System.Web.UI.WebControls.RegularExpressionValidator revRoute;
        protected System.Web.UI.WebControls.CustomValidator cvRoute;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgRoute;
        protected System.Web.UI.HtmlControls.HtmlTableRow trAdvg;
        protected System.Web.UI.WebControls.LinkButton lnkAdvg;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgAdvg;
        protected System.Web.UI.HtmlControls.HtmlTableRow trsch;
        protected System.Web.UI.WebControls.LinkButton lnkAddSch;
        protected System.Web.UI.HtmlControls.HtmlTableRow trschemp;
        protected System.Web.UI.WebControls.LinkButton lnkEmpSch;
        /// <summary>
        /// A GridView shows no rows until a DataSource is set and DataBind is called. On postback
        /// it rebuilds its rows from view state when view state is enabled, so rebinding on every
        /// load discards those restored rows.
        /// </summary>
        protected System.Web.UI.WebControls.GridView gvSurcharge;
        protected System.Web.UI.WebControls.GridView gvGVM;
        protected System.Web.UI.WebControls.Label lblPFee;
        protected System.Web.UI.WebControls.Label lblSF;
        protected System.Web.UI.WebControls.Label lblTF;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgrid;
        protected System.Web.UI.WebControls.GridView gvComments;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgv;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fsTrans;
        protected System.Web.UI.WebControls.Label lblTrans;
        protected System.Web.UI.HtmlControls.HtmlTableRow trTrans;
        /// <summary>
        /// fuTrans, revTrans and cvTrans repeat the upload-and-validator arrangement of the route
        /// file. Their ControlToValidate and ValidationGroup settings in the markup decide which
        /// postbacks check them.
        /// </summary>
        protected System.Web.UI.WebControls.FileUpload fuTrans;
        protected System.Web.UI.WebControls.RegularExpressionValidator revTrans;
        protected System.Web.UI.WebControls.CustomValidator cvTrans;
        protected System.Web.UI.HtmlControls.HtmlTableRow truTrans;
        protected System.Web.UI.WebControls.LinkButton lnkTrans;
        protected System.Web.UI.HtmlControls.HtmlTableRow tralc;
        protected System.Web.UI.WebControls.TextBox txtComments;
        /// <summary>
        /// rfvComments makes txtComments required. RequiredFieldValidator trims the input before
        /// comparing it with InitialValue, so a comment of only spaces also fails.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvComments;
        protected System.Web.UI.HtmlControls.HtmlTableRow trgalc;
        /// <summary>
        /// Buttons post back even when no Click handler is attached, in which case the page life
        /// cycle runs with no extra action.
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
