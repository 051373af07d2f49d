/*
 * Edits an employee's full name, department and workstation, while employee number, designation
 * and email are shown read-only. On first load the department list is filled, then the employee
 * named by the eID query string is loaded and its department selected. Weighbridge and Police
 * designations show the workstation rows and switch off the department validator; any other
 * designation hides those rows and requires a department. eID is only a field, so the submit and
 * reload handlers decode it from the query string again.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateEmp : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the decoded employee id for the current request only; on a postback it is 0 until
        /// a handler reads the query string again.
        /// </summary>
        public long eID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            
            if (!IsPostBack)
            {
                // Must run before SelectedValue is set below, because DropDownList accepts only a
                // value that matches an existing item, and the list is empty until this fills it.
                dynamicDepartments();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                if (!string.IsNullOrEmpty(Request.QueryString["eID"]))
                {
                    eID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["eID"])));
                }
                UserDetails emp = new UserDetails();
                UserDetails obj_emp = emp.GetEmpDetails(eID);
                if (obj_emp != null)
                {
                   
                    lblEmpno.Text = obj_emp.Emp_No;
                    txtFullName.Text = obj_emp.Full_Name;
                    lblDesignation.Text = obj_emp.Designation;
                    ddlDepartment.SelectedValue = Convert.ToString( obj_emp.DeptID);
                    lblEmailID.Text = obj_emp.Email_ID;
                    txtWorkstation.Text = obj_emp.WorkStation;
                    // The exact strings Weighbridge and Police decide the layout; any other value,
                    // empty included, takes the else branch.
                    if (lblDesignation.Text == "Weighbridge" || lblDesignation.Text == "Police")
                    {
                        // A hidden validator does not validate, so these users can save with the
                        // placeholder selected, which sends DeptID 0.
                        trws.Visible = true; trhws.Visible = true; rfvDepartment.Visible = false;
                    }
                    else
                    {
                        trws.Visible = false; trhws.Visible = false; rfvDepartment.Visible = true;
                    }

                }

            }
        }


        protected void btnReg_Click(object sender, EventArgs e)
        {

           
            if (Page.IsValid)
            {
                try
                {
                    // The query string is read again because the eID set on first load is gone on
                    // this postback; without it, the update would use id 0.
                    if (!string.IsNullOrEmpty(Request.QueryString["eID"]))
                    {
                        eID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["eID"])));
                    }
                    UserDetails emp = new UserDetails();
                    emp.Emp_Details_ID = eID;
                    emp.Full_Name = txtFullName.Text;
                    // Both the department's display text and its id are sent; with the placeholder
                    // selected they are "Select Department" and 0.
                    emp.Department = ddlDepartment.SelectedItem.Text;
                    emp.WorkStation = txtWorkstation.Text;
                    emp.DeptID = int.Parse(ddlDepartment.SelectedValue);
                    emp.UpdateEmpContact(emp);
                    
                    Alert(this.Page, "Employee information successfully updated");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: a placeholder with value 0, then one item per department
        /// with its id as the value.
        /// </summary>
        public void dynamicDepartments()
        {
            ddlDepartment.Items.Clear();
            ddlDepartment.Items.Add(new ListItem("Select Department", "0"));
            Department obj_dept = new Department();
            List<Department> dept_list = obj_dept.GetDepartments();
            foreach (Department dept in dept_list)
            {
                ddlDepartment.Items.Add(new ListItem(dept.Department_Name, Convert.ToString(dept.DeptID)));
            }
        }

        /// <summary>
        /// Shows the message, then navigates to EmpUsers.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" +
                            "window.location='EmpUsers.aspx';";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        /// <summary>
        /// Reloads the same employee through a fresh request, discarding unsaved edits; eID is
        /// decoded first because this runs on a postback.
        /// </summary>
        protected void lnkeemp_Click(object sender, EventArgs e)
        {
             if (!string.IsNullOrEmpty(Request.QueryString["eID"]))
             {
                 eID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["eID"])));
             }
             Response.Redirect("UpdateEmp.aspx?eID=" + Utility.GetEncryptedData(eID.ToString()));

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
