/*
 * Edits the name of one permit vehicle, picked by the encoded aID query value. Page_Load decodes
 * aID on every request and, on first load, fills txtVehicle and lblNR from EditVehicle.
 * btnSubmit_Click shows a message when ValidateVehicle returns true for the entered name.
 * Otherwise it saves aID, the new name and the registration count read back from lblNR, and Alert
 * returns to PermitVehicles.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public partial class UpdatePermitVehicle : System.Web.UI.Page
    {
        public Default1_admin Master
        {
            get { return base.Master as Default1_admin; }
        }

        /// <summary>
        /// Set by Page_Load before any event handler runs on the same request; it stays 0 when aID
        /// is missing.
        /// </summary>
        private int aID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                this.Response.Redirect("~/Default.aspx");
            }
            if (!string.IsNullOrEmpty(Request.QueryString["aID"]))
            {
                aID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["aID"])));
            }
            if (!Page.IsPostBack)
            {
                P_Vehicle GetVh = new P_Vehicle();
                P_Vehicle Gv = GetVh.EditVehicle(aID);

                if (Gv != null)
                {
                    txtVehicle.Text = Gv.Vehicle_Name;
                    // lblNR carries the registration count across the postback; btnSubmit_Click
                    // parses it back with int.Parse, so it must keep holding a plain number.
                    lblNR.Text = Convert.ToString(Gv.NO_Registrations);
                }

            }


        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    P_Vehicle Vh = new P_Vehicle();
                    // ValidateVehicle receives only the trimmed name, not aID.
                    if (Vh.ValidateVehicle(txtVehicle.Text.Trim()))
                    {
                        Alert1(this.Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        Vh.Vehicle_SNO = Convert.ToInt64(aID);
                        Vh.Vehicle_Name = txtVehicle.Text.Trim();
                        // Throws when lblNR is empty, for example when EditVehicle returned null;
                        // the catch then writes the message.
                        Vh.NO_Registrations = int.Parse(lblNR.Text);

                        Vh.UpdateVehicle(Vh);
                        this.Alert(this, "Vehicle successfully updated");
                    }
                }
                catch (Exception ex)
                {
                    this.Response.Write(ex.Message);
                }

            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the message, then navigates to PermitVehicles.aspx. Alert and Alert1 share the
        /// "ALPS" key, so only the first one registered during a request takes effect.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='PermitVehicles.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Redirects to this page with aID encoded again; the fresh request reloads the form from
        /// the stored values.
        /// </summary>
        protected void lnkeupv_Click(object sender, EventArgs e)
        {
            this.Response.Redirect("UpdatePermitVehicle.aspx?aID=" + BusinessLayer.Common.Utility.GetEncryptedData(aID.ToString()));
        }


    }
}
