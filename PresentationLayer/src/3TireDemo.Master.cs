/*
 * Master page layout declaring a head placeholder, a form, a navigation menu and the main content
 * placeholder; its load handler is empty and does no work.
 */
namespace PresentationLayer
{
    using System;
    using System.Web.UI;
    
    
    public class _3TireDemo : System.Web.UI.MasterPage
    {
        
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected System.Web.UI.WebControls.Menu Menu1;
        
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
