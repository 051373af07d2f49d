/*
 * Empties a StringBuilder by removing all of its content, and skips the call when it is already
 * empty.
 */
using System.Text;
using System.Collections.Generic;

namespace ValtaTro.Utilities.Extensions
{
    public static class StringBuilderExtension
    {
        public static void Clear(this StringBuilder stringBuilder)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Remove(0, stringBuilder.Length);
            }
        }
    }
}
