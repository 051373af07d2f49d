using System;
using System.Web;
using System.Xml;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer
{
    /// <summary>
    /// The system's callback address at the payment gateway (GePG): the gateway posts here what it sends later, signed,
    /// the control number of a bill (gepgBillSubResp), stored on the bill's invoice, and the lines of a day's
    /// reconciliation (gepgSpReconcResp), stored in the reconciliation table. The answer is the acknowledgement: 7101 when
    /// the message is taken, 7201 when the bill has no invoice yet, so that the gateway sends it again.
    /// </summary>
    public class GePGCallback : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            XmlDocument message = new XmlDocument();
            message.XmlResolver = null;
            message.Load(context.Request.InputStream);
            string ack;

            if (message.SelectSingleNode("//gepgSpReconcResp") != null)
            {
                Reconciliation rec = new Reconciliation();
                foreach (XmlNode line in message.SelectNodes("//ReconcTrxInf"))
                {
                    rec.AddReconcDetails(line["SpBillId"].InnerText, line["BillCtrNum"].InnerText, line["PayRefId"].InnerText, line["DptName"].InnerText,
                        decimal.Parse(line["PaidAmt"].InnerText), DateTime.Parse(line["TrxDtTm"].InnerText));
                }
                ack = "<gepgSpReconcRespAck><ReconcStsCode>7101</ReconcStsCode></gepgSpReconcRespAck>";
            }
            else
            {
                bool taken = message.SelectSingleNode("//TrxStsCode").InnerText != "7101"
                    || new Invoice().UpdateControlNo(message.SelectSingleNode("//BillId").InnerText, message.SelectSingleNode("//PayCntrNum").InnerText);
                ack = "<gepgBillSubRespAck><TrxStsCode>" + (taken ? "7101" : "7201") + "</TrxStsCode></gepgBillSubRespAck>";
            }

            context.Response.ContentType = "application/xml";
            context.Response.Write("<Gepg>" + ack + "<gepgSignature>" + Convert.ToBase64String(new Invoice().Sign(ack, "ALPS")) + "</gepgSignature></Gepg>");
        }
    }
}
