// Stand-in for System.Web.Security.AntiXss.AntiXssEncoder, a class of the .NET Framework's System.Web (4.5) that
// Mono's System.Web does not have. It is compiled into the Permits site, where it takes the place of the framework's
// class (warning CS0436, silenced in the site's project), so the pages' calls resolve to it under Mono.
using System.Text;

namespace System.Web.Security.AntiXss
{
    public static class AntiXssEncoder
    {
        /// <summary>
        /// Encodes text for HTML: letters, digits, space and . , - _ stay as they are; with useNamedEntities the
        /// characters that have a named entity (&lt; &gt; &amp; &quot;) take it, every other character its number.
        /// </summary>
        public static string HtmlEncode(string input, bool useNamedEntities)
        {
            if (input == null)
            {
                return null;
            }
            StringBuilder encoded = new StringBuilder(input.Length);
            foreach (char c in input)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == ',' || c == '-' || c == '_')
                {
                    encoded.Append(c);
                }
                else if (useNamedEntities && c == '<')
                {
                    encoded.Append("&lt;");
                }
                else if (useNamedEntities && c == '>')
                {
                    encoded.Append("&gt;");
                }
                else if (useNamedEntities && c == '&')
                {
                    encoded.Append("&amp;");
                }
                else if (useNamedEntities && c == '"')
                {
                    encoded.Append("&quot;");
                }
                else
                {
                    encoded.Append("&#").Append((int)c).Append(';');
                }
            }
            return encoded.ToString();
        }
    }
}
