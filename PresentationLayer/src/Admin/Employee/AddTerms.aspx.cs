/*
 * Lets an employee whose session designation is "DSE" enter a chosen number of terms and
 * conditions for one permit application. Page_Load checks the designation and rebuilds one
 * multiline textbox row per condition, using the count typed in txtAC. It then reads pID from the
 * query string. On first load it resolves the application number and sends the user to UpdateTerms
 * when conditions already exist. btnSubmit_Click reads the same count, finds each generated
 * textbox by its "txtAN" + index ID and saves one condition per box, then shows an alert that
 * sends the browser to the dashboard.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Net.Mail;

namespace PresentationLayer.Admin.Employee {
    public partial class AddTerms : System.Web.UI.Page {
        /// <summary>
        /// Set from the decoded query string on each request; it stays 0 when the parameter is
        /// absent, and GetAppNo is then called with 0.
        /// </summary>
        public long pID;
      
        protected void Page_Load(object sender, EventArgs e) {
            
            if (Session["Designation"] == null) {
                Response.Redirect("~/Default.aspx");
            }
            // Reached only when a designation exists, because the redirect above ends the request
            // by default.
            if (Session["Designation"].ToString() != "DSE") {
                Response.Redirect("Dashboard.aspx");
            }


            // Dynamic controls must be recreated on every postback, before the click handler runs,
            // so that their IDs match and their posted text is restored. Without this, FindControl
            // in btnSubmit_Click would find nothing.
            if (txtAC.Text.Length > 0) {
                dynamicTextboxes();
            }

            // The value is Base64-decoded and then converted to a number; text that is not numeric
            // makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(Request.QueryString["pID"])) {
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            if (!Page.IsPostBack) {
                
                lbldesi.Text = Session["Designation"].ToString() + " - ";
               
                Master.lbl_User = Session["EFullName"].ToString();
                string applicationno = "";

                NewPermit objpermit = new NewPermit();
                Terms objCondition = new Terms();
                NewPermit objnewpermit = objpermit.GetAppNo(Convert.ToInt32(pID));
                if (objnewpermit != null) {
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblter.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='AddTerms.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Add/Update Terms & Conditions</a>";
                    applicationno = objnewpermit.Permit_Application_No;

                    // If conditions are already stored for this application number, editing moves
                    // to UpdateTerms instead of adding a second set.
                    if (objCondition.ValidateConditions(applicationno)) {
                        Response.Redirect("UpdateTerms.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
                    }
                }
                

              
                

            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e) {
            if (Page.IsValid) {
                try {
                    // int.Parse throws on text that is not numeric; the catch below writes the
                    // exception message into the response.
                    int totConditions = int.Parse(txtAC.Text.Trim());


               
                string applicationno = "";

                NewPermit objpermit = new NewPermit();
                Terms objTerms = new Terms();

                NewPermit objnewpermit = objpermit.GetAppNo(Convert.ToInt32(pID));
                if (objnewpermit != null) {
                    applicationno = objnewpermit.Permit_Application_No;


                // Runs from 1 to totConditions inclusive; for example, 3 reads txtAN1, txtAN2 and
                // txtAN3, matching the IDs made by dynamicTextboxes.
                for (int i = 1; i < totConditions + 1; i++) {


                        // One Terms instance is reused; its fields are overwritten before each
                        // AddConditions call.
                        objTerms.Permit_App_No = applicationno;
                        objTerms.Conditions = ((TextBox)phAxel.FindControl("txtAN" + i)).Text;
                        // Session["EID"] must hold a boxed long; unboxing any other type throws
                        // InvalidCastException.
                        objTerms.AuditBy = (long)Session["EID"];
                        objTerms.AddConditions(objTerms);
                    }

                    
                    // Runs only when the application was found; Alert also sends the browser on to
                    // Dashboard.aspx.
                    Alert(this.Page, "Successfully added");

                }
                }
                catch (Exception ex) {
                    Response.Write(ex.Message);
                }




            }

        }
        protected void btnCancel_Click(object sender, EventArgs e) {

        }

        protected void txtAC_TextChanged(object sender, EventArgs e) {
           

        }


        /// <summary>
        /// TryParse leaves the count at 0 on bad input, so no rows are built. Each pass adds a
        /// label-and-textbox row and a 10-pixel spacer row to phAxel, with cells sized 10/30/50/10
        /// percent.
        /// </summary>
        public void dynamicTextboxes() {
            int totconditions;
            int.TryParse(txtAC.Text.Trim(), out totconditions);
            for (int i = 1; i < totconditions + 1; i++) {

                TableRow trAN = new TableRow(); // Title and Textbox
                TableRow trNA = new TableRow();
                TableRow trspace = new TableRow();
                TableRow trDOC = new TableRow();
                TextBox txtAN = new TextBox();

                RequiredFieldValidator rfvAN = new RequiredFieldValidator();
                
                RequiredFieldValidator rfvNA = new RequiredFieldValidator();


               

                TableCell tcUAN = new TableCell();
                TableCell tcTAN = new TableCell();
                TableCell tcBAN = new TableCell();
                TableCell tcMorAN = new TableCell();


                TableCell tcUNA = new TableCell();
                TableCell tcTNA = new TableCell();
                TableCell tcBNA = new TableCell();
                TableCell tcMorNA = new TableCell();

                TableCell tcspUNA = new TableCell();
                TableCell tcspTNA = new TableCell();
                TableCell tcspBNA = new TableCell();
                TableCell tcspMorNA = new TableCell();


           


                TableCell tcrfvNA = new TableCell();



              

                tcUAN.Width = Unit.Percentage(10);
                tcTAN.Width = Unit.Percentage(30);
                tcTAN.Text = "Terms & Conditions " + i + " <span class=red>*</span>";
                tcBAN.Width = Unit.Percentage(50);
                tcBAN.Controls.Add(txtAN);
                txtAN.TextMode = TextBoxMode.MultiLine;
                txtAN.Rows = 5;
                txtAN.Width = Unit.Pixel(400);
                // The ID lets btnSubmit_Click find the box by name and is the target of the
                // required-field validator.
                txtAN.ID = "txtAN" + i;

                tcMorAN.Width = Unit.Percentage(10);


                trAN.Controls.Add(tcUAN);
                trAN.Controls.Add(tcTAN);
                trAN.Controls.Add(tcBAN);
                trAN.Controls.Add(tcMorAN);

                tcspUNA.Width = Unit.Percentage(10);

                tcspUNA.Height = Unit.Pixel(10);

                tcspTNA.Width = Unit.Percentage(30);
                tcspBNA.Width = Unit.Percentage(50);

                tcspMorNA.Width = Unit.Percentage(10);


                trspace.Controls.Add(tcspUNA);
                trspace.Controls.Add(tcspTNA);
                trspace.Controls.Add(tcspBNA);
                trspace.Controls.Add(tcspMorNA);


                


    


               

               

                
                rfvAN.ErrorMessage = "Please enter terms & conditions";
                rfvAN.ControlToValidate = txtAN.ID;
                rfvAN.ID = "rfvAN" + i;
                rfvAN.Display = ValidatorDisplay.Dynamic;

                tcBAN.Controls.Add(rfvAN);

                tcBAN.Controls.Add(rfvAN);

                

                
                tcrfvNA.Controls.Add(rfvNA);
                
                phAxel.Controls.Add(trAN);
                phAxel.Controls.Add(trspace);

            }
        }

        /// <summary>
        /// Alert shows the message and then redirects to Dashboard.aspx; Alert1 only shows it. Both
        /// register under the key "RALRERIA" for this page type, so only the first script with that
        /// key is emitted in a request.
        /// </summary>
        public void Alert(Page page, string message) {

            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);

        }
        public void Alert1(Page page, string message) {

            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);

        }
    
        protected void txtNA_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Strongly typed access to the master page, so that lbl_User can be set.
        /// </summary>
        public Default1_custom Master {
            get { return ((Default1_custom)base.Master); }
        }
    }
}
