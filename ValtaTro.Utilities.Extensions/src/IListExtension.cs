/*
 * Bulk helpers for lists: the typed and untyped AddRange append items one at a time through Add,
 * and Clone builds a new list of per-item clones.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace ValtaTro.Utilities.Extensions
{
    public static class IListExtension
    {
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            if (items == null)
            {
                // A null items collection is rejected before anything is added, so the list is
                // left unchanged.
                throw new ArgumentException("Items collection cannot be null");
            }

            foreach (var item in items)
            {
                list.Add(item);
            }
        }

        public static void AddRange(this IList list, IEnumerable items)
        {
            if (items == null)
            {
                throw new ArgumentException("Items collection cannot be null");
            }

            foreach (var item in items)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// The result is a new List&lt;T&gt;, and each Clone result is cast back to T, so a Clone
        /// that returns some other type throws InvalidCastException.
        /// </summary>
        public static IList<T> Clone<T>(this IList<T> list) where T : ICloneable
        {
            return list.Select(item => (T) item.Clone()).ToList();
        }
    }
}
