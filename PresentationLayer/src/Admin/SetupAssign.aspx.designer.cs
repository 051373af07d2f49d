namespace PresentationLayer.Admin
{
    public partial class SetupAssign
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.DropDownList ddlDesig;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDesig;
        protected global::System.Web.UI.WebControls.CheckBox chkFALE;
        protected global::System.Web.UI.WebControls.CheckBox chkOutB;
        protected global::System.Web.UI.WebControls.CheckBox chkDept;
        protected global::System.Web.UI.WebControls.CheckBox chkFADS;
        protected global::System.Web.UI.WebControls.CheckBox chkReports;
        protected global::System.Web.UI.WebControls.CheckBox chkUsers;
        protected global::System.Web.UI.WebControls.CheckBox chkFWDE;
        protected global::System.Web.UI.WebControls.CheckBox chkDR;
        protected global::System.Web.UI.WebControls.CheckBox chkCat;
        protected global::System.Web.UI.WebControls.CheckBox chkFDSE;
        protected global::System.Web.UI.WebControls.CheckBox chkCP;
        protected global::System.Web.UI.WebControls.CheckBox chkVC;
        protected global::System.Web.UI.WebControls.CheckBox chkFDPS;
        protected global::System.Web.UI.WebControls.CheckBox chkAT;
        protected global::System.Web.UI.WebControls.CheckBox chkAC;
        protected global::System.Web.UI.WebControls.CheckBox chkFPS;
        protected global::System.Web.UI.WebControls.CheckBox chkAU;
        protected global::System.Web.UI.WebControls.CheckBox chkOLA;
        protected global::System.Web.UI.WebControls.CheckBox chkFDM;
        protected global::System.Web.UI.WebControls.CheckBox chkTD;
        protected global::System.Web.UI.WebControls.CheckBox chkOLGVM;
        protected global::System.Web.UI.WebControls.CheckBox chkFM;
        protected global::System.Web.UI.WebControls.CheckBox chkAS;
        protected global::System.Web.UI.WebControls.CheckBox chkEV;
        protected global::System.Web.UI.WebControls.CheckBox chkRALC;
        protected global::System.Web.UI.WebControls.CheckBox chkArch;
        protected global::System.Web.UI.WebControls.CheckBox chkPF;
        protected global::System.Web.UI.WebControls.CheckBox chkRALE;
        protected global::System.Web.UI.WebControls.CheckBox chkAUS;
        protected global::System.Web.UI.WebControls.CheckBox chkSurcharge;
        protected global::System.Web.UI.WebControls.CheckBox chkRADS;
        protected global::System.Web.UI.WebControls.CheckBox chkRec;
        protected global::System.Web.UI.WebControls.CheckBox chkPD;
        protected global::System.Web.UI.WebControls.CheckBox chkRETE;
        protected global::System.Web.UI.WebControls.CheckBox chkCan;
        protected global::System.Web.UI.WebControls.CheckBox chkTH;
        protected global::System.Web.UI.WebControls.CheckBox chkRDSE;
        protected global::System.Web.UI.WebControls.CheckBox chkResend;
        protected global::System.Web.UI.WebControls.CheckBox chkCargo;
        protected global::System.Web.UI.WebControls.CheckBox chkRPS;
        protected global::System.Web.UI.WebControls.CheckBox chkIValidity;
        protected global::System.Web.UI.WebControls.CheckBox chkRDM;
        protected global::System.Web.UI.WebControls.CheckBox chkDesig;
        protected global::System.Web.UI.WebControls.CheckBox chkRA;
        protected global::System.Web.UI.WebControls.CheckBox chketext;
        protected global::System.Web.UI.WebControls.CheckBox chkAP;
        protected global::System.Web.UI.WebControls.CheckBox chkstext;
        protected global::System.Web.UI.WebControls.CheckBox chkIP;
        protected global::System.Web.UI.WebControls.CheckBox chksmtp;
        protected global::System.Web.UI.WebControls.CheckBox chksms;
        protected global::System.Web.UI.WebControls.CheckBox chktuse;
        protected global::System.Web.UI.WebControls.CheckBox chklang;
        protected global::System.Web.UI.WebControls.CheckBox chkGrp;
        protected global::System.Web.UI.WebControls.CheckBox chkWeight;
        protected global::System.Web.UI.WebControls.CheckBox chkHang;
        protected global::System.Web.UI.WebControls.CheckBox chkNot;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
