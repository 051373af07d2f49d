using System;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A travel schedule of an application: date, times, from, to, distance, parking place (table permit_schedule; Application_No is the application's number).</summary>
    public class Schedule
    {
        public long SNO { get; set; }
        public string Application_No { get; set; }
        public DateTime Travel_Date { get; set; }
        public string Travel_From { get; set; }
        public string Travel_To { get; set; }
        public string Travel_Time_From { get; set; }
        public string Travel_Time_To { get; set; }
        public int Distance { get; set; }
        public string Parking_Place { get; set; }
        public long AuditBy { get; set; }

        public void AddSchedule(Schedule s)
        {
            DBHelper.Execute("INSERT INTO permit_schedule (application_no, travel_date, travel_from, travel_to, travel_time_from, travel_time_to, distance, parking_place, audit_by, audit_date) VALUES (@application_no, @travel_date, @travel_from, @travel_to, @travel_time_from, @travel_time_to, @distance, @parking_place, @b, NOW())", "@application_no", s.Application_No, "@travel_date", s.Travel_Date, "@travel_from", s.Travel_From, "@travel_to", s.Travel_To, "@travel_time_from", s.Travel_Time_From, "@travel_time_to", s.Travel_Time_To, "@distance", s.Distance, "@parking_place", s.Parking_Place, "@b", s.AuditBy);
        }

        public void UpdateSchedule(Schedule s)
        {
            DBHelper.Execute("UPDATE permit_schedule SET application_no = @application_no, travel_date = @travel_date, travel_from = @travel_from, travel_to = @travel_to, travel_time_from = @travel_time_from, travel_time_to = @travel_time_to, distance = @distance, parking_place = @parking_place, audit_by = @b, audit_date = NOW() WHERE sno = @id AND application_no = @application_no", "@application_no", s.Application_No, "@travel_date", s.Travel_Date, "@travel_from", s.Travel_From, "@travel_to", s.Travel_To, "@travel_time_from", s.Travel_Time_From, "@travel_time_to", s.Travel_Time_To, "@distance", s.Distance, "@parking_place", s.Parking_Place, "@b", s.AuditBy, "@id", s.SNO);
        }

        public void DeleteSchedule(long sno, string applicationNo)
        {
            DBHelper.Execute("DELETE FROM permit_schedule WHERE sno = @id AND application_no = @a", "@id", sno, "@a", applicationNo);
        }

        /// <summary>The number of the application with this id (Application_No), or null.</summary>
        public Schedule GetAppNo(int applicationId)
        {
            return DBHelper.One<Schedule>("SELECT permit_app_no AS application_no FROM permit_apply WHERE application_no = @id", "@id", applicationId);
        }

        /// <summary>One schedule by its number, or null.</summary>
        public Schedule GetScheduleNo(int sno)
        {
            return DBHelper.One<Schedule>("SELECT * FROM permit_schedule WHERE sno = @id", "@id", sno);
        }

        /// <summary>The schedules of this entity's application (Application_No).</summary>
        public DataTable GetSchedules()
        {
            return DBHelper.Table("SELECT sno AS SNO, application_no AS Application_No, travel_date AS Travel_Date, travel_from AS Travel_From, travel_to AS Travel_To, travel_time_from AS Travel_Time_From, "
                + "travel_time_to AS Travel_Time_To, distance AS Distance, parking_place AS Parking_Place FROM permit_schedule WHERE application_no = @a ORDER BY travel_date, sno", "@a", Application_No);
        }

        /// <summary>An application's first schedule, or null.</summary>
        public Schedule GetSchedule(string applicationNo)
        {
            return DBHelper.One<Schedule>("SELECT * FROM permit_schedule WHERE application_no = @a ORDER BY travel_date, sno LIMIT 1", "@a", applicationNo);
        }

        /// <summary>True when the application has a schedule.</summary>
        public bool ValidateSchedule(string applicationNo)
        {
            return DBHelper.Exists("SELECT sno FROM permit_schedule WHERE application_no = @a", "@a", applicationNo);
        }
    }
}
