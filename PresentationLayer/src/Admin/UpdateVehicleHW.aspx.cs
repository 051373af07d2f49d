/*
 * Edits the H_W_From and H_W_To values of one vehicle, picked by the encoded aID query value.
 * Page_Load decodes aID on every request. On first load it shows Vehicle_Name in lblCargo1 and the
 * two values in txtVH and txtVW. btnSubmit_Click looks the record up again for its Vehicle_SNO and
 * passes both entered values and that number to ValidateHW. A true result shows a message;
 * otherwise the pair is saved under SNO equal to aID, and Alert returns to PermitVehiclesHW.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public partial class UpdateVehicleHW : System.Web.UI.Page
    {
        public Default1_admin Master
        {
            get { return base.Master as Default1_admin; }
        }

        /// <summary>
        /// Decoded on each Page_Load before the handlers run; it stays 0 when the query value is
        /// absent.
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
                P_Vehicle_H_W GetVh = new P_Vehicle_H_W();
                P_Vehicle_H_W Gv = GetVh.EditVehicleHW(aID);

                if (Gv != null)
                {
                    lblCargo1.Text = Gv.Vehicle_Name;
                    txtVH.Text = Gv.H_W_From.ToString();
                    txtVW.Text = Gv.H_W_To.ToString();
                }

            }


        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    P_Vehicle_H_W GetVh = new P_Vehicle_H_W();
                    // Stays 0 when EditVehicleHW finds no record, and ValidateHW then receives 0.
                    Int64 SNO = 0;
                    P_Vehicle_H_W Gv = GetVh.EditVehicleHW(aID);
                    if (Gv != null)
                    {
                        SNO = Gv.Vehicle_SNO;
                    }

                    // decimal.Parse follows the server's current culture and throws on malformed
                    // text; the catch writes the exception message to the response.
                    if (GetVh.ValidateHW(decimal.Parse(txtVH.Text), decimal.Parse(txtVW.Text), SNO))
                    {
                        Alert1(this.Page, "Vehicle height and width is alredy exists, please enter new one");
                    }
                    else
                    {
                        // The update targets the record by aID as SNO, while the looked-up
                        // Vehicle_SNO is used only for the ValidateHW check.
                        GetVh.SNO = Convert.ToInt64(aID);
                        GetVh.H_W_From = decimal.Parse(txtVH.Text);
                        GetVh.H_W_To = decimal.Parse(txtVW.Text);

                        GetVh.UpdateVehicleHW(GetVh);
                        this.Alert(this, "New vehicle height and width successfully added");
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
        /// Shows the message, then navigates to PermitVehiclesHW.aspx. It shares the "ALPS" key
        /// with Alert1, so only the first of the two registered during a request runs.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='PermitVehiclesHW.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Redirects to this page with aID encoded again, which discards unsaved edits and reloads
        /// the stored values.
        /// </summary>
        protected void lnkuvhw_Click(object sender, EventArgs e)
        {
            this.Response.Redirect("UpdateVehicleHW.aspx?aID=" + BusinessLayer.Common.Utility.GetEncryptedData(aID.ToString()));
        }


    }
}
