/*
 * Code-behind for an admin page that edits one stored record of language labels through
 * Language_Reg. Page_Load runs on every request and first sets the Submit, Update and Delete
 * buttons from the session role's rights for the "Language" screen. Only on the first request does
 * it then fill the text boxes from the existing record, or hide Update when none exists. Submit
 * inserts the record and Update rewrites it, each after checking ValidateReg, and each reports
 * back through a browser alert script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupLanguage : System.Web.UI.Page
    {
        /// <summary>
        /// Both session checks redirect to the login page, and Response.Redirect(string) ends the
        /// request, so the ToString calls after them never see a null session value.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // START - Roles handling in Page Load
            ARights _ARights = new ARights();
            string p = string.Empty;
            string pcode = string.Empty;

            if (Session["RCODE"] == null)
            { Response.Redirect("~/Default.aspx"); }

            // The role code from the session picks the parent menu entry first; if no entry is
            // found, pcode stays empty and is still passed to GetScreen.
            p = Session["RCODE"].ToString();
            ARights _ARightsP = _ARights.GetScreen_EMP_Admin(p);

            if (_ARightsP != null)
            {
                pcode = _ARightsP.MCode;
            }
            // If GetScreen returns null, the rights block is skipped and the three buttons keep
            // the visibility set in the markup.
            ARights screen = _ARights.GetScreen(p, pcode, "Language");
            if (screen != null)
            {
                // Incase No rights redirect to DashBoard
                if (screen.Add == "N" && screen.Update == "N" && screen.Delete == "N" && screen.View == "N")
                {
                    // Only reached when all four flags are exactly "N"; any other value, such as
                    // an empty string, leaves the user on this page.
                    Response.Redirect("Dashboard.aspx");
                }

                //For Add rights handling
                if (screen.Add == "Y")
                {
                    // This block runs on postbacks too, so on each request the button visibility
                    // is set again from the current rights.
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                //For Update rights handling
                if (screen.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }

                //For Delete rights handling
                if (screen.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }

            // END - Roles handling in  Page Load


            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                { Response.Redirect("~/Default.aspx"); }

                // lbldesi becomes a prefix such as "Manager - " placed before the page title.
                lbldesi.Text = Session["Designation"].ToString() + " - "; // get from session

                // Uses the typed Master property below; this assumes "EFullName" is in the
                // session, since only "RCODE" and "Designation" are checked.
                Master.lbl_User = Session["EFullName"].ToString();

                Language_Reg vdd = new Language_Reg();

                // ValidateReg reports whether the record already exists, which picks the mode:
                // existing means edit (Submit hidden, boxes filled), missing means insert (Update
                // hidden). This overrides the rights settings above on the first request only.
                if (vdd.ValidateReg())
                {
                    this.btnSubmit.Visible = false;

                    Language_Reg ab = vdd.GetRegDetails();
                    if (ab != null)
                    {
                        txtTType.Text = ab.Transporter_Type;
                        txtCN.Text = ab.Company_Name;
                        txtTIN.Text = ab.TIN;
                        txtContact.Text = ab.Contact_Person;
                        txtTitle.Text = ab.Title;
                        txtPO.Text = ab.Pobox;
                        txtCity.Text = ab.City;
                        txtCountry.Text = ab.Country;
                        txtZip.Text = ab.Zip;
                        txtAdd2.Text = ab.Address2;
                        txtMobile.Text = ab.Mobile;
                        txtLand.Text = ab.Land;
                        txtEmail.Text = ab.Email_ID;
                        txtCaptcha.Text = ab.Captcha;
                        txtRegister.Text = ab.Register;
                        txtCancel.Text = ab.Cancel;
                        txtTrans.Text = ab.Transporter;
                        txtReg.Text = ab.Registration;
                    }
                }
                else
                {
                    btnUpdate.Visible = false;
                }
            }
        }


        /// <summary>
        /// On postback, Page_Load may make Submit visible again from the Add right, so the
        /// ValidateReg check below is what stops a second insert.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Language_Reg _Reg = new Language_Reg();

                    if (_Reg.ValidateReg())
                    {
                        Alert1(this.Page, "Record already exists");
                    }
                    else
                    {
                        _Reg.Transporter_Type = txtTType.Text.Trim();
                        _Reg.Company_Name = txtCN.Text.Trim();
                        _Reg.TIN = txtTIN.Text.Trim();
                        _Reg.Contact_Person = txtContact.Text.Trim();
                        _Reg.Title = txtTitle.Text.Trim();
                        _Reg.Pobox = txtPO.Text.Trim();
                        _Reg.City = txtCity.Text.Trim();
                        _Reg.Country = txtCountry.Text.Trim();
                        _Reg.Zip = txtZip.Text.Trim();
                        _Reg.Address2 = txtAdd2.Text.Trim();
                        _Reg.Mobile = txtMobile.Text.Trim();
                        _Reg.Land = txtLand.Text.Trim();
                        _Reg.Email_ID = txtEmail.Text.Trim();
                        _Reg.Captcha = txtCaptcha.Text.Trim();
                        _Reg.Register = txtRegister.Text.Trim();
                        _Reg.Cancel = txtCancel.Text.Trim();
                        _Reg.Transporter = txtTrans.Text.Trim();
                        _Reg.Registration = txtReg.Text.Trim();

                        //Add to DB
                        _Reg.AddUser(_Reg);

                        Alert(this.Page, "Language settings successfully added");
                    }

                }
                catch (Exception ex)
                {
                    // Any failure in the insert is written as raw text into the response, and no
                    // alert is shown.
                    Response.Write(ex.Message);
                }
            }

        }
        /// <summary>
        /// Update only acts when a record already exists; otherwise the click does nothing and
        /// shows no message.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    Language_Reg _Reg = new Language_Reg();

                    // Every field is copied from the text boxes, so the whole record is
                    // overwritten, including fields left blank.
                    if (_Reg.ValidateReg())
                    {
                        _Reg.Transporter_Type = txtTType.Text.Trim();
                        _Reg.Company_Name = txtCN.Text.Trim();
                        _Reg.TIN = txtTIN.Text.Trim();
                        _Reg.Contact_Person = txtContact.Text.Trim();
                        _Reg.Title = txtTitle.Text.Trim();
                        _Reg.Pobox = txtPO.Text.Trim();
                        _Reg.City = txtCity.Text.Trim();
                        _Reg.Country = txtCountry.Text.Trim();
                        _Reg.Zip = txtZip.Text.Trim();
                        _Reg.Address2 = txtAdd2.Text.Trim();
                        _Reg.Mobile = txtMobile.Text.Trim();
                        _Reg.Land = txtLand.Text.Trim();
                        _Reg.Email_ID = txtEmail.Text.Trim();
                        _Reg.Captcha = txtCaptcha.Text.Trim();
                        _Reg.Register = txtRegister.Text.Trim();
                        _Reg.Cancel = txtCancel.Text.Trim();
                        _Reg.Transporter = txtTrans.Text.Trim();
                        _Reg.Registration = txtReg.Text.Trim();

                        // Update
                        _Reg.UpdateContact(_Reg);

                        Alert(this.Page, "Language settings successfully updated");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long ab = 0;


            Boolean vRetVal = true;
            if (!vRetVal)
            {
                S_SMS SMSCN = new S_SMS();
                SMSCN.DeleteSMS(ab);
                Alert(this.Page, "Existing smtp settings successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the sms settings");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself starts a fresh first-time load, which throws away any
            // edits and reloads the stored values.
            Response.Redirect("SetupLanguage.aspx");
        }
        /// <summary>
        /// After the alert the browser reloads SetupLanguage.aspx, so the page is rebuilt from the
        /// stored record after a save.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupLanguage.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message with no reload, so what the user typed stays in the form. Both helpers
        /// register under the key "ALPS" with the same page type, so only the first script
        /// registered in a response runs.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void ddlPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The match is exact and case-sensitive, so fsReg is shown only for the value
            // "Registration" and hidden for every other selection.
            if (ddlPage.SelectedValue == "Registration")
            {
                fsReg.Visible = true;
            }
            else
            {
                fsReg.Visible = false;
            }
        }
        
        /// <summary>
        /// Hides Page.Master with a typed version so members such as lbl_User can be used; the cast
        /// throws if the page runs under a different master type.
        /// </summary>
        public new Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
