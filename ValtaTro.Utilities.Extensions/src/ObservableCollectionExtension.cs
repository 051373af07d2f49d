/*
 * Sorts an ObservableCollection in place and iterates over it. Sort builds an ordered copy first,
 * then clears the collection and re-adds the copy, so observers see a reset followed by one add
 * per item.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ValtaTro.Utilities.Extensions
{
    public static class ObservableCollectionExtension
    {
        public static void Sort<T, TResult>(this ObservableCollection<T> collection,
            Func<T, TResult> expression, ListSortDirection sortDirection)
        {
            // A sortDirection value other than the two named ones leaves the collection untouched.
            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    // ToList is required here: OrderBy is lazy and would otherwise read the
                    // collection after Clear has already emptied it. OrderBy is stable, so items
                    // with equal keys keep their relative order.
                    ClearCollectionAndAddItems(collection,
                        collection.OrderBy(expression).ToList());
                    break;

                case ListSortDirection.Descending:
                    ClearCollectionAndAddItems(collection,
                        collection.OrderByDescending(expression).ToList());
                    break;
            }
        }

        private static void ClearCollectionAndAddItems<T>(ObservableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            // This resolves to the generic IList AddRange, because ObservableCollection<T>
            // implements IList<T>.
            collection.AddRange(items);
        }

        public static void ForEach<T>(this ObservableCollection<T> collection, Action<T> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // If the action adds or removes items, the collection's enumerator throws
            // InvalidOperationException.
            foreach (var element in collection)
            {
                action(element);
            }
        }
    }
}
