/*
 * Code-behind for a page that keeps GVM overload fee bands, each a weight range, one charge amount
 * and an effective date, listed in gvDept. The rights check and button visibility run on every
 * request, while the labels, data binding and grid load happen only on first load. Adding a band
 * first checks the range and date with ValidateGVMOverload. Selecting a row's radio button fills
 * the form from EGVMOverload. Delete refuses any band that WeightTicketGVM reports as mapped to a
 * permit, and successful writes reload the page through Alert.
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
    public partial class SetupOLGVM : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            {
                ARights BOJOBScreen = new ARights();
                string RCODE = string.Empty;
                string MCODE = string.Empty;
                // The redirect ends the response, so the session read below is reached only when
                // RCODE is set, on first load and on every postback.
                if (Session["RCODE"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                RCODE = Session["RCODE"].ToString();
                ARights RMODULE = BOJOBScreen.GetScreen_EMP_Admin(RCODE);
                if (RMODULE != null)
                {
                    MCODE = RMODULE.MCode;
                }
                
                // A null rights row for this screen leaves the buttons as declared in the markup
                // and does not redirect.
                ARights ONEScreen = BOJOBScreen.GetScreen(RCODE, MCODE, "Overload Fee for GVM");
                if (ONEScreen != null)
                {

                    // Only exact N values trigger the redirect; View set to Y alone keeps the user
                    // on the page.
                    if (ONEScreen.Add == "N" && ONEScreen.Update == "N" && ONEScreen.Delete == "N" && ONEScreen.View == "N")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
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
                        btnUpdate.Visible = false;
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

                // The session labels and the grid are set only on first load; postbacks rely on
                // view state.
                if (!Page.IsPostBack)
                {
                    if (Session["Designation"] == null)
                    {
                        Response.Redirect("~/Default.aspx");
                    }

                    lbldesi.Text = Session["Designation"].ToString()+ " - ";
                    Master.lbl_User = Session["EFullName"].ToString();
                    // Evaluates the markup's binding expressions, after which cmpFDate is
                    // validated once on first load.
                    Page.DataBind();
                    cmpFDate.Validate();

                    OverloadGVM og = new OverloadGVM();
                    gvDept.DataSource = og.GetOverloadGVM();
                    gvDept.DataBind();

                }
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid == true)
            {
                try
                {
                    OverloadGVM og = new OverloadGVM();
                    // The duplicate check parses the weights as int, so values beyond the int
                    // range throw here and the exception text is written to the response.
                    if (og.ValidateGVMOverload( int.Parse(txtFrom.Text),int.Parse(txtTo.Text),DateTime.Parse (txtFDate.Text))==true)
                    {
                        Alert1(this.Page, "GVM over weight alredy exists, please enter new one");
                    }
                    else
                    {
                        og.Over_Weight_From = long.Parse(txtFrom.Text);
                        og.Over_Weight_To = long.Parse(txtTo.Text);
                        og.Currency_Code = "USD";
                        // The charge is a single amount taken from txtOver, and the currency is
                        // fixed to USD.
                        og.Charge_Amount = decimal.Parse(txtOver.Text);
                        // One minute is added to the parsed date, so a date entered without a time
                        // is stored at 00:01 of that day. The duplicate check above received the
                        // unshifted date.
                        og.Effective_Date = DateTime.Parse(txtFDate.Text).AddMinutes(1);
                        og.AddGVMOverload(og);
                        Alert(this.Page, "New GVM overload successfully added");
                    }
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
            }
        }

        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data source across postbacks, so a page change reloads all bands
            // and rebinds.
            gvDept.PageIndex = e.NewPageIndex;
            OverloadGVM og = new OverloadGVM();
            gvDept.DataSource = og.GetOverloadGVM();
            gvDept.DataBind();
        }
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                long SNO = 0;
                // Clearing every row and then checking only the sender's row keeps a single
                // selection across the grid.
                foreach (GridViewRow gr in gvDept.Rows)
                {
                    RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                    rbDept.Checked = false;
                }
                //for enabling single radio button
                RadioButton rb = (RadioButton)sender;
                GridViewRow gr1 = (GridViewRow)rb.NamingContainer;
                RadioButton rbDept1 = (RadioButton)gr1.FindControl("rbDept");
                rbDept1.Checked = true;
                // The serial number is read from the second cell of the selected row.
                SNO = long.Parse(gr1.Cells[1].Text);
                OverloadGVM og = new OverloadGVM();
                // The long SNO is cast to int for the lookup. Any exception in this handler leaves
                // the form unchanged.
                OverloadGVM Eog = og.EGVMOverload((int)SNO);
                if (Eog != null)
                {
                    txtFrom.Text = Convert.ToString(Eog.Over_Weight_From);
                    txtTo.Text = Convert.ToString(Eog.Over_Weight_To);
                    txtOver.Text = Convert.ToString(Eog.Charge_Amount);
                    // The date is written in the current culture's short format, which
                    // DateTime.Parse reads back on submit.
                    txtFDate.Text = Eog.Effective_Date.ToShortDateString();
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

                long SNO = 0;
                bool bo = true;
                // If several rows are checked, the last one scanned wins; bo stays true only when
                // none is checked.
                foreach (GridViewRow gr in gvDept.Rows)
                {
                    RadioButton rbDept = (RadioButton)gr.FindControl("rbDept");
                    if (rbDept.Checked)
                    {
                        SNO = long.Parse(gr.Cells[1].Text);
                        bo = false;
                    }
                }
                if (bo != true)
                {
                    OverloadGVM og = new OverloadGVM();
                    WeightTicketGVM wg = new WeightTicketGVM();
                    // Per the message, a true result means an existing permit maps this band, so
                    // delete is refused and the page is not reloaded.
                    if (wg.ValidateGVMOverload(SNO) == true)
                    {
                        Alert1(this.Page, "GVM overload weight mapping existing permit, you cannot delete this gvm overload weight");
                    }
                    else
                    {
                        og.Over_Gvm_Charg_Sno = SNO;
                        og.DeleteGVMOverload((int)SNO);
                        Alert(this.Page, "GVM overload weight successfully deleted");
                    }
                }
                else
                {
                    Alert1(this.Page, "Please select the overload fee");
                }
            }
            catch (Exception ex)
            {
                Response.Write(HttpUtility.HtmlEncode(ex.Message));
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page itself drops view state, which clears the form and the selection.
            Response.Redirect("SetupOLGVM.aspx");
        }
        public void Alert(System.Web.UI.Page page, string message)
        {
            // Shows the message, then navigates back here so a fresh GET rebinds the grid.
            string Metss = "alert('" + message + "');" + "window.location='" + "SetupOLGVM.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", Metss, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Shows the message without reloading. Both helpers share the key ALPS, so only the
            // first script per request is emitted.
            string Metss = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", Metss, true);
        }
        public new Default1_custom Master
        {
            get
            {
                // Hides Page.Master with a typed cast that throws under a master of another type.
                return (Default1_custom)base.Master;

            }
        }
    }
}
