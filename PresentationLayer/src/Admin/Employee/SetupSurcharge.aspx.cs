/*
 * Lets an employee maintain permit surcharge amounts listed in the gvDept grid. On every request,
 * Page_Load turns the session role code into screen rights for "Permit Surcharge" and shows or
 * hides the Add, Update and Delete buttons; it binds the grid only on the first request. Picking a
 * row's radio button loads that surcharge into txtDays, and Update and Delete find the checked row
 * again and use the serial in its third cell. Results are reported through Alert, which reloads
 * the page, or Alert1, which keeps the form as it is.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using PresentationLayer;
using BusinessLayer.BusinessEntities.Admin;
namespace PresentationLayer.Admin.Employee
{
    public partial class SetupSurcharge : System.Web.UI.Page
    {
        #region LoadMethod
        /// <summary>
        /// Rights are checked before the first-load block, so a postback without a role code is
        /// redirected too, and button visibility is set again on each request. When GetScreen
        /// returns null there is no redirect, and the buttons keep the visibility set in markup.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Authentication
            ARights objAR = new ARights();
            string RCode = string.Empty;
            string MCode = string.Empty;
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            RCode = Session["RCODE"].ToString();
            ARights objSM = objAR.GetScreen_EMP_Admin(RCode);
            // When no admin screen is found, MCode stays empty and that empty code is passed on to
            // GetScreen.
            if (objSM != null)
            {
                MCode = objSM.MCode;
            }
            ARights objLM = objAR.GetScreen(RCode, MCode, "Permit Surcharge");
            if (objLM != null)
            {
                // A role with all four flags "N" is sent to Dashboard.aspx. View is read only
                // here, so a view-only role sees the grid without the Add, Update and Delete
                // buttons.
                if (objLM.Add == "N" && objLM.Update == "N" && objLM.Delete == "N" && objLM.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // Only the exact string "Y" shows a button; any other value hides it.
                if (objLM.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                if (objLM.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                if (objLM.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }
            // On postbacks the grid rows come back from view state, and the row scans in Update
            // and Delete rely on that.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";

                this.Master.lbl_User = Session["EFullName"].ToString();

                BusinessLayer.BusinessEntities.Admin.Surcharge surcharge = new BusinessLayer.BusinessEntities.Admin.Surcharge();
                gvDept.DataSource = surcharge.GetSurcharges();
                gvDept.DataBind();
            }
        }
        #endregion

        #region Submit
        /// <summary>
        /// Adds a surcharge from txtDays, stamped with Session["EID"]. If the text still fails
        /// Convert.ToInt64 after validation, the exception message is written into the response and
        /// no alert is shown.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.Surcharge surcharge = new BusinessLayer.BusinessEntities.Admin.Surcharge();
                    surcharge.S_Surcharge =Convert.ToInt64(txtDays.Text.Trim());
                    surcharge.AuditBy = Convert.ToInt64(Session["EID"].ToString());
                    surcharge.AddSurcharge(surcharge);
                    Alert(this.Page, "Surcharge successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// When WeightTicketGVM.ValidateSurcharge returns true for the checked serial, the row is
        /// not edited in place. UpdateSurHist is called first, and then a new surcharge is added.
        /// Otherwise UpdateSurcharge rewrites the selected row with the new amount.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long sno = 0;
                    // check stays true while no checked radio button has been found.
                    bool check = true;
                    // Only the rows of the current grid page are scanned. If several rows are
                    // checked, the last one wins. Cells[2] holds the serial, so a cell text of "7"
                    // gives sno 7.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton chkStudent = (RadioButton)row.FindControl("rbDept");
                        if (chkStudent.Checked)
                        {
                            sno = Convert.ToInt64(row.Cells[2].Text);
                            check = false;
                        }
                    }

                    if (!check)
                    {
                        WeightTicketGVM objweighttick = new WeightTicketGVM();
                        Surcharge obj = new Surcharge();
                        //check wether surcharge is mapped with application or not
                        if (objweighttick.ValidateSurcharge(sno))
                        {
                            obj.Sno = sno;
                            obj.AuditBy = Convert.ToInt64(Session["EID"].ToString());
                            // UpdateSurHist receives the object before S_Surcharge is set. The
                            // same object, now carrying the new amount, then goes to AddSurcharge.
                            obj.UpdateSurHist(obj);
                            obj.S_Surcharge = Convert.ToInt64(txtDays.Text.Trim());
                            obj.AddSurcharge(obj);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            obj.Sno = sno;
                            obj.S_Surcharge = Convert.ToInt64(txtDays.Text.Trim());
                            obj.AuditBy = Convert.ToInt64(Session["EID"].ToString());
                            obj.UpdateSurcharge(obj);
                            Alert(this.Page, "Successfully updated");
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the permit surcharge");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion

        #region gvDeptPageIndexChanging
        /// <summary>
        /// There is no cached source, so every page change fetches all surcharges again before
        /// binding.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Admin.Surcharge surcharge = new BusinessLayer.BusinessEntities.Admin.Surcharge();
            gvDept.DataSource = surcharge.GetSurcharges();
            gvDept.DataBind();
        }
        #endregion

        #region SelectedChange
        /// <summary>
        /// Keeps a single selection: every radio button on the page is cleared and only the
        /// sender's row, found through its NamingContainer, is checked. That row's third cell gives
        /// the serial for EditSurcharge. On a null result, txtDays keeps its previous text.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long sno = 0;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton chkbx = (RadioButton)row.FindControl("rbDept");
                chkbx.Checked = false;
            }

            RadioButton rb = (RadioButton)sender;
            GridViewRow row1 = (GridViewRow)rb.NamingContainer;
            RadioButton chkStudent = (RadioButton)row1.FindControl("rbDept");
            chkStudent.Checked = true;
            sno = Convert.ToInt64(row1.Cells[2].Text);

            BusinessLayer.BusinessEntities.Admin.Surcharge surcharge = new BusinessLayer.BusinessEntities.Admin.Surcharge();
            BusinessLayer.BusinessEntities.Admin.Surcharge objDesg = surcharge.EditSurcharge(sno);
            if (objDesg != null)
            {
                txtDays.Text = objDesg.S_Surcharge.ToString();
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Refuses to delete when WeightTicketGVM.ValidateSurcharge returns true. Unlike Submit and
        /// Update, this handler checks neither Page.IsValid nor catches exceptions.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long sno = 0;
            bool check = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton chkStudent = (RadioButton)row.FindControl("rbDept");
                if (chkStudent.Checked)
                {
                    sno = Convert.ToInt64(row.Cells[2].Text);
                    check = false;
                }
            }

            if (!check)
            {
                WeightTicketGVM objweighttick = new WeightTicketGVM();
                Surcharge objSc = new Surcharge();
                //check wether surcharge is mapped with application or not
                if (objweighttick.ValidateSurcharge(sno))
                {
                    Alert1(this.Page, "Surcharge is mapped with application, you cannot delete this " +
                        "surcharge");
                }
                else
                {
                    objSc.DeleteSurcharge(sno);
                    Alert(this.Page, "Existing surcharge successfully deleted");
                }


            }
            else
            {
                Alert1(this.Page, "Please select the permit surcharge");
            }
        }
        #endregion

        #region Cancel
        /// <summary>
        /// A fresh GET of the same page clears txtDays and the selection and rebinds the grid from
        /// its first page.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupSurcharge.aspx");
        }
        #endregion

        #region Alert
        /// <summary>
        /// Shows the message and then navigates back to this page, so the grid is rebound with
        /// current data. Using ScriptManager lets the script also run after a partial postback of
        /// upRegister.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupSurcharge.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        #region Alert1
        /// <summary>
        /// Shows the message without navigating, so the form and the selection stay. It uses the
        /// same type and key "ALPS" as Alert, and only the first script registered under one type
        /// and key in a request is kept.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion

        /// <summary>
        /// Hides Page.Master with a typed view. The cast throws InvalidCastException when the page
        /// runs under a master of another type.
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
