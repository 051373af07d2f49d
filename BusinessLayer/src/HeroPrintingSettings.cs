/*
 * Pairs a Hero with a print flag for each of its item and skill builds, and every flag starts as
 * true. The option lists are filled only once, in the constructor, so builds added to the hero
 * afterwards get no entry.
 */
using System.Collections.Generic;
using System.Linq;
namespace BusinessLayer {
    public class HeroPrintingSettings {
        public HeroPrintingSettings(Hero hero) {
            this.hero = hero;
            itemBuilds = new List<BuildPrintingOptions<ItemBuild>>();
            skillBuilds = new List<BuildPrintingOptions<SkillBuild>>();
            // Select is lazy; AddRange enumerates it here, which fixes the set of options at this
            // moment.
            var itemPrintingOptions = this.hero.ItemBuilds.Select(build => new BuildPrintingOptions<ItemBuild> { Build = build, Print = true });
            itemBuilds.AddRange(itemPrintingOptions);
            var skillPrintingOptions = this.hero.SkillBuilds.Select(build => new BuildPrintingOptions<SkillBuild> { Build = build, Print = true });
            skillBuilds.AddRange(skillPrintingOptions);
        }
        private Hero hero;
        private List<BuildPrintingOptions<ItemBuild>> itemBuilds;
        public IEnumerable<BuildPrintingOptions<ItemBuild>> ItemBuilds { get { return itemBuilds; } }
        private List<BuildPrintingOptions<SkillBuild>> skillBuilds;
        public IEnumerable<BuildPrintingOptions<SkillBuild>> SkillBuilds { get { return skillBuilds; } }
        public Hero Hero { get { return hero; } }
    }
    /// <summary>
    /// Print defaults to false when an instance is created outside the constructor above.
    /// </summary>
    public class BuildPrintingOptions<T> {
        public bool Print { get; set; }
        public T Build { get; set; }
    }
}
