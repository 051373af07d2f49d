/*
 * Page that fetches exchange rates from the URL in the ExchangeRateServer app setting and reads
 * the first entry of the returned JSON array. It saves that entry through
 * DollarConversion.AddConversion unless ValidateConversion reports its exchange date as already
 * stored. If any step fails, it reads the latest stored conversion instead.
 */
using System;
using System.Net;
using System.Text;

using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Web.UI;


namespace PresentationLayer
{
    public class BOT : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            var objDC = new BusinessLayer.BusinessEntities.Transporter.DollarConversion();
            decimal Amt = 0;
            try
            {                
                // This sets TLS 1.2 for outgoing connections through ServicePointManager, which
                // applies to the whole process and not only to this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                string url = System.Web.Configuration.WebConfigurationManager.AppSettings["ExchangeRateServer"];
                WebRequest request = WebRequest.Create(url);
                request.Method = "GET";

                WebResponse response = request.GetResponse();
                Stream data = response.GetResponseStream();
                StreamReader sr = new StreamReader(data, Encoding.UTF8);
                string html = sr.ReadToEnd();
                response.Close();


                // The response must be a JSON array. An empty array or a missing field throws and
                // falls through to the stored rate.
                JArray items = JArray.Parse(html);

                var Exchange_Date= items[0]["ExchangeDate"].ToString();
                var Spot_Buying = items[0]["SpotBuying"].ToString();
                var Meann = items[0]["Mean"].ToString();
                var Spot_Selling = items[0]["SpotSelling"].ToString();

                // SpotSelling is rounded to two places with midpoints going away from zero. For
                // example, "2.345" becomes 2.35 and "3.14159" becomes 3.14.
                Amt = decimal.Parse(Spot_Selling);
                Amt = Math.Round(Amt, 2, MidpointRounding.AwayFromZero);

                // The check on the exchange date keeps each date from being stored twice.
                if (!objDC.ValidateConversion(Exchange_Date))
                {
                    objDC.Exchange_Date = Exchange_Date;
                    objDC.Mean = Meann;
                    objDC.Spot_Buying = Spot_Buying;
                    objDC.Spot_Selling = Spot_Selling;

                    objDC.AddConversion(objDC);
                }


                DateTime date = DateTime.Parse(Exchange_Date);
            }
            catch
            {
                
                // Any failure reaches this fallback, including a failed request, a parse error or
                // a failed save. When no conversion is stored, Amt stays 0.
                var dsCon = objDC.GetLatestConversion();
                if (dsCon != null)
                {
                    // Convert value into a DateTime object.
                    var date = dsCon.Exchange_Date;
                    DateTime dt = DateTime.Parse(date);

                    Amt = decimal.Parse(dsCon.Spot_Selling);
                }
            }
        }
    }
}
