/*
 * Edits the name of one department, chosen by the aID query-string value. The id is decoded on
 * every request because the private field does not survive postbacks, and the first load fills
 * txtDept from EditDepartment. Submit refuses any name for which ValidateDept returns true;
 * otherwise it saves the trimmed name under aID and returns to Departments.aspx.
 */
using System;
using System.Web;
using BusinessLayer.BusinessEntities.Admin;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateDept : System.Web.UI.Page
    {
        private int aID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
           
            if (!string.IsNullOrEmpty(Request.QueryString["aID"]))
            {
                aID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["aID"])));
            }
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Department dept = new Department();
                Department obj_dept = dept.EditDepartment(aID);
                if (obj_dept != null)
                {
                   
                    txtDept.Text = obj_dept.Department_Name;

                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            
             if (Page.IsValid)
            {
                try
                {
                    Department dept = new Department();
                    // The check gets the same trimmed string that is saved below, so it sees
                    // exactly the value that would be written.
                    if (dept.ValidateDept(txtDept.Text.Trim()))
                    {
                        Alert1(this.Page, "Department name is alredy exists, please enter new one");
                        return;
                    }
                    dept.DeptID = aID;
                    dept.Department_Name = txtDept.Text.Trim();
                    dept.UpdateDepartment(dept);                   

                    Alert(this.Page, "Existing department successfully updated");
                }
                catch (Exception ex)
                {
                    // On failure the message is written into the response, and no alert or
                    // redirect follows.
                    Response.Write(ex.Message);
                }
            }


             
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" +
                            "window.location='Departments.aspx';";

            // Alert and Alert1 share this key, so if both were registered in one response, only
            // the first would run.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Reloads the page for the same department through a fresh request, dropping any unsaved
        /// edit.
        /// </summary>
        protected void lnkedept_Click(object sender, EventArgs e)
        {     
             Response.Redirect("UpdateDept.aspx?aID=" + Utility.GetEncryptedData(aID.ToString()));

        }
        /// <summary>
        /// Typed access to the master page, so Page_Load can set its lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }

        }
    }
    }
