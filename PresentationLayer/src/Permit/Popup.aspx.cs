/*
 * Fills the terms-of-use label with a bold heading and the text returned by getTerm, turning each
 * newline into an HTML line break; when no term record comes back, only the heading shows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Permit
{
    public partial class Popup : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            T_Use obj = new T_Use();
            T_Use objData = obj.getTerm();
            if (objData != null)
            {
                lblTU.Text = "<b>" + "Terms of Use" + ":</b><br>" + objData.E_Text.Replace("\n", "<br />");
            }
            else
            {
                lblTU.Text = "<b>" + "Terms of Use" + ":</b><br>";
            }
        }

    }
}
