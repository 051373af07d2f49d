/*
 * Saves, loads and deletes hero builds, and turns a hero's current items or skills into clipboard
 * text. Save and the Load overloads each use a fresh HeroDAL and report failure through the
 * inherited static Error and Result, while Delete sets Error itself. Each copy method first resets
 * the static builder and separator, then passes every entry to AddVertical or AddHorizontal. Those
 * two helpers depend on that state, so they only work after a copy method has set it.
 */
using System;
using System.IO;
using BusinessLayer;
using System.Text;
using System.Windows;
using DataAccessLayer;
using Properties = DataAccessLayer.Properties;

namespace LogicLayer
{
    public class HeroLogic : AbstractLogic
    { 
        #region Fields

        private static StringBuilder _stringBuilder;
        private static string _separator;

        #endregion

        #region HeroLogic
        
        public static bool Save(Hero hero)
        {
            // Result is reset first because CheckResult only writes on failure, so an earlier
            // failure would otherwise still show after a successful save.
            Result = true;

            HeroDAL heroDAL = new HeroDAL();
            heroDAL.Save(hero);
            CheckResult(heroDAL);

            // Refreshes hero.Authors for this name and side whether or not the save succeeded.
            heroDAL.LoadAuthors(hero.Name, hero.Side.ToString());
            hero.Authors = heroDAL.Authors;

            return heroDAL.Result;
        }

        public static Hero Load(string heroName)
        {
            return LoadHero(heroName);
        }

        public static Hero Load(string heroName, Side heroSide)
        {
            return LoadHero(heroName, heroSide);
        }

        public static Hero Load(string heroName, Side heroSide, string authorName)
        {
            return LoadHero(heroName, heroSide, authorName);
        }
        
        public static bool Delete(string heroName, Side heroSide, string authorName)
        {
            // For hero "Foo" by author "Bob", this gives BaseDirectory + "Heroes\<side>\Foo by
            // Bob.xml". It assumes BaseDirectory ends with a separator.
            string path = $"{AppDomain.CurrentDomain.BaseDirectory}Heroes\\{heroSide.ToString()}\\{heroName} by {authorName}.xml";

            // A file that does not exist counts as deleted and returns true. On an exception,
            // Error holds the message but Result is left as it was.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception e)
                {
                    Error = e.Message;
                    return false;
                }
            }

            return true;
        }

        public static void CopyItemBuildToClipboard(Hero hero)
        {
            _stringBuilder = new StringBuilder();

            _separator = Properties.CopyItemBuildSettings.Default.Separator;

            // Only the exact value "Vertical" gives one entry per line; any other orientation
            // value joins entries horizontally.
            Action<string> action = Properties.CopyItemBuildSettings.Default.Orientation == "Vertical" ? (Action<string>) AddVertical : AddHorizontal; 

            for (var i = 0; i < hero.CurrentItems.Count; i++)
            {
                // In Image mode, each item's Url is wrapped in an opening and closing tag built
                // from the brackets and syntax word. For example, "[", "img" and "]" give
                // "[img]url[/img]". Numbering is skipped in this mode.
                if (Properties.CopyItemBuildSettings.Default.CopyAs == "Image")
                {
                    action($"{Properties.CopyItemBuildSettings.Default.StartBracket}{Properties.CopyItemBuildSettings.Default.SyntaxWord}{Properties.CopyItemBuildSettings.Default.EndBracket}{hero.CurrentItems[i].Url}{Properties.CopyItemBuildSettings.Default.StartBracket}/{Properties.CopyItemBuildSettings.Default.SyntaxWord}{Properties.CopyItemBuildSettings.Default.EndBracket}");
                    continue;
                }

                // Numbering is 1-based, so the first item is written as "1. Name".
                if(Properties.CopyItemBuildSettings.Default.Numerate)
                    action($"{i + 1}. {hero.CurrentItems[i].Name}");
                else
                    action($"{hero.CurrentItems[i].Name}");
            }

            Clipboard.Clear();
            // In horizontal mode the text keeps a trailing separator and space after the last
            // entry.
            Clipboard.SetText(_stringBuilder.ToString());
        }

        public static void AddHorizontal(string text)
        {
            // With separator ",", entries A and B produce "A, B, ".
            _stringBuilder.Append($"{text}{_separator} ");
        }

        public static void AddVertical(string text)
        {
            _stringBuilder.AppendLine(text);
        }

        public static void CopySkillBuildToClipboard(Hero hero)
        {
            _stringBuilder = new StringBuilder();

            _separator = Properties.CopySkillBuildSettings.Default.Separator;

            Action<string> action = Properties.CopySkillBuildSettings.Default.Orientation == "Vertical" ? (Action<string>) AddVertical : AddHorizontal; 

            for (var i = 0; i < hero.CurrentSkills.Count; i++)
            {
                // With syntax word "Level", the third skill becomes "Level 3. Name" when numbered,
                // and "Level. Name" otherwise.
                if(Properties.CopySkillBuildSettings.Default.Numerate)
                    action($"{ Properties.CopySkillBuildSettings.Default.SyntaxWord} {i + 1}. {hero.CurrentSkills[i].Name}");
                else
                    action($"{ Properties.CopySkillBuildSettings.Default.SyntaxWord}. {hero.CurrentSkills[i].Name}");
            }

            Clipboard.Clear();
            Clipboard.SetText(_stringBuilder.ToString());
        }

        /// <summary>
        /// The argument array goes unchanged to HeroDAL.Load. The public overloads pass one to
        /// three values in the order name, side, author.
        /// </summary>
        private static Hero LoadHero(params object[] list)
        {
            Result = true;

            HeroDAL heroDAL = new HeroDAL();
            Hero hero = heroDAL.Load(list);
            CheckResult(heroDAL);

            // When nothing loads, a blank hero is built from the arguments; list[0] must be the
            // name and list[1], when given, a Side.
            if (hero == null)
            {
                hero = new Hero {Name = list[0].ToString() };
                if (list.Length > 1)
                    hero.Side = (Side) list[1];
            }

            return hero;
        }
        #endregion
    }
}
