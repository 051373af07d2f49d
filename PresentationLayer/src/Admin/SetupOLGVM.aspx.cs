#region USING DIRECTIVES
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
#endregion

namespace PresentationLayer.Admin
{
    /// <summary>
    /// Class specified to add new overload gvm .
    /// </summary>
    public partial class SetupOLGVM : System.Web.UI.Page
    {
        #region EVENT HANDLERS
        /// <summary>
        /// Event triggered on Page Load.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            //Check page is post back.
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                Page.DataBind();
                //Compare valaidator is validation on page load.
                cmpFDate.Validate();
                OverloadGVM objOverload = new OverloadGVM();
                //Get overload weight object data.
                gvDept.DataSource = objOverload.GetOverloadGVM();
                //Bind data instance to gvDept.
                gvDept.DataBind();
            }
        }
        /// <summary>
        /// Event triggered on click of Add button.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            //Check page validation false.
            if (Page.IsValid)
            {
                try
                {
                    OverloadGVM objOverload = new OverloadGVM();
                    //Validate form from,to & effective date.
                    if (objOverload.ValidateGVMOverload(int.Parse(txtFrom.Text), int.Parse(txtTo.Text), DateTime.Parse(txtFDate.Text)))
                    {
                        //Display message if overload weight object.
                        Alert1(this.Page, "GVM over weight alredy exists, please enter new one");
                    }
                    else
                    {
                        objOverload.Over_Weight_From = long.Parse(txtFrom.Text);
                        objOverload.Over_Weight_To = long.Parse(txtTo.Text);
                        objOverload.Currency_Code = "USD";
                        objOverload.Charge_Amount = decimal.Parse(txtOver.Text);
                        objOverload.Effective_Date = DateTime.Parse(txtFDate.Text).AddMinutes(1);
                        objOverload.AddGVMOverload(objOverload);
                        Alert(this.Page, "New GVM overload successfully added");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary> 
        /// Event triggered on click of Update button
        /// </summary> 
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            //Check page validation false.
            if (Page.IsValid)
            {
            }
        }
        #endregion

        #region GRIDVIEW EVENTS
        /// <summary>
        /// Event triggered on page index change of the Grid.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An GridViewPageEventArgs that contains no event data.</param>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            OverloadGVM objOverload = new OverloadGVM();
            //Get overload weight object to datasource.
            gvDept.DataSource = objOverload.GetOverloadGVM();
            //Bind the datasource to gridview.
            gvDept.DataBind();
        }
        /// <summary>
        /// Event triggered on select of radio button from the grid.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long oid = 0;
                foreach (GridViewRow gvrow in gvDept.Rows)
                {
                    RadioButton rbselct = (RadioButton)gvrow.FindControl("rbDept");
                    rbselct.Checked = false;
                }
                RadioButton rbselect = (RadioButton)(sender);
                GridViewRow currentrow = (GridViewRow)rbselect.NamingContainer;
                RadioButton rbselc = (RadioButton)currentrow.FindControl("rbDept");
                rbselc.Checked = true;
                oid = long.Parse(currentrow.Cells[1].Text);
                OverloadGVM obj = new OverloadGVM();
                OverloadGVM ogvmobj = obj.EGVMOverload((int)oid);
                if (ogvmobj != null)
                {
                    txtFrom.Text = Convert.ToString(ogvmobj.Over_Weight_From);
                    txtTo.Text = Convert.ToString(ogvmobj.Over_Weight_To);
                    txtOver.Text = Convert.ToString(ogvmobj.Charge_Amount);
                    txtFDate.Text = ogvmobj.Effective_Date.ToShortDateString();
                }
            }
            catch
            {

            }
        }
        #endregion
        /// <summary>
        /// Event triggered on click of Delete button.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                long oid = 0;
                bool flag = true;
                foreach (GridViewRow gvrow in gvDept.Rows)
                {
                    RadioButton rbselct = (RadioButton)gvrow.FindControl("rbDept");
                    if (rbselct.Checked)
                    {
                        oid = long.Parse(gvrow.Cells[1].Text);
                        flag = false;
                    }
                }
                if (!flag)
                {
                    OverloadGVM objOver = new OverloadGVM();
                    WeightTicketGVM objticket = new WeightTicketGVM();
                    if (objticket.ValidateGVMOverload(oid))
                    {
                        Alert1(this.Page, "GVM overload weight mapping existing permit, you cannot delete this gvm overload weight");
                    }
                    else
                    {
                        objOver.Over_Gvm_Charg_Sno = oid;
                        objOver.DeleteGVMOverload((int)oid);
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
                Response.Write(ex.Message);
            }
        }
        /// <summary>
        /// Event triggered on click of Cancel button
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupOLGVM.aspx");
        }
        /// <summary>
        /// Method to display alert messages on page
        /// </summary>
        /// <param name="page">instance of the page which launches the alert message.</param>
        /// <param name="message">Message to be displayed</param>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupOLGVM.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Method to display alert on page using java script.
        /// </summary>
        /// <param name="page">instance of the page which launches the alert message.</param>
        /// <param name="message">Message to be displayed</param>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Property to access master page controls and methods.
        /// </summary>
        new public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
