/*
 * Lists all vehicles in the paged grid gvVeh and sends the user to UpdateVehicle.aspx for the row
 * whose link is clicked. The grid is bound from GetVehicles on first load and bound again on each
 * page change.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class Vehicles : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!Page.IsPostBack)
            {
                Vehicle v = new Vehicle();

                lbldesi.Text = Session["Designation"].ToString() + " - ";

                Master.lbl_User = Session["EFullName"].ToString();

                gvVeh.DataSource = v.GetVehicles();
                gvVeh.DataBind();
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            // The link's NamingContainer is its GridViewRow, so FindControl returns the lnkView of
            // the clicked row. Its text is the record number, passed through
            // Utility.GetEncryptedData as aID for UpdateVehicle.
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton ViewBtn = (LinkButton)row.FindControl("lnkView");
            Response.Redirect("UpdateVehicle.aspx?aID=" + Utility.GetEncryptedData(ViewBtn.Text));
        }
        /// <summary>
        /// A GridView bound by assigning DataSource raises PageIndexChanging but does not page by
        /// itself. The new index is therefore set and the data fetched and bound again; without
        /// this handler, paging throws.
        /// </summary>
        protected void gvVeh_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvVeh.PageIndex = e.NewPageIndex;
            Vehicle v = new Vehicle();
            gvVeh.DataSource = v.GetVehicles();
            gvVeh.DataBind();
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
