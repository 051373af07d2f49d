/*
 * Maintains department names. The grid lists records from Department.GetDepartments, each row
 * holds a radio button and keeps the department id in its third cell, and checking a row copies
 * the name into txtDept. Submit and Update both reject a name that ValidateDept reports as already
 * present. Update and Delete ask UserDetails.ValidateEmpDept whether employees are mapped to the
 * selected id. A mapped department cannot be deleted, and on update it goes through UpdateDeptHist
 * and the new name is inserted as a new department.
 */
using BusinessLayer;
using BusinessLayer.BusinessEntities;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin
{
    public partial class SetupDept : System.Web.UI.Page
    {
        /// <summary>
        /// A missing AID session value redirects to the start page. Departments are bound only on
        /// the first request; later postbacks reuse the rendered rows.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!this.Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                Department objDept = new Department();
                gvDept.DataSource = objDept.GetDepartments();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Adds a department only when its name passes both the page validators and the duplicate
        /// check.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    Department objDept = new Department();
                    // The name is compared after trimming. On a duplicate, Alert1 keeps the typed
                    // text so it can be corrected.
                    if (objDept.ValidateDept(txtDept.Text.Trim()))
                    {
                        Alert1(this.Page, "Department name is alredy exists, please enter new one");
                    }
                    else
                    {
                        // The same Department instance holds the new name and performs the insert.
                        objDept.Department_Name = txtDept.Text.Trim();
                        objDept.AddDept(objDept);
                        // Alert reloads SetupDept.aspx, so the grid shows the new department.
                        Alert(this.Page, "New department successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    // Only the rows of the current page are scanned. With several rows checked,
                    // the last one in row order gives the id, and validate stays true if none is
                    // checked.
                    long id = 0;
                    bool validate = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // The third cell holds the department id as text.
                            id = Convert.ToInt64(row.Cells[2].Text);
                            validate = false;
                        }
                    }
                    if (!validate)
                    {
                        UserDetails udetails = new UserDetails();
                        Department objDept = new Department();
                        // The duplicate check runs before the employee check and compares only the
                        // name, so resubmitting the selected department's current name is rejected
                        // as well.
                        if (objDept.ValidateDept(txtDept.Text.Trim()))
                        {
                            Alert1(this.Page, "Department name is alredy exists, please enter new one");
                        }
                        else if (udetails.ValidateEmpDept(id))
                        {
                            // For a department in use by employees, the old record goes to
                            // UpdateDeptHist and the new name is inserted through AddDept, the
                            // insert Submit uses. DeptID still holds the old id during that call.
                            objDept.DeptID = id;
                            objDept.UpdateDeptHist(objDept);
                            objDept.Department_Name = txtDept.Text.Trim();
                            objDept.AddDept(objDept);
                            Alert(this.Page, "Existing department successfully updated");
                        }
                        else
                        {
                            // A department without employees is renamed in place by
                            // UpdateDepartment.
                            objDept.DeptID = id;
                            objDept.Department_Name = txtDept.Text.Trim();
                            objDept.UpdateDepartment(objDept);
                            Alert(this.Page, "Existing department successfully updated");
                        }
                    }
                    else
                    {
                        // Alert1 leaves the page as it is, with no reload.
                        Alert1(this.Page, "Please select the department");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// After the page index is set, the departments are fetched and bound again, because the
        /// grid keeps no data source between requests.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            Department objDept = new Department();
            gvDept.DataSource = objDept.GetDepartments();
            gvDept.DataBind();
        }

        /// <summary>
        /// Unchecks every row and then checks only the sender's row, which enforces a single
        /// selection across rows. The department's name is then loaded into the box.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long id = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                rb.Checked = false; 
            }
            RadioButton rb1 = (RadioButton)sender;
            GridViewRow gridrow = (GridViewRow)rb1.NamingContainer;
            RadioButton rb2 = (RadioButton)gridrow.FindControl("rbDept");
            rb2.Checked = true;
            // Parsed outside any try block, so a bad id cell throws out of the handler.
            id = Convert.ToInt64(gridrow.Cells[2].Text);
            Department objDept = new Department();
            // EditDepartment takes an int, so the long id is narrowed here. A null result leaves
            // the box unchanged.
            Department objI = objDept.EditDepartment((int)id);
            if (objI != null)
            {
                txtDept.Text = objI.Department_Name;

            }
        }

        /// <summary>
        /// Has no Page.IsValid check, so a department can be deleted with an empty or invalid text
        /// box.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long id = 0;
            bool validate = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                if (rb.Checked)
                {
                    id = Convert.ToInt64(row.Cells[2].Text);
                    validate = false;
                }
            }
            if (!validate)
            {
                Department objUser = new Department();
                UserDetails udetails = new UserDetails();
                // Employees mapped to the department block deletion. The handler returns before
                // DeleteDepartment and does not reload the page.
                if (udetails.ValidateEmpDept(id))
                {
                    Alert1(this.Page, "Department name is mapped with employee, you cannot delete this department");
                    return;
                }
                objUser.DeleteDepartment(id);
                Alert(this.Page, "Existing department successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the department");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // A redirect to the page itself clears the selection and the input and rebinds the
            // grid.
            Response.Redirect("SetupDept.aspx");
        }

        /// <summary>
        /// Shows the message and then reloads SetupDept.aspx. The key "ALPS" means only the first
        /// registration in a request is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            msg += "window.location='SetupDept.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// Shows the message only; the page state is kept.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// Exposes the master page as Default1_admin. Another master type makes the cast throw.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
    
    }
}
