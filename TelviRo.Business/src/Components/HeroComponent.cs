/*
 * Static helpers for a single hero. Saving, loading and deleting go through HeroDataAccess, with
 * failures routed through the Business Logic Policy. The item or skill build can be formatted to
 * text according to user settings and placed on the clipboard, and current items can be filtered
 * by the display types switched on in settings. The copy methods share two static fields with the
 * Add helpers: each copy call sets them first, and the helpers only work after that setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities;
using TelviRo.Data;
using TelviRo.Data.Properties;
using ValtaTro.Utilities.Extensions;

namespace TelviRo.Business.Components
{
    public class HeroComponent
    {
        #region Members
        static StringBuilder stringBuilder;
        static string separator;
        #endregion Members

        #region Public

        /// <summary>
        /// If saving fails and the policy does not rethrow, this returns silently as if the save
        /// had succeeded.
        /// </summary>
        public static void Save(Hero hero)
        {
            try
            {
                AbstractDataAccess<Hero> heroXmlDataAccess = new HeroDataAccess();

                heroXmlDataAccess.Save(hero);
            }
            catch (Exception ex)
            {
                HandleExceptions.BusinessLogicPolicy(ex);
            }
        }

        /// <summary>
        /// Passes only the name to LoadHero. The result is null when loading failed and the policy
        /// swallowed the error.
        /// </summary>
        public static Hero Load(string heroName)
        {
            return LoadHero(heroName);
        }

        /// <summary>
        /// Passes the name and the author together as the parameter array for the data access Load.
        /// </summary>
        public static Hero Load(string heroName, string authorName)
        {
            return LoadHero(heroName, authorName);
        }

        /// <summary>
        /// Builds an in-memory hero with only its name set; nothing is read from or written to
        /// disk.
        /// </summary>
        public static Hero LoadDefaultHero(string heroName)
        {
            return new Hero()
            {
                Name = heroName
            };
        }

        /// <summary>
        /// The author is removed from Authors before the file is checked, so it is dropped even
        /// when the file is missing and FileNotFoundException follows. The method returns true only
        /// when File.Delete ran without throwing, and false when deletion failed and the policy
        /// swallowed the error.
        /// </summary>
        public static bool Delete(string heroName, string authorName)
        {
            Authors.Instance.Remove(authorName);
            
            // Path is "<base>\Heroes\<hero> by <author>.xml", e.g. "Axe by Bob.xml", where HeroDataAccess saves it.
            var filePath = string.Format("{0}\\Heroes\\{1} by {2}.xml", ValtaTro.Utilities.Helpers.IOHelper.ApplicationStartupPath, heroName, authorName);

            bool fileDeleted = false;
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                    fileDeleted = true;
                }
                catch (Exception ex)
                {
                    HandleExceptions.BusinessLogicPolicy(ex);
                }
            }
            else
            {
                // A missing file is thrown directly and does not pass through any policy.
                throw new FileNotFoundException(string.Format("File to delete: {0} not found.", filePath));
            }

            return fileDeleted;
        }

        public static void CopyItemBuildToClipboard(Hero hero)
        {
            stringBuilder = new StringBuilder();
            separator = CopyItemBuildSettings.Default.Separator;
            // Any orientation other than exactly "Vertical" falls back to horizontal output.
            Action<string> addAction = CopyItemBuildSettings.Default.Orientation == "Vertical" ?
                (Action<string>)AddVertical : (Action<string>)AddHorizontal;

            for (int i = 0; i < hero.CurrentItems.Count; i++)
            {
                if (CopyItemBuildSettings.Default.CopyAs == "Image")
                {
                    // With start bracket "[", syntax word "img" and end bracket "]", an item url u
                    // becomes "[img]u[/img]", since the closing tag reuses both brackets around
                    // "/" plus the syntax word.
                    addAction(string.Format("{0}{1}{2}{3}{4}/{5}{6}", CopyItemBuildSettings.Default.StartBracket, CopyItemBuildSettings.Default.SyntaxWord, CopyItemBuildSettings.Default.EndBracket, hero.CurrentItems[i].Url, CopyItemBuildSettings.Default.StartBracket, CopyItemBuildSettings.Default.SyntaxWord, CopyItemBuildSettings.Default.EndBracket));
                }
                else
                {
                    if (CopyItemBuildSettings.Default.Numerate)
                    {
                        // Numbering starts at 1, so the third item becomes "3. <name>".
                        addAction(string.Format("{0}. {1}", (i + 1).ToString(), hero.CurrentItems[i].Name));
                    }
                    else
                    {
                        addAction(string.Format("{0}", hero.CurrentItems[i].Name));
                    }
                }
            }

            System.Windows.Clipboard.Clear();
            System.Windows.Clipboard.SetText(stringBuilder.ToString(), System.Windows.TextDataFormat.UnicodeText);
        }

        public static void CopySkillBuildToClipboard(Hero hero)
        {
            stringBuilder = new StringBuilder();
            separator = CopySkillBuildSettings.Default.Separator;
            Action<string> addAction = CopySkillBuildSettings.Default.Orientation == "Vertical" ?
                (Action<string>)AddVertical : (Action<string>)AddHorizontal;

            for (int i = 0; i < hero.CurrentSkills.Count; i++)
            {
                if (CopySkillBuildSettings.Default.Numerate)
                {
                    // With syntax word "Level", the first skill becomes "Level 1. <name>". Without
                    // numbering it is "Level. <name>".
                    addAction(string.Format("{0} {1}. {2}", CopySkillBuildSettings.Default.SyntaxWord, (i + 1).ToString(), hero.CurrentSkills[i].Name));
                }
                else
                {
                    addAction(string.Format("{0}. {1}", CopySkillBuildSettings.Default.SyntaxWord, hero.CurrentSkills[i].Name));
                }
            }

            System.Windows.Clipboard.Clear();
            System.Windows.Clipboard.SetText(stringBuilder.ToString(), System.Windows.TextDataFormat.UnicodeText);
        }

        /// <summary>
        /// This is an iterator, so nothing runs until enumeration begins, and a null hero gives an
        /// empty sequence. When ShowAll is set, every current item passes whatever its type. The
        /// filtered list is built in full before the first item is yielded.
        /// </summary>
        public static IEnumerable<ItemHero> GetFilteredCurrentItems(Hero hero)
        {
            if (hero != null)
            {
                List<string> types = new List<string>(GetDisplayTypes());

                var result = hero.CurrentItems.Where(
                    i => types.Contains(i.Type) || DisplayOptionsSettings.Default.ShowAll)
                    .Select(i => i).ToList();

                foreach (var item in result)
                    yield return item;
            }
        }

        #endregion Public

        #region Private

        /// <summary>
        /// The parameter array goes straight to the data access Load. Null is returned when Load
        /// throws and the policy does not rethrow.
        /// </summary>
        private static Hero LoadHero(params object[] list)
        {
            AbstractDataAccess<Hero> heroXmlDataAccess = new HeroDataAccess();
            Hero hero = null;

            try
            {
                hero = heroXmlDataAccess.Load(list);            
            }
            catch (Exception ex)
            {
                HandleExceptions.BusinessLogicPolicy(ex);
            }

            return hero;
        }

        private static void AddHorizontal(string text)
        {
            // Each entry is followed by the separator and a space, so the text keeps a trailing
            // separator. With separator "," the items A and B give "A, B, ".
            stringBuilder.Append(string.Format("{0}{1} ", text, separator));
        }

        private static void AddVertical(string text)
        {
            // Each entry goes on its own line, and the last one also ends with a line break.
            stringBuilder.AppendLine(text);
        }

        /// <summary>
        /// Types are yielded in this order: Afterwards, Core, the custom types, then Optional.
        /// Custom types are split on ';', so "A;B" yields "A" and "B", and empty segments are kept.
        /// </summary>
        private static IEnumerable<string> GetDisplayTypes()
        {
            if (DisplayOptionsSettings.Default.ShowAfterwards)
            {
                yield return "Afterwards";
            }

            if (DisplayOptionsSettings.Default.ShowCore)
            {
                yield return "Core";
            }

            if (DisplayOptionsSettings.Default.ShowCustom)
            {
                var types = DisplayOptionsSettings.Default.CustomTypes.Split(';').ToList();
                foreach (var type in types)
                    yield return type;
            }

            if (DisplayOptionsSettings.Default.ShowOptional)
            {
                yield return "Optional";
            }
        }
        #endregion Private
    }
}
