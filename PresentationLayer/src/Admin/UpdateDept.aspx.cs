/*
 * Renames one department, identified by aID in the query string. Page_Load decodes aID on every
 * request, since the field is reset for each new page object, and fills txtDept from
 * Department.EditDepartment on first load. Submit checks the trimmed name with ValidateDept and
 * either shows a message or saves the name with UpdateDepartment and returns to Departments.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;


namespace PresentationLayer.Admin
{
    public partial class UpdateDept : System.Web.UI.Page
    {
        private int aID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!String.IsNullOrEmpty(Request.QueryString["aID"]))
            {
                // The value is decoded with Utility.DecodeFrom64 and converted to int. With no aID
                // in the query the field stays 0, and 0 is then used for both the load and the
                // update.
                aID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64( Request.QueryString["aID"])));
            }
            if (!Page.IsPostBack)
            {
                Department list = new Department();
                Department gv = list.EditDepartment(aID);
                if (gv != null)
                {
                    txtDept.Text = gv.Department_Name;

                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Department list = new Department();
                    // When ValidateDept reports the trimmed name as taken, nothing is saved and
                    // the user stays on the page.
                    if (list.ValidateDept(txtDept.Text.Trim()))
                    {
                        Alert1(Page, "Department name is alredy exists, please enter new one");
                    }
                    else
                    {
			  list.DeptID = aID;
                        list.Department_Name = txtDept.Text.Trim();

                        list.UpdateDepartment(list);

                        Alert(Page, "Existing department successfully updated");
                    }

                }
                catch (Exception d)
                {
                    Response.Write(d.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
        }

       
        /// <summary>
        /// Alert adds a jump to Departments.aspx after the message, while Alert1 only shows it.
        /// Both register under the key ALPS, so a second call in the same response is ignored.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string _script = "alert('" + message + "');window.location='Departments.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", _script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            string _script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", _script, true);
        }
        protected void lnkedept_Click(object sender, EventArgs e)
        {
            Response.Redirect("UpdateDept.aspx?aID=" + Utility.GetEncryptedData(aID.ToString()));
        }
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        
    }
}
