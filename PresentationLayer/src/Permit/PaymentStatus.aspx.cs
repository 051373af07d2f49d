/*
 * Shows the outcome of a card payment from the status and trans query values. PermitFeeReturn
 * builds these with GetEncryptedData, and this page reads them back with DecodeFrom64. A request
 * carrying neither value, or one whose decoding throws, goes to Dashboard.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace PresentationLayer.Permit
{
    public partial class PaymentStatus : System.Web.UI.Page
    {
        
  public long pno;
  private string status = string.Empty;
  private string trans = string.Empty;
  protected void Page_Load(object sender, EventArgs e)
  {
   try
   {
    // Only a request missing both values is redirected here. One with just one of them goes on to
    // decoding.
    if (string.IsNullOrEmpty(Request.QueryString["status"]) && string.IsNullOrEmpty(Request.QueryString["trans"]))
    {
     Response.Redirect("Dashboard.aspx");
    }
    else
    {
     status = BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["status"]);
     trans = BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["trans"]);
    }
   }
   catch
   {
    Response.Redirect("Dashboard.aspx");
   }
   if (!Page.IsPostBack)
   {
    // The breadcrumb links back to this same page and encodes the decoded values again, the same
    // way PermitFeeReturn does.
    lblsta.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PaymentStatus.aspx?status=" + BusinessLayer.Common.Utility.GetEncryptedData(status)+"&trans="+ BusinessLayer.Common.Utility.GetEncryptedData(trans) + "'>Payment Status</a>";
    lblResponse.Text = HttpUtility.HtmlEncode(status);
    lblReceipt.Text = "Your Transaction No: " + HttpUtility.HtmlEncode(trans);
    // Only the exact status Approved gets the success sentence. Any other status shows just the
    // raw status and the transaction number.
    if (status == "Approved")
    {
     lblStatus.Text = "Your payment has successfully completed, your payment receipt has sent to your registered mail account. Authorize person issue your permit shortly.";
    }
   }
  }
        protected void lnkDB_Click(object sender, EventArgs e)
        {
            Response.Redirect("Dashboard.aspx");
        }
     public new PresentationLayer.Default1 Master
        {
            get { return ((PresentationLayer.Default1)base.Master); }
        }
  
    }
}
