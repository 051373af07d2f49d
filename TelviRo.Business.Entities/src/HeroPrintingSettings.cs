/*
 * Wraps a hero with one print flag for each of its item builds and each of its skill builds, every
 * flag starting as true.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelviRo.Business.Entities
{
	public class HeroPrintingSettings
	{
		private Hero hero;
		private List<BuildPrintingOptions<ItemBuild>> itemBuilds;
		private List<BuildPrintingOptions<SkillBuild>> skillBuilds;

		public HeroPrintingSettings(Hero hero)
		{
			// The hero must not be null, since its build collections are read at once.
			this.hero = hero;
			itemBuilds = new List<BuildPrintingOptions<ItemBuild>>();
			skillBuilds = new List<BuildPrintingOptions<SkillBuild>>();
			// The lists are filled only here, so builds added to the hero later get no entry.
			var res = this.hero.ItemBuilds.Select(build => new BuildPrintingOptions<ItemBuild>() { Build = build, Print = true });
			itemBuilds.AddRange(res);

			var res2 = this.hero.SkillBuilds.Select(build => new BuildPrintingOptions<SkillBuild>() { Build = build, Print = true });
			skillBuilds.AddRange(res2);
		}

		public IEnumerable<BuildPrintingOptions<ItemBuild>> ItemBuilds
		{
			get { return this.itemBuilds; }
		}

		public IEnumerable<BuildPrintingOptions<SkillBuild>> SkillBuilds
		{
			get { return this.skillBuilds; }
		}

		public Hero Hero
		{
			get { return this.hero; }
		}
	}
}
