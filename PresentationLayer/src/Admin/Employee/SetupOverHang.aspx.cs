/*
 * Runs an admin page that lists overhang records in a grid and lets the user add, edit or delete
 * one. Page_Load checks the session role code and looks up this user's rights for "Permitted
 * Overhang" through ARights. It then shows or hides the add, update and delete buttons from those
 * Y/N flags, and on the first request it binds the grid from the shared OverHang instance.
 * Choosing a row's radio button loads that record into the Right, Left and Wall boxes. The update
 * and delete handlers then find the checked row again and read its key from the grid's third cell.
 * After a successful change, the alert script reloads the page, which rebinds the grid.
 */
using BusinessLayer.BusinessEntities.Admin;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupOverHang : System.Web.UI.Page
    {
        /// <summary>
        /// One OverHang object serves two roles: it is the gateway for the data calls, and it is
        /// the record filled from the form and passed to AddDept and UpdateOverHang. A new page
        /// object is built on each request, so its fields start empty on every postback.
        /// </summary>
        private OverHang dep = new OverHang();
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights obj = new ARights();
            String DeptCode = string.Empty;
            String Pcode = string.Empty;
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            DeptCode = Session["RCODE"].ToString();
            // The rights lookup takes two steps: the first call gives the parent menu code (MCode)
            // for the role, and the second finds this screen's rights under it. If the first call
            // returns null, Pcode stays empty for the second.
            ARights objP = obj.GetScreen_EMP_Admin(DeptCode);
            if (objP != null)
            {
                Pcode = objP.MCode;
            }
            ARights objP1 = obj.GetScreen(DeptCode, Pcode, "Permitted Overhang");
            if (objP1 != null)
            {
                // A rights row with all four flags set to N sends the user to the dashboard. When
                // no rights row is found (objP1 is null), this whole block is skipped and the
                // buttons keep the visibility set in the markup.
                if (objP1.Add == "N" && objP1.Update == "N" && objP1.Delete == "N" && objP1.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (objP1.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                    btnSubmit.Visible = false;
                if (objP1.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                    btnUpdate.Visible = false;
                if (objP1.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                    btnDelete.Visible = false;
            }
            // The labels and grid are filled only on the first request. Later postbacks rely on
            // view state to rebuild the grid rows and their radio buttons, which the event
            // handlers below read.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                gvDept.DataSource = dep.GetOverHangs();
                gvDept.DataBind();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The duplicate check looks only at the trimmed Right text, and it runs before
                    // any field is copied onto dep.
                    if (dep.ValidateOverHang(txtRight.Text.Trim()))
                    {
                        Alert1(this.Page, "Left is alredy exists, please enter new one");
                        return;
                    }
                    dep.Left = txtLeft.Text.Trim();
                    dep.Right = txtRight.Text.Trim();
                    dep.Wall = txtWall.Text.Trim();
                    dep.AuditBy = 0;
                    dep.AddDept(dep);
                    Alert(this.Page, "Overhang successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long RefNo = 0;
                    Boolean flag = true;
                    // Every row is scanned, so if more than one radio button were checked, the
                    // last one would win. The key is read from the third cell (index 2), so the
                    // grid's column order must keep it there; long.Parse throws on non-numeric
                    // cell text, and the catch below writes that message to the response.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                        if (rbDept.Checked)
                        {
                            RefNo = long.Parse(row.Cells[2].Text);
                            flag = false;
                        }
                    }
                    if (!flag)
                    {
                        dep.SNO = RefNo;
                        dep.Left = txtLeft.Text.Trim();
                        dep.Right = txtRight.Text.Trim();
                        dep.Wall = txtWall.Text.Trim();
                        dep.UpdateOverHang(dep);
                        Alert(this.Page, "Existing overhang successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the overhang");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Paging calls GetOverHangs again and rebinds, because the grid keeps no data source
        /// across postbacks.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetOverHangs();
            gvDept.DataBind();
        }
        /// <summary>
        /// Typed access to the master page, so that Page_Load can set its lbl_User text.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        /// <summary>
        /// Alert shows the message and then reloads SetupOverHang.aspx, which clears the form and
        /// the selection. Alert1 only shows the message and leaves the current form as it is.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string alertMessage = "alert('" + message + "');window.location='SetupOverHang.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", alertMessage, true);
        }
        public void Alert1(Page page, string message)
        {
            string alertMessage = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", alertMessage, true);
        }
        /// <summary>
        /// Makes the grid act as a single-choice list. It clears every row's radio button, then
        /// re-checks the one that raised the event, found through its NamingContainer row, and
        /// loads that record into the text boxes. If EditOverHang returns null, the boxes keep
        /// their previous text.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long RefNo = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                rbDept.Checked = false;
            }
            RadioButton orb = (RadioButton)sender;
            GridViewRow row1 = (GridViewRow)orb.NamingContainer;
            RadioButton rbDept1 = (RadioButton)row1.FindControl("rbDept");
            rbDept1.Checked = true;
            RefNo = long.Parse(row1.Cells[2].Text);
            BusinessLayer.BusinessEntities.Admin.OverHang odep = dep.EditOverHang(RefNo);
            if (odep != null)
            {
                txtRight.Text = odep.Right;
                txtLeft.Text = odep.Left;
                txtWall.Text = odep.Wall;

            }
        }
        /// <summary>
        /// Finds the selected row the same way btnUpdate_Click does, using the key in the third
        /// cell. It does not check Page.IsValid, so the form's validators do not block a delete.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long RefNo = 0;
            Boolean flag = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                if (rbDept.Checked)
                {
                    RefNo = long.Parse(row.Cells[2].Text);
                    flag = false;
                }
            }
            if (!flag)
            {
                dep.DeleteOverHang(RefNo);
                Alert(this.Page, "Existing overhang successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the overhang");
            }
        }
        /// <summary>
        /// The redirect reloads the page from scratch, dropping any typed input and the grid
        /// selection.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupOverHang.aspx");
        }
    }
}
