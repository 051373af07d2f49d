/*
 * Admin screen for maintaining designation names: the grid gvDept lists them, one row is picked
 * with a radio button, and the text box txtVeh serves both adding and renaming. Page_Load checks
 * the admin session and binds the list on first load; rbDept_CheckedChanged keeps a single row
 * selected and copies its name into the box, which btnUpdate_Click then saves under the selected
 * row's ID from the third cell. Successful saves reload the page through a script alert, which
 * rebinds the grid.
 */
using System;



using System.Web;

using System.Web.UI;

using System.Web.UI.WebControls;

using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupDesignation : System.Web.UI.Page
    {

        /// <summary>
        /// Every request without AID in session is redirected, postbacks included, before any
        /// button handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                Designation sc = new Designation();

                // Bound only on first load; later postbacks rely on paging or a page reload to
                // refresh the list.
                gvDept.DataSource = sc.GetDesignations();
                gvDept.DataBind();
            }
        }



        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Designation sc = new Designation();

                    // A true result from ValidateDesignation is treated as an existing name, which
                    // stops the insert and shows an alert that does not reload.
                    if (sc.ValidateDesignation(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Designation name is alredy exists, please enter new one");
                        return;
                    }

                    // Desig and Desig_Name both get the same trimmed text.
                    sc.Desig = txtVeh.Text.Trim();
                    sc.Desig_Name = txtVeh.Text.Trim();
                    sc.AddDesignation(sc);

                    Alert(this.Page, "New designation name successfully added");
                }
                catch (Exception ex)
                {
                    // Any failure writes the exception message directly into the response output.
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
                    long YId = 0;
                    bool rselect = true;
                    RadioButton rb;

                    // Scans every row on the current grid page; if more than one were checked, the
                    // last one wins. Cells[2] holds the ID, which long.Parse rejects when not
                    // numeric, and the later unchecked cast to int keeps only its low 32 bits.
                    foreach (GridViewRow gv in gvDept.Rows)
                    {
                        rb = (RadioButton)gv.FindControl("rbDept");

                        if (rb.Checked)
                        {
                            YId = long.Parse(gv.Cells[2].Text);
                            rselect = false;
                        }
                    }
                    if (rselect == false)
                    {
                        Designation sc = new Designation();

                        if (sc.ValidateDesignation(txtVeh.Text.Trim()))
                        {
                            Alert1(this.Page, "Designation name is alredy exists, please enter new one");
                            return;
                        }

                        sc.SNO = (int)YId;
                        sc.Desig = txtVeh.Text.Trim();
                        sc.Desig_Name = txtVeh.Text.Trim();
                        sc.UpdateDesignation(sc);

                        Alert(this.Page, "Existing designation name successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the designation name");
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

            Designation sc = new Designation();

            gvDept.DataSource = sc.GetDesignations();
            gvDept.DataBind();
        }
        /// <summary>
        /// Radio buttons inside GridView rows sit in separate naming containers, so they do not
        /// group by themselves; this handler clears all of them and rechecks the sender's row to
        /// keep one selection. It then loads that designation and copies its name into txtVeh; any
        /// exception is swallowed, leaving the box unchanged.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long YId = 0;

                foreach (GridViewRow gv in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)(gv.FindControl("rbDept"));

                    //Unselect radiobuttons in the gridview

                    rb.Checked = false;
                }

                //Get the row of the selected radio button

                RadioButton r = (RadioButton)sender;
                GridViewRow gvrow = (GridViewRow)r.NamingContainer;

                RadioButton rb1 = (RadioButton)gvrow.FindControl("rbDept");

                //Select radiobutton of the selected row

                rb1.Checked = true;

                YId = long.Parse(gvrow.Cells[2].Text);

                Designation sc = new Designation();

                Designation b1 = sc.EditDesignation((int)YId);

                if (b1 != null)
                {
                    txtVeh.Text = b1.Desig_Name;
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks only for a checked row on the current page; without one it alerts and returns.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {

            bool select = true;
            RadioButton rb;

            foreach (GridViewRow gv in gvDept.Rows)
            {
                rb = (RadioButton)gv.FindControl("rbDept");

                if (rb.Checked)
                {
                    long YId = long.Parse(gv.Cells[2].Text);

                    select = false;
                }
            }

            if (select == true)
            {
                Alert1(this.Page, "Please select the designation");
                return;
            }

        }

        /// <summary>
        /// Redirecting to the same page starts a fresh, non-postback request, which clears the text
        /// box and selection and rebinds the grid.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupDesignation.aspx");
        }


        /// <summary>
        /// Shows the message and then navigates back to this page, so the grid rebinds with the
        /// saved change.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupDesignation.aspx';";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the message without reloading; it shares the "ALPS" key and page type with Alert,
        /// so only the first of the two registered on one request is emitted.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }



        #region Master Properties

        /// <summary>
        /// Cast to Default1_admin; throws InvalidCastException under any other master type.
        /// </summary>
        public new Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }

        #endregion
    }
}
