/*
 * Part of the ViewComments admin page, which shows one permit's weight schedules, escort vehicles,
 * registry checks and uploaded documents, all keyed by the page's pID. Two row-bound handlers
 * reformat schedule grid rows and recompute each row's total fee from the permit's status and a
 * surcharge multiplier. The control builders add axle and escort textboxes at run time, and
 * postback handlers call ERegistration again so the escort controls exist on those requests too.
 * lnkTRA_Click posts vehicle and escort registration numbers to an external registry service,
 * stores a status row for each response it gets, and reloads the page. The document links stream
 * stored files after GetDocumentPath keeps each file name inside its folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Net;
using System.Xml.Serialization;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page
    {
        /// <summary>
        /// Runs once per row as the schedule grid binds. It replaces the total-fee cell with a
        /// value recomputed from the fee cell and a surcharge multiplier, then reformats all five
        /// numeric cells. Cells 1 to 5 must hold the three axle weights, the fee and the total, in
        /// that order.
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Int64 surcharge;
                TableCell tca1 = (TableCell)e.Row.Cells[1];
                TableCell tca2 = (TableCell)e.Row.Cells[2];
                TableCell tca3 = (TableCell)e.Row.Cells[3];
                TableCell tca4 = (TableCell)e.Row.Cells[4];
                TableCell tca5 = (TableCell)e.Row.Cells[5];
                // Each cell's text must parse as a number. A blank or non-numeric cell makes
                // int.Parse or decimal.Parse throw, which fails the whole data bind.
                int axel1 = int.Parse(tca1.Text);
                int axel2 = int.Parse(tca2.Text);
                int axel3 = int.Parse(tca3.Text);
                decimal fees = decimal.Parse(tca4.Text);
                decimal totalfees = decimal.Parse(tca5.Text);
                // The permit is loaded again for every data row, so a grid with ten rows makes ten
                // identical lookups. If no permit is found, totalfees keeps the value parsed from
                // cell 5.
                NewPermit sample1 = viewPermit.GePDetails(pID);
                if (sample1 != null)
                {
                    // The general surcharge rate is the default multiplier. It is used as-is for
                    // permits that are not yet paid, approved or issued.
                    WeightTicketAxel rate = wta.GetSurchargeRate();
                    surcharge = rate.Surcharge_Rate;
                    // For permits at or past the payment stage, the multiplier comes from the
                    // surcharge recorded against the application. This keeps the total fixed at
                    // what was charged, even if the general rate changes later.
                    if (sample1.Status == "Fee Paid" || sample1.Status == "Issued Permit" || sample1.Status == "Approved for Payment")
                    {
                        // GetDFHS looks up the weight-ticket record by application number. Its
                        // PSurcharge value is the key used to fetch the stored surcharge entry.
                        WeightTicketGVM wt2 = wtg.GetDFHS(sample1.Permit_Application_No);
                        if (wt2 != null)
                        {
                            Surcharge su4 = sch.EditSurcharge(wt2.PSurcharge);
                            if (su4 != null)
                            {
                                // The stored surcharge only overrides the general rate when that
                                // entry exists. Otherwise the general rate from GetSurchargeRate
                                // is used.
                                surcharge = su4.S_Surcharge;
                            }
                            // The Int64 multiplier is cast to int before multiplying. For example,
                            // a fee of 1500.00 with a surcharge of 3 gives 4500.00. If the
                            // weight-ticket record is missing, this line is skipped and the parsed
                            // cell total stays.
                            totalfees = fees * (int)surcharge;
                        }
                    }
                    else
                    {
                        totalfees = fees * (int)surcharge;
                    }
                }
                // n0 adds group separators and no decimals, while n2 keeps two decimals, both in
                // the current culture. Under an English culture, 12000 becomes "12,000" and 4500
                // becomes "4,500.00".
                tca1.Text = String.Format("{0:n0}", axel1);
                tca2.Text = String.Format("{0:n0}", axel2);
                tca3.Text = String.Format("{0:n0}", axel3);
                tca4.Text = String.Format("{0:n2}", fees);
                tca5.Text = String.Format("{0:n2}", totalfees);
            }
        }

        /// <summary>
        /// Row handler for the second schedule grid, with exactly the same parsing, surcharge and
        /// formatting steps as schRowDataBound. A change to the fee rule or the cell layout has to
        /// be made in both handlers to keep the two grids consistent.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Int64 surcharge;
                TableCell tca1 = (TableCell)e.Row.Cells[1];
                TableCell tca2 = (TableCell)e.Row.Cells[2];
                TableCell tca3 = (TableCell)e.Row.Cells[3];
                TableCell tca4 = (TableCell)e.Row.Cells[4];
                TableCell tca5 = (TableCell)e.Row.Cells[5];
                int axel1 = int.Parse(tca1.Text);
                int axel2 = int.Parse(tca2.Text);
                int axel3 = int.Parse(tca3.Text);
                decimal fees = decimal.Parse(tca4.Text);
                decimal totalfees = decimal.Parse(tca5.Text);
                // As in schRowDataBound, the permit and surcharge lookups repeat for every data
                // row. A missing permit leaves the total cell's own value in place.
                NewPermit sample1 = viewPermit.GePDetails(pID);
                if (sample1 != null)
                {
                    WeightTicketAxel rate = wta.GetSurchargeRate();
                    surcharge = rate.Surcharge_Rate;
                    if (sample1.Status == "Fee Paid" || sample1.Status == "Issued Permit" || sample1.Status == "Approved for Payment")
                    {
                        WeightTicketGVM wt2 = wtg.GetDFHS(sample1.Permit_Application_No);
                        if (wt2 != null)
                        {
                            Surcharge su4 = sch.EditSurcharge(wt2.PSurcharge);
                            if (su4 != null)
                            {
                                surcharge = su4.S_Surcharge;
                            }
                            // The multiplier from the stored surcharge entry, or else from the
                            // general rate, times the row fee. This runs only when a weight-ticket
                            // record exists for the application.
                            totalfees = fees * (int)surcharge;
                        }
                    }
                    else
                    {
                        totalfees = fees * (int)surcharge;
                    }
                }
                tca1.Text = String.Format("{0:n0}", axel1);
                tca2.Text = String.Format("{0:n0}", axel2);
                tca3.Text = String.Format("{0:n0}", axel3);
                tca4.Text = String.Format("{0:n2}", fees);
                tca5.Text = String.Format("{0:n2}", totalfees);
            }
        }
        /// <summary>
        /// Re-queries the comments for pID on each page change instead of relying on cached data,
        /// then rebinds at the new index.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments addComments = new AddComments();
            gvComments.DataSource = addComments.CheckComments(pID);
            gvComments.DataBind();
            // The escort textboxes are created at run time, so they are not part of the page on a
            // postback until they are built again. Without this call they would vanish when the
            // comment grid changes page.
            ERegistration();
        }
        /// <summary>
        /// Pages the registry status grid. The rows are reloaded by the permit's application
        /// number. If the permit can't be found, the grid is not rebound.
        /// </summary>
        protected void gvRegStatus_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvRegStatus.PageIndex = e.NewPageIndex;
            TRA_Reg_Sta sav = new TRA_Reg_Sta();
            NewPermit APPno = viewPermit.GePDetails(pID);
            if (APPno != null)
            {
                gvRegStatus.DataSource = sav.GetTRAStaList(APPno.Permit_Application_No);
                gvRegStatus.DataBind();
            }
        }

        /// <summary>
        /// Adds one disabled weight textbox per axle to phPermit, each followed by a " Kg" label
        /// and spacing. The axle count comes from AxelCount, keyed by the numeric category in
        /// lblCtype and the trimmed axle configuration text in lblAC.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails newAxelter = new AxelDetails();
            Int64 axel_Count1;
            // lblCtype must hold an integer, or int.Parse throws before any control is added.
            Int64 axle_type = int.Parse(lblCtype.Text);

            AxelDetails newAxel = newAxelter.AxelCount(axle_type, lblAC.Text.Trim());
            if (newAxel != null)
            {
                // Cleared only when an axle record is found, so whis stays at its prior value when
                // the lookup returns null.
                whis = false;
                axel_Count1 = newAxel.No_Axels;
                // With No_Axels equal to 3, this creates lblWeight0, lblWeight1 and lblWeight2,
                // each with its label lblWt0 to lblWt2. The IDs must match on every request for
                // posted values to bind to the same controls.
                for (int intCounter = 0; intCounter < axel_Count1; intCounter++)
                {
                    System.Web.UI.WebControls.TextBox txtA = new TextBox();
                    Label lblC = new Label();
                    txtA.Width = Unit.Pixel(60);
                    txtA.ID = "lblWeight" + intCounter;
                    lblC.ID = "lblWt" + intCounter;
                    txtA.Enabled = false;
                    lblC.Text = "&nbsp;Kg";
                    phPermit.Controls.Add(txtA);
                    phPermit.Controls.Add(lblC);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                }
            }
        }

        /// <summary>
        /// Table-based version of the axle inputs, written into phPermit1. Each axle gets one row
        /// of four textboxes (txtAxle, txtSpace, txtActual and lblWeight, each with the axle index
        /// appended) plus an empty spacer row. This reuses the lblWeight IDs that dynamicTextboxes
        /// creates.
        /// </summary>
        public void dynamicTextboxes123()
        {
            AxelDetails newAxelter = new AxelDetails();
            Int64 axel_Count1;
            Int64 axle_type = Int64.Parse(lblCtype.Text);

            AxelDetails newAxel = newAxelter.AxelCount(axle_type, lblAC.Text.Trim());
            if (newAxel != null)
            {
                axel_Count1 = newAxel.No_Axels;
                for (int intCounter = 0; intCounter < axel_Count1; intCounter++)
                {

                    // tr1 holds the four inputs. tr2's four empty cells only add vertical space,
                    // since tc5 is given a 10-pixel height.
                    TableRow tr1 = new TableRow();
                    TableRow tr2 = new TableRow();
                    TableCell tc1 = new TableCell();
                    TableCell tc2 = new TableCell();
                    TableCell tc3 = new TableCell();
                    TableCell tc4 = new TableCell();
                    TableCell tc5 = new TableCell();
                    TableCell tc6 = new TableCell();
                    TableCell tc7 = new TableCell();
                    TableCell tc8 = new TableCell();
                    TextBox txtA = new TextBox();
                    TextBox txtB = new TextBox();
                    TextBox txtC = new TextBox();
                    TextBox txtAW = new TextBox();
                    tc1.Width = Unit.Percentage(25);
                    tc2.Width = Unit.Percentage(25);
                    tc3.Width = Unit.Percentage(25);
                    tc4.Width = Unit.Percentage(25);
                    tc5.Width = Unit.Percentage(25); tc6.Width = Unit.Percentage(25);
                    tc7.Width = Unit.Percentage(25); tc8.Width = Unit.Percentage(25);
                    txtA.Enabled = false;
                    txtB.Enabled = false;
                    txtC.Enabled = false;
                    // All four start disabled. txtAxle and txtActual are disabled again below, but
                    // txtSpace is never disabled; only its ID and length limit are set.
                    txtAW.Enabled = false;
                    txtA.ID = "txtAxle" + intCounter;
                    // MaxLength 5 limits typed input to five characters, such as 99999. It does
                    // not limit values set from code.
                    txtA.MaxLength = 5;
                    txtA.Enabled = false;
                    txtB.ID = "txtSpace" + intCounter;
                    txtB.MaxLength = 5;
                    txtC.ID = "txtActual" + intCounter;
                    txtC.MaxLength = 5;
                    txtC.Enabled = false;
                    txtA.CssClass = "form-control";
                    txtB.CssClass = "form-control min-w-150px";
                    txtC.CssClass = "form-control min-w-150px";
                    txtAW.CssClass = "form-control min-w-150px";
                    txtAW.ID = "lblWeight" + intCounter;
                    txtAW.MaxLength = 5;

                    txtA.EnableViewState = true;
                    tc1.Controls.Add(txtA);
                    tc2.Controls.Add(txtB);
                    tc3.Controls.Add(txtC);
                    tc4.Controls.Add(txtAW);
                    tr1.Controls.Add(tc1); tr1.Controls.Add(tc2); tr1.Controls.Add(tc3); tr1.Controls.Add(tc4);
                    tr2.Controls.Add(tc5); tr2.Controls.Add(tc6); tr2.Controls.Add(tc7); tr2.Controls.Add(tc8);
                    tc5.Height = Unit.Pixel(10);
                    phPermit1.Controls.Add(tr1);
                    phPermit1.Controls.Add(tr2);
                }
            }
        }
        /// <summary>
        /// Rebuilds the escort vehicle inputs in phEscort. The number of escorts comes from the
        /// category record found by the permit's No_Of_Escor_Veh. Each escort gets a disabled type
        /// textbox and a disabled registration textbox, each inside a labelled grid-column div.
        /// </summary>
        public void ERegistration()
        {
            // lblWidth must hold a decimal number, or this parse throws before any escort control
            // is built.
            Decimal Veh_weight = decimal.Parse(lblWidth.Text);
            CategoryDetails ccatdet1 = new CategoryDetails();
            // The permit's fields are read without a null check, so the permit for pID has to
            // exist whenever this runs.
            NewPermit sample = viewPermit.GePDetails(pID);
            CategoryDetails ccatdet = ccatdet1.CheckCategoryDetailsByNo(sample.No_Of_Escor_Veh);
            int eno = 0;
            if (ccatdet != null)
            {

                eno = (int)ccatdet.No_Of_Escor_Veh;
                // With zero escorts, nothing is added and flagE is left as it was.
                if (eno > 0)
                {
                    flagE = false;
                    // The loop runs from 1 to eno inclusive. With eno equal to 2, counter is 3,
                    // and the loop builds div1E1, div2E1, div1E2 and div2E2, with textboxes
                    // ddlEType1, txtEVR1, ddlEType2 and txtEVR2.
                    int counter = eno + 1;
                    for (int intCounter = 1; intCounter < counter; intCounter++)
                    {
                        TextBox txtV = new TextBox();
                        TextBox txtTY = new TextBox();
                        // txt and txt1 refer to the same objects as txtV and txtTY. They are not
                        // copies, so settings made through either name apply to the one textbox.
                        TextBox txt = txtV;
                        TextBox txt1 = txtTY;
                        txt.CssClass = "form-control";
                        txt1.CssClass = "form-control";


                        HtmlGenericControl DELR1 = new HtmlGenericControl("DIV");
                        HtmlGenericControl DELR2 = new HtmlGenericControl("DIV");

                        DELR1.ID = "div1E" + intCounter;
                        DELR2.ID = "div2E" + intCounter;
                        Label lblL = new Label();
                        Label lblL2 = new Label();
                        DELR1.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        DELR2.Attributes["class"] = "form-group row mx-0 mb-3 align-items-sm-center col-sm-6 col-xl-3";
                        lblL.ID = "lb1E" + intCounter;
                        lblL2.ID = "lb2E" + intCounter;
                        lblL.CssClass = "col-auto ps-0 label-165px";
                        lblL2.CssClass = "col-auto ps-0 label-165px";
                        txt1.ID = "ddlEType" + intCounter;
                        txt1.Enabled = false;
                        lblL.Text = "Escort Vehicle Type";
                        // Only the first escort's registration is labelled as a vehicle; each
                        // later one is labelled as a trailer registration.
                        if (intCounter > 1)
                        {
                            lblL2.Text = "Trailer Registration";
                        }
                        else
                        {
                            lblL2.Text = "Vehicle Registration";
                        }
                        txt.ID = "txtEVR" + intCounter;
                        txt.Enabled = false;
                        txt.Width = Unit.Pixel(190);

                        DELR1.Controls.Add(lblL);
                        DELR1.Controls.Add(txt1);
                        DELR2.Controls.Add(lblL2);
                        DELR2.Controls.Add(txt);
                        phEscort.Controls.Add(DELR1);
                        phEscort.Controls.Add(DELR2);
                    }
                }

            }

        }
        /// <summary>
        /// Checks the permit's vehicles against the external registry. Each registration number is
        /// POSTed, the returned XML is compared with the transporter's TIN and the axle
        /// configuration, and a status row is saved. Escort vehicles are then checked against their
        /// stored body type. Owner and vehicle details are saved only if every main-vehicle check
        /// passed. The page then reloads, or shows an alert if the service could not be reached.
        /// </summary>
        protected void lnkTRA_Click(object sender, EventArgs e)
        {
            VehicleRegistration vehicleRegistration = new VehicleRegistration();
            EVRegistration eVRegistration = new EVRegistration();
            Vehicle vehicles = new Vehicle();
            TRI_Info triInfo = new TRI_Info();
            TRA_Reg_Sta traStatus = new TRA_Reg_Sta();
            Registration registration = new Registration();
            NewPermit apPno = viewPermit.GePDetails(pID);
            if (apPno != null)
            {
                string regno = "";
                string ereg = "";
                string body = "";
                string ebody = "";
                string msg = "";
                // flag means every main-vehicle lookup succeeded and matched, and it gates saving
                // triInfo. flag1 means the registry was reachable during the main-vehicle loop; it
                // gates the escort loop and the alert-versus-redirect choice.
                bool flag = true;
                bool flag1 = true;
                // The transporter's registration record supplies the TIN that each registry
                // response must match.
                Registration sav1 = registration.GetRegDetails(apPno.Transporter_ID);

                #region VehicleDetails
                ASCIIEncoding encoding;
                byte[] dataStream;
                Stream stream;
                HttpWebResponse response;
                StreamReader readStream;
                string responseFromServer = "";
                // The axle count is the number of parts in lblAC once '-' and '+' are treated like
                // '.'. For example, "1-2+2" becomes "1.2.2", which splits into three parts and so
                // means three axles.
                string[] Vehs = lblAC.Text.Replace('-', '.').Replace('+', '.').Split(new Char[] { '.' });

                List<EVRegistration> eVRegistrations = eVRegistration.GetEReg(apPno.Permit_Application_No);
                List<VehicleRegistration> vehicleRegistrations = vehicleRegistration.GetVehicleReg(int.Parse(lblCtype.Text), apPno.Permit_Application_No);
                if (vehicleRegistrations != null)
                {
                    foreach (VehicleRegistration savsam in vehicleRegistrations)
                    {
                        try
                        {
                            regno = savsam.Registration_No;
                            // The service address is the VehicleRegistry app setting plus a fixed
                            // path. The body is a form-encoded RegNo field. ASCII encoding turns
                            // any non-ASCII character in the number into '?'.
                            WebRequest request = WebRequest.Create(System.Web.Configuration.WebConfigurationManager.AppSettings["VehicleRegistry"] + "/Epermit/Epermit.asmx/cmvrs_veh_det");
                            encoding = new ASCIIEncoding();
                            dataStream = encoding.GetBytes("RegNo=" + regno);
                            request.ContentType = "application/x-www-form-urlencoded";
                            request.Method = "POST";
                            // ContentLength must be set to the byte count before GetRequestStream
                            // is called, and the stream must be closed before GetResponse sends
                            // the request.
                            request.ContentLength = dataStream.Length;
                            stream = request.GetRequestStream();
                            stream.Write(dataStream, 0, dataStream.Length);
                            stream.Close();
                            response = (HttpWebResponse)request.GetResponse();
                            readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                            responseFromServer = readStream.ReadToEnd();
                            response.Close();
                            readStream.Close();
                        }
                        catch
                        {
                            // Any exception while sending or reading counts as the service being
                            // down. The loop stops with no status row for this vehicle, and
                            // clearing flag1 later skips the escort checks and the redirect.
                            flag1 = false;
                            flag = false;
                            msg = "Presently webservice is down, Please try after some time";
                            break;
                        }

                        XmlDocument doc = new XmlDocument();
                        // With no resolver, LoadXml does not fetch external DTDs or entities named
                        // in the response.
                        doc.XmlResolver = null;
                        try
                        {
                            // If the response is not XML, or a //Table node below is missing, the
                            // exception falls to the catch below. SelectSingleNode returns null
                            // for a missing node, and reading its InnerText throws. Either way the
                            // vehicle is reported as not registered under the transporter.
                            doc.LoadXml(responseFromServer);
                            // traStatus is one object reused for every vehicle and escort. These
                            // assignments reset its fields for this lookup before it is saved
                            // again below.
                            traStatus.Reg_No = regno;
                            traStatus.App_No = apPno.Permit_Application_No;
                            traStatus.Status = "Successful";
                            traStatus.Reason = "Successful";
                            // triInfo is also shared and overwritten by each vehicle. When flag
                            // survives both loops, the single save at the end stores the last
                            // vehicle's registry details.
                            triInfo.App_No = apPno.Permit_Application_No;
                            triInfo.Reg_No = doc.SelectSingleNode("//Table/RegistrationNo").InnerText;
                            triInfo.Tin_No = doc.SelectSingleNode("//Table/TinNumber").InnerText;
                            triInfo.Owner_Name = doc.SelectSingleNode("//Table/OwnerName").InnerText;
                            triInfo.Owner_Add = doc.SelectSingleNode("//Table/OwnerAddress").InnerText;
                            triInfo.Phone = doc.SelectSingleNode("//Table/PhoneNo").InnerText;
                            triInfo.License_Valid = doc.SelectSingleNode("//Table/LicenseValidTo").InnerText;
                            triInfo.Chasis_No = doc.SelectSingleNode("//Table/ChassisNo").InnerText;
                            triInfo.Eng_Capa = doc.SelectSingleNode("//Table/EngineCubicCapacity").InnerText;
                            triInfo.Body_Type = doc.SelectSingleNode("//Table/BodyType").InnerText;
                            triInfo.Model = doc.SelectSingleNode("//Table/Model").InnerText;
                            triInfo.Vehicle_Cat = doc.SelectSingleNode("//Table/VehCategory").InnerText;
                            triInfo.No_Axles = int.Parse(doc.SelectSingleNode("//Table/NumberofAxles").InnerText);
                            triInfo.Tar_Weight = doc.SelectSingleNode("//Table/TareWeight").InnerText;
                            triInfo.Gross_Weight = doc.SelectSingleNode("//Table/GrossWeight").InnerText;
                            // The TIN returned by the registry must equal the transporter's
                            // Trans_Comp_Reg_No exactly. A mismatch marks this row unsuccessful
                            // and stops the save of triInfo, but later vehicles are still checked.
                            if (sav1.Trans_Comp_Reg_No != doc.SelectSingleNode("//Table/TinNumber").InnerText)
                            {
                                flag = false;
                                msg = "TIN number not matched, please re-enter registration number";
                                traStatus.Status = "Unsuccessful";
                                traStatus.Reason = "TIN number not matched, please re-enter registration number";
                            }
                            // The registry's axle count must equal the number of parts counted
                            // from lblAC. If both checks fail, the axle message overwrites the TIN
                            // message, because it is assigned last.
                            if (Vehs.Length != int.Parse(doc.SelectSingleNode("//Table/NumberofAxles").InnerText))
                            {
                                flag = false;
                                msg = "Number of Axles not matched, please re-enter";
                                traStatus.Status = "Unsuccessful";
                                traStatus.Reason = "Number of Axles not matched, please re-enter";
                            }
                        }
                        catch
                        {
                            msg = "Vehicle number not registered under this Transporter";
                            flag = false;
                            traStatus.Status = "Unsuccessful";
                            traStatus.Reason = "Vehicle number not registered under this Transporter";
                        }
                        // One status row is saved for each vehicle whose response arrived, whether
                        // it matched or not.
                        traStatus.AddTRA_Sta(traStatus);

                    }
                }
                #endregion

                #region EscortVehicleDetails
                // The escort textboxes are rebuilt here so that they exist on this postback when
                // the alert path returns without redirecting.
                ERegistration();
                // Escort checks run only if the main-vehicle loop reached the registry each time.
                // A TIN or axle mismatch does not skip them.
                if (flag1 && eVRegistrations != null)
                {
                    foreach (EVRegistration Esavsam in eVRegistrations)
                    {
                        // The expected body type is the Vehicle_Name of the escort's master
                        // vehicle record. Escorts without a master record are skipped and get no
                        // status row.
                        Vehicle eveh = vehicles.EditVehicle(Esavsam.Vehicle_SNO);
                        if (eveh != null)
                        {
                            try
                            {
                                ereg = Esavsam.Registration_No;
                                ebody = eveh.Vehicle_Name;
                                traStatus.Reason = "Successful";
                                WebRequest request = WebRequest.Create(System.Web.Configuration.WebConfigurationManager.AppSettings["VehicleRegistry"] + "/Epermit/Epermit.asmx/cmvrs_veh_det");
                                encoding = new ASCIIEncoding();
                                dataStream = encoding.GetBytes("RegNo=" + ereg);
                                request.ContentType = "application/x-www-form-urlencoded";
                                request.Method = "POST";
                                request.ContentLength = dataStream.Length;
                                stream = request.GetRequestStream();
                                stream.Write(dataStream, 0, dataStream.Length);
                                stream.Close();
                                response = (HttpWebResponse)request.GetResponse();
                                readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                                responseFromServer = readStream.ReadToEnd();
                                response.Close();
                                readStream.Close();
                            }
                            catch
                            {
                                // An escort request failure only sets msg and stops this loop.
                                // flag1 stays true, so the page still redirects and this message
                                // is not shown.
                                msg = "Presently webservice is down, Please try after some time";
                                break;
                            }

                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            try
                            {
                                doc.LoadXml(responseFromServer);
                                traStatus.Reg_No = ereg;
                                traStatus.App_No = apPno.Permit_Application_No;
                                traStatus.Status = "Successful";
                                traStatus.Reason = "Successful";
                                string E_Reg = doc.SelectSingleNode("//Table/RegistrationNo").InnerText;
                                body = doc.SelectSingleNode("//Table/BodyType").InnerText;
                                // The registry's BodyType must equal the stored vehicle name
                                // exactly, including case. Escort results only affect the saved
                                // status rows; they never change flag, so they don't block saving
                                // triInfo.
                                if (ebody != body)
                                {
                                    msg = "Escort vehicle body type is not matched, please re-enter escort vehicles number";
                                    traStatus.Status = "Unsuccessful";
                                    traStatus.Reason = "Escort vehicle body type is not matched, please re-enter escort vehicles number";
                                }
                            }
                            catch
                            {
                                msg = "Escort vehicle number not registered under this Transporter";
                                traStatus.Status = "Unsuccessful";
                                traStatus.Reason = "Escort vehicle number not registered under this Transporter";
                            }
                            traStatus.AddTRA_Sta(traStatus);
                        }

                    }
                }
                #endregion
                // Saved only when every main vehicle got a parsable response with a matching TIN
                // and axle count. An empty vehicle list leaves flag true, so triInfo is saved with
                // only its defaults set.
                if (flag)
                {
                    triInfo.AddTRI(triInfo);
                }

                if (!flag1)
                {
                    Alert1(this.Page, msg);
                    return;
                }
                // The page reloads with the encrypted pID, so the status grid shows the rows saved
                // above.
                Response.Redirect("ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
            }

        }
        /// <summary>
        /// Sends the stored weight document named by the link text. The file is resolved under
        /// f_Path's Weight folder through GetDocumentPath, which rejects names that leave that
        /// folder. The other document links below follow the same steps with their own folder and
        /// content-type field.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            // This local NewPermit is used only to look up the permit.
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/Weight/";
                string fullPath = GetDocumentPath(filePath, lnkTan.Text);
                // Clearing the buffer drops any page markup already written, so the response holds
                // only the file bytes.
                Response.Clear();
                // With a stored content type, the file is sent inline so the browser can show it,
                // and the whole file is read into memory first. Without one, it is sent as a
                // generic attachment and streamed by TransmitFile.
                if (this_mans.Weight_CT != null)
                {
                    Response.ContentType = this_mans.Weight_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTan.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
                    Response.TransmitFile(fullPath);
                }
                // End stops page processing after the file, so no page HTML is appended to the
                // download.
                Response.End();
            }
        }
        /// <summary>
        /// Sends an ALE document from the ALE folder, following the same steps as lnkTan_Click,
        /// with the content type taken from the permit's Police_CT field.
        /// </summary>
        protected void lnkEALE_Click(object sender, EventArgs e)
        {
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/ALE/";
                string fullPath = GetDocumentPath(filePath, lnkEALE.Text);
                Response.Clear();
                if (this_mans.Police_CT != null)
                {
                    Response.ContentType = this_mans.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEALE.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEALE.Text);
                    Response.TransmitFile(fullPath);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Rejects an ALE upload larger than 20971520 bytes, which is 20 × 1024 × 1024, or 20 MiB.
        /// A file of exactly that size passes. With no file selected, the length is 0 and the check
        /// passes.
        /// </summary>
        protected void cvALE_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuALE.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
        /// <summary>
        /// Sends a police document from the Police folder. Same steps as lnkTan_Click, with the
        /// permit's Police_CT field as the inline content type.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/Police/";
                string fullPath = GetDocumentPath(filePath, lnkPolice.Text);
                Response.Clear();
                if (this_mans.Police_CT != null)
                {
                    Response.ContentType = this_mans.Police_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkPolice.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
                    Response.TransmitFile(fullPath);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Same download steps as lnkTan_Click for the document in the folder and content-type
        /// field this link uses.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/Tanesco/";
                string fullPath = GetDocumentPath(filePath, lnkTanesco.Text);
                Response.Clear();
                if (this_mans.Tanesco_CT != null)
                {
                    Response.ContentType = this_mans.Tanesco_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkTanesco.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
                    Response.TransmitFile(fullPath);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the route survey document from the Survey folder, typed by Survey_CT, using the
        /// steps described at lnkTan_Click.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/Survey/";
                string fullPath = GetDocumentPath(filePath, lnkRoute.Text);
                Response.Clear();
                if (this_mans.Survey_CT != null)
                {
                    Response.ContentType = this_mans.Survey_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkRoute.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
                    Response.TransmitFile(fullPath);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the indivisible-load document from the Indivisible folder, typed by Indivi_CT,
        /// using the same steps.
        /// </summary>
        protected void lnkEIND_Click(object sender, EventArgs e)
        {
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/Indivisible/";
                string fullPath = GetDocumentPath(filePath, lnkEIND.Text);
                Response.Clear();
                if (this_mans.Indivi_CT != null)
                {
                    Response.ContentType = this_mans.Indivi_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEIND.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEIND.Text);
                    Response.TransmitFile(fullPath);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the mass document from the Mass folder, typed by Mas_CT, using the same steps.
        /// </summary>
        protected void lnkEMass_Click(object sender, EventArgs e)
        {
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/Mass/";
                string fullPath = GetDocumentPath(filePath, lnkEMass.Text);
                Response.Clear();
                if (this_mans.Mas_CT != null)
                {
                    Response.ContentType = this_mans.Mas_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEMass.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEMass.Text);
                    Response.TransmitFile(fullPath);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Sends the document from the Advg folder, typed by Advg_CT, using the same steps.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit viewPermit = new NewPermit();
            NewPermit this_mans = viewPermit.GePDetails(pID);
            if (this_mans != null)
            {
                string filePath = f_Path + "/Advg/";
                string fullPath = GetDocumentPath(filePath, lnkAdvg.Text);
                Response.Clear();
                if (this_mans.Advg_CT != null)
                {
                    Response.ContentType = this_mans.Advg_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkAdvg.Text);
                    byte[] data = System.IO.File.ReadAllBytes(fullPath);
                    Response.BinaryWrite(data);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
                    Response.TransmitFile(fullPath);
                }
                Response.End();
            }
        }
        /// <summary>
        /// Both schedule links pass pID encrypted with Utility.GetEncryptedData, which the target
        /// pages read as their pID.
        /// </summary>
        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        
        protected void lnkEmpSch_Click(object sender, EventArgs e)
        {
            Response.Redirect("VAESchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Same 20 MiB limit as cvALE_ServerValidate, applied to the route upload.
        /// </summary>
        protected void cvRoute_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuRoute.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }

        /// <summary>
        /// Resolves a download path and makes sure the file stays inside its folder.
        /// Path.GetFullPath resolves ".." parts, and a relative folder is resolved against the
        /// process's current directory. For example, a folder of C:/docs/Weight/ with the name
        /// ..\x.pdf resolves to C:\docs\x.pdf. That path does not start with C:\docs\Weight\, so
        /// the method throws a 404.
        /// </summary>
        private static string GetDocumentPath(string folder, string fileName)
        {
            string basePath = Path.GetFullPath(folder);
            // Adding the separator stops a sibling folder from passing the prefix test. Without
            // it, a path under C:\docs\Weight2 would still start with C:\docs\Weight.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(folder + fileName);
            // The comparison ignores case. Any name that resolves outside the folder ends the
            // request with a 404 HttpException instead of sending the file.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpException(404, "File not found");
            }
            return fullPath;
        }
    }
}
