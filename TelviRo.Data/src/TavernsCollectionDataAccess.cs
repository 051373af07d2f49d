using System.IO;
using System.Xml.Serialization;
using ValtaTro.Utilities.Helpers;
using TelviRo.Business.Entities;

namespace TelviRo.Data
{
    /// <summary>
    /// Performs saving/restoring of the list of taverns to/from xml file.
    /// </summary>
    public class TavernsCollectionDataAccess : AbstractDataAccess<TavernsCollection>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the TavernsCollectionDataAccess class.
        /// </summary>
        public TavernsCollectionDataAccess()
        {
            // Caching on: Load returns the cached taverns after the first load or save.
            cacheData = true;
        }

        #endregion Constructor

        #region IDataAccess<TavernsCollection> Members

        protected override string GetSchemaPath()
        {
            // Must match the name of the embedded xsd resource.
            return "TelviRo.Data.Schemas.TavernsSchema.xsd";
        }

        protected override string GetFilePath(params object[] list)
        {
            // The path is fixed; Load arguments are ignored.
            return Path.Combine(IOHelper.ApplicationStartupPath, @"Data\Taverns.xml");
        }

        protected override void BeforeSave(TavernsCollection coll)
        {
            // Creates the Data folder, which Save needs before it opens the file.
            RequiredFolders.CreateDataDirectory();
        }

        #endregion IDataAccess<TavernsCollection> Members
    }
}
