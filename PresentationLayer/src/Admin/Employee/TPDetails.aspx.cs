/*
 * Shows the transporter behind a permit. The page requires a Designation in session and decodes
 * the permit ID from the query string. On first load it looks up the permit's transporter ID,
 * loads that transporter's registration record and fills the labels with HTML-encoded fields. It
 * also builds breadcrumb links to the application view and to this page, each carrying the
 * re-encrypted ID, and maps the stored type code to Company or Individual.
 */
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class TPDetails : System.Web.UI.Page
    {
        public long pID;
        public string designation;
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a Designation, the visitor is sent to the start page; Response.Redirect ends
            // the request by default, so the Session read below is not reached.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // A missing or empty pID leaves the field at 0, and 0 is then used for the
                // breadcrumb links and the permit lookup.
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            designation = Session["Designation"].ToString();
            if (!IsPostBack)
            {
                Master.lbl_User = Session["EFullName"].ToString();            
                lbldesi.Text = designation + " - ";
                this.lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                this.lbltpd.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='TPDetails.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Transporter Details</a>";
                NewPermit objUserAccount = new NewPermit();
                NewPermit PName = objUserAccount.GetTPNo(Convert.ToInt32(pID));
                Registration objTransporter = new Registration();
                Registration objTransDetails = objTransporter.GetRegDetails(PName.Transporter_ID);
                lblT.Text = HttpUtility.HtmlEncode(objTransDetails.Transporter_Type);
                lblCompany.Text = HttpUtility.HtmlEncode(objTransDetails.Transporter_Name);
                lblTIN.Text = HttpUtility.HtmlEncode(objTransDetails.Trans_Comp_Reg_No);
                lblCPN.Text = HttpUtility.HtmlEncode(objTransDetails.Contact_Person);
                lblDesig.Text = HttpUtility.HtmlEncode(objTransDetails.Designation);
                lblADD1.Text = HttpUtility.HtmlEncode(objTransDetails.Address1);
                lblADD2.Text = HttpUtility.HtmlEncode(objTransDetails.Address2);
                lblPostal.Text = HttpUtility.HtmlEncode(objTransDetails.Pobox);
                lblWork.Text = HttpUtility.HtmlEncode(objTransDetails.Contact_Per_Home);
                lblHome.Text = HttpUtility.HtmlEncode(objTransDetails.Mobile_Number);
                lblEmail.Text = HttpUtility.HtmlEncode(objTransDetails.Email_ID);


                // The code is compared after HTML encoding. "1" shows rows tr1 and tr2, and "0"
                // hides them. Any other value is displayed as stored and leaves both rows as they
                // were.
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
        public void Alert(System.Web.UI.Page page, string message)
        {
            // ScriptManager ignores a second startup script registered under the key MyApplication
            // for the same type on one page, so only the first alert per request is shown.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

    }
}
