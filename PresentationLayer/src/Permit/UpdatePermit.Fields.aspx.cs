/*
 * Holds the UpdatePermit page's shared fields: a file path read from configuration when the page
 * is built, two page-level flags, and one instance of each business-layer helper, created anew for
 * every request.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using iTextSharp.text;
using iTextSharp.text.pdf;
using BusinessLayer.BusinessEntities.Admin;
using System.Net.Sockets;
using System.Web.Configuration;

namespace  PresentationLayer.Permit
{
    public partial class UpdatePermit : System.Web.UI.Page
    {
        /// <summary>
        /// Read while the page object is constructed; if the FilePath key is missing, the indexer
        /// returns null and ToString throws NullReferenceException before any handler runs.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        bool flagE = true;
        /// <summary>
        /// Starts empty, as on the dashboard.
        /// </summary>
        public string lang = "";
        Registration empUser = new Registration();
        MassWeight mw = new MassWeight();
        TInfo ti = new TInfo();
        Load ld = new Load();
        LoadC ldc = new LoadC();
        V_Types vt = new V_Types();
        DollarConversion dc = new DollarConversion();
        Invoice inv = new Invoice();
        AddComments acc = new AddComments();
        NewPermit viewPermit = new NewPermit();
        UserDetails ud = new UserDetails();
        Legal leg = new Legal();
        AxelDetails ad = new AxelDetails();
    }
}
