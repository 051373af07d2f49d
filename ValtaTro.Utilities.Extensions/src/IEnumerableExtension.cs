/*
 * Adds a List-style ForEach to any sequence, running the action on each element in enumeration
 * order.
 */
using System;
using System.Collections.Generic;

namespace ValtaTro.Utilities.Extensions
{
    public static class IEnumerableExtension
    {
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            // The action is checked before enumeration starts, so a null action touches no
            // element.
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (var element in enumerable)
            {
                action(element);
            }
        }
    }
}
