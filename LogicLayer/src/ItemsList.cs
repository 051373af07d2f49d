/*
 * Builds a list of every item name in the stored items collection when constructed. It stays empty
 * in design mode.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace LogicLayer
{
    public class ItemsList : List<string>
    {
        public ItemsList()
        {
            // Reads the first open window of Application.Current, so at least one window must
            // exist before this constructor runs.
            if (!DesignerProperties.GetIsInDesignMode(Application.Current.Windows[0]))
            {
                PopulateList();
            }
        }

        void PopulateList()
        {
            var items = ItemsCollectionLogic.Load();
            foreach (var item in items.Items)
            {
                Add(item.Name);
            }
        }
    }
}
