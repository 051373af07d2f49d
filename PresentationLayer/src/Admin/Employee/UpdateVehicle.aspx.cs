/*
 * Edits the name of one vehicle record chosen by the aID query parameter. Page_Load decodes aID on
 * every request and, on first load, fills txtVeh from EditVehicle. btnSubmit_Click rejects a name
 * for which ValidateVehicle returns true. Otherwise it saves the trimmed name under aID through
 * UpdateVehicle, then alerts and returns to Vehicles.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;



namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateVehicle : System.Web.UI.Page
    {

        /// <summary>
        /// Record number from the query string. It stays 0 when the parameter is missing and is
        /// reparsed on each request so the submit handler can use it.
        /// </summary>
        private int  aID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!string.IsNullOrEmpty(Request.QueryString["aID"]))
            {
                // The decoded text must be an integer; otherwise Convert.ToInt32 throws here,
                // outside any try block.
                aID =Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["aID"])));
            }

            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";

                Master.lbl_User = Session["EFullName"].ToString();

               Vehicle v = new Vehicle();
                // Called even when aID is 0. A null result leaves txtVeh empty.
                Vehicle v1 = v.EditVehicle(aID);
                
                if (v1 != null)
                {
                    txtVeh.Text = v1.Vehicle_Name;

                }

                
 

            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Vehicle v = new Vehicle();

                    // The check runs on the trimmed text, the same value saved below. When it
                    // returns true, the record is left unchanged and only a message is shown.
                    if (v.ValidateVehicle(txtVeh.Text.Trim()))
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        v.SNO = aID;
                        v.Vehicle_Name = txtVeh.Text.Trim();
                    

                        v.UpdateVehicle(v);

                        Alert(this.Page, "Vehicle name successfully updated");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Shows the message, then sends the browser to Vehicles.aspx. Alert1 shows it without
        /// leaving the page.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Vehicles.aspx';";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Reloads the page for the same record, dropping any unsaved edits.
        /// </summary>
        protected void lnkeuev_Click(object sender, EventArgs e)
        {
            Response.Redirect("UpdateVehicle.aspx?aID=" + Utility.GetEncryptedData(aID.ToString()));
        }

        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        
    }
}
