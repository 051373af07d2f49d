/*
 * Page whose static page method loads payment details through GetPaymentDetails1. It serializes
 * them to JSON and writes the text straight into the current response instead of returning it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;

namespace PresentationLayer.Admin
{
    public class WS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        [WebMethod]
        public static void GetAbnormal()
        {
            var objABV = new BusinessLayer.BusinessEntities.Transporter.ABV();
            var lstpd = objABV.GetPaymentDetails1();

            System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Raising MaxJsonLength to Int32.MaxValue keeps large lists from failing serialization
            // under the default limit.
            oSerializer.MaxJsonLength = Int32.MaxValue;

            var json = oSerializer.Serialize(lstpd);

            HttpContext.Current.Response.Write(json);
        }
    }
}
