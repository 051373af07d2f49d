using System.IO;
using ValtaTro.Utilities.Helpers;

namespace TelviRo.Data
{
    /// <summary>
    /// Provides methods that ensure that all required application folders exist.
    /// </summary>
    public static class RequiredFolders
    {
        /// <summary>
        /// Ensures the "Data" folder exists in the application startup path.
        /// </summary>
        public static void CreateDataDirectory()
        {
            // The folder sits under the startup path, the same base the data access classes use
            // for their file paths.
            CreateDirectory(Path.Combine(IOHelper.ApplicationStartupPath, "Data"));
        }

        /// <summary>
        /// Ensures the "Heroes" folder exists in the application startup path.
        /// </summary>
        public static void CreateHeroesDirectories()
        {
            // The Heroes folder is separate from Data and is not created by the heroes save.
            string heroesDir = Path.Combine(IOHelper.ApplicationStartupPath, "Heroes");
            CreateDirectory(heroesDir);
        }

        /// <summary>
        /// Tries to create a directory with specified path.
        /// Doesn't do anything if directory already exists.
        /// </summary>
        /// <param name="path">The path of the directory to create.</param>
        private static void CreateDirectory(string path)
        {
            try
            {
                // The existence check is a shortcut only, since CreateDirectory also does nothing
                // when the folder exists; any IO or access error propagates to the caller.
                if (!Directory.Exists(path))
                { Directory.CreateDirectory(path); }
            }
            catch { throw; }
        }
    }
}
