using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A vehicle's details from the vehicle registry, kept with the application (table tri_info).</summary>
    public class TRI_Info
    {
        public string App_No { get; set; }
        public string Reg_No { get; set; }
        public string Tin_No { get; set; }
        public string Owner_Name { get; set; }
        public string Owner_Add { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// Kept as text, as the registry gives it.
        /// </summary>
        public string License_Valid { get; set; }
        public string Chasis_No { get; set; }
        public string Eng_Capa { get; set; }
        public string Body_Type { get; set; }
        public string Model { get; set; }
        public string Vehicle_Cat { get; set; }
        public string Tar_Weight { get; set; }
        public string Gross_Weight { get; set; }
        public int No_Axles { get; set; }

        public void AddTRI(TRI_Info t)
        {
            // Every registry field is stored as text except No_Axles. There is no duplicate check,
            // so DeleteTRI first to replace an application's details.
            DBHelper.Execute("INSERT INTO tri_info (app_no, reg_no, tin_no, owner_name, owner_add, phone, license_valid, chasis_no, eng_capa, body_type, model, vehicle_cat, tar_weight, gross_weight, no_axles) VALUES (@a, @reg_no, @tin_no, @owner_name, @owner_add, @phone, @license_valid, @chasis_no, @eng_capa, @body_type, @model, @vehicle_cat, @tar_weight, @gross_weight, @n)", "@a", t.App_No, "@reg_no", t.Reg_No, "@tin_no", t.Tin_No, "@owner_name", t.Owner_Name, "@owner_add", t.Owner_Add, "@phone", t.Phone, "@license_valid", t.License_Valid, "@chasis_no", t.Chasis_No, "@eng_capa", t.Eng_Capa, "@body_type", t.Body_Type, "@model", t.Model, "@vehicle_cat", t.Vehicle_Cat, "@tar_weight", t.Tar_Weight, "@gross_weight", t.Gross_Weight, "@n", t.No_Axles);
        }

        public void DeleteTRI(string appNo)
        {
            // Removes every row of the application.
            DBHelper.Execute("DELETE FROM tri_info WHERE app_no = @a", "@a", appNo);
        }

        /// <summary>True when registry details are kept for the application.</summary>
        public bool ValidateTRA(string appNo)
        {
            // Only the row count matters; sno has no property here.
            return DBHelper.Exists("SELECT sno FROM tri_info WHERE app_no = @a", "@a", appNo);
        }
    }
}
