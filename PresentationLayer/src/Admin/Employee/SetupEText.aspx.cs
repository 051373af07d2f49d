/*
 * Runs the admin page for email texts, each tied to a flow chosen in ddlFlow. Page_Load checks the
 * session, reads the role's rights for the "Email Text" screen and shows or hides the add, update
 * and delete buttons, then on first load fills gvDept from GetETexts. Choosing a flow or a grid
 * row loads an existing text into the form and switches it to update mode. The buttons save
 * through EText and report either through Alert, which reloads the page, or through Alert1, which
 * leaves the page as it is. Each handler builds a fresh EText, so the session and the controls
 * hold the only state between requests.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupEText : System.Web.UI.Page
    {
        #region Events
        /// <summary>
        /// Runs on every request, postbacks included, so the rights check and button visibility are
        /// redone before any click handler; a handler that sets Visible afterwards decides what
        /// that response shows.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights aAdmin = new ARights();
            string RCode = string.Empty;
            string MCode = string.Empty;
            // Response.Redirect with one argument ends the response, so nothing below runs when
            // the session has no role code.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            RCode = Session["RCODE"].ToString();

            // The admin-screen row supplies the module code; when none is found, MCode stays empty
            // and is still passed to GetScreen.
            ARights a = aAdmin.GetScreen_EMP_Admin(RCode);

            if (a != null)
            {
                MCode = a.MCode;
            }

            ARights o = aAdmin.GetScreen(RCode,MCode, "Email Text");
            // When no rights row comes back, the buttons keep whatever visibility the markup gives
            // them.
            if (o != null)
            {
                //check for view permission
                if (o.Add == "N" && o.Update == "N" && o.Delete == "N" && o.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                //check for add button permission
                if (o.Add == "Y")
                {
                    // Only the exact value Y shows a button; N or any other value hides it.
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                //check for update button permission
                if (o.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                //check for delete button permission
                if (o.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }


            // The header labels and the grid are filled only on the first load and are not rebound
            // on postback.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                EText et = new EText();

                gvDept.DataSource = et.GetETexts();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Any exception from parsing the session's EID or from AddEText is written as plain
            // text into the response instead of an alert.
            if (Page.IsValid)
            {
                try
                {
                    EText et = new EText();

                    et.Flow_ID = ddlFlow.SelectedValue;
                    et.E_Text = txtDays.Text;
                    et.AuditBy = Int64.Parse(Session["EID"].ToString());
                    et.AddEText(et);
                    Alert(Page, "Email text successfully added");
                }
                catch (Exception ex)
                {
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
                    // No grid row is read here; the record passed to UpdateEText carries only the
                    // flow, the text and the auditor.
                    EText et = new EText();

                    et.Flow_ID = ddlFlow.SelectedValue;
                    et.E_Text = txtDays.Text;
                    et.AuditBy = Int64.Parse(Session["EID"].ToString());

                    et.UpdateEText(et);
                    Alert(Page, "Successfully updated");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// The grid keeps no data source across postbacks, so changing page rereads the full list
        /// and rebinds it at the new index.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            EText et = new EText();

            gvDept.DataSource = et.GetETexts();
            gvDept.DataBind();
        }

        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {

            Int64 ID = 0;
            // Clearing every row first keeps at most one radio button checked, which
            // btnDelete_Click relies on when it looks for the selected row.
            foreach (GridViewRow gvrow in gvDept.Rows)
            {
                ((RadioButton)gvrow.FindControl("rbDept")).Checked = false;
            }

            RadioButton rb = (RadioButton)sender;
            GridViewRow row = (GridViewRow)rb.NamingContainer;
            ((RadioButton)row.FindControl("rbDept")).Checked = true;
            // On this grid, column 1 holds the record ID, here and in btnDelete_Click; Int64.Parse
            // throws if that cell is not a plain number.
            ID = Int64.Parse(row.Cells[1].Text);

            EText et = new EText();

            EText etd = et.EditEmailText(ID);

            if (etd != null)
            {
                ddlFlow.SelectedValue = etd.Flow_ID;
                txtDays.Text = etd.E_Text;
                // Loading a record switches the form to update mode by hiding Submit and showing
                // Update.
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;
            }
        }

        protected void gvRowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell 2 carries the raw flow value from the data and is replaced by the text of
                // the matching ddlFlow item, so ddlFlow must already hold its items when the grid
                // binds; with no match, the raw value stays.
                TableCell lblStatusTrans = e.Row.Cells[2];

                foreach (ListItem li in this.ddlFlow.Items)
                {
                    if (li.Value == lblStatusTrans.Text)
                        lblStatusTrans.Text = li.Text;
                }
            }
        }

        protected void ddlFlow_SelectedIndexChanged(object sender, EventArgs e)
        {
            EText et = new EText();

            // Clearing first leaves the box empty when the flow has no saved text or GetEmail
            // returns null.
            txtDays.Text = "";

            

            // A true result is treated as the flow already having a text, so the form moves to
            // update mode and loads that text through GetEmail.
            if (et.ValidateEmailText(ddlFlow.SelectedValue))
            {
                btnSubmit.Visible = false;
                btnUpdate.Visible = true;

                SText etd = et.GetEmail(ddlFlow.SelectedValue);

                if (etd != null)
                {
                    ddlFlow.SelectedValue = etd.Flow_ID;
                    txtDays.Text = etd.E_Text;
                }
            }
            else
            {
                // The placeholder item, matched by its display text, shows both buttons; any other
                // flow without a text can only be added.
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

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Int64 ID = 0;
            bool blnErrorValue = true;

            // If several rows were checked, the last one wins; blnErrorValue stays true when none
            // is checked, which leads to the prompt below.
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                if (rb.Checked)
                {
                    ID = Int64.Parse(row.Cells[1].Text);
                    blnErrorValue = false;
                }
            }

            if (!blnErrorValue)
            {
                EText et = new EText();
                WeightTicketGVM wgt = new WeightTicketGVM();

                // A true result from ValidateEText is taken to mean the text is in use, and
                // deletion is refused.
                if (wgt.ValidateEText(ID))
                {
                    Alert1(Page, "Email text is mapped with application, you cannot delete this email text");
                }
                else
                {
                et.DeleteEText(ID);
                Alert(Page, "Existing email text successfully deleted");
                }
            }
            else
            {
                Alert1(Page, "Please select the email text");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself drops the form and grid state and runs a fresh first
            // load.
            Response.Redirect("SetupEText.aspx");
        }

        /// <summary>
        /// Shows the message and then navigates back to this page, so the grid is reread and the
        /// form reset; Alert1 only shows the message and keeps the current state. Both register
        /// under the key ALPS.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupEText.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Casts the master page to Default1_custom so Page_Load can set its lbl_User; the cast
        /// throws if the page runs under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        #endregion
    }
}
