/*
 * Employee master page that turns off caching on every load and exposes the text of its heading,
 * title, welcome and menu labels as string properties. Content pages set these through the master
 * to change what the shared layout shows. For example, setting lbl_User writes the welcome label
 * lblwcome.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.SessionState;
using System.Web.Services.Description;
using System.Web.Services.Discovery;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace PresentationLayer
{
    public partial class Default1_emp : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Same no-cache headers as the other masters, applied on every load before content pages
        /// render.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now);
            Response.Cache.SetNoServerCaching();
            Response.Cache.SetNoStore();
        }
        /// <summary>
        /// Each property only reads and writes the Text of one label. Label text is kept in view
        /// state, so a value set on the first load survives postbacks.
        /// </summary>
        public string lbl_Head
        {
            get { return lbl_hd.Text; }
            set { lbl_hd.Text = value; }
        }

        public string lbl_Title
        {
            get { return lbl_tle.Text; }
            set { lbl_tle.Text = value; }
        }

        public string lbl_ViewT
        {
            get { return lbl_vt.Text; }
            set { lbl_vt.Text = value; }
        }

        public string lbl_Invoice
        {
            get { return lbl_di.Text; }
            set { lbl_di.Text = value; }
        }

        public string lbl_Receipt
        {
            get { return lbl_dr.Text; }
            set { lbl_dr.Text = value; }
        }
        public string lbl_Permit
        {
            get { return lbl_dp.Text; }
            set { lbl_dp.Text = value; }
        }

        /// <summary>
        /// Here lbl_User maps to lblwcome, while the old master maps the same property name to
        /// lbluser.
        /// </summary>
        public string lbl_User
        {
            get { return lblwcome.Text; }
            set { lblwcome.Text = value; }
        }

        public string lbl_NSchedule
        {
            get { return lbl_ts.Text; }
            set { lbl_ts.Text = value; }
        }

        public string lbl_Schedules
        {
            get { return lbl_sch.Text; }
            set { lbl_sch.Text = value; }
        }
    }
}
