/*
 * Records an axle configuration together with an allowed weight for each axle. The configuration
 * text in txtAC is split into parts, and dynamicTextboxes builds one disabled axle-number box and
 * one weight box per part inside phAxel, writing the part count into txtNA. Those boxes exist only
 * in code, so Page_Load rebuilds them on every request while txtAC has text; this is what lets
 * their posted values, validators and TextChanged events work. Editing a weight posts back and
 * dynamicWeight re-sums GVM, and submit rejects an existing cargo type and configuration pair
 * before saving the master row, reading the last inserted id and saving one axle row per box.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin;

public class AddAxel : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Label lblCargo;

    protected global::System.Web.UI.WebControls.DropDownList ddlCargo;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCargo;

    protected global::System.Web.UI.WebControls.TextBox txtAC;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAC;

    protected global::System.Web.UI.WebControls.TextBox txtNA;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNA;

    protected global::System.Web.UI.WebControls.RegularExpressionValidator revNA;

    protected global::System.Web.UI.WebControls.PlaceHolder phAxel;

    protected global::System.Web.UI.WebControls.TextBox txtGVM;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvGVM;

    protected global::System.Web.UI.WebControls.RegularExpressionValidator revGVM;

    protected global::System.Web.UI.WebControls.Button btnSubmit;

    protected global::System.Web.UI.WebControls.Button btnCancel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect with only a URL ends the request, so a visitor with no AID session
        // value never reaches the code below.
        if ((Session["AID"] == null))
        {
            Response.Redirect("~/Default.aspx");
        }

        // The generated boxes must exist before postback events run, because btnSubmit_Click,
        // dynamicWeight and t2_TextChanged look them up by ID. ASP.NET loads their posted text
        // once they are added during Load. An empty txtAC builds nothing.
        if ((this.txtAC.Text.Length > 0))
        {
            this.dynamicTextboxes();
        }

        // The cargo list is filled only on the first request. On postbacks it returns from view
        // state with the user's selection, which a refill would reset.
        if ((Page.IsPostBack == false))
        {
            this.dynamicVehicles();
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // IsValid also covers the validators generated per axle, because Page_Load rebuilt them
        // before this handler ran.
        if (this.Page.IsValid)
        {
            try
            {
                BusinessLayer.BusinessEntities.Admin.AxelDetails axel = new BusinessLayer.BusinessEntities.Admin.AxelDetails();
                // A true result is treated as a duplicate of this cargo type and configuration
                // text, so only the plain alert is shown and nothing is saved.
                if ((axel.ValidateAxelMaster(int.Parse(this.ddlCargo.SelectedValue), this.txtAC.Text.Trim()) == true))
                {
                    this.Alert1(this.Page, "Axle Configuration already exists, please add new one");
                }
                else
                {
                    axel.Configuration_Type = int.Parse(this.ddlCargo.SelectedValue);
                    axel.Axel_Configuration = this.txtAC.Text.Trim();
                    // No_Axels comes from txtNA, which dynamicTextboxes overwrote with the part
                    // count, so it matches the number of generated boxes.
                    axel.No_Axels = int.Parse(this.txtNA.Text.Trim());
                    axel.Total_GVM = int.Parse(this.txtGVM.Text.Trim());
                    axel.AddAxelMaster(axel);
                    // The id read here is stored as Gvm_Cal_Sno on every axle row, tying those
                    // rows to the master row just added.
                    long lastid = axel.GetLastInsertedId();
                    int count = int.Parse(this.txtNA.Text.Trim());
                    // Box IDs are 1-based, so i runs from 1 through count; with count 3 it reads
                    // txtAN1 to txtAN3 and txtAW1 to txtAW3. The same axel object is reused, so
                    // each AddAxel call sees the master fields set above plus this axle's values.
                    for (int i = 1; (i < (count + 1)); i++)
                    {
                        axel.Gvm_Cal_Sno = lastid;
                        // The number box is disabled, so its text is the configuration part that
                        // dynamicTextboxes wrote during this request's Load, not typed input.
                        axel.Axel_No = int.Parse(((TextBox)(phAxel.FindControl(("txtAN" + i)))).Text);
                        axel.Axel_Allowed_Weight = int.Parse(((TextBox)(phAxel.FindControl(("txtAW" + i)))).Text);
                        axel.AddAxel(axel);
                    }

                    // Alert shows the message and then sends the browser on to Axels.aspx.
                    this.Alert(this.Page, "Successfully added");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a parse error or a box that cannot be found, is written
                // as plain text into the response. Rows saved before the exception are not undone
                // here.
                Response.Write(ex.Message);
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
    /// Splits the configuration on '-', '+' and '.'. For example, "2-3+2" gives ["2","3","2"], so
    /// txtNA becomes 3 and three axle blocks are built, with number boxes holding 2, 3 and 2. Empty
    /// parts still count: "2--3" gives three parts with a blank middle box, which then fails its
    /// required validator. Each call appends rows to phAxel, and Page_Load calls it once per
    /// request.
    /// </summary>
    public void dynamicTextboxes()
    {
        string[] splitTypes = this.txtAC.Text.Replace('-', '.').Replace('+', '.').Split('.');
        this.txtNA.Text = Convert.ToString(splitTypes.Length);
        int count = int.Parse(this.txtNA.Text.Trim());
        // Each axle gets four rows: the number row, a 10-pixel spacer, the weight row and another
        // spacer. Every row has cells at 10, 30, 50 and 10 percent width.
        for (int i = 1; (i < (count + 1)); i++)
        {
            TableRow row0 = new TableRow();
            TableRow row1 = new TableRow();
            TableRow row2 = new TableRow();
            TableRow row3 = new TableRow();
            TextBox t0 = new TextBox();
            TextBox t2 = new TextBox();
            var rfvt0 = new RequiredFieldValidator();
            var rfvt2 = new RequiredFieldValidator();
            TableCell cell11 = new TableCell();
            TableCell cell12 = new TableCell();
            TableCell cell13 = new TableCell();
            TableCell cell14 = new TableCell();
            TableCell cell21 = new TableCell();
            TableCell cell22 = new TableCell();
            TableCell cell23 = new TableCell();
            TableCell cell24 = new TableCell();
            TableCell cell31 = new TableCell();
            TableCell cell32 = new TableCell();
            TableCell cell33 = new TableCell();
            TableCell cell34 = new TableCell();
            TableCell cell41 = new TableCell();
            TableCell cell42 = new TableCell();
            TableCell cell43 = new TableCell();
            TableCell cell44 = new TableCell();
            cell11.Width = Unit.Percentage(10);
            cell12.Width = Unit.Percentage(30);
            cell12.Text = (("Axle Number " 
                        + (i + " <span class=red>*</span>")));
            cell13.Width = Unit.Percentage(50);
            cell13.Controls.Add(t0);
            // These IDs are the lookup keys used by btnSubmit_Click, dynamicWeight and the fill
            // loop below. They come out the same on every request, so posted values map back to
            // the rebuilt boxes.
            t0.ID = ("txtAN" + i);
            t0.Enabled = false;
            cell14.Width = Unit.Percentage(10);
            row0.Controls.Add(cell11);
            row0.Controls.Add(cell12);
            row0.Controls.Add(cell13);
            row0.Controls.Add(cell14);
            cell21.Width = Unit.Percentage(10);
            cell21.Height = Unit.Pixel(10);
            cell22.Width = Unit.Percentage(30);
            cell23.Width = Unit.Percentage(50);
            cell24.Width = Unit.Percentage(10);
            row1.Controls.Add(cell21);
            row1.Controls.Add(cell22);
            row1.Controls.Add(cell23);
            row1.Controls.Add(cell24);
            cell31.Width = Unit.Percentage(10);
            cell32.Width = Unit.Percentage(30);
            cell32.Text = ("Allowed Weight " 
                        + (i + " <span class=red>*</span>"));
            cell33.Width = Unit.Percentage(50);
            cell33.Controls.Add(t2);
            t2.ID = ("txtAW" + i);
            // Typing a weight posts back at once. The handler is attached again on each rebuild
            // because this method reruns in every Page_Load that has configuration text.
            t2.AutoPostBack = true;
            t2.TextChanged += new System.EventHandler(this.t2_TextChanged);
            cell34.Width = Unit.Percentage(10);
            row2.Controls.Add(cell31);
            row2.Controls.Add(cell32);
            row2.Controls.Add(cell33);
            row2.Controls.Add(cell34);
            cell41.Width = Unit.Percentage(10);
            cell41.Height = Unit.Pixel(10);
            cell42.Width = Unit.Percentage(30);
            cell43.Width = Unit.Percentage(50);
            cell44.Width = Unit.Percentage(10);
            row3.Controls.Add(cell41);
            row3.Controls.Add(cell42);
            row3.Controls.Add(cell43);
            row3.Controls.Add(cell44);
            rfvt0.ErrorMessage = "Please enter Axle number";
            rfvt0.ControlToValidate = t0.ID;
            rfvt0.ID = ("rfvAN" + i);
            rfvt0.Display = ValidatorDisplay.Dynamic;
            var rege0 = new RegularExpressionValidator();
            // The axle number must be 1 to 3 digits; the weight pattern below allows 1 to 12
            // digits.
            rege0.ValidationExpression = "^[0-9]{1,3}$";
            rege0.ErrorMessage = "Please enter valid number";
            rege0.ControlToValidate = t0.ID;
            rege0.ID = ("revAN" + i);
            rege0.Display = ValidatorDisplay.Dynamic;
            cell13.Controls.Add(rfvt0);
            cell13.Controls.Add(rege0);
            rfvt2.ErrorMessage = "Please enter Allowed Weight";
            rfvt2.ControlToValidate = t2.ID;
            rfvt2.ID = ("rfvAW" + i);
            rfvt2.Display = ValidatorDisplay.Dynamic;
            var rege2 = new RegularExpressionValidator();
            rege2.ValidationExpression = "^[0-9]{1,12}$";
            rege2.ErrorMessage = "Please valid number";
            rege2.ControlToValidate = t2.ID;
            rege2.ID = ("revANN" + i);
            rege2.Display = ValidatorDisplay.Dynamic;
            cell13.Controls.Add(rfvt0);
            cell33.Controls.Add(rfvt2);
            cell33.Controls.Add(rege2);
            this.phAxel.Controls.Add(row0);
            this.phAxel.Controls.Add(row1);
            this.phAxel.Controls.Add(row2);
            this.phAxel.Controls.Add(row3);
        }

        // Fills each number box with its configuration part. numb1 shifts the 0-based array index
        // to the 1-based box ID, so splitTypes[0] goes to txtAN1.
        int numb1 = 0;
        for (int i = 0; (i < splitTypes.Length); i++)
        {
            numb1 = (i + 1);
            ((TextBox)(phAxel.FindControl(("txtAN" + numb1)))).Text = splitTypes[i].ToString();
        }
    }

    /// <summary>
    /// Rebuilds the cargo type list: a prompt item with an empty value, then one item per vehicle
    /// valued by Vehicle_SNO, which btnSubmit_Click parses as the configuration type. A null list
    /// leaves only the prompt.
    /// </summary>
    public void dynamicVehicles()
    {
        this.ddlCargo.Items.Clear();
        this.ddlCargo.Items.Add(new ListItem("Select Configuration Type", ""));
        BusinessLayer.BusinessEntities.Admin.P_Vehicle vehicle = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
        List<BusinessLayer.BusinessEntities.Admin.P_Vehicle> Vehicles = vehicle.GetVehicles();
        if ((Vehicles != null))
        {
            foreach (BusinessLayer.BusinessEntities.Admin.P_Vehicle veh in Vehicles)
            {
                this.ddlCargo.Items.Add(new ListItem(veh.Vehicle_Name, Convert.ToString(veh.Vehicle_SNO)));
            }
        }
    }

    /// <summary>
    /// Sets GVM to the sum of the filled weights; blank boxes count as 0. For example, 6000 + 8000
    /// + 8000 gives 22000. Non-digit text counts as 0.
    /// </summary>
    public void dynamicWeight()
    {
        // txtNA holds the count that dynamicTextboxes wrote on this request, so it matches the
        // number of weight boxes.
        int count = int.Parse(this.txtNA.Text);
        int g = 0;
        for (int i = 1; (i < (count + 1)); i++)
        {
            int weight;
            if (int.TryParse(((TextBox)(phAxel.FindControl(("txtAW" + i)))).Text, out weight))
            {
                g = (g + weight);
            }
        }

        this.txtGVM.Text = Convert.ToString(g);
    }

    /// <summary>
    /// Runs after Page_Load has rebuilt the boxes, so dynamicWeight sees every posted weight, not
    /// just the one that changed.
    /// </summary>
    protected void t2_TextChanged(object sender, EventArgs e)
    {
        this.dynamicWeight();
    }

    /// <summary>
    /// Shows the message and then moves the browser to Axels.aspx. The message is placed inside a
    /// single-quoted script string.
    /// </summary>
    public void Alert(System.Web.UI.Page page, string message)
    {
        string script = (("alert(\'" + message) 
                    + "\');window.location=\'Axels.aspx\';");
        // Both alerts share the key "RALRERIA", so only the first in a request runs. The success alert
        // leaves the page for Axels.aspx.
        ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
    }

    /// <summary>
    /// Shows the message and leaves the user on this page with the form as it was.
    /// </summary>
    public void Alert1(System.Web.UI.Page page, string message)
    {
        string script = (("alert(\'" + message) 
                    + "\');");
        ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
    }

    protected void txtNA_TextChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Gives typed access to the master page. The cast throws InvalidCastException if the page uses
    /// a different master.
    /// </summary>
    public Default1_admin Master
    {
        get
        {
            return ((Default1_admin)(base.Master));
        }
    }
}
