/*
 * Fills the printed abnormal-load permit on the first request only. It decodes a permit id from
 * the query string, loads the permit, the transporter registration, fee rows, vehicles, escort
 * details and extra terms through the business entities, and writes them into the page labels.
 * Text from stored records is HTML-encoded before it goes into labels. The extra terms become raw
 * HTML table markup in a literal, numbered by ToRomanNumeral. An application number that fails
 * payment validation sends the user to the dashboard before anything is filled.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Text;
using System.Security.Cryptography;
using System.Security;

namespace PresentationLayer.Permit
{
    public partial class Permit : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the decoded permit id for this request. It stays 0 when the query string carries
        /// no pID.
        /// </summary>
        public long pID;
        /// <summary>
        /// This list and numerals are parallel: the same index gives a symbol and its value. Both
        /// run in descending order with the subtractive pairs (CM, CD, XC, XL, IX, IV) included,
        /// which ToRomanNumeral relies on.
        /// </summary>
        public static List<string> romanNumerals = new List<string>()
          {"M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I"};
        public static List<int> numerals = new List<int>()
          {1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1};
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks nothing here runs, so the labels are only filled on the initial
            // request.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The query value is passed through Utility.DecodeFrom64 and then converted to
                    // an integer id.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
           
                NewPermit newPermit = new NewPermit();
                newPermit.GePDetails(pID);

                NewPermit newp = new NewPermit();
                WeightTicketAxel weightaxel = new WeightTicketAxel();
                WeightTicketGVM weightgvm = new WeightTicketGVM();
                AddComments addcomments = new AddComments();
                UserDetails us = new UserDetails();
                ApplicationStatus apps = new ApplicationStatus();
                Payment pa = new Payment();
                Invoice invoice = new Invoice();
                PermitDays pd = new PermitDays();
                VehicleRegistration veh = new VehicleRegistration();
                Surcharge s = new Surcharge();
                Cargo cargo = new Cargo();
                Registration registration = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit permitfee = new BusinessLayer.BusinessEntities.Transporter.Permit();
                // np is the permit record everything below depends on. When it is null the whole
                // fill is skipped and the labels stay empty.
                NewPermit np = newp.GePDetails(pID);
                // The transporter registration is looked up by the permit's Transporter_ID, and
                // only when a permit was found.
                Registration r = np != null ? registration.GetRegDetails(Convert.ToInt64(np.Transporter_ID)) : null;
                string companyname = ""; string escname1 = "";
                string escname2 = "";
                

                string veh1 = "";
                long no_polices = 0;
                long no_vehicles = 0;
                if (np != null)
                {
                    // The company name falls back to the contact person when no transporter name
                    // is stored.
                    if (!string.IsNullOrEmpty(r.Transporter_Name))
                    {
                        companyname = r.Transporter_Name;
                    }
                    else
                    {
                        companyname = r.Contact_Person;
                    }
                    if (!string.IsNullOrEmpty(r.Address2))
                    {
                        string Address = ", " + r.Address2;
                    }
                    PermitDays veriabledays = pd.GetVDays();
                    if (veriabledays != null)
                    {
                        string validdaystext = veriabledays.Valid_Days.ToString();
                    }
                    no_polices = np.No_Polices;
                    no_vehicles = np.No_Vehicles;
                    // The application number is the key for most of the later lookups: permit,
                    // invoice, vehicles, weight ticket, fee rows and terms.
                    NewPermit appno = newp.GetAppNo(Convert.ToInt32(pID));
                    string applicationno = appno.Permit_Application_No;
                    if (!pa.ValidateAppno(applicationno))
                    {
                        // Response.Redirect with only a URL ends the response, so none of the
                        // label filling below runs for an application that fails validation.
                        Response.Redirect("Dashboard.aspx");
                    }
                    BusinessLayer.BusinessEntities.Transporter.Permit permit = permitfee.GetPDetails(applicationno);
                    Invoice invoice1 = invoice.GetIDetails(applicationno);

                    Surcharge surcharge = s.getSurcharge();
                     if(surcharge!=null)
                    {
                        string surge = surcharge.S_Surcharge.ToString();
                 }

                // Missing escort vehicle numbers become "-NA-" so the escort sentence still reads
                // as a whole.
                if (!string.IsNullOrEmpty(np.Escort_Veh_No1))
                {
                    escname1 = np.Escort_Veh_No1;
                }
                else
                {
                    escname1 = "-NA-";
                }
                if (!string.IsNullOrEmpty(np.Escort_Veh_No2))
                {
                    escname2 = np.Escort_Veh_No2;
                }
                else
                {
                    escname2 = "-NA-";
                }
                // Registration numbers are joined with ", ". For example, vehicles A and B give
                // "A, B".
                List<VehicleRegistration> ve = veh.GetReg(applicationno);
                if (ve != null)
                {
                    foreach (VehicleRegistration rem in ve)
                    {
                        if (string.IsNullOrEmpty(veh1))
                        {
                            veh1 = rem.Registration_No;
                        }
                        else
                        {
                            veh1 = veh1 + ", " + rem.Registration_No;
                        }
                    }
                }
                
                // The standard permit fee comes from GetPFee. The axle/GVM surcharge is found by
                // first getting the weight ticket serial number for this application, then
                // totalling surcharges for that ticket.
                WeightTicketGVM Pf = weightgvm.GetPFee();
                string permitfwt = Convert.ToString(Pf.Permit_Fee);
                WeightTicketGVM weigh = weightgvm.GetWeightNo(applicationno);
                long weightticketsno = weigh.Weight_Ticket_SNo;
                WeightTicketAxel weightticketaxel = weightaxel.GetTotalSurcharge(weightticketsno);
                string txtsurcharge = Convert.ToString(weightticketaxel.Axel_GVM_Surcharge);
                decimal total = Pf.Permit_Fee + weightticketaxel.Axel_GVM_Surcharge; 

                WeightTicketGVM days = weightgvm.GetDFHS(applicationno);
                PermitDays validdays = pd.EditDays(days.PDays);
                // Defaults are 14 valid days and a multiplier of 4. They are replaced only when
                // the day and surcharge codes stored on the weight ticket match a lookup entry,
                // and they feed the validity sentence and the surcharge sentence.
                long days1 = 14;
                long seventimes = 4;
                if (validdays != null)
                {
                    days1 = validdays.Valid_Days;
                }
                Surcharge scharge = s.EditSurcharge(days.PSurcharge);
                if (scharge != null)
                {
                    seventimes = scharge.S_Surcharge;
                }
                Cargo cargotype = cargo.EditCargo(np.Cargo_Name);
                if (cargotype != null)
                {
                    string cargotype1 = cargotype.Cargo_Name.ToString();
                }
               // GetPermitFees takes no argument, so the application number is set on the same
               // instance before the call.
               permitfee.Permit_Application_No=applicationno;
               List<BusinessLayer.BusinessEntities.Transporter.Permit> fee = permitfee.GetPermitFees();
                long totalrfee = 0;
                decimal totalsfee = 0;
                string invoiceno = "";
                string recp = "";
                string invoicesur = "";
                string recpsur = "";
                if (fee != null)
                {
                    
                    // Each fee row adds to both totals. Its invoice and receipt numbers go into
                    // the permit list when its permit fee is positive, and into the surcharge list
                    // when its surcharge is positive, so a row with both can appear in both lists.
                    // For example, rows (fee 100, surcharge 0, invoice 5) and (fee 0, surcharge
                    // 50, invoice 6) give totalrfee 100, totalsfee 50, invoiceno "5" and
                    // invoicesur "6".
                    totalrfee = fee.Sum(pf => pf.Permit_Fee);
                    totalsfee = fee.Sum(pf => pf.Surcharge_Fee);
                   foreach(BusinessLayer.BusinessEntities.Transporter.Permit p in fee)
                    {
                        if(p.Permit_Fee>0)
                        {
                            if(string.IsNullOrEmpty(invoiceno))
                            {
                                invoiceno = p.Invoice_No.ToString();
                            }
                            else
                            {
                                invoiceno = invoiceno + ", " + p.Invoice_No.ToString();
                            }
                            if (string.IsNullOrEmpty(recp))
                            {
                                recp = p.Receipt_No.ToString();
                            }
                            else
                            {
                                recp = recp + ", " + p.Receipt_No.ToString();
                            }
                        }
                        if(p.Surcharge_Fee>0)
                        {
                            if (string.IsNullOrEmpty(invoicesur))
                            {
                                invoicesur = p.Invoice_No.ToString();
                            }
                            else
                            {
                                invoicesur = invoicesur + ", " + p.Invoice_No.ToString();
                            }
                            if (string.IsNullOrEmpty(recpsur))
                            {
                                recpsur = p.Receipt_No.ToString();
                            }
                            else
                            {
                                recpsur = recpsur + ", " + p.Receipt_No.ToString();
                            }
                        }
                    }
                }
                decimal permitFee1 = totalrfee + totalsfee;
                // Label.Text is written to the page as-is, so stored values are HTML-encoded here.
                lblsn.Text = "Serial No." + HttpUtility.HtmlEncode(Convert.ToString(permit.Permit_No));
                lbln.Text = HttpUtility.HtmlEncode(companyname);
                lbldi.Text = permit.Permit_Fee_Date.ToShortDateString();
                lbladd1.Text = HttpUtility.HtmlEncode(r.Address1);
                // The second address line and its spacer row are shown only when an Address2 value
                // exists.
                if (!string.IsNullOrEmpty(r.Address2))
                {
                    lbladd2.Text = HttpUtility.HtmlEncode(r.Address2);
                    tradd2.Visible = true;
                    tgadd2.Visible = true;
                }
                else
                {
                    tradd2.Visible = false;
                    tgadd2.Visible = false;
                }
                lblpo.Text = HttpUtility.HtmlEncode(r.Pobox);
                // The route sentence combines the application number, the date it was posted, the
                // company and the route endpoints. Every stored string in it is encoded.
                lblroute.Text = "In response to your application vide application No " + HttpUtility.HtmlEncode(applicationno)
                    + " of " + np.Posted_Date.ToShortDateString() + " This abnormal load permit has been granted as per section 4(c) of the load traffic act (Maximum Weight of Vehicles) Regulations, 2001 to M/S " + HttpUtility.HtmlEncode(companyname) + " to transport the following cargo from " + HttpUtility.HtmlEncode(np.Route_From) + " to " + HttpUtility.HtmlEncode(np.Route_To) + " via " + HttpUtility.HtmlEncode(np.Route_Via);
                lbldays.Text = "The permit is valid for " + days1 + " Days on a single journey of 1 trip from the date of Issue and it is neither renewable nor extendable. This permit is applicable to the cargo detailed below. ";
                lblreg.Text = HttpUtility.HtmlEncode(veh1);
                lblhp.Text = "12345";
                lblcargo.Text = HttpUtility.HtmlEncode(np.Truck_Type);
                lblac.Text = HttpUtility.HtmlEncode(np.Axel_Configuration);
                lbldim.Text = HttpUtility.HtmlEncode(np.Total_Length + " X " + np.Total_Width + " X " + np.Total_Height);
                // The allowed GVM weight is scaled by 0.001, so 48000 is shown as 48.
                lblgross.Text = Convert.ToString(Convert.ToDouble(weigh.GVM_Allowed_Weight.ToString()) * 0.001);
                lblauth.Text = "Authorization of this movement is under the terms, conditions, restrictions mentioned at the back of this permit and is subject to revocation upon non compliance or a lteration.";
                lbloff.Text = "Name of Originating officer: " + HttpUtility.HtmlEncode(Convert.ToString(permit.Examined));
                // Whether Truck_No is set decides which wording the authorizing-officer line uses.
                if (permit.Truck_No != null)
                {
                    lbloff1.Text = "Authorizing Officer: " + HttpUtility.HtmlEncode(Convert.ToString(permit.Authorized));
                }
                else
                {
                    lbloff1.Text = "Name of Authorizing Officer: " + HttpUtility.HtmlEncode(Convert.ToString(permit.Authorized));
                }
                // Police and escort vehicle counts are printed only when both are positive.
                // Otherwise both read "-NA-".
                if (no_polices > 0 && no_vehicles > 0)
                {
                    lblregi.Text = no_polices + " Traffic police in " + no_vehicles + " escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                }
                else
                {
                    lblregi.Text = "-NA- Traffic police in -NA- escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                }
                lblescort.Text = "Unless otherwise stated by the Ministry of Works escort vehicle Reg No. " + HttpUtility.HtmlEncode(escname1) + " and Reg No. " + HttpUtility.HtmlEncode(escname2) + " must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                lblfee.Text = "USD " + totalrfee + " has been paid Vide ERV.Nos " + HttpUtility.HtmlEncode(invoiceno) +" of the abnormal load permit.";
                // The surcharge sentence appears only when some fee row carried a surcharge, and
                // reads for example "4 X 50 USD" with the multiplier and the summed surcharge.
                if (totalsfee > 0)
                {
                    lblsur.Text = "Surcharge fee of " + seventimes + " X " + totalsfee + " USD has been paid Vide ERV No. "
                        + HttpUtility.HtmlEncode(invoicesur) + " dated " + permit.Permit_Fee_Date.ToShortDateString() + " for overload as a damage compensation.";
                }
                else
                {
                    lblsur.Text = "Surcharge fee: -NA- ";
                }
                

                StringBuilder sb = new StringBuilder();
                Terms objt = new Terms();
                // When no terms come back, the StringBuilder stays empty and the literal is set to
                // an empty string.
                List<Terms> termslist = objt.ViewConditions(applicationno);

                if (termslist != null)
                {

                    sb.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                    sb.Append("<td style='width: 90%;'><b>Additional Terms, Conditions and Restrictions:</b></td>");
                    sb.Append("<td style='width: 5%;'></td></tr>");
                    sb.Append("<tr><td colspan='3' style='width: 100%; height: 20px;'></td></tr></table>");

                    // Terms are numbered from 1 in list order, so they read (I), (II), (III) and
                    // so on.
                    int i = 1;
                    string ntoroman = "";
                    foreach (Terms t in termslist)
                    {
                        ntoroman = ToRomanNumeral(i);
                        sb.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                        sb.Append("<td style='width: 3%;'>(" + ntoroman + ")</td>");
                        // The literal emits its text as markup, so only the condition text is
                        // encoded and the table tags around it stay live HTML.
                        sb.Append("<td style='width: 87%;'>" + HttpUtility.HtmlEncode(Convert.ToString(t.Conditions)) + "</td>");
                        sb.Append("<td style='width: 5%;'></td></tr>");
                        sb.Append("<tr><td colspan='4' style='width: 100%; height: 20px;'></td></tr></table>");
                        i++;
                    }
                }
                ltadd.Text = sb.ToString();
                }
            }
            
        }
        /// <summary>
        /// Converts greedily: on each pass it takes the largest value that still fits, subtracts it
        /// and appends its symbol. For 14, it takes 10 (X), then 4 (IV), giving "XIV". Because the
        /// table ends with 1, any positive number finds a match. Zero or a negative number returns
        /// an empty string.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            string roman = string.Empty;

            while (number > 0)
            {
                int index = numerals.FindIndex(x => x <= number);
                number -= numerals[index];
                roman += romanNumerals[index];
            }
            return roman;
        }
        
        /// <summary>
        /// Exposes the master page typed as Default1. The cast throws InvalidCastException if the
        /// page runs under a different master.
        /// </summary>
        public new Default1 Master
      {
          get { return (Default1)base.Master; }
      }
    }
}
