/*
 * Code-behind for a page that lists, adds, edits and deletes the travel schedules of one permit
 * application, identified by the pID query-string value. Page_Load runs on every request: it
 * decodes pID into the pID field, which every handler later reads, and sends the user to the
 * dashboard when the permit belongs to another transporter. On first load it fills the grid,
 * applies Swahili labels when the stored preference asks for them, and hides the edit buttons once
 * the permit is issued. Selecting a grid row's radio button copies that schedule into the form.
 * Update and Delete act on the checked row, and each successful change ends with a script that
 * reloads the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;


using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Permit
{
    public partial class VASchedules : System.Web.UI.Page
    {
        /// <summary>
        /// Decoded permit id. It is set in Page_Load on every request, including postbacks, so the
        /// event handlers see it after Page_Load has run; it stays 0 when the query string has no
        /// pID.
        /// </summary>
        public long pID;
        //data objects and entities
        
        public string lang = "";
        private Registration empUser = new Registration();
        public Default1 Master
        {
            get
            {
                return (Default1)base.Master;
            }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // A decoded value that is not numeric throws here, and Page_Load does not catch
                // it.
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            // A null result skips the ownership check and lets the page continue. Otherwise the
            // permit's Transporter_ID and the session TID are compared as strings, so any
            // mismatch, including a missing session TID, redirects.
            NewPermit owner = new NewPermit().GePDetails(pID);
            if (owner != null && owner.Transporter_ID.ToString() != Convert.ToString(Session["TID"]))
            {
                Response.Redirect("Dashboard.aspx");
            }
            
            if (!Page.IsPostBack)
            {
                // The login check runs only on the first load, after the ownership lookup has
                // already run.
                if (Session["Contact"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                if (pID > 0)
                {
                    Schedule sdata = new Schedule();
                    NewPermit pm = new NewPermit();
                    NewPermit pm1 = pm.GePDetails(pID);

                    // The application number found for pID selects which schedules GetSchedules
                    // returns for the grid.
                    Schedule ss = sdata.GetAppNo((int)pID);
                    txtApp.Text = ss.Application_No;
                    sdata.Application_No = ss.Application_No;

                    gvDept.DataSource = sdata.GetSchedules();
                    gvDept.DataBind();

                    //added new now for language translations
                    try
                    {
                        // The language preference is read from the Veh_Reg_No property of the
                        // record that GetLanguage returns; lang stays empty when there is no
                        // record. The cast throws if the session TID is missing, and the empty
                        // catch below then leaves the default labels in place.
                        BusinessLayer.BusinessEntities.Transporter.Registration dt1 = empUser.GetLanguage((long)Session["TID"]);
                        if (dt1 != null)
                        {
                            lang = dt1.Veh_Reg_No;
                        }

                        Language_Travel lp = new Language_Travel();
                        // Only the link for the other language is shown: in Swahili the Swahili
                        // link is hidden, otherwise the English link is hidden.
                        if (lang == "swahili")
                        {
                            //display swahili
                            lnkSwahili.Visible = false;

                            if (lp.ValidateTravel())
                            {
                                Language_Travel dt = lp.GetTravelDetails();
                                if (dt != null)
                                {
                                    lblTS.Text = dt.Other1;
                                    lblANo.Text = dt.AppNo;
                                    lblTDate.Text = dt.TDate;

                                    lblTFrom.Text = dt.TFrom;
                                    lblTTo.Text = dt.TTo;
                                    lblTTFrom.Text = dt.TTFrom;

                                    lblTTTo.Text = dt.TTTo;
                                    lblDistance.Text = dt.Distance;
                                    lblParking.Text = dt.Parking;

                                    btnSubmit.Text = dt.Create;
                                    btnUpdate.Text = dt.Update;
                                    btnDelete.Text = dt.Delete;
                                    btnCancel.Text = dt.Cancel;

                                    // Header indexes 2 to 8 match the data columns;
                                    // SchRowDataBound formats column 2, and the handlers parse the
                                    // schedule number from column 1. HeaderRow is null when the
                                    // grid has no header, and the resulting exception is swallowed
                                    // by the catch below.
                                    gvDept.HeaderRow.Cells[2].Text = dt.TDate;
                                    gvDept.HeaderRow.Cells[3].Text = dt.TFrom;
                                    gvDept.HeaderRow.Cells[4].Text = dt.TTo;
                                    gvDept.HeaderRow.Cells[5].Text = dt.TTFrom;
                                    gvDept.HeaderRow.Cells[6].Text = dt.TTTo;
                                    gvDept.HeaderRow.Cells[7].Text = dt.Distance;
                                    gvDept.HeaderRow.Cells[8].Text = dt.Parking;
                                }
                            }

                        }
                        else
                        {
                            lnkEnglish.Visible = false;
                        }
                    }
                    catch
                    {
                    }
                    // Navigation links carry pID through GetEncryptedData, while this page reads
                    // pID back through DecodeFrom64.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblasch.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Travel Schedule</a>";

                    

                    if (pm1 != null)
                    {
                        // The exact status text "Issued Permit" makes the schedule read-only by
                        // hiding all four action buttons. Any other status shows them.
                        if (pm1.Status=="Issued Permit")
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

        protected void SchRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped. Only data rows have a date in column 2,
            // which is reduced to the short date form of the current culture. A cell that is not a
            // date throws here.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tc = e.Row.Cells[2];
                tc.Text = Convert.ToDateTime(tc.Text).ToShortDateString();
            }
        }
        
       

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // pID is read from the query string again, with the same result Page_Load
                    // already stored.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                if (pID > 0)
                {
                    Schedule sd = new Schedule();

                    Schedule ss = sd.GetAppNo((int)pID);

                    sd.Application_No = ss.Application_No;
                    // A date or distance that cannot be parsed, for example the distance "12 km",
                    // throws. The catch writes the message into the response, and nothing is
                    // saved.
                    sd.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                    sd.Travel_From = txtFrom.Text.Trim();
                    sd.Travel_To = txtTo.Text.Trim();
                    sd.Travel_Time_From = txtTFrom.Text.Trim();
                    sd.Travel_Time_To = txtTTo.Text.Trim();
                    sd.Distance = int.Parse(txtDistance.Text.Trim());
                    sd.Parking_Place = txtPlace.Text.Trim();
                    sd.AuditBy = (long)Session["TID"];
                    sd.AddSchedule(sd);


                    Alert(Page, "Schedule successfully added");
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Page.IsValid needs the page's validators to have run; without validation it throws, and
        /// it is not inside the try.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long sno = 0;
                    bool sel = true;
                    // If several rows were checked, the last one would win. rbDept_CheckedChanged
                    // clears all the others, so normally at most one row is checked.
                    foreach (GridViewRow gvr in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)gvr.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // Column 1 holds the schedule number. The sel flag turns false once
                            // any checked row is found.
                            sno = long.Parse(gvr.Cells[1].Text);
                            sel = false;
                        }
                    }
                    if (!sel)
                    {
                        if (pID > 0)
                        {
                            Schedule su = new Schedule();
                            Schedule ss = su.GetAppNo((int)pID);

                            su.SNO = sno;
                            su.Application_No = ss.Application_No;
                            su.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                            su.Travel_From = txtFrom.Text.Trim();
                            su.Travel_To = txtTo.Text.Trim();
                            su.Travel_Time_From = txtTFrom.Text.Trim();
                            su.Travel_Time_To = txtTTo.Text.Trim();
                            su.Distance = int.Parse(txtDistance.Text.Trim());
                            su.Parking_Place = txtPlace.Text.Trim();
                            su.AuditBy = (long)Session["TID"];
                            su.UpdateSchedule(su);


                            Alert(Page, "Schedule successfully updated");
                        }
                    }
                    else
                    {
                        Alert1(Page, "Please select the schedule");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }


        }

        /// <summary>
        /// DataBind rebuilds the header row from the column definitions, so the Swahili header
        /// texts are applied again after each page change. The pID used here comes from Page_Load
        /// on this postback.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            gvDept.PageIndex = e.NewPageIndex;
            Schedule sdata = new Schedule();
            Schedule ss = sdata.GetAppNo((int)pID);
            txtApp.Text = ss.Application_No;
            sdata.Application_No = ss.Application_No;
            gvDept.DataSource = sdata.GetSchedules();
            gvDept.DataBind();

            //added new now for language translations
            try
            {
                BusinessLayer.BusinessEntities.Transporter.Registration dt1 = empUser.GetLanguage((long)Session["TID"]);
                if (dt1 != null)
                {
                    lang = dt1.Veh_Reg_No;
                }

                Language_Travel lp = new Language_Travel();
                if (lang == "swahili" && lp.ValidateTravel())
                {
                    Language_Travel dt = lp.GetTravelDetails();
                    if (dt != null)
                    {
                        gvDept.HeaderRow.Cells[2].Text = dt.TDate;
                        gvDept.HeaderRow.Cells[3].Text = dt.TFrom;
                        gvDept.HeaderRow.Cells[4].Text = dt.TTo;
                        gvDept.HeaderRow.Cells[5].Text = dt.TTFrom;
                        gvDept.HeaderRow.Cells[6].Text = dt.TTTo;
                        gvDept.HeaderRow.Cells[7].Text = dt.Distance;
                        gvDept.HeaderRow.Cells[8].Text = dt.Parking;

                    }

                }
            }
            catch
            {
            }


        }

        /// <summary>
        /// All radio buttons are cleared first, so the grid behaves as a single-choice list. The
        /// sender's NamingContainer is then used to find the row that raised the event.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long sno = 0;
            foreach (GridViewRow gvr in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)gvr.FindControl("rbDept");
                rb.Checked = false;
            }

            RadioButton rbn = (RadioButton)sender;
            GridViewRow gvDeptrow = (GridViewRow)rbn.NamingContainer;
            RadioButton rb1 = (RadioButton)gvDeptrow.FindControl("rbDept");
            rb1.Checked = true;
            sno = long.Parse(gvDeptrow.Cells[1].Text);
            Schedule sd = new Schedule();
            Schedule ss = sd.GetAppNo((int)pID);
            // Both lookups must return a record before the form is filled. Only the schedule
            // record supplies the values, including its own application number.
            Schedule sf = sd.GetScheduleNo((int)sno);

            if (ss != null && sf != null)
            {
                txtApp.Text = sf.Application_No;
                txtFDate.Text = sf.Travel_Date.ToShortDateString();
                txtFrom.Text = sf.Travel_From;
                txtTo.Text = sf.Travel_To;
                txtTFrom.Text = sf.Travel_Time_From;
                txtTTo.Text = sf.Travel_Time_To;
                txtDistance.Text = Convert.ToString(sf.Distance);
                txtPlace.Text = sf.Parking_Place;

            }
        }

        /// <summary>
        /// Unlike Update, Delete does not check Page.IsValid. A selected row whose schedule number
        /// is 0 or less is skipped silently.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long sno = 0;
            bool sel = true;
            foreach (GridViewRow gvr in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)gvr.FindControl("rbDept");
                if (rb.Checked)
                {
                    sno = long.Parse(gvr.Cells[1].Text);
                    sel = false;
                }
            }
            if (!sel)
            {
                Schedule sd = new Schedule();
                if (pID > 0)
                {
                    Schedule ss = sd.GetAppNo((int)pID);
                    sd.SNO = sno;
                    sd.Application_No = ss.Application_No;
                    if (sno > 0)
                    {
                        // The delete is scoped by both the schedule number and the application
                        // number of this permit.
                        sd.DeleteSchedule(sno, ss.Application_No);
                        Alert(Page, "Existing schedule successfully deleted");
                    }
                }
            }
            else
            {
                Alert1(Page, "Please select the schedule");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page's own address discards the postback state and the form
            // input, and Page_Load then reloads the grid.
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }

        /// <summary>
        /// The alert is followed by navigation back to this page, so the grid and button states
        /// reload after a change. The message is placed between single quotes, so a message
        /// containing a quote would break the script.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "';";
            // Both alert helpers register under the same type and key "ALPS", so only the first
            // registration in a request is rendered.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// The alert only shows the message and does not reload, so the form input is kept.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
           // The preference is saved first, and the redirect then makes Page_Load run as a first
           // load, which applies the new language to labels, buttons and grid headers.
           empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }

        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            // Same flow as the English link, storing "swahili", which is the value Page_Load
            // compares against.
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
    }
}
