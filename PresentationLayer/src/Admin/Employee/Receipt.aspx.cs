/*
 * Builds a read-only payment receipt for one permit application, for an employee whose session
 * holds EFullName. The application id arrives in the pID query string and is decoded by
 * Utility.DecodeFrom64. Its permit record and application number are then loaded, and failure at
 * any of these checks sends the user to Dashboard.aspx. Transporter details come from the
 * registration record and receipt details from the payment record. Fee totals come from the permit
 * fee rows, converted at an exchange rate. All of this runs only on the first request, inside the
 * !IsPostBack branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin.Employee
{
    public class Receipt : System.Web.UI.Page
    {
        /// <summary>
        /// Permit application id decoded in Page_Load; it keys every lookup that follows for the
        /// rest of the request.
        /// </summary>
        public long pID;
        protected UpdatePanel upRegister;
        protected Label lblview;
        protected Label lbldesi;
        protected Label lblrecno;
        protected Label lblrecdate;
        protected Label lbln;
        protected Label lbladd1;
        protected HtmlTableRow tradd2;
        protected Label lblpo;
        protected HtmlTableRow tgadd2;
        protected HtmlTableRow trcity;
        protected Label lblcity;
        protected HtmlTableRow trrcity;
        protected Label lblCountry;
        protected Label lblinvno;
        protected Label lblappno;
        protected Label lblpmode;
        protected Label lblperfee;
        protected HtmlTableRow trsur;
        protected Label lblsurfee;
        protected HtmlTableRow trrsur;
        protected Label lbltotfee;
        protected Label lblvehi;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without EFullName in session the request goes to the site's default page, and
            // Response.Redirect ends the response so nothing below runs.
            if (Session["EFullName"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                try
                {
                    // A missing pID goes to the dashboard. Decoded text that is not an integer
                    // makes Convert.ToInt32 throw, and the catch sends the user to the dashboard
                    // as well.
                    if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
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
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                NewPermit np = new NewPermit();
                np.GePDetails(pID);
                NewPermit obj = new NewPermit();
                WeightTicketAxel ao = new WeightTicketAxel();
                WeightTicketGVM go = new WeightTicketGVM();
                AddComments ac = new AddComments();
                UserDetails ud = new UserDetails();
                ApplicationStatus aps = new ApplicationStatus();
                Invoice ix = new Invoice();
                PermitDays vd = new PermitDays();
                VehicleRegistration vr = new VehicleRegistration();
                EVRegistration evr = new EVRegistration();
                Surcharge sc = new Surcharge();
                Payment payment = new Payment();
                Cargo cargo = new Cargo();
                DollarConversion co = new DollarConversion();
                Registration reg = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit pt = new BusinessLayer.BusinessEntities.Transporter.Permit();
                // n1 is the permit record that drives the whole receipt. The transporter
                // registration r1 is fetched only when n1 exists, and a null n1 falls through to
                // the redirect in the final else.
                NewPermit n1 = obj.GePDetails(pID);
                 Registration r1 = n1 != null ? reg.GetRegDetails(n1.Transporter_ID) : null;
                 string name = "";
                 string add1 = "";
                 string add2 = "";
                if (n1 != null)
                {
                    // The display name uses the transporter name and falls back to the contact
                    // person when that name is null or empty.
                    if (!string.IsNullOrEmpty(r1.Transporter_Name))
                    {
                        name = r1.Transporter_Name;
                    }
                    else
                    {
                        name = r1.Contact_Person;
                    }
                    if (!string.IsNullOrEmpty(r1.Address2))
                    {
                        String addr2 = ", " + r1.Address2;
                    }
                    PermitDays v = vd.GetVDays();
                    if (v != null)
                    {
                        Convert.ToString(v.Valid_Days);
                    }
                    Convert.ToString(n1.No_Polices);
                    Convert.ToString(n1.No_Vehicles);
                    // The application number from GetAppNo keys the permit, invoice, vehicle,
                    // weight-ticket and payment lookups that follow. If ValidatePermit returns
                    // false the user is sent back to the dashboard.
                    NewPermit vRegNo = obj.GetAppNo(pID);
                    String vVRegNo = vRegNo.Permit_Application_No;
                    if (!pt.ValidatePermit(vVRegNo))
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    // Breadcrumb link back to ViewComments.aspx, written as raw HTML into the
                    // label, with pID passed through Utility.GetEncryptedData.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    // The "Approved for Payment" entry is looked up first. When none is found,
                    // GetFullName with "DSE" is used instead.
                    AddComments now = ac.GetFullName_ALC("Forward to ALE", pID);
                    AddComments now1 = ac.GetFullName_New("Approved for Payment", pID);
                    if (now1 == null)
                    {
                        now1 = ac.GetFullName("DSE", Convert.ToInt32(pID));
                    }
                    UserDetails Ud = ud.GetEmpDetails(now.Emp_Detail_ID);
                    UserDetails Ud1 = ud.GetEmpDetails(now1.Emp_Detail_ID);

                    BusinessLayer.BusinessEntities.Transporter.Permit p = pt.GetPDetails(vVRegNo);

                    Invoice i = ix.GetIDetails(vVRegNo);
                    Surcharge ss = sc.getSurcharge();
                    if (ss != null)
                    {
                        String s = Convert.ToString(ss.S_Surcharge);
                    }
                    if (!String.IsNullOrEmpty(n1.Escort_Veh_No1))
                    {
                        String e1 = n1.Escort_Veh_No1;
                    }
                    if (!String.IsNullOrEmpty(n1.Escort_Veh_No2))
                    {
                        String e2 = n1.Escort_Veh_No2;
                    }
                    List<VehicleRegistration> lvr = vr.GetReg(vVRegNo);
                    if (lvr != null)
                    {
                        // Joins the vehicle registration numbers into a comma-separated list; for
                        // example, A then B gives "A, B". The empty check avoids a leading
                        // separator. The result feeds the vehicle line at the bottom.
                        foreach (VehicleRegistration l in lvr)
                        {
                            if (String.IsNullOrEmpty(add1))
                            {
                                add1 = l.Registration_No;
                            }
                            else
                            {
                                add1 = add1 + ", " + l.Registration_No;
                            }
                        }
                    }
                    List<EVRegistration> levr = evr.GetEReg(vVRegNo);
                    if (levr != null)
                    {
                        // Escort vehicle registration numbers are joined into add2 in the same
                        // way.
                        foreach (EVRegistration l in levr)
                        {
                            if (String.IsNullOrEmpty(add2))
                            {
                                add2 = l.Registration_No;
                            }
                            else
                            {
                                add2 = add2 + ", " + l.Registration_No;
                            }
                        }
                    }
                    // reqp holds the configured permit fee. The weight ticket for this application
                    // supplies its serial number, which keys the axle/GVM surcharge lookup, and
                    // later the GVM weight shown in the vehicle line.
                    WeightTicketGVM pfee = go.GetPFee();
                    String reqp = Convert.ToString(pfee.Permit_Fee);
                    WeightTicketGVM wt = go.GetWeightNo(vVRegNo);
                    long wno = wt.Weight_Ticket_SNo;
                    WeightTicketAxel wa = ao.GetTotalSurcharge(wno);

                    String s1 = Convert.ToString(p.Surcharge_Fee);
                    String s2 = Convert.ToString(p.Permit_Fee);
                    WeightTicketGVM go1 = go.GetDFHS(vVRegNo);
                    PermitDays vd1 = vd.EditDays(go1.PDays);
                    if (vd1 != null)
                    {
                        String vd2 = Convert.ToString(vd1.Valid_Days);
                    }
                    Surcharge sch = sc.EditSurcharge(go1.PSurcharge);
                    if (sch != null)
                    {
                        String sch1 = Convert.ToString(sch.S_Surcharge);
                    }



                    Cargo ag1 = cargo.EditCargo(n1.Cargo_Name);
                    if (ag1 != null)
                    {
                        String AG2 = ag1.Cargo_Name;
                        AG2.ToString();
                    }

                    DollarConversion co1 = co.GetLatestConversion();

                    // The rate stored on this application's payment record (BOT) is used when
                    // present. Otherwise the latest conversion's Spot_Selling text is parsed and
                    // divided by 100, so "230000" gives 2300.0. With neither, rate stays 0 and the
                    // permit and surcharge conversions print as 0.
                    Payment p2 = payment.GetDC(vVRegNo);
                    double rate = 0;
                    if (p2 != null)
                    {
                        rate = (double)p2.BOT;
                    }
                    else if (co1 != null)
                    {
                        rate = (double)(((double.Parse(co1.Spot_Selling)) / 100.0));
                    }
                    lbln.Text = name;
                    lbladd1.Text = r1.Address1;
                    // Each optional address field controls two table rows together, so both are
                    // shown when the field has text and both are hidden when it is empty.
                    if (!String.IsNullOrEmpty(r1.Pobox))
                    {
                        lblpo.Text = r1.Pobox;
                        tradd2.Visible = true;
                        tgadd2.Visible = true;
                    }
                    else {
                        tradd2.Visible = false;
                        tgadd2.Visible = false;
                    }
                    if (!String.IsNullOrEmpty(r1.City))
                    {
                       
                        lblcity.Text = r1.City;
                        trcity.Visible = true;
                        trrcity.Visible = true;
                    }
                    else
                    {
                        trcity.Visible = false;
                        trrcity.Visible = false;
                    }
                    lblCountry.Text = r1.Country;
                    // rs is the amount on this application's payment record. It stays 0, and the
                    // receipt number, date, mode and application labels keep their markup text,
                    // when no payment record is found.
                    long rs = 0;
                    Payment pnd = payment.GetPAppDetails(vVRegNo);
                    if (pnd != null)
                    {
                        lblrecno.Text = "Receipt No." + Convert.ToString(pnd.Receipt_No);
                        lblrecdate.Text = "Receipt Date & Time : " + string.Format("{0:dd/MM/yyyy hh:mm:ss}", pnd.Payment_Date);
                        lblpmode.Text = "Mode of Payment : " + pnd.Payment_Type;
                        lblappno.Text = "Application No : " + pnd.Application_No;
                        rs = pnd.Amount;
                    }
                    Invoice s3 = ix.GetIDetails(vVRegNo);
                    if (s3 != null)
                    {
                        lblinvno.Text = "Invoice No : " + Convert.ToString(s3.SNO);
                    }
                    // tfee1 is the ticket's axle/GVM surcharge times the current surcharge rate;
                    // for example, 3 with rate 50 gives 150.
                    WeightTicketAxel w2 = ao.GetSurchargeRate();
                    long S2Rate = w2.Surcharge_Rate;
                    long tfee = Convert.ToInt64(reqp);
                    decimal tfee1 = wa.Axel_GVM_Surcharge;
                    tfee1 = tfee1 * S2Rate;
                    pt.Permit_Application_No = n1.Permit_Application_No;
                    // GetPermitFees takes no argument and is called right after n1's application
                    // number is assigned to pt. Its rows are summed; for example, permit fees 100
                    // and 50 with surcharges 20 and 0 give total 150, total1 20 and apart 170.
                    // With no rows all three stay 0.
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> np1 = pt.GetPermitFees();
                    long total = 0;
                    decimal total1 = 0;
                    decimal apart = 0;

                    double rates = 0;
                    if (np1 != null)
                    {
                        total = np1.Sum(pf => pf.Permit_Fee);
                        total1 = np1.Sum(pf => pf.Surcharge_Fee);
                    }
                    decimal grand = 0;
                    grand = tfee + tfee1;
                    apart = (decimal)total + total1;
                    // The permit fee in TShs is total times rate; for example, 150 × 2300 =
                    // 345000.
                    rates = (double)total * rate;
                    lblperfee.Text = "Permit fee USD " + total + " equv. " + rates + " TShs ";
                    // The surcharge line and its two rows are set only when some surcharge was
                    // charged. At zero they keep whatever the markup gives them.
                    if (total1 > 0)
                    {
                        lblsurfee.Text = "Surcharge fee USD " + total1 + " equv. " + total1 * (Decimal)rate + " TShs ";
                        trsur.Visible = true;
                        trrsur.Visible = true;
                    }
                    // The USD figure is apart, but the TShs figure is the amount rs from the
                    // payment record, not apart converted at rate.
                    lbltotfee.Text = "Total fee USD " + apart + " equv. " + rs + " TShs ";
                    // The summary combines the joined registrations, the actual GVM weight from
                    // the weight ticket and the permit's route fields.
                    lblvehi.Text = "Vehicle Registration No(s) " + add1 + ". GVM " + wt.GVM_Actual_Weight + ". Route From " + n1.Route_From + " Route To " + n1.Route_To + " Via " + n1.Route_Via;
                }
                else
                {
                    // No permit record exists for the decoded id, so the user goes back to the
                    // dashboard.
                    Response.Redirect("Dashboard.aspx");
                }
            }
        }
        /// <summary>
        /// Typed access to the master page. The cast throws InvalidCastException if the page uses a
        /// master of another type.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)(base.Master);
            }
        }
    }
}
