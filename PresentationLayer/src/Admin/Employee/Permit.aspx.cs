/*
 * Renders the printed view of a granted permit on the first GET. It checks the session, decodes
 * the permit id from the query string, loads the permit, transporter, payment, vehicle, fee,
 * validity, cargo and terms records, and fills the page labels with text, HTML-encoding values
 * that come from records. Control falls back to Dashboard.aspx when the id is missing or cannot be
 * converted, when ValidatePermit rejects the application, or when no permit record is found.
 * lblfee first holds the transporter name for the route sentence and is later overwritten with the
 * payment sentence, so those two steps must keep their order. On postback only the session check
 * runs, and the numbered terms come from the static Roman numeral helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace PresentationLayer.Admin.Employee
{
    public class Permit : System.Web.UI.Page
    {
        /// <summary>
        /// Assigned only in the non-postback branch of Page_Load from the decoded query string, so
        /// on a postback it stays 0.
        /// </summary>
        public long pID;

        #region MemberDeclaration

        protected System.Web.UI.UpdatePanel upRegister;
        protected System.Web.UI.WebControls.Label lblview;
        /// <summary>
        /// Lookup helpers created once per request; oh, leg and ti are queried inside Page_Load for
        /// overhang, legal dimensions and the vehicle list.
        /// </summary>
        OverHang oh = new OverHang();
        Legal leg = new Legal();
        TInfo ti = new TInfo();
        protected System.Web.UI.WebControls.Label lbldesi;

        protected System.Web.UI.WebControls.PlaceHolder phBarCode;
        protected System.Web.UI.WebControls.Label lblsn;
        protected System.Web.UI.WebControls.Label lblEFF;
        protected System.Web.UI.WebControls.Label lblEXD;
        protected System.Web.UI.WebControls.Label lblVLN;
        protected System.Web.UI.WebControls.Label lblTPE;
        protected System.Web.UI.WebControls.Label lblYM;
        protected System.Web.UI.WebControls.Label lblLen; protected System.Web.UI.WebControls.Label lblWid; protected System.Web.UI.WebControls.Label lblHei; protected System.Web.UI.WebControls.Label lblWei;
        protected System.Web.UI.WebControls.Label lblroute;
        protected System.Web.UI.WebControls.Label lbldays;
        protected System.Web.UI.WebControls.Label lblreg;
        protected System.Web.UI.WebControls.Label lblhp;
        protected System.Web.UI.WebControls.Label lblcargo;
        protected System.Web.UI.WebControls.Label lblac;
        protected System.Web.UI.WebControls.Label lbldim;
        protected System.Web.UI.WebControls.Label lblgross;
        protected System.Web.UI.WebControls.Label lblauth;
        protected System.Web.UI.WebControls.Label lbloff;
        protected System.Web.UI.WebControls.Label lbloff1;
        protected System.Web.UI.WebControls.Label lblregi;
        protected System.Web.UI.WebControls.Label lblescort;
        protected System.Web.UI.WebControls.Label lblABN;
        protected System.Web.UI.WebControls.Label lblfee;
        protected System.Web.UI.WebControls.Label lblsur;
        protected System.Web.UI.WebControls.Literal ltadd;
        #endregion

        #region page_load
        
        /// <summary>
        /// Does all loading and rendering in one pass; every lookup after the permit record depends
        /// on the application number derived from pID.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so no later line runs for a visitor
            // without EFullName in session.
            if (Session["EFullName"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            if (!Page.IsPostBack)
            {
                try
                {
                    // An empty or absent pID sends the user to the dashboard instead of loading
                    // anything.
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        // The decoded text goes through Convert.ToInt32, which throws
                        // FormatException for non-numeric text and OverflowException outside the
                        // int range; the catch below turns both into a redirect.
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
                // Unlike EFullName, Designation is not checked, so a missing session value here
                // throws NullReferenceException.
                lbldesi.Text = Session["Designation"].ToString() + " - ";

                // Uses the typed Master property below to write the signed-in name into the master
                // page.
                Default1_custom men = this.Master;
                men.lbl_User = Session["EFullName"].ToString();

                NewPermit np = new NewPermit();
                NewPermit getPermitDetails = np.GePDetails(pID);

                NewPermit na = new NewPermit();
                WeightTicketAxel w1 = new WeightTicketAxel();
                WeightTicketGVM wg = new WeightTicketGVM();
                ApplicationStatus ap = new ApplicationStatus();
                AddComments ac = new AddComments();
                UserDetails ud = new UserDetails();
                Invoice inv = new Invoice();
                PermitDays pd = new PermitDays();
                VehicleRegistration vr = new VehicleRegistration();
                EVRegistration evr = new EVRegistration();
                Payment pay = new Payment();
                Surcharge su = new Surcharge();
                Cargo cro = new Cargo();
                Registration reg = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit ps = new BusinessLayer.BusinessEntities.Transporter.Permit();
                NewPermit npw = na.GePDetails(pID);
                // The transporter record is fetched only when the permit exists; reg1 stays null
                // otherwise, and the branch below is skipped in that case.
                Registration reg1 = npw != null ? reg.GetRegDetails(npw.Transporter_ID) : null;
                string veh = "";
                string eveh = "";
                string cargo = "";
                long escark = 0;
                long evehicles = 0;
                string weight = "";                

                if (npw != null)
                {                   

                   // The permit is issued to the transporter name, falling back to the contact
                   // person when the name is empty; this encoded text is read back from lblfee in
                   // the route sentence.
                   if(!string.IsNullOrEmpty(reg1.Transporter_Name))
                   {
                       lblfee.Text = HttpUtility.HtmlEncode(reg1.Transporter_Name);
                   }
                   else
                   {
                       lblfee.Text = HttpUtility.HtmlEncode(reg1.Contact_Person);
                   }

                    string transportadd;
                    if (!string.IsNullOrEmpty(reg1.Address2))
                    {
                        transportadd = ", " + reg1.Address2;                        
                    }                    

                    //Condition For Permit Days
                    long Days = 14;
                    PermitDays pd1 = pd.GetVDays();
                    if (pd1 != null)
                    {
                        Days = pd1.Valid_Days;
                    }
                   escark = npw.No_Polices;
                   evehicles = npw.No_Vehicles;  

                    // The application number returned here keys nearly every later lookup:
                    // payment, validation, fees, vehicles, weight ticket, vehicle details and
                    // terms.
                    NewPermit appNo = na.GetAppNo((int)pID);
                    string application_no = appNo.Permit_Application_No;

                    //Payment Details
                    Payment rel1 = pay.GetPAppDetails_Approve(application_no);

                    // A permit that fails validation for this application number is not rendered.
                    if (!ps.ValidatePermit(application_no))
                    {
                        Response.Redirect("Dashboard.aspx");
                    }

                    // Label text is emitted as raw HTML, so the link markup is built by hand; the
                    // id in the link is encrypted rather than passed in plain form.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    BusinessLayer.BusinessEntities.Transporter.Permit permit1 = ps.GetPDetails(application_no);

                    Invoice inv1 = inv.GetIDetails(application_no);
                    //Surcharge Fee
                    Surcharge icVal1 = su.getSurcharge();
                    if (icVal1 != null)
                    {                        
                        string sSurcharge = icVal1.S_Surcharge.ToString();
                    }

                    // Joins all vehicle registration numbers with ", ", for example "A1" and "B2"
                    // give "A1, B2"; a null list leaves veh empty.
                    List<VehicleRegistration> lvr = vr.GetReg(application_no);
                    if (lvr != null)
                    {
                        foreach (VehicleRegistration vr1 in lvr)
                        {
                            if (string.IsNullOrEmpty(veh))
                            {
                                veh = vr1.Registration_No;
                            }
                            else
                            {
                                veh = veh + ", " + vr1.Registration_No;
                            }
                        }
                    }

                    //Evehicle Reg Details
                    List<EVRegistration> eveh1 = evr.GetEReg(application_no);
                    // Escort vehicle numbers are joined the same way into eveh, which drives the
                    // escort sentence further down.
                    if (eveh1 != null)
                    {
                        foreach (EVRegistration vr1 in eveh1)
                        {
                            if (string.IsNullOrEmpty(eveh))
                            {
                                eveh = vr1.Registration_No;
                            }
                            else
                            {
                                eveh = eveh + ", " + vr1.Registration_No;
                            }
                        }
                    }

                    //Permit Fee
                    WeightTicketGVM perm = wg.GetPFee();
                    string permfee = Convert.ToString(perm.Permit_Fee);

                    //Surcharge Fee
                    WeightTicketGVM wt1 = wg.GetWeightNo(application_no);

                    // wt1 is the weight ticket for this application; its GVM_Allowed_Weight feeds
                    // the Legal Weight label.
                    long Weight_Ticket_SNo = wt1.Weight_Ticket_SNo;
                    w1.GetTotalSurcharge(Weight_Ticket_SNo);

                    string surfee = Convert.ToString(permit1.Surcharge_Fee);

                    decimal ttotal = permit1.Permit_Fee;

                    //No. of Days
                    WeightTicketGVM rel4 = wg.GetDFHS(application_no);

                    // Validity comes from the PDays setting on the weight ticket; when EditDays
                    // returns null the default of 14 days is kept.
                    PermitDays daysa = pd.EditDays(rel4.PDays);

                    long noOfDays = 14;
                    if (daysa != null)
                    {
                        noOfDays = daysa.Valid_Days;
                    }

                    string overhang = oh.GOverHang();

                    //segregation based on cargo type
                    NewPermit npv = na.GePDetails(pID);
                    // The effective date is the permit's Audit_Date and the expiry adds noOfDays
                    // to it, keeping the time of day; a 30-day validity puts expiry 30 days after
                    // the audit date.
                    DateTime Effectivedate = npv.Audit_Date;
                    DateTime Expirydate = Effectivedate.AddDays(noOfDays);

                    // lblYM shows the year then the full month name of the effective date,
                    // formatted with the current culture.
                    int year = Convert.ToInt32(Effectivedate.Year);
                    string month = Effectivedate.ToString("MMMM");

                    //Surcharge Fee
                    Surcharge su1 = su.EditSurcharge(rel4.PSurcharge);
                    if (su1 != null)
                    {
                      string Surcharge = su1.S_Surcharge.ToString();
                    }

                    //Cargo Type
                    Cargo cro1 = cro.EditCargo(npw.Cargo_Name);
                    // Cargo name comes from the cargo lookup; when it reads "others" in any letter
                    // case, the free-text Cargo_Details is shown instead.
                    if (cro1 != null)
                    {
                        cargo = cro1.Cargo_Name.ToString();
                    }

                    if (cargo.ToLower() == "others")
                    {
                        cargo = npw.Cargo_Details;
                    }

                    //Fee Calculation

                    ps.Permit_Application_No = application_no;

                    // Fee rows for this application; a null result leaves both totals at 0 and all
                    // invoice and receipt lists empty.
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> fil = ps.GetPermitFees();
                    long payable = 0;

                    decimal payableTotalsurcharge1 = 0;
                    string Permit_Invoice_No = "";
                    string Permit_Receipt_No = "";

                    string Surcharge_Invoice_No = "";
                    string Surcharge_Receipt_No = "";

                    if (fil != null)
                    {
                        // payable sums the permit fees and payableTotalsurcharge1 the surcharge
                        // fees across all rows, so several part payments print as one amount.
                        payable = fil.Sum(pf => pf.Permit_Fee);

                        payableTotalsurcharge1 = fil.Sum(pf => pf.Surcharge_Fee);

                        // Invoice and receipt numbers are collected separately for rows with a
                        // positive permit fee and rows with a positive surcharge; a row with both
                        // lands in both lists, and a row with neither in none.
                        foreach (BusinessLayer.BusinessEntities.Transporter.Permit p1 in fil)
                        {
                            if (p1.Permit_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(Permit_Invoice_No))
                                {
                                    Permit_Invoice_No = p1.Invoice_No.ToString();
                                }
                                else
                                {
                                    Permit_Invoice_No = Permit_Invoice_No + ", " + p1.Invoice_No.ToString();
                                }

                                if (string.IsNullOrEmpty(Permit_Receipt_No))
                                {
                                    Permit_Receipt_No = p1.Receipt_No.ToString();
                                }
                                else
                                {
                                    Permit_Receipt_No = Permit_Receipt_No + ", " + p1.Receipt_No.ToString();
                                }
                            }

                            if (p1.Surcharge_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(Surcharge_Invoice_No))
                                {
                                    Surcharge_Invoice_No = p1.Invoice_No.ToString();
                                }
                                else
                                {
                                    Surcharge_Invoice_No = Surcharge_Invoice_No + ", " + p1.Invoice_No.ToString();
                                }

                                if (string.IsNullOrEmpty(Surcharge_Receipt_No))
                                {
                                    Surcharge_Receipt_No = p1.Receipt_No.ToString();
                                }
                                else
                                {
                                    Surcharge_Receipt_No = Surcharge_Receipt_No + ", " + p1.Receipt_No.ToString();
                                }

                            }
                        }
                    }

                    decimal tot1 = payable + payableTotalsurcharge1;
                    ////Legal dimensions
                    Legal lg = leg.GLegal(long.Parse(npw.Cargo_Type));


                    // Legal dimensions above are looked up with long.Parse(npw.Cargo_Type), which
                    // throws FormatException for non-numeric text, and nothing in this method
                    // catches it.
                    string length = string.Empty; string wideth = string.Empty; string heigth = string.Empty;

                    string laden = string.Empty;

                    // When no legal record exists the dimension strings stay empty, so the labels
                    // read like "Legal Width:  M".
                    if (lg != null)
                    {
                        length = lg.Length.ToString();
                        wideth = lg.Width.ToString();
                        heigth = lg.Height.ToString();
                        Double wight = lg.Weight;
                        string str = wight.ToString();
                        weight = str;
                    }

                    // The permit number is shown with the fixed "EAC-EP" prefix before the stored
                    // number.
                    lblsn.Text = "Permit Number: EAC-EP" + HttpUtility.HtmlEncode(permit1.Permit_No);
                    lblEFF.Text = "Effective Date: " + Effectivedate.ToString("dd/MM/yyyy");
                    lblEXD.Text = "Expiry Date: " + Expirydate.ToString("dd/MM/yyyy");
                    lblVLN.Text = HttpUtility.HtmlEncode(veh);
                    lblTPE.Text = HttpUtility.HtmlEncode(npw.CargoLoad);
                    lblYM.Text = year + "/" + month;

                    lblWid.Text = "Legal Width: " + wideth + " M";
                    lblLen.Text = "Legal Length: " + length + " M";
                    lblHei.Text = "Legal Height: " + heigth + " M";
                    // Legal weight is taken from the weight ticket, not the legal record, and
                    // scaled by 0.001 to match the Tonnes label, so 56000 prints as 56.
                    lblWei.Text = "Legal Weight: " + Convert.ToString(Convert.ToDouble(wt1.GVM_Allowed_Weight.ToString()) * 0.001) + " Tonnes";
                    List<TInfo> ti11 = ti.GetVehicleName(npw.Permit_Application_No);
                    string l1 = string.Empty;
                    string h1 = string.Empty;
                    string w151 = string.Empty;
                    string l2 = string.Empty;
                    string h2 = string.Empty;
                    // Vehicle detail rows are read by position: indexes 4 to 6 must exist or
                    // ArgumentOutOfRangeException escapes, while 7 and 8 are optional because
                    // their failure is swallowed and the strings stay empty.
                    if (ti11 != null)
                    {
                        l1 = ti11[4].Laden + " M";
                        h1 = ti11[5].Laden + " M";
                        w151 = ti11[6].Laden + " M";

                        try
                        {
                            l2 = ti11[7].Laden + " M";
                            h2 = ti11[8].Laden + " M";
                        }
                        catch
                        {
                        }
                    }
                    // lblfee still holds the encoded transporter name at this point; it must be
                    // read here before the payment sentence below replaces it.
                    lblroute.Text = "In response to your application vide application No " + HttpUtility.HtmlEncode(application_no)
                        + " of " + npw.Posted_Date.ToString("dd/MM/yyyy") + ". This " + HttpUtility.HtmlEncode(npw.CargoLoad) + " permit has been granted" +
                        " as per section 9(a, b, c, d and e) of the East African Community Vehicle Load Control Act, 2016 and Its Regulations of 2017) to M/S  " + lblfee.Text + " to transport the following cargo from "
                        + HttpUtility.HtmlEncode(npw.Route_From) + " to " + HttpUtility.HtmlEncode(npw.Route_To) + " via " + HttpUtility.HtmlEncode(npw.Route_Via);
                    // The stated validity uses the same noOfDays as the expiry date, so both
                    // always agree.
                    lbldays.Text = "The permit is valid for " + noOfDays + " Days on a single journey of 1 trip from the date of Issue and it is neither renewable nor extendable. This permit is applicable to the cargo detailed below. ";
                    lblreg.Text = HttpUtility.HtmlEncode(veh);


                    lblABN.Text = HttpUtility.HtmlEncode(npw.CargoLoad);

                    lblhp.Text = string.Empty; ;
                    lblcargo.Text = HttpUtility.HtmlEncode(cargo);
                    lblac.Text = HttpUtility.HtmlEncode(npw.Axel_Configuration);
                    lbldim.Text = HttpUtility.HtmlEncode(npw.Total_Length + " X " + npw.Total_Width + " X " + npw.Total_Height);
                    // Gross weight is scaled by 0.001 in the same way as the legal weight, for
                    // example 48000 becomes 48.
                    lblgross.Text = Convert.ToString(Convert.ToDouble(npw.Total_Weight.ToString()) * 0.001);
                    lblauth.Text = "Authorization of this movement is under the terms, conditions, restrictions mentioned at the back of this permit and is subject to revocation upon non compliance or a lteration.";
                    lbloff.Text = "Name of Originating officer: " + HttpUtility.HtmlEncode(permit1.Examined);
                    lbloff1.Text = "Name of Authorizing Officer: " + HttpUtility.HtmlEncode(permit1.Authorized);
                    // Police and escort vehicle counts are printed only when both are positive; if
                    // either is zero both show -NA-.
                    if (escark > 0 && evehicles > 0)
                    {
                        lblregi.Text = escark + " Traffic police in " + evehicles + " escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                    }
                    else
                    {
                        lblregi.Text = "-NA- Traffic police in -NA- escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                    }
                    // The escort sentence lists the joined escort registrations, or -NA- when none
                    // were found.
                    if (!string.IsNullOrEmpty(eveh))
                    {
                        lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). " + HttpUtility.HtmlEncode(eveh) + " must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                    }
                    else
                    {
                        lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). -NA- must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                    }
                    // Overwrites the transporter name with the paid amount and the receipt from
                    // the approved payment record; the amount is the summed permit fee, not
                    // permit1's own fee.
                    lblfee.Text = "USD " + payable + " has been paid Vide Receipt Number. " + HttpUtility.HtmlEncode(rel1.Receipt_No) + " of the " + HttpUtility.HtmlEncode(npw.CargoLoad) + " load permit.";
                    // The surcharge sentence appears only when the summed surcharge is above zero.
                    // It shows the receipt numbers of the surcharge rows and the permit's fee date.
                    if (payableTotalsurcharge1 > 0)
                    {
                        lblsur.Text = "Surcharge fee of " + payableTotalsurcharge1 + " USD" + " has been paid Vide Receipt Number. "
                     + HttpUtility.HtmlEncode(Surcharge_Receipt_No) + " dated " + permit1.Permit_Fee_Date.ToShortDateString() + " for overload as a damage compensation.";
                    }
                    else
                    {
                        lblsur.Text = "Surcharge fee: -NA- ";
                    }

                    // Builds the additional terms block as HTML for the Literal; with no terms the
                    // builder stays empty and ltadd renders nothing.
                    StringBuilder sb = new StringBuilder();
                    Terms term = new Terms();
                    List<Terms> tl1 = term.ViewConditions(application_no);
                    if (tl1 != null)
                    {
                        sb.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                        sb.Append("<td style='width: 90%;'><b>Additional Terms, Conditions and Restrictions:</b></td>");
                        sb.Append("<td style='width: 5%;'></td></tr>");
                        sb.Append("<tr><td colspan='3' style='width: 100%; height: 20px;'></td></tr></table>");

                        // Terms are numbered from 1 in Roman numerals, so the third condition is
                        // labelled (iii) in upper case as (III).
                        int i = 1;
                        string romanNumeral = "";
                        foreach (Terms a in tl1)
                        {
                            romanNumeral = ToRomanNumeral(i);

                            sb.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                            sb.Append("<td style='width: 3%;'>(" + romanNumeral + ")</td>");
                            // Each condition text is encoded while the surrounding table markup is
                            // not.
                            sb.Append("<td style='width: 87%;'>" + HttpUtility.HtmlEncode(a.Conditions) + "</td>");
                            sb.Append("<td style='width: 5%;'></td></tr>");
                            sb.Append("<tr><td colspan='4' style='width: 100%; height: 20px;'></td></tr></table>");
                            i++;
                        }
                    }


                    ltadd.Text = sb.ToString();
                    // Returning here means the dashboard redirect below is reached only when no
                    // permit record was found.
                    return;
                    
                }
                Response.Redirect("Dashboard.aspx");

            
            }
        }

        /// <summary>
        /// romanNumerals and numerals are parallel lists in descending value order; each index
        /// pairs a symbol with its value, so both must change together.
        /// </summary>
        public static List<string> romanNumerals = new List<string> {"M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I"};

        public static List<int> numerals = new List<int> { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };

        /// <summary>
        /// Greedy conversion: each pass takes the largest value not above the remainder, so 14
        /// gives X then IV, "XIV"; zero or a negative number returns an empty string.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            String result = String.Empty;
            // Because 1 is the last entry, FindIndex always finds a match for any positive
            // remainder and the loop ends.
            while (number > 0)
            {
                //find the first roman numeral not greater than the number
                Int32 index = numerals.FindIndex(x => x <= number);
                //subtract number
                number -= numerals[index];
                //add roman numeral to string
                result += romanNumerals[index];
            }
            return result;
        }
        
        #region
        /// <summary>
        /// Hides Page.Master with a typed view of the master page so Page_Load can set lbl_User;
        /// the cast throws InvalidCastException if the page uses another master type.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        #endregion
        #endregion
    }
}
