/*
 * Registers a new staff user. The form loads departments and designations into drop-downs. On
 * submit, the handler rejects an existing email or a designation past its allowed count, emails
 * the login details and then stores the user. Weighbridge and Police show the workstation rows and
 * drop the department validator, and only they get a workstation saved. The session guard runs on
 * every request, while the drop-down fill and labels run on the first request only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using System.Net.Mail;

namespace PresentationLayer.Admin.Employee
{
    public class EmployeeRegistration : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected TextBox txtEmpno;
        protected RequiredFieldValidator rfvEmpno;
        protected TextBox txtFullName;
        protected RequiredFieldValidator rfv4;
        protected DropDownList ddlDesignation;
        protected RequiredFieldValidator rfv5;
        protected HtmlTableRow trws;
        protected TextBox txtWorkstation;
        protected RequiredFieldValidator rfvWorkstation;
        protected HtmlTableRow trhws;
        protected DropDownList ddlDepartment;
        protected RequiredFieldValidator rfvDepartment;
        protected TextBox txtEmailID;
        protected RequiredFieldValidator rfv11;
        protected RegularExpressionValidator rev1;
        protected TextBox txtPwd;
        protected RequiredFieldValidator rfv12;
        protected RegularExpressionValidator rev2;
        protected TextBox txtConfirm;
        protected RequiredFieldValidator rfv13;
        protected RegularExpressionValidator rev3;
        protected CompareValidator CompareValidator1;
        protected TextBox txtWork;
        protected RequiredFieldValidator rfvWork;
        protected RegularExpressionValidator revWork;
        protected Button btnReg;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the response, so the Session values read below are present whenever
            // that code runs.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                dynamicDepartments();
                dynamicDesignations();
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
            }
        }
        protected void btnReg_Click(object sender, EventArgs e)
        {
            // Nothing is checked, sent or saved unless every active validator passed.
            if (Page.IsValid)
            {
                try
                {
                    UserDetails objEmp = new UserDetails();
                    S_SMTP objs = new S_SMTP();
                    bool cnt_eml = objEmp.IsAuthenticated(txtEmailID.Text.Trim());
                    
                    int cnt_desig = objEmp.IsAuthenticatedDesig(ddlDesignation.SelectedValue);
                    if (cnt_eml)
                    {
                        Alert1(this.Page, "Email already exists, Please enter new one");
                    }
                    else if (cnt_desig > 0 && ddlDesignation.SelectedValue != "ALC" && ddlDesignation.SelectedValue != "Weighbridge" && ddlDesignation.SelectedValue != "Police" || cnt_desig > 1 && ddlDesignation.SelectedValue == "ALC")
                    {
                        // The condition above binds && before ||. Any designation other than ALC,
                        // Weighbridge or Police is refused once its count is 1 or more, ALC only
                        // once its count reaches 2, and Weighbridge and Police never. For example,
                        // ALC with a count of 1 passes, and ALC with 2 is refused.
                        Alert1(this.Page, "Designation already exists, Please enter new one");
                    }
                    else
                    {
                        // This lookup runs before the properties are set; its Status_Code, when a
                        // record is found, is copied onto the new user.
                        UserDetails userdato = objEmp.ViewStatus(ddlDesignation.SelectedValue);

                        objEmp.Emp_No = txtEmpno.Text;
                        objEmp.Full_Name = txtFullName.Text;
                        objEmp.Designation = ddlDesignation.SelectedValue;
                        // Only Weighbridge and Police get a workstation, and the rows are re-shown
                        // or hidden so the form matches the selected designation after this
                        // postback.
                        if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
                        {
                            trws.Visible = true;
                            trhws.Visible = true;
                            objEmp.WorkStation = txtWorkstation.Text;
                        }
                        else
                        {
                            trws.Visible = false;
                            trhws.Visible = false;
                        }
                        // Both the department's display text and its numeric ID are stored, and
                        // int.Parse succeeds because every item value is a number, including the
                        // placeholder's 0.
                        objEmp.Department = ddlDepartment.SelectedItem.Text;
                        objEmp.DeptID = int.Parse(ddlDepartment.SelectedValue);
                        objEmp.Email_ID = txtEmailID.Text;
                        objEmp.Pwd = Utility.GetEncryptedData(txtPwd.Text);
                        if (userdato != null)
                            objEmp.Status_Code = userdato.Status_Code;
                        string to = txtEmailID.Text.Trim();
                       string from = "";
                        SmtpClient smtp = new SmtpClient();
                        int port = 0;
                        MailMessage Msg = new MailMessage();
                        string sub = "EPermit Login Details";

                        // User-typed values are HTML-encoded because the body is sent as HTML once
                        // IsBodyHtml is set below.
                        string body = "Hello " + HttpUtility.HtmlEncode(txtFullName.Text.Trim()) + ",";
                        body += "<br /><br />Your Email : "+ HttpUtility.HtmlEncode(txtEmailID.Text.Trim()) + " and Password : "+HttpUtility.HtmlEncode(txtPwd.Text) ;
                        body += "<br /><br />Thanks,<br />DSE<br />PELLEBEX (Works)";
                        // SMTP settings come from the stored record when one exists; its port must
                        // parse as an integer, and its password goes through Utility.DecodeFrom64
                        // before use.
                        S_SMTP o_smtp = objs.getSMTPText();
                        if (o_smtp != null)
                        {
                            port = int.Parse(o_smtp.SMTP_Port);
                            from = o_smtp.From_Address;
                            Msg = new MailMessage(from, to, sub, body);
                            smtp = new SmtpClient(o_smtp.SMTP_Address, port);
                            smtp.UseDefaultCredentials = false;
                            smtp.EnableSsl = Convert.ToBoolean(o_smtp.SSL_Enable);
                            smtp.Credentials = new System.Net.NetworkCredential(o_smtp.SMTP_UName,
                                                Utility.DecodeFrom64(o_smtp.SMTP_Password));
                        }
                        else
                        {
                            from = "noreply@jallavelsolutions.example";
                            Msg = new MailMessage(from, to, sub, body);
                            // Without a stored record, the server name comes from the SmtpServer
                            // app setting on port 587.
                            smtp = new SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                            smtp.UseDefaultCredentials = false;
                            smtp.Credentials = new System.Net.NetworkCredential
                            ("noreply@jallavelsolutions.example", "SMTP_PASSWORD");

                        }

                        Msg.IsBodyHtml = true;
                        // The mail goes out before AddUser, so a send failure jumps to the catch
                        // and the user is not saved.
                        smtp.Send(Msg);
                        objEmp.AddUser(objEmp);

                        Alert(this.Page, "New user successfully added");
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from the lookups, the mail or the insert ends here, and only its
                    // message is written to the response.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Queues a script that shows the message and then navigates to EmpUsers.aspx; the message
        /// sits inside single quotes in the script.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string tvar = "alert('" + message + "');window.location='EmpUsers.aspx';";
            // Both helpers register under the same type and key, so only the first script
            // registered in a request is emitted.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", tvar, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            string tvar = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", tvar, true);
        }
        public void dynamicDepartments()
        {
            ddlDepartment.Items.Clear();
            ddlDepartment.Items.Add(new ListItem("Select Department", "0"));
            Department ObjDepartment = new Department();
            List<Department> arLst;
            arLst = ObjDepartment.GetDepartments();
            // A null result leaves only the placeholder item.
            if (arLst != null)
            {
                foreach (Department objd in arLst)
                {
                    ddlDepartment.Items.Add(new ListItem(objd.Department_Name, Convert.ToString(objd.DeptID)));
                }
            }
        }
        public void dynamicDesignations()
        {
            ddlDesignation.Items.Clear();
            // The empty placeholder value means a required-field check with the default initial
            // value treats it as no selection.
            ddlDesignation.Items.Add(new ListItem("Select Designation", ""));
            Designation ObjDesignation = new Designation();
            List<Designation> arLst;
            arLst = ObjDesignation.GetDesignations();
            if (arLst != null)
            {
                foreach (Designation objd in arLst)
                {
                    // The shown text is Desig_Name, while the value, Desig, is what the handlers
                    // compare against ALC, Weighbridge and Police.
                    ddlDesignation.Items.Add(new ListItem(objd.Desig_Name, objd.Desig));
                }
            }
        }

        /// <summary>
        /// Runs on a designation change. For Weighbridge and Police it shows the workstation rows
        /// and hides the department validator, which then takes no part in validation, so the
        /// department may be left unselected.
        /// </summary>
        protected void ddlDesignation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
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
        /// <summary>
        /// Gives typed access to the master page for lbl_User; the cast throws if the page uses
        /// another master.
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
