/*
 * Runs an admin page for weight ranges, each holding a mass text, a from weight, a to weight and a
 * Doc1_Required choice, listed in a grid for adding, editing and deleting. Page_Load applies
 * role-based button visibility from the "Cargo by Weight" rights, and on the first request binds
 * the grid from the shared MassWeight instance. Selecting a row loads its record through
 * EMassWeight into the form. The update and delete handlers find that row again by its checked
 * radio button and read the key from the second cell. ValidateWeight is consulted with the from/to
 * pair before an add, and before an update whose pair has changed.
 */
using BusinessLayer.BusinessEntities.Admin;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupWeight : System.Web.UI.Page
    {
        /// <summary>
        /// One MassWeight object is the gateway for the data calls and also the record filled from
        /// the form for AddWeight and UpdateCategory. It is rebuilt with each request.
        /// </summary>
        private MassWeight dep = new MassWeight();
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
            // The first call yields the parent menu code for the role. The second finds this
            // screen's rights under that code, and gets an empty code if the first call returned
            // null.
            ARights objP = obj.GetScreen_EMP_Admin(DeptCode);
            if (objP != null)
            {
                Pcode = objP.MCode;
            }
            ARights objP1 = obj.GetScreen(DeptCode, Pcode, "Cargo by Weight");
            if (objP1 != null)
            {
                // A rights row whose four flags are all N sends the user to the dashboard.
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
            else
            {
                // On this page, finding no rights row at all also sends the user to the dashboard,
                // so the buttons below are never shown without an explicit rights row.
                Response.Redirect("Dashboard.aspx");
            }
            // The grid is bound only on the first request. Postbacks rely on view state for the
            // rows and radio buttons the handlers read.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                gvDept.DataSource = dep.GetMassWeight();
                gvDept.DataBind();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // decimal.Parse throws FormatException on text that does not parse, and the
                    // catch writes that message to the response. The check runs before any value
                    // is copied onto dep.
                    if (dep.ValidateWeight(decimal.Parse(txtWFrom.Text), decimal.Parse(txtWTo.Text)))
                    {
                        Alert1(this.Page, "Width alredy exists, please enter new one");
                        return;
                    }
                    dep.MWeight = txtMass.Text.Trim();
                    dep.Weight_From = decimal.Parse(txtWFrom.Text);
                    dep.Weight_To = decimal.Parse(txtWTo.Text);
                    dep.Doc1_Required = rblPR.SelectedValue;
                    dep.AddWeight(dep);
                    Alert(this.Page, "New weight successfully added");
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
                    // The key comes from the second cell (index 1). If several rows were checked,
                    // the last one wins.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                        if (rbDept.Checked)
                        {
                            RefNo = long.Parse(row.Cells[1].Text);
                            flag = false;
                        }
                    }
                    if (!flag)
                    {
                        BusinessLayer.BusinessEntities.Transporter.NewPermit pm = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                        BusinessLayer.BusinessEntities.Admin.MassWeight odep = dep.EMassWeight(RefNo);
                        // The duplicate check is skipped when the record keeps its stored range,
                        // so saving a row without changing it does not flag the row itself. For
                        // example, if record 5 holds 10 to 20, saving 10 to 20 skips
                        // ValidateWeight, while saving 10 to 30 calls it. If EMassWeight finds no
                        // record (null), the check always runs.
                        if ((odep == null || odep.Weight_From != decimal.Parse(txtWFrom.Text) || odep.Weight_To != decimal.Parse(txtWTo.Text)) && dep.ValidateWeight(decimal.Parse(txtWFrom.Text), decimal.Parse(txtWTo.Text)))
                        {
                            Alert1(this.Page, "Weight alredy exists, please enter new one");
                            return;
                        }
                        dep.SNO = RefNo;
                        dep.MWeight = txtMass.Text.Trim();
                        dep.Weight_From = decimal.Parse(txtWFrom.Text);
                        dep.Weight_To = decimal.Parse(txtWTo.Text);
                        dep.Doc1_Required = rblPR.SelectedValue;
                        dep.UpdateCategory(dep);
                        Alert(this.Page, "Category data successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the category");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Paging refetches from GetMassWeight and rebinds, because no data source is kept between
        /// postbacks.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetMassWeight();
            gvDept.DataBind();
        }
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        /// <summary>
        /// Alert reloads SetupWeight.aspx after the message, clearing the form. Alert1 leaves the
        /// form as it is.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string alertMessage = "alert('" + message + "');window.location='SetupWeight.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", alertMessage, true);
        }
        public void Alert1(Page page, string message)
        {
            string alertMessage = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", alertMessage, true);
        }
        /// <summary>
        /// Keeps exactly one radio button checked: it clears all rows, re-checks the sender's row
        /// via its NamingContainer, then loads that row's record into the form.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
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
                RefNo = long.Parse(row1.Cells[1].Text);
                BusinessLayer.BusinessEntities.Admin.MassWeight odep = dep.EMassWeight(RefNo);
                if (odep != null)
                {
                    // Casting to Int64 drops any fractional part, so a stored 12.75 is shown as
                    // 12.
                    long FW = (Int64)odep.Weight_From;
                    long TW = (Int64)odep.Weight_To;
                    txtMass.Text = odep.MWeight;
                    txtWFrom.Text = FW.ToString();
                    txtWTo.Text = TW.ToString();
                    // Setting SelectedValue to a value that is not in rblPR throws
                    // ArgumentOutOfRangeException. The empty catch swallows it, along with any
                    // other exception here, and the form keeps whatever was filled before the
                    // failure.
                    rblPR.SelectedValue = odep.Doc1_Required;

                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reads the key from the second cell like btnUpdate_Click, without checking Page.IsValid.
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
                    RefNo = long.Parse(row.Cells[1].Text);
                    flag = false;
                }
            }
            if (!flag)
            {
                BusinessLayer.BusinessEntities.Admin.CategoryDetails odep = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();
                BusinessLayer.BusinessEntities.Transporter.NewPermit pm = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                BusinessLayer.BusinessEntities.Admin.MassWeight odep1 = dep.EMassWeight(RefNo);
                // DeleteCategory is called only when EMassWeight still finds the record, with the
                // key narrowed to int. If the record is gone, nothing is deleted and no message is
                // shown.
                if (odep1 != null)
                {
                    dep.DeleteCategory((int)RefNo);
                    Alert(this.Page, "Category data successfully deleted");
                }
            }
            else
            {
                Alert1(this.Page, "Please select the category");
            }
        }
        /// <summary>
        /// Reloads the page, dropping typed input and the selection.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupWeight.aspx");
        }
    }
}
