/*
 * Code-behind for a page that maintains a list of height values shown in the gvDept grid. On first
 * load, Page_Load checks the session role against the screen's rights, shows or hides the add,
 * update and delete buttons, and binds the grid from GetHeights. The user picks a row with its
 * rbDept radio button, and that row's height is loaded into txtHeight. The update and delete
 * handlers then scan the grid for the checked row and read its serial number from the third cell.
 * After a successful write, Alert reloads the page so the grid is rebuilt.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities;
using BusinessLayer;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupHeight : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The role lookup, rights checks and grid load run only on the first request;
            // postbacks are not rechecked here.
            if (!Page.IsPostBack)
            {
                ARights BOJOBScreen = new ARights();
                string RCODE = string.Empty;
                string MCODE = string.Empty;
                // Response.Redirect with only a URL ends the response, so the Session read below
                // is reached only when RCODE is set.
                if (Session["RCODE"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                RCODE = Session["RCODE"].ToString();
                // The module code comes from the role's admin module row; when none is returned,
                // MCODE stays empty and is still passed to GetScreen.
                ARights RMODULE = BOJOBScreen.GetScreen_EMP_Admin(RCODE);
                if (RMODULE != null)
                {
                    MCODE = RMODULE.MCode;
                }
                
                ARights ONEScreen = BOJOBScreen.GetScreen(RCODE, MCODE, "TANESCO Height");
                if (ONEScreen != null)
                {

                    // Only the exact value N counts here, so a user with View set to Y and the
                    // other three set to N stays on the page with no action buttons.
                    if (ONEScreen.Add == "N" && ONEScreen.Update == "N" && ONEScreen.Delete == "N" && ONEScreen.View == "N")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    // Each button follows its own flag, and any value other than Y hides it.
                    if (ONEScreen.Add == "Y")
                    {
                        btnSubmit.Visible = true;
                    }
                    else
                    {
                        btnSubmit.Visible = false;
                    }
                    if (ONEScreen.Update == "Y")
                    {
                        btnUpdate.Visible = true;
                    }
                    else
                    {
                        btnUpdate.Visible = false;
                    }
                    if (ONEScreen.Delete == "Y")
                    {
                        btnDelete.Visible = true;
                    }
                    else
                    {
                        btnDelete.Visible = false;
                    }
                }
                else
                {
                    // A missing rights row for this screen sends the user to the dashboard, the
                    // same as all four flags being N.
                    Response.Redirect("Dashboard.aspx");
                }
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }

                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // Master resolves to the typed master-page property defined at the end of the
                // class.
                Master.lbl_User = Session["EFullName"].ToString();
                Tanesco_Height th = new Tanesco_Height();
                gvDept.DataSource = th.GetHeights();
                gvDept.DataBind();

            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The validators on txtHeight must pass first. If decimal.Parse or the save still
            // throws, the exception text is written HTML-encoded into the response instead of
            // showing an alert.
            if (Page.IsValid == true)
            {
                try
                {
                    Tanesco_Height th = new Tanesco_Height();
                    th.Height = decimal.Parse(txtHeight.Text.Trim());
                    // The employee id from the session is stored as the audit user.
                    th.AuditBy = long.Parse(Session["EID"].ToString());
                    th.AddHeight(th);
                    Alert(this.Page, "Height successfully added");
                }
                catch (Exception ex)
                {

                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid == true)
            {
                try
                {
                    long SNO = 0;
                    bool bo = true;
                    // If several rows are checked, the last one scanned wins; bo stays true only
                    // when no row is checked.
                    foreach (GridViewRow gr in gvDept.Rows)
                    {
                        RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                        if (rbDept.Checked)
                        {
                            // The serial number is read from the third cell's text, so the grid's
                            // column order must keep it there.
                            SNO = long.Parse(gr.Cells[2].Text);
                            bo = false;
                        }
                    }
                    if (bo != true)
                    {
                        Tanesco_Height t = new Tanesco_Height();
                        WeightTicketGVM w = new WeightTicketGVM();
                        // A true result here is the case the delete handler treats as the height
                        // being mapped to an application. In that case the old record goes through
                        // UpdateHeiHist and the new value is added as a new row; otherwise the
                        // record is changed in place with UpdateHeight.
                        if(w.ValidateTanesco(SNO)==true)
                        {
                            t.SNO = Convert.ToInt32 (SNO);
                            t.AuditBy = long.Parse(Session["EID"].ToString());
                            t.UpdateHeiHist(t);
                            // Height is set only after UpdateHeiHist, so that call receives just
                            // SNO and AuditBy.
                            t.Height = decimal.Parse(txtHeight.Text.Trim());
                            t.AddHeight(t);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            t.SNO = Convert.ToInt32(SNO);
                            t.Height = decimal.Parse(txtHeight.Text.Trim());
                            t.AuditBy = long.Parse(Session["EID"].ToString());
                            t.UpdateHeight(t);
                            Alert(this.Page, "Successfully updated");
                        }
                        
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the height");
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
            // The grid keeps no data source across postbacks, so each page change fetches all
            // heights again and rebinds.
            gvDept.PageIndex = e.NewPageIndex;
            Tanesco_Height th = new Tanesco_Height();
            gvDept.DataSource = th.GetHeights();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            long SNO = 0;
            // Clearing every row and then checking only the sender's row keeps a single selection,
            // because each radio button sits in its own row.
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                rbDept.Checked = false;
            }
            //for enabling single radio button
            RadioButton rb = (RadioButton)sender;
            // The NamingContainer of a templated control inside a GridView is its GridViewRow,
            // which gives the row whose cell holds SNO.
            GridViewRow gr1 = (GridViewRow)rb.NamingContainer;
            RadioButton rbDept1 = (RadioButton)gr1.FindControl("rbDept");
            rbDept1.Checked = true;
            SNO = long.Parse(gr1.Cells[2].Text);
            Tanesco_Height th = new Tanesco_Height();
            Tanesco_Height thv = th.EditHeight(SNO);
            // When EditHeight returns null, the text box keeps its previous value.
            if (thv != null)
            {
                txtHeight.Text = thv.Height.ToString();
            }
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long SNO = 0;
            bool bo = true;
            foreach (GridViewRow gr in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                if (rbDept.Checked)
                {
                    SNO = long.Parse(gr.Cells[2].Text);
                    bo = false;
                }
            }
            if (bo != true)
            {
                Tanesco_Height th=new Tanesco_Height();
                WeightTicketGVM w = new WeightTicketGVM();
                // A height in use is not deleted. The message goes through Alert1, so the page and
                // the selection stay as they are.
                if (w.ValidateTanesco(SNO) == true)
                {
                    Alert1(this.Page, "TANESCO height is mapped with application, you cannot delete this TANESCO height");
                }
                else
                {
                    th.DeleteHeight(SNO);
                    Alert(this.Page, "Existing height successfully deleted");
                }
            }
            else
            {
                Alert1(this.Page, "Please select the height");
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself drops view state, which clears the text box and the
            // selection.
            Response.Redirect("SetupHeight.aspx");
        }
        public  void Alert(System.Web.UI.Page page, string message)
        {
            // Shows the message, then navigates back to this page so a fresh GET rebinds the grid
            // with the change.
            string Metss = "alert('" + message + "');" + "window.location='" + "SetupHeight.aspx';";
            // Both helpers register under the key ALPS with the same type, so only the first
            // script registered in a request is emitted.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", Metss, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Shows the message only, without a reload, so the entered value and the checked row
            // survive.
            string Metss = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", Metss, true);
        }
        public new Default1_custom Master
        {
            get
            {
                // Hides Page.Master with a typed cast; the cast throws if the page runs under a
                // master of another type.
                return (Default1_custom)base.Master;

            }
        }
    }
}
