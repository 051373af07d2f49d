/*
 * Maintains mail server setting records, each holding a sender address, host, port, user name,
 * password and an SSL choice, shown in a grid; adding, updating and deleting are gated by the
 * role's rights for the "SMTP Settings" screen. Page_Load recomputes the rights flags on every
 * request, ahead of the click handlers that check them. Selecting a row's radio button loads that
 * record into the form, and Update and Delete take the serial number from the checked row's third
 * cell. The password is stored as the output of Utility.GetEncryptedData and read back for display
 * through Utility.DecodeFrom64.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
 


namespace PresentationLayer.Admin.Employee
{
    public class SetupSMTP : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected TextBox txtEmail;
        protected RequiredFieldValidator rfvEmail;
        protected RegularExpressionValidator revEmail;
        protected RadioButtonList rblSSL;
        protected RequiredFieldValidator rfSSL;
        protected TextBox txtAdd;
        protected RequiredFieldValidator rfvAdd;
        protected TextBox txtPort;
        protected RequiredFieldValidator rfvPort;
        protected RegularExpressionValidator revPort;
        protected TextBox txtUname;
        protected RequiredFieldValidator rfvUname;
        protected TextBox txtPass;
        protected RequiredFieldValidator rfvPass;
        protected Button btnSubmit;
        protected Button btnUpdate;
        protected Button btnDelete;
        protected Button btnCancel;
        protected GridView gvDept;

        /// <summary>
        /// These flags start false on each request and are set only when a rights row is found for
        /// this screen.
        /// </summary>
        private bool _bAdd = false;
        private bool _bUpdate = false;
        private bool _bDelete = false;

        #region Page Load

        protected void Page_Load(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.ARights oArights = new BusinessLayer.BusinessEntities.Admin.ARights();
            string sRCode = string.Empty;
            string sMId = string.Empty;
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            sRCode = Session["RCODE"].ToString();
            BusinessLayer.BusinessEntities.Admin.ARights oArights_MID = oArights.GetScreen_EMP_Admin(sRCode);
            if (oArights_MID != null)
            {
                sMId = oArights_MID.MCode;
            }
            // Looks up this role's rights for the screen named "SMTP Settings" under the menu id
            // found above.
            BusinessLayer.BusinessEntities.Admin.ARights oArights_Screen = oArights.GetScreen(sRCode, sMId, "SMTP Settings");
            if (oArights_Screen != null)
            {
                _bAdd = oArights_Screen.Add == "Y";
                _bUpdate = oArights_Screen.Update == "Y";
                _bDelete = oArights_Screen.Delete == "Y";
                // The redirect needs all four rights to be exactly "N"; a View right alone keeps
                // the page open with every action button hidden.
                if (oArights_Screen.Add == "N" && oArights_Screen.Update == "N" && oArights_Screen.Delete == "N" && oArights_Screen.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (oArights_Screen.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                if (oArights_Screen.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                if (oArights_Screen.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }
            else
            {
                // With no rights row at all, every action button is hidden, and the flags stay
                // false, so the handlers would return at once anyway.
                btnSubmit.Visible = false;
                btnUpdate.Visible = false;
                btnDelete.Visible = false;
            }
            // The grid is bound only on first load; on postbacks its rows come from view state so
            // the checked radio button can be found.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                BusinessLayer.BusinessEntities.Admin.S_SMTP oSMTP = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                gvDept.DataSource = oSMTP.GetSMTPS();
                gvDept.DataBind();
            }
        }

        #endregion
        
        /// <summary>
        /// Adds a settings record from the form once the validators pass; unlike the vehicle page,
        /// there is no duplicate check and no AuditBy value.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (!_bAdd)
            {
                return;
            }
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.S_SMTP oSMTP = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                    oSMTP.From_Address = txtEmail.Text.Trim();
                    oSMTP.SMTP_Address = txtAdd.Text.Trim();
                    // The port is stored as the trimmed text and is not parsed to a number here.
                    oSMTP.SMTP_Port = txtPort.Text.Trim();
                    oSMTP.SMTP_UName = txtUname.Text.Trim();
                    // The password text is passed through Utility.GetEncryptedData before saving.
                    // Update does the same, and rbDept_CheckedChanged reads it back through
                    // Utility.DecodeFrom64 to fill the box.
                    oSMTP.SMTP_Password = Utility.GetEncryptedData(txtPass.Text.Trim());
                    // SSL_Enable takes the selected list item's value as it is.
                    oSMTP.SSL_Enable = rblSSL.SelectedValue;
                    oSMTP.AddSMTP(oSMTP);
                    Alert(this.Page, "SMTP settings successfully added");
                }
                catch (Exception Ex)
                {
                    Response.Write(Ex.Message);
                }
            }
        }
        /// <summary>
        /// Overwrites every field of the checked record with the form values, so the password box
        /// must hold the password text again, because it is passed through GetEncryptedData on each
        /// update.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (!_bUpdate)
            {
                return;
            }
            if (Page.IsValid)
            {
                try
                {
                    Int64 _SNo = 0;
                    bool _Result = true;
                    // Cell index 2 holds the serial number; with several checked rows the last one
                    // wins, and with none the user is asked to select one.
                    foreach (GridViewRow gvr in gvDept.Rows)
                    {
                        RadioButton rdBtn = (RadioButton)gvr.FindControl("rbDept");
                        if (rdBtn.Checked == true)
                        {
                            _SNo = Convert.ToInt64(gvr.Cells[2].Text);
                            _Result = false;
                        }
                    }

                    if (_Result == true)
                    {
                        Alert1(this.Page, "Please select the smtp settings");
                    }
                    else
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMTP oSMTP = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM oWTEntity = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
                        oSMTP.SNO = _SNo;
                        oSMTP.From_Address = txtEmail.Text.Trim();
                        oSMTP.SMTP_Address = txtAdd.Text.Trim();
                        oSMTP.SMTP_Port = txtPort.Text.Trim();
                        oSMTP.SMTP_UName = txtUname.Text.Trim();
                        oSMTP.SMTP_Password = Utility.GetEncryptedData(txtPass.Text.Trim());
                        oSMTP.SSL_Enable = rblSSL.SelectedValue;
                        oSMTP.UpdateSMTP(oSMTP);
                        Alert(this.Page, "Successfully updated");
                    }
                }
                catch (Exception Ex)
                {
                    Response.Write(Ex.Message);
                }
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid is bound only on first load, so a page change sets the new index and binds
            // again from GetSMTPS, which clears any selection.
            gvDept.PageIndex = e.NewPageIndex;
                    BusinessLayer.BusinessEntities.Admin.S_SMTP oSMTP = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                    gvDept.DataSource = oSMTP.GetSMTPS();
                    gvDept.DataBind();
        }
        /// <summary>
        /// Clears every row's radio button, checks the one in the sender's row so only one stays
        /// selected, and loads that record into the form. There is no try block here, so a
        /// non-numeric cell or a failed lookup raises an exception out of the handler.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            Int64 _SNo = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdBtn = (RadioButton)row.FindControl("rbDept");
                rdBtn.Checked = false;
            }

            RadioButton rdbtn = (RadioButton)sender;
            GridViewRow gvr = (GridViewRow)rdbtn.NamingContainer;
            RadioButton rdbtn1 = (RadioButton)gvr.FindControl("rbDept");
            rdbtn1.Checked = true;
            _SNo = Convert.ToInt64(gvr.Cells[2].Text);
            BusinessLayer.BusinessEntities.Admin.S_SMTP oSMTP = new BusinessLayer.BusinessEntities.Admin.S_SMTP();

            BusinessLayer.BusinessEntities.Admin.S_SMTP oSMTP1 = oSMTP.EditSMTP(_SNo);
            
            if (oSMTP1 != null)
            {
                txtEmail.Text = oSMTP1.From_Address; 
                txtAdd.Text = oSMTP1.SMTP_Address;
                txtPort.Text = oSMTP1.SMTP_Port;
                txtUname.Text = oSMTP1.SMTP_UName;
                // The stored password is passed through Utility.DecodeFrom64 into the text box so
                // that a later Update submits it again.
                txtPass.Text = Utility.DecodeFrom64(oSMTP1.SMTP_Password);
                // Setting SelectedValue to a value that matches none of rblSSL's items throws
                // ArgumentOutOfRangeException.
                rblSSL.SelectedValue = oSMTP1.SSL_Enable;
            }
        }
        /// <summary>
        /// Deletes the checked record without checking whether it is in use, then reloads the page
        /// through Alert.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (!_bDelete)
            {
                return;
            }
            Int64 _SNo = 0;
            bool _Result = true;
            foreach (GridViewRow gvr in gvDept.Rows)
            {
                RadioButton rdBtn = (RadioButton)gvr.FindControl("rbDept");
                if (rdBtn.Checked == true)
                {
                    _SNo = Convert.ToInt64(gvr.Cells[2].Text);
                    _Result = false;
                }
            }
            if (_Result == true)
            {
                Alert1(this.Page, "Please select the smtp settings");
            }
            else
            {
                BusinessLayer.BusinessEntities.Admin.S_SMTP oSMTP = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                BusinessLayer.BusinessEntities.Admin.WeightTicketGVM oWTEntity = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
                oSMTP.DeleteSMTP(_SNo);
                Alert(this.Page, "Existing smtp settings successfully deleted");
            }

        }
        /// <summary>
        /// Redirecting back to the page clears the form and the selected row.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupSMTP.aspx");
        }
        #region Alert message

        /// <summary>
        /// Shows the message and then navigates back to this page, which rebinds the grid. Alert
        /// and Alert1 share the type and key "ALPS", so only the first registration in a request is
        /// emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string sScript = "alert('" + message + "');" + "window.location='SetupSMTP.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", sScript, true);
        }

        /// <summary>
        /// Shows the message without reloading, so the form values stay in place.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string sScript = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", sScript, true);
        }

        #endregion

        /// <summary>
        /// Gives typed access to the master page for setting lbl_User; the cast throws
        /// InvalidCastException under any other master.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
