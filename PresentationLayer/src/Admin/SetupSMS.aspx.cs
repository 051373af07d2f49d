/*
 * Maintains the stored SMS gateway settings. A grid lists the saved entries, and four text boxes
 * supply the user name, password, sender and mobile service for adding or updating one. A row is
 * chosen through its rbDept radio button, and its SNO is read from the grid's third cell.
 * Selecting a row loads that entry into the boxes, and Update or Delete then act on the checked
 * row. The password passes through Utility.GetEncryptedData before saving and through
 * Utility.DecodeFrom64 when loaded. After a successful change, Alert reloads the page, and the
 * fresh first load rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.Common;
namespace PresentationLayer.Admin
{
    public partial class SetupSMS : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Pages without AID in session go to the start page, and the redirect ends the
            // request.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                // The grid is bound on the first request only. After Add, Update or Delete, the
                // page reloads through Alert, which binds it again.
                BusinessLayer.BusinessEntities.Admin.S_SMS ca = new BusinessLayer.BusinessEntities.Admin.S_SMS();
                gvDept.DataSource = ca.GetSMSS();
                gvDept.DataBind();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Work is done only when the page's validators pass.
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.S_SMS ca = new BusinessLayer.BusinessEntities.Admin.S_SMS();
                    ca.UserName = txtUname.Text.Trim();
                    // The password is stored in the form Utility.GetEncryptedData returns, not as
                    // typed.
                    ca.PWD = Utility.GetEncryptedData(txtPass.Text.Trim());
                    ca.From_Address = txtFrom.Text.Trim();
                    ca.Mobile_Service = txtMobile.Text.Trim();
                    ca.AddSMS(ca);
                    Alert(this.Page, "SMS settings successfully added");
                }
                catch (Exception ex)
                {
                    // A failure writes the exception message into the response output and skips
                    // the success alert.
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
                    Int64 sno = 0;
                    bool b = true;
                    // Scans every row on the current grid page. If more than one radio is checked
                    // the last one wins, and b stays true when none is.
                    foreach (GridViewRow gvrow in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)gvrow.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // The record key is read from the third cell's text. long.Parse throws
                            // on anything but an integer, and the catch below reports it.
                            sno = long.Parse(gvrow.Cells[2].Text);
                            b = false;
                        }
                    }
                    if (b == false)
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMS ca = new BusinessLayer.BusinessEntities.Admin.S_SMS();
                        ca.SNO = sno;
                        ca.UserName = txtUname.Text.Trim();
                        ca.PWD = Utility.GetEncryptedData(txtPass.Text.Trim());
                        ca.From_Address = txtFrom.Text.Trim();
                        ca.Mobile_Service = txtMobile.Text.Trim();
                        ca.UpdateSMTP(ca);
                        Alert(this.Page, "Successfully updated");
                    }
                    else
                    {
                        // Alert1 does not reload the page, so the typed values stay in the boxes
                        // while the user picks a row.
                        Alert1(this.Page, "Please select the sms settings");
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
            BusinessLayer.BusinessEntities.Admin.S_SMS ca = new BusinessLayer.BusinessEntities.Admin.S_SMS();
            gvDept.DataSource = ca.GetSMSS();
            gvDept.DataBind();

        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            Int64 sno = 0;
            // Radio buttons in separate grid rows are not grouped, so every one is cleared before
            // the clicked row is checked, keeping a single selection.
            foreach (GridViewRow grow in gvDept.Rows)
            {
                ((RadioButton)grow.FindControl("rbDept")).Checked = false;
            }
            RadioButton rb = (RadioButton)sender;
            GridViewRow gvrow = (GridViewRow)rb.NamingContainer;
            RadioButton rbDept = (RadioButton)gvrow.FindControl("rbDept");
            rbDept.Checked = true;
            // The clicked row's SNO loads that record. A null result leaves the boxes unchanged.
            sno = long.Parse(gvrow.Cells[2].Text);

            BusinessLayer.BusinessEntities.Admin.S_SMS da = new BusinessLayer.BusinessEntities.Admin.S_SMS();
            BusinessLayer.BusinessEntities.Admin.S_SMS p = da.EditSMS(sno);
            if (p != null)
            {
                txtUname.Text = p.UserName;
                txtPass.Text = Utility.DecodeFrom64(p.PWD);
                txtFrom.Text = p.From_Address;
                txtMobile.Text = p.Mobile_Service;
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletion does not check Page.IsValid and has no try block, so an exception from
            // parsing or DeleteSMS propagates out of the handler.
            Int64 sno = 0;
            bool b = true;
            foreach (GridViewRow gvrow in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)gvrow.FindControl("rbDept");
                if (rb.Checked)
                {
                    sno = long.Parse(gvrow.Cells[2].Text);
                    b = false;
                }
            }
            if (b == false)
            {
                BusinessLayer.BusinessEntities.Admin.S_SMS ca = new BusinessLayer.BusinessEntities.Admin.S_SMS();
                ca.DeleteSMS(sno);
                Alert(this.Page, "Existing sms settings successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the sms settings");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page clears the boxes and any selection.
            Response.Redirect("SetupSMS.aspx");
        }
        public void Alert(System.Web.UI.Page page, string message)
        {

            // After the alert the browser navigates to SetupSMS.aspx, a fresh request that rebinds
            // the grid with the changed data.
            String script = "alert('" + message + "');window.location='SetupSMS.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {

            // This is the same alert without the reload. It shares the ALPS key with Alert, so
            // only the first of the two registered in a request runs.
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public Default1_admin Master
        {
            get
            {
                return ((Default1_admin)base.Master);
            }
        }
    }
}
