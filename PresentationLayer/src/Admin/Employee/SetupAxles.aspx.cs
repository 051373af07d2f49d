/*
 * Lets an employee with screen rights create, edit and delete axle configurations and their
 * per-axle weight and group settings. Page_Load checks the session and the rights for "Axles
 * Configuration", shows the Add/Update/Delete buttons per flag, and rebuilds per-axle input
 * controls from the configuration text in txtAC so the handlers can find them. dynamicTextboxes
 * splits that text into parts, adds a label, weight textbox and group dropdown per part to phAxel,
 * and gives each an id ending in the 1-based axle index. The submit, update and delete handlers
 * look those controls up by id, and the grid's radio button loads a saved configuration back into
 * the form. Each weight box posts back to recompute the total GVM, which is capped at 56000.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupAxles : System.Web.UI.Page
    {
        /// <summary>
        /// Shared Groups instance, used both to fill every group dropdown and to look up group
        /// names while saving.
        /// </summary>
        Groups grp = new Groups();
        /// <summary>
        /// The update and delete handlers declare their own local flag, so this field is not the
        /// one they set.
        /// </summary>
        public bool flag = true;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                BusinessLayer.BusinessEntities.Admin.ARights appadmin = new BusinessLayer.BusinessEntities.Admin.ARights();
                String roles = string.Empty;
                string mcode = string.Empty;
                // Response.Redirect ends the request by throwing ThreadAbortException, so the
                // catch block at the end of this try also runs before the request stops.
                if (Session["RCODE"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                roles = Session["RCODE"].ToString();
                // Looks up the module code for this role; mcode stays empty when nothing is
                // returned.
                BusinessLayer.BusinessEntities.Admin.ARights b = appadmin.GetScreen_EMP_Admin(roles);
                if (b != null)
                {
                    mcode = b.MCode;
                }
                // Rights for this screen are looked up by role, module code and the screen title
                // "Axles Configuration"; no result sends the user to the dashboard.
                BusinessLayer.BusinessEntities.Admin.ARights c2 = appadmin.GetScreen(roles, mcode, "Axles Configuration");

                if (c2 != null)
                {
                    // All four flags "N" means no access at all. View is only checked here, and
                    // each button below is shown only when its flag is exactly "Y".
                    if (c2.Add == "N" && c2.Update == "N" && c2.Delete == "N" && c2.View == "N")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    if (c2.Add == "Y")
                    {
                        btnSubmit.Visible = true;
                    }
                    else
                    {
                        btnSubmit.Visible = false;
                    }

                    if (c2.Update == "Y")
                    {
                        btnUpdate.Visible = true;
                    }
                    else
                    {
                        btnUpdate.Visible = false;
                    }

                    if (c2.Delete == "Y")
                    {
                        btnDelete.Visible = true;
                    }
                    else
                    {
                        btnDelete.Visible = false;
                    }

                  
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // Header text is set only on the first load, because view state keeps label text
                // across postbacks.
                if (!Page.IsPostBack)
                {
                    if (Session["Designation"] == null)
                    {
                        Response.Redirect("~/Default.aspx");

                    }
                    lbldesi.Text = Session["Designation"].ToString() + " - ";
                    Master.lbl_User = Session["EFullName"].ToString();
                }
                string eventSourceID = string.Empty;
                // When a control raised the postback, rebuild the axle controls unless it was the
                // grid radio button. The radio handler fills txtAC and calls dynamicTextboxes
                // itself, and building here too would add a second set with the same ids. If
                // FindControl returns null, reading c.ID throws and the catch block rebuilds
                // instead.
                if (!string.IsNullOrEmpty(Request.Form[postEventSourceID]))
                {
                    eventSourceID = Page.Request.Params[postEventSourceID];
                    System.Web.UI.Control c = this.Page.FindControl(eventSourceID);
                    if (c.ID != "rbDept" && txtAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                    }
                }
                else
                {
                    // When the posted event source is empty, rebuild whenever a configuration has
                    // been entered, so the button handlers can read txtAN/txtAW/ddlG controls.
                    if (txtAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                    }
                }
            }
            catch
            {
                // Whatever failed above, the axle controls are still rebuilt so the later event
                // handlers can find them.
                if (txtAC.Text.Length > 0)
                {
                    dynamicTextboxes();
                }
            }
            int len = txtAC.Text.Length;
            // First load only: fill the configuration type list and bind the grid to all saved
            // axle configurations.
            if (!Page.IsPostBack)
            {
                dynamicVehicles();
                AxelDetails axle = new AxelDetails();
                gvDept.DataSource = axle.GetAxelDetails();
                gvDept.DataBind();
            }

        }
        /// <summary>
        /// No logic here; the per-axle controls are rebuilt from txtAC in Page_Load on the
        /// postback.
        /// </summary>
        protected void txtAC_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the list and adds a placeholder with an empty value, which the per-axle
        /// RequiredFieldValidator rejects because its default initial value is empty. Each group is
        /// shown as "name / desc" with its SNO as the value. A null result leaves only the
        /// placeholder.
        /// </summary>
        public void dynamicGroups(DropDownList ddl)
        {
            ddl.Items.Clear();
            ddl.Items.Add(new System.Web.UI.WebControls.ListItem("Select Group", ""));

            List<Groups> lGroups = grp.GetGroups();

            if (lGroups != null)
            {
                foreach (Groups dept in lGroups)
                {
                    ddl.Items.Add(new System.Web.UI.WebControls.ListItem(dept.Group_Name + " / " + dept.Desc, dept.SNO.ToString()));
                }
            }
        }
        /// <summary>
        /// Builds one set of axle inputs per part of txtAC, where '-', '+' and '.' all separate
        /// parts. For example "2-3+1" becomes "2.3.1", splits into ["2","3","1"], sets txtNA to "3"
        /// and builds three groups. "2--3" gives three parts, one of them empty. It must run on
        /// every request that needs these controls, because dynamically added controls are not
        /// recreated by the framework.
        /// </summary>
        public void dynamicTextboxes()
        {
            string[] values = txtAC.Text.Replace('-', '.').Replace('+', '.').Split('.');
            txtNA.Text = Convert.ToString(values.Length);
            // The axle count goes through txtNA, so any value typed into txtNA is replaced by the
            // number of parts.
            int NoOfAxels = int.Parse(txtNA.Text.Trim());
            for (int i = 1; i <= NoOfAxels; i++)
            {
                TableRow tr0 = new TableRow();
                TableRow tr1 = new TableRow();

                DropDownList dd = new DropDownList();
                dd.CssClass = "form-control col-sm-11 col-md-9 col-xl-12";


                TextBox t1 = new TextBox();
                TextBox t2 = new TextBox();
                t1.CssClass = "form-control col-sm-11 col-md-9 col-xl-12";
                t2.CssClass = "form-control col-sm-11 col-md-9 col-xl-12";



                Label l = new Label();
                RequiredFieldValidator r1 = new RequiredFieldValidator();
                RequiredFieldValidator r2 = new RequiredFieldValidator();
                RequiredFieldValidator r3 = new RequiredFieldValidator();

                TableCell tc0 = new TableCell();
                TableCell tc1 = new TableCell();
                TableCell tc2 = new TableCell();
                TableCell tc3 = new TableCell();

                TableCell tc4 = new TableCell();
                TableCell tc5 = new TableCell();
                TableCell tc6 = new TableCell();
                TableCell tc7 = new TableCell();

                TableCell tc8 = new TableCell();
                TableCell tc9 = new TableCell();

                HtmlGenericControl div1 = new HtmlGenericControl("DIV");
                HtmlGenericControl div2 = new HtmlGenericControl("DIV");
                HtmlGenericControl div3 = new HtmlGenericControl("DIV");


                // Ids end in the axle index starting at 1; the handlers rebuild the same names
                // ("txtAN"+i, "txtAW"+i, "ddlG"+i) to find these controls.
                div1.ID = "div1H" + i;
                div2.ID = "div2H" + i;
                div3.ID = "div3H" + i;

                div1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-md-center col-xl-6";
                div2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-md-center col-xl-6";
                div3.Attributes["class"] = "form-group row mx-0 mb-3 align-items-md-center col-xl-6";

                Label lb1 = new Label();
                Label lb2 = new Label();
                Label lb3 = new Label();
                lb1.ID = "lb1H" + i;
                lb2.ID = "lb2H" + i;
                lb3.ID = "lb3H" + i;
                lb1.CssClass = "col-auto ps-0 label-160px";
                lb2.CssClass = "col-auto ps-0 label-160px";
                lb3.CssClass = "col-auto ps-0 label-160px";

                tc1.Text = "Axle Group " + i;
                lb1.Text = "Axle Group " + i;

                tc2.Controls.Add(t1);

                // The axle number box is disabled; its text is set by the final loop of this
                // method from the configuration parts, not by the user.
                t1.ID = "txtAN" + i;
                t1.Enabled = false;



                tr0.Controls.Add(tc0);
                tr0.Controls.Add(tc1);
                tr0.Controls.Add(tc2);
                tr0.Controls.Add(tc3);

                tc4.Height = Unit.Pixel(10);
                tr1.Controls.Add(tc4);
                tr1.Controls.Add(tc5);
                tr1.Controls.Add(tc6);
                tr1.Controls.Add(tc7);

                tc8.Text = "Allowed Weight " + i;
                lb2.Text = "Allowed Weight " + i;
                lb3.Text = "Select Group " + i;

                tc9.Controls.Add(t2);
                tc9.Controls.Add(l);
                tc9.Controls.Add(dd);


                t2.ID = "txtAW" + i;
                l.ID = "lblW" + i;
                l.Text = "&nbsp;Kg&nbsp;&nbsp;";

                dd.ID = "ddlG" + i;
                // Each dropdown is refilled from grp.GetGroups(), so one group query runs per axle
                // on every rebuild.
                dynamicGroups(dd);

                r3.ErrorMessage = "&nbsp;Please select group";
                r3.CssClass = "red";
                r3.ControlToValidate = dd.ID;
                r3.ID = "rfvG" + i;
                r3.Display = ValidatorDisplay.Dynamic;


                // Any change to a weight box posts back and recomputes the GVM. The handler is
                // attached again on each rebuild, which a dynamic control needs for its event to
                // fire.
                t2.AutoPostBack = true;
                t2.TextChanged += t2_TextChanged;

                r1.ErrorMessage = "&nbsp;Please enter Axle number";
                r1.CssClass = "red";
                r1.ControlToValidate = t1.ID;
                r1.ID = "rfvAN" + i;
                r1.Display = ValidatorDisplay.Dynamic;

                RegularExpressionValidator r1a = new RegularExpressionValidator();
                RegularExpressionValidator r2a = new RegularExpressionValidator();
                r1a.ValidationExpression = "^[0-9]{1,30}$";
                r1a.ErrorMessage = "&nbsp;Please enter valid number";
                r1a.CssClass = "red";
                r1a.ControlToValidate = t1.ID;
                r1a.ID = "revAN" + i;
                r1a.Display = ValidatorDisplay.Dynamic;

                r2.ErrorMessage = "&nbsp;Please enter Allowed Weight";
                r2.CssClass = "red";
                r2.ControlToValidate = t2.ID;
                r2.ID = "rfvAW" + i;
                r2.Display = ValidatorDisplay.Dynamic;

                // Accepts 1 to 30 digits only, so signs, spaces and decimal points fail
                // validation.
                r2a.ValidationExpression = "^[0-9]{1,30}$";
                r2a.ErrorMessage = "&nbsp;Please enter valid number";
                r2a.CssClass = "red";
                r2a.ControlToValidate = t2.ID;
                r2a.ID = "revANN" + i;
                r2a.Display = ValidatorDisplay.Dynamic;

                // Adding t1 and dd to the divs moves them out of the table cells they were added
                // to earlier, since a control has only one parent. Only the divs are placed in
                // phAxel.
                div1.Controls.Add(lb1);
                div1.Controls.Add(t1);
                div2.Controls.Add(lb2);
                div2.Controls.Add(t2);
                div2.Controls.Add(r2);
                div2.Controls.Add(r2a);
                div3.Controls.Add(lb3);
                div3.Controls.Add(dd);
                div3.Controls.Add(r3);

                // Three divs per axle are appended in index order, so phAxel holds 3 × N divs
                // after the loop.
                phAxel.Controls.Add(div1);
                phAxel.Controls.Add(div2);
                phAxel.Controls.Add(div3);
            }
            // values.Length equals the number of boxes just built, so each lookup finds a textbox;
            // this writes part i into txtAN(i+1).
            int txt = 0;
            for (int i = 0; i < values.Length; i++)
            {
                txt = i + 1;
                TextBox _t1 = (TextBox)phAxel.FindControl("txtAN" + txt);
                _t1.Text = values[i].ToString();
            }
        }


        /// <summary>
        /// Fills the configuration type list with a placeholder that has an empty value, then one
        /// item per vehicle with its SNO as the value. It is called only on the first load; view
        /// state keeps the items afterwards.
        /// </summary>
        public void dynamicVehicles()
        {
            ddlCargo.Items.Clear();
            ddlCargo.Items.Add(new System.Web.UI.WebControls.ListItem("Select Configuration Type", ""));

            BusinessLayer.BusinessEntities.Admin.P_Vehicle vt = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            List<BusinessLayer.BusinessEntities.Admin.P_Vehicle> lVT = vt.GetVehicles();

            if (lVT != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.P_Vehicle v in lVT)
                {
                    ddlCargo.Items.Add(new System.Web.UI.WebControls.ListItem(v.Vehicle_Name, Convert.ToString(v.Vehicle_SNO)));
                }
            }
        }

        /// <summary>
        /// Sums txtAW1..txtAWN, skipping empty boxes, and writes the total to txtGVM, capped at
        /// 56000. For example 7000+18000+18000 gives 43000, while three boxes of 20000 give 60000,
        /// shown as 56000. A non-numeric weight or a missing box throws, and txtGVM then keeps its
        /// previous value.
        /// </summary>
        public void dynamicWeight()
        {
            try
            {
                int NoOfAxels = int.Parse(txtNA.Text);
                int a = 0;
                for (int i = 1; i <= NoOfAxels; i++)
                {
                    TextBox _t1 = (TextBox)phAxel.FindControl("txtAW" + i);
                    if (!string.IsNullOrEmpty(_t1.Text))
                    {
                        a = a + int.Parse(_t1.Text);
                    }
                }
                if (a > 56000)
                {
                    txtGVM.Text = Convert.ToString("56000");
                }
                else
                {
                    txtGVM.Text = Convert.ToString(a);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shared TextChanged handler for every dynamic weight box.
        /// </summary>
        protected void t2_TextChanged(object sender, EventArgs e)
        {
            dynamicWeight();
        }

        /// <summary>
        /// Returns true at the first repeated element in list order, using the type's default
        /// equality, and false for an empty list.
        /// </summary>
        public static bool HasDuplicates<T>(IList<T> items)
        {
            // Create a dictionary to track objects already seen
            Dictionary<T, bool> seen = new Dictionary<T, bool>();
            for (int i = 0; i < items.Count; i++)
            {
                // If item is already in dictionary, it is a duplicate
                if (seen.ContainsKey(items[i]))
                {
                    return true;
                }
                seen.Add(items[i], true);
            }
            return false;
        }
        /// <summary>
        /// Runs only when all validators pass. Each group dropdown value is parsed, so a blank
        /// placeholder would throw FormatException, and the catch writes that message out.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AxelDetails ad = new AxelDetails();
                    long NoOfAxels = long.Parse(txtNA.Text.Trim());
                    List<int> list = new List<int>();
                    for (int i = 1; i <= NoOfAxels; i++)
                    {
                        DropDownList dd1 = (DropDownList)phAxel.FindControl("ddlG" + i);
                        list.Add(int.Parse(dd1.SelectedValue));
                    }
                    // An existing master row with the same type and configuration text stops the
                    // insert and shows an alert that keeps the form.
                    if (ad.ValidateAxelMaster(int.Parse(ddlCargo.SelectedValue), txtAC.Text.Trim()))
                    {
                        Alert1(this.Page, "Axle Configuration already exists, please add new one");
                    }
                    else
                    {
                        ad.Configuration_Type = int.Parse(ddlCargo.SelectedValue);
                        ad.Axel_Configuration = txtAC.Text.Trim();
                        ad.No_Axels = int.Parse(txtNA.Text.Trim());
                        ad.Total_GVM = int.Parse(txtGVM.Text.Trim());
                        // The master row is inserted first so that GetLastInsertedId returns the
                        // key that links every axle row below.
                        ad.AddAxelMaster(ad);
                        Int64 gvm_sno = ad.GetLastInsertedId();
                        Int64 groups = 0;
                        Int64 loops = long.Parse(txtNA.Text.Trim());
                        // One axle row is inserted per axle. The same ad object is reused, so each
                        // pass overwrites its fields, and GroupName keeps the previous value when
                        // EditGroups returns null.
                        for (int i = 1; i <= loops; i++)
                        {
                            ad.Gvm_Cal_Sno = gvm_sno;
                            ad.Axel_No = long.Parse((phAxel.FindControl("txtAN" + i) as TextBox).Text);
                            ad.Axel_Allowed_Weight = long.Parse((phAxel.FindControl("txtAW" + i) as TextBox).Text);
                            ad.GSno = long.Parse((phAxel.FindControl("ddlG" + i) as DropDownList).SelectedValue);

                            groups = long.Parse((phAxel.FindControl("ddlG" + i) as DropDownList).SelectedValue);
                            Groups cc = grp.EditGroups(groups);
                            if (cc != null)
                            {
                                ad.GroupName = cc.Group_Name;
                            }
                            ad.AddAxel(ad);
                        }
                        // Alert reloads SetupAxles.aspx, which clears the form and rebinds the
                        // grid.
                        Alert(this.Page, "Successfully added");
                    }
                }
                catch (Exception ex)
                {
                    // The error message is HTML-encoded and written into the response.
                    Response.Write(HttpUtility.HtmlEncode(ex.Message.ToString()));
                }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Int64 _rg = 0;
                    bool flag = true;
                    // Cell 1 of the checked row holds the master key. If more than one radio is
                    // checked, the last checked row wins.
                    foreach (GridViewRow di in gvDept.Rows)
                    {
                        RadioButton rd = (RadioButton)di.FindControl("rbDept");
                        if (rd.Checked == true)
                        {
                            _rg = long.Parse(di.Cells[1].Text);
                            string name = di.Cells[3].Text;
                            flag = false;
                        }
                    }
                    if (!flag)
                    {
                        BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                        AxelDetails ad = new AxelDetails();
                        Int64 groups = 0;

                        // The master row is updated first; its configuration text and axle count
                        // come from the form, which the radio handler filled.
                        ad.Gvm_Cal_Sno = _rg;
                        ad.Axel_Configuration = txtAC.Text;
                        ad.No_Axels = int.Parse(txtNA.Text);
                        ad.Total_GVM = int.Parse(txtGVM.Text.Trim());
                        ad.UpdateAxelMaster(ad);

                        string ns = "";
                        // The Gvm_Cal_Sno of each returned axle row is used as its row key, joined
                        // with commas and split into kk. For example keys 11, 12 and 13 give kk =
                        // ["11","12","13"], and axle i is paired with kk[i-1] in list order. An
                        // empty list gives kk = [""], and long.Parse then throws into the catch.
                        List<AxelDetails> list2 = ad.AxelWeight_SNo_List(_rg);
                        foreach (AxelDetails al in list2)
                        {
                            if (string.IsNullOrEmpty(ns))
                                ns = al.Gvm_Cal_Sno.ToString();
                            else
                                ns = ns + "," + al.Gvm_Cal_Sno.ToString();
                        }
                        String[] kk = ns.Split(',');

                        Int64 loops = long.Parse(txtNA.Text);
                        for (int i = 1; i <= loops; i++)
                        {                          

                            ad.SNO = long.Parse(kk[i - 1].ToString());
                            ad.Gvm_Cal_Sno = _rg;
                            ad.Axel_No = long.Parse((phAxel.FindControl("txtAN" + i) as TextBox).Text);
                            ad.Axel_Allowed_Weight = long.Parse((phAxel.FindControl("txtAW" + i) as TextBox).Text);
                            ad.GSno = long.Parse((phAxel.FindControl("ddlG" + i) as DropDownList).SelectedValue);

                            groups = long.Parse((phAxel.FindControl("ddlG" + i) as DropDownList).SelectedValue);
                            Groups cc = grp.EditGroups(groups);
                            if(cc!=null)
                            {
                                ad.GroupName= cc.Group_Name;
                            }
                            ad.UpdateAxel(ad);
                        }
                        Alert(this.Page, "Successfully Updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the axle");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(HttpUtility.HtmlEncode(ex.Message));
                }
            }
        }

        /// <summary>
        /// Paging rebinds the full result set and the grid shows the new page.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            AxelDetails axle = new AxelDetails();
            gvDept.DataSource = axle.GetAxelDetails();
            gvDept.DataBind();
        }

        /// <summary>
        /// Unchecks every row, then checks only the sender's row, because the radio buttons in
        /// separate grid rows don't share a group.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                Int64 _rg = 0;
                foreach (GridViewRow di in gvDept.Rows)
                {
                    RadioButton rd = (RadioButton)di.FindControl("rbDept");
                    rd.Checked = false;
                }
                RadioButton rb = (RadioButton)sender;
                GridViewRow rows = (GridViewRow)rb.NamingContainer;
                RadioButton rd1 = (RadioButton)rows.FindControl("rbDept");
                rd1.Checked = true;
                _rg = long.Parse(rows.Cells[1].Text);
                AxelDetails ad = new AxelDetails();
                // The master row supplies the form values. txtAC and txtNA are disabled so the
                // configuration can't change during an edit, and the axle controls are built from
                // the loaded text.
                AxelDetails result = ad.EAxelMaster((int)_rg);
                if (result != null)
                {                    
                    ddlCargo.SelectedValue = result.Configuration_Type.ToString();
                    txtAC.Text = result.Axel_Configuration;
                    txtAC.Enabled = false;
                    txtNA.Text = Convert.ToString(result.No_Axels);
                    txtNA.Enabled = false;
                    txtGVM.Text = Convert.ToString(result.Total_GVM);
                    dynamicTextboxes();

                    ad.Gvm_Cal_Sno = (int)_rg;
                    // Axle rows fill the boxes in list order: the first row goes to index 1, the
                    // next to index 2, and so on.
                    List<AxelDetails> list = ad.EAxelDetails();
                    int _axleNum = 1;
                    foreach (AxelDetails _axleDet in list)
                    {
                        (phAxel.FindControl("txtAN" + _axleNum) as TextBox).Text = Convert.ToString(_axleDet.Axel_No);
                        (phAxel.FindControl("txtAW" + _axleNum) as TextBox).Text = Convert.ToString(_axleDet.Axel_Allowed_Weight);
                        (phAxel.FindControl("ddlG" + _axleNum) as DropDownList).SelectedValue = Convert.ToString(_axleDet.GSno);
                        _axleNum++;
                    }
                }
            }
            catch (Exception ex)
            {
                Response.Write(HttpUtility.HtmlEncode(ex.Message));
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Int64 _rg = 0;
                bool flag = true;
                string _val = "";
                foreach (GridViewRow di in gvDept.Rows)
                {
                    RadioButton rd = (RadioButton)di.FindControl("rbDept");
                    if (rd.Checked == true)
                    {
                        _rg = long.Parse(di.Cells[1].Text);
                        _val = di.Cells[3].Text;
                        flag = false;
                    }
                }
                if (!flag)
                {
                    AxelDetails ad = new AxelDetails();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit np = new BusinessLayer.BusinessEntities.Transporter.NewPermit();

                    // Deletion is refused when the selected type and cell 3 of the row are matched
                    // to a permit application.
                    if (np.ValidateAxelPermit(ddlCargo.SelectedValue, _val))
                    {
                        Alert1(this.Page, "You cannot delete this axle configuration, because it is mapped with permit application");
                    }
                    else
                    {
                        // Axle rows are deleted before their master row.
                        ad.DeleteAxelDetails((int)_rg);
                        ad.DeleteAxelMaster((int)_rg);
                        Alert(this.Page, "Successfully Deleted");
                    }
                }
                else
                {
                    Alert1(this.Page, "Please select the axle");
                }
            }
            catch (Exception ex)
            {
                Response.Write(HttpUtility.HtmlEncode(ex.Message));
            }
        }

        /// <summary>
        /// Redirecting to the same page starts a fresh request with an empty form.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupAxles.aspx");
        }

        /// <summary>
        /// Shows the message, then navigates back to SetupAxles.aspx. It uses the same key "ALPS"
        /// as Alert1, and a startup script is registered only once per type and key on a request.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupAxles.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Shows the message and stays on the page, so the entered values remain.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }


        /// <summary>
        /// Typed access to the master page so lbl_User can be set; the cast throws if the page uses
        /// a different master.
        /// </summary>
        public new Default1_custom Master => (Default1_custom)base.Master;

    }
}
