/*
 * Maintains permit surcharge amounts. The grid lists records from Surcharge.GetSurcharges, and the
 * third cell of each row holds the record's Sno. The txtDays box holds the surcharge as a whole
 * number: checking a row loads it, and Submit or Update read it back as Int64. Update and Delete
 * ask WeightTicketGVM.ValidateSurcharge whether an application uses the selected Sno. A used
 * surcharge cannot be deleted, and on update it goes through UpdateSurHist and the new amount is
 * inserted as a new record.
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
    public partial class SetupSurcharge : System.Web.UI.Page
    {
        /// <summary>
        /// Sends requests without an AID session value to the start page. The surcharge list is
        /// bound only on the first load.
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
                Surcharge objSurcharge = new Surcharge();
                gvDept.DataSource = objSurcharge.GetSurcharges();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Adds a surcharge record after the validators pass.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    Surcharge objSurcharge = new Surcharge();
                    // Non-integer or out-of-range text, for example "5%", makes Convert.ToInt64
                    // throw. The catch then writes the message to the response instead of
                    // alerting.
                    objSurcharge.S_Surcharge = Convert.ToInt64(txtDays.Text.Trim());
                    objSurcharge.AddSurcharge(objSurcharge);

                    // Alert reloads the page so the grid includes the new surcharge.
                    Alert(this.Page, "Surcharge successfully added");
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
                    // Scans only the rows of the current grid page. The last checked row in row
                    // order supplies the id, and validate remains true when none is checked.
                    long id = 0;
                    bool validate = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // The Sno is read from the third cell's text.
                            id = Convert.ToInt64(row.Cells[2].Text);
                            validate = false;
                        }
                    }
                    if (!validate)
                    {
                        WeightTicketGVM objWeightTicket = new WeightTicketGVM();
                        Surcharge objSurcharge = new Surcharge();
                        
                        // A surcharge in use has its old record passed to UpdateSurHist, and the
                        // new value is added through AddSurcharge, the same insert Submit
                        // performs. Sno is still the old id during that call.
                        if (objWeightTicket.ValidateSurcharge(id))
                        {
                            objSurcharge.Sno = id;
                            objSurcharge.UpdateSurHist(objSurcharge);
                            objSurcharge.S_Surcharge = Convert.ToInt64(txtDays.Text.Trim());
                            objSurcharge.AddSurcharge(objSurcharge);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            // A surcharge no application uses is changed in place by
                            // UpdateSurcharge.
                            objSurcharge.Sno = id;
                            objSurcharge.S_Surcharge = Convert.ToInt64(txtDays.Text.Trim());
                            objSurcharge.UpdateSurcharge(objSurcharge);
                            Alert(this.Page, "Successfully updated");
                        }
                    }
                    else
                    {
                        // Alert1 keeps the page as it is and does not reload.
                        Alert1(this.Page, "Please select the permit surcharge");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Fetches and binds the surcharges again after the new page index is set, because the
        /// previous data source is not kept. No row on the new page is checked.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            Surcharge objSurcharge = new Surcharge();
            gvDept.DataSource = objSurcharge.GetSurcharges();
            gvDept.DataBind();
        }

        /// <summary>
        /// Unchecks all rows and checks only the sender's row, so a single selection exists. It
        /// then shows that record's amount in the box; a null result from EditSurcharge leaves the
        /// box as it was.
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
            // Not wrapped in try, so a non-numeric Sno cell throws from the handler.
            id = Convert.ToInt64(gridrow.Cells[2].Text);
            Surcharge objSurcharge = new Surcharge();
            Surcharge objI = objSurcharge.EditSurcharge(id);
            if (objI != null)
            {
                txtDays.Text = objI.S_Surcharge.ToString();

            }
        }

        /// <summary>
        /// Without a Page.IsValid check, deletion proceeds regardless of the box content. The
        /// selected row is found as in Update.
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
                Surcharge objSurcharge = new Surcharge();
                // A surcharge that an application uses returns early, before DeleteSurcharge.
                if (objWeightTicket.ValidateSurcharge(id))
                {
                    Alert1(this.Page, "Surcharge is mapped with application, you cannot delete this surcharge");
                    return;
                }
                objSurcharge.DeleteSurcharge(id);
                Alert(this.Page, "Existing surcharge successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the permit surcharge");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // A redirect to the same page clears all input and the selection and binds the grid
            // again.
            Response.Redirect("SetupSurcharge.aspx");
        }

        /// <summary>
        /// Shows the message and then reloads SetupSurcharge.aspx. The script uses the key "ALPS",
        /// so a second registration in the same request would be dropped.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            msg += "window.location='SetupSurcharge.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// Shows only the message, leaving the selection and input intact.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string msg = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", msg, true);
        }

        /// <summary>
        /// Casts the master page to Default1_admin. Any other master type throws
        /// InvalidCastException.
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
