/*
 * Edits the two decimal values H_W_From and H_W_To of one vehicle height/width record, chosen by
 * the aID query parameter. Page_Load decodes aID on every request and, on first load, shows the
 * vehicle name and current values. btnSubmit_Click reloads the record to learn its Vehicle_SNO and
 * asks ValidateHW whether the new pair is taken for that vehicle. It then either warns, or saves
 * through UpdateVehicleHW and returns to PermitVehiclesHW.aspx.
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
    public partial class UpdateVehicleHW : System.Web.UI.Page
    {

        /// <summary>
        /// Record number, reparsed on every request so btnSubmit_Click can use it; it stays 0 when
        /// the parameter is missing.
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
                // The decoded text must be an integer, or Convert.ToInt32 throws outside any try
                // block.
                aID =Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["aID"])));
            }

            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";

                Master.lbl_User = Session["EFullName"].ToString();

               P_Vehicle_H_W v = new P_Vehicle_H_W();
                P_Vehicle_H_W v1 = v.EditVehicleHW(aID);
                
                if (v1 != null)
                {
                    lblCargo1.Text= v1.Vehicle_Name;
                    // txtVH holds H_W_From and txtVW holds H_W_To, and btnSubmit_Click writes them
                    // back the same way. lblCargo1 only displays the name.
                    txtVH.Text = v1.H_W_From.ToString();
                    txtVW.Text = v1.H_W_To.ToString();

                }

                
 

            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    P_Vehicle_H_W v = new P_Vehicle_H_W();

                    // Defaults to 0 when the record for aID cannot be loaded, and the check below
                    // then runs against that 0.
                    long vtype = 0L;
                    P_Vehicle_H_W v1 = v.EditVehicleHW(aID);
                    if (v1 != null)
                    {
                        vtype = v1.Vehicle_SNO;
                    }

                    // decimal.Parse uses the server's current culture and throws FormatException
                    // on unreadable text such as "1.2.3", which lands in the catch below. The same
                    // text is parsed again for saving.
                    if (v.ValidateHW(decimal.Parse(txtVH.Text), decimal.Parse(txtVW.Text),vtype))
                    {
                        Alert1(this.Page, "Vehicle height and width is alredy exists, please enter new one");
                    }
                    else
                    {
                        // Only SNO and the two values are set here.
                        v.SNO = aID;
                        v.H_W_From = decimal.Parse(txtVH.Text);
                        v.H_W_To = decimal.Parse(txtVW.Text);

                        v.UpdateVehicleHW(v);

                        Alert(this.Page, "New vehicle height and width successfully added");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Sends the browser to PermitVehiclesHW.aspx after the message. Alert1 only shows the
        /// message.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='PermitVehiclesHW.aspx';";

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
        protected void lnkeuvhw_Click(object sender, EventArgs e)
        {
            Response.Redirect("UpdateVehicleHW.aspx?aID=" + Utility.GetEncryptedData(aID.ToString()));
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
