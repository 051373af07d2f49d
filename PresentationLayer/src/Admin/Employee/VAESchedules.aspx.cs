/*
 * Lets a signed-in user manage the travel schedule rows of one application, whose id arrives in
 * the encoded pID query-string value. Page_Load decodes pID on every request. On the first load it
 * looks up the application number, binds that application's schedules into gvDept and shows or
 * hides the action buttons by permit status. Picking a row's radio button fills the form from that
 * schedule. Submit, Update and Delete then write through Schedule_Emp, using the application
 * number looked up again from pID. Each successful write goes through Alert, which reloads the
 * page by GET so the grid is rebound from stored data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin.Employee
{
    public partial class VAESchedules : System.Web.UI.Page
    {
        /// <summary>
        /// Decoded application id. It is not kept in view state, so it is set for a request only
        /// when the query string carries pID, and it stays 0 otherwise.
        /// </summary>
        public long pID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, so the click and grid handlers below see pID already
            // decoded from the same URL.
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            // The session check and data binding happen only on the first GET; postbacks rely on
            // view state for the grid and the form.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                // With a missing or non-positive pID nothing is looked up and the grid stays
                // empty.
                if (pID > 0)
                {
                    Schedule_Emp schObj = new Schedule_Emp();
                    NewPermit npObj = new NewPermit();

                    // The permit record is used only for its Status, which decides which buttons
                    // are shown.
                    NewPermit git = npObj.GePDetails(pID);

                    Schedule_Emp getAppNo = schObj.GetAppNo((int)pID);
                    txtApp.Text = getAppNo.Application_No;
                    // GetSchedules is called on this same object, so Application_No must be set
                    // first; it picks which rows come back.
                    schObj.Application_No = getAppNo.Application_No;

                    gvDept.DataSource = schObj.GetSchedules();
                    gvDept.DataBind();

                    // The breadcrumb links carry pID re-encoded with GetEncryptedData, the form in
                    // which this page reads it back from the query string.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblasch.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='VAESchedules.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Travel Schedule</a>";

                    // When no permit is found, the buttons keep the visibility set in the markup.
                    if (git != null)
                    {
                        // An issued permit makes the schedule read-only by hiding all four action
                        // buttons; any other status shows them.
                        if (git.Status == "Issued Permit")
                        {
                            btnSubmit.Visible = false;
                            btnUpdate.Visible = false;
                            btnDelete.Visible = false;
                            btnCancel.Visible = false;
                        }
                        else
                        {
                            btnSubmit.Visible = true;
                            btnUpdate.Visible = true;
                            btnDelete.Visible = true;
                            btnCancel.Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs for each grid row as it binds; header, footer and pager rows are skipped.
        /// </summary>
        protected void SchRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Column 2 is expected to hold a date, and its text is reformatted to the current
                // culture's short date. Text that does not parse as a date throws here.
                TableCell tcDate = e.Row.Cells[2];
                tcDate.Text = Convert.ToDateTime(tcDate.Text).ToShortDateString();
            }
        }

        /// <summary>
        /// Adds a new schedule row for the application, built from the trimmed form fields.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                if (pID > 0)
                {
                    Schedule_Emp saObj = new Schedule_Emp();

                    Schedule_Emp getAppNo = saObj.GetAppNo((int)pID);

                    saObj.Application_No = getAppNo.Application_No;
                    saObj.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                    saObj.Travel_From = txtFrom.Text.Trim();
                    saObj.Travel_To = txtTo.Text.Trim();
                    saObj.Travel_Time_From = txtTFrom.Text.Trim();
                    saObj.Travel_Time_To = txtTTo.Text.Trim();
                    // int.Parse throws FormatException on empty or non-numeric text such as "12
                    // km", and the catch below handles it.
                    saObj.Distance = int.Parse(txtDistance.Text.Trim());
                    saObj.Parking_Place = txtPlace.Text.Trim();
                    // The unboxing cast needs Session["EID"] to hold a boxed long; a missing value
                    // or an int throws and ends in the catch.
                    saObj.AuditBy = (long)Session["EID"];

                    saObj.AddSchedule(saObj);
                    Alert(this.Page, "Schedule successfully added");
                }
            }
            catch (Exception ex)
            {
                // Any failure (bad date, bad distance, session value or data-layer error) is
                // written as raw text into the response, and no alert is shown.
                Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Updates the schedule whose radio button is checked, using the values now in the form,
        /// and runs only when the page validators pass.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long schNo = 0;
                    bool chkedVal = true;
                    RadioButton rbChk;
                    // Scans the rows of the current grid page only; if more than one is checked,
                    // the last one wins. Column 1 holds the schedule number.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        rbChk = (RadioButton)row.FindControl("rbDept");
                        if (rbChk.Checked == true)
                        {
                            schNo = long.Parse(row.Cells[1].Text);
                            chkedVal = false;
                        }
                    }

                    // chkedVal starts true and turns false when a checked row is found, so this
                    // branch means a row was selected.
                    if (!chkedVal == true)
                    {
                        if (pID > 0)
                        {
                            Schedule_Emp saObj = new Schedule_Emp();
                            Schedule_Emp getAppNo = saObj.GetAppNo((int)pID);

                            // The selected schedule number is passed in Permit_NO, which
                            // identifies the row to update.
                            saObj.Permit_NO = schNo;
                            saObj.Application_No = getAppNo.Application_No;
                            saObj.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                            saObj.Travel_From = txtFrom.Text.Trim();
                            saObj.Travel_To = txtTo.Text.Trim();
                            saObj.Travel_Time_From = txtTFrom.Text.Trim();
                            saObj.Travel_Time_To = txtTTo.Text.Trim();
                            saObj.Distance = int.Parse(txtDistance.Text.Trim());
                            saObj.Parking_Place = txtPlace.Text.Trim();
                            saObj.AuditBy = (long)Session["EID"];

                            saObj.UpdateSchedule(saObj);
                            Alert(this.Page, "Schedule successfully updated");
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the schedule");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Rebinds the grid for the new page index, since view state alone would still show the old
        /// rows. Unlike Page_Load, it does not test pID &gt; 0 before the lookup.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            Schedule_Emp schObj = new Schedule_Emp();

            Schedule_Emp getAppNo = schObj.GetAppNo((int)pID);
            txtApp.Text = getAppNo.Application_No;
            schObj.Application_No = getAppNo.Application_No;

            gvDept.DataSource = schObj.GetSchedules();
            gvDept.DataBind();
        }

        /// <summary>
        /// Postback handler for each row's radio button. Clearing every row first leaves only the
        /// clicked one checked, because each row's button sits in its own naming container.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long schNo = 0;
            foreach (GridViewRow items in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)items.FindControl("rbDept");
                rb.Checked = false;
            }

            RadioButton rb1 = (RadioButton)sender;
            // The sender's NamingContainer is the grid row that holds it, and the schedule number
            // is read from that row.
            GridViewRow row1 = (GridViewRow)rb1.NamingContainer;

            RadioButton rb11 = (RadioButton)row1.FindControl("rbDept");
            rb11.Checked = true;

            schNo = long.Parse(row1.Cells[1].Text);

            Schedule_Emp schObj = new Schedule_Emp();
            Schedule_Emp getAppNo = schObj.GetAppNo((int)pID);
            Schedule_Emp getScheduleDetails = schObj.GetScheduleNo((int)schNo);

            // The form is filled only when both lookups return a record; otherwise the current
            // form text stays.
            if (getAppNo != null && getScheduleDetails != null)
            {
                txtApp.Text = getScheduleDetails.Application_No;
                txtFDate.Text = getScheduleDetails.Travel_Date.ToShortDateString();
                txtFrom.Text = getScheduleDetails.Travel_From;
                txtTo.Text = getScheduleDetails.Travel_To;
                txtTFrom.Text = getScheduleDetails.Travel_Time_From;
                txtTTo.Text = getScheduleDetails.Travel_Time_To;
                txtDistance.Text = Convert.ToString(getScheduleDetails.Distance);
                txtPlace.Text = getScheduleDetails.Parking_Place;
            }
        }

        /// <summary>
        /// Deletes the checked schedule, finding it the same way as btnUpdate_Click and pairing it
        /// with the application number from pID.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long schNo = 0;
            bool chkedVal = true;
            RadioButton rbChk;
            foreach (GridViewRow row in gvDept.Rows)
            {
                rbChk = (RadioButton)row.FindControl("rbDept");
                if (rbChk.Checked == true)
                {
                    schNo = long.Parse(row.Cells[1].Text);
                    chkedVal = false;
                }
            }

            if (!chkedVal == true)
            {
                Schedule_Emp saObj = new Schedule_Emp();
                if (pID > 0)
                {
                    Schedule_Emp getAppNo = saObj.GetAppNo((int)pID);
                    saObj.Permit_NO = schNo;
                    saObj.Application_No = getAppNo.Application_No;
                    // A schedule number of 0 or less deletes nothing and shows no message.
                    if (schNo > 0)
                    {
                        saObj.DeleteSchedule(schNo, getAppNo.Application_No);
                        Alert(this.Page, "Existing schedule successfully deleted");
                    }
                }
            }
            else
            {
                Alert1(this.Page, "Please select the schedule");
            }
        }

        /// <summary>
        /// Reloads the page by GET with the same pID, which drops unsaved form values and any row
        /// selection.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("VAESchedules.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// Shows the message in a browser alert, then navigates back to this page with pID so the
        /// grid is rebound from stored schedules.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            // The message is placed inside a single-quoted script string as is, so it must not
            // contain a quote or a line break.
            string script = "alert('" + message + "');" + "window.location='VAESchedules.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "';";
            // Both helpers register under the same type and the key "ALPS", so within one request
            // only the first script registered is emitted.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message without navigating, so the form contents and the row selection stay as
        /// they are.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed access to the master page; the cast throws if the page runs under a master of
        /// another type.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
