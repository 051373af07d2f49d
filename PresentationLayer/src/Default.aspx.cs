/*
 * Runs the login page. The first GET forces HTTPS and wipes the session, and the login button
 * sorts the email into one of three account kinds. Transporter and employee accounts go through
 * the same sequence of business-layer calls: a 15-minute block check, a password check against the
 * encrypted password, a logged-in flag check, then session keys, an AuthToken GUID held in both
 * session and cookie, and a redirect. Wrong passwords advance a stored attempt counter that blocks
 * the account on the third failure within 24 hours. The fixed administrator email is instead
 * checked against counters in application state that every request shares.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Security.AccessControl;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace PresentationLayer
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request for the page. Without this guard, Session.Abandon on
            // the login postback would discard the keys that the login button sets.
            if (!IsPostBack)
            {

                //*-------------------------Force HTTPS
                string strURL;
                strURL = Request.Url.AbsoluteUri;
                if (strURL.ToLower().Contains("https") == false)
                {
                    strURL = strURL.Replace("http", "https");
                    Response.Redirect(strURL);
                }

                //Clearing the Session while accessing the login page
                Session.RemoveAll();
                // Abandon ends the session once this request completes. The three identity keys
                // are then nulled so nothing later in this request still sees a former
                // transporter, employee or admin id.
                Session.Abandon();
                Session["TID"] = null;
                Session["EID"] = null;
                Session["AID"] = null;
            }
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of value with SHA-256 and returns the 32-byte digest as 64
        /// lowercase hex characters. A null value throws from GetBytes.
        /// </summary>
        public static string sha256_hash(string value)
        {
            System.Text.StringBuilder Sb = new System.Text.StringBuilder();
            using (SHA256 hash = SHA256.Create())
            {
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                byte[] result = hash.ComputeHash(enc.GetBytes(value));

                foreach (byte b in result)
                    Sb.Append(b.ToString("x2"));
            }
            return Sb.ToString();
        }

        /// <summary>
        /// The parameterless HMACSHA256 constructor picks a random key, so the fixed input yields a
        /// different 64-character uppercase hex string on each call.
        /// </summary>
        public string sha256()
        {
            string pwd = string.Empty;
            using (var hmac = new HMACSHA256())
            {
                var hash = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes("N$M*S"));
                foreach (var x in hash)
                {
                    pwd += x.ToString("X2");
                }
            }
            return pwd;
        }

        /// <summary>
        /// Handles the login button, and the order of the branches matters. An email that the
        /// transporter lookup accepts never reaches the admin or employee checks, and the admin
        /// email is tested before the employee lookup.
        /// </summary>
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            //Transportar Login
            Registration trans = new Registration();

            //Employee Login
            UserDetails employee = new UserDetails();

            Track_Emp Track = new Track_Emp();
            Track_Trans Track1 = new Track_Trans();

            // Client address for the tracking record. It is the forwarded-for header when present,
            // otherwise the connection's remote address.
            string IPAddress = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (string.IsNullOrEmpty(IPAddress))
            {
                IPAddress = Request.ServerVariables["REMOTE_ADDR"];
            }

            // Continues only when the page's required-field and regular-expression validators all
            // pass. Otherwise the click does nothing.
            if (Page.IsValid == true)
            {


                /* Transporter begin*/

                if (trans.IsAuthenticated(txtEmail.Text))
                {

                    // waitTime stays true unless the last recorded failed attempt is under 15
                    // minutes old. If there is no attempt record, it also stays true.
                    bool waitTime = true;
                    Registration Trans_Details = trans.GetLoginUserDetails(txtEmail.Text);
                    long Transporter_ID = Trans_Details.Transporter_ID;
                    trans.Transporter_ID = Transporter_ID;
                    Registration T_C = trans.GetLogAtt(Transporter_ID);
                    if (T_C != null)
                    {
                        DateTime time = DateTime.Now;
                        DateTime result1 = T_C.Log_Time;
                        TimeSpan diff = time - result1;
                        // For example, a Log_Time of 10:00 with the clock at 10:14 gives 14
                        // minutes, so waitTime becomes false. At 10:16 it stays true.
                        if (diff.TotalMinutes < 15)
                        {
                            waitTime = false;
                        }
                    }

                    //-------------------------- validating blocked users
                    if(trans.ValidateCredentials_Block(txtEmail.Text, BusinessLayer.Common.Utility.GetEncryptedData("Blocked")) && waitTime == false)
                    {
                        // A blocked status stops login only within the 15 minutes after the last
                        // failure. Once that time has passed, the password is checked as normal.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Your account has been blocked, Wait 15 Minutes')", true);
                        return;
                    }

                    // Transporter valid credentials
                    if (trans.ValidateCredentials(txtEmail.Text, BusinessLayer.Common.Utility.GetEncryptedData(txtPwd.Text)))
                    {
                        // Details are fetched again after the password matches. The session and
                        // tracking values below come from this copy.
                        Trans_Details = trans.GetLoginUserDetails(txtEmail.Text);
                        long Transporter_ID1 = Trans_Details.Transporter_ID;
                        trans.Transporter_ID = Transporter_ID1;
                        Registration Log_User = trans.GetTime(Transporter_ID1);
                        if (Log_User != null)
                        {
                            DateTime time1 = DateTime.Now;
                            DateTime result2 = Log_User.C_Time;
                            TimeSpan diff1 = time1 - result2;
                            // If the stored C_Time is more than 1 minute old, UpdateFlagF runs
                            // before the flag is read. The employee path uses 5 minutes at this
                            // step.
                            if (diff1.TotalMinutes > 1)
                            {
                                trans.UpdateFlagF(trans);
                            }
                        }

                        //getting flag in database
                        string flag = "";
                        // A missing flag record leaves flag empty, which this code treats as not
                        // logged in.
                        Registration Car = trans.GetFlag(Transporter_ID1);
                        if (Car != null)
                        {
                            flag = Car.Flag;
                        }


                        // Only the exact string "true" refuses the login. Any other value,
                        // including an empty one, lets it through.
                        if (flag != "true")
                        {

                            //update flag
                            trans.UpdateFlagT(trans);
                            // These updates use trans, whose Transporter_ID was set just above.
                            // They run before the session is filled and before the redirect.
                            trans.UpdateTime1(trans);

                            // Tracking failures are swallowed so that a failed tracking insert
                            // never prevents the login.
                            try
                            {
                                Track1.EID = Trans_Details.Transporter_ID;
                                Track1.Name = Trans_Details.Contact_Person;
                                Track1.Email = Trans_Details.Email_ID;
                                Track1.IP_Address = IPAddress;
                                Track1.AddEMP(Track1);

                            }
                            catch
                            {
                            }

                            Session["TID"] = Trans_Details.Transporter_ID;
                            Session["TType"] = Trans_Details.Transporter_Type;
                            Session["Contact"] = Trans_Details.Contact_Person;
                            Session["TIN"] = Trans_Details.Trans_Comp_Reg_No;
                            // A fresh GUID per login is stored both in the session and in an
                            // AuthToken cookie, giving later pages two copies to compare.
                            System.Guid A = System.Guid.NewGuid();
                            string Token = A.ToString();
                            Session["AuthToken"] = Token;

                            // Issue the cookie with the AuthToken in it.
                            Response.Cookies.Add(new HttpCookie("AuthToken", Token));
                            // Redirect ends the request, so nothing after this line runs on a
                            // successful login.
                            Response.Redirect("Permit/Dashboard.aspx");


                        }
                        else
                        {
                            // Flag is true, which indicates account has been logged in already
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('You are already logged in (or) if you closed the browser without logout, wait 5 minutes then login again')", true);
                        }

                    }
                    else
                    {
                        // Handles a wrong password, where the stored attempt count decides the
                        // next value. No record, or a last attempt over 24 hours old, restarts the
                        // count at 1. Otherwise the count rises by one, and a third failure blocks
                        // the account.
                        int Log_Att = 0;
                        bool check = true;
                        trans.Transporter_ID = Transporter_ID;
                        Registration T_C1 = trans.GetLogAtt(Transporter_ID);
                        if (T_C1 != null)
                        {
                            DateTime time = DateTime.Now;
                            DateTime result1 = T_C1.Log_Time;
                            TimeSpan diff = time - result1;
                            // For example, a last attempt 25 hours ago counts as over 24, so check
                            // becomes false and the count restarts at 1 instead of rising.
                            if (diff.TotalHours > 24)
                            {
                                check = false;
                            }
                        }

                        if (T_C1 == null)
                        {
                            trans.Log_Att = 1;
                            trans.UpdateLogAttemp(trans);
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, two attempts left')", true);
                        }
                        else
                        {
                            Log_Att = T_C1.Log_Att;
                            if (check == false)
                            {
                                trans.Log_Att = 1;
                                trans.UpdateLogAttemp(trans);
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, two attempts left')", true);
                            }
                            else
                            {
                                Log_Att = Log_Att + 1;
                                // For example, a stored count of 1 within 24 hours becomes 2, with
                                // one attempt left. A stored 2 becomes 3 and blocks the account. A
                                // stored 3 becomes 4 and lands in the block branch again, which
                                // saves 3 and the blocked status once more.
                                if (Log_Att == 1)
                                {
                                    trans.Log_Att = 1;
                                    trans.UpdateLogAttemp(trans);
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, two attempts left')", true);
                                }
                                else if (Log_Att == 2)
                                {
                                    trans.Log_Att = 2;
                                    trans.UpdateLogAttemp(trans);
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, one attempts left')", true);
                                }
                                else
                                {
                                    trans.Log_Att = 3;
                                    trans.Log_Status = BusinessLayer.Common.Utility.GetEncryptedData("Blocked");
                                    trans.UpdateLogAttempt_Block(trans);
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Your account has been blocked, Wait 15 Minutes')", true);
                                }
                            }
                        }
                    }

                }

                /* Transporter End */



                /* employee begin*/
                else if (txtEmail.Text.Trim() == "admin@ministry.example")
                {
                    // The admin lockout uses application state shared by every session, not a
                    // database record. Three or more failures with the latest under 15 minutes ago
                    // refuse the attempt before the password is checked.
                    if (((Application["AdminLogAtt"] as int?) ?? 0) >= 3 && Application["AdminLogTime"] != null && (DateTime.Now - (DateTime)Application["AdminLogTime"]).TotalMinutes < 15)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Your account has been blocked, Wait 15 Minutes')", true);
                        return;
                    }
                    if (employee.ValidateCredentials(txtEmail.Text, BusinessLayer.Common.Utility.GetEncryptedData(txtPwd.Text)))
                    {
                        // A correct password resets the shared failure count to zero.
                        Application["AdminLogAtt"] = 0;
                        try
                        {
                            // The admin has no database id, so tracking records it with EID 0.
                            Track.EID = 0;
                            Track.Name = "Admin";
                            Track.Email = "admin@ministry.example";
                            Track.IP_Address = IPAddress;
                            Track.AddEMP(Track);
                        }
                        catch
                        {
                        }
                        // Admin pages get the email itself under AID, unlike the numeric ids
                        // stored for the other account kinds.
                        Session["AID"] = txtEmail.Text;
                        System.Guid A = System.Guid.NewGuid();
                        string Token = A.ToString();
                        Session["AuthToken"] = Token;

                        // Issue the cookie with the AuthToken in it.
                        Response.Cookies.Add(new HttpCookie("AuthToken", Token));
                        Response.Redirect("Admin/Dashboard.aspx");
                    }
                    else
                    {
                        // The lock makes the read, reset and increment below one step across
                        // concurrent requests.
                        Application.Lock();
                        int adminAtt = (Application["AdminLogAtt"] as int?) ?? 0;
                        // The count restarts when no failure time exists or the last failure is 15
                        // or more minutes old. For example, failures at 10:00, 10:02 and 10:05
                        // give a count of 3 and block attempts until 10:20, while a failure at
                        // 10:21 starts again at 1.
                        if (Application["AdminLogTime"] == null || (DateTime.Now - (DateTime)Application["AdminLogTime"]).TotalMinutes >= 15)
                        {
                            adminAtt = 0;
                        }
                        Application["AdminLogAtt"] = adminAtt + 1;
                        // The time is stamped on every failure, so the 15-minute window runs from
                        // the most recent one.
                        Application["AdminLogTime"] = DateTime.Now;
                        Application.UnLock();
                        // The alert script also moves focus back to the password box, found by its
                        // rendered client id.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('" + "Please enter correct password" + "');document.getElementById('" + txtPwd.ClientID + "').focus();", true);
                    }
                }
                else if (employee.IsAuthenticated_Plain(txtEmail.Text))
                {
                    // An email that passes IsAuthenticated_Plain but fails IsAuthenticated gets
                    // the de-activated message at the end of this branch.
                    if (employee.IsAuthenticated(txtEmail.Text))
                    {

                        // Same 15-minute block test as for transporters, keyed on the employee id
                        // cast to int.
                        bool waitTime = true;
                        UserDetails Emp_Details = employee.GetLoginUserDetails(txtEmail.Text);
                        int Emp_Details_ID = (int)Emp_Details.Emp_Details_ID;
                        employee.Emp_Details_ID = Emp_Details_ID;
                        UserDetails Emp_Log = employee.GetLogAtt(Emp_Details_ID);
                        if (Emp_Log != null)
                        {
                            DateTime time = DateTime.Now;
                            DateTime result1 = Emp_Log.Log_Time;
                            TimeSpan diff = time - result1;
                            if (diff.TotalMinutes < 15)
                            {
                                waitTime = false;
                            }
                        }

                        //-------------------------- validating blocked users
                        if (employee.ValidateCredentials_Block(txtEmail.Text, BusinessLayer.Common.Utility.GetEncryptedData("Blocked")) && waitTime == false)
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Your account has been blocked, Wait 15 Minutes')", true);
                            return;
                        }

                        //-------------------------- employee valid credentials
                        if (employee.ValidateCredentials(txtEmail.Text, BusinessLayer.Common.Utility.GetEncryptedData(txtPwd.Text)))
                        {
                            // As for transporters, details are fetched again after the password
                            // matches and feed the tracking and session values.
                            Emp_Details = employee.GetLoginUserDetails(txtEmail.Text);
                            int Emp_Details_ID1 = (int)Emp_Details.Emp_Details_ID;
                            employee.Emp_Details_ID = Emp_Details_ID1;
                            UserDetails Log_User = employee.GetTime(Emp_Details_ID1);

                            if (Log_User != null)
                            {
                                DateTime time1 = DateTime.Now;
                                DateTime result2 = Log_User.C_Time;
                                TimeSpan diff1 = time1 - result2;
                                // Employees get 5 minutes before UpdateFlagF runs, the same wait
                                // that the already-logged-in alert mentions.
                                if (diff1.TotalMinutes > 5)
                                {
                                    employee.UpdateFlagF(employee);
                                }
                            }

                            //getting flag in database
                            string flag = "";
                            UserDetails Car = employee.GetFlag(Emp_Details_ID1);
                            if (Car != null)
                            {
                                flag = Car.Flag;
                            }

                            // Same exact "true" test as for transporters: any other flag value
                            // lets the login through.
                            if (flag != "true")
                            {

                                //update flag
                                employee.UpdateFlagT(employee);
                                employee.UpdateTime1(employee);

                                try
                                {
                                    Track.EID = Emp_Details.Emp_Details_ID;
                                    Track.Name = Emp_Details.Full_Name;
                                    Track.Email = Emp_Details.Email_ID;
                                    Track.IP_Address = IPAddress;
                                    Track.AddEMP(Track);
                                }
                                catch
                                {
                                }
                                Session["EID"] = Emp_Details.Emp_Details_ID;
                                Session["EFullName"] = Emp_Details.Full_Name;
                                Session["Designation"] = Emp_Details.Designation;
                                Session["Status"] = Emp_Details.Status_Code;

                                // RCODE is never null, because a missing or empty designation
                                // becomes an empty string.
                                if (string.IsNullOrEmpty(Emp_Details.Designation))
                                {
                                    Session["RCODE"] = string.Empty;

                                }
                                else
                                {
                                    Session["RCODE"] = Emp_Details.Designation;
                                }


                                  // A new token for this login, held in the session and in the
                                  // cookie as for the other account kinds.
                                  string Token = Guid.NewGuid().ToString();
                                    Session["AuthToken"] = Token;

                                    // Issue the cookie with the AuthToken in it.
                                    Response.Cookies.Add(new HttpCookie("AuthToken", Token));

                                // Only the exact designations "Weighbridge" and "Police" go to the
                                // permit search page, with their work station and the OPR marker.
                                // Every other employee, including one with no designation, goes to
                                // the employee dashboard.
                                if (Emp_Details.Designation == "Weighbridge" || Emp_Details.Designation == "Police")
                                {
                                    Session["wstation"] = Emp_Details.WorkStation;
                                    Session["OPR"] = "weipol";
                                    Response.Redirect("Pcheck/SearchPermit.aspx");
                                }
                                else
                                {

                                    Response.Redirect("Admin/Employee/Dashboard.aspx");
                                }

                            }
                            else
                            {
                                // Flag is true, which indicates account has been logged in already
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('You are already logged in (or) if you closed the browser without logout, wait 5 minutes then login again')", true);
                            }

                        }
                        else
                        {
                            // Handles a wrong password with the same attempt counting as for
                            // transporters, using the employee id read before the password check.
                            int Log_Att = 0;
                            bool check = true;
                            employee.Emp_Details_ID = Emp_Details_ID;
                            UserDetails Emp_Log1 = employee.GetLogAtt(Emp_Details_ID);
                            if (Emp_Log1 != null)
                            {
                                DateTime time = DateTime.Now;
                                DateTime result1 = Emp_Log1.Log_Time;
                                TimeSpan diff = time - result1;
                                if (diff.TotalHours > 24)
                                {
                                    check = false;
                                }
                            }

                            // With no attempt record, the first failure is saved as count 1.
                            if (Emp_Log1 == null)
                            {
                                employee.Log_Att = 1;
                                employee.UpdateLogAttemp(employee);
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, two attempts left')", true);
                            }
                            else
                            {
                                Log_Att = Emp_Log1.Log_Att;
                                if (check == false)
                                {
                                    employee.Log_Att = 1;
                                    employee.UpdateLogAttemp(employee);
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, two attempts left')", true);
                                }
                                else
                                {
                                    // For example, a stored 1 becomes 2 and a stored 2 becomes 3.
                                    // Any result above 2 falls to the block branch.
                                    Log_Att = Log_Att + 1;
                                    if (Log_Att == 1)
                                    {
                                        employee.Log_Att = 1;
                                        employee.UpdateLogAttemp(employee);
                                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, two attempts left')", true);
                                    }
                                    else if (Log_Att == 2)
                                    {
                                        employee.Log_Att = 2;
                                        employee.UpdateLogAttemp(employee);
                                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Incorrect username/password, one attempts left')", true);
                                    }
                                    else
                                    {
                                        // A third failure within 24 hours saves count 3 with the
                                        // encrypted "Blocked" status. The block check at the top
                                        // of this branch then enforces it for 15 minutes.
                                        employee.Log_Att = 3;
                                        employee.Log_Status = BusinessLayer.Common.Utility.GetEncryptedData("Blocked");
                                        employee.UpdateLogAttempt_Block(employee);
                                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Your account has been blocked, Wait 15 Minutes')", true);
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // Reached when IsAuthenticated rejects an email that IsAuthenticated_Plain
                        // accepted.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('Your Account has been De-activated, Please Contact the System\\'s Administrator')", true);
                    }
                }
                else
                {
                    // No account kind matched the email. The alert returns focus to the email box.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertmessage", "javascript:alert('" + "Please register before login" + "');document.getElementById('" + txtEmail.ClientID + "').focus();", true);
                }

                /* employee end */
            }
        }

        /// <summary>
        /// Shows message in a browser alert once the page loads. The script is registered under the
        /// key "MyApplication" for the page's type, so a second call in the same request is
        /// ignored.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            // Note the fun with the quotes and plusses
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Typed access to the master page. The cast throws if the page runs under a different
        /// master class.
        /// </summary>
        public new Default1_Plain Master
        {
            get { return (Default1_Plain)base.Master; }
        }
    }
}
