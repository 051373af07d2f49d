/*
 * On a first, non-postback load by a session holding "AID", this page walks the permits returned
 * by GetPDetails_RALRERIA and copies each one that ValidateOLP rejects into two MIS records. For
 * each permit it gathers the transporter, route, vehicle, cargo, weight, invoice, payment and
 * case-manager details and writes them onto the shared _MO object. It then calls GetLastInsertedId
 * and, if that returns an id above zero, fills the shared _MOC object with fee and entry details
 * and saves it with AddMIS_OLPC. At most 50 permits are handled per load, and any exception is
 * written to the response, which then ends.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Employee;
using System.Drawing.Drawing2D;
using System.Net.Mail;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class RALRERIAInsert : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without "AID" in the session the user is sent to the default page;
            // Response.Redirect(string) ends the response, so none of the code below runs.
            if (Session["AID"] == null)
            { Response.Redirect("~/Default.aspx"); }

            // The copy runs only on the first GET of the page, so postbacks from the same page do
            // not process the permits again.
            if (!Page.IsPostBack)
            {
                // Any exception thrown inside this block is caught at the bottom, which prints its
                // full text and ends the response, so permits after the failing one are not
                // processed on that load.
                try
                {
                    // Get the permit details 
                    NewPermit newPermit = new NewPermit();
                    WeightTicketAxel _BAxel = new WeightTicketAxel();
                    WeightTicketGVM wtgvm = new WeightTicketGVM();
                    AddComments _AC = new AddComments();
                    UserDetails _UD = new UserDetails();
                    ApplicationStatus _appStatus = new ApplicationStatus();
                    Invoice _Invoice = new Invoice();
                    PermitDays _PermitDays = new PermitDays();
                    VehicleRegistration _BVR = new VehicleRegistration();
                    EVRegistration _EVR = new EVRegistration();
                    Surcharge _S = new Surcharge();
                    Cargo _C = new Cargo();
                    Registration _Reg = new Registration();
                    BusinessLayer.BusinessEntities.Transporter.Permit _Permit = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    MIS_OLP _MO = new MIS_OLP();
                    MIS_OLPC _MOC = new MIS_OLPC();
                    Payment _PPayment = new Payment();
                    DollarConversion _Dollar = new DollarConversion();
                    S_SMTP _SMTP = new S_SMTP();

                    // Counts the permits that pass the ValidateOLP check, including ones later
                    // skipped by the case-manager check.
                    Int32 res = 0;
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> objPermit = _Permit.GetPDetails_RALRERIA();
                    if (objPermit != null)
                    {
                        foreach (BusinessLayer.BusinessEntities.Transporter.Permit cp in objPermit)
                        {
                            // Only permits for which ValidateOLP returns false are handled; those
                            // returning true are passed over and do not count toward the limit.
                            if (!_MO.ValidateOLP(cp.Permit_Application_No))
                            {
                                res += 1;

                                // The counter is raised before this test, so the 51st qualifying
                                // permit triggers the break and at most 50 are processed per load.
                                if (res > 50) { break; }

                                Int64 appNo = 0;
                                // If GetTID finds nothing, appNo stays 0 and that value is passed
                                // on to GePDetails.
                                NewPermit np = newPermit.GetTID(cp.Permit_Application_No);
                                if (np != null)
                                {
                                    appNo = np.Application_No;
                                }
                                NewPermit editPDetails = newPermit.GePDetails(appNo);

                                Registration _Reg1 = _Reg.GetRegDetails(editPDetails.Transporter_ID);
                                string transporter_name = "", address = "", vehicle = "", evehicle = "", cargo = "";
                                Decimal surchargeTzs = 0;
                                var noPolices = 0L;
                                var noVehicles = 0L;

                                // The company name is used when present; otherwise the contact
                                // person stands in as the name on the record.
                                if (!string.IsNullOrEmpty(_Reg1.Transporter_Name))
                                {
                                    transporter_name = _Reg1.Transporter_Name;
                                }
                                else
                                {
                                    transporter_name = _Reg1.Contact_Person;
                                }
                                if (!string.IsNullOrEmpty(_Reg1.Address2))
                                {
                                    address = ", " + _Reg1.Address2;
                                }

                                // Extra days information
                                PermitDays _PD = _PermitDays.GetVDays();
                                if (_PD != null)
                                {
                                    var v = _PD.Valid_Days;
                                }

                                // Number of polcies and number of vehicles
                                noPolices = editPDetails.No_Polices;
                                noVehicles = editPDetails.No_Vehicles;

                                //Get the application number with the new id
                                NewPermit tDetails = newPermit.GetAppNo((int)appNo);
                                var appNum = tDetails.Permit_Application_No;

                                BusinessLayer.BusinessEntities.Transporter.Permit _PDetails = _Permit.GetPDetails(appNum);
                                // Invoice details
                                Invoice _Invoice1 = _Invoice.GetIDetails(appNum);
                                Invoice _Invoice2 = _Invoice.GetIDetails_Approve(appNum);
                                // Surchrage details
                                Surcharge vbS = _S.getSurcharge();
                                if (vbS != null)
                                {
                                    var vbSur = vbS.S_Surcharge;
                                    var surcharge = vbSur.ToString();
                                }
                                // Vehicle registration details
                                List<VehicleRegistration> myRVehicle = _BVR.GetReg(appNum);
                                // Joins every registration number into one comma-separated string;
                                // for example "T100" and "T200" become "T100, T200". The result
                                // becomes TruckRegNo.
                                if (myRVehicle != null)
                                {
                                    foreach (VehicleRegistration cpFee in myRVehicle)
                                    {
                                        if (string.IsNullOrEmpty(vehicle))
                                        {
                                            vehicle = cpFee.Registration_No;
                                        }
                                        else
                                        {
                                            vehicle = vehicle + ", " + cpFee.Registration_No;
                                        }
                                    }
                                }
                                // Built the same way as the list above from the EVRegistration
                                // rows. It is written to _MOC only when it is not empty.
                                evehicle = "";
                                List<EVRegistration> myEVVehicle = _EVR.GetEReg(appNum);
                                if (myEVVehicle != null)
                                {
                                    foreach (EVRegistration cpFee in myEVVehicle)
                                    {
                                        if (string.IsNullOrEmpty(evehicle))
                                        {
                                            evehicle = cpFee.Registration_No;
                                        }
                                        else
                                        {
                                            evehicle = evehicle + ", " + cpFee.Registration_No;
                                        }
                                    }
                                }

                                WeightTicketGVM pYear = wtgvm.GetPFee();
                                var pYears = Convert.ToString(pYear.Permit_Fee);

                                WeightTicketGVM pF = wtgvm.GetWeightNo(appNum);
                                var sNo = pF.Weight_Ticket_SNo;

                                _BAxel.GetTotalSurcharge(sNo);

                                // Check whether there is a previous payment
                                var myPrevAmt = Convert.ToString(_PDetails.Surcharge_Fee);

                                // Permit fee payment received
                                var pFee_payment = _PDetails.Permit_Fee;


                                // Get the updated details in weight ticket
                                WeightTicketGVM DFHs = wtgvm.GetDFHS(appNum);


                                // Get days information
                                PermitDays dDaysE = _PermitDays.EditDays(DFHs.PDays);
                                // Valid days default to 14 when EditDays finds no entry for the
                                // weight ticket's PDays value.
                                var nDaysE = 14L;

                                if (dDaysE != null)
                                {
                                    nDaysE = dDaysE.Valid_Days;
                                }
                                Surcharge VBSUrcharge = _S.EditSurcharge(DFHs.PSurcharge);
                                var vbEditS = 0L;
                                if (VBSUrcharge != null)
                                {
                                    vbEditS = VBSUrcharge.S_Surcharge;
                                }

                                // Get the cargo details
                                Cargo cE = _C.EditCargo(editPDetails.Cargo_Name);
                                if (cE != null)
                                {
                                    cargo = cE.Cargo_Name.ToString();
                                }
                                // When the selected cargo name is "others", in any letter case,
                                // the free-text Cargo_Details from the application is used
                                // instead.
                                if (cargo.ToLower() == "others")
                                {
                                    cargo = editPDetails.Cargo_Details;
                                }

                                // The shared _Permit instance gets the current application number
                                // before GetPermitFees is called on it.
                                _Permit.Permit_Application_No = appNum;

                                //Get the fess
                                _Permit.GetPermitFees();

                                // Admin permit intitation fees
                                var ifee = 0L;
                                Decimal vaf = 0, vFlE = 0, vABot = 0;

                                List<Payment> vBPermit = _PPayment.GetPaymentAppDetails(appNum);
                                // vABot starts as the amount of the approved payment, or 0 when
                                // GetPAppDetails_Approve returns null.
                                Payment vbPaymnetS = _PPayment.GetPAppDetails_Approve(appNum);
                                if (vbPaymnetS != null)
                                {
                                    vABot = Convert.ToDecimal(vbPaymnetS.Amount);
                                }

                                vaf = ifee + vFlE;

                                DollarConversion rate = _Dollar.GetLatestConversion();
                                // Amount paid in tzs
                                if (rate != null)
                                {
                                    var conv_rate = decimal.Parse(rate.Spot_Selling) / 100;
                                }

                                // Case manager
                                AddComments _Comments_Name = _AC.GetFullName_ALC("Forward to ALE", appNo);
                                // The authorising officer is looked up by the "Forward to
                                // Applicant" comment first, with the "DSE" comment as a fallback.
                                AddComments _Comments_Name1 = _AC.GetFullName_New("Forward to Applicant", appNo);
                                if (_Comments_Name1 == null)
                                {
                                    _Comments_Name1 = _AC.GetFullName("DSE", (int)appNo);
                                }
                                // Get the case manager details
                                if (_Comments_Name == null || _Comments_Name1 == null)
                                {
                                    continue;
                                }
                                UserDetails _User = _UD.GetEmpDetails(_Comments_Name.Emp_Detail_ID);
                                UserDetails _User1 = _UD.GetEmpDetails(_Comments_Name1.Emp_Detail_ID);
                                var hw = 0L;

                                // _MO is one object shared by all loop iterations; each field
                                // below is assigned again for every permit, so values from the
                                // previous permit are overwritten here.
                                _MO.SerialNO = _PDetails.Permit_No.ToString();
                                _MO.MS = transporter_name;
                                _MO.IssueDate = _PDetails.Permit_Fee_Date;
                                _MO.POBOXNO = _Reg1.Address1;
                                _MO.LetterNO = appNum;
                                _MO.LetterOF = editPDetails.Posted_Date;
                                _MO.PermitMS = transporter_name;
                                _MO.EquipmentFrom = editPDetails.Route_From;
                                _MO.EquipmentTO = editPDetails.Route_To;
                                _MO.EquipmentVia = editPDetails.Route_Via;
                                // The day count from EditDays is a long and is narrowed to int for
                                // ValidDays.
                                _MO.ValidDays = (int)nDaysE;
                                // Every record gets exactly one trip and an engine power of 0.
                                _MO.Trips = 1;
                                _MO.OriginatingOfficer = _User.Full_Name;
                                _MO.AuthorizingOfficer = _User1.Full_Name;
                                _MO.CreatedBy = (int)_User.Emp_Details_ID;
                                _MO.TruckRegNo = vehicle;
                                _MO.EngineHP = 0;
                                _MO.Cargo = cargo;
                                _MO.AxleConfiguration = editPDetails.Axel_Configuration;
                                // Builds length, width and height into one text, such as "20 X 3 X
                                // 4.5".
                                _MO.Dimensions = editPDetails.Total_Length + " X " + editPDetails.Total_Width + " X " + editPDetails.Total_Height;
                                _MO.GrossWeight = pF.GVM_Allowed_Weight;

                                // Any exception from GetLastInsertedId is swallowed and hw stays
                                // 0, so no _MOC record is written for that permit.
                                try
                                {
                                    hw = _MO.GetLastInsertedId();
                                }
                                catch
                                {
                                }

                                // Only a positive id from _MO leads to the second record, whose
                                // PermitID is that id.
                                if (hw > 0)
                                {
                                    // Check whether there is a surcharge
                                    vaf = _Invoice2.Surcharge_Fee;

                                    if (vaf > 0)
                                    {
                                        // The rate BOT is cast to long before multiplying, so its
                                        // fraction is dropped. For example, a surcharge of 100 at
                                        // a rate of 2300.75 gives 100 × 2300 = 230000. The result
                                        // is 0 when there is no approved payment.
                                        surchargeTzs = vbPaymnetS != null ? vaf * (long)vbPaymnetS.BOT : 0;

                                        // Keeps the gap between the paid amount and the converted
                                        // surcharge. A payment of 500000 against 230000 leaves
                                        // 270000, while 200000 against 230000 gives 30000. Equal
                                        // values fall to the else branch and give 0.
                                        if (vABot > surchargeTzs)
                                        {
                                            vABot = vABot - surchargeTzs;
                                        }
                                        else
                                        {
                                            vABot = surchargeTzs - vABot;
                                        }
                                    }

                                    // _MOC is also shared across iterations. Its PermitID links it
                                    // to the _MO record whose id was just returned.
                                    _MOC.PermitID = hw;
                                    _MOC.TrafficPolice = noPolices.ToString();
                                    _MOC.Vehicles = noVehicles.ToString();
                                    // VehicleRegNo and RegNo are assigned only when there are EV
                                    // registrations; otherwise this line leaves them untouched.
                                    if (!string.IsNullOrEmpty(evehicle))
                                    {
                                        _MOC.VehicleRegNo = evehicle;
                                        _MOC.RegNo = evehicle;
                                    }
                                    // TZS is the payment amount, reduced by the surcharge gap
                                    // above when the approved invoice carries a surcharge.
                                    _MOC.TZS = vABot;
                                    _MOC.USD = (decimal)_Invoice2.Permit_Fee;
                                    _MOC.AbnormalPermitNO = (int)_PDetails.Permit_No;
                                    _MOC.FeeOfUSD = vaf;

                                    // FeeOfTZS holds the converted surcharge only when a surcharge
                                    // exists; otherwise it is set to 0.
                                    if (vaf > 0)
                                    {
                                        _MOC.FeeOfTZS = surchargeTzs;
                                    }
                                    else
                                    {
                                        _MOC.FeeOfTZS = 0;
                                    }

                                    // Entry permit details
                                    _MOC.ERVNO = (int)_Invoice1.SNO;
                                    _MOC.ERVDate = _Invoice1.Submit_Date;

                                    _MOC.CreatedBy = (int)_User.Emp_Details_ID;
                                    // The fully populated _MOC is passed to its own AddMIS_OLPC
                                    // method, which saves the second record for this permit.
                                    _MOC.AddMIS_OLPC(_MOC);
                                }
                            }
                        }
                    }

                }
                catch (Exception ae)
                {
                    // Writes the whole exception, stack trace included, into the page and stops
                    // the response, so the page's normal markup is not rendered.
                    Response.Write(ae.ToString());
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Puts the message into a single-quoted JavaScript alert call without changing it. The
        /// script is registered under the key "MyApplication", and the final true makes
        /// ScriptManager add the script tags.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }


        /// <summary>
        /// Hides Page.Master with a version typed as Default1_admin. It casts base.Master, so it
        /// throws if the page uses a master of another type.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
