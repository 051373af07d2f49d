/*
 * Maintains weight categories through the MassWeight business object. Each category has a label, a
 * from/to weight range and a Doc1_Required choice, and the records are listed in a grid with a
 * radio per row. Choosing a radio fills all four inputs from the stored record. Update and Delete
 * find the chosen row by scanning the posted radio states and reading the ID from cell index 1. A
 * range is checked with ValidateWeight before it is added, and before an update when the range has
 * changed. Success reloads the page; refusal alerts and keeps the inputs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin
{
    public partial class SetupWeight : System.Web.UI.Page
    {
        /// <summary>
        /// Created with each request's page object. It is both the lookup service and the carrier
        /// of the values passed to AddWeight and UpdateCategory.
        /// </summary>
        MassWeight dep = new MassWeight();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the request here, so nothing below runs without an "AID"
            // session value.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                // Bound on the first request only. Postbacks rely on view state for the rows and
                // the checked radio.
                gvDept.DataSource = dep.GetMassWeight();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // decimal.Parse throws on text that is not a number, and the catch writes that
                    // message. If ValidateWeight returns true for the range, nothing is added.
                    if (dep.ValidateWeight(decimal.Parse(txtWFrom.Text), decimal.Parse(txtWTo.Text)))
                    {
                        this.Alert1(this.Page, "Width alredy exists, please enter new one");
                    }
                    else
                    {
                        dep.MWeight = txtMass.Text.Trim();
                        dep.Weight_From = decimal.Parse(txtWFrom.Text);
                        dep.Weight_To = decimal.Parse(txtWTo.Text);
                        dep.Doc1_Required = rblPR.SelectedValue; 
                        dep.AddWeight(dep);
                        this.Alert(this.Page, "New weight successfully added");
                    }
                }
                catch (Exception ex)
                { Response.Write(ex.Message); }
            }
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long i = 0;
                    bool sel = true;
                    foreach (GridViewRow gr in gvDept.Rows)
                    {
                        RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                        if (rw.Checked == true)
                        {
                            // Unlike the other setup pages, this grid keeps the ID in the second
                            // cell (index 1). The last checked row wins.
                            i = long.Parse(gr.Cells[1].Text);
                            sel = false;
                        }
                    }

                    if (sel == false)
                    {
                        NewPermit Det = new NewPermit();
                            MassWeight odep = dep.EMassWeight(i);
                            // Because of short-circuiting, ValidateWeight is called only when no
                            // stored record is found or the range differs from the stored one. For
                            // example, stored 10–20 with form 10–20 goes straight to the update.
                            // Form 10–25 is saved only if ValidateWeight returns false.
                            if ((odep == null || odep.Weight_From != decimal.Parse(txtWFrom.Text) || odep.Weight_To != decimal.Parse(txtWTo.Text)) && dep.ValidateWeight(decimal.Parse(txtWFrom.Text), decimal.Parse(txtWTo.Text)))
                            {
                                this.Alert1(this.Page, "Weight alredy exists, please enter new one");
                            }
                            else
                            {
                                dep.SNO = i;
                                dep.MWeight = txtMass.Text.Trim();
                                dep.Weight_From = decimal.Parse(txtWFrom.Text);
                                dep.Weight_To = decimal.Parse(txtWTo.Text);
                                dep.Doc1_Required = rblPR.SelectedValue;
                                dep.UpdateCategory(dep);
                                this.Alert(this.Page, "Category data successfully updated");
                            }
                    }
                    else { this.Alert1(this.Page, "Please select the category"); }
                }
                catch (Exception ex)
                { Response.Write(ex.Message); }

            }
        }

        /// <summary>
        /// The grid has no data source control, so after setting the new index the list is reloaded
        /// and bound again.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            MassWeight dep = new MassWeight();
            gvDept.DataSource = dep.GetMassWeight();
            gvDept.DataBind();
        }

        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long i = 0;

                // Each row is a separate naming container, so the radios do not group. All are
                // cleared and only the sender's row is checked again.
                foreach (GridViewRow gr in gvDept.Rows)
                {
                    RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                    rw.Checked = false;
                }

                RadioButton rd = (RadioButton)sender;

                GridViewRow grd = (GridViewRow)rd.NamingContainer;
                RadioButton rw1 = (RadioButton)grd.FindControl("rbDept");
                rw1.Checked = true;
                i = long.Parse(grd.Cells[1].Text);

                MassWeight emp = dep.EMassWeight(i);


                if (emp != null)
                {
                    // The stored decimals are cast to long, which drops any fraction. A stored
                    // 12.75 shows as 12, so saving without retyping it stores 12.
                    long from = (long)emp.Weight_From, to = (long)emp.Weight_To;
                    txtMass.Text = emp.MWeight;
                    txtWFrom.Text = from.ToString();
                    txtWTo.Text = to.ToString();
                    // SelectedValue throws if Doc1_Required is not one of rblPR's items. The empty
                    // catch then swallows the error, leaving the inputs filled up to that point.
                    rblPR.SelectedValue = emp.Doc1_Required;
                }
            }
            catch { }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long i = 0;
            bool sel = true;
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                if (rw.Checked == true)
                {
                    // Same scan as in btnUpdate_Click, reading cell index 1. It has no try block,
                    // so a parse failure escapes the handler.
                    i = long.Parse(gr.Cells[1].Text);
                    sel = false;
                }
            }

            if (sel == false)
            {
                CategoryDetails Det = new CategoryDetails();
                NewPermit dep1 = new NewPermit();
                    // The ID is narrowed to int for DeleteCategory.
                    dep.DeleteCategory((int)i);
                    this.Alert(this.Page, "Category data successfully deleted");
            }
            else { this.Alert1(this.Page, "Please select the category"); }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupWeight.aspx");
        }

        public void Alert(Page page, string message)
        {
            // The reload back to SetupWeight.aspx runs the next Page_Load as a first request, so
            // the grid reflects the change and the inputs are cleared.
            string script = "alert('" + message + "');window.location='SetupWeight.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed access to the master page. The cast throws if the master is not Default1_admin.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
