using System;
using System.IO;
using System.Linq;
using TelviRo.Business.Components;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities;
using TelviRo.UI.WPFClient.Commands;
using ValtaTro.Utilities.Helpers;

namespace TelviRo.UI.WPFClient.ViewModels
{
    /// <summary>
    /// Names the property that is about to change, before its new value is set.
    /// </summary>
    public class PropertyChangingEventArgs : EventArgs
    {
        public PropertyChangingEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }

    /// <summary>
    /// Base of the view models that show one hero's build. A hero is loaded by name (its first
    /// author's build, or an empty hero when there is none), by name and author, or by any load
    /// method; "Hero" raises PropertyChanging before it is replaced and PropertyChanged after.
    /// </summary>
    public abstract class HeroViewModelBase : ViewModelBase
    {
        protected Hero hero;

        private DelegateCommand<string> loadHeroByHeroNameCommand;
        private DelegateCommand copyItemBuildCommand;
        private DelegateCommand copySkillBuildCommand;

        public event EventHandler<PropertyChangingEventArgs> PropertyChanging;

        public Hero Hero
        {
            get { return hero; }
        }

        /// <summary>
        /// The author of the build shown. Choosing another author loads that author's build of
        /// the same hero; null (an emptied author list) is ignored.
        /// </summary>
        public string AuthorName
        {
            get { return hero != null ? hero.Author : null; }
            set
            {
                if (hero != null && value != null && value != hero.Author)
                    LoadHero(hero.Name, value);
            }
        }

        /// <summary>
        /// Run with the hero's name by the hero buttons.
        /// </summary>
        public DelegateCommand<string> LoadHeroByHeroNameCommand
        {
            get
            {
                if (loadHeroByHeroNameCommand == null)
                    loadHeroByHeroNameCommand = new DelegateCommand<string>(LoadHeroByHeroName);
                return loadHeroByHeroNameCommand;
            }
        }

        public DelegateCommand CopyItemBuildCommand
        {
            get
            {
                if (copyItemBuildCommand == null)
                    copyItemBuildCommand = new DelegateCommand(
                        () => HandleExceptions.UIPolicy(() => HeroComponent.CopyItemBuildToClipboard(hero)),
                        () => hero != null && hero.CurrentItems != null);
                return copyItemBuildCommand;
            }
        }

        public DelegateCommand CopySkillBuildCommand
        {
            get
            {
                if (copySkillBuildCommand == null)
                    copySkillBuildCommand = new DelegateCommand(
                        () => HandleExceptions.UIPolicy(() => HeroComponent.CopySkillBuildToClipboard(hero)),
                        () => hero != null && hero.CurrentSkills != null);
                return copySkillBuildCommand;
            }
        }

        protected void LoadHeroByHeroName(string heroName)
        {
            if (string.IsNullOrEmpty(heroName))
                return;
            LoadHero(() =>
            {
                // A hero with no saved build yet comes as an empty hero with no authors. Its build
                // file is not asked for, since a missing file is reported to the user as an error.
                string heroesFolder = Path.Combine(IOHelper.ApplicationStartupPath, "Heroes");
                Hero loadedHero = Directory.Exists(heroesFolder) && Directory.EnumerateFiles(heroesFolder, heroName + " by *.xml").Any()
                    ? HeroComponent.Load(heroName) : null;
                if (loadedHero == null)
                {
                    Authors.Instance.Clear();
                    loadedHero = HeroComponent.LoadDefaultHero(heroName);
                }
                return loadedHero;
            }, null);
        }

        /// <summary>
        /// A hero with no author (no saved build yet) is loaded by its name.
        /// </summary>
        protected void LoadHero(string heroName, string authorName)
        {
            if (authorName == null)
            {
                LoadHeroByHeroName(heroName);
                return;
            }
            LoadHero(() => { return HeroComponent.Load(heroName, authorName); }, authorName);
        }

        /// <summary>
        /// A load that gives null (a failure the policy handled) keeps the current hero. A given
        /// author names the build, as the file name does.
        /// </summary>
        protected void LoadHero(Func<Hero> loadHeroMethod, string authorName)
        {
            Hero loadedHero = loadHeroMethod();
            if (loadedHero == null)
                return;
            if (authorName != null)
                loadedHero.Author = authorName;
            // The first builds are current, so they are shown and added items and skills go to them.
            loadedHero.CurrentItemBuild = loadedHero.ItemBuilds.FirstOrDefault();
            loadedHero.CurrentSkillBuild = loadedHero.SkillBuilds.FirstOrDefault();

            OnPropertyChanging("Hero");
            hero = loadedHero;
            OnPropertyChanged("Hero");
            OnPropertyChanged("AuthorName");
        }

        protected void OnPropertyChanging(string propertyName)
        {
            if (PropertyChanging != null) { PropertyChanging(this, new PropertyChangingEventArgs(propertyName)); }
        }
    }
}
