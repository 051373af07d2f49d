/*
 * Shows one permit application to an employee as read-only labels and lets them download its
 * attached documents. Page_Load reads the application number from the pID query value, records the
 * employee's activity time, and on the first request fills labels from several business objects.
 * It then builds rows of labels in code, sized by the category, axle and registration counts, and
 * fills those labels by ID. On postback it rebuilds the axle and registration rows from the values
 * kept in lblCtype and lblAC, because controls added in code are not kept between requests. Each
 * document link streams a file from a folder under the FilePath setting.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using System.Web.Configuration;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewPermit : System.Web.UI.Page
    {
        /// <summary>
        /// Application number decoded from the query string; it keys the lookups on first load and
        /// the breadcrumb link.
        /// </summary>
        public long pID;
        public string designation;
        /// <summary>
        /// Read from appSettings when the page object is created; a missing FilePath key makes
        /// ToString throw at that point.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only EFullName is tested here; Designation and EID are read from session further
            // down without a check.
            if (Session["EFullName"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            #region
            // An empty pID value, or any failure to decode or convert it, sends the user back to
            // the dashboard instead of showing a permit.
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The value goes through Utility.DecodeFrom64 and then Convert.ToInt32, so it
                    // must decode to a whole number within int range.
                    pID = Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"]));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            #endregion
            designation = Session["Designation"].ToString();
            UserDetails ud = new UserDetails();
            // EID is parsed from its string form here but unboxed directly as long further down,
            // so the session value must be stored as a long for both reads to work.
            ud.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            ud.UpdateTime(ud);
            // Registering the six document links makes their clicks full postbacks even inside an
            // update panel, which the download handlers need because they replace the whole
            // response with a file.
            ScriptManager s = ScriptManager.GetCurrent(this.Page);
            s.RegisterPostBackControl(lnkTan);
            s.RegisterPostBackControl(lnkPolice);
            s.RegisterPostBackControl(lnkRoute);
            s.RegisterPostBackControl(lnkTanesco);
            s.RegisterPostBackControl(lnkAdvg);
            s.RegisterPostBackControl(lnkImages);
            if (this.Page.IsPostBack)
            {
                // lblAC keeps its text through view state, so a non-empty value means the first
                // load built axle and registration labels that must be added again here to match
                // the control tree.
                if (lblAC.Text.Length > 0)
                {
                    dynamicTextboxes();
                    dynamicRegistration();
                }
            }
            if (!IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                NewPermit np = new NewPermit();
                np.GetStatus(pID);
                AddComments ac = new AddComments();
                WeightTicketAxel wt = new WeightTicketAxel();
                UserDetails us = new UserDetails();
                NewPermit n1 = new NewPermit();
                WeightTicketGVM wtgvm = new WeightTicketGVM();
                VehicleRegistration vr = new VehicleRegistration();
                P_Vehicle v = new P_Vehicle();
                Vehicle vi = new Vehicle();
                EVRegistration er = new EVRegistration();
                BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();
                // pp supplies the application number that keys the weight ticket, permit and
                // escort registration lookups that follow.
                NewPermit pp = np.GePDetails(pID);
                ac.ViewComments((long)Session["EID"], pp.Transporter_ID, pID);
                List<WeightTicketAxel> li = wt.CheckPDetails(pp.Permit_Application_No);
                BusinessLayer.BusinessEntities.Transporter.Permit per = p.GetPDetails(pp.Permit_Application_No);
                List<EVRegistration> le = er.GetEReg(pp.Permit_Application_No);
                if (pp != null)
                {
                    // Breadcrumb link back to this same permit, with pID passed through
                    // Utility.GetEncryptedData again.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' " + "href='ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Permit</a>";
                    lblPermit.Text = Convert.ToString(per.Permit_No);
                    lblAppNo.Text = per.Permit_Application_No;
                    lblTD.Text = per.Permit_Fee_Date.ToShortDateString();
                    lblPF.Text = Convert.ToString(per.Permit_Fee) + " USD";
                    lblSC.Text = Convert.ToString(per.Surcharge_Fee) + " USD";
                    lblPFD.Text = per.Permit_Fee_Date.ToShortDateString();
                    lblCtype.Text = pp.Cargo_Type;
                    // lblCtype holds a numeric vehicle code; later steps parse it back with
                    // int.Parse for the vehicle name, axle count, registration count and
                    // registration list.
                    P_Vehicle p1 = v.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = p1.Vehicle_Name;
                    lblCName.Text = pp.Truck_Type;
                    lblCDetails.Text = pp.Cargo_Details;
                    lblAC.Text = pp.Axel_Configuration;
                    lblWT.Text = Convert.ToString(pp.Total_Weight);
                    lblFrom.Text = pp.Route_From;
                    lblTo.Text = pp.Route_To;
                    lblVia.Text = pp.Route_Via;
                    lblLength.Text = Convert.ToString(pp.Total_Length);
                    lblHeight.Text = Convert.ToString(pp.Total_Height);
                    lblWidth.Text = Convert.ToString(pp.Total_Width);
                    lnkImages.Text = pp.Cargo_Drawings;
                    lnkTan.Text = pp.Weight_Ticket;
                    lnkPolice.Text = pp.Letter_Trafic_Police;
                    lblNOP.Text = pp.No_Polices.ToString();
                    lblNOV.Text = pp.No_Vehicles.ToString();
                    lnkTanesco.Text = pp.Tanesco_Required;
                    lnkRoute.Text = pp.Survey_Route_Report;
                    lnkAdvg.Text = pp.Advertisement;
                    // The escort rows must exist before the loop below, because it fills the
                    // ddlEType and txtEVR labels found by ID.
                    ERegistration();
                    int i = 1;
                    // The counter rises only when a vehicle record is found, so the nth found
                    // vehicle fills the labels numbered n, counting from 1 as ERegistration does;
                    // there must be a label for each found vehicle, or FindControl returns null
                    // and setting Text throws.
                    if (le != null)
                    {
                        foreach (EVRegistration l in le)
                        {
                            Vehicle v1 = vi.EditVehicle((long)l.Vehicle_SNO);
                            if (v1 != null)
                            {
                                ((Label)phEscort.FindControl("ddlEType" + i)).Text = Convert.ToString(v1.Vehicle_Name);
                                ((Label)phAxel.FindControl("txtEVR" + i)).Text = l.Registration_No;
                                i++;
                            }
                        }
                    }
                    decimal g = decimal.Parse(lblWidth.Text);
                    float h = float.Parse(lblHeight.Text);
                    // Builds the axle weight and registration labels before they are filled below.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                    }
                    int j = 0;
                    // Weight labels are numbered from 0 to match dynamicTextboxes, so the first
                    // axle record fills lblWeight0; each weight is shown with thousands
                    // separators, so 12500 shows as 12,500 Kg.
                    foreach (WeightTicketAxel w in li)
                    {
                        string wstr = string.Format("{0:n0}", w.Axel_Actual_Weight);
                        ((Label)phPermit.FindControl("lblWeight" + j)).Text = wstr + "&nbsp;Kg";
                        j++;
                    }
                    List<VehicleRegistration> list = vr.GetVehicleReg(int.Parse(lblCtype.Text), pp.Permit_Application_No);
                    // Registration labels start at 1, matching the IDs made in
                    // dynamicRegistration.
                    int k = 1;
                    foreach (VehicleRegistration v3 in list)
                    {
                        ((Label)phAxel.FindControl("lblVR" + k)).Text = v3.Registration_No;
                        k++;
                    }
                    CategoryDetails cd = new CategoryDetails();
                    Tanesco_Height th = new Tanesco_Height();
                    // With no Tanesco height on record the threshold stays 0, so any positive
                    // cargo height shows the Tanesco rows.
                    float ph = 0;
                    Tanesco_Height th1 = th.GetVHeight();
                    if (th1 != null)
                    {
                        ph = (float)th1.Height;
                    }
                    // Each document flag of the category toggles a pair of rows, a tr row and its
                    // matching trg row; only the exact string "yes" shows them, and when no
                    // category is found every row keeps its markup default.
                    CategoryDetails cd1 = cd.CheckCategoryDetailsByNo((long)pp.No_Of_Escor_Veh);
                    if (cd1 != null)
                    {
                        if (cd1.Weight_Ticket == "yes")
                        {
                            trWeight.Visible = true;
                            trgWeight.Visible = true;
                        }
                        else
                        {
                            trWeight.Visible = false;
                            trgWeight.Visible = false;
                        }
                        if (cd1.Letter_Trafic_Police == "yes")
                        {
                            trPolice.Visible = true;
                            trgPolice.Visible = true;
                            // The police letter flag also controls the rows for the number of
                            // police and the number of vehicles.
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
                        // A height of 5.2 against a threshold of 4.5 shows the Tanesco rows; an
                        // equal or lower height hides them.
                        if (h > ph)
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }
                        if (cd1.Survey_Route_Report == "yes")
                        {
                            trRoute.Visible = true;
                            trgRoute.Visible = true;
                        }
                        else
                        {
                            trRoute.Visible = false;
                            trgRoute.Visible = false;
                        }
                        if (cd1.Advertisement == "yes")
                        {
                            trAdvg.Visible = true;
                            trgAdvg.Visible = true;
                        }
                        else
                        {
                            trAdvg.Visible = false;
                            trgAdvg.Visible = false;
                        }
                        if (cd1.No_Of_Escor_Veh > 0)
                        {
                            phEscort.Visible = true;
                        }
                        else
                        {
                            phEscort.Visible = false;
                        }
                    }
                    // The application number fetched through GetAppNo keys both grids and the fee
                    // lookups below.
                    NewPermit n2 = n1.GetAppNo(pID);
                    string appno = n2.Permit_Application_No;
                    this.gvSurcharge.DataSource = wt.GetAxels(appno);
                    this.gvSurcharge.DataBind();
                    this.gvGVM.DataSource = wtgvm.GetGVM(appno);
                    this.gvGVM.DataBind();
                    WeightTicketGVM wn = wtgvm.GetWeightNo(appno);
                    long weight_Ticket_SNo = wn.Weight_Ticket_SNo;
                    WeightTicketGVM w1 = wtgvm.GetPFee();
                    // The cast to int drops any fraction of the base fee before the axle and GVM
                    // surcharge is added; a fee of 150 and a surcharge of 37.50 give a total of
                    // 187.50 USD.
                    int pf = (int)w1.Permit_Fee;
                    WeightTicketAxel Gsur = wt.GetTotalSurcharge(weight_Ticket_SNo);
                    decimal gsur = Gsur.Axel_GVM_Surcharge;
                    decimal sure = pf + gsur;
                    lblPFee.Text = Convert.ToString(pf) + " USD";
                    lblSF.Text = Convert.ToString(gsur) + " USD";
                    lblTF.Text = Convert.ToString(sure) + " USD";
                }
            }
        }
        /// <summary>
        /// Adds to phEscort, for each escort vehicle counted by the category that matches the cargo
        /// width, four table rows numbered from 1: a type row holding label ddlEType n, a spacer, a
        /// registration row holding label txtEVR n, and another spacer. Cells take 10, 30, 50 and
        /// 10 percent of the width. This count comes from CheckCategoryDetails on the width, while
        /// the row visibility in Page_Load uses CheckCategoryDetailsByNo. Nothing is added when no
        /// category matches or its count is zero.
        /// </summary>
        public void ERegistration()
        {
            // lblWidth must already hold a number, so this runs only after Page_Load has filled
            // the labels.
            decimal width = decimal.Parse(lblWidth.Text);
            CategoryDetails cd = new CategoryDetails();
            CategoryDetails cd1 = cd.CheckCategoryDetails(width);
            int noev = 0;
            if (cd1 != null)
            {
                noev = (int)cd1.No_Of_Escor_Veh;
                if (noev > 0)
                {
                    int n = noev;
                    for (int i = 1; i < n + 1; i++)
                    {
                        TableRow tr = new TableRow();
                        TableRow tr1 = new TableRow();
                        TableRow trot = new TableRow();
                        TableRow tbt = new TableRow();
                        Label l = new Label();
                        Label l1 = new Label();
                        TableCell a = new TableCell();
                        TableCell b = new TableCell();
                        TableCell c = new TableCell();
                        TableCell d = new TableCell();
                        TableCell e = new TableCell();
                        TableCell f = new TableCell();
                        TableCell g = new TableCell();
                        TableCell h = new TableCell();
                        TableCell i1 = new TableCell();
                        TableCell j = new TableCell();
                        TableCell k = new TableCell();
                        TableCell l2 = new TableCell();
                        TableCell p1 = new TableCell();
                        TableCell q = new TableCell();
                        TableCell r = new TableCell();
                        TableCell s = new TableCell();
                        a.Width = Unit.Percentage(10);
                        b.Width = Unit.Percentage(30);
                        b.Text = "Escort Vehicle Type " + i;
                        c.Width = Unit.Percentage(50);
                        c.Controls.Add(l1);
                        l1.ID = "ddlEType" + i;
                        d.Width = Unit.Percentage(10);
                        tbt.Controls.Add(a);
                        tbt.Controls.Add(b);
                        tbt.Controls.Add(c);
                        tbt.Controls.Add(d);
                        e.Width = Unit.Percentage(10);
                        e.Height = Unit.Pixel(10);
                        f.Width = Unit.Percentage(30);
                        g.Width = Unit.Percentage(50);
                        h.Width = Unit.Percentage(10);
                        trot.Controls.Add(e);
                        trot.Controls.Add(f);
                        trot.Controls.Add(g);
                        trot.Controls.Add(h);
                        i1.Width = Unit.Percentage(10);
                        j.Width = Unit.Percentage(30);
                        j.Text = "Vehicle Registration Number " + i;
                        k.Width = Unit.Percentage(50);
                        k.Controls.Add(l);
                        l.ID = "txtEVR" + i;
                        l2.Width = Unit.Percentage(10);
                        tr.Controls.Add(i1);
                        tr.Controls.Add(j);
                        tr.Controls.Add(k);
                        tr.Controls.Add(l2);
                        p1.Width = Unit.Percentage(10);
                        p1.Height = Unit.Pixel(10);
                        q.Width = Unit.Percentage(30);
                        r.Width = Unit.Percentage(50);
                        s.Width = Unit.Percentage(10);
                        tr1.Controls.Add(p1);
                        tr1.Controls.Add(q);
                        tr1.Controls.Add(r);
                        tr1.Controls.Add(s);
                        phEscort.Controls.Add(tbt);
                        phEscort.Controls.Add(trot);
                        phEscort.Controls.Add(tr);
                        phEscort.Controls.Add(tr1);
                    }
                }
            }
        }
        /// <summary>
        /// Adds one empty 60-pixel label per axle, each followed by two non-breaking spaces. The
        /// count comes from AxelCount for the vehicle code and the trimmed axle configuration; a
        /// count of 3 gives lblWeight0, lblWeight1 and lblWeight2. When AxelCount returns null, no
        /// labels are added.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails axlck = new AxelDetails();
            long ll;
            long ct = int.Parse(lblCtype.Text);
            AxelDetails axlckc = axlck.AxelCount(ct, lblAC.Text.Trim());
            if (axlckc != null)
            {
                ll = axlckc.No_Axels;
                for (int i = 0; i < ll; i++)
                {
                    Label lbl1 = new Label();
                    lbl1.Width = Unit.Pixel(60);
                    lbl1.ID = "lblWeight" + i;
                    phPermit.Controls.Add(lbl1);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                }
            }
        }
        /// <summary>
        /// Adds to phAxel a label row and a spacer row for each registration number that RegCount
        /// gives for the vehicle code, with labels lblVR1 up to lblVR n; a null result adds
        /// nothing.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle pv = new P_Vehicle();
            P_Vehicle pv1 = pv.RegCount(int.Parse(lblCtype.Text));
            if (pv1 != null)
            {
                int n = pv1.NO_Registrations;
                for (int i = 1; i < n + 1; i++)
                {
                    TableRow tr = new TableRow();
                    TableRow tr1 = new TableRow();
                    TableRow trot = new TableRow();
                    TableRow tbt = new TableRow();
                    Label l = new Label();
                    TableCell a = new TableCell();
                    TableCell b = new TableCell();
                    TableCell c = new TableCell();
                    TableCell d = new TableCell();
                    TableCell e = new TableCell();
                    TableCell f = new TableCell();
                    TableCell g = new TableCell();
                    TableCell h = new TableCell();
                    a.Width = Unit.Percentage(10);
                    b.Width = Unit.Percentage(30);
                    b.Text = "Vehicle Registration Number " + i;
                    c.Width = Unit.Percentage(50);
                    c.Controls.Add(l);
                    l.ID = "lblVR" + i;
                    d.Width = Unit.Percentage(10);
                    tr.Controls.Add(a);
                    tr.Controls.Add(b);
                    tr.Controls.Add(c);
                    tr.Controls.Add(d);
                    e.Width = Unit.Percentage(10);
                    e.Height = Unit.Pixel(10);
                    f.Width = Unit.Percentage(30);
                    g.Width = Unit.Percentage(50);
                    h.Width = Unit.Percentage(10);
                    tr1.Controls.Add(e);
                    tr1.Controls.Add(f);
                    tr1.Controls.Add(g);
                    tr1.Controls.Add(h);
                    phAxel.Controls.Add(tr);
                    phAxel.Controls.Add(tr1);
                }
            }
        }
        /// <summary>
        /// Sends the weight ticket as an attachment: the link text is both the download name and
        /// the file name under the Weight folder. Clear drops any page output already buffered, and
        /// End stops the page so that no markup follows the file.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            string filepath = f_Path + "/Weight/";
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
            Response.TransmitFile(filepath + lnkTan.Text);
            Response.End();
        }
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            // Same download steps as the weight ticket, reading from the Police folder.
            string filepath = f_Path + "/Police/";
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
            Response.TransmitFile(filepath + lnkPolice.Text);
            Response.End();
        }

        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            // Same download steps, reading from the Tanesco folder.
            string filepath = f_Path + "/Tanesco/";
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
            Response.TransmitFile(filepath + lnkTanesco.Text);
            Response.End();
        }

        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            // Same download steps, reading from the Survey folder.
            string filepath = f_Path + "/Survey/";
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
            Response.TransmitFile(filepath + lnkRoute.Text);
            Response.End();
        }

        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            // Same download steps, reading from the Advg folder.
            string filepath = f_Path + "/Advg/";
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
            Response.TransmitFile(filepath + lnkAdvg.Text);
            Response.End();
        }

        protected void lnkImages_Click(object sender, EventArgs e)
        {
            // Same download steps, reading the cargo drawings from the Drawings folder.
            string filepath = f_Path + "/Drawings/";
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
            Response.TransmitFile(filepath + lnkImages.Text);
            Response.End();
        } 
        #region "Master Parameters"
        /// <summary>
        /// Gives a typed view of the master page so lbl_User can be set; the cast throws if the
        /// page has another master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        #endregion
    }
}
