using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace BusinessLayer.Common
{
    /// <summary>
    /// Data access of the business entities: parameterised commands over MariaDB on the connection string
    /// that Reports.cs reads (zalvatiaConnectionString), and rows mapped to entities by column name.
    /// Arguments are given as name/value pairs: ("@id", 5, "@name", "x").
    /// </summary>
    internal static class DBHelper
    {
        internal static string ConnectionString
        {
            // Throws NullReferenceException when the config has no entry of this name.
            get { return ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString; }
        }

        static MySqlCommand Command(MySqlConnection con, string sql, object[] args)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            // Reads name/value pairs; an odd last argument has no value and is ignored.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                // A null value is sent as SQL NULL; AddWithValue takes the parameter type from the
                // value.
                cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
            }
            return cmd;
        }

        internal static int Execute(string sql, params object[] args)
        {
            // A new connection for each call, closed when disposed even when the command throws.
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                return Command(con, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>Runs an INSERT and gives the id it generated.</summary>
        internal static long Insert(string sql, params object[] args)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                MySqlCommand cmd = Command(con, sql, args);
                cmd.ExecuteNonQuery();
                // LastInsertedId of this command, so it is the id of this insert and not another
                // connection's.
                return cmd.LastInsertedId;
            }
        }

        internal static long Count(string sql, params object[] args)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                object o = Command(con, sql, args).ExecuteScalar();
                // No row or a NULL result, such as SUM over no rows, counts as 0.
                return o == null || o == DBNull.Value ? 0 : Convert.ToInt64(o);
            }
        }

        internal static bool Exists(string sql, params object[] args)
        {
            // All matching rows are fetched just to test for one, so keep such queries to a few
            // columns.
            return Table(sql, args).Rows.Count > 0;
        }

        internal static DataTable Table(string sql, params object[] args)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                DataTable dt = new DataTable();
                new MySqlDataAdapter(Command(con, sql, args)).Fill(dt);
                return dt;
            }
        }

        /// <summary>The rows as entities; null when there is none, as the pages test for null.</summary>
        internal static List<T> List<T>(string sql, params object[] args) where T : new()
        {
            DataTable dt = Table(sql, args);
            if (dt.Rows.Count == 0)
            {
                // Null rather than an empty list, as the pages test for null; ListOrEmpty gives an
                // empty list.
                return null;
            }
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(Map<T>(row));
            }
            return list;
        }

        /// <summary>Like List, but an empty list rather than null.</summary>
        internal static List<T> ListOrEmpty<T>(string sql, params object[] args) where T : new()
        {
            return List<T>(sql, args) ?? new List<T>();
        }

        /// <summary>The first row as an entity, or null.</summary>
        internal static T One<T>(string sql, params object[] args) where T : class, new()
        {
            DataTable dt = Table(sql, args);
            return dt.Rows.Count == 0 ? null : Map<T>(dt.Rows[0]);
        }

        internal static T Map<T>(DataRow row) where T : new()
        {
            T item = new T();
            foreach (DataColumn col in row.Table.Columns)
            {
                // The match ignores case, so column email_id fills Email_ID; an alias with no
                // property, such as Status, is skipped.
                PropertyInfo p = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                object v = row[col];
                // A NULL column leaves the property at its default (null, 0 or DateTime.MinValue).
                if (p == null || !p.CanWrite || v == DBNull.Value)
                {
                    continue;
                }
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (t == typeof(string))
                {
                    // A DateTime read into a string property always gets the fixed form dd/MM/yyyy
                    // HH:mm:ss, whatever the culture.
                    p.SetValue(item, v is DateTime ? ((DateTime)v).ToString("dd/MM/yyyy HH:mm:ss") : Convert.ToString(v));
                }
                else if (t == typeof(bool))
                {
                    // Takes the text 'true' or 'false' as well as numbers, where 0 is false.
                    p.SetValue(item, Convert.ToBoolean(v));
                }
                else
                {
                    // Converts, say, a BIGINT to int or a DECIMAL to double; a value that does not
                    // fit throws OverflowException.
                    p.SetValue(item, Convert.ChangeType(v, t));
                }
            }
            return item;
        }
    }
}
