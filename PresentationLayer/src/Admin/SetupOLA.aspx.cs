/*
 * Admin page for axle overload weight bands: an over-weight range, four group amounts and an
 * effective date. OverloadAxel supplies the grid rows and performs the duplicate check, insert,
 * lookup and delete. Selecting a row's radio button fills the form, Submit adds a band after the
 * duplicate check on range and date, and Delete removes the checked band unless
 * WeightTicketAxel.ValidateAxel reports it in use. Alert redirects back to this page after its
 * message, while Alert1 leaves the form in place.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Admin
{
    public partial class SetupOLA : System.Web.UI.Page
    {
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        /// <summary>
        /// The session check runs on every request; on the first load the page-level binding
        /// expressions are evaluated, the date comparison validator runs once, and the grid is
        /// bound.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                Page.DataBind();
                cmpFDate.Validate();
                /* Load axle details*/
                BusinessLayer.BusinessEntities.Admin.OverloadAxel ObjAxle = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
                gvDept.DataSource = ObjAxle.GetOverloadAxel();
                gvDept.DataBind();
            }
        }
        #region Create axle
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    /* Create axle details*/
                    BusinessLayer.BusinessEntities.Admin.OverloadAxel ObjAxle = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();


                    // The duplicate check parses the range with int.Parse while storage uses
                    // long.Parse, so a value such as 3000000000 throws OverflowException here and
                    // is reported by the catch before any insert.
                    if (ObjAxle.ValidateAxelOverload(int.Parse(txtFrom.Text), int.Parse(txtTo.Text), DateTime.Parse(txtFDate.Text)))
                    {
                        Alert1(this.Page, "Axle over weight alredy exists, please enter new one");
                    }
                    else
                    {

                        ObjAxle.Over_Weight_From = long.Parse(txtFrom.Text);
                        ObjAxle.Over_Weight_To = long.Parse(txtTo.Text);
                        // Currency is fixed to USD, the charge amount to 0 and groups 5 to 8 to 0;
                        // only groups 1 to 4 come from the form.
                        ObjAxle.Currency_Code = "USD";
                        ObjAxle.Charge_Amount = long.Parse("0");
                        ObjAxle.Group1 = decimal.Parse(txtG1.Text);
                        ObjAxle.Group2 = decimal.Parse(txtG2.Text);
                        ObjAxle.Group3 = decimal.Parse(txtG3.Text);
                        ObjAxle.Group4 = decimal.Parse(txtG4.Text);
                        ObjAxle.Group5 = 0;
                        ObjAxle.Group6 = 0;
                        ObjAxle.Group7 = 0;
                        ObjAxle.Group8 = 0;
                        // DateTime.Parse reads the text with the server's current culture, so the
                        // date must be in a form that culture accepts.
                        ObjAxle.Effective_Date = DateTime.Parse(txtFDate.Text);

                        /* add entry into database*/
                        ObjAxle.AddAxelOverload(ObjAxle);
                        Alert(this.Page, "New axle overload successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        #endregion

        #region Update axle
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
            }
        }
        #endregion
        /// <summary>
        /// The grid is bound only on the first load, so paging must set the data source again and
        /// rebind for the new page to render.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;

            /* Load axle details*/
            BusinessLayer.BusinessEntities.Admin.OverloadAxel ObjAxle = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
            gvDept.DataSource = ObjAxle.GetOverloadAxel();
            gvDept.DataBind();
        }

        #region Grid function

        /// <summary>
        /// Keeps a single checked row by clearing every row's radio button and rechecking the
        /// sender's, then loads that record into the form; any exception is ignored and leaves
        /// already filled fields as set.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long SNo = 0;
                /* Clear all the radion buttons in gird*/
                foreach (GridViewRow gvRow in gvDept.Rows)
                {                   
                    RadioButton rbtn = (RadioButton)gvRow.FindControl("rbDept");
                    rbtn.Checked = false;
                }

                RadioButton rb = (RadioButton)sender;
                GridViewRow row = (GridViewRow)rb.NamingContainer;

                RadioButton rb1 = (RadioButton)row.FindControl("rbDept");
                rb1.Checked = true;

                /* get the Selected SlNo from Grid view */
                SNo = long.Parse(row.Cells[1].Text);

               
                /*Load selected record in edit mode */
                BusinessLayer.BusinessEntities.Admin.OverloadAxel ObjAtt = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
                // EAxelOverload takes an int, so the serial number read as long is cast down
                // before the lookup.
                BusinessLayer.BusinessEntities.Admin.OverloadAxel Att = ObjAtt.EAxelOverload((int)SNo);

                if (Att != null)
                {
                    txtFrom.Text = Convert.ToString(Att.Over_Weight_From);
                    txtTo.Text = Convert.ToString(Att.Over_Weight_To);
                    txtG1.Text = Convert.ToString(Att.Group1);
                    txtG2.Text = Convert.ToString(Att.Group2);
                    txtG3.Text = Convert.ToString(Att.Group3);
                    txtG4.Text = Convert.ToString(Att.Group4);
                    // ToShortDateString uses the current culture, matching the DateTime.Parse used
                    // on Submit when both run under the same culture.
                    txtFDate.Text = Att.Effective_Date.ToShortDateString();
                }
            }
            catch (Exception ex)
            { }
        }

        #endregion

        #region Delete Axle
        /// <summary>
        /// Deletes the checked band. ValidateAxel is asked first, without loading the record, and a
        /// true result blocks deletion with a non-redirecting alert; parse or data errors are
        /// written to the response by the catch.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                long SNo = 0;
                bool Not_Selected = true;
                foreach (GridViewRow gvRow in gvDept.Rows)
                {
                    RadioButton rbtn = (RadioButton)gvRow.FindControl("rbDept");
                    if (rbtn.Checked == true)
                    {
                        SNo = long.Parse(gvRow.Cells[1].Text);
                        Not_Selected = false;
                    }
                }
                /* Load axle details*/
                if (Not_Selected == false)
                {

                    BusinessLayer.BusinessEntities.Admin.OverloadAxel ObjAxle = new BusinessLayer.BusinessEntities.Admin.OverloadAxel();
                    BusinessLayer.BusinessEntities.Admin.WeightTicketAxel ObjTicket = new BusinessLayer.BusinessEntities.Admin.WeightTicketAxel();

                    if (ObjTicket.ValidateAxel(SNo))
                    {
                        Alert1(this.Page, "Axle overload weight mapping existing permit, you cannot delete this axle overload weight");

                    }
                    else {
                        ObjAxle.Over_Charg_Sno = SNo;
                        ObjAxle.DeleteAxelOverload((int)SNo);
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
                Response.Write(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Redirecting to the page itself discards the form and selection and reloads the grid on a
        /// fresh request.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupOLA.aspx");
        }
        #region Alert Functions
        /// <summary>
        /// Both helpers register under the same type and key "ALPS", so only the first script per
        /// request is emitted; this one then navigates to SetupOLA.aspx, reloading the page.
        /// </summary>
        public void Alert(System.Web.UI.Page page, String message)
        {
            string script = "alert('" + message + "');window.location='SetupOLA.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message without navigating, so entered values stay in the form.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, String message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion
    }
}
