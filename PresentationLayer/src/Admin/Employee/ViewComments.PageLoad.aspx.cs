/*
 * Shows one permit application to an employee and offers the workflow actions that employee may
 * take on it. Page_Load checks the session, decodes the application id from the query string and,
 * on postbacks, rebuilds the dynamic axle, registration and horse controls whenever the axle
 * configuration label holds text. On the first load it settles the user's own or acting
 * designation, binds the comment, surcharge, GVM and registration grids, and works out the permit
 * fee plus the axle surcharge. That fee, the application status and ValidateFlow together decide
 * which action buttons appear. It then copies applicant, hauler, cargo, dimension, attachment and
 * escort data into controls and shows or hides rows by category.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using System.Linq; 

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page
    {
        //Session Redirect to login
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no full name in session there is no logged-in employee. Response.Redirect with
            // one argument ends the response, so the session reads below never run for such a
            // visitor.
            if (Session["EFullName"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            //assign assess right
            ARights ad = new ARights();
            string desgName = string.Empty;
            string ari = string.Empty;
            // The session designation is the user's own role. On first load it is compared with
            // the application's current designation to choose between the user's own role and an
            // acting role.
            desgName = Session["Designation"].ToString();
            // ari stays empty when GetScreen_EMP_Flow finds no entry for the designation. Whatever
            // it holds is passed as the screen code to every ValidateFlow check further down, so
            // an empty code is what those checks receive in that case.
            var arset = ad.GetScreen_EMP_Flow(desgName);
            if (arset != null)
            { ari = arset.MCode; }

            // Long comment text wraps inside the grid cells, breaking even inside words, instead
            // of widening the table.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");

            // Each action button gets a client onclick that disables it and then calls the
            // postback script from GetPostBackEventReference itself, because a disabled button
            // would not submit on its own. A second click therefore cannot post the same action
            // twice. The same wiring repeats for every button down to btnRDM and runs on every
            // request.
            btnFALE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFALE, null) + ";");
            btnFADS.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFADS, null) + ";");
            btnFSE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFSE, null) + ";");
            btnRALC.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRALC, null) + ";");
            btnFDSE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnFDSE, null) + ";");
            btnRALE.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnRALE, null) + ";");
            btnAPermit.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnAPermit, null) + ";");
            btnVPermit.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnVPermit, null) + ";");
            btnVReceipt.Attributes.Add("onclick", " this.disabled = true; " + ClientScript.GetPostBackEventReference(btnVReceipt, null) + ";");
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

            try
            {
                // The application id arrives encoded in the pID query string. A missing value, or
                // one that fails to decode or convert to an integer, sends the user to the
                // dashboard, so the code below runs only with a decoded pID.
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(Convert.ToInt32(BusinessLayer.Common.Utility.DecodeFrom64(Request.QueryString["pID"])));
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

            dnation = Session["Designation"].ToString();

            // for easy access
            UserDetails uD = new UserDetails();
            // Only Emp_Details_ID, parsed from the string form of the EID session value, is set on
            // the object passed to UpdateTime. This happens on every request, postbacks included.
            uD.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            uD.UpdateTime(uD);

            // Rights  
            UserDetails usD = new UserDetails();
            string sta;
            long rid = 0;
            long mid = int.Parse(Session["Status"].ToString());

            NewPermit vinfoCheck = viewPermit.GetStatus(pID);
            if (vinfoCheck != null)
            { rid = vinfoCheck.StatusID; }
                        

            // The page or its master must contain a ScriptManager, because GetCurrent returns null
            // otherwise. Registering the document link buttons as postback controls makes their
            // clicks do a full page postback instead of an asynchronous partial one. The
            // registration lasts for one request only, so it is repeated on every load.
            ScriptManager scriptMgr = ScriptManager.GetCurrent(this.Page);
            scriptMgr.RegisterPostBackControl(lnkTan);
            scriptMgr.RegisterPostBackControl(lnkPolice);
            scriptMgr.RegisterPostBackControl(lnkRoute);
            scriptMgr.RegisterPostBackControl(lnkTanesco);
            scriptMgr.RegisterPostBackControl(lnkAdvg);
            scriptMgr.RegisterPostBackControl(lnkEMass);
            scriptMgr.RegisterPostBackControl(lnkEIND);
            scriptMgr.RegisterPostBackControl(lnkEALE);
            scriptMgr.RegisterPostBackControl(lnkImages);
            scriptMgr.RegisterPostBackControl(lnkTrans);
            scriptMgr.RegisterPostBackControl(lnkHire);

            UserDetails assignInfo = usD.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            if (assignInfo != null)
            {
                sta = assignInfo.Emp_Status;
            }

            // Controls added in code are not recreated by the page framework, so on a postback
            // they are rebuilt here before event handlers run and before posted values are needed.
            // lblAC.Text comes back through view state after the first load fills it from
            // Axel_Configuration. An application with no axle configuration therefore builds none
            // of these controls.
            if (this.Page.IsPostBack && lblAC.Text.Length > 0)
            {
                dynamicTextboxes123();
                dynamicRegistration();
                dynamicHorseAttachments();
            }

            if (!IsPostBack)
            {
                Master.lbl_User = Session["EFullName"].ToString();
                // The breadcrumb and transporter-details links carry pID encoded again with
                // GetEncryptedData in their own pID query string. The HTML is written straight
                // into the label text.
                lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                lbltpd.Text = "<a class='navigationbar btn btn-primary btn-sm ms-1 mt-1' href='ViewTP.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Transporter Details</a>";
                // The terms link depends on the session designation alone. A user acting for DSE
                // does not get it unless their own role is DSE.
                if (Session["Designation"].ToString() == "DSE")
                {
                    lblter.Text = "<a class='navigationbar btn btn-primary btn-sm ms-1 mt-1' href='AddTerms.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>Add/Update Terms & Conditions</a>";
                }
                string strStatus = "";
                UserDetails usdetails = new UserDetails();
                AddComments acObj = new AddComments();
                NewPermit vInfo = new NewPermit();
                VehicleRegistration verInfo = new VehicleRegistration();
                P_Vehicle pcObj = new P_Vehicle();
                Assign assObj = new Assign();
                Schedule schObj1 = new Schedule();
                Schedule_Emp schObj = new Schedule_Emp();
                Vehicle vehObj = new Vehicle();
                EVRegistration etInfo = new EVRegistration();
                Cargo carObj = new Cargo();
                PermitAmount pamt = new PermitAmount();
                TRI_Info triobj1 = new TRI_Info();
                TRA_Reg_Sta traObj = new TRA_Reg_Sta();
                HorseRegistration horObj = new HorseRegistration();
                // encflag starts true and is cleared only for an inactive employee. It gates the
                // whole block of workflow button checks.
                bool encflag = true;
                BusinessLayer.BusinessEntities.Transporter.Permit perObj = new BusinessLayer.BusinessEntities.Transporter.Permit();
                Registration rgObj = new Registration();

                //assign session value to asssess a variable
                desg = Session["Designation"].ToString();
                // desg is the role shown on screen and assu is the role passed to ValidateFlow.
                // Both start as the user's own designation and change only in the acting case.
                assu = Session["Designation"].ToString();
                NewPermit statobj = viewPermit.GetStatus(pID);
                if (statobj != null)
                {
                    designation = statobj.Designation;
                }
                // When the user's own designation equals the application's current designation,
                // they work in their own role. Otherwise, unless the application is at Approved
                // for Payment or Issued Permit, they act for the application's designation. For
                // example, session role ALE on an application at DSE gives the label "Acting DSE -
                // ", and assu becomes DSE, so flow rights are checked as DSE. The else branch is
                // skipped when GetStatus returns null.
                result = string.Equals(desg, designation);
                if (result == true)
                {
                    designation = Session["Designation"].ToString();
                    lbldesi.Text = designation + " - ";
                    lblDSE.Text = designation;

                }
                else if (statobj != null)
                {
                    designation = statobj.Designation;
                    // These two status values arrive in the designation field. At those stages the
                    // user's own designation is used and no acting label appears.
                    if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        designation = Session["Designation"].ToString();
                        lbldesi.Text = designation + " - ";
                        lblDSE.Text = designation;
                    }
                    else
                    {
                        desg = "Acting " + statobj.Designation;
                        assu = statobj.Designation;
                        lbldesi.Text = desg + " - ";
                        lblDSE.Text = "Acting " + statobj.Designation;
                    }

                }

                // An InActive employee status replaces the designation with "InActive", hides
                // tralc and clears encflag. As a result this method makes none of the workflow
                // buttons visible, and the later ALE checks on designation fail for that user.
                UserDetails uobj = usdetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                if (uobj != null)
                {
                    strStatus = uobj.Emp_Status;
                    if (strStatus == "InActive")
                    {
                        designation = "InActive";
                        tralc.Visible = false;
                        encflag = false;
                    }
                }

                // All the remaining detail filling depends on GePDetails finding the application.
                // When it returns null, only the designation labels and links above are written.
                var vinfo = viewPermit.GePDetails(pID);

                if (vinfo != null)
                {
                    // The direct (long) cast unboxes Session["EID"], so that value must be stored
                    // as a boxed long. A boxed int or a string would throw InvalidCastException
                    // here.
                    acObj.ViewComments((long)Session["EID"], vinfo.Transporter_ID, pID);

                    var egList = etInfo.GetEReg(vinfo.Permit_Application_No);
                    // The weight-ticket axle list is read once and used twice: to fill the dynamic
                    // axle boxes and, later, to reformat their actual weights.
                    IEnumerable<WeightTicketAxel> wtlist = wta.CheckPDetails(vinfo.Permit_Application_No);

                    //get application 
                    gvComments.DataSource = acObj.CheckComments((int)pID);
                    gvComments.DataBind();

                    // get application number 
                    NewPermit hoi = vInfo.GetAppNo(pID);
                    // hoi must be non-null here. Its application number, hApp, keys the surcharge
                    // grid, the GVM grid and the weight-ticket fee lookups below.
                    string hApp = hoi.Permit_Application_No;

                    // surcharge
                    gvSurcharge.DataSource = wta.GetAxels(hApp);
                    gvSurcharge.DataBind();

                    // G V M
                    gvGVM.DataSource = wtg.GetGVM(hApp);
                    gvGVM.DataBind();

                    schObj1.Application_No = vinfo.Permit_Application_No;
                    // A schedule on record shows trsch and hides trschemp, and the reverse when
                    // there is none. Exactly one of the two rows is visible afterwards.
                    if (schObj1.ValidateSchedule(vinfo.Permit_Application_No))
                    {
                        trsch.Visible = true;
                        trschemp.Visible = false;
                    }
                    else
                    {
                        trschemp.Visible = true;
                        trsch.Visible = false;
                    }

                    // With a stored TRA registration status, the status grid is bound, the verify
                    // link text is cleared and its fieldset is shown. Otherwise the link offers
                    // verification and the fieldset stays hidden.
                    if (traObj.ValidateRegStatus(vinfo.Permit_Application_No))
                    {
                        gvRegStatus.DataSource = traObj.GetTRAStaList(vinfo.Permit_Application_No);
                        gvRegStatus.DataBind();
                        lnkTRA.Text = "";
                        fsTRA.Visible = true;
                    }
                    else
                    {
                        lnkTRA.Text = "Verify Vehicle Registration(s)";
                        fsTRA.Visible = false;
                    }

                    Registration rObj = rgObj.GetRegDetails(vinfo.Transporter_ID);
                    WeightTicketGVM wtginfo = wtg.GetWeightNo(hApp);
                    // pFee is never changed from zero in this method, so wherever tFee is set it
                    // equals ftFee. tFee stays zero unless the current-rate fee branch runs. Every
                    // action button below, except those revealed by Approve/Issue Permit, needs
                    // tFee of at least 1.
                    long pFee = 0;
                    decimal tFee = 0;
                    // A stored transporter document shows its fieldset and row whatever rights the
                    // user has. The Return to Transporter check may later show the same fieldset
                    // again.
                    if (vInfo.ValidateTransDoc(pID))
                    {
                        fsTrans.Visible = true;
                        truTrans.Visible = true;
                        lblTrans.Text = "Attached Document to Transporter";
                    }

                    // For applications at Fee Paid, Issued Permit or Approved for Payment, the fee
                    // is rebuilt from the fee and surcharge entries recorded for this application
                    // through GetDFHS. Any other status uses the current permit fee and surcharge
                    // rate. Both branches need a weight ticket, so without one the fee labels are
                    // not written and tFee stays zero.
                    if ((vinfo.Status == "Fee Paid" || vinfo.Status == "Issued Permit" || vinfo.Status == "Approved for Payment") && wtginfo != null)
                    {
                        long Fee = 0;
                        decimal sFee = 0;
                        long surchargeValue = 0;
                        long wtno = wtginfo.Weight_Ticket_SNo;
                        WeightTicketGVM wtgdetails = wtg.GetDFHS(hApp);
                        // wtgdetails must be non-null. The fee and the surcharge multiplier each
                        // stay at zero when EditFee or EditSurcharge finds no entry.
                        PermitAmount pObj = pamt.EditFee(wtgdetails.PFee);
                        if (pObj != null)
                        {
                            Fee = pObj.Fee;
                        }
                        Surcharge pchObj1 = sch.EditSurcharge(wtgdetails.PSurcharge);
                        if (pchObj1 != null)
                        {
                            surchargeValue = pchObj1.S_Surcharge;
                        }
                        //axel surcharge
                        WeightTicketAxel Tsur = wta.GetTotalSurcharge(wtno);

                        // Worked example: fee 500, multiplier 3 and an axle surcharge total of
                        // 120.5 give sFee 361.5 and a total shown as 861.50 USD. With a multiplier
                        // of zero, the axle surcharge total is used unmultiplied.
                        sFee = Tsur.Axel_GVM_Surcharge;
                        if (surchargeValue > 0)
                        {
                            sFee = (Decimal)surchargeValue * sFee;
                        }
                        //final total
                        decimal ftFee = Fee + sFee;//fee value + total surcharge value


                        // n0 rounds the fee to whole units with group separators, and n2 keeps two
                        // decimals. Both follow the current culture, so 1500 shows as 1,500 under
                        // en-US.
                        lblPFee.Text = string.Format("{0:n0}", Fee);
                        lblSF.Text = string.Format("{0:n2}", sFee);
                        lblTF.Text = string.Format("{0:n2}", ftFee) + " USD";

                    }
                    else
                    {
                        if (wtginfo != null)
                        {
                            // Here the current surcharge rate is always applied, even when it is
                            // zero. For example, rate 2, fee 1000 and axle surcharge 250 give sFee
                            // 500, a total of 1,500.00 USD and a tFee of 1500, which is enough to
                            // show the action buttons. Both Srate and feeObj are read directly, so
                            // each lookup must return a row.
                            WeightTicketAxel Srate = wta.GetSurchargeRate();
                            long surcharge = Srate.Surcharge_Rate;

                            long wtno = wtginfo.Weight_Ticket_SNo;
                            WeightTicketGVM feeObj = wtg.GetPFee();
                            long Fee = feeObj.Permit_Fee;

                            WeightTicketAxel Tsur = wta.GetTotalSurcharge(wtno);
                            decimal sFee = Tsur.Axel_GVM_Surcharge;
                            sFee = (Decimal)surcharge * sFee;

                            decimal ftFee = Fee + sFee;

                            lblPFee.Text = string.Format("{0:n0}", Fee);
                            lblSF.Text = string.Format("{0:n2}", sFee);
                            lblTF.Text = string.Format("{0:n2}", ftFee) + " USD";


                            perObj.Permit_Application_No = hApp;
                            perObj.GetPermitFees();

                            // Because pFee is zero, tFee is the whole displayed total. Any total
                            // below 1, such as a zero fee and zero surcharge, keeps the forward
                            // and return buttons hidden.
                            tFee = ftFee - pFee;
                        }
                    }


                    // Each check below follows the same pattern. ValidateFlow decides whether the
                    // role in assu may take the named action on screen ari. The application is
                    // then re-read with GePDetails, and the button appears only when the status is
                    // not Fee Paid and tFee is at least 1. Each re-read must find the application,
                    // because its Status is read directly.
                    if (encflag)
                    {
                        if (ad.ValidateFlow(assu, ari, "Forward to ALE"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnFALE.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Forward to ADS"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnFADS.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Forward to Senior Engineer"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnFSE.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Return to ALC"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnRALC.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Forward to DSE"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnFDSE.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Return to ALE"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnRALE.Visible = true;
                                }
                            }
                        }
                        // At Fee Paid, tFee is zero because the stored-fee branch ran, so this
                        // action does not check tFee. That is what lets the approve, view permit
                        // and view receipt buttons appear together at that stage.
                        if (ad.ValidateFlow(assu, ari, "Approve/Issue Permit"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {
                                btnAPermit.Visible = true;
                                btnVPermit.Visible = true;
                                btnVReceipt.Visible = true;
                            }
                        }
                        // Besides Fee Paid, Approve for Payment is also withheld at Waiting for
                        // Control No. At any other status it needs tFee of at least 1, like the
                        // forward actions.
                        if (ad.ValidateFlow(assu, ari, "Approve for Payment"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else if (nPermitObjdetail.Status == "Waiting for Control No")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnApprove.Visible = true;
                                }
                            }
                        }

                        if (ad.ValidateFlow(assu, ari, "Forward to DPS"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnFDPS.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Forward to PS"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnFPS.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Return to ADS"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnRADS.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Return to Senior Engineer"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnRSE.Visible = true;
                                }
                            }
                        }
                        // Returning to the transporter also opens the transporter document
                        // fieldset. If a document is already stored, the row showing it appears;
                        // otherwise the row for attaching one appears, and the label text changes
                        // to match.
                        if (ad.ValidateFlow(assu, ari, "Return to Transporter"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnDSERT.Visible = true;
                                    fsTrans.Visible = true;
                                    if (vInfo.ValidateTransDoc(pID))
                                    {
                                        truTrans.Visible = true;
                                        lblTrans.Text = "Attached Document to Transporter";
                                    }
                                    else
                                    {
                                        trTrans.Visible = true;
                                        lblTrans.Text = "Attach Document to Transporter";
                                    }
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Return to DSE"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnRDSE.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Fowrard to Deputy Minister"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btFDM.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Forward to Minister"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnFM.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Return to PS"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnRPS.Visible = true;
                                }
                            }
                        }
                        if (ad.ValidateFlow(assu, ari, "Return to Deputy Minister"))
                        {
                            NewPermit nPermitObj = new NewPermit();
                            var nPermitObjdetail = nPermitObj.GePDetails(pID);
                            if (nPermitObjdetail.Status == "Fee Paid")
                            {

                            }
                            else
                            {
                                if (tFee >= 1)
                                {
                                    btnRDM.Visible = true;
                                }
                            }
                        }
                    }

                    // The mass file link text is written even when empty, but its rows become
                    // visible only when a file name exists.
                    lnkEMass.Text = vinfo.Mas_FileName;
                    if (!string.IsNullOrEmpty(vinfo.Mas_FileName))
                    {
                        trMass.Visible = true;
                        trgMass.Visible = true;
                    }

                    // designation now holds the effective role: the user's own role, the acting
                    // role, or "InActive". The ALE rows therefore appear for an ALE or for someone
                    // acting as ALE, never for an inactive user.
                    if (designation == "ALE")
                    {
                        trale.Visible = true;
                        trgale.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(vinfo.ALE_FileName))
                    {
                        lnkEALE.Text = vinfo.ALE_FileName;
                        trEALE.Visible = true;
                    }
                    lblDCargo.Text = vinfo.CargoLoad;
                    lblLoad.Text = vinfo.LoadCat;

                    // To_Transport is nullable. Only a present value is written, formatted as
                    // day/month/year, and a null leaves txtTo1 as it was.
                    if (vinfo.To_Transport != null)
                    {
                        if (!string.IsNullOrEmpty(vinfo.To_Transport.ToString()))
                        {
                            DateTime d = vinfo.To_Transport.Value;
                            txtTo1.Text = d.ToString("dd/MM/yyyy");
                        }
                    }

                    // The list is read by position. Entries 0 to 3 give length, height, width and
                    // mass, each with unladen, load and laden values, and entries 4 to 6 give
                    // single laden values. Entries 7 and 8 sit inside a try, so a seven-entry list
                    // still fills everything else, but at least seven entries are needed to get
                    // past the earlier reads.
                    var triinfolist = ti.GetVehicleName(vinfo.Permit_Application_No);
                    if (triinfolist != null)
                    {
                        // The laden length, height and width written here are replaced a few
                        // statements later by the application's stored totals.
                        txtLength2.Text = triinfolist.ElementAt(0).Unladen;
                        txtLength1.Text = triinfolist.ElementAt(0).Load;
                        lblLength.Text = triinfolist.ElementAt(0).Laden;

                        txtHeight2.Text = triinfolist.ElementAt(1).Unladen;
                        txtHeight1.Text = triinfolist.ElementAt(1).Load;
                        lblHeight.Text = triinfolist.ElementAt(1).Laden;

                        txtWidth2.Text = triinfolist.ElementAt(2).Unladen;
                        txtWidth1.Text = triinfolist.ElementAt(2).Load;
                        lblWidth.Text = triinfolist.ElementAt(2).Laden;

                        txtMass2.Text = triinfolist.ElementAt(3).Unladen;
                        txtMass1.Text = triinfolist.ElementAt(3).Load;
                        txtMass.Text = triinfolist.ElementAt(3).Laden;

                        txtHang.Text = triinfolist.ElementAt(4).Laden;
                        txtHand.Text = triinfolist.ElementAt(5).Laden;
                        txtFront.Text = triinfolist.ElementAt(6).Laden;
                        try
                        {
                            txtORight.Text = triinfolist.ElementAt(7).Laden;
                            txtOLeft.Text = triinfolist.ElementAt(8).Laden;
                        }
                        catch
                        {

                        }

                    }

                    // The owner name falls back to the contact person when no transporter name is
                    // stored. The other owner fields are copied as they are.
                    if (!string.IsNullOrEmpty(rObj.Transporter_Name))
                    {
                        txtOApp.Text = rObj.Transporter_Name;
                    }
                    else
                    {
                        txtOApp.Text = rObj.Contact_Person;
                    }
                    txtOSt.Text = rObj.Address1;
                    txtOCity.Text = rObj.City;
                    txtOZip.Text = rObj.Pobox;
                    txtOCou.Text = rObj.Country;
                    txtOTel.Text = rObj.Mobile_Number;
                    txtOEmail.Text = rObj.Email_ID;

                    // An OwnHire value of "2" marks a hired vehicle, which fills and shows all
                    // hauler fields. Any other value, null included, is treated as own and hides
                    // them.
                    if (vinfo.OwnHire == "2") //if vehicle is on hire
                    {
                        lblVeh.Text = "Hire";
                        txtHApp.Text = vinfo.Hauler_Name;
                        txtHCity.Text = vinfo.Hauler_City;
                        txtHSt.Text = vinfo.Hauler_Street;
                        txtHCou.Text = vinfo.Hauler_Country;
                        txtHZip.Text = vinfo.Hauler_Zip;
                        txtHEmail.Text = vinfo.Hauler_Email;
                        txtHFax.Text = vinfo.Hauler_Fax;
                        txtHTel.Text = vinfo.Hauler_Telephone;

                        lblHApp.Visible = true;
                        txtHApp.Visible = true;
                        lblHSt.Visible = true;
                        txtHSt.Visible = true;
                        lblHCity.Visible = true;
                        txtHCity.Visible = true;
                        lblHZip.Visible = true;
                        txtHZip.Visible = true;
                        lblHCou.Visible = true;
                        txtHCou.Visible = true;
                        lblHTel.Visible = true;
                        txtHTel.Visible = true;
                        lblHFax.Visible = true;
                        txtHFax.Visible = true;
                        lblHEmail.Visible = true;
                        txtHEmail.Visible = true;
                    }
                    else
                    {
                        lblVeh.Text = "Own";
                        lblHApp.Visible = false;
                        txtHApp.Visible = false;
                        lblHSt.Visible = false;
                        txtHSt.Visible = false;
                        lblHCity.Visible = false;
                        txtHCity.Visible = false;
                        lblHZip.Visible = false;
                        txtHZip.Visible = false;
                        lblHCou.Visible = false;
                        txtHCou.Visible = false;
                        lblHTel.Visible = false;
                        txtHTel.Visible = false;
                        lblHFax.Visible = false;
                        txtHFax.Visible = false;
                        lblHEmail.Visible = false;
                        txtHEmail.Visible = false;
                    }

                    lblCtype.Text = vinfo.Cargo_Type;
                    // Cargo_Type holds a numeric vehicle type id as text. It is parsed from the
                    // label here and again for the horse and registration lookups, so a
                    // non-numeric value throws FormatException, and vnameObj must be found.
                    P_Vehicle vnameObj = pcObj.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = vnameObj.Vehicle_Name;
                    // When EditCargo finds nothing, lblCName keeps whatever text it already had.
                    // The towing check below reads that same label.
                    Cargo cgobj = carObj.EditCargo(vinfo.Cargo_Name);
                    if (cgobj != null)
                    {
                        lblCName.Text = cgobj.Cargo_Name.ToString();
                    }

                    lblapp.Text = vinfo.Permit_Application_No;
                    lblCDetails.Text = vinfo.Cargo_Details;
                    txtTP.Text = vinfo.Trailer_No;
                    // lblAC keeps the axle configuration in view state. Its being non-empty is
                    // what makes later postbacks rebuild the dynamic controls before their values
                    // are read.
                    lblAC.Text = vinfo.Axel_Configuration;
                    lblWT.Text = string.Format("{0:n0}", vinfo.Total_Weight);
                    // hh is the 12-hour clock with no AM/PM marker, so a post at 14:05:09 shows as
                    // 02:05:09.
                    lblADate.Text = string.Format("{0:dd/MM/yyyy hh:mm:ss}", vinfo.Posted_Date);
                    string str = vinfo.Application_Date.ToShortDateString();
                    // A default Application_Date, DateTime.MinValue, prints as 1/1/0001 under the
                    // en-US short date format. That case leaves the date label blank instead of
                    // showing year one.
                    if (str == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                        lblJDate.Text = vinfo.Application_Date.ToString("dd/MM/yyyy");

                    lblFrom.Text = vinfo.Route_From;
                    lblTo.Text = vinfo.Route_To;
                    lblVia.Text = vinfo.Route_Via;
                    lblLength.Text = Convert.ToString(vinfo.Total_Length);
                    lblHeight.Text = Convert.ToString(vinfo.Total_Height);
                    lblWidth.Text = Convert.ToString(vinfo.Total_Width);

                    // Each attachment link shows the stored file name as its text. Because these
                    // links were registered for full postbacks, their clicks reload the page.
                    lnkHire.Text = vinfo.Hire_FileName;
                    lnkImages.Text = vinfo.Cargo_Drawings; //display attached drawings  
                    lnkTan.Text = vinfo.Weight_Ticket; //display attached weight
                    lnkPolice.Text = vinfo.Letter_Trafic_Police; //display attached no. of policemen
                    lblNOP.Text = Convert.ToString(vinfo.No_Polices);
                    lblNOV.Text = Convert.ToString(vinfo.No_Vehicles);
                    lnkTanesco.Text = vinfo.Tanesco_Required; //display attached Tanesco
                    lnkRoute.Text = vinfo.Survey_Route_Report; //display attached route
                    lnkAdvg.Text = vinfo.Advertisement; //display attached Advertisement from Traffic Police
                    lnkTrans.Text = vinfo.Desig_FileName;
                    lnkEIND.Text = vinfo.Indivi_FileName;

                    // The load category and, below, the cargo name are compared in lower case, so
                    // "Indivisible" and "TOWING" match as well.
                    if (lblLoad.Text.ToLower() == "indivisible")
                    {
                        tddin.Visible = true;
                        tdin.Visible = true;
                    }
                    else
                    {
                        tddin.Visible = false;
                        tdin.Visible = false;
                    }

                    if (lblCName.Text.ToLower() == "towing")
                    {
                        lblCReg.Visible = true;
                        txtCReg.Visible = true;


                    }
                    else
                    {
                        lblCReg.Visible = false;
                        txtCReg.Visible = false;

                    }

                    txtCReg.Text = vinfo.Torre_Regno;

                    txtTP.Text = vinfo.Trailer_No;

                    // On the first load, the dynamic controls are built only after lblAC is set,
                    // and then filled from the weight ticket. Axle boxes use zero-based suffixes,
                    // txtAxle0 onward, in list order. If the list is longer than the built
                    // controls, FindControl returns null and the resulting exception is caught,
                    // leaving the remaining axles unfilled.
                    if (lblAC.Text.Length > 0)
                    {
                        dynamicTextboxes123();
                        dynamicRegistration();
                        dynamicHorseAttachments();
                        try
                        {
                            int axle_count = 0; // assining axle count to zero
                                                // retrive axle  weight fron  weight ticket and display in textbox                  
                            if (wtlist != null)
                            {
                                foreach (WeightTicketAxel wt in wtlist)
                                {

                                    ((TextBox)phPermit.FindControl("txtAxle" + axle_count)).Text = Convert.ToString(wt.Axel_No);
                                    ((TextBox)phPermit.FindControl("txtActual" + axle_count)).Text = Convert.ToString(wt.Axel_Allowed_Weight);
                                    ((TextBox)phPermit.FindControl("txtSpace" + axle_count)).Text = Convert.ToString(wt.Axle_Space);
                                    ((TextBox)phPermit.FindControl("lblWeight" + axle_count)).Text = Convert.ToString(wt.Axel_Actual_Weight);

                                    axle_count++;
                                }

                            }

                        }
                        catch
                        {

                        }
                    }

                    //retrive horse registration from database and display on textboxes and gridviews
                    bool bnonHire = true;

                    // Horse files fill lnkHorse1, lnkHorse2 and so on, in list order. Each file
                    // shows its row and registers its link for full postback. This loop has no
                    // try, so dynamicHorseAttachments must have built a link and row for every
                    // entry, and any entry clears bnonHire.
                    IEnumerable<HorseRegistration> hoList = horObj.GetHorseReg(int.Parse(lblCtype.Text), vinfo.Permit_Application_No);
                    if (hoList != null)
                    {
                        int axel_count = 1;
                        foreach (HorseRegistration eo in hoList)
                        {
                            ((LinkButton)phHorse.FindControl("lnkHorse" + axel_count)).Text = eo.Horse_FileName;
                            ((TableRow)phHorse.FindControl("trlnkHorse" + axel_count)).Visible = true;
                            scriptMgr.RegisterPostBackControl(((LinkButton)phHorse.FindControl("lnkHorse" + axel_count)));
                            axel_count++;
                            bnonHire = false;

                        }
                    }

                    // In this method flagAC is only set to false. The attachment fieldset shows
                    // when any listed document or a horse file exists. The mass, ALE, designation
                    // and indivisible files are not part of this test.
                    if (!string.IsNullOrEmpty(vinfo.Cargo_Drawings) ||
                        !string.IsNullOrEmpty(vinfo.Weight_Ticket) ||
                        !string.IsNullOrEmpty(vinfo.Letter_Trafic_Police) ||
                        !string.IsNullOrEmpty(vinfo.Survey_Route_Report) ||
                        !string.IsNullOrEmpty(vinfo.Advertisement) ||
                        !string.IsNullOrEmpty(vinfo.Tanesco_Required) ||
                        !string.IsNullOrEmpty(vinfo.Hire_FileName) ||
                        !bnonHire)
                    {
                        flagAC = false;
                    }

                    if (!flagAC)
                    {
                        fsAttach.Visible = true;
                    }


                    if (!string.IsNullOrEmpty(vinfo.Hire_FileName))
                    {
                        trHire.Visible = true;
                        trgHire.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(vinfo.Cargo_Drawings))
                    {
                        trDraw.Visible = true;
                        trgDraw.Visible = true;
                    }
                    if (!string.IsNullOrEmpty(vinfo.Weight_Ticket))
                    {
                        trWeight.Visible = true;
                        trgWeight.Visible = true;
                    }

                    //Escort  
                    ERegistration();
                    // ERegistration runs just before this check, and the escort fieldset shows
                    // when flagE is false afterwards.
                    if (!flagE)
                    {
                        fsEscort.Visible = true;
                    }

                    // These labels now hold the application's total width and height, not the
                    // values from the list. A blank or non-numeric label makes Parse throw.
                    decimal width = decimal.Parse(lblWidth.Text);
                    float height = float.Parse(lblHeight.Text);

                    int count1 = 0;
                    // retrive axle  weight fron  weight ticket and display in textbox                  
                    if (wtlist != null)
                    {
                        // When whis is false, the actual weights written raw into lblWeight0
                        // onward are rewritten with n0 grouping, so 12500 becomes 12,500 under
                        // en-US. This loop has no try, so a lblWeight box must exist for every
                        // entry.
                        if (whis == false)
                        {
                            foreach (WeightTicketAxel wt1 in wtlist)
                            {


                                string value = String.Format("{0:n0}", wt1.Axel_Actual_Weight);
                                ((TextBox)phPermit.FindControl("lblWeight" + count1)).Text = value;
                                count1++;
                            }
                        }


                    }

                    //retrive vehicle registration from database and display on textboxes for pedestal axels
                    IEnumerable<VehicleRegistration> vList = verInfo.GetVehicleReg(int.Parse(lblCtype.Text), vinfo.Permit_Application_No);
                    // Pedestal axle registrations fill lblVR1 and txtCR1 onward, both inside
                    // phAxel. The suffix counts from 1 in list order.
                    if (vList != null)
                    {
                        int axel_count = 1;
                        foreach (VehicleRegistration obj in vList)
                        {
                            ((TextBox)phAxel.FindControl("lblVR" + axel_count)).Text = obj.Registration_No;
                            ((TextBox)phAxel.FindControl("txtCR" + axel_count)).Text = obj.Certificate_No;
                            axel_count++;

                        }
                    }

                    CategoryDetails cdInfo = new CategoryDetails();
                    Tanesco_Height objHeight = new Tanesco_Height();
                    Tanesco_Height objH = objHeight.GetVHeight();
                    if (objH != null)
                    {
                        float Theight = (float)objH.Height;
                    }

                    // The Tanesco rows follow only whether a Tanesco file is stored, independently
                    // of the escort category below.
                    if (!string.IsNullOrEmpty(vinfo.Tanesco_Required))
                    {
                        trTanesco.Visible = true;
                        trgTanesco.Visible = true;
                    }
                    else
                    {
                        trTanesco.Visible = false;
                        trgTanesco.Visible = false;
                    }
                    // The category matching the application's escort vehicle count decides the
                    // escort, police, route and advertisement rows. With no matching category, all
                    // of them keep their markup visibility.
                    CategoryDetails cgInfo = cdInfo.CheckCategoryDetailsByNo(vinfo.No_Of_Escor_Veh);
                    if (cgInfo != null)
                    {
                        // escort_count advances only when EditVehicle finds the vehicle. Entries
                        // without a vehicle record are skipped, and the rest fill consecutive
                        // boxes from 1. The type boxes are looked up in phEscort, while the
                        // registration boxes are looked up in phAxel.
                        int escort_count = 1;

                        if (egList != null)
                        {
                            foreach (EVRegistration escort in egList)
                            {
                                Vehicle n = vehObj.EditVehicle(escort.Vehicle_SNO);
                                if (n != null)
                                {
                                    ((TextBox)phEscort.FindControl("ddlEType" + escort_count)).Text = Convert.ToString(n.Vehicle_Name);
                                    ((TextBox)phAxel.FindControl("txtEVR" + escort_count)).Text = escort.Registration_No;
                                    escort_count++;
                                }
                            }
                        }

                        //enable letter of police if on route advertisement is attached
                        if (cgInfo.Letter_Trafic_Police == "yes")
                        {
                            // These rows show only when the category's Letter_Trafic_Police is
                            // exactly "yes". The comparison is case-sensitive, so "Yes" hides the
                            // police letter, officer count and vehicle count rows.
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

                        //off route escort survey route report and advertisement fields
                        if (cgInfo.Survey_Route_Report == "yes")
                        {
                            // The route report rows follow the category. The editable route row
                            // also needs the effective designation to be ALE, and it is hidden
                            // whenever the category does not ask for a report.
                            trRoute.Visible = true;
                            trgRoute.Visible = true;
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

                        // Like the other category flags, the advertisement flag must be exactly
                        // "yes" for its rows to show.
                        if (cgInfo.Advertisement == "yes")
                        {
                            trAdvg.Visible = true;
                            trgAdvg.Visible = true;
                        }
                        else
                        {
                            trAdvg.Visible = false;
                            trgAdvg.Visible = false;
                        }

                        // if number of escort is zero, remove text boxes
                        if (cgInfo.No_Of_Escor_Veh > 0)
                        {
                            // The escort panel shows only when the category's escort vehicle count
                            // is above zero. A count of zero hides it, together with any boxes
                            // filled above.
                            phEscort.Visible = true;
                        }
                        else
                        {
                            phEscort.Visible = false;
                        }

                    }//if CategoryDetails not null

                }

            }// if "Page Is PostBack" ends here 
        }// void ends here


    }
}
