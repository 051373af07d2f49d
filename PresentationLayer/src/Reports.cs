/*
 * Builds report data on permits, payments, invoices and transporters from a MySQL database, and
 * lays some of those results out as iTextSharp PDF tables. Most query methods read the configured
 * connection string, pick one SELECT from their filter arguments, fill the shared ds field through
 * the shared da field, and add an "S.no" column numbered from 1 at the front. Two dropdown fillers
 * write transporter items as a display name, a '|' and the transporter id, together with the
 * sentinels "All" and "Not Exist". The query methods read the id after the last '|', the PDF
 * builders print the text before the first '|', and "Not Exist" makes a query method return null.
 * fillCategory writes width ranges as "from-to", which DailyTransaction splits on the hyphen. Each
 * PDF builder reads cells by fixed column positions, so it depends on the column order its query
 * method produces.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using MySql.Data.MySqlClient;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PresentationLayer
{
    /// <summary>
    /// Every method that uses the database creates its own MySqlConnection from the configured
    /// connection string; the only instance state is the two ADO.NET fields below.
    /// </summary>
    public class Reports
    {
        /// <summary>
        /// Adapter reused by the query methods and the transporter dropdown fillers. Each call
        /// replaces it, so it only ever holds the last query run on this instance.
        /// </summary>
        private MySqlDataAdapter da;
        /// <summary>
        /// Result holder shared by the query methods and the dropdown fillers. Each call overwrites
        /// it, and the query methods return this same object, so the next call on this instance
        /// replaces what a caller was just given. On the "Not Exist" paths it is set to null. If a
        /// call fails before reassigning it, the value left by an earlier call is what gets
        /// returned.
        /// </summary>
        private DataSet ds;
        //For Transporter Reports
        public DataSet TransporterList()
        {
            // Lists every registered transporter. The connection is opened before the try, so a
            // failure to open propagates without reaching finally. Once the connection is open,
            // any failure is rethrown after finally has closed it.
            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ToString();
            MySqlConnection cn = new MySqlConnection(z);
            cn.Open();
            try
            {

                // CONCAT gives NULL when city or country is NULL. CONCAT_WS with an empty
                // separator skips a NULL isd_code or phone and joins whatever is present.
                String qu = "SELECT transporter_id, trans_comp_reg_no, transporter_name, contact_person, address1, CONCAT(city, '-',country) AS 'city', contact_per_email, CONCAT_WS('',isd_code,contact_per_phone) AS 'contact_per_phone' FROM transporter_reg";

                da = new MySqlDataAdapter(qu, cn);
                ds = new DataSet();
                // Fill puts the result in Tables[0]. An empty result still yields a table with the
                // selected columns, so the S.no steps below also run when n is 0.
                da.Fill(ds);
                int n = ds.Tables[0].Rows.Count;
                ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                // The query returns eight columns (indices 0 to 7), so the appended S.no lands at
                // index 8. SetOrdinal(0) moves it to the front and shifts every other column right
                // by one. A change to the SELECT list means changing this index.
                ds.Tables[0].Columns[8].SetOrdinal(0);
                // Numbers the rows 1..n. The string assigned is converted to Int32 by the column's
                // type, so three rows read 1, 2, 3.
                for (int i = 0; i < n; i++)
                {
                    (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();

                }
            }
            catch
            {
                // throw; keeps the original stack trace, and finally still closes the connection.
                throw;
            }
            finally
            {
                cn.Close();
            }
            // The DataSet is disconnected, so it stays readable after the connection closes.
            return ds;

        }
        //For Transporter Reports

        //For Permits Reports
        //For Travel Schedule
        public DataSet travelSchedule()
        {
            // Returns every row of permit_schedule as it is, with no S.no column. The connection
            // is never opened here, because the adapter's Fill opens a closed connection itself
            // and closes it again afterwards. There is no try block, so any database error reaches
            // the caller.
            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            string qu = "SELECT * FROM permit_schedule";

            da = new MySqlDataAdapter(qu, cn);
            ds = new DataSet();
            // The table takes its columns straight from permit_schedule, so its layout follows
            // that table's schema.
            da.Fill(ds);
            return ds;
        }
        //For Travel Schedule

        //For Daily Transaction
        public DataSet DailyTransaction(string Category, string dtfrom, string dtto, string drp)
        {
            // Returns permit applications posted between dtfrom and dtto, one row per application.
            // Category can narrow them by a width range and drp by one transporter. The four
            // branches cover All/All, range only, transporter only, and both. When drp is "Not
            // Exist", every branch is skipped and the result is null. Errors are written into the
            // HTTP response and the method still returns ds.
            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            try
            {
                cn.Open();
                // Convert.ToDateTime parses with the current culture. A string it cannot parse
                // throws FormatException, which the catch below handles.
                DateTime dfrom = Convert.ToDateTime(dtfrom);
                DateTime dto = Convert.ToDateTime(dtto);

                if (Category == "All" && drp == "All")
                {
                    // GROUP BY permit_app_no collapses the vehicle rows into one per application,
                    // and GROUP_CONCAT joins their registration numbers in sno order with '/'. An
                    // application with vehicles A1 and B2 therefore shows "A1/B2". COALESCE shows
                    // contact_person when transporter_name is NULL. The upper bound of 23:59:59 on
                    // dto covers that whole day.
                    string qu = "SELECT DISTINCT permit_apply.permit_app_no, DATE_FORMAT(permit_apply.posted_date, '%d/%m/%Y') AS 'posted_date', COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', cargo_names.cargo, permit_apply.cargo_details, GROUP_CONCAT(DISTINCT permit_vehicle_details.registration_no ORDER BY permit_vehicle_details.sno SEPARATOR '/') AS 'registration_no', permit_apply.axle_configuration, permit_apply.total_length, permit_apply.total_width, permit_apply.total_height, permit_apply.total_weight, permit_apply.route_from, permit_apply.route_to, permit_apply.route_via, permit_apply.status FROM permit_apply, transporter_reg, permit_vehicle_details, cargo_names WHERE transporter_reg.transporter_id = permit_apply.transporter_id and cargo_names.sno = permit_apply.cargo_name and permit_apply.permit_app_no = permit_vehicle_details.permit_app_no and permit_apply.posted_date >= '" + dfrom.ToString("yyyy-MM-dd 00:00:01") + "' and permit_apply.posted_date <= '" + dto.ToString("yyyy-MM-dd 23:59:59") + "'GROUP BY permit_vehicle_details.permit_app_no";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    // Fifteen columns come back (indices 0 to 14), so S.no is added at index 15
                    // and moved to 0. DownloaadDailyTransactionRPT reads cells by these shifted
                    // positions.
                    ds.Tables[0].Columns[15].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else if (Category != "All" && drp == "All")
                {
                    // Category holds a range such as "2.50-3.00": the text before the first '-' is
                    // the lower bound and the text after the last '-' is the upper bound, both
                    // inclusive in the query. Convert.ToDecimal uses the current culture, so the
                    // decimal separator has to match what fillCategory wrote.
                    decimal w1 = Convert.ToDecimal(Category.Split('-').First());
                    decimal w2 = Convert.ToDecimal(Category.Split('-').Last());
                    // Same report as the first branch, limited further to total_width between w1
                    // and w2 inclusive.
                    string qu = "SELECT DISTINCT permit_apply.permit_app_no, DATE_FORMAT(permit_apply.posted_date, '%d/%m/%Y') AS 'posted_date', COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', cargo_names.cargo, permit_apply.cargo_details, GROUP_CONCAT(DISTINCT permit_vehicle_details.registration_no ORDER BY permit_vehicle_details.sno SEPARATOR '/') AS 'registration_no', permit_apply.axle_configuration, permit_apply.total_length, permit_apply.total_width, permit_apply.total_height, permit_apply.total_weight, permit_apply.route_from, permit_apply.route_to, permit_apply.route_via, permit_apply.status FROM permit_apply, transporter_reg, permit_vehicle_details, cargo_names WHERE cargo_names.sno = permit_apply.cargo_name and permit_apply.transporter_id = transporter_reg.transporter_id and permit_apply.permit_app_no = permit_vehicle_details.permit_app_no and permit_apply.posted_date >= '" + dfrom.ToString("yyyy-MM-dd 00:00:01") + "' and permit_apply.posted_date <= '" + dto.ToString("yyyy-MM-dd 23:59:59") + "' and permit_apply.total_width >= '" + w1 + "' and permit_apply.total_width <= '" + w2 + "' GROUP BY permit_vehicle_details.permit_app_no";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[15].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else if (Category == "All" && drp != "Not Exist")
                {
                    // The text after the last '|' is the transporter id, so "Name    |17" gives
                    // 17. Convert.ToInt32 throws if that text is not an integer, and the catch
                    // handles it.
                    int transporter = Convert.ToInt32(drp.Split('|').Last());
                    string qu = "SELECT DISTINCT permit_apply.permit_app_no, DATE_FORMAT(permit_apply.posted_date, '%d/%m/%Y') AS 'posted_date', COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', cargo_names.cargo, permit_apply.cargo_details, GROUP_CONCAT(DISTINCT permit_vehicle_details.registration_no ORDER BY permit_vehicle_details.sno SEPARATOR '/') AS 'registration_no', permit_apply.axle_configuration, permit_apply.total_length, permit_apply.total_width, permit_apply.total_height, permit_apply.total_weight, permit_apply.route_from, permit_apply.route_to, permit_apply.route_via, permit_apply.status FROM permit_apply, transporter_reg, permit_vehicle_details, cargo_names WHERE permit_apply.transporter_id = '" + transporter + "' and cargo_names.sno = permit_apply.cargo_name and transporter_reg.transporter_id = permit_apply.transporter_id and permit_apply.permit_app_no = permit_vehicle_details.permit_app_no and permit_apply.posted_date >= '" + dfrom.ToString("yyyy-MM-dd 00:00:01") + "' and permit_apply.posted_date <= '" + dto.ToString("yyyy-MM-dd 23:59:59") + "'GROUP BY permit_vehicle_details.permit_app_no";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[15].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else if (Category != "All" && drp != "Not Exist")
                {
                    decimal w1 = Convert.ToDecimal(Category.Split('-').First());
                    decimal w2 = Convert.ToDecimal(Category.Split('-').Last());
                    // Both filters are parsed before the query is built, so a malformed range or
                    // id stops the branch before anything is filled.
                    int transporter = Convert.ToInt32(drp.Split('|').Last());

                    string qu = "SELECT DISTINCT permit_apply.permit_app_no, DATE_FORMAT(permit_apply.posted_date, '%d/%m/%Y') AS 'posted_date', COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', cargo_names.cargo, permit_apply.cargo_details, GROUP_CONCAT(DISTINCT permit_vehicle_details.registration_no ORDER BY permit_vehicle_details.sno SEPARATOR '/') AS 'registration_no', permit_apply.axle_configuration, permit_apply.total_length, permit_apply.total_width, permit_apply.total_height, permit_apply.total_weight, permit_apply.route_from, permit_apply.route_to, permit_apply.route_via, permit_apply.status FROM permit_apply, transporter_reg, permit_vehicle_details, cargo_names WHERE permit_apply.transporter_id = '" + transporter + "' and cargo_names.sno = permit_apply.cargo_name and permit_apply.transporter_id = transporter_reg.transporter_id and permit_apply.permit_app_no = permit_vehicle_details.permit_app_no and permit_apply.posted_date >= '" + dfrom.ToString("yyyy-MM-dd 00:00:01") + "' and permit_apply.posted_date <= '" + dto.ToString("yyyy-MM-dd 23:59:59") + "' and permit_apply.total_width >='" + w1 + "' and permit_apply.total_width <='" + w2 + "' GROUP BY permit_vehicle_details.permit_app_no";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[15].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else
                {
                    // Only drp == "Not Exist" gets here. Callers receive null instead of an empty
                    // table and need to check for it before binding or building a PDF.
                    ds = null;
                }
            }
            catch (Exception ex)
            {
                // The exception text goes straight into the page output. The method then returns
                // ds, which may be null, partly set up, or left over from an earlier call.
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                // Runs on every path, including the catch, so the connection opened above is
                // closed even when the query fails.
                cn.Close();
            }
            return ds;
        }
        //For Daily Transaction

        //For Daily and Monthly Payment
        //For Daily
        public DataSet DailyPayment(string fDate1, string tDate1, string drp)
        {
            // The dates are parsed before the connection opens and outside the try. An unparsable
            // fDate1 or tDate1 therefore throws to the caller instead of being written to the
            // response.
            DateTime fromDate = Convert.ToDateTime(fDate1);
            DateTime toDate = Convert.ToDateTime(tDate1);

            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            // The connection is also opened outside the try, so a failure to open propagates and
            // finally is not reached.
            cn.Open();
            try
            {
                if (drp == "All")
                {
                    // Lists payments with status 'Passed' whose payment_date falls within the two
                    // whole days given. Each payment is joined to its application, that
                    // application's transporter, and its invoice by application number. This
                    // branch has no ORDER BY and formats dates as day/month/year.
                    string qu = "SELECT payment_table.application_no, DATE_FORMAT(permit_apply.posted_date, '%d/%m/%Y') as 'posted_date', COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', DATE_FORMAT(permit_invoice.submit_date, '%d/%m/%Y') as 'submit_date', permit_invoice.permit_fee, permit_invoice.surcharge_fee, permit_invoice.total_fee, payment_table.amount, DATE_FORMAT(payment_table.payment_date, '%d/%m/%Y') as 'payment_date', payment_table.receipt_no, payment_table.control_num FROM permit_apply, transporter_reg, permit_invoice, payment_table WHERE payment_table.payment_date >= '" + fromDate.ToString("yyyy-MM-dd 00:00:00") + "' and payment_table.payment_date <= '" + toDate.ToString("yyyy-MM-dd 23:59:59") + "' and permit_apply.permit_app_no =  payment_table.application_no and transporter_reg.transporter_id = permit_apply.transporter_id and permit_invoice.permit_app_no = payment_table.application_no and payment_table.status= 'Passed'";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    // Eleven columns are selected, so S.no goes in at index 11 and moves to the
                    // front. downloadDaily relies on the resulting order, with the four money
                    // columns at indices 5 to 8.
                    ds.Tables[0].Columns[11].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else if (drp == "Not Exist")
                {
                    ds = null;
                }
                else
                {
                    // The transporter id is parsed from the text after the last '|' of the
                    // dropdown value.
                    int transporter = Convert.ToInt32(drp.Split('|').Last());
                    // Same join as the All branch plus the transporter filter. This branch sorts
                    // by payment_date and formats its dates as day-month-year with the time of
                    // day.
                    string qu = "SELECT payment_table.application_no, DATE_FORMAT(permit_apply.posted_date, '%d-%m-%Y %H:%i:%s') as 'posted_date', COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', DATE_FORMAT(permit_invoice.submit_date, '%d-%m-%Y %H:%i:%s') as 'submit_date', permit_invoice.permit_fee, permit_invoice.surcharge_fee, permit_invoice.total_fee, payment_table.amount, DATE_FORMAT(payment_table.payment_date, '%d-%m-%Y %H:%i:%s') as 'payment_date', payment_table.receipt_no, payment_table.control_num  FROM permit_apply, transporter_reg, permit_invoice, payment_table WHERE payment_table.payment_date >= '" + fromDate.ToString("yyyy-MM-dd 00:00:00") + "' and payment_table.payment_date <= '" + toDate.ToString("yyyy-MM-dd 23:59:59") + "' and permit_apply.permit_app_no = payment_table.application_no and transporter_reg.transporter_id = permit_apply.transporter_id and permit_invoice.permit_app_no = payment_table.application_no and payment_table.status= 'Passed' and permit_apply.transporter_id = '" + transporter + "' ORDER BY payment_table.payment_date";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[11].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is written to the response and ds is still returned.
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
            return ds;
        }
        //For Daily

        //For Monthly
        public DataSet MonthlyPayment(string fDate, string tDate, string drp)
        {

            // Sums permit fee, surcharge, total fee and amount paid per calendar month for
            // 'Passed' payments, either across all transporters or for one. Unlike DailyPayment,
            // the dates are parsed inside the try, so bad dates are written to the response.
            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            // The connection is opened before the try, so a failure to open propagates to the
            // caller.
            cn.Open();
            try
            {
                DateTime fromDate = Convert.ToDateTime(fDate);
                DateTime toDate = Convert.ToDateTime(tDate);

                if (drp == "All")
                {
                    // The lower bound is moved to the first day of fromDate's month, so any day
                    // picked in a month selects that month from its start. Rows are grouped on the
                    // formatted month label and ordered by a year-month string. This keeps them in
                    // calendar order rather than in alphabetical order of month names.
                    string qu = "SELECT DATE_FORMAT(payment_table.payment_date,'%M/%Y') as 'Month', SUM(permit_invoice.permit_fee) as 'permit_fee', SUM(permit_invoice.surcharge_fee) AS 'surcharge_fee',  SUM(permit_invoice.total_fee) as 'Total', SUM(payment_table.amount) as 'amount' FROM permit_invoice, payment_table WHERE payment_table.payment_date >= '" + fromDate.ToString("yyyy-MM-01 00:00:00") + "' and payment_table.payment_date <= '" + toDate.ToString("yyyy-MM-31 23:59:59") + "' and permit_invoice.permit_app_no = payment_table.application_no and payment_table.status = 'Passed' GROUP BY Month ORDER BY DATE_FORMAT(payment_table.payment_date, '%y-%m')";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    // There are five aggregate columns, so S.no is appended at index 5 and moved
                    // to 0. That gives S.no, Month, permit_fee, surcharge_fee, Total, amount,
                    // which is the order downloadMonthly reads.
                    ds.Tables[0].Columns[5].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else if (drp == "Not Exist")
                {
                    ds = null;
                }
                else
                {
                    int transporter = Convert.ToInt32(drp.Split('|').Last());
                    // Adds permit_apply to the join only to reach transporter_id. The month label
                    // here uses '-' instead of '/'.
                    string qu = "SELECT DATE_FORMAT(payment_table.payment_date,'%M-%Y') as 'Month', SUM(permit_invoice.permit_fee) as 'permit_fee', SUM(permit_invoice.surcharge_fee) AS 'surcharge_fee',  SUM(permit_invoice.total_fee) as 'Total', SUM(payment_table.amount) as 'amount' FROM permit_invoice, payment_table, permit_apply WHERE payment_table.payment_date >= '" + fromDate.ToString("yyyy-MM-01 00:00:00") + "' and payment_table.payment_date <= '" + toDate.ToString("yyyy-MM-31 23:59:59") + "' and permit_invoice.permit_app_no = payment_table.application_no and payment_table.status = 'Passed' and permit_apply.permit_app_no = payment_table.application_no and permit_apply.transporter_id = '" + transporter + "' GROUP BY Month ORDER BY DATE_FORMAT(payment_table.payment_date, '%Y-%m') ";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[5].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
            return ds;
        }
        //For Monthly

        //For Permits Reports
        public DataSet permitIssued(string dtFrom, string dtTo, string drp)
        {
            // Counts issued permits per month, either overall or for one transporter. The dates
            // are parsed outside the try, so a parse failure reaches the caller instead of being
            // written to the response.
            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            cn.Open();
            DateTime dFrom = Convert.ToDateTime(dtFrom);
            DateTime dTo = Convert.ToDateTime(dtTo);
            try
            {
                if (drp == "All")
                {
                    // Permits are counted per month in 'ttr'. MonthNumeric is selected so the rows
                    // sort in calendar order rather than by month name. Grouping is on the year
                    // and the month name.
                    string qu = "SELECT DATE_FORMAT(permit_date,'%Y') as 'year',  DATE_FORMAT(permit_date,'%M') as 'Month', COUNT(*) as 'ttr', DATE_FORMAT(permit_date,'%c') as 'MonthNumeric' FROM permit_details WHERE permit_date >= '" + dFrom.ToString("yyyy-MM-01") + "' and permit_date <= '" + dTo.ToString("yyyy-MM-31") + "' GROUP BY year, Month ORDER BY year, MonthNumeric ASC";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    // Four columns are selected (year, Month, ttr, MonthNumeric), so S.no enters
                    // at index 4 and moves to 0. DownloadPermtIssued prints only the first four of
                    // the five resulting columns.
                    ds.Tables[0].Columns[4].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }

                else if (drp == "Not Exist")
                {
                    ds = null;
                }
                else
                {
                    int transporter = Convert.ToInt32(drp.Split('|').Last());
                    // The join through permit_apply links each permit to its application, which is
                    // what lets the transporter filter apply.
                    string qu1 = "SELECT DATE_FORMAT(permit_date,'%Y') as 'year',  DATE_FORMAT(permit_date,'%M') as 'Month', COUNT(*) as 'ttr', DATE_FORMAT(permit_date,'%c') as 'MonthNumeric' FROM permit_details, permit_apply WHERE permit_date >= '" + dFrom.ToString("yyyy-MM-01") + "' and permit_date <= '" + dTo.ToString("yyyy-MM-31") + "' and permit_apply.transporter_id = '" + transporter + "' and permit_details.application_no = permit_apply.permit_app_no GROUP BY year, Month ORDER BY year, MonthnUMERIC ASC";
                    da = new MySqlDataAdapter(qu1, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[4].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
            return ds;
        }

        //Download Daily Payment Collection
        public PdfPTable downloadDaily(DataSet dst, GridView gv, string dfrom, string dto, DropDownList drp)
        {
            // Builds the Daily Payment Collection table from DailyPayment's DataSet, with one PDF
            // column per DataSet column (twelve, including S.no). Rows are added in this order:
            // heading, image, subtitle, grid headers, one row per payment, then a totals row.
            // Nothing is caught here, so a missing image, an unparsable date string or a NULL fee
            // value throws to the caller.
            int columnCount = dst.Tables[0].Columns.Count;

            // The image path is resolved through the current request's Server.MapPath, so this has
            // to run inside an HTTP request. ScalePercent(50f) halves the image's size.
            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f);

            PdfPTable datatble = new PdfPTable(columnCount);
            datatble.WidthPercentage = 100;
            // Spanning every column with no border makes the image a full-width row of its own.
            PdfPCell cell10 = new PdfPCell(gif);
            cell10.Colspan = columnCount;
            cell10.BorderWidth = 0f;
            cell10.HorizontalAlignment = 1;

            // These are relative widths. For twelve columns the sum is 5 + 19 + 13 + 9 × 10 = 127.
            // Column 3 (transporter) takes 19/127, about 15 percent of the table width, and column
            // 0 (S.no) takes about 4 percent.
            float[] widths = new float[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                if (i == (0))
                {
                    widths[i] = 5.0f;
                }
                else if (i == (3))
                {
                    widths[i] = 19.0f;
                }
                else if (i == (10))
                {
                    widths[i] = 13.0f;
                }
                else
                {
                    widths[i] = 10.0f;
                }
            }
            datatble.SetWidths(widths);

            // The heading is a single cell spanning all columns, in 12-point text with no border.
            // SetStyle(1) turns on bold.
            PdfPCell cell = new PdfPCell(new Phrase("NORTHLAND STATE GOVERNMENT \n HIGHWAYS DEPARTMENT \n"));
            cell.Colspan = columnCount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

            // The heading cell is added before the image cell, so the heading text sits above the
            // image.
            datatble.AddCell(cell);
            datatble.AddCell(cell10);

            DateTime fromD = Convert.ToDateTime(dfrom);
            DateTime toD = Convert.ToDateTime(dto);

            // The name is the text before the first '|' of the selected item. "Name    |17"
            // therefore prints "Name    " with its padding, and "All" prints as it is. Dates are
            // shown with the full month name.
            PdfPCell cell3 = new PdfPCell(new Phrase("\n\n Daily Payment Collection \n\n Transporter Name: " + drp.SelectedValue.ToString().Split('|').First() +",     From  " + fromD.ToString("dd/MMMM/yyyy") + "  To  " + toD.ToString("dd/MMMM/yyyy") + " \n\n"));
            cell3.Colspan = columnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(1);
            cell3.BorderWidth = 0f;
            cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            datatble.AddCell(cell3);

            //write the table header 
            for (int k = 0; k < columnCount; k++)
            {
                // Header text comes from the GridView's columns by position. gv needs at least as
                // many columns as the DataSet, or Columns[k] throws.
                PdfPCell cell1 = new PdfPCell(new Phrase(gv.Columns[k].HeaderText));
                cell1.Phrase.Font.Size = 10;
                cell1.Phrase.Font.SetStyle(1);
                cell1.HorizontalAlignment = 1;
                datatble.AddCell(cell1);
            }

            // Amount_Paid sums the total_fee column and Payment_Madeb sums the amount column. The
            // totals row below prints them in that order.
            decimal Amount_Paid = 0;
            decimal Permit_Fee = 0;
            decimal Surcharge_Fee = 0;
            decimal Payment_Madeb = 0;

            int total = dst.Tables[0].Rows.Count;
            for (int i = 0; i < total; i++)
            {
                // decimal.Parse reads the ToString text using the current culture. A NULL fee
                // becomes an empty string and throws FormatException.
                Amount_Paid += decimal.Parse(dst.Tables[0].Rows[i]["total_fee"].ToString());
                Permit_Fee += decimal.Parse(dst.Tables[0].Rows[i]["permit_fee"].ToString());
                Surcharge_Fee += decimal.Parse(dst.Tables[0].Rows[i]["surcharge_fee"].ToString());
                Payment_Madeb += decimal.Parse(dst.Tables[0].Rows[i]["amount"].ToString());

                for (int j = 0; j < columnCount; j++)
                {
                    // With S.no at the front, indices 5 to 8 are permit_fee, surcharge_fee,
                    // total_fee and amount. They are printed with two decimals and right-aligned,
                    // so 1500 prints as 1,500.00 under an en-US culture.
                    if (j == 5 || j == 6 || j == 7 || j == 8)
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(String.Format("{0:N2}", dst.Tables[0].Rows[i][j])));
                        cell2.Phrase.Font.Size = 10;
                        cell2.HorizontalAlignment = 2;
                        datatble.AddCell(cell2);
                    }
                    else
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(dst.Tables[0].Rows[i][j].ToString()));
                        cell2.Phrase.Font.Size = 10;
                        cell2.HorizontalAlignment = 0;
                        datatble.AddCell(cell2);
                    }
                }
            }
            // The totals row has to fill exactly twelve columns: 4 blank, TOTAL, the four sums,
            // then 3 blank. The first blank span covers S.no through transporter, so TOTAL sits
            // under submit_date and the sums fall under columns 5 to 8.
            PdfPCell cell4 = new PdfPCell(new Phrase(""));
            cell4.Colspan = 4;
            datatble.AddCell(cell4);

            PdfPCell cell5 = new PdfPCell(new Phrase("TOTAL"));
            cell5.Phrase.Font.SetStyle(1);
            cell5.Phrase.Font.Size = 10;
            cell5.HorizontalAlignment = 0;

            datatble.AddCell(cell5);
            // {0:C} uses the current culture's currency format. The amount-paid cell below instead
            // uses two decimals followed by "/=".
            PdfPCell cell6 = new PdfPCell(new Phrase(String.Format("{0:C}", Permit_Fee)));
            cell6.Phrase.Font.Size = 10;
            cell6.Phrase.Font.SetStyle(1);
            cell6.HorizontalAlignment = 2;

            datatble.AddCell(cell6);
            PdfPCell cell7 = new PdfPCell(new Phrase(String.Format("{0:C}", Surcharge_Fee)));
            cell7.Phrase.Font.Size = 10;
            cell7.Phrase.Font.SetStyle(1);
            cell7.HorizontalAlignment = 2;
            datatble.AddCell(cell7);

            PdfPCell cell8 = new PdfPCell(new Phrase(String.Format("{0:C}", Amount_Paid)));
            cell8.Phrase.Font.Size = 10;
            cell8.Phrase.Font.SetStyle(1);
            cell8.HorizontalAlignment = 2;
            datatble.AddCell(cell8);

            PdfPCell cell9 = new PdfPCell(new Phrase(String.Format("{0:N2}/=", Payment_Madeb)));
            cell9.Phrase.Font.Size = 10;
            cell9.Phrase.Font.SetStyle(1);
            cell9.HorizontalAlignment = 2;
            datatble.AddCell(cell9);

            // Three blank cells close the row under payment_date, receipt_no and control_num.
            PdfPCell cell11 = new PdfPCell(new Phrase(""));
            cell11.Colspan = 3;
            datatble.AddCell(cell11);

            return datatble;
        }
        //Download Daily Payment Collection


        //Download Monthly Payment Collection
        public PdfPTable downloadMonthly(DataSet dst, GridView gv, string dfrom, string dto, DropDownList drp)
        {
            // Lays out MonthlyPayment's DataSet the same way downloadDaily does: heading, image,
            // subtitle, grid headers, one row per month, and a totals row. With six columns the
            // relative widths sum to 3 + 5 × 10 = 53, so S.no takes about 6 percent of the width.
            int columnCount = dst.Tables[0].Columns.Count;

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f);

            PdfPTable datatble = new PdfPTable(columnCount);
            PdfPCell cell10 = new PdfPCell(gif);
            cell10.Colspan = columnCount;
            cell10.BorderWidth = 0f;
            cell10.HorizontalAlignment = 1;

            datatble.WidthPercentage = 100;
            float[] widths = new float[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                if (i == (0))
                {
                    widths[i] = 3.0f;
                }
                else
                {
                    widths[i] = 10.0f;
                }
            }
            datatble.SetWidths(widths);

            PdfPCell cell = new PdfPCell(new Phrase("NORTHLAND STATE GOVERNMENT \n HIGHWAYS DEPARTMENT \n"));
            cell.Colspan = columnCount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

            datatble.AddCell(cell);
            datatble.AddCell(cell10);

            DateTime fromD = Convert.ToDateTime(dfrom);
            DateTime toD = Convert.ToDateTime(dto);

            // Only the month and year of the range are shown, which matches MonthlyPayment's
            // month-level grouping.
            PdfPCell cell3 = new PdfPCell(new Phrase("\n\n Monthly Payment Collection  \n\nTransporter Name: " + drp.SelectedValue.ToString().Split('|').First() + ",     From " + fromD.ToString("MMMM/yyyy") + "  To  " + toD.ToString("MMMM/yyyy") + " \n\n"));
            cell3.Colspan = columnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(1);
            cell3.BorderWidth = 0f;
            cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            datatble.AddCell(cell3);

            //write the table header 
            for (int k = 0; k < columnCount; k++)
            {
                PdfPCell cell1 = new PdfPCell(new Phrase(gv.Columns[k].HeaderText));
                cell1.Phrase.Font.Size = 10;
                cell1.Phrase.Font.SetStyle(1);
                cell1.HorizontalAlignment = 1;
                datatble.AddCell(cell1);
            }

            decimal Amount_Paid = 0;
            decimal Permit_Fee = 0;
            decimal Surcharge_Fee = 0;
            decimal Payment_Madeb = 0;

            int total = dst.Tables[0].Rows.Count;
            for (int i = 0; i < total; i++)
            {
                // These column names are the aliases from MonthlyPayment's query; "Total" is the
                // summed total_fee.
                Amount_Paid += decimal.Parse(dst.Tables[0].Rows[i]["Total"].ToString());
                Permit_Fee += decimal.Parse(dst.Tables[0].Rows[i]["permit_fee"].ToString());
                Surcharge_Fee += decimal.Parse(dst.Tables[0].Rows[i]["surcharge_fee"].ToString());
                Payment_Madeb += decimal.Parse(dst.Tables[0].Rows[i]["amount"].ToString());

                for (int j = 0; j < columnCount; j++)
                {
                    // With S.no at the front, indices 2 to 5 are the four monthly sums.
                    if (j == 2 || j == 3 || j == 4 || j == 5)
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(String.Format("{0:N2}", dst.Tables[0].Rows[i][j])));
                        cell2.Phrase.Font.Size = 10;
                        cell2.HorizontalAlignment = 2;
                        datatble.AddCell(cell2);
                    }
                    else
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(dst.Tables[0].Rows[i][j].ToString()));
                        cell2.Phrase.Font.Size = 10;
                        cell2.HorizontalAlignment = 0;
                        datatble.AddCell(cell2);
                    }
                }
            }
            // One blank cell under S.no and TOTAL under Month put the four sums beneath columns 2
            // to 5, which fills all six columns.
            PdfPCell cell4 = new PdfPCell(new Phrase(""));
            datatble.AddCell(cell4);

            PdfPCell cell5 = new PdfPCell(new Phrase("TOTAL"));
            cell5.Phrase.Font.SetStyle(1);
            cell5.Phrase.Font.Size = 10;
            cell5.HorizontalAlignment = 0;

            datatble.AddCell(cell5);
            PdfPCell cell6 = new PdfPCell(new Phrase(String.Format("{0:C}", Permit_Fee)));
            cell6.Phrase.Font.Size = 10;
            cell6.Phrase.Font.SetStyle(1);
            cell6.HorizontalAlignment = 2;

            datatble.AddCell(cell6);
            PdfPCell cell7 = new PdfPCell(new Phrase(String.Format("{0:C}", Surcharge_Fee)));
            cell7.Phrase.Font.Size = 10;
            cell7.Phrase.Font.SetStyle(1);
            cell7.HorizontalAlignment = 2;
            datatble.AddCell(cell7);

            PdfPCell cell8 = new PdfPCell(new Phrase(String.Format("{0:C}", Amount_Paid)));
            cell8.Phrase.Font.Size = 10;
            cell8.Phrase.Font.SetStyle(1);
            cell8.HorizontalAlignment = 2;
            datatble.AddCell(cell8);

            PdfPCell cell9 = new PdfPCell(new Phrase(String.Format("{0:N2}/=", Payment_Madeb)));
            cell9.Phrase.Font.Size = 10;
            cell9.Phrase.Font.SetStyle(1);
            cell9.HorizontalAlignment = 2;
            datatble.AddCell(cell9);

            return datatble;
        }
        //Download Monthly Payment Collection

        //DOwnload invoice  pdf
        public PdfPTable DownloaadInvoice(DataSet dst, GridView gv, string dfrom, string dto, DropDownList drp)
        {
            // Lays out GenerateInvoice's DataSet. Unlike the payment builders, this one takes its
            // column count from the GridView. gv therefore needs the sixteen columns the totals
            // row is sized for, and the DataSet needs at least as many columns as gv.
            int columnCount = gv.Columns.Count;

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f);

            PdfPTable datatble = new PdfPTable(columnCount);
            PdfPCell cell10 = new PdfPCell(gif);
            cell10.Colspan = columnCount;
            cell10.BorderWidth = 0f;
            cell10.HorizontalAlignment = 1;
            datatble.WidthPercentage = 100;
            // For sixteen columns the relative widths are 5 (S.no), 15 (transporter), 8
            // (permit_fee), 12 (receipt_no) and 10 for each of the other twelve, a sum of 160. The
            // transporter column gets 15/160, about 9 percent.
            float[] widths = new float[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                if (i == (0))
                {
                    widths[i] = 5.0f;
                }
                else if (i == (2))
                {
                    widths[i] = 15.0f;
                }
                else if (i == (8))
                {
                    widths[i] = 12.0f;
                }
                else if (i == (5))
                {
                    widths[i] = 8.0f;
                }
                else
                {
                    widths[i] = 10.0f;
                }
            }
            datatble.SetWidths(widths);

            PdfPCell cell = new PdfPCell(new Phrase("NORTHLAND STATE GOVERNMENT \n HIGHWAYS DEPARTMENT \n"));
            cell.Colspan = columnCount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

            datatble.AddCell(cell);
            datatble.AddCell(cell10);

            DateTime fromD = Convert.ToDateTime(dfrom);
            DateTime toD = Convert.ToDateTime(dto);

            // Dates are shown with the abbreviated month name.
            PdfPCell cell3 = new PdfPCell(new Phrase("\n Invoice Details  \n\nTransporter Name: " + drp.SelectedValue.ToString().Split('|').First() + ",     From  " + fromD.ToString("dd/MMM/yyyy") + "  To  " + toD.ToString("dd/MMM/yyyy") + " \n\n"));
            cell3.Colspan = columnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(1);
            cell3.BorderWidth = 0f;
            cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            datatble.AddCell(cell3);

            //write the table header 
            for (int k = 0; k < columnCount; k++)
            {
                PdfPCell cell1 = new PdfPCell(new Phrase(gv.Columns[k].HeaderText));
                cell1.Phrase.Font.Size = 10;
                cell1.Phrase.Font.SetStyle(1);
                cell1.HorizontalAlignment = 1;
                datatble.AddCell(cell1);
            }
            // Rows come from the DataSet but the column count comes from gv, so gv decides which
            // leading DataSet columns are printed.
            int totalRow = dst.Tables[0].Rows.Count;
            int totalCol = dst.Tables[0].Columns.Count;

            decimal Permit_Fee = 0;
            decimal Surcharge_Fee = 0;
            decimal Payment_Madeb = 0;

            for (int i = 0; i < totalRow; i++)
            {
                // Only three sums are kept: permit_fee, surcharge_fee and amount. This DataSet has
                // no total_fee column.
                Permit_Fee += decimal.Parse(dst.Tables[0].Rows[i]["permit_fee"].ToString());
                Surcharge_Fee += decimal.Parse(dst.Tables[0].Rows[i]["surcharge_fee"].ToString());
                Payment_Madeb += decimal.Parse(dst.Tables[0].Rows[i]["amount"].ToString());

                for (int j = 0; j < columnCount; j++)
                {
                    // With S.no at the front, indices 5, 6, 7 and 10 are permit_fee,
                    // surcharge_fee, amount and total_weight. They are printed with two decimals
                    // and right-aligned, 9-point like the rest of the body.
                    if (j == 5 || j == 6 || j == 7 || j == 10)
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(String.Format("{0:N2}", dst.Tables[0].Rows[i][j])));
                        cell2.Phrase.Font.Size = 9;
                        cell2.HorizontalAlignment = 2;
                        datatble.AddCell(cell2);
                    }
                    else
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(dst.Tables[0].Rows[i][j].ToString()));
                        cell2.Phrase.Font.Size = 9;
                        cell2.HorizontalAlignment = 0;
                        datatble.AddCell(cell2);
                    }
                }
            }
            // Totals row for sixteen columns: 4 blank cells span S.no through invoice_no and TOTAL
            // sits under submit_date. The three sums fall under columns 5 to 7, and the final
            // blank span of 8 covers columns 8 to 15.
            PdfPCell cell4 = new PdfPCell(new Phrase(""));
            cell4.Colspan = 4;
            datatble.AddCell(cell4);

            PdfPCell cell5 = new PdfPCell(new Phrase("TOTAL"));
            cell5.Phrase.Font.Size = 10;
            cell5.Phrase.Font.SetStyle(1);

            datatble.AddCell(cell5);
            PdfPCell cell6 = new PdfPCell(new Phrase(String.Format("{0:C}", Permit_Fee)));
            cell6.Phrase.Font.Size = 10;
            cell6.Phrase.Font.SetStyle(1);
            cell6.HorizontalAlignment = 2;

            datatble.AddCell(cell6);
            PdfPCell cell7 = new PdfPCell(new Phrase(String.Format("{0:C}", Surcharge_Fee)));
            cell7.Phrase.Font.Size = 10;
            cell7.Phrase.Font.SetStyle(1);
            cell7.HorizontalAlignment = 2;
            datatble.AddCell(cell7);

            PdfPCell cell8 = new PdfPCell(new Phrase(String.Format("{0:N2}/=", Payment_Madeb)));
            cell8.Phrase.Font.Size = 10;
            cell8.Phrase.Font.SetStyle(1);
            cell8.HorizontalAlignment = 2;
            datatble.AddCell(cell8);

            PdfPCell cell9 = new PdfPCell(new Phrase(String.Format("")));
            cell9.Colspan = 8;
            datatble.AddCell(cell9);

            return datatble;
        }
        //Download invoice pdf
        //For IInvoice
        public DataSet GenerateInvoice(string dfrom, string dto, string drpd)
        {
            // Lists 'Passed' payments in the date range together with their invoice, permit and
            // route details, ordered by invoice number. drpd follows the same "All", "Not Exist"
            // or "name|id" convention as drp in the other query methods.
            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            try
            {
                cn.Open();
                DateTime fromD = Convert.ToDateTime(dfrom);
                DateTime toD = Convert.ToDateTime(dto);
                // This is the payment status filter, so only 'Passed' payments appear.
                string status = "Passed";

                if (drpd == "All")
                {
                    // Joins five tables. permit_details links to its invoice through invoice_no =
                    // sno, and to its application and payment through the application number. The
                    // application links to its transporter.
                    string qu = "SELECT permit_details.application_no, COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', permit_details.invoice_no, DATE_FORMAT(permit_invoice.submit_date, '%d/%m/%Y') AS 'submit_date', permit_invoice.permit_fee, permit_invoice.surcharge_fee, payment_table.amount, payment_table.receipt_no, DATE_FORMAT(payment_table.payment_date, '%d/%m/%Y') AS 'payment_date', permit_apply.total_weight, permit_apply.route_from, permit_apply.route_to, permit_details.permit_no, DATE_FORMAT(permit_details.permit_date, '%d/%m/%Y') AS 'permit_date', payment_table.control_num FROM permit_apply, permit_invoice, payment_table, permit_details, transporter_reg WHERE payment_table.payment_date >= '" + fromD.ToString("yyyy-MM-dd 00:00:00") + "' and payment_table.payment_date <= '" + toD.ToString("yyyy-MM-dd 23:59:59") + "' and permit_invoice.sno = permit_details.invoice_no and transporter_reg.transporter_id = permit_apply.transporter_id and permit_apply.permit_app_no = permit_details.application_no and payment_table.application_no = permit_details.application_no and payment_table.status = '" + status + "' ORDER BY permit_details.invoice_no";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    // Fifteen columns are selected, so S.no is added at index 15 and moved to the
                    // front. DownloaadInvoice reads cells by these shifted positions.
                    ds.Tables[0].Columns[15].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else if (drpd == "Not Exist")
                {
                    ds = null;
                }
                else
                {

                    int transporter = Convert.ToInt32(drpd.Split('|').Last());
                    // Same join plus the transporter filter. Submission and payment dates here
                    // include the time of day, while permit_date stays day/month/year.
                    string qu = "SELECT permit_details.application_no, COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', permit_details.invoice_no, DATE_FORMAT(permit_invoice.submit_date, '%d-%m-%Y %H:%i:%s') AS 'submit_date', permit_invoice.permit_fee, permit_invoice.surcharge_fee, payment_table.amount, payment_table.receipt_no, DATE_FORMAT(payment_table.payment_date, '%d-%m-%Y %H:%i:%s') AS 'payment_date', permit_apply.total_weight, permit_apply.route_from, permit_apply.route_to, permit_details.permit_no, DATE_FORMAT(permit_details.permit_date, '%d/%m/%Y') AS 'permit_date', payment_table.control_num FROM permit_apply, permit_invoice, payment_table, permit_details, transporter_reg WHERE payment_table.payment_date >= '" + fromD.ToString("yyyy-MM-dd 00:00:00") + "' and payment_table.payment_date <= '" + toD.ToString("yyyy-MM-dd 23:59:59") + "' and permit_invoice.sno = permit_details.invoice_no and permit_apply.permit_app_no = permit_details.application_no and payment_table.application_no = permit_details.application_no and transporter_reg.transporter_id = permit_apply.transporter_id and permit_apply.transporter_id = '" + transporter + "' and payment_table.status = '" + status + "' ORDER BY permit_details.invoice_no";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[15].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
            return ds;
        }
        //For Invoice

        //For Transporter Name 
        public void getTransporterNames(DropDownList drp)
        {
            // Rebuilds the dropdown with "All" first, then one item per transporter: the display
            // name, four spaces, '|' and the id. The item text doubles as its value, which the
            // query methods split on '|' to recover the id. If the query fails, the error is
            // written to the response and the list holds only "All".
            drp.Items.Clear();
            drp.Items.Add("All");
            string z = ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            try
            {
                cn.Open();
                // COALESCE falls back to contact_person for transporters with no transporter_name.
                string qu = "Select transporter_id, trans_comp_reg_no, COALESCE(transporter_name, contact_person) AS 'TransporterName' FROM transporter_reg";
                da = new MySqlDataAdapter(qu, cn);
                ds = new DataSet();
                da.Fill(ds);
                int total = ds.Tables[0].Rows.Count;
                for (int i = 0; i < total; i++)
                {
                    // Column 2 is the display name and column 0 the id, so an item reads like
                    // "Name    |17".
                    drp.Items.Add(ds.Tables[0].Rows[i][2].ToString() + "    |" + ds.Tables[0].Rows[i][0].ToString());
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
        }

        //Search Transporter Name
        public void SearchTransporterNames(DropDownList drp, string searching)
        {
            // Refills the dropdown from a prefix search on transporter name or contact person,
            // with "All" added last. A null or "All" search lists every transporter. A search with
            // no match gives just "Not Exist" and "All", and the query methods return null for
            // "Not Exist".
            drp.Items.Clear();
            string z = ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            try
            {
                cn.Open();
                if (searching == null || searching == "All")
                {
                    string qu = "Select transporter_id, trans_comp_reg_no, COALESCE(transporter_name, contact_person) AS 'TransporterName' FROM transporter_reg";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);
                    drp.Items.Clear();
                    int total = ds.Tables[0].Rows.Count;
                    for (int i = 0; i < total; i++)
                    {
                        drp.Items.Add(ds.Tables[0].Rows[i][2].ToString() + "    |" + ds.Tables[0].Rows[i][0].ToString());
                    }
                    drp.Items.Add("All");
                }
                else
                {
                    // The search text is passed as a parameter with '%' appended, so "Ab" matches
                    // names beginning with "Ab".
                    string qu = "Select transporter_id, trans_comp_reg_no, COALESCE(transporter_name, contact_person) AS 'TransporterName' FROM transporter_reg WHERE transporter_name LIKE @searching OR contact_person LIKE @searching";
                    da = new MySqlDataAdapter(qu, cn);
                    da.SelectCommand.Parameters.AddWithValue("@searching", searching + "%");
                    ds = new DataSet();
                    da.Fill(ds);

                    int total = ds.Tables[0].Rows.Count;
                    // "Not Exist" is listed first, so the dropdown selects it by default when
                    // nothing else is chosen, and the reports then return null.
                    if (total == 0)
                    {
                        drp.Items.Clear();
                        drp.Items.Add("Not Exist");
                        drp.Items.Add("All");
                    }
                    else
                    {
                        drp.Items.Clear();
                        for (int i = 0; i < total; i++)
                        {
                            // These items have no padding before '|', unlike those from
                            // getTransporterNames. Both forms split the same way on '|'.
                            drp.Items.Add(ds.Tables[0].Rows[i][2].ToString() + "|" + ds.Tables[0].Rows[i][0].ToString());
                        }
                        drp.Items.Add("All");
                    }
                }

            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
        }

        //To search generic combobox
        public void SearchTransporterNames1(DropDownList drp, string searching)
        {
            // Variant that puts the id in the item value and only the name in the text, so callers
            // can read SelectedValue as the id directly. A null search text becomes "%" after
            // concatenation and matches every transporter with a non-null name or contact person.
            drp.Items.Clear();
            string z = ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            try
            {
                cn.Open();
                string qu = "Select transporter_id, trans_comp_reg_no, COALESCE(transporter_name, contact_person) AS 'TransporterName' FROM transporter_reg WHERE transporter_name LIKE @searching OR contact_person LIKE @searching";
                da = new MySqlDataAdapter(qu, cn);
                da.SelectCommand.Parameters.AddWithValue("@searching", searching + "%");
                ds = new DataSet();
                da.Fill(ds);

                int total = ds.Tables[0].Rows.Count;
                if (total == 0)
                {
                    drp.Items.Clear();
                    // "Not Exist" and the "All" item added below both carry the value "0". Only
                    // their text tells them apart.
                    drp.Items.Add(new System.Web.UI.WebControls.ListItem("Not Exist", "0"));
                }
                else
                {
                    drp.Items.Clear();
                    for (int i = 0; i < total; i++)
                    {
                        drp.Items.Add(new System.Web.UI.WebControls.ListItem(ds.Tables[0].Rows[i][2].ToString(), ds.Tables[0].Rows[i][0].ToString()));
                    }
                    drp.Items.Add(new System.Web.UI.WebControls.ListItem("All", "0"));
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
        }//end of search ddl

        //For Transporter Search Details
        public void transporterSearchDetails(GridView dgv, string transp)
        {
            // Binds transporter details straight to the given GridView. A non-empty transp runs a
            // prefix search on name or contact person, and an empty one lists everything. Both
            // branches shape the table as TransporterList does, with S.no moved to the front from
            // index 8. A null transp takes the first branch, where null + "%" becomes "%".
            string z = ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            try
            {
                cn.Open();
                if (transp != "")
                {
                    String qu = "SELECT transporter_id, trans_comp_reg_no, transporter_name, contact_person, address1, CONCAT(city, '-',country) AS 'city', contact_per_email, CONCAT_WS('',isd_code,contact_per_phone) AS 'contact_per_phone' FROM transporter_reg WHERE transporter_name LIKE @transp OR contact_person LIKE @transp";
                    da = new MySqlDataAdapter(qu, cn);
                    da.SelectCommand.Parameters.AddWithValue("@transp", transp + "%");
                    ds = new DataSet();
                    da.Fill(ds);
                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[8].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                    // A GridView bound to a DataSet shows the DataSet's first table.
                    dgv.DataSource = ds;
                    dgv.DataBind();
                }
                else if (transp == "")
                {
                    String qu = "SELECT transporter_id, trans_comp_reg_no, transporter_name, contact_person, address1, CONCAT(city, '-',country) AS 'city', contact_per_email, CONCAT_WS('',isd_code,contact_per_phone) AS 'contact_per_phone' FROM transporter_reg";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);
                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[8].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                    dgv.DataSource = ds;
                    dgv.DataBind();
                }
                else
                {
                    dgv.DataSource = null;
                    dgv.DataBind();
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
        }

        //For Abnormal Load Permit
        public DataSet AbnormalLoadPermit(string dtFrom, string dtTo, string drp)
        {
            // Lists permits issued between the two dates, one row per application, with its
            // vehicles' registration numbers joined by '/'. It covers either all transporters or
            // one. The "All" branch orders rows by permit_date. The transporter branch orders by
            // permit_no and takes the transporter name from permit_details.
            string z = System.Configuration.ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            cn.Open();
            try
            {
                DateTime dFrom = Convert.ToDateTime(dtFrom);
                DateTime dTo = Convert.ToDateTime(dtTo);

                if (drp == "All")
                {
                    // Joins each permit to its application, cargo name, transporter and vehicles.
                    // GROUP BY permit_app_no with GROUP_CONCAT gives one row per application even
                    // when it has several vehicles.
                    string qu = "SELECT permit_details.permit_no, DATE_FORMAT(permit_details.permit_date, '%d/%m/%y') as 'permit_date', DATE_FORMAT(permit_apply.posted_date, '%d/%m/%y') as 'application_date', COALESCE(transporter_reg.transporter_name, transporter_reg.contact_person) as 'transporter_name', transporter_reg.address1, GROUP_CONCAT(DISTINCT permit_vehicle_details.registration_no ORDER BY permit_vehicle_details.sno SEPARATOR '/') AS 'registration_no', permit_apply.axle_configuration, cargo_names.cargo, permit_apply.total_length, permit_apply.total_width, permit_apply.total_height, permit_apply.total_weight,  permit_apply.route_from, permit_apply.route_to, permit_apply.route_via, permit_details.authorized FROM permit_details, cargo_names, permit_apply, transporter_reg, permit_vehicle_details WHERE cargo_names.sno = permit_apply.cargo_name and permit_apply.transporter_id = transporter_reg.transporter_id and permit_apply.permit_app_no = permit_details.application_no and permit_vehicle_details.permit_app_no = permit_details.application_no and  permit_details.permit_date >= '" + dFrom.ToString("yyyy-MM-dd") + "' and permit_details.permit_date <= '" + dTo.ToString("yyyy-MM-dd") + "' GROUP BY permit_vehicle_details.permit_app_no ORDER BY permit_details.permit_date";
                    da = new MySqlDataAdapter(qu, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    // Sixteen columns are selected, so S.no is appended at index 16 and moved to
                    // 0. That gives the seventeen columns DownloadALPermits writes headers for.
                    ds.Tables[0].Columns[16].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
                else if (drp == "Not Exist")
                {
                    ds = null;
                }
                else
                {
                    int transporter = Convert.ToInt32(drp.Split('|').Last());
                    // The transporter id filters permit_apply and transporter_reg separately
                    // rather than joining them on transporter_id. permit_date is shown here with
                    // an abbreviated month name.
                    string qu1 = "SELECT permit_details.permit_no, DATE_FORMAT(permit_details.permit_date, '%d/%b/%y') as 'permit_date', DATE_FORMAT(permit_apply.posted_date, '%d/%m/%y') as 'application_date', permit_details.transporter_name, transporter_reg.address1,GROUP_CONCAT(DISTINCT permit_vehicle_details.registration_no ORDER BY permit_vehicle_details.sno SEPARATOR '/') AS 'registration_no', permit_apply.axle_configuration, cargo_names.cargo, permit_apply.total_length, permit_apply.total_width, permit_apply.total_height, permit_apply.total_weight, permit_apply.route_from, permit_apply.route_to, permit_apply.route_via, permit_details.authorized FROM permit_details, cargo_names, permit_apply, transporter_reg, permit_vehicle_details WHERE  cargo_names.sno = permit_apply.cargo_name and permit_apply.transporter_id = '" + transporter + "' and transporter_reg.transporter_id = '" + transporter + "' and permit_details.application_no = permit_apply.permit_app_no and permit_vehicle_details.permit_app_no = permit_details.application_no and  permit_details.permit_date >= '" + dFrom.ToString("yyyy-MM-dd") + "' and permit_details.permit_date <= '" + dTo.ToString("yyyy-MM-dd") + "' GROUP BY permit_vehicle_details.permit_app_no ORDER BY permit_details.permit_no ASC";
                    da = new MySqlDataAdapter(qu1, cn);
                    ds = new DataSet();
                    da.Fill(ds);

                    int n = ds.Tables[0].Rows.Count;
                    ds.Tables[0].Columns.Add(new DataColumn("S.no", typeof(System.Int32)));
                    ds.Tables[0].Columns[16].SetOrdinal(0);
                    for (int i = 0; i < n; i++)
                    {
                        (ds.Tables[0].Rows[i]["S.no"]) = (1 + i).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.ToString());
            }
            finally
            {
                cn.Close();
            }
            return ds;
        }
        //For Abnormal Load Permit

        //Download Daily Transaction Report 
        public PdfPTable DownloaadDailyTransactionRPT(DataSet dst, GridView gv, string dfrom, string dto, DropDownList drp, DropDownList drpCategory)
        {
            // Lays out DailyTransaction's DataSet under hand-written headers rather than the
            // GridView's, so gv only supplies the column count. The sixteen headers below assume
            // gv has sixteen columns. Nothing is summed; the last row states the record count
            // across the full width.
            int columnCount = gv.Columns.Count;

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f);

            PdfPTable datatble = new PdfPTable(columnCount);
            PdfPCell cell10 = new PdfPCell(gif);
            cell10.Colspan = columnCount;
            cell10.BorderWidth = 0f;
            cell10.HorizontalAlignment = 1;

            datatble.WidthPercentage = 100;
            // For sixteen columns the relative widths sum to 5 + 19 + 3 × 8 + 11 × 10 = 158. The
            // transporter column gets 19/158, about 12 percent, and length, width and height get 8
            // each.
            float[] widths = new float[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                if (i == (0))
                {
                    widths[i] = 5.0f;
                }
                else if (i == (3))
                {
                    widths[i] = 19.0f;
                }
                else if (i == (10) || i == (9) || i == (8))
                {
                    widths[i] = 8.0f;
                }
                else
                {
                    widths[i] = 10.0f;
                }
            }
            datatble.SetWidths(widths);

            PdfPCell cell = new PdfPCell(new Phrase("NORTHLAND STATE GOVERNMENT \n HIGHWAYS DEPARTMENT \n"));
            cell.Colspan = columnCount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

            datatble.AddCell(cell);
            datatble.AddCell(cell10);

            DateTime fromD = Convert.ToDateTime(dfrom);
            DateTime toD = Convert.ToDateTime(dto);

            // The subtitle shows the width category exactly as selected, either "All" or a
            // "from-to" range, followed by the transporter name taken from before the first '|'.
            PdfPCell cell3 = new PdfPCell(new Phrase("\n\n Daily Transaction Report \n\nCategory:  " + drpCategory.SelectedValue.ToString() + ",  Transporter: " + drp.SelectedValue.ToString().Split('|').First() + ",     From  " + fromD.ToString("dd - MMM - yyyy") + "  To  " + toD.ToString("dd - MMM - yyyy") + " \n\n"));
            cell3.Colspan = columnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(1);
            cell3.BorderWidth = 0f;
            cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            datatble.AddCell(cell3);

            //S.no
            PdfPCell cell11 = new PdfPCell(new Phrase("S.no"));
            // Header cells are added in the order of DailyTransaction's columns after S.no moved
            // to the front. Reordering that query's SELECT list means reordering these cells.
            cell11.Phrase.Font.Size = 10;
            cell11.Phrase.Font.SetStyle(1);
            cell11.HorizontalAlignment = 1;
            datatble.AddCell(cell11);

            //app no.
            PdfPCell cell12 = new PdfPCell(new Phrase("App No."));
            cell12.Phrase.Font.Size = 10;
            cell12.Phrase.Font.SetStyle(1);
            cell12.HorizontalAlignment = 1;
            datatble.AddCell(cell12);

            //App date
            PdfPCell cell13 = new PdfPCell(new Phrase("App Date"));
            cell13.Phrase.Font.Size = 10;
            cell13.Phrase.Font.SetStyle(1);
            cell13.HorizontalAlignment = 1;
            datatble.AddCell(cell13);

            //Transporter
            PdfPCell cell14 = new PdfPCell(new Phrase("Transporter Name"));
            cell14.Phrase.Font.Size = 10;
            cell14.Phrase.Font.SetStyle(1);
            cell14.HorizontalAlignment = 1;
            datatble.AddCell(cell14);

            //Cargo Type
            PdfPCell cell15 = new PdfPCell(new Phrase("Cargo Type"));
            cell15.Phrase.Font.Size = 10;
            cell15.Phrase.Font.SetStyle(1);
            cell15.HorizontalAlignment = 1;
            datatble.AddCell(cell15);

            //Cargo Details
            PdfPCell cell16 = new PdfPCell(new Phrase("Cargo Details"));
            cell16.Phrase.Font.Size = 10;
            cell16.Phrase.Font.SetStyle(1);
            cell16.HorizontalAlignment = 1;
            datatble.AddCell(cell16);

            //Truck no
            PdfPCell cell17 = new PdfPCell(new Phrase("Truck No."));
            cell17.Phrase.Font.Size = 10;
            cell17.Phrase.Font.SetStyle(1);
            cell17.HorizontalAlignment = 1;
            datatble.AddCell(cell17);

            //Axle condigueration
            PdfPCell cell18 = new PdfPCell(new Phrase("Axle Configuration"));
            cell18.Phrase.Font.Size = 10;
            cell18.Phrase.Font.SetStyle(1);
            cell18.HorizontalAlignment = 1;
            datatble.AddCell(cell18);

            //Lenght
            PdfPCell cell19 = new PdfPCell(new Phrase("Lenght (M)"));
            cell19.Phrase.Font.Size = 10;
            cell19.Phrase.Font.SetStyle(1);
            cell19.HorizontalAlignment = 1;
            datatble.AddCell(cell19);

            //Width
            PdfPCell cell20 = new PdfPCell(new Phrase("Width (M)"));
            cell20.Phrase.Font.Size = 10;
            cell20.Phrase.Font.SetStyle(1);
            cell20.HorizontalAlignment = 1;
            datatble.AddCell(cell20);

            //Height
            PdfPCell cell21 = new PdfPCell(new Phrase("Height (M)"));
            cell21.Phrase.Font.Size = 10;
            cell21.Phrase.Font.SetStyle(1);
            cell21.HorizontalAlignment = 1;
            datatble.AddCell(cell21);

            //Weight
            PdfPCell cell22 = new PdfPCell(new Phrase("G.V.M (Kg)"));
            cell22.Phrase.Font.Size = 10;
            cell22.Phrase.Font.SetStyle(1);
            cell22.HorizontalAlignment = 1;
            datatble.AddCell(cell22);

            //Route From
            PdfPCell cell23 = new PdfPCell(new Phrase("Route From"));
            cell23.Phrase.Font.Size = 10;
            cell23.Phrase.Font.SetStyle(1);
            cell23.HorizontalAlignment = 1;
            datatble.AddCell(cell23);

            //Rote to
            PdfPCell cell24 = new PdfPCell(new Phrase("Route To"));
            cell24.Phrase.Font.Size = 10;
            cell24.Phrase.Font.SetStyle(1);
            cell24.HorizontalAlignment = 1;
            datatble.AddCell(cell24);

            //Route Via
            PdfPCell cell25 = new PdfPCell(new Phrase("Route Via"));
            cell25.Phrase.Font.Size = 10;
            cell25.Phrase.Font.SetStyle(1);
            cell25.HorizontalAlignment = 1;
            datatble.AddCell(cell25);

            //Status
            PdfPCell cell26 = new PdfPCell(new Phrase("Status"));
            cell26.Phrase.Font.Size = 10;
            cell26.Phrase.Font.SetStyle(1);
            cell26.HorizontalAlignment = 1;
            datatble.AddCell(cell26);



            int totalRow = dst.Tables[0].Rows.Count;
            // Cells are read up to the GridView's column count, so the DataSet needs at least
            // sixteen columns; DailyTransaction supplies exactly sixteen.
            int totalCol = columnCount;


            for (int i = 0; i < totalRow; i++)
            {
                for (int j = 0; j < totalCol; j++)
                {
                    // Indices 7 to 10 are printed with two decimals and right-aligned. Every other
                    // column is printed as text, left-aligned.
                    if (j == 7 || j == 8 || j == 9 || j == 10)
                    {
                        PdfPCell cell28 = new PdfPCell(new Phrase(String.Format("{0:N2}", dst.Tables[0].Rows[i][j])));
                        cell28.Phrase.Font.Size = 9;
                        cell28.HorizontalAlignment = 2;
                        datatble.AddCell(cell28);
                    }
                    else
                    {
                        PdfPCell cell29 = new PdfPCell(new Phrase(dst.Tables[0].Rows[i][j].ToString()));
                        cell29.Phrase.Font.Size = 9;
                        cell29.HorizontalAlignment = 0;
                        datatble.AddCell(cell29);
                    }
                }
            }

            // A single full-width row carries the count of data rows, so 42 rows give the label
            // followed by 42.
            PdfPCell cell1 = new PdfPCell(new Phrase("Tota Records: " + totalRow));
            cell1.HorizontalAlignment = 1;
            cell1.Phrase.Font.Size = 10;
            cell1.Phrase.Font.SetStyle(1);
            cell1.Colspan = columnCount;
            datatble.AddCell(cell1);
            return datatble;
        }

        public PdfPTable DownloadALPermits(DataSet dst, GridView gv, string dfrom, string dto, DropDownList drp)
        {
            // Lays out AbnormalLoadPermit's DataSet under seventeen hand-written headers, so gv is
            // expected to have seventeen columns. There is no totals row.
            int columnCount = gv.Columns.Count;

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f);

            PdfPTable datatble = new PdfPTable(columnCount);
            PdfPCell cell10 = new PdfPCell(gif);
            cell10.Colspan = columnCount;
            cell10.BorderWidth = 0f;
            cell10.HorizontalAlignment = 1;

            datatble.WidthPercentage = 100;
            // For seventeen columns the relative widths sum to 5 + 19 + 3 × 8 + 13 × 10 = 178. The
            // transporter column gets 19/178, about 11 percent.
            float[] widths = new float[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                if (i == (0))
                {
                    widths[i] = 5.0f;
                }
                else if (i == (4))
                {
                    widths[i] = 19.0f;
                }
                else if (i == (10) || i == (9) || i == (11))
                {
                    widths[i] = 8.0f;
                }
                else
                {
                    widths[i] = 10.0f;
                }
            }
            datatble.SetWidths(widths);

            PdfPCell cell = new PdfPCell(new Phrase("NORTHLAND STATE GOVERNMENT \n HIGHWAYS DEPARTMENT \n"));
            cell.Colspan = columnCount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

            datatble.AddCell(cell);
            datatble.AddCell(cell10);

            DateTime fromD = Convert.ToDateTime(dfrom);
            DateTime toD = Convert.ToDateTime(dto);

            PdfPCell cell3 = new PdfPCell(new Phrase("\n\n Abnormal/Wide Load Permits Report \n\nTransporter: " + drp.SelectedValue.ToString().Split('|').First() + ",      From  " + fromD.ToString("dd - MMM - yyyy") + "  To  " + toD.ToString("dd - MMM - yyyy") + " \n\n"));
            cell3.Colspan = columnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(1);
            cell3.BorderWidth = 0f;
            cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            datatble.AddCell(cell3);

            //S.no
            PdfPCell cell13 = new PdfPCell(new Phrase("S.no"));
            cell13.Phrase.Font.Size = 10;
            cell13.Phrase.Font.SetStyle(1);
            cell13.HorizontalAlignment = 1;
            datatble.AddCell(cell13);

            //permit no
            PdfPCell cell11 = new PdfPCell(new Phrase("Permit No"));
            cell11.Phrase.Font.Size = 10;
            cell11.Phrase.Font.SetStyle(1);
            cell11.HorizontalAlignment = 1;
            datatble.AddCell(cell11);

            //permit date
            PdfPCell cell12 = new PdfPCell(new Phrase("Permit Date"));
            cell12.Phrase.Font.Size = 10;
            cell12.Phrase.Font.SetStyle(1);
            cell12.HorizontalAlignment = 1;
            datatble.AddCell(cell12);

            //App date
            PdfPCell cell14 = new PdfPCell(new Phrase("App Date"));
            cell14.Phrase.Font.Size = 10;
            cell14.Phrase.Font.SetStyle(1);
            cell14.HorizontalAlignment = 1;
            datatble.AddCell(cell14);

            //Transporter
            PdfPCell cell15 = new PdfPCell(new Phrase("Transporter"));
            cell15.Phrase.Font.Size = 10;
            cell15.Phrase.Font.SetStyle(1);
            cell15.HorizontalAlignment = 1;
            datatble.AddCell(cell15);

            //Address
            PdfPCell cell16 = new PdfPCell(new Phrase("Address"));
            cell16.Phrase.Font.Size = 10;
            cell16.Phrase.Font.SetStyle(1);
            cell16.HorizontalAlignment = 1;
            datatble.AddCell(cell16);

            //Vehicle no
            PdfPCell cell17 = new PdfPCell(new Phrase("Vehicle No"));
            cell17.Phrase.Font.Size = 10;
            cell17.Phrase.Font.SetStyle(1);
            cell17.HorizontalAlignment = 1;
            datatble.AddCell(cell17);

            //Axle 
            PdfPCell cell18 = new PdfPCell(new Phrase("Axle Configuration"));
            cell18.Phrase.Font.Size = 10;
            cell18.Phrase.Font.SetStyle(1);
            cell18.HorizontalAlignment = 1;
            datatble.AddCell(cell18);

            //Cargo Name
            PdfPCell cell19 = new PdfPCell(new Phrase("Cargo Name"));
            cell19.Phrase.Font.Size = 10;
            cell19.Phrase.Font.SetStyle(1);
            cell19.HorizontalAlignment = 1;
            datatble.AddCell(cell19);

            //Lenght
            PdfPCell cell20 = new PdfPCell(new Phrase("Length (M)"));
            cell20.Phrase.Font.Size = 10;
            cell20.Phrase.Font.SetStyle(1);
            cell20.HorizontalAlignment = 1;
            datatble.AddCell(cell20);

            //Width
            PdfPCell cell21 = new PdfPCell(new Phrase("Width (M)"));
            cell21.Phrase.Font.Size = 10;
            cell21.Phrase.Font.SetStyle(1);
            cell21.HorizontalAlignment = 1;
            datatble.AddCell(cell21);

            //Height
            PdfPCell cell22 = new PdfPCell(new Phrase("Height (M)"));
            cell22.Phrase.Font.Size = 10;
            cell22.Phrase.Font.SetStyle(1);
            cell22.HorizontalAlignment = 1;
            datatble.AddCell(cell22);

            //Weight
            PdfPCell cell23 = new PdfPCell(new Phrase("G.V.M (Kg)"));
            cell23.Phrase.Font.Size = 10;
            cell23.Phrase.Font.SetStyle(1);
            cell23.HorizontalAlignment = 1;
            datatble.AddCell(cell23);

            //Route From
            PdfPCell cell24 = new PdfPCell(new Phrase("Route From"));
            cell24.Phrase.Font.Size = 10;
            cell24.Phrase.Font.SetStyle(1);
            cell24.HorizontalAlignment = 1;
            datatble.AddCell(cell24);

            //Rote to
            PdfPCell cell25 = new PdfPCell(new Phrase("Route To"));
            cell25.Phrase.Font.Size = 10;
            cell25.Phrase.Font.SetStyle(1);
            cell25.HorizontalAlignment = 1;
            datatble.AddCell(cell25);

            //Route Via
            PdfPCell cell26 = new PdfPCell(new Phrase("Route Via"));
            cell26.Phrase.Font.Size = 10;
            cell26.Phrase.Font.SetStyle(1);
            cell26.HorizontalAlignment = 1;
            datatble.AddCell(cell26);

            //Authorized by
            PdfPCell cell27 = new PdfPCell(new Phrase("Authorized By"));
            cell27.Phrase.Font.Size = 10;
            cell27.Phrase.Font.SetStyle(1);
            cell27.HorizontalAlignment = 1;
            datatble.AddCell(cell27);





            int totalRow = dst.Tables[0].Rows.Count;
            // Cells are read up to the GridView's column count, so the DataSet needs at least
            // seventeen columns; AbnormalLoadPermit supplies exactly seventeen.
            int totalCol = columnCount;


            for (int i = 0; i < totalRow; i++)
            {
                for (int j = 0; j < totalCol; j++)
                {
                    // Indices 8 to 11 are formatted with two decimals and right-aligned. Every
                    // other column is printed as plain text.
                    if (j == 8 || j == 9 || j == 10 || j == 11)
                    {
                        PdfPCell cell28 = new PdfPCell(new Phrase(String.Format("{0:N2}", dst.Tables[0].Rows[i][j])));
                        cell28.Phrase.Font.Size = 10;
                        cell28.HorizontalAlignment = 2;
                        datatble.AddCell(cell28);
                    }
                    else
                    {
                        PdfPCell cell1 = new PdfPCell(new Phrase(dst.Tables[0].Rows[i][j].ToString()));
                        cell1.Phrase.Font.Size = 10;
                        cell1.HorizontalAlignment = 0;
                        datatble.AddCell(cell1);
                    }
                }
            }
            return datatble;
        }

        public PdfPTable DownloadPermtIssued(DataSet dst, GridView gv, string dfrom, string dto, DropDownList drp)
        {
            // Lays out the monthly permit counts from permitIssued. No widths are set, so the
            // columns share the width equally, and WidthPercentage keeps the library default. Each
            // data row writes exactly four cells and the totals row spans 3 + 1, so gv needs four
            // columns for the rows to line up.
            int columnCount = gv.Columns.Count;

            iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/images/coarm.JPG"));
            gif.ScalePercent(50f);

            PdfPTable datatble = new PdfPTable(columnCount);
            PdfPCell cell10 = new PdfPCell(gif);
            cell10.Colspan = columnCount;
            cell10.BorderWidth = 0f;
            cell10.HorizontalAlignment = 1;

            PdfPCell cell = new PdfPCell(new Phrase("NORTHLAND STATE GOVERNMENT \n HIGHWAYS DEPARTMENT \n"));
            cell.Colspan = columnCount;
            cell.Phrase.Font.Size = 12;
            cell.Phrase.Font.SetStyle(1);
            cell.BorderWidth = 0f;
            cell.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right

            datatble.AddCell(cell);
            datatble.AddCell(cell10);

            DateTime fromD = Convert.ToDateTime(dfrom);
            DateTime toD = Convert.ToDateTime(dto);

            PdfPCell cell3 = new PdfPCell(new Phrase("\n\n Permits Issued  \n\nTransporter: " + drp.SelectedValue.ToString().Split('|').First() + ",     From  " + fromD.ToString("MMM - yyyy") + "  To  " + toD.ToString("MMM - yyyy") + " \n\n"));
            cell3.Colspan = columnCount;
            cell3.Phrase.Font.Size = 12;
            cell3.Phrase.Font.SetStyle(1);
            cell3.BorderWidth = 0f;
            cell3.HorizontalAlignment = 1; //0=Left, 1=Centre, 2=Right
            datatble.AddCell(cell3);

            //write the table header 
            for (int k = 0; k < columnCount; k++)
            {
                PdfPCell cell1 = new PdfPCell(new Phrase(gv.Columns[k].HeaderText));
                cell1.Phrase.Font.Size = 10;
                cell1.Phrase.Font.SetStyle(1);
                cell1.HorizontalAlignment = 1;
                datatble.AddCell(cell1);
            }
            int totalRow = dst.Tables[0].Rows.Count;

            int total = 0;
            for (int i = 0; i < totalRow; i++)
            {
                // ttr is the COUNT(*) alias. Its parsed text is added to the grand total, so
                // months with 3 and 5 permits give 8.
                total += int.Parse(dst.Tables[0].Rows[i]["ttr"].ToString());

                for (int j = 0; j < 4; j++)
                {
                    // Column 3 is the count, printed with thousands separators and no decimals.
                    // The other three columns are centered.
                    if(j == 3)
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(String.Format("{0:N0}", dst.Tables[0].Rows[i][j])));
                        cell2.Phrase.Font.Size = 9;
                        cell2.HorizontalAlignment = 2;
                        datatble.AddCell(cell2);
                    }
                    else
                    {
                        PdfPCell cell2 = new PdfPCell(new Phrase(dst.Tables[0].Rows[i][j].ToString()));
                        cell2.Phrase.Font.Size = 9;
                        cell2.HorizontalAlignment = 1;
                        datatble.AddCell(cell2);
                    }
                }
            }
            PdfPCell cell22 = new PdfPCell(new Phrase("TOTAL"));
            // TOTAL spans S.no, year and Month, so the grand total falls under the ttr column.
            cell22.Colspan = 3;
            cell22.HorizontalAlignment = 2;
            cell22.Phrase.Font.Size = 10;
            cell22.Phrase.Font.SetStyle(1);
            datatble.AddCell(cell22);

            // The grand total is printed with thousands separators, so 1234 shows as 1,234 under
            // an en-US culture.
            PdfPCell cell23 = new PdfPCell(new Phrase(String.Format("{0:N0}", total)));
            cell23.HorizontalAlignment = 2;
            cell23.Phrase.Font.Size = 10;
            cell23.Phrase.Font.SetStyle(1);
            datatble.AddCell(cell23);

            return datatble;
        }

        public void fillCategory(DropDownList catDropdown)
        {
            // Fills the width category dropdown with "All", then one "from-to" item per range, in
            // ascending order of width_from. DailyTransaction splits these items on the hyphen.
            // Local adapter and DataSet variables are used, so the shared fields are left alone.
            // The connection is opened outside the try, so a failure to open propagates instead of
            // producing the fallback item.
            string z = ConfigurationManager.ConnectionStrings["zalvatiaConnectionString"].ConnectionString;
            MySqlConnection cn = new MySqlConnection(z);
            cn.Open();
            try
            {
                // Rows whose history is 'yes' are left out. NULL history is tested explicitly
                // because NULL != 'yes' is not true in SQL, so those rows would otherwise be
                // dropped.
                String qu = "SELECT width_from, width_to  FROM dimensions_category_master WHERE history IS NULL OR history != 'yes' ORDER BY width_from ASC";
                MySqlDataAdapter dat = new MySqlDataAdapter(qu, cn);
                DataSet ds2 = new DataSet();
                dat.Fill(ds2);
                catDropdown.Items.Clear();

                int total = ds2.Tables[0].Rows.Count;
                catDropdown.Items.Add("All");
                for (int i = 0; i < total; i++)
                {
                    // The two bounds are joined with '-', so 2.50 and 3.00 give "2.50-3.00".
                    catDropdown.Items.Add(ds2.Tables[0].Rows[i][0].ToString() + "-" + ds2.Tables[0].Rows[i][1].ToString());
                }
            }
            catch
            {
                // A query failure is not reported. Instead "No range available" is added after
                // whatever items were already in the list.
                catDropdown.Items.Add("No range available");
            }
            finally
            {
                cn.Close();
            }
        }
    }
}
