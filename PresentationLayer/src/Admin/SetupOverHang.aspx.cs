/*
 * Admin page for keeping overhang records, each with left, right and wall values, listed in a
 * GridView with a radio button on each row. Page_Load sends visitors without an AID session value
 * away and binds the grid once. Paging rebinds the grid from dep.GetOverHangs. Picking a row loads
 * that record into the three text boxes. Update and Delete then scan the grid for the checked row
 * and read its key from the third cell. Success alerts reload the page, which clears the form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
namespace PresentationLayer.Admin
{
    public partial class SetupOverHang : System.Web.UI.Page
    {

        /// <summary>
        /// One business object serves as both the data gateway and the record passed to AddDept and
        /// UpdateOverHang.
        /// </summary>
        BusinessLayer.BusinessEntities.Admin.OverHang dep = new BusinessLayer.BusinessEntities.Admin.OverHang();

        #region Pageload

        protected void Page_Load(object sender, EventArgs e)
        {

           
            if (Session["AID"] == null)
            {
                // Redirect with one argument ends the response, so the grid binding below does not
                // run for such visitors.
                Response.Redirect("~/Default.aspx");

            }
            // Binding only on the first request keeps the rows, with their radio buttons and key
            // cells, in view state for the postback handlers.
            if (!(Page.IsPostBack))
            {
                gvDept.DataSource = dep.GetOverHangs();
                gvDept.DataBind();
            }

        }

        #endregion

        #region Submit Button Click Event


        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // A true result from the check on the trimmed Right text stops the insert and
                    // shows an alert that does not reload the page.
                    if (dep.ValidateOverHang(txtRight.Text.Trim()))
                    {
                        Alert1(Page, "Left is alredy exists, please enter new one");
                    }
                    else
                    {
                        dep.Left = txtLeft.Text.Trim();
                        dep.Right = txtRight.Text.Trim();
                        dep.Wall = txtWall.Text.Trim();
                        dep.AuditBy = 0;
                        dep.AddDept(dep);
                        Alert(Page, "Overhang successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }
        #endregion

        #region Update Button Click Event
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long deptno = 0;
                    bool flag = true;
                    // The loop has no break, so if several buttons were checked the last checked
                    // row's key is used; flag stays true when none is checked.
                    foreach (GridViewRow gvr in gvDept.Rows)
                    {
                        RadioButton rbdept = (RadioButton)gvr.FindControl("rbDept");
                        if (rbdept.Checked == true)
                        {
                            // The third cell holds the key; long.Parse throws on non-numeric text,
                            // and the catch writes the encoded message.
                            deptno = long.Parse(gvr.Cells[2].Text);
                            flag = false;
                        }
                    }
                    if (flag == false)
                    {
                        dep.SNO = deptno;
                        dep.Left = txtLeft.Text.Trim();
                        dep.Right = txtRight.Text.Trim();
                        dep.Wall = txtWall.Text.Trim();
                        dep.UpdateOverHang(dep);
                        Alert(Page, "Existing overhang successfully updated");
                    }
                    else
                    {
                        Alert1(Page, "Please select the overhang");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }

        #endregion

        #region GridView  has some Events

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // A rebind is needed because the grid is bound only on first load.
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetOverHangs();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long deptno = 0;
            // Every row's button is cleared before the clicked one is set, so exactly one row
            // stays selected.
            foreach (GridViewRow gvr in gvDept.Rows)
            {
                RadioButton rbdept = (RadioButton)gvr.FindControl("rbDept");
                rbdept.Checked = false;
            }
            RadioButton rb = (RadioButton)sender;
            // The radio button's NamingContainer is its GridViewRow, which gives the row holding
            // the key.
            GridViewRow gvrow = (GridViewRow)rb.NamingContainer;
            RadioButton rbdept1 = (RadioButton)gvrow.FindControl("rbDept");
            rbdept1.Checked = true;
            deptno = long.Parse(gvrow.Cells[2].Text);
            BusinessLayer.BusinessEntities.Admin.OverHang objDOverH = dep.EditOverHang(deptno);
            if (objDOverH != null)
            {
                txtRight.Text = objDOverH.Right;
                txtLeft.Text = objDOverH.Left;
                txtWall.Text = objDOverH.Wall;
            }

        }
        #endregion

        #region Delete Button Click Event

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long deptno = 0;
            bool flag = true;
            // This is the same scan as in btnUpdate_Click; with no row checked, only an alert is
            // shown.
            foreach (GridViewRow gvr in gvDept.Rows)
            {
                RadioButton rbdept = (RadioButton)gvr.FindControl("rbDept");
                if (rbdept.Checked == true)
                {
                    deptno = long.Parse(gvr.Cells[2].Text);
                    flag = false;
                }
            }
            if (flag == false)
            {
                dep.DeleteOverHang(deptno);
                Alert(Page, "Existing overhang successfully deleted");
            }
            else
            {
                Alert1(Page, "Please select the overhang");
            }
        }
        #endregion

        #region Cancel Button Click Event

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the same page starts a fresh request, which clears the inputs and the
            // selection.
            Response.Redirect("SetupOverHang.aspx");
        }

        #endregion

        #region display alerts on Submit or Error

        public void Alert(System.Web.UI.Page page, string message)
        {
            // After the alert is closed, assigning window.location reloads the page so the grid
            // shows the change.
            string script = "alert('" + message + "');" + "window.location='SetupOverHang.aspx';";
            // Both alert methods register under the same type and key, ALPS, so any later
            // registration in the same request is ignored.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Unlike Alert, this does not navigate, so the entered values stay on the page.
            string script = "alert('" + message + "');" + "";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }


        public Default1_admin Master
        {
            get
            {
                // The cast throws if the page uses a master of another type.
                return (Default1_admin)base.Master;
            }
        }
        #endregion

    }
}
