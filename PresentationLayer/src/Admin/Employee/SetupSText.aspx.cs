/*
 * Manages SMS text entries, one per flow chosen in ddlFlow, gated by the role's rights for the
 * "SMS Text" screen. Page_Load sets the rights flags on every request, and on first load it binds
 * the grid, whose third cell holds a flow value that gvRowDataBound replaces with the matching
 * drop-down text. Choosing a flow or a grid row switches the form between add mode and update mode
 * by toggling btnSubmit and btnUpdate. Add and Update send the chosen flow's value along with the
 * text, while Delete takes the serial number from the checked row's second cell.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public class SetupSText : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected Label lbldesi;
        protected DropDownList ddlFlow;
        protected RequiredFieldValidator rfvFlow;
        protected TextBox txtDays;
        protected RequiredFieldValidator rfvDays;
        protected RegularExpressionValidator revnum;
        protected Button btnSubmit;
        protected Button btnUpdate;
        protected Button btnDelete;
        protected Button btnCancel;
        protected GridView gvDept;

        /// <summary>
        /// These flags start true, so when GetScreen returns null every action handler still runs
        /// and the buttons keep their visibility from the markup.
        /// </summary>
        private bool _bAdd = true;
        private bool _bUpdate = true;
        private bool _bDelete = true;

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
            // Looks up this role's rights for the screen named "SMS Text" under the menu id found
            // above.
            BusinessLayer.BusinessEntities.Admin.ARights oArights_Screen = oArights.GetScreen(sRCode, sMId, "SMS Text");
            if (oArights_Screen != null)
            {
                _bAdd = oArights_Screen.Add == "Y";
                _bUpdate = oArights_Screen.Update == "Y";
                _bDelete = oArights_Screen.Delete == "Y";
                // The redirect needs all four rights to be exactly "N"; with View "Y" alone, the
                // page stays open with every action button hidden.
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
            // The grid is bound only on first load; on postbacks its rows, including the display
            // text set in gvRowDataBound, come from view state.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                BusinessLayer.BusinessEntities.Admin.SText oSText = new BusinessLayer.BusinessEntities.Admin.SText();
                gvDept.DataSource = oSText.GetSTexts();
                gvDept.DataBind();
            }
        }

        #endregion

        /// <summary>
        /// Saves the text for the flow chosen in ddlFlow; the text from txtDays goes into E_Text
        /// untrimmed, and AuditBy is parsed from the employee id in session.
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
                    BusinessLayer.BusinessEntities.Admin.SText oSText = new BusinessLayer.BusinessEntities.Admin.SText();
                    oSText.Flow_ID = ddlFlow.SelectedValue;
                    oSText.E_Text = txtDays.Text;
                    oSText.AuditBy = long.Parse(Session["EID"].ToString());
                    oSText.AddSText(oSText);
                    Alert(this.Page, "SMS text successfully added");
                }
                catch (Exception Ex)
                {
                    Response.Write(Ex.Message);
                }
            }
        }
        /// <summary>
        /// Finds the record only by the flow value chosen in ddlFlow, not by the checked grid row,
        /// so the update applies to whichever flow is selected.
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
                    BusinessLayer.BusinessEntities.Admin.SText oSText = new BusinessLayer.BusinessEntities.Admin.SText();
                    BusinessLayer.BusinessEntities.Admin.WeightTicketGVM oWTEntity = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
                    oSText.Flow_ID = ddlFlow.SelectedValue;
                    oSText.E_Text = txtDays.Text;
                    oSText.AuditBy = long.Parse(Session["EID"].ToString());
                    oSText.UpdateSText(oSText);
                    Alert(this.Page, "Successfully updated");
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
            // again from GetSTexts, which runs gvRowDataBound for the new rows.
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.SText oSText = new BusinessLayer.BusinessEntities.Admin.SText();
            gvDept.DataSource = oSText.GetSTexts();            
            gvDept.DataBind();
        }
        /// <summary>
        /// Selects one row, loads its record by the serial number in cell index 1, and switches the
        /// form to update mode: Submit is hidden, and Update is shown only if the update right is
        /// held.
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
            _SNo = Convert.ToInt64(gvr.Cells[1].Text);            
            BusinessLayer.BusinessEntities.Admin.SText oSText = new BusinessLayer.BusinessEntities.Admin.SText();

            BusinessLayer.BusinessEntities.Admin.SText oSText1 = oSText.EditSMSText(_SNo);
            
            if (oSText1 != null)
            {
                // Setting SelectedValue to a flow value that is not among ddlFlow's items throws
                // ArgumentOutOfRangeException.
                ddlFlow.SelectedValue = oSText1.Flow_ID;
                txtDays.Text = oSText1.E_Text;
                btnSubmit.Visible = false;
                btnUpdate.Visible = _bUpdate;
            }
        }

        /// <summary>
        /// For each data row, replaces the flow value in cell index 2 with the text of the ddlFlow
        /// item whose value matches it; a value with no matching item is left as it is, so ddlFlow
        /// must already hold its items when the grid binds.
        /// </summary>
        protected void gvRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell valueCell = e.Row.Cells[2];
                foreach (ListItem item in ddlFlow.Items)
                {
                    if (item.Value == valueCell.Text)
                    {
                        valueCell.Text = item.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the form mode when a flow is picked. If ValidateSMSText returns true for the
        /// flow, its saved text is loaded and only Update can show. Otherwise the placeholder item
        /// "Select Flow" shows both buttons according to the rights, and any other flow shows only
        /// Submit; for example, a flow with no saved text gets Submit if _bAdd is set, and never
        /// Update.
        /// </summary>
        protected void ddlFlow_SelectedIndexChanged(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.SText oSText1 = new BusinessLayer.BusinessEntities.Admin.SText();
            // The text box is cleared first, so a flow without saved text starts with an empty
            // box.
            txtDays.Text = "";
            if (oSText1.ValidateSMSText(ddlFlow.SelectedValue))
            {
                btnSubmit.Visible = false;
                btnUpdate.Visible = _bUpdate;
                BusinessLayer.BusinessEntities.Admin.SText oSText = oSText1.GetSMST(ddlFlow.SelectedValue);
                if (oSText != null)
                {
                    ddlFlow.SelectedValue = oSText.Flow_ID;
                    txtDays.Text = oSText.E_Text;
                }
            }
            else
            {
                if (ddlFlow.SelectedItem.Text == "Select Flow")
                {
                    btnSubmit.Visible = _bAdd;
                    btnUpdate.Visible = _bUpdate;
                }
                else
                {
                    btnSubmit.Visible = _bAdd;
                    btnUpdate.Visible = false;
                }
            }
        }

        /// <summary>
        /// Deletes the record from the checked row, whose serial number is in cell index 1, unless
        /// WeightTicketGVM.ValidateSText returns true for that number. In that case the user is
        /// told the text is mapped, and the page is not reloaded.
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
                    _SNo = Convert.ToInt64(gvr.Cells[1].Text);
                    _Result = false;
                }
            }
            if (_Result == true)
            {
                Alert1(this.Page, "Please select the sms text");
            }
            else
            {
                BusinessLayer.BusinessEntities.Admin.SText oSText = new BusinessLayer.BusinessEntities.Admin.SText();
                BusinessLayer.BusinessEntities.Admin.WeightTicketGVM oWTEntity = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
                if (oWTEntity.ValidateSText(_SNo) == true)
                {
                    Alert1(this.Page, "SMS text is mapped with application, you cannot delete this email text");
                    return;
                }
                else
                {
                    oSText.DeleteSText(_SNo);
                    Alert(this.Page, "Existing sms text successfully deleted");
                }
            }
        }
        /// <summary>
        /// Redirecting back to the page resets the drop-down, the text box and the button modes.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupSText.aspx");
        }
        #region Alert message

        /// <summary>
        /// Shows the message and then navigates back to this page, which rebinds the grid. Alert
        /// and Alert1 share the type and key "ALPS", so only the first registration in a request is
        /// emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string sScript = "alert('" + message + "');" + "window.location='SetupSText.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", sScript, true);
        }

        /// <summary>
        /// Shows the message without reloading, so the chosen flow and text stay in the form.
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
