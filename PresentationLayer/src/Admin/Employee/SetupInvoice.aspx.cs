/*
 * Maintains the invoice expiry-day values: the grid lists the records, choosing a row's radio
 * button loads its day count into txtDays, and Submit, Update and Delete add, change or remove a
 * record through InvoiceDays. Page_Load checks the role's rights for the "Invoice Validity" screen
 * on every request and shows only the permitted buttons, binding the grid on the first load only.
 * Whether a record is in use is decided by WeightTicketGVM.ValidateIEDays, which both Update and
 * Delete consult. A successful change reloads the page through Alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using System.Data.OleDb;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupInvoice : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights rights = new ARights();
            string retCode = string.Empty;
            string MCode = string.Empty;

            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            retCode = Session["RCODE"].ToString();

            ARights objParnt = rights.GetScreen_EMP_Admin(retCode);

            if (objParnt != null)
            {
                MCode = objParnt.MCode;
            }

            // When no rights row comes back for "Invoice Validity", the button checks are skipped
            // and the buttons keep the visibility set in the markup.
            ARights objchld = rights.GetScreen(retCode, MCode, "Invoice Validity");

            if (objchld != null)
            {

                if (objchld.Add == "N" && objchld.Update == "N" && objchld.Delete == "N" && objchld.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (objchld.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                if (objchld.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                if (objchld.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }

            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                InvoiceDays cg = new InvoiceDays();
                gvDept.DataSource = cg.GetDays();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Stores a new day count with no duplicate check. int.Parse needs an integer in range, so
        /// "30" gives 30 while "30.5" throws; the catch then writes the message to the response.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    InvoiceDays ve = new InvoiceDays();
                    ve.Valid_Days = int.Parse(txtDays.Text.Trim());
                    
                    ve.AuditBy = long.Parse(Session["EID"].ToString());
                    ve.AddDays(ve);
                    Alert(this.Page, "Invoice expiry days successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Updates the record whose radio button is checked. When ValidateIEDays returns true for
        /// its key, UpdateDayHist receives the record with SNO and AuditBy set, and AddDays then
        /// stores the new day count as a separate record. Otherwise UpdateDays changes the record
        /// in place.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long ECode = 0;
                    bool autCode = true;

                    foreach (GridViewRow gr in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)gr.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // The third cell carries the record key; if several rows were checked,
                            // the last one in grid order would win.
                            ECode = long.Parse(gr.Cells[2].Text);
                            autCode = false;
                        }
                    }

                    if (!autCode)
                    {
                        
                        WeightTicketGVM gm = new WeightTicketGVM();
                        InvoiceDays ve = new InvoiceDays();
                        if (gm.ValidateIEDays(ECode))
                        {
                            
                            ve.SNO = ECode;
                            
                            // AuditBy is set before UpdateDayHist is called. The same object, SNO
                            // included, is then reused for AddDays.
                            ve.AuditBy = long.Parse(Session["EID"].ToString());
                            ve.UpdateDayHist(ve);

                            ve.Valid_Days = int.Parse(txtDays.Text.Trim());
                            ve.AddDays(ve);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            ve.SNO = ECode;
                            ve.Valid_Days = int.Parse(txtDays.Text.Trim());
                            ve.AuditBy = long.Parse(Session["EID"].ToString());
                            ve.UpdateDays(ve);
                            Alert(this.Page, "Successfully updated");
                        }

                    }
                    else
                    {
                        Alert1(this.Page, "Please select the invoice expiry days");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// The grid is bound from code, so a page change needs GetDays and DataBind to run again.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            InvoiceDays gt = new InvoiceDays();
            gvDept.DataSource = gt.GetDays();
            gvDept.DataBind();
        }

        /// <summary>
        /// Keeps a single selected row by clearing every rbDept and checking the one in the
        /// sender's row, then loads that record's Valid_Days into txtDays. The empty catch swallows
        /// any failure, such as a non-numeric key cell, and leaves txtDays unchanged.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            
            try
            {
                long ECode = 0;
                foreach (GridViewRow gr in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)gr.FindControl("rbDept");

                    rb.Checked = false;
                }

                RadioButton rc = (RadioButton)sender;
                GridViewRow gvrow = (GridViewRow)rc.NamingContainer;
                RadioButton rc1 = (RadioButton)gvrow.FindControl("rbDept");
                rc1.Checked = true;
                ECode = long.Parse(gvrow.Cells[2].Text);
                InvoiceDays ve = new InvoiceDays();
                InvoiceDays vem = ve.EditDays(ECode);
                if (vem != null)
                {
                    txtDays.Text = vem.Valid_Days.ToString();

                }
            }
            catch
            {

            }
            
        }
        /// <summary>
        /// Deletes the selected record unless ValidateIEDays returns true for its key; a record in
        /// use only produces a message. Exceptions are written with ex.ToString(), which includes
        /// the stack trace.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            
            try
            {
                long ECode = 0;
                bool autCode = true;

                foreach (GridViewRow gr in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)gr.FindControl("rbDept");
                    if (rb.Checked)
                    {
                        ECode = long.Parse(gr.Cells[2].Text);
                        autCode = false;
                    }
                }

                if (!autCode)
                {
                    WeightTicketGVM gm = new WeightTicketGVM();
                    InvoiceDays ve = new InvoiceDays();
                    if (gm.ValidateIEDays(ECode))
                    {
                        Alert1(this.Page, "Invoice expire days is mapped with application, you cannot delete this invoice expiry days");
                    }
                    else
                    {
                        ve.DeleteDays(ECode);
                        Alert(this.Page, "Existing invoice expiry days successfully deleted");
                    }

                }
                else
                {
                    Alert1(this.Page, "Please select invoice expiry days");
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }
        /// <summary>
        /// Cancel goes to SetupDays.aspx rather than reloading this page.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupDays.aspx");
        }
        /// <summary>
        /// Reloads SetupInvoice.aspx after the message, so the grid shows current data. The message
        /// sits inside a single-quoted script string. The "ALPS" key is shared with Alert1, so only
        /// the first script registered in a response is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupInvoice.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Typed access to the Default1_custom master for lbl_User; the cast throws under any other
        /// master.
        /// </summary>
        new public Default1_custom Master
        {
            get { return ((Default1_custom)base.Master); }
        }
    }
    
}
