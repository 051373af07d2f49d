/*
 * Lists vehicle height and width records from GetVehiclesHW in gvDept for a signed-in admin. It
 * binds them on first load and after each page change. Clicking a row's lnkView link redirects to
 * UpdateVehicleHW.aspx, passing the link's text through Utility.GetEncryptedData as aID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class PermitVehiclesHW : System.Web.UI.Page
    {
        public Default1_admin Master
        {
            get { return base.Master as Default1_admin; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                this.Response.Redirect("~/Default.aspx");
            }
            if (!IsPostBack)
            {
                P_Vehicle_H_W dept = new P_Vehicle_H_W();

                gvDept.DataSource = dept.GetVehiclesHW();
                gvDept.DataBind();

            }
        }

        /// <summary>
        /// NamingContainer gives the clicked row, and FindControl gives its lnkView link.
        /// UpdateVehicleHW turns the decoded aID into an int, so the link text must be a numeric
        /// id.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            LinkButton lnk = (LinkButton)sender;
            GridViewRow row = (GridViewRow)lnk.NamingContainer;

            LinkButton lnkview = (LinkButton)row.FindControl("lnkView");
            this.Response.Redirect("UpdateVehicleHW.aspx?aID=" + BusinessLayer.Common.Utility.GetEncryptedData(lnkview.Text));

        }
        /// <summary>
        /// The new page index must be set before DataBind, since the full list is fetched again.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            P_Vehicle_H_W dept = new P_Vehicle_H_W();
            gvDept.DataSource = dept.GetVehiclesHW();
            gvDept.DataBind();
        }
    }
}
