/*
 * Shows one permit application in read-only form to the transporter who owns it. Page_Load checks
 * the session and decodes the application id from the query string. It turns away users whose
 * transporter id does not match, and on first load fills labels, status-dependent navigation
 * links, grids and fee totals. Labels for axles, vehicle registrations and escorts are built at
 * run time, and the loops that fill them find them by ID, so the builders must run first. On
 * postbacks the axle and registration labels are rebuilt before events fire, the link buttons
 * stream uploaded files, and lnkModify_Click records a request to modify the permit.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessLogics.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessLogics.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessLogics.Employee;
using BusinessLayer.Common;

namespace PresentationLayer.Permit
{
    public partial class ViewPermit_old : System.Web.UI.Page
    {
        /// <summary>
        /// Application id decoded in Page_Load. A new page instance serves each request, so
        /// handlers see a value only when the query string carries pID on that request; otherwise
        /// it stays 0.
        /// </summary>
        public long pID;
        /// <summary>
        /// Runs on every request, postbacks included. The session and ownership checks and the
        /// UpdateTime call happen each time, while the data binding runs only on the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with a single argument ends the response, so nothing below runs
            // for a visitor without a Contact entry in session.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Lets long comment text without spaces wrap inside the grid instead of widening the
            // page.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
            // Without a pID value the field stays 0 and every lookup below is made with 0.
            if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
            {
                // The query value is decoded by Utility.DecodeFrom64 and must then be integer text
                // within int range; for example, a decoded "1234" gives pID 1234, and non-numeric
                // text makes Convert throw.
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                NewPermit own = new NewPermit().GePDetails(pID);
                // Both ids are compared as longs. When the application is not found the check is
                // skipped rather than redirecting.
                if (own != null && Convert.ToInt64(own.Transporter_ID) != Convert.ToInt64(Session["TID"]))
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }

            // Session["TID"] must hold integer text, since it is parsed here on every request
            // before UpdateTime is called with it.
            Registration r = new Registration();
            r.Transporter_ID = int.Parse(Session["TID"].ToString());
            r.UpdateTime(r);  

            // The page sits inside an UpdatePanel, and the download handlers write the file
            // straight into the response. Registering the link buttons as postback controls makes
            // them do full postbacks, which can carry such a response where a partial one cannot.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(this.lnkTan);
            scriptManager.RegisterPostBackControl(this.lnkPolice);
            scriptManager.RegisterPostBackControl(this.lnkRoute);
            scriptManager.RegisterPostBackControl(this.lnkTanesco);
            scriptManager.RegisterPostBackControl(this.lnkAdvg);
            scriptManager.RegisterPostBackControl(this.lnkImages);

            // Controls added in code are not recreated from view state, so the axle and
            // registration labels are rebuilt here on every postback. lblAC keeps the text set on
            // first load through view state, and that text decides whether they are rebuilt.
            if (this.Page.IsPostBack == true)
            {
                if (lblAC.Text.Length > 0)
                {
                    dynamicTextboxes();
                    dynamicRegistration();
                }
            }
            // All the data loading below happens once; afterwards labels and grids keep their
            // content through view state.
            if (!IsPostBack)
            {
                Master.lbl_User = Session["Contact"].ToString();

                // These business objects act as lookup services; each call below returns a new
                // entity or list.
                NewPermit np = new NewPermit();
                AddComments ac = new AddComments();
                WeightTicketAxel wt = new WeightTicketAxel();
                NewPermit ob = new NewPermit();
                WeightTicketGVM wc = new WeightTicketGVM();
                VehicleRegistration vr = new VehicleRegistration();
                P_Vehicle p_ve = new P_Vehicle();
                Vehicle ve = new Vehicle();
                EVRegistration er = new EVRegistration();

                // The same two filter strings are passed in gvComments_PageIndexChanging, so both
                // places must change together.
                gvComments.DataSource = ac.AppComments(pID, "Applicant", "Return to Applicant");
                gvComments.DataBind();
                // When the application is not found, the whole display block is skipped and labels
                // stay empty.
                NewPermit nb = np.GePDetails(pID);
                if (nb != null)
                {
                    List<EVRegistration> elst = er.GetEReg(nb.Permit_Application_No);
                    List<WeightTicketAxel> wl = wt.CheckPDetails(nb.Permit_Application_No);
                    // Each navigation link carries pID encoded with Utility.GetEncryptedData,
                    // which the target pages are expected to read.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblsches.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='Schedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Travel Schedules</a>";
                    // Which links appear depends on the status. "Approved for Payment" gives Pay
                    // Fee, Add Schedule and Invoice. "Fee Paid" gives Add Schedule, Receipt and
                    // Invoice. "Issued Permit" gives Download Permit, Receipt and Invoice, and any
                    // other status gives only Add Schedule.
                    if (nb.Status == "Approved for Payment")
                    {
                        lblfee.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PermitFee.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Pay Permit Fee</a>";
                    }
                    // The comparisons are exact and case-sensitive, so a status stored with
                    // different spelling or spacing falls into the else branch.
                    if (nb.Status == "Issued Permit")
                    {
                        lblper.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='GeneratePermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Permit</a>";
                    }
                    else
                    {
                        lblsch.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PermitSchedule.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Add Travel Schedule</a>";
                    }
                    if (nb.Status == "Fee Paid" || nb.Status == "Issued Permit")
                    {
                        lblrec.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='GenerateReceipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Receipt</a>";
                    }
                    if (nb.Status == "Approved for Payment" || nb.Status == "Fee Paid" || nb.Status == "Issued Permit")
                    {
                        lblinv.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='GenerateInvoice.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Download Invoice</a>";
                    }
                    // Cargo_Type is kept as integer text in lblCtype because GetVehicleName,
                    // dynamicTextboxes and dynamicRegistration all parse it again; non-numeric
                    // text makes int.Parse throw.
                    lblCtype.Text = nb.Cargo_Type;
                    P_Vehicle p = p_ve.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = p.Vehicle_Name;
                    lblCName.Text = nb.Truck_Type;
                    lblAppNo.Text = nb.Permit_Application_No;
                    lblCDetails.Text = nb.Cargo_Details;
                    lblAC.Text = nb.Axel_Configuration;
                    // Format n0 adds group separators and drops decimals; for example, 45000 shows
                    // as "45,000" in a culture that uses commas.
                    lblWT.Text = string.Format("{0:n0}", nb.Total_Weight);
                    // "1/1/0001" is the short date form of DateTime's default value in a
                    // month/day/year culture. The comparison depends on the current culture's
                    // short date pattern, and when it matches the date is shown blank.
                    string d = nb.Application_Date.ToShortDateString();
                    if (d == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = nb.Application_Date.ToShortDateString();
                    }
                    lblFrom.Text = nb.Route_From;
                    lblTo.Text = nb.Route_To;
                    lblVia.Text = nb.Route_Via;
                    lblLength.Text = Convert.ToString(nb.Total_Length);
                    lblHeight.Text = Convert.ToString(nb.Total_Height);
                    lblWidth.Text = Convert.ToString(nb.Total_Width);
                    lnkImages.Text = nb.Cargo_Drawings;
                    lnkTan.Text = nb.Weight_Ticket;
                    lnkPolice.Text = nb.Letter_Trafic_Police;
                    lblNOP.Text = nb.No_Polices.ToString();
                    lblNOV.Text = nb.No_Vehicles.ToString();
                    lnkTanesco.Text = nb.Tanesco_Required;
                    lnkRoute.Text = nb.Survey_Route_Report;
                    lnkAdvg.Text = nb.Advertisement;
                    // Width and height are parsed back from the label text just written. Width
                    // selects the category details, and height is compared with the stored height
                    // limit further down.
                    decimal width = decimal.Parse(lblWidth.Text);
                    float hgt = float.Parse(lblHeight.Text);
                    // The weight and registration loops below find their labels by ID, so these
                    // builders must run before those loops.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                    }

                    // i starts at 0 to match lblWeight0, lblWeight1 and so on from
                    // dynamicTextboxes. Each ticket row fills the next axle label, so the ticket
                    // count must not exceed the number of axle labels created.
                    int i = 0;
                    if (wl != null)
                    {
                        foreach (WeightTicketAxel w in wl)
                        {
                            // For example, an actual weight of 12000 gives the text
                            // "12,000&nbsp;Kg".
                            string wr = string.Format("{0:n0}", w.Axel_Actual_Weight);
                            ((Label)phPermit.FindControl("lblWeight" + i)).Text = wr + "&nbsp;Kg";
                            i++;
                        }
                    }
                    // count starts at 1 because dynamicRegistration numbers its labels lblVR1
                    // onward.
                    List<VehicleRegistration> vl = vr.GetVehicleReg(int.Parse(lblCtype.Text), nb.Permit_Application_No);
                    int count = 1;
                    if (vl != null)
                    {
                        foreach (VehicleRegistration v in vl)
                        {
                            ((Label)phAxel.FindControl("lblVR" + count)).Text = v.Registration_No;
                            count++;
                        }
                    }
                    // Builds the escort label rows that the loop below fills. z advances only when
                    // a vehicle is found, so missing vehicles leave no empty slot between filled
                    // ones.
                    ERegistration();
                    int z = 1;
                    if (elst != null)
                    {
                        foreach (EVRegistration ev in elst)
                        {
                            // Looks up the escort vehicle by its serial number to show its name
                            // rather than the number.
                            Vehicle vo = ve.EditVehicle(ev.Vehicle_SNO);
                            if (vo != null)
                            {
                                ((Label)phEscort.FindControl("ddlEType" + z)).Text = Convert.ToString(vo.Vehicle_Name);
                                ((Label)phAxel.FindControl("txtEVR" + z)).Text = ev.Registration_No;
                                z++;
                            }
                        }
                    }
                    // The category row is chosen by the application's width and decides which
                    // document rows are shown.
                    CategoryDetails cd = new CategoryDetails();
                    Tanesco_Height th = new Tanesco_Height();
                    CategoryDetails cdd = cd.CheckCategoryDetails(width);

                    // theight stays 0 when no height record exists, so any positive height then
                    // shows the Tanesco rows.
                    float theight = 0;

                    Tanesco_Height Tape = th.GetVHeight();
                    if (Tape != null)
                    {
                        theight = Tape.Height;
                    }

                    // When no category matches the width, every row below keeps its visibility
                    // from the markup.
                    if (cdd != null)
                    {
                        // Only the exact lowercase text "yes" turns a row on; any other value,
                        // including "Yes", hides it.
                        if (cdd.Weight_Ticket == "yes")
                        {
                            this.trWeight.Visible = true;
                            this.trgWeight.Visible = true;
                        }
                        else
                        {
                            this.trWeight.Visible = false;
                            this.trgWeight.Visible = false;
                        }
                        // The police letter setting also controls the rows for the number of
                        // police and the number of vehicles.
                        if (cdd.Letter_Trafic_Police == "yes")
                        {
                            this.trPolice.Visible = true;
                            this.trgPolice.Visible = true;
                            this.trnop.Visible = true;
                            this.trgnop.Visible = true;
                            this.trnov.Visible = true;
                            this.trgnov.Visible = true;
                        }
                        else
                        {
                            this.trPolice.Visible = false;
                            this.trgPolice.Visible = false;
                            this.trnop.Visible = false;
                            this.trgnop.Visible = false;
                            this.trnov.Visible = false;
                            this.trgnov.Visible = false;
                        }
                        // This height rule does not use the category, but it is evaluated only
                        // when a category was found.
                        if (hgt > theight)
                        {
                            this.trTanesco.Visible = true;
                            this.trgTanesco.Visible = true;
                        }
                        else
                        {
                            this.trTanesco.Visible = false;
                            this.trgTanesco.Visible = false;
                        }
                        if (cdd.Survey_Route_Report == "yes")
                        {
                            this.trRoute.Visible = true;
                            this.trgRoute.Visible = true;
                        }
                        else
                        {
                            this.trRoute.Visible = false;
                            this.trgRoute.Visible = false;
                        }
                        if (cdd.Advertisement == "yes")
                        {
                            this.trAdvg.Visible = true;
                            this.trgAdvg.Visible = true;
                        }
                        else
                        {
                            this.trAdvg.Visible = false;
                            this.trgAdvg.Visible = false;
                        }
                        // The escort block is shown whenever the category requires at least one
                        // escort vehicle.
                        if (cdd.No_Of_Escor_Veh > 0)
                        {
                            this.phEscort.Visible = true;
                        }
                        else
                        {
                            this.phEscort.Visible = false;
                        }

                    }

                    // Reads the application number again, by pID cast to int, to key both weight
                    // grids and the fee lookup.
                    NewPermit np1 = ob.GetAppNo((int)pID);
                    string pn = np1.Permit_Application_No;
                    this.gvSurcharge.DataSource = wt.GetAxels(pn);
                    this.gvSurcharge.DataBind();
                    this.gvGVM.DataSource = wc.GetGVM(pn);
                    this.gvGVM.DataBind();

                    // When no weight ticket exists, the three fee labels stay empty.
                    WeightTicketGVM ww = wc.GetWeightNo(pn);

                    if (ww != null)
                    {
                        #region ==== Calculate Surcharges ====

                        // The ticket serial number keys the total surcharge lookup.
                        long w_tic = Convert.ToInt64(ww.Weight_Ticket_SNo);

                        // GetPFee returns the permit fee as a long, independent of this
                        // application.
                        WeightTicketGVM g = wc.GetPFee();
                        long p_fee = g.Permit_Fee;
                        WeightTicketAxel wgt = wt.GetTotalSurcharge(w_tic);
                        decimal s_fee = wgt.Axel_GVM_Surcharge;
                        // The long fee is widened to decimal before adding. For example, 500 plus
                        // 120.4 gives 620.4, so lblSF shows "120" and lblTF shows "620 USD" after
                        // n0 formatting.
                        decimal t_fee = p_fee + s_fee;
                        lblPFee.Text = string.Format("{0:n0}", p_fee);
                        lblSF.Text = string.Format("{0:n0}", s_fee);
                        lblTF.Text = string.Format("{0:n0}", t_fee) + " USD";

                        #endregion ==== Calculate Surcharges ====
                    }
                }
            }

        }
        /// <summary>
        /// Typed access to the master page, used to set lbl_User on first load.
        /// </summary>
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }

        /// <summary>
        /// Reformats cells 1 to 5 of each data row with group separators, leaving cell 0 unchanged.
        /// Each of these cells must hold integer text, or int.Parse throws; for example, "12000"
        /// becomes "12,000".
        /// </summary>
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tnc = e.Row.Cells[1];
                TableCell tec = e.Row.Cells[2];
                TableCell tkc = e.Row.Cells[3];
                TableCell tkk = e.Row.Cells[4];
                TableCell tkp = e.Row.Cells[5];

                int s = int.Parse(tnc.Text);
                int s1 = int.Parse(tec.Text);
                int s2 = int.Parse(tkc.Text);
                int s3 = int.Parse(tkk.Text);
                int s4 = int.Parse(tkp.Text);

                tnc.Text = string.Format("{0:n0}", s);
                tec.Text = string.Format("{0:n0}", s1);
                tkc.Text = string.Format("{0:n0}", s2);
                tkk.Text = string.Format("{0:n0}", s3);
                tkp.Text = string.Format("{0:n0}", s4);
            }
        }

        /// <summary>
        /// Same reformatting as schRowDataBound, applied to cells 1 to 5 of each data row;
        /// non-integer text in any of them makes int.Parse throw.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell tnc = e.Row.Cells[1];
                TableCell tec = e.Row.Cells[2];
                TableCell tkc = e.Row.Cells[3];
                TableCell tkk = e.Row.Cells[4];
                TableCell tkp = e.Row.Cells[5];

                int s = int.Parse(tnc.Text);
                int s1 = int.Parse(tec.Text);
                int s2 = int.Parse(tkc.Text);
                int s3 = int.Parse(tkk.Text);
                int s4 = int.Parse(tkp.Text);

                tnc.Text = string.Format("{0:n0}", s);
                tec.Text = string.Format("{0:n0}", s1);
                tkc.Text = string.Format("{0:n0}", s2);
                tkk.Text = string.Format("{0:n0}", s3);
                tkp.Text = string.Format("{0:n0}", s4);
            }
        }

        /// <summary>
        /// The grid keeps no data source between requests, so paging sets the new index and binds
        /// again with the same filters as Page_Load, using pID decoded on this request.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments ac = new AddComments();
            gvComments.DataSource = ac.AppComments(pID, "Applicant", "Return to Applicant");
            gvComments.DataBind();

        }

        /// <summary>
        /// Asks AxelDetails for the axle count of this cargo type and axle configuration and adds
        /// one label per axle, with IDs lblWeight0 up to count minus 1. It runs on first load and
        /// on every postback, so the IDs must come out the same each time for view state to line
        /// up.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails ad = new AxelDetails();
            long axels;
            long ct = int.Parse(lblCtype.Text);
            // Nothing is added when no axle record matches, and the weight loop in Page_Load then
            // finds no labels.
            AxelDetails ob = ad.AxelCount(ct, lblAC.Text.Trim());
            if (ob != null)
            {
                axels = ob.No_Axels;
                for (int i = 0; i < axels; i++)
                {
                    Label tb = new Label();
                    tb.Width = System.Web.UI.WebControls.Unit.Pixel(60);
                    tb.ID = "lblWeight" + i;
                    phPermit.Controls.Add(tb);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                }
            }
        }

        /// <summary>
        /// Adds, for each registration the cargo type requires, a labelled row holding lblVR{i}
        /// followed by a spacer row. It is rebuilt on postbacks the same way as the axle labels.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle p = new P_Vehicle();
            P_Vehicle pb = p.RegCount(int.Parse(lblCtype.Text));
            if (pb != null)
            {
                int regs = pb.NO_Registrations;
                // The loop runs from 1 to regs inclusive; for example, regs 2 gives lblVR1 and
                // lblVR2.
                for (int i = 1; i < regs + 1; i++)
                {
                    // The four cells use widths of 10, 30, 50 and 10 percent to line up with the
                    // escort rows built by ERegistration.
                    TableRow row = new TableRow();
                    TableRow row1 = new TableRow();
                    TableRow row2 = new TableRow();
                    TableRow row3 = new TableRow();
                    Label lb = new Label();
                    TableCell cell1 = new TableCell();
                    TableCell cell2 = new TableCell();
                    TableCell cell3 = new TableCell();
                    TableCell cell4 = new TableCell();
                    TableCell cell5 = new TableCell();
                    TableCell cell6 = new TableCell();
                    TableCell cell7 = new TableCell();
                    TableCell cell8 = new TableCell();
                    cell1.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                    cell2.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                    cell2.Text = "Vehicle Registration Number " + i;
                    cell3.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                    cell3.Controls.Add(lb);
                    lb.ID = "lblVR" + i;
                    cell4.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                    row.Controls.Add(cell1);
                    row.Controls.Add(cell2);
                    row.Controls.Add(cell3);
                    row.Controls.Add(cell4);

                    cell5.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                    cell5.Height = System.Web.UI.WebControls.Unit.Pixel(10);
                    cell6.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                    cell7.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                    cell8.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                    row1.Controls.Add(cell5);
                    row1.Controls.Add(cell6);
                    row1.Controls.Add(cell7);
                    row1.Controls.Add(cell8);

                    // These rows sit directly in a PlaceHolder. PlaceHolder is not a naming
                    // container, so FindControl on phAxel, phEscort or phPermit searches the same
                    // container, and IDs must stay unique across all three.
                    phAxel.Controls.Add(row);
                    phAxel.Controls.Add(row1);
                }
            }
        }

        /// <summary>
        /// For each escort slot required by the width's category, this clears the control named
        /// ddlEType{i}, adds a blank-valued prompt item, then adds every vehicle with its SNO as
        /// the value. It expects a DropDownList with each of those IDs to exist.
        /// </summary>
        public void dynamicVehicles()
        {
            decimal W = decimal.Parse(lblWidth.Text);

            CategoryDetails cd = new CategoryDetails();
            CategoryDetails cdd = cd.CheckCategoryDetails(W);

            int vt = 0;
            if (cdd != null)
            {
                vt = (int)cdd.No_Of_Escor_Veh;
                if (vt > 0)
                {
                    for (int i = 1; i < vt + 1; i++)
                    {
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Clear();
                        ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem("Select Escort Type", ""));

                        Vehicle vh = new Vehicle();
                        // The vehicle list is fetched again for every slot, so every slot gets the
                        // same full list.
                        List<Vehicle> rl = vh.GetVehicles();
                        if (rl != null)
                        {
                            foreach (Vehicle r in rl)
                            {
                                ((DropDownList)phEscort.FindControl("ddlEType" + i)).Items.Add(new ListItem(r.Vehicle_Name, Convert.ToString(r.SNO)));
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Builds the escort section from the width's category: for each required escort it adds a
        /// type label (ddlEType{j}) and a registration label (txtEVR{j}), each followed by a spacer
        /// row. Page_Load fills these labels by ID, so it must call this first.
        /// </summary>
        public void ERegistration()
        {
            decimal w = decimal.Parse(lblWidth.Text);

            CategoryDetails cd = new CategoryDetails();
            CategoryDetails cdd = cd.CheckCategoryDetails(w);

            int vt = 0;
            if (cdd != null)
            {
                vt = (int)cdd.No_Of_Escor_Veh;
                if (vt > 0)
                {
                    // i stays fixed at the escort count while j runs from 1 to it; for example, 2
                    // escorts give ddlEType1, txtEVR1, ddlEType2 and txtEVR2.
                    for (int i = vt, j = 1; j < i + 1; j++)
                    {
                        TableRow r1 = new TableRow();
                        TableRow r2 = new TableRow();
                        TableRow r3 = new TableRow();
                        TableRow r4 = new TableRow();

                        Label l1 = new Label();
                        Label l2 = new Label();
                        TableCell ec1 = new TableCell();
                        TableCell ec2 = new TableCell();
                        TableCell ec3 = new TableCell();
                        TableCell ec4 = new TableCell();
                        TableCell ec5 = new TableCell();
                        TableCell ec6 = new TableCell();
                        TableCell ec7 = new TableCell();
                        TableCell ec8 = new TableCell();

                        TableCell ec9 = new TableCell();
                        TableCell ec10 = new TableCell();
                        TableCell ec11 = new TableCell();
                        TableCell ec12 = new TableCell();
                        TableCell ec13 = new TableCell();
                        TableCell ec14 = new TableCell();
                        TableCell ec15 = new TableCell();
                        TableCell ec16 = new TableCell();

                        ec1.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        ec2.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        ec2.Text = "Escort Vehicle Type " + j;
                        ec3.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                        ec3.Controls.Add(l2);
                        l2.ID = "ddlEType" + j;
                        ec4.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                        ec5.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        ec5.Height = System.Web.UI.WebControls.Unit.Pixel(10);
                        ec6.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        ec7.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                        ec8.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                        ec9.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        ec10.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        ec10.Text = "Vehicle Registration Number " + j;
                        ec11.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                        ec11.Controls.Add(l1);
                        l1.ID = "txtEVR" + j;
                        ec12.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                        ec13.Width = System.Web.UI.WebControls.Unit.Percentage(10);
                        ec13.Height = System.Web.UI.WebControls.Unit.Pixel(10);
                        ec14.Width = System.Web.UI.WebControls.Unit.Percentage(30);
                        ec15.Width = System.Web.UI.WebControls.Unit.Percentage(50);
                        ec16.Width = System.Web.UI.WebControls.Unit.Percentage(10);

                        r2.Controls.Add(ec5);
                        r2.Controls.Add(ec6);
                        r2.Controls.Add(ec7);
                        r2.Controls.Add(ec8);

                        r1.Controls.Add(ec9);
                        r1.Controls.Add(ec10);
                        r1.Controls.Add(ec11);
                        r1.Controls.Add(ec12);

                        r3.Controls.Add(ec13);
                        r3.Controls.Add(ec14);
                        r3.Controls.Add(ec15);
                        r3.Controls.Add(ec16);

                        // r4 holds the type label and r1 the registration label. The add order
                        // below, not the variable names, sets the display order of type, spacer,
                        // registration, spacer.
                        r4.Controls.Add(ec1);
                        r4.Controls.Add(ec2);
                        r4.Controls.Add(ec3);
                        r4.Controls.Add(ec4);


                        phEscort.Controls.Add(r4);
                        phEscort.Controls.Add(r2);
                        phEscort.Controls.Add(r1);
                        phEscort.Controls.Add(r3);
                    }
                }
            }
        }
        
        /// <summary>
        /// Streams the weight ticket named by the link text, which was set on first load and kept
        /// through view state. Clear drops any buffered page output, octet-stream with attachment
        /// asks the browser to save the file, and End stops the page from rendering after it.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            string filepath = Server.MapPath("~/Uploads/Weight/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
            Response.TransmitFile(filepath + lnkTan.Text);
            Response.End();
        }
        /// <summary>
        /// Same download pattern as lnkTan_Click, reading the police letter from the Police uploads
        /// folder.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            string filepath = Server.MapPath("~/Uploads/Police/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";            
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
            Response.TransmitFile(filepath + lnkPolice.Text);
            Response.End();
        }
        /// <summary>
        /// Same download pattern, reading the Tanesco document from its own uploads folder.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            string filepath = Server.MapPath("~/Uploads/Tanesco/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";            
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
            Response.TransmitFile(filepath + lnkTanesco.Text);
            Response.End();
        }
        /// <summary>
        /// Same download pattern, reading the route survey report from the Survey uploads folder.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            string filepath = Server.MapPath("~/Uploads/Survey/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";            
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
            Response.TransmitFile(filepath + lnkRoute.Text);
            Response.End();
        }
        /// <summary>
        /// Same download pattern, reading the advertisement file from the Advg uploads folder.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            string filepath = Server.MapPath("~/Uploads/Advg/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";            
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
            Response.TransmitFile(filepath + lnkAdvg.Text);
            Response.End();
        }
        /// <summary>
        /// Unlike the other downloads, this one uses inline disposition, so the browser may display
        /// the drawing rather than save it.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            string filepath = Server.MapPath("~/Uploads/Drawings/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";            
            Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
            Response.TransmitFile(filepath + lnkImages.Text);
            Response.End();
        }

        /// <summary>
        /// Does nothing unless the application for pID is found. Otherwise it sets the application
        /// status, stores a comment from the applicant, marks the approver dashboard entry as
        /// returned, sets the permit status to "false", and finally redirects; each step is a
        /// separate call made in that order.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments ac = new AddComments();

            NewPermit np = new NewPermit();

            ApplicationStatus ap = new ApplicationStatus();
            // This Permit instance serves both as the lookup service and as the entity passed to
            // UpdatePermitStatus.
            BusinessLayer.BusinessEntities.Transporter.Permit ob = new BusinessLayer.BusinessEntities.Transporter.Permit();
            NewPermit ob1 = np.GePDetails(pID);
            if (ob1 != null)
            {
                //++++++++To show modify status to approver++++++++
                np.Application_No = pID;
                np.Status = "Applicant want to Modify issued Permit";
                np.UpdateStatus(np);

                //++++++++Update Comments From Applicant to Approver++++++++
                ac.Emp_Detail_ID = 0;
                ac.Application_No = ob1.Application_No;
                ac.Transporter_ID = ob1.Transporter_ID;
                ac.Comments = "Applicant want to Modify issued Permit";
                ac.FullName = Session["Contact"].ToString();
                ac.Designation = "Applicant";
                ac.Status = "Applicant want to Modify issued Permit";

                // Emp_Detail_ID and Status_ID are 0 because the comment comes from the applicant,
                // not from an employee step.
                ac.Status_ID = 0;
                ac.Comments_Given = "Applicant";
                ac.Comments_From = "Applicant";
                ac.InsertComments(ac);

                //++++++++Update Approver Dashboard++++++++
                ap.Application_No = (int)pID;
                ap.Status = "Applicant";
                ap.Status_ID = 0;
                ap.Comments_From = "Applicant";
                ap.Comments_Return = "yes";
                ap.UpdateComments(ap);

                // The permit record is looked up by pID only to get its application number, which
                // keys the status update below.
                BusinessLayer.BusinessEntities.Transporter.Permit pr = ob.GetApplication(Convert.ToInt64(pID));
                string APPNO = pr.Permit_Application_No;
                ob.Permit_Application_No = APPNO;
                ob.Status = "false";
                ob.UpdatePermitStatus(ob);


                // The redirect runs only after every update above has been made.
                Response.Redirect("Dashboard.aspx");
            }

        }
    }
}
