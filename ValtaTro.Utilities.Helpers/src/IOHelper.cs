using System;

namespace ValtaTro.Utilities.Helpers
{
    /// <summary>
    /// Paths of the running program.
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// The program's folder, without a trailing separator.
        /// </summary>
        public static string ApplicationStartupPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }
    }
}
