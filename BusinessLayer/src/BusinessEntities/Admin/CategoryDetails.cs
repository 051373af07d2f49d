using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A dimensions category (by load width) and what an application in it needs (table dimensions_category_master).</summary>
    public class CategoryDetails
    {
        public long Dim_Cat_Sno { get; set; }
        public decimal Width_From { get; set; }
        public decimal Width_To { get; set; }
        public decimal Length_From { get; set; }
        public decimal Length_To { get; set; }
        public string Permit_Required { get; set; }
        public string Escort_Veh_Required { get; set; }
        public int No_Of_Escor_Veh { get; set; }
        public string Weight_Ticket { get; set; }
        public string Letter_Trafic_Police { get; set; }
        public string Survey_Route_Report { get; set; }
        public string Advertisement { get; set; }
        public long AuditBy { get; set; }

        public void AddCategory(CategoryDetails x)
        {
            DBHelper.Execute("INSERT INTO dimensions_category_master (width_from, width_to, length_from, length_to, permit_required, escort_veh_required, no_of_escor_veh, weight_ticket, letter_trafic_police, survey_route_report, advertisement, audit_by, audit_date) VALUES (@width_from, @width_to, @length_from, @length_to, @permit_required, @escort_veh_required, @no_of_escor_veh, @weight_ticket, @letter_trafic_police, @survey_route_report, @advertisement, @audit_by, NOW())", "@width_from", x.Width_From, "@width_to", x.Width_To, "@length_from", x.Length_From, "@length_to", x.Length_To, "@permit_required", x.Permit_Required, "@escort_veh_required", x.Escort_Veh_Required, "@no_of_escor_veh", x.No_Of_Escor_Veh, "@weight_ticket", x.Weight_Ticket, "@letter_trafic_police", x.Letter_Trafic_Police, "@survey_route_report", x.Survey_Route_Report, "@advertisement", x.Advertisement, "@audit_by", x.AuditBy);
        }

        public void UpdateCategory(CategoryDetails x)
        {
            // Keyed by Dim_Cat_Sno, which maps to the sno column; the history mark is left as it
            // is.
            DBHelper.Execute("UPDATE dimensions_category_master SET width_from = @width_from, width_to = @width_to, length_from = @length_from, length_to = @length_to, permit_required = @permit_required, escort_veh_required = @escort_veh_required, no_of_escor_veh = @no_of_escor_veh, weight_ticket = @weight_ticket, letter_trafic_police = @letter_trafic_police, survey_route_report = @survey_route_report, advertisement = @advertisement, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@width_from", x.Width_From, "@width_to", x.Width_To, "@length_from", x.Length_From, "@length_to", x.Length_To, "@permit_required", x.Permit_Required, "@escort_veh_required", x.Escort_Veh_Required, "@no_of_escor_veh", x.No_Of_Escor_Veh, "@weight_ticket", x.Weight_Ticket, "@letter_trafic_police", x.Letter_Trafic_Police, "@survey_route_report", x.Survey_Route_Report, "@advertisement", x.Advertisement, "@audit_by", x.AuditBy, "@key", x.Dim_Cat_Sno);
        }

        public void DeleteCategory(int id)
        {
            // Removes the row; applications that keep this number in No_Of_Escor_Veh then find no
            // category through CheckCategoryDetailsByNo.
            DBHelper.Execute("DELETE FROM dimensions_category_master WHERE sno = @key", "@key", id);
        }

        public CategoryDetails ECategoryDetails(long id)
        {
            // Finds the row whether or not it is marked as history.
            return DBHelper.One<CategoryDetails>("SELECT t.sno AS `Dim_Cat_Sno`, t.width_from AS `Width_From`, t.width_to AS `Width_To`, t.length_from AS `Length_From`, t.length_to AS `Length_To`, t.permit_required AS `Permit_Required`, t.escort_veh_required AS `Escort_Veh_Required`, t.no_of_escor_veh AS `No_Of_Escor_Veh`, t.weight_ticket AS `Weight_Ticket`, t.letter_trafic_police AS `Letter_Trafic_Police`, t.survey_route_report AS `Survey_Route_Report`, t.advertisement AS `Advertisement` FROM dimensions_category_master t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetCategoryDetails()
        {
            // Categories marked history = 'yes' are left out; a NULL history counts as in force.
            return DBHelper.Table("SELECT t.sno AS `Dim_Cat_Sno`, t.width_from AS `Width_From`, t.width_to AS `Width_To`, t.length_from AS `Length_From`, t.length_to AS `Length_To`, t.permit_required AS `Permit_Required`, t.escort_veh_required AS `Escort_Veh_Required`, t.no_of_escor_veh AS `No_Of_Escor_Veh`, t.weight_ticket AS `Weight_Ticket`, t.letter_trafic_police AS `Letter_Trafic_Police`, t.survey_route_report AS `Survey_Route_Report`, t.advertisement AS `Advertisement` FROM dimensions_category_master t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetCategoryDetails_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `Dim_Cat_Sno`, t.status_flag AS Status_Flag, t.width_from AS `Width_From`, t.width_to AS `Width_To`, t.length_from AS `Length_From`, t.length_to AS `Length_To`, t.permit_required AS `Permit_Required`, t.escort_veh_required AS `Escort_Veh_Required`, t.no_of_escor_veh AS `No_Of_Escor_Veh`, t.weight_ticket AS `Weight_Ticket`, t.letter_trafic_police AS `Letter_Trafic_Police`, t.survey_route_report AS `Survey_Route_Report`, t.advertisement AS `Advertisement`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM dimensions_category_master_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetCategoryDetails_Audit_Date(DateTime from, DateTime to)
        {
            // The upper bound is the midnight after to, so the last day is included in full.
            return DBHelper.Table("SELECT t.sno AS `Dim_Cat_Sno`, t.status_flag AS Status_Flag, t.width_from AS `Width_From`, t.width_to AS `Width_To`, t.length_from AS `Length_From`, t.length_to AS `Length_To`, t.permit_required AS `Permit_Required`, t.escort_veh_required AS `Escort_Veh_Required`, t.no_of_escor_veh AS `No_Of_Escor_Veh`, t.weight_ticket AS `Weight_Ticket`, t.letter_trafic_police AS `Letter_Trafic_Police`, t.survey_route_report AS `Survey_Route_Report`, t.advertisement AS `Advertisement`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM dimensions_category_master_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>True when the width range overlaps a category in force.</summary>
        public bool ValidateCategory(decimal from, decimal to)
        {
            // Both ends are inclusive, so 3.0–4.5 against a category of 4.5–6.0 counts as an
            // overlap, as does any range inside or around one. Length is not compared. Every row
            // in force is checked, including one being edited.
            return DBHelper.Exists("SELECT sno FROM dimensions_category_master WHERE width_from <= @t AND width_to >= @f AND (history IS NULL OR history != 'yes')", "@f", from, "@t", to);
        }

        /// <summary>
        /// Shared by the two Check methods; the trailing space leaves room for the WHERE clause.
        /// </summary>
        const string Select = "SELECT t.sno AS `Dim_Cat_Sno`, t.width_from AS `Width_From`, t.width_to AS `Width_To`, t.length_from AS `Length_From`, t.length_to AS `Length_To`, t.permit_required AS `Permit_Required`, "
            + "t.escort_veh_required AS `Escort_Veh_Required`, t.no_of_escor_veh AS `No_Of_Escor_Veh`, t.weight_ticket AS `Weight_Ticket`, t.letter_trafic_police AS `Letter_Trafic_Police`, "
            + "t.survey_route_report AS `Survey_Route_Report`, t.advertisement AS `Advertisement` FROM dimensions_category_master t ";

        /// <summary>The category in force that a load width falls in, or null.</summary>
        public CategoryDetails CheckCategoryDetails(decimal width)
        {
            // BETWEEN includes both ends, so a width on a boundary shared by two categories
            // matches both, and the highest sno among them is returned. Only width decides; the
            // length columns play no part.
            return DBHelper.One<CategoryDetails>(Select + "WHERE @w BETWEEN t.width_from AND t.width_to AND (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1", "@w", width);
        }

        /// <summary>A category by its number (what an application keeps in No_Of_Escor_Veh), or null.</summary>
        public CategoryDetails CheckCategoryDetailsByNo(long categoryNo)
        {
            // No history filter, so a number kept by an application still finds its category after
            // that category is marked as history.
            return DBHelper.One<CategoryDetails>(Select + "WHERE t.sno = @n", "@n", categoryNo);
        }

        /// <summary>Fills a drop-down with "All" and the width ranges in force ("from-to"), as the reports read them.</summary>
        public void dynamicCategories(DropDownList ddl)
        {
            // Cleared first so that a second call does not add the items twice.
            ddl.Items.Clear();
            ddl.Items.Add("All");
            // Ordered by width_from, so the items run from narrow to wide.
            foreach (DataRow row in DBHelper.Table("SELECT width_from, width_to FROM dimensions_category_master WHERE history IS NULL OR history != 'yes' ORDER BY width_from").Rows)
            {
                // Each bound is turned to text with the current culture, so its decimal separator
                // follows that culture; for example, 3.5 may read "3,5".
                ddl.Items.Add(row[0] + "-" + row[1]);
            }
        }
    }
}
