/*
 * Maintains the list of permit validity periods in days. Page_Load gates the screen on the role's
 * rights: it sends the user to the dashboard when no rights record exists or every flag is N, and
 * it binds the grid on the first request. Selecting a row's radio button loads its day count into
 * the box. Update and Delete find the checked row again and take its key from the third grid cell.
 * Whether WeightTicketGVM.ValidatePDays reports a period as used decides both how Update writes
 * and whether Delete may go ahead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupDays : System.Web.UI.Page
    {
        #region Page Load
        /// <summary>
        /// Runs on every request, so the rights check and button visibility are applied again on
        /// each postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights ar = new ARights();
            string Urole = string.Empty;
            string SCode = string.Empty;
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            Urole = Session["RCODE"].ToString();
            ARights MScreen = ar.GetScreen_EMP_Admin(Urole);
            if (MScreen != null)
            {
                SCode = MScreen.MCode;
            }
            // Rights are looked up under the screen name Permit Validity; only an all-N record or
            // a missing one leads away from the page.
            ARights AR = ar.GetScreen(Urole, SCode, "Permit Validity");
            if (AR != null)
            {
                if (AR.Add == "N" && AR.Update == "N" && AR.Delete == "N" && AR.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                else
                {
                    if (AR.Add == "Y")
                    {
                        btnSubmit.Visible = true;
                    }
                    else
                    {
                        btnSubmit.Visible = false;
                    }
                    if (AR.Update == "Y")
                    {
                        btnUpdate.Visible = true;
                    }
                    else
                    {
                        btnUpdate.Visible = false;
                    }
                    if (AR.Delete == "Y")
                    {
                        btnDelete.Visible = true;
                    }
                    else
                    {
                        btnDelete.Visible = false;
                    }
                }
            }
            else
            {
                // Here a missing rights record also leads to the dashboard, so the buttons never
                // fall back to their markup visibility.
                Response.Redirect("Dashboard.aspx");
            }
            if (!this.Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                PermitDays PD = new PermitDays();
                // Bound only on first load and when paging; other postbacks rebuild the rows from
                // view state for the radio scans.
                gvDept.DataSource = PD.GetDays();
                gvDept.DataBind();
            }
        }
        #endregion

        #region Button Click Events

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    PermitDays PD = new PermitDays();
                    // The day count is added with no duplicate check. A non-numeric count or a
                    // missing EID session value throws, and the catch below writes the message
                    // out.
                    PD.Valid_Days = int.Parse(txtDays.Text.Trim());
                    PD.AuditBy = long.Parse(Session["EID"].ToString());
                    PD.AddDays(PD);
                    Alert(this.Page, "Number of days successfully added");
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    //FIND RADIOBUTTON
                    long rw = 0;
                    bool empty = true;
                    // Every row is scanned and the last checked one wins; its key is the third
                    // cell's text.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                        if (rdoTick.Checked == true)
                        {
                            rw = long.Parse(row.Cells[2].Text);
                            empty = false;
                        }
                    }
                    if (!empty)
                    {
                        WeightTicketGVM Wg = new WeightTicketGVM();
                        PermitDays PD = new PermitDays();
                        // For a period reported as used, the old row goes through UpdateDayHist
                        // and the new count is added as a fresh row through AddDays. Otherwise
                        // UpdateDays changes the row in place.
                        if (Wg.ValidatePDays(rw))
                        {
                            PD.SNO = rw;
                            PD.AuditBy = long.Parse(Session["EID"].ToString());
                            PD.UpdateDayHist(PD);
                            // The same object is reused, so SNO is still set when AddDays receives
                            // it.
                            PD.Valid_Days = int.Parse(txtDays.Text.Trim());
                            PD.AuditBy = long.Parse(Session["EID"].ToString());
                            PD.AddDays(PD);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            PD.SNO = rw;
                            PD.Valid_Days = int.Parse(txtDays.Text.Trim());
                            PD.AuditBy = long.Parse(Session["EID"].ToString());
                            PD.UpdateDays(PD);
                            Alert(this.Page, "Successfully updated");
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the permit days");
                    }
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The page index has to be set before the rebind, and the list is fetched again each
            // time.
            gvDept.PageIndex = e.NewPageIndex;
            PermitDays PD = new PermitDays();
            gvDept.DataSource = PD.GetDays();
            gvDept.DataBind();
        }

        /// <summary>
        /// Unchecks every row's radio button and then checks the sender's, so one row stays
        /// selected even though each button sits in its own naming container. A non-numeric key
        /// cell throws out of this handler, since it has no try/catch.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long cmno = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                rdoTick.Checked = false;
            }
            RadioButton rb = (RadioButton)sender;
            GridViewRow currentRow = (GridViewRow)rb.NamingContainer;
            RadioButton rbtn = ((RadioButton)currentRow.FindControl("rbDept"));
            rbtn.Checked = true;
            cmno = long.Parse(currentRow.Cells[2].Text);
            PermitDays PD = new PermitDays();
            // Only the day count is copied to the form; a null result leaves the box as it was.
            PermitDays Dept = PD.EditDays(cmno);
            if (Dept != null)
            {
                txtDays.Text = Dept.Valid_Days.ToString();
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            //FIND RADIOBUTTON
            long rw = 0;
            bool empty = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rdoTick = (RadioButton)row.FindControl("rbDept");
                if (rdoTick.Checked == true)
                {
                    rw = long.Parse(row.Cells[2].Text);
                    empty = false;
                }
            }
            if (!empty)
            {
                WeightTicketGVM Wt = new WeightTicketGVM();
                PermitDays PD = new PermitDays();
                // A period reported as used is refused with Alert1. Otherwise DeleteDays removes
                // it and Alert reloads the page.
                if (Wt.ValidatePDays(rw))
                {
                    Alert1(this.Page, "Permit Days is mapped with application, you cannot delete this surcharge");
                }
                else
                {
                    PD.DeleteDays(rw);
                    Alert(this.Page, "Existing permit days successfully deleted");
                }
            }
            else
            {
                Alert1(this.Page, "Please select the permit days");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page itself clears the box and the selection.
            Response.Redirect("SetupDays.aspx");
        }
        #endregion

        #region For Msg bOX
        /// <summary>
        /// Alert and Alert1 share the key ALPS, so only the first in a request is emitted. Alert
        /// also navigates back to this page after the message, which rebinds the grid. The message
        /// goes inside single quotes and must not contain one.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupDays.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Leaves the page as it is after the message, so the selected row and the typed count
        /// remain.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        /// <summary>
        /// Casts the base master to the site master type so Page_Load can set lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
    }
}
