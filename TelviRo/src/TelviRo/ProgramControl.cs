/*
 * Loads item data from Items\ItemCostList.xml in the current working directory into two static
 * dictionaries keyed by item name: one maps to an ItemCost built from the total and recipe cost
 * text, the other to a URL. Both loaders read the file forward-only and add one entry at each
 * closing Item tag, using the latest values seen. A repeated item name, or calling a loader twice
 * without replacing its dictionary, makes Dictionary.Add throw ArgumentException. Two helpers wrap
 * text in a FlowDocument and test a name for characters not allowed in file names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Documents;
using System.Xml;
namespace TelviRo
{
    /// <summary>
    /// プログラムに使われるメソッドや定数などを格納するクラス
    /// </summary>
    public static class ProgramControl
    {

        /// <summary>
        /// Item名とURLのペアを格納する辞書型
        /// </summary>
        private static Dictionary<string, string> _itemUrlList = new Dictionary<string, string>();

        /// <summary>
        /// Itemの自己総コスト・製作コストへのアクセスprivate変数
        /// </summary>
        private static Dictionary<string, ItemCost> _itemCostList = new Dictionary<string, ItemCost>();

        /// <summary>
        /// setterとgetterClass:<ItemCostクラス>
        /// </summary>
        public static Dictionary<string, ItemCost> ItemCostList
        {
            get
            {
                return _itemCostList;
            }
            set
            {
                // The loaders write to this backing field, so a dictionary assigned here is the
                // one they fill next.
                _itemCostList = value;
            }
        }
        public static Dictionary<string, string> ItemUrlList
        {
            get { return _itemUrlList; }
            set { _itemUrlList = value; }
        }
        
        /// <summary>
        /// ファイルよりItemCost情報を取り出し
        /// </summary>
        public static void createItemCostList()
        {
            // If the file is absent the method returns silently and leaves the dictionary as it
            // was.
            string itemCostFile = Environment.CurrentDirectory + @"\Items\ItemCostList.xml";
            if (File.Exists(itemCostFile))
            {
                XmlReaderSettings itemXmlRS = new XmlReaderSettings();
                XmlReader itemXmlR = XmlReader.Create(itemCostFile);
                // These buffers are not reset between items, so an Item with no ItemCostTotal
                // element gets the previous item's cost text.
                string buff_name = string.Empty;
                string buff_cost = string.Empty;
                string buff_recipe = string.Empty;
                while (itemXmlR.Read())
                {
                    switch (itemXmlR.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (itemXmlR.Name == "ItemName")
                            {
                                // Read moves from the start tag to its text node, so Value holds
                                // the element's content; for <ItemName>Iron</ItemName> this gives
                                // "Iron".
                                itemXmlR.Read();
                                buff_name = itemXmlR.Value;
                            }
                            else if (itemXmlR.Name == "ItemCostTotal")
                            {
                                itemXmlR.Read();
                                buff_cost = itemXmlR.Value;
                            }
                            else if (itemXmlR.Name == "ItemCostRecipe")
                            {
                                itemXmlR.Read();
                                buff_recipe = itemXmlR.Value;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (itemXmlR.Name == "Item")
                            {
                                // The closing Item tag is the point where all of the item's fields
                                // have been read, so the entry is added here.
                                _itemCostList.Add(buff_name, new ItemCost(buff_cost, buff_recipe));
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Close releases the file handle; it is reached only if reading finished without
                // an exception.
                itemXmlR.Close();
            }
        }
        /// <summary>
        /// ファイルよりItemのURLを取り出し
        /// </summary>
        public static void CreateItemUrlList()
        {
            // Reads the same file as createItemCostList but keeps only ItemName and ItemURL, so
            // the two dictionaries share keys when both are loaded.
            string itemCostFile = Environment.CurrentDirectory + @"\Items\ItemCostList.xml";
            if (File.Exists(itemCostFile))
            {
                XmlReaderSettings itemXmlRS = new XmlReaderSettings();
                XmlReader itemXmlR = XmlReader.Create(itemCostFile);
                string buff_name = string.Empty;
                string buff_cost = string.Empty;
                string buff_recipe = string.Empty;
                string buff_url = string.Empty;
                while (itemXmlR.Read())
                {
                    switch (itemXmlR.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (itemXmlR.Name == "ItemName")
                            {
                                itemXmlR.Read();
                                buff_name = itemXmlR.Value;
                            }
                            else if (itemXmlR.Name == "ItemURL")
                            {
                                itemXmlR.Read();
                                buff_url = itemXmlR.Value;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (itemXmlR.Name == "Item")
                            {
                                // As with the cost list, a URL left over from an earlier item is
                                // reused when an Item has no ItemURL.
                                _itemUrlList.Add(buff_name, buff_url);
                            }
                            break;
                        default:
                            break;
                    }
                }
                itemXmlR.Close();
            }
        }
        /// <summary>
        /// コメント欄に文字を表示
        /// </summary>
        /// <param name="comment">入れる文章</param>
        /// <returns>表示する結果返る</returns>
        public static FlowDocument SetComment(string comment)
        {
            FlowDocument flowDocument = new FlowDocument();
            // The whole comment goes into a single paragraph, so line breaks in the text are not
            // split into separate blocks.
            flowDocument.Blocks.Add(new Paragraph(new Run(comment)));
            return flowDocument;
        }

        /// <summary>
        /// ファイル名に使われてはいけない字列が入っているか確認する
        /// </summary>
        /// <param name="name">確認したい名前</param>
        /// <returns>含まれていたらtrue</returns>
        public static Boolean checkAuthorName(string name)
        {
            // Eight characters are tested in order and the first match returns at once; "a/b"
            // returns true on the first check, and a null name throws NullReferenceException.
            foreach (var s in new []{"/","\\",":","?",">","<","|","\"" })
            {
                if (name.Contains(s)) return true;
            }
            // Reached only when none of the characters occur, for example "Alice" returns false.
            return false;
        }
    }
}
