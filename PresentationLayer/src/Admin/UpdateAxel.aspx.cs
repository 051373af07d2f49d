/*
 * Edits or deletes one axle configuration, identified by pID in the query string. On first load it
 * reads the master record, shows vehicle type, configuration and axle count in labels, builds an
 * axle-number box and an allowed-weight box for each axle in phAxel, and fills them from the
 * stored axle rows. These boxes are created in code, so Page_Load rebuilds them on every postback
 * from the count held in lblNA, and the submit and weight handlers then find them by ID. Editing a
 * weight posts back and recomputes the total GVM; submit replaces the stored axle rows, and the
 * cancel button deletes the configuration.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;


namespace PresentationLayer.Admin
{
    public partial class UpdateAxel : System.Web.UI.Page
    {
        /// <summary>
        /// The field is not kept between requests, because each request builds a new page object.
        /// Page_Load decodes pID again before any click handler reads it, and with no pID in the
        /// query it stays 0.
        /// </summary>
        public long pID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                // Response.Redirect with one argument ends the request, so the remaining steps do
                // not run for a visitor without AID.
                Response.Redirect("~/Default.aspx");
            }
            if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // The query value is passed through Utility.DecodeFrom64 and converted to an int
                // before it is stored in the long field.
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }
            // On a postback lblNA still holds the axle count from view state, so the boxes are
            // recreated with the same IDs. Because they are added during Load, they still receive
            // their posted text and raise TextChanged. When the label is empty this step is
            // skipped, and the first-load branch builds the boxes instead.
            if (lblNA.Text.Length > 0)
            {
                dynamicTextboxes();
            }
            if (!Page.IsPostBack)
            {
                AxelDetails list1 = new AxelDetails();
                // If no master record comes back, the labels keep their current text and no boxes
                // are built.
                AxelDetails gv1 = list1.EAxelMaster((int)pID);
                if (gv1 != null)
                {
                    lblCargo.Text = gv1.Vehicle_Type;
                    lblAC.Text = gv1.Axel_Configuration;
                    lblNA.Text = Convert.ToString(gv1.No_Axels);
                    txtGVM.Text = Convert.ToString(gv1.Total_GVM);
                    // The boxes must exist before dynamicAxels looks them up by ID.
                    dynamicTextboxes();
                    dynamicAxels();
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    NewPermit val = new NewPermit();
                    AxelDetails list = new AxelDetails();
                    // A configuration that is mapped to a permit application, matched by vehicle
                    // type and configuration text, cannot be changed, and nothing is written in
                    // that case.
                    if (val.ValidateAxelPermit(lblCargo.Text, lblAC.Text))
                    {
                        Alert1(Page, "You cannot update this axle configuration, because it is mapped with permit application");
                    }
                    else
                    {
                        // The existing axle rows for pID are deleted first and then written again
                        // from the boxes, so the stored set is replaced by the current boxes
                        // rather than merged with them.
                        list.DeleteAxelDetails((int)pID);
                        list.Gvm_Cal_Sno = pID;
                        list.Axel_Configuration = lblAC.Text;
                        list.No_Axels = int.Parse(lblNA.Text);
                        // txtGVM carries the sum last written by dynamicWeight, or the stored
                        // total if no weight was edited.
                        list.Total_GVM = int.Parse(txtGVM.Text.Trim());
                        list.UpdateAxelMaster(list);
                        int atxttt = 0;
                        atxttt = int.Parse(lblNA.Text);
                        // The same object is reused for each axle. Gvm_Cal_Sno, Axel_No and
                        // Axel_Allowed_Weight are overwritten on each pass, and AddAxel stores one
                        // row per box pair for i1 from 1 to the axle count.
                        for (int i1 = 1; i1 < atxttt + 1; i1++)
                        {
                            list.Gvm_Cal_Sno = pID;
                            list.Axel_No = int.Parse(((TextBox)phAxel.FindControl("txtAN" + i1)).Text);
                            list.Axel_Allowed_Weight = int.Parse(((TextBox)phAxel.FindControl("txtAW" + i1)).Text);
                            list.AddAxel(list);
                        }
                        Alert(Page, "Successfully Updated");

                    }
                }
                catch (Exception d)
                {
                    // Any failure in the permit check, the parsing or the writes is shown as raw
                    // text in the response instead of as an alert.
                    Response.Write(d.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            AxelDetails list = new AxelDetails();
            NewPermit val = new NewPermit();
            if (val.ValidateAxelPermit(lblCargo.Text, lblAC.Text))
            {
                Alert1(Page, "You cannot delete this axle configuration, because it is mapped with permit application");
                return;
            }

            // Despite the name, this deletes the configuration once the permit check has passed:
            // the axle rows for pID go first, then the master row.
            list.DeleteAxelDetails((int)pID);
            list.DeleteAxelMaster((int)pID);
            Alert(Page, "Successfully Deleted");
        }

        /// <summary>
        /// For each axle i, from 1 to the count in lblNA, this adds four table rows to phAxel. They
        /// are a label with the disabled box txtAN{i} and its required validator; a 10-pixel
        /// spacer; a label with txtAW{i}, a required validator and a validator that accepts 1 to 12
        /// digits; and another spacer. With a count of 3 the page gets 12 rows, and the IDs are
        /// what dynamicAxels, dynamicWeight and btnSubmit use to find the boxes.
        /// </summary>
        public void dynamicTextboxes()
        {
            int atxttt = 0;
            atxttt = int.Parse(lblNA.Text);
            for (int i1 = 1; i1 < atxttt + 1; i1++)
            {
                TableRow gObj1 = new TableRow();

                TableRow gObj2 = new TableRow();
                TableRow gObj3 = new TableRow();
                TableRow gObj4 = new TableRow();


                TextBox t1 = new TextBox();

                TextBox t2 = new TextBox();

                RequiredFieldValidator r1 = new RequiredFieldValidator();
                RequiredFieldValidator r2 = new RequiredFieldValidator();

                RegularExpressionValidator rev2 = new RegularExpressionValidator();


                TableCell c1 = new TableCell();
                TableCell c2 = new TableCell();
                TableCell c3 = new TableCell();
                TableCell c4 = new TableCell();
                TableCell c5 = new TableCell();
                TableCell c6 = new TableCell();
                TableCell c7 = new TableCell();
                TableCell c8 = new TableCell();
                TableCell c9 = new TableCell();
                TableCell c10 = new TableCell();
                TableCell c11 = new TableCell();
                TableCell c12 = new TableCell();
                TableCell c13 = new TableCell();
                TableCell c14 = new TableCell();
                TableCell c15 = new TableCell();
                TableCell c16 = new TableCell();
                c1.Width = Unit.Percentage(10);
                c2.Width = Unit.Percentage(30);
                c2.Text = "Axle Number " + (i1) + " <span class=red>*</span>";

                c3.Width = Unit.Percentage(50);
                c3.Controls.Add(t1);

                t1.ID = "txtAN" + i1;
                t1.Enabled = false;

                c4.Width = Unit.Percentage(10);
                gObj1.Controls.Add(c1);
                gObj1.Controls.Add(c2);
                gObj1.Controls.Add(c3);
                gObj1.Controls.Add(c4);
                c5.Width = Unit.Percentage(10);
                c5.Height = Unit.Pixel(10);
                c6.Width = Unit.Percentage(30);
                c7.Width = Unit.Percentage(50);
                c8.Width = Unit.Percentage(10);
                gObj2.Controls.Add(c5);
                gObj2.Controls.Add(c6);
                gObj2.Controls.Add(c7);
                gObj2.Controls.Add(c8);
                c9.Width = Unit.Percentage(10);
                c10.Width = Unit.Percentage(30);
                c10.Text = "Allowed Weight " + (i1) + " <span class=red>*</span>";
                c11.Width = Unit.Percentage(50);
                c11.Controls.Add(t2);
                t2.ID = "txtAW" + i1;
                // AutoPostBack makes each weight edit post back, and the handler attached during
                // the rebuild then recomputes the total.
                t2.AutoPostBack = true;
                t2.TextChanged += new System.EventHandler(t2_TextChanged);

                c12.Width = Unit.Percentage(10);
                gObj3.Controls.Add(c9);
                gObj3.Controls.Add(c10);
                gObj3.Controls.Add(c11);
                gObj3.Controls.Add(c12);
                c13.Width = Unit.Percentage(10);
                c13.Height = Unit.Pixel(10);
                c14.Width = Unit.Percentage(30);
                c15.Width = Unit.Percentage(50);
                c16.Width = Unit.Percentage(10); gObj4.Controls.Add(c13);
                gObj4.Controls.Add(c14);
                gObj4.Controls.Add(c15);
                gObj4.Controls.Add(c16);
                r1.ErrorMessage = "Please enter Axle number";
                r1.ControlToValidate = t1.ID;
                r1.ID = "rfvAN" + i1;
                r1.Display = ValidatorDisplay.Dynamic;
                c3.Controls.Add(r1);
                r2.ErrorMessage = "Please enter Allowed Weight";
                r2.ControlToValidate = t2.ID;
                r2.ID = "rfvAW" + i1;
                r2.Display = ValidatorDisplay.Dynamic;
                c11.Controls.Add(r2);

                #region dynamic Regular Expression ValidatorsCode  

                rev2.ValidationExpression = "^[0-9]{1,12}$"; ;
                rev2.ErrorMessage = "Please enter valid message";
                rev2.ControlToValidate = t2.ID;
                rev2.ID = "revANN" + i1;
                rev2.Display = ValidatorDisplay.Dynamic;
                c11.Controls.Add(rev2);
                #endregion


                phAxel.Controls.Add(gObj1);
                phAxel.Controls.Add(gObj2);
                phAxel.Controls.Add(gObj3);
                phAxel.Controls.Add(gObj4);
            }
        }


        /// <summary>
        /// Fills the boxes in the order the axle rows come back: the first row goes to txtAN1 and
        /// txtAW1, the second to txtAN2 and txtAW2, and so on. The list is therefore expected to
        /// hold no more rows than the axle count.
        /// </summary>
        public void dynamicAxels()
        {
            AxelDetails obj = new AxelDetails();
            obj.Gvm_Cal_Sno = (int)pID;
            List<AxelDetails> axels = obj.EAxelDetails();

            int newnumber = 1;
            foreach (AxelDetails row in axels)
            {
                TextBox t1 = (TextBox)phAxel.FindControl("txtAN" + newnumber);
                t1.Text = Convert.ToString(row.Axel_No);
                TextBox t2 = (TextBox)phAxel.FindControl("txtAW" + newnumber);
                t2.Text = Convert.ToString(row.Axel_Allowed_Weight);
                newnumber++;
            }


        }

        /// <summary>
        /// The total GVM is the sum of the non-empty numeric weight boxes. For example, weights 6000, 10200
        /// and empty give 16200.
        /// </summary>
        public void dynamicWeight()
        {
            int n = int.Parse(lblNA.Text);
            int totalweight = 0;

            for (int i1 = 1; i1 < n + 1; i1++)
            {
                if (!String.IsNullOrEmpty(((TextBox)phAxel.FindControl("txtAW" + i1)).Text))
                {
                    int weight;
                    if (int.TryParse(((TextBox)phAxel.FindControl("txtAW" + i1)).Text, out weight))
                    {
                        totalweight = totalweight + weight;
                    }

                }
            }
            // btnSubmit parses this text into Total_GVM.
            txtGVM.Text = Convert.ToString(totalweight);
        }

        /// <summary>
        /// This handler is wired to every weight box in dynamicTextboxes, so editing any axle's
        /// weight refreshes txtGVM.
        /// </summary>
        protected void t2_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }

        /// <summary>
        /// Alert shows the message and then sends the browser to Axels.aspx, while Alert1 shows the
        /// message and leaves the user on this page.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string _script = "alert('" + message + "');window.location='Axels.aspx';";
            // Both alert helpers use the key "RALRERIA", so only one of these scripts is registered per
            // response.
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", _script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string _script = "alert('" + message + "');";
            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", _script, true);
        }

        protected void txtNA_TextChanged(object sender, EventArgs e)
        {


        }

        protected void lnkeaxe_Click(object sender, EventArgs e)
        {
            // Reloads this page for the same configuration and discards unsaved edits; pID goes
            // through Utility.GetEncryptedData.
            Response.Redirect("UpdateAxel.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }


        /// <summary>
        /// Gives typed access to the master page; the cast requires the page's master to be a
        /// Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }

}
