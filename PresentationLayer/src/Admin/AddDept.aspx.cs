/*
 * Adds a department. After the AID session check, submit trims the entered name and asks
 * ValidateDept whether it is taken. It then either shows a plain alert or saves the name and shows
 * an alert that moves on to Departments.aspx.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin;

public class AddDept : System.Web.UI.Page
{
    protected global::System.Web.UI.UpdatePanel upRegister;

    protected global::System.Web.UI.WebControls.TextBox txtDept;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDept;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button btnCancel;

    protected void Page_Load(object sender, EventArgs e)
    {
        if ((Session["AID"] == null))
        {
            Response.Redirect("~/Default.aspx");
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
            try
            {
                BusinessLayer.BusinessEntities.Admin.Department department = new BusinessLayer.BusinessEntities.Admin.Department();
                // A true result means the trimmed name is treated as already present, so nothing
                // is saved.
                if ((department.ValidateDept(this.txtDept.Text.Trim()) == true))
                {
                    this.Alert1(this.Page, "Department name is alredy exists, please enter new one");
                }
                else
                {
                    department.Department_Name = this.txtDept.Text.Trim();
                    department.AddDept(department);
                    this.Alert(this.Page, "New department successfully added");
                }
            }
            catch (Exception ex)
            {
                // Errors from the business layer are written as text into the response instead of
                // shown in an alert.
                Response.Write(ex.Message);
            }
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Both alerts register under the key "ALPS", so only the first one registered in a request is
    /// emitted.
    /// </summary>
    public void Alert(System.Web.UI.Page page, string message)
    {
        string script = (("alert(\'" + message) 
                    + "\');window.location=\'Departments.aspx\';");
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
    }

    public void Alert1(System.Web.UI.Page page, string message)
    {
        string script = (("alert(\'" + message) 
                    + "\');");
        ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
    }

    public Default1_admin Master
    {
        get
        {
            return ((Default1_admin)(base.Master));
        }
    }
}
