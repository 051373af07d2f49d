/*
 * Maintains SMS texts, each tied to a flow in ddlFlow, and lists them in gvDept. Page_Load checks
 * only for an admin id in session and binds the grid on the first request. Choosing a flow looks
 * up its text with ValidateSMSText and GetSMST. Picking a grid row loads the text through
 * EditSMSText using the serial in the second cell. In both cases Submit and Update are toggled so
 * that a loaded text is updated rather than added. Update is keyed by flow, and Delete by the
 * checked row's serial.
 */
using System;
using System.Data;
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
    public partial class SetupSText : System.Web.UI.Page
    {
        #region LoadMethod
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks as well, before the first-load block.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                BusinessLayer.BusinessEntities.Admin.SText sms = new BusinessLayer.BusinessEntities.Admin.SText();
                gvDept.DataSource = sms.GetSTexts();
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
                    BusinessLayer.BusinessEntities.Admin.SText stext = new BusinessLayer.BusinessEntities.Admin.SText();
                    // The flow is stored as the dropdown's value string.
                    stext.Flow_ID =(ddlFlow.SelectedValue);
                    stext.E_Text = txtDays.Text;
                    stext.AddSText(stext);
                    Alert(this.Page, "SMS text successfully added");
                    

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
        /// Sends only Flow_ID and E_Text, so the row to change is identified by the chosen flow and
        /// does not depend on a checked grid row.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.SText stext = new BusinessLayer.BusinessEntities.Admin.SText();
                    WeightTicketGVM objweighttick = new WeightTicketGVM();
                        stext.Flow_ID = ddlFlow.SelectedValue;
                        stext.E_Text = txtDays.Text;
                        stext.UpdateSText(stext);
                        Alert(this.Page, "Successfully updated");
                    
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
            // All SMS texts are fetched again for each page change.
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.SText sms = new BusinessLayer.BusinessEntities.Admin.SText();
            gvDept.DataSource = sms.GetSTexts();
            gvDept.DataBind();
        }
        #endregion

        #region SelectedChange
        /// <summary>
        /// Clears every radio button on the page and checks only the sender's row, found through
        /// its NamingContainer. Cells[1] holds the serial passed to EditSMSText.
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
            sno =Convert.ToInt64(row1.Cells[1].Text);

            BusinessLayer.BusinessEntities.Admin.SText stext = new BusinessLayer.BusinessEntities.Admin.SText();
            BusinessLayer.BusinessEntities.Admin.SText objDesg = stext.EditSMSText(sno);
            if (objDesg != null)
            {
                // The stored Flow_ID must exist among ddlFlow's items, or setting SelectedValue
                // throws ArgumentOutOfRangeException.
                ddlFlow.SelectedValue = objDesg.Flow_ID;
                txtDays.Text = objDesg.E_Text;
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;
            }
        }
        #endregion

        #region gvRowDataBound
        /// <summary>
        /// Replaces the flow value in the third cell with the display text of the ddlFlow item that
        /// has the same value. This depends on ddlFlow being filled before the grid binds. An
        /// unmatched value stays as it is.
        /// </summary>
        protected void gvRowDataBound(Object sender, GridViewRowEventArgs e)
        {
                if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tc = e.Row.Cells[2];
                foreach (ListItem item in ddlFlow.Items)
                {
                    if (item.Value == tc.Text)
                    tc.Text = item.Text;
                }
            }

        }

        /// <summary>
        /// txtDays is emptied first. If ValidateSMSText returns true, only Update is shown and
        /// GetSMST fills the form. Otherwise Submit is shown, and Update as well while "Select
        /// Flow" is selected.
        /// </summary>
        protected void ddlFlow_SelectedIndexChanged(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.SText stext = new BusinessLayer.BusinessEntities.Admin.SText();
            txtDays.Text = "";
            if (stext.ValidateSMSText(ddlFlow.SelectedValue))
            {
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;
                BusinessLayer.BusinessEntities.Admin.SText objDesg = stext.GetSMST(ddlFlow.SelectedValue);
                if (objDesg != null)
                {
                    ddlFlow.SelectedValue = objDesg.Flow_ID;
                    txtDays.Text = objDesg.E_Text;
                }

            }
            else
            {
                if (ddlFlow.SelectedItem.Text == "Select Flow")
                {
                    btnSubmit.Visible = true;
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = true;
                    btnUpdate.Visible = false;
                }
            }
        }
        #endregion
        #region Delete
        /// <summary>
        /// Refuses to delete when WeightTicketGVM.ValidateSText returns true for the serial. If
        /// several rows are checked the last one is used, and with none checked Alert1 asks for a
        /// selection.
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
                    sno = Convert.ToInt64(row.Cells[1].Text);
                    check = false;
                }
            }

            if (!check)
            {
                BusinessLayer.BusinessEntities.Admin.SText stext = new BusinessLayer.BusinessEntities.Admin.SText();
                WeightTicketGVM objweighttick = new WeightTicketGVM();
                //check wether sms text is mapped with application or not
                if (objweighttick.ValidateSText(sno))
                {
                    Alert1(this.Page, "SMS text is mapped with application, you cannot delete this email text");
                }
                else
                {
                    stext.DeleteSText(sno);
                    Alert(this.Page, "Existing sms text successfully deleted");

                }
            }
            else
            {
                Alert1(this.Page, "Please select the sms text");
            }
        }
        #endregion

        #region Cancel
        /// <summary>
        /// A fresh GET restores the empty form and the default buttons.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupSText.aspx");
        }
        #endregion

        #region Alert
        /// <summary>
        /// Navigates back to SetupSText.aspx after the message, so the grid is rebound with current
        /// texts.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupSText.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        #region Alert1
        /// <summary>
        /// Shows the message without reloading; it uses the same type and key "ALPS" as Alert.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        /// <summary>
        /// Typed view of the master page; the cast fails if the page uses a master of another type.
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
