using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>
    /// A permit application (table permit_apply): Application_No is its id, Permit_Application_No the
    /// number shown to people; Status its state ("Process", "Approved for Payment", "Issued Permit", ...),
    /// Audit_Date the time of its last change of state.
    /// </summary>
    public class NewPermit
    {
        public long Application_No { get; set; }
        public string Permit_Application_No { get; set; }
        public long Transporter_ID { get; set; }
        public DateTime Posted_Date { get; set; }
        public DateTime Application_Date { get; set; }
        public string Status { get; set; }
        public long StatusID { get; set; }
        public string Designation { get; set; }
        public string Desig_Status { get; set; }
        public long Cargo_Name { get; set; }
        public string Cargo_Type { get; set; }
        public string Cargo_Details { get; set; }
        public string CargoLoad { get; set; }
        public long CargoLoadNo { get; set; }
        public string LoadCat { get; set; }
        public long LoadNo { get; set; }
        public string Axel_Configuration { get; set; }
        public decimal Total_Length { get; set; }
        public decimal Total_Width { get; set; }
        public decimal Total_Height { get; set; }
        public long Total_Weight { get; set; }
        public long Mass_Weight { get; set; }
        public string Route_From { get; set; }
        public string Route_To { get; set; }
        public string Route_Via { get; set; }
        public DateTime Date_Transport { get; set; }
        public DateTime? To_Transport { get; set; }
        public string Truck_Type { get; set; }
        public string Trailer_No { get; set; }
        public string Torre_Regno { get; set; }
        public long No_Vehicles { get; set; }
        public long No_Of_Escor_Veh { get; set; }
        public string Escort_Veh_No1 { get; set; }
        public string Escort_Veh_No2 { get; set; }
        public long No_Polices { get; set; }
        public string OwnHire { get; set; }
        public string Hauler_Name { get; set; }
        public string Hauler_Street { get; set; }
        public string Hauler_City { get; set; }
        public string Hauler_Country { get; set; }
        public string Hauler_Zip { get; set; }
        public string Hauler_Telephone { get; set; }
        public string Hauler_Fax { get; set; }
        public string Hauler_Email { get; set; }
        public string Tanesco_Required { get; set; }
        public string Letter_Trafic_Police { get; set; }
        public string Survey_Route_Report { get; set; }
        public string Weight_Ticket { get; set; }
        public string Cargo_Drawings { get; set; }
        public string Advertisement { get; set; }
        public string Hire_FileName { get; set; }
        public string Mas_FileName { get; set; }
        public string Indivi_FileName { get; set; }
        public string ALE_FileName { get; set; }
        public string Desig_FileName { get; set; }
        public string Advg_CT { get; set; }
        public string ALE_CT { get; set; }
        public string Desig_CT { get; set; }
        public string Drawings_CT { get; set; }
        public string Hire_CT { get; set; }
        public string Indivi_CT { get; set; }
        public string Mas_CT { get; set; }
        public string Police_CT { get; set; }
        public string Survey_CT { get; set; }
        public string Tanesco_CT { get; set; }
        public string Weight_CT { get; set; }
        public long AuditBy { get; set; }
        public DateTime Audit_Date { get; set; }

        /// <summary>An application's columns under the property names.</summary>
        const string Select = "SELECT p.permit_app_no AS permit_application_no, p.axle_configuration AS axel_configuration, p.* FROM permit_apply p ";

        /// <summary>Marks unpaid invoices older than the validity days of the setup (table invoice_days) as expired.</summary>
        const string ExpiredInvoice = "UPDATE permit_apply p JOIN permit_invoice i ON i.permit_app_no = p.permit_app_no SET p.status = 'Invoice Expired', p.audit_date = NOW(), i.status = 'Expired' "
            + "WHERE p.status = 'Approved for Payment' AND i.submit_date < NOW() - INTERVAL (SELECT days FROM invoice_days WHERE history IS NULL OR history != 'yes' ORDER BY sno DESC LIMIT 1) DAY";

        /// <summary>The applications waiting for a control number, or null.</summary>
        public List<NewPermit> GetControl()
        {
            // The aliases in Select exist because permit_app_no and axle_configuration (spelled
            // axel in the property) differ from their property names. p.* brings in the other
            // columns.
            return DBHelper.List<NewPermit>(Select + "WHERE p.status = 'Waiting for Control No' ORDER BY p.application_no");
        }

        /// <summary>Marks unpaid invoices past their validity as expired, for all transporters.</summary>
        public void UpdateInvoiceStatus_Admin()
        {
            // Only applications still 'Approved for Payment' expire, and both the application and
            // its invoice change. The validity is the days of the newest invoice_days row not
            // marked history 'yes'. With 7 days, an invoice submitted 8 days ago expires. When no
            // such row exists the interval is NULL and nothing expires.
            DBHelper.Execute(ExpiredInvoice);
        }

        /// <summary>Marks one transporter's unpaid invoices past their validity as expired.</summary>
        public void UpdateInvoiceStatus(long transporterId)
        {
            // The filter is appended to ExpiredInvoice, which works only while that text ends with
            // its WHERE condition.
            DBHelper.Execute(ExpiredInvoice + " AND p.transporter_id = @t", "@t", transporterId);
        }

        /// <summary>The number of applications that reached a status since a date.</summary>
        public long GetAPPC(DateTime from, string status)
        {
            // Applications never moved by UpdateStatus have no audit_date and count by their
            // filing time. "from" is compared with its time of day and is not cut to midnight.
            return DBHelper.Count("SELECT COUNT(*) FROM permit_apply WHERE status = @s AND COALESCE(audit_date, posted_date) >= @d", "@s", status, "@d", from);
        }

        /// <summary>As GetAPPC, for one transporter.</summary>
        public long GetAPPCT(DateTime from, string status, long transporterId)
        {
            return DBHelper.Count("SELECT COUNT(*) FROM permit_apply WHERE status = @s AND COALESCE(audit_date, posted_date) >= @d AND transporter_id = @t",
                "@s", status, "@d", from, "@t", transporterId);
        }

        /// <summary>The applications on the desks of the given status codes (comma-separated), or null.</summary>
        public List<NewPermit> CheckPDetails(string statusCodes)
        {
            // FIND_IN_SET does not trim, so spaces are removed first: "3, 5" becomes "3,5". A null
            // list becomes empty and matches nothing.
            return DBHelper.List<NewPermit>(Select + "JOIN application_status s ON s.application_no = p.application_no WHERE FIND_IN_SET(s.status_id, @c) ORDER BY p.application_no DESC",
                "@c", (statusCodes ?? string.Empty).Replace(" ", string.Empty));
        }

        /// <summary>The applications on the desk of one status code, or null.</summary>
        public List<NewPermit> CheckPDetails_I(string statusCode)
        {
            return DBHelper.List<NewPermit>(Select + "JOIN application_status s ON s.application_no = p.application_no WHERE s.status_id = @c ORDER BY p.application_no DESC", "@c", statusCode);
        }

        /// <summary>One application by its id, or null.</summary>
        public NewPermit GePDetails(long applicationNo)
        {
            return DBHelper.One<NewPermit>(Select + "WHERE p.application_no = @a", "@a", applicationNo);
        }

        /// <summary>One application by its number, or null.</summary>
        public NewPermit GetPermitID(string permitApplicationNo)
        {
            return DBHelper.One<NewPermit>(Select + "WHERE p.permit_app_no = @a", "@a", permitApplicationNo);
        }

        /// <summary>An application's status and its desk: StatusID the desk's status code, Designation whose desk it is (application_status), or null.</summary>
        public NewPermit GetStatus(long applicationNo)
        {
            // The outer join still returns an application that has no application_status row, just
            // without desk values.
            return DBHelper.One<NewPermit>("SELECT p.application_no, p.permit_app_no AS permit_application_no, p.status, s.status_id AS statusid, s.status AS designation FROM permit_apply p "
                + "LEFT JOIN application_status s ON s.application_no = p.application_no WHERE p.application_no = @a", "@a", applicationNo);
        }

        /// <summary>A transporter's applications, or everyone's when no transporter is given (empty when none).</summary>
        public List<NewPermit> GetAllApplications(long? transporterId)
        {
            // A null transporterId turns the filter off.
            return DBHelper.ListOrEmpty<NewPermit>(Select + "WHERE @t IS NULL OR p.transporter_id = @t ORDER BY p.application_no DESC", "@t", transporterId);
        }

        /// <summary>Cancels an application and its invoice.</summary>
        public void UpdateInvoice_Cancel1(NewPermit np)
        {
            // Both the application and all of its invoices become 'Cancelled', but only the
            // application gets a new audit_date.
            DBHelper.Execute("UPDATE permit_apply SET status = 'Cancelled', audit_date = NOW() WHERE permit_app_no = @a", "@a", np.Permit_Application_No);
            DBHelper.Execute("UPDATE permit_invoice SET status = 'Cancelled' WHERE permit_app_no = @a", "@a", np.Permit_Application_No);
        }
    

        /// <summary>
        /// An unset DateTime is DateTime.MinValue. It is stored as NULL rather than as that date.
        /// </summary>
        static object DateOrNull(DateTime d)
        {
            return d == DateTime.MinValue ? (object)null : d;
        }

        static object DateOrNull(DateTime? d)
        {
            // Both null and DateTime.MinValue become NULL.
            return d.HasValue ? DateOrNull(d.Value) : null;
        }

        /// <summary>Files an application; gives its id.</summary>
        public long AddPermit(NewPermit x)
        {
            // posted_date comes from the database clock and audit_date is left unset, which is why
            // the counts fall back to posted_date. The ALE and designation documents are not part
            // of filing; UpdateALE and UpdateTransDoc attach them later.
            return DBHelper.Insert("INSERT INTO permit_apply (permit_app_no, transporter_id, application_date, status, statusid, designation, cargo_name, cargo_type, cargo_details, cargoload, cargoloadno, loadcat, loadno, axle_configuration, total_length, total_width, total_height, total_weight, mass_weight, route_from, route_to, route_via, date_transport, to_transport, truck_type, trailer_no, torre_regno, no_vehicles, no_of_escor_veh, escort_veh_no1, escort_veh_no2, no_polices, ownhire, hauler_name, hauler_street, hauler_city, hauler_country, hauler_zip, hauler_telephone, hauler_fax, hauler_email, tanesco_required, letter_trafic_police, survey_route_report, weight_ticket, cargo_drawings, advertisement, hire_filename, mas_filename, indivi_filename, advg_ct, drawings_ct, hire_ct, indivi_ct, mas_ct, police_ct, survey_ct, tanesco_ct, weight_ct, audit_by, posted_date) VALUES (@permit_app_no, @transporter_id, @application_date, @status, @statusid, @designation, @cargo_name, @cargo_type, @cargo_details, @cargoload, @cargoloadno, @loadcat, @loadno, @axle_configuration, @total_length, @total_width, @total_height, @total_weight, @mass_weight, @route_from, @route_to, @route_via, @date_transport, @to_transport, @truck_type, @trailer_no, @torre_regno, @no_vehicles, @no_of_escor_veh, @escort_veh_no1, @escort_veh_no2, @no_polices, @ownhire, @hauler_name, @hauler_street, @hauler_city, @hauler_country, @hauler_zip, @hauler_telephone, @hauler_fax, @hauler_email, @tanesco_required, @letter_trafic_police, @survey_route_report, @weight_ticket, @cargo_drawings, @advertisement, @hire_filename, @mas_filename, @indivi_filename, @advg_ct, @drawings_ct, @hire_ct, @indivi_ct, @mas_ct, @police_ct, @survey_ct, @tanesco_ct, @weight_ct, @audit_by, NOW())",
                "@permit_app_no", x.Permit_Application_No, "@transporter_id", x.Transporter_ID, "@application_date", DateOrNull(x.Application_Date), "@status", x.Status, "@statusid", x.StatusID, "@designation", x.Designation, "@cargo_name", x.Cargo_Name, "@cargo_type", x.Cargo_Type, "@cargo_details", x.Cargo_Details, "@cargoload", x.CargoLoad, "@cargoloadno", x.CargoLoadNo, "@loadcat", x.LoadCat, "@loadno", x.LoadNo, "@axle_configuration", x.Axel_Configuration, "@total_length", x.Total_Length, "@total_width", x.Total_Width, "@total_height", x.Total_Height, "@total_weight", x.Total_Weight, "@mass_weight", x.Mass_Weight, "@route_from", x.Route_From, "@route_to", x.Route_To, "@route_via", x.Route_Via, "@date_transport", DateOrNull(x.Date_Transport), "@to_transport", DateOrNull(x.To_Transport), "@truck_type", x.Truck_Type, "@trailer_no", x.Trailer_No, "@torre_regno", x.Torre_Regno, "@no_vehicles", x.No_Vehicles, "@no_of_escor_veh", x.No_Of_Escor_Veh, "@escort_veh_no1", x.Escort_Veh_No1, "@escort_veh_no2", x.Escort_Veh_No2, "@no_polices", x.No_Polices, "@ownhire", x.OwnHire, "@hauler_name", x.Hauler_Name, "@hauler_street", x.Hauler_Street, "@hauler_city", x.Hauler_City, "@hauler_country", x.Hauler_Country, "@hauler_zip", x.Hauler_Zip, "@hauler_telephone", x.Hauler_Telephone, "@hauler_fax", x.Hauler_Fax, "@hauler_email", x.Hauler_Email, "@tanesco_required", x.Tanesco_Required, "@letter_trafic_police", x.Letter_Trafic_Police, "@survey_route_report", x.Survey_Route_Report, "@weight_ticket", x.Weight_Ticket, "@cargo_drawings", x.Cargo_Drawings, "@advertisement", x.Advertisement, "@hire_filename", x.Hire_FileName, "@mas_filename", x.Mas_FileName, "@indivi_filename", x.Indivi_FileName, "@advg_ct", x.Advg_CT, "@drawings_ct", x.Drawings_CT, "@hire_ct", x.Hire_CT, "@indivi_ct", x.Indivi_CT, "@mas_ct", x.Mas_CT, "@police_ct", x.Police_CT, "@survey_ct", x.Survey_CT, "@tanesco_ct", x.Tanesco_CT, "@weight_ct", x.Weight_CT, "@audit_by", x.AuditBy);
        }

        /// <summary>Changes an application's details and status (by its id).</summary>
        public void UpdatePermit(NewPermit x)
        {
            // The number, transporter, status code and posted date stay as filed. Status changes
            // here without a new audit_date, unlike UpdateStatus, so Audit_Date keeps the time of
            // the last UpdateStatus.
            DBHelper.Execute("UPDATE permit_apply SET application_date = @application_date, status = @status, designation = @designation, cargo_name = @cargo_name, cargo_type = @cargo_type, cargo_details = @cargo_details, cargoload = @cargoload, cargoloadno = @cargoloadno, loadcat = @loadcat, loadno = @loadno, axle_configuration = @axle_configuration, total_length = @total_length, total_width = @total_width, total_height = @total_height, total_weight = @total_weight, mass_weight = @mass_weight, route_from = @route_from, route_to = @route_to, route_via = @route_via, date_transport = @date_transport, to_transport = @to_transport, truck_type = @truck_type, trailer_no = @trailer_no, torre_regno = @torre_regno, no_vehicles = @no_vehicles, no_of_escor_veh = @no_of_escor_veh, escort_veh_no1 = @escort_veh_no1, escort_veh_no2 = @escort_veh_no2, no_polices = @no_polices, ownhire = @ownhire, hauler_name = @hauler_name, hauler_street = @hauler_street, hauler_city = @hauler_city, hauler_country = @hauler_country, hauler_zip = @hauler_zip, hauler_telephone = @hauler_telephone, hauler_fax = @hauler_fax, hauler_email = @hauler_email, tanesco_required = @tanesco_required, letter_trafic_police = @letter_trafic_police, survey_route_report = @survey_route_report, weight_ticket = @weight_ticket, cargo_drawings = @cargo_drawings, advertisement = @advertisement, hire_filename = @hire_filename, mas_filename = @mas_filename, indivi_filename = @indivi_filename, advg_ct = @advg_ct, drawings_ct = @drawings_ct, hire_ct = @hire_ct, indivi_ct = @indivi_ct, mas_ct = @mas_ct, police_ct = @police_ct, survey_ct = @survey_ct, tanesco_ct = @tanesco_ct, weight_ct = @weight_ct, audit_by = @audit_by WHERE application_no = @id",
                "@application_date", DateOrNull(x.Application_Date), "@status", x.Status, "@designation", x.Designation, "@cargo_name", x.Cargo_Name, "@cargo_type", x.Cargo_Type, "@cargo_details", x.Cargo_Details, "@cargoload", x.CargoLoad, "@cargoloadno", x.CargoLoadNo, "@loadcat", x.LoadCat, "@loadno", x.LoadNo, "@axle_configuration", x.Axel_Configuration, "@total_length", x.Total_Length, "@total_width", x.Total_Width, "@total_height", x.Total_Height, "@total_weight", x.Total_Weight, "@mass_weight", x.Mass_Weight, "@route_from", x.Route_From, "@route_to", x.Route_To, "@route_via", x.Route_Via, "@date_transport", DateOrNull(x.Date_Transport), "@to_transport", DateOrNull(x.To_Transport), "@truck_type", x.Truck_Type, "@trailer_no", x.Trailer_No, "@torre_regno", x.Torre_Regno, "@no_vehicles", x.No_Vehicles, "@no_of_escor_veh", x.No_Of_Escor_Veh, "@escort_veh_no1", x.Escort_Veh_No1, "@escort_veh_no2", x.Escort_Veh_No2, "@no_polices", x.No_Polices, "@ownhire", x.OwnHire, "@hauler_name", x.Hauler_Name, "@hauler_street", x.Hauler_Street, "@hauler_city", x.Hauler_City, "@hauler_country", x.Hauler_Country, "@hauler_zip", x.Hauler_Zip, "@hauler_telephone", x.Hauler_Telephone, "@hauler_fax", x.Hauler_Fax, "@hauler_email", x.Hauler_Email, "@tanesco_required", x.Tanesco_Required, "@letter_trafic_police", x.Letter_Trafic_Police, "@survey_route_report", x.Survey_Route_Report, "@weight_ticket", x.Weight_Ticket, "@cargo_drawings", x.Cargo_Drawings, "@advertisement", x.Advertisement, "@hire_filename", x.Hire_FileName, "@mas_filename", x.Mas_FileName, "@indivi_filename", x.Indivi_FileName, "@advg_ct", x.Advg_CT, "@drawings_ct", x.Drawings_CT, "@hire_ct", x.Hire_CT, "@indivi_ct", x.Indivi_CT, "@mas_ct", x.Mas_CT, "@police_ct", x.Police_CT, "@survey_ct", x.Survey_CT, "@tanesco_ct", x.Tanesco_CT, "@weight_ct", x.Weight_CT, "@audit_by", x.AuditBy, "@id", x.Application_No);
        }

        /// <summary>The highest application id so far (0 when none).</summary>
        public long GetLastInsertedId()
        {
            // COALESCE gives 0 on an empty table instead of NULL.
            return DBHelper.Count("SELECT COALESCE(MAX(application_no), 0) FROM permit_apply");
        }

        /// <summary>Moves an application to a new status.</summary>
        public void UpdateStatus(NewPermit x)
        {
            // GetAPPC, GetAPPCT and the GetNotify lists rely on the audit_date set here.
            DBHelper.Execute("UPDATE permit_apply SET status = @s, audit_date = NOW() WHERE application_no = @id", "@s", x.Status, "@id", x.Application_No);
        }

        /// <summary>Replaces the route survey report of an application.</summary>
        public void UpdateRoutePermit(NewPermit x)
        {
            DBHelper.Execute("UPDATE permit_apply SET survey_route_report = @r, survey_ct = @c WHERE application_no = @id", "@r", x.Survey_Route_Report, "@c", x.Survey_CT, "@id", x.Application_No);
        }

        /// <summary>Attaches the engineer's document to an application.</summary>
        public void UpdateALE(NewPermit x)
        {
            // The row is found by the application number, unlike most updates here, which use the
            // id.
            DBHelper.Execute("UPDATE permit_apply SET ale_filename = @f, ale_ct = @c WHERE permit_app_no = @a", "@f", x.ALE_FileName, "@c", x.ALE_CT, "@a", x.Permit_Application_No);
        }

        /// <summary>Attaches a document for the transporter, with the designation that gave it.</summary>
        public void UpdateTransDoc(NewPermit x)
        {
            DBHelper.Execute("UPDATE permit_apply SET desig_filename = @f, desig_ct = @c, desig_status = @d WHERE application_no = @id",
                "@f", x.Desig_FileName, "@c", x.Desig_CT, "@d", x.Desig_Status, "@id", x.Application_No);
        }

        /// <summary>True when a document for the transporter is attached to the application.</summary>
        public bool ValidateTransDoc(long applicationNo)
        {
            // Only desig_filename is checked; desig_ct and desig_status are not.
            return DBHelper.Exists("SELECT application_no FROM permit_apply WHERE application_no = @a AND desig_filename IS NOT NULL", "@a", applicationNo);
        }

        /// <summary>One application by its id, or null.</summary>
        public NewPermit GetAppNo(long applicationNo)
        {
            // Runs the same query as GePDetails.
            return GePDetails(applicationNo);
        }

        /// <summary>One application by its id (its transporter), or null.</summary>
        public NewPermit GetTPNo(long applicationNo)
        {
            return GePDetails(applicationNo);
        }

        /// <summary>One application by its number (its id and transporter), or null.</summary>
        public NewPermit GetTID(string permitApplicationNo)
        {
            return GetPermitID(permitApplicationNo);
        }

        /// <summary>True when an application uses this vehicle type (its id, or its name as the older screens pass it) with this axle configuration.</summary>
        public bool ValidateAxelPermit(string vehicleType, string axleConfiguration)
        {
            // The subquery turns a vehicle name into the snos it may be stored as, while a value
            // that is already an sno matches directly.
            return DBHelper.Exists("SELECT application_no FROM permit_apply WHERE (cargo_type = @v OR cargo_type IN (SELECT vehicle_sno FROM permit_vehicle WHERE vehicle_name = @v)) AND axle_configuration = @a", "@v", vehicleType, "@a", axleConfiguration);
        }

        /// <summary>True when an application's width falls in the dimensions category.</summary>
        public bool ValidateCategory(long categoryId)
        {
            // BETWEEN includes both ends, so a width of 3.5 falls in both a 3–3.5 and a 3.5–4
            // category.
            return DBHelper.Exists("SELECT p.application_no FROM permit_apply p JOIN dimensions_category_master d ON p.total_width BETWEEN d.width_from AND d.width_to WHERE d.sno = @c", "@c", categoryId);
        }

        /// <summary>True when the application has an invoice that may still be cancelled (neither paid nor cancelled).</summary>
        public bool ValidateInvoice_Status(string permitApplicationNo)
        {
            // A NULL status has to be tested separately, because NOT IN yields NULL for it and
            // would drop the row.
            return DBHelper.Exists("SELECT sno FROM permit_invoice WHERE permit_app_no = @a AND (status IS NULL OR status NOT IN ('Paid', 'Cancelled'))", "@a", permitApplicationNo);
        }

        /// <summary>Cancels an application's invoice (the gateway cancelled the bill).</summary>
        public void UpdateInvoice_Cancel(NewPermit np)
        {
            // Cancels the application as well as its invoices.
            UpdateInvoice_Cancel1(np);
        }

        /// <summary>The numbers of the applications with an invoice, starting with the given text.</summary>
        public List<string> GetTrans_Invoice(string prefix)
        {
            List<string> list = new List<string>();
            // The prefix is matched with LIKE, so a '%' or '_' in it acts as a wildcard, and a
            // null prefix matches every number. DISTINCT lists an application once however many
            // invoices it has.
            foreach (DataRow row in DBHelper.Table("SELECT DISTINCT permit_app_no FROM permit_invoice WHERE permit_app_no LIKE @p ORDER BY permit_app_no", "@p", prefix + "%").Rows)
            {
                list.Add(row[0].ToString());
            }
            return list;
        }

        /// <summary>The applications a designation has moved on (it commented on them), latest first.</summary>
        public List<NewPermit> OutboxPDetails(string designation)
        {
            // An application is listed once the designation has commented on it, whatever its
            // current desk.
            return DBHelper.List<NewPermit>(Select + "WHERE p.application_no IN (SELECT application_no FROM permit_comments WHERE designation = @d) ORDER BY p.application_no DESC", "@d", designation);
        }

        /// <summary>An application list with the transporter's and the cargo's names.</summary>
        const string Rows = "SELECT p.application_no AS Application_No, p.permit_app_no AS Permit_Application_No, p.posted_date AS Posted_Date, COALESCE(t.transporter_name, t.contact_person) AS Transporter_Name, "
            + "c.cargo AS Cargo, p.cargo_details AS Cargo_Details, p.route_from AS Route_From, p.route_to AS Route_To, p.route_via AS Route_Via, p.total_weight AS Total_Weight, p.status AS Status, p.audit_date AS Audit_Date "
            + "FROM permit_apply p LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id LEFT JOIN cargo_names c ON c.sno = p.cargo_name ";

        /// <summary>The applications on one desk (status code).</summary>
        public DataTable CheckPDetails_DSE(int statusCode)
        {
            // The outer joins in Rows keep applications that have no transporter or cargo row,
            // leaving those names empty.
            return DBHelper.Table(Rows + "JOIN application_status s ON s.application_no = p.application_no WHERE s.status_id = @c ORDER BY p.application_no DESC", "@c", statusCode);
        }

        /// <summary>A transporter's applications (his inbox).</summary>
        public DataTable GetTPDetails_Inbox(long transporterId)
        {
            return DBHelper.Table(Rows + "WHERE p.transporter_id = @t ORDER BY p.application_no DESC", "@t", transporterId);
        }

        /// <summary>A transporter's applications returned to him for changes.</summary>
        public DataTable GetTPDetails_Inbox_Update(long transporterId)
        {
            return DBHelper.Table(Rows + "WHERE p.transporter_id = @t AND p.status = 'Return to Applicant' ORDER BY p.application_no DESC", "@t", transporterId);
        }

        public DataTable GetNotify_Return(long transporterId)
        {
            // Newest change of state first, so the most recently returned application leads.
            return DBHelper.Table(Rows + "WHERE p.transporter_id = @t AND p.status = 'Return to Applicant' ORDER BY p.audit_date DESC", "@t", transporterId);
        }

        public DataTable GetNotify_Approve(long transporterId)
        {
            return DBHelper.Table(Rows + "WHERE p.transporter_id = @t AND p.status = 'Approved for Payment' ORDER BY p.audit_date DESC", "@t", transporterId);
        }

        public DataTable GetNotify_Issue(long transporterId)
        {
            return DBHelper.Table(Rows + "WHERE p.transporter_id = @t AND p.status = 'Issued Permit' ORDER BY p.audit_date DESC", "@t", transporterId);
        }

        /// <summary>All applications.</summary>
        public DataTable GetATPDetails()
        {
            return DBHelper.Table(Rows + "ORDER BY p.application_no DESC");
        }

        /// <summary>All applications with their transporters.</summary>
        public DataTable GetTransView()
        {
            // Returns the same table as GetATPDetails.
            return GetATPDetails();
        }

        /// <summary>Each change of an application (Status_Flag I, U or D), from the audit rows the triggers of permit_apply write.</summary>
        const string AuditRows = "SELECT p.application_no AS Application_No, p.status_flag AS Status_Flag, p.permit_app_no AS Permit_Application_No, COALESCE(t.transporter_name, t.contact_person) AS Transporter_Name, "
            + "c.cargo AS Cargo, p.route_from AS Route_From, p.route_to AS Route_To, p.total_length AS Total_Length, p.total_width AS Total_Width, p.total_weight AS Total_Weight, p.status AS Status, p.changed_on AS Audit_Date "
            + "FROM permit_apply_audit p LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id LEFT JOIN cargo_names c ON c.sno = p.cargo_name ";

        /// <summary>The application changes, latest first.</summary>
        public DataTable GetTPDetails_Audit()
        {
            // Status_Flag and changed_on come from permit_apply_audit, and changed_on is shown as
            // Audit_Date.
            return DBHelper.Table(AuditRows + "ORDER BY p.changed_on DESC");
        }

        public DataTable GetTPDetails_Audit_Date(DateTime from, DateTime to)
        {
            // The end day counts whole, as in the other date ranges here.
            return DBHelper.Table(AuditRows + "WHERE p.changed_on >= @f AND p.changed_on < @t ORDER BY p.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The archive search: applications filed between two dates (if given) matching status, cargo, route start/end and number (if given).</summary>
        DataTable Archive(DateTime? from, DateTime? to, string status, string cargo, string routeFrom, string routeTo, string appNo)
        {
            // A null argument turns its filter off. Cargo and route texts match anywhere inside
            // the value, the number must match exactly, and dates go by filing time with the end
            // day taken whole. Giving a cargo drops applications that have no cargo row.
            return DBHelper.Table(Rows + "WHERE (@f IS NULL OR p.posted_date >= @f) AND (@t IS NULL OR p.posted_date < @t) AND (@s IS NULL OR p.status = @s) AND (@c IS NULL OR c.cargo LIKE @c) "
                + "AND (@rf IS NULL OR p.route_from LIKE @rf) AND (@rt IS NULL OR p.route_to LIKE @rt) AND (@a IS NULL OR p.permit_app_no = @a) ORDER BY p.application_no DESC",
                "@f", from.HasValue ? (object)from.Value.Date : null, "@t", to.HasValue ? (object)to.Value.Date.AddDays(1) : null, "@s", status,
                "@c", cargo == null ? null : "%" + cargo + "%", "@rf", routeFrom == null ? null : "%" + routeFrom + "%", "@rt", routeTo == null ? null : "%" + routeTo + "%", "@a", appNo);
        }

        /// <summary>
        /// Each wrapper passes null for the filters it does not use.
        /// </summary>
        public DataTable GetTPDetailsArcAdmin() { return Archive(null, null, null, null, null, null, null); }

        public DataTable GetTPDetailsArcAdmin_AppNo(string appNo) { return Archive(null, null, null, null, null, null, appNo); }

        public DataTable GetTPDetailsArcAdmin_Status(string status) { return Archive(null, null, status, null, null, null, null); }

        public DataTable GetTPDetailsArcAdmin_Cargo(string cargo) { return Archive(null, null, null, cargo, null, null, null); }

        public DataTable GetTPDetailsArcAdmin_F(string routeFrom) { return Archive(null, null, null, null, routeFrom, null, null); }

        public DataTable GetTPDetailsArcAdmin_T(string routeTo) { return Archive(null, null, null, null, null, routeTo, null); }

        public DataTable GetTPDetailsArcAdmin_FT(string routeFrom, string routeTo) { return Archive(null, null, null, null, routeFrom, routeTo, null); }

        public DataTable GetTPDetailsArcAdmin_Date(DateTime from, DateTime to) { return Archive(from, to, null, null, null, null, null); }

        public DataTable GetTPDetailsArcAdmin_Status_Date(DateTime from, DateTime to, string status) { return Archive(from, to, status, null, null, null, null); }

        public DataTable GetTPDetailsArcAdmin_Date_Cargo(DateTime from, DateTime to, string cargo) { return Archive(from, to, null, cargo, null, null, null); }

        public DataTable GetTPDetailsArcAdmin_Date_F(DateTime from, DateTime to, string routeFrom) { return Archive(from, to, null, null, routeFrom, null, null); }

        public DataTable GetTPDetailsArcAdmin_Date_T(DateTime from, DateTime to, string routeTo) { return Archive(from, to, null, null, null, routeTo, null); }

        public DataTable GetTPDetailsArcAdmin_Date_FT(DateTime from, DateTime to, string routeFrom, string routeTo) { return Archive(from, to, null, null, routeFrom, routeTo, null); }

        /// <summary>The applications filed between two dates, in the columns of the data-mining screen.</summary>
        public DataTable GePDetails_DMine(DateTime from, DateTime to)
        {
            // Truck_No joins the application's vehicle registrations with '/' and is null when it
            // has none. Applicant_Name falls back to the contact person.
            return DBHelper.Table("SELECT p.permit_app_no AS Permit_Application_No, p.cargo_type AS Cargo_Type, (SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = p.permit_app_no) AS Truck_No, "
                + "p.posted_date AS Application_Date, p.axle_configuration AS Axel_Configuration, p.total_height AS Total_Height, p.total_length AS Total_Length, p.total_width AS Total_Width, p.mass_weight AS Mass_Weight, "
                + "p.total_weight AS Total_Weight, p.cargo_details AS Cargo_Details, p.route_from AS Route_From, p.route_to AS Route_To, p.route_via AS Route_Via, p.cargoload AS CargoLoad, p.loadcat AS LoadCat, "
                + "COALESCE(t.transporter_name, t.contact_person) AS Applicant_Name, p.status AS Status FROM permit_apply p LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id "
                + "WHERE p.posted_date >= @f AND p.posted_date < @t ORDER BY p.application_no", "@f", from.Date, "@t", to.Date.AddDays(1));
        }
}
}
