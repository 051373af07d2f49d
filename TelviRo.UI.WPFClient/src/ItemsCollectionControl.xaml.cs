using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TelviRo.Business.Components;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities;
using TelviRo.Data.Properties;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Option page: the items, their costs, vendor and the items they are made with. The items of
    /// one vendor are shown at a time (the choice is remembered). A copy of the collection is
    /// edited; Save stores it through ItemsCollectionComponent, Cancel reloads.
    /// </summary>
    public partial class ItemsCollectionControl : UserControl, IOptionsControl
    {
        private ItemsCollection itemsCollection;
        private ItemsList itemsList = new ItemsList();

        public ItemsCollectionControl()
        {
            InitializeComponent();
            var vendors = new Vendors();
            columnVendor.ItemsSource = vendors;
            comboBoxVendor.ItemsSource = vendors;
            comboBoxComponent.ItemsSource = itemsList;
            UpdateControls();
            comboBoxVendor.SelectedItem = vendors.Contains(ItemsCollectionControlSettings.Default.SelectedVendor)
                ? ItemsCollectionControlSettings.Default.SelectedVendor : vendors[0];
        }

        public bool Save()
        {
            dataGridItems.CommitEdit(DataGridEditingUnit.Row, true);
            ItemsCollectionComponent.Save(itemsCollection);
            // The saved collection is now the one the program uses; editing goes on in a new copy.
            itemsList = new ItemsList();
            comboBoxComponent.ItemsSource = itemsList;
            UpdateControls();
            return true;
        }

        public void Cancel()
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            itemsCollection = new ItemsCollection();
            foreach (Item item in ItemsCollectionComponent.Load().Items)
            {
                itemsCollection.Items.Add(item.Clone());
            }
            foreach (Item item in itemsCollection.Items)
            {
                item.ItemsCollection = itemsCollection;
            }
            dataGridItems.ItemsSource = itemsCollection.Items;
            ApplyVendorFilter();
        }

        private void ApplyVendorFilter()
        {
            var vendor = comboBoxVendor.SelectedItem as string;
            ICollectionView view = CollectionViewSource.GetDefaultView(itemsCollection.Items);
            view.Filter = i => vendor == null || ((Item)i).Vendor == vendor;
        }

        private void ComboBoxVendor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ItemsCollectionControlSettings.Default.SelectedVendor = comboBoxVendor.SelectedItem as string;
            ItemsCollectionControlSettings.Default.Save();
            ApplyVendorFilter();
        }

        private void DataGridItems_InitializingNewItem(object sender, InitializingNewItemEventArgs e)
        {
            // A new item belongs to the vendor shown, so it stays in view.
            var item = (Item)e.NewItem;
            item.Vendor = comboBoxVendor.SelectedItem as string;
            item.ItemsCollection = itemsCollection;
        }

        private void DataGridItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An item can't be made with itself.
            var item = dataGridItems.SelectedItem as Item;
            if (item != null)
            {
                itemsList.ExcludeItemFromList(item);
                comboBoxComponent.ItemsSource = null;
                comboBoxComponent.ItemsSource = itemsList;
            }
        }

        private void ButtonAddComponent_Click(object sender, RoutedEventArgs e)
        {
            var item = dataGridItems.SelectedItem as Item;
            var componentName = comboBoxComponent.SelectedItem as string;
            if (item != null && componentName != null)
                item.CreatedWithItems.Add(new ItemHero() { Name = componentName });
        }

        private void ButtonRemoveComponent_Click(object sender, RoutedEventArgs e)
        {
            var item = dataGridItems.SelectedItem as Item;
            var component = listBoxComponents.SelectedItem as ItemHero;
            if (item != null && component != null)
                item.CreatedWithItems.Remove(component);
        }

        private void ButtonPicture_Click(object sender, RoutedEventArgs e)
        {
            // The chosen picture is copied at once to the item's image path.
            var item = dataGridItems.SelectedItem as Item;
            if (item == null)
                return;
            var fileName = Dialogs.OpenImageFileDialog();
            if (fileName != null)
                HandleExceptions.UIPolicy(() => { item.ImagePath = fileName; });
        }
    }
}
