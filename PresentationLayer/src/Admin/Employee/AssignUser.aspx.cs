/*
 * Records an assignment from the signed-in employee to another user for a date range, and deletes
 * such assignments. Page_Load checks Session["Designation"], reads the "Assign User" screen rights
 * for Session["RCODE"] to decide whether btnReg shows, and on first load fills both drop-downs and
 * the grid of existing assignments. btnReg_Click saves the assignment, marks the from-user
 * InActive and the to-user Active, and stores on the to-user a comma list holding both users'
 * levels. lnkView_Click undoes this by removing the from-user's Status_Code from that list.
 * Session["EID"] identifies the acting user throughout.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin.Employee
{
    public class AssignUser : System.Web.UI.Page
    {
        protected System.Web.UI.UpdatePanel upAssignUser;
        protected System.Web.UI.WebControls.Label lbldesi;
        protected System.Web.UI.WebControls.DropDownList ddlFUser;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvFUser;
        protected System.Web.UI.WebControls.DropDownList ddlTUser;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvTUser;
        protected System.Web.UI.WebControls.TextBox txtFDate;
        protected System.Web.UI.WebControls.ImageButton iPopup;
        protected AjaxControlToolkit.CalendarExtender Calendar1;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        protected System.Web.UI.WebControls.CompareValidator cmpFDate;
        protected System.Web.UI.WebControls.TextBox txtTDate;
        protected System.Web.UI.WebControls.ImageButton iPopup1;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.CompareValidator cmpVal;
        protected System.Web.UI.WebControls.Button btnReg;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.GridView gvAssign;

        protected void Page_Load(object sender, EventArgs e)
        {           
            // Response.Redirect with one argument ends the request, so the Session reads below run
            // only when Designation is set.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights a = new ARights();          
            string ecode = String.Empty;
            string mcode = String.Empty;           
            ecode = Session["RCODE"].ToString();
            // The employee transaction screen for this role code supplies the module code; when it
            // is null, mcode stays empty and GetScreen is still called with it.
            ARights aa = a.GetScreen_EMP_Trans(ecode);
            if (aa != null)
            {
                mcode = aa.MCode;
            }
            ARights Arights = a.GetScreen(ecode, mcode, "Assign User");
            // When GetScreen returns null, nothing is redirected and btnReg keeps the visibility
            // set in the markup.
            if (Arights != null)
            {
                // A role with all four rights set to "N" is sent away; View alone is enough to
                // stay on the page, but only Add shows the submit button.
                if (Arights.Add == "N" && Arights.Update == "N" && Arights.Delete == "N" && Arights.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                else if (Arights.Add == "Y")
                {
                    btnReg.Visible = true;
                }
                else
                {
                    btnReg.Visible = false;
                }
            }

            UserDetails u = new UserDetails();
            AUSer au = new AUSer();          
            // UpdateTime runs on every request, postbacks included, for the signed-in employee.
            u.Emp_Details_ID = Convert.ToInt32(Session["EID"].ToString());
            u.UpdateTime(u);
            lbldesi.Text = Session["Designation"].ToString() + " - ";
            Master.lbl_User = Session["EFullName"].ToString();
            if (!Page.IsPostBack)
            {
                dynamicFUser();
                dynamicTUser();
                // Page.DataBind resolves the page's binding expressions before cmpVal is checked.
                Page.DataBind();
                cmpVal.Validate();
                gvAssign.DataSource = au.GetAssignUsers(Convert.ToInt32(Session["EID"].ToString()));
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
                    string assign = "";
                    AUSer a = new AUSer();
                    UserDetails u = new UserDetails();
                    // A from-user who already has an assignment is stopped here, so each employee
                    // holds at most one through this page.
                    if (a.IsValidAssign(Convert.ToInt32(Session["EID"].ToString())))
                    {
                        Alert1(this.Page, "You already assigned user, first delete the user then assign it");
                    }
                    else
                    {
                        // Convert.ToDateTime throws FormatException on text that is not a date;
                        // the catch below writes its message to the response.
                        a.From_Date = Convert.ToDateTime(txtFDate.Text);
                        a.To_Date = Convert.ToDateTime(txtTDate.Text);
                        // Assign_From comes from the session, not ddlFUser; dynamicFUser only ever
                        // offers the session user, so both name the same employee.
                        a.Assign_From = Convert.ToInt32(Session["EID"].ToString());
                        a.Assign_To = Convert.ToInt32(ddlTUser.SelectedValue);
                        a.Assign_Status = "Active";
                        // The unboxing cast requires Session["EID"] to hold a long; any other
                        // boxed type throws InvalidCastException.
                        a.AuditBy = (long)Session["EID"];
                        UserDetails fu = u.GetAssignDetails(Convert.ToInt32(ddlFUser.SelectedValue));
                        UserDetails tu = u.GetAssignDetails(Convert.ToInt32(ddlTUser.SelectedValue));//assigned to

                        string Leveldesc = "";
                        if (string.IsNullOrEmpty(fu.Assign_Designation) == false)
                        {
                            Leveldesc = fu.Assign_Designation;
                        }
                        // An empty Leveldesc splits to one empty entry, so only a list with a
                        // comma is rejected: "" and "7" pass, while "7,4" gives two entries and
                        // shows the alert.
                        string[] eminlevel = Leveldesc.Split(',');
                        if (eminlevel.Length > 1)
                        {
                            Alert1(this.Page, "You cannot assined, Someboday assigned to you");
                        }
                        else
                        {
                            // Each side contributes its Assign_Designation when set, otherwise its
                            // Status_Code, with the to-user's part first. Example: tu has no list
                            // and Status_Code 4, fu has "7", so the third branch gives "4,7".
                            if (string.IsNullOrEmpty(tu.Assign_Designation) == false && string.IsNullOrEmpty(fu.Assign_Designation) == false)
                            {
                                assign = tu.Assign_Designation + "," + fu.Assign_Designation;
                            }
                            else if (string.IsNullOrEmpty(tu.Assign_Designation) == true && string.IsNullOrEmpty(fu.Assign_Designation) == true)
                            {
                                assign = tu.Status_Code + "," + Convert.ToString(fu.Status_Code);
                            }
                            else if (string.IsNullOrEmpty(tu.Assign_Designation) == true && string.IsNullOrEmpty(fu.Assign_Designation) == false)
                            {
                                assign = tu.Status_Code + "," + fu.Assign_Designation;
                            }
                            else
                            {
                                assign = tu.Assign_Designation + "," + Convert.ToString(fu.Status_Code);
                            }
                            // The assignment row is saved first, then the from-user is set
                            // InActive and the to-user Active. The same UserDetails object is
                            // reused, so Assign_Designation is set only before the second update.
                            a.AddAssignUser(a);
                            u.Emp_Details_ID = Convert.ToInt32(Session["EID"].ToString());
                            u.Emp_Status = "InActive";
                            u.UpdateFAssignDetails(u);

                            u.Emp_Details_ID = Convert.ToInt32(ddlTUser.SelectedValue);
                            u.Emp_Status = "Active";
                            u.Assign_Designation = assign;
                            u.UpdateTAssignDetails(u);
                            Alert(this.Page, "Assign user successfully added");
                        }
                    }


                }
                catch (Exception ex)
                {
                    // Any failure, including a bad date or a missing session value, is written
                    // into the page as plain text.
                    this.Response.Write(ex.Message);
                }

            }
        }

        /// <summary>
        /// Alert, Alert1 and Alert2 differ only in what follows the message: Alert goes to
        /// Dashboard.aspx, Alert1 stays on the page and Alert2 reloads AssignUser.aspx. All three
        /// register under the key "MyApplication" for the page type, so once one is registered, a
        /// later call in the same request is not added.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        public void Alert2(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='AssignUser.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        protected void lnkView_Click(object sender, EventArgs e)
        {
            ARights ar = new ARights();
            string rcode = Session["RCODE"].ToString();
            ARights ark = ar.GetScreen_EMP_Trans(rcode);
            // The rights are looked up again here because the delete runs on a postback that does
            // not reuse Page_Load's local values.
            ARights delRights = ar.GetScreen(rcode, ark != null ? ark.MCode : String.Empty, "Assign User");
            // Only an explicit non-"Y" Delete right blocks; when no rights row exists, the delete
            // goes ahead.
            if (delRights != null && delRights.Delete != "Y")
            {
                Alert1(this.Page, "You do not have rights to delete");
                return;
            }
            AUSer au = new AUSer();
            UserDetails ud = new UserDetails();
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)row.FindControl("lblID");
            // The assignment ID comes from the clicked row's lblID; when GetDelAssign finds
            // nothing, the handler does nothing.
            AUSer an = au.GetDelAssign(Int32.Parse(lblID.Text));

            if (an != null)
            {
                long fromdetails = an.Assign_From;
                long todetails = an.Assign_To;

                UserDetails fud = ud.GetStatus(fromdetails);
                UserDetails tud = ud.GetStatus(todetails);

                UserDetails ut = ud.GetAssignDetails(todetails);

                long fromcode = fud.Status_Code;
                long tocode = tud.Status_Code;
                // equipments is the to-user's comma list, as built by btnReg_Click.
                string equipments = ut.Assign_Designation;

                string newequipments = "";

                string[] collsplit = equipments.Split(',');

                // Rebuilds the list without any entry equal to the from-user's Status_Code,
                // keeping the order. Example: "4,7" with fromcode 7 gives "4".
                for (int ir = 0; ir < collsplit.Length; ir++)
                {

                    if (collsplit[ir].ToString() != fromcode.ToString())
                    {
                        if (string.IsNullOrEmpty(newequipments))
                        {
                            newequipments = collsplit[ir].ToString();
                        }
                        else
                        {
                            newequipments = newequipments + "," + collsplit[ir].ToString();
                        }
                    }
                }
                // An empty newequipments still splits to one entry, so a list with nothing left
                // counts as having fewer than two.
                string[] collsplit1 = newequipments.Split(',');

                // The from-user is restored every time, whichever branch follows.
                ud.UpdateDelFromDetails(fromdetails);
                // With one or no entries left, the to-user is reset by UpdateDelToDetails;
                // otherwise the shorter list is stored. Example: "4,9,7" without 7 gives "4,9",
                // two entries, so UpdateDelParToDetails runs.
                if (collsplit1.Length < 2)
                {
                    ud.UpdateDelToDetails(todetails);
                }
                else
                {
                    ud.Emp_Details_ID = todetails;
                    ud.Assign_Designation = newequipments;
                    ud.UpdateDelParToDetails(ud);
                }

                // The assignment row is updated only after both users have been changed.
                au.UpdateDeleteAssignStatus(Int32.Parse(lblID.Text));

                Alert2(this.Page, "Assigned user successfully deleted");
            }

        }

        protected void gvAssign_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvAssign.PageIndex = e.NewPageIndex;
            // GetAssignUsers is called again because the grid's data source is not kept across
            // postbacks.
            gvAssign.DataSource = new AUSer().GetAssignUsers(Convert.ToInt32(Session["EID"].ToString()));
            gvAssign.DataBind();
        }

        protected void assignRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Make sure the current gridviewrow is a DataRow
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Columns 2 and 3 must hold date text; Convert.ToDateTime throws FormatException
                // on any other value, and ToShortDateString formats with the current culture.
                TableCell cell = e.Row.Cells[2];
                TableCell cell1 = e.Row.Cells[3];
                string cell_value = cell.Text;
                string cell_value1 = cell1.Text;

                cell.Text = Convert.ToDateTime(cell_value).ToShortDateString();
                cell1.Text = Convert.ToDateTime(cell_value1).ToShortDateString();
            }
        }

        #region public Function call
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        public void dynamicFUser()
        {
            ddlFUser.Items.Clear();
            // The placeholder has an empty value, so choosing it leaves SelectedValue empty.
            ddlFUser.Items.Add(new System.Web.UI.WebControls.ListItem("Select From User", ""));
            // This list holds only the signed-in employee.
            ddlFUser.Items.Add(new System.Web.UI.WebControls.ListItem(Session["EFullName"].ToString(), Convert.ToString(Session["EID"])));
        }

        public void dynamicTUser()
        {
            long lc = 0;//User code which user is logged in
            UserDetails u = new UserDetails();

            UserDetails eqn = u.GetStatus(Convert.ToInt32(Session["EID"].ToString()));
            // lc starts as the signed-in employee's Status_Code and is changed below before it
            // picks the list.
            lc = eqn.Status_Code;
            List<UserDetails> equipments = u.GetAssignUsers(eqn.Status_Code, Convert.ToInt32(Session["EID"].ToString()));
                
            // A code of 11 is treated as 3 from here on, both for the lookup and for the range
            // check below.
            if (lc == 11)
            {
                lc = 3;
            }

            // Code 4 uses GetAssignUsers_New; every other code uses GetAssignUsers with the
            // adjusted lc.
            if (lc == 4)
            {
                equipments = u.GetAssignUsers_New(lc, Convert.ToInt32(Session["EID"].ToString()));
            }
            else
            {
                equipments = u.GetAssignUsers(lc, Convert.ToInt32(Session["EID"].ToString()));
            }


            ddlTUser.Items.Clear();
            ddlTUser.Items.Add(new System.Web.UI.WebControls.ListItem("Select To User", ""));
            // Users are added only when lc is between 1 and 8; for any other code, such as 9 or 0,
            // the list holds just the placeholder.
            if ((lc > 0) && (lc < 9) && equipments != null)
            {
                foreach (UserDetails usr in equipments)
                {
                    ddlTUser.Items.Add(new System.Web.UI.WebControls.ListItem(usr.Full_Name, Convert.ToString(usr.Emp_Details_ID)));
                }
            }
        }

        #endregion
    }
}
