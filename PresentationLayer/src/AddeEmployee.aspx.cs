/*
 * Adds one employee from a form: the click handler parses the number and salary text boxes, copies
 * them with the name into a business object, and passes it to the business-logic employee class,
 * reporting the outcome in label1.
 */
namespace PresentationLayer
{
    using BusinessLogicLayer;
    using BusinessObjects;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;


public class AddeEmployee : System.Web.UI.Page
    {
        
        protected System.Web.UI.WebControls.TextBox TextBox1;
        
        protected System.Web.UI.WebControls.TextBox TextBox2;
        
        protected System.Web.UI.WebControls.TextBox TextBox3;
        
        protected System.Web.UI.WebControls.Button Button1;
        
        protected System.Web.UI.WebControls.Label label1;

        /// <summary>
        /// ASP.NET builds a new page instance per request, so each request gets its own
        /// business-logic object.
        /// </summary>
        private BusinessLogicLayer.Employee objbllemp = new BusinessLogicLayer.Employee();

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
        
        protected void Button1_Click(object sender, System.EventArgs e)
        {
            BusinessObjects.Employee objboemp = new BusinessObjects.Employee();
            // Empty or non-numeric input is rejected here before any add is attempted.
            // double.TryParse uses the server's current culture for the decimal separator.
            int eno;
            double salary;
            if (!int.TryParse(TextBox1.Text, out eno) || !double.TryParse(TextBox3.Text, out salary))
            {
                label1.Text = "Failed to add Employee";
                return;
            }
            objboemp.Eno = eno;
            objboemp.Ename = TextBox2.Text;
            objboemp.Salary = salary;
            // Only a return value of exactly 1 counts as success; any other value, such as 0,
            // shows the same failure text as unparsable input.
            int result = objbllemp.AddEmployee(objboemp);
            if (result == 1)
            {
                label1.Text = "Employee Added";
            }
            else { label1.Text = "Failed to add Employee"; }
        }
    }
}
