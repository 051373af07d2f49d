using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// A request to the card payment gateway: the order fields, sent as a query string to the gateway's
    /// address (settings VpcPaymentServerUrl for the card server, VpcPaymentServerUrl1 for the control-number
    /// portal) with the merchant's Version, Command, AccessCode and MerchantID from the settings.
    /// </summary>
    public class VPCRequest
    {
        readonly SortedDictionary<string, string> fields = new SortedDictionary<string, string>(StringComparer.Ordinal);

        static string Setting(string name)
        {
            return ConfigurationManager.AppSettings[name] ?? string.Empty;
        }

        public string Version { get { return Setting("VpcVersion"); } }

        public string Command { get { return Setting("VpcCommand"); } }

        public string AccessCode { get { return Setting("VpcAccessCode"); } }

        public string MerchantID { get { return Setting("VpcMerchantID"); } }

        public void AddDigitalOrderField(string name, string value)
        {
            fields[name] = value ?? string.Empty;
        }

        /// <summary>The order fields as a form-encoded text.</summary>
        public string Create3PartyQueryString2()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> f in fields)
            {
                if (sb.Length > 0)
                {
                    sb.Append('&');
                }
                sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
            }
            return sb.ToString();
        }

        /// <summary>The card server's address with the order.</summary>
        public string Create3PartyQueryString()
        {
            return Setting("VpcPaymentServerUrl") + "?" + Create3PartyQueryString2();
        }

        /// <summary>The control-number payment portal's address with the order.</summary>
        public string Create3PartyQueryString1()
        {
            return Setting("VpcPaymentServerUrl1") + "?" + Create3PartyQueryString2();
        }
    }
}
