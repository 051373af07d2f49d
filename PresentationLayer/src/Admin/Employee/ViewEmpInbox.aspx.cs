/*
 * Shows one permit application to an employee whose session designation is DSE, and lets them
 * download its attachments. Page_Load reads the application id, status id and designation from the
 * query string into pID and locals. On the first request it fills labels, grids and fee totals
 * from the business layer and builds the dynamic axle, registration and escort text boxes. On
 * postbacks it rebuilds those controls, using label text kept in view state. The download handlers
 * and lnkModify_Click depend on pID, which Page_Load sets before any click event runs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
//user defined
using System.Configuration;
using System.IO;
using BusinessLayer;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using System.Data;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewEmpInbox : System.Web.UI.Page
    {

        /// <summary>
        /// Typed access to the master page, so lbl_User can be set on Default1_custom without a
        /// cast at each use.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }

        #region variables
        /// <summary>
        /// Database id of the application, decoded from the query string on every request; the row
        /// handlers, downloads and lnkModify_Click read it after Page_Load has set it.
        /// </summary>
        public long pID;
        /// <summary>
        /// Starts true and is cleared by ERegistration when the category calls for at least one
        /// escort vehicle; Page_Load then shows fsEscort.
        /// </summary>
        public bool flagE = true;
        /// <summary>
        /// Cleared when any of the six attachment names is non-empty, which makes fsAttach visible.
        /// </summary>
        public bool flagAC = true;
        /// <summary>
        /// Root folder for uploaded files, read from the FilePath app setting when the page is
        /// constructed; each download handler appends its own subfolder to it.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        #endregion

        /// <summary>
        /// Shared business objects that the fee block and both row handlers reuse for lookups in a
        /// single request.
        /// </summary>
        Surcharge sch = new Surcharge();
        BusinessLayer.BusinessEntities.Transporter.NewPermit viewPermit =new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        WeightTicketGVM wtg = new WeightTicketGVM();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response, so the ToString call below is not reached when
            // the session has no designation.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Only the exact designation "DSE" may stay on this page; any other logged-in user is
            // sent to the dashboard.
            if (Session["Designation"].ToString() != "DSE")
            {
                Response.Redirect("Dashboard.aspx");
            }
            int sID = 0;
            string desig = "";
            // Lets long comment text wrap inside the grid cells instead of widening the table.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
           
            #region Pre Execution

            // A missing or undecodable pID, SID or Desig parameter sends the user to the
            // dashboard, and the catch covers decode or number-conversion failures.
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (!string.IsNullOrEmpty(Request.QueryString["SID"]))
                {
                    sID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["SID"])));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (!string.IsNullOrEmpty(Request.QueryString["Desig"]))
                {
                    desig = Utility.DecodeFrom64(Request.QueryString["Desig"]);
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

            // The six download links write files straight into the response, so they must trigger
            // full postbacks rather than partial updates in an update panel.
            ScriptManager sManager = ScriptManager.GetCurrent(this.Page);
            sManager.RegisterPostBackControl(lnkTan);
            sManager.RegisterPostBackControl(lnkPolice);
            sManager.RegisterPostBackControl(lnkRoute);
            sManager.RegisterPostBackControl(lnkTanesco);
            sManager.RegisterPostBackControl(lnkAdvg);
            sManager.RegisterPostBackControl(lnkImages);

            // Controls added at run time are not kept between requests and must be rebuilt before
            // their values and FindControl lookups are used. lblAC and lblWidth keep their text
            // through view state, so empty text means the first load has not yet filled them and
            // there is nothing to rebuild.
            if (Page.IsPostBack && lblAC.Text.Length > 0)
            {
                dynamicTextboxes();
                dynamicRegistration();
            }
            if (Page.IsPostBack && lblWidth.Text.Length > 0)
            {
                ERegistration();
            }
            
            // Everything below runs only on the first request; on postbacks the labels and grids
            // come back from view state.
            if (!IsPostBack)
            {
                AddComments CO = new AddComments();
                NewPermit np = new NewPermit();
                VehicleRegistration vr = new VehicleRegistration();
                BusinessLayer.BusinessEntities.Admin.P_Vehicle pv = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                BusinessLayer.BusinessEntities.Admin.Vehicle V = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                EVRegistration EVR = new EVRegistration();
                Cargo cd = new Cargo();
                PermitAmount pAmount = new PermitAmount();
                BusinessLayer.BusinessEntities.Transporter.Permit per = new BusinessLayer.BusinessEntities.Transporter.Permit();
                
                gvComments.DataSource = CO.CheckComments(pID);
                gvComments.DataBind();

                // Main application record. When it is null, only the comments grid and designation
                // label are filled and the rest of the page stays empty.
                NewPermit APPSNO = viewPermit.GePDetails(pID);
                Master.lbl_User = Session["EFullName"].ToString();
                lbldesi.Text = Session["Designation"].ToString() + " - " + desig + " ";


                if (APPSNO != null)
                {
                    List<EVRegistration> eVreg = EVR.GetEReg(APPSNO.Permit_Application_No);
                    List<WeightTicketAxel> Chktw = wta.CheckPDetails(APPSNO.Permit_Application_No);

                    // Breadcrumb links that pass the same pID, SID and Desig back through
                    // Utility.GetEncryptedData, so they reopen this page or the inbox with the
                    // same context.
                    lblview1.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewEmpInbox.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "&SID=" + Utility.GetEncryptedData(sID.ToString()) + "&Desig=" + Utility.GetEncryptedData(desig.ToString()) + "'>View Employee Application</a>";
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='EmpInbox.aspx?SID=" + Utility.GetEncryptedData(sID.ToString()) + "&Desig=" + Utility.GetEncryptedData(desig.ToString()) + "'>Employee Inbox</a>";

                    // The fee fieldset appears only for these three statuses; the fee block
                    // further down uses the same three to decide whether stored rates or the
                    // current rates apply.
                    if (APPSNO.Status == "Approved for Payment" || APPSNO.Status == "Fee Paid" || APPSNO.Status=="Issued Permit")
                    {
                        fsFee.Visible = true;
                    }
                    else
                    {
                        fsFee.Visible = false;
                    }

                    lblCtype.Text = APPSNO.Cargo_Type;
                    // Cargo_Type holds a numeric vehicle category id, so it is parsed to look up
                    // the vehicle name; a non-numeric value would throw here.
                    BusinessLayer.BusinessEntities.Admin.P_Vehicle PV = pv.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = PV.Vehicle_Name;

                    cd = cd.EditCargo(APPSNO.Cargo_Name);
                    if (cd != null)
                    {
                        lblCName.Text = cd.Cargo_Name.ToString();
                    }

                    lblCDetails.Text = APPSNO.Cargo_Details;
                    lblapp.Text = APPSNO.Permit_Application_No;

                    lblAC.Text = APPSNO.Axel_Configuration;
                    lblWT.Text = string.Format("{0:n0}", APPSNO.Total_Weight);

                    DateTime theDate = APPSNO.Application_Date;
                    string sDate = theDate.ToShortDateString();
                    // Posted date is shown day first with 12-hour clock hours.
                    lblADate.Text = string.Format("{0:dd/MM/yyyy hh:mm:ss}", APPSNO.Posted_Date);
                    
                    // A default DateTime prints as 1/1/0001 under a month/day/year short date
                    // pattern, and that case leaves the journey date blank rather than showing a
                    // year-one date.
                    if (sDate == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = APPSNO.Application_Date.ToShortDateString();
                    }
                    lblFrom.Text = APPSNO.Route_From;
                    lblTo.Text = APPSNO.Route_To;
                    lblVia.Text = APPSNO.Route_Via;
                    lblLength.Text = Convert.ToString(APPSNO.Total_Length);
                    lblHeight.Text = Convert.ToString(APPSNO.Total_Height);
                    lblWidth.Text = Convert.ToString(APPSNO.Total_Width);


                    lnkImages.Text = APPSNO.Cargo_Drawings;
                    lnkTan.Text = APPSNO.Weight_Ticket;
                    lnkPolice.Text = APPSNO.Letter_Trafic_Police;

                    lblNOP.Text = APPSNO.No_Polices.ToString();
                    lblNOV.Text = APPSNO.No_Vehicles.ToString();

                    lnkTanesco.Text = APPSNO.Tanesco_Required;
                    lnkRoute.Text = APPSNO.Survey_Route_Report;
                    lnkAdvg.Text = APPSNO.Advertisement;
                    // Any single non-empty document name is enough to make the attachments
                    // fieldset visible.
                    if (!string.IsNullOrEmpty(APPSNO.Cargo_Drawings) || !string.IsNullOrEmpty(APPSNO.Weight_Ticket) || !string.IsNullOrEmpty(APPSNO.Letter_Trafic_Police) || !string.IsNullOrEmpty(APPSNO.Survey_Route_Report) || !string.IsNullOrEmpty(APPSNO.Advertisement) || !string.IsNullOrEmpty(APPSNO.Tanesco_Required))
                    {
                        flagAC = false;
                    }
                    if (!flagAC)
                    {
                        fsAttach.Visible = true;
                    }

                    if (!string.IsNullOrEmpty(APPSNO.Cargo_Drawings))
                    {
                        trDraw.Visible = true;
                        trgDraw.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(APPSNO.Weight_Ticket))
                    {
                        trWeight.Visible = true;
                        trgWeight.Visible = true;
                    }
                    decimal Width = decimal.Parse(lblWidth.Text);
                    float Height = float.Parse(lblHeight.Text);

                    // The axle weight and registration boxes must exist before the loops below
                    // fill them by ID, or FindControl would return null.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                    }
                    // Starts at 0 to match the lblWeight0, lblWeight1 IDs that dynamicTextboxes
                    // assigns. For example, three weight records fill lblWeight0 to lblWeight2 in
                    // list order.
                    int i = 0;
                    #region Dynamic Weights

                    if (Chktw != null)
                    {
                        foreach (WeightTicketAxel W in Chktw)
                        {

                            string Axelweights = string.Format("{0:n0}", W.Axel_Actual_Weight);
                            TextBox lblAAW = (TextBox)phPermit.FindControl("lblWeight" + i);
                            lblAAW.Text = Axelweights;

                            i = i + 1;
                        }
                    }
                    #endregion

                    // Registration numbers for this category and application; i1 starts at 1
                    // because dynamicRegistration numbers its boxes lblVR1 upward.
                    List<VehicleRegistration> VR = vr.GetVehicleReg(int.Parse(lblCtype.Text), APPSNO.Permit_Application_No);
                    {
                        int i1 = 1;
                        #region Dynamic VR

                        if (VR != null)
                        {
                            foreach (VehicleRegistration v in VR)
                            {
                                TextBox vReg = (TextBox)phAxel.FindControl("lblVR" + i1);
                                vReg.Text = v.Registration_No;
                                i1 = i1 + 1;
                            }
                        }
                        #endregion

                        // Builds the escort rows before they are filled below, and sets flagE when
                        // the category needs escorts.
                        ERegistration();
                        if (!flagE)
                        {
                            fsEscort.Visible = true;
                        }
                        CategoryDetails cD = new CategoryDetails();
                        Tanesco_Height TH = new Tanesco_Height();
                        // Category settings keyed by the application's escort vehicle count. They
                        // decide which police, route survey and advertisement rows show and
                        // whether the escort placeholder is visible.
                        CategoryDetails G_CD = cD.CheckCategoryDetailsByNo(APPSNO.No_Of_Escor_Veh);
                        Tanesco_Height G_TH = TH.GetVHeight();
                        if (G_TH != null)
                        {
                            float Eheight = (float)G_TH.Height;
                        }
                        if (!string.IsNullOrEmpty(APPSNO.Tanesco_Required))
                        {
                            trTanesco.Visible = true;
                            trgTanesco.Visible = true;
                        }
                        else
                        {
                            trTanesco.Visible = false;
                            trgTanesco.Visible = false;
                        }
                        if (G_CD != null)
                        {
                            int i2 = 1;
                            #region Dynamic EVR

                            if (eVreg != null)
                            {
                                // i2 advances only when the vehicle lookup succeeds, so an unknown
                                // vehicle id does not leave an empty ddlEType/txtEVR pair in the
                                // middle.
                                foreach (EVRegistration E in eVreg)
                                {
                                    BusinessLayer.BusinessEntities.Admin.Vehicle v = V.EditVehicle(E.Vehicle_SNO);
                                    if (v != null)
                                    {
                                        TextBox EType = (TextBox)phEscort.FindControl("ddlEType" + i2);
                                        EType.Text = Convert.ToString(v.Vehicle_Name);

                                        TextBox EVRTxt = (TextBox)phAxel.FindControl("txtEVR" + i2);
                                        EVRTxt.Text = E.Registration_No;
                                        i2 = i2 + 1;
                                    }
                                }
                            }


                            #endregion

                            // Compared to the exact lowercase "yes"; any other value, including
                            // "Yes", hides the police letter rows and the police and vehicle
                            // counts.
                            if (G_CD.Letter_Trafic_Police == "yes")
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
                            if (G_CD.Survey_Route_Report == "yes")
                            {
                                trRoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trRoute.Visible = false;
                                trgRoute.Visible = false;
                            }
                            if (G_CD.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                            }
                            if (G_CD.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                            {
                                phEscort.Visible = false;
                            }
                        }
                        #region SurchargeGV


                        // Fetches the application number again by id to bind the axle and gross
                        // vehicle mass grids and to find the weight ticket.
                        NewPermit ApplNo = np.GetAppNo((int)pID);

                        string Appno = ApplNo.Permit_Application_No;
                        gvSurcharge.DataSource = wta.GetAxels(Appno);
                        gvSurcharge.DataBind();

                        gvGVM.DataSource = wtg.GetGVM(Appno);
                        gvGVM.DataBind();

                        // The weight ticket for this application; without one neither fee branch
                        // runs and the fee labels keep their markup defaults.
                        WeightTicketGVM WN = wtg.GetWeightNo(Appno);
                        


                        #region Fee Calculation
                        // Paid, issued or approved applications are priced with the fee and
                        // surcharge records stored for the application, so later rate changes do
                        // not alter a settled amount.
                        if (APPSNO.Status == "Fee Paid" || APPSNO.Status == "Issued Permit" || APPSNO.Status == "Approved for Payment")
                        {
                            if (WN != null)
                            {
                                long Amount = 0;
                                decimal SurchargeAmount = 0;
                                long SCharge = 0;
                                long Weight_Ticket_ID = WN.Weight_Ticket_SNo;

                                // Stored pricing references for the application. When it is
                                // missing, Amount and SCharge stay 0 and only the raw surcharge
                                // total is shown.
                                WeightTicketGVM F = wtg.GetDFHS(Appno);

                                PermitAmount FeeGV = F != null ? pAmount.EditFee(F.PFee) : null;
                                if (FeeGV != null)
                                {
                                    Amount = FeeGV.Fee;
                                }

                                Surcharge SurGV = F != null ? sch.EditSurcharge(F.PSurcharge) : null;
                                if (SurGV != null)
                                {
                                    SCharge = SurGV.S_Surcharge;
                                }

                                // Total surcharge figure for the weight ticket; it is multiplied
                                // by the stored rate only when that rate is positive.
                                WeightTicketAxel SA = wta.GetTotalSurcharge(Weight_Ticket_ID);

                                SurchargeAmount = SA.Axel_GVM_Surcharge;
                                if (SCharge > 0)
                                {
                                    SurchargeAmount = SurchargeAmount * SCharge;
                                }

                                // For example, Amount 500, total surcharge 2.5 and SCharge 100
                                // give SurchargeAmount 250 and a total shown as 750.00 USD. With
                                // SCharge 0 the total would be 502.50.
                                decimal TotalFee = Amount + SurchargeAmount;
                                lblPFee.Text = string.Format("{0:n0}", Amount);
                                lblSF.Text = string.Format("{0:n2}", SurchargeAmount);
                                lblTF.Text = string.Format("{0:n2}", TotalFee) + " USD";

                            }
                            
                        }
                        else if (WN != null)
                        {
                            // Applications not yet approved are priced with the current global
                            // surcharge rate and permit fee, so the figure can change until
                            // approval.
                            WeightTicketAxel WTA = wta.GetSurchargeRate();
                            long Surcharge_Rate = WTA.Surcharge_Rate;

                            long Weight_Ticket_ID = WN.Weight_Ticket_SNo;

                            WeightTicketGVM W = wtg.GetPFee();
                            long PermitFee = W.Permit_Fee;

                            WeightTicketAxel SC = wta.GetTotalSurcharge(Weight_Ticket_ID);

                            decimal SurchargeAmount = SC.Axel_GVM_Surcharge;

                            // For example, a surcharge total of 1.2 at rate 300 gives 360.00, and
                            // with a permit fee of 1000 the total is 1,360.00 USD.
                            SurchargeAmount = SurchargeAmount * Surcharge_Rate;

                            decimal TotalFee = PermitFee + SurchargeAmount;
                            lblPFee.Text = string.Format("{0:n0}", PermitFee);
                            lblSF.Text = string.Format("{0:n2}", SurchargeAmount);
                            lblTF.Text = string.Format("{0:n2}", TotalFee) + " USD";
                        }

                        #endregion
                        #endregion

                    }
                }

            }
        }

        /// <summary>
        /// Recomputes each data row's surcharge cell as weight times rate, then reformats all five
        /// numeric cells. Cells 1 to 5 must hold plain numbers that parse in the current culture,
        /// or the parse throws while the row is bound.
        /// </summary>
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long Surcharge_Rate; 

                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                //KG
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];

                int TAW = int.Parse(cell1.Text);
                int LAW = int.Parse(cell2.Text);
                int AL = int.Parse(cell3.Text);
                decimal Weight = decimal.Parse(cell4.Text);
                decimal SVat = decimal.Parse(cell5.Text); 


                // The application is read again for each row to choose which rate applies.
                NewPermit app = viewPermit.GePDetails(pID);
                if (app != null)
                {

                    // The current global rate is the default; for paid, issued or approved
                    // applications the stored surcharge record replaces it when one exists.
                    WeightTicketAxel PR = wta.GetSurchargeRate();
                    Surcharge_Rate = PR.Surcharge_Rate;
                    if (app.Status == "Fee Paid" || app.Status == "Issued Permit" || app.Status == "Approved for Payment")
                    {
                        WeightTicketGVM F = wtg.GetDFHS(app.Permit_Application_No);
                        if (F != null)
                        {
                            Surcharge SurGV = sch.EditSurcharge(F.PSurcharge);
                            if (SurGV != null)
                            {
                                Surcharge_Rate = SurGV.S_Surcharge;
                            }


                            // If the stored pricing record is missing under a settled status, this
                            // line is skipped and SVat keeps the value bound from the data.
                            SVat = Weight * Surcharge_Rate;
                        }
                    }
                    else
                    {

                        // For example, a weight of 1,200.5 at rate 3 gives 3,601.50 in the last
                        // cell.
                        SVat = Weight * Surcharge_Rate;
                    }




                }

                // Formatting is done after parsing, so the cells show thousands separators, for
                // example 12000 becomes 12,000 and a weight of 1200.5 becomes 1,200.50.
                cell1.Text = string.Format("{0:n0}", TAW);
                cell2.Text = string.Format("{0:n0}", LAW);
                cell3.Text = string.Format("{0:n0}", AL);
                cell4.Text = string.Format("{0:n2}", Weight);
                cell5.Text = string.Format("{0:n2}", SVat);

            }
        }

        /// <summary>
        /// Same calculation as schRowDataBound, applied to the gross vehicle mass rows, so both
        /// grids price a kilogram at the same rate.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long Surcharge_Rate; 

                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                //KG
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];

                int TAW = int.Parse(cell1.Text);
                int LAW = int.Parse(cell2.Text);
                int AL = int.Parse(cell3.Text);
                decimal Weight = decimal.Parse(cell4.Text);
                decimal SVat = decimal.Parse(cell5.Text);

                NewPermit app = viewPermit.GePDetails(pID);
                if (app != null)
                {

                    WeightTicketAxel PR = wta.GetSurchargeRate();
                    Surcharge_Rate = PR.Surcharge_Rate;
                    if (app.Status == "Fee Paid" || app.Status == "Issued Permit" || app.Status == "Approved for Payment")
                    {
                        WeightTicketGVM F = wtg.GetDFHS(app.Permit_Application_No);
                        if (F != null)
                        {
                            Surcharge SurGV = sch.EditSurcharge(F.PSurcharge);
                            if (SurGV != null)
                            {
                                Surcharge_Rate = SurGV.S_Surcharge;
                            }


                            SVat = Weight * Surcharge_Rate;
                        }
                    }
                    else
                    {

                        SVat = Weight * Surcharge_Rate;
                    }
                } 

                cell1.Text = string.Format("{0:n0}", TAW);
                cell2.Text = string.Format("{0:n0}", LAW);
                cell3.Text = string.Format("{0:n0}", AL);
                cell4.Text = string.Format("{0:n2}", Weight);
                cell5.Text = string.Format("{0:n2}", SVat);

            }
        }

        #region Event
        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            // Passes pID on to the schedules page after running it through
            // Utility.GetEncryptedData.
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// The grid has no stored data source between requests, so the comments are queried again
        /// and rebound after the page index changes.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments CO = new AddComments();
            gvComments.DataSource = CO.CheckComments(pID);
            gvComments.DataBind();
        }

        #endregion

        #region Dynamic Controls

        /// <summary>
        /// Adds one disabled weight box per axle to phPermit, with IDs lblWeight0 upward. The same
        /// IDs must be created on every request so that Page_Load can fill them and view state can
        /// restore them.
        /// </summary>
        public void dynamicTextboxes()
        {

            AxelDetails ax = new AxelDetails();
            long axno;
            long ct = int.Parse(lblCtype.Text);


            // Number of axles for this vehicle category and axle configuration text; a null result
            // adds no boxes. For example, No_Axels 4 creates lblWeight0 to lblWeight3, each
            // followed by a Kg label and a spacer.
            AxelDetails G_AD = ax.AxelCount(ct, lblAC.Text.Trim());
            if (G_AD != null)
            {
                axno = G_AD.No_Axels;
                for (int i = 0; i < axno; i++)
                {
                    TextBox ir = new TextBox();
                    Label il = new Label();

                    ir.Width = Unit.Pixel(60);
                    ir.ID = "lblWeight" + i;
                    il.ID = "lblWt" + i;
                    ir.Enabled = false;
                    il.Text = "&nbsp;Kg";
                    phPermit.Controls.Add(ir);
                    phPermit.Controls.Add(il);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                }
            }
        }

        /// <summary>
        /// Adds one labelled registration row to phAxel per registration the category expects, each
        /// followed by a 10-pixel spacer row. Box IDs run from lblVR1 so that Page_Load's i1
        /// counter lines up with them.
        /// </summary>
        public void dynamicRegistration()
        {
            BusinessLayer.BusinessEntities.Admin.P_Vehicle Veh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
            BusinessLayer.BusinessEntities.Admin.P_Vehicle CP = Veh.RegCount(int.Parse(lblCtype.Text));
            if (CP != null)
            {
                long Count = CP.NO_Registrations;

                // Runs from 1 to Count inclusive. For example, Count 3 gives one Vehicle
                // Registration row and two Trailer Registration rows, six rows in all with the
                // spacers.
                for (int i = 1; i < Count + 1; i++)
                {
                    // Create the table row and cells on the fly
                    TableRow VReg = new TableRow();
                    TableRow temp1 = new TableRow();
                    TableRow VReg5 = new TableRow();
                    TableRow temp2 = new TableRow();
                    TextBox VReg2 = new TextBox();
                    Label VReg1 = new Label();

                    TableCell VReg3 = new TableCell();
                    TableCell VReg4 = new TableCell();
                    TableCell VReg6 = new TableCell();
                    TableCell temp3 = new TableCell();
                    TableCell temp4 = new TableCell();
                    TableCell temp5 = new TableCell();
                    TableCell temp6 = new TableCell();
                    TableCell temp7 = new TableCell();

                    VReg3.Width = Unit.Percentage(40);


                    if (i > 1)
                    {
                        VReg3.Text = "Trailer Registration";
                    }
                    else
                    {
                        VReg3.Text = "Vehicle Registration";
                    }
                    VReg4.Width = Unit.Percentage(60);
                    VReg4.Controls.Add(VReg2);
                    VReg2.ID = "lblVR" + i;
                    VReg2.Enabled = false;
                    VReg2.Width = Unit.Pixel(190);



                    // Add cells to the row, and rows to the table
                    VReg.Controls.Add(VReg3);
                    VReg.Controls.Add(VReg4);

                    temp3.Width = Unit.Percentage(40);
                    temp3.Height = Unit.Pixel(10);
                    temp4.Width = Unit.Percentage(60);

                    temp1.Controls.Add(temp3);
                    temp1.Controls.Add(temp4);

                    phAxel.Controls.Add(VReg);
                    phAxel.Controls.Add(temp1);




                }
            }
        }

        public void dynamicVehicles()
        {
            decimal Width = decimal.Parse(lblWidth.Text);
            CategoryDetails cD = new CategoryDetails();
            NewPermit App = viewPermit.GePDetails(pID);
            CategoryDetails G_CD = cD.CheckCategoryDetailsByNo(App.No_Of_Escor_Veh);
            int n = 0;

            if (G_CD != null)
            {
                n = (int)G_CD.No_Of_Escor_Veh;
                if (n > 0)
                {
                    for (int i = 1; i < n + 1; i++)
                    {

                        DropDownList EType = (DropDownList)phEscort.FindControl("ddlEType" + i);

                        EType.Items.Clear();
                        EType.Items.Add(new ListItem("Select Escort Type", ""));
                        BusinessLayer.BusinessEntities.Admin.Vehicle Vs = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                        List<BusinessLayer.BusinessEntities.Admin.Vehicle> vList = Vs.GetVehicles();
                        if (vList != null)
                        {
                            foreach (BusinessLayer.BusinessEntities.Admin.Vehicle V in vList)
                            {
                                EType.Items.Add(new ListItem(V.Vehicle_Name, Convert.ToString(V.SNO)));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the disabled escort fields in phEscort, four table rows per escort vehicle. The
        /// rows are a type row with box ddlEType{i}, a spacer, a registration row with box
        /// txtEVR{i}, and a second spacer. Page_Load calls it on the first request and on each
        /// postback, so the IDs stay the same between requests.
        /// </summary>
        public void ERegistration()
        {
            decimal Width = decimal.Parse(lblWidth.Text);
            CategoryDetails cD = new CategoryDetails();
            NewPermit App = viewPermit.GePDetails(pID);
            // The escort count comes from the category settings, not straight from the
            // application. A null result, or a count of 0, adds no rows and leaves flagE true.
            CategoryDetails G_CD = cD.CheckCategoryDetailsByNo(App.No_Of_Escor_Veh);
            int n = 0;

            if (G_CD != null)
            {
                n = (int)G_CD.No_Of_Escor_Veh;
                if (n > 0)
                {
                    flagE = false;
                    // Numbering starts at 1 so that the labels read Vehicle Registration 1, 2 and
                    // so on. For example, n = 2 adds eight rows.
                    for (int i = 1; i < n + 1; i++)
                    {
                        // Create the table row and cells on the fly
                        TableRow EReg = new TableRow();
                        TableRow temp1 = new TableRow();
                        TableRow EReg5 = new TableRow();
                        TableRow temp2 = new TableRow();

                        TextBox EReg1 = new TextBox();
                        TextBox EReg2 = new TextBox();

                        TableCell ETtxt = new TableCell();
                        TableCell ETd1 = new TableCell();
                        TableCell ETtd2 = new TableCell();
                        TableCell temp3 = new TableCell();
                        TableCell temp4 = new TableCell();
                        TableCell temp5 = new TableCell();
                        TableCell temp6 = new TableCell();
                        TableCell temp7 = new TableCell();
                        TableCell temp8 = new TableCell();
                        TableCell temp9 = new TableCell();
                        TableCell temp10 = new TableCell();

                        TableCell ETr = new TableCell();
                        TableCell ERtxt = new TableCell();
                        TableCell ERd1 = new TableCell();
                        TableCell ERtd2 = new TableCell();
                        TableCell ERr = new TableCell();

                        ETtxt.Width = Unit.Percentage(10);
                        ETd1.Width = Unit.Percentage(40);
                        ETd1.Text = "Escort Vehicle Type";
                        ETtd2.Width = Unit.Percentage(60);
                        ETtd2.Controls.Add(EReg1);
                        EReg1.ID = "ddlEType" + i;
                        EReg1.Enabled = false;
                        EReg1.Width = Unit.Pixel(190);
                        ETr.Width = Unit.Percentage(10);

                        // Add cells to the row, and rows to the table
                        EReg.Controls.Add(ETd1);
                        EReg.Controls.Add(ETtd2);

                        temp5.Width = Unit.Percentage(10);
                        temp5.Height = Unit.Pixel(10);
                        temp6.Width = Unit.Percentage(40);
                        temp6.Height = Unit.Pixel(10);
                        temp7.Width = Unit.Percentage(60);
                        temp10.Width = Unit.Percentage(10);
                        temp2.Controls.Add(temp6);
                        temp2.Controls.Add(temp7);

                        ERtxt.Width = Unit.Percentage(10);
                        ERd1.Width = Unit.Percentage(40);
                        ERd1.Text = "Vehicle Registration " + i;
                        ERtd2.Width = Unit.Percentage(60);
                        ERtd2.Controls.Add(EReg2);
                        EReg2.ID = "txtEVR" + i;
                        EReg2.Enabled = false;
                        EReg2.Width = Unit.Pixel(190);
                        ERr.Width = Unit.Percentage(10);

                        // Add cells to the row, and rows to the table
                        EReg5.Controls.Add(ERd1);
                        EReg5.Controls.Add(ERtd2);

                        temp3.Width = Unit.Percentage(10);
                        temp3.Height = Unit.Pixel(10);
                        temp4.Width = Unit.Percentage(40);
                        temp4.Height = Unit.Pixel(10);
                        temp8.Width = Unit.Percentage(60);
                        temp9.Width = Unit.Percentage(10);
                        temp1.Controls.Add(temp4);
                        temp1.Controls.Add(temp8);

                        phEscort.Controls.Add(EReg);
                        phEscort.Controls.Add(temp2);
                        phEscort.Controls.Add(EReg5);
                        phEscort.Controls.Add(temp1);

                    }
                }
            }
        }

        #endregion

        #region DownloadFiles

        /// <summary>
        /// Sends the weight ticket file named in lnkTan's text from the Weight subfolder. The other
        /// five download handlers follow the same pattern with their own subfolder and stored
        /// content type.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit o = new NewPermit();
            NewPermit d = o.GePDetails(pID);
            if (d != null)
            {
                string filePath = f_Path + "/Weight/";
                // Stops without writing anything when the link text resolves to a path outside the
                // subfolder.
                if (!IsInsideFolder(filePath, lnkTan.Text))
                {
                    return;
                }
                // Clears buffered page output so that only the file bytes go into the response.
                Response.Clear();
                // A stored content type opens the file inline with that type. Without one, the
                // file is sent as a generic binary attachment and streamed with TransmitFile
                // rather than read fully into memory.
                if (d.Weight_CT != null)
                {
                    Response.ContentType = d.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    byte[] Contents = File.ReadAllBytes(filePath + lnkTan.Text);
                    Response.BinaryWrite(Contents);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(filePath + lnkTan.Text);
                }
                // Ends the response so the page's HTML is not appended after the file.
                Response.End();
            }

        }

        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit o = new NewPermit();
            NewPermit d = o.GePDetails(pID);
            if (d != null)
            {
                string filePath = f_Path + "/Police/";
                if (!IsInsideFolder(filePath, lnkPolice.Text))
                {
                    return;
                }
                Response.Clear();
                if (d.Police_CT != null)
                {
                    Response.ContentType = d.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    byte[] Contents = File.ReadAllBytes(filePath + lnkPolice.Text);
                    Response.BinaryWrite(Contents);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(filePath + lnkPolice.Text);
                }
                Response.End();
            }
        }

        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit o = new NewPermit();
            NewPermit d = o.GePDetails(pID);
            if (d != null)
            {
                string filePath = f_Path + "/Tanesco/";
                if (!IsInsideFolder(filePath, lnkTanesco.Text))
                {
                    return;
                }
                Response.Clear();
                if (d.Tanesco_CT != null)
                {
                    Response.ContentType = d.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    byte[] Contents = File.ReadAllBytes(filePath + lnkTanesco.Text);
                    Response.BinaryWrite(Contents);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(filePath + lnkTanesco.Text);
                }
                Response.End();
            }
        }

        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit o = new NewPermit();
            NewPermit d = o.GePDetails(pID);
            if (d != null)
            {
                string filePath = f_Path + "/Survey/";
                if (!IsInsideFolder(filePath, lnkRoute.Text))
                {
                    return;
                }
                Response.Clear();
                if (d.Survey_CT != null)
                {
                    Response.ContentType = d.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    byte[] Contents = File.ReadAllBytes(filePath + lnkRoute.Text);
                    Response.BinaryWrite(Contents);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(filePath + lnkRoute.Text);
                }
                Response.End();
            }
        }

        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit o = new NewPermit();
            NewPermit d = o.GePDetails(pID);
            if (d != null)
            {
                string filePath = f_Path + "/Advg/";
                if (!IsInsideFolder(filePath, lnkAdvg.Text))
                {
                    return;
                }
                Response.Clear();
                if (d.Advg_CT != null)
                {
                    Response.ContentType = d.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    byte[] Contents = File.ReadAllBytes(filePath + lnkAdvg.Text);
                    Response.BinaryWrite(Contents);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(filePath + lnkAdvg.Text);
                }
                Response.End();
            }
        }

        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit o = new NewPermit();
            NewPermit d = o.GePDetails(pID);
            if (d != null)
            {
                string filePath = f_Path + "/Drawings/";
                if (!IsInsideFolder(filePath, lnkImages.Text))
                {
                    return;
                }
                Response.Clear();
                if (d.Drawings_CT != null)
                {
                    Response.ContentType = d.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    byte[] Contents = File.ReadAllBytes(filePath + lnkImages.Text);
                    Response.BinaryWrite(Contents);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(filePath + lnkImages.Text);
                }
                Response.End();
            }

        }
        /// <summary>
        /// Resolves both the folder and the combined folder-plus-name path to full paths. It
        /// returns true only when the file path starts with the folder path, comparing without
        /// regard to case. The trailing separator keeps a sibling folder such as Weight2 from
        /// matching Weight. For example, D:\Data/Weight/ with ..\x.pdf resolves to D:\Data\x.pdf,
        /// which is outside D:\Data\Weight\, so the result is false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string fileName)
        {
            string basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(folder + fileName);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        /// <summary>
        /// Marks the permit as wanting modification in four writes: the application status, an
        /// applicant comment, the comment routing status, then the permit's own status. It finishes
        /// by sending the user to the dashboard. Session["Contact"] must be set, or the ToString
        /// call throws after the status update has already been written.
        /// </summary>
        protected void lnkModify_Click(object sender, EventArgs e)
        {
            AddComments ED = new AddComments();
            NewPermit NP = new NewPermit();
            ApplicationStatus ASS = new ApplicationStatus();

            BusinessLayer.BusinessEntities.Transporter.Permit p = new BusinessLayer.BusinessEntities.Transporter.Permit();


            NewPermit ND = NP.GePDetails(pID);
            if (ND != null)
            {
                // NP serves as both the lookup object and the update carrier; only the id and new
                // status are set on it before UpdateStatus.
                NP.Application_No = pID;
                NP.Status = "Applicant want to Modify issued Permit";

                
                NP.UpdateStatus(NP);
               
                // Ids of 0 are written together with Applicant as the designation, source and
                // giver of the comment.
                ED.Emp_Detail_ID = 0;
                ED.Application_No = ND.Application_No;
                ED.Transporter_ID = ND.Transporter_ID;
                ED.Comments = "Applicant want to Modify issued Permit";
                ED.FullName = Session["Contact"].ToString();
                ED.Designation = "Applicant";
                ED.Status = "Applicant want to Modify issued Permit";
                ED.Status_ID = 0;
                ED.Comments_Given = "Applicant";
                ED.Comments_From = "Applicant";

                ED.InsertComments(ED);

                ASS.Application_No = pID;
                ASS.Status = "Applicant";
                ASS.Status_ID = 0;
                ASS.Comments_From = "Applicant";
                // Sets the comment routing back to the applicant, with Comments_Return set to yes.
                ASS.Comments_Return = "yes";

                ASS.UpdateComments(ASS);

                // The permit row is found by the same id, and its application number keys the
                // status update that follows.
                BusinessLayer.BusinessEntities.Transporter.Permit A = p.GetApplication((int)pID);

                string  PermitAppNo = A.Permit_Application_No;

                p.Permit_Application_No = PermitAppNo; 
                // Status is written as the literal string "false".
                p.Status = "false";
                p.UpdatePermitStatus(p);

                Response.Redirect("Dashboard.aspx");
            }
        }
    }
}
