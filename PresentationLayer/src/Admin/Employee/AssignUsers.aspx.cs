/*
 * Lets an admin hand one employee's designation to another between two dates, and later remove
 * that hand-over. Each request first checks the session and loads the caller's rights for this
 * screen, keeping them in pageRights for the delete handler. Registering reads both employees'
 * current designation lists, records the assignment, marks the source employee inactive and
 * appends the source's designation to the target's comma-separated list. Deleting reverses this by
 * removing the source's status code from that list. The two drop-downs are chained, so the target
 * list is rebuilt from whichever source employee is selected.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using System.Collections.Generic;

namespace PresentationLayer.Admin.Employee
{
    public partial class AssignUsers : System.Web.UI.Page
    {
        /// <summary>
        /// Set in Page_Load on every request, which runs before control events, so lnkView_Click
        /// can read it. It stays null when no rights record is found.
        /// </summary>
        private ARights pageRights;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A visitor with no designation in session is sent to the start page;
            // Response.Redirect with one argument ends the request, so the session reads below are
            // not reached.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            //Access type for User rights
            ARights meTBL = new ARights();
            string userCode = "";
            string screenCode = "";
            userCode = Session["RCODE"].ToString();
            // The screen code comes from a per-user lookup; if none is found, the rights query
            // runs with an empty screen code.
            ARights scrncode = meTBL.GetScreen_EMP_Trans(userCode);
            if (scrncode != null)
            {
                screenCode = scrncode.MCode;
            }
            ARights myRights = meTBL.GetScreen(userCode, screenCode, "Assign User (Admin)");
            pageRights = myRights;
            if (myRights != null)
            {
                // A user with none of the four rights is sent away. Only the Add right controls
                // the register button, so a user with only View still sees the grid.
                if (myRights.Add == "N" && myRights.Update == "N" && myRights.Delete == "N" && myRights.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }

                if (myRights.Add == "Y")
                {
                    btnReg.Visible = true;
                }
                else
                {
                    btnReg.Visible = false;
                }

            }

            lbldesi.Text = Session["Designation"].ToString() + " - ";
            Master.lbl_User = Session["EFullName"].ToString();
            if (!IsPostBack)
            {
                // The source list must be filled before dynamicTUser, which reads its selection.
                // On this first pass the placeholder is selected, so the target list holds only
                // its own placeholder.
                dynamicFUser();

                dynamicTUser();

                Page.DataBind();

                cmpVal.Validate();

                AUSer dtAss = new AUSer();
                // Loads every assignment for the grid; the same query is repeated on paging.
                gvAssign.DataSource = dtAss.GetAssignUsers_Admin();
                gvAssign.DataBind();

            }

        }

        protected void btnReg_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    cmpVal.Validate();

                    string sNTDetailsID = "";
                    AUSer asignUser = new AUSer();
                    UserDetails AUDetails = new UserDetails();

                    //check already assigned the user or not
                    if (asignUser.IsValidAssign(int.Parse(ddlFUser.SelectedValue)))
                    {
                        // When IsValidAssign returns true for the source employee, nothing is
                        // saved and the user is told to delete the existing assignment first.
                        Alert1(this.Page, "You already assigned user, first delete the user then assign it");
                    }
                    else
                    {

                        //transfer details insert to 'ASSIGN USER' table

                        asignUser.From_Date = Convert.ToDateTime(txtFDate.Text);
                        asignUser.To_Date = Convert.ToDateTime(txtTDate.Text);
                        asignUser.Assign_From = int.Parse(ddlFUser.SelectedValue);
                        asignUser.Assign_To = int.Parse(ddlTUser.SelectedValue);
                        asignUser.Assign_Status = "Active";
                        asignUser.AuditBy = 0;


                        //user details update
                        UserDetails userFDetails = AUDetails.GetAssignDetails(int.Parse(ddlFUser.SelectedValue));
                        // Both employees' details are read before any update, because the combined
                        // list below is built from their values before this assignment.
                        UserDetails userTDetails = AUDetails.GetAssignDetails(int.Parse(ddlTUser.SelectedValue));

                        string bookDetails = "";
                        if (!string.IsNullOrEmpty(userFDetails.Assign_Designation))
                        {
                            bookDetails = userFDetails.Assign_Designation;
                        }

                        // A comma in the source's list means the source already holds another
                        // designation, and chaining is refused. An empty or single-entry list
                        // splits to one element and passes: "" gives [""] and "12" gives ["12"],
                        // while "12,7" gives two elements and is rejected.
                        string[] newRequisitionCount = bookDetails.Split(',');
                        if (newRequisitionCount.Length > 1)
                        {
                            Alert1(this.Page, "You cannot assined, Someboday assigned to you");
                        }
                        else
                        {

                            // The target's new list is its current list followed by the source's,
                            // and an empty list on either side is replaced by that employee's own
                            // Status_Code. Target empty with status 5 and source empty with status
                            // 9 gives "5,9"; target "5,3" and source empty with status 9 gives
                            // "5,3,9".
                            if (!string.IsNullOrEmpty(userTDetails.Assign_Designation) && !string.IsNullOrEmpty(userFDetails.Assign_Designation))
                            {
                                sNTDetailsID = userTDetails.Assign_Designation + "," + userFDetails.Assign_Designation;
                            }
                            else if (string.IsNullOrEmpty(userTDetails.Assign_Designation) && string.IsNullOrEmpty(userFDetails.Assign_Designation))
                            {
                                sNTDetailsID = userTDetails.Status_Code + "," + Convert.ToString(userFDetails.Status_Code);
                            }
                            else if (string.IsNullOrEmpty(userTDetails.Assign_Designation) && !string.IsNullOrEmpty(userFDetails.Assign_Designation))
                            {
                                sNTDetailsID = userTDetails.Status_Code + "," + userFDetails.Assign_Designation;
                            }
                            else
                            {
                                sNTDetailsID = userTDetails.Assign_Designation + "," + Convert.ToString(userFDetails.Status_Code);
                            }

                            //assign user details save
                            asignUser.AddAssignUser(asignUser);


                            // update from user desigination status                    
                            AUDetails.Emp_Details_ID = int.Parse(ddlFUser.SelectedValue);
                            // One AUDetails object carries both updates, and its id and status
                            // fields are overwritten between the two calls, so the source update
                            // must be sent before the fields switch to the target.
                            AUDetails.Emp_Status = "InActive";

                            AUDetails.UpdateFAssignDetails(AUDetails);


                            // update to user desigination status
                            AUDetails.Emp_Details_ID = int.Parse(ddlTUser.SelectedValue);
                            AUDetails.Emp_Status = "Active";
                            // The target becomes active and receives the combined list, which
                            // lnkView_Click later splits to undo this assignment.
                            AUDetails.Assign_Designation = sNTDetailsID;

                            AUDetails.UpdateTAssignDetails(AUDetails);



                            // Alert2 reloads the page so the grid and drop-downs are rebuilt.
                            Alert2(this.Page, "Assign user successfully added");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is written into the response, including an unparseable date or
                    // an empty drop-down value passed to int.Parse. Steps that completed before
                    // the failure stay in place.
                    Response.Write(ex.Message);
                }
            }
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            // A null rights record lets deletion through; only a Delete right other than "Y" stops
            // it.
            if (pageRights != null && pageRights.Delete != "Y")
            {
                Alert1(this.Page, "You do not have rights to delete");
                return;
            }
            AUSer asignA = new AUSer();
            UserDetails assignU = new UserDetails();
            // The clicked link's grid row is found through its naming container, and that row's
            // lblID label holds the assignment id.
            GridViewRow gvRow = (GridViewRow)((LinkButton)sender).NamingContainer;

            Label lblID = (Label)gvRow.FindControl("lblID");

            //assing details to 'ASSIGNUSER' class getdetails
            AUSer getAssign = asignA.GetDelAssign(int.Parse(lblID.Text));

            // Nothing happens when no assignment matches the id.
            if (getAssign != null)
            {

                Int64 From_User = getAssign.Assign_From;
                Int64 To_User = getAssign.Assign_To;

                //get status code
                UserDetails fromUser = assignU.GetStatus(From_User);
                UserDetails toUser = assignU.GetStatus(To_User);


                UserDetails tDetails = assignU.GetAssignDetails(To_User);

                Int64 frmStatusCode = fromUser.Status_Code;
                string toDesignation = tDetails.Assign_Designation;
                string sTDetailsID = "";
                string[] toStatusCode = toDesignation.Split(',');

                // Rebuilds the target's list without any entry equal to the source's status code
                // and keeps the others in order. With source status 9, "5,9,11" gives "5,11" and
                // "5,9" gives "5".
                for (int i = 0; i < toStatusCode.Length; i++)
                {
                    if (toStatusCode[i].ToString() == frmStatusCode.ToString())
                    {

                    }
                    else
                    {
                        if (string.IsNullOrEmpty(sTDetailsID))
                        {
                            sTDetailsID = toStatusCode[i].ToString();
                        }
                        else
                        {
                            sTDetailsID = sTDetailsID + "," + toStatusCode[i].ToString();
                        }
                    }
                }


                // The entry count decides how the target is restored. One entry means the target
                // is back to its own designation and is reset by UpdateDelToDetails; an empty
                // string still splits to one element and takes the same path. Two or more entries
                // keep the shortened list through UpdateDelParToDetails.
                string[] toDetails = sTDetailsID.Split(',');

                // update from user desigination status
                assignU.UpdateDelFromDetails(From_User);


                // update to user desigination status
                if (toDetails.Length < 2)
                {
                    assignU.UpdateDelToDetails(To_User);
                }
                else
                {
                    assignU.Emp_Details_ID = To_User;
                    assignU.Assign_Designation = sTDetailsID;
                    assignU.UpdateDelParToDetails(assignU);
                }


                // The assignment record itself is marked deleted last, after both employees are
                // updated.
                asignA.UpdateDeleteAssignStatus(int.Parse(lblID.Text));

                Alert2(this.Page, "Assigned user successfully deleted");

            }
        }

        protected void gvAssign_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // A DataSource set in code is not kept across postbacks, so each page change
            // re-queries and rebinds.
            gvAssign.PageIndex = e.NewPageIndex;

            AUSer dtAss = new AUSer();
            gvAssign.DataSource = dtAss.GetAssignUsers_Admin();
            gvAssign.DataBind();
        }

        protected void assignRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Columns 2 and 3 of each data row hold the from and to dates, shown as the server
                // culture's short date. Text that is not a date makes Convert.ToDateTime throw.
                TableCell DateCell = e.Row.Cells[2];
                TableCell DateCell1 = e.Row.Cells[3];

                DateCell.Text = Convert.ToDateTime(DateCell.Text).ToShortDateString();
                DateCell1.Text = Convert.ToDateTime(DateCell1.Text).ToShortDateString();
            }
        }

        #region Events
        /// <summary>
        /// The three alerts differ only in what follows the message: Alert goes to the dashboard,
        /// Alert1 stays on the page, and Alert2 reloads this screen. All use the key
        /// "MyApplication", so only the first one registered in a request is emitted. The message
        /// is placed unchanged inside a single-quoted script string.
        /// </summary>
        public void Alert(System.Web.UI.Page page, String message)
        {
            String script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(),
                    "MyApplication", script, true);
        }

        public void Alert1(System.Web.UI.Page page, String message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(),
                    "MyApplication", script, true);
        }

        public void Alert2(System.Web.UI.Page page, String message)
        {
            String script = "alert('" + message + "');window.location='AssignUser.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(),
                    "MyApplication", script, true);
        }

        public void dynamicFUser()
        {
            UserDetails userObj = new UserDetails();
            List<UserDetails> userDetails = userObj.GetAssignUsers_From_Admin();

            ddlFUser.Items.Clear();
            // The placeholder has an empty value, which dynamicTUser treats as no source chosen. A
            // null result leaves only the placeholder.
            ddlFUser.Items.Add(new ListItem("Select From User", ""));
            if (userDetails != null)
            {
                foreach (UserDetails user in userDetails)
                {
                    ddlFUser.Items.Add(new ListItem(user.Full_Name, Convert.ToString(user.Emp_Details_ID)));
                }
            }
        }

        public void dynamicTUser()
        {


            ddlTUser.Items.Clear();
            ddlTUser.Items.Add(new ListItem("Select To User", ""));

            // The target list is filled only once a source employee is picked, using that
            // employee's status code and id to query eligible targets.
            if (ddlFUser.SelectedValue != "")
            {
                UserDetails userObj = new UserDetails();

                //to get status_code
                UserDetails fDetails = userObj.GetStatus(int.Parse(ddlFUser.SelectedValue));


                List<UserDetails> userDetails = userObj.GetAssignUsers_To_Admin_New(fDetails.Status_Code, int.Parse(ddlFUser.SelectedValue));

                if (userDetails != null)
                {
                    foreach (UserDetails user in userDetails)
                    {
                        ddlTUser.Items.Add(new ListItem(user.Full_Name, Convert.ToString(user.Emp_Details_ID)));
                    }
                }

            }

        }

        protected void ddlFUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the source employee makes the target list stale, so it is rebuilt here.
            dynamicTUser();
        }
        #endregion

        #region Code to get the Master Page property


        /// <summary>
        /// Gets a reference to the default.master master page
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                // Page_Load sets the user label through this cast, and a master page of another
                // type makes the cast throw.
                return (Default1_custom)base.Master;
            }
        }
        #endregion

    }
}
