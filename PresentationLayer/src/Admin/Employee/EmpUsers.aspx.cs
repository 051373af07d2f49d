/*
 * Lists every user in a pageable grid for a signed-in session and lets a row link open that user's
 * edit page. The grid binds on the first request only, and each page change fetches the whole list
 * again and rebinds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
namespace PresentationLayer.Admin.Employee
{
    public class EmpUsers : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected GridView gvUser;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response here, so the Session reads below never run
            // without a designation.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!Page.IsPostBack)
            {

                UserDetails objEmp = new UserDetails();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                gvUser.DataSource = objEmp.ListofUsers();
                gvUser.DataBind();
            }

        }
  
        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The link sits inside a grid row, so its NamingContainer is that row and FindControl
            // returns the ID label from the same row.
            GridViewRow row = (GridViewRow)(((LinkButton)sender).NamingContainer);
            Label lblID = (Label)row.FindControl("lblID");
            // The row's ID goes through Utility.GetEncryptedData before it becomes the eID query
            // value.
            Response.Redirect("UpdateEmp.aspx?eID=" + Utility.GetEncryptedData(lblID.Text));
        }
        protected void gvUser_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvUser.PageIndex = e.NewPageIndex;
            UserDetails objEmp = new UserDetails();

            gvUser.DataSource = objEmp.ListofUsers();
            gvUser.DataBind();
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
