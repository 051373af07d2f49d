/*
 * Older master page that turns off caching on every load and exposes its labels' text as string
 * properties. Content pages use these to fill the heading, title, user, logout, admin and menu
 * captions of the shared layout. Each property passes straight through to one label and has no
 * checks of its own.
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
    public partial class Default1_old : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Same no-cache headers as the other masters, so this layout is never served from a
            // cache.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now);
            Response.Cache.SetNoServerCaching();
            Response.Cache.SetNoStore();
        }
        /// <summary>
        /// The property and control names do not line up. lbl_Head and lbl_Title write mhead and
        /// mhtitle, and most properties below map to a control with different casing or wording.
        /// </summary>
        public string lbl_Head
        {
            get { return mhead.Text; }
            set { mhead.Text = value; }
        }

        public string lbl_Title
        {
            get { return mhtitle.Text; }
            set { mhtitle.Text = value; }
        }

        public string lbl_Lout
        {
            get { return lblLogout.Text;}
            set { lblLogout.Text = value;}
        }

        /// <summary>
        /// lbl_User writes lbluser here but lblwcome on the employee master, so the same property
        /// name sets a different control depending on which master a page uses.
        /// </summary>
        public string lbl_User
        {
          get { return lbluser.Text; }
          set { lbluser.Text = value; }
        }

        public string lbl_Admin
        {
            get { return lblAdmin.Text; }
            set { lblAdmin.Text = value; }
        }

        public string lbl_CP
        {
        get { return lblCP.Text; }
        set { lblCP.Text = value; }
        }

        public string lbl_DB
        {
        get { return lbldb.Text; }
        set { lbldb.Text = value; }
        }

        public string lbl_OB
        {
        get { return lblob.Text; }
        set { lblob.Text = value;}
        }

        public string lbl_Surcharge
        {
            get { return lblSurcharge.Text; }
            set { lblSurcharge.Text = value; }
        }

        public string lbl_Cat
        {
       get { return lblCat.Text; }
       set {lblCat.Text = value;}
        }

        /// <summary>
        /// The Axel spelling is shared by the property and the designer field lblAddAxel. Renaming
        /// one without the other stops this class from compiling.
        /// </summary>
        public string lbl_Add_Axel
        {
        get { return lblAddAxel.Text; }
        set { lblAddAxel.Text = value; }
        }

        public string lbl_AxelOD
        {
        get { return lblaxod.Text; }
        set { lblaxod.Text = value; }
        }

        public string lbl_GVMOD
        {
        get { return lblgvmod.Text; }
        set { lblgvmod.Text = value;}
        }

        public string lbl_Emp_Reg
        {
       get { return lblReg.Text; }
       set { lblReg.Text = value; }
        }

        /// <summary>
        /// lbl_ViewT writes lblVTD here but lbl_vt on the employee master.
        /// </summary>
        public string lbl_ViewT
        {
            get { return lblVTD.Text; }
            set { lblVTD.Text = value; }
        }

        public string lbl_ViewV
        {
            get { return lblvehicle.Text; }
            set { lblvehicle.Text = value; }
        }

        public string lbl_ViewD
        {
            get { return lbldept.Text; }
            set { lbldept.Text = value; }
        }

        public string lbl_Change
        {
            get { return lblChange.Text; }
            set { lblChange.Text = value; }
        }

        /// <summary>
        /// lbl_Invoice writes lblINV here but lbl_di on the employee master.
        /// </summary>
        public string lbl_Invoice
        {
            get { return lblINV.Text; }
            set { lblINV.Text = value; }
        }
    }
}
