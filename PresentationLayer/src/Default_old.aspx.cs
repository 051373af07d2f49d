/*
 * Signs a user in from an email and password, trying transporter accounts first and then employee
 * accounts, and redirects to the matching area. The two links only redirect to registration and
 * password recovery. For either account type the steps run in a fixed order: confirm the email
 * exists, compare the encrypted password, load the user record, clear a logged-in flag whose
 * stored time is more than 15 minutes old, then read the flag. A flag of "true" blocks the login
 * with an alert; otherwise the flag and time are written, session values are set and the browser
 * is redirected. Failures show a startup script alert instead of a redirect.
 */
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer
{
    public partial class Default_old : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void lnkBtnRegister_Click(object sender, EventArgs e)
        {
            // The relative path resolves against this page's folder, and the redirect ends
            // processing of the current request.
            Response.Redirect("Permit/Registration.aspx");
        }

        protected void lnkBtnForget_Click(object sender, EventArgs e)
        {
            Response.Redirect("Permit/ForgotPassword.aspx");
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            #region Variables
            // Both objects serve twice: as gateways for the lookup calls and as the record passed
            // back to the update calls, so their ID must be set before any update runs.
            Registration _objTransporterDetails = new Registration();
            UserDetails _objEmployeeDetails = new UserDetails();
            #endregion Variables

            // Nothing runs unless every validator on the page passed; a failed postback just
            // re-renders the form.
            if (Page.IsValid)
            {
                /*Step:1 Check Whether the User is authenticated*/
                if (_objTransporterDetails.IsAuthenticated(txtEmail.Text))
                {
                    /*Step:2 Check Whether the Credentials are Valid*/
                    if (_objTransporterDetails.ValidateCredentials(txtEmail.Text, Utility.GetEncryptedData(txtPwd.Text)))
                    {
                        /*Step:3 get Logged in User Information*/
                        Registration _objTransporter = _objTransporterDetails.GetLoginUserDetails(txtEmail.Text);
                        long id = _objTransporter.Transporter_ID;
                        // Copying the ID onto the gateway object is what points UpdateFlagF,
                        // UpdateFlagT and UpdateTime, which receive that object, at this
                        // transporter.
                        _objTransporterDetails.Transporter_ID = id;

                        Registration _objTransporterTime = _objTransporterDetails.GetTime(id);
                        // With no stored time the stale-flag reset is skipped, so any existing
                        // flag is read unchanged below.
                        if (_objTransporterTime != null)
                        {

                            DateTime _currentTime = DateTime.Now;
                            DateTime _dbTime = _objTransporterTime.C_Time;
                            TimeSpan _minMin;
                            _minMin = _currentTime - _dbTime;
                            // Example: stored 10:00 and now 10:20 gives 20 minutes, which is over
                            // 15, so the flag is reset to false and the read below sees it
                            // cleared; at 10:10 the flag stays as stored.
                            if (_minMin.TotalMinutes > 15)
                            {
                                _objTransporterDetails.UpdateFlagF(_objTransporterDetails);//update flag to false
                            }
                        }
                        //check whether already logged in
                        string _Flag = "";

                        // The flag must be read after the reset above, otherwise an abandoned
                        // session would still block this attempt.
                        Registration _objTransporterFlag = _objTransporterDetails.GetFlag(id);
                        if (_objTransporterFlag != null)
                        {
                            _Flag = _objTransporterFlag.Flag;
                        }
                        // An empty string, kept when no flag record exists, counts as not logged
                        // in, so a first login passes; only the exact string "true" blocks.
                        if (_Flag != "true")
                        {
                            _objTransporterDetails.UpdateFlagT(_objTransporterDetails);//update flag to true
                            // The time written here is the one compared against 15 minutes on the
                            // next login attempt.
                            _objTransporterDetails.UpdateTime(_objTransporterDetails);//update current time
                            Session["TID"] = _objTransporter.Transporter_ID;
                            Session["TType"] = _objTransporter.Transporter_Type;
                            Session["Contact"] = _objTransporter.Contact_Person;

                            DateTime _C_Date = DateTime.Now;
                            DateTime _E_Date = _objTransporter.Expiry_Date;
                            TimeSpan _Days;
                            _Days = _C_Date - _E_Date;
                            // A strictly positive span means the expiry moment has passed. Expiry
                            // yesterday gives about 1 day and goes to ChangePassword; expiry later
                            // today gives a negative span and goes to Dashboard.
                            if (_Days.TotalDays > 0)
                            {
                                Response.Redirect("Permit/ChangePassword.aspx");
                            }
                            else
                            {
                                Response.Redirect("Permit/Dashboard.aspx");
                            }
                        }
                        else
                        {

                            // Reached while a flag of "true" stands, either from a recent login or
                            // from an older one with no stored time that could reset it.
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('You are already logged in (or) if you closed the browser without logout, weight 15 minutes then login again')", true);
                        }

                    }
                    else
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Please enter correct password')", true);
                }
                else if (_objEmployeeDetails.IsAuthenticated(txtEmail.Text))
                {
                    /*Step:2 Check Whether the Credentials are Valid*/
                    if (_objEmployeeDetails.ValidateCredentials(txtEmail.Text, Utility.GetEncryptedData(txtPwd.Text)))
                    {
                        /*Step:3 get Logged in User Information*/
                        UserDetails _objEmployee = _objEmployeeDetails.GetLoginUserDetails(txtEmail.Text);
                        // Follows the same sequence as the transporter branch, keyed by the
                        // employee ID cast to int and stored on the gateway object for the update
                        // calls.
                        int id = (int)_objEmployee.Emp_Details_ID;
                        _objEmployeeDetails.Emp_Details_ID = id;

                        UserDetails _objLogTime = _objEmployeeDetails.GetTime(id);
                        if (_objLogTime != null)
                        {

                            DateTime _currentTime = DateTime.Now;
                            DateTime _dbTime = _objLogTime.C_Time;
                            TimeSpan _minMin;
                            _minMin = _currentTime - _dbTime;
                            if (_minMin.TotalMinutes > 15)
                            {
                                _objEmployeeDetails.UpdateFlagF(_objEmployeeDetails);//update flag to false
                            }
                        }
                        //check whether already logged in
                        string _Flag = "";
                        UserDetails _objEmplFlag = _objEmployeeDetails.GetFlag(id);
                        if (_objEmplFlag != null)
                        {
                            _Flag = _objEmplFlag.Flag;
                        }
                        if (_Flag != "true")
                        {
                            _objEmployeeDetails.UpdateFlagT(_objEmployeeDetails);//update flag to true
                            _objEmployeeDetails.UpdateTime(_objEmployeeDetails);//update current time
                            // The session keys differ from the transporter branch (EID against
                            // TID), so the two kinds of login leave distinct session values.
                            Session["EID"] = _objEmployee.Emp_Details_ID;
                            Session["EFullName"] = _objEmployee.Full_Name;
                            Session["Designation"] = _objEmployee.Designation;
                            Session["Status"] = _objEmployee.Status_Code;
                            // Only these two exact designations also store the workstation and
                            // land on the permit search page; every other designation goes to the
                            // employee dashboard.
                            if (_objEmployee.Designation == "Weighbridge" || _objEmployee.Designation == "Police")
                            {
                                Session["wstation"] = _objEmployee.WorkStation;
                                Response.Redirect("Admin/Employee/SearchPermit.aspx");
                            }
                            else
                            {
                                Response.Redirect("Admin/Employee/Dashboard.aspx");
                            }
                        }
                        else
                        {

                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('You are already logged in (or) if you closed the browser without logout, weight 15 minutes then login again')", true);
                        }

                    }
                    else
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Please enter correct password')", true);

                }
                 else if (txtEmail.Text.Trim() == "admin@portal.example")
                {
                    if (txtPwd.Text == "<ADMIN_PASSWORD>")
                    {
                        Session["AID"] = txtEmail.Text;
                        Response.Redirect("Admin/Categories.aspx");
                    }
                    else
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Please enter correct password')", true);
                }
                else
                {
                    // Reached when the email matches neither a transporter nor an employee and no
                    // other branch applies.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Please register before login')", true);
                }

            }
        }
    }
}
