/*
 * Loads the employee view of a single permit application. It sends visitors without a login back
 * to the start page, decodes the application id from the query string, stamps the employee's
 * activity time, and lets staff who are not "Active" in through the status gate only when the
 * application's status matches their session status. On a first load it fills the navigation
 * links, comments and weight grids, the fee summary, application details, attachments,
 * registrations and escort rows. It also shows each workflow button that the screen rights for the
 * working designation allow. Page fields such as pID, designation, desg, assu, flagAC and flagE
 * carry state between this method and the helper methods it calls (dynamicTextboxes,
 * dynamicRegistration, dynamicHorseAttachments, ERegistration).
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using BusinessLayer;
using BusinessLayer.BusinessEntities.Transporter;

using System.Web.UI.DataVisualization.Charting;

using System.Net.NetworkInformation;
using PresentationLayer.Common;
using MySql.Data.MySqlClient;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Runs every request in a fixed order: login check, client scripts for the buttons, pID
        /// decoding, the status gate, rebuilding of generated controls on postback, and then the
        /// first-load data fill. The later steps read pID and the session values that the earlier
        /// steps check or set.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Without EFullName in the session the user is sent to the start page.
            // Response.Redirect(url) ends the response by default, so none of the later session
            // reads run for a visitor who is not logged in.
            if (Session["EFullName"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Lets long unbroken comment text wrap inside the grid cells instead of stretching the
            // table.
            gvComments.Attributes.Add("style", "word-break:break-all; " + "word-wrap:break-word");

            // Each action button disables itself in the browser and then raises its own postback
            // through the reference returned by GetPostBackEventReference. The explicit call is
            // needed because a disabled button no longer submits the form. The disable step is
            // what stops a second click from posting the same workflow action twice.
            btnFALE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFALE, null) + ";");
            btnFADS.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFADS, null) + ";");
            btnFSE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFSE, null) + ";");
            btnRALC.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRALC, null) + ";");
            btnFDSE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFDSE, null) + ";");
            btnRALE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRALE, null) + ";");
            btnAPermit.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnAPermit, null) + ";");
            btnVPermit.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnVPermit, null) + ";");
            btnVReceipt.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnVReceipt, null) + ";");

            // Same disable-then-postback wiring for the approval, forward and return buttons of
            // the upper workflow levels.
            btnApprove.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnApprove, null) + ";");
            btnFDPS.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFDPS, null) + ";");
            btnFPS.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFPS, null) + ";");
            btnRADS.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRADS, null) + ";");
            btnRSE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRSE, null) + ";");
            btnDSERT.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnDSERT, null) + ";");
            btnRDSE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRDSE, null) + ";");
            btFDM.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btFDM, null) + ";");
            btnFM.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFM, null) + ";");
            btnRPS.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRPS, null) + ";");
            btnRDM.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRDM, null) + ";");

            // Any failure while decoding pID, whether bad base64 or a non-numeric result, sends
            // the user to the dashboard. Every later lookup depends on a valid pID.
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The query value is base64-decoded by the business layer and converted to an
                    // int. For example, a pID parameter that decodes to "42" gives pID = 42.
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                else
                    Response.Redirect("Dashboard.aspx");
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
            // Assumes Designation is present in the session. ToString on a missing value would
            // throw here.
            dnation = Session["Designation"].ToString();


            //check status of employee
            BusinessLayer.BusinessEntities.Employee.UserDetails basUD = new BusinessLayer.BusinessEntities.Employee.UserDetails();
            // Records the current activity time for the logged-in employee before any other check
            // runs.
            basUD.Emp_Details_ID = Int32.Parse(Session["EID"].ToString());
            basUD.UpdateTime(basUD);

            BusinessLayer.BusinessEntities.Employee.UserDetails basUDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
            string basStatus = "";

            // appStatus stays 0 when no status row exists for pID, so the gate below then compares
            // 0 with the session status.
            long appStatus = 0;
            // The session Status is parsed as an int and widened to long so it can be compared
            // directly with the application's StatusID.
            long session = int.Parse(Session["Status"].ToString());
            BusinessLayer.BusinessEntities.Transporter.NewPermit basPermit = viewPermit.GetStatus(pID);
            if (basPermit != null)
            {
                appStatus = basPermit.StatusID;
            }


            // Registering these link buttons as postback controls makes their clicks cause a full
            // page postback instead of an asynchronous partial update.
            System.Web.UI.ScriptManager sc = System.Web.UI.ScriptManager.GetCurrent(this.Page);
            sc.RegisterPostBackControl(this.lnkTan);
            sc.RegisterPostBackControl(this.lnkPolice);
            sc.RegisterPostBackControl(this.lnkRoute);
            sc.RegisterPostBackControl(this.lnkTanesco);
            sc.RegisterPostBackControl(this.lnkAdvg);
            sc.RegisterPostBackControl(this.lnkImages);
            sc.RegisterPostBackControl(this.lnkTrans);
            sc.RegisterPostBackControl(this.lnkHire);

            // The status gate uses the employee's assignment record to decide whether the status
            // match below is required.
            BusinessLayer.BusinessEntities.Employee.UserDetails basUDC = basUDetails.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
            if (basUDC != null)
            {
                basStatus = basUDC.Emp_Status;

                // "Active" staff pass unconditionally. "InActive" staff, any other status value,
                // and employees with no assignment record all need appStatus to equal the session
                // Status. For example, an InActive employee whose session Status is 3, viewing an
                // application with StatusID 5, is redirected to the dashboard.
                switch (basStatus)
                {
                    case "Active":
                        break;

                    case "InActive":
                        if (appStatus != session)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        break;

                    default:
                        if (appStatus != session)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        break;
                }
            }
            else
            {
                // With no assignment record the same status match applies as for inactive staff.
                if (appStatus != session)
                {
                    Response.Redirect("Dashboard.aspx");
                }

            }

            //--------------------
            if ((Page.IsPostBack == true) && (lblAC.Text.Length > 0))
            {
                dynamicTextboxes();
                dynamicRegistration();
                dynamicHorseAttachments();
            }

            // Everything below runs on the first load only. Later postbacks rely on the values the
            // controls keep from that load.
            if ((!IsPostBack))
            {

                // Shows the logged-in employee's name in the master page header.
                Master.lbl_User = Session["EFullName"].ToString();
                // View Application
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                // Account Details
                lbltpd.Text = "<a class='navigationbar' href='ViewTP.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Transporter Details</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";

                // Add/Update Terms & Conditions
                if (Session["Designation"].ToString() == "DSE")
                {
                    // The terms link is added only when the session designation is exactly "DSE".
                    lblter.Text = "<a class='navigationbar' href='AddTerms.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Add/Update Terms & Conditions</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                }



                string status = "";



                BusinessLayer.BusinessEntities.Employee.UserDetails userDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                BusinessLayer.BusinessEntities.Employee.AddComments basAddComment = new BusinessLayer.BusinessEntities.Employee.AddComments();
                BusinessLayer.BusinessEntities.Transporter.NewPermit basPermits = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                BusinessLayer.BusinessEntities.Transporter.VehicleRegistration basReg = new BusinessLayer.BusinessEntities.Transporter.VehicleRegistration();
                BusinessLayer.BusinessEntities.Admin.P_Vehicle basVeh = new BusinessLayer.BusinessEntities.Admin.P_Vehicle();
                BusinessLayer.BusinessEntities.Admin.Assign assign = new BusinessLayer.BusinessEntities.Admin.Assign();

                BusinessLayer.BusinessEntities.Transporter.Schedule obj = new BusinessLayer.BusinessEntities.Transporter.Schedule();
                BusinessLayer.BusinessEntities.Employee.Schedule_Emp objEmp = new BusinessLayer.BusinessEntities.Employee.Schedule_Emp();
                BusinessLayer.BusinessEntities.Admin.Vehicle vv = new BusinessLayer.BusinessEntities.Admin.Vehicle();
                BusinessLayer.BusinessEntities.Transporter.EVRegistration evr = new BusinessLayer.BusinessEntities.Transporter.EVRegistration();
                BusinessLayer.BusinessEntities.Admin.Cargo cc = new BusinessLayer.BusinessEntities.Admin.Cargo();
                BusinessLayer.BusinessEntities.Admin.PermitAmount aa = new BusinessLayer.BusinessEntities.Admin.PermitAmount();
                BusinessLayer.BusinessEntities.Transporter.TRI_Info tri = new BusinessLayer.BusinessEntities.Transporter.TRI_Info();
                BusinessLayer.BusinessEntities.Transporter.TRA_Reg_Sta tra = new BusinessLayer.BusinessEntities.Transporter.TRA_Reg_Sta();
                BusinessLayer.BusinessEntities.Transporter.HorseRegistration HReg = new BusinessLayer.BusinessEntities.Transporter.HorseRegistration();

                // flg1 becomes false for inactive employees, and while false none of the workflow
                // action buttons are shown.
                bool flg1 = true;

                BusinessLayer.BusinessEntities.Transporter.Permit PPermit = new BusinessLayer.BusinessEntities.Transporter.Permit();

                // desg holds the designation text shown to the user, and assu holds the
                // designation whose screen rights are loaded. Both start as the employee's own
                // designation.
                desg = Session["Designation"].ToString();
                assu = Session["Designation"].ToString();

                BusinessLayer.BusinessEntities.Transporter.NewPermit status1 = viewPermit.GetStatus(pID);
                if (status1 != null)
                {
                    designation = status1.Designation;
                }
                // The employee acts under their own designation when it matches the application's
                // current designation, or when the application has no status row.
                result = desg.Equals(designation);
                if (result == true || status1 == null)
                {
                    designation = Session["Designation"].ToString();
                    lbldesi.Text = designation + " - ";

                }
                else
                {
                    designation = status1.Designation;
                    // For applications at "Approved for Payment" or "Issued Permit", the
                    // employee's own designation is still used.
                    if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        designation = Session["Designation"].ToString();
                        lbldesi.Text = designation + " - ";
                    }
                    else
                    {

                        // In every other case the employee works as "Acting" the application's
                        // designation. For example, an ALE viewing an application at ADS sees
                        // "Acting ADS - ", and the screen rights for ADS are loaded.
                        desg = "Acting " + status1.Designation;
                        assu = status1.Designation;
                        lbldesi.Text = desg + " - ";
                    }
                }

                // objas holds the "yes"/other flags that decide which workflow buttons may appear
                // for the working designation in assu.
                BusinessLayer.BusinessEntities.Admin.Assign objas = assign.GetScreens(assu);

                BusinessLayer.BusinessEntities.Employee.UserDetails stsUD = userDetails.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                if (stsUD != null)
                {
                    status = stsUD.Emp_Status;
                    // An "InActive" employee gets designation "InActive", loses the tralc row and
                    // loses all action buttons through flg1. This also keeps the route edit row
                    // further down hidden, because it requires designation "ALE".
                    if (status == "InActive")
                    {
                        designation = "InActive";
                        tralc.Visible = false;
                        flg1 = false;
                    }


                }


                // ENP carries the application details. When it is null, only the comments grid is
                // filled and the rest of the first-load work is skipped.
                BusinessLayer.BusinessEntities.Transporter.NewPermit ENP = viewPermit.GePDetails(pID);

                List<BusinessLayer.BusinessEntities.Transporter.EVRegistration> listevr = ENP != null ? evr.GetEReg(ENP.Permit_Application_No) : null;

                // The cast requires EID to be stored in the session as a boxed long, unlike the
                // string parsing used for EID above.
                if (ENP != null)
                    basAddComment.ViewComments((long)Session["EID"], ENP.Transporter_ID, pID);
                List<BusinessLayer.BusinessEntities.Admin.WeightTicketAxel> listAx = ENP != null ? wta.CheckPDetails(ENP.Permit_Application_No) : null;
                // The comments grid is bound for pID whether or not ENP was found.
                gvComments.DataSource = basAddComment.CheckComments(pID);
                gvComments.DataBind();


                if (ENP != null)
                {

                    // The application number is looked up again from pID. It keys the axle, GVM,
                    // weight ticket and fee queries below.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit APNo = basPermits.GetAppNo(pID);
                    string APN = APNo.Permit_Application_No;

                    gvSurcharge.DataSource = wta.GetAxels(APN);
                    gvSurcharge.DataBind();

                    gvGVM.DataSource = wtg.GetGVM(APN);
                    gvGVM.DataBind();

                    //validate schedule
                    obj.Application_No = ENP.Permit_Application_No;
                    // Exactly one of the two schedule rows is shown: trsch when a schedule
                    // validates for this application, trschemp otherwise.
                    if (obj.ValidateSchedule(ENP.Permit_Application_No))
                    {
                        trsch.Visible = true;
                        trschemp.Visible = false;
                    }
                    else
                    {
                        trschemp.Visible = true;
                        trsch.Visible = false;
                    }

                    // Registration
                    if (tra.ValidateRegStatus(ENP.Permit_Application_No))
                    {
                        // When registration statuses already exist, they are listed and the verify
                        // link text is cleared. Otherwise the link invites verification and the
                        // status fieldset is hidden.
                        gvRegStatus.DataSource = tra.GetTRAStaList(ENP.Permit_Application_No);
                        gvRegStatus.DataBind();

                        lnkTRA.Text = "";
                        fsTRA.Visible = true;

                    }
                    else
                    {
                        lnkTRA.Text = "Verify Vehicle Registration(s)";
                        fsTRA.Visible = false;

                    }


                    // gvw is the weight ticket for the application. Its serial number keys the
                    // surcharge totals below.
                    BusinessLayer.BusinessEntities.Admin.WeightTicketGVM gvw = wtg.GetWeightNo(APN);

                    // oldFee is never changed, so temp1 ends up equal to the computed total. temp1
                    // stays 0 when the status is paid, issued or approved for payment, or when
                    // there is no weight ticket. Every workflow button that requires temp1 >= 1 is
                    // therefore hidden in those cases.
                    long oldFee = 0;
                    decimal temp1 = 0;

                    // display registration document to transpoter
                    if (basPermits.ValidateTransDoc(pID) == true)
                    {
                        fsTrans.Visible = true;
                        truTrans.Visible = true;
                        lblTrans.Text = "Attached Document to Transporter";

                    }



                    // For paid, issued or payment-approved applications, the fee is rebuilt from
                    // the fee and surcharge records stored for this application instead of from
                    // the current rates.
                    if ((ENP.Status == "Fee Paid") || (ENP.Status == "Issued Permit") || (ENP.Status == "Approved for Payment"))
                    {
                        long pfee = 0;
                        decimal sur = 0;
                        long sfee = 0;

                        long cal_id = gvw.Weight_Ticket_SNo;


                        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wgt = wtg.GetDFHS(APN);
                        // pfee stays 0 when no fee record matches the stored fee key, and sfee
                        // stays 0 when no surcharge record matches.
                        BusinessLayer.BusinessEntities.Admin.PermitAmount objP = aa.EditFee(wgt.PFee);
                        if (objP != null)
                        {
                            pfee = objP.Fee;
                        }

                        //get Surcharge
                        BusinessLayer.BusinessEntities.Admin.Surcharge objsu = sch.EditSurcharge(wgt.PSurcharge);
                        if (objsu != null)
                        {
                            sfee = objsu.S_Surcharge;
                        }

                        BusinessLayer.BusinessEntities.Admin.WeightTicketAxel oldS = wta.GetTotalSurcharge(cal_id);
                        sur = oldS.Axel_GVM_Surcharge;

                        // The surcharge units are multiplied only when a positive rate was found.
                        // Otherwise the raw units are shown as the surcharge. For example, 2.5
                        // units at rate 50 with pfee 1000 gives 125.00 and a total of 1,125.00
                        // USD.
                        if (sfee > 0)
                        {
                            sur = sur * sfee;
                        }


                        decimal oldTotal = pfee + sur;

                        // n0 prints the permit fee with group separators and no decimals, and n2
                        // prints the surcharge and total with two decimals.
                        lblPFee.Text = String.Format("{0:n0}", pfee);
                        lblSF.Text = String.Format("{0:n2}", sur);
                        lblTF.Text = String.Format("{0:n2}", oldTotal) + " USD";


                    }
                    else if (gvw != null)
                    {



                        // For applications still in review that have a weight ticket, the current
                        // surcharge rate and permit fee are used. For example, 1.5 units at rate
                        // 40 gives 60.00, and with a fee of 500 the total is 560.00. That total
                        // also becomes temp1.
                        BusinessLayer.BusinessEntities.Admin.WeightTicketAxel bject = wta.GetSurchargeRate();
                        long surchargeRate = bject.Surcharge_Rate;

                        long cal_id = gvw.Weight_Ticket_SNo;

                        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM PFee = wtg.GetPFee();
                        long permitfee = PFee.Permit_Fee;

                        BusinessLayer.BusinessEntities.Admin.WeightTicketAxel oldSur = wta.GetTotalSurcharge(cal_id);
                        decimal oldSurcharge = oldSur.Axel_GVM_Surcharge;

                        oldSurcharge = oldSurcharge * surchargeRate;
                        decimal oldTotal = permitfee + oldSurcharge;


                        lblPFee.Text = String.Format("{0:n0}", permitfee);
                        lblSF.Text = String.Format("{0:n2}", oldSurcharge);
                        lblTF.Text = String.Format("{0:n2}", oldTotal) + " USD";




                        // The application number must be set on PPermit before GetPermitFees is
                        // called.
                        PPermit.Permit_Application_No = APN;
                        PPermit.GetPermitFees();

                        // temp1 carries the total into the action checks below, where a value of 1
                        // or more is required.
                        temp1 = oldTotal - oldFee;


                    }





                    //Actions
                    if ((flg1 == true) && (objas != null))
                    {
                        // Each right reloads the application and, with two exceptions, shows its
                        // button only when the status is not "Fee Paid" and temp1 >= 1.
                        if ((objas.FWD_ALE_ALC == "yes"))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnFALE.Visible = true;
                            }

                        }

                        if ((objas.FWD_ADS_ALE == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnFADS.Visible = true;
                            }

                        }

                        if ((objas.Misc4 == "yes"))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit status2 = present.GePDetails(pID);
                            if ((status2.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnFSE.Visible = true;
                            }
                        }

                        if ((objas.R_ALC_ALE == "yes"))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnRALC.Visible = true;
                            }

                        }

                        if ((objas.FWD_DSE_ADS == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnFDSE.Visible = true;
                            }

                        }


                        if ((objas.R_ALE_ADS == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnRALE.Visible = true;
                            }
                        }

                        // Approving the permit is the only action that requires "Fee Paid". It
                        // also reveals the view permit and view receipt buttons.
                        if ((objas.A_Permit_DSE == "yes"))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit approvepermit = present.GePDetails(pID);
                            if ((approvepermit.Status == "Fee Paid"))
                            {
                                btnAPermit.Visible = true;
                                btnVPermit.Visible = true;
                                btnVReceipt.Visible = true;
                            }
                        }

                        if ((objas.A_Payment_DSE == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            // Payment approval is also withheld while the status is "Waiting for
                            // Control No".
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1) && (statusE.Status != "Waiting for Control No"))
                            {

                                btnApprove.Visible = true;
                            }

                        }

                        if ((objas.FWD_DPS_DSE == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnFDPS.Visible = true;
                            }

                        }

                        // Either the DSE-level or the DPS-level forward right shows the same
                        // forward-to-PS button.
                        if (((objas.FWD_PS_DSE == "yes") || (objas.FWD_PS_DPS == "yes")))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);

                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {

                                btnFPS.Visible = true;
                            }
                        }

                        if ((objas.R_ADS_DSE == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {

                                btnRADS.Visible = true;
                            }

                        }

                        if ((objas.Misc5 == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit status3 = present.GePDetails(pID);
                            if ((status3.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnRSE.Visible = true;

                            }
                        }

                        // Returning to the transporter also opens the transporter fieldset. It
                        // shows the attach row when no document exists yet, and the attached row
                        // otherwise.
                        if ((objas.R_Transporter_DSE == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnDSERT.Visible = true;

                                //request to transpoter
                                fsTrans.Visible = true;

                                if (basPermits.ValidateTransDoc(pID) == false)
                                {
                                    trTrans.Visible = true;
                                    lblTrans.Text = "Attach Document to Transporter";
                                }
                                else
                                {
                                    truTrans.Visible = true;
                                    lblTrans.Text = "Attached Document to Transporter";
                                }



                            }

                        }

                        // Either return right shows the same return-to-DSE button.
                        if (((objas.R_DSE_DPS == "yes") || (objas.R_DSE_PS == "yes")))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);

                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {
                                btnRDSE.Visible = true;
                            }

                        }

                        if ((objas.FWD_DM_PS == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {

                                btFDM.Visible = true;
                            }

                        }
                        // Either the PS-level or the DM-level forward right shows the
                        // forward-to-Minister button.
                        if (((objas.FWD_Minister_PS == "yes") || (objas.FWD_Minister_DM == "yes")))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);

                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {

                                btnFM.Visible = true;
                            }
                        }

                        // Either return right shows the same return-to-PS button.
                        if (((objas.R_PS_DM == "yes") || (objas.R_PS_Minister == "yes")))
                        {
                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);

                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {

                                btnRPS.Visible = true;
                            }
                        }

                        if ((objas.r_DM_Minister == "yes"))
                        {

                            BusinessLayer.BusinessEntities.Transporter.NewPermit present = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                            BusinessLayer.BusinessEntities.Transporter.NewPermit statusE = present.GePDetails(pID);
                            if ((statusE.Status != "Fee Paid") && (temp1 >= 1))
                            {

                                btnRDM.Visible = true;
                            }
                        }





                    }


                    //object detail
                    lblCtype.Text = ENP.Cargo_Type;

                    // Cargo_Type must hold an integer id, because it is parsed to look up the
                    // vehicle name and again for the horse and vehicle registration queries.
                    BusinessLayer.BusinessEntities.Admin.P_Vehicle vn = basVeh.GetVehicleName(Int32.Parse(lblCtype.Text));
                    lblVN.Text = vn.Vehicle_Name;


                    BusinessLayer.BusinessEntities.Admin.Cargo cargo = cc.EditCargo(ENP.Cargo_Name);
                    if (cargo != null)
                    {
                        // The cargo name label is left unchanged when no cargo record matches.
                        lblCName.Text = cargo.Cargo_Name.ToString();
                    }

                    lblapp.Text = ENP.Permit_Application_No;
                    lblCDetails.Text = ENP.Cargo_Details;
                    txtTP.Text = ENP.Trailer_No;
                    // The axle configuration written here is the value the three control builders
                    // read, both now and on later postbacks.
                    lblAC.Text = ENP.Axel_Configuration;
                    lblWT.Text = String.Format("{0:n0}", ENP.Total_Weight);
                    // hh is the 12-hour clock, so afternoon times appear without an AM/PM marker.
                    lblADate.Text = String.Format("{0:dd/MM/yyyy hh:mm:ss}", ENP.Posted_Date);

                    string tra_of_date = ENP.Application_Date.ToShortDateString();

                    // An unset DateTime formats as "1/1/0001" only under a culture whose short
                    // date pattern is M/d/yyyy. In that case the date label is left empty.
                    if (tra_of_date == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                    {
                        lblJDate.Text = ENP.Application_Date.ToShortDateString();
                    }


                    lblFrom.Text = ENP.Route_From;
                    lblTo.Text = ENP.Route_To;
                    lblVia.Text = ENP.Route_Via;

                    // The dimensions are stored as text here and parsed back further down, so both
                    // steps rely on the same current culture.
                    lblLength.Text = System.Convert.ToString(ENP.Total_Length);
                    lblHeight.Text = System.Convert.ToString(ENP.Total_Height);
                    lblWidth.Text = System.Convert.ToString(ENP.Total_Width);

                    // The link buttons show the stored file names. Their full postbacks were
                    // registered earlier.
                    lnkHire.Text = ENP.Hire_FileName;
                    lnkImages.Text = ENP.Cargo_Drawings;
                    lnkTan.Text = ENP.Weight_Ticket;
                    lnkPolice.Text = ENP.Letter_Trafic_Police;
                    lblNOP.Text = ENP.No_Polices.ToString();
                    lblNOV.Text = ENP.No_Vehicles.ToString();

                    lnkTanesco.Text = ENP.Tanesco_Required;
                    lnkRoute.Text = ENP.Survey_Route_Report;
                    lnkAdvg.Text = ENP.Advertisement;
                    lnkTrans.Text = ENP.Desig_FileName;








                    // The generated controls must be built after lblAC is filled and before the
                    // loops below, because those loops locate them by name.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes();
                        dynamicRegistration();
                        dynamicHorseAttachments();

                    }

                    // flHorse turns false as soon as one horse registration is shown, and this
                    // counts as an attachment for the fieldset check below.
                    bool flHorse = true;

                    List<BusinessLayer.BusinessEntities.Transporter.HorseRegistration> ListHR = HReg.GetHorseReg(Int32.Parse(lblCtype.Text), ENP.Permit_Application_No);


                    // Horse rows are numbered from 1. Two registrations fill lnkHorse1 and
                    // lnkHorse2 and make trlnkHorse1 and trlnkHorse2 visible. The placeholder must
                    // already contain a control for each record, otherwise the cast result is
                    // null.
                    int ir = 1;

                    if ((ListHR != null))
                    {
                        foreach (BusinessLayer.BusinessEntities.Transporter.HorseRegistration hr in ListHR)
                        {

                            ((LinkButton)phHorse.FindControl("lnkHorse" + ir)).Text = hr.Horse_FileName;
                            ((TableRow)phHorse.FindControl("trlnkHorse" + ir)).Visible = true;
                            // Each generated horse link is registered for a full postback, in the
                            // same way as the fixed attachment links.
                            sc.RegisterPostBackControl(((LinkButton)phHorse.FindControl("lnkHorse" + ir)));
                            ir++;
                            flHorse = false;

                        }


                    }



                    // Any non-empty attachment name, or any horse file, clears flagAC, and that
                    // reveals the attachments fieldset.
                    if ((!string.IsNullOrEmpty(ENP.Cargo_Drawings)) || ((!string.IsNullOrEmpty(ENP.Weight_Ticket)))
                        || ((!string.IsNullOrEmpty(ENP.Letter_Trafic_Police))) || ((!string.IsNullOrEmpty(ENP.Survey_Route_Report))) ||
                        (!string.IsNullOrEmpty(ENP.Advertisement)) || ((!string.IsNullOrEmpty(ENP.Tanesco_Required)))
                        || (!string.IsNullOrEmpty(ENP.Hire_FileName)) || (flHorse == false))
                    {

                        flagAC = false;

                    }



                    if (flagAC == false)
                    { fsAttach.Visible = true; }


                    // The hire, drawing and weight rows each appear only when their file name is
                    // present.
                    if ((!string.IsNullOrEmpty(ENP.Hire_FileName)))
                    {
                        trHire.Visible = true;
                        trgHire.Visible = true;
                    }

                    if ((!string.IsNullOrEmpty(ENP.Cargo_Drawings)))
                    {
                        trDraw.Visible = true;
                        trgDraw.Visible = true;
                    }

                    if ((!string.IsNullOrEmpty(ENP.Weight_Ticket)))
                    {
                        trWeight.Visible = true;
                        trgWeight.Visible = true;
                    }



                    //Escort

                    ERegistration();

                    // flagE is read after ERegistration has run, and a false value shows the
                    // escort fieldset.
                    if (flagE == false)
                    {
                        fsEscort.Visible = true;
                    }


                    decimal width = decimal.Parse(lblWidth.Text);
                    float height = float.Parse(lblHeight.Text);



                    //weight calculation

                    int m = 0;
                    // Axle weights fill the generated text boxes from lblWeight0 upward, one per
                    // row in order. This happens only when axle rows exist and whis is false.
                    if ((listAx != null) && (whis == false))
                    {
                        foreach (BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wt in listAx)
                        {
                            // n0 shows each axle weight as a whole number with group separators.
                            string m1 = String.Format("{0:n0}", wt.Axel_Actual_Weight);
                            ((TextBox)phPermit.FindControl("lblWeight" + m)).Text = m1;
                            m++;
                        }

                    }




                    //vehicle registration details
                    List<BusinessLayer.BusinessEntities.Transporter.VehicleRegistration> LReg = basReg.GetVehicleReg(Int32.Parse(lblCtype.Text), ENP.Permit_Application_No);
                    // Vehicle registration numbers go into lblVR1, lblVR2 and so on, in the order
                    // returned.
                    int b = 1;
                    if ((LReg != null))
                    {
                        foreach (BusinessLayer.BusinessEntities.Transporter.VehicleRegistration Reg in LReg)
                        {


                            ((TextBox)phAxel.FindControl("lblVR" + b)).Text = Reg.Registration_No;

                            b++;

                        }
                    }



                    BusinessLayer.BusinessEntities.Admin.CategoryDetails catdetails = new BusinessLayer.BusinessEntities.Admin.CategoryDetails();

                    BusinessLayer.BusinessEntities.Admin.Tanesco_Height th = new BusinessLayer.BusinessEntities.Admin.Tanesco_Height();
                    BusinessLayer.BusinessEntities.Admin.Tanesco_Height ht = th.GetVHeight();
                    if (ht != null)
                    {
                        float HG = ht.Height;
                    }

                    // Both Tanesco rows are shown or hidden together, depending on whether a
                    // Tanesco file name is present.
                    if (!string.IsNullOrEmpty(ENP.Tanesco_Required))
                    {
                        trTanesco.Visible = true;
                        trgTanesco.Visible = true;
                    }
                    else
                    {
                        trTanesco.Visible = false;
                        trgTanesco.Visible = false;
                    }



                    // The category is chosen by the application's number of escort vehicles. Its
                    // flags decide which of the police, route, advertisement and escort sections
                    // appear.
                    BusinessLayer.BusinessEntities.Admin.CategoryDetails cat = catdetails.CheckCategoryDetailsByNo(ENP.No_Of_Escor_Veh);

                    if (cat != null)
                    {
                        // j advances only when the escort vehicle's type is found, so the filled
                        // text boxes stay contiguous. For example, three registrations with the
                        // second type missing fill slots 1 and 2.
                        int j = 1;
                        if (listevr != null)
                        {
                            foreach (BusinessLayer.BusinessEntities.Transporter.EVRegistration objEReg in listevr)
                            {
                                BusinessLayer.BusinessEntities.Admin.Vehicle vv1 = vv.EditVehicle(objEReg.Vehicle_SNO);
                                if (vv1 != null)
                                {

                                    ((TextBox)phEscort.FindControl("ddlEType" + j)).Text = Convert.ToString(vv1.Vehicle_Name);
                                    ((TextBox)phAxel.FindControl("txtEVR" + j)).Text = objEReg.Registration_No;
                                    j++;
                                }


                            }
                        }

                        // The police letter row and the police and vehicle count rows are shown or
                        // hidden as one group.
                        if (cat.Letter_Trafic_Police == "yes")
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

                        if (cat.Survey_Route_Report == "yes")
                        {
                            trRoute.Visible = true;
                            trgRoute.Visible = true;
                            // The route edit row needs designation "ALE". That is the employee's
                            // own designation or the one they are acting as, and an inactive
                            // employee never gets it.
                            if (designation == "ALE")
                            {
                                trERoute.Visible = true;
                            }
                            else
                            {
                                trERoute.Visible = false;
                            }
                        }
                        else
                        {
                            trRoute.Visible = false;
                            trgRoute.Visible = false;
                            trERoute.Visible = false;
                        }

                        if (cat.Advertisement == "yes")
                        {

                            trAdvg.Visible = true;
                            trgAdvg.Visible = true;
                        }
                        else
                        {

                            trAdvg.Visible = false;
                            trgAdvg.Visible = false;
                        }
                        // The escort placeholder appears only when the category requires at least
                        // one escort vehicle.
                        if (cat.No_Of_Escor_Veh > 0)
                        {
                            phEscort.Visible = true;
                        }

                        else
                        {

                            phEscort.Visible = false;
                        }


                    }
                }
            }


        }
    }
}
