/*
 * Renders a read-only permit certificate for one application when the page first loads. Page_Load
 * checks the session, decodes the permit ID from the query string and loads the permit. It then
 * looks up the transporter, vehicle and escort registrations, fees, legal limits, trailer
 * dimensions and extra conditions through business-layer objects. Their values are written into
 * the labels and literal declared here. Any missing session, bad ID, unknown permit or failed
 * permit check sends the user away before anything is rendered.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class PermitView : System.Web.UI.Page
    {
        #region Declaration
        /// <summary>
        /// Set from the decoded query string on the first request only; each request gets a new
        /// page instance, so on postbacks this stays 0 unless set again.
        /// </summary>
        public long pID;

        /// <summary>
        /// These fields are bound by ID to controls in the page markup, so a renamed control there
        /// must be renamed here too or it stays null.
        /// </summary>
        protected System.Web.UI.UpdatePanel upRegister;
        protected Label lblview;
        protected Label lbldesi;
        protected LinkButton lnkPermit;
        protected PlaceHolder phBarCode;
        protected Label lblsn;
        protected Label lblEFF;
        protected Label lblEXD;
        protected Label lblVLN;
        protected Label lblTPE;
        protected Label lblYM;
        protected Label lblLen;
        protected Label lblWid;
        protected Label lblHei;
        protected Label lblWei;
        protected Label lblroute;
        protected Label lbldays;
        protected Label lblreg;
        protected Label lblhp;
        protected Label lblcargo;
        protected Label lblac;
        protected Label lbldim;
        protected Label lblgross;
        protected Label lblauth;
        protected Label lbloff;
        protected Label lbloff1;
        protected Label lblregi;
        protected Label lblescort;
        protected Label lblABN;
        protected Label lblfee;
        protected Label lblsur;
        protected Literal ltadd;
        
        #endregion

        #region Page Events
        /// <summary>
        /// Builds the whole permit view in one pass. Each later lookup depends on the application
        /// number resolved from pID, so the order of the calls matters.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A session without a designation is treated as not logged in. Response.Redirect with
            // one argument ends the response, so nothing below runs.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            System.Web.UI.ScriptManager ScriptManager1 = System.Web.UI.ScriptManager.GetCurrent(this.Page);
            // Makes the link button cause a full postback instead of a partial UpdatePanel update,
            // which the asynchronous request could not deliver in the same way.
            ScriptManager1.RegisterPostBackControl(lnkPermit);

            // Labels are filled only on the first GET; postbacks keep their text through view
            // state rather than recomputing it.
            if (!IsPostBack)
            {
                try
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        // The query value is Base64-decoded and parsed as an int. A value that
                        // cannot be decoded or parsed throws and is sent to the dashboard by the
                        // catch below.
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

                // Assumes the login also stored EFullName; it is read without a null check, unlike
                // Designation.
                Master.lbl_User = Session["EFullName"].ToString();
                lbldesi.Text = Session["Designation"].ToString() + " - ";

                // Instances of the business classes are used only as service objects; the data
                // comes back from their Get/Edit methods as new instances.
                NewPermit obj_NP_BAL = new NewPermit();
                obj_NP_BAL.GePDetails(pID);
                WeightTicketAxel obj_view_BAL_ch1 = new WeightTicketAxel();
                WeightTicketGVM obj_view_BAL = new WeightTicketGVM();
                Invoice obj_invo_BAL = new Invoice();
                PermitDays obj_bal_bus_PD = new PermitDays();
                VehicleRegistration obj_VReg_BAL = new VehicleRegistration();
                EVRegistration obj_eReg_BAL = new EVRegistration();
                Surcharge obj_bal_bus_SUR = new Surcharge();
                Payment obj_bal_paym = new Payment();
                Cargo obj_bal_bus_CR = new Cargo();
                P_Vehicle obj_bal_Pbus_PV = new P_Vehicle();
                Registration obj_RegBal = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit obj_bal_Pbus_PP = new BusinessLayer.BusinessEntities.Transporter.Permit();
                
                // A null result means no permit exists for this ID, which leads to the dashboard
                // redirect in the final else branch.
                NewPermit obj_Bus_NPG_ch1 = obj_NP_BAL.GePDetails(pID);

                // The transporter's registration is looked up only when the permit exists, using
                // the permit's Transporter_ID.
                Registration obj_RegBus = obj_Bus_NPG_ch1 != null ? obj_RegBal.GetRegDetails(obj_Bus_NPG_ch1.Transporter_ID) : null;

                string companyDetails = string.Empty;
                string vRegNo = string.Empty;
                string vRegNoe = string.Empty;

                string route = string.Empty;
                long escort1 = 0;
                long escort = 0;

                if (obj_Bus_NPG_ch1 != null)
                {
                    // The certificate names the company; when the transporter name is empty, the
                    // contact person is used instead.
                    if (!string.IsNullOrEmpty(obj_RegBus.Transporter_Name))
                    {
                        companyDetails = obj_RegBus.Transporter_Name;
                    }
                    else
                    {
                        companyDetails = obj_RegBus.Contact_Person;
                    }

                    #region address
                    if (!string.IsNullOrEmpty(obj_RegBus.Address2))
                    {
                        string temp = ", " + obj_RegBus.Address2;
                    }
                    #endregion

                    PermitDays obj_Bus_PD = obj_bal_bus_PD.GetVDays();
                    if (obj_Bus_PD != null)
                    {
                        decimal chkType = obj_Bus_PD.Valid_Days;
                    }

                    escort1 = obj_Bus_NPG_ch1.No_Polices;

                    escort = obj_Bus_NPG_ch1.No_Vehicles;

                    // The application number is the key for every later lookup: payments, fees,
                    // vehicles, escorts, weight tickets and terms.
                    NewPermit obj_bus_PP = obj_NP_BAL.GetAppNo(pID);
                    string permitApp = obj_bus_PP.Permit_Application_No;
                    Payment obj_Bus_PaymD = obj_bal_paym.GetPAppDetails_Approve(permitApp);

                    // Applications that fail ValidatePermit are not shown; the user goes back to
                    // the dashboard.
                    if (!obj_bal_Pbus_PP.ValidatePermit(permitApp))
                    {
                        Response.Redirect("Dashboard.aspx");
                    }

                    // Breadcrumb back to the application view. The ID is re-encrypted with
                    // Utility.GetEncryptedData rather than re-encoded with Base64.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font>" + "<a class='navigationbar' href='ViewArchPermit.aspx?pID="+Utility.GetEncryptedData(pID.ToString())+"'>View Application</a>";

                    BusinessLayer.BusinessEntities.Transporter.Permit obj_pBus_PGet = obj_bal_Pbus_PP.GetPDetails(permitApp);
                    Invoice obj_bus_invo_IG = obj_invo_BAL.GetIDetails(permitApp);

                    Surcharge obj_bus_SU = obj_bal_bus_SUR.getSurcharge();
                    if (obj_bus_SU != null)
                    {
                        decimal chkSurcharge = obj_bus_SU.S_Surcharge;
                        chkSurcharge.ToString();
                    }

                    // Joins all vehicle registration numbers with ", ". For example, entries "A1"
                    // and "B2" give "A1, B2"; a null list leaves the string empty.
                    List<VehicleRegistration> objReg = obj_VReg_BAL.GetReg(permitApp);
                    if (objReg != null)
                    {
                        foreach (VehicleRegistration list in objReg)
                        {
                            if (string.IsNullOrEmpty(vRegNo))
                            {
                                vRegNo = list.Registration_No;
                            }
                            else
                            {
                                vRegNo = vRegNo + ", " + list.Registration_No;
                            }
                        }
                    }
                    // The same joining for escort vehicles. An empty result later prints -NA- in
                    // the escort sentence.
                    List<EVRegistration> objeReg = obj_eReg_BAL.GetEReg(permitApp);
                    if (objeReg != null)
                    {
                        foreach (EVRegistration list in objeReg)
                        {
                            if (string.IsNullOrEmpty(vRegNoe))
                            {
                                vRegNoe = list.Registration_No;
                            }
                            else
                            {
                                vRegNoe = vRegNoe + ", " + list.Registration_No;
                            }
                        }
                    }
                    WeightTicketGVM objWtCh = obj_view_BAL.GetPFee();
                    string permitFees = Convert.ToString(objWtCh.Permit_Fee);

                    // The weight ticket serial for this application links the permit to its axle
                    // surcharge total.
                    WeightTicketGVM objWtCh2 = obj_view_BAL.GetWeightNo(permitApp);
                    long weightNo = objWtCh2.Weight_Ticket_SNo;

                    decimal totlaSur = obj_view_BAL_ch1.GetTotalSurcharge(weightNo);
                    string surcharge = Convert.ToString(obj_pBus_PGet.Surcharge_Fee);
                    decimal normalPer = Convert.ToDecimal(obj_pBus_PGet.Permit_Fee);
                    WeightTicketGVM objWtPum = obj_view_BAL.GetDFHS(permitApp);
                    PermitDays objDay = obj_bal_bus_PD.EditDays(objWtPum.PDays);

                    // Validity falls back to 14 days when EditDays finds no entry for the ticket's
                    // day setting.
                    long permitDays = 14;
                    if (objDay != null)
                    {
                        permitDays = objDay.Valid_Days;
                    }

                    oh.GOverHang();

                    NewPermit newVdet = obj_NP_BAL.GePDetails(pID);
                    // The effective date is the permit's audit date, and the expiry date is that
                    // date plus the valid days. For example, an audit on day 1 with 14 days
                    // expires on day 15.
                    DateTime fromDate = newVdet.Audit_Date;

                    DateTime toDate = fromDate.AddDays(Convert.ToDouble(permitDays));
                    // Despite the names, the year and month printed in lblYM come from the
                    // effective date, not the expiry date.
                    int toYear = fromDate.Year;
                    string toMonth = fromDate.ToString("MMMM");


                    Surcharge objSurcharge = obj_bal_bus_SUR.EditSurcharge(objWtPum.PSurcharge);
                    if (objSurcharge != null)
                    {
                        decimal surchargeDet = objSurcharge.S_Surcharge;
                    }

                    // The cargo name is resolved from the permit's stored value. When it resolves
                    // to "Others" in any letter case, the free-text Cargo_Details is printed
                    // instead.
                    Cargo objCargo = obj_bal_bus_CR.EditCargo(obj_Bus_NPG_ch1.Cargo_Name);
                    if (objCargo != null)
                    {
                        route = objCargo.Cargo_Name.ToString();
                    }
                    // route starts as an empty string, so this comparison is safe even when no
                    // cargo record was found.
                    if (route.ToLower() == "others")
                    {
                        route = obj_Bus_NPG_ch1.Cargo_Details;
                    }


                    #region "Calculation"

                    // GetPermitFees reads the application number from this instance, so it must be
                    // assigned before the call.
                    obj_bal_Pbus_PP.Permit_Application_No = permitApp;
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> getFees = obj_bal_Pbus_PP.GetPermitFees();

                    long totApp = 0;
                    decimal totSur = 0;
                    string payAmt = string.Empty;
                    string receiptNo = string.Empty;
                    string payAmt2 = string.Empty;
                    string receiptNo2 = string.Empty;

                    if (getFees != null)
                    {
                        // Sum returns 0 on an empty list. For example, rows with permit fees 100
                        // and 0 and surcharges 0 and 25 give totApp 100 and totSur 25.
                        totApp = getFees.Sum(pf => pf.Permit_Fee);
                        totSur = getFees.Sum(pf => pf.Surcharge_Fee);

                        foreach (BusinessLayer.BusinessEntities.Transporter.Permit pFees in getFees)
                        {
                            // Only rows with a positive permit fee add their invoice and receipt
                            // numbers to the first pair of lists. Rows with a positive surcharge
                            // feed the second pair, so one row can appear in both.
                            if (pFees.Permit_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(payAmt))
                                {
                                    payAmt = pFees.Invoice_No.ToString();
                                }
                                else
                                {
                                    payAmt = payAmt + ", " + pFees.Invoice_No.ToString();
                                }

                                if (string.IsNullOrEmpty(receiptNo))
                                {
                                    receiptNo = pFees.Receipt_No.ToString();
                                }
                                else
                                {
                                    receiptNo = receiptNo + ", " + pFees.Receipt_No.ToString();
                                }
                            }

                            if (pFees.Surcharge_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(payAmt2))
                                {
                                    payAmt2 = pFees.Invoice_No.ToString();
                                }
                                else
                                {
                                    payAmt2 = payAmt2 + ", " + pFees.Invoice_No.ToString();
                                }

                                if (string.IsNullOrEmpty(receiptNo2))
                                {
                                    receiptNo2 = pFees.Receipt_No.ToString();
                                }
                                else
                                {
                                    receiptNo2 = receiptNo2 + ", " + pFees.Receipt_No.ToString();
                                }


                            }
                        }

                    }

                    #region totalPermit

                    // Permit fees and surcharges added together; with the example above this is
                    // 125.
                    decimal totalPermit = totApp + totSur;

                    #endregion

                    string perVdetails = totalPermit.ToString();

                    #endregion

                    // The legal limits are keyed by the permit's Cargo_Type parsed as a long. A
                    // non-numeric value throws FormatException here, outside the earlier try
                    // block.
                    Legal obj_load_Bus_lg = leg.GLegal(long.Parse(obj_Bus_NPG_ch1.Cargo_Type));
                    string length = string.Empty;
                    string height = string.Empty;
                    string width = string.Empty;
                    string baUnused = string.Empty;
                    long weight = 0;
                    if (obj_load_Bus_lg != null)
                    {
                        length = obj_load_Bus_lg.Length.ToString();
                        width = obj_load_Bus_lg.Width.ToString();
                        height = obj_load_Bus_lg.Height.ToString();
                        weight = obj_load_Bus_lg.Weight;
                        weight.ToString();
                    }
                    // The permit number is printed after a fixed "EAC-EP" prefix.
                    lblsn.Text = "Permit Number: EAC-EP" + obj_pBus_PGet.Permit_No;

                    lblEFF.Text = "Effective Date: " + fromDate.ToString("dd/MM/yyyy");

                    lblEXD.Text = "Expiry Date: " + toDate.ToString("dd/MM/yyyy");

                    // Free-text values from the database are HTML-encoded before they go into
                    // label text, which Label renders without encoding.
                    lblVLN.Text =  HttpUtility.HtmlEncode(vRegNo);

                    lblTPE.Text = HttpUtility.HtmlEncode(obj_Bus_NPG_ch1.CargoLoad);

                    lblYM.Text =  toYear + "/" + toMonth;

                    lblWid.Text = "Legal Width: " + width + " M";

                    lblLen.Text = "Legal Length: " + length + " M";

                    lblHei.Text = "Legal Height: " + height + " M";

                    // The allowed GVM is scaled by 0.001 for display in tonnes. For example, 56000
                    // shows as 56.
                    lblWei.Text = "Legal Weight: " + System.Convert.ToString((Convert.ToDouble(objWtCh2.GVM_Allowed_Weight.ToString()) * 0.001)) + " Tonnes";

                    List<TInfo> objTi = ti.GetVehicleName(obj_Bus_NPG_ch1.Permit_Application_No);
                    string truckrigidlength = string.Empty;
                    string trucktrailerlength = string.Empty;
                    string trucktrailerwidth = string.Empty;
                    string trucktrailerheight = string.Empty;
                    string totalLoad = string.Empty;
                    // Entries 4 to 6 of the vehicle list are read without a bounds check, so a
                    // shorter list throws. Entries 7 and 8 are optional: if they are missing, the
                    // exception is swallowed and those strings stay empty.
                    if (objTi != null)
                    {
                        truckrigidlength = objTi[4].Laden + " M";
                        trucktrailerlength = objTi[5].Laden + " M";
                        trucktrailerwidth = objTi[6].Laden + " M";

                        try
                        {
                            trucktrailerheight = objTi[7].Laden + " M";
                            totalLoad = objTi[8].Laden + " M";
                        }
                        catch
                        {
                        }
                    }

                    // The whole sentence, including the fixed wording, is HTML-encoded at once
                    // because it embeds the application number, company and route fields.
                    lblroute.Text = HttpUtility.HtmlEncode("In response to your application vide application No " + permitApp + " of " + obj_Bus_NPG_ch1.Posted_Date.ToString("dd/MM/yyyy") + ". This " + obj_Bus_NPG_ch1.CargoLoad + " permit has been granted as per section 9(a, b, c, d and e) of the East African Community Vehicle Load Control Act, 2016 and Its Regulations of 2017) to M/S  " + companyDetails + " to transport the following cargo from " + obj_Bus_NPG_ch1.Route_From + " to " + obj_Bus_NPG_ch1.Route_To + " via " + obj_Bus_NPG_ch1.Route_Via);

                    lbldays.Text = "The permit is valid for " + permitDays + " Days on a single journey of 1 trip from the date of Issue and it is neither renewable nor extendable. This permit is applicable to the cargo detailed below. ";

                    lblreg.Text = HttpUtility.HtmlEncode(vRegNo);

                    lblABN.Text = HttpUtility.HtmlEncode(obj_Bus_NPG_ch1.CargoLoad);

                    lblhp.Text = "";

                    lblcargo.Text = HttpUtility.HtmlEncode(route);

                    lblac.Text = HttpUtility.HtmlEncode(obj_Bus_NPG_ch1.Axel_Configuration);

                    lbldim.Text = HttpUtility.HtmlEncode(obj_Bus_NPG_ch1.Total_Length + " X " + obj_Bus_NPG_ch1.Total_Width + " X " + obj_Bus_NPG_ch1.Total_Height);

                    // Total weight uses the same 0.001 scaling as the legal weight, so gross and
                    // legal values are shown in the same unit.
                    lblgross.Text = System.Convert.ToString((Convert.ToDouble(obj_Bus_NPG_ch1.Total_Weight.ToString()) * 0.001));

                    lblauth.Text = "Authorization of this movement is under the terms, conditions, restrictions mentioned at the back of this permit and is subject to revocation upon non compliance or a lteration.";

                    lbloff.Text = HttpUtility.HtmlEncode("Name of Originating officer: " + obj_pBus_PGet.Examined);

                    lbloff1.Text = HttpUtility.HtmlEncode("Name of Authorizing Officer: " + obj_pBus_PGet.Authorized);

                    // Escort numbers are printed only when both the police count and the vehicle
                    // count are positive; otherwise both show -NA-.
                    if (escort1 > 0 && escort > 0)
                    {
                        lblregi.Text = escort1 + " Traffic police in " + escort + " escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                    }
                    else
                    {
                        lblregi.Text = "-NA- Traffic police in -NA- escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                    }
                    if (!string.IsNullOrEmpty(vRegNoe))
                    {
                        lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). " + HttpUtility.HtmlEncode(vRegNoe) + " must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                    }
                    else
                    {
                        lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). -NA- must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                    }
                    // The paid amount is the summed permit fee. The receipt number comes from the
                    // approved payment record, not from the fee rows collected above.
                    lblfee.Text = HttpUtility.HtmlEncode("USD " + totApp + " has been paid Vide Receipt Number. " + obj_Bus_PaymD.Receipt_No + " of the " + obj_Bus_NPG_ch1.CargoLoad + " load permit.");

                    // The surcharge sentence appears only when the summed surcharge is positive.
                    // It reuses the same payment receipt and the permit's fee date in short date
                    // format.
                    if (totSur > 0)
                    {
                        lblsur.Text = HttpUtility.HtmlEncode("Surcharge fee of " + totSur + " USD has been paid Vide Receipt Number. " + obj_Bus_PaymD.Receipt_No + " dated " + obj_pBus_PGet.Permit_Fee_Date.ToShortDateString() + " for overload as a damage compensation.");
                    }
                    else
                    {
                        lblsur.Text = "Surcharge fee: -NA- ";
                    }

                    // Extra conditions are rendered as HTML tables, each numbered with a Roman
                    // numeral from a counter starting at 1. For example, the third condition shows
                    // as (iii) if ToRomanNumeral returns lower case. Condition text is encoded;
                    // the layout markup is fixed.
                    StringBuilder li2 = new StringBuilder();
                    Terms obj_bus_terms = new Terms();
                    List<Terms> terms = obj_bus_terms.ViewConditions(permitApp);
                    if (terms != null)
                    {
                        li2.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                        li2.Append("<td style='width: 90%;'><b>Additional Terms, Conditions and Restrictions:</b></td>");
                        li2.Append("<td style='width: 5%;'></td></tr>");
                        li2.Append("<tr><td colspan='3' style='width: 100%; height: 20px;'></td></tr></table>");
                        int counts = 1;
                        string count = "";
                        foreach (Terms termsC in terms)
                        {
                            count = ToRomanNumeral(counts);
                            li2.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                            li2.Append("<td style='width: 3%;'>(" + count + ")</td>");
                            li2.Append("<td style='width: 87%;'>" + HttpUtility.HtmlEncode(termsC.Conditions) + "</td>");
                            li2.Append("<td style='width: 5%;'></td></tr>");
                            li2.Append("<tr><td colspan='4' style='width: 100%; height: 20px;'></td></tr></table>");
                            counts = counts + 1;
                        }
                    }

                    // When there are no terms, the builder is empty and the literal is set to an
                    // empty string, so nothing extra is rendered.
                    ltadd.Text = li2.ToString();
                }

                else
                {
                    // Reached when no permit matches the decoded ID.
                    Response.Redirect("Dashboard.aspx");
                }
            }
        }
        #endregion
    }
}
