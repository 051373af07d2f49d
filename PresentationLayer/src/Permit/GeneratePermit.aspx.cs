/*
 * Declares part of an ASP.NET Web Forms page class, with a public long field starting at zero and
 * an UpdatePanel control reference.
 */
using BusinessLayer.BusinessEntities.Transporter;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using Newtonsoft.Json;


namespace PresentationLayer.Permit
{
    public partial class GeneratePermit : System.Web.UI.Page
    {
        public long pID = 0;

        protected global::System.Web.UI.UpdatePanel upRegister;
    }
}
