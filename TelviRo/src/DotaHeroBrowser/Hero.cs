/*
 * Loads and lists per-hero build data stored as XML files under Heroes\<side> in the working
 * directory, and shows it in Windows Forms controls. A hero is known by its name and side.
 * checkFiles makes sure the Heroes, Scourge and Sentinel folders exist, scans the side folder for
 * files whose names contain the hero name, and fills a combo box with every Author value it finds.
 * viewInfo takes a chosen author, opens "<name> by <author>.xml", and streams it with XmlReader.
 * It fills an item list view and a numbered skill list view, and sets the comments box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace DotaHeroBrowser
{
    /// <summary>
    /// Hero
    /// </summary>
    public class Hero
    {
        private string name;
        private string side;
        private string author;
        private string comments;
        private List<Item> itemBuild = new List<Item>();
        private List<Skill> skillBuild = new List<Skill>();
        /// <summary>
        /// Refilled on each checkFiles call with the text of every Author element in matching
        /// files, in file order, with duplicates kept.
        /// </summary>
        private List<string> authorList = new List<string>();


        /// <summary>
        /// Created in the two-argument constructor with comments ignored, and passed to every
        /// XmlReader.Create call in this class.
        /// </summary>
        private XmlReaderSettings rdrSettings;


        public Hero()
        {
        }

        public Hero(string n, string s)
        {
            name = n;
            side = s;
            rdrSettings = new XmlReaderSettings();
            rdrSettings.IgnoreComments = true;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Side
        {
            get { return side; }
            set { side = value; }
        }
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        public string Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        public List<Item> ItemBuild
        {
            set { itemBuild = value; }
            get { return itemBuild; }
        }
        public List<Skill> SkillBuild
        {
            set { skillBuild = value; }
            get { return skillBuild; }
        }

        /// <summary>
        /// viewInfo
        /// </summary>
        public void viewInfo(ListView lvItem, ListView lvSkill, string CBAuthor, RichTextBox RTBComments)
        {
            lvItem.Items.Clear();
            lvSkill.Items.Clear();
            // Reset first so that a file with no Comments element leaves the box empty rather than
            // showing the previous hero's text.
            comments = "";

            // Example: name "Foo", side "Sentinel" and author "Bar" give <current
            // dir>\Heroes\Sentinel\Foo by Bar.xml.
            string file = Environment.CurrentDirectory + "\\Heroes\\" + side + "\\" + name + " by " + CBAuthor + ".xml";
            if (File.Exists(file))
            {
                
                

                XmlReader rdr = XmlReader.Create(file, rdrSettings);

                // These hold the latest text of each field and are not reset between entries, so
                // an Item or Skill missing a field reuses the value from the entry before it.
                string itemname = "";
                string itemcost = "";
                string itemcomment = "";
                string skillname = "";
                try
                {
                    while (rdr.Read())
                    {
                        switch (rdr.NodeType)
                        {
                            case XmlNodeType.Element:
                                if (rdr.Name == "ItemName")
                                {
                                    // Reading one more node moves from the start tag to its text
                                    // node, whose Value is the element's content.
                                    rdr.Read();
                                    itemname = rdr.Value;
                                }
                                else if (rdr.Name == "ItemCost")
                                {
                                    rdr.Read();
                                    itemcost = rdr.Value;
                                }
                                else if (rdr.Name == "ItemComment")
                                {
                                    rdr.Read();
                                    itemcomment = rdr.Value;
                                }
                                else if (rdr.Name == "SkillName")
                                {
                                    rdr.Read();
                                    skillname = rdr.Value;
                                }
                                else if (rdr.Name == "Comments")
                                {
                                    rdr.Read();
                                    comments = rdr.Value;
                                }
                                else if (rdr.Name == "Author")
                                {
                                    rdr.Read();
                                    author = rdr.Value;
                                }
                                break;
                            // Rows are added at the closing Item or Skill tag, after that entry's
                            // child fields have been captured above.
                            case XmlNodeType.EndElement:
                                if (rdr.Name == "Item")
                                {
                                    int image = ProgramControl.getIndex(itemname);
                                    ListViewItem lvI = new ListViewItem(new string[] { itemname, itemcost, itemcomment }, image);
                                    lvItem.Items.Add(lvI);
                                }
                                else if (rdr.Name == "Skill")
                                {
                                    // Skills are numbered by position, and the list was cleared at
                                    // the top, so the first skill gets 1 and the third gets 3.
                                    ListViewItem lvI = new ListViewItem(new string[] { (lvSkill.Items.Count + 1).ToString(), skillname });
                                    lvSkill.Items.Add(lvI);
                                }
                                break;
                        }
                    }
                    // This line runs only if the whole file parses. On an exception the box keeps
                    // its earlier text, and the list views keep any rows added before the failure.
                    RTBComments.Text = comments;
                }
                catch (Exception exception)
                {
                    // Any exception while reading is shown to the user instead of being thrown,
                    // and the finally block still closes the reader.
                    MessageBox.Show("Exception: " + exception.ToString());
                }

                finally
                {
                    rdr.Close();
                }
            }
            else
            {

                MessageBox.Show("Could not find file " + file + ".\nPlease copy the right file to the folder or right click on Hero icon and edit it Item Build",
                    "File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// look for the hero's .xml files and list their authors
        /// </summary>
        public void checkFiles(ComboBox CBAuthor)
        {

            // Makes sure the Scourge and Sentinel folders exist, so the folder read below has a
            // directory when side is one of those two.
            if (!Directory.Exists(Environment.CurrentDirectory + "\\Heroes"))
            {
                Directory.CreateDirectory(Environment.CurrentDirectory + "\\Heroes");

                Directory.CreateDirectory(Environment.CurrentDirectory + "\\Heroes\\Scourge");
                Directory.CreateDirectory(Environment.CurrentDirectory + "\\Heroes\\Sentinel");
            }
            else
            {
                if (!Directory.Exists(Environment.CurrentDirectory + "\\Heroes\\Scourge"))
                {
                    Directory.CreateDirectory(Environment.CurrentDirectory + "\\Heroes\\Scourge");
                }
                if (!Directory.Exists(Environment.CurrentDirectory + "\\Heroes\\Sentinel"))
                {
                    Directory.CreateDirectory(Environment.CurrentDirectory + "\\Heroes\\Sentinel");
                }

            }

            authorList.Clear();
            string dir = Environment.CurrentDirectory + "\\Heroes\\" + side;
            DirectoryInfo folder = new DirectoryInfo(dir);
            FileInfo[] fileList = folder.GetFiles();


            
            
            foreach (FileInfo f in fileList)//each file
            {

                // This is a substring match on the file name. For name "Foo" it picks up "Foo by
                // Bar.xml", and also any other file whose name contains Foo.
                if (f.Name.Contains(name))
                {
                    XmlReader rdr = XmlReader.Create(dir + "\\" + f.Name, rdrSettings);

                    // Only XmlException is caught below. Other exceptions leave the method after
                    // the reader is closed.
                    try
                    {
                    while (rdr.Read())
                    {
                        switch (rdr.NodeType)
                        {
                            case XmlNodeType.Element:
                                if (rdr.Name == "Author")
                                {
                                    rdr.Read();
                                    // Each Author element adds one entry, so a file with two
                                    // Author elements contributes two names.
                                    authorList.Add(rdr.Value);
                                }

                                break;
                            default:
                                break;
                        }
                    }
                    }
                    catch (XmlException exception)
                    {
                        MessageBox.Show("Exception: " + exception.ToString());
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            // The combo box is rebuilt from authorList, and the first author is preselected when
            // there is one, giving a value that can be passed to viewInfo.
            CBAuthor.Items.Clear();
            for (int i = 0; i < authorList.Count; i++)
            {
                CBAuthor.Items.Add(authorList[i]);
            }

            //if there is an author
            if (authorList.Count != 0)
             CBAuthor.Text = CBAuthor.Items[0].ToString();
        }

    }
}
