/*
 * Code-behind for a page that lists designations in a paged grid and lets a user add or rename
 * one, with its buttons shown by per-screen rights. Each request reads the login code from
 * session, looks up the module and its "Designation" rights, and toggles the add, update and
 * delete buttons. First load fills the header labels and binds the grid. Checking a row's radio
 * button copies its name into the text box, and update then takes the id from the checked row's
 * third cell. Add and update both reject a name that ValidateDesignation reports as existing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupDesignation : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            # region - Page Auth -
            ARights objModuleAuth = new ARights();
            string strModuleName = string.Empty;
            string strLoginID = string.Empty;
            // Response.Redirect(string) ends the response, so a request without a login code never
            // reaches the ToString call below.
            if (Session["RCODE"] == null)
                Response.Redirect("~/Default.aspx");
            strLoginID = Session["RCODE"].ToString();
            // When an admin module record is found, its MCode names the module used for the screen
            // rights lookup.
            ARights objComp1 = objModuleAuth.GetScreen_EMP_Admin(strLoginID);


            if (objComp1 != null)
            {
                strModuleName = objComp1.MCode;
            }

            // Rights come back as "Y"/"N" strings. If no rights record is returned, the buttons
            // keep their markup visibility.
            ARights objRights = objModuleAuth.GetScreen(strLoginID, strModuleName, "Designation");
            if (objRights != null)
            {
                // Only a user with every right set to "N" is sent away. Any single "Y", even just
                // View, keeps them on the page.
                if (objRights.Add == "N" && objRights.Update == "N" && objRights.Delete == "N" && objRights.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }

                // Each button follows one right, for example Add="Y", Update="N", Delete="N"
                // leaves only the submit button visible.
                if (objRights.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }

                if (objRights.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }

                if (objRights.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }

            #endregion
            // Labels and the grid are filled only on the first GET. Postbacks rely on view state,
            // and grid paging rebinds by itself.
            if (!this.IsPostBack)
            {
                #region " Check Session "

                if (Session["Designation"] == null)
                    Response.Redirect("~/Default.aspx");

                // The label shows the session designation with a trailing separator, e.g. "Manager
                // - ".
                lbldesi.Text =Session["Designation"].ToString() + " - ";

               

                Master.lbl_User = Session["EFullName"].ToString();
                #endregion
                BusinessLayer.BusinessEntities.Admin.Designation objDesignation = new BusinessLayer.BusinessEntities.Admin.Designation();
                gvDept.DataSource = objDesignation.GetDesignations();
                gvDept.DataBind();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Designation objDesignation = new BusinessLayer.BusinessEntities.Admin.Designation();


                    #region  "check the method is avilable or not"
                    // The trimmed text is checked first, and a name reported as existing stops the
                    // insert with a plain alert that leaves the page as it is.
                    if (objDesignation.ValidateDesignation(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Designation name is alredy exists, please enter new one");
                    }

                    else
                    {



                        #region " Add new designation "

                        // The same trimmed text fills both the code and the display name.
                        objDesignation.Desig = txtVeh.Text.Trim();
                        objDesignation.Desig_Name = txtVeh.Text.Trim();
                        // AuditBy comes from the session employee id. A missing or non-numeric
                        // value throws and lands in the catch below.
                        objDesignation.AuditBy = long.Parse(Session["EID"].ToString());
                        objDesignation.AddDesignation(objDesignation);
                        Alert(this.Page, "New designation name successfully added");
                        #endregion
                    }
                    #endregion

                }
                catch (Exception ex)
                {
                    // The exception text is HTML-encoded before being written into the response.
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    long intDes = 0;
                    bool sel = true;

                    // The scan does not stop at the first match. If several rows were checked, the
                    // last one wins, e.g. rows with ids 3 and 7 checked give intDes 7.
                    foreach (GridViewRow gvr in gvDept.Rows)
                    {
                        RadioButton RB1 = (RadioButton)gvr.FindControl("rbDept");

                        if (RB1.Checked == true)
                        {
                            // The designation id is read from the text of the row's third cell
                            // (index 2), so that column must hold a plain number.
                            intDes = long.Parse(gvr.Cells[2].Text);
                            sel = false;
                        }
                    }

                    // sel turns false only when some row was checked. Otherwise the user is asked
                    // to pick one.
                    if (sel == false)
                    {
                        BusinessLayer.BusinessEntities.Admin.Designation objDesignation = new BusinessLayer.BusinessEntities.Admin.Designation();


                        #region  "check the method is avilable or not"
                        // A rename to a name that already exists, including the row's own current
                        // name, is refused.
                        if (objDesignation.ValidateDesignation(txtVeh.Text.Trim()))
                        {
                            Alert1(this.Page, "Designation name is alredy exists, please enter new one");
                        }

                        else
                        {
                            #region " Update existing designation "
                            // The long id is narrowed to int for SNO and for EditDesignation
                            // below.
                            objDesignation.SNO = ((int)intDes);
                            objDesignation.Desig = txtVeh.Text.Trim();
                            objDesignation.Desig_Name = txtVeh.Text.Trim();
                            objDesignation.AuditBy =long.Parse(Session["EID"].ToString());
                            objDesignation.UpdateDesignation(objDesignation);
                            Alert(this.Page, "Existing designation name successfully updated");
                            #endregion
                        }
                        #endregion
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the designation name");


                    }
                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid has no stored data source, so after moving to the new page index it must be
            // rebound from GetDesignations.
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.Designation objDesignation = new BusinessLayer.BusinessEntities.Admin.Designation();
            gvDept.DataSource = objDesignation.GetDesignations();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Int64 intDes = 0;
                // All rows are unchecked first, then only the sender's row is checked again, so at
                // most one row stays selected across the grid.
                foreach (GridViewRow gvr in gvDept.Rows)
                {
                    RadioButton RB1 = (RadioButton)gvr.FindControl("rbDept");
                    RB1.Checked = false;

                }
                RadioButton RB = (RadioButton)sender;
                // The radio button's NamingContainer is the GridViewRow it sits in, which gives
                // the row whose third cell holds the id.
                GridViewRow gvr1 = (GridViewRow)RB.NamingContainer;
                RadioButton RB2 = (RadioButton)gvr1.FindControl("rbDept");
                RB2.Checked = true;

                intDes = long.Parse(gvr1.Cells[2].Text);

                BusinessLayer.BusinessEntities.Admin.Designation objDesgn = new BusinessLayer.BusinessEntities.Admin.Designation();

                // The selected designation is fetched by id, and its name is copied into the text
                // box for editing. When no record is returned, the text box keeps its value.
                BusinessLayer.BusinessEntities.Admin.Designation objL = objDesgn.EditDesignation((int)intDes);
                if (objL != null)
                {
                    txtVeh.Text = objL.Desig_Name;

                }
            }
            catch
            {
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            bool sel = true;

            foreach (GridViewRow gvr in gvDept.Rows)
            {
                RadioButton RB1 = (RadioButton)gvr.FindControl("rbDept");

                if (RB1.Checked == true)
                {
                    Int64 intDes = long.Parse(gvr.Cells[2].Text);
                    sel = false;
                }

            }
            if (sel == false)
            {

            }
            else
            {
                Alert1(this.Page, "Please select the designation");




            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself starts a fresh GET, which clears the text box and
            // selection and rebinds the grid.
            Response.Redirect("SetupDesignation.aspx");
        }
        public void Alert(System.Web.UI.Page page, string message)
        {
            // After the message, the script reloads SetupDesignation.aspx, so a successful add or
            // update shows the refreshed grid and an empty form.
            string script = "alert('" + message + "');window.location='SetupDesignation.aspx';";

            // The script is registered to run on page startup, which also works for partial
            // postbacks inside the UpdatePanel.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {

            // Unlike Alert, this only shows the message and stays on the current page, keeping the
            // user's input.
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed access to the master page, used on first load to set its lbl_User text.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
