/*
 * Lets an employee download a permit's PDF by permit number. Page_Load requires a Designation,
 * reads pID from the query string, keeps the designation in a public field, refreshes the activity
 * time and, on first load, fills the header and calls NewPermit.GetStatus for pID. btnSearch_Click
 * checks the number with ValidatePermitNumber, looks up the permit's application number through
 * GetApplication, confirms it with GetPermitID and streams the PDF named after that application
 * number.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin.Employee
{
    public class SearchPermit : System.Web.UI.Page
    {
        public long pID;
        public string designation;
        protected Label lbldesi;
        protected TextBox txtSearch;
        protected RequiredFieldValidator rfvSearch;
        protected RegularExpressionValidator revSearch;
        protected Button btnSearch;
        protected HtmlTableRow trgalc;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // The query value is passed through Utility.DecodeFrom64 and its text must parse
                // as an int, otherwise Convert.ToInt32 throws; without a pID the field stays 0.
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            designation = Session["Designation"].ToString();
            UserDetails objam = new UserDetails();
            objam.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            objam.UpdateTime(objam);
            if (IsPostBack == false)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                NewPermit objnPermit = new NewPermit();

                objnPermit.GetStatus(Convert.ToInt32(pID));

                AddComments objcomment = new AddComments();
                WeightTicketAxel objWAxel = new WeightTicketAxel();
                UserDetails objud = new UserDetails();
                NewPermit objApp = new NewPermit();
                WeightTicketGVM objWgvm = new WeightTicketGVM();
                BusinessLayer.BusinessEntities.Transporter.Permit objpm = new BusinessLayer.BusinessEntities.Transporter.Permit();
            }
        }

        protected void txtSearch_TextChanged(object sender, EventArgs e)
        {

        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Transporter.Permit objpm = new BusinessLayer.BusinessEntities.Transporter.Permit();

                    NewPermit objPer = new NewPermit();
                    // int.Parse throws on non-numeric text or a number beyond int range; the catch
                    // writes the exception message to the response.
                    if (objpm.ValidatePermitNumber(int.Parse(txtSearch.Text)))
                    {
                        BusinessLayer.BusinessEntities.Transporter.Permit re = objpm.GetApplication(Convert.ToInt32(txtSearch.Text.ToString()));
                        if (re != null)
                        {
                            // The application number names both the stored file and the download;
                            // for example ABC1 sends Uploads/Permits/ABC1.pdf as ABC1.pdf.
                            string hre = re.Permit_Application_No;
                            NewPermit rew = objPer.GetPermitID(hre);
                            // When GetApplication or GetPermitID finds nothing, the click ends
                            // with no file and no alert.
                            if (rew != null)
                            {
                                string hast = rew.Application_No.ToString();

                                string filePath = Server.MapPath("~/Uploads/Permits/");
                                // Clearing the buffered output first keeps page markup out of the
                                // PDF body.
                                Response.Clear();
                                Response.ContentType = "application/pdf";
                                Response.AddHeader("content-disposition", "attachment;filename=" + hre + ".pdf");
                                Response.TransmitFile(filePath + "" + hre + ".pdf");
                                // Response.End finishes the request once the file is queued, so no
                                // page markup follows it.
                                Response.End();

                            }
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Permit number not exist");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Axels.aspx';";
            // Both alert helpers register under the key ALPS; a second startup script with the
            // same type and key on one request is not added.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        public Default1_custom Master
        {
            get
            {
                return ((Default1_custom)base.Master);
            }
        }
    }
}
