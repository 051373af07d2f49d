/*
 * Reads and writes the item list as the fixed file Data\ItemsList.xml under the startup path, and
 * creates the data folder before saving.
 */
using System;
using System.IO;
using System.Linq;
using BusinessLayer;

namespace DataAccessLayer
{
    public class ItemsCollectionDAL : AbstractDAL<ItemsCollection>
    {
        protected override string GetFilePath(params object[] list)
        {
            string file = "ItemsList.xml";
            return Path.Combine(IOOperations.GetStartupPath(), "Data\\" + file);
        }

        protected override void DoPreSave()
        {
            if (!IOOperations.CreateDataDirectory())
            {
                AddError(IOOperations.Error);
            }
        }

        protected override void DoAfterLoad(ItemsCollection obj)
        {
            // load item because of loop reference
            foreach (Item item in obj.Items)
            {
                foreach (ItemHero itemFrom in item.CreatedWithItems)
                {
                    // Links each component entry to the item with the same name. Single throws
                    // when zero or several items match, and Load catches that and reports it in
                    // Error.
                    itemFrom.Item = obj.Items.Where(i => i.Name == itemFrom.Name).Single();
                }
            }
        }
    }
}
