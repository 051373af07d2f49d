/*
 * Saves one object of type T as an XML file and reads it back, and subclasses choose the path and
 * add hooks. Save and Load each reset the error state and call the subclass hooks. They turn file
 * and serializer exceptions into Error text and a false Result instead of throwing, so callers
 * check Result or Error after each call.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace DataAccessLayer
{
    public abstract class AbstractDAL<T>
    {
        /// <summary>
        /// ClearError sets this true at the start of each Save or Load, and any AddError sets it
        /// false, so it reports only the latest call.
        /// </summary>
        protected bool _result;

        public string Error { get; set; }

        public bool Result { get { return _result; } }

        /// <summary>
        /// Gets the object being saved, or the Load arguments unchanged, and maps them to a full
        /// file path.
        /// </summary>
        protected abstract string GetFilePath(params object[] list);

        protected abstract void DoPreSave();

        protected abstract void DoAfterLoad(T obj);

        public bool Save(T obj)
        {
            ClearError();
            // Errors added by the pre-save hook leave Result false but do not stop the write
            // below.
            DoPreSave();

            string filePath = GetFilePath(new object[] { obj });
            try
            {
                FileStream fileStream = new FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                try
                {
                    serializer.Serialize(fileStream, obj);
                }
                catch (Exception ev)
                {
                    AddError("Error occured while saving file: " + ev.Message);
                }
                finally 
                {
                    fileStream.Close();
                }
            }
            catch (Exception ev)
            {
                AddError("Error occured while creating file: " + ev.Message);
            }
            return _result;
        }

        /// <summary>
        /// Returns default(T) when the file is missing, cannot be opened or cannot be deserialized.
        /// If only DoAfterLoad throws, the deserialized object is still returned, with Result
        /// false.
        /// </summary>
        public T Load(params object[] list)
        {
            ClearError();
            string filePath = GetFilePath(list);

            T obj = default(T);

            if(File.Exists(filePath))
            {
                try
                {
                    FileStream fileStream = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    XmlSerializer serializer = new XmlSerializer(typeof(T));

                    try
                    {
                        obj = (T)serializer.Deserialize(fileStream);
                        DoAfterLoad(obj);
                    }
                    catch (Exception ev)
                    {
                        AddError("Error occured while deserializing file: " + ev.Message);
                    }
                    finally 
                    {
                        fileStream.Close();
                    }
                }
                catch (Exception ev)
                {
                    AddError("Error occured while opening file: " + ev.Message);
                }
            }
            else
            {
                AddError(string.Format("File: \"{0}\" doesn't exists.", filePath));
            }
            return obj;
        }

        protected void AddError(string message)
        {
            // Messages build up, one per line, until the next ClearError.
            Error += message + "\n";
            _result = false;
        }

        protected void ClearError()
        {
            Error = string.Empty;
            _result = true;
        }
    }
}
