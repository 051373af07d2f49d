/*
 * Renames one vehicle, identified by aID in the query string. Each request decodes aID again,
 * because the field starts at 0 on every new page object, and the first load shows the current
 * name from Vehicle.EditVehicle. Submit rejects a name that ValidateVehicle reports; otherwise it
 * stores the name with UpdateVehicle under SNO = aID and returns to Vehicles.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public partial class UpdateVehicle : System.Web.UI.Page
    {
        private int aID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!String.IsNullOrEmpty(Request.QueryString["aID"]))
            {
                // Utility.DecodeFrom64 turns the query value into text, which is then converted to
                // int. Without aID the field keeps 0.
                aID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["aID"])));
            }
            if (!Page.IsPostBack)
            {
                Vehicle list = new Vehicle();
                Vehicle gv = list.EditVehicle(aID);
                if (gv != null)
                {
                    txtVeh.Text = gv.Vehicle_Name;

                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Vehicle list = new Vehicle();
                    // The trimmed text is both checked and saved, so leading or trailing spaces
                    // never reach UpdateVehicle.
                    if (list.ValidateVehicle(txtVeh.Text.Trim()))
                    {
                        Alert1(Page, "Vehicle name is alredy exists, please enter new one");
                    }
                    else
                    {
                        list.SNO = aID;
                        list.Vehicle_Name = txtVeh.Text.Trim();

                        list.UpdateVehicle(list);

                        Alert(Page, "Vehicle name successfully updated");
                    }
                }
                catch (Exception d)
                {
                    Response.Write(d.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both helpers register under the key ALPS, so only the first one in a response runs.
        /// Alert also navigates to Vehicles.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string _script = "alert('" + message + "');window.location='Vehicles.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", _script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            string _script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", _script, true);
               
        }
        protected void lnkeuev_Click(object sender, EventArgs e)
        {
            // Reloads this editor for the same vehicle and drops any unsaved text.
            Response.Redirect("UpdateVehicle.aspx?aID=" + Utility.GetEncryptedData(aID.ToString()));
        }
        

        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

    }
}
