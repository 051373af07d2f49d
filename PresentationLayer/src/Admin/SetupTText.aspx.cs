/*
 * Lets a signed-in admin maintain terms text. The grid lists terms from T_Use.GetTerms, and a
 * radio button on each row selects one, whose serial number is read from the row's second cell.
 * Selecting a row loads its text into txtDays. Submit adds that text as a new term, Update calls
 * UpdateTermHist on the selected term and then adds the edited text, and Delete removes the
 * selected term. After each successful change, Alert reloads the page so the grid is rebuilt from
 * GetTerms.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupTText : System.Web.UI.Page
    {
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // Requires an admin ID in session; without it the visitor is sent to the start page.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {

                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                T_Use dp = new T_Use();

                gvDept.DataSource = dp.GetTerms();
                gvDept.DataBind();
            }
        }
        #endregion

        #region Events
        protected void btnSubmit_Click(object sender, EventArgs e)
        {

            // Nothing is saved unless the page's validators, such as rfvDays, pass.
            if (Page.IsValid)
            {
                try
                {
                    T_Use dp = new T_Use();
                    dp.E_Text = txtDays.Text;
                    dp.AddTerm(dp);

                    Alert(this.Page, "Terms text successfully added");
                }
                catch (Exception er)
                {
                    // On failure the exception message is written into the response, and no alert
                    // is shown.
                    Response.Write(er.Message);
                }
            }

        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {

                try
                {

                    // If several rows are checked, the last one wins; df stays true when none is,
                    // which leads to the prompt instead of a change.
                    long sno = 0;
                    bool df = true;
                    foreach (GridViewRow gr in gvDept.Rows)
                    {
                        RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                        if (rbDept.Checked)
                        {
                            sno = long.Parse(gr.Cells[1].Text);
                            df = false;
                        }
                    }
                    if (!df)
                    {
                        // UpdateTermHist runs first on the selected SNO; then the edited text from
                        // txtDays is saved through AddTerm as a new term.
                        T_Use dp = new T_Use();
                        dp.SNO = sno;
                        dp.UpdateTermHist(dp);
                        dp.E_Text = txtDays.Text;
                        dp.AddTerm(dp);

                        Alert(this.Page, "Successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the term text");
                    }
                }
                catch (Exception er)
                {
                    Response.Write(er.Message);
                }

            }

        }

        /// <summary>
        /// The grid's data source is set only on load, so after setting the new page it is rebound
        /// from GetTerms.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            T_Use dp = new T_Use();

            gvDept.DataSource = dp.GetTerms();
            gvDept.DataBind();
        }
        /// <summary>
        /// Radio buttons in separate grid rows do not share a group, so every row is unchecked
        /// first and only the clicked one is rechecked. The term's serial number from cell 1 then
        /// goes to EditTerm, and the returned text fills txtDays unless no term is found.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long did = 0;
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                rbDept.Checked = false;
            }
            RadioButton rb = (RadioButton)sender;
            GridViewRow row = (GridViewRow)rb.NamingContainer;
            RadioButton rButn = (RadioButton)row.FindControl("rbDept");
            rButn.Checked = true;

            did = long.Parse(row.Cells[1].Text);
            T_Use dp = new T_Use();
            T_Use ep = dp.EditTerm(did);

            if (ep != null)
                txtDays.Text = ep.E_Text;
        }
        /// <summary>
        /// Finds the checked row the same way as Update but does not check Page.IsValid before
        /// deleting.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long sno = 0;
            bool df = true;
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                if (rbDept.Checked)
                {
                    sno = long.Parse(gr.Cells[1].Text);
                    df = false;
                }
            }
            if (!df)
            {
                T_Use dp = new T_Use();
                WeightTicketGVM wtg = new WeightTicketGVM();
                dp.DeleteTerm(sno);

                Alert(this.Page, "Existing term text successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the term text");
            }
        }
        /// <summary>
        /// Redirecting to the page itself loads it fresh, dropping the row selection and the text
        /// box contents.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupTText.aspx");
        }

        /// <summary>
        /// Shows the message and then reloads SetupTText.aspx so the grid reflects the change.
        /// Alert and Alert1 share the key ALPS, and a startup script already registered under the
        /// same type and key in a request is not added again.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            String csname1 = "ALPS";
            String script = "alert('" + message + "');window.location='SetupTText.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), csname1, script, true);
        }

        /// <summary>
        /// Same alert without the reload, used when no row is selected so the page stays as it is.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            String csname1 = "ALPS";
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), csname1, script, true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Typed access to the admin master page.
        /// </summary>
        public Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }
        #endregion
    }
}
