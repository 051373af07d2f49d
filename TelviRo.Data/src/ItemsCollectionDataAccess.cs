/*
 * Persists the item collection as one XML file under the application startup path, plugging file
 * path, schema name and hooks into the generic base loader. On load, the file is validated against
 * the embedded schema, and each item is linked back to its collection.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ValtaTro.Utilities.Helpers;
using TelviRo.Business.Entities;

namespace TelviRo.Data
{
    /// <summary>
    /// Performs saving/restoring of the list of items to/from xml file.
    /// </summary>
    public class ItemsCollectionDataAccess : AbstractDataAccess<ItemsCollection>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ItemsCollectionDataAccess class.
        /// </summary>
        public ItemsCollectionDataAccess()
        {
            // With caching on, Load returns the cached collection (keyed by type name) before
            // reading the file, and both Save and Load store results there.
            cacheData = true;
        }

        #endregion Constructor

        #region IDataAccess<ItemsCollection> Members

        protected override string GetSchemaPath()
        {
            return "TelviRo.Data.Schemas.ItemsListSchema.xsd";
        }

        protected override string GetFilePath(params object[] list)
        {
            // The path arguments are ignored, so every call resolves to the same file.
            return Path.Combine(IOHelper.ApplicationStartupPath, @"Data\ItemsList.xml");
        }

        protected override void BeforeSave(ItemsCollection coll)
        {
            // Save opens the file with FileMode.Create, which fails if the Data folder is missing,
            // so it is created first.
            RequiredFolders.CreateDataDirectory();
        }

        protected override void AfterLoad(ItemsCollection obj)
        {
            // Runs only after a file read, not on a cache hit, and before the result is cached, so
            // cached items already carry this back-reference.
            foreach (Item i in obj.Items)
            { i.ItemsCollection = obj; }
        }

        #endregion IDataAccess<ItemsCollection> Members
    }
}
