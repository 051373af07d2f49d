/*
 * Shows the vehicle list in gvVeh to a signed-in admin and opens UpdateVehicle.aspx for a chosen
 * row. The data comes from Vehicle.GetVehicles on first load and is fetched again whenever the
 * page index changes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public partial class Vehicles : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                Vehicle list = new Vehicle();

                gvVeh.DataSource = list.GetVehicles();
                gvVeh.DataBind();
            }
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The row is found through the clicked link's NamingContainer. The text of that row's
            // lnkView is sent as aID after Utility.GetEncryptedData.
            GridViewRow gvRow = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton lblnk = (LinkButton)gvRow.FindControl("lnkView");
            Response.Redirect("UpdateVehicle.aspx?aID=" + Utility.GetEncryptedData(lblnk.Text));
        }

        protected void gvVeh_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // Setting PageIndex and then rebinding shows the requested page.
            gvVeh.PageIndex = e.NewPageIndex;
            Vehicle list = new Vehicle();

            gvVeh.DataSource = list.GetVehicles();
            gvVeh.DataBind();

        }


        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
