/*
 * Admin page for maintaining invoice expiry day values, listed in a grid with one radio button per
 * row. Choosing a radio loads that row's days into the text box. Update or Delete then act on the
 * checked row, whose id is read from the third cell's text. A value that
 * WeightTicketGVM.ValidateIEDays reports as mapped to an application cannot be deleted. Updating
 * such a value goes through UpdateDayHist and a new row instead of an in-place edit. Successful
 * changes show an alert and reload the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public class SetupInvoice : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected TextBox txtDays;
        protected RequiredFieldValidator rfvDays;
        protected RegularExpressionValidator revDays;
        protected Button btnSubmit;
        protected Button btnUpdate;
        protected Button btnDelete;
        protected Button btnCancel;
        protected GridView gvDept;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requires an admin session (AID). The grid is bound only on the first request and
            // kept across postbacks by view state.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                InvoiceDays objd = new InvoiceDays();
                gvDept.DataSource = objd.GetDays();
                gvDept.DataBind();
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    InvoiceDays days = new InvoiceDays();
                    // int.Parse throws on empty, non-numeric or out-of-range text, and the catch
                    // writes the exception message to the response instead of showing an alert.
                    days.Valid_Days = int.Parse(txtDays.Text.Trim());
                    days.AddDays(days);
                    Alert(this.Page, "Invoice expiry days successfully added");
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
                    long valid = 0;
                    bool check = true;
                    // The last checked row wins, and its third cell must hold the numeric SNO or
                    // Int64.Parse throws.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rdb = (RadioButton)row.FindControl("rbDept");

                        if (rdb.Checked)
                        {
                            valid = Int64.Parse(row.Cells[2].Text);
                            check = false;
                        }
                    }
                    if (!check)
                    {
                        WeightTicketGVM objt = new WeightTicketGVM();
                        InvoiceDays obj = new InvoiceDays();
                        // For a value reported as mapped to an application, the selected row goes
                        // to UpdateDayHist before Valid_Days is set, so only SNO is assigned at
                        // that point. A new row with the entered days is then added. Unmapped
                        // values are overwritten in place through UpdateDays.
                        if (objt.ValidateIEDays(valid))
                        {
                            obj.SNO = valid;
                            obj.UpdateDayHist(obj);
                            obj.Valid_Days = int.Parse(txtDays.Text.Trim());
                            obj.AddDays(obj);
                            Alert(this.Page, "Successfully updated");  
                        }
                        else
                        {
                            obj.SNO = valid;
                            obj.Valid_Days = int.Parse(txtDays.Text.Trim());
                            obj.UpdateDays(obj);
                            Alert(this.Page, "Successfully updated");  
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the invoice expiry days");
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
            InvoiceDays objd = new InvoiceDays();
            gvDept.DataSource = objd.GetDays();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            // Any failure while loading the selected row is swallowed, which leaves the text box
            // as it was.
            try
            {
                long did = 0;
                // Every row is unchecked first, so only one selection remains for Update and
                // Delete.
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rdb = (RadioButton)row.FindControl("rbDept");
                    rdb.Checked = false;
                }
                RadioButton rd1 = (RadioButton)sender;
                GridViewRow gr = (GridViewRow)rd1.NamingContainer;
                RadioButton rdb1 = (RadioButton)gr.FindControl("rbDept");
                rdb1.Checked = true;
                did = Int64.Parse(gr.Cells[2].Text);
                InvoiceDays objD = new InvoiceDays();
                InvoiceDays pd = objD.EditDays(did);
                if (pd != null)
                {
                    txtDays.Text = pd.Valid_Days.ToString();
                }
            }
            catch
            {
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                long valid = 0;
                bool check = true;
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rdb = (RadioButton)row.FindControl("rbDept");

                    if (rdb.Checked)
                    {
                        valid = Int64.Parse(row.Cells[2].Text);
                        check = false;
                    }
                }
                if (!check)
                {
                    WeightTicketGVM objt = new WeightTicketGVM();
                    InvoiceDays obj = new InvoiceDays();
                    // Deletion is blocked while ValidateIEDays reports the value as mapped to an
                    // application.
                    if (objt.ValidateIEDays(valid))
                    {
                        Alert1(this.Page, "Invoice expire days is mapped with application, you cannot delete this invoice expiry days");  
                    }
                    else
                    {
                        obj.DeleteDays(valid);
                        Alert(this.Page, "Existing invoice expiry days successfully deleted"); 
                    }
                }
                else
                {
                    Alert1(this.Page, "Please select invoice expiry days");
                }
            }
            catch (Exception ex)
            {
                // Here the full exception text, stack trace included, is written to the response,
                // while the other handlers write only the message.
                Response.Write(ex.ToString());
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel navigates to SetupDays.aspx instead of reloading this page.
            Response.Redirect("SetupDays.aspx");
        }
        /// <summary>
        /// Reloads SetupInvoice.aspx after the message so the grid shows the change. It uses the
        /// same "ALPS" key as Alert1, so only one of them runs per response.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');window.location='SetupInvoice.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the message without navigating, which leaves the form and the selection in place.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)(base.Master);
            }
        }
    }
}
