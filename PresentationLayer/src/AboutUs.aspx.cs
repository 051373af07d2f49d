/*
 * Static about page whose code-behind does no work when it loads.
 */
namespace PresentationLayer
{
    using System;
    using System.Web.UI;
    
    
    public class AboutUs : System.Web.UI.Page
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
