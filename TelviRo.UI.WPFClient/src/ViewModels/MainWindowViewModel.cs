/*
 * The main window's view model. It holds the current hero through HeroViewModelBase and keeps one
 * observable list of that hero's items filtered by the persisted display options. When "Hero" is
 * about to change, the list is emptied and the old hero's handler is detached. After the change,
 * the new hero is subscribed and the list is refilled, and it is refilled again when that hero
 * raises CurrentItems or when a filter property is set. It also tracks the selected side in two
 * steps and the expanded state of the menu. Its commands open the edit, print, about and options
 * windows through OpenOrFocusWindow, which builds windows by reflection and reuses a window that
 * is still loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviRo.UI.WPFClient.Commands;
using TelviRo.Business.Entities;
using TelviRo.Business.Components;
using ValtaTro.Utilities.Extensions;
using TelviRo.Data.Properties;
using System.Windows;
using ValtaTro.Utilities.Helpers;
using System.Collections.ObjectModel;
using System.Reflection;

namespace TelviRo.UI.WPFClient.ViewModels
{
    public class MainWindowViewModel : HeroViewModelBase
    {
        #region Init Commands
        private DelegateCommand editCommand;
        private DelegateCommand printCommand;
        private DelegateCommand aboutCommand;
        private DelegateCommand optionsCommand;
        private DelegateCommand refreshCommand;
        private DelegateCommand hideOrShowMenuCommand;
        private DelegateCommand loadHeroBySearchHeroNameCommand;
        private DelegateCommand<string> changeSideCommand;
        private DelegateCommand completeChangeSideCommand;
        private DelegateCommand showSentinelCommand;
        private DelegateCommand showScourgeCommand;
        private DelegateCommand showNeutralCommand;
        private DelegateCommand addNewBuildCommand;
        #endregion
        /// <summary>
        /// This single instance lives as long as the view model. It is cleared and refilled in
        /// place, so views bound to it never need a new reference.
        /// </summary>
        private ObservableCollection<ItemHero> filteredCurrentItems = new ObservableCollection<ItemHero>();
        /// <summary>
        /// Each field holds the last window created for that purpose. editWindow is shared by
        /// AddNewBuild and ShowEditWindow.
        /// </summary>
        private Window optionsWindow;
        private Window aboutWindow;
        private Window printWindow;
        private Window editWindow;
        /// <summary>
        /// These factories are created once. They read hero only when invoked, so a new window gets
        /// a view model for whichever hero is current at that moment.
        /// </summary>
        private Func<object> editWindowLoadViewModelByHeroNameAuthorName;
        private Func<object> editWindowLoadViewModelByHeroName;
        private Func<object> optionsWindowLoadViewModelMethod;
        private Side selectedSide;
        private string searchHeroName;
        /// <summary>
        /// The state stays NotLoaded until SelectedSide is first set.
        /// </summary>
        private PropertyState selectedSideState = PropertyState.NotLoaded;

        /// <summary>
        /// This property is write-only. The value is read only when LoadHeroBySearchHeroNameCommand
        /// runs.
        /// </summary>
        public string SearchHeroName
        {
            set { searchHeroName = value; }
        }

        public bool MenuExpanded
        {
            get { return WindowMainSettings.Default.ManuGridExpanded; }
        }

        /// <summary>
        /// Returns -214 while the menu is expanded and 0 otherwise, based on the persisted setting.
        /// HideOrShowMenu raises no change for this property.
        /// </summary>
        public double InitialMenuXPosition
        {
            get
            {
                if (WindowMainSettings.Default.ManuGridExpanded)
                    return -214;
                else
                    return 0;
            }
        }

        public Side SelectedSide
        {
            get { return selectedSide; }
            // Setting the side raises SelectedSideState twice, first Unloaded and then Loaded. It
            // does not raise SelectedSide; that is published only when CompleteChangeSideCommand
            // runs.
            set
            {
                this.SelectedSideState = PropertyState.Unloaded;
                selectedSide = value;
                this.SelectedSideState = PropertyState.Loaded;                
            }
        }

        public PropertyState SelectedSideState
        {
            get { return selectedSideState; }
            // Every assignment raises a change notification, even when the value is the same.
            private set
            {
                selectedSideState = value;
                OnPropertyChanged("SelectedSideState");
            }
        }



        #region DisplayFilters
        public ObservableCollection<ItemHero> FilteredCurrentItems
        {
            get
            {

                return filteredCurrentItems;
            }
        }

        /// <summary>
        /// Each filter setter writes the setting, persists it immediately, refills the filtered
        /// list and then notifies the view.
        /// </summary>
        public bool ShowAll
        {
            get { return TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowAll; }
            set
            {
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowAll = value;
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowAll");
            }
        }

        public bool ShowCore
        {
            get { return TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowCore; }
            set
            {
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowCore = value;
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowCore");
            }
        }

        public bool ShowAfterwards
        {
            get { return TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowAfterwards; }
            set
            {
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowAfterwards = value;
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowAfterwards");
            }
        }

        public bool ShowOptional
        {
            get { return TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowOptional; }
            set
            {
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowOptional = value;
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowOptional");
            }
        }

        public bool ShowCustom
        {
            get { return TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowCustom; }
            set
            {
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.ShowCustom = value;
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowCustom");
            }
        }

        /// <summary>
        /// Setting the custom types also refills the list, in the same way as the boolean filters.
        /// </summary>
        public string CustomTypes
        {
            get { return TelviRo.Data.Properties.DisplayOptionsSettings.Default.CustomTypes; }
            set
            {
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.CustomTypes = value;
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("CustomTypes");
            }
        }
        #endregion

        #region Command Implementation
        public DelegateCommand AddNewBuildCommand
        {
            get
            {
                // Enabled only while a hero is loaded. The same check is repeated inside
                // AddNewBuild.
                if (addNewBuildCommand == null)
                    addNewBuildCommand = new DelegateCommand(this.AddNewBuild, this.CanShowHeroAssocatiedWindow);
                return addNewBuildCommand;
            }
        }

        public DelegateCommand ShowSentinelCommand
        {
            get
            {
                if (showSentinelCommand == null)
                    showSentinelCommand = new DelegateCommand(this.ShowSentinel);
                return showSentinelCommand;
            }
        }

        public DelegateCommand ShowNeutralCommand
        {
            get
            {
                if (showNeutralCommand == null)
                    showNeutralCommand = new DelegateCommand(this.ShowNeutral);
                return showNeutralCommand;
            }
        }

        public DelegateCommand ShowScourgeCommand
        {
            get
            {
                if (showScourgeCommand == null)
                    showScourgeCommand = new DelegateCommand(this.ShowScourge);
                return showScourgeCommand;
            }
        }

        public DelegateCommand LoadHeroBySearchHeroNameCommand
        {
            get
            {
                if (loadHeroBySearchHeroNameCommand == null)
                    loadHeroBySearchHeroNameCommand = new DelegateCommand(this.LoadHeroBySearchHeroName);
                return loadHeroBySearchHeroNameCommand;
            }
        }

        public DelegateCommand<string> ChangeSideCommand
        {
            get
            {
                if (changeSideCommand == null)
                    changeSideCommand = new DelegateCommand<string>(ChangeSide);
                return changeSideCommand;
            }
        }

        public DelegateCommand CompleteChangeSideCommand
        {
            get
            {
                if (completeChangeSideCommand == null)
                    completeChangeSideCommand = new DelegateCommand(CompleteChangeSide);
                return completeChangeSideCommand;
            }
        }

        public DelegateCommand HideOrShowMenuCommand
        {
            get
            {
                if (hideOrShowMenuCommand == null)
                    hideOrShowMenuCommand = new DelegateCommand(HideOrShowMenu);
                return hideOrShowMenuCommand;
            }
        }

        public DelegateCommand ShowEditWindowCommand
        {
            get
            {
                if (editCommand == null)
                    editCommand = new DelegateCommand(ShowEditWindow, this.CanShowHeroAssocatiedWindow);
                return editCommand;
            }
        }

        public DelegateCommand ShowPrintWindowCommand
        {
            get
            {
                if (printCommand == null)
                    printCommand = new DelegateCommand(ShowPrintWindow, this.CanShowHeroAssocatiedWindow);
                return printCommand;
            }
        }

        public DelegateCommand ShowAboutWindowCommand
        {
            get
            {
                if (aboutCommand == null)
                    aboutCommand = new DelegateCommand(ShowAboutWindow);
                return aboutCommand;
            }
        }

        public DelegateCommand ShowOptionsWindowCommand
        {
            get
            {
                if(optionsCommand == null)
                    optionsCommand = new DelegateCommand(ShowOptionsWindow);
                return optionsCommand;
            }
        }

        public DelegateCommand RefreshCommand
        {
            get
            {
                if(refreshCommand == null)
                    refreshCommand = new DelegateCommand(this.RefreshBuild, this.CanRefreshBuild);
                return refreshCommand;
            }
        }
        #endregion



        /// <summary>
        /// Subscribes to this view model's own changing and changed events for "Hero", and to the
        /// shared display settings. The settings subscription is never removed.
        /// </summary>
        public MainWindowViewModel()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MainViewModel_PropertyChanged);
            this.PropertyChanging += new EventHandler<PropertyChangingEventArgs>(MainViewModel_PropertyChanging);
            TelviRo.Data.Properties.DisplayOptionsSettings.Default.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DisplayOptionsSettings_PropertyChanged);
        }

        private void ShowSentinel()
        {
            this.SelectedSide = Side.Sentinel;
        }

        private void ShowNeutral()
        {
            this.SelectedSide = Side.Neutral;
        }

        private void ShowScourge()
        {
            this.SelectedSide = Side.Scourge;
        }

        private void LoadHeroBySearchHeroName()
        {
            LoadHeroByHeroName(searchHeroName);
        }

        /// <summary>
        /// The string must be the exact name of a Side member, for example "Scourge". Enum.Parse is
        /// case-sensitive here and throws ArgumentException for any other string.
        /// </summary>
        private void ChangeSide(string side)
        {
            this.SelectedSide = (Side)Enum.Parse(typeof(Side), side);
        }

        /// <summary>
        /// This is the second step of a side change. The view learns the new SelectedSide only when
        /// this runs.
        /// </summary>
        private void CompleteChangeSide()
        {
            OnPropertyChanged("SelectedSide");
        }

        private void HideOrShowMenu()
        {
            // Toggles the menu, persists the new state at once and raises MenuExpanded.
            WindowMainSettings.Default.ManuGridExpanded = !WindowMainSettings.Default.ManuGridExpanded;
            WindowMainSettings.Default.Save();
            OnPropertyChanged("MenuExpanded");
        }

        /// <summary>
        /// Opens the edit window on a blank build for the current hero's name. If the edit window
        /// is already loaded, it is only focused and keeps its existing view model.
        /// </summary>
        private void AddNewBuild()
        {
            if (CanShowHeroAssocatiedWindow())
            {
                if (editWindowLoadViewModelByHeroName == null)
                    editWindowLoadViewModelByHeroName = () => { return new EditWindowViewModel(hero.Name); };
                this.OpenOrFocusWindow(ref editWindow, null, editWindowLoadViewModelByHeroName, typeof(UI.WPFClient.WindowEdit), false);
            }         
        }

        private void ShowEditWindow()
        {
            if (CanShowHeroAssocatiedWindow())
            {
                // Unlike AddNewBuild, this factory loads the current build by both name and
                // author.
                if (editWindowLoadViewModelByHeroNameAuthorName == null)
                    editWindowLoadViewModelByHeroNameAuthorName = () => { return new UI.WPFClient.ViewModels.EditWindowViewModel(this.hero.Name, this.hero.Author); };
                this.OpenOrFocusWindow(ref editWindow, null, editWindowLoadViewModelByHeroNameAuthorName, typeof(WindowEdit), false);
            }
        }

        private void ShowPrintWindow()
        {
            if (CanShowHeroAssocatiedWindow())
            {
                // The print window's constructor receives the hero and is looked up by the hero's
                // runtime type. The window is shown modally and gets no DataContext from here.
                this.OpenOrFocusWindow(ref printWindow, new object[] { this.Hero }, null, typeof(WindowPrintingOptions), true);
            }
        }

        private void ShowAboutWindow()
        {
           // The about window needs a public parameterless constructor. It is shown modally with
           // no DataContext set.
           this.OpenOrFocusWindow(ref aboutWindow, null, null, typeof(WindowAbout), true);
        }

        private void ShowOptionsWindow()
        {
            if(optionsWindowLoadViewModelMethod == null)
                optionsWindowLoadViewModelMethod = () => { return new UI.WPFClient.ViewModels.OptionsWindowViewModel(); };
            this.OpenOrFocusWindow(ref optionsWindow, null, optionsWindowLoadViewModelMethod, typeof(WindowOptions), false);
        }

        private void RefreshBuild()
        {
            // Reloads the current build from storage by name and author. CanRefreshBuild keeps
            // this from running while Hero is null.
            this.LoadHero(this.Hero.Name, this.Hero.Author);
        }

        private bool CanRefreshBuild()
        {
            return this.Hero != null;
        }


        /// <summary>
        /// The list is refilled only here: when a filter setting changes, a new hero is set, or the
        /// current hero raises CurrentItems.
        /// </summary>
        private void GetFilteredCurrentItems()
        {
            // The list is emptied first so that AddRange leaves exactly the items HeroComponent
            // returns for the current filters.
            filteredCurrentItems.Clear();
            filteredCurrentItems.AddRange(HeroComponent.GetFilteredCurrentItems(hero));
        }


        #region MainViewModel_Events
        private void MainViewModel_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // Empties the list before the hero is replaced. The "Hero" change then refills it
            // for the new hero, if there is one.
            if (e.PropertyName == "Hero")
            {
                filteredCurrentItems.Clear();
                // The old hero is detached before the field changes, so its later CurrentItems
                // changes no longer refill the list.
                if (hero != null)
                    hero.PropertyChanged -= hero_PropertyChanged;
            }

        }


        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Hero")
            {
                if (hero != null)
                {
                    // If the new hero is null, nothing is attached and the list stays empty from
                    // the changing step.
                    hero.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(hero_PropertyChanged);
                    GetFilteredCurrentItems();
                }
            }
        }
        #endregion

        #region hero_Events
        private void hero_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a notification for the "CurrentItems" property triggers a refill. Edits made
            // inside the existing list without that notification do not.
            if (e.PropertyName == "CurrentItems")
                GetFilteredCurrentItems();
        }
        #endregion

        private bool CanShowHeroAssocatiedWindow()
        {
            return this.hero != null;
        }

        /// <summary>
        /// Forwards each setting's name unchanged as a property of this view model. This works
        /// because the filter properties share the setting names, so a ShowCore setting change
        /// refreshes the ShowCore binding.
        /// </summary>
        private void DisplayOptionsSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// windowType must have a public constructor whose parameter types exactly match the
        /// runtime types of parameters, or no constructor if parameters is null. The view model
        /// factory runs only when a new window is built, so an open window keeps its DataContext.
        /// </summary>
        private void OpenOrFocusWindow(ref Window window, object[] parameters, Func<object> viewModelLoadMethod, Type windowType, bool isDialogWindow)
        {
            // A window that is not loaded, because it was never shown or has been closed, is
            // replaced by a new instance, since a closed WPF window cannot be shown again.
            if (window == null || !window.IsLoaded)
            {
                List<Type> types = new List<Type>();
                if (parameters != null)
                    types.AddRange(parameters.Select(o => o.GetType()));
                
                ConstructorInfo ctor = windowType.GetConstructor(types.ToArray());
                window = ctor.Invoke(parameters) as Window;

                if (viewModelLoadMethod != null)
                    window.DataContext = viewModelLoadMethod.Invoke();
            }
            // ShowDialog blocks until the window closes. The dialog is then no longer loaded, so
            // the next call builds a fresh one.
            if (isDialogWindow)
                window.ShowDialog();
            else
            {
                // An already visible modeless window is only brought to focus, so at most one
                // window of each kind is open at a time.
                if (window.IsLoaded)
                    window.Focus();
                else
                    window.Show();

            }
        }
    }
}
