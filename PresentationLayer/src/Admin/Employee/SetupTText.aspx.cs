/*
 * Admin screen for terms-of-use text records listed in gvDept, with add, update and delete driven
 * by a radio selection. Page_Load checks the session and the "Terms of Use" rights for the role's
 * buttons and binds the list on first load. The selected row's SNO is read from cell 1, and
 * picking a row loads its text into txtDays. Adding and updating record the employee from
 * Session["EID"] as AuditBy, and an update calls UpdateTermHist for the selected record followed
 * by AddTerm with the new text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupTText : System.Web.UI.Page
    {
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ARights __ARights = new ARights();
            string __MCode = string.Empty;
            string __SCode = string.Empty;
            // RCODE is checked before use; the redirect ends the request.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            __SCode = Session["RCODE"].ToString();
            ARights __Codes = __ARights.GetScreen_EMP_Admin(__SCode);
            if (__Codes != null)
            {
                __MCode = __Codes.MCode;
            }
            // Without a rights record the page still loads and the buttons keep their markup
            // visibility; all four flags "N" sends the user to the dashboard.
            ARights __Rights = __ARights.GetScreen(__SCode, __MCode, "Terms of Use");
            if (__Rights != null)
            {
                if (__Rights.Add == "N" && __Rights.Update == "N" && __Rights.Delete == "N" && __Rights.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                else
                {
                    if (__Rights.Add == "Y")
                        btnSubmit.Visible = true;
                    else
                        btnSubmit.Visible = false;
                    if (__Rights.Update == "Y")
                        btnUpdate.Visible = true;
                    else
                        btnUpdate.Visible = false;
                    if (__Rights.Delete == "Y")
                        btnDelete.Visible = true;
                    else
                        btnDelete.Visible = false;
                }
            }
            if (!Page.IsPostBack)
            {
                // Designation is checked only on first load, before the labels read it.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                T_Use __T_Use = new T_Use();
                gvDept.DataSource = __T_Use.GetTerms();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {               
                try
                {
                    T_Use __T_Use = new T_Use();
                    // The text is taken as typed, without trimming.
                    __T_Use.E_Text = txtDays.Text;
                    // Session["EID"] must hold a number for long.Parse; on failure the message is
                    // written to the response.
                    __T_Use.AuditBy = long.Parse(Session["EID"].ToString());                   
                    __T_Use.AddTerm(__T_Use);
                    Alert(this.Page, "Terms text successfully added");                   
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
                    long __sno = 0;
                    bool _flg = true;
                    // Only rows on the current page are scanned; the last checked row gives the
                    // SNO from cell 1.
                    foreach (GridViewRow r in gvDept.Rows)
                    {
                        RadioButton rbDept = (RadioButton)r.FindControl("rbDept");
                        if (rbDept.Checked == true)
                        {
                            __sno = long.Parse(r.Cells[1].Text);
                            _flg = false;
                        }
                    }
                    if (_flg == false)
                    {
                        T_Use __T_Use = new T_Use();
                        __T_Use.SNO = __sno;
                        __T_Use.AuditBy = long.Parse(Session["EID"].ToString());
                        // Order matters: UpdateTermHist gets the selected SNO and AuditBy, then
                        // the same object, now also carrying the new text and still holding that
                        // SNO, goes to AddTerm, the call Submit uses to add a term.
                        __T_Use.UpdateTermHist(__T_Use);
                        __T_Use.E_Text = txtDays.Text;
                        __T_Use.AddTerm(__T_Use);
                        Alert(this.Page, "Successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the term text");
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
            gvDept.PageIndex = e.NewPageIndex;
            T_Use __T_Use = new T_Use();
            gvDept.DataSource = __T_Use.GetTerms();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            Int64 sno = 0;

            // Each row's radio has its own naming container, so all are cleared here to keep only
            // the clicked one checked.
            foreach (GridViewRow rw in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)rw.FindControl("rbDept");
                rb.Checked = false;
            }

            RadioButton rb1 = (RadioButton)sender;
            GridViewRow gvRow = (GridViewRow)rb1.NamingContainer;
            RadioButton rowRb = (RadioButton)gvRow.FindControl("rbDept");
            rowRb.Checked = true;
            // Cell 1 holds the SNO used to load the record's text.
            sno = long.Parse(gvRow.Cells[1].Text);
            T_Use __T_Use = new T_Use();
            T_Use __EditTerm = __T_Use.EditTerm(sno);
            if (__EditTerm != null)
            {
                txtDays.Text = __EditTerm.E_Text;

            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long __sno = 0;
            bool _flg = true;
            // Same scan as Update; _flg stays true when nothing on the current page is checked,
            // which only shows a prompt.
            foreach (GridViewRow r in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)r.FindControl("rbDept");
                if (rbDept.Checked == true)
                {
                    __sno = long.Parse(r.Cells[1].Text);                    
                    _flg = false;
                }
            }
            if (_flg == false)
            {                              
                T_Use __T_Use = new T_Use();
                WeightTicketGVM _WtS = new WeightTicketGVM();
                               
                __T_Use.DeleteTerm(__sno);
                Alert(this.Page, "Existing term text successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the term text");
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // A redirect to the same page clears the form and the selection.
            Response.Redirect("SetupTText.aspx");
        }

        public void Alert(System.Web.UI.Page page, String message)
        {
            // The reload after the alert rebinds the grid so the change shows.
            string script = "alert('" + message + "');window.location='SetupTText.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, String message)
        {
            // Alert1 leaves the page as it is, so the user can still pick a row.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }       


    }
}
