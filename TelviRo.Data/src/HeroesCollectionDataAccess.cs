using System.IO;
using System.Xml.Serialization;
using ValtaTro.Utilities.Helpers;
using TelviRo.Business.Entities;

namespace TelviRo.Data
{
    /// <summary>
    /// Performs saving/restoring of the list of heroes to/from xml file.
    /// </summary>
    public class HeroesCollectionDataAccess : AbstractDataAccess<HeroesCollection>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the HeroesCollectionDataAccess class.
        /// </summary>
        public HeroesCollectionDataAccess()
        {
            // Caching on: Load returns the cached heroes after the first load or save.
            cacheData = true;
        }

        #endregion Constructor

        #region IDataAccess<HeroesCollection> Members

        protected override string GetSchemaPath()
        {
            // Must match the name of the embedded xsd resource.
            return "TelviRo.Data.Schemas.HeroesSchema.xsd";
        }

        protected override string GetFilePath(params object[] list)
        {
            // The path is fixed; Load arguments are ignored.
            return Path.Combine(IOHelper.ApplicationStartupPath, @"Data\Heroes.xml");
        }

        protected override void BeforeSave(HeroesCollection coll)
        {
            // Creates the Data folder, which Save needs before it opens the file.
            RequiredFolders.CreateDataDirectory();
        }

        #endregion IDataAccess<HeroesCollection> Members
    }
}
