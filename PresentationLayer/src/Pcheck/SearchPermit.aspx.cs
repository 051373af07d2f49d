/*
 * Lets a logged-in user look up a permit by the number typed into the search box and, once checks
 * pass, sends them to Permit.aspx for that permit. Page_Load runs first on every request: it sends
 * the user to the start page when the session has no designation, records activity for the
 * session's employee, and on first load fills the header label and master user label.
 * btnSearch_Click parses the search text, confirms the permit exists, and checks expiry and prior
 * verification against the user's own region and WBS details before redirecting. The two alert
 * helpers push a browser alert through ScriptManager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Pcheck
{
    public partial class SearchPermit : System.Web.UI.Page
    {
        /// <summary>
        /// Set from the pID query value on each load; stays 0 when the query string has none.
        /// </summary>
        public long pID;
        public string designation;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["Designation"] acts as the login marker, and the reads of it and of EID and
            // EFullName below assume a logged-in session.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // The query value goes through DecodeFrom64 and then Convert.ToInt32, which throws
                // if the decoded text is not a whole number in Int32 range.
                pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            designation = Session["Designation"].ToString();
            UserDetails _objUD = new UserDetails();
            WBS_Details _objWBS = new WBS_Details();
            _objUD.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            // Runs on postbacks too, so every button click also updates the employee's time.
            _objUD.UpdateTime(_objUD);
            if (!this.Page.IsPostBack)
            {
                string x = string.Empty;
                UserDetails _objUserDetails = _objUD.GetEmpDetails(long.Parse(Session["EID"].ToString()));
                // Each part is added only when the part before it is present: region "North", WBS
                // "A" and WB "B" give "North: A: B", and with no region the label is empty.
                if (_objUserDetails != null && !string.IsNullOrEmpty(_objUserDetails.Region_Name))
                {
                    x = _objUserDetails.Region_Name;
                    if (!string.IsNullOrEmpty(_objUserDetails.WBS_Name))
                    {
                        x = x + ": " + _objUserDetails.WBS_Name;
                        if (!string.IsNullOrEmpty(_objUserDetails.WB_Name))
                        {
                            x = x + ": " + _objUserDetails.WB_Name;
                        }
                    }
                }
                lbldesi.Text = x;
                Master.lbl_User = Session["EFullName"].ToString();
                NewPermit _objNPermit = new NewPermit();
                _objNPermit.GetStatus(pID);
                AddComments _objAComments = new AddComments();
                WeightTicketAxel _objWTicket = new WeightTicketAxel();
                UserDetails _objUser = new UserDetails();
                NewPermit _newObj = new NewPermit();
                WeightTicketGVM _objWT = new WeightTicketGVM();
                BusinessLayer.BusinessEntities.Transporter.Permit _objPermit = new BusinessLayer.BusinessEntities.Transporter.Permit();


            }
        }
        protected void txtSearch_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Casts the page's master to Default1_ops so its lbl_User property can be set in
        /// Page_Load.
        /// </summary>
        public Default1_ops Master
        {
            get
            {
                return (Default1_ops)base.Master;
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    long num = 0L;
                    string x = string.Empty;
                    string x2 = string.Empty;
                    // Valid input is the prefix "eac-ep" in any case followed by a number, so
                    // "EAC-EP123" gives 123. A wrong prefix, a non-numeric tail or text of six
                    // characters or fewer leaves num at 0.
                    if (txtSearch.Text.Trim().Length > 6)
                    {
                        x2 = txtSearch.Text.Trim().Substring(6);
                        x = txtSearch.Text.Trim().Substring(0, 6);
                        try
                        {
                            num = long.Parse(x2);
                        }
                        catch { num = 0L; }
                        x = x.ToLower();
                        if (x != "eac-ep")
                        {
                            num = 0L;
                        }
                    }
                    else
                    {
                        num = 0L;
                    }
                    BusinessLayer.BusinessEntities.Transporter.Permit _objPermit = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    NewPermit _objNPermit = new NewPermit();
                    UserDetails _objUD = new UserDetails();
                    WBS_Details _objWBS = new WBS_Details();
                    PermitDays _objPermitD = new PermitDays();

                    long PermitValidDays = 0L;
                    PermitDays _objVP = _objPermitD.GetVDays();
                    // Without a valid-days record the permit expires on its audit date.
                    if (_objVP != null) { PermitValidDays = _objVP.Valid_Days; }
                    if (_objPermit.ValidatePermitNumber(num))
                    {
                        BusinessLayer.BusinessEntities.Transporter.Permit valP = _objPermit.GetApplication(num);
                        if (valP != null)
                        {
                            string PermitAN = valP.Permit_Application_No;
                            NewPermit valPD = _objNPermit.GetPermitID(PermitAN);
                            if (valPD != null)
                            {
                                NewPermit objPD = _objNPermit.GetPermitID(PermitAN);
                                NewPermit objNP = _objNPermit.GePDetails(objPD.Application_No);
                                // Expiry is the audit date plus the configured valid days, e.g. an
                                // audit date plus 30 days.
                                DateTime ExpiryAudit = objNP.Audit_Date.AddDays(PermitValidDays);
                                DateTime currentDT = DateTime.Now;
                                TimeSpan ts = currentDT - ExpiryAudit;
                                UserDetails _objUDUser = _objUD.GetEmpDetails(long.Parse(Session["EID"].ToString()));

                                if (_objUDUser != null)
                                {
                                    if (!string.IsNullOrEmpty(_objUDUser.Region_Name))
                                    {
                                        if (!string.IsNullOrEmpty(_objUDUser.WBS_Name) && !string.IsNullOrEmpty(_objUDUser.WB_Name))
                                        {
                                            // The alert fires only once now is more than one full
                                            // day past that expiry moment, so a permit is still
                                            // accepted for up to 24 hours after it.
                                            if (ts.TotalDays > 1)
                                            {
                                                Alert1(this.Page, "Permit Expired on " + ExpiryAudit.ToString("dd/MM/yyyy"));
                                            }
                                            else if (_objWBS.ValidateWB_Verify(_objUDUser.WB_ID, PermitAN, num))
                                            {
                                                Alert1(this.Page, "Permit number already verified");
                                            }
                                            else
                                            {
                                                long axelid = valPD.Application_No;
                                                Response.Redirect("Permit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(axelid.ToString()));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        long axelid = valPD.Application_No;
                                        Response.Redirect("Permit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(axelid.ToString()));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Permit number not exist");
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the lookup chain is written into the response as raw text
                    // instead of being shown as an alert.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Unlike Alert1, this moves the browser to Axels.aspx after the user closes the alert.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Axels.aspx';";
            // Both helpers register under the same type and key "ALPS", so only the first alert
            // registered in a request runs.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            // The message is placed inside single quotes in the script, so the message text must
            // not contain a single quote.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
    }
}
