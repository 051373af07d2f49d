/*
 * Shows one permit application, read-only, to the transporter who owns it, and lets them download
 * its attached documents or ask to modify an issued permit. Page_Load checks the session and
 * ownership, then rebuilds the label rows that ERegistration, dynamicTextboxes and
 * dynamicRegistration add at run time. On the first request it fills those labels and the static
 * fields from the application record. It also shows or hides requirement rows according to the
 * cargo-width category and computes the fee total. The link handlers stream stored files, and
 * lnkModify_Click writes status changes across several business entities before returning to the
 * dashboard.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class ViewApplication_old : System.Web.UI.Page
    {
        /// <summary>
        /// Typed access to the master page, so the page can set the user label that the master page
        /// exposes.
        /// </summary>
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }

        /// <summary>
        /// Application number decoded from the query string on every request; it stays 0 when the
        /// pID parameter is absent. The grid paging handler and lnkModify_Click rely on Page_Load
        /// having set it first.
        /// </summary>
        public long pID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing Contact session value sends the user to the start page;
            // Response.Redirect(string) ends the response, so nothing below runs for them.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");

            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // The pID query value is decoded by Utility.DecodeFrom64 and then converted to an
                // integer, so a non-numeric decoded value throws here.
                pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
            }

            // Ownership check: an application that exists but belongs to a transporter other than
            // the session's TID redirects to the dashboard. A missing application does not
            // redirect, and the page goes on with empty data.
            NewPermit owner = new NewPermit().GePDetails(pID);
            if (owner != null && owner.Transporter_ID != int.Parse(Session["TID"].ToString()))
            {
                Response.Redirect("Dashboard.aspx");
            }

            //Registration
            Registration reg = new Registration();
            // Session["TID"] must hold an integer string; it is used here and again in the
            // ownership check above.
            reg.Transporter_ID = int.Parse(Session["TID"].ToString());
            reg.UpdateTime(reg);
            //ends

            //Postback Control

            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            // These links download files by writing directly to the Response. Registering them as
            // full postback controls means a click inside an UpdatePanel does a normal postback,
            // and the file stream can reach the browser.
            scriptManager.RegisterPostBackControl(lnkTan);
            scriptManager.RegisterPostBackControl(lnkPolice);
            scriptManager.RegisterPostBackControl(lnkRoute);
            scriptManager.RegisterPostBackControl(lnkTanesco);
            scriptManager.RegisterPostBackControl(lnkAdvg);
            scriptManager.RegisterPostBackControl(lnkImages);


            //ends

            if (Page.IsPostBack && lblWidth.Text.Length > 0)
            {
                // Controls added at run time are not kept between requests, so the escort rows are
                // rebuilt on each postback. lblWidth keeps its text in view state from the first
                // load, and a non-empty width means the rows existed before.
                ERegistration();
            }

            // Rebuilds the axle-weight labels and the registration rows on postback, under the
            // same rule as the escort rows above. A non-empty axle configuration means the first
            // load built them.
            if (Page.IsPostBack && lblAC.Text.Length>0)
            {
                dynamicTextboxes();
                dynamicRegistration();
            }


            if (!IsPostBack)
            {
                // Everything in this block runs only on the first request; values written to
                // labels survive postbacks through view state.
                Master.lbl_User = Session["Contact"].ToString();

                //finance
                NewPermit finance = new NewPermit();
                AddComments ac = new AddComments();

                WeightTicketAxel wta = new WeightTicketAxel();
                NewPermit np = new NewPermit();
                WeightTicketGVM wtg = new WeightTicketGVM();
                VehicleRegistration vehReg = new VehicleRegistration();
                P_Vehicle name = new P_Vehicle();
                Vehicle escort = new Vehicle();

                EVRegistration ev = new EVRegistration();

                // Lists only the comments that match "Applicant" / "Return to Applicant".
                // gvComments_PageIndexChanging repeats the same query when paging.
                gvComments.DataSource = ac.AppComments(pID, "Applicant", "Return to Applicant");
                gvComments.DataBind();


                NewPermit details = finance.GePDetails(pID);
                if (details != null)
                {
                    List<EVRegistration> evList = ev.GetEReg(details.Permit_Application_No);

                    List<WeightTicketAxel> ax = wta.CheckPDetails(details.Permit_Application_No);

                    // Breadcrumb link back to this page, with pID re-encoded through
                    // Utility.GetEncryptedData instead of passed raw.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewApplication.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";

                    //Cargo type
                    lblCtype.Text = details.Cargo_Type;
                    // Cargo_Type holds a numeric vehicle id. It is parsed back from lblCtype,
                    // which the dynamic builders and the vehicle registration lookup also read.
                    P_Vehicle p_v = name.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = p_v.Vehicle_Name;


                    lblCName.Text = details.Truck_Type;
                    lblAppNo.Text = details.Permit_Application_No;
                    lblCDetails.Text = details.Cargo_Details;
                    lblAC.Text = details.Axel_Configuration;
                    lblWT.Text = string.Format("{0:n0}", details.Total_Weight);


                    // An unset date (DateTime.MinValue) prints as 1/1/0001 in a month/day/year
                    // culture; that case is shown as an empty date.
                    if (details.Application_Date.ToShortDateString() == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = details.Application_Date.ToShortDateString();
                    }

                    lblFrom.Text = details.Route_From;
                    lblTo.Text = details.Route_To;
                    lblVia.Text = details.Route_Via;

                    lblLength.Text = Convert.ToString(details.Total_Length);
                    lblHeight.Text = Convert.ToString(details.Total_Height);
                    // Width and height are stored as label text and parsed back later, both here
                    // and by the rebuild methods on postback. The text must stay parseable in the
                    // current culture.
                    lblWidth.Text = Convert.ToString(details.Total_Width);

                    // The link texts are the stored file names; the download handlers later join
                    // them to their upload folders.
                    lnkImages.Text = details.Cargo_Drawings;
                    lnkTan.Text = details.Weight_Ticket;
                    lnkPolice.Text = details.Letter_Trafic_Police;
                    lblNOP.Text = details.No_Polices.ToString();
                    lblNOV.Text = details.No_Vehicles.ToString();
                    lnkTanesco.Text = details.Tanesco_Required;
                    lnkRoute.Text = details.Survey_Route_Report;
                    lnkAdvg.Text = details.Advertisement;

                    // The escort rows must exist before the loop below fills them, because
                    // FindControl only finds controls already added to the page.
                    ERegistration();

                    //E-Registration
                    int ei = 1;
                    if (evList != null)
                    {
                        // Each stored escort record fills the next numbered pair of labels
                        // (ddlEType1/txtEVR1, then 2, and so on). Records whose vehicle is not
                        // found are skipped without using up a number. The category's escort count
                        // must cover the number of records, or FindControl returns null.
                        foreach (EVRegistration evr in evList)
                        {
                            Vehicle v = escort.EditVehicle(evr.Vehicle_SNO);
                            if (v != null)
                            {
                                ((Label)phEscort.FindControl("ddlEType" + ei)).Text = Convert.ToString(v.Vehicle_Name);
                                ((Label)phAxel.FindControl("txtEVR" + ei)).Text = evr.Registration_No;
                                ei++;
                            }
                        }
                    }

                    //ends


                    decimal dw = decimal.Parse(lblWidth.Text);
                    float f = float.Parse(lblHeight.Text);
                    if (lblAC.Text.Length > 0)
                    {
                        // Builds the axle-weight and registration labels before the loops below
                        // write into them.
                        dynamicTextboxes();
                        dynamicRegistration();
                    }


                    int i = 0;
                    if (ax != null)
                    {
                        // Axle weights fill lblWeight0, lblWeight1 and so on; this numbering
                        // starts at 0, while the other label sets start at 1. For example, 12000
                        // kg becomes "12,000&nbsp;Kg" in an en-US culture.
                        foreach (WeightTicketAxel wt in ax)
                        {
                            string weight = string.Format("{0:n0}", wt.Axel_Actual_Weight);
                            ((Label)phPermit.FindControl("lblWeight" + i)).Text = weight + "&nbsp;Kg";
                            i++;
                        }
                    }

                    // Registrations fill lblVR1 upward, matching the rows dynamicRegistration
                    // created for this cargo type.
                    List<VehicleRegistration> vehList = vehReg.GetVehicleReg(int.Parse(lblCtype.Text),details.Permit_Application_No);
                    int j = 1;
                    if (vehList != null)
                    {
                        foreach (VehicleRegistration veh in vehList)
                        {
                            ((Label)phAxel.FindControl("lblVR" + j)).Text = veh.Registration_No;
                            j++;
                        }
                    }

                    //Surcharge
                    CategoryDetails cat = new CategoryDetails();

                    Tanesco_Height height = new Tanesco_Height();
                    // The cargo width selects the requirement category; that category decides
                    // which document rows and the escort section are shown.
                    CategoryDetails category = cat.CheckCategoryDetails(dw);

                    float cheight = 0;
                    Tanesco_Height ch = height.GetVHeight();
                    if (ch != null)
                    {
                        // Height limit used for the height-dependent document row. Without a
                        // stored limit it stays 0, so any positive cargo height shows that row.
                        cheight = (float)ch.Height;
                    }
                    

                    // If no category matches the width, none of these rows change and they keep
                    // their markup defaults.
                    if (category != null)
                    {
                        // The flags are compared with the exact lowercase string "yes"; any other
                        // value, including "Yes", hides the rows.
                        if (category.Weight_Ticket == "yes")
                        {
                            trWeight.Visible = true;
                            trgWeight.Visible = true;
                        }
                        else
                        {
                            trWeight.Visible = false;
                            trgWeight.Visible = false;
                        }

                        if (category.Letter_Trafic_Police == "yes")
                        {
                            trPolice.Visible = true;
                            trgPolice.Visible = true;
                            trnop.Visible = true;
                            trgnop.Visible = true;
                            trnov.Visible = true;
                            trgnov.Visible = true;
                        }
                        else
                        {
                            trPolice.Visible = false;
                            trgPolice.Visible = false;
                            trnop.Visible = false;
                            trgnop.Visible = false;
                            trnov.Visible = false;
                            trgnov.Visible = false;
                        }

                        // Example: a cargo height of 5.2 against a stored limit of 4.5 shows the
                        // pair of rows; a height of 4.5 or less hides them.
                        if (f > cheight)
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }

                        if (category.Survey_Route_Report == "yes")
                        {
                            trRoute.Visible = true;
                            trgRoute.Visible = true;
                        }
                        else
                        {
                            trRoute.Visible = false;
                            trgRoute.Visible = false;
                        }

                        if (category.Advertisement == "yes")
                        {
                            trAdvg.Visible = true;
                            trgAdvg.Visible = true;
                        }
                        else
                        {
                            trAdvg.Visible = false;
                            trgAdvg.Visible = false;
                        }

                        // The escort placeholder is shown only when the category requires at least
                        // one escort vehicle. This matches the count ERegistration used when
                        // building the rows.
                        if (category.No_Of_Escor_Veh > 0)
                        {
                            phEscort.Visible = true;
                        }
                        else
                        {
                            phEscort.Visible = false;
                        }
                    }

                    //Axel details

                    NewPermit np1 = np.GetAppNo((int)pID);
                    string acn = np1.Permit_Application_No;

                    gvSurcharge.DataSource = wta.GetAxels(acn);
                    gvSurcharge.DataBind();

                    gvGVM.DataSource = wtg.GetGVM(acn);
                    gvGVM.DataBind();

                    WeightTicketGVM Wg = wtg.GetWeightNo(acn);
                    if (Wg != null)
                    {
                        // The weight ticket serial links this application to its total axle/GVM
                        // surcharge.
                        long Wid = Wg.Weight_Ticket_SNo;

                        WeightTicketGVM pf = wtg.GetPFee();
                        int fee = pf.Permit_Fee;

                        WeightTicketAxel Wa = wta.GetTotalSurcharge(Wid);
                        decimal surcharge = Wa.Axel_GVM_Surcharge;


                        // Total fee = permit fee + surcharge. For example, a fee of 1000 and a
                        // surcharge of 2500 give 3500, shown as "3,500 USD" in an en-US culture.
                        // The other two labels show the parts without the currency.
                        decimal TF = fee + surcharge;

                        lblPFee.Text = string.Format("{0:n0}", fee);
                        lblSF.Text = string.Format("{0:n0}", surcharge);
                        lblTF.Text = string.Format("{0:n0}", TF) + " USD";
                    }
                }
            }
        }

        /// <summary>
        /// Row formatter for gvSurcharge, judging by its name. Columns 1–5 of each data row must
        /// contain plain integer text. Each value is reformatted with group separators, so "12000"
        /// becomes "12,000". Column 0 is left as is, and header and footer rows are skipped.
        /// </summary>
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cell = e.Row.Cells[1];
                TableCell cell1 = e.Row.Cells[2];
                TableCell cell2 = e.Row.Cells[3];
                TableCell cell3 = e.Row.Cells[4];
                TableCell cell4 = e.Row.Cells[5];

                int l = int.Parse(cell.Text);
                int l1 = int.Parse(cell1.Text);
                int l2 = int.Parse(cell2.Text);
                int l3 = int.Parse(cell3.Text);
                int l4 = int.Parse(cell4.Text);

                cell.Text = string.Format("{0:n0}", l);
                cell1.Text = string.Format("{0:n0}", l1);
                cell2.Text = string.Format("{0:n0}", l2);
                cell3.Text = string.Format("{0:n0}", l3);
                cell4.Text = string.Format("{0:n0}", l4);

            }
        }

        /// <summary>
        /// Same formatting rule as schRowDataBound, applied to the GVM grid rows; columns 1–5 must
        /// hold integers.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell cell = e.Row.Cells[1];
                TableCell cell1 = e.Row.Cells[2];
                TableCell cell2 = e.Row.Cells[3];
                TableCell cell3 = e.Row.Cells[4];
                TableCell cell4 = e.Row.Cells[5];

                int l = int.Parse(cell.Text);
                int l1 = int.Parse(cell1.Text);
                int l2 = int.Parse(cell2.Text);
                int l3 = int.Parse(cell3.Text);
                int l4 = int.Parse(cell4.Text);

                cell.Text = string.Format("{0:n0}", l);
                cell1.Text = string.Format("{0:n0}", l1);
                cell2.Text = string.Format("{0:n0}", l2);
                cell3.Text = string.Format("{0:n0}", l3);
                cell4.Text = string.Format("{0:n0}", l4);

            }
        }


        /// <summary>
        /// Paging rebinds the grid with the same filtered query, because the data source is not
        /// kept between requests. pID comes from Page_Load, which runs before this handler.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments cm = new AddComments();
            gvComments.DataSource = cm.AppComments(pID, "Applicant", "Return to Applicant");
            gvComments.DataBind();
        }


        /// <summary>
        /// Adds one 60-pixel weight label per axle, separated by non-breaking spaces. The axle
        /// count is looked up from the cargo type and the trimmed axle configuration. With no
        /// match, nothing is added. Example: 3 axles create lblWeight0, lblWeight1 and lblWeight2.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails ax = new AxelDetails();
            long Ca = 0;
            long Ctype = int.Parse(lblCtype.Text);
            AxelDetails ax1 = ax.AxelCount(Ctype, this.lblAC.Text.Trim());

            if (ax1 != null)
            {
                Ca = ax1.No_Axels;

                // IDs start at 0 here; Page_Load fills them in the same order as the axle weight
                // records.
                for (int i = 0; i < Ca; i++)
                {
                    Label lblWeight = new Label();
                    lblWeight.Width = System.Web.UI.WebControls.Unit.Pixel(60);
                    lblWeight.ID = "lblWeight" + i;
                    phPermit.Controls.Add(lblWeight);
                    phPermit.Controls.Add(new System.Web.UI.LiteralControl("&nbsp;&nbsp;"));
                }
            }


        }

        /// <summary>
        /// Adds one labelled registration row per registration the cargo type needs, each followed
        /// by a 10-pixel spacer row, into phAxel. The rows are numbered from 1, so a count of 2
        /// creates lblVR1 and lblVR2.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle vec = new P_Vehicle();
            long i;
            P_Vehicle v = vec.RegCount(int.Parse(this.lblCtype.Text));

            if (v != null)
            {
                int Count = v.NO_Registrations;
                for (i = 1; i < Count + 1; i++)
                {
                    TableRow tr2 = new TableRow();
                    TableRow tr3 = new TableRow();
                    TableRow tr = new TableRow();
                    TableRow tr6 = new TableRow();

                    Label lblNumber = new Label();

                    TableCell td1 = new TableCell();
                    TableCell td2 = new TableCell();
                    TableCell td3 = new TableCell();
                    TableCell td4 = new TableCell();


                    TableCell td7 = new TableCell();
                    TableCell td8 = new TableCell();
                    TableCell td9 = new TableCell();
                    TableCell td10 = new TableCell();


                    td1.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                    td2.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                    td2.Text = "Vehicle Registration Number " + i;
                    td3.Width = System.Web.UI.WebControls.Unit.Percentage(50);

                    td3.Controls.Add(lblNumber);
                    // The ID is what Page_Load's FindControl("lblVR" + j) looks up, so the prefix
                    // and the 1-based numbering must match there.
                    lblNumber.ID = "lblVR" + i;


                    td4.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                    tr2.Controls.Add(td1);
                    tr2.Controls.Add(td2);
                    tr2.Controls.Add(td3);
                    tr2.Controls.Add(td4);


                    td7.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                    // The second row in each pair is only a spacer: empty cells with the same
                    // column widths and a fixed 10-pixel height.
                    td7.Height = System.Web.UI.WebControls.Unit.Pixel(10);
                    td8.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                    td9.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                    td10.Width = System.Web.UI.WebControls.Unit.Percentage(10);


                    tr3.Controls.Add(td7);
                    tr3.Controls.Add(td8);
                    tr3.Controls.Add(td9);
                    tr3.Controls.Add(td10);

                    phAxel.Controls.Add(tr2);
                    phAxel.Controls.Add(tr3);
                }
            }
        }

        /// <summary>
        /// Fills drop-down lists named ddlEType1..N, with N the escort count for the cargo-width
        /// category. Each list gets a placeholder item with an empty value, then every vehicle,
        /// with the vehicle name as text and its SNO as value.
        /// </summary>
        public void dynamicVehicles()
        {
            decimal dw = decimal.Parse(lblWidth.Text);

            CategoryDetails cat = new CategoryDetails();
            CategoryDetails cat5 = cat.CheckCategoryDetails(dw);
            int Ev = 0;

            if (cat5 != null)
            {
                Ev = (int)cat5.No_Of_Escor_Veh;

                if (Ev > 0)
                {

                    for (int i = 1; i < Ev + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem("Select Escort Type", ""));

                        Vehicle e = new Vehicle();
                        List<Vehicle> evList = e.GetVehicles();
                        if (evList != null)
                        {
                            foreach (Vehicle ev in evList)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem(ev.Vehicle_Name, Convert.ToString(ev.SNO)));
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Builds the escort section for the cargo-width category. For each required escort i
        /// (1-based), it adds a type row holding label ddlEType{i}, a spacer row, a registration
        /// row holding label txtEVR{i}, and another spacer. Example: two escorts add eight rows to
        /// phEscort. Nothing is added when the category is missing or needs no escorts.
        /// </summary>
        public void ERegistration()
        {
            decimal dw = decimal.Parse(lblWidth.Text);

            CategoryDetails cat = new CategoryDetails();
            CategoryDetails cat5 = cat.CheckCategoryDetails(dw);
            int Ev = 0;

            if (cat5 != null)
            {
                Ev = (int)cat5.No_Of_Escor_Veh;

                if (Ev > 0)
                {
                    long i;
                    for (i = 1; i < Ev + 1; i++)
                    {
                        TableRow tr2 = new TableRow();
                        TableRow tr3 = new TableRow();

                        Label lblEvehicle = new Label();

                        TableCell td1 = new TableCell();
                        TableCell td2 = new TableCell();
                        TableCell td3 = new TableCell();
                        TableCell td4 = new TableCell();


                        TableCell td7 = new TableCell();
                        TableCell td8 = new TableCell();
                        TableCell td9 = new TableCell();
                        TableCell td10 = new TableCell();


                        td1.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        td2.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        td2.Text = "Escort Vehicle Type " + i;
                        td3.Width = System.Web.UI.WebControls.Unit.Percentage(50);

                        td3.Controls.Add(lblEvehicle);
                        // These IDs must match the names Page_Load passes to FindControl when it
                        // fills the escort type and registration texts.
                        lblEvehicle.ID = "ddlEType" + i;

                        td4.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                        tr2.Controls.Add(td1);
                        tr2.Controls.Add(td2);
                        tr2.Controls.Add(td3);
                        tr2.Controls.Add(td4);

                        td7.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        td7.Height = System.Web.UI.WebControls.Unit.Pixel(10);
                        td8.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        td9.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                        td10.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                        tr3.Controls.Add(td7);
                        tr3.Controls.Add(td8);
                        tr3.Controls.Add(td9);
                        tr3.Controls.Add(td10);

                        TableRow tr4 = new TableRow();
                        TableRow tr5 = new TableRow();

                        Label lblVehicle = new Label();

                        TableCell tde1 = new TableCell();
                        TableCell tde2 = new TableCell();
                        TableCell tde3 = new TableCell();
                        TableCell tde4 = new TableCell();


                        TableCell tde7 = new TableCell();
                        TableCell tde8 = new TableCell();
                        TableCell tde9 = new TableCell();
                        TableCell tde10 = new TableCell();


                        tde1.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        tde2.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        tde2.Text = "Vehicle Registration Number " + i;
                        tde3.Width = System.Web.UI.WebControls.Unit.Percentage(50);

                        tde3.Controls.Add(lblVehicle);
                        lblVehicle.ID = "txtEVR" + i;


                        tde4.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                        tr4.Controls.Add(tde1);
                        tr4.Controls.Add(tde2);
                        tr4.Controls.Add(tde3);
                        tr4.Controls.Add(tde4);


                        tde7.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        tde7.Height = System.Web.UI.WebControls.Unit.Pixel(10);
                        tde8.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        tde9.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                        tde10.Width = System.Web.UI.WebControls.Unit.Percentage(10);


                        tr5.Controls.Add(tde7);
                        tr5.Controls.Add(tde8);
                        tr5.Controls.Add(tde9);
                        tr5.Controls.Add(tde10);

                        phEscort.Controls.Add(tr2);
                        phEscort.Controls.Add(tr3);

                        phEscort.Controls.Add(tr4);
                        phEscort.Controls.Add(tr5);

                    }

                }
            }
        }


        protected void lnkTan_Click(object sender, EventArgs e)
        {
            // Streams the stored file named by the link text from its upload folder as an
            // attachment. TransmitFile sends the file without loading it into memory, and
            // Response.End stops the rest of the page from rendering into the download.
            string strFileName = Server.MapPath("~/Uploads/Weight/").ToString();
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
            Response.TransmitFile(strFileName + lnkTan.Text);
            Response.End();
        }

        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            // Same download pattern as lnkTan_Click, using the police letter folder and file name.
            string strFileName = Server.MapPath("~/Uploads/Police/").ToString();
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
            Response.TransmitFile(strFileName + lnkPolice.Text);
            Response.End();
        }

        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            // Same download pattern, for the height-related document folder.
            string strFileName = Server.MapPath("~/Uploads/Tanesco/").ToString();
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
            Response.TransmitFile(strFileName + lnkTanesco.Text);
            Response.End();
        }

        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            // Same download pattern, for the route survey report folder.
            string strFileName = Server.MapPath("~/Uploads/Survey/").ToString();
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
            Response.TransmitFile(strFileName + lnkRoute.Text);
            Response.End();
        }

        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            // Same download pattern, for the advertisement document folder.
            string strFileName = Server.MapPath("~/Uploads/Advg/").ToString();
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
            Response.TransmitFile(strFileName + lnkAdvg.Text);
            Response.End();
        }

        protected void lnkImages_Click(object sender, EventArgs e)
        {
            string strFileName = Server.MapPath("~/Uploads/Drawings/").ToString();
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            // Unlike the other downloads, this header uses "inline", so a browser that can display
            // the drawing may show it instead of saving it.
            Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
            Response.TransmitFile(strFileName + lnkImages.Text);
            Response.End();
        }


        /// <summary>
        /// Records a request to modify an issued permit, in this order: application status, an
        /// applicant comment, a comment-return flag, then the permit's status set to "false". It
        /// ends on the dashboard. If the application is not found, nothing is written and the page
        /// stays.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments cs = new AddComments();
            NewPermit np = new NewPermit();
            ApplicationStatus astatus = new ApplicationStatus();
            BusinessLayer.BusinessEntities.Transporter.Permit mp = new BusinessLayer.BusinessEntities.Transporter.Permit();

            NewPermit details = np.GePDetails(pID);
            if (details != null)
            {
                // The status update is keyed by pID, while the comment below takes its application
                // number and transporter from the loaded record.
                np.Application_No = pID;
                np.Status = "Applicant want to Modify issued Permit";
                np.UpdateStatus(np);

                cs.Emp_Detail_ID = 0;
                cs.Application_No = details.Application_No;
                cs.Transporter_ID = details.Transporter_ID;
                cs.Comments = "Applicant want to Modify issued Permit";
                cs.FullName = Session["Contact"].ToString();
                cs.Designation = "Applicant";
                cs.Status = "Applicant want to Modify issued Permit";
                // Zero employee and status ids mark the comment as coming from the applicant and
                // not from staff.
                cs.Status_ID = 0;
                cs.Comments_Given = "Applicant";
                cs.Comments_From = "Applicant";
                cs.InsertComments(cs);

                astatus.Application_No = (int)pID;
                astatus.Status = "Applicant";
                astatus.Status_ID = 0;
                astatus.Comments_From = "Applicant";
                astatus.Comments_Return = "yes";
                astatus.UpdateComments(astatus);

                // The permit row is keyed by the application's permit number; that number comes
                // from a separate lookup by pID.
                BusinessLayer.BusinessEntities.Transporter.Permit app = mp.GetApplication((int)pID);
                string tpappno = app.Permit_Application_No;

                mp.Permit_Application_No = tpappno;
                mp.Status = "false";
                mp.UpdatePermitStatus(mp);


                Response.Redirect("Dashboard.aspx");
            }
        }

    }
}
