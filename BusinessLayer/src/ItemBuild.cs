/*
 * Exposes the inherited collection as a notifying list of item heroes.
 */
using System.Collections.ObjectModel;

namespace BusinessLayer
{
    public class ItemBuild : AbstractBuild<ItemHero>
    {

        public ObservableCollection<ItemHero> Items => _collection;

    }
}
