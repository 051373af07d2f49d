/*
 * Stores each hero as its own XML file in a folder for its side, named after the hero and an
 * author, and lists which authors have saved a given hero. Path resolution accepts several
 * argument shapes and, as a side effect, refills the author list by scanning that side's folder.
 * After loading, the hero receives that list, and its items are linked to the shared item
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BusinessLayer;
using System.Text.RegularExpressions;

namespace DataAccessLayer
{
    public class HeroDAL : AbstractDAL<Hero>
    {
        /// <summary>
        /// Replaced on every GetFilePath call, so during Load it holds the authors of the hero
        /// being loaded, which DoAfterLoad copies onto the hero.
        /// </summary>
        private ObservableCollection<string> _authors;

        public ObservableCollection<string> Authors { get { return _authors; } }

        /// <summary>
        /// Accepts a Hero; a name; a name and Side; or a name, Side and author. When no author is
        /// given, the first author found on disk is used. Any other shape leaves all parts empty,
        /// which gives a path like "&lt;startup&gt;\Heroes\\ by .xml".
        /// </summary>
        protected override string GetFilePath(params object[] list)
        {
            string heroSide = string.Empty;
            string heroName = string.Empty;
            string author = string.Empty;
            if (list.Length == 1 && list[0] is Hero)
            {
                Hero hero = (Hero)list[0];
                heroSide = hero.Side.ToString();
                heroName = hero.Name;
                author = hero.Author;
                LoadAuthors(heroName, heroSide);
            }
            else if (list.Length == 1 && list[0] is string) 
            {
                heroName = list[0].ToString();
                HeroesCollection heroesCollection = new HeroesCollectionDAL().Load();
                // The side comes from the first hero with this name in the heroes collection. If
                // that collection fails to load or has no match, the default Side value is used.
                heroSide = (heroesCollection == null ? default(Side) : heroesCollection.Heroes.Where(h=>h.Name == heroName).Select(h=>h.Side).FirstOrDefault()).ToString();
                LoadAuthors(heroName, heroSide);
                SetAuthorName(out author);
            }
            else if (list.Length == 2 && list[0] is string && list[1] is Side)
            {
                heroName = list[0].ToString();
                heroSide = ((Side)list[1]).ToString();
                LoadAuthors(heroName, heroSide);
                SetAuthorName(out author);
            }
            else if (list.Length == 3 && list[0] is string && list[1] is Side && list[2] is string)
            {
                heroName = list[0].ToString();
                heroSide = ((Side)list[1]).ToString();
                author = list[2].ToString();
                LoadAuthors(heroName, heroSide);
            }
            return string.Format("{0}\\Heroes\\{1}\\{2} by {3}.xml", IOOperations.GetStartupPath(), heroSide, heroName, author);
        }

        protected override void DoPreSave()
        {
            if (!IOOperations.CreateHeroesDirectories())
            {
                AddError(IOOperations.Error);
            }
        }

        protected override void DoAfterLoad(Hero obj)
        {
            // load item because of loop reference
            ItemsCollectionDAL ItemsCollectionDAL = new ItemsCollectionDAL();
            ItemsCollection itemsCollection = ItemsCollectionDAL.Load();
            foreach (ItemBuild itemBuild in obj.ItemBuilds)
            {
                foreach (ItemHero itemFrom in itemBuild.Items)
                {
                    // Every item in every build shares the one collection loaded above.
                    itemFrom.ItemsCollection = itemsCollection;
                    // Only one trailing space is removed, because the last space is at the final
                    // index: "Boots  " becomes "Boots ".
                    if (itemFrom.Name.EndsWith(" "))
                    {
                        itemFrom.Name = itemFrom.Name.Remove(itemFrom.Name.LastIndexOf(" "));
                    }
                }
            }
            obj.Authors = _authors;
        }

        public void LoadAuthors(string heroName, string heroSide)
        {
            _authors = new ObservableCollection<string>();

            string directory = string.Format("{0}Heroes\\{1}", AppDomain.CurrentDomain.BaseDirectory, heroSide);
            // The hero name goes into the pattern as is. For the file "Axe by Bob.xml" and hero
            // Axe, the name without its extension matches and the Author group captures "Bob".
            string fileRegex = string.Format("^{0}\\sby\\s(?<Author>.+)", heroName);
            if (Directory.Exists(directory))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(directory);
                foreach (FileInfo fileInfo in dirInfo.GetFiles())
                {
                    string fileName = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    if (Regex.IsMatch(fileName, fileRegex))
                    {
                        Match m = Regex.Match(fileName, fileRegex);
                        string author = m.Groups["Author"].Value;
                        // An author with several matching files is added once, in the order the
                        // files are listed.
                        if (!_authors.Contains(author))
                        {
                            _authors.Add(author);
                        }
                    }
                }
            }
        }

        private void SetAuthorName(out string authorName)
        {
            if (_authors.Count > 0)
            {
                authorName = _authors[0];
            }
            else
            {
                authorName = "";
            }
        }
    }
}
