/*
 * ASMX service whose GetAbnormal method loads payment details for dates dt1 to dt2 and the value
 * sno through ABV.GetPaymentDetails. Because the method is void, it writes the JSON into the
 * response itself with the application/json content type.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;

namespace PresentationLayer
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class getOptAbnormal : System.Web.Services.WebService
    {
        [WebMethod]
        public void GetAbnormal(DateTime dt1, DateTime dt2, long sno)
        {
            var objABV = new BusinessLayer.BusinessEntities.Transporter.ABV();
            var lstpd = objABV.GetPaymentDetails(dt1, dt2, sno);
            // When the lookup returns null, nothing is written and the caller receives an empty
            // body.
            if (lstpd != null)
            {
                JavaScriptSerializer oSerializer = new JavaScriptSerializer();
                oSerializer.MaxJsonLength = Int32.MaxValue;
                Context.Response.ContentType = "application/json";
                string str = oSerializer.Serialize(lstpd);
                Context.Response.Write(str);
            }
        }
    }

}
