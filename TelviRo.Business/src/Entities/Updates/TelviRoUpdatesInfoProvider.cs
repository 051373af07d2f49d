/*
 * Builds the UpdateInfo the updater uses. It reads an update url from the config file of
 * TelviRo.Business.Entities.dll and opens the XML at that url, validating it against an XSD
 * embedded in the TelviRo.Data assembly. It then collects the version, url and sha256 values and
 * appends query parameters naming the program and its current version. Any validation or parse
 * error throws out of the method, and the reader is closed in every case.
 */
using System;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.Xml.Schema;
using ValtaTro.Blocks.Updater;
using System.IO;

namespace TelviRo.Business.Entities.Updates
{
    public class TelviRoUpdatesInfoProvider : IUpdatesInfoProvider
    {
        #region IUpdateInfoProvider Members

        public UpdateInfo GetUpdateInfo()
        {
            // With a path argument, OpenExeConfiguration opens the matching ".config" file.
            // HasFile reports whether that file actually exists.
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration("TelviRo.Business.Entities.dll");

            if (!config.HasFile)
            {
                throw new FileNotFoundException("TelviRo.Business.Entities.dll not found");
            }

            string program_url = "";
            string program_hash = "";
            // When the XML lacks an element, its value keeps these defaults: an empty url and
            // hash, and a null version.
            Version new_version = null;

            // dies ist keine Konfigurationsdatei, sondern eine xml Datei
            XmlReader reader = null;
            try
            {
                // A missing "updateUrl" key makes the indexer return null, so reading Value
                // throws.
                var update_info_url = config.AppSettings.Settings["updateUrl"].Value;
                string current_element_name = "";
                // Dieses mit eigenem XSD validieren
                Assembly myAssembly = Assembly.Load("TelviRo.Data");

                // Use the file name to load the xsd from the project directory.
                Stream myStream = myAssembly.GetManifestResourceStream("TelviRo.Data.Schemas.UpdateInfoSchema.xsd");
                XmlSchema myXmlSchema = XmlSchema.Read(myStream, null);
                myStream.Close();

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas.Add(myXmlSchema);
                // Each reported validation problem is turned into an exception, which aborts the
                // read and leaves the method through the rethrow below.
                settings.ValidationEventHandler += delegate(object ob, ValidationEventArgs args)
                {
                    throw args.Exception;
                };
                
                reader = XmlReader.Create(update_info_url, settings);
                reader.MoveToContent();
                // Values are collected only when the root element is "app". Any other root leaves
                // all three at their defaults.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "app")
                {   // die erste Option
                    // The name of the most recent start element decides which value a text node
                    // fills. Later elements with the same name overwrite earlier values.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element) // jetzt schauen - welches Element?
                        {
                            current_element_name = reader.Name;
                        }
                        else if (reader.NodeType == XmlNodeType.Text && reader.HasValue)
                        {
                            // jetzt haben wir die Werte für die passenden Elemente
                            switch (current_element_name)
                            {
                                case "version":
                                    // The Version constructor throws if the text is not a valid
                                    // version string.
                                    new_version = new Version(reader.Value);
                                    break;
                                case "url":
                                    program_url = reader.Value;
                                    break;
                                case "sha256":
                                    program_hash = reader.Value;
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            if (!program_url.Contains("?name="))
            {
                program_url += string.Format("?name=TelviRo");
            }

            // The version reported is that of the executing assembly, not the version read from
            // the XML.
            program_url += string.Format("&currentProgramVersion={0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());

            var updateInfo = new UpdateInfo(program_url, program_hash, new_version);

            return updateInfo;
        }

        #endregion
    }
}
