/*
 * Contact page code-behind whose load handler is empty and does nothing.
 */
namespace PresentationLayer
{
    using System;
    using System.Web.UI;
    
    
    public class ContactUs : System.Web.UI.Page
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
