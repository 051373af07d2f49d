using System;
using System.Net;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Sends a text message through the SMS gateway whose address the SMS settings give (S_SMS.Mobile_Service).</summary>
    public class SMSGateway
    {
        public static void PushSMS(string password, string userName, string senderId, string serviceUrl, string text, string mobileNumber)
        {
            // A query already in the configured address is kept and joined with "&", otherwise
            // with "?"; every value is escaped, and a null one is sent as empty.
            string url = serviceUrl + (serviceUrl.Contains("?") ? "&" : "?") + "user=" + Uri.EscapeDataString(userName ?? string.Empty)
                + "&password=" + Uri.EscapeDataString(password ?? string.Empty) + "&sender=" + Uri.EscapeDataString(senderId ?? string.Empty)
                + "&SMSText=" + Uri.EscapeDataString(text ?? string.Empty) + "&GSM=" + Uri.EscapeDataString(mobileNumber ?? string.Empty);
            using (WebClient client = new WebClient())
            {
                // The reply body is read and thrown away; a failed request surfaces to the caller
                // as a WebException.
                client.DownloadString(url);
            }
        }
    }
}
