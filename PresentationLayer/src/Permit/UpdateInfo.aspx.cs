/*
 * Lets a logged-in transporter view their registration and update contact details. On first load
 * it refreshes the activity time, issues a captcha and fills the form from the stored
 * registration. It shows the company rows only for company transporters and applies Swahili labels
 * when that language is chosen. cvCaptcha_ServerValidate compares the typed captcha with the text
 * kept in session. Once the page is valid, btnReg_Click saves the txtWork, txtHome and txtCity
 * values and returns to the dashboard.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Permit
{
    public partial class UpdateInfo : System.Web.UI.Page
    {
        public string lang = "";
        BusinessLayer.BusinessEntities.Transporter.Registration empUser = new BusinessLayer.BusinessEntities.Transporter.Registration();
        /// <summary>
        /// Without TID in session the user goes to the start page; the first load also needs
        /// Contact in session.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["TID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!IsPostBack)
            {
                empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
                empUser.UpdateTime(empUser);
                FillCapctha();
                this.Master.lbl_User = Session["Contact"].ToString();
                BusinessLayer.BusinessEntities.Transporter.Registration np = new BusinessLayer.BusinessEntities.Transporter.Registration();
                BusinessLayer.BusinessEntities.Transporter.Registration sp = np.GetRegDetails(int.Parse(Session["TID"].ToString()));

                txtCompany.Text = sp.Transporter_Name;
                txtTIN.Text = sp.Trans_Comp_Reg_No;
                txtCPN.Text = sp.Contact_Person;
                txtDesig.Text = sp.Designation;
                txtADD1.Text = sp.Address1;
                txtADD2.Text = sp.Address2;
                txtPostal.Text = sp.Pobox;
                txtCity.Text = sp.City;
                txtCountry.Text = sp.Country;
                txtWork.Text = sp.Contact_Per_Home;
                txtHome.Text = sp.Mobile_Number;
                lblEmail.Text = sp.Email_ID;

                // Type "1" shows the company rows and "0" hides them; any other value leaves the
                // rows and the type box as the markup sets them.
                if (sp.Transporter_Type == "1")
                {
                    tr1.Visible = true;
                    tr2.Visible = true;
                    txtTT.Text = "Company";
                }
                if (sp.Transporter_Type == "0")
                {
                    tr1.Visible = false;
                    tr2.Visible = false;
                    txtTT.Text = "Individual";
                }

                    try
                    {
                        // The cast needs TID stored as a boxed long; a failure here or below is
                        // swallowed and the markup labels stay.
                        BusinessLayer.BusinessEntities.Transporter.Registration sp9 = empUser.GetLanguage((long)Session["TID"]);
                        if (sp9 != null)
                        {
                            lang = sp9.Veh_Reg_No;
                        }
                        BusinessLayer.BusinessEntities.Admin.Language_Reg sp1 = new BusinessLayer.BusinessEntities.Admin.Language_Reg();
                        // Swahili hides its own link and relabels the form only when the
                        // translations validate and load; any other language hides the English
                        // link.
                        if (lang == "swahili")
                        {
                            lnkSwahili.Visible = false;
                            if (sp1.ValidateReg())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Reg sp2 = sp1.GetRegDetails();

                                if(sp2 != null)
                                {
                                    lblTT.Text = sp2.Transporter_Type;
                                    lblCompany.Text= sp2.Company_Name;
                                    lblTIN.Text = sp2.TIN;
                                    lblCPN.Text = sp2.Contact_Person;
                                    lblDesig.Text = sp2.Title;
                                    lblPB.Text = sp2.Pobox;
                                    lblCity.Text = sp2.City;
                                    lblCountry.Text = sp2.Country;
                                    lblPostal.Text = sp2.Zip;
                                    lblADD2.Text = sp2.Address2;
                                    lblMobile.Text = sp2.Mobile;
                                    lblLand.Text = sp2.Land;
                                    lblEm.Text = sp2.Email_ID;
                                    lblCaptcha.Text = sp2.Captcha;
                                    btnReg.Text = sp2.Register;
                                    btnCancel.Text = sp2.Cancel;
                                    lblView.Text = sp2.Home;
                                } 
                            }
                        }
                        else
                        {
                            lnkEnglish.Visible = false;
                        }
                    }
                    catch { }
            }
        }

        /// <summary>
        /// Six characters from the 62 letters and digits, for example "a7Qz0K", are stored in
        /// session. The tick count makes each image URL different, so the browser requests a new
        /// image.
        /// </summary>
        private void FillCapctha()
        {
            try
            {
                //Generate random text for captcha
                Random random = new Random();

                string combination = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
                StringBuilder captcha = new StringBuilder();
                for (int i = 0; i < 6; i++)
                    captcha.Append(combination[random.Next(combination.Length)]);
                Session["captcha"] = captcha.ToString();

                imgCaptcha.ImageUrl = "GenerateCaptcha.aspx?" + DateTime.Now.Ticks.ToString();
            }
            catch { }
        }

        /// <summary>
        /// Regenerating replaces the session text, so a code typed for the previous image no longer
        /// matches.
        /// </summary>
        protected void imgCaptcha1_Click(object sender, EventArgs e)
        {
            FillCapctha();
        }

        /// <summary>
        /// Exact, case-sensitive match: "a7Qz0K" typed as "A7QZ0K" fails, and so does a missing
        /// session value.
        /// </summary>
        protected void cvCaptcha_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (Session["captcha"] == null || Session["captcha"].ToString() != txtCaptcha.Text)
            {
                args.IsValid = false;
                txtCaptcha.Focus();
                return;
            }

            args.IsValid = true;
        }

        /// <summary>
        /// Page.IsValid includes the captcha check, so nothing is saved after a wrong code. Only
        /// txtWork, txtHome and txtCity are sent, mapped to Contact_Per_Home and Mobile_Number the
        /// same way Page_Load read them, and other fields keep their stored values. An error writes
        /// its message into the response.
        /// </summary>
        protected void btnReg_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Transporter.Registration sp2 = new BusinessLayer.BusinessEntities.Transporter.Registration();
                    sp2.Transporter_ID = int.Parse(Session["TID"].ToString());
                    sp2.Contact_Per_Home = txtWork.Text.Trim();
                    sp2.Mobile_Number = txtHome.Text.Trim();
                    sp2.AuditBY = Int64.Parse(Session["TID"].ToString());
                    sp2.City = txtCity.Text.Trim();
                    sp2.UpdateContact(sp2);
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception exc)
                {
                    Response.Write(exc.Message);
                }
            }
        }

        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Saves the preference and reloads with a GET, so Page_Load runs its first-load path again
        /// with the new language.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("UpdateInfo.aspx");
        }

        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("UpdateInfo.aspx");
        }
    }
}
