/*
 * Lets an admin edit or remove one axle configuration record and its per-axle rows; the record is
 * picked by the pID query-string value. On first load the master record fills the labels and the
 * GVM box. dynamicTextboxes then builds one axle-number box and one allowed-weight box per axle
 * inside phAxel, and dynamicAxels fills them from the stored detail rows. Every later postback
 * rebuilds the same boxes from the axle count kept in lblNA, so posted values, view state and
 * TextChanged handlers reattach. Changing a weight posts back and recomputes the GVM total; submit
 * rewrites the record and cancel deletes it, both only when ValidateAxelPermit returns false.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using PresentationLayer;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateAxel : System.Web.UI.Page
    {
       
         /// <summary>
         /// Id of the record being edited. A page field does not survive between requests, so
         /// Page_Load decodes it from the query string on every request, postbacks included; it
         /// stays 0 when pID is absent.
         /// </summary>
         public long pID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
          
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            // On postbacks lblNA still holds the axle count through view state, so the dynamic
            // controls are rebuilt here, before control events run. Without this, FindControl in
            // the handlers would return null and the weight boxes' TextChanged would never fire.
            if (lblNA.Text.Length > 0)
            {
                dynamicTextboxes();
            }
           
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                
                AxelDetails axles = new AxelDetails();
                AxelDetails obj_axle = axles.EAxelMaster((int)pID);
                if (obj_axle != null)
                {
                    // Vehicle type and configuration are shown in labels, so they cannot be edited
                    // here; both buttons pass them to ValidateAxelPermit, and submit writes the
                    // configuration back as is.
                    lblCargo.Text = obj_axle.Vehicle_Type;
                    lblAC.Text = obj_axle.Axel_Configuration;
                    lblNA.Text = Convert.ToString(obj_axle.No_Axels);
                    txtGVM.Text = Convert.ToString(obj_axle.Total_GVM);
                    // Order matters: dynamicTextboxes must create txtAN1..n and txtAW1..n before
                    // dynamicAxels looks them up by ID to fill them.
                    dynamicTextboxes();
                    dynamicAxels();

                }
            }
        }

        /// <summary>
        /// Stops before writing anything when ValidateAxelPermit returns true for the shown vehicle
        /// type and configuration. Otherwise it updates the master record with the configuration,
        /// axle count and GVM text, then adds one detail row per axle from txtANk and txtAWk; for 3
        /// axles k runs 1 to 3. Any exception's message is written into the response instead of an
        /// alert.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    NewPermit newPermit = new NewPermit();
                    AxelDetails axle = new AxelDetails();
                    if (newPermit.ValidateAxelPermit(lblCargo.Text,lblAC.Text))
                    {
                        Alert1(this.Page, "You cannot update this axle configuration, because it is mapped with permit application");
                        return;
                    }

                    // Runs only after the permit check passes, so a blocked update leaves the
                    // stored rows untouched; the per-axle rows are then added again by the loop
                    // below.
                    axle.DeleteAxelDetails((int)pID);                   
                   

                    axle.Gvm_Cal_Sno = (int)pID;
                    axle.Axel_Configuration = lblAC.Text;
                    axle.No_Axels = int.Parse(lblNA.Text);
                    // Total_GVM comes from txtGVM, which dynamicWeight sets to the sum of the
                    // allowed weights whenever a weight box changes.
                    axle.Total_GVM = int.Parse(txtGVM.Text.Trim());
                    axle.UpdateAxelMaster(axle);
                    int x = int.Parse(lblNA.Text);
                    for (int k = 1; k < x+1; k++)
                    {
                        // One AxelDetails instance is reused for every AddAxel call; each pass
                        // overwrites the id, axle number and weight before saving.
                        axle.Gvm_Cal_Sno = (int)pID;
                        // These boxes exist here only because Page_Load rebuilt them from lblNA
                        // before this handler ran.
                        axle.Axel_No = int.Parse(((TextBox)phAxel.FindControl("txtAN" + k)).Text);
                        axle.Axel_Allowed_Weight = int.Parse(((TextBox)phAxel.FindControl("txtAW" + k)).Text);
                        axle.AddAxel(axle);
                        
                    }

                    Alert(this.Page, "Successfully Updated");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }

        }

        /// <summary>
        /// Despite its name, this removes the configuration. After the same permit check as submit,
        /// it deletes the detail rows first, then the master record, and Alert sends the user back
        /// to Axels.aspx.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {

            AxelDetails axle = new AxelDetails();
            NewPermit newPermit = new NewPermit();
            if (newPermit.ValidateAxelPermit(lblCargo.Text, lblAC.Text))
            {
                Alert1(this.Page, "You cannot delete this axle configuration, because it is mapped with permit application");
                return;
            }
            axle.DeleteAxelDetails((int)pID);

            axle.DeleteAxelMaster((int)pID);

            Alert(this.Page, "Successfully Deleted");
        

        }

        /// <summary>
        /// Builds four table rows per axle in phAxel: the disabled axle-number box txtANi with its
        /// required validator, a 10-pixel spacer row, the weight box txtAWi with a required and a
        /// digits-only validator, and another spacer. With lblNA at 3 that gives 12 rows and IDs
        /// txtAN1 to txtAN3 and txtAW1 to txtAW3. IDs and order must match on every request,
        /// because other methods find the boxes by these names. lblNA must hold an integer or
        /// int.Parse throws.
        /// </summary>
        public void dynamicTextboxes()
        {
            int x = int.Parse(lblNA.Text);
            for (int i = 1; i < x + 1; i++)
            {
                TableRow tr1 = new TableRow();
                TableRow tr2 = new TableRow();
                TableCell column21 = new TableCell();
                TableCell column22 = new TableCell();
                TableCell column23 = new TableCell();
                TableCell column24 = new TableCell();
                TextBox t1 = new TextBox();
                TextBox t2 = new TextBox();
                RequiredFieldValidator rf1 = new RequiredFieldValidator();
                RequiredFieldValidator rf2 = new RequiredFieldValidator();
                RegularExpressionValidator regtxtAN = new RegularExpressionValidator();
                RegularExpressionValidator regtxtAW = new RegularExpressionValidator();
                tr1 = new TableRow();

                column21 = new TableCell();
                column21.Width = Unit.Percentage(10);
                column22 = new TableCell();
                column22.Width = Unit.Percentage(30);
                column22.Text = "Axle Number " + i + " <span class=red>*</span>";
                column23 = new TableCell();
                column23.Width = Unit.Percentage(50);
                column23.Controls.Add(t1);
                t1.ID = "txtAN" + i;
                // A disabled TextBox is not posted by the browser but keeps its Text in view
                // state, which is how btnSubmit can still read the axle number.
                t1.Enabled = false;
                column24 = new TableCell();
                column24.Width = Unit.Percentage(10);


                tr1.Controls.Add(column21);
                tr1.Controls.Add(column22);
                tr1.Controls.Add(column23);
                tr1.Controls.Add(column24);

                tr2 = new TableRow();

                column21 = new TableCell();
                column21.Width = Unit.Percentage(10);
                column21.Height = Unit.Pixel(10);
                column22 = new TableCell();
                column22.Width = Unit.Percentage(30);
                column23 = new TableCell();
                column23.Width = Unit.Percentage(50);
                column24 = new TableCell();
                column24.Width = Unit.Percentage(10);

                tr2.Controls.Add(column21);
                tr2.Controls.Add(column22);
                tr2.Controls.Add(column23);
                tr2.Controls.Add(column24);
                TableRow tr3 = new TableRow();

                TableCell column31 = new TableCell();
                column31.Width = Unit.Percentage(10);

                TableCell column32 = new TableCell();
                column32.Width = Unit.Percentage(30);
                column32.Text = "Allowed Weight " + i + " <span class=red>*</span>";
                TableCell column33 = new TableCell();
                column33.Width = Unit.Percentage(50);
                column33.Controls.Add(t2);
                t2.ID = "txtAW" + i;
                // Each weight change posts back and runs t2_TextChanged to recompute the GVM
                // total.
                t2.AutoPostBack = true;
                // The handler is attached on every rebuild; an event wired only on first load
                // would be lost on the next postback.
                t2.TextChanged += new EventHandler(t2_TextChanged);
                TableCell column34 = new TableCell();
                column34.Width = Unit.Percentage(10);

                tr3.Controls.Add(column31);
                tr3.Controls.Add(column32);
                tr3.Controls.Add(column33);
                tr3.Controls.Add(column34);

                TableRow tr4 = new TableRow();

                TableCell column41 = new TableCell();
                column41.Width = Unit.Percentage(10);
                column41.Height = Unit.Pixel(10);
                TableCell column42 = new TableCell();
                column42.Width = Unit.Percentage(30);
                TableCell column43 = new TableCell();
                column43.Width = Unit.Percentage(50);
                TableCell column44 = new TableCell();
                column44.Width = Unit.Percentage(10);

                tr4.Controls.Add(column41);
                tr4.Controls.Add(column42);
                tr4.Controls.Add(column43);
                tr4.Controls.Add(column44);

                rf1.ErrorMessage = "Please enter Axle number";
                rf1.ControlToValidate = t1.ID;
                rf1.ID = "rfvAN" + i;
                rf1.Display = ValidatorDisplay.Dynamic;
                column23.Controls.Add(rf1);

                rf2.ErrorMessage = "Please enter Allowed Weight";
                rf2.ControlToValidate = t2.ID;
                rf2.ID = "rfvAW" + i;
                rf2.Display = ValidatorDisplay.Dynamic;

                // Accepts 1 to 12 digits only, so negative or decimal weights fail Page.IsValid
                // before submit.
                regtxtAW.ValidationExpression = "^[0-9]{1,12}$";
                regtxtAW.ErrorMessage = "Please enter valid message";
                regtxtAW.ControlToValidate = t2.ID;
                regtxtAW.ID = "revANN" + i;
                regtxtAW.Display = ValidatorDisplay.Dynamic;


                column33.Controls.Add(rf2);
                column33.Controls.Add(regtxtAW);

                phAxel.Controls.Add(tr1);
                phAxel.Controls.Add(tr2);
                phAxel.Controls.Add(tr3);
                phAxel.Controls.Add(tr4);
                
            }
        }
        /// <summary>
        /// Fills the boxes built by dynamicTextboxes with the stored detail rows for pID, in list
        /// order: the first row goes to txtAN1 and txtAW1, the second to txtAN2 and txtAW2, and so
        /// on. There must be no more rows than the axle count in lblNA, because each row needs its
        /// textbox; with fewer rows, the remaining boxes stay empty.
        /// </summary>
        public void dynamicAxels()
        {       
        AxelDetails axles = new AxelDetails();
         axles.Gvm_Cal_Sno = (int)pID;
            List<AxelDetails> axleDet = axles.EAxelDetails();
        int i = 1;


        foreach (AxelDetails obj_axel in axleDet)
        {
            TextBox txtAN = (TextBox)phAxel.FindControl("txtAN"+i);
            txtAN.Text = Convert.ToString(obj_axel.Axel_No);
            TextBox txtAW = (TextBox)phAxel.FindControl("txtAW"+i);
            txtAW.Text = Convert.ToString(obj_axel.Axel_Allowed_Weight);

            i++;

        }
           
        
        }

        // GVM(Gross Vehicle Weight) Calculation     
        public void dynamicWeight()
        {
            // Sums the allowed weights of axles 1 to lblNA. Blank or non-numeric boxes count as 0,
            // so weights of 6, blank and 9 give 15.
            int x = int.Parse(lblNA.Text);
            int weight = 0;
            for (int k = 1; k < x + 1; k++)
            {

                TextBox txtAW = (TextBox)phAxel.FindControl("txtAW" + k);
                int aw;
                if (!string.IsNullOrEmpty(txtAW.Text) && int.TryParse(txtAW.Text, out aw))

                    weight = weight + aw;




            }
            // The total replaces whatever txtGVM held before.
            txtGVM.Text = Convert.ToString(weight);

    }


        /// <summary>
        /// Every txtAW box shares this handler; the sender is ignored because the whole total is
        /// recomputed.
        /// </summary>
        protected void t2_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }
        /// <summary>
        /// Shows the message, then navigates to Axels.aspx. Registering through ScriptManager lets
        /// the script run after an UpdatePanel partial postback as well. Alert and Alert1 use the
        /// same type and key, and ScriptManager keeps only the first script registered under a key
        /// in one response.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" +
                            "window.location='Axels.aspx';";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        /// <summary>
        /// Like Alert, but stays on the page; used when the permit check blocks the change.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }

        protected void txtNA_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the page for the same record through a fresh request, which discards unsaved
        /// edits and rebuilds everything from stored values.
        /// </summary>
        protected void lnkeaxe_Click(object sender, EventArgs e)
        {
            
             Response.Redirect("UpdateAxel.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));

        }
        /// <summary>
        /// Typed access to the master page, so Page_Load can set its lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }

        }

    }
}
