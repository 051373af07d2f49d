/*
 * Holds permit page state: a file path from the FilePath app setting, three entity instances, and
 * a helper that turns an integer into a Roman numeral using two static tables.
 */
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.Common;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web.Configuration;


namespace PresentationLayer.Admin.Employee
{
    public partial class PermitView : System.Web.UI.Page
    {
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();
        /// <summary>
        /// Both lists must stay index-aligned and in descending order, because the converter takes
        /// the first entry not above the remaining value.
        /// </summary>
        public static List<string> romanNumerals = new List<string> { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        public static List<int> numerals = new List<int> { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        public static string ToRomanNumeral(int number)
        {
            string result = string.Empty;
            while (number > 0)
            {
                // Greedy step: 1994 takes M, CM, XC, IV to give MCMXCIV; zero or negative input
                // skips the loop and returns an empty string.
                var index = numerals.FindIndex(x => x <= number);
                number -= numerals[index];
                result += romanNumerals[index];
            }
            return result;
        }

        OverHang oh = new OverHang();
        private Legal leg = new Legal();
        TInfo ti = new TInfo();
    }
}
