namespace PresentationLayer.Admin.Employee {
    
    
    public partial class AdminLogs {
        
        protected System.Web.UI.UpdatePanel upRegister;
        
        protected System.Web.UI.WebControls.Label lbldesi;
        
        protected System.Web.UI.WebControls.TextBox txtFDate;
        
        protected System.Web.UI.WebControls.ImageButton iPopup;
        
        protected AjaxControlToolkit.CalendarExtender Calendar1;
        
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        
        protected System.Web.UI.WebControls.CompareValidator cmpFDate;
        
        protected System.Web.UI.WebControls.TextBox txtTDate;
        
        protected System.Web.UI.WebControls.ImageButton iPopup1;
        
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        
        protected System.Web.UI.WebControls.CompareValidator cmpVal;
        
        protected System.Web.UI.WebControls.CompareValidator cmpval1;
        
        protected System.Web.UI.WebControls.Button btnSubmit;
        
        protected System.Web.UI.WebControls.Button btnPdf;
        
        protected System.Web.UI.WebControls.Button btnExcel;
        
        protected System.Web.UI.WebControls.GridView gvDept;
    }
}
