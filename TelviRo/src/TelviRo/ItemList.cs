/*
 * Fills an observable list of item names once, at construction, from an XML file in the working
 * directory's Items folder. The list stays empty in the designer or when the file is absent.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Xml;
namespace TelviRo
{
    internal class ItemList : ObservableCollection<string>
    {
        #region Constructors
        public ItemList()
        {
            // Indexes Windows[0], so the list must be built after the application's first window
            // exists.
            if (!DesignerProperties.GetIsInDesignMode(System.Windows.Application.Current.Windows[0]))
            {
                string path = System.Environment.CurrentDirectory + @"\Items\ItemCostList.xml";
                if (File.Exists(path))
                {
                    new XmlReaderSettings();
                    XmlReader xr = XmlReader.Create(path);
                    string s = string.Empty;
                    while (xr.Read())
                        switch (xr.NodeType)
                        {
                            case XmlNodeType.Element:
                                if (xr.Name == "ItemName")
                                {
                                    // Steps to the element's content node so Value yields its
                                    // text; s keeps the most recent name until an Item element
                                    // closes and adds it.
                                    xr.Read();
                                    s = xr.Value;
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if (xr.Name == "Item")
                                    Add(s);
                                break;
                        }
                    xr.Close();
                }
            }
        }
        #endregion Constructors
    }
}
