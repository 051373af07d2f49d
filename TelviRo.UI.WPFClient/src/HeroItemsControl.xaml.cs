namespace TelviRo.UI.WPFClient
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using System.IO;
    using TelviRo.Business.Components;
    using TelviRo.Business.Entities;

    /// <summary>
    /// Interaction logic for HeroItemsControl.xaml
    /// </summary>
    public partial class HeroItemsControl : UserControl
    {
        /// <summary>
        /// Items are loaded lazily on the first tab fill unless a collection was assigned earlier.
        /// </summary>
        private ItemsCollection _itemsColl;
        private Style _buttonItemStyle;

        public event ButtonItemClickedEventHandler ButtonItemClickedEvent;
        public ItemsCollection ItemsCollection
        {
            get { return _itemsColl; }
            // Assigning a new collection marks every tab as needing a rebuild; the tabs refill the
            // next time they gain focus.
            set { _itemsColl = value; ItemsCollectionChanged(); }
        }

        #region Methods
        public HeroItemsControl()
        {
            InitializeComponent();

            // In the designer no tabs are built and the style is not looked up.
            if (!System.ComponentModel.DesignerProperties
                               .GetIsInDesignMode(Application.Current.Windows[0]))
            {
                _buttonItemStyle = (Style)FindResource("ButtonItemStyle");

                AddTabs();
            }
        }

        private void buttonItem_Click(object sender, RoutedEventArgs e)
        {
            OnButtonItemClickedEvent(new ButtonItemClickedEventArgs((Item)(sender as Button).Tag));
        }

        private void tabItem_GotFocus(object sender, RoutedEventArgs e)
        {
            FillWithItems((TabItem)sender);
        }

        private void ItemsCollectionChanged()
        {
            for (int i = 0; i < TabControlItems.Items.Count; i++)
            {
                var tabItem = (TabItem)TabControlItems.Items[i];
                // A Tag of true means the tab's grid must be (re)built; false means its content is
                // current.
                tabItem.Tag = true;
            }
        }

        private void FillWithItems(TabItem tabItem)
        {
            if (_itemsColl == null)
            {
                _itemsColl = ItemsCollectionComponent.Load();
            }

            // Check if not yet loaded
            if ((bool)tabItem.Tag)
            {
                // Assumed that the tag of the header image contains the name of the vendor
                var items = _itemsColl.Items
                    .Where(it => it.Vendor == ((Image)tabItem.Header).Tag.ToString())
                    .Select(it => it).OrderBy(it => it.Position);

                // The grid is fixed at 3 by 4, room for twelve items per vendor.
                UniformGrid uGrid = new UniformGrid { Rows = 3, Columns = 4 };

                foreach (Item item in items)
                {
                    Button newBtn = new Button();
                    newBtn.Style = _buttonItemStyle;
                    newBtn.Tag = item;
                    newBtn.Width = 50;
                    newBtn.Height = 50;
                    newBtn.ToolTip = item.Name;
                    newBtn.Click += new RoutedEventHandler(buttonItem_Click);

                    // A bad or missing ImagePath makes the Uri or BitmapImage throw, and the item
                    // then shows the QuestionMark image.
                    try
                    {
                        newBtn.Content = new Image
                            {
                                Source = new BitmapImage(new Uri(item.ImagePath)),
                            };
                    }
                    catch
                    {
                        newBtn.Content = new Image
                        {
                            Source = new BitmapImage(new Uri(ApplicationPaths.QuestionMark)),
                        };
                    }

                    uGrid.Children.Add(newBtn);
                }

                tabItem.Content = uGrid;
                // Cleared only after the content is set, so a failure above leaves the tab to
                // retry on its next focus.
                tabItem.Tag = false;
            }
        }

        private void OnButtonItemClickedEvent(ButtonItemClickedEventArgs e)
        {
            if (ButtonItemClickedEvent != null)
            {
                ButtonItemClickedEvent(this, e);
            }

            // The window binds its add-item command through the attached CommandProperties.Command.
            var command = this.GetValue(CommandProperties.CommandProperty) as System.Windows.Input.ICommand;
            if (command != null)
            {
                command.Execute(e.Item);
            }
        }

        private void AddTabs()
        {
            foreach (string vendor in new Vendors())
            {
                // The style lookup repeats for every vendor and returns the same resource each
                // time.
                Style tabItemStyle = (Style)FindResource("TabItemStyle");
                string imagePath = string.Format("{0}Images\\Vendors\\{1}.jpg",
                    AppDomain.CurrentDomain.BaseDirectory, vendor.Replace("/", ""));
                TabItem tabItem = new TabItem();

                tabItem.GotFocus += new RoutedEventHandler(tabItem_GotFocus);
                tabItem.Tag = false;
                tabItem.Style = tabItemStyle;
                tabItem.Margin = new Thickness(3, 3, 3, 3);
                // The final Tag is true, so every new tab starts out unloaded.
                tabItem.Tag = true;
                tabItem.ToolTip = vendor;

                Image imgVendor = new Image
                {
                    Width = 30,
                    Height = 30,
                    Stretch = Stretch.Uniform,
                    StretchDirection = StretchDirection.Both,
                    Tag = vendor
                };

                if (File.Exists(imagePath))
                {
                    imgVendor.Source = new BitmapImage(new Uri(imagePath));
                    tabItem.Header = imgVendor;
                }
                else
                {
                    imgVendor.Source = new BitmapImage(new Uri(ApplicationPaths.QuestionMark));
                    tabItem.Header = imgVendor;
                }

                TabControlItems.Items.Add(tabItem);
            }

            // Load the first tab
            if (TabControlItems.Items.Count > 0)
            {
                TabItem firstTab = (TabItem)TabControlItems.Items[0];
                // Focusing the first tab raises GotFocus, which fills it straight away.
                firstTab.Focus();
            }
        }

        #endregion
    }
}
