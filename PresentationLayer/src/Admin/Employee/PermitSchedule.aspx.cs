/*
 * Lets an employee add a travel schedule to an application picked by the encoded pID query value.
 * Page_Load sends away users who have no Designation in session, or whose designation is
 * Weighbridge or Police. It then records the employee's update time and, on first load, builds
 * breadcrumb links that carry pID re-encoded with Utility.GetEncryptedData. btnReg_Click decodes
 * pID again, looks up the application number, copies the form fields into a Schedule_Emp and saves
 * it. Alert then reports success and sends the browser to ViewComments.aspx for the same pID.
 */
using System;
using System.Web.UI;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;



namespace PresentationLayer.Admin.Employee
{
    public partial class PermitSchedule : System.Web.UI.Page
    {
        /// <summary>
        /// A page instance is new on every request, so pID is 0 on a postback until a handler
        /// decodes the query string again; each method that needs it repeats that step.
        /// </summary>
        public long pID;
        public Default1_custom Master
        {
            get { return base.Master as Default1_custom; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so the ToString calls below
            // are never reached when Designation is missing.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
            {
                Response.Redirect("Dashboard1.aspx");
            }

            // Runs on every request, postbacks included, and needs Session["EID"] to hold integer
            // text, or int.Parse throws.
            UserDetails last = new UserDetails();
            last.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            last.UpdateTime(last);
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // DecodeFrom64 must yield numeric text; Convert.ToInt32 throws otherwise, and
                    // the value is limited to the Int32 range even though pID is a long.
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // When pID is absent it stays 0, so both links carry the encoded form of "0".
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                lblasch.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PermitSchedule.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Add Schedule</a>";
            }
        }

        protected void btnReg_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
                    }
                    // Without a positive pID nothing is saved and no message is shown.
                    if (pID > 0)
                    {
                        Schedule_Emp GetIDEs = new Schedule_Emp();
                        // Only Application_No is taken from the looked-up record; the other fields
                        // come from the form.
                        Schedule_Emp Appls = GetIDEs.GetAppNo(Convert.ToInt32(pID));
                        GetIDEs.Application_No = Appls.Application_No;
                            // Convert.ToDateTime and int.Parse throw on malformed text; the catch
                            // below writes the exception message into the response instead of
                            // saving.
                            GetIDEs.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                            GetIDEs.Travel_From = (txtFrom.Text.Trim());
                            GetIDEs.Travel_To = (txtTo.Text.Trim());                            
                            GetIDEs.Travel_Time_From = (txtTFrom.Text.Trim());
                            GetIDEs.Travel_Time_To = (txtTTo.Text.Trim());
                            GetIDEs.Distance = int.Parse(txtDistance.Text.Trim());
                            GetIDEs.Parking_Place = (txtPlace.Text.Trim());
                            GetIDEs.AuditBy = Convert.ToInt64(Session["EID"]);
                            GetIDEs.AddSchedule(GetIDEs);

                            this.Alert(this.Page, "Schedule successfully added");                        
                    }


                }
                catch (Exception ex)
                {
                    this.Response.Write(ex.Message);
                }


            }
        }

        /// <summary>
        /// Decodes pID itself so it can build the ViewComments.aspx link even when the caller has
        /// not set the field. The message is placed between single quotes as is, so it must not
        /// contain an apostrophe.
        /// </summary>
        public void Alert(Page page, string message)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            string script = "alert('" + message + "');window.location='ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Shows the message without navigating. It shares the "MyApplication" key with Alert, so
        /// if both are called during one request, only the first script is registered.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

    }
}
