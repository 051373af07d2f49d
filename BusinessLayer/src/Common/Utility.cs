using System;
using System.Text;

namespace BusinessLayer.Common
{
    /// <summary>
    /// Helpers the pages call statically: the base64 form in which passwords and query-string ids
    /// travel and are stored (GetEncryptedData / DecodeFrom64 are each other's inverse), and XML escaping.
    /// </summary>
    public static class Utility
    {
        public static string GetEncryptedData(string data)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data ?? string.Empty));
        }

        public static string DecodeFrom64(string encodedData)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encodedData ?? string.Empty));
        }

        public static string escapeXML(string s)
        {
            return System.Security.SecurityElement.Escape(s ?? string.Empty);
        }
    }
}
