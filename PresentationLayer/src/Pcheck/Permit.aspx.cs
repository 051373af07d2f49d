/*
 * Renders an issued load permit for an application whose Base64 id arrives in the query string and
 * serves that application's uploaded documents. Page_Load runs on every request, postbacks
 * included. It loads the permit, transporter, fee, vehicle, escort, limit and condition records
 * through business-layer objects and writes the permit text into labels, with the extra conditions
 * as HTML. It also rebuilds the horse and trailer link rows and decides which attachment rows and
 * the verify button are visible. Each link's click handler streams the file named by its link text
 * from a subfolder of the configured file path. btnSubmit_Click records a verification for the
 * signed-in employee's WB.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using System.Collections.Generic;
using BusinessLayer.Common;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace PresentationLayer.Pcheck
{
    public partial class Permit : System.Web.UI.Page
    {

        /// <summary>
        /// Helper instances created with each page instance; Page_Load uses leg.GLegal for legal
        /// limits, ti.GetVehicleName for vehicle rows and calls oh.GOverHang.
        /// </summary>
        OverHang oh = new OverHang();
        Legal leg = new Legal();
        TInfo ti = new TInfo();
        /// <summary>
        /// Set only in Page_Load from the decoded query string. Every click handler reads it, so
        /// they rely on Page_Load having run earlier in the same request, which ASP.NET does before
        /// raising postback events.
        /// </summary>
        public long pID;
        /// <summary>
        /// Parallel to numerals below, both in descending value order, so the same index gives a
        /// symbol and its value; ToRomanNumeral depends on that alignment and order.
        /// </summary>
        public static List<string> romanNumerals = new List<string>() { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        public static List<int> numerals = new List<int>() { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        /// <summary>
        /// Read once per page instance from the FilePath app setting; if the key is absent,
        /// ToString throws while the page is being constructed. The download handlers append a
        /// subfolder such as "/Hire/" to it.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        public bool flagE = true;
        /// <summary>
        /// Starts true and is cleared in Page_Load when any attachment exists; when false, the
        /// attachments fieldset is shown.
        /// </summary>
        public bool flagAC = true;
        /// <summary>
        /// Shared by Page_Load, which uses it to check an existing verification, and
        /// btnSubmit_Click, which fills its properties and passes it to AddVerify.
        /// </summary>
        WBS_Details wbs = new WBS_Details();
        UserDetails ude = new UserDetails();
        /// <summary>
        /// Has no IsPostBack check, so it repopulates every label, link text and dynamic row on
        /// each postback. The click handlers below depend on this, because they read the link texts
        /// set here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a Designation in session the user goes to the default page; later lines also
            // parse Session["EID"] as a long.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // The links sit under a ScriptManager; registering them as postback controls makes
            // their clicks do full postbacks, so the handlers can replace the whole response with
            // a file.
            ScriptManager scriptManager = ScriptManager.GetCurrent(Page);
            scriptManager.RegisterPostBackControl(this.lnkTan);
            scriptManager.RegisterPostBackControl(this.lnkPolice);
            scriptManager.RegisterPostBackControl(this.lnkRoute);
            scriptManager.RegisterPostBackControl(this.lnkTanesco);
            scriptManager.RegisterPostBackControl(this.lnkAdvg);
            scriptManager.RegisterPostBackControl(this.lnkImages);
            scriptManager.RegisterPostBackControl(this.lnkTrans);
            scriptManager.RegisterPostBackControl(this.lnkHire);

            try
            {
                // A missing pID, or any failure while decoding it through Utility.DecodeFrom64 and
                // converting it to an integer, sends the user back to the search page.
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                else
                {
                    Response.Redirect("SearchPermit.aspx");
                }
            }
            catch
            {
                Response.Redirect("SearchPermit.aspx");
            }

            lbldesi.Text = Session["Designation"].ToString() + " - ";
            NewPermit nw = new NewPermit();
            NewPermit newp = nw.GePDetails(pID);
            string transporter = "";
            string tel = "";
            string adrr = "";
            string days_val = "";
            string address = "";

            long np = 0;
            long nv = 0;
            // A null permit record sends the user to the search page (else branch at the end of
            // this method).
            if (newp != null)
            {
                Registration reg = new Registration();
                Registration regsitra = reg.GetRegDetails(newp.Transporter_ID);
                // The permit names the transporter company, or the contact person when the company
                // name is empty.
                if (!string.IsNullOrEmpty(regsitra.Transporter_Name))
                {
                    transporter = regsitra.Transporter_Name;
                }
                else
                {
                    transporter = regsitra.Contact_Person;
                }
                if (!string.IsNullOrEmpty(regsitra.Address2))
                {
                    address = ", " + regsitra.Address2;
                }
                PermitDays Pdays = new PermitDays();
                PermitDays pPdays = Pdays.GetVDays();
                if (pPdays != null)
                {
                    days_val = pPdays.Valid_Days.ToString();
                }

                // Number of police and escort vehicles; both must be above zero for the escort
                // sentence to show the numbers instead of -NA-.
                np = Convert.ToInt32(newp.No_Polices);
                nv = Convert.ToInt32(newp.No_Vehicles);

                NewPermit np1 = nw.GetAppNo(Convert.ToInt32(pID));
                string appNo = np1.Permit_Application_No;
                Payment py = new Payment();
                Payment pay = py.GetPAppDetails_Approve(appNo);
                BusinessLayer.BusinessEntities.Transporter.Permit per = new BusinessLayer.BusinessEntities.Transporter.Permit();
                // If the permit status check for the application number fails, the page redirects
                // to search before building anything.
                if (!per.ValidatePermit_Sta(appNo))
                {
                    Response.Redirect("SearchPermit.aspx");
                }
                BusinessLayer.BusinessEntities.Transporter.Permit permit = per.GetPDetails(appNo);
                UserDetails ud = ude.GetEmpDetails(long.Parse(Session["EID"].ToString()));
                // The verify button shows only when the employee has a region, WBS and WB name,
                // and hides again when ValidateWB_Verify returns true for that WB, application and
                // permit number. If the region name is empty it is hidden. If the region is
                // present but a lower name is empty, Visible is left at its markup value.
                if (ud != null)
                {
                    if (!string.IsNullOrEmpty(ud.Region_Name))
                    {
                        lblRg.Text = ud.Region_Name;
                        if (!string.IsNullOrEmpty(ud.WBS_Name))
                        {
                            lblWBS.Text = ud.WBS_Name;
                            if (!string.IsNullOrEmpty(ud.WB_Name))
                            {
                                lblWB.Text = ud.WB_Name;
                                btnSubmit.Visible = true;
                                if (wbs.ValidateWB_Verify(ud.WB_ID, appNo, permit.Permit_No))
                                {
                                    btnSubmit.Visible = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        btnSubmit.Visible = false;
                    }
                }

                Invoice invoice = new Invoice();
                invoice.GetIDetails(appNo);

                Surcharge suc = new Surcharge();
                Surcharge sur = suc.getSurcharge();
                if (sur != null)
                {
                    string s_s = sur.S_Surcharge.ToString();
                }

                string CEsco = "-";
                string Flashing = "-";
                // Escort vehicle numbers default to "-" when not recorded.
                if (!string.IsNullOrEmpty(newp.Escort_Veh_No1))
                {
                    Flashing = newp.Escort_Veh_No1;
                }
                if (!string.IsNullOrEmpty(newp.Escort_Veh_No2))
                {
                    CEsco = newp.Escort_Veh_No2;
                }
                VehicleRegistration v = new VehicleRegistration();
                List<VehicleRegistration> vr = v.GetReg(appNo);
                if (vr != null)
                {
                    // Joins every vehicle registration number with ", " into tel, e.g. "T1" and
                    // "T2" give "T1, T2"; tel stays empty when the list is null or empty.
                    foreach (VehicleRegistration item in vr)
                    {
                        if (string.IsNullOrEmpty(tel))
                        {
                            tel = item.Registration_No;
                        }
                        else
                        {
                            tel = tel + ", " + item.Registration_No;
                        }
                    }
                }
                EVRegistration ev = new EVRegistration();
                List<EVRegistration> evr = ev.GetEReg(appNo);
                // Same join for escort vehicle registrations into adrr; an empty result makes the
                // escort sentence show -NA-.
                if (evr != null)
                {
                    foreach (EVRegistration item in evr)
                    {
                        if (string.IsNullOrEmpty(adrr))
                        {
                            adrr = item.Registration_No;
                        }
                        else
                        {
                            adrr = adrr + ", " + item.Registration_No;
                        }
                    }
                }

                WeightTicketGVM pTan = new WeightTicketGVM();
                WeightTicketGVM fee = pTan.GetPFee();
                string fEE = Convert.ToString(fee.Permit_Fee);

                WeightTicketGVM swt = pTan.GetWeightNo(appNo);
                long wt_sno = swt.Weight_Ticket_SNo;

                WeightTicketAxel ga = new WeightTicketAxel();
                ga.GetTotalSurcharge(wt_sno);
                string cSurcharge = Convert.ToString(permit.Surcharge_Fee);
                string cpTotal = permit.Permit_Fee.ToString();

                // The permit's validity days come from the weight ticket's day setting; d stays 14
                // when EditDays returns null.
                WeightTicketGVM wtg = pTan.GetDFHS(appNo);
                PermitDays Days = Pdays.EditDays(wtg.PDays);
                long d = 14;
                if (Days != null)
                {
                    d = Days.Valid_Days;
                }
                oh.GOverHang();

                NewPermit np2 = nw.GePDetails(pID);
                // Effective date is the permit's audit date and expiry is that date plus d days,
                // so with the default 14 the expiry falls two weeks after the audit date.
                DateTime audof = np2.Audit_Date;
                DateTime d1 = audof.AddDays((d));
                int year = audof.Year;
                string month = audof.ToString("MMMM");

                Surcharge ss = suc.EditSurcharge(wtg.PSurcharge);
                if (ss != null)
                {
                    string swtCharge = ss.S_Surcharge.ToString();
                }

                Cargo c = new Cargo();
                Cargo c1 = c.EditCargo(newp.Cargo_Name);
                string m1 = string.Empty;
                if (c1 != null)
                {
                    m1 = c1.Cargo_Name.ToString();
                }
                // When the cargo type is "others" (compared in lower case), the transporter's
                // free-text cargo details replace the type name, HTML-encoded because the label
                // renders raw text.
                if (m1.ToLower() == "others")
                {
                    m1 = System.Web.HttpUtility.HtmlEncode(newp.Cargo_Details);
                }

                per.Permit_Application_No = appNo;
                // Gets every fee row for the application to total the permit fee and the surcharge
                // and to collect the receipt numbers.
                List<BusinessLayer.BusinessEntities.Transporter.Permit> pf = per.GetPermitFees();
                long total  = 0;
                decimal stotal =0.0M;
                string rcptNo = "";
                string invNo = "";
                string s_rcptNo = "";
                string s_invNo = "";
                if (pf != null)
                {
                    // With rows of surcharge 100 and 50 the total surcharge is 150; sums are over
                    // all rows, including those with zero amounts.
                    total = pf.Sum(pf1 => pf1.Permit_Fee);
                    stotal = pf.Sum(pf1 => pf1.Surcharge_Fee);
                    foreach (BusinessLayer.BusinessEntities.Transporter.Permit firm in pf)
                    {
                        // Only rows with a positive permit fee add their invoice and receipt
                        // numbers to the permit lists; rows with a positive surcharge add theirs
                        // to the surcharge lists, so one row can appear in both.
                        if (firm.Permit_Fee > 0)
                        {
                            if (string.IsNullOrEmpty(invNo))
                            {
                                invNo = firm.Invoice_No.ToString();
                            }
                            else
                                invNo =invNo + ", " + firm.Invoice_No.ToString();
                            if (string.IsNullOrEmpty(rcptNo))
                            {
                                rcptNo = firm.Receipt_No.ToString();
                            }
                            else
                                rcptNo = rcptNo + ", " + firm.Receipt_No.ToString();
                        }
                        // E.g. surcharge rows with receipts R1 then R2 give s_rcptNo "R1, R2",
                        // which the surcharge sentence prints.
                        if (firm.Surcharge_Fee > 0)
                        {
                            if (string.IsNullOrEmpty(s_invNo))
                            {
                                s_invNo = firm.Invoice_No.ToString();
                            }
                            else
                                s_invNo = s_invNo + ", " + firm.Invoice_No.ToString();
                            if (string.IsNullOrEmpty(s_rcptNo))
                            {
                                s_rcptNo = firm.Receipt_No.ToString();
                            }
                            else
                                s_rcptNo = s_rcptNo + ", " + firm.Receipt_No.ToString();
                        }
                    }
                }
                decimal gee = total + stotal;

                // Cargo_Type is parsed as a long here, so a non-numeric value throws; when no
                // legal record is found, the four limit strings stay empty and the labels show
                // only their units.
                Legal l1 = leg.GLegal(long.Parse(newp.Cargo_Type));

                string l = string.Empty;
                string h = string.Empty;
                string wh = string.Empty;
                string w= string.Empty;
                if(l1 != null)
                {
                    l = l1.Length.ToString();
                    wh = l1.Width.ToString();
                    h = l1.Height.ToString();
                    w = l1.Weight.ToString();
                }

                lblsn.Text = "Permit Number: EAC-EP" + permit.Permit_No;
                lblEFF.Text = "Effective Date: " + audof.ToString("dd/MM/yyyy");
                lblEXD.Text = "Expiry Date: " + d1.ToString("dd/MM/yyyy");
                lblVLN.Text = tel;
                lblTPE.Text = newp.CargoLoad;
                lblYM.Text = year + "/" + month;
                lblWid.Text = "Legal Width: " + wh + " M";
                lblLen.Text = "Legal Length: " + l + " M";
                lblHei.Text = "Legal Height: " + h + " M";
                // The legal weight shown is the weighbridge GVM allowance in kilograms times
                // 0.001, e.g. 56000 shows as 56 Tonnes.
                lblWei.Text = "Legal Weight: " + Convert.ToString(Convert.ToDouble(swt.GVM_Allowed_Weight.ToString()) * 0.001) + " Tonnes";

                // Entries 4 to 6 of the vehicle list are read without a guard, so a non-null list
                // needs at least seven entries. Entries 7 and 8 are read inside a try block: if
                // the list is shorter, the exception is swallowed and p4 or p5 stays empty.
                List<TInfo> p = ti.GetVehicleName(newp.Permit_Application_No);

                string p1 = string.Empty;
                string p2 = string.Empty;
                string p3 = string.Empty;
                string p4 = string.Empty;
                string p5 = string.Empty;
                if (p != null)
                {
                    p1 = p[4].Laden + " M";
                    p2 = p[5].Laden + " M";
                    p3 = p[6].Laden + " M";
                    try
                    {
                        p4 = p[7].Laden + " M";
                        p5 = p[8].Laden + " M";
                    }
                    catch
                    {

                    }
                }

                // User-entered transporter and route fields are HTML-encoded before they go into
                // the label.
                lblroute.Text = "In response to your application vide application No " + appNo + " of " + newp.Posted_Date.ToString("dd/MM/yyyy") + ". This " + newp.CargoLoad + " permit has been granted as per section 9(a, b, c, d and e) of the East African Community Vehicle Load Control Act, 2016 and Its Regulations of 2017) to M/S  " + HttpUtility.HtmlEncode(transporter) + " to transport the following cargo from " + HttpUtility.HtmlEncode(newp.Route_From) + " to " + HttpUtility.HtmlEncode(newp.Route_To) + " via " + HttpUtility.HtmlEncode(newp.Route_Via);

                lbldays.Text = "The permit is valid for " + d + " Days on a single journey of 1 trip from the date of Issue and it is neither renewable nor extendable. This permit is applicable to the cargo detailed below. ";
                lblreg.Text = tel;
                lblABN.Text = newp.CargoLoad;
                lblhp.Text = "";
                lblcargo.Text = m1;
                lblac.Text = newp.Axel_Configuration;
                lbldim.Text = newp.Total_Length + " X " + newp.Total_Width + " X " + newp.Total_Height;
                // Total weight is stored in kilograms and shown in tonnes, e.g. 48000 shows as 48.
                lblgross.Text = Convert.ToString(Convert.ToDouble(newp.Total_Weight.ToString()) * 0.001);
                lblauth.Text = "Authorization of this movement is under the terms, conditions, restrictions mentioned at the back of this permit and is subject to revocation upon non compliance or a lteration.";
                lbloff.Text = "Name of Originating officer: " + permit.Examined;
                lbloff1.Text = "Name of Authorizing Officer: " + permit.Authorized;

                if (np > 0 && nv > 0)
                {
                    lblregi.Text = np + " Traffic police in " + nv + " escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                }
                else
                {
                    lblregi.Text = "-NA- Traffic police in -NA- escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                }
                if (!string.IsNullOrEmpty(adrr))
                {
                    lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). " + adrr + " must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                }
                else
                {
                    lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). -NA- must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                }
                // The paid amount is the summed permit fee, but the receipt number printed is the
                // one returned by GetPAppDetails_Approve, not the joined list built above.
                lblfee.Text = "USD " + total + " has been paid Vide Receipt Number. " + pay.Receipt_No + " of the " + newp.CargoLoad + " load permit.";
                // The surcharge sentence shows only when the summed surcharge is above zero, with
                // the surcharge receipt list and the permit fee date.
                if (stotal > 0)
                {
                    lblsur.Text = "Surcharge fee of " + stotal + " USD has been paid Vide Receipt Number. " + s_rcptNo + " dated " + permit.Permit_Fee_Date.ToShortDateString() + " for overload as a damage compensation.";
                }
                else
                {
                    lblsur.Text = "Surcharge fee: -NA- ";
               }
                StringBuilder TERMS = new StringBuilder();
                

                Terms terms = new Terms();
                // Extra conditions become HTML tables in ltadd: a heading table, then one table
                // per condition, numbered (I), (II), (III) and so on, with the text HTML-encoded.
                // When the list is null, ltadd gets an empty string.
                List<Terms> tc = terms.ViewConditions(appNo);
                if (tc != null)
                {
                    TERMS.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                    TERMS.Append("<td style='width: 90%;'><b>Additional Terms, Conditions and Restrictions:</b></td>");
                    TERMS.Append("<td style='width: 5%;'></td></tr>");
                    TERMS.Append("<tr><td colspan='3' style='width: 100%; height: 20px;'></td></tr></table>");
                    int i = 1;
                    string Srn = "";
                    foreach (Terms t in tc)
                    {
                        Srn = ToRomanNumeral(i);
                        TERMS.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                        TERMS.Append("<td style='width: 3%;'>(" + Srn + ")</td>");
                        TERMS.Append("<td style='width: 87%;'>" + HttpUtility.HtmlEncode(t.Conditions) + "</td>");
                        TERMS.Append("<td style='width: 5%;'></td></tr>");
                        TERMS.Append("<tr><td colspan='4' style='width: 100%; height: 20px;'></td></tr></table>");
                        i++;

                    }
                }
                ltadd.Text = TERMS.ToString();

                // Each link shows the stored file name; its click handler later uses that text as
                // the file name to send.
                lnkHire.Text = newp.Hire_FileName;
                lnkImages.Text = newp.Cargo_Drawings;
                lnkTan.Text = newp.Weight_Ticket;
                lnkPolice.Text = newp.Letter_Trafic_Police;
                lnkTanesco.Text = newp.Tanesco_Required;
                lnkRoute.Text = newp.Survey_Route_Report;
                lnkAdvg.Text = newp.Advertisement;
                lnkTrans.Text = newp.Desig_FileName;
                lblCtype.Text = newp.Cargo_Type;

                

                // The horse and trailer rows are created only when an axle configuration is set;
                // the FindControl lookups below depend on those rows existing.
                if (lblac.Text.Length > 0)
                {
                    dynamicHorseAttachments();
                }
                bool flagH = true;
                HorseRegistration hR = new HorseRegistration();
                // lblCtype holds Cargo_Type and is parsed as an int here. For the j-th
                // registration the code shows row trlnkHorse{j} and sets its link text, which
                // assumes dynamicHorseAttachments created at least as many rows as there are
                // registrations; otherwise FindControl returns null.
                List<HorseRegistration> hr = hR.GetHorseReg(int.Parse(lblCtype.Text), newp.Permit_Application_No);
                int j = 1;
                if (hr != null)
                {
                    foreach (HorseRegistration registration in hr)
                    {
                        LinkButton lnkHorse = (LinkButton)phHorse.FindControl("lnkHorse" + j);
                        lnkHorse.Text = registration.Horse_FileName;

                        TableRow trHorse = (TableRow)phHorse.FindControl("trlnkHorse" + j);
                        trHorse.Visible = true;

                        // Links made at runtime must also be registered so their clicks do full
                        // postbacks for the download.
                        scriptManager.RegisterPostBackControl(lnkHorse);
                        j++;
                        flagH = false;
                    }
                }

                // The attachments fieldset shows when any of these seven stored file names is
                // non-empty or at least one horse registration was found.
                if (!string.IsNullOrEmpty(newp.Cargo_Drawings) || !string.IsNullOrEmpty(newp.Weight_Ticket) || !string.IsNullOrEmpty(newp.Letter_Trafic_Police) || !string.IsNullOrEmpty(newp.Survey_Route_Report) || !string.IsNullOrEmpty(newp.Advertisement) || !string.IsNullOrEmpty(newp.Tanesco_Required) || !string.IsNullOrEmpty(newp.Hire_FileName) || !flagH)
                {
                    flagAC = false;
                }
                if (!flagAC)
                {
                    fsAttach.Visible = true;
                }
                if (!string.IsNullOrEmpty(newp.Hire_FileName))
                {
                    trHire.Visible = true;
                    trgHire.Visible = true;
                }
                if (!string.IsNullOrEmpty(newp.Cargo_Drawings))
                {
                    trDraw.Visible = true;
                    trgDraw.Visible = true;
                }


                if (!string.IsNullOrEmpty(newp.Weight_Ticket))
                {
                    trWeight.Visible = true;
                    trgWeight.Visible = true;
                }
                // Unlike the hire, drawing and weight rows, the Tanesco row is also hidden
                // explicitly when no file name is stored.
                if (!string.IsNullOrEmpty(newp.Tanesco_Required))
                {
                    trTanesco.Visible = true;
                    trgTanesco.Visible = true;
                }
                else
                {
                    trTanesco.Visible = false;
                    trgTanesco.Visible = false;
                }
                CategoryDetails cd = new CategoryDetails();
                // The category is chosen by escort vehicle count; its flags must equal exactly
                // "yes" (case-sensitive) to show the police, route survey and advertisement rows.
                // A null category would throw on the first check.
                CategoryDetails cat = cd.CheckCategoryDetailsByNo(newp.No_Of_Escor_Veh);

                if (cat.Letter_Trafic_Police == "yes")
                {
                    trPolice.Visible = true;
                    trgPolice.Visible = true;
                }
                else
                {
                    trPolice.Visible = false;
                    trgPolice.Visible = false;
                }
                if (cat.Survey_Route_Report == "yes")
                {
                    trRoute.Visible = true;
                    trgRoute.Visible = true;
                }
                else
                {
                    trRoute.Visible = false;
                    trgRoute.Visible = false;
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
            }
            else
            {
                // Reached when GePDetails returns null for the decoded id.
                Response.Redirect("SearchPermit.aspx");
            }

        }
        /// <summary>
        /// Builds one hidden two-row pair per registration that the cargo type requires: a row with
        /// ID trlnkHorse{i} holding a label and link lnkHorse{i}, then a spacer row. It runs on
        /// every load, so the same IDs are rebuilt on postback and ASP.NET can route a click to
        /// lnkHorse_Click.
        /// </summary>
        public void dynamicHorseAttachments()
        {
            Language_Permit language_p = new Language_Permit();
            
            P_Vehicle PV = new P_Vehicle();
            // With no count record for the cargo type, no rows are added.
            P_Vehicle rCount = PV.RegCount(long.Parse(lblCtype.Text));
            if (rCount != null)
            {
                int NO_Registrations = rCount.NO_Registrations;
                // Runs i from 1 to NO_Registrations inclusive, e.g. a count of 3 makes rows 1, 2
                // and 3.
                for (int i = 1; i < NO_Registrations + 1; i++)
                {
                    TableRow LT = new TableRow();
                    TableRow HT = new TableRow();
                    TableRow HP = new TableRow();
                    TableRow trAttach = new TableRow();

                    FileUpload fHorse = new FileUpload();

                    LinkButton lnkHorse = new LinkButton();

                    TextBox tbHorsename = new TextBox();

                    RequiredFieldValidator rfvHorse = new RequiredFieldValidator();

                    RegularExpressionValidator revHorse = new RegularExpressionValidator();
                    CustomValidator cvhorse = new CustomValidator();

                    TableCell c1 = new TableCell();
                    TableCell c2 = new TableCell();
                    TableCell c3 = new TableCell();
                    TableCell c4 = new TableCell();

                    
                    c1.Width = Unit.Percentage(40);
                    // The first row is labelled as the horse card and every later row as a trailer
                    // card.
                    if (i == 1)
                    {
                        c1.Text = "Horse registration card";    
                    }
                    else
                        c1.Text = "Trailer registration card";
                    c2.Width = Unit.Percentage(60);
                    c2.Controls.Add(lnkHorse);

                    // IDs follow the lnkHorse{i} pattern that Page_Load and lnkHorse_Click use to
                    // find the links.
                    lnkHorse.ID = "lnkHorse" + i;
                    // Points the form at a new window before posting back, so the file opens
                    // there; CausesValidation false lets the download work while the verify fields
                    // are empty.
                    lnkHorse.OnClientClick = "window.document.forms[0].target='_blank'";
                    lnkHorse.Click += new EventHandler(lnkHorse_Click);
                    lnkHorse.CausesValidation = false;
                    lnkHorse.Text = "";

                    HP.Controls.Add(c1);
                    HP.Controls.Add(c2);
                    HP.ID = "trlnkHorse" + i;
                    // Hidden until Page_Load finds a matching registration and makes it visible.
                    HP.Visible = false;

                    c3.Width = Unit.Percentage(40);
                    c3.Height = Unit.Pixel(10);
                    c4.Width = Unit.Percentage(60);


                    HT.Controls.Add(c3);
                    HT.Controls.Add(c4);

                    
                    phHorse.Controls.Add(HP);
                    phHorse.Controls.Add(HT);
                }
            }
        }

        /// <summary>
        /// Serves the horse or trailer file for the link that was clicked. It walks the
        /// registrations in order and, for the j-th one, compares the sender's ID to lnkHorse{j}.
        /// On a match it sends the file named by that link's text from the Horse subfolder.
        /// </summary>
        protected void lnkHorse_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            HorseRegistration hp = new HorseRegistration();
            NewPermit newP = nw.GePDetails(pID);
            int type = 0;
            try
            {
                // A label that is not a number falls back to cargo type 0.
                type = int.Parse(lblCtype.Text);
            }
            catch
            {
                type = 0;
            }
            LinkButton l = (LinkButton)sender;
            List<HorseRegistration> hr = hp.GetHorseReg(type, newP.Permit_Application_No);

            int j = 1;
            if (hr != null)
            {
                foreach (HorseRegistration registration in hr)
                {
                    if (l.ID == ((LinkButton)phHorse.FindControl("lnkHorse" + j)).ID)
                    {
                        string f_Path = this.f_Path + "/Horse/";

                        Response.Clear();

                        // A stored content type sends the file inline with that type; without one
                        // it goes as an octet-stream attachment.
                        if (registration.Horse_CT != null)
                        {

                            Response.ContentType = registration.Horse_CT;
                            Response.AddHeader("content-disposition", "inline;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + j)).Text);
                            byte[] imageBytes = System.IO.File.ReadAllBytes(ResolveFile(f_Path, ((LinkButton)phHorse.FindControl("lnkHorse" + j)).Text));
                            Response.BinaryWrite(imageBytes);
                        }
                        else
                        {
                            Response.ContentType = "application/octet-stream";
                            Response.AddHeader("content-disposition", "attachment;filename=" + ((LinkButton)phHorse.FindControl("lnkHorse" + j)).Text);
                            Response.TransmitFile(ResolveFile(f_Path, ((LinkButton)phHorse.FindControl("lnkHorse" + j)).Text));

                        }

                        // Ends the response so no page markup follows the file bytes.
                        Response.End();
                    }
                    j++;
                }

            }
        }

        /// <summary>
        /// Always sends the transporter file as an attachment, since there is no stored content
        /// type check; the file name comes from the link text that Page_Load set.
        /// </summary>
        protected void lnkTrans_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {

                string f_Path = this.f_Path + "/Transporter/";

                Response.Clear();

                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=" + lnkTrans.Text);
                Response.TransmitFile(ResolveFile(f_Path, lnkTrans.Text));

                Response.End();
            }
        }
        /// <summary>
        /// The hire, weight, police, Tanesco, route, advertisement and drawing handlers share one
        /// pattern. If the permit exists, the linked file is sent from its own subfolder, inline
        /// with the stored content type when one is recorded, otherwise as an octet-stream
        /// attachment, and then the response ends.
        /// </summary>
        protected void lnkHire_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {

                string f_Path = this.f_Path + "/Hire/";

                Response.Clear();

                // The inline branch reads the whole file into memory; TransmitFile in the other
                // branch sends it straight from disk.
                if (newP.Hire_CT != null)
                {

                    Response.ContentType = newP.Hire_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkHire.Text);
                    byte[] imageBytes = File.ReadAllBytes(ResolveFile(f_Path, lnkHire.Text));
                    Response.BinaryWrite(imageBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkHire.Text);
                    Response.TransmitFile(ResolveFile(f_Path, lnkHire.Text));

                }

                Response.End();
            }
        }
        protected void lnkTan_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {

                string f_Path = this.f_Path + "/Weight/";

                Response.Clear();

                if (newP.Weight_CT != null)
                {

                    Response.ContentType = newP.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    byte[] imageBytes = File.ReadAllBytes(ResolveFile(f_Path, lnkTan.Text));
                    Response.BinaryWrite(imageBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(ResolveFile(f_Path, lnkTan.Text));

                }

                Response.End();
            }
        }
        protected void lnkPolice_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {

                string f_Path = this.f_Path + "/Police/";

                Response.Clear();

                if (newP.Police_CT != null)
                {

                    Response.ContentType = newP.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    byte[] imageBytes = File.ReadAllBytes(ResolveFile(f_Path, lnkPolice.Text));
                    Response.BinaryWrite(imageBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(ResolveFile(f_Path, lnkPolice.Text));

                }

                Response.End();
            }
        }
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {

                string f_Path = this.f_Path + "/Tanesco/";

                Response.Clear();

                if (newP.Tanesco_CT != null)
                {

                    Response.ContentType = newP.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    byte[] imageBytes = File.ReadAllBytes(ResolveFile(f_Path, lnkTanesco.Text));
                    Response.BinaryWrite(imageBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(ResolveFile(f_Path, lnkTanesco.Text));

                }

                Response.End();
            }
        }
        protected void lnkRoute_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {
                string f_Path = this.f_Path + "/Survey/";

                Response.Clear();

                if (newP.Survey_CT != null)
                {

                    Response.ContentType = newP.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    byte[] imageBytes = File.ReadAllBytes(ResolveFile(f_Path, lnkRoute.Text));
                    Response.BinaryWrite(imageBytes);
                }
                else
                {

                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(ResolveFile(f_Path, lnkRoute.Text));

                }

                Response.End();
            }
        }
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {

                string f_Path = this.f_Path + "/Advg/";

                Response.Clear();

                if (newP.Advg_CT != null)
                {

                    Response.ContentType = newP.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    byte[] imageBytes = File.ReadAllBytes(ResolveFile(f_Path, lnkAdvg.Text));
                    Response.BinaryWrite(imageBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(ResolveFile(f_Path, lnkAdvg.Text));

                }

                Response.End();
            }
        }
        protected void lnkImages_Click(object sender, EventArgs e)
        {

            NewPermit nw = new NewPermit();
            NewPermit newP = nw.GePDetails(pID);
            if (newP != null)
            {
                string f_Path = this.f_Path + "/Drawings/";

                Response.Clear();
                if (newP.Drawings_CT != null)
                {

                    Response.ContentType = newP.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    byte[] imageBytes = File.ReadAllBytes(ResolveFile(f_Path, lnkImages.Text));
                    Response.BinaryWrite(imageBytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(ResolveFile(f_Path, lnkImages.Text));

                }

                Response.End();
            }
        }

        /// <summary>
        /// Builds the numeral greedily by repeatedly taking the largest value not above the
        /// remaining number. For 14, FindIndex picks 10 ("X"), leaving 4, which picks "IV", so the
        /// result is "XIV". Zero or a negative number returns an empty string.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            string result = string.Empty;
            while (number > 0)
            {
                // FindIndex returns the first match, which is the largest value because the list
                // is in descending order; it never returns -1 while number is at least 1.
                int index = numerals.FindIndex(x => x <= number);
                number -= numerals[index];
                result += romanNumerals[index];
            }
            return result;
        }

        /// <summary>
        /// Joins folder and fileName by plain concatenation, so folder must end with a separator.
        /// It throws UnauthorizedAccessException unless the full path of the result lies inside the
        /// folder, e.g. "../Police/x.pdf" under the Hire folder resolves outside it and is refused.
        /// </summary>
        private static string ResolveFile(string folder, string fileName)
        {
            string path = folder + fileName;
            string root = Path.GetFullPath(folder);
            // Ensures the root ends with a separator, so a sibling folder whose name starts with
            // the same text, such as Hire2 next to Hire, does not pass the prefix test.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("Access to the path is denied.");
            }
            // Returns the combined path as written, not its normalised form.
            return path;
        }

        /// <summary>
        /// Repeats the region, WBS and WB checks from Page_Load before saving. With all three
        /// present, it records the verifier name and comments from the text boxes against the
        /// permit and application number. It then shows an alert that redirects to the search page.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                NewPermit nw = new NewPermit();
                BusinessLayer.BusinessEntities.Transporter.Permit per = new BusinessLayer.BusinessEntities.Transporter.Permit();
                NewPermit np1 = nw.GetAppNo(Convert.ToInt32(pID));
                string appNo = np1.Permit_Application_No;
                BusinessLayer.BusinessEntities.Transporter.Permit permit = per.GetPDetails(appNo);
                // Session["EID"] must parse as a long; otherwise this throws before anything is
                // saved.
                UserDetails ud = ude.GetEmpDetails(long.Parse(Session["EID"].ToString()));
                if (ud != null)
                {
                    if (!string.IsNullOrEmpty(ud.Region_Name))
                    {
                        if (!string.IsNullOrEmpty(ud.WBS_Name))
                        {
                                if (!string.IsNullOrEmpty(ud.WB_Name))
                                {
                                    wbs.WbID = ud.WB_ID;
                                    wbs.Wb_Name = ud.WB_Name;
                                    wbs.Permit_No = permit.Permit_No;
                                    wbs.Permit_App_No = appNo;
                                    wbs.Verify_Name = txtFullName.Text.Trim();
                                    wbs.Comminets = txtTitle.Text.Trim();
                                    wbs.PostedBy = long.Parse(Session["EID"].ToString());
                                    // The alert script is registered only after AddVerify returns,
                                    // so an exception from the save skips it.
                                    wbs.AddVerify(wbs);
                                    Alert(Page, "Successfully Verified");
                                }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Registers a startup script that shows the message and then goes to the search page. The
        /// fixed key "ALPS" means a second call in the same request adds no second script.
        /// </summary>
        public void Alert(Page page, string message)
        {
            var script = "alert('" + message + "');window.location='SearchPermit.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Gives the page its master typed as Default1_ops; the cast throws if the page runs under
        /// a different master.
        /// </summary>
        public new Default1_ops Master
        {
            get { return (Default1_ops)base.Master; }
        }
    }
}
