using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace TelviRo.Data
{
    /// <summary>
    /// An abstract class that can be used for working with xml files.
    /// </summary>
    /// <typeparam name="T">The xml-serializable type to perform IO.</typeparam>
    public abstract class AbstractDataAccess<T> where T : class
    {
        /// <summary>
        /// Indicates whether objects have to be cached.
        /// </summary>
        protected bool cacheData;

        /// <summary>
        /// Returns the full path to the xml file.
        /// </summary>
        /// <param name="list">A list of arguments that identify the full path (e.g. filename).</param>
        /// <returns>The full path to the xml file.</returns>
        protected abstract string GetFilePath(params object[] list);

        /// <summary>
        /// Called before the file is saved.
        /// </summary>
        /// <param name="obj">The object to be saved.</param>
        protected abstract void BeforeSave(T obj);

        /// <summary>
        /// Provides the path to the schema that validates content of the file to read 
        /// or to the schema that validates content of the saved file.
        /// </summary>
        /// <returns>The path to the schema that validates content of the file.</returns>
        protected abstract string GetSchemaPath();

        /// <summary>
        /// Saves the specified object to an xml file.
        /// </summary>
        /// <param name="obj">The object to save.</param>
        public void Save(T obj)
        {
            // A null object is rejected before any hook runs, so BeforeSave, AfterSave and the
            // cache never see null.
            if (obj == null)
            { throw new ArgumentNullException("obj"); }

            try
            {
                // BeforeSave runs before the path is resolved and the file is opened; the
                // subclasses create the data folder here, so opening the FileStream would fail on
                // a missing folder without it.
                BeforeSave(obj);
                string name = GetFilePath(obj);
                // FileMode.Create truncates an existing file, so a serialization failure part way
                // leaves a partial file behind.
                using (FileStream fs = new FileStream(name, FileMode.Create, FileAccess.Write))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(T));
                    xs.Serialize(fs, obj);
                    // AfterSave runs while the stream is still open, before the data is flushed
                    // and closed.
                    AfterSave(obj);
                }
            }
            catch
            { throw; }

            //if caching is enabled, cache the saved data
            if (cacheData)
            { CacheData(obj); }
        }

        /// <summary>
        /// Performs reading of an xml file and restoring serialized object.
        /// </summary>
        /// <param name="list">The arguments that identify the full path to the xml file (e.g. filename).</param>
        /// <returns>The restored object of the specified type.</returns>
        public T Load(params object[] list)
        {
            // Only the cache is consulted while obj is null, so a cached object makes the file
            // arguments go unused.
            T obj = null;

            //if cachings is enabled, try to load the object from cache
            if (cacheData)
            { obj = GetDataFromCache(); }

            //if cacheing disabled or nothing found in cache, load data from file
            if (obj == null)
            {
                // The list arguments only matter on a cache miss.
                string name = GetFilePath(list);
                if (File.Exists(name))
                {
                    using (FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(T));
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.ValidationType = ValidationType.Schema;
                        // The schema is read from the embedded resource again on every file load.
                        settings.Schemas.Add(GetSchema());
                        // Any validation warning or error is thrown out of the reader, so a file
                        // that breaks the schema never yields a partly filled object.
                        settings.ValidationEventHandler += (ob, args) => { throw args.Exception; };
                        using (XmlReader reader = XmlReader.Create(fs, settings))
                        {
                            try
                            {
                                // BeforeLoad runs after the file is opened and the reader is
                                // built, so it cannot create or replace the file.
                                BeforeLoad();
                                // The as-cast returns null for a root of another type; AfterLoad
                                // then receives null.
                                obj = xs.Deserialize(reader) as T; //deserialize object
                                AfterLoad(obj);

                                //if caching is enabled, cache the loaded data
                                if (cacheData)
                                { CacheData(obj); }
                            }
                            catch (InvalidOperationException ex)
                            {
                                // XmlSerializer wraps reader and validation errors in
                                // InvalidOperationException; the inner exception is rethrown so
                                // callers see the real cause, at the cost of its original stack
                                // trace.
                                if (ex.InnerException != null)
                                { throw ex.InnerException; }
                                else
                                { throw; }
                            }
                            catch
                            { throw; }
                        }
                    }
                }
                else
                { throw new FileNotFoundException(); }
            }
            
            // A missing file throws FileNotFoundException instead of returning null, so null only
            // comes from a cast that failed.
            return obj;
        }

        /// <summary>
        /// Called after the file saving operation.
        /// </summary>
        /// <param name="obj">The saved object.</param>
        protected virtual void AfterSave(T obj)
        {
            //does nothing
        }

        /// <summary>
        /// Called before the file loading operation.
        /// </summary>
        protected virtual void BeforeLoad()
        {
            //does nothing
        }

        /// <summary>
        /// Called after the file loading operation.
        /// </summary>
        /// <param name="obj">The loaded object.</param>
        protected virtual void AfterLoad(T obj)
        {
            //does nothing
        }

        /// <summary>
        /// Provides XmlSchema object that is used to validate the content of the file.
        /// </summary>
        /// <returns>The schema read from the assembly's embedded resource.</returns>
        private XmlSchema GetSchema()
        {
            // The schema resources are always looked up in the TelviRo.Data assembly, whatever
            // assembly the subclass lives in.
            Assembly assembly = Assembly.Load("TelviRo.Data");
            // If the resource name is wrong the stream is null and XmlSchema.Read fails.
            Stream stream = assembly.GetManifestResourceStream(GetSchemaPath());
            XmlSchema schema = XmlSchema.Read(stream, null);
            stream.Close();
            return schema;
        }

        /// <summary>
        /// Caches data using Microsoft Enterprise library.
        /// </summary>
        private void CacheData(T objectToCache)
        {
            // The default cache manager from configuration is used; every subclass shares it.
            ICacheManager cacheManager = CacheFactory.GetCacheManager();
            // The key is the type name alone, so each collection type holds a single cache entry
            // and a new Add replaces the old one. NotRemovable keeps it from being scavenged, and
            // it has no expiration.
            cacheManager.Add(typeof(T).Name, objectToCache, CacheItemPriority.NotRemovable, null, null);
        }

        /// <summary>
        /// Tries to find "T" in cache. Returns null if no data found.
        /// </summary>
        /// <returns>Converted to T object, if it is in cache, null otherwise.</returns>
        private T GetDataFromCache()
        {
            ICacheManager cacheManager = CacheFactory.GetCacheManager();
            // A missing entry, or one of another type under the same name, gives null and causes a
            // file load.
            return cacheManager.GetData(typeof(T).Name) as T;
        }
    }
}
