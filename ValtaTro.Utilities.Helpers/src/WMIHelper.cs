/*
 * Queries WMI for the operating system's locale and returns it as a CultureInfo.
 */
using System.Globalization;
using System.Management;
namespace ValtaTro.Utilities.Helpers {
    public static class WMIHelper {
        public static CultureInfo GetOperatingSystemCultureInfo() {
            var queryString = "SELECT Locale FROM Win32_OperatingSystem";
            var querySearcher = new ManagementObjectSearcher(queryString);
            var queryResults = querySearcher.Get();
            // Stays 0 if the query returns no rows.
            var lcid = 0;
            foreach (ManagementObject mo in queryResults) {
                // Locale arrives as a hex string and is parsed as an LCID; if several rows come
                // back, the last one wins.
                lcid = int.Parse(mo["Locale"].ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return new CultureInfo(lcid);
        }
    }
}
