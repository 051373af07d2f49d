/*
 * Code-behind for a page that keeps axle overload fee bands, each a weight range, four group
 * charges and an effective date, listed in gvDept. The rights check and button visibility run on
 * every request, while the session labels, data binding and grid load happen only on the first.
 * Adding a band first checks the range and date with ValidateAxelOverload. Selecting a row's radio
 * button loads that band into the form. Delete refuses any band that WeightTicketAxel.ValidateAxel
 * reports as in use, and successful writes reload the page through Alert.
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
    public partial class SetupOLA : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            {
                ARights BOJOBScreen = new ARights();
                string RCODE = string.Empty;
                string MCODE = string.Empty;
                // The redirect ends the response, so the session read below runs only when RCODE
                // is set; this check repeats on every postback.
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
                
                // The screen title selects the rights row. A null row leaves the buttons as
                // declared in the markup and does not redirect.
                ARights ONEScreen = BOJOBScreen.GetScreen(RCODE, MCODE, "Overload Fee for Axles");
                if (ONEScreen != null)
                {

                    // Only exact N values count, so View set to Y alone keeps the user on the
                    // page.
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
                // view state for them.
                if (!Page.IsPostBack)
                {
                    if (Session["Designation"] == null)
                    {
                        Response.Redirect("~/Default.aspx");
                    }

                    lbldesi.Text = Session["Designation"].ToString()+ " - ";
                    Master.lbl_User = Session["EFullName"].ToString();
                    // Evaluates the data-binding expressions in the markup, after which cmpFDate
                    // is validated once on first load.
                    Page.DataBind();
                    cmpFDate.Validate();

                    OverloadAxel ow = new OverloadAxel();
                    gvDept.DataSource = ow.GetOverloadAxel();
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
                     OverloadAxel oa = new OverloadAxel();
                     // The duplicate check uses int.Parse while storage uses long.Parse. A weight
                     // above the int range, such as 3000000000, therefore throws here, and the
                     // exception text is written to the response.
                     if (oa.ValidateAxelOverload(int.Parse(txtFrom.Text),int.Parse(txtTo.Text),DateTime .Parse(txtFDate.Text))==true )
                     {
                         Alert1(this.Page, "Axle over weight alredy exists, please enter new one");
                     }
                     else
                     {
                         oa.Over_Weight_From = long.Parse(txtFrom.Text);
                         oa.Over_Weight_To = long.Parse(txtTo.Text);
                         // Only the four group charges come from the form; the currency is fixed
                         // to USD, and the flat charge and groups five to eight are stored as
                         // zero.
                         oa.Currency_Code = "USD";
                         oa.Charge_Amount =0;
                         oa.Group1 = decimal.Parse(txtG1.Text);
                         oa.Group2 = decimal.Parse(txtG2.Text);
                         oa.Group3 = decimal.Parse(txtG3.Text);
                         oa.Group4 = decimal.Parse(txtG4.Text);
                         oa.Group5 =  0;
                         oa.Group6 = 0;
                         oa.Group7 = 0;
                         oa.Group8 =  0;
                         // DateTime.Parse uses the current culture, matching the ToShortDateString
                         // text that row selection writes back into txtFDate.
                         oa.Effective_Date = DateTime.Parse(txtFDate.Text);
                         oa.AddAxelOverload(oa);
                         Alert(this.Page, "New axle overload successfully added");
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
            OverloadAxel ow = new OverloadAxel();
            gvDept.DataSource = ow.GetOverloadAxel();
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
                // In this grid the serial number is in the second cell.
                SNO = long.Parse(gr1.Cells[1].Text);
                OverloadAxel ow = new OverloadAxel();
                // The long SNO is cast to int for the lookup. Any exception in this handler, such
                // as a non-numeric cell, leaves the form as it was.
                OverloadAxel Eow = ow.EAxelOverload((int)SNO);
                if (Eow != null)
                {
                    txtFrom.Text = Convert.ToString(Eow.Over_Weight_From);
                    txtTo.Text = Convert.ToString(Eow.Over_Weight_To);
                    txtG1.Text = Convert.ToString(Eow.Group1);
                    txtG2.Text = Convert.ToString(Eow.Group2);
                    txtG3.Text = Convert.ToString(Eow.Group3);
                    txtG4.Text = Convert.ToString(Eow.Group4);
                    txtFDate .Text = Eow.Effective_Date .ToShortDateString ();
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
                    OverloadAxel ow = new OverloadAxel();
                    WeightTicketAxel wa = new WeightTicketAxel();
                    // Per the message, a true result means the band is mapped to an existing
                    // permit, so it is kept.
                    if (wa.ValidateAxel(SNO) == true)
                    {
                        Alert1(this.Page, "Axle overload weight mapping existing permit, you cannot delete this axle overload weight");
                    }
                    else
                    {
                        ow.Over_Charg_Sno = SNO;
                        ow.DeleteAxelOverload((int)SNO);
                        Alert(this.Page, "Axle overload weight successfully deleted");
                    }
                }
                else
                {
                    Alert1(this.Page, "Please select the axle");
                }
            }
            catch (Exception ex)
            {
                Response.Write(HttpUtility.HtmlEncode(ex.Message));
            }
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page itself drops view state, which clears every field and the
            // selection.
            Response.Redirect("SetupOLA.aspx");
        }
        public void Alert(System.Web.UI.Page page, string message)
        {
            // Shows the message, then navigates back here so a fresh GET rebinds the grid.
            string Metss = "alert('" + message + "');" + "window.location='" + "SetupOLA.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", Metss, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Shows the message without reloading, so the entered values stay. Both helpers share
            // the key ALPS, so only the first script registered per request is emitted.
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
