/*
 * Builds the DSE summary grid with one row per status returned by AddComments.PStatus_DSE(8). Each
 * row holds a running serial number, the designation, and how many application statuses carry that
 * status code. Clicking a row's link opens EmpInbox with that row's ID and designation encoded in
 * the SID and Desig query values. EmpInbox decodes those values to list the matching permits.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Transporter;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using AjaxControlToolkit;
using System.Net.Mail;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewEmpApp : System.Web.UI.Page
    {
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Redirect
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Non-DSE users go to the dashboard; a missing designation means no session, so that
            // visitor goes to the start page.
            if (Session["Designation"].ToString() != "DSE")
            {
                Response.Redirect("Dashboard.aspx");
            }
            #endregion

            if (!Page.IsPostBack)
            {
                // Any failure while loading the counts is swallowed, and the page renders without
                // the grid being bound.
                try
                {

                    //Registration Tile
                    Registration rg = new Registration();
                    NewPermit np = new NewPermit();
                    lbldesi.Text = Session["Designation"].ToString() + " - ";
                    List<NewPermit> npp = np.GetAllApplications(null);
                    List<Registration> lreg = rg.GetAllRegDetails();

                    List<AdminPermit> lstAdminPermit = new List<AdminPermit>();
                    ApplicationStatus ads = new ApplicationStatus();
                    AddComments act = new AddComments();
                    act.CheckPreviousStatus(8);
                    List<AddComments> lstcmt = act.PStatus_DSE(8);

                    //Permit Dashboard DySE Start
                    List<ApplicationStatus> lstaps = ads.ViewStatusCount();
                    List<AdminPermit1> lstAdminPermit1 = new List<AdminPermit1>();
                    int cnt1 = 0;

                    // cnt1 is captured by the delegate, so serial numbers run 1, 2, 3 in the order
                    // PStatus_DSE returns them. Pending counts the lstaps entries whose Status_ID
                    // equals the row's Status_Code. For example, codes 3 and 5 against statuses 3,
                    // 3, 5, 7 give row 1 (Pending 2, SID 3) and row 2 (Pending 1, SID 5).
                    lstcmt.ForEach(delegate(AddComments trans)
                    {
                        AdminPermit1 ad = new AdminPermit1();
                        cnt1 = cnt1 + 1;
                        ad.SNo = cnt1;
                        ad.Designation = trans.Designation;
                        ad.Pending = lstaps.FindAll(p => p.Status_ID == trans.Status_Code).Count();
                        ad.SID = (int)trans.Status_Code;
                        lstAdminPermit1.Add(ad);
                    });

                    gvAdmin.DataSource = lstAdminPermit1;
                    gvAdmin.DataBind();

                }
                catch
                {
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Reads lblID and lblDesig from the clicked row and passes both to EmpInbox, encoded with
        /// GetEncryptedData. EmpInbox's Page_Load redirects to the dashboard if either value is
        /// missing.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            LinkButton lnkView = (LinkButton)sender;
            GridViewRow row = (GridViewRow)lnkView.NamingContainer;
            Label lbl_ID = (Label)row.FindControl("lblID");
            Label lblDesig = (Label)row.FindControl("lblDesig");
            Response.Redirect("EmpInbox.aspx?SID=" + Utility.GetEncryptedData(lbl_ID.Text) + "&Desig=" + Utility.GetEncryptedData(lblDesig.Text));
        }
        #endregion

        #region Properties
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        #endregion
    }
    public class TransPermit
    {
        public int SNo { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }

    }

    /// <summary>
    /// Row shape bound to gvAdmin; SID holds the row's status code.
    /// </summary>
    public class AdminPermit1
    {
        public int SNo { get; set; }
        public string Designation { get; set; }
        public int Verified { get; set; }
        public int Pending { get; set; }
        public int SID { get; set; }
    }
    
}
