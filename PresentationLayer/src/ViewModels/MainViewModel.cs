/*
 * Main-window view model that adds display filtering and window commands on top of the hero held
 * by the base class. Each filter flag and the custom type list live in DisplayOptions.Default.
 * Every setter saves the options, rebuilds FilteredCurrentItems and then notifies the binding.
 * When the Hero property changes, the constructor's handler subscribes to the new hero's own
 * PropertyChanged. From then on, a change to its CurrentItems also triggers a rebuild. The
 * remaining commands open the edit, print, about and options windows, or raise the ShowSentinel
 * and ShowScourge events.
 */
namespace PresentationLayer.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using Commands;
    using BusinessLayer;
    using DataAccessLayer.Properties;
    using Extensions;
    using LogicLayer;
    using PresentationLayer.Views;

    public class MainViewModel : HeroViewModelBase
    {
        #region Fields

        /// <summary>
        /// Raised by the matching commands; the handler is supplied by whatever creates this view
        /// model.
        /// </summary>
        public event Action ShowSentinel;
        public event Action ShowScourge;

        private DelegateCommand _editCommand;
        private DelegateCommand _printCommand;
        private DelegateCommand _aboutCommand;
        private DelegateCommand _optionsCommand;
        private DelegateCommand _showSentinelCommand;
        private DelegateCommand _showScourgeCommand;
       
        /// <summary>
        /// The same instance is cleared and refilled in place, so a view bound to it follows
        /// changes through collection notifications.
        /// </summary>
        private ObservableCollection<ItemHero> _filteredCurrentItems = new ObservableCollection<ItemHero>();

        #endregion

        #region Properties

        public ObservableCollection<ItemHero> FilteredCurrentItems
        {
            get { return _filteredCurrentItems; }
        }

        public bool ShowAll
        {
            get { return DisplayOptions.Default.ShowAll; }
            set 
            {
                // The option is saved before refiltering, so it persists at once and
                // GetFilteredCurrentItems reads the new value.
                DisplayOptions.Default.ShowAll = value;
                DisplayOptions.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowAll");
            }
        }
        public bool ShowCore
        {
            get { return DisplayOptions.Default.ShowCore; }
            set 
            {
                DisplayOptions.Default.ShowCore = value;
                DisplayOptions.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowCore");
            }
        }
        public bool ShowAfterwards
        {
            get { return DisplayOptions.Default.ShowAfterwards; }
            set 
            {
                DisplayOptions.Default.ShowAfterwards = value;
                DisplayOptions.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowAfterwards");
            }
        }
        public bool ShowOptional
        {
            get { return DisplayOptions.Default.ShowOptional; }
            set 
            {
                DisplayOptions.Default.ShowOptional = value;
                DisplayOptions.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowOptional");
            }
        }
        public bool ShowCustom
        {
            get { return DisplayOptions.Default.ShowCustom; }
            set 
            {
                DisplayOptions.Default.ShowCustom = value;
                DisplayOptions.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("ShowCustom");
            }
        }
        public string CustomTypes
        {
            get { return DisplayOptions.Default.CustomTypes; }
            set 
            {
                DisplayOptions.Default.CustomTypes = value;
                DisplayOptions.Default.Save();
                GetFilteredCurrentItems();
                OnPropertyChanged("CustomTypes");
            }
        }

        #endregion

        #region Commands
        public DelegateCommand EditBuildCommand
        {
            get 
            {
                // Edit and Print are enabled only while a hero is loaded.
                if (_editCommand == null)
                    _editCommand = new DelegateCommand(EditHero, CanEditHero);

                return _editCommand;
            }
        }

        public DelegateCommand PrintBuildCommand
        {
            get
            {
                if (_printCommand == null)
                    _printCommand = new DelegateCommand(PrintBuild, CanPrintBuild);

                return _printCommand;
            }
        }

        public DelegateCommand ShowAboutBoxCommand
        {
            get 
            {
                if (_aboutCommand == null)
                    _aboutCommand = new DelegateCommand(ShowAboutBox);

                return _aboutCommand;
            }
        }

        public DelegateCommand ShowOptionsWindowCommand
        {
            get
            {
                if (_optionsCommand == null)
                    _optionsCommand = new DelegateCommand(ShowOptionsWindow);

                return _optionsCommand;
            }
        }

        public DelegateCommand ShowSentinelCommand
        {
            get
            {
                if (_showSentinelCommand == null)
                    _showSentinelCommand = new DelegateCommand(OnShowSentinel);

                return _showSentinelCommand;
            }
        }

        public DelegateCommand ShowScourgeCommand
        {
            get
            {
                if (_showScourgeCommand == null)
                    _showScourgeCommand = new DelegateCommand(OnShowScourge);

                return _showScourgeCommand;
            }
        }
        #endregion

        #region Constructors
        public MainViewModel()
        {
            // This is the hook through which a newly set hero gets its CurrentItems watched.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MainViewModel_PropertyChanged);
        }

        #endregion

        #region Methods
        private void MainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the hero that is current at the time of the notification is subscribed.
            if (e.PropertyName == "Hero" && _hero != null)
                _hero.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_hero_PropertyChanged);
        }

        void _hero_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentItems")
            {
                GetFilteredCurrentItems();
            }
        }

        private void EditHero()
        {
            if (_hero != null)
            {
                // The edit window gets a fresh view model loaded by name, side and author, rather
                // than the displayed hero object, and it opens without blocking.
                EditViewModel editViewModel = new EditViewModel();
                editViewModel.LoadHero(_hero.Name, _hero.Side, _hero.Author);

                WindowEdit window = new WindowEdit();
                window.DataContext = editViewModel;
                window.Show();
            }
        }

        private bool CanEditHero()
        {
            return _hero != null;
        }

        private void PrintBuild()
        {
            PrintViewModel printViewModel = new PrintViewModel();
            // The print view model shares the current hero object, and the print window is modal.
            printViewModel.Hero = Hero;

            PresentationLayer.Views.WindowPrint window = new PresentationLayer.Views.WindowPrint();
            window.DataContext = printViewModel;
            window.ShowDialog();
        }

        private bool CanPrintBuild()
        {
            return _hero != null;
        }

        private void ShowAboutBox()
        {
            WindowAbout window = new WindowAbout();
            window.ShowDialog();
        }

        private void ShowOptionsWindow()
        {
            WindowOptions window = new WindowOptions();
            window.Show();
        }

        private void OnShowSentinel()
        {
            // Invoked directly, so a subscriber must be attached before the command runs.
            ShowSentinel();
        }

        private void OnShowScourge()
        {
            ShowScourge();
        }

        private void GetFilteredCurrentItems()
        {
            // Clearing first means that with no hero the list ends empty.
            _filteredCurrentItems.Clear();
            
            if (_hero != null)
            {
                foreach (ItemHero itemHero in _hero.CurrentItems)
                {
                    // Branches are tried in order, and each item is added by the first one that
                    // matches. ShowAll adds everything. Otherwise Core, Afterwards and Optional
                    // each need their own flag and an exact type match. Every remaining item
                    // reaches the custom check when ShowCustom is set.
                    if (DisplayOptions.Default.ShowAll)
                    {
                        _filteredCurrentItems.Add(itemHero);
                    }
                    else if (DisplayOptions.Default.ShowCore && itemHero.Type == "Core")
                    {
                        _filteredCurrentItems.Add(itemHero);
                    }
                    else if (DisplayOptions.Default.ShowAfterwards && itemHero.Type == "Afterwards")
                    {
                        _filteredCurrentItems.Add(itemHero);
                    }
                    else if (DisplayOptions.Default.ShowOptional && itemHero.Type == "Optional")
                    {
                        _filteredCurrentItems.Add(itemHero);
                    }
                    else if (DisplayOptions.Default.ShowCustom)
                    {
                        // Get the chosen custom types
                        var customSplit = DataAccessLayer.Properties.DisplayOptions.Default.CustomTypes.Split(';');

                        // Save filtered custom types
                        foreach (var custom in customSplit)
                        {
                            if (itemHero.Type == custom)
                            {
                                _filteredCurrentItems.Add(itemHero);
                            }
                        } 
                    }
                }
            }
        }

        #endregion
    }
}
