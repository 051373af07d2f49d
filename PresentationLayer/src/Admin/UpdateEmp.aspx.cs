/*
 * Edits one employee's name, department, workstation and mobile number for an admin session. The
 * employee ID comes from the eID query value; Page_Load fills the department list, loads the
 * record through GetEmpDetails and shows the workstation rows only for two designations.
 * btnReg_Click rejects a mobile number that ValidateMobile reports as existing; otherwise it saves
 * through UpdateEmpContact and redirects to EmpUsers.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public class UpdateEmp : System.Web.UI.Page
    {
        /// <summary>
        /// A new page object serves each request, so eID is decoded again from the query string in
        /// every handler that needs it.
        /// </summary>
        public long eID = 0;

        protected System.Web.UI.WebControls.LinkButton lnkecat;
        protected System.Web.UI.WebControls.Label lblEmpno;
        protected System.Web.UI.WebControls.TextBox txtFullName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfv4;
        protected System.Web.UI.WebControls.Label lblDesignation;
        protected System.Web.UI.HtmlControls.HtmlTableRow trws;
        protected System.Web.UI.WebControls.TextBox txtWorkstation;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvWorkstation;
        protected System.Web.UI.HtmlControls.HtmlTableRow trhws;
        protected System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvDepartment;
        protected System.Web.UI.WebControls.Label lblEmailID;
        protected System.Web.UI.WebControls.TextBox txtWork;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvWork;
        protected System.Web.UI.WebControls.RegularExpressionValidator revWork;
        protected System.Web.UI.WebControls.Button btnReg;
        protected System.Web.UI.WebControls.Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {            
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!IsPostBack)
            {
                // Departments are loaded first so the SelectedValue set below can match an item; a
                // DeptID not in the list makes that setter throw ArgumentOutOfRangeException.
                dynamicDepartments();
                if (!string.IsNullOrEmpty(Request.QueryString["eID"]))
                {
                    eID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["eID"])));
                }

                UserDetails u = new UserDetails();
                // Without an eID value, the lookup runs with 0; when it returns null, the form
                // stays empty.
                UserDetails u1 = u.GetEmpDetails(eID);

                if (u1 != null)
                {
                    lblEmpno.Text = u1.Emp_No;
                    txtFullName.Text = u1.Full_Name;
                    lblDesignation.Text = u1.Designation;
                    ddlDepartment.SelectedValue = Convert.ToString(u1.DeptID);
                    lblEmailID.Text = u1.Email_ID;
                    txtWorkstation.Text = u1.WorkStation;
                    txtWork.Text = u1.Mobile_Number;

                    // For "Weighbridge" and "Police", the workstation rows show and rfvDepartment
                    // is hidden, and a hidden validator takes no part in validation.
                    if (lblDesignation.Text == "Weighbridge" || lblDesignation.Text == "Police")
                    {
                        trws.Visible = true;
                        trhws.Visible = true;
                        rfvDepartment.Visible = false;
                    }
                    else
                    {
                        trws.Visible = false;
                        trhws.Visible = false;
                        rfvDepartment.Visible = true;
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
                    if (!string.IsNullOrEmpty(Request.QueryString["eID"]))
                    {
                        eID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["eID"])));
                    }

                    UserDetails up = new UserDetails();

                    // ValidateMobile returning true means the number is already on record, so
                    // nothing is saved.
                    if (up.ValidateMobile(txtWork.Text.Trim()))//txtWork
                    {
                        Alert1(this.Page, "Mobile already exists, Please enter new one");
                    }
                    else
                    {
                        up.Emp_Details_ID = eID;
                        up.Full_Name = txtFullName.Text;
                        // The department is stored both by its shown name and by its ID.
                        up.Department = ddlDepartment.SelectedItem.Text;
                        up.WorkStation = txtWorkstation.Text;
                        up.DeptID = Convert.ToInt32(ddlDepartment.SelectedValue);
                        up.Mobile_Number = txtWork.Text.Trim();
                        up.UpdateEmpContact(up);
                        // Alert sends the browser back to EmpUsers.aspx once the message is
                        // closed.
                        Alert(this.Page, "Employee information successfully updated");
                    }
                }
                catch (Exception ex)
                {
                    this.Response.Write(ex.Message);
                }

            }
        }

        public void dynamicDepartments()
        {
            ddlDepartment.Items.Clear();
            // The placeholder uses "0", so an unchosen department gives DeptID 0.
            ddlDepartment.Items.Add(new ListItem("Select Department", "0"));

            BusinessLayer.BusinessEntities.Admin.Department d = new BusinessLayer.BusinessEntities.Admin.Department();
            List<BusinessLayer.BusinessEntities.Admin.Department> eq = d.GetDepartments();

            foreach (BusinessLayer.BusinessEntities.Admin.Department x in eq)
            {
                ddlDepartment.Items.Add(new System.Web.UI.WebControls.ListItem(x.Department_Name, Convert.ToString(x.DeptID)));
            }
        }

        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='EmpUsers.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Reloads this page with the same employee, re-encrypting eID; edits not yet saved are
        /// dropped.
        /// </summary>
        protected void lnkeemp_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["eID"]))
            {
                eID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["eID"])));
            }
            Response.Redirect("UpdateEmp.aspx?eID=" + Utility.GetEncryptedData(eID.ToString()));
        }

        #region public Function call
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        #endregion
    }
}
