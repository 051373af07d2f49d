/*
 * Provides shared helpers for the permit page: a greedy Roman numeral converter driven by two
 * index-paired tables, a typed Master accessor, and a file path read from the FilePath app
 * setting.
 */
using System;
using System.Collections.Generic;

using System.Web.Mail;
using System.Media;
using System.Net.Mail;
using System.Web.Security;
using System.Net.Security;
using System.Web.UI;

using BusinessLayer.BusinessEntities.Admin;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Runtime.CompilerServices;
namespace PresentationLayer.Permit
{
    public partial class GeneratePermit : System.Web.UI.Page
    {
        /// <summary>
        /// Must stay in descending order and aligned by index with numerals, because the converter
        /// picks both by one index.
        /// </summary>
        public static List<string> romanNumerals = new List<string> { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

        public static List<int> numerals = new List<int> { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        public static String ToRomanNumeral(int number)
        {
            string romanNumeral = String.Empty;
            int i;
            while (number > 0)
            {
                // Because the list is descending, the first value not above number is the largest
                // that fits. For example, 1994 gives M, CM, XC, IV, producing "MCMXCIV"; zero or
                // negative input returns an empty string.
                i = numerals.FindIndex(x => x <= number);
                number -= numerals[i];
                romanNumeral += romanNumerals[i];
            }
            return romanNumeral;
        }
        public Default1 Master
        {
            get
            {
                // The cast throws if the page uses a different master type.
                return (Default1)base.Master;
            }
        }
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        OverHang oh = new OverHang();
        Legal leg = new Legal();
        BusinessLayer.BusinessEntities.Admin.TInfo ti = new BusinessLayer.BusinessEntities.Admin.TInfo();

    }
}
