/*
 * Runs the admin page for permit fees, the numeric amounts that gvDept lists with their serial
 * number in column 2. Unlike the email text and escort vehicle pages, the rights check for the
 * "Permit Fee" screen and the grid binding both run only on the first load. A row's radio button
 * loads its fee into txtDays; update and delete find the checked row again and ask
 * WeightTicketGVM.ValidatePFee whether the fee is in use. A fee in use cannot be deleted, and
 * updating it calls UpdateAmtHist and then adds the new amount as a fresh fee instead of changing
 * the row in place.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
namespace PresentationLayer.Admin.Employee
{
    public partial class SetupFee : System.Web.UI.Page
    {
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session checks, the rights lookup with its redirect to Dashboard.aspx, and the
            // button visibility all run only on a first load; postbacks skip them.
            if (!Page.IsPostBack)
            {
            ARights aAdmin = new ARights();
            string RCode = string.Empty;
            string MCode = string.Empty;
            if (Session["RCODE"] == null)
            {
                // Response.Redirect with one argument ends the response, so nothing below runs
                // without a role code.
                Response.Redirect("~/Default.aspx");
            }
            RCode = Session["RCODE"].ToString();

            // The admin-screen row supplies the module code; without one, MCode stays empty for
            // GetScreen.
            ARights a = aAdmin.GetScreen_EMP_Admin(RCode);

            if (a != null)
            {
                MCode = a.MCode;
            }

            ARights o = aAdmin.GetScreen(RCode,MCode, "Permit Fee");
            // When no rights row comes back, the buttons keep the visibility the markup gives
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
                    // Only the exact value Y shows a button; any other value hides it.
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


            
                // The Designation check sits inside the first-load block as well.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                PermitAmount pa = new PermitAmount();

                gvDept.DataSource = pa.GetFees();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    PermitAmount pa = new PermitAmount();

                    // The trimmed text is parsed as Int64; a non-numeric or out-of-range value
                    // throws, and the catch writes the message into the response. No duplicate
                    // check is made before AddFee.
                    pa.Fee = Int64.Parse(txtDays.Text.Trim());
                    pa.AuditBy = Int64.Parse(Session["EID"].ToString());
                    pa.AddFee(pa);
                    Alert(Page, "Permit fee successfully added");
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
                    Int64 ID = 0;
                    bool blnErrorValue = true;

                    // If several rows were checked, the last one wins; blnErrorValue stays true
                    // when none is checked.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // Column 2 holds the serial number on this grid; a non-numeric cell
                            // throws into the catch below.
                            ID = Int64.Parse(row.Cells[2].Text);
                            blnErrorValue = false;
                        }
                    }

                    if (!blnErrorValue)
                    {
                        PermitAmount pa = new PermitAmount();
                        WeightTicketGVM wtg = new WeightTicketGVM();

                        // A true result is taken as the fee being in use, so UpdateAmtHist is
                        // called for the old serial number and the new amount is then added as a
                        // new fee.
                        if (wtg.ValidatePFee(ID))
                        {
                            // Parsing ID.ToString() gives back ID unchanged; for example, 42
                            // becomes "42" and then 42 again.
                            pa.Permit_Fee_SNO = Int64.Parse(ID.ToString());
                            pa.AuditBy = Int64.Parse(Session["EID"].ToString());
                            pa.UpdateAmtHist(pa);
                            pa.Fee = Int64.Parse(txtDays.Text.Trim());
                            pa.AddFee(pa);
                            Alert(Page, "Successfully updated");
                        }
                        else
                        {
                            // A fee not in use gets its amount changed in place through
                            // UpdateAmount.
                            pa.Permit_Fee_SNO = Int64.Parse(ID.ToString());
                            pa.Fee = Int64.Parse(txtDays.Text.Trim());
                            pa.AuditBy = Int64.Parse(Session["EID"].ToString());

                            pa.UpdateAmount(pa);
                            Alert(Page, "Successfully updated");
                        }
                    }
                    else
                    {
                        Alert1(Page, "Please select the permit fee");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data source across postbacks, so changing page rereads the fees
            // and rebinds them at the new index.
            gvDept.PageIndex = e.NewPageIndex;

            PermitAmount pa = new PermitAmount();

            gvDept.DataSource =pa.GetFees();
            gvDept.DataBind();
        }

        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {

            Int64 ID = 0;
            // Clearing every row first keeps at most one radio button checked for the update and
            // delete scans.
            foreach (GridViewRow gvrow in gvDept.Rows)
            {
                ((RadioButton)gvrow.FindControl("rbDept")).Checked = false;
            }

            RadioButton rb = (RadioButton)sender;
            GridViewRow row = (GridViewRow)rb.NamingContainer;
            ((RadioButton)row.FindControl("rbDept")).Checked = true;
            // Reads the serial number from column 2, as the update and delete handlers do.
            ID = Int64.Parse(row.Cells[2].Text);

            PermitAmount ev = new PermitAmount();

            // A null result leaves txtDays holding whatever it had before.
            PermitAmount pf = ev.EditFee(ID);
            if (pf != null)
            {
                txtDays.Text = pf.Fee.ToString();
            }
        }

        /// <summary>
        /// Delete has no try block, so a parse or data error here propagates out of the handler.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Int64 ID = 0;
            bool blnErrorValue = true;

            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                if (rb.Checked)
                {
                    ID = Int64.Parse(row.Cells[2].Text);
                    blnErrorValue = false;
                }
            }

            if (!blnErrorValue)
            {
                PermitAmount pa = new PermitAmount();
                WeightTicketGVM wt = new WeightTicketGVM();

                // A fee in use is refused with an alert that leaves the page as it is.
                if (wt.ValidatePFee(ID))
                {
                    Alert1(Page, "Permit fee is mapped with application, you cannot delete this permit fee");
                }
                else
                {
                    pa.DeleteFee(ID);
                    Alert(Page, "Existing permit fee successfully deleted");
                }
            }
            else
            {
                Alert1(Page, "Please select the permit fee");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself drops the form and grid state and runs a fresh first
            // load.
            Response.Redirect("SetupFee.aspx");
        }

        /// <summary>
        /// Shows the message and then reloads this page, so the grid is reread; Alert1 shows the
        /// message only. Both register under the key ALPS.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupFee.aspx';";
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
        /// Casts the master page to Default1_custom so Page_Load can set lbl_User; the cast throws
        /// under a different master.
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
