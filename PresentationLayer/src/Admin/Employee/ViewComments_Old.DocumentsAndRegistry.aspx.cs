/*
 * Handles the events of a permit application review page, all working on the application whose ID
 * is held in pID. Two row-bound handlers recompute each grid row's amount from its permit fee and
 * a surcharge figure chosen by application status. The paging handlers rebind their grids and
 * rebuild the escort controls that ERegistration adds at run time. lnkTRA_Click posts each vehicle
 * and escort registration number to a remote lookup service, records a status row for each number
 * and stores the returned vehicle details when no main-vehicle check or service call failed. The
 * document links stream files from per-type folders through ResolveDocumentPath, and
 * btnSubmit_Click forwards the application, records a comment and sends an SMS.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        #region Escort Depot

        /// <summary>
        /// Runs once per bound row. It parses the raw numbers in cells 1–5, may replace the amount
        /// with a recalculated one, then writes all five back as formatted text.
        /// </summary>
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no numeric cells, so only data rows are parsed.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long Percentage;
                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];

                // Each cell must hold plain numeric text when the row is bound, or
                // int.Parse/decimal.Parse throws a FormatException and the bind fails.
                int No_Escort_Vehicals = int.Parse(cell1.Text);
                int No_Escort_Personnel = int.Parse(cell2.Text);
                int No_of_Road_Trips = int.Parse(cell3.Text);
                decimal Permit_Fee = decimal.Parse(cell4.Text);
                decimal Amount = decimal.Parse(cell5.Text);

                // The permit is looked up again for every row, so a grid of n rows makes n lookups
                // plus the surcharge queries below.
                NewPermit NP = viewPermit.GePDetails(pID);
                if (NP != null)
                {
                    // The general surcharge rate is the default multiplier for every status.
                    WeightTicketAxel WTA = wta.GetSurchargeRate();
                    Percentage = WTA.Surcharge_Rate;
                    // For these three statuses the multiplier comes from the surcharge record
                    // linked to the application's weight ticket, falling back to the general rate
                    // when that record is missing. When no weight ticket exists, the Amount parsed
                    // from the cell is kept unchanged.
                    if (NP.Status == "Fee Paid" || NP.Status == "Issued Permit" || NP.Status == "Approved for Payment")
                    {
                        WeightTicketGVM WTG = wtg.GetDFHS(NP.Permit_Application_No);
                        if (WTG != null)
                        {
                            Surcharge S = sch.EditSurcharge(WTG.PSurcharge);
                            if (S != null)
                            {
                                Percentage = S.S_Surcharge;
                            }
                            // The fee is multiplied by the whole Percentage value, with no
                            // division by 100: a fee of 1500.00 and a Percentage of 2 give an
                            // Amount of 3000.00.
                            Amount = Permit_Fee * Percentage;
                        }
                    }
                    else
                    {
                        Amount = Permit_Fee * Percentage;
                    }
                }
                // n0 adds group separators and drops decimals (1234 → "1,234"), and n2 keeps two
                // decimals, both following the current culture.
                cell1.Text = string.Format("{0:n0}", No_Escort_Vehicals);
                cell2.Text = string.Format("{0:n0}", No_Escort_Personnel);
                cell3.Text = string.Format("{0:n0}", No_of_Road_Trips);
                cell4.Text = string.Format("{0:n2}", Permit_Fee);
                cell5.Text = string.Format("{0:n2}", Amount);
            }
        }

        #endregion Escort Depot

        #region GVM CODE

        /// <summary>
        /// Applies the same recalculation and formatting as schRowDataBound to this grid's rows, so
        /// columns 1–5 here must use the same numeric layout.
        /// </summary>
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long Percentage;
                TableCell cell1 = e.Row.Cells[1];
                TableCell cell2 = e.Row.Cells[2];
                TableCell cell3 = e.Row.Cells[3];
                TableCell cell4 = e.Row.Cells[4];
                TableCell cell5 = e.Row.Cells[5];

                int No_Escort_Vehicals = int.Parse(cell1.Text);
                int No_Escort_Personnel = int.Parse(cell2.Text);
                int No_of_Road_Trips = int.Parse(cell3.Text);
                decimal Permit_Fee = decimal.Parse(cell4.Text);
                decimal Amount = decimal.Parse(cell5.Text);

                // As in schRowDataBound, a missing permit leaves the parsed Amount unchanged.
                NewPermit NP = viewPermit.GePDetails(pID);
                if (NP != null)
                {
                    WeightTicketAxel WTA = wta.GetSurchargeRate();
                    Percentage = WTA.Surcharge_Rate;
                    // The same three statuses select the application-specific surcharge; any other
                    // status uses the general rate.
                    if (NP.Status == "Fee Paid" || NP.Status == "Issued Permit" || NP.Status == "Approved for Payment")
                    {
                        WeightTicketGVM WTG = wtg.GetDFHS(NP.Permit_Application_No);
                        if (WTG != null)
                        {
                            Surcharge S = sch.EditSurcharge(WTG.PSurcharge);
                            if (S != null)
                            {
                                Percentage = S.S_Surcharge;
                            }
                            Amount = Permit_Fee * Percentage;
                        }
                    }
                    else
                    {
                        Amount = Permit_Fee * Percentage;
                    }
                }
                cell1.Text = string.Format("{0:n0}", No_Escort_Vehicals);
                cell2.Text = string.Format("{0:n0}", No_Escort_Personnel);
                cell3.Text = string.Format("{0:n0}", No_of_Road_Trips);
                cell4.Text = string.Format("{0:n2}", Permit_Fee);
                cell5.Text = string.Format("{0:n2}", Amount);
            }
        }

        #endregion GVM CODE

        #region Comments Grid Page Index Changing (Paging)

        /// <summary>
        /// Setting PageIndex alone does not change the rows shown, so the comments are fetched
        /// again and rebound for the new page.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvComments.PageIndex = e.NewPageIndex;
            AddComments AC = new AddComments();
            this.gvComments.DataSource = AC.CheckComments(pID);
            this.gvComments.DataBind();
            // Controls added at run time are not recreated automatically on a postback, so the
            // escort rows are rebuilt here after paging.
            ERegistration();
        }

        #endregion Comments Grid Page Index Changing (Paging)

        #region Registration Status Grid Page Index Changing (Paging)

        /// <summary>
        /// Rebinds the registration status grid for the new page, using the permit application
        /// number as the lookup key.
        /// </summary>
        protected void gvRegStatus_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.gvRegStatus.PageIndex = e.NewPageIndex;
            TRA_Reg_Sta TRS = new TRA_Reg_Sta();
            NewPermit NP = viewPermit.GePDetails(pID);
            // When the permit cannot be found, the grid keeps its old data source and is not
            // rebound.
            if (NP != null)
            {
                this.gvRegStatus.DataSource = TRS.GetTRAStaList(NP.Permit_Application_No);
                this.gvRegStatus.DataBind();
            }
        }

        #endregion Registration Status Grid Page Index Changing (Paging)

        #region dynamic Weight Textboxes

        /// <summary>
        /// Adds one disabled weight textbox and a "Kg" label for each axle of the vehicle type and
        /// axle configuration shown on the page. Nothing is added when no axle details match.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails AxD = new AxelDetails();
            long AxelCount;
            // lblCtype must hold an integer vehicle type, or int.Parse throws.
            long Vehicle_Type = int.Parse(this.lblCtype.Text);
            AxelDetails Axd = AxD.AxelCount(Vehicle_Type, lblAC.Text.Trim());
            if (Axd != null)
            {
                // whis is cleared only when axle details are found.
                whis = false;
                AxelCount = Axd.No_Axels;
                for (var i = 0; i < AxelCount; i++)
                {
                    TextBox tb = new TextBox();
                    Label lbl = new Label();
                    tb.Width = Unit.Pixel(60);
                    // IDs run from lblWeight0 upward; three axles give lblWeight0, lblWeight1 and
                    // lblWeight2 with matching lblWt labels.
                    tb.ID = "lblWeight" + i;
                    lbl.ID = "lblWt" + i;
                    tb.Enabled = false;
                    lbl.Text = "&nbsp;Kg";
                    phPermit.Controls.Add(tb);
                    phPermit.Controls.Add(lbl);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
                }
            }
        }

        #endregion dynamic Weight Textboxes

        #region Escort Registration

        /// <summary>
        /// Builds four table rows per escort vehicle into phEscort: a vehicle type box, a spacer, a
        /// registration box and another spacer. The escort count comes from the category details
        /// that match the permit's escort value.
        /// </summary>
        public void ERegistration()
        {
            // lblWidth must hold a decimal, or decimal.Parse throws before any rows are built.
            decimal VWidth = decimal.Parse(lblWidth.Text);

            CategoryDetails CD = new CategoryDetails();
            NewPermit NP = viewPermit.GePDetails(pID);
            // If no category matches, or its escort count is zero, no rows are added.
            CategoryDetails CTD = CD.CheckCategoryDetailsByNo(NP.No_Of_Escor_Veh);
            int Count = 0;
            if (CTD != null)
            {
                Count = (int)CTD.No_Of_Escor_Veh;
                if (Count > 0)
                {
                    flagE = false;
                    // j runs from 1 to Count inclusive, so a count of 2 produces eight rows with
                    // boxes ddlEType1/txtEVR1 and ddlEType2/txtEVR2.
                    for (int i = Count, j = 1; j <= i; j++)
                    {
                        TableRow row, row1, row2, row3;
                        TextBox tb = new TextBox();
                        TextBox tbe = new TextBox();
                        TableCell cell1, cell2, cell3, cell4, cell5, cell6, cell7, cell8, cell9, cell10, cell11, cell16, cell17, cell18;
                        cell1 = new TableCell();
                        cell2 = new TableCell();
                        cell3 = new TableCell();
                        cell4 = new TableCell();
                        cell5 = new TableCell();
                        cell6 = new TableCell();
                        cell7 = new TableCell();
                        cell8 = new TableCell();
                        cell9 = new TableCell();
                        cell10 = new TableCell();
                        cell11 = new TableCell();
                        cell16 = new TableCell();
                        cell17 = new TableCell();
                        cell18 = new TableCell();

                        cell1.Width = Unit.Percentage(10);
                        cell2.Width = Unit.Percentage(40);
                        cell2.Text = "Escort Vehicle Type";
                        cell3.Width = Unit.Percentage(60);
                        cell3.Controls.Add(tbe);
                        // The ID is assigned after the box is added to its cell. The j suffix
                        // keeps the IDs unique across the escort blocks.
                        tbe.ID = "ddlEType" + j;
                        tbe.Enabled = false;
                        tbe.Width = Unit.Pixel(190);
                        cell4.Width = Unit.Percentage(10);

                        row = new TableRow();
                        row.Controls.Add(cell2);
                        row.Controls.Add(cell3);
                        cell5.Width = Unit.Percentage(10);
                        cell5.Height = Unit.Pixel(10);
                        cell6.Width = Unit.Percentage(40);
                        cell6.Height = Unit.Pixel(10);
                        cell7.Width = Unit.Percentage(60);
                        cell8.Width = Unit.Percentage(10);
                        row1 = new TableRow();
                        row1.Controls.Add(cell6);
                        row1.Controls.Add(cell7);

                        cell9.Width = Unit.Percentage(10);
                        cell10.Width = Unit.Percentage(40);
                        // The first block is labelled as the vehicle registration and every later
                        // block as a trailer registration.
                        if (j > 1)
                        {
                            cell10.Text = "Trailer Registration";
                        }
                        else
                        {
                            cell10.Text = "Vehicle Registration";
                        }
                        cell11.Width = Unit.Percentage(60);
                        cell11.Controls.Add(tb);
                        tb.ID = "txtEVR" + j;
                        tb.Enabled = false;
                        tb.Width = Unit.Pixel(190);
                        cell16.Width = Unit.Percentage(10);
                        row2 = new TableRow();
                        row2.Controls.Add(cell10);
                        row2.Controls.Add(cell11);
                        cell17.Width = Unit.Percentage(10);
                        cell17.Height = Unit.Pixel(10);
                        cell18.Width = Unit.Percentage(40);
                        cell18.Height = Unit.Pixel(10);
                        cell1.Width = Unit.Percentage(60);
                        cell8.Width = Unit.Percentage(10);
                        row3 = new TableRow();
                        row3.Controls.Add(cell18);
                        row3.Controls.Add(cell1);

                        // All four rows go into the placeholder in display order: type, spacer,
                        // registration, spacer.
                        phEscort.Controls.Add(row);
                        phEscort.Controls.Add(row1);
                        phEscort.Controls.Add(row2);
                        phEscort.Controls.Add(row3);
                    }
                }
            }
        }

        #endregion Registration

        #region Registration Status of VA application

        /// <summary>
        /// Checks each of the application's vehicle and escort registration numbers against a
        /// remote lookup service. It saves a status record per number, stores the looked-up vehicle
        /// details when no check failed, then either alerts or redirects back to the comments page.
        /// </summary>
        protected void lnkTRA_Click(object sender, EventArgs e)
        {
            NewPermit Res = new NewPermit();
            VehicleRegistration VRG = new VehicleRegistration();
            EVRegistration EVR = new EVRegistration();
            Vehicle VG = new Vehicle();
            TRI_Info TI = new TRI_Info();
            TRA_Reg_Sta TRS = new TRA_Reg_Sta();
            Registration Reg = new Registration();
            NewPermit NP = this.viewPermit.GePDetails(this.pID);
            if (NP != null)
            {
                string s_RegNo = "";
                string Vehicle_Name = "";
                string bodytype = "";
                string errmessgae = "";
                string TinNumber = "";
                // flag tracks whether the TIN and axle checks and the service calls passed, and it
                // gates storing the vehicle details. flagp tracks only whether the service could
                // be reached.
                bool flag = true;
                bool flagp = true;
                // The transporter's registration holds the company registration number that each
                // looked-up TIN must equal.
                Registration R = Reg.GetRegDetails(NP.Transporter_ID);
                string url;
                ASCIIEncoding encoding;
                string responseFromServer = "";
                byte[] postBytes;
                Stream requestStream;
                HttpWebResponse response;
                StreamReader reader;
                // Splitting the axle configuration on '-', '+' and '.' gives one part per axle
                // group, so "1-2+2" gives three parts to compare with the service's axle count.
                string[] tid = this.lblAC.Text.Replace('-', '.').Replace('+', '.').Split('.');
                XmlDocument xml;
                List<EVRegistration> LEx = EVR.GetEReg(NP.Permit_Application_No);
                // lblCtype must parse as an integer; it selects the vehicle type for the
                // registration lookup.
                List<VehicleRegistration> L = VRG.GetVehicleReg(int.Parse(this.lblCtype.Text), NP.Permit_Application_No);

                if (L != null)
                {
                    foreach (var list in L)
                    {
                        try
                        {
                            s_RegNo = list.Registration_No;
                            url = "http://203.0.113.10/Epermit/Epermit.asmx/cmvrs_veh_det";
                            encoding = new ASCIIEncoding();
                            postBytes = encoding.GetBytes("RegNo=" + s_RegNo);
                            // Each number is sent as a form-encoded POST body "RegNo=<number>",
                            // and the whole response body is read as UTF-8 text.
                            var request = (HttpWebRequest)WebRequest.Create(url);
                            request.ContentType = "application/x-www-form-urlencoded";
                            request.Method = "POST";
                            request.ContentLength = postBytes.Length;
                            requestStream = request.GetRequestStream();
                            requestStream.Write(postBytes, 0, postBytes.Length);
                            requestStream.Close();
                            response = (HttpWebResponse)request.GetResponse();
                            reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                            responseFromServer = reader.ReadToEnd();
                            response.Close();
                            reader.Close();
                        }
                        catch
                        {
                            // Any transport failure stops the loop at once, skips the escort
                            // checks and later shows the "webservice is down" alert.
                            flagp = false;
                            flag = false;
                            errmessgae = "Presently webservice is down, Please try after some time";
                            break;
                        }
                        xml = new XmlDocument();
                        // With no resolver, the parser does not fetch external DTDs or entities
                        // named in the response.
                        xml.XmlResolver = null;
                        try
                        {
                            // A missing element makes SelectSingleNode return null and InnerText
                            // throw, so a response without the expected fields falls into the
                            // catch below as "not registered".
                            xml.LoadXml(responseFromServer);
                            TRS.Reg_No = s_RegNo;
                            TRS.App_No = NP.Permit_Application_No;
                            TRS.Status = "Successful";
                            TRS.Reason = "Successful";
                            TI.App_No = NP.Permit_Application_No;
                            // TI is one shared object, so each vehicle overwrites the previous
                            // values and only the last vehicle's details are stored by AddTRI.
                            TI.Reg_No = xml.SelectSingleNode("//Table/RegistrationNo").InnerText;
                            TI.Tin_No = xml.SelectSingleNode("//Table/TinNumber").InnerText;
                            TI.Owner_Name = xml.SelectSingleNode("//Table/OwnerName").InnerText;
                            TI.Owner_Add = xml.SelectSingleNode("//Table/OwnerAddress").InnerText;
                            TI.Phone = xml.SelectSingleNode("//Table/PhoneNo").InnerText;
                            TI.License_Valid = xml.SelectSingleNode("//Table/LicenseValidTo").InnerText;
                            TI.Chasis_No = xml.SelectSingleNode("//Table/ChassisNo").InnerText;
                            TI.Eng_Capa = xml.SelectSingleNode("//Table/EngineCubicCapacity").InnerText;
                            TI.Body_Type = xml.SelectSingleNode("//Table/BodyType").InnerText;
                            TI.Model = xml.SelectSingleNode("//Table/Model").InnerText;
                            TI.Vehicle_Cat = xml.SelectSingleNode("//Table/VehCategory").InnerText;
                            TI.No_Axles = int.Parse(xml.SelectSingleNode("//Table/NumberofAxles").InnerText);
                            TI.Tar_Weight = xml.SelectSingleNode("//Table/TareWeight").InnerText;
                            TI.Gross_Weight = xml.SelectSingleNode("//Table/GrossWeight").InnerText;
                            // A TIN that differs from the transporter's registration number marks
                            // this vehicle unsuccessful and blocks AddTRI.
                            if (R.Trans_Comp_Reg_No != xml.SelectSingleNode("//Table/TinNumber").InnerText)
                            {
                                flag = false;
                                errmessgae = "TIN number not matched, please re-enter registration number";
                                TRS.Status = "Unsuccessful";
                                TRS.Reason = "TIN number not matched, please re-enter registration number";
                            }
                            // The axle count from the service must equal the number of parts in
                            // the page's axle configuration.
                            if (tid.Length != int.Parse(xml.SelectSingleNode("//Table/NumberofAxles").InnerText))
                            {
                                flag = false;
                                errmessgae = "Number of Axles not matched, please re-enter";
                                TRS.Status = "Unsuccessful";
                                TRS.Reason = "Number of Axles not matched, please re-enter";
                            }
                        }
                        catch
                        {
                            // Malformed XML, a missing field or a non-numeric axle count all land
                            // here and are recorded as an unregistered vehicle.
                            errmessgae = "Vehicle number not registered under this Transporter";
                            flag = false;
                            TRS.Status = "Unsuccessful";
                            TRS.Reason = "Vehicle number not registered under this Transporter";
                        }
                        // One status record is saved per vehicle, whether it passed or failed,
                        // reusing the same TRS object.
                        TRS.AddTRA_Sta(TRS);
                    }
                }
                // The escort controls are rebuilt on this postback before the escort checks run.
                ERegistration();
                // Escort numbers are checked only if the service answered every vehicle request.
                if (flagp && LEx != null)
                {
                    foreach (var list in LEx)
                    {
                        // Escort entries whose vehicle record cannot be found are skipped without
                        // a status record.
                        Vehicle V = VG.EditVehicle(list.Vehicle_SNO);
                        if (V != null)
                        {
                            try
                            {
                                s_RegNo = list.Registration_No;
                                Vehicle_Name = V.Vehicle_Name;

                                TRS.Reason = "Successful";
                                url = "http://203.0.113.10/Epermit/Epermit.asmx/cmvrs_veh_det";
                                encoding = new ASCIIEncoding();
                                postBytes = encoding.GetBytes("RegNo=" + s_RegNo);
                                var request = (HttpWebRequest)WebRequest.Create(url);
                                request.ContentType = "application/x-www-form-urlencoded";
                                request.Method = "POST";
                                request.ContentLength = postBytes.Length;
                                requestStream = request.GetRequestStream();
                                requestStream.Write(postBytes, 0, postBytes.Length);
                                requestStream.Close();
                                response = (HttpWebResponse)request.GetResponse();
                                reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                                responseFromServer = reader.ReadToEnd();
                                response.Close();
                                reader.Close();
                            }
                            catch
                            {
                                flagp = false;
                                flag = false;
                                errmessgae = "Presently webservice is down, Please try after some time";
                                break;
                            }
                            xml = new XmlDocument();
                            xml.XmlResolver = null;
                            try
                            {
                                xml.LoadXml(responseFromServer);
                                TRS.Reg_No = s_RegNo;
                                TRS.App_No = NP.Permit_Application_No;
                                TRS.Status = "Successful";
                                TRS.Reason = "Successful";
                                TinNumber = xml.SelectSingleNode("//Table/RegistrationNo").InnerText;
                                bodytype = xml.SelectSingleNode("//Table/BodyType").InnerText;
                                // The escort's stored vehicle name must equal the body type
                                // returned by the service. A mismatch marks the escort
                                // unsuccessful but leaves flag set.
                                if (Vehicle_Name != bodytype)
                                {
                                    errmessgae = "Escort vehicle body type is not matched, please re-enter escort vehicles number";
                                    TRS.Status = "Unsuccessful";
                                    TRS.Reason = "Escort vehicle body type is not matched, please re-enter escort vehicles number";
                                }
                            }
                            catch
                            {
                                // Parse failures for escorts are recorded but do not clear flag,
                                // so they do not block storing the vehicle details.
                                errmessgae = "Escort vehicle number not registered under this Transporter";
                                TRS.Status = "Unsuccessful";
                                TRS.Reason = "Escort vehicle number not registered under this Transporter";
                            }
                            TRS.AddTRA_Sta(TRS);
                        }
                    }
                }
                // The vehicle details are stored only when every main-vehicle check passed and no
                // service call failed.
                if (flag)
                {
                    TI.AddTRI(TI);
                }
                // On a service outage the user sees the alert and stays on the page; otherwise the
                // page reloads with the ID encrypted in the query string.
                if (!flagp)
                {
                    Alert1(this.Page, errmessgae);
                    return;
                }
                Response.Redirect("ViewComments.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(pID.ToString()));
            }
        }

        #endregion Registration Status of VA application

        #region Weight PDF

        /// <summary>
        /// Sends the application's weight document named by the link text. When a content type is
        /// stored, the file is read fully and shown inline; otherwise it is sent as an octet-stream
        /// download through TransmitFile.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            NewPermit NP = new NewPermit();
            NewPermit PDF = NP.GePDetails(this.pID);
            if (PDF != null)
            {
                // Each document type sits in its own subfolder under f_Path, and the link text is
                // the file name inside it.
                string strFile = this.f_Path + "/Weight/";
                // ResolveDocumentPath throws before anything is written if the name leads outside
                // the folder.
                string filePath = ResolveDocumentPath(strFile, this.lnkTan.Text);
                this.Response.Clear();
                if (PDF.Weight_CT != null)
                {
                    this.Response.ContentType = PDF.Weight_CT;
                    Response.AddHeader("content-disposition",
                       "inline;filename=" + this.lnkTan.Text);
                    // ReadAllBytes loads the whole file into memory and throws if it is missing.
                    byte[] data1 = File.ReadAllBytes(filePath);
                    this.Response.BinaryWrite(data1);
                }
                else
                {
                    this.Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition",
                       "attachment;filename=" + this.lnkTan.Text);
                    // TransmitFile writes the file to the response without buffering it in managed
                    // memory.
                    this.Response.TransmitFile(filePath);
                }
                // Ending the response stops page rendering, so no page markup follows the file
                // bytes.
                this.Response.End();
            }
        }

        #endregion Weight PDF

        #region Tanzania Police PDF

        /// <summary>
        /// Same download flow as lnkTan_Click, using the Police subfolder and Police_CT for the
        /// inline content type.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            NewPermit NP = new NewPermit();
            NewPermit PDP = NP.GePDetails(this.pID);
            if (PDP != null)
            {
                string strFile = this.f_Path + "/Police/";
                string filePath = ResolveDocumentPath(strFile, this.lnkPolice.Text);
                this.Response.Clear();
                if (PDP.Police_CT != null)
                {
                    this.Response.ContentType = PDP.Police_CT;
                    Response.AddHeader("content-disposition",
                       "inline;filename=" + this.lnkPolice.Text);
                    byte[] data2 = File.ReadAllBytes(filePath);
                    this.Response.BinaryWrite(data2);
                }
                else
                {
                    this.Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition",
                       "attachment;filename=" + this.lnkPolice.Text);
                    this.Response.TransmitFile(filePath);
                }
                this.Response.End();
            }
        }

        #endregion Tanzania Police PDF

        #region Tanesco PDF

        /// <summary>
        /// Same download flow as lnkTan_Click, using the Tanesco subfolder and Tanesco_CT.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            NewPermit NP = new NewPermit();
            NewPermit PDT = NP.GePDetails(this.pID);
            if (PDT != null)
            {
                string strFile = this.f_Path + "/Tanesco/";
                string filePath = ResolveDocumentPath(strFile, this.lnkTanesco.Text);
                this.Response.Clear();
                if (PDT.Tanesco_CT != null)
                {
                    this.Response.ContentType = PDT.Tanesco_CT;
                    Response.AddHeader("content-disposition",
                       "inline;filename=" + this.lnkTanesco.Text);
                    byte[] data3 = File.ReadAllBytes(filePath);
                    this.Response.BinaryWrite(data3);
                }
                else
                {
                    this.Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition",
                       "attachment;filename=" + this.lnkTanesco.Text);
                    this.Response.TransmitFile(filePath);
                }
                this.Response.End();
            }
        }

        #endregion Tanesco PDF

        #region Route Survey PDF

        /// <summary>
        /// Same download flow as lnkTan_Click, using the Survey subfolder and Survey_CT.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            NewPermit NP = new NewPermit();
            NewPermit PRS = NP.GePDetails(this.pID);
            if (PRS != null)
            {
                string strFile = this.f_Path + "/Survey/";
                string filePath = ResolveDocumentPath(strFile, this.lnkRoute.Text);
                this.Response.Clear();
                if (PRS.Survey_CT != null)
                {
                    this.Response.ContentType = PRS.Survey_CT;
                    Response.AddHeader("content-disposition",
                       "inline;filename=" + this.lnkRoute.Text);
                    byte[] data4 = File.ReadAllBytes(filePath);
                    this.Response.BinaryWrite(data4);
                }
                else
                {
                    this.Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition",
                       "attachment;filename=" + this.lnkRoute.Text);
                    this.Response.TransmitFile(filePath);
                }
                this.Response.End();
            }
        }

        #endregion Route Survey PDF

        #region Advanced Payment PDF

        /// <summary>
        /// Same download flow as lnkTan_Click, using the Advg subfolder and Advg_CT.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            NewPermit NP = new NewPermit();
            NewPermit PA = NP.GePDetails(this.pID);
            if (PA != null)
            {
                string strFile = this.f_Path + "/Advg/";
                string filePath = ResolveDocumentPath(strFile, this.lnkAdvg.Text);
                this.Response.Clear();
                if (PA.Advg_CT != null)
                {
                    this.Response.ContentType = PA.Advg_CT;
                    Response.AddHeader("content-disposition",
                       "inline;filename=" + this.lnkAdvg.Text);
                    byte[] data5 = File.ReadAllBytes(filePath);
                    this.Response.BinaryWrite(data5);
                }
                else
                {
                    this.Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition",
                       "attachment;filename=" + this.lnkAdvg.Text);
                    this.Response.TransmitFile(filePath);
                }
                this.Response.End();
            }
        }

        #endregion Advanced Payment PDF

        /// <summary>
        /// Joins the folder and the file name, then accepts the result only if it is still inside
        /// the folder and names something below it. Otherwise it throws
        /// UnauthorizedAccessException.
        /// </summary>
        private static string ResolveDocumentPath(string folder, string fileName)
        {
            // Relative folders resolve against the process's current directory. Because folder
            // ends with "/", baseDir keeps its trailing separator, so a sibling such as "Weight2"
            // does not match the prefix.
            string baseDir = Path.GetFullPath(folder);
            string fullPath = Path.GetFullPath(folder + fileName);
            // For folder "docs/Weight/", the name "../x.pdf" resolves to ".../docs/x.pdf", which
            // lacks the prefix and is rejected. An empty name resolves to baseDir itself and is
            // rejected by the length test.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseDir.Length)
            {
                throw new UnauthorizedAccessException("The requested document is outside the document folder.");
            }
            return fullPath;
        }

        #region Create Vehicle Weights

        protected void lnkAddSch_Click(object sender, EventArgs e)
        {
            // The application ID is passed encrypted in the query string, as on the other
            // redirects here.
            Response.Redirect("VASchedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }

        #endregion Create Vehicle Weights

        #region Escort Page

        protected void lnkEmpSch_Click(object sender, EventArgs e)
        {
            this.Response.Redirect("VAESchedules.aspx?pID=" + Utility.GetEncryptedData(this.pID.ToString()));
        }

        #endregion Escort Page

        #region Route file upload validation

        /// <summary>
        /// Rejects route uploads larger than 20971520 bytes (20 × 1024 × 1024). An empty upload has
        /// zero bytes and passes.
        /// </summary>
        protected void cvRoute_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (this.fuRoute.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        #endregion Route file upload validation

        #region ALE Submit Btn

        /// <summary>
        /// Forwards the application, records the user's comment with a designation chosen from the
        /// session and application status, updates the application status and sends an SMS. It then
        /// returns to the dashboard, or writes the error message to the response if a step fails.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The forward button is disabled before any work starts.
                    btnFALE.Enabled = false;
                    AddComments comm = new AddComments();
                    NewPermit nPer = new NewPermit();
                    ApplicationStatus aSta = new ApplicationStatus();
                    UserDetails uD = new UserDetails();
                    string Emp_Stats = "";
                    long cStatus = 0;
                    // Session["Status"] must hold an integer status; it is compared with the
                    // application's current status ID, which stays 0 when no status is found.
                    long Status = int.Parse(Session["Status"].ToString());
                    NewPermit Nm = nPer.GetStatus(pID);
                    if (Nm != null)
                    {
                        cStatus = Nm.StatusID;
                    }
                    UserDetails U = uD.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (U != null)
                    {
                        Emp_Stats = U.Emp_Status;
                        // Only Active employees may act whatever the status. Inactive, other or
                        // missing assignment records are sent to the dashboard when the
                        // application's status differs from the session's.
                        switch (Emp_Stats)
                        {
                            case "Active":
                                break;
                            case "InActive":
                                if (cStatus != Status)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                            default:
                                if (cStatus != Status)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (cStatus != Status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    // The permit details are read before the status update, and their application
                    // and transporter numbers are copied into the comment.
                    NewPermit NPN = nPer.GePDetails(this.pID);
                    nPer.Application_No = pID;
                    nPer.Status = "Forward to ALE";
                    nPer.UpdateStatus(nPer);
                    comm.Emp_Detail_ID = (long)Session["EID"];
                    comm.Application_No = NPN.Application_No;
                    comm.Transporter_ID = NPN.Transporter_ID;
                    // The comment text is HTML-encoded before storage so it can be shown as text
                    // in a page.
                    comm.Comments = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    comm.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // pID is cast to int and back to long, so the value must fit in an int.
                    NewPermit Ne = nPer.GetStatus((long)(int)pID);
                    if (Ne != null)
                    {
                        designation = Ne.Designation;
                    }
                    // desg must equal the designation tied to the application's current status for
                    // the session designation to be used as is.
                    result = System.String.Equals(desg, designation);
                    if (result)
                    {
                        comm.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            comm.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // Otherwise the comment is signed as acting for the status
                            // designation: a status designation of "Director" gives "Acting
                            // Director". Ne must be non-null here, or this throws and the catch
                            // writes the message.
                            comm.Designation = "Acting " + Ne.Designation;
                        }
                    }

                    comm.Status = "Forward to ALE";
                    // The comment is stored with status ID 1, while the application status record
                    // below uses status ID 2.
                    comm.Status_ID = 1;
                    comm.Comments_Given = "ALC";
                    comm.Comments_From = "Applicant";
                    // The unboxing cast needs Session["EID"] to hold a long, while the assignment
                    // lookup above parses the same value as an int.
                    comm.AuditBy = (long)Session["EID"];
                    comm.InsertComments(comm);
                    aSta.Application_No = (long)(int)pID;
                    aSta.Status = "ALE";
                    aSta.Status_ID = 2L;
                    aSta.Comments_From = dnation;
                    aSta.Comments_Forward = "yes";
                    aSta.AuditBy = (long)Session["EID"];
                    aSta.UpdateComments(aSta);
                    // Send SMS notification to ALE
                    try
                    {
                        // The SMS is sent only when gateway settings exist, the recipient has a
                        // mobile number and template "2" is valid.
                        S_SMS SM = smss.getSMSText();
                        if (SM != null)
                        {
                            UserDetails sd = uD.GetMobile("ALE");
                            SText smtxt = smst.GetSMST("2");
                            bool Flag = smst.ValidateSMSText("2");
                            if (string.IsNullOrEmpty(sd.Mobile_Number) != true && Flag == true)
                            {
                                string UserName;
                                string Password;
                                string SourceAddress;
                                string SMSService;
                                string Message;
                                string MSISDN;
                                UserName = SM.UserName;
                                // The stored password goes through Utility.DecodeFrom64 before it
                                // is passed to the gateway.
                                Password = Utility.DecodeFrom64(SM.PWD);
                                SourceAddress = SM.From_Address;
                                Message = "Application No : " + NPN.Permit_Application_No + " " + smtxt.E_Text;
                                MSISDN = sd.Mobile_Number;
                                // The check uses Contains, so a number holding "255" anywhere is
                                // sent unchanged; any other number gets "255" prepended.
                                if (MSISDN.Contains("255") == false)
                                {
                                    MSISDN = "255" + MSISDN;
                                }
                                SMSService = SM.Mobile_Service;
                                // Any SMS error is swallowed by the empty catch, so a failed
                                // message does not stop the redirect.
                                SMSGateway.PushSMS(Password, UserName, SourceAddress, SMSService, Message, MSISDN);
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Reached after the status, comment and SMS steps; errors in the earlier steps
                    // skip this redirect and go to the catch below.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // The exception message is written into the response instead of showing a
                    // separate error page.
                    Response.Write(ex.Message);
                }
            }
        }

        #endregion ALE Submit Btn
    }
}
