/*
 * Maintains axle configurations: a configuration type, a configuration string such as "2-3+2", its
 * number of axle groups, a total gross vehicle mass, and one axle number, allowed weight and group
 * per axle group. dynamicTextboxes splits the configuration string and builds the per-group
 * controls inside phAxel in code. Page_Load therefore rebuilds them on each request while txtAC
 * holds text, so that posted values and the weight TextChanged events reach them. Each weight edit
 * posts back and dynamicWeight sums the weights into txtGVM. Submit, update and delete read the
 * controls back by their numbered IDs and persist through AxelDetails, while picking a grid radio
 * button loads a saved configuration into the form.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PresentationLayer;
using PresentationLayer.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupAxles : System.Web.UI.Page
    {
        /// <summary>
        /// Shared Groups instance, used both to fill every group drop-down and to look up a group's
        /// name when axle rows are saved.
        /// </summary>
        Groups grp = new Groups();

        #region " Dynamic Textboxes "

        public bool flag = true;

        protected void Page_Load(object sender, EventArgs e)

        {
            try
            {
                string ctrlname = string.Empty;


                // When the postback came from rbDept the rebuild is skipped, because
                // rbDept_CheckedChanged calls dynamicTextboxes itself after loading the saved
                // configuration; building twice would add a second set of controls with the same
                // IDs.
                if (!string.IsNullOrEmpty(Request.Form[postEventSourceID]))
                {
                    ctrlname = Page.Request.Params[postEventSourceID];
                    Control c = Page.FindControl(ctrlname);
                    // If FindControl returns null, reading c.ID throws and the catch below still
                    // rebuilds the controls.
                    if (c.ID != "rbDept")
                    {
                        if (txtAC.Text.Length > 0)
                        {

                            dynamicTextboxes();
                        }
                    }
                }

                else
                {
                    if (txtAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                    }

                }

            }
            catch
            {
                if (txtAC.Text.Length > 0)
                {
                    dynamicTextboxes();
                }

            }
            // Runs after the rebuild; a request without an "AID" session value is sent to the
            // start page.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // The configuration type list and the grid are filled only on the first request; on
            // postbacks they keep their items through view state.
            if (!Page.IsPostBack)
            {
                dynamicVehicles();
                AxelDetails axd = new AxelDetails();
                    gvDept.DataSource = axd.GetAxelDetails();
                    gvDept.DataBind();
            }


        }

        #endregion

        protected void txtAC_TextChanged(object sender, EventArgs e)
        {

        }

        #region " Dynamic Dropdown - Add Events "

        /// <summary>
        /// Clears the list, then adds a placeholder whose value is empty so the group's
        /// RequiredFieldValidator rejects it. Each group shows as "Name / Desc" with its SNO as the
        /// value. A null list leaves only the placeholder.
        /// </summary>
        public void dynamicGroups(DropDownList ddl)
        {
            ddl.Items.Clear();
            ddl.Items.Add(new ListItem("Select Group", ""));

            List<Groups> grplst = grp.GetGroups();
            if (grplst != null)
            {
                foreach (Groups Permitlst in grplst)
                {
                    ddl.Items.Add(new ListItem(Permitlst.Group_Name + " / " + Permitlst.Desc, Permitlst.SNO.ToString()));
                }

            }
        }

        /// <summary>
        /// Turns '-' and '+' into '.' and splits on '.', e.g. "2-3+2" becomes "2.3.2" and then
        /// ["2","3","2"], giving three groups. A string with no separator gives one part, so
        /// nothing is built and txtNA is left unchanged. An empty part, as in "2--3", still counts
        /// as a group but leaves its axle number blank.
        /// </summary>
        public void dynamicTextboxes()
        {
            string[] Universe = txtAC.Text.Replace('-', '.').Replace('+', '.').Split('.');
            if (Universe.Length > 1)
            {
                // The part count is written to txtNA and read back as Count, so the loops
                // elsewhere that run 1..txtNA match the controls built here.
                txtNA.Text = System.Convert.ToString(Universe.Length);

                int Count = int.Parse(txtNA.Text.Trim());

                // Numbering starts at 1, so the controls become txtAN1, txtAW1, ddlG1 and so on,
                // the names every other method looks up.
                for (int i = 1; i < Count + 1; i++)
                {
                    #region " Textboxes "
                    TableRow Row1 = new TableRow();
                    TableRow Row2 = new TableRow();
                    TableRow Row3 = new TableRow();
                    TableRow Row4 = new TableRow();
                    DropDownList DdlGroup = new DropDownList();
                    DdlGroup.CssClass = "form-control col-sm-11 col-md-9 col-xl-12";
                    TextBox txtAN = new TextBox();
                    TextBox txtAW = new TextBox();
                    txtAN.CssClass = "form-control col-sm-11 col-md-9 col-xl-12";
                    txtAW.CssClass = "form-control col-sm-11 col-md-9 col-xl-12";
                    Label lblkg = new Label();
                    RequiredFieldValidator valp = new RequiredFieldValidator();
                    RequiredFieldValidator valp5 = new RequiredFieldValidator();
                    RequiredFieldValidator vald = new RequiredFieldValidator();
                    TableCell a = new TableCell();
                    TableCell b = new TableCell();
                    TableCell c = new TableCell();
                    TableCell d = new TableCell();
                    TableCell gv = new TableCell();
                    TableCell e = new TableCell();
                    TableCell f = new TableCell();
                    TableCell g = new TableCell();
                    TableCell h = new TableCell();
                    TableCell i2 = new TableCell();
                    TableCell j = new TableCell();
                    TableCell k = new TableCell();
                    TableCell l = new TableCell();
                    TableCell m = new TableCell();
                    TableCell r = new TableCell();
                    TableCell s = new TableCell();

                    HtmlGenericControl Div1 = new HtmlGenericControl("DIV");
                    HtmlGenericControl Div2 = new HtmlGenericControl("DIV");
                    HtmlGenericControl Div3 = new HtmlGenericControl("DIV");
                    // Suffixing every ID with i keeps the IDs unique within phAxel and lets
                    // FindControl reach each group's controls.
                    Div1.ID = "div1H" + i;
                    Div2.ID = "div2H" + i;
                    Div3.ID = "div3H" + i;
                    Label lb1 = new Label();
                    Label lb2 = new Label();
                    Label lb3 = new Label();
                    Div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-md-center col-xl-6";
                    Div2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-md-center col-xl-6";
                    Div3.Attributes["class"] = "form-group row mx-0 mb-3 align-items-md-center col-xl-6";
                    lb1.ID = "lb1H" + i;
                    lb2.ID = "lb2H" + i;
                    lb3.ID = "lb3H" + i;
                    lb1.CssClass = "col-auto ps-0 label-160px";
                    lb2.CssClass = "col-auto ps-0 label-160px";
                    lb3.CssClass = "col-auto ps-0 label-160px";

                    a.Text = "Axle Group " + i;
                    lb1.Text = "Axle Group " + i;


                    b.Controls.Add(txtAN);
                    txtAN.ID = "txtAN" + i;
                    // The axle number comes from the configuration string, not from the user; the
                    // refill loop below sets it again on every rebuild.
                    txtAN.Enabled = false;

                    Row1.Controls.Add(a);
                    Row1.Controls.Add(c);
                    Row1.Controls.Add(b);
                    Row1.Controls.Add(d);

                    gv.Height = Unit.Pixel(10);

                    Row2.Controls.Add(gv);
                    Row2.Controls.Add(e);
                    Row2.Controls.Add(f);
                    Row2.Controls.Add(g);

                    h.Text = "Allowed Weight " + i;
                    lb2.Text = "Allowed Weight " + i;
                    lb3.Text = "Select Group " + i;


                    j.Controls.Add(txtAW);
                    j.Controls.Add(lblkg);
                    j.Controls.Add(DdlGroup);

                    txtAW.ID = "txtAW" + i;

                    lblkg.ID = "lblW" + i;
                    lblkg.Text = "&nbsp;Kg&nbsp;&nbsp;";

                    DdlGroup.ID = "ddlG" + i;
                    // Fills this group's drop-down; its ID is set first so the validator below can
                    // refer to it.
                    dynamicGroups(DdlGroup);

                    valp5.ErrorMessage = "&nbsp;Please select group";
                    valp5.CssClass = "red";
                    // The validator and the drop-down sit under the same naming container, so
                    // ControlToValidate can use the plain ID.
                    valp5.ControlToValidate = DdlGroup.ID;
                    valp5.ID = "rfvG" + i;
                    valp5.Display = ValidatorDisplay.Dynamic;

                    // AutoPostBack plus the TextChanged handler makes each weight edit recompute
                    // the total mass. The handler has to be attached again on every rebuild
                    // because event wiring does not survive postbacks.
                    txtAW.AutoPostBack = true;

                    txtAW.TextChanged += new System.EventHandler(t2_TextChanged);


                    valp.ErrorMessage = "&nbsp;Please enter Axle number";
                    valp.CssClass = "red";
                    valp.ControlToValidate = txtAN.ID;
                    valp.ID = "rfvAN" + i;
                    valp.Display = ValidatorDisplay.Dynamic;

                    RegularExpressionValidator nos1 = new RegularExpressionValidator();
                    RegularExpressionValidator nos2 = new RegularExpressionValidator();


                    nos1.ValidationExpression = @"^[0-9]{1,30}$";
                    nos1.ErrorMessage = "&nbsp;Please enter valid number";
                    nos1.CssClass = "red";
                    nos1.ControlToValidate = txtAN.ID;
                    nos1.ID = "revAN" + i;
                    nos1.Display = ValidatorDisplay.Dynamic;

                    vald.ErrorMessage = "&nbsp;Please enter Allowed Weight";
                    vald.CssClass = "red";
                    vald.ControlToValidate = txtAW.ID;
                    vald.ID = "rfvAW" + i;
                    vald.Display = ValidatorDisplay.Dynamic;

                    // Accepts only one to thirty digits, so negative or decimal weights fail
                    // validation before they are summed or saved.
                    nos2.ValidationExpression = @"^[0-9]{1,30}$";
                    nos2.ErrorMessage = "&nbsp;Please enter valid number";
                    nos2.CssClass = "red";
                    nos2.ControlToValidate = txtAW.ID;
                    nos2.ID = "revANN" + i;
                    nos2.Display = ValidatorDisplay.Dynamic;

                    // Each group is laid out as three divs: axle number, allowed weight with its
                    // two validators, and group with its required validator.
                    Div1.Controls.Add(lb1);
                    Div1.Controls.Add(txtAN);
                    Div2.Controls.Add(lb2);
                    Div2.Controls.Add(txtAW);

                    Div2.Controls.Add(vald);

                    Div2.Controls.Add(nos2);

                    Div3.Controls.Add(lb3);
                    Div3.Controls.Add(DdlGroup);

                    Div3.Controls.Add(valp5);


                    phAxel.Controls.Add(Div1);
                    phAxel.Controls.Add(Div2);
                    phAxel.Controls.Add(Div3);

                    #endregion

                }
                // Maps the zero-based split parts to the one-based control IDs, e.g. part 0 goes
                // to txtAN1.
                int arri = 0;
                for (int aa = 0; aa < Universe.Length; aa++)
                {
                    arri = aa + 1;
                    TextBox txtAN = (TextBox)phAxel.FindControl("txtAN" + arri);
                    txtAN.Text = Universe[aa].ToString();
                }
            }
        }

        /// <summary>
        /// The placeholder has an empty value for the configuration type's required validator. Each
        /// entry's value is Vehicle_SNO, which submit later parses as Configuration_Type.
        /// </summary>
        public void dynamicVehicles()
        {
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new ListItem("Select Configuration Type", ""));

            P_Vehicle PermitLst = new P_Vehicle();
            List<P_Vehicle> Permitlst = PermitLst.GetVehicles();

            if (Permitlst != null)
            {
                foreach (P_Vehicle plst in Permitlst)
                {
                    ddlCargo.Items.Add(new ListItem(plst.Vehicle_Name, System.Convert.ToString(plst.Vehicle_SNO)));
                }
            }
        }

        /// <summary>
        /// Sums the allowed weights of groups 1..txtNA, skipping blanks, and caps the total at
        /// 56000. Example: 18000+24000+20000 = 62000 shows "56000", while 7000+18000+18000 shows
        /// "43000". Any parse or lookup failure is swallowed, leaving txtGVM as it was.
        /// </summary>
        public void dynamicWeight()

        {
            try
            {
                int num = int.Parse(txtNA.Text);
                int Universe = 0;
                for (int i = 1; i < num + 1; i++)
                {
                    if (!string.IsNullOrEmpty((((TextBox)phAxel.FindControl("txtAW" + i)).Text)))
                        Universe = Universe + int.Parse((((TextBox)phAxel.FindControl("txtAW" + i)).Text));
                }

                if (Universe > 56000)
                {
                    txtGVM.Text = System.Convert.ToString("56000");
                }
                else
                {
                    txtGVM.Text = System.Convert.ToString(Universe);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region " On Text Changed Events "


        /// <summary>
        /// Raised by any group's weight box after its auto postback.
        /// </summary>
        protected void t2_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }

        /// <summary>
        /// Uses the dictionary as a set of values already seen and returns true at the first
        /// repeat. An empty list gives false. A null item throws, because a Dictionary key cannot
        /// be null.
        /// </summary>
        public static bool HasDuplicates<T>(IList<T> items)
        {
            var found = new Dictionary<T, bool>();

            for (int i = 0; i < items.Count; i++)
            {
                if (found.ContainsKey(items[i]))
                {
                    return true;
                }

                found.Add(items[i], true);
            }

            return false;
        }
        #endregion

        #region " Button Events"

        protected void btnSubmit_Click(object sender, EventArgs e)
        {  
                if (Page.IsValid)
                {
                try
                {
                    AxelDetails axd = new AxelDetails();

                    List<int> ddlGrouplst = new List<int>();
                    long ArrayLength = long.Parse(txtNA.Text.Trim());
                    for (int i = 1; i < ArrayLength + 1; i++)
                    {
                        ddlGrouplst.Add((int.Parse(((DropDownList)(phAxel.FindControl("ddlG" + i))).SelectedValue)));
                    }
                // A configuration type and string that already exist only raise an alert that does
                // not redirect, so the entered form stays in place.
                if (axd.ValidateAxelMaster(int.Parse(ddlCargo.SelectedValue), txtAC.Text.Trim()))
                {
                    Alert1(Page, "Axle Configuration already exists, please add new one");
                }
                else
                {
                    // The master row is saved first; GetLastInsertedId then supplies its key,
                    // which links every axle row through Gvm_Cal_Sno.
                    axd.Configuration_Type = int.Parse(ddlCargo.SelectedValue);
                    axd.Axel_Configuration = txtAC.Text.Trim();
                    axd.No_Axels = int.Parse(txtNA.Text.Trim());
                    axd.Total_GVM = int.Parse(txtGVM.Text.Trim());


                    axd.AddAxelMaster(axd);

                    long AxleSNo = axd.GetLastInsertedId();

                    long GroupSNO = 0;
                    long ArrayLength1 = long.Parse(txtNA.Text.Trim());
                    // The same axd object is reused for each group, with its fields overwritten
                    // before each AddAxel. If the group lookup returns null, GroupName keeps the
                    // value from the previous pass.
                    for (int i = 1; i < ArrayLength1 + 1; i++)
                    {
                        axd.Gvm_Cal_Sno = AxleSNo;
                        axd.Axel_No = long.Parse(((TextBox)(phAxel.FindControl("txtAN" + i))).Text);
                        axd.Axel_Allowed_Weight = long.Parse(((TextBox)(phAxel.FindControl("txtAW" + i))).Text);
                        axd.GSno = long.Parse(((DropDownList)(phAxel.FindControl("ddlG" + i))).SelectedValue);
                        GroupSNO = long.Parse(((DropDownList)(phAxel.FindControl("ddlG" + i))).SelectedValue);

                        Groups grp1 = grp.EditGroups(GroupSNO);
                        if (grp1 != null)
                        {
                            axd.GroupName = grp1.Group_Name;
                        }

                        axd.AddAxel(axd);
                    }

                    // Alert redirects back to this page, clearing the form and rebinding the grid.
                    Alert(Page, "Successfully added");
                }
                }
                catch (Exception ed)
                {
                // Any parse or data failure is written straight to the response, and nothing after
                // it in the try runs.
                Response.Write((ed.Message.ToString()));
                }
                }
           
        }

        /// <summary>
        /// Uses the row whose rbDept is checked; Cells[1] holds the master serial number. If
        /// several rows are checked, the last one wins.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long aSNO = 0;
                    bool flga = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rd = (RadioButton)row.FindControl("rbDept");

                        if (rd.Checked)
                        {
                            aSNO = long.Parse(row.Cells[1].Text);
                            string id = row.Cells[3].Text;
                            flga = false;


                        }
                    }
                    if (!flga)
                    {
                        NewPermit pn = new NewPermit();
                        AxelDetails axd = new AxelDetails();

                        long GroupSNO1 = 0;
                        axd.Gvm_Cal_Sno = aSNO;
                        // txtAC and txtNA were disabled when the row was loaded, so the
                        // configuration string and group count are saved unchanged.
                        // Configuration_Type is not set here.
                        axd.Axel_Configuration = txtAC.Text;
                        axd.No_Axels = int.Parse(txtNA.Text);
                        axd.Total_GVM = int.Parse(txtGVM.Text.Trim());

                        axd.UpdateAxelMaster(axd);

                        string axleValues = "";
                        // Joins the detail serial numbers into a comma list and splits them again.
                        // The i-th stored row is then paired with group i, so the list's order has
                        // to match the group numbering.
                        List<AxelDetails> axetDetailsList = axd.AxelWeight_SNo_List(aSNO);
                        foreach (AxelDetails dr in axetDetailsList)
                        {
                            if (string.IsNullOrEmpty(axleValues))
                            {
                                axleValues = dr.Gvm_Cal_Sno.ToString();
                            }
                            else
                            {
                                axleValues = axleValues + ',' + dr.Gvm_Cal_Sno.ToString();
                            }
                        }
                        string[] axlevalues = axleValues.Split(',');

                        long ArrayLength1 = long.Parse(txtNA.Text);
                        for (int i = 1; i < ArrayLength1 + 1; i++)

                        {
                            // With fewer stored rows than txtNA, indexing past the array throws
                            // and the catch writes the message.
                            axd.SNO = long.Parse(axlevalues[i - 1].ToString());
                            axd.Gvm_Cal_Sno = aSNO;
                            axd.Axel_No = long.Parse(((TextBox)(phAxel.FindControl("txtAN" + i))).Text);
                            axd.Axel_Allowed_Weight = long.Parse(((TextBox)(phAxel.FindControl("txtAW" + i))).Text);
                            axd.GSno = long.Parse(((DropDownList)(phAxel.FindControl("ddlG" + i))).SelectedValue);
                            GroupSNO1 = long.Parse(((DropDownList)(phAxel.FindControl("ddlG" + i))).SelectedValue);

                            Groups grp1 = grp.EditGroups(GroupSNO1);
                            if (grp1 != null)
                            {
                                axd.GroupName = grp1.Group_Name;
                            }

                            axd.UpdateAxel(axd);
                        }



                        Alert(Page, "Successfully Updated");
                    }
                    else
                    {
                        Alert1(Page, "Please select the axle");
                    }
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }
            }
        }

        /// <summary>
        /// The grid is rebound from the data source on each page change because the data is not
        /// cached on the page.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            AxelDetails axd = new AxelDetails();
            gvDept.DataSource = axd.GetAxelDetails();
            gvDept.DataBind();
        }

        /// <summary>
        /// Radio buttons in separate grid rows do not group with each other, so all of them are
        /// cleared and only the sender is checked again.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long SNO = 0;
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rd = (RadioButton)(row.FindControl("rbDept"));
                    rd.Checked = false;
                }
                RadioButton rdo = (RadioButton)sender;
                // The sender's NamingContainer is its GridViewRow, which gives access to the
                // serial number in Cells[1].
                GridViewRow dr = (GridViewRow)rdo.NamingContainer;
                RadioButton rd1 = (RadioButton)(dr.FindControl("rbDept"));
                rd1.Checked = true;
                SNO = long.Parse(dr.Cells[1].Text);
                #region " Edit All "
                AxelDetails axm = new AxelDetails();
                AxelDetails axd = axm.EAxelMaster((int)SNO);
                if (axd != null)
                {
                    ddlCargo.SelectedValue = axd.Configuration_Type.ToString();
                    txtAC.Text = axd.Axel_Configuration;
                    // Both fields are locked so the update keeps the same configuration and group
                    // count.
                    txtAC.Enabled = false;
                    txtNA.Text = System.Convert.ToString(axd.No_Axels);
                    txtNA.Enabled = false;



                    txtGVM.Text = System.Convert.ToString(axd.Total_GVM);
                    // Builds the group controls for the loaded string here, since Page_Load
                    // skipped them for this postback; the saved details then overwrite them.
                    dynamicTextboxes();
                    axm.Gvm_Cal_Sno = SNO;

                    List<AxelDetails> axetDetailsList = axm.EAxelDetails();
                    // Starts at 1 to match the control IDs; the saved rows fill the groups in list
                    // order.
                    int i = 1;
                    foreach (AxelDetails apr in axetDetailsList)
                    {
                        ((TextBox)phAxel.FindControl("txtAN" + i)).Text = Convert.ToString(apr.Axel_No);
                        ((TextBox)phAxel.FindControl("txtAW" + i)).Text = Convert.ToString(apr.Axel_Allowed_Weight);
                        ((DropDownList)phAxel.FindControl("ddlG" + i)).SelectedValue = Convert.ToString(apr.GSno);
                        i++;
                    }

                }
                #endregion
            }
            catch (Exception ee) { Response.Write(ee.Message); }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                long aSNO = 0;
                bool flga = true;
                string ty = "";
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rd = (RadioButton)row.FindControl("rbDept");

                    if (rd.Checked)
                    {
                        aSNO = long.Parse(row.Cells[1].Text);
                        ty = row.Cells[3].Text;
                        flga = false;
                    }
                }
                if (!flga)
                {
                    AxelDetails axd = new AxelDetails();
                    NewPermit pn = new NewPermit();
                    // Refuses deletion while a permit uses this configuration type and the grid's
                    // Cells[3] value; ddlCargo holds the type loaded when the row was selected.
                    if (pn.ValidateAxelPermit(ddlCargo.SelectedValue, ty))
                    {
                        Alert1(Page, "You cannot delete this axle configuration, because it is mapped with permit application");
                    }
                    else
                    {
                        // Removes the axle detail rows before their master row.
                        axd.DeleteAxelDetails((int)aSNO);
                        axd.DeleteAxelMaster((int)aSNO);
                        Alert(Page, "Successfully Deleted");
                    }

                }
                else
                {
                    Alert1(Page, "Please select the axle");
                }
            }
            catch (Exception ee)
            {
                Response.Write(ee.Message);
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading the page drops the dynamic controls, the row selection and the locked
            // fields.
            Response.Redirect("SetupAxles.aspx");
        }

        /// <summary>
        /// Shows the message and then navigates back to this page. Both alert methods register
        /// under the key "ALPS", so only one of them runs per response.
        /// </summary>
        public void Alert(Page page, String message)
        {
            string cstext = "alert('" + message + "');window.location='SetupAxles.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", cstext, true);
        }

        /// <summary>
        /// Shows the message without navigating, so the form keeps its entries.
        /// </summary>
        public void Alert1(Page page, String message)
        {
            string cstext = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", cstext, true);
        }
        /// <summary>
        /// Gives typed access to the page's master page.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

        #endregion


    }
}
