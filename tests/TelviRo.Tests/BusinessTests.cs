using System;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using TelviRo.Business.Components;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities;
using TelviRo.Business.Entities.CustomEventArgs;
using TelviRo.Data;
using TelviRo.Data.Properties;
using Xunit;

namespace TelviRo.Tests
{
    /// <summary>
    /// Shares the serial "TelviRo files" collection with DataTests, since both use the Heroes
    /// folder and the shared caches.
    /// </summary>
    [Collection("TelviRo files")]
    public class BusinessTests
    {
        /// <summary>
        /// Build files are named "&lt;hero&gt; by &lt;author&gt;.xml" in the Heroes folder beside
        /// the test binaries.
        /// </summary>
        private static string HeroFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Heroes", name + ".xml");
        }

        /// <summary>
        /// Runs the action and returns the messages that the exception policies showed to the user.
        /// </summary>
        private static string[] ShownErrors(Action action)
        {
            var shown = new System.Collections.Generic.List<string>();
            EventHandler<ApplicationExceptionEventArgs> show = (sender, e) => shown.Add(e.Message);
            // The event is static, so the handler is removed in finally. Otherwise later tests
            // would keep collecting messages.
            ApplicationExceptionHandler.ExceptionOccured += show;
            try
            {
                action();
            }
            finally
            {
                ApplicationExceptionHandler.ExceptionOccured -= show;
            }
            return shown.ToArray();
        }

        [Fact]
        public void OpensAHerosBuildFromItsFile()
        {
            var hero = HeroComponent.Load("Sven", "Tester");

            // The side comes from Data\Heroes.xml, the costs from Data\ItemsList.xml.
            Assert.Equal(Side.Sentinel, hero.Side);
            // Authors.Instance lists the authors that have a file for the hero just loaded or
            // saved.
            Assert.Equal(new[] { "Tester" }, Authors.Instance);
            Assert.Equal("Stun, then hit.", hero.Comments);
            hero.CurrentItemBuildName = "ItemBuild1";
            Assert.Equal(new[] { "Boots of Speed", "Bracer" }, hero.CurrentItems.Select(i => i.Name));
            // Bracer costs 525, its recipe and parts added up from the items list.
            Assert.Equal(525, hero.CurrentItems[1].TotalCost);
            Assert.Equal("http://images.example/items/boots_of_speed.gif", hero.CurrentItems[0].Url);
            hero.CurrentSkillBuildName = "SkillBuild1";
            Assert.Equal(new[] { "Storm Bolt", "Great Cleave" }, hero.CurrentSkills.Select(s => s.Name));
        }

        [Fact]
        public void OpensTheFirstAuthorsBuildWhenNoAuthorIsNamed()
        {
            // With no author named, the first author's file is opened.
            Assert.Equal("Tester", HeroComponent.Load("Sven").Author);
        }

        [Fact]
        public void SavesANewBuildUnderItsAuthorAndDeletesIt()
        {
            // Items need the loaded collection so their total cost can be worked out from the
            // parts.
            var items = ItemsCollectionComponent.Load();
            var hero = HeroComponent.LoadDefaultHero("Lich");
            hero.Author = "Bob";
            hero.AddNewItemBuild();
            hero.CurrentItemBuildName = "ItemBuild1";
            hero.CurrentItems.Add(new ItemHero { Name = "Bracer", Type = "Core", ItemsCollection = items });
            hero.AddNewSkillBuild();
            hero.CurrentSkillBuildName = "SkillBuild1";
            hero.CurrentSkills.Add(new Skill { Name = "Frost Nova" });
            var other = HeroComponent.LoadDefaultHero("Lich");
            other.Author = "Ann";
            try
            {
                HeroComponent.Save(hero);
                Assert.True(File.Exists(HeroFile("Lich by Bob")));
                Assert.Equal(new[] { "Bob" }, Authors.Instance);
                HeroComponent.Save(other);
                // The two authors come back in no fixed order, so they are sorted before
                // comparing.
                Assert.Equal(new[] { "Ann", "Bob" }, Authors.Instance.OrderBy(a => a));

                // The saved file passes the schema on the way back in.
                var saved = HeroComponent.Load("Lich", "Bob");
                Assert.Equal(Side.Scourge, saved.Side);
                Assert.NotEqual(default(DateTime), saved.LastUpdateDate);
                saved.CurrentItemBuildName = "ItemBuild1";
                Assert.Equal(525, saved.CurrentItems.Single().TotalCost);
                // The first skill in a build gets level "1", stored as a string.
                Assert.Equal("1", saved.SkillBuilds.Single().Skills.Single().Level);

                Assert.True(HeroComponent.Delete("Lich", "Bob"));
                Assert.False(File.Exists(HeroFile("Lich by Bob")));
                Assert.DoesNotContain("Bob", Authors.Instance);
                // A second delete throws because the file is already gone.
                Assert.Throws<FileNotFoundException>(() => HeroComponent.Delete("Lich", "Bob"));
            }
            finally
            {
                // File.Delete does nothing when the file is missing, so this cleanup works however
                // far the test got.
                File.Delete(HeroFile("Lich by Bob"));
                File.Delete(HeroFile("Lich by Ann"));
            }
        }

        [Fact]
        public void AddsAndClearsBuildsAndUndoesADuplicateName()
        {
            var hero = new Hero { Name = "Sven" };
            hero.AddNewItemBuild();
            hero.AddNewItemBuild();
            hero.AddNewSkillBuild();
            hero.AddNewSkillBuild();
            Assert.Equal(new[] { "ItemBuild1", "ItemBuild2" }, hero.ItemBuildsNames);

            // A name already used by another build is refused and the old name comes back.
            hero.ItemBuilds[1].Name = "ItemBuild1";
            hero.SkillBuilds[1].Name = "SkillBuild1";
            Assert.Equal("ItemBuild2", hero.ItemBuilds[1].Name);
            Assert.Equal("SkillBuild2", hero.SkillBuilds[1].Name);
            hero.ItemBuilds[1].Name = "Late game";
            Assert.Equal("Late game", hero.ItemBuilds[1].Name);

            hero.CurrentItemBuildName = "Late game";
            hero.CurrentItems.Add(new ItemHero { Name = "Boots of Speed" });
            Assert.Equal("Boots of Speed", hero.ItemBuilds[1].Items.Single().Name);
            hero.CurrentItems.Clear();
            Assert.Empty(hero.ItemBuilds[1].Items);

            // Skill levels follow the order of the build.
            hero.CurrentSkillBuildName = "SkillBuild2";
            hero.CurrentSkills.Add(new Skill { Name = "Great Cleave" });
            // Inserting at the front renumbers the levels, so Storm Bolt becomes 1 and Great
            // Cleave 2.
            hero.CurrentSkills.Insert(0, new Skill { Name = "Storm Bolt" });
            Assert.Equal(new[] { "Storm Bolt 1", "Great Cleave 2" }, hero.SkillBuilds[1].Skills.Select(s => s.Name + " " + s.Level));
            hero.CurrentSkills.Clear();
            Assert.Empty(hero.SkillBuilds[1].Skills);
        }

        [Fact]
        public void SelectingNoBuildKeepsTheBuildsItemsAndSkills()
        {
            var hero = new Hero { Name = "Sven" };
            hero.AddNewItemBuild();
            hero.AddNewSkillBuild();
            // A build can be selected by the object as well as by its name.
            hero.CurrentItemBuild = hero.ItemBuilds[0];
            hero.CurrentItems.Add(new ItemHero { Name = "Bracer" });
            hero.CurrentSkillBuild = hero.SkillBuilds[0];
            hero.CurrentSkills.Add(new Skill { Name = "Storm Bolt" });

            // The edit window's build lists set null when their selection is cleared.
            hero.CurrentItemBuild = null;
            hero.CurrentSkillBuild = null;
            Assert.Equal("Bracer", hero.ItemBuilds[0].Items.Single().Name);
            Assert.Equal("Storm Bolt", hero.SkillBuilds[0].Skills.Single().Name);
            // With no build selected the current lists are empty, but the builds keep their
            // contents.
            Assert.Empty(hero.CurrentItems);
        }

        [Fact]
        public void FiltersTheCurrentItemsByTheDisplayOptions()
        {
            var hero = new Hero();
            hero.AddNewItemBuild();
            hero.CurrentItemBuildName = "ItemBuild1";
            foreach (var type in new[] { "Core", "Afterwards", "Optional", "Luxury", "Early" })
            {
                hero.CurrentItems.Add(new ItemHero { Name = type + " item", Type = type });
            }
            // Default is a shared settings instance. Reload in finally restores the saved values
            // for the other tests.
            var options = DisplayOptionsSettings.Default;
            try
            {
                options.ShowAll = false;
                options.ShowCore = true;
                options.ShowAfterwards = false;
                options.ShowOptional = true;
                options.ShowCustom = true;
                // Custom types are separated by ';'. "Rare" matches nothing here, and "Early" is
                // in no shown group, so it stays hidden.
                options.CustomTypes = "Luxury;Rare";
                Assert.Equal(new[] { "Core", "Optional", "Luxury" }, HeroComponent.GetFilteredCurrentItems(hero).Select(i => i.Type));

                options.ShowAll = true;
                Assert.Equal(5, HeroComponent.GetFilteredCurrentItems(hero).Count());
                // A null hero gives an empty sequence instead of throwing.
                Assert.Empty(HeroComponent.GetFilteredCurrentItems(null));
            }
            finally
            {
                options.Reload();
            }
        }

        [Fact]
        public void ABuildThatBreaksTheSchemaIsRefused()
        {
            // "Middle" is not a side the schema allows. The data layer throws directly, without
            // the business policy.
            File.WriteAllText(HeroFile("Pudge by Schema"), "<Hero><Name>Pudge</Name><Side>Middle</Side></Hero>");
            try
            {
                Assert.ThrowsAny<XmlSchemaException>(() => new HeroDataAccess().Load("Pudge", "Schema"));
            }
            finally
            {
                File.Delete(HeroFile("Pudge by Schema"));
            }
        }

        [Fact]
        public void AnXmlErrorIsReplacedAndShownByTheBusinessLogicPolicy()
        {
            File.WriteAllText(HeroFile("Pudge by Broken"), "<Hero><Name>Pudge</Name>");
            try
            {
                // The hero starts out non-null, so Assert.Null proves that Load returned null.
                Hero hero = new Hero();
                var shown = ShownErrors(() => hero = HeroComponent.Load("Pudge", "Broken"));

                Assert.Null(hero);
                Assert.StartsWith("Loading xml file contains corrupted data:", Assert.Single(shown));
            }
            finally
            {
                File.Delete(HeroFile("Pudge by Broken"));
            }
        }

        [Fact]
        public void AnIOErrorIsReplacedAndShownByTheBusinessLogicPolicy()
        {
            // The author names a folder that does not exist, so the file cannot be written.
            var hero = HeroComponent.LoadDefaultHero("Pudge");
            // The slash makes the file name point into a folder that does not exist.
            hero.Author = "nobody/else";

            var shown = ShownErrors(() => HeroComponent.Save(hero));

            // The message is compared word for word.
            Assert.Equal(new[] { "could not access file system. Check your Windows account permisions." }, shown);
        }

        [Fact]
        public void TheUIPolicyShowsAnErrorAndGoesOn()
        {
            // The UI policy shows the error and does not rethrow. If it rethrew, this call would
            // fail the test.
            var shown = ShownErrors(() => HandleExceptions.UIPolicy(() => { throw new InvalidOperationException("Help file is missing"); }));

            Assert.Equal(new[] { "Help file is missing" }, shown);
        }
    }
}
