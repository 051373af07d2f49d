/*
 * Takes an edited permit application from the form and writes it back. btnSubmit_Click reloads the
 * stored application and sends the user to the dashboard if it has reached a payment or issued
 * status. Otherwise it reads the current fee, validity and message settings and checks the entered
 * axle weights against the allowed GVM and per-axle limits. It then replaces stored documents with
 * any new uploads and rejects repeated registration numbers. Once validation passes, it deletes
 * the old weight, registration, escort and dimension rows, updates the permit and inserts fresh
 * rows under a new weight-ticket serial. Unstable animal cargo is invoiced through a billing
 * gateway and marked for payment; every other application is forwarded to ALC with SMS notices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Data;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Xml;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
namespace PresentationLayer.Permit
{
    public partial class UpdatePermit : System.Web.UI.Page
    {
        /// <summary>
        /// The steps run in a fixed order: load and status guard, settings lookup, form values and
        /// uploads, validation, then the delete-and-reinsert block and the invoice or forwarding
        /// branch. Any exception inside the outer try ends in the single generic alert at the
        /// bottom. That includes a text box that fails to parse, a control FindControl cannot
        /// locate, or a settings row that comes back null.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    BusinessLayer.BusinessEntities.Transporter.NewPermit obj = new BusinessLayer.BusinessEntities.Transporter.NewPermit();

                    OverloadGVM obj1 = new OverloadGVM();
                    OverloadAxel obj2 = new OverloadAxel();
                    AxelDetails obj3 = new AxelDetails();
                    WeightTicketAxel obj4 = new WeightTicketAxel();
                    WeightTicketGVM obj5 = new WeightTicketGVM();

                    // n is the application as currently stored for pID. It supplies the permit
                    // number, the stored file names and content types kept when no new file is
                    // uploaded, and the Application_No and Transporter_ID used for the ALC
                    // comment.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit n = obj.GePDetails(pID);

                    // The null check only guards the status redirects. Later lines read n
                    // directly, so a null n raises an exception that the outer catch turns into
                    // the generic alert.
                    if (n != null)
                    {
                        // These four statuses all send the browser to Dashboard.aspx instead of
                        // saving edits. Any other status, such as "Process", carries on to the
                        // update below.
                        if (n.Status == "Issued Permit")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        else if (n.Status == "Approved for Payment")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        else if (n.Status == "Fee Paid")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        else if (n.Status == "Invoice Expired")
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    BusinessLayer.BusinessEntities.Transporter.Permit per = new BusinessLayer.BusinessEntities.Transporter.Permit();

                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus app = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();

                    PermitComments pc = new PermitComments();

                    Tanesco_Height th = new Tanesco_Height();
                    P_Vehicle v = new P_Vehicle();
                    VehicleRegistration h = new VehicleRegistration();
                    EVRegistration ee = new EVRegistration();

                    PermitAmount pa = new PermitAmount();
                    Surcharge sc = new Surcharge();
                    PermitDays pde = new PermitDays();
                    EText e1 = new EText();
                    SText s1 = new SText();
                    S_SMTP smtps = new S_SMTP();
                    TRI_Info tri = new TRI_Info();
                    TRA_Reg_Sta rs = new TRA_Reg_Sta();

                    MIS_OLP mol = new MIS_OLP();
                    MIS_OLPC olpc = new MIS_OLPC();

                    UserDetails userDetails = new UserDetails();
                    SText st = new SText();
                    S_SMS ss = new S_SMS();

                    HorseRegistration hr = new HorseRegistration();

                    InvoiceDays id = new InvoiceDays();
                    float f = 0;
                    long pf = 0;
                    long ps = 0;

                    // payment is the number of days an invoice stays open. It comes from the
                    // stored InvoiceDays row, or is 10 when none exists, and sets both the bill
                    // expiry sent to the gateway and the invoice's Expired_Date.
                    InvoiceDays iddays = id.GetVDays();
                    long payment = 0;

                    if (iddays != null)
                    {
                        payment = iddays.Valid_Days;
                    }
                    else
                    {
                        payment = 10;
                    }

                    // f becomes the stored height threshold. If GetVHeight returns null, f stays
                    // 0, so any positive entered height takes the extra-height document branch
                    // further down. Example: stored 4.5 and entered 5.0 enters that branch;
                    // entered 4.0 skips it.
                    Tanesco_Height tt = th.GetVHeight();
                    if (tt != null)
                    {
                        f = (float)tt.Height;
                    }

                    // Each settings lookup records its row serial on obj5, so the weight record
                    // notes which validity, fee, surcharge, email text, SMS text and SMTP rows
                    // were current at submission.
                    PermitDays pi = pde.GetVDays();
                    if (pi != null)
                    {
                        obj5.PDays = pi.SNO;
                    }
                    long vdays = pi.Valid_Days;

                    PermitAmount p = pa.GetVFee();
                    if (p != null)
                    {
                        obj5.PFee = p.Permit_Fee_SNO;
                    }
                    // pf is the base permit fee and ps the surcharge multiplier. Both are used
                    // only when building the invoice amount, where ps multiplies the overload
                    // charges when it is above zero.
                    pf = p.Fee;

                    Surcharge s = sc.getSurcharge();
                    if (s != null)
                    {
                        obj5.PSurcharge = s.Sno;
                    }
                    ps = s.S_Surcharge;

                    EText et = e1.getEText();
                    if (et != null)
                    {
                        obj5.EText = et.SNO;
                    }

                    SText sm = s1.getSText();
                    if (sm != null)
                    {
                        obj5.SText = sm.SNO;
                    }

                    S_SMTP s2 = smtps.getSMTPText();
                    if (s2 != null)
                    {
                        obj5.SMTP = s2.SNO;
                    }

                    // sa turns false when the cargo name is "others" and no details were typed.
                    // Nothing acts on it until the check that decides whether to save.
                    bool sa = true;

                    long totalweight = 0;
                    long axel_weight = 0;
                    long os = 0;

                    decimal OF = 0;

                    long allowed_weight = 0;
                    long overload_weight = 0;
                    long axel_overload = 0;

                    Random random = new Random();
                    int in1 = random.Next(100000, 999999);

                    // TW picks the dimension category and TH is compared with the height
                    // threshold. Both parse the raw text, so a blank or non-numeric width or
                    // height throws into the generic alert.
                    decimal TW = decimal.Parse(txtWidth.Text);
                    float TH = float.Parse(txtHeight.Text);


                    WeightTicketAxel order_surcharge = obj4.GetSurchargeRate();

                    long rate = order_surcharge.Surcharge_Rate;

                    // app_no prefixes every file saved in this handler, giving stored names of the
                    // form app_no + "_" + the uploaded file name.
                    string app_no = n.Permit_Application_No;
                    string weight_file = n.Weight_Ticket;
                    bool update = string.IsNullOrEmpty(weight_file);

                    // weight is the existing weight ticket for this permit. Its Weight_Ticket_SNo
                    // is the key used later to delete the old axle and axle-surcharge rows before
                    // new ones are written.
                    WeightTicketGVM weight = obj5.GetWeightNo(n.Permit_Application_No);



                    // obj collects the fields for UpdatePermit, and obj5 collects the GVM weight
                    // record for AddWeightGVM. Both are keyed by the same permit application
                    // number.
                    obj.Application_No = pID;

                    obj.Permit_Application_No = n.Permit_Application_No;

                    obj5.Permit_Application_No = n.Permit_Application_No;

                    // Application_Date is assigned only when the date box has text; otherwise obj
                    // keeps whatever a new NewPermit holds.
                    if (!string.IsNullOrEmpty(txtJDate.Text))
                    {
                        obj.Application_Date = Convert.ToDateTime(txtJDate.Text);
                    }

                    // The comparison lowercases the selected text first, so "Others" or "OTHERS"
                    // also require cargo details.
                    if (ddlCName.SelectedItem.Text.ToLower() == "others")
                    {
                        if (string.IsNullOrEmpty(txtCDetails.Text.Trim()))
                        {
                            sa = false;
                        }
                    }

                    obj.Cargo_Type = ddlCargo.SelectedValue;

                    // Cargo_Name stores the dropdown value parsed as a long, not the visible text.
                    obj.Cargo_Name = long.Parse(ddlCName.SelectedValue);

                    obj.Cargo_Details = txtCDetails.Text;

                    obj5.Cargo_Details = txtCDetails.Text;

                    // The trimmed txtTP text is stored with "255" in front. The same prefixed
                    // value is sent as the payer cell number in the bill.
                    obj.Trailer_No = "255" + txtTP.Text.Trim();

                    obj.Axel_Configuration = ddlAC.SelectedItem.Text;

                    obj5.Axel_Configuration = ddlAC.SelectedItem.Text;

                    // The configuration text is split into axle numbers by treating both '-' and
                    // '+' as separators. Example: "1-2+2" becomes "1.2.2" and then ["1","2","2"],
                    // which is three axles.
                    string axe = ddlAC.SelectedItem.Text;
                    string axc = ddlAC.SelectedItem.Text.Replace('-', '.').Replace('+', '.');
                    string[] axels = axc.Split('.');
                    // One weight box per axle, txtWeight0 upward, is parsed and added. With
                    // weights 8000, 16000 and 16000, totalweight is 40000.
                    for (int i = 0; i < axels.Length; i++)
                    {
                        totalweight = totalweight + long.Parse(((TextBox)phPermit.FindControl("txtWeight" + i)).Text);
                    }
                    //cargo
                    long cargo = long.Parse(ddlCargo.SelectedValue);
                    long gid = 0;

                    //Gvm
                    AxelDetails ap2 = obj3.AxelCount_UP(cargo, ddlAC.SelectedItem.Text);
                    if (ap2 != null)
                    {
                        allowed_weight = ap2.Total_GVM;
                        obj5.GVM_Allowed_Weight = allowed_weight;
                        gid = ap2.Gvm_Cal_Sno;
                    }

                    obj5.GVM_Actual_Weight = totalweight;
                    // Example: totalweight 40000 against an allowed 38000 gives an overload of
                    // 2000. A result of zero or less takes the else branch.
                    overload_weight = totalweight - allowed_weight;

                    if (overload_weight > 0)
                    {
                        // GVMODWeight returns the charge row for this overload. OF keeps its
                        // Charge_Amount for the axle-surcharge summary and the invoice. If no row
                        // matches, the overload weight is still recorded but OF stays 0.
                        OverloadGVM ap1 = obj1.GVMODWeight(overload_weight);
                        obj5.Overload_GVM_Weight = overload_weight;
                        if (ap1 != null)
                        {
                            obj5.GVM_Surcharge_Amount = ap1.Over_Gvm_Charg_Sno;
                            obj5.Overload_GVM_Fee = ap1.Charge_Amount;
                            OF = ap1.Charge_Amount;
                        }
                    }
                    else
                    {
                        // Zeros are written so an unloaded vehicle never carries a GVM fee or
                        // surcharge reference.
                        obj5.Overload_GVM_Weight = 0;
                        obj5.Overload_GVM_Fee = 0;
                        obj5.GVM_Surcharge_Amount = 0;
                    }

                    // The stored totals come straight from their own text boxes and are
                    // independent of the totalweight summed from the axle boxes above.
                    obj.Total_Weight = long.Parse(txtWT.Text.Trim());
                    obj.Total_Height = decimal.Parse(txtHeight.Text.Trim());
                    obj.Total_Length = decimal.Parse(txtLength.Text.Trim());
                    obj.Total_Width = decimal.Parse(txtWidth.Text.Trim());
                    obj.Mass_Weight = long.Parse(txtMass.Text);

                    obj.Route_From = txtFrom.Text;
                    obj5.Route_From = txtFrom.Text;

                    obj.Route_To = txtTo.Text;
                    obj5.Route_To = txtTo.Text;

                    obj.Route_Via = txtVia.Text;
                    obj5.Route_Via = txtVia.Text;


                    // The Contact session value must be set. A missing value throws on ToString
                    // and ends in the generic alert.
                    obj5.Transporter_Name = Session["Contact"].ToString();

                    obj5.Driver = "Driver";

                    // Every resubmission puts the permit back into "Process".
                    obj.Status = "Process";

                    // The same pattern applies to each document upload. A new file first deletes
                    // the previously stored file named in n, then is saved as app_no + "_" + its
                    // file name, and its name and content type go on obj. Without an upload, the
                    // stored name and type are carried over. Example: app_no "A1" with "plan.pdf"
                    // becomes "A1_plan.pdf" under the folder's subdirectory.
                    if (fuHire.HasFile)
                    {
                        string file = f_Path + "/Hire/" + n.Hire_FileName;
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                        }
                        string hire = System.IO.Path.GetFileName(fuHire.FileName);
                        fuHire.SaveAs(f_Path + "/Hire/" + app_no + "_" + hire);
                        obj.Hire_FileName = app_no + "_" + hire;
                        obj.Hire_CT = fuHire.PostedFile.ContentType;
                    }
                    else if (lnkHire.Text == "")
                    {
                        obj.Hire_FileName = "";
                        obj.Hire_CT = "";

                    }
                    else
                    {
                        obj.Hire_FileName = n.Hire_FileName;
                        obj.Hire_CT = n.Hire_CT;

                    }

                    if (fuImages.HasFile)
                    {
                        string file1 = f_Path + "/Drawings/" + n.Cargo_Drawings;
                        if (File.Exists(file1))
                        {
                            File.Delete(file1);
                        }
                        string images = System.IO.Path.GetFileName(fuImages.FileName);
                        fuImages.SaveAs(f_Path + "/Drawings/" + app_no + "_" + images);

                        obj.Cargo_Drawings = app_no + "_" + images;


                        obj.Drawings_CT = fuImages.PostedFile.ContentType;
                    }
                    else
                    {
                        obj.Cargo_Drawings = n.Cargo_Drawings;


                        obj.Drawings_CT = n.Drawings_CT;
                    }

                    // The extra-height document is handled only when the entered height exceeds
                    // the threshold. When it is not exceeded, Tanesco_Required and Tanesco_CT are
                    // not set on obj at all.
                    if (TH > f)
                    {
                        if (tt != null)
                        {
                            obj5.TANESCO = tt.SNO;
                        }
                        if (fuTanesco.HasFile)
                        {
                            string file2 = f_Path + "/Tanesco/" + n.Tanesco_Required;
                            if (File.Exists(file2))
                            {
                                File.Delete(file2);
                            }
                            string tanesco = System.IO.Path.GetFileName(fuTanesco.FileName);
                            fuTanesco.SaveAs(f_Path + "/Tanesco/" + app_no + "_" + tanesco);

                            obj.Tanesco_Required = app_no + "_" + tanesco;

                            obj.Tanesco_CT = fuTanesco.PostedFile.ContentType;
                        }
                        else
                        {
                            obj.Tanesco_Required = n.Tanesco_Required;

                            obj.Tanesco_CT = n.Tanesco_CT;
                        }
                    }

                    // The weight ticket document is always processed, whatever the height or
                    // weight. Whether it is mandatory is decided later by the overload check.
                    if (fuTan.HasFile)
                    {
                        string file3 = f_Path + "/Weight/" + n.Weight_Ticket;
                        if (File.Exists(file3))
                        {
                            File.Delete(file3);
                        }
                        string ticket = System.IO.Path.GetFileName(fuTan.FileName);
                        fuTan.SaveAs(f_Path + "/Weight/" + app_no + "_" + ticket);

                        obj.Weight_Ticket = app_no + "_" + ticket;

                        obj.Weight_CT = fuTan.PostedFile.ContentType;
                    }
                    else
                    {
                        obj.Weight_Ticket = n.Weight_Ticket;

                        obj.Weight_CT = n.Weight_CT;

                    }


                    CategoryDetails cate = new CategoryDetails();
                    // The dimension category is looked up by width alone. Its Dim_Cat_Sno is
                    // stored in No_Of_Escor_Veh on obj, and its own No_Of_Escor_Veh later sets how
                    // many escort boxes are read.
                    CategoryDetails cate1 = cate.CheckCategoryDetails(TW);
                    if (cate1 != null)
                    {
                        obj.No_Of_Escor_Veh = cate1.Dim_Cat_Sno;

                        // The flags are compared with exact lower-case "yes", with no ToLower, so
                        // any other spelling skips the branch. The police and vehicle counts are
                        // parsed only when the police letter is required.
                        if (cate1.Letter_Trafic_Police == "yes")
                        {
                            if (fuPolice.HasFile)
                            {
                                string file6 = f_Path + "/Police/" + n.Letter_Trafic_Police;
                                if (File.Exists(file6))
                                {
                                    File.Delete(file6);
                                }
                                string trafic = System.IO.Path.GetFileName(fuPolice.FileName);
                                fuPolice.SaveAs(f_Path + "/Police/" + app_no + "_" + trafic);


                                obj.Letter_Trafic_Police = app_no + "_" + trafic;


                                obj.Police_CT = fuPolice.PostedFile.ContentType;
                            }
                            else
                            {
                                obj.Letter_Trafic_Police = n.Letter_Trafic_Police;


                                obj.Police_CT = n.Police_CT;
                            }

                            obj.No_Polices = long.Parse(txtNOP.Text);
                            obj.No_Vehicles = long.Parse(txtNOV.Text);
                        }

                        if (cate1.Advertisement == "yes")
                        {
                            if (fuAdvg.HasFile)
                            {
                                string file7 = f_Path + "/Advg/" + n.Advertisement;
                                if (File.Exists(file7))
                                {
                                    File.Delete(file7);
                                }
                                string advs = System.IO.Path.GetFileName(fuAdvg.FileName);

                                fuAdvg.SaveAs(f_Path + "/Advg/" + app_no + "_" + advs);


                                obj.Advertisement = app_no + "_" + advs;


                                obj.Advg_CT = fuAdvg.PostedFile.ContentType;
                            }
                            else
                            {
                                obj.Advertisement = n.Advertisement;


                                obj.Advg_CT = n.Advg_CT;
                            }

                        }


                        long? sinbil = cate1.No_Of_Escor_Veh;
                    }

                    decimal MW = decimal.Parse(txtMass.Text);
                    // The mass document is handled only when the row returned for the entered mass
                    // has Doc1_Required equal to "yes". With no row, the mass file fields on obj
                    // are left unset.
                    MassWeight mm = mw.CheckMassWeight(MW);

                    if (mm != null)
                    {
                        if (mm.Doc1_Required == "yes")
                        {
                            if (fuMass.HasFile)
                            {
                                string file4 = f_Path + "/Mass/" + n.Mas_FileName;
                                if (File.Exists(file4))
                                {
                                    File.Delete(file4);
                                }
                                string mass = System.IO.Path.GetFileName(fuMass.FileName);

                                fuMass.SaveAs(f_Path + "/Mass/" + app_no + "_" + mass);

                                obj.Mas_FileName = app_no + "_" + mass;

                                obj.Mas_CT = fuMass.PostedFile.ContentType;
                            }
                            else
                            {
                                obj.Mas_FileName = n.Mas_FileName;

                                obj.Mas_CT = n.Mas_CT;
                            }
                        }
                    }

                    // The indivisible-load document follows the upload pattern unconditionally,
                    // keeping the stored file when nothing new is sent.
                    if (fuIND.HasFile)
                    {
                        string file5 = f_Path + "/Indivisible/" + n.Indivi_FileName;
                        if (File.Exists(file5))
                        {
                            File.Delete(file5);
                        }
                        string ind = System.IO.Path.GetFileName(fuIND.FileName);
                        fuIND.SaveAs(f_Path + "/Indivisible/" + app_no + "_" + ind);

                        obj.Indivi_FileName = app_no + "_" + ind;

                        obj.Indivi_CT = fuIND.PostedFile.ContentType;
                    }
                    else
                    {
                        obj.Indivi_FileName = n.Indivi_FileName;

                        obj.Indivi_CT = n.Indivi_CT;
                    }
                    obj.Torre_Regno = txtCReg.Text.Trim();

                    // Hauler details are saved only when the ownership dropdown value is "2". Any
                    // other value blanks all eight hauler fields, so they do not survive a change
                    // of choice.
                    if (ddlVeh.SelectedValue == "2")
                    {
                        obj.Hauler_Name = txtHApp.Text;
                        obj.Hauler_City = txtHCity.Text;
                        obj.Hauler_Street = txtHSt.Text;
                        obj.Hauler_Country = txtHCou.Text;
                        obj.Hauler_Zip = txtHZip.Text;
                        obj.Hauler_Email = txtHEmail.Text;
                        obj.Hauler_Fax = txtHFax.Text;
                        obj.Hauler_Telephone = txtHTel.Text;
                    }
                    else
                    {
                        obj.Hauler_Name = string.Empty;
                        obj.Hauler_City = string.Empty;
                        obj.Hauler_Street = string.Empty;
                        obj.Hauler_Country = string.Empty;
                        obj.Hauler_Zip = string.Empty;
                        obj.Hauler_Email = string.Empty;
                        obj.Hauler_Fax = string.Empty;
                        obj.Hauler_Telephone = string.Empty;
                    }
                    // Unlike Application_Date above, both transport dates are parsed without an
                    // empty check, so a blank box throws into the generic alert.
                    obj.Date_Transport = DateTime.Parse(txtJDate.Text);
                    obj.To_Transport = DateTime.Parse(txtTo1.Text);

                    obj.CargoLoad = ddlDCargo.SelectedItem.Text;
                    obj.CargoLoadNo = long.Parse(ddlDCargo.SelectedValue);

                    obj.LoadCat = ddlLoad.SelectedItem.Text;
                    obj.LoadNo = long.Parse(ddlLoad.SelectedValue);

                    obj.OwnHire = ddlVeh.SelectedValue;


                    bool status = true;

                    bool status1 = true;

                    string vrn = "";
                    string crn = "";

                    int regcount = 0;
                    // regcount is the number of registration slots for the selected cargo. Slots
                    // are numbered from 1, so the txtVR, txtCR and fuHorse controls run from 1 to
                    // regcount.
                    P_Vehicle regno = v.RegCount(long.Parse(ddlCargo.SelectedValue));

                    regcount = regno.NO_Registrations;

                    //Horse
                    for (int i = 1; i < regcount + 1; i++)
                    {
                        vrn = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                        for (int j = 1; j < regcount + 1; j++)
                        {
                            if (i != j)
                            {
                                if (vrn == ((TextBox)phAxel.FindControl("txtVR" + j)).Text)
                                {
                                    status = false;
                                    break;
                                }
                            }
                        }
                        if (status == false)
                        {
                            break;
                        }
                    }

                    // Escorts
                    if (status == true)
                    {
                        if (cate1 != null)
                        {
                            if (cate1.No_Of_Escor_Veh > 0)
                            {
                                // This loop fails if any vehicle registration also appears among
                                // the escort registrations txtEVR1 up to the category's escort
                                // count.
                                for (int i = 1; i < regcount + 1; i++)
                                {
                                    vrn = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                                    for (int j = 1; j < cate1.No_Of_Escor_Veh + 1; j++)
                                    {
                                        if (vrn == ((TextBox)phAxel.FindControl("txtEVR" + j)).Text)
                                        {
                                            status1 = false;
                                            break;
                                        }
                                    }
                                    if (status1 == false)
                                    {
                                        break;
                                    }
                                }


                                // This loop then looks for repeats among the escort registrations
                                // themselves, skipping the i == j pair. It exits at once if the
                                // previous loop already found a clash.
                                for (int i = 1; i < cate1.No_Of_Escor_Veh + 1; i++)
                                {
                                    if (status1 == false)
                                    {
                                        break;
                                    }
                                    vrn = ((TextBox)phAxel.FindControl("txtEVR" + i)).Text;
                                    for (int j = 1; j < cate1.No_Of_Escor_Veh + 1; j++)
                                    {
                                        if (i != j)
                                        {
                                            if (vrn == ((TextBox)phAxel.FindControl("txtEVR" + j)).Text)
                                            {
                                                status1 = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (status1 == false)
                                    {
                                        break;
                                    }
                                }
                            }

                        }
                    }

                    // The per-axle calculation serials for gid are joined with commas and split
                    // again, giving axels1. Position i in axels1 is paired with axle i in axels.
                    // Example: rows 11, 12, 13 give "11,12,13" and then ["11","12","13"]. Fewer
                    // rows than axles makes axels1[i] throw and ends in the generic alert.
                    string axc1 = "";

                    List<AxelDetails> list1 = obj3.AxelWeight_SNo_List(ap2.Gvm_Cal_Sno);

                    foreach (AxelDetails ap in list1)
                    {
                        if (string.IsNullOrEmpty(axc1))
                        {
                            axc1 = ap.Gvm_Cal_Sno.ToString();
                        }
                        else
                        {
                            axc1 = axc1 + "," + ap.Gvm_Cal_Sno.ToString();
                        }
                    }


                    string[] axels1 = axc1.Split(',');

                    // ax turns false as soon as one axle's entered weight exceeds its allowed
                    // weight. Here it only decides whether documents are mandatory; the per-axle
                    // fees are worked out again in the save loop.
                    bool ax = true;

                    for (int i = 0; i < axels.Length; i++)
                    {
                        os = long.Parse(((TextBox)phPermit.FindControl("txtWeight" + i)).Text);

                        // The axle limit is found from the configuration text, the axle number,
                        // gid and the paired serial. When no row is returned, that axle is not
                        // checked.
                        AxelDetails axel = obj3.AxelWeight_Auto_SNO(axe, long.Parse(axels[i].ToString()), gid, long.Parse(axels1[i].ToString()));

                        if (axel != null)
                        {
                            axel_weight = axel.Axel_Allowed_Weight;
                            axel_overload = os - axel_weight;
                            if (axel_overload > 0)
                            {
                                ax = false;
                                break;
                            }
                        }
                    }



                    // The drawings and weight ticket become mandatory only when neither is already
                    // stored and the vehicle is overloaded by GVM or by any axle. Each missing
                    // upload shows its label and takes focus, and the handler returns before any
                    // rows are deleted or written.
                    if (string.IsNullOrEmpty(lnkImages.Text) && string.IsNullOrEmpty(lnkEWeight.Text))
                    {
                        if (overload_weight > 0 || ax == false)
                        {
                            if (!fuImages.HasFile || !fuTan.HasFile)
                            {
                                if (fuImages.HasFile)
                                {
                                    lblfuImages.Visible = false;
                                }
                                else
                                {
                                    lblfuImages.Visible = true;
                                    fuImages.Focus();
                                }

                                if (fuTan.HasFile)
                                {
                                    lblfuTan.Visible = false;
                                }
                                else
                                {
                                    lblfuTan.Visible = true;
                                    fuTan.Focus();
                                }
                                return;
                            }
                        }
                    }

                    // Problems are reported in this order: missing cargo details first, then
                    // repeated registrations. Only when both checks pass does the save block run.
                    if (sa == false)
                    {
                        lblCDetails.Visible = true;
                        txtCDetails.Focus();
                    }
                    else if (status == false || status1 == false)
                    {
                        Alert1(this.Page, "Registration numbers of vehicles and escort vehicles must not repeat");
                    }
                    else
                    {
                        // hor being non-null means horse rows already exist for this permit and
                        // cargo. That decides below whether horse files are updated slot by slot
                        // or deleted and rebuilt.
                        HorseRegistration hor = hr.GetSNO(n.Permit_Application_No, long.Parse(ddlCargo.SelectedValue));
                        AddComments obj6 = new AddComments();

                        // The old child rows are removed before new ones are written. Axle rows
                        // and the axle surcharge are deleted by the old ticket serial, then the
                        // GVM row by permit number. The new ticket serial comes from AddWeightGVM
                        // further down.
                        obj4.DeleteAxel(weight.Weight_Ticket_SNo);
                        obj4.DeleteAxelSurcharge(weight.Weight_Ticket_SNo);
                        obj5.DeleteGVM(n.Permit_Application_No);
                        if (hor != null)
                        {
                            // In the update-in-place case, only slots with a new upload lose their
                            // old file. The old name is taken from that slot's lnkHorse link text.
                            for (int i = 1; i < regcount + 1; i++)
                            {
                                if (((FileUpload)phHorse.FindControl("fuHorse" + i)).HasFile)
                                {
                                    string file9 = f_Path + "/Horse/" + ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text;
                                    if (File.Exists(file9))
                                    {
                                        File.Delete(file9);
                                    }
                                }
                            }
                        }

                        // Vehicle and escort registrations are deleted by permit number and
                        // re-added in full from the form further down.
                        h.DeleteRegistration(n.Permit_Application_No);
                        ee.DeleteERegistration(n.Permit_Application_No);

                        // The rows cleared through ti by permit number are written again after
                        // UpdatePermit, one AddVehicle call per measurement type.
                        ti.DeleteVehicle(n.Permit_Application_No);

                        // AuditBy unboxes the TID session value as a long. The same value stamps
                        // every row written in this block.
                        obj.AuditBy = (long)(Session["TID"]);
                        obj.UpdatePermit(obj);


                        // The one ti object is refilled and passed to AddVehicle nine times, once
                        // per Type. The first four types carry unladen, load and laden values; the
                        // remaining five carry only the laden text and blank the other two.
                        ti.Application_No = n.Permit_Application_No;
                        ti.Type = "Length";
                        ti.Unladen = txtLength2.Text;
                        ti.Load = txtLength1.Text;
                        ti.Laden = txtLength.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        ti.Type = "Height";
                        ti.Unladen = txtHeight2.Text;
                        ti.Load = txtHeight1.Text;
                        ti.Laden = txtHeight.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        ti.Type = "Width";
                        ti.Unladen = txtWidth2.Text;
                        ti.Load = txtWidth1.Text;
                        ti.Laden = txtWidth.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        ti.Type = "Mass";
                        ti.Unladen = txtMass2.Text;
                        ti.Load = txtMass1.Text;
                        ti.Laden = txtMass.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        ti.Type = "Over Rang Real";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtHang.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        ti.Type = "Over Hand Front";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtHand.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        ti.Type = "Overhang Front";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtFront.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);


                        ti.Type = "Right";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtORight.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        ti.Type = "Left";
                        ti.Unladen = string.Empty;
                        ti.Load = string.Empty;
                        ti.Laden = txtOLeft.Text;
                        ti.AuditBy = (long)(Session["TID"]);
                        ti.AddVehicle(ti);

                        // weight_sno is the serial of the newly added GVM weight row. Every axle
                        // row and the axle-surcharge summary below are linked to it.
                        long weight_sno = 0;
                        weight_sno = obj5.AddWeightGVM(obj5);


                        if (hor != null)
                        {
                            // Each slot with a new file is saved as app_no_slot_filename.
                            // UpdateHorse_Name is passed the old link text so the matching row can
                            // be renamed. Slots without a new file keep their existing row and
                            // file.
                            for (int i = 1; i < regcount + 1; i++)
                            {
                                if (((FileUpload)phHorse.FindControl("fuHorse" + i)).HasFile)
                                {
                                    hr.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                                    hr.Permit_App_No = n.Permit_Application_No;

                                    string file2 = System.IO.Path.GetFileName(((FileUpload)phHorse.FindControl("fuHorse" + i)).FileName);

                                    ((FileUpload)phHorse.FindControl("fuHorse" + i)).SaveAs(f_Path + "/Horse/" + app_no + "_" + i + "_" + file2);

                                    hr.Horse_CT = ((FileUpload)phHorse.FindControl("fuHorse" + i)).PostedFile.ContentType;

                                    hr.Horse_FileName = app_no + "_" + i + "_" + file2;

                                    hr.UpdateHorse_Name(hr, n.Permit_Application_No, ((LinkButton)phHorse.FindControl("lnkHorse" + i)).Text);
                                }
                            }
                        }
                        else
                        {
                            // When no horse row matched, every stored horse file for the permit is
                            // deleted from disk, the rows are removed, and a fresh row is added
                            // for each slot that has an upload.
                            List<HorseRegistration> hr1 = hr.GetHorse(n.Permit_Application_No);
                            if (hr1 != null)
                            {
                                foreach (HorseRegistration hrs in hr1)
                                {
                                    string file9 = f_Path + "/Horse/" + hrs.Horse_FileName;
                                    if (File.Exists(file9))
                                    {
                                        File.Delete(file9);
                                    }
                                }
                            }
                            hr.DeleteHorse(n.Permit_Application_No);

                            for (int i = 1; i < regcount + 1; i++)
                            {
                                if (((FileUpload)phHorse.FindControl("fuHorse" + i)).HasFile)
                                {
                                    hr.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                                    hr.Permit_App_No = n.Permit_Application_No;

                                    string file2 = System.IO.Path.GetFileName(((FileUpload)phHorse.FindControl("fuHorse" + i)).FileName);

                                    ((FileUpload)phHorse.FindControl("fuHorse" + i)).SaveAs(f_Path + "/Horse/" + app_no + "_" + i + "_" + file2);

                                    hr.Horse_CT = ((FileUpload)phHorse.FindControl("fuHorse" + i)).PostedFile.ContentType;

                                    hr.Horse_FileName = app_no + "_" + i + "_" + file2;

                                    hr.AddHorseRegistration(hr);
                                }
                            }
                        }


                        // One registration row is added per slot 1 to regcount, from the txtVR and
                        // txtCR boxes, each tagged with the cargo value and permit number.
                        for (int i = 1; i < regcount + 1; i++)
                        {
                            h.Vehicle_SNO = long.Parse(ddlCargo.SelectedValue);
                            h.Permit_App_No = n.Permit_Application_No;

                            h.Registration_No = ((TextBox)phAxel.FindControl("txtVR" + i)).Text;
                            h.Certificate_No = ((TextBox)phAxel.FindControl("txtCR" + i)).Text;

                            h.AddVehicleRegistration(h);
                        }

                        if (cate1 != null)
                        {
                            if (cate1.No_Of_Escor_Veh > 0)
                            {
                                // Each escort row takes its vehicle type from ddlEType in phEscort
                                // and its registration from txtEVR in phAxel, for slots 1 up to
                                // the category's escort count.
                                for (int i = 1; i < cate1.No_Of_Escor_Veh + 1; i++)
                                {
                                    ee.Vehicle_SNO = long.Parse(((DropDownList)phEscort.FindControl("ddlEType" + i)).SelectedValue);
                                    ee.Permit_App_No = n.Permit_Application_No;

                                    ee.Registration_No = ((TextBox)phAxel.FindControl("txtEVR" + i)).Text;

                                    ee.AddEVehicleRegistration(ee);
                                }
                            }
                        }
                        // surcharge accumulates the overload fee of every overloaded axle. It is
                        // later added to the GVM charge OF.
                        decimal surcharge = 0;

                        // obj4 is reused for every axle, so any field not assigned on a given pass
                        // keeps the value from the previous axle. Each pass ends with
                        // AddWeightAxel, so one row is written per axle whether or not a limit row
                        // was found.
                        for (int i = 0; i < axels.Length; i++)
                        {
                            obj4.Weight_Ticket_SNo = weight_sno;

                            obj4.Axel_No = axels[i].ToString();
                            os = long.Parse(((TextBox)phPermit.FindControl("txtWeight" + i)).Text); ;

                            obj4.Axel_Actual_Weight = os;

                            // The axle spacing is read from txtSpace with the same zero-based
                            // index as the axle weights, but from the phPermit1 placeholder.
                            obj4.Axle_Space = ((TextBox)phPermit1.FindControl("txtSpace" + i)).Text;


                            AxelDetails axel = obj3.AxelWeight_Auto_SNO(axe, long.Parse(axels[i].ToString()), gid, long.Parse(axels1[i].ToString()));

                            if (axel != null)
                            {
                                axel_weight = axel.Axel_Allowed_Weight;

                                obj4.Axel_Allowed_Weight = axel_weight;

                                axel_overload = os - axel_weight;

                                if (axel_overload > 0)
                                {
                                    obj4.Overload_Weight = axel_overload;

                                    // AxelODWeight returns the charge row for this axle's overload
                                    // weight. Its group columns hold the amounts for axle groups 1
                                    // to 4.
                                    OverloadAxel oaxel = obj2.AxelODWeight(obj4.Overload_Weight);

                                    if (oaxel != null)
                                    {
                                        // Adjusted_Weight starts as the charge row serial and is
                                        // replaced by the group column when the axle's GSno is 1
                                        // to 4.
                                        obj4.Adjusted_Weight = oaxel.Over_Charg_Sno;
                                        if (axel.GSno == 1 && axel.GSno != null)
                                        {
                                            obj4.Adjusted_Weight = (long)oaxel.Group1;
                                        }

                                        if (axel.GSno == 2 && axel.GSno != null)
                                        {
                                            obj4.Adjusted_Weight = (long)oaxel.Group2;
                                        }
                                        if (axel.GSno == 3 && axel.GSno != null)
                                        {
                                            obj4.Adjusted_Weight = (long)oaxel.Group3;
                                        }
                                        if (axel.GSno == 4 && axel.GSno != null)
                                        {
                                            obj4.Adjusted_Weight = (long)oaxel.Group4;
                                        }

                                        // Fees and the running surcharge follow the same rule. A
                                        // GSno of 1 to 4 uses that group's column; any other GSno
                                        // uses Charge_Amount. Example: GSno 2 with Group2 = 150
                                        // sets Fees to 150 and adds 150 to surcharge, while GSno 5
                                        // with Charge_Amount 90 adds 90.
                                        obj4.Fees = (decimal)oaxel.Charge_Amount;
                                        if (!(axel.GSno >= 1 && axel.GSno <= 4))
                                        {
                                            surcharge = surcharge + (decimal)oaxel.Charge_Amount;
                                        }

                                        if (axel.GSno == 1 && axel.GSno != null)
                                        {
                                            obj4.Fees = (decimal)oaxel.Group1;
                                            surcharge = surcharge + (decimal)oaxel.Group1;
                                        }

                                        if (axel.GSno == 2 && axel.GSno != null)
                                        {
                                            obj4.Fees = (decimal)oaxel.Group2;
                                            surcharge = surcharge + (decimal)oaxel.Group2;
                                        }
                                        if (axel.GSno == 3 && axel.GSno != null)
                                        {
                                            obj4.Fees = (decimal)oaxel.Group3;
                                            surcharge = surcharge + (decimal)oaxel.Group3;
                                        }
                                        if (axel.GSno == 4 && axel.GSno != null)
                                        {
                                            obj4.Fees = (decimal)oaxel.Group4;
                                            surcharge = surcharge + (decimal)oaxel.Group4;
                                        }

                                    }
                                    else
                                    {
                                        // With no charge row, the overloaded axle is recorded with
                                        // its overload weight but no fee, and nothing is added to
                                        // surcharge.
                                        obj4.Fees = 0;
                                        obj4.Surcharge_Rate = 0;
                                        obj4.Axel_Surcharge_Amount = 0;
                                    }
                                }
                                else
                                {
                                    // An axle at or under its limit is written with zero overload
                                    // and zero fees.
                                    obj4.Overload_Weight = 0;
                                    obj4.Fees = 0;
                                    obj4.Surcharge_Rate = 0;
                                    obj4.Axel_Surcharge_Amount = 0;
                                }


                            }
                            obj4.AddWeightAxel(obj4);
                        }

                        // A single summary row ties the totals to the new ticket. Surcharge is the
                        // axle total, and Axel_GVM_Surcharge adds the GVM charge. Example: OF 50
                        // and axle surcharge 30 store 80.
                        obj4.Weight_Ticket_SNo = weight_sno;
                        obj4.Surcharge = surcharge;
                        obj4.Axel_GVM_Surcharge = OF + surcharge;
                        obj4.Surcharge_Type = "gvmaxel";

                        obj4.AxelSurcharge(obj4);

                        // Generating Invoice
                        if (ddlDCargo.SelectedItem.Text.ToLower() == "unstable")
                        {
                            if (ddlLoad.SelectedItem.Text.ToLower() == "divisible" || ddlLoad.SelectedItem.Text.ToLower() == "indivisible")
                            {
                                if (ddlCName.SelectedItem.Text.ToLower() == "animals")
                                {
                                    // Example: OF 50 plus surcharge 30 is 80; with ps 2 it becomes
                                    // 160. Adding a permit fee pf of 100 makes amount 260. With ps
                                    // at 0 the overload charge stays 80 and amount is 180.
                                    decimal svenvg = OF + surcharge;

                                    if (ps > 0)
                                    {
                                        svenvg = svenvg * ps;
                                    }
                                    decimal amount = (decimal)pf + svenvg;

                                    decimal bot = 0;

                                    DateTime exp_date = new DateTime();

                                    decimal local_amount = 0;

                                    // bot is the Spot_Selling rate of the latest conversion row,
                                    // and exp_date is that row's Payment_Date, which is later
                                    // stored as the invoice Exchange_Date. With no row, bot stays
                                    // 0 and local_amount becomes 0. Example: 260 at a rate of 2300
                                    // gives 598000.
                                    DollarConversion bank_account = dc.GetLatestConversion();
                                    if (bank_account != null)
                                    {
                                        DateTime exch_date = Convert.ToDateTime(bank_account.Exchange_Date);
                                        exp_date = bank_account.Payment_Date;

                                        bot = decimal.Parse(bank_account.Spot_Selling);
                                    }
                                    local_amount = amount * bot;

                                    // The payer name is the registered transporter name, or the
                                    // contact person when that is empty. It is XML-escaped before
                                    // it is placed in the bill.
                                    Registration empreg = empUser.GetRegDetails((long)Session["TID"]);

                                    string name = "";
                                    if (!string.IsNullOrEmpty(empreg.Transporter_Name))
                                    {
                                        name = empreg.Transporter_Name;
                                    }
                                    else
                                    {
                                        name = empreg.Contact_Person;
                                    }

                                    // ac4 is the active user for the DSE designation. Its
                                    // Emp_Details_ID is recorded on the automatic comment below,
                                    // so a null result throws and ends in the generic alert.
                                    UserDetails ac4 = ud.ViewDesignation_Active1("DSE");

                                    UserDetails useri = ud.GetEmpDetails(ac4.Emp_Details_ID);

                                    // Everything in this try builds, signs, logs and posts the
                                    // bill. Any exception here is caught and dropped, so the
                                    // comment, status and invoice steps after it still run.
                                    try
                                    {
                                        //Invoice Details
                                        ASCIIEncoding sendEncoding = new ASCIIEncoding();

                                        // The bill request is built as an XML string. Every amount
                                        // is the local amount cast to long, which drops the
                                        // fraction: 598000.75 is sent as 598000.
                                        string reqStr = "<gepgBillSubReq><BillHdr><SpCode>SP_CODE_PLACEHOLDER</SpCode><RtrRespFlg>true</RtrRespFlg></BillHdr><BillTrxInf>";

                                        reqStr = reqStr + "<BillId>" + n.Permit_Application_No + "</BillId><SubSpCode>1001</SubSpCode><SpSysId>SP_SYSTEM_ID_PLACEHOLDER</SpSysId>";
                                        reqStr += "<BillAmt>" + (long)local_amount + "</BillAmt><MiscAmt>0</MiscAmt>";
                                        // The expiry is now plus the payment days. Both dates are
                                        // formatted as yyyy-MM-ddTHH:mm:ss with no time zone.
                                        reqStr = reqStr + "<BillExprDt>" + DateTime.Now.AddDays(payment).ToString("yyyy-MM-ddTHH:mm:ss") + "</BillExprDt>";
                                        reqStr = reqStr + "<PyrId>" + Utility.escapeXML(name) + "</PyrId><PyrName>" + Utility.escapeXML(name) + "</PyrName><BillDesc>Bill Number " + n.Permit_Application_No + "</BillDesc>";
                                        reqStr = reqStr + "<BillGenDt>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillGenDt>";
                                        reqStr = reqStr + "<BillGenBy>" + Utility.escapeXML("Automatic Invoice") + "</BillGenBy><BillApprBy>" + Utility.escapeXML("Automatic Invoice") + "</BillApprBy>";
                                        reqStr = reqStr + "<PyrCellNum>255" + txtTP.Text.Trim() + "</PyrCellNum><PyrEmail>" + empreg.Email_ID + "</PyrEmail>";
                                        reqStr += "<Ccy>TZS</Ccy><BillEqvAmt>" + (long)local_amount + "</BillEqvAmt><RemFlag>true</RemFlag><BillPayOpt>3</BillPayOpt><BillItems><BillItem>";
                                        reqStr += "<BillItemRef>" + n.Permit_Application_No + "</BillItemRef><UseItemRefOnPay>N</UseItemRefOnPay><BillItemAmt>" + (long)local_amount + "</BillItemAmt>";
                                        reqStr += "<BillItemEqvAmt>" + (long)local_amount + "</BillItemEqvAmt><BillItemMiscAmt>0</BillItemMiscAmt><GfsCode>142202580001</GfsCode>";
                                        reqStr += "</BillItem></BillItems></BillTrxInf></gepgBillSubReq>";



                                        // The signature covers only the bill element in reqStr. It
                                        // is base64-encoded and placed in a gepgSignature element
                                        // that follows the bill inside the Gepg root.
                                        byte[] signature = inv.Sign(reqStr, "ALPS");

                                        string base64 = Convert.ToBase64String(signature);

                                        string combinedRequest = @"<?xml version=""1.0"" encoding=""utf-8"" ?>";
                                        combinedRequest += "<Gepg>";
                                        combinedRequest += reqStr;
                                        combinedRequest += "<gepgSignature>" + base64 + "</gepgSignature>";
                                        combinedRequest += "</Gepg>";

                                        List<KeyValuePair<string, string>> dict = new List<KeyValuePair<string, string>>();

                                        // Six characters drawn from the 36 digits and capital
                                        // letters name the three log files for this exchange, such
                                        // as "A7K2Q9.xml" in XML_Sub, XML_Sub1 and XML_STA under
                                        // the FilePath setting.
                                        string randomNumber = String.Empty;
                                        Random rng = new Random();
                                        string characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                                        StringBuilder rs1 = new StringBuilder();


                                        for (int i = 0; i < 6; i++)
                                        {
                                            rs1.Append(characters[rng.Next(characters.Length)]);
                                        }


                                        randomNumber = rs1.ToString();

                                        string batchfilename = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();

                                        string fileName1 = batchfilename + "/XML_Sub/" + randomNumber + ".xml";

                                        string fileName2 = batchfilename + "/XML_Sub1/" + randomNumber + ".xml";
                                        string fileName3 = batchfilename + "/XML_STA/" + randomNumber + ".xml";

                                        // The XML_Sub copy holds the header text followed by the
                                        // full signed request, and the XML_Sub1 copy holds only
                                        // the unsigned bill. Each file is written only if no file
                                        // of that name already exists.
                                        string header1 = "Gepg-Com=default.sp.in Gepg-Code=SP_CODE_PLACEHOLDER";
                                        header1 += combinedRequest;
                                        FileStream fs1 = null;
                                        if (!File.Exists(fileName1))
                                        {
                                            using (fs1 = File.Create(fileName1)) ;
                                            {
                                                File.WriteAllText(fileName1, header1);
                                                fs1.Close();
                                            }
                                        }
                                        FileStream fs2 = null;
                                        if (!File.Exists(fileName2))
                                        {
                                            using (fs2 = File.Create(fileName2)) ;
                                            {
                                                File.WriteAllText(fileName2, reqStr);
                                                fs2.Close();
                                            }
                                        }

                                        // The signed request is posted to the GePGServer setting
                                        // plus "/api/bill/sigqrequest", with XML content and
                                        // accept types and the two Gepg header values.
                                        HttpWebRequest Req = (HttpWebRequest)WebRequest.Create(System.Web.Configuration.WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigqrequest");

                                        XmlDocument xmlResponse = new XmlDocument();
                                        Req.Method = "POST";
                                        Req.ContentType = "application/xml";
                                        Req.Accept = "application/xml";
                                        Req.Headers["Gepg-Com"] = "default.sp.in";
                                        Req.Headers["Gepg-Code"] = "SP_CODE_PLACEHOLDER";

                                        // The body is encoded as ASCII, and ContentLength is set
                                        // from that byte count before the request stream is opened
                                        // and written.
                                        byte[] data = Encoding.ASCII.GetBytes(combinedRequest);

                                        Req.ContentLength = data.Length;


                                        using (Stream stream = Req.GetRequestStream())
                                        {
                                            stream.Write(data, 0, data.Length);
                                            stream.Close();
                                        }
                                        // The reply is read with the default encoding and parsed.
                                        // Its TrxStsCode and signature nodes are read, and the raw
                                        // reply is saved to the XML_STA file. A reply missing
                                        // either node throws into the swallowing catch above.
                                        using (HttpWebResponse resp = (HttpWebResponse)Req.GetResponse())
                                        {
                                            StreamReader sr = new StreamReader(resp.GetResponseStream(), System.Text.Encoding.Default);
                                            string result = sr.ReadToEnd();
                                            xmlResponse.LoadXml(result);
                                            sr.Close();
                                            resp.Close();

                                            // Response Details
                                            string ResTrxCode = xmlResponse.SelectSingleNode("//TrxStsCode").InnerText;

                                            string signature1 = xmlResponse.SelectSingleNode("//gepgSignature").InnerText;

                                            FileStream fs4 = null;
                                            if (!File.Exists(fileName3))
                                            {
                                                using (fs4 = File.Create(fileName3)) ;
                                                {
                                                    File.WriteAllText(fileName3, result);
                                                    fs4.Close();
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }


                                    // The automatic comment is recorded as coming from the
                                    // applicant with status "Approved for Payment". It is
                                    // attributed to the DSE user found above.
                                    obj6.Emp_Detail_ID = ac4.Emp_Details_ID;
                                    obj6.Application_No = pID;
                                    obj6.Transporter_ID = (long)Session["TID"];
                                    obj6.Comments = "Automatic Invoice";
                                    obj6.FullName = "Automatic Invoice";
                                    obj6.Designation = "DSE";
                                    obj6.Status = "Approved for Payment";
                                    obj6.Status_ID = 0;
                                    obj6.Comments_Given = "Applicant";
                                    obj6.Comments_From = "Applicant";
                                    obj6.AuditBy = (long)(Session["TID"]);
                                    obj6.InsertComments(obj6);


                                    //Application Status

                                    app.Application_No = pID;
                                    app.Status_ID = 0;
                                    app.Status = "Approved for Payment";


                                    app.Comments_From = "Applicant";
                                    app.Comments_Forward = "yes";

                                    // The application status row is added if none exists for pID,
                                    // otherwise updated, so a resubmission does not create a
                                    // second status row.
                                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus ap = app.ViewStatus((int)pID);

                                    if (ap == null)
                                    {
                                        app.AddStatus(app);
                                    }
                                    else
                                    {
                                        app.UpdateComments(app);
                                    }


                                    // The permit is set to "Waiting for Control No" whether or not
                                    // the gateway call above succeeded.
                                    viewPermit.Application_No = pID;
                                    viewPermit.Status = "Waiting for Control No";
                                    viewPermit.UpdateStatus(viewPermit);

                                    long invoiceid = 0;
                                    // The new invoice serial is the last stored serial plus one.
                                    // If that lookup throws, a fixed starting number is used
                                    // instead.
                                    try
                                    {
                                        invoiceid = inv.GetLastInsertedId() + 1;
                                    }
                                    catch
                                    {
                                        invoiceid = 2341201;
                                    }

                                    // The invoice stores the base fee and the overload charge
                                    // separately, the foreign total as amount, and the truncated
                                    // local total with the rate used, with expiry now plus the
                                    // payment days.
                                    inv.SNO = invoiceid;
                                    inv.Permit_Application_No = n.Permit_Application_No;
                                    inv.Permit_Fee = pf;
                                    inv.Surcharge_Fee = svenvg;
                                    inv.Paid_Fee = 0;
                                    inv.Total_Fee = amount;
                                    inv.AuditBy = long.Parse(Session["TID"].ToString());
                                    inv.Expired_Date = DateTime.Now.AddDays(payment);
                                    inv.Total_Fee_Local = (long)local_amount;
                                    inv.BOT = bot;
                                    inv.Exchange_Date = exp_date;

                                    inv.AddInvoice(inv);
                                    // Returning here keeps the automatic-invoice path from also
                                    // running the ALC forwarding below.
                                    Alert(this.Page, "Your permit application successfully approved for payment");
                                    return;
                                }
                            }
                        }

                        //Comments and Status
                        app.Application_No = (int)pID;
                        // For every application not invoiced automatically, the status moves to
                        // ALC with Status_ID 1 and is forwarded.
                        app.Status_ID = 1;
                        app.Status = "ALC";


                        app.Comments_From = "Applicant";
                        app.Comments_Forward = "yes";

                        app.UpdateComments(app);

                        // The applicant's comment is HTML-encoded with AntiXss before it is
                        // stored, both here and in the AddComments entry below.
                        pc.Application_No = (int)pID;
                        pc.Comments = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                        pc.InsertComments(pc);


                        // The forwarding comment takes its application number and transporter from
                        // the stored record n rather than from pID or the session.
                        obj6.Application_No = n.Application_No;
                        obj6.Transporter_ID = n.Transporter_ID;
                        obj6.Comments = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                        obj6.FullName = Session["Contact"].ToString();
                        obj6.Designation = "Applicant";
                        obj6.Status = "Forward to ALC";
                        obj6.Status_ID = 0;
                        obj6.Comments_Given = "Applicant";
                        obj6.Comments_From = "Applicant";
                        obj6.InsertComments(obj6);

                        // Post-forwarding cleanup runs only where a row exists. A validated permit
                        // row has its status updated, and any stored TRA registration status or
                        // TRI information for the permit is deleted.
                        if (per.ValidatePermit(n.Permit_Application_No))
                        {
                            per.Permit_Application_No = n.Permit_Application_No;
                            per.UpdatePStatus(per);
                        }

                        if (rs.ValidateRegStatus(n.Permit_Application_No))
                        {
                            rs.DeleteTRAStatus(n.Permit_Application_No);
                        }

                        if (tri.ValidateTRA(n.Permit_Application_No))
                        {
                            tri.DeleteTRI(n.Permit_Application_No);
                        }

                        // SMS sending is wrapped so any gateway or lookup failure is dropped and
                        // the success alert still shows.
                        try
                        {
                            S_SMS s3 = ss.getSMSText();

                            if (s3 != null)
                            {
                                // Every ALC user's mobile gets SMS text "1" prefixed with the
                                // application number. ValidateSMSText("1") is checked again for
                                // each recipient, so an invalid text row sends nothing.
                                List<UserDetails> a10 = userDetails.GetMobileList("ALC");
                                SText ss2 = st.GetSMST("1");

                                if (a10 != null)
                                {
                                    foreach (UserDetails mu in a10)
                                    {
                                        if (st.ValidateSMSText("1"))
                                        {
                                            string user = s3.UserName;
                                            // The stored SMS password is passed through
                                            // Utility.DecodeFrom64 before it reaches
                                            // SMSGateway.PushSMS.
                                            string pass = Utility.DecodeFrom64(s3.PWD);
                                            string from = s3.From_Address;
                                            string msg = "Application No : " + n.Permit_Application_No + " " + ss2.E_Text;
                                            string phone = mu.Mobile_Number;
                                            // A number that does not contain "255" anywhere gets
                                            // it prepended; one that already contains it is sent
                                            // unchanged.
                                            if (!phone.Contains("255"))
                                            {
                                                phone = "255" + phone;
                                            }
                                            string service = s3.Mobile_Service;
                                            SMSGateway.PushSMS(pass, user, from, service, msg, phone);
                                        }
                                    }
                                }
                            }

                            if (s3 != null)
                            {
                                // The DSE user also gets SMS text "20", but only when a mobile
                                // number is present and that text row validates.
                                UserDetails dse = userDetails.GetMobile("DSE");
                                SText ss3 = st.GetSMST("20");

                                if (!string.IsNullOrEmpty(dse.Mobile_Number) && st.ValidateSMSText("20"))
                                {
                                    string user = s3.UserName;
                                    string pass = Utility.DecodeFrom64(s3.PWD);
                                    string from = s3.From_Address;
                                    string msg = "Application No : " + n.Permit_Application_No + " " + ss3.E_Text;
                                    string phone = dse.Mobile_Number;
                                    if (!phone.Contains("255"))
                                    {
                                        phone = "255" + phone;
                                    }
                                    string service = s3.Mobile_Service;
                                    SMSGateway.PushSMS(pass, user, from, service, msg, phone);
                                }
                            }
                        }
                        catch
                        {
                        }

                        Alert(this.Page, "Your permit application successfully updated");
                    }
                }
                catch (Exception)
                {
                    // Any exception not caught by an inner block ends here with one generic
                    // message. A parse error in a text box shows the same alert as a failed
                    // database call.
                    Alert1(this.Page, "Unable to submit the application. Please check the entered details.");
                }
            }
        }
    }
}
