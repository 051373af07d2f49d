/*
 * Admin screen that adds, edits and deletes SMS settings records listed in gvDept. Page_Load
 * checks the session and the "SMS Settings" rights, which decide whether the Add, Update and
 * Delete buttons show, and binds the list on first load. Choosing a row's radio button loads that
 * record into the text boxes; Update and Delete then find the checked row and read its SNO from
 * cell 2. Successful actions alert and then reload the page, so the form and grid start fresh.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupSMS : System.Web.UI.Page
    {
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ARights __ARights = new ARights();
            string __MCode = string.Empty;
            string __SCode = string.Empty;
            // RCODE is checked before it is read; the redirect ends the request here.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            __SCode = Session["RCODE"].ToString();
            // MCode comes from GetScreen_EMP_Admin; if that returns null, the empty MCode is still
            // passed to GetScreen.
            ARights __Codes = __ARights.GetScreen_EMP_Admin(__SCode);
            if (__Codes != null)
            {
                __MCode = __Codes.MCode;
            }
            ARights __Rights = __ARights.GetScreen(__SCode, __MCode, "SMS Settings");
            // When no rights record is found the page stays open and the buttons keep the
            // visibility set in the markup.
            if (__Rights != null)
            {
                if (__Rights.Add == "N" && __Rights.Update == "N" && __Rights.Delete == "N" && __Rights.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                else
                {
                    // Add shows Submit, Update shows Update and Delete shows Delete; any flag
                    // other than "Y" hides its button, so View alone shows none of them.
                    if (__Rights.Add == "Y")
                        btnSubmit.Visible = true;
                    else
                        btnSubmit.Visible = false;
                    if (__Rights.Update == "Y")
                        btnUpdate.Visible = true;
                    else
                        btnUpdate.Visible = false;
                    if (__Rights.Delete == "Y")
                        btnDelete.Visible = true;
                    else
                        btnDelete.Visible = false;
                }
            }
            if (!Page.IsPostBack)
            {
                // Designation is checked only on first load, just before the labels read it.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                S_SMS __S_SMS = new S_SMS();
                gvDept.DataSource = __S_SMS.GetSMSS();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {               
                try
                {
                    S_SMS __S_SMS = new S_SMS();
                    __S_SMS.UserName = txtUname.Text.Trim();
                    // The password is stored after passing through Utility.GetEncryptedData, here
                    // and in Update alike.
                    __S_SMS.PWD = BusinessLayer.Common.Utility.GetEncryptedData(txtPass.Text.Trim());
                    __S_SMS.From_Address = txtFrom.Text.Trim();
                    __S_SMS.Mobile_Service = txtMobile.Text.Trim();
                    __S_SMS.AddSMS(__S_SMS);
                    Alert(this.Page, "SMS settings successfully added");                   
                }
                catch (Exception ex)
                {
                    // Failures write the exception message into the response rather than showing
                    // an alert.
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
                    long __sno = 0;
                    bool _flg = true;
                    // Only rows of the current grid page are searched, and if more than one radio
                    // is checked the last one wins; _flg turns false once a checked row is found.
                    foreach (GridViewRow r in gvDept.Rows)
                    {
                        RadioButton rbDept = (RadioButton)r.FindControl("rbDept");
                        if (rbDept.Checked == true)
                        {
                            // Cell 2 holds the record's SNO.
                            __sno = long.Parse(r.Cells[2].Text);
                            _flg = false;
                        }
                    }
                    if (_flg == false)
                    {
                        S_SMS __S_SMS = new S_SMS();
                        __S_SMS.SNO = __sno;
                        __S_SMS.UserName = txtUname.Text.Trim();
                        __S_SMS.PWD = BusinessLayer.Common.Utility.GetEncryptedData(txtPass.Text.Trim());
                        __S_SMS.From_Address = txtFrom.Text.Trim();
                        __S_SMS.Mobile_Service = txtMobile.Text.Trim();
                        __S_SMS.UpdateSMTP(__S_SMS);
                        Alert(this.Page, "Successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the sms settings");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }            
            
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            S_SMS __S_SMS = new S_SMS();
            gvDept.DataSource = __S_SMS.GetSMSS();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            Int64 sno = 0;

            // Radios in separate grid rows sit in separate naming containers, so the browser does
            // not group them; clearing all of them here keeps a single selection.
            foreach (GridViewRow rw in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)rw.FindControl("rbDept");
                rb.Checked = false;
            }

            RadioButton rb1 = (RadioButton)sender;
            // The clicked radio's NamingContainer is its grid row, which gives the SNO cell.
            GridViewRow gvRow = (GridViewRow)rb1.NamingContainer;
            RadioButton rowRb = (RadioButton)gvRow.FindControl("rbDept");
            rowRb.Checked = true;
            sno = long.Parse(gvRow.Cells[2].Text);
            S_SMS __S_SMS = new S_SMS();
            S_SMS __EditSMS = __S_SMS.EditSMS(sno);
            if (__EditSMS != null)
            {
                txtUname.Text = __EditSMS.UserName;
                // The password box is filled with the stored PWD run through Utility.DecodeFrom64.
                txtPass.Text = BusinessLayer.Common.Utility.DecodeFrom64(__EditSMS.PWD);
                txtFrom.Text = __EditSMS.From_Address;
                txtMobile.Text = __EditSMS.Mobile_Service;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Same selection scan as Update: the last checked row on the current page supplies the
            // SNO.
            long __sno = 0;
            bool _flg = true;
            foreach (GridViewRow r in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)r.FindControl("rbDept");
                if (rbDept.Checked == true)
                {
                    __sno = long.Parse(r.Cells[2].Text);
                    _flg = false;
                }
            }
            if (_flg == false)
            {
                S_SMS __S_SMS = new S_SMS();
                __S_SMS.DeleteSMS(__sno);
                Alert(this.Page, "Existing sms settings successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the sms settings");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page through a redirect drops the typed values and any selection.
            Response.Redirect("SetupSMS.aspx");
        }

        public void Alert(System.Web.UI.Page page, String message)
        {
            // After the alert the browser loads SetupSMS.aspx again with a fresh request, so the
            // grid shows the change and the boxes are empty.
            string script = "alert('" + message + "');window.location='SetupSMS.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, String message)
        {
            // Alert1 only shows the message and keeps the page and current selection as they are.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }


    }
}
