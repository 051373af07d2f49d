/*
 * Holds one hero's build: it loads items and skills from an XML file under Heroes\<Side> in the
 * working directory, filters the items into a displayed list, and formats items or skills as
 * clipboard text. getInfo fills the full item list and the skill list, and updateItemBuild must
 * run after it to fill ItemBuild, which getInfo leaves cleared. A row whose name is seven spaces
 * acts as an editable placeholder. The empty-row methods add, move or drop that placeholder in
 * ItemBuild or SkillBuild, choosing the item list only when their argument is "Item". Filter and
 * copy settings are plain fields that the generator methods read at call time, and only some
 * setters raise PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace TelviRo
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bindings can refresh, but only Name, Author, the two
    /// item copy layouts and the skill copy settings raise the event; Side, Comments, UserType and
    /// the display flags change without notice.
    /// </summary>
    public class Hero: INotifyPropertyChanged
    {
        #region Variables
        #region Properties
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Used in both the XML file path and the image URI; getHeroImage returns null while this
        /// is null.
        /// </summary>
        private string _side;
        public string Side
        {
            get { return _side; }
            set { _side = value; }
        }

        private string _author;
        public string Author
        {
            get { return _author; }
            set
            {
                _author = value;
                NotifyPropertyChanged("Author");
            }
        }

        /// <summary>
        /// Reset to an empty string at the start of each getInfo call, then replaced with the
        /// content of the Comments element if the file has one.
        /// </summary>
        private string _comments;
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// Semicolon-separated item types shown when DisplayCustom is on, e.g. "Boots;Support"
        /// matches items whose type is exactly "Boots" or "Support".
        /// </summary>
        private string _userType;
        public string UserType
        {
            get { return _userType; }
            set { _userType = value; }
        }
        #endregion
        #region Buildvariables

        /// <summary>
        /// The displayed rows; updateItemBuild rebuilds this list from _itemBuildOriginal, which
        /// holds every item loaded from the file.
        /// </summary>
        private ObservableCollection<Item> _itemBuild = new ObservableCollection<Item>();
        private ObservableCollection<Item> _itemBuildOriginal = new ObservableCollection<Item>();
        private ObservableCollection<Skill> _skillBuild = new ObservableCollection<Skill>();
        /// <summary>
        /// Filled by checkAuthors from every matching file and then copied into the author combo
        /// box.
        /// </summary>
        private List<string> _authorList = new List<string>();

        public ObservableCollection<Item> ItemBuild
        {
            get { return _itemBuild; }
            set { _itemBuild = value; }
        }

        public ObservableCollection<Skill> SkillBuild
        {
            get { return _skillBuild; }
            set { _skillBuild = value; }
        }
        #endregion
        #region HeroInfo-Generator

        private bool _displayAfterwards;
        private bool _displayCore;
        /// <summary>
        /// DisplayAll starts true, so a new hero shows every loaded item until the caller turns it
        /// off and sets other flags.
        /// </summary>
        private bool _displayAll = true;
        private bool _displayCustom;
        private bool _displayOptional;

        public bool DisplayAfterwards
        {
            get { return _displayAfterwards; }
            set { _displayAfterwards = value; }
        }

        public bool DisplayCore
        {
            get { return _displayCore; }
            set { _displayCore = value; }
        }

        public bool DisplayAll
        {
            get { return _displayAll; }
            set { _displayAll = value; }
        }

        public bool DisplayCustom
        {
            get { return _displayCustom; }
            set { _displayCustom = value; }
        }

        public bool DisplayOptional
        {
            get { return _displayOptional; }
            set { _displayOptional = value; }
        }
        #endregion
        #region ItemText-Generator

        private bool _copyVertical;
        private bool _copyAsText;
        private bool _copyItemNumerate;
        /// <summary>
        /// With these defaults, each item becomes "[img]" + url + "[/img]", and all items are
        /// placed on one line.
        /// </summary>
        private bool _copyHorizontal = true;
        private bool _copyAsImage = true;
        /// <summary>
        /// Start sign, word and end sign form the opening tag around each image url; the closing
        /// tag inserts "/" after the start sign.
        /// </summary>
        private string _syntaxSignStart = "[";
        private string _syntaxSignEnd = "]";
        private string _syntaxWord = "img";
        private string _itemSeparator = ";";
        /// <summary>
        /// Set by AddEmptyItem; CheckEmptyItemChanged appends a placeholder only while this is
        /// true.
        /// </summary>
        private bool _checkEmptyItem;

        public bool CopyHorizontal
        {
            get { return _copyHorizontal; }
            set
            {
                _copyHorizontal = value;
                NotifyPropertyChanged("CopyHorizontal");
            }
        }

        public bool CopyVertical
        {
            get { return _copyVertical; }
            set
            {
                _copyVertical = value;
                NotifyPropertyChanged("CopyVertical");
            }
        }

        public string SyntaxSignStart
        {
            get { return _syntaxSignStart; }
            set { _syntaxSignStart = value; }
        }

        public string SyntaxSignEnd
        {
            get { return _syntaxSignEnd; }
            set { _syntaxSignEnd = value; }
        }

        public string SyntaxWord
        {
            get { return _syntaxWord; }
            set { _syntaxWord = value; }
        }

        public bool CopyAsText
        {
            get { return _copyAsText; }
            set { _copyAsText = value; }
        }

        public bool CopyAsImage
        {
            get { return _copyAsImage; }
            set { _copyAsImage = value; }
        }

        public bool CopyItemNumerate
        {
            get { return _copyItemNumerate; }
            set { _copyItemNumerate = value; }
        }

        public string ItemSeparator
        {
            get { return _itemSeparator; }
            set { _itemSeparator = value; }
        }

        public bool CheckEmptyItem
        {
            get { return _checkEmptyItem; }
            set { _checkEmptyItem = value; }
        }

        #endregion
        #region SkillText-Generator

        /// <summary>
        /// Skill copy defaults: numbered, one entry per line, with "Level" before each entry.
        /// </summary>
        private bool _copySkillNumerate = true;
        private bool _copySkillVertical = true;
        private bool _copySkillHorizontal;
        private string _skillSeparator = ";";
        private string _skillSyntaxWord = "Level";


        public bool CopySkillNumerate
        {
            get { return _copySkillNumerate; }
            set
            {
                _copySkillNumerate = value;
                NotifyPropertyChanged("CopySkillNumerate");
            }
        }

        public bool CopySkillVertical
        {
            get { return _copySkillVertical; }
            set
            {
                _copySkillVertical = value;
                NotifyPropertyChanged("CopySkillVertical");
            }
        }

        public bool CopySkillHorizontal
        {
            get { return _copySkillHorizontal; }
            set
            {
                _copySkillHorizontal = value;
                NotifyPropertyChanged("CopySkillHorizontal");
            }
        }

        public string SkillSeparator
        {
            get { return _skillSeparator; }
            set
            {
                _skillSeparator = value;
                NotifyPropertyChanged("SkillSeparator");
            }
        }

        public string SkillSyntaxWord
        {
            get { return _skillSyntaxWord; }
            set
            {
                _skillSyntaxWord = value;
                NotifyPropertyChanged("SkillSyntaxWord");
            }
        }
        #endregion
        #region XML-Variables

        /// <summary>
        /// Shared by every XmlReader this class opens, so comment nodes never reach the read loops.
        /// </summary>
        private XmlReaderSettings _rdrSettings;
        #endregion
        #endregion
        #region CTOR
        public Hero()
        {
            _rdrSettings = new XmlReaderSettings();
            _rdrSettings.IgnoreComments = true;
        }

        /// <summary>
        /// Sets only name and side; Author must also be assigned before getInfo, because the file
        /// name is built from all three.
        /// </summary>
        public Hero(string n, string s)
        {
            _name = n;
            _side = s;

            _rdrSettings = new XmlReaderSettings();
            _rdrSettings.IgnoreComments = true;
        }
        #endregion
        #region Methods - Generators

        public void AddEmptyItem(string s)
        {
            // Marks that placeholders are in use, so later CheckEmptyItemChanged calls keep one at
            // the end.
            _checkEmptyItem = true;
            // Any argument other than "Item" targets the skill list; the seven-space name is the
            // marker every other empty-row method searches for.
            if (s == "Item")
                _itemBuild.Add(new Item("       ", string.Empty, string.Empty));
            else
                _skillBuild.Add(new Skill("       ", string.Empty));

        }
        public void CheckEmptyItemChanged(string s)
        {
            if (s == "Item")
            {
                // Does nothing on an empty list or when the last row is already the placeholder,
                // so repeated calls never stack placeholders at the end.
                if (_checkEmptyItem && _itemBuild.Count != 0)
                {
                    if (_itemBuild[_itemBuild.Count - 1].ItemName != "       ")
                        AddEmptyItem("Item");
                }
            }
            else
            {
                if (_checkEmptyItem && _skillBuild.Count != 0)
                {
                    if (_skillBuild[_skillBuild.Count - 1].SkillName != "       ")
                        AddEmptyItem("Skill");
                }
            }
        }
        public void MoveEmptyRow(string s)
        {
            if (s == "Item")
            {
                Item empty = new Item();
                // The loop keeps overwriting empty, so the last placeholder found is the one
                // removed; a fresh placeholder is then appended, which moves it to the end of the
                // list.
                foreach (Item item in _itemBuild)
                {
                    if (item.ItemName == "       ")
                    {
                        empty = item;
                    }
                }
                _itemBuild.Remove(empty);
                AddEmptyItem("Item");
            }
            else
            {
                Skill empty = new Skill();
                foreach (Skill skill in _skillBuild)
                {
                    if (skill.SkillName == "       ")
                    {
                        empty = skill;
                    }
                }
                _skillBuild.Remove(empty);
                AddEmptyItem("Skill");
            }
        }
        /// <summary>
        /// Uses the same search as MoveEmptyRow but does not add a placeholder back, so the list
        /// ends without one if exactly one was present.
        /// </summary>
        public void RemoveEmptyItem(string s)
        {

            if (s == "Item")
            {
                Item empty = new Item();
                foreach (Item item in _itemBuild)
                {
                    if (item.ItemName == "       ")
                    {
                        empty = item;
                    }
                }
                _itemBuild.Remove(empty);
            }
            else
            {
                Skill empty = new Skill();
                foreach (Skill skill in _skillBuild)
                {
                    if (skill.SkillName == "       ")
                    {
                        empty = skill;
                    }
                }
                _skillBuild.Remove(empty);
            }
        }
        public void RemoveEmptyItemAfterCellChange(string s)
        {
            if (s == "Item")
            {
                Item empty = new Item();
                // Setting i to Count ends the loop at the first placeholder, unlike the skill
                // branch below, which keeps the last one found.
                for (int i = 0; i < _itemBuild.Count; i++)
                {
                    if (_itemBuild[i].ItemName == "       ")
                    {
                        empty = _itemBuild[i];
                        i = _itemBuild.Count;
                    } 
                }
                // Removes the placeholder only when it is not the final row, so a placeholder left
                // in the middle by an edit goes away while a trailing one stays.
                if (_itemBuild.IndexOf(empty) != _itemBuild.Count - 1)
                {
                    _itemBuild.Remove(empty);
                }
            }
            else
            {
                Skill empty = new Skill();
                foreach (Skill skill in _skillBuild)
                {
                    if (skill.SkillName == "       ")
                    {
                        empty = skill;
                    }
                }
                if (_skillBuild.IndexOf(empty) != _skillBuild.Count - 1)
                {
                    _skillBuild.Remove(empty);
                }
            }
        }
        /// <summary>
        /// Rewrites SkillLevel as "1", "2" and so on in list order, e.g. after the second of three
        /// skills is removed, the remaining two become "1" and "2".
        /// </summary>
        public void ReNumerateSkills()
        {
            int i = 1;
            foreach (Skill skill in _skillBuild)
            {
                skill.SkillLevel = (i++).ToString();
            }
        }
        #endregion
        #region Methods

        public void getInfo()//get the default and optional itembuild from file
        {
            // Clears all three lists first, so a missing file leaves the hero with nothing loaded.
            _itemBuildOriginal.Clear();
            _itemBuild.Clear();
            _skillBuild.Clear();
            _comments = "";

            // Example: Side "Sentinel", Name "Foo", Author "Bar" gives <current
            // directory>\Heroes\Sentinel\Foo by Bar.xml.
            string path = System.Environment.CurrentDirectory + "\\Heroes\\" + this._side + "\\" + this._name + " by " + this._author + ".xml";

            if (System.IO.File.Exists(path) == true)
            {
                XmlReader rdr = XmlReader.Create(path, _rdrSettings);
                // These hold the latest value of each child element; an item or skill is created
                // only at its end tag, so a child element missing from one entry keeps the value
                // from the previous entry.
                string iName = "";
                string iType = "";
                string iComment = "";
                string sName = "";

                try
                {
                    while (rdr.Read())
                    {
                        XmlNodeType tt = rdr.NodeType;

                        switch (tt)
                        {
                            case XmlNodeType.Element:
                                if (rdr.Name == "ItemName")
                                {
                                    // Moves from the start tag onto its text node, whose Value is
                                    // the element's content.
                                    rdr.Read();
                                    iName = rdr.Value;
                                }
                                else if (rdr.Name == "ItemType")
                                {
                                    rdr.Read();
                                    iType = rdr.Value;

                                }
                                else if (rdr.Name == "ItemComment")
                                {
                                    rdr.Read();
                                    iComment = rdr.Value;
                                }
                                else if (rdr.Name == "SkillName")
                                {
                                    rdr.Read();
                                    sName = rdr.Value;
                                }
                                else if (rdr.Name == "Comments")
                                {
                                    rdr.Read();
                                    _comments = rdr.Value;
                                }
                                else if (rdr.Name == "Author")
                                {
                                    rdr.Read();
                                    // Overwrites _author directly, so no PropertyChanged is raised
                                    // for Author here.
                                    _author = rdr.Value;
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if (rdr.Name == "Item")
                                {
                                    // Items go only into _itemBuildOriginal; nothing is displayed
                                    // until updateItemBuild copies them into _itemBuild.
                                    _itemBuildOriginal.Add(new Item(iName, iComment, iType));
                                }
                                else if (rdr.Name == "Skill")
                                {
                                    // Skills are numbered by position as they are read, e.g. the
                                    // third Skill end tag gives level "3".
                                    _skillBuild.Add(new Skill(sName, (_skillBuild.Count + 1).ToString()));
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {

                    // Read errors are shown to the user and not rethrown, and entries read before
                    // the error stay in the lists.
                    MessageBox.Show("Exception: "+ex.ToString());
                }
                finally
                {
                    // Closes the reader after both success and failure, so the file is released.
                    rdr.Close();
                }
            }
            else
            {
                MessageBox.Show("Could not find file " + path + ".\nPlease copy the right file to the folder or edit hero Build", "File not found", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        public void updateItemBuild()//display certain itembuild from the lists
        {
            _itemBuild.Clear();
            string[] customArray = null;

            // Without a UserType, customArray stays null and the custom filter matches nothing.
            if (_userType != null)
                customArray = _userType.Split(';');

            foreach (Item item in _itemBuildOriginal)
            {
                if (_displayAll == true)
                {
                    _itemBuild.Add(item);
                }
                else
				{
					// The checks form one else-if chain, so an item reaches the custom list only
					// when none of the Core, Afterwards or Optional branches matched; e.g. a
					// "Core" item with DisplayCore off can still be shown through a custom type
					// "Core".
					if (_displayCore == true && item.ItemType == "Core")
					{
						_itemBuild.Add(item);
					}
					else if (_displayAfterwards == true && item.ItemType == "Afterwards")
					{
						_itemBuild.Add(item);
					}
					else if (_displayOptional == true && item.ItemType == "Optional")
					{
						_itemBuild.Add(item);
					}
					else if (_displayCustom == true && customArray != null)
					{
						// Each matching entry adds the item again, so a type listed twice in
						// UserType shows the item twice.
						for (int i = 0; i < customArray.Length; i++)
						{
							if (item.ItemType == customArray[i])
							{
								_itemBuild.Add(item);
							}
						}
					}
				}
            }
        }
        public void CopyItemBuildToClipboard()
        {
            StringBuilder rtrn = new StringBuilder();
            string newStr = string.Empty;
            // With the default fields these are "[img]" and "[/img]".
            string frontSyntax = _syntaxSignStart + _syntaxWord + _syntaxSignEnd;
            string endSyntax = _syntaxSignStart+"/" + _syntaxWord + _syntaxSignEnd;

            int i = 1;

            //Fill the item url list if it is empty
            if (ProgramControl.ItemUrlList.Count == 0)
            {
                // The url lookup below indexes this list by item name, so it is filled on first
                // use.
                ProgramControl.CreateItemUrlList();
            }

            foreach (Item item in _itemBuild)
            {
                if (_copyAsImage)
                {
                    newStr = ProgramControl.ItemUrlList[item.ItemName];
                    // Only CopyHorizontal decides the layout here; when it is false, each entry
                    // goes on its own line.
                    if (_copyHorizontal)
                    {
                        rtrn.Append(frontSyntax + newStr + endSyntax);
                    }
                    else
                    {
                        rtrn.AppendLine(frontSyntax + newStr + endSyntax);
                    }
                }
                else
                {
                    string tempStr = string.Empty;
                    if (_copyItemNumerate)
                    {
                        tempStr = (i).ToString() + ". " + item.ItemName;
                        i++;
                    }
                    else
                    {
                        tempStr = item.ItemName;
                    }
                    if (_copyHorizontal)
                    {
                        // Every entry, the last included, is followed by the separator and a
                        // space, e.g. items A and B with numbering give "1. A; 2. B; ".
                        rtrn.Append(tempStr + _itemSeparator+" ");
                    }
                    else
                    {
                        rtrn.AppendLine(tempStr);
                    }
                }
            }
            // Replaces the clipboard text with the built string, which is empty when ItemBuild is
            // empty.
            Clipboard.SetData(DataFormats.Text, rtrn.ToString());
        }
        public void CopySkillBuildToClipboard()
        {
            StringBuilder rtrn = new StringBuilder();
            
            foreach (Skill skill in _skillBuild)
            {
                // With the defaults and numbering, each line reads "Level 1. Foo"; unnumbered
                // entries join the syntax word and skill name with nothing between them. Only
                // CopySkillVertical decides the layout.
                if (_copySkillNumerate)
                {
                    if (_copySkillVertical)
                    {
                        rtrn.AppendLine(_skillSyntaxWord + " " + skill.SkillLevel + ". " + skill.SkillName);
                    }
                    else
                    {
                        rtrn.Append(_skillSyntaxWord + " " + skill.SkillLevel + ". " + skill.SkillName + _skillSeparator);
                    }
                }
                else
                {
                    if (_copySkillVertical)
                    {
                        rtrn.AppendLine(_skillSyntaxWord + skill.SkillName);
                    }
                    else
                    {
                        rtrn.Append(_skillSyntaxWord + skill.SkillName + _skillSeparator);
                    }
                }
            }
            Clipboard.SetData(DataFormats.Text, rtrn.ToString());
        }
        public void checkAuthors(ComboBox ComboBoxAuthor)
        {
            _authorList.Clear();

            string path = System.Environment.CurrentDirectory + "\\Heroes\\" + _side;

            DirectoryInfo dirI = new DirectoryInfo(path);
            FileInfo[] info = dirI.GetFiles();

            foreach (FileInfo fileI in info)
            {
                // A substring match on the file name, so every file whose name contains the hero's
                // name is read.
                if (fileI.Name.Contains(_name))
                {
                    XmlReader rdr = XmlReader.Create(path + "\\" + fileI.Name, _rdrSettings);
                    // Every Author element in a file is added, so one file can add several
                    // entries.
                    while (rdr.Read())
                    {
                        XmlNodeType tt = rdr.NodeType;
                        if (tt == XmlNodeType.Element)
                        {
                            if(rdr.Name == "Author")
                            {
                                rdr.Read();
                                _authorList.Add(rdr.Value);
                            }
                        }
                    }
                    rdr.Close();
                }
            }
            ComboBoxAuthor.Items.Clear();

            for (int i = 0; i < _authorList.Count; i++)
            {
                ComboBoxAuthor.Items.Add(_authorList[i]);
            }
            // Selects the first author found; when none were found, the combo box is left empty
            // and its text is not set.
            if (_authorList.Count != 0)
                ComboBoxAuthor.Text = ComboBoxAuthor.Items[0].ToString();
        }
        public BitmapImage getHeroImage()
        {
            string filepath = String.Empty;
            BitmapImage bmp;
            if (this.Side != null)
            {
                // A pack URI into the application's resources, e.g.
                // Images/Heroes/Sentinel/Foo.gif, so the image must be a resource of the
                // application under that path.
                filepath = "pack://application:,,,/Images/Heroes/" + _side + "/" + _name + ".gif";

                bmp = new BitmapImage();
                // UriSource must be set between BeginInit and EndInit for the BitmapImage to load
                // from it.
                bmp.BeginInit();
                bmp.UriSource = new Uri(filepath);
                bmp.EndInit();

                return bmp;
            }
            return null;
        }
        /// <summary>
        /// Makes sure Heroes and its Scourge and Sentinel subfolders exist, creating only the
        /// missing ones, so checkAuthors and getInfo have folders to read from.
        /// </summary>
        public void checkDirectories()
        {
            if (Directory.Exists(System.Environment.CurrentDirectory + "\\Heroes") == false)
            {
                Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Heroes");
                Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Heroes\\Scourge");
                Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Heroes\\Sentinel");
            }
            else
            {
                if (Directory.Exists(System.Environment.CurrentDirectory + "\\Heroes\\Scourge") == false)
                    Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Heroes\\Scourge");

                if (Directory.Exists(System.Environment.CurrentDirectory + "\\Heroes\\Sentinel") == false)
                    Directory.CreateDirectory(System.Environment.CurrentDirectory + "\\Heroes\\Sentinel");
            }
        }
        #endregion
        #region NotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            // Raises the event only when at least one handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion
    }
}
