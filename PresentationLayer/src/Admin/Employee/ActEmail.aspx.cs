/*
 * Lists transporter records returned by GetTrans_InActive for a cutoff twelve months back, and
 * lets an admin employee activate one from the grid. Page_Load checks the session, then looks up
 * the user's rights on the "Transporter Activation" screen through ARights. On the first request
 * it binds the grid, and paging rebinds it. A row's link passes that row's ID and an encrypted
 * password to UpdateActiveT, then shows an alert that reloads the page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using PresentationLayer;
using BusinessLayer.BusinessEntities.Admin;
using System.Data.SqlClient;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class ActEmail : System.Web.UI.Page
    {
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
     /// <summary>
     /// One Registration instance per request serves both as the grid's data source and as the
     /// entity that carries Transporter_ID and Pwd into UpdateActiveT.
     /// </summary>
     Registration np = new Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            string RCode = string.Empty;
            string MCode = string.Empty;
            ARights ar = new ARights();
            RCode = Session["RCODE"].ToString();
            // If no admin screen is found, MCode stays empty and the lookup below runs with it.
            ARights gt = ar.GetScreen_EMP_Admin(RCode);
            if (gt != null)
            {
                MCode = gt.MCode;
            }
            ARights br = ar.GetScreen(RCode, MCode, "Transporter Activation");

            // The user is sent away only when all four rights are "N", so a null result lets them
            // through.
            if (br != null && br.Add == "N" && br.Update == "N" && br.Delete == "N" && br.View == "N")
            {
                Response.Redirect("Dashboard.aspx");
            }
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                DateTime dt = DateTime.Now;
                // The cutoff is one year before now, for example 15 March of the previous year
                // when run on 15 March.
                DateTime dt1 = dt.AddMonths(-12);
                Page.DataBind();
                gvPermit.DataSource = np.GetTrans_InActive(dt1);
                gvPermit.DataBind();
            }
        }
        /// <summary>
        /// The empty override stops ASP.NET requiring rendered controls to sit inside a server
        /// form.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {

        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus cfix = new ApplicationStatus();

            // The LinkButton's NamingContainer is its GridViewRow, so FindControl returns the
            // lblID of the clicked row, and long.Parse throws if its text is not numeric.
            GridViewRow cc = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)cc.FindControl("lblID");          
            np.Transporter_ID = long.Parse(lblID.Text);
           
            np.Pwd = BusinessLayer.Common.Utility.GetEncryptedData("12345678");
            np.UpdateActiveT(np);
            Alert(Page, "Email successfully activated");
                }
        protected void InbRowDataBound(Object sender, GridViewRowEventArgs e)
        {
        }
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DateTime dt = DateTime.Now;
            DateTime dt1 = dt.AddMonths(-12);
            // DataSource is not kept between postbacks, so the data is fetched again before
            // rebinding the new page.
            gvPermit.PageIndex = e.NewPageIndex;
            gvPermit.DataSource = np.GetTrans_InActive(dt1);
            gvPermit.DataBind();
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

        }
        protected void btnPdf_Click(object sender, EventArgs e)
        {
        }
        protected void btnExcel_Click(object sender, EventArgs e)
        {
            
        }
        
        public void Alert(Page page, string message)
        {
            // Setting window.location after the alert reloads ActEmail.aspx, which reruns
            // Page_Load and refreshes the grid.
            string script = "alert('" + message + "');window.location='ActEmail.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(),
                "ALPS", script, true);
        }
        public void Alert1(Page page, string message)
        {
            // This has the same alert as Alert but no reload, and a different key so both can be
            // registered on one page.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(),
                "MyApplication", script, true);
        }
    }
}
