/*
 * Lets a user with the DSE designation replace the terms and conditions stored for an application
 * picked by the encoded pID. The number in txtAC decides how many multiline textboxes
 * dynamicTextboxes builds in phAxel. On first load, that number comes from the stored conditions,
 * and dynamicConditions fills the boxes in order. On postbacks, Page_Load rebuilds the same boxes
 * from txtAC so the posted text can be read back. btnSubmit_Click deletes the application's stored
 * conditions and adds one per box, then Alert sends the browser to Dashboard.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateTerms : System.Web.UI.Page
    {
        /// <summary>
        /// Decoded on every Page_Load, so btnSubmit_Click and dynamicConditions can use it; it
        /// stays 0 when pID is absent.
        /// </summary>
        public long pID;
        public Default1_custom Master
        {
            get { return base.Master as Default1_custom; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Any designation other than exactly "DSE" is redirected, which ends this request.
            if (Session["Designation"].ToString() != "DSE")
            {
                Response.Redirect("Dashboard.aspx");
            }
            // Dynamically added controls do not persist between requests. On a postback they are
            // recreated here with the same IDs, before the click handler runs, so ASP.NET can load
            // their posted text into them.
            if (txtAC.Text.Length > 0)
            {
                dynamicTextboxes();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            if (!Page.IsPostBack)
            {

                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                int i;

                string strAppNo = "";

                NewPermit GetPermit = new NewPermit();
                Terms addT = new Terms();
                // A null result means no application was found: the breadcrumbs stay unset and no
                // boxes are built.
                NewPermit Permit = GetPermit.GetAppNo(Convert.ToInt32(pID));
                if (Permit != null)
                {
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblter.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='AddTerms.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Add/Update Terms & Conditions</a>";
                    strAppNo = Permit.Permit_Application_No;
                    // A null list leaves txtAC and phAxel as they are.
                    List<Terms> SCons = addT.ViewConditions(strAppNo);

                    if (SCons != null)
                    {
                        // Example: three stored conditions set txtAC to "3", build txtAN1 to
                        // txtAN3, and fill them in list order.
                        i = SCons.Count;
                        txtAC.Text = i.ToString();
                        // The boxes must exist before dynamicConditions looks them up by ID, so
                        // this order matters.
                        dynamicTextboxes();
                        dynamicConditions();
                    }
                }

            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    string strAppNo = "";

                    NewPermit GetPermit = new NewPermit();

                    Terms addT = new Terms();

                    NewPermit Permit = GetPermit.GetAppNo(Convert.ToInt32(pID));
                    if (Permit != null)
                    {
                        strAppNo = Permit.Permit_Application_No;
                        // Existing conditions are deleted before any are added, so the saved set
                        // ends up being exactly the current contents of the boxes.
                        addT.DeleteConditions(strAppNo);
                        // int.Parse throws if txtAC is not numeric, and the catch writes the
                        // message out.
                        int axel = int.Parse(txtAC.Text.Trim());

                        // Runs from 1 to axel inclusive, matching the IDs built by
                        // dynamicTextboxes. If txtAC names more boxes than were built, FindControl
                        // returns null and reading Text throws.
                        for (int i = 1; i < axel + 1; i++)
                        {
                            // The same Terms instance is reused, with its fields overwritten
                            // before each AddConditions call.
                            addT.Permit_App_No = strAppNo;
                            addT.Conditions = ((TextBox)phAxel.FindControl("txtAN" + i)).Text;
                            addT.AuditBy = Convert.ToInt64(Session["EID"]);
                            addT.AddConditions(addT);
                        }
                    }
                    // Runs whether or not GetAppNo found an application.
                    this.Alert(this.Page, "Successfully added");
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

        protected void txtAC_TextChanged(object sender, EventArgs e)
        {
            
        }


        /// <summary>
        /// For each number from 1 to the value in txtAC, adds two rows to phAxel. The first holds
        /// the label, a textbox with a required-field validator, and columns of 10/30/50/10
        /// percent. The second is an empty 10-pixel spacer row. Empty or non-numeric text makes
        /// TryParse yield 0, so nothing is built.
        /// </summary>
        public void dynamicTextboxes()
        {
            int axel;
            int.TryParse(txtAC.Text.Trim(), out axel);

            for (int i = 1; i < axel + 1; i++)
            {
                TableRow axceltr1 = new TableRow();
                TableRow axceltr2 = new TableRow();

                TextBox DynamicTextBox1 = new TextBox();

                RequiredFieldValidator TxtDateReq = new RequiredFieldValidator();
                RequiredFieldValidator TxtDistance = new RequiredFieldValidator();

                TableCell Tcell1 = new TableCell();
                TableCell Tcell2 = new TableCell();
                TableCell Tcell3 = new TableCell();
                TableCell Tcell4 = new TableCell();

                TableCell Tcell55 = new TableCell();
                TableCell Tcell6 = new TableCell();
                TableCell Tcell7 = new TableCell();
                TableCell Tcell8 = new TableCell();

                TableCell Tcell9 = new TableCell();

                Tcell1.Width = Unit.Percentage(10);
                Tcell2.Width = Unit.Percentage(30);
                Tcell2.Text = "Terms & Conditions " + i + " <span class=red>*</span>";
                Tcell3.Width = Unit.Percentage(50);
                Tcell3.Controls.Add(DynamicTextBox1);
                DynamicTextBox1.TextMode = TextBoxMode.MultiLine;
                DynamicTextBox1.Rows = 5;
                DynamicTextBox1.Width = Unit.Pixel(400);
                // btnSubmit_Click and dynamicConditions find the box through this "txtAN" + i
                // pattern, so the pattern must stay in step with theirs.
                DynamicTextBox1.ID = ("txtAN" + i);
                Tcell4.Width = Unit.Percentage(10);

                axceltr1.Controls.Add(Tcell1);
                axceltr1.Controls.Add(Tcell2);
                axceltr1.Controls.Add(Tcell3);
                axceltr1.Controls.Add(Tcell4);

                Tcell55.Width = Unit.Percentage(10);

                Tcell55.Height = Unit.Pixel(10);
                Tcell6.Width = Unit.Percentage(30);
                Tcell7.Width = Unit.Percentage(50);
                Tcell8.Width = Unit.Percentage(10);

                axceltr2.Controls.Add(Tcell55);
                axceltr2.Controls.Add(Tcell6);
                axceltr2.Controls.Add(Tcell7);
                axceltr2.Controls.Add(Tcell8);


                TxtDateReq.ErrorMessage = "Please enter terms & conditions";
                // The validator finds its target by ID, and both sit in the same cell and naming
                // container.
                TxtDateReq.ControlToValidate = DynamicTextBox1.ID;
                TxtDateReq.ID = ("rfvAN" + i);
                TxtDateReq.Display = ValidatorDisplay.Dynamic;
                Tcell3.Controls.Add(TxtDateReq);

                Tcell3.Controls.Add(TxtDateReq);
                Tcell9.Controls.Add(TxtDistance);
                phAxel.Controls.Add(axceltr1);
                phAxel.Controls.Add(axceltr2);
            }
        }
        /// <summary>
        /// Reloads the conditions and writes them into txtAN1, txtAN2 and so on, in list order. It
        /// expects a non-null list and at least as many built boxes as there are conditions.
        /// </summary>
        public void dynamicConditions()
        {
            string strAppNo = "";

            NewPermit GetPermit = new NewPermit();
            Terms addT = new Terms();
            NewPermit Permit = GetPermit.GetAppNo(Convert.ToInt32(pID));
            if (Permit != null)
            {
                strAppNo = Permit.Permit_Application_No;
                List<Terms> SCons = addT.ViewConditions(strAppNo);
                int i = 1;
                foreach (Terms SC in SCons)
                {
                    ((TextBox)phAxel.FindControl("txtAN" + i)).Text = SC.Conditions;
                    i++;
                }
            }
        }

        /// <summary>
        /// Shows the message, then navigates to Dashboard.aspx. Alert and Alert1 share the
        /// "RALRERIA" key, so only the first one registered during a request takes effect.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        protected void txtNA_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
