/*
 * Lists permit vehicles from P_Vehicle in a pageable grid for a signed-in session and sends a
 * chosen row to its update page. The grid binds only on the first request, and later postbacks
 * rebind only when the page changes. Clicking a row link encrypts that link's text and passes it
 * as the aID query value to UpdatePermitVehicle.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;


namespace PresentationLayer.Admin.Employee
{
    public class PermitVehicles : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected GridView gvDept;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the request here, so the Session reads below never run without a
            // login.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                P_Vehicle objPV = new P_Vehicle();
                gvDept.DataSource = objPV.GetVehicles();
                gvDept.DataBind();
            }
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The link's NamingContainer is its GridViewRow, so the lookup returns the link in the
            // clicked row.
            GridViewRow row = (GridViewRow)(((LinkButton)sender).NamingContainer);
            LinkButton lnk = (LinkButton)row.FindControl("lnkView");
            Response.Redirect("UpdatePermitVehicle.aspx?aID=" + Utility.GetEncryptedData(lnk.Text));
        }
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            P_Vehicle objPV = new P_Vehicle();

            gvDept.DataSource = objPV.GetVehicles();
            gvDept.DataBind();
        }

        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        
    }
}
