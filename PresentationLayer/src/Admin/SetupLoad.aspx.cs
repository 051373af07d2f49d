/*
 * Keeps the list of cargo names through the Load business object. The grid shows every record, a
 * radio button in each row picks one, and the text box holds a name to add or to replace the
 * picked one's name with. Picking a row copies its name into the box. Update and Delete find the
 * picked row again by scanning the radio states posted back. A successful change shows an alert
 * and reloads the page; a refused request shows an alert and stays on the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupLoad : System.Web.UI.Page
    {
        /// <summary>
        /// The page object is rebuilt on every request, so this instance lasts one request.
        /// Handlers set its properties and then pass it to the add or update call.
        /// </summary>
        Load dep = new Load();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response here, so a request without "AID" in session
            // never reaches the binding or a click handler.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                // The grid is bound only on the first request. On postbacks its rows and radio
                // states come back from view state, and the click handlers read them from there.
                gvDept.DataSource = dep.GetLoads();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Load dep = new Load();
                    // When ValidateLoad returns true the name counts as taken, nothing is saved,
                    // and the typed text stays in the box.
                    if (dep.ValidateLoad(txtVeh.Text.Trim()))
                    {
                        this.Alert1(this.Page, "Cargo name is alredy exists, please enter new one");
                    }
                    else
                    {
                        dep.Load_Name = txtVeh.Text.Trim();
                        dep.AddLoad(dep);
                        this.Alert(this.Page, "New cargo name successfully added");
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
                    // Every row is visited, so if several radios are checked, the last one's ID
                    // wins. sel stays true only when none is checked. The ID comes from the third
                    // cell (index 2), and non-numeric text makes long.Parse throw into the catch
                    // below.
                    foreach (GridViewRow gr in gvDept.Rows)
                    {
                        RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                        if (rw.Checked == true)
                        {
                            i = long.Parse(gr.Cells[2].Text);
                            sel = false;
                        }
                    }
                    if (sel == false)
                    {
                        if (dep.ValidateLoad(txtVeh.Text.Trim()))
                        {
                            this.Alert1(this.Page, "Cargo name is alredy exists, please enter new one");
                        }
                        else
                        {
                            dep.SNO = i;
                            dep.Load_Name = txtVeh.Text.Trim();
                            dep.UpdateLoad(dep);
                            this.Alert(this.Page, "Existing cargo name successfully updated");
                        }

                    }
                    else { this.Alert1(this.Page, "Please select the cargo name"); }
                }
                catch (Exception ex)
                { Response.Write(ex.Message); }

            }
        }

        /// <summary>
        /// The grid has no data source control and cannot fetch a page by itself. The new index is
        /// set, then the full list is reloaded and rebound.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            Load dep = new Load();
            gvDept.DataSource = dep.GetLoads();
            gvDept.DataBind();
        }

        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long i = 0;

            // Radios in different grid rows sit in separate naming containers and do not group. So
            // every radio is cleared and only the sender's row is checked again.
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                rw.Checked = false;
            }

            RadioButton rd = (RadioButton)sender;

            GridViewRow grd = (GridViewRow)rd.NamingContainer;
            RadioButton rw1 = (RadioButton)grd.FindControl("rbDept");
            rw1.Checked = true;
            i = long.Parse(grd.Cells[2].Text);

            Load emp = dep.EditLoad((int)i);

            if (emp != null)
            {
                txtVeh.Text = emp.Load_Name;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long i = 0;
            bool sel = true;
            // This scan matches the one in btnUpdate_Click, but there is no try block, so a parse
            // failure escapes this handler.
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rw = (RadioButton)gr.FindControl("rbDept");
                if (rw.Checked == true)
                {
                    i = long.Parse(gr.Cells[2].Text);
                    sel = false;
                }
            }
            if (sel == false)
            {
                dep.DeleteLoad(i);
                this.Alert(this.Page, "Existing cargo name successfully deleted");
            }
            else { this.Alert1(this.Page, "Please select the cargo"); }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupLoad.aspx");
        }

        public void Alert(Page page, string message)
        {
            // The window.location reload brings the page back as a first request, so the grid
            // shows the change and the form is empty.
            string script = "alert('" + message + "');window.location='SetupLoad.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Hides Page.Master with a typed view. The cast throws if the page runs under another
        /// master page.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

    }
}
