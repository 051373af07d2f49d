/*
 * Maintains email texts, each tied to a flow chosen in ddlFlow, and lists them in gvDept.
 * Page_Load checks only for an admin id in session and binds the grid on the first request. A text
 * can be reached by choosing its flow in ddlFlow or by picking a grid row, whose second cell holds
 * the serial. Either way, Submit and Update are switched so that a loaded text is updated rather
 * than added. Update writes by flow alone, while Delete needs a checked row.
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
    public partial class SetupEText : System.Web.UI.Page
    {
        #region LoadMethod
        /// <summary>
        /// This check runs before the first-load block, so a postback after the session has lost
        /// AID is redirected too.
        /// </summary>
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

                BusinessLayer.BusinessEntities.Admin.EText email = new BusinessLayer.BusinessEntities.Admin.EText();
                gvDept.DataSource = email.GetETexts();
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
                    BusinessLayer.BusinessEntities.Admin.EText etext = new BusinessLayer.BusinessEntities.Admin.EText();
                    // Flow_ID takes the dropdown's value string, not its display text.
                    etext.Flow_ID = (ddlFlow.SelectedValue);
                    etext.E_Text = txtDays.Text;
                    etext.AddEText(etext);
                    Alert(this.Page, "Email text successfully added");
                   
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
        /// Only Flow_ID and E_Text are set, so the text to replace is identified by the selected
        /// flow and not by a checked grid row.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.EText etext = new BusinessLayer.BusinessEntities.Admin.EText();
                        etext.Flow_ID = ddlFlow.SelectedValue;
                        etext.E_Text = txtDays.Text;
                        etext.UpdateEText(etext);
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
        /// <summary>
        /// Each page change fetches all email texts again before binding the new page index.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.EText email = new BusinessLayer.BusinessEntities.Admin.EText();
            gvDept.DataSource = email.GetETexts();
            gvDept.DataBind();
        }
        #endregion

        #region SelectedChange
        /// <summary>
        /// Clears every radio button on the page and checks only the sender's row. Its second cell
        /// is the serial passed to EditEmailText.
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
            sno = Convert.ToInt64(row1.Cells[1].Text);

            BusinessLayer.BusinessEntities.Admin.EText etext = new BusinessLayer.BusinessEntities.Admin.EText();
            BusinessLayer.BusinessEntities.Admin.EText objDesg = etext.EditEmailText(sno);
            if (objDesg != null)
            {
                // Flow_ID must match an item in ddlFlow; setting SelectedValue to a value no item
                // has throws ArgumentOutOfRangeException.
                ddlFlow.SelectedValue = objDesg.Flow_ID;
                txtDays.Text = objDesg.E_Text;
                // A loaded text can only be updated, so Submit is hidden.
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;
            }
        }
        #endregion

        #region gvRowDataBound
        /// <summary>
        /// Shows flow names instead of stored values: the third cell's text is compared with each
        /// ddlFlow item value and replaced by that item's text. ddlFlow must already hold its items
        /// when the grid binds. A value with no matching item is shown as stored.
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
        #endregion

        /// <summary>
        /// txtDays is cleared first so that the previous flow's text is not left behind. When
        /// ValidateEmailText returns true, only Update is shown and GetEmail fills the form.
        /// Otherwise Submit is shown, and Update too while the "Select Flow" placeholder is chosen.
        /// </summary>
        protected void ddlFlow_SelectedIndexChanged(object sender, EventArgs e)
        {
            BusinessLayer.BusinessEntities.Admin.EText etext = new BusinessLayer.BusinessEntities.Admin.EText();
            txtDays.Text = "";
            if (etext.ValidateEmailText(ddlFlow.SelectedValue))
            {
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;
                // GetEmail returns an SText object, and only its Flow_ID and E_Text are read.
                BusinessLayer.BusinessEntities.Admin.SText objDesg = etext.GetEmail(ddlFlow.SelectedValue);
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

        #region Delete
        /// <summary>
        /// Deletes the checked row's text unless WeightTicketGVM.ValidateEText returns true for its
        /// serial. With several rows checked, the last one wins. With none checked, Alert1 asks for
        /// a selection.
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
                BusinessLayer.BusinessEntities.Admin.EText etext = new BusinessLayer.BusinessEntities.Admin.EText();
                WeightTicketGVM objweighttick = new WeightTicketGVM();
                    //check wether email text is mapped with application or not
                    if (objweighttick.ValidateEText(sno))
                    {
                        Alert1(this.Page, "Email text is mapped with application, you cannot delete this " +
                            "email text");
                    }
                    else
                    {
                        etext.DeleteEText(sno);
                        Alert(this.Page, "Existing email text successfully deleted");

                    }

            }
            else
            {
                Alert1(this.Page, "Please select the email text");
            }
        }
        #endregion

        #region Cancel
        /// <summary>
        /// A fresh GET resets the dropdown, the text, the buttons and the grid page.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupEText.aspx");
        }
        #endregion

        #region Alert
        /// <summary>
        /// The navigation after the message reloads the page, so the grid and the buttons return to
        /// their first-load state.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupEText.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        #region Alert1
        /// <summary>
        /// Leaves the form unchanged. It shares the type and key "ALPS" with Alert, so only the
        /// first of the two registered in one request would run.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        /// <summary>
        /// Typed view of the master page; the cast fails when the page uses a master of another
        /// type.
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
