/*
 * Builds an axle configuration record from a form. The configuration typed in txtAC is split into
 * segments, and one axle-number box and one allowed-weight box are generated per segment inside
 * phAxel. Page_Load rebuilds these controls on every request where txtAC has text, so that
 * dynamicWeight and btnSubmit_Click can read their posted values later in the same request. On
 * submit, the master row is saved first, and its new id then links every per-axle row.
 */
using System;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class AddAxel : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check runs on every request, postbacks included. Response.Redirect with one
            // argument ends the response, so nothing below runs when the session has no
            // Designation.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // This must happen before postback events fire. Otherwise FindControl in
            // btnSubmit_Click and dynamicWeight finds no txtAN or txtAW boxes, and the weight
            // boxes' TextChanged handler is never raised.
            if (txtAC.Text.Length > 0)
            {
                dynamicTextboxes();
            }

            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // EFullName is read without a null check, so it must be in session whenever
                // Designation is.
                Master.lbl_User = Session["EFullName"].ToString();
                // The list is filled only on the first request, so a postback does not clear the
                // user's chosen configuration type.
                dynamicVehicles();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Admin.AxelDetails obj = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
                    // A true result means this type and configuration string are already stored.
                    // Nothing is saved, and the user stays on the form.
                    if (obj.ValidateAxelMaster(Int32.Parse(ddlCargo.SelectedValue), txtAC.Text.Trim()))
                    {
                        Alert1(this.Page, "Axle Configuration already exists, please add new one");
                    }
                    else
                    {
                        obj.Configuration_Type = Int32.Parse(ddlCargo.SelectedValue);
                        obj.Axel_Configuration = txtAC.Text.Trim();
                        obj.No_Axels = Int32.Parse(txtNA.Text.Trim());
                        obj.Total_GVM = Int32.Parse(txtGVM.Text.Trim());
                        // The master row has to be inserted before GetLastInsertedId is called,
                        // because that id ties each axle row to it.
                        obj.AddAxelMaster(obj);

                        long AMID = obj.GetLastInsertedId();

                        // txtNA is overwritten by dynamicTextboxes in every Page_Load where txtAC
                        // has text, so this count matches the generated indices 1..n.
                        int nC = Int32.Parse(txtNA.Text.Trim());

                        for (int i = 1; i < (nC + 1); i++)
                        {
                            // The same entity object is reused for every axle; only the link id,
                            // axle number and weight change between AddAxel calls.
                            obj.Gvm_Cal_Sno = AMID;
                            obj.Axel_No = Int32.Parse(((TextBox)phAxel.FindControl("txtAN" + i)).Text);
                            obj.Axel_Allowed_Weight = Int32.Parse(((TextBox)phAxel.FindControl("txtAW" + i)).Text);
                            obj.AddAxel(obj);
                        }

                        Alert(this.Page, "Successfully added");
                    }
                }
                catch (Exception ex)
                {
                    // Any parse or data-layer failure, such as a non-numeric weight, lands here,
                    // and its HTML-encoded message is written into the response.
                    Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {

        }

        #region Nested Methods

        protected void txtAC_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// '-' and '+' are both turned into '.', so all three act as separators. For example,
        /// "2-2+3" splits into ["2","2","3"], txtNA becomes 3, and boxes txtAN1..txtAN3 and
        /// txtAW1..txtAW3 are created. An empty segment, as in "2--3", still counts as an axle.
        /// </summary>
        public void dynamicTextboxes()
        {
            string[] chData = txtAC.Text.Replace('-', '.').Replace('+', '.').Split('.');
            txtNA.Text = Convert.ToString(chData.Length);

            int nChildren = Int32.Parse(txtNA.Text.Trim());

            for (int i = 1; i < (nChildren + 1); i++)
            {
                TableRow tr1 = new TableRow();
                TableRow tr2 = new TableRow();
                TableRow tr3 = new TableRow();
                TableRow tr4 = new TableRow();

                // t1 holds the axle number and is disabled, because its text is always rewritten
                // from the split configuration at the end of this method; t2 takes the allowed
                // weight.
                TextBox t1 = new TextBox();
                TextBox t2 = new TextBox();

                RequiredFieldValidator rfv1 = new RequiredFieldValidator();
                RequiredFieldValidator rfv2 = new RequiredFieldValidator();

                TableCell tc1 = new TableCell();
                TableCell tc2 = new TableCell();
                TableCell tc3 = new TableCell();
                TableCell tc4 = new TableCell();
                TableCell tc5 = new TableCell();
                TableCell tc6 = new TableCell();
                TableCell tc7 = new TableCell();
                TableCell tc8 = new TableCell();
                TableCell tc9 = new TableCell();
                TableCell tc10 = new TableCell();
                TableCell tc11 = new TableCell();
                TableCell tc12 = new TableCell();
                TableCell tc13 = new TableCell();
                TableCell tc14 = new TableCell();
                TableCell tc15 = new TableCell();
                TableCell tc16 = new TableCell();

                // Each axle gets four table rows of four cells at 10/30/50/10 percent width:
                // number label and box, a spacer, weight label and box, then another spacer.
                tc1.Width = Unit.Percentage(10);
                tc2.Width = Unit.Percentage(30);
                tc2.Text = "Axle Number " + i + " <span class=red>*</span>";
                tc3.Width = Unit.Percentage(50);
                tc3.Controls.Add(t1);
                t1.ID = "txtAN" + i;
                t1.Enabled = false;
                tc4.Width = Unit.Percentage(10);

                tr1.Controls.Add(tc1);
                tr1.Controls.Add(tc2);
                tr1.Controls.Add(tc3);
                tr1.Controls.Add(tc4);

                tc5.Width = Unit.Percentage(10);
                tc5.Height = Unit.Pixel(10);
                tc6.Width = Unit.Percentage(30);
                tc7.Width = Unit.Percentage(50);
                tc8.Width = Unit.Percentage(10);

                tr2.Controls.Add(tc5);
                tr2.Controls.Add(tc6);
                tr2.Controls.Add(tc7);
                tr2.Controls.Add(tc8);

                tc9.Width = Unit.Percentage(10);
                tc10.Width = Unit.Percentage(30);
                tc10.Text = "Allowed Weight " + i + " <span class=red>*</span>";
                tc11.Width = Unit.Percentage(50);
                tc11.Controls.Add(t2);
                t2.ID = "txtAW" + i;
                // With AutoPostBack on, each edit of a weight posts back and recomputes the total
                // through t2_TextChanged.
                t2.AutoPostBack = true;
                t2.TextChanged += new EventHandler(t2_TextChanged);
                tc12.Width = Unit.Percentage(10);

                tr3.Controls.Add(tc9);
                tr3.Controls.Add(tc10);
                tr3.Controls.Add(tc11);
                tr3.Controls.Add(tc12);

                tc13.Width = Unit.Percentage(10);
                tc13.Height = Unit.Pixel(10);
                tc14.Width = Unit.Percentage(30);
                tc15.Width = Unit.Percentage(50);
                tc16.Width = Unit.Percentage(10);

                tr4.Controls.Add(tc13);
                tr4.Controls.Add(tc14);
                tr4.Controls.Add(tc15);
                tr4.Controls.Add(tc16);

                rfv1.ErrorMessage = "Please enter Axle number";
                rfv1.ControlToValidate = t1.ID;
                rfv1.ID = "rfvAN" + i;
                rfv1.Display = ValidatorDisplay.Dynamic;

                RegularExpressionValidator rev1 = new RegularExpressionValidator();
                rev1.ValidationExpression = @"^[0-9]{1,3}$";
                rev1.ErrorMessage = "Please enter valid number";
                rev1.ControlToValidate = t1.ID;
                rev1.ID = "revAN" + i;
                rev1.Display = ValidatorDisplay.Dynamic;

                tc3.Controls.Add(rfv1);
                tc3.Controls.Add(rev1);

                rfv2.ErrorMessage = "Please enter Allowed Weight";
                rfv2.ControlToValidate = t2.ID;
                rfv2.ID = "rfvAW" + i;
                rfv2.Display = ValidatorDisplay.Dynamic;

                RegularExpressionValidator rev2 = new RegularExpressionValidator();
                // Up to twelve digits pass here, but the weight is parsed as Int32, so larger
                // values are skipped by dynamicWeight and throw in btnSubmit_Click.
                rev2.ValidationExpression = @"^[0-9]{1,12}$";
                rev2.ErrorMessage = "Please valid number";
                rev2.ControlToValidate = t2.ID;
                rev2.ID = "revANN" + i;
                rev2.Display = ValidatorDisplay.Dynamic;

                tc3.Controls.Add(rfv1);
                tc11.Controls.Add(rfv2);
                tc11.Controls.Add(rev2);

                phAxel.Controls.Add(tr1);
                phAxel.Controls.Add(tr2);
                phAxel.Controls.Add(tr3);
                phAxel.Controls.Add(tr4);
            }

            int i1 = 0;

            // The box IDs start at 1 while the array starts at 0, hence i1 = i + 1.
            for (int i = 0; i < chData.Length; i++)
            {
                i1 = i + 1;
                ((TextBox)phAxel.FindControl("txtAN" + i1)).Text = chData[i].ToString();
            }

        }

        /// <summary>
        /// The leading item has an empty value, which Int32.Parse in btnSubmit_Click rejects. Each
        /// vehicle follows, with its serial number as the value. A null list leaves only the
        /// leading item.
        /// </summary>
        public void dynamicVehicles()
        {
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new ListItem("Select Configuration Type", ""));

            BusinessLayer.BusinessEntities.Admin.P_Vehicle obj = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();

            System.Collections.Generic.List<BusinessLayer.BusinessEntities.Admin.P_Vehicle> PresentList = obj.GetVehicles();
            if (PresentList != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.P_Vehicle present in PresentList)
                {
                    ddlCargo.Items.Add(new ListItem(present.Vehicle_Name, Convert.ToString(present.Vehicle_SNO)));
                }
            }
        }

        /// <summary>
        /// Sums weight boxes 1..txtNA into txtGVM, skipping any text that is not a valid Int32. For
        /// example, weights 6000, blank and 9000 give 15000.
        /// </summary>
        public void dynamicWeight()
        {
            int anCount = Int32.Parse(txtNA.Text);

            int totWeight = 0;

            for (int i = 1; i < (anCount + 1); i++)
            {
                int weight;
                if (Int32.TryParse(((TextBox)phAxel.FindControl("txtAW" + i)).Text, out weight))
                {
                    totWeight = totWeight + weight;
                }
            }

            txtGVM.Text = Convert.ToString(totWeight);
        }

        protected void t2_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }

        /// <summary>
        /// Shows the message, then navigates to Axels.aspx. Registering through ScriptManager lets
        /// the script run after partial postbacks as well as full ones.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Axels.aspx';";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        /// <summary>
        /// Shows the message only, leaving the user on the form. It uses the same type and key as
        /// Alert, so only one of the two registers per request.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        protected void txtNA_TextChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Casts base.Master so lbl_User can be set; the cast throws if the page uses a different
        /// master page type.
        /// </summary>
        public PresentationLayer.Default1_custom Master
        {
            get { return (PresentationLayer.Default1_custom)base.Master; }
        }

        #endregion
    }
}
