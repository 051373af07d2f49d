using System;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using TelviRo.Business.Components;
using TelviRo.Business.Entities;
using TelviRo.Data;
using Xunit;

namespace TelviRo.Tests
{
    /// <summary>
    /// Files under the program folder (Data\, Heroes\) and the shared caches: these tests run one at a time.
    /// </summary>
    [CollectionDefinition("TelviRo files", DisableParallelization = true)]
    public class TelviRoFiles
    {
    }

    [Collection("TelviRo files")]
    public class DataTests
    {
        [Fact]
        public void LoadsTavernsHeroesAndItemsFromTheDataFiles()
        {
            var taverns = TavernsCollectionComponent.Load();
            Assert.Equal(new[] { "Morning Tavern", "Sunrise Tavern", "Light Tavern" }, taverns.GetTavernsBySide(Side.Sentinel).Select(t => t.Name));

            var heroes = HeroesCollectionComponent.Load();
            Assert.Equal(new[] { "Lich", "Lion", "Pudge", "Viper" }, heroes.GetHeroesBySide(Side.Scourge).Select(h => h.Name));
            Assert.Equal("Midnight Tavern", heroes.Heroes.Single(h => h.Name == "Lion").TavernHero.Name);

            var items = ItemsCollectionComponent.Load();
            Assert.Equal("Boots of Speed", items.Items.First().Name);
            // Bracer = recipe 190 + Gauntlets of Strength 150 + Circlet of Nobility 185, found through the list.
            Assert.Equal(525, items.Items.Single(i => i.Name == "Bracer").TotalCost);
        }

        [Fact]
        public void AnItemsTotalCountsItsAdditionalItemsTimesTheirAmount()
        {
            var list = new ItemsCollection();
            list.Items.Add(new Item { Name = "Healing Salve", Cost = 100 });
            var stack = new Item { Name = "Salve stack", Cost = 10, ItemsCollection = list };
            stack.AdditionalItems.Add(new ItemHero { Name = "Healing Salve", ItemsCollection = list });
            stack.AdditionalItems.Add(new ItemHero { Name = "Unknown", ItemsCollection = list });

            stack.AdditionalItemsAmount = 3;
            stack.AdditionalItemsAmount = 0;

            // Only the first additional item counts; an amount below 1 is ignored.
            Assert.Equal(310, stack.TotalCost);
            Assert.Equal(0, stack.AdditionalItems[1].TotalCost);
        }

        [Fact]
        public void ACopiedItemKeepsItsAdditionalItemsInTheFile()
        {
            var stack = new Item { Name = "Salve stack", AdditionalItemsAmount = 3 };
            stack.AdditionalItems.Add(new ItemHero { Name = "Healing Salve" });
            // The items editor edits and saves copies of the loaded items.
            var list = new ItemsCollection();
            list.Items.Add(stack.Clone());

            var xml = new StringWriter();
            new XmlSerializer(typeof(ItemsCollection)).Serialize(xml, list);
            Assert.Contains("<AdditionalItemsAmount>3</AdditionalItemsAmount>", xml.ToString());
            Assert.Contains("<Name>Healing Salve</Name>", xml.ToString());
        }
    }
}
