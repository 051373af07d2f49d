/*
 * Admin page that shows the registration details of the transporter behind a permit. The pID query
 * value is passed through DecodeFrom64 and converted to a number. On the first load, the page
 * builds breadcrumb links to ViewArchPermit.aspx and to itself, with pID re-encoded through
 * GetEncryptedData. It then finds the permit's transporter ID with GetTPNo, loads that
 * transporter's registration with GetRegDetails, and writes each field HTML-encoded into its
 * label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin
{
    public class TPDetails : System.Web.UI.Page
    {
        /// <summary>
        /// pID stays 0 when the query string has no pID.
        /// </summary>
        public long pID;
        public string designation;

        protected UpdatePanel upRegistration;
        protected Label lbldesi;
        protected Label lblview;
        protected Label lbltpd;
        protected Label lblTT;
        protected Label lblT;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr1;
        protected Label lblCompany;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected Label lblTIN;
        protected Label lblCPN;
        protected Label lblDesig;
        protected Label lblADD1;
        protected Label lblADD2;
        protected Label lblPostal;
        protected Label lblWork;
        protected Label lblHome;
        protected Label lblEmail;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");

            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // Convert.ToInt32 throws on text that is not numeric, and it limits the value to
                // the int range even though the field is a long.
                pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            if (!IsPostBack)
            {
                // The breadcrumb labels render their text as HTML, so these strings become
                // clickable links that carry the encoded pID.
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                lbltpd.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='TPDetails.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Transporter Details</a>";

                var objnp = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                var objnp1 = objnp.GetTPNo(Convert.ToInt64(pID));

                var objReg = new BusinessLayer.BusinessEntities.Transporter.Registration();

                // The transporter ID from the permit lookup selects the registration. Neither
                // result is checked for null before its members are used.
                var objReg1 = objReg.GetRegDetails(objnp1.Transporter_ID);

                lblT.Text = HttpUtility.HtmlEncode(objReg1.Transporter_Type);
                lblCompany.Text = HttpUtility.HtmlEncode(objReg1.Transporter_Name);
                lblTIN.Text = HttpUtility.HtmlEncode(objReg1.Trans_Comp_Reg_No);
                lblCPN.Text = HttpUtility.HtmlEncode(objReg1.Contact_Person);
                lblDesig.Text = HttpUtility.HtmlEncode(objReg1.Designation);
                lblADD1.Text = HttpUtility.HtmlEncode(objReg1.Address1);
                lblADD2.Text = HttpUtility.HtmlEncode(objReg1.Address2);
                lblPostal.Text = HttpUtility.HtmlEncode(objReg1.Pobox);
                lblWork.Text = HttpUtility.HtmlEncode(objReg1.Contact_Per_Home);
                lblHome.Text = HttpUtility.HtmlEncode(objReg1.Mobile_Number);
                lblEmail.Text = HttpUtility.HtmlEncode(objReg1.Email_ID);

                // A Transporter_Type of "1" shows "Company" with the company rows visible, and "0"
                // shows "Individual" with those rows hidden. Any other value is left as it is, and
                // the rows keep their markup setting.
                if (lblT.Text == "1")
                {
                    lblT.Text = "Company";
                    tr1.Visible = true;
                    tr2.Visible = true;
                }
                if (lblT.Text == "0")
                {
                    lblT.Text = "Individual";
                    tr1.Visible = false;
                    tr2.Visible = false;
                }

            }
        }
        #region "Alert Message"
        /*
        ///<summary>
        ///This method is used to display the Alert Message.
        ///</summary>
        */
        public void Alert(Page page, string message)
        {
            // Shows a plain alert with no navigation, registered through ScriptManager so it also
            // works inside the UpdatePanel.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        #endregion
         public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
