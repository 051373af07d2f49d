/*
 * Lets a logged-in employee change their own password. Page_Load requires a designation in session
 * and looks up the "Change Password" screen rights for the role code in Session["RCODE"]. It
 * redirects away when all four rights are "N", shows the submit button only with the add right,
 * and records an activity time on every request. btnReg_Click checks the entered current and new
 * passwords against the stored encrypted value before saving the new one.
 */
using System;
using System.Web.UI;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee {
    public partial class ChangePassword : System.Web.UI.Page {
        
        
        protected void Page_Load(object sender, EventArgs e) {
            if (Session["Designation"] == null) {
                Response.Redirect("~/Default.aspx");
            }
            ARights objRights = new ARights();
            string code = string.Empty;
            string mcode = string.Empty;
            // Session["RCODE"] must be set here; calling ToString on a missing entry throws.
            code = Session["RCODE"].ToString();
            ARights objA = objRights.GetScreen_EMP_Trans(code);
            if (objA != null) {
                mcode = objA.MCode;
            }

            // When no screen mapping is found, mcode stays empty and the lookup runs with it.
            ARights objRights1 = objRights.GetScreen(code, mcode,"Change Password");
            if (objRights1 != null)
            {
                if (objRights1.Add == "N" && objRights1.Update == "N" && objRights1.Delete == "N" && objRights1.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (objRights1.Add == "Y")
                {
                    btnReg.Visible = true;
                }
                else
                {
                    btnReg.Visible = false;
                }
            }

            // Runs on every request, postbacks included, so each visit and each submit updates the
            // employee's time.
            UserDetails objUser = new UserDetails();
            objUser.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            objUser.UpdateTime(objUser);

            if (!IsPostBack) {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                
            }
        }

        protected void btnReg_Click(object sender, EventArgs e) {

            if (Page.IsValid) {
                // Requires Session["EID"] to hold a boxed long.
                long empid = (long)Session["EID"];
                string pass;

                UserDetails objUser = new UserDetails();
                UserDetails objUser1 = objUser.GetEmpDetails(empid);
                if (objUser1 != null) {
                    pass = objUser1.Pwd;
                    // The stored password is compared in encrypted form, so the typed text is
                    // encrypted with the same helper rather than decrypting the stored value.
                    if (!pass.Equals(Utility.GetEncryptedData(txtCurrent.Text))) {
                        Alert1(this.Page, "You entered wrong current password, please enter correct current password");
                        return;
                    }
                    if (pass.Equals(Utility.GetEncryptedData(txtPass.Text))) {
                        Alert1(this.Page, "Current password and new password should not be same");
                        return;
                    }
                    objUser.Emp_Details_ID = empid;
                    // Saves the encrypted text of the confirm box, then Alert shows success and
                    // redirects to Dashboard.aspx.
                    objUser.Pwd = Utility.GetEncryptedData(txtConfirm.Text);
                    objUser.UpdatePassword(objUser);
                    Alert(this.Page, "Password successfully changed");

                }
            }
        }

        /// <summary>
        /// Alert and Alert1 share the key "MyApplication", so only one of them produces a script
        /// per request.
        /// </summary>
        public void Alert(Page page, string message) {

            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);

        }
        public void Alert1(Page page, string message) {

            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);

        }
        public Default1_custom Master {
            get { return ((Default1_custom)base.Master); }
        }
    }
}
