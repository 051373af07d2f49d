/*
 * Maintains the department list that employees are assigned to. Page_Load gates the screen on the
 * role's Department rights, hides the buttons the role may not use, and binds the grid on the
 * first request. Choosing a row's radio button loads the department name into the text box. Update
 * and Delete find the checked row again and take its key from the third grid cell. Names are
 * checked with ValidateDept before add and rename. Whether UserDetails.ValidateEmpDept reports
 * employees on a department decides whether a rename is done in place or through history plus a
 * new row, and whether delete is allowed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupDept : System.Web.UI.Page
    {
        #region Page Load
        /// <summary>
        /// Runs on every request, so button visibility follows the rights on each postback; labels
        /// and the grid are filled only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights ar = new ARights();
            string Urole = string.Empty;
            string SCode = string.Empty;
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            Urole = Session["RCODE"].ToString();
            ARights MScreen = ar.GetScreen_EMP_Admin(Urole);
            if (MScreen != null)
            {
                SCode = MScreen.MCode;
            }
            // A null rights record sends the user to the dashboard, as does one with N in all four
            // flags.
            ARights AR = ar.GetScreen(Urole, SCode, "Department");
            if (AR != null)
            {
                if (AR.Add == "N" && AR.Update == "N" && AR.Delete == "N" && AR.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                else
                {
                    if (AR.Add == "Y")
                    {
                        btnSubmit.Visible = true;
                    }
                    else
                    {
                        btnSubmit.Visible = false;
                    }
                    if (AR.Update == "Y")
                    {
                        btnUpdate.Visible = true;
                    }
                    else
                    {
                        btnUpdate.Visible = false;
                    }
                    if (AR.Delete == "Y")
                    {
                        btnDelete.Visible = true;
                    }
                    else
                    {
                        btnDelete.Visible = false;
                    }
                }
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }
            if (!this.Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Department Dep = new Department();
                // The grid is bound here and on paging only; on other postbacks its rows come from
                // view state, and the radio scans depend on them.
                gvDept.DataSource = Dep.GetDepartments();
                gvDept.DataBind();
            }
        }
        #endregion

        #region Button Click Events

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Department Dep = new Department();
                    // The trimmed name is checked first; a true result refuses the add and keeps
                    // the typed text on screen.
                    if (Dep.ValidateDept(txtDept.Text.Trim()))
                    {
                        Alert1(this.Page, "Department name is alredy exists, please enter new one");
                    }
                    else
                    {
                        Dep.Department_Name = txtDept.Text.Trim();
                        // A missing EID session value throws here, and the catch writes the
                        // message to the response.
                        Dep.AuditBy = long.Parse(Session["EID"].ToString());
                        Dep.AddDept(Dep);
                        Alert(this.Page, "New department successfully added");
                    }
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    //FIND RADIOBUTTON
                    long rw = 0;
                    bool empty = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                        if (rdoTick.Checked == true)
                        {
                            // The last checked row wins; the key is the third cell's text, e.g. a
                            // cell showing 7 gives rw = 7.
                            rw = long.Parse(row.Cells[2].Text);
                            empty = false;
                        }
                    }
                    if (!empty)
                    {
                        UserDetails UD = new UserDetails();
                        Department Dep = new Department();
                        // The name check runs before the employee check, so a name that
                        // ValidateDept reports as taken is refused whichever row is selected.
                        if (Dep.ValidateDept(txtDept.Text.Trim()))
                        {
                            Alert1(this.Page, "Department name is alredy exists, please enter new one");
                        }
                        else if (UD.ValidateEmpDept(rw))
                        {
                            Dep.DeptID = rw;
                            Dep.AuditBy = long.Parse(Session["EID"].ToString());
                            Dep.UpdateDeptHist(Dep);
                            Dep.Department_Name = txtDept.Text.Trim();
                            // AuditBy is read again from the session; DeptID set above is still on
                            // the object when AddDept receives it.
                            Dep.AuditBy = long.Parse(Session["EID"].ToString());
                            Dep.AddDept(Dep);
                            Alert(this.Page, "Existing department successfully updated");
                        }
                        else
                        {
                            Dep.DeptID = rw;
                            Dep.Department_Name = txtDept.Text.Trim();
                            Dep.AuditBy = long.Parse(Session["EID"].ToString());
                            Dep.UpdateDepartment(Dep);
                            Alert(this.Page, "Existing department successfully updated");
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the department");
                    }
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The page index has to be set before the rebind, and the departments are fetched
            // again because the grid keeps no data source.
            gvDept.PageIndex = e.NewPageIndex;
            Department Dep = new Department();
            gvDept.DataSource = Dep.GetDepartments();
            gvDept.DataBind();
        }

        /// <summary>
        /// Clears every row's radio button and then checks the sender's, so only one row is
        /// selected across the grid; a non-numeric key cell throws, since there is no try/catch
        /// here.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long did = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                rdoTick.Checked = false;
            }
            RadioButton rb = (RadioButton)sender;
            GridViewRow currentRow = (GridViewRow)rb.NamingContainer;
            RadioButton rbtn = ((RadioButton)currentRow.FindControl("rbDept"));
            rbtn.Checked = true;
            did = long.Parse(currentRow.Cells[2].Text);
            Department Dep = new Department();
            // The key is narrowed to int for EditDepartment, while DeleteDepartment takes the long
            // key.
            Department Dept = Dep.EditDepartment((int)did);
            if (Dept != null)
            {
                txtDept.Text = Dept.Department_Name;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            //FIND RADIOBUTTON
            long rw = 0;
            bool empty = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                if (rdoTick.Checked == true)
                {
                    rw = long.Parse(row.Cells[2].Text);
                    empty = false;
                }
            }
            if (!empty)
            {
                Department Dep = new Department();
                UserDetails UD = new UserDetails();
                // A department reported as having employees is refused with Alert1. Otherwise it
                // is deleted and Alert reloads the page.
                if (UD.ValidateEmpDept(rw))
                {
                    Alert1(this.Page, "Department name is mapped with employee, you cannot delete this department");
                }
                else
                {
                    Dep.DeleteDepartment(rw);
                    Alert(this.Page, "Existing department successfully deleted");
                }
            }
            else
            {
                Alert1(this.Page, "Please select the department");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page itself drops the typed name and the selection.
            Response.Redirect("SetupDept.aspx");
        }
        #endregion

        #region For Msg bOX
        /// <summary>
        /// Shares the key ALPS with Alert1, so only the first of them in a request is emitted;
        /// after the message the browser navigates back to this page. The text goes inside single
        /// quotes and must not contain one.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupDept.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message without navigating, so the form and the selection survive.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        /// <summary>
        /// Exposes the master as the site master type so Page_Load can set lbl_User; the cast
        /// throws under any other master.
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
