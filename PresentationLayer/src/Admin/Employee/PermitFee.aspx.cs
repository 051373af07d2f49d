/*
 * Shows the axle and gross-vehicle-weight records of one permit application to a signed-in
 * employee. Page_Load takes the permit ID from the pID query value, refreshes the employee's
 * UpdateTime, and on first load looks up the application number, which keys both grids.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public class PermitFee : System.Web.UI.Page
    {
        public long pID = 0;
        public string designation;

        protected System.Web.UI.UpdatePanel upRegister;
        protected System.Web.UI.WebControls.GridView gvSurcharge;
        protected System.Web.UI.WebControls.GridView gvGVM;
        protected System.Web.UI.WebControls.Label lblGVM;
        protected System.Web.UI.WebControls.Label lblGVMFee;
        protected System.Web.UI.WebControls.Label lblGVMSF;
        protected System.Web.UI.WebControls.Label lblAxel;
        protected System.Web.UI.WebControls.Label lblAxfee;
        protected System.Web.UI.WebControls.Label lblAxSF;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Without a pID value, pID stays 0 and the lookup below runs with 0; decoded text that
            // is not a number makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }

            designation = Session["Designation"].ToString();
            UserDetails eq = new UserDetails();
            eq.Emp_Details_ID = Convert.ToInt32(Session["EID"].ToString());
            // UpdateTime runs on every request, postbacks included.
            eq.UpdateTime(eq);
            if (!IsPostBack)
            {
                Master.lbl_User = Session["EFullName"].ToString();      
                CalculateAxelGVM ca = new CalculateAxelGVM();

                NewPermit n = new NewPermit();
                WeightTicketAxel w = new WeightTicketAxel();
                WeightTicketGVM wg = new WeightTicketGVM();
                // Both grids are keyed by the application number from GetAppNo, not by pID itself.
                NewPermit n1 = n.GetAppNo(pID);
                string appl = n1.Permit_Application_No;

                gvSurcharge.DataSource = w.GetAxels(appl);
                gvSurcharge.DataBind();

                gvGVM.DataSource = wg.GetGVM(appl);
                gvGVM.DataBind();                
            }
        }

        #region public Function call
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        #endregion
    }
}
