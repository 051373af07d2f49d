/*
 * Shows the transporter registration behind one permit to a signed-in employee. The permit ID
 * comes from the pID query value; GetTPNo gives the permit's Transporter_ID, and GetRegDetails
 * supplies the details shown in the labels. Breadcrumb links back to the application and to this
 * page carry pID again through Utility.GetEncryptedData. Values are HTML-encoded before display,
 * and the transporter type code decides whether the two company-only rows show.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public class ViewTP : System.Web.UI.Page
    {
        public long pID = 0;
        public string designation;

        protected System.Web.UI.UpdatePanel upRegistration;
        protected System.Web.UI.WebControls.Label lblview;
        protected System.Web.UI.WebControls.Label lbltpd;
        protected System.Web.UI.WebControls.Label lbldesi;
        protected System.Web.UI.WebControls.Label lblTT;
        protected System.Web.UI.WebControls.Label lblT;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr1;
        protected System.Web.UI.WebControls.Label lblCompany;
        protected System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected System.Web.UI.WebControls.Label lblTIN;
        protected System.Web.UI.WebControls.Label lblCPN;
        protected System.Web.UI.WebControls.Label lblDesig;
        protected System.Web.UI.WebControls.Label lblADD1;
        protected System.Web.UI.WebControls.Label lblADD2;
        protected System.Web.UI.WebControls.Label lblPostal;
        protected System.Web.UI.WebControls.Label lblWork;
        protected System.Web.UI.WebControls.Label lblHome;
        protected System.Web.UI.WebControls.Label lblEmail;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // Without a pID value, pID stays 0 and the lookups below run with 0.
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));                
            }

            designation = Session["Designation"].ToString();
            if (!IsPostBack)
            {
                lbldesi.Text = designation + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // Both breadcrumb labels hold raw HTML that the Label renders as is; only the
                // encrypted pID is inserted into them.
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                lbltpd.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewTP.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Transporter Details</a>";
       
                NewPermit n = new NewPermit();
                // The permit lookup gives only the transporter ID; the details come from the
                // registration record it points to.
                NewPermit n1 = n.GetTPNo(pID);
                Registration r = new Registration();
                Registration r1 = r.GetRegDetails(n1.Transporter_ID);
                // Label text is written to the page without encoding, so each stored value is
                // HTML-encoded first.
                lblT.Text = HttpUtility.HtmlEncode(r1.Transporter_Type);
                lblCompany.Text = HttpUtility.HtmlEncode(r1.Transporter_Name);
                lblTIN.Text = HttpUtility.HtmlEncode(r1.Trans_Comp_Reg_No);
                lblCPN.Text = HttpUtility.HtmlEncode(r1.Contact_Person);
                lblDesig.Text = HttpUtility.HtmlEncode(r1.Designation);
                lblADD1.Text = HttpUtility.HtmlEncode(r1.Address1);
                lblADD2.Text = HttpUtility.HtmlEncode(r1.Address2);
                lblPostal.Text = HttpUtility.HtmlEncode(r1.Pobox);
                lblWork.Text = HttpUtility.HtmlEncode(r1.Contact_Per_Home);
                lblHome.Text = HttpUtility.HtmlEncode(r1.Mobile_Number);
                lblEmail.Text = HttpUtility.HtmlEncode(r1.Email_ID);

                // The type code is compared after HtmlEncode, which leaves the digits "1" and "0"
                // unchanged. "1" shows tr1 and tr2; "0" hides them; any other value is shown as it
                // stands and the rows keep their markup visibility.
                if (lblT.Text == "1")
                {                    
                    lblT.Text = "Company";
                    tr1.Visible = true;
                    tr2.Visible = true;
                }

                // Once "1" has become "Company", this check cannot match, so at most one branch
                // runs.
                if (lblT.Text == "0")
                {                   
                    lblT.Text = "Individual";
                    tr1.Visible = false;
                    tr2.Visible = false;
                }
            }
        }

        /// <summary>
        /// Message and script are registered under the key "MyApplication"; a second registration
        /// with that key and page type in the same request is not added.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        #region public Function call
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        #endregion
    }
}
