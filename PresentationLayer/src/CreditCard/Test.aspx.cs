/*
 * Turns a posted payment form into a signed GET redirect to the gateway address given in the
 * virtualPaymentClientURL field. Page_Load walks a fixed list of fields. For each one it appends
 * the URL-encoded name and value to the target query string, and it appends the raw value to
 * workd, which starts with the secret string. The uppercase MD5 hex of workd from
 * ConvertStringtoMD5 is added as vpc_SecureHash. The receiver can match that hash only if it joins
 * the same values in the same order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Linq;

namespace PresentationLayer.CreditCard
{
    public partial class Test : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Prefix of the hashed string. The gateway can verify vpc_SecureHash only if it holds
            // the same value.
            string SECURE_SECRET = "YOUR_SECURE_SECRET";

            string workd = SECURE_SECRET;

            // The posted gateway URL is the redirect base. A missing field makes the target start
            // with just "?".
            String target = Request.Form["virtualPaymentClientURL"] + "?";
            //start building the redirect URL
            target = target + HttpUtility.UrlEncode("Title") + "=" + HttpUtility.UrlEncode(Request.Form["Title"]);
            workd += Request.Form["Title"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_AccessCode") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_AccessCode"]);
            workd += Request.Form["vpc_AccessCode"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_Amount") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_Amount"]);
            workd += Request.Form["vpc_Amount"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_Command") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_Command"]);
            workd += Request.Form["vpc_Command"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_Locale") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_Locale"]);
            workd += Request.Form["vpc_Locale"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_MerchTxnRef") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_MerchTxnRef"]);
            workd += Request.Form["vpc_MerchTxnRef"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_Merchant") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_Merchant"]);
            workd += Request.Form["vpc_Merchant"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_OrderInfo") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_OrderInfo"]);
            workd += Request.Form["vpc_OrderInfo"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_ReturnURL") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_ReturnURL"]);
            workd += Request.Form["vpc_ReturnURL"];
            target = target + "&" + HttpUtility.UrlEncode("vpc_Version") + "=" + HttpUtility.UrlEncode(Request.Form["vpc_Version"]);
            workd += Request.Form["vpc_Version"];

            // The hash covers the values in exactly the order they were appended above. Adding or
            // reordering a field in the query without the same change to workd breaks the match.
            target = target + "&vpc_SecureHash=" + ConvertStringtoMD5(workd);

            Response.Redirect(target);
        }


        public static string ConvertStringtoMD5(string strword)
        {
            MD5 md5 = MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(strword);
            byte[] hash = md5.ComputeHash(inputBytes);
            // Each of the 16 digest bytes becomes two hex digits, for example 0x0A gives "0a", and
            // the joined 32 characters are then uppercased. ASCII encoding turns non-ASCII
            // characters into '?' before hashing.
            return string.Join("", hash.Select(b => b.ToString("x2"))).ToUpper();
        }
    }
}
