/*
 * Maintains SMTP settings records: sender address, server, port, user name, password and an SSL
 * flag. Records are added from the form. A record is picked from gvDept by its radio button, which
 * fills the form from EditSMTP, and is then updated or deleted by the serial in the row's third
 * cell. The password passes through Utility.GetEncryptedData on every save and through
 * Utility.DecodeFrom64 when loaded into txtPass. Page_Load checks only for an admin id in session
 * and binds the grid on the first request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using PresentationLayer;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
namespace PresentationLayer.Admin
{
    public partial class SetupSMTP : System.Web.UI.Page
    {
        #region LoadMethod
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                BusinessLayer.BusinessEntities.Admin.S_SMTP smtp = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                gvDept.DataSource = smtp.GetSMTPS();
                gvDept.DataBind();
            }
        }
        #endregion

        #region Submit
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.S_SMTP smtp = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                    smtp.From_Address = txtEmail.Text.Trim();
                    smtp.SMTP_Address = txtAdd.Text.Trim();
                    smtp.SMTP_Port = txtPort.Text.Trim();
                    smtp.SMTP_UName = txtUname.Text.Trim();
                    // The password is trimmed before the call, so leading or trailing spaces are
                    // never stored.
                    smtp.SMTP_Password = Utility.GetEncryptedData(txtPass.Text.Trim());
                    // SSL_Enable stores the selected item's value string from rblSSL.
                    smtp.SSL_Enable = rblSSL.SelectedValue;
                    smtp.AddSMTP(smtp);
                    Alert(this.Page, "SMTP settings successfully added");


                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Every field, including the password, is sent again through the same conversions as
        /// Submit. Whatever txtPass holds when Update is pressed replaces the stored password.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long sno = 0;
                    bool check = true;
                    // Scans only the current page's rows. The last checked row's third cell gives
                    // the serial, and no checked row leaves check true.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton chkStudent = (RadioButton)row.FindControl("rbDept");
                        if (chkStudent.Checked)
                        {
                            sno = Convert.ToInt64(row.Cells[2].Text);
                            check = false;
                        }
                    }

                    if (!check)
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMTP smtp = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                        WeightTicketGVM objweighttick = new WeightTicketGVM();

                        smtp.SNO = sno;
                        smtp.From_Address = txtEmail.Text.Trim();
                        smtp.SMTP_Address = txtAdd.Text.Trim();
                        smtp.SMTP_Port = txtPort.Text.Trim();
                        smtp.SMTP_UName = txtUname.Text.Trim();
                        smtp.SMTP_Password = Utility.GetEncryptedData(txtPass.Text.Trim());
                        smtp.SSL_Enable = rblSSL.SelectedValue;
                        smtp.UpdateSMTP(smtp);
                        Alert(this.Page, "Successfully updated");

                    }
                    else
                    {
                        Alert1(this.Page, "Please select the smtp settings");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion

        #region gvDeptPageIndexChanging
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Each page change fetches all SMTP records again before binding.
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.S_SMTP smtp = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
            gvDept.DataSource = smtp.GetSMTPS();
            gvDept.DataBind();
        }
        #endregion

        #region SelectedChange
        /// <summary>
        /// Clears every radio button on the page and checks only the sender's row, whose third cell
        /// gives the serial for EditSMTP. On a null result the form keeps its previous values.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long sno = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton chkbx = (RadioButton)row.FindControl("rbDept");
                chkbx.Checked = false;
            }

            RadioButton rb = (RadioButton)sender;
            GridViewRow row1 = (GridViewRow)rb.NamingContainer;
            RadioButton chkStudent = (RadioButton)row1.FindControl("rbDept");
            chkStudent.Checked = true;
            sno = Convert.ToInt64(row1.Cells[2].Text);

            BusinessLayer.BusinessEntities.Admin.S_SMTP smtp = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
            BusinessLayer.BusinessEntities.Admin.S_SMTP objDesg = smtp.EditSMTP(sno);
            if (objDesg != null)
            {
                txtEmail.Text = objDesg.From_Address;
                txtAdd.Text = objDesg.SMTP_Address;
                txtPort.Text = objDesg.SMTP_Port;
                txtUname.Text = objDesg.SMTP_UName;
                txtPass.Text = Utility.DecodeFrom64(objDesg.SMTP_Password);
                // SSL_Enable must equal the value of one of rblSSL's items, or the assignment
                // throws.
                rblSSL.SelectedValue = objDesg.SSL_Enable;
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Unlike the other handlers, it makes no mapping check: the checked record is deleted
        /// directly, with no Page.IsValid test and no exception handling.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long sno = 0;
            bool check = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton chkStudent = (RadioButton)row.FindControl("rbDept");
                if (chkStudent.Checked)
                {
                    sno = Convert.ToInt64(row.Cells[2].Text);
                    check = false;
                }
            }

            if (!check)
            {
                BusinessLayer.BusinessEntities.Admin.S_SMTP smtp = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                WeightTicketGVM objweighttick = new WeightTicketGVM();

                smtp.DeleteSMTP(sno);
                Alert(this.Page, "Existing smtp settings successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the smtp settings");
            }
        }
        #endregion

        #region Cancel
        /// <summary>
        /// Reloads the page with an empty form and the grid on its first page.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupSMTP.aspx");
        }
        #endregion

        #region Alert
        /// <summary>
        /// After the message, navigation back to SetupSMTP.aspx rebinds the grid with current
        /// records.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupSMTP.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        #region Alert1
        /// <summary>
        /// Keeps the form and the selection. It registers under the same type and key "ALPS" as
        /// Alert.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        /// <summary>
        /// Typed view of the master page; the cast fails under a master of another type.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
    }
}
