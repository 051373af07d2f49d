/*
 * Maintains permit fee amounts. The grid lists records from PermitAmount.GetFees, and the record
 * id sits in the third cell of each row. The txtDays text box holds the fee value in both
 * directions: checking a row loads the fee into the box, and Submit or Update reads it back as
 * Int64. Update and Delete ask WeightTicketGVM.ValidatePFee whether an application uses the
 * selected fee. A used fee cannot be deleted, and on update it goes through UpdateAmtHist and the
 * new amount is inserted as a new record.
 */
using BusinessLayer;
using BusinessLayer.BusinessEntities;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin
{
    public partial class SetupFee : System.Web.UI.Page
    {
        /// <summary>
        /// With no AID session value the request is redirected. Fees are bound only on the initial
        /// load, not on postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!this.Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                PermitAmount objPermitAmount = new PermitAmount();
                gvDept.DataSource = objPermitAmount.GetFees();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Inserts a new fee once the page validators accept the text box.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    PermitAmount objAmount = new PermitAmount();
                    // Convert.ToInt64 accepts only whole numbers within the Int64 range. Text such
                    // as "12.50" throws a FormatException, which the catch turns into a message
                    // written to the response.
                    objAmount.Fee = Convert.ToInt64(txtDays.Text.Trim());
                    objAmount.AddFee(objAmount);

                    // The reload done by Alert shows the new fee in the grid.
                    Alert(this.Page, "Permit fee successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    // validate turns false when a checked row is found on the visible grid page.
                    // If more than one is checked, the last in row order wins.
                    long id = 0;
                    bool validate = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // The third cell carries the fee record id.
                            id = Convert.ToInt64(row.Cells[2].Text);
                            validate = false;
                        }
                    }
                    if (!validate)
                    {
                        PermitAmount objAmount = new PermitAmount();
                        WeightTicketGVM objWeightTicket = new WeightTicketGVM();
                        // A fee in use is passed to UpdateAmtHist and the new amount is then added
                        // as a new record through AddFee, the insert Submit uses. Permit_Fee_SNO
                        // still holds the old id when AddFee runs.
                        if (objWeightTicket.ValidatePFee(id))
                        {
                            objAmount.Permit_Fee_SNO =id;
                            objAmount.UpdateAmtHist(objAmount);
                            objAmount.Fee = Convert.ToInt64(txtDays.Text.Trim());
                            objAmount.AddFee(objAmount);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            // A fee no application uses is overwritten in place by UpdateAmount.
                            objAmount.Permit_Fee_SNO = id;
                            objAmount.Fee = Convert.ToInt64(txtDays.Text.Trim());
                            objAmount.UpdateAmount(objAmount);
                            Alert(this.Page, "Successfully updated");
                        }
                    }
                    else
                    {
                        // Alert1 does not reload, so the entered amount remains.
                        Alert1(this.Page, "Please select the permit fee");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// The grid keeps no data between requests, so after the page index changes the fees are
        /// fetched and bound again. Nothing on the new page is checked.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            PermitAmount objPermitAmount = new PermitAmount();
            gvDept.DataSource = objPermitAmount.GetFees();
            gvDept.DataBind();
        }

        /// <summary>
        /// Clears every row's radio button and checks only the sender's row, keeping one selection.
        /// It then copies the stored fee into the box, or leaves the box unchanged when EditFee
        /// returns null.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long id = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                rb.Checked = false;
            }
            RadioButton rb1 = (RadioButton)sender;
            GridViewRow gridrow = (GridViewRow)rb1.NamingContainer;
            RadioButton rb2 = (RadioButton)gridrow.FindControl("rbDept");
            rb2.Checked = true;
            // This conversion sits outside a try block, so a non-numeric cell throws from the
            // handler.
            id = Convert.ToInt64(gridrow.Cells[2].Text);
            PermitAmount objPermitAmount = new PermitAmount();
            PermitAmount objI = objPermitAmount.EditFee(id);
            if (objI != null)
            {
                txtDays.Text = objI.Fee.ToString();

            }
        }

        /// <summary>
        /// Page.IsValid is not checked here, so deletion ignores the text box. The selection is
        /// located as in Update.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long id = 0;
            bool validate = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                if (rb.Checked)
                {
                    id = Convert.ToInt64(row.Cells[2].Text);
                    validate = false;
                }
            }
            if (!validate)
            {
                PermitAmount objAmount = new PermitAmount();
                WeightTicketGVM objWeightTicket = new WeightTicketGVM();
                // A fee used by an application stops the handler before DeleteFee runs.
                if (objWeightTicket.ValidatePFee(id))
                {
                    Alert1(this.Page, "Permit fee is mapped with application, you cannot delete this permit fee");
                    return;
                }
                objAmount.DeleteFee(id);
                Alert(this.Page, "Existing permit fee successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the permit fee");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page itself resets the selection, the box and the grid.
            Response.Redirect("SetupFee.aspx");
        }

        /// <summary>
        /// Shows the message and then sends the browser back to SetupFee.aspx. Within one request,
        /// only the first script registered under the "ALPS" key is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            msg += "window.location='SetupFee.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// Shows the message without navigating, so the page state survives.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// Typed master page access. The cast throws InvalidCastException when the master is not
        /// Default1_admin.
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
