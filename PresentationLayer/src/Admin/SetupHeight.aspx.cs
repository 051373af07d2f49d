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
    /// Class specified to zallalin height.
    /// </summary>
    public partial class SetupHeight : System.Web.UI.Page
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
            //Check page is not a post back.
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                Zallalin_Height objHeight = new Zallalin_Height();
                //Get all zallalin heights.
                gvDept.DataSource = objHeight.GetHeights();
                //Bind instace to grid view.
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
                    Zallalin_Height objHeight = new Zallalin_Height();
                    objHeight.Height = decimal.Parse(txtHeight.Text.Trim());
                    //Add zallalin height object.
                    objHeight.AddHeight(objHeight);
                    Alert(this.Page, "Height successfully added");

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Event triggered on click of Update button.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            //Check page validation false.
            if (Page.IsValid)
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
                            oid = long.Parse(gvrow.Cells[2].Text);
                            flag = false;
                        }
                    }
                    if (!flag)
                    {
                        Zallalin_Height objHeight = new Zallalin_Height();
                        WeightTicketGVM objTicket = new WeightTicketGVM();
                        if (objTicket.ValidateZallalin(oid))
                        {
                            objHeight.SNO = (int)oid;
                            objHeight.UpdateHeiHist(objHeight);
                            objHeight.Height = decimal.Parse(txtHeight.Text.Trim());
                            objHeight.AddHeight(objHeight);
                            Alert(this.Page, "Successfully updated");
                        }
                        else
                        {
                            objHeight.SNO = (int)oid;
                            objHeight.Height = decimal.Parse(txtHeight.Text.Trim());
                            objHeight.UpdateHeight(objHeight);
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
                    Response.Write(ex.Message);
                }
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
            Zallalin_Height objHeight = new Zallalin_Height();
            //Get all zallalin heights.
            gvDept.DataSource = objHeight.GetHeights();
            //Bind instace to grid view.
            gvDept.DataBind();
        }
        /// <summary>
        /// Event triggered on select of radio button from the grid.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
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
            oid = long.Parse(currentrow.Cells[2].Text);

            Zallalin_Height objHeight = new Zallalin_Height();
            Zallalin_Height objEditHeight = objHeight.EditHeight(oid);
            if (objEditHeight != null)
            {
                txtHeight.Text = objEditHeight.Height.ToString();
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
            long oid = 0;
            bool flag = true;
            foreach (GridViewRow gvrow in gvDept.Rows)
            {
                RadioButton rbselct = (RadioButton)gvrow.FindControl("rbDept");
                if (rbselct.Checked)
                {
                    oid = long.Parse(gvrow.Cells[2].Text);
                    flag = false;
                }
            }
            if (!flag)
            {
                Zallalin_Height objHeight = new Zallalin_Height();
                WeightTicketGVM objTicket = new WeightTicketGVM();
                if (objTicket.ValidateZallalin(oid))
                {
                    Alert1(this.Page, "ZALLALIN height is mapped with application, you cannot delete this ZALLALIN height");
                    return;
                }
                objHeight.DeleteHeight(oid);
                Alert(this.Page, "Existing height successfully deleted");
            }
            else
            {
                Alert1(this.Page, "Please select the height");
            }
        }
        /// <summary>
        /// Event triggered on click of Cancel button
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">An System.EventArgs that contains no event data.</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupHeight.aspx");
        }
        /// <summary>
        /// Method to display alert messages on page
        /// </summary>
        /// <param name="page">instance of the page which launches the alert message.</param>
        /// <param name="message">Message to be displayed</param>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupHeight.aspx';";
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
