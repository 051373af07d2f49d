using System;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Log of sign-ins and sign-outs (table track_emp).</summary>
    public class Track_Emp
    {
        public long EID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string IP_Address { get; set; }

        /// <summary>Records a sign-in.</summary>
        public void AddEMP(Track_Emp t)
        {
            // logout_time stays null until UpdateEmp closes the record; login_time takes the
            // database server's clock.
            DBHelper.Execute("INSERT INTO track_emp (eid, name, email, ip_address, login_time) VALUES (@eid, @n, @e, @ip, NOW())",
                "@eid", t.EID, "@n", t.Name, "@e", t.Email, "@ip", t.IP_Address);
        }

        /// <summary>Records the sign-out on the user's open sign-in records.</summary>
        public void UpdateEmp(Track_Emp t)
        {
            // Every open record of the EID is closed at once, so two parallel sessions of one user
            // both end at the first sign-out.
            DBHelper.Execute("UPDATE track_emp SET logout_time = NOW() WHERE eid = @eid AND logout_time IS NULL", "@eid", t.EID);
        }
    

        /// <summary>The employees' sign-ins and sign-outs, latest first.</summary>
        public DataTable GetEMP_Track()
        {
            // eid > 0 leaves out the administrator's records, which carry eid 0.
            return DBHelper.Table("SELECT t.sno AS SNO, t.eid AS EID, t.name AS Name, t.email AS Email, t.ip_address AS IP_Address, t.login_time AS Login_Time, t.logout_time AS Logout_Time FROM track_emp t WHERE t.eid > 0 ORDER BY t.login_time DESC");
        }

        public DataTable GetEMP_Track_Date(DateTime from, DateTime to)
        {
            // The range applies to login_time only. A session that began before from but ended
            // inside the range is not listed.
            return DBHelper.Table("SELECT t.sno AS SNO, t.eid AS EID, t.name AS Name, t.email AS Email, t.ip_address AS IP_Address, t.login_time AS Login_Time, t.logout_time AS Logout_Time FROM track_emp t WHERE t.eid > 0 AND t.login_time >= @f AND t.login_time < @t ORDER BY t.login_time DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The administrator's sign-ins and sign-outs (eid 0), latest first.</summary>
        public DataTable Admin_Track()
        {
            return DBHelper.Table("SELECT t.sno AS SNO, t.eid AS EID, t.name AS Name, t.email AS Email, t.ip_address AS IP_Address, t.login_time AS Login_Time, t.logout_time AS Logout_Time FROM track_emp t WHERE t.eid = 0 ORDER BY t.login_time DESC");
        }

        public DataTable Admin_Track_Date(DateTime from, DateTime to)
        {
            // Both ends are whole days on login_time. From 3 Mar to 5 Mar covers everything before
            // 6 Mar 00:00.
            return DBHelper.Table("SELECT t.sno AS SNO, t.eid AS EID, t.name AS Name, t.email AS Email, t.ip_address AS IP_Address, t.login_time AS Login_Time, t.logout_time AS Logout_Time FROM track_emp t WHERE t.eid = 0 AND t.login_time >= @f AND t.login_time < @t ORDER BY t.login_time DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }
}
}
