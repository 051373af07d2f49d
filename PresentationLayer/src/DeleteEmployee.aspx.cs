/*
 * Deletes an employee by number: the click handler parses TextBox4, puts the number into a
 * business object, and passes that object to the business-logic delete, reporting the outcome in
 * Label2.
 */
namespace PresentationLayer
{
    using BusinessLogicLayer;
    using BusinessObjects;
    using System;
    using System.Web.UI;


    public class DeleteEmployee : System.Web.UI.Page
    {
        
        protected System.Web.UI.WebControls.TextBox TextBox4;
        
        protected System.Web.UI.WebControls.Button Button2;
        
        protected System.Web.UI.WebControls.Label Label2;

        private BusinessLogicLayer.Employee objbllemp = new BusinessLogicLayer.Employee();

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
        
        protected void Button2_Click(object sender, System.EventArgs e)
        {
            BusinessObjects.Employee objboemp = new BusinessObjects.Employee();
            // Empty or non-numeric input is rejected here before any delete is attempted.
            int eno;
            if (!int.TryParse(TextBox4.Text, out eno))
            {
                Label2.Text = "Failed to Delete Employee";
                return;
            }
            // Eno is the only field set on the object passed to the delete.
            objboemp.Eno = eno;
            int result = objbllemp.DeleteEmployee(objboemp);
            // Success means a result of exactly 1; any other result gives the same failure text as
            // unparsable input, so the user cannot tell the two cases apart.
            if (result == 1)
            {
                Label2.Text = "Employee Deleted";
            }
            else
            {
                Label2.Text = "Failed to Delete Employee";
            }
        }
    }
}
