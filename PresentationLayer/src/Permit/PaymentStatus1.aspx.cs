/*
 * Shows the outcome of one payment to the signed-in transporter. Each request requires a Contact
 * session value, records the transporter's activity through Registration.UpdateTime, and decodes
 * the payment number from the pno query value, going back to the dashboard when that value is
 * missing or unreadable. On the first load only, it fetches the payment, compares the owning
 * permit's transporter with the session TID, and fills in the response text, receipt and success
 * message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;


namespace PresentationLayer.Permit
{
    public partial class PaymentStatus1 : System.Web.UI.Page
    {
        public long pno;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the request, so nothing below runs without a Contact
            // value; TID is then assumed to be present.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            Registration obj = new Registration();
            obj.Transporter_ID = Int32.Parse(Session["TID"].ToString());
            obj.UpdateTime(obj);
          
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pno"]))
                {
                    // Any decode or parse failure falls into the catch and returns to the
                    // dashboard.
                    pno = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pno"])));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }

            if (!Page.IsPostBack)
            {
                Master.lbl_User = Session["Contact"].ToString();

                Payment py = new Payment();
                Payment py1 = py.GetPaymentDetails((int)pno);
                NewPermit owner = py1 != null ? new NewPermit().GetPermitID(py1.Application_No) : null;
                // When no payment or no permit is found, owner is null and the ownership check is
                // skipped.
                if (owner != null && owner.Transporter_ID.ToString() != Session["TID"].ToString())
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (py1 != null)
                {
                    lblsta.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PaymentStatus.aspx?pno=" + Utility.GetEncryptedData(pno.ToString()) + "'>Payment Status</a>";
                    lblResponse.Text = py1.Response;
                    // Only code "0" shows the receipt and success text; any other code shows just
                    // the response.
                    if (py1.Response_Code == "0")
                    {
                        lblReceipt.Text = "Your Receipt No: " + py1.Receipt_No;
                    }
                    if (py1.Response_Code == "0")
                    {
                        lblStatus.Text = "Your payment has successfully completed, your payment receipt has sent to your registered mail account. Authorize person issue your permit shortly.";
                    }

                }

            }


        }
        protected void lnkDB_Click(object sender, EventArgs e)
        {
            Response.Redirect("Dashboard.aspx");
        }
        public new Default1 Master
        {
            get { return (Default1)base.Master; }
        }

    }
}
