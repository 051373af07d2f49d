/*
 * Shows one permit application in read-only form and serves its uploaded documents for download.
 * On each request Page_Load checks the session, reads the permit id from the query string and
 * records activity for the signed-in employee. On the first load it fetches the permit, category
 * and fee records, fills the labels, and builds rows of labels at run time that it then fills by
 * ID. On a postback it rebuilds the axle and registration labels so they exist again in the
 * control tree. The six link buttons each stream one file from an upload folder, named by the
 * link's decoded text.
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
using System.Data.SqlClient;


namespace PresentationLayer.Pcheck
{
    public partial class ViewPermit : System.Web.UI.Page
    {
       /// <summary>
       /// Permit id taken from the query string; stays 0 when the pID parameter is absent or empty.
       /// </summary>
       public long pID;
       
        /// <summary>
        /// Set from the session on every request.
        /// </summary>
        public string designation;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a signed-in user name in the session, Redirect sends the browser to the
            // start page and ends this response, so nothing below runs.
            if (Session["EFullName"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!(string.IsNullOrEmpty(Request.QueryString["pID"])))
            {
               // The query value is decoded by Utility.DecodeFrom64 and must then be an integer
               // string, or Convert.ToInt32 throws a FormatException.
               pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            }

            // Session["Designation"] must be set here, since ToString on a missing entry throws a
            // NullReferenceException.
            designation = Session["Designation"].ToString();

            // The employee id is read from the session by parsing its text, and UpdateTime is
            // called with that id on every request, postbacks included.
            BusinessLayer.BusinessEntities.Employee.UserDetails emp = new BusinessLayer.BusinessEntities.Employee.UserDetails();
            emp.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            emp.UpdateTime(emp);


            // Full postbacks are needed for these links because their handlers replace the
            // response with a file through TransmitFile, which an asynchronous UpdatePanel
            // postback cannot deliver to the browser.
            ScriptManager oSM = ScriptManager.GetCurrent(this.Page);
            oSM.RegisterPostBackControl(this.lnkTan);
            oSM.RegisterPostBackControl(this.lnkPolice);
            oSM.RegisterPostBackControl(this.lnkRoute);
            oSM.RegisterPostBackControl(this.lnkTanesco);
            oSM.RegisterPostBackControl(this.lnkAdvg);
            oSM.RegisterPostBackControl(this.lnkImages);

            // Controls added in code are not kept between requests, so the axle and registration
            // labels are built again on postback. lblAC keeps its text in view state, so a
            // non-empty value shows they were built on the first load.
            if ((this.Page.IsPostBack && lblAC.Text.Length>0))
                {
                    dynamicTextboxes();
                    dynamicRegistration();
                }

            // Everything below loads data and fills the page only on the first request; postbacks
            // rely on view state.
            if (!IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                BusinessLayer.BusinessEntities.Transporter.NewPermit ta = new NewPermit();
                ta.GetStatus(int.Parse(pID.ToString()));


                BusinessLayer.BusinessEntities.Employee.AddComments Ac = new AddComments();
                BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wt = new WeightTicketAxel();
                BusinessLayer.BusinessEntities.Employee.UserDetails ud = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                BusinessLayer.BusinessEntities.Transporter.NewPermit n = new NewPermit();
                BusinessLayer.BusinessEntities.Admin.WeightTicketGVM gvm = new WeightTicketGVM();
                BusinessLayer.BusinessEntities.Transporter.VehicleRegistration vr = new VehicleRegistration();
                BusinessLayer.BusinessEntities.Admin.P_Vehicle vn = new P_Vehicle();
                BusinessLayer.BusinessEntities.Admin.Vehicle vc = new Vehicle();
                BusinessLayer.BusinessEntities.Transporter.EVRegistration evr = new EVRegistration();
                BusinessLayer.BusinessEntities.Transporter.Permit P = new BusinessLayer.BusinessEntities.Transporter.Permit();

                BusinessLayer.BusinessEntities.Transporter.NewPermit np;
                // Loads the application by id; its Permit_Application_No keys the axle, permit and
                // escort lookups that follow.
                np = ta.GePDetails(pID);

                // Session["EID"] is unboxed straight to long here, so the session must hold a
                // boxed long, unlike the text parse used above.
                Ac.ViewComments((long)Session["EID"], np.Transporter_ID, pID);

                List<WeightTicketAxel> list = wt.CheckPDetails(np.Permit_Application_No);

                BusinessLayer.BusinessEntities.Transporter.Permit cp = P.GetPDetails(np.Permit_Application_No);
                List<EVRegistration> elist = evr.GetEReg(np.Permit_Application_No);

                if (np != null)
                {
                    // Breadcrumb link back to this page, carrying the id passed through
                    // Utility.GetEncryptedData.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID="+Utility.GetEncryptedData(pID.ToString())+"'>View Permit</a>";
                    // Free-text values are HTML-encoded before they go into labels.
                    // dynamicTextboxes and the download handlers decode them again before using
                    // them.
                    lblPermit.Text = HttpUtility.HtmlEncode(Convert.ToString(cp.Permit_No));
                    lblAppNo.Text = HttpUtility.HtmlEncode(cp.Permit_Application_No);
                    lblTD.Text = cp.Permit_Fee_Date.ToShortDateString();
                    lblPF.Text = Convert.ToString(cp.Permit_Fee) + " USD";
                    lblSC.Text = Convert.ToString(cp.Surcharge_Fee) + " USD";
                    lblPFD.Text = cp.Permit_Fee_Date.ToShortDateString();

                    lblCtype.Text = np.Cargo_Type;
                    // lblCtype holds the cargo type, which must be an integer string; it is parsed
                    // here and again in dynamicTextboxes and dynamicRegistration.
                    P_Vehicle pv = vn.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = HttpUtility.HtmlEncode(pv.Vehicle_Name);
                    lblCName.Text = HttpUtility.HtmlEncode(np.Truck_Type);
                    lblCDetails.Text = HttpUtility.HtmlEncode(np.Cargo_Details);
                    lblAC.Text = HttpUtility.HtmlEncode(np.Axel_Configuration);
                    lblWT.Text = Convert.ToString(np.Total_Weight);
                    lblFrom.Text = HttpUtility.HtmlEncode(np.Route_From);
                    lblTo.Text = HttpUtility.HtmlEncode(np.Route_To);
                    lblVia.Text = HttpUtility.HtmlEncode(np.Route_Via);
                    lblLength.Text = Convert.ToString(np.Total_Length);
                    lblHeight.Text = Convert.ToString(np.Total_Height);
                    lblWidth.Text = Convert.ToString(np.Total_Width);
                    // Each link shows the stored upload file name, and its click handler uses that
                    // text to find the file to send.
                    lnkImages.Text = HttpUtility.HtmlEncode(np.Cargo_Drawings);
                    lnkTan.Text = HttpUtility.HtmlEncode(np.Weight_Ticket);
                    lnkPolice.Text = HttpUtility.HtmlEncode(np.Letter_Trafic_Police);
                    lblNOP.Text = np.No_Polices.ToString();
                    lblNOV.Text = np.No_Vehicles.ToString();
                    lnkTanesco.Text = HttpUtility.HtmlEncode(np.Tanesco_Required);
                    lnkRoute.Text = HttpUtility.HtmlEncode(np.Survey_Route_Report);
                    lnkAdvg.Text = HttpUtility.HtmlEncode(np.Advertisement);

                    // The escort rows must exist before the loop below, because FindControl only
                    // finds labels that are already in the control tree.
                    ERegistration();

                    // i advances only when the vehicle record is found, so labels are filled as 1,
                    // 2, 3 with no gaps. It must not pass the number of rows ERegistration built,
                    // or FindControl returns null and setting Text throws.
                    int i = 1;
                    if (elist != null)
                    {
                        foreach (EVRegistration e1 in elist)
                        {
                            Vehicle V = vc.EditVehicle(e1.Vehicle_SNO);

                            if (V != null)
                            {
                                ((Label)phEscort.FindControl("ddlEType" + i)).Text = HttpUtility.HtmlEncode(Convert.ToString(V.Vehicle_Name));
                                ((Label)phAxel.FindControl("txtEVR" + i)).Text = HttpUtility.HtmlEncode(e1.Registration_No);
                                i++;
                            }

                        }
                    }


                    
                    // Parses the width label's text, the same value ERegistration uses to pick its
                    // category.
                    decimal weight = decimal.Parse(lblWidth.Text);
                    // Height read back from its label and compared with the stored height limit
                    // further down.
                    float height = float.Parse(lblHeight.Text);
                    string Weight;
                    

                    

                    // Builds the lblWeight and lblVR labels that the two loops below fill by ID.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                    }



                    // Starts at 0 to match the IDs lblWeight0, lblWeight1 and so on created by
                    // dynamicTextboxes; the ticket list must not hold more entries than the axle
                    // count used there.
                    int i1 = 0;
                    foreach (WeightTicketAxel w2 in list)
                    {
                        // The n0 format adds group separators and drops decimals by rounding, so
                        // 12500.6 becomes "12,501" under an en-US culture.
                        Weight = string.Format("{0:n0}", w2.Axel_Actual_Weight);

                        ((Label)phPermit.FindControl("lblWeight" + i1)).Text = Weight + "&nbsp;Kg";

                        i1++;
                    }




                    List<VehicleRegistration> list1 = vr.GetVehicleReg(int.Parse(lblCtype.Text), np.Permit_Application_No);

                    // Starts at 1 because dynamicRegistration numbers its labels lblVR1 upward.
                    int c = 1;
                    foreach (VehicleRegistration c1 in list1)
                    {
                        ((Label)phAxel.FindControl("lblVR" + c)).Text = HttpUtility.HtmlEncode(c1.Registration_No);
                        c++;
                    }

                    CategoryDetails CT = new CategoryDetails();

                    Tanesco_Height TH = new Tanesco_Height();
                    // If no height-limit record exists the limit stays 0, so any positive height
                    // shows the height rows below.
                    float height_limit=0;

                    Tanesco_Height T = TH.GetVHeight();
                    if (T != null)
                    {
                         height_limit   =(float)T.Height;
                    }

                  

                    // The category is looked up here by the application's escort vehicle count,
                    // while ERegistration looks one up by width. If none is found, every row keeps
                    // its markup visibility.
                    CategoryDetails C = CT.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
                    if (C != null)
                    {

                        // The flags are compared with exact, case-sensitive equality, so only
                        // lower-case "yes" shows a row pair; any other value hides it.
                        if (C.Weight_Ticket == "yes")
                        {
                            trWeight.Visible = true;
                            trgWeight.Visible = true;
                        }
                        else
                        {
                            trWeight.Visible = false;
                            trgWeight.Visible = false;
                        }

                        // One flag controls six rows: the police letter link and the counts of
                        // police and vehicles.
                        if (C.Letter_Trafic_Police == "yes")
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

                        // The height rows depend on height, not on the category: a height of 5.5
                        // against a limit of 5.2 shows them, while 5.2 or 4.5 hides them.
                        if (height > height_limit)
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }

                        if (C.Survey_Route_Report == "yes")
                        {
                            trRoute.Visible = true;
                            trgRoute.Visible = true;
                        }
                        else
                        {
                            trRoute.Visible = false;
                            trgRoute.Visible = false;
                        }

                        if (C.Advertisement == "yes")
                        {
                            trAdvg.Visible = true;
                            trgAdvg.Visible = true;
                        }
                        else
                        {
                            trAdvg.Visible = false;
                            trgAdvg.Visible = false;
                        }

                        // The escort placeholder holds the rows ERegistration built, and is shown
                        // only when the category calls for at least one escort vehicle.
                        if (C.No_Of_Escor_Veh > 0)
                        {
                            phEscort.Visible = true;
                        }
                        else
                        {
                            phEscort.Visible = false;
                        }



                    }

                    // The application number is fetched again by id and keys the grids and fee
                    // lookups below.
                    NewPermit Npermit = n.GetAppNo(int.Parse(pID.ToString()));
                    string AppNo = Npermit.Permit_Application_No;


                    gvSurcharge.DataSource = wt.GetAxels(AppNo);
                    gvSurcharge.DataBind();

                    gvGVM.DataSource = gvm.GetGVM(AppNo);
                    gvGVM.DataBind();

                    // The weight ticket number for the application selects which surcharge total
                    // is read below.
                    WeightTicketGVM get_ticket_no = gvm.GetWeightNo(AppNo);
                    long ticket_no = get_ticket_no.Weight_Ticket_SNo;

                    WeightTicketGVM get_pfee = gvm.GetPFee();
                    // The general permit fee from GetPFee is cast to int, which drops any
                    // fraction, and it can differ from the permit's own fee shown in lblPF.
                    int pfee = (int)get_pfee.Permit_Fee;

                    WeightTicketAxel get_sur_fee = wt.GetTotalSurcharge(ticket_no);
                    decimal sur_fee = get_sur_fee.Axel_GVM_Surcharge;

                    // Total fee is the sum of the two: a fee of 150 and a surcharge of 37.50 give
                    // 187.50 USD.
                    decimal tot_fee = pfee + sur_fee;

                    lblPFee.Text = Convert.ToString(pfee) + " USD";
                    lblSF.Text = Convert.ToString(sur_fee) + " USD";
                    lblTF.Text = Convert.ToString(tot_fee) + " USD";


                }


            }
            }


        /// <summary>
        /// Adds escort vehicle rows to phEscort, with their count taken from the category that
        /// matches the width in lblWidth, which must already be filled. Nothing is added when no
        /// category matches or its escort count is 0. The labels start empty and Page_Load fills
        /// them by ID.
        /// </summary>
        public void ERegistration()
        {
            decimal weight = decimal.Parse(lblWidth.Text);

            CategoryDetails CT = new CategoryDetails();
            CategoryDetails C = CT.CheckCategoryDetails(weight);

            int count = 0;

            if (C != null)
            {
                count = (int)C.No_Of_Escor_Veh;

                int i;

                if (count > 0)
                {
                    // i keeps the total while count is reused as a 1-based index, so the loop runs
                    // i times. For 2 escorts it makes ddlEType1, txtEVR1, ddlEType2 and txtEVR2.
                    for (i = count, count = 1; count < (i + 1); count++)
                    {
                        TableRow tr5 = new TableRow();

                        TableRow tr6 = new TableRow();

                        TableRow tr1 = new TableRow();
                        TableRow tr2 = new TableRow();
                        Label lblTxt = new Label();
                        Label lblT = new Label();

                        TableCell td = new TableCell();
                        TableCell td1 = new TableCell();
                        TableCell td2 = new TableCell();
                        TableCell td3 = new TableCell();
                        TableCell td4 = new TableCell();
                        TableCell td5 = new TableCell();
                        TableCell td6 = new TableCell();
                        TableCell td7 = new TableCell();
                        TableCell td8 = new TableCell();
                        TableCell td9 = new TableCell();
                        TableCell td10 = new TableCell();
                        TableCell td11 = new TableCell();
                        TableCell td12 = new TableCell();
                        TableCell td13 = new TableCell();
                        TableCell td14 = new TableCell();
                        TableCell td15 = new TableCell();

                        td.Width = Unit.Percentage(10);
                        td1.Width = Unit.Percentage(30);
                        td1.Text = "Escort Vehicle Type " + count;
                        td2.Width = Unit.Percentage(50);
                        td2.Controls.Add(lblT);
                        lblT.ID = "ddlEType" + count;
                        td3.Width = Unit.Percentage(10);

                        tr5.Controls.Add(td);
                        tr5.Controls.Add(td1);
                        tr5.Controls.Add(td2);
                        tr5.Controls.Add(td3);

                        // Each escort adds four rows in order: vehicle type label, a 10-pixel
                        // spacer, registration label, and another spacer.
                        td4.Width = Unit.Percentage(10);
                        td4.Height = Unit.Pixel(10);
                        td5.Width = Unit.Percentage(30);
                        td6.Width = Unit.Percentage(50);
                        td7.Width = Unit.Percentage(10);

                        tr6.Controls.Add(td4);
                        tr6.Controls.Add(td5);
                        tr6.Controls.Add(td6);
                        tr6.Controls.Add(td7);

                        td8.Width = Unit.Percentage(10);
                        td9.Width = Unit.Percentage(30);
                        td9.Text = "Vehicle Registration Number " + count;
                        td10.Width = Unit.Percentage(50);
                        td10.Controls.Add(lblTxt);
                        lblTxt.ID = "txtEVR" + count;
                        td11.Width = Unit.Percentage(10);

                        tr1.Controls.Add(td8);
                        tr1.Controls.Add(td9);
                        tr1.Controls.Add(td10);
                        tr1.Controls.Add(td11);

                        td12.Width = Unit.Percentage(10);
                        td12.Height = Unit.Pixel(10);
                        td13.Width = Unit.Percentage(30);
                        td14.Width = Unit.Percentage(50);
                        td15.Width = Unit.Percentage(10);

                        tr2.Controls.Add(td12);
                        tr2.Controls.Add(td13);
                        tr2.Controls.Add(td14);
                        tr2.Controls.Add(td15);

                        phEscort.Controls.Add(tr5);
                        phEscort.Controls.Add(tr6);
                        phEscort.Controls.Add(tr1);
                        phEscort.Controls.Add(tr2);
                    }
                }

            }
        }

        /// <summary>
        /// Adds one 60-pixel label per axle to phPermit, with IDs lblWeight0 to lblWeight(N-1),
        /// separated by two non-breaking spaces. N comes from AxelDetails.AxelCount using the cargo
        /// type and the decoded, trimmed axle configuration, so lblCtype and lblAC must be filled
        /// first. Nothing is added if no record matches.
        /// </summary>
        public void dynamicTextboxes()
        {

            AxelDetails ol = new AxelDetails();

            long count;

            long pType = int.Parse(lblCtype.Text);

            // lblAC stores the HTML-encoded configuration, so it is decoded and trimmed to match
            // the raw stored value.
            AxelDetails o = ol.AxelCount(pType, HttpUtility.HtmlDecode(lblAC.Text).Trim());
            if (o != null)
            {
                count = o.No_Axels;


                {

                    for (int i = 0; i < count; i++)
                    {



                        Label lblTxt = new Label();
                        lblTxt.Width = Unit.Pixel(60);
                        lblTxt.ID = "lblWeight" + i;
                        phPermit.Controls.Add(lblTxt);
                        phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                    }


                } 

            }

        }

        /// <summary>
        /// Adds one registration row and a 10-pixel spacer row to phAxel for each registration the
        /// cargo type in lblCtype requires. The labels are numbered lblVR1 upward and filled by
        /// Page_Load. Nothing is added when RegCount finds no record or returns a count of 0 or
        /// less.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle PC = new P_Vehicle();
            P_Vehicle P = PC.RegCount(int.Parse(lblCtype.Text));
            if (P != null)
            {

                int count = P.NO_Registrations;


                int i;

                if (count > 0)
                {
                    // Same counting pattern as in ERegistration: i holds the total and count runs
                    // from 1 to i.
                    for (i = count, count = 1; count < (i + 1); count++)
                    {
                        TableRow tr = new TableRow();

                        TableRow tr1 = new TableRow();

                        TableRow tr2 = new TableRow();
                        TableRow tr3 = new TableRow();
                        Label lblTxt= new Label();

                        TableCell td = new TableCell();
                        TableCell td1 = new TableCell();
                        TableCell td2 = new TableCell();
                        TableCell td3 = new TableCell();
                        TableCell td4 = new TableCell();
                        TableCell td5 = new TableCell();
                        TableCell td6 = new TableCell();
                        TableCell td7 = new TableCell();

                        td.Width = Unit.Percentage(10);
                        td1.Width = Unit.Percentage(30);
                        td1.Text = "Vehicle Registration Number " + count;
                        td2.Width = Unit.Percentage(50);
                        td2.Controls.Add(lblTxt);
                        lblTxt.ID = "lblVR" + count;
                        td3.Width = Unit.Percentage(10);

                        tr.Controls.Add(td);
                        tr.Controls.Add(td1);
                        tr.Controls.Add(td2);
                        tr.Controls.Add(td3);

                        td4.Width = Unit.Percentage(10);
                        td4.Height = Unit.Pixel(10);
                        td5.Width = Unit.Percentage(30);
                        td6.Width = Unit.Percentage(50);
                        td7.Width = Unit.Percentage(10);

                        tr1.Controls.Add(td4);
                        tr1.Controls.Add(td5);
                        tr1.Controls.Add(td6);
                        tr1.Controls.Add(td7);

                        phAxel.Controls.Add(tr);
                        phAxel.Controls.Add(tr1);


                    }

                }

            }
        }

        /// <summary>
        /// Sends the weight ticket upload as a download. The pattern shown here is repeated by each
        /// link handler below, which differ only in folder and link.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            string totPath = Server.MapPath("~/Uploads/Weight/");

            // Clear removes any page output already buffered, so the response body holds only the
            // file.
            Response.Clear();
            // The link text was HTML-encoded when it was set, so it is decoded back to the file
            // name as it is stored on disk.
            string fileName = HttpUtility.HtmlDecode(lnkTan.Text);
            // An attachment disposition makes the browser save the file under this name instead of
            // showing it inline.
            Response.AddHeader("content-disposition", "attachment;filename=" + fileName);

            // TransmitFile writes the file to the response without first loading it into memory;
            // the file name is appended directly to the mapped folder path.
            Response.TransmitFile(totPath + fileName);
            // End stops the rest of the page life cycle, so no page markup follows the file data.
            Response.End();
        }

        /// <summary>
        /// Same download pattern, using the Police upload folder and the police letter link.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            string totPath = Server.MapPath("~/Uploads/Police/");

            Response.Clear();
            string fileName = HttpUtility.HtmlDecode(lnkPolice.Text);
            Response.AddHeader("content-disposition", "attachment;filename=" + fileName);

            Response.TransmitFile(totPath + fileName);
            Response.End();
        }

        /// <summary>
        /// Same download pattern, using the height-related upload folder and its link.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            string totPath = Server.MapPath("~/Uploads/Tanesco/");

            Response.Clear();
            string fileName = HttpUtility.HtmlDecode(lnkTanesco.Text);
            Response.AddHeader("content-disposition", "attachment;filename=" + fileName);

            Response.TransmitFile(totPath + fileName);
            Response.End();
        }

        /// <summary>
        /// Same download pattern, using the Survey upload folder and the route report link.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            string totPath = Server.MapPath("~/Uploads/Survey/");

            Response.Clear();
            string fileName = HttpUtility.HtmlDecode(lnkRoute.Text);
            Response.AddHeader("content-disposition", "attachment;filename=" + fileName);

            Response.TransmitFile(totPath + fileName);
            Response.End();
        }

        /// <summary>
        /// Same download pattern, using the Advg upload folder and the advertisement link.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            string totPath = Server.MapPath("~/Uploads/Advg/");

            Response.Clear();
            string fileName = HttpUtility.HtmlDecode(lnkAdvg.Text);
            Response.AddHeader("content-disposition", "attachment;filename=" + fileName);

            Response.TransmitFile(totPath + fileName);
            Response.End();
        }

        /// <summary>
        /// Same download pattern, using the Drawings upload folder and the cargo drawings link.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            string totPath = Server.MapPath("~/Uploads/Drawings/");

            Response.Clear();
            string fileName = HttpUtility.HtmlDecode(lnkImages.Text);
            Response.AddHeader("content-disposition", "attachment;filename=" + fileName);

            Response.TransmitFile(totPath + fileName);
            Response.End();
        }


        /// <summary>
        /// Typed access to the master page, used on first load to set lbl_User. The cast throws an
        /// InvalidCastException if the page runs under a master of another type.
        /// </summary>
        public Default1_ops Master
        {
            get { return (Default1_ops)base.Master; }
        }
    }
}
