using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>The central bank's dollar exchange rates of a day (table dollar_conversion; Payment_Date is when they were stored).</summary>
    public class DollarConversion
    {
        public string Exchange_Date { get; set; }
        public string Mean { get; set; }
        public string Spot_Buying { get; set; }
        public string Spot_Selling { get; set; }
        public DateTime Payment_Date { get; set; }

        public void AddConversion(DollarConversion d)
        {
            DBHelper.Execute("INSERT INTO dollar_conversion (exchange_date, mean, spot_buying, spot_selling, payment_date) VALUES (@e, @m, @b, @s, NOW())",
                "@e", d.Exchange_Date, "@m", d.Mean, "@b", d.Spot_Buying, "@s", d.Spot_Selling);
        }

        /// <summary>True when the rates of this exchange date are stored.</summary>
        public bool ValidateConversion(string exchangeDate)
        {
            return DBHelper.Exists("SELECT sno FROM dollar_conversion WHERE exchange_date = @e", "@e", exchangeDate);
        }

        /// <summary>True when rates were stored on this day.</summary>
        public bool ValidateDate(DateTime day)
        {
            return DBHelper.Exists("SELECT sno FROM dollar_conversion WHERE payment_date >= @d AND payment_date < @n", "@d", day.Date, "@n", day.Date.AddDays(1));
        }

        /// <summary>The rates stored last, or null.</summary>
        public DollarConversion GetLatestConversion()
        {
            return DBHelper.One<DollarConversion>("SELECT * FROM dollar_conversion ORDER BY sno DESC LIMIT 1");
        }
    }
}
