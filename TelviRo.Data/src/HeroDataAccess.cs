/*
 * Stores each hero build as an XML file named "{hero} by {author}.xml" in the Heroes folder under
 * the startup path. GetFilePath records the hero and author names in fields, and BeforeLoad later
 * reads the hero name from them, so the path must be resolved before loading. Saving stamps the
 * update time; saving and loading both refresh the shared Authors list from matching file names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ValtaTro.Utilities.Extensions;
using ValtaTro.Utilities.Helpers;
using TelviRo.Business.Entities;

namespace TelviRo.Data
{
    public class HeroDataAccess : AbstractDataAccess<Hero>
    {
        private string heroName = string.Empty;
        private string authorName = string.Empty;

        public HeroDataAccess()
        {
            cacheData = false;
        }

        protected override string GetSchemaPath()
        {
            return "TelviRo.Data.Schemas.HeroBuildSchema.xsd";
        }

        protected override string GetFilePath(params object[] list)
        {
            // Any other argument shape leaves the names from the previous call in place.
            if (list.Length == 1 && list[0] is Hero)
            {
                Hero hero = (Hero)list[0];
                heroName = hero.Name;
                authorName = hero.Author;
            }
            else if (list.Length == 1 && list[0] is string)
            {
                heroName = list[0].ToString();
                // With only a hero name, the author of the first matching file is used; if there
                // is none, the author is null and formats as empty, giving "Axe by .xml".
                authorName = GetAuthors(heroName).Take(1).SingleOrDefault();
            }
            else if (list.Length == 2 && list[0] is string && list[1] is string)
            {
                heroName = list[0].ToString();
                authorName = list[1].ToString();
            }

            return string.Format(@"{0}\Heroes\{1} by {2}.xml", IOHelper.ApplicationStartupPath, heroName, authorName);
        }

        protected override void BeforeSave(Hero hero)
        {
			RequiredFolders.CreateHeroesDirectories();
            hero.LastUpdateDate = DateTime.Now;
        }
        
        protected override void AfterSave(Hero hero)
        {
			SetAuthors(hero.Name);
        }

        protected override void BeforeLoad()
        {
            SetAuthors(heroName);
        }

        protected override void AfterLoad(Hero hero)
        {
            var itemsCollectionAccess = new ItemsCollectionDataAccess();
            var items = itemsCollectionAccess.Load();
            foreach (var itemBuild in hero.ItemBuilds)
            {
                foreach (var item in itemBuild.Items)
                {
                    item.ItemsCollection = items;
                    // This removes exactly one trailing space, so "Boots  " becomes "Boots ".
                    if (item.Name.EndsWith(" "))
                    {
                        item.Name = item.Name.Remove(item.Name.LastIndexOf(" "));
                    }
                }
            }
			
			var heroAccess = new HeroesCollectionDataAccess();
			// Single throws unless exactly one entry in the heroes collection has this name.
			hero.Side = heroAccess.Load().Heroes.Single(h => h.Name == hero.Name).Side;
        }

        private void SetAuthors(string heroName)
        {
            var authors = Authors.Instance;
            
            // This replaces the contents of the shared singleton rather than appending to them.
            authors.Clear();
            authors.AddRange(GetAuthors(heroName));
        }

        private IEnumerable<string> GetAuthors(string heroName)
        {
            var directory = Path.Combine(IOHelper.ApplicationStartupPath, @"Heroes");
            // The pattern is anchored only at the start, so for hero "Axe" the file "Axe by Bob"
            // yields the author "Bob".
            var expression = string.Format("^{0}\\sby\\s(?<Author>.+)", heroName);
            // The body is deferred by yield, so this check runs only when the caller enumerates
            // the result.
            if (!Directory.Exists(directory))
                yield break;

            foreach (var file in new DirectoryInfo(directory).GetFiles())
            {
                var fileWithoutExtension = Path.GetFileNameWithoutExtension(file.Name);
                if (Regex.IsMatch(fileWithoutExtension, expression))
                {
                    var match = Regex.Match(fileWithoutExtension, expression);
                    var author = match.Groups["Author"].Value;
                    yield return author;
                }
            }
        }
    }
}
