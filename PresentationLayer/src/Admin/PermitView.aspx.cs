/*
 * Shows an admin a read-only permit document built from an encoded permit ID in the query string.
 * A request without an "AID" session value goes to the login page. A missing or undecodable ID, a
 * failed ValidatePermit check or a missing application goes to the dashboard. Otherwise, on first
 * load only, Page_Load fetches the application and its transporter from business-layer objects,
 * then uses the permit application number to load fees, receipts, vehicle and escort
 * registrations, weights and extra terms. It writes the results into the labels and the ltadd
 * literal. Postbacks skip the lookups, so the labels keep their view-state text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin
{
    public partial class PermitView : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the decoded permit ID for this request only. A new page instance is created per
        /// request, so the value is set only on first load and is not kept across postbacks.
        /// </summary>
        public long pID;
        protected UpdatePanel upRegister;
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
        /// <summary>
        /// Helper instances created with the page and used in Page_Load: leg for the legal limits
        /// of the cargo type, ti for the per-vehicle rows of the application.
        /// </summary>
        OverHang oh = new OverHang();
        Legal leg = new Legal();
        TInfo ti = new TInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The single-argument Response.Redirect ends the response, so none of the rest of
            // Page_Load runs for a request without this session key.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ScriptManager csm = ScriptManager.GetCurrent(this);
            // Makes lnkPermit send a full postback instead of a partial UpdatePanel update.
            csm.RegisterPostBackControl(lnkPermit);
            // All the data loading runs only on the first GET. On postbacks the controls show what
            // view state restored.
            if (!Page.IsPostBack)
            {
                try
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        // The query value is passed through Utility.DecodeFrom64 and parsed as
                        // Int32, then widened into the long pID. Text that is not numeric makes
                        // Convert.ToInt32 throw, and the catch sends the user to the dashboard.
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
                NewPermit objAP = new NewPermit();
                objAP.GePDetails(pID);
                NewPermit objNewPermit = new NewPermit();
                WeightTicketAxel objWTA = new WeightTicketAxel();
                WeightTicketGVM objGVM = new WeightTicketGVM();
                AddComments objAddComments = new AddComments();
                UserDetails objDetails = new UserDetails();
                ApplicationStatus objStatus = new ApplicationStatus();
                Invoice objInvoice = new Invoice();
                PermitDays objID = new PermitDays();
                VehicleRegistration objVR = new VehicleRegistration();
                EVRegistration objVE = new EVRegistration();
                Surcharge objSC = new Surcharge();
                Payment objPayment = new Payment();
                Cargo objCargo = new Cargo();
                Registration objReg = new Registration();
                BusinessLayer.BusinessEntities.Transporter.Permit objPermit = new BusinessLayer.BusinessEntities.Transporter.Permit();

                // Both the permit application and the transporter registration are fetched here.
                // objVD stays null when no application exists, and it is only read inside the
                // non-null branch below.
                NewPermit objGDetails = objNewPermit.GePDetails(pID);
                Registration objVD = objGDetails != null ? objReg.GetRegDetails(objGDetails.Transporter_ID) : null;
                string tname = "";
                string regNos = "";
                string escortRegNos = "";
                long policeCnt = 0;
                long vehicleCnt = 0;
                string cargoname = "";
                if (objGDetails != null)
                {
                    // Uses the transporter's company name when one is set, and falls back to the
                    // contact person's name for the permit holder.
                    if (!string.IsNullOrEmpty(objVD.Transporter_Name))
                    {
                        tname = objVD.Transporter_Name;
                    }
                    else
                    {
                        tname = objVD.Contact_Person;
                    }
                    string tadd = objVD.Address1;
                    if (!string.IsNullOrEmpty(objVD.Address2))
                        tadd = tadd + ", " + objVD.Address2;
                    PermitDays objPD = objID.GetVDays();
                    long days = 14;
                    if (objPD != null)
                        days = objPD.Valid_Days;
                    // The escort police and escort vehicle counts are cast to long. They decide
                    // below whether the escort sentence shows numbers or "-NA-".
                    policeCnt = (long)objGDetails.No_Polices;
                    vehicleCnt = (long)objGDetails.No_Vehicles;
                    // GetAppNo takes an int. pID was parsed from an Int32, so this parse always
                    // fits. Its Permit_Application_No (pno) is the key for almost every later
                    // lookup.
                    NewPermit objPDetails = objNewPermit.GetAppNo(Int32.Parse(pID.ToString()));
                    string pno = objPDetails.Permit_Application_No;
                    Payment objPaymentDetails = objPayment.GetPAppDetails_Approve(pno);
                    // A permit number that fails ValidatePermit is not rendered; the user goes
                    // back to the dashboard.
                    if(!objPermit.ValidatePermit(pno))
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    // Builds a breadcrumb link to ViewArchPermit.aspx as raw HTML. The ID is
                    // re-encoded with Utility.GetEncryptedData so that page receives it in the
                    // same form this page reads.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewArchPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    BusinessLayer.BusinessEntities.Transporter.Permit objChangeDesc = objPermit.GetPDetails(pno);
                    Invoice objOL = objInvoice.GetIDetails(pno);
                    Surcharge objSCD = objSC.getSurcharge();
                    if (objSCD != null)
                    {
                        long fee = objSCD.S_Surcharge;
                        string sfee = fee.ToString();
                    }
                    if (!string.IsNullOrEmpty(objGDetails.Escort_Veh_No1))
                    {
                        string escort1 = objGDetails.Escort_Veh_No1;
                    }
                    if (!string.IsNullOrEmpty(objGDetails.Escort_Veh_No2))
                    {
                        string escort2 = objGDetails.Escort_Veh_No2;
                    }
                    // Joins every registration number with ", " (rows "A1" and "B2" give "A1,
                    // B2"). A null or empty list leaves regNos empty.
                    List<VehicleRegistration> lstVR = objVR.GetReg(pno);
                    if (lstVR != null)
                    {
                        foreach (VehicleRegistration objVR1 in lstVR)
                        {
                            if (string.IsNullOrEmpty(regNos))
                            {
                                regNos = objVR1.Registration_No;
                            }
                            else
                            {
                                regNos = regNos + ", " + objVR1.Registration_No;
                            }
                        }
                    }
                    // Escort registrations are joined the same way. An empty result later makes
                    // the escort sentence show "-NA-".
                    List<EVRegistration> lstVE = objVE.GetEReg(pno);
                    if (lstVE != null)
                    {
                        foreach (EVRegistration objVR2 in lstVE)
                        {
                            if (string.IsNullOrEmpty(escortRegNos))
                            {
                                escortRegNos = objVR2.Registration_No;
                            }
                            else
                            {
                                escortRegNos = escortRegNos + ", " + objVR2.Registration_No;
                            }
                        }
                    }
                    WeightTicketGVM objGVM1 = objGVM.GetPFee();
                    string pfee = Convert.ToString(objGVM1.Permit_Fee);

                    WeightTicketGVM objWS = objGVM.GetWeightNo(pno);
                    long weightno = objWS.Weight_Ticket_SNo;
                    decimal sfe = (decimal)objWTA.GetTotalSurcharge(weightno);
                    string sfe1 = Convert.ToString(objChangeDesc.Surcharge_Fee);
                    long permitfee = objChangeDesc.Permit_Fee;

                    // The validity period comes from the PDays value on this application's weight
                    // ticket, looked up through EditDays. It falls back to 14 days when no
                    // matching entry exists.
                    WeightTicketGVM objAXLE = objGVM.GetDFHS(pno);
                    PermitDays objEO = objID.EditDays(objAXLE.PDays);
                    long noofdays = 14;
                    if (objEO != null)
                    {
                        noofdays = objEO.Valid_Days;
                    }
                    NewPermit objNDate = objNewPermit.GePDetails(pID);
                    // The effective date is the application's Audit_Date, and the expiry is that
                    // date plus the validity days. With 14 days, expiry is two weeks later at the
                    // same time of day. The year and full month name (current culture) feed lblYM.
                    DateTime effDate = objNDate.Audit_Date;
                    DateTime expDate = effDate.AddDays(noofdays);
                    int permityear = effDate.Year;
                    string permitmonth = effDate.ToString("MMMM");
                    Surcharge objSCD1 = objSC.EditSurcharge(objAXLE.PSurcharge);
                    if (objSCD1 != null)
                    {
                        long fee1 = objSCD1.S_Surcharge;
                    }
                    // When no cargo entry matches, cargoname stays empty. A cargo named "others"
                    // in any letter case is replaced by the free-text Cargo_Details.
                    Cargo objCargo1 = objCargo.EditCargo(objGDetails.Cargo_Name);
                    if (objCargo1 != null)
                    {
                        cargoname = objCargo1.Cargo_Name.ToString();
                    }
                    if (cargoname.ToLower() == "others")
                    {
                        cargoname = objGDetails.Cargo_Details;
                    }
                    // The application number is set on objPermit just before GetPermitFees, which
                    // takes no parameter.
                    objPermit.Permit_Application_No = pno;
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> lstPFS = objPermit.GetPermitFees();
                    long tproute = 0;
                    decimal tpsur = 0;
                    string pPermitInv = "";
                    string pPermitRet = "";
                    string pSurInv = "";
                    string pSurRet = "";
                    // Totals every fee row. A row with a permit fee adds its invoice and receipt
                    // to the permit lists, a row with a surcharge adds them to the surcharge
                    // lists, and a row with both appears in both. Example: rows (fee 100, invoice
                    // 11) and (surcharge 25, invoice 12) give tproute 100, tpsur 25, pPermitInv
                    // "11" and pSurInv "12".
                    if (lstPFS != null)
                    {
                        tproute = lstPFS.Sum(pf => pf.Permit_Fee);
                        tpsur = lstPFS.Sum(pf => pf.Surcharge_Fee);
                        foreach (BusinessLayer.BusinessEntities.Transporter.Permit objPF in lstPFS)
                        {
                            if (objPF.Permit_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(pPermitInv))
                                {
                                    pPermitInv = objPF.Invoice_No.ToString();
                                }
                                else
                                {
                                    pPermitInv = pPermitInv + ", " + objPF.Invoice_No.ToString();
                                }
                                if (string.IsNullOrEmpty(pPermitRet))
                                {
                                    pPermitRet = objPF.Receipt_No.ToString();
                                }
                                else
                                {
                                    pPermitRet = pPermitRet + ", " + objPF.Receipt_No.ToString();
                                }

                            }
                            if (objPF.Surcharge_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(pSurInv))
                                {
                                    pSurInv = objPF.Invoice_No.ToString();
                                }
                                else
                                {
                                    pSurInv = pSurInv + ", " + objPF.Invoice_No.ToString();
                                }
                                if (string.IsNullOrEmpty(pSurRet))
                                {
                                    pSurRet = objPF.Receipt_No.ToString();
                                }
                                else
                                {
                                    pSurRet = pSurRet + ", " + objPF.Receipt_No.ToString();
                                }
                            }
                        }
                    }
                    decimal rtfee = tproute + tpsur;
                    oh.GOverHang();
                    // Cargo_Type is stored as text and must parse as a whole number. Otherwise
                    // Int64.Parse throws outside any try block and the page load fails.
                    Legal lObj = leg.GLegal(Int64.Parse(objGDetails.Cargo_Type));


                    string legallength = string.Empty;
                    string legalheight = string.Empty;
                    string legalwidth = string.Empty;
                    string legalweight = string.Empty;
                    // The legal length, width, height and weight of the cargo type become strings.
                    // When no Legal record exists they stay empty, so the labels show only their
                    // captions and units.
                    if (lObj != null)
                    {
                        decimal ll = lObj.Length;
                        legallength = ll.ToString();
                        ll = lObj.Width;
                        legalwidth = ll.ToString();
                        ll = lObj.Height;
                        legalheight = ll.ToString();
                        long llw = lObj.Weight;
                        legalweight = llw.ToString();
                    }
                    lblsn.Text = "Permit Number: EAC-EP" + objChangeDesc.Permit_No;
                    lblEFF.Text = "Effective Date: " + effDate.ToString("dd/MM/yyyy");
                    lblEXD.Text = "Expiry Date: " + expDate.ToString("dd/MM/yyyy");
                    lblVLN.Text = HttpUtility.HtmlEncode(regNos);
                    lblTPE.Text = HttpUtility.HtmlEncode(objGDetails.CargoLoad);
                    lblYM.Text = permityear + "/" + permitmonth;

                    lblWid.Text = "Legal Width: " + legalwidth + " M";
                    lblLen.Text = "Legal Length: " + legallength + " M";
                    lblHei.Text = "Legal Height: " + legalheight + " M";
                    // The allowed gross weight is multiplied by 0.001 for display in tonnes, so
                    // 56000 shows as 56.
                    lblWei.Text = "Legal Weight: " + Convert.ToString((Convert.ToDouble(objWS.GVM_Allowed_Weight.ToString()) * 0.001)) + " Tonnes";

                    // Vehicle rows are read by fixed position. Rows 4 to 6 must exist whenever a
                    // list comes back. Rows 7 and 8 are optional: a shorter list throws inside the
                    // try, and rezl and rezw stay empty.
                    List<TInfo> objTDetails = ti.GetVehicleName(objGDetails.Permit_Application_No);
                    string ladenoverhang = string.Empty;
                    string dollyoverhang = string.Empty;
                    string raza = string.Empty;
                    string rezl = string.Empty;
                    string rezw = string.Empty;
                    if (objTDetails != null)
                    {
                        ladenoverhang = objTDetails[4].Laden + " M";
                        dollyoverhang = objTDetails[5].Laden + " M";
                        raza = objTDetails[6].Laden + " M";
                        try
                        {
                            rezl = objTDetails[7].Laden + " M";
                            rezw = objTDetails[8].Laden + " M";
                        }
                        catch { }
                    }
                    // Label.Text renders as raw HTML, so each value that comes from stored data is
                    // HtmlEncoded before it goes into the route statement. The fixed wording and
                    // the formatted date are not encoded.
                    lblroute.Text = "In response to your application vide application No " + HttpUtility.HtmlEncode(pno) + " of " + objGDetails.Posted_Date.ToString("dd/MM/yyyy") + ". This " + HttpUtility.HtmlEncode(objGDetails.CargoLoad) + " permit has been granted as per section 9(a, b, c, d and e) of the East African Community Vehicle Load Control Act, 2016 and Its Regulations of 2017) to M/S  " + HttpUtility.HtmlEncode(tname) + " to transport the following cargo from " + HttpUtility.HtmlEncode(objGDetails.Route_From) + " to " + HttpUtility.HtmlEncode(objGDetails.Route_To) + " via " + HttpUtility.HtmlEncode(objGDetails.Route_Via);
                    lbldays.Text = "The permit is valid for " + noofdays + " Days on a single journey of 1 trip from the date of Issue and it is neither renewable nor extendable. This permit is applicable to the cargo detailed below. ";
                    lblreg.Text = HttpUtility.HtmlEncode(regNos);
                    lblABN.Text = HttpUtility.HtmlEncode(objGDetails.CargoLoad);
                    lblhp.Text = "";
                    lblcargo.Text = HttpUtility.HtmlEncode(cargoname);
                    lblac.Text = HttpUtility.HtmlEncode(objGDetails.Axel_Configuration);
                    // The three dimensions are concatenated first and encoded as one string, for
                    // example "20 X 3.5 X 4.2".
                    lbldim.Text = HttpUtility.HtmlEncode(objGDetails.Total_Length + " X " + objGDetails.Total_Width + " X " + objGDetails.Total_Height);
                    // Gross weight uses the same 0.001 conversion as the legal weight. It has no
                    // unit suffix, unlike lblWei.
                    lblgross.Text = Convert.ToString((Convert.ToDouble(objGDetails.Total_Weight.ToString()) * 0.001));
                    lblauth.Text = "Authorization of this movement is under the terms, conditions, restrictions mentioned at the back of this permit and is subject to revocation upon non compliance or a lteration.";
                    lbloff.Text = "Name of Originating officer: " + HttpUtility.HtmlEncode(objChangeDesc.Examined);
                    lbloff1.Text = "Name of Authorizing Officer: " + HttpUtility.HtmlEncode(objChangeDesc.Authorized);
                    // Numbers appear only when both the police count and the vehicle count are
                    // above zero. If either is zero, the sentence shows "-NA-" for both.
                    if (policeCnt > 0 && vehicleCnt > 0)
                    {
                        lblregi.Text = policeCnt + " Traffic police in " + vehicleCnt + " escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                    }
                    else
                    {
                        lblregi.Text = "-NA- Traffic police in -NA- escort vehicles should escort the cargo throughout the journey with maximum speed of 50 km/hr";
                    }
                    if (!string.IsNullOrEmpty(escortRegNos))
                    {
                        lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). " + HttpUtility.HtmlEncode(escortRegNos) + " must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                    }
                    else
                    {
                        lblescort.Text = "Unless otherwise stated by the Ministry of Works, Transport and Communication escort vehicle Reg No(s). -NA- must be used throughout the journey and shall have flashing light with mounted extra wide load sign.";
                    }
                    // The permit fee shown is the summed tproute from all fee rows. The receipt
                    // number comes from the approved payment record rather than the per-row
                    // receipt lists.
                    lblfee.Text = "USD " + tproute + " has been paid Vide Receipt Number. " + HttpUtility.HtmlEncode(Convert.ToString(objPaymentDetails.Receipt_No)) + " of the " + HttpUtility.HtmlEncode(objGDetails.CargoLoad) + " load permit.";

                    // The surcharge sentence appears only when the summed surcharge is positive.
                    // It uses the same receipt number and the permit fee date in the current
                    // culture's short date format.
                    if (tpsur > 0)
                        lblsur.Text = "Surcharge fee of " + tpsur + " USD has been paid Vide Receipt Number. " + HttpUtility.HtmlEncode(Convert.ToString(objPaymentDetails.Receipt_No)) + " dated " + objChangeDesc.Permit_Fee_Date.ToShortDateString() + " for overload as a damage compensation.";
                    else
                        lblsur.Text = "Surcharge fee: -NA- ";
                    #region Additional Terms
                    StringBuilder sbPD = new StringBuilder();
                    Terms objPDL = new Terms();
                    // Each extra condition on the application becomes its own small table row,
                    // numbered from 1 through Employee.PermitView.ToRomanNumeral, with the
                    // condition text HtmlEncoded. A heading table comes first.
                    List<Terms> lstPDLB = objPDL.ViewConditions(pno);
                    if (lstPDLB != null)
                    {
                        sbPD.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                        sbPD.Append("<td style='width: 90%;'><b>Additional Terms, Conditions and Restrictions:</b></td>");
                        sbPD.Append("<td style='width: 5%;'></td></tr>");
                        sbPD.Append("<tr><td colspan='3' style='width: 100%; height: 20px;'></td></tr></table>");
                        int pdcount = 1;
                        string strcount = "";
                        foreach (Terms objPDLLB in lstPDLB)
                        {
                            strcount = Employee.PermitView.ToRomanNumeral(pdcount);
                            sbPD.Append("<table style='width: 100%;'><tr><td style='width: 5%;'></td>");
                            sbPD.Append("<td style='width: 3%;'>(" + strcount + ")</td>");
                            sbPD.Append("<td style='width: 87%;'>" + HttpUtility.HtmlEncode(objPDLLB.Conditions) + "</td>");
                            sbPD.Append("<td style='width: 5%;'></td></tr>");
                            sbPD.Append("<tr><td colspan='4' style='width: 100%; height: 20px;'></td></tr></table>");
                            pdcount++;
                        }
                    }
                    // When ViewConditions returns null, the builder is still empty and the literal
                    // is cleared rather than left with old content.
                    ltadd.Text = sbPD.ToString();
                    #endregion
                }
                else
                {
                    // Reached when no application exists for the decoded ID.
                    Response.Redirect("Dashboard.aspx");
                }
            }
        }
    }
}
