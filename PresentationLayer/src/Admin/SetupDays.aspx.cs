/*
 * Lets an admin maintain permit day counts. The grid lists records from PermitDays.GetDays, each
 * row holds a radio button and keeps the record id in its third cell, and checking a row copies
 * that record's Valid_Days into txtDays. Submit inserts a new record from the text box. Update and
 * Delete first find the checked row, then ask WeightTicketGVM.ValidatePDays whether an application
 * uses that id. A used record cannot be deleted, and on update it goes through UpdateDayHist and
 * the new value is inserted as a fresh record.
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
    public partial class SetupDays : System.Web.UI.Page
    {
        /// <summary>
        /// A request with no AID session value is redirected to the start page. The grid is bound
        /// only on the first request, so postbacks work with the rows already rendered.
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
                PermitDays objPermitDays = new PermitDays();
                gvDept.DataSource = objPermitDays.GetDays();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Inserts a new record, but only after the page validators for txtDays have passed.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    PermitDays objDays = new PermitDays();
                    // Convert.ToInt32 throws on text such as "abc" or "3000000000". The catch
                    // below then writes the exception message into the response.
                    objDays.Valid_Days = Convert.ToInt32(txtDays.Text.Trim());
                    // The entity carries the value and also performs the insert, so the object is
                    // passed to its own AddDays.
                    objDays.AddDays(objDays);

                    // Alert reloads SetupDays.aspx, so the grid is rebound with the new record and
                    // the text box is cleared.
                    Alert(this.Page, "Number of days successfully added");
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
                    // validate starts true and becomes false once a checked row is found. Only the
                    // rows of the current grid page are scanned; if several are checked, the last
                    // one in row order supplies the id.
                    long id = 0;
                    bool validate = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // The third cell of each row holds the record id as text.
                            id = Convert.ToInt64(row.Cells[2].Text);
                            validate = false;
                        }
                    }
                    if (!validate)
                    {
                        WeightTicketGVM objWeightTicket = new WeightTicketGVM();
                        PermitDays objDays = new PermitDays();
                        // A record in use is first passed to UpdateDayHist, then the new value is
                        // inserted through AddDays, the same insert Submit uses, instead of going
                        // through UpdateDays. SNO is still set to the old id when AddDays runs.
                        if (objWeightTicket.ValidatePDays(id))
                        {
                            objDays.SNO = id;
                            objDays.UpdateDayHist(objDays);
                            objDays.Valid_Days = Convert.ToInt32(txtDays.Text.Trim());
                            objDays.AddDays(objDays);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            // A record no application uses is changed in place by UpdateDays under
                            // the same id.
                            objDays.SNO = id;
                            objDays.Valid_Days = Convert.ToInt32(txtDays.Text.Trim());
                            objDays.UpdateDays(objDays);
                            Alert(this.Page, "Successfully updated");
                        }
                    }
                    else
                    {
                        // Alert1 does not reload the page, so the typed value stays in the box.
                        Alert1(this.Page, "Please select the permit days");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// DataSource is not kept between requests, so after the new page index is set the data is
        /// fetched and bound again. Rows on the new page start unchecked.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            PermitDays objDays = new PermitDays();
            gvDept.DataSource = objDays.GetDays();
            gvDept.DataBind();
        }

        /// <summary>
        /// Runs when a row's radio button changes. Every row is unchecked first and then only the
        /// sender's row is checked, which keeps a single selection across rows. EditDays then fills
        /// the box; if it returns null, the box keeps its previous text.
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
            // This parse is outside any try block, so a non-numeric id cell throws out of the
            // handler.
            id = Convert.ToInt64(gridrow.Cells[2].Text);
            PermitDays objDays = new PermitDays();
            PermitDays objI = objDays.EditDays(id);
            if (objI != null)
            {
                txtDays.Text = objI.Valid_Days.ToString();

            }
        }

        /// <summary>
        /// Delete does not consult Page.IsValid, so it runs whatever the text box holds. The
        /// selected row is found the same way as in Update.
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
                WeightTicketGVM objWeightTicket = new WeightTicketGVM();
                PermitDays objDays = new PermitDays();
                // An id that an application uses stops the handler before DeleteDays runs, and the
                // page is not reloaded.
                if (objWeightTicket.ValidatePDays(id))
                {
                    Alert1(this.Page, "Permit Days is mapped with application, you cannot delete this surcharge");
                    return;
                }
                objDays.DeleteDays(id);
                Alert(this.Page, "Existing permit days successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the permit days");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself starts a fresh request, which drops the selection and
            // the typed value and binds the grid again.
            Response.Redirect("SetupDays.aspx");
        }

        /// <summary>
        /// Shows the message and then navigates to SetupDays.aspx. The script is registered under
        /// the fixed key "ALPS", so within one request only the first registration under that key
        /// is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            msg += "window.location='SetupDays.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// The same message script without the navigation, so the current selection and input
        /// remain.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// Typed access to the master page. The cast throws InvalidCastException if the page uses
        /// another master.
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
