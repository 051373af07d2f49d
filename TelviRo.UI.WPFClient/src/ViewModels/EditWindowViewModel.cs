/*
 * A view model for the build editing window. It loads a hero through HeroViewModelBase, either as
 * a blank build or as an existing build found by name and author. It exposes commands that are
 * created on first use and that add items, start new item or skill builds, clear lists, save and
 * delete. Save and delete go through HeroComponent, and any exception is passed to
 * HandleExceptions.UIPolicy rather than thrown into the view. Saving is enabled only once the hero
 * has an author that is not blank.
 */
using System;
using System.Collections.Generic;
using TelviRo.UI.WPFClient.Commands;
using TelviRo.Business.Entities;
using TelviRo.Business.Components;
using TelviRo.Business.Components.Exceptions;

namespace TelviRo.UI.WPFClient.ViewModels
{
    public class EditWindowViewModel : HeroViewModelBase
    {
        #region Init Commands
        /// <summary>
        /// Each command field is filled on the first read of its property and reused afterwards, so
        /// bindings always receive the same instance.
        /// </summary>
        private DelegateCommand addNewItemBuildCommand;
        private DelegateCommand addNewSkillBuildCommand;
        private DelegateCommand deleteBuildCommand;
        private DelegateCommand addNewBuildCommand;
        private DelegateCommand clearItemBuildCommand;
        private DelegateCommand clearSkillBuildCommand;
        private DelegateCommand saveBuildCommand;
        private DelegateCommand<Item> addItemCommand;
        #endregion

        /// <summary>
        /// Builds a new Hero with only a name and an empty author. Until an author is entered,
        /// CanSaveBuild returns false for this build.
        /// </summary>
        public EditWindowViewModel(string heroName)
        {
            LoadHero(() => { return new Hero() { Name = heroName, Author = "" }; }, "");
        }

        /// <summary>
        /// Loads an existing build identified by both hero name and author.
        /// </summary>
        public EditWindowViewModel(string heroName, string authorName)
        {
            LoadHero(heroName, authorName);
        }


        #region Command Implementation
        public DelegateCommand<Item> AddItemCommand
        {
            get
            {
                if (addItemCommand == null)
                    addItemCommand = new DelegateCommand<Item>(AddItem);
                return addItemCommand;
            }
        }

        public DelegateCommand AddNewItemBuildCommand
        {
            get
            {
                if (addNewItemBuildCommand == null)
                    addNewItemBuildCommand = new DelegateCommand(AddNewItemBuild);
                return addNewItemBuildCommand;
            }
        }

        public DelegateCommand AddNewSkillBuildCommand
        {
            get
            {
                if (addNewSkillBuildCommand == null)
                    addNewSkillBuildCommand = new DelegateCommand(AddNewSkillBuild);
                return addNewSkillBuildCommand;
            }
        }

        public DelegateCommand DeleteBuildCommand
        {
            get
            {
                if (deleteBuildCommand == null)
                    deleteBuildCommand = new DelegateCommand(DeleteBuild);
                return deleteBuildCommand;
            }
        }
        
        public DelegateCommand AddNewBuildCommand
        {
            get
            {
                if(addNewBuildCommand == null)
                    addNewBuildCommand = new DelegateCommand(AddNewBuild);
                return addNewBuildCommand;
            }
        }

        public DelegateCommand ClearSkillBuildCommand
        {
            get
            {
                if (clearSkillBuildCommand == null)
                    clearSkillBuildCommand = new DelegateCommand(ClearSkillBuild, CanClearSkillBuild);
                return clearSkillBuildCommand;
            }
        }

        public DelegateCommand ClearItemBuildCommand
        {
            get
            {
                if (clearItemBuildCommand == null)
                    clearItemBuildCommand = new DelegateCommand(ClearItemBuild, CanClearItemBuild);
                return clearItemBuildCommand;
            }
        }

        /// <summary>
        /// Saving is gated by CanSaveBuild, so the command is disabled while the author is missing
        /// or blank.
        /// </summary>
        public DelegateCommand SaveBuildCommand
        {
            get
            {
                if (saveBuildCommand == null)
                    saveBuildCommand = new DelegateCommand(SaveBuild, CanSaveBuild);
                return saveBuildCommand;
            }
        }

        /// <summary>
        /// Appends a new ItemHero that copies only the name and ItemsCollection of the chosen Item.
        /// Adding the same item twice gives two separate entries.
        /// </summary>
        private void AddItem(Item item)
        {
            IList<ItemHero> l = this.hero.CurrentItems;
            l.Add(new ItemHero(){Name = item.Name, ItemsCollection = item.ItemsCollection});
        }

        private void AddNewItemBuild()
        {
            this.hero.AddNewItemBuild();
        }

        private void AddNewSkillBuild()
        {
            this.hero.AddNewSkillBuild();
        }

        /// <summary>
        /// Nothing happens unless the user answers Yes.
        /// </summary>
        private void DeleteBuild()
        {
            if (CustomMessageBox.Show("Are you sure delete this build? You won't be able to undo this operation", "Confirm delete", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                try
                {
                    HeroComponent.Delete(hero.Name, hero.Author);
                    hero.Clear();
                    // Clear resets the hero, so the view is told to re-read AuthorName.
                    OnPropertyChanged("AuthorName");
                    CustomMessageBox.Show("Build deleted.", "Information");
                }
                catch (Exception ex)
                {
                    // If Delete throws, the error is handled and the success message is not shown.
                    HandleExceptions.UIPolicy(ex);
                }
                // This runs after the try/catch, so the hero is cleared even when deletion failed.
                hero.Clear();
            }
        }

        private void AddNewBuild()
        {
            hero.Clear();
            OnPropertyChanged("AuthorName");
        }

        private void ClearSkillBuild()
        {
            hero.CurrentSkills.Clear();
        }

        private bool CanClearSkillBuild()
        {
            return hero.CurrentSkills != null;
        }

        private void ClearItemBuild()
        {
            hero.CurrentItems.Clear();
        }

        private bool CanClearItemBuild()
        {
            return hero.CurrentItems != null;
        }

        /// <summary>
        /// When Save throws, the exception goes to UIPolicy and no success message appears.
        /// </summary>
        private void SaveBuild()
        {
            try
            {
                HeroComponent.Save(hero);
                CustomMessageBox.Show("Saved successful.", "Information");
            }
            catch (Exception ex)
            {
                HandleExceptions.UIPolicy(ex);
            }
        }

        /// <summary>
        /// An author made only of spaces counts as missing: "  " trims to length 0, so this returns
        /// false.
        /// </summary>
        private bool CanSaveBuild()
        {
            if (hero == null)
                return false;
            if (hero.Author == null)
                return false;
            if (hero.Author.Trim().Length == 0)
                return false;

            return true;
        }

        #endregion
    }
}
