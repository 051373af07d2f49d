/*
 * Checks whether a generic type with exactly one type argument implements IEnumerable of that
 * argument.
 */
using System;
using System.Collections.Generic;

namespace ValtaTro.Utilities.Extensions
{
    public static class TypeExtension
    {
        public static bool IsGenericIEnumerable(this Type t)
        {
            // For example, List<int> passes, while Dictionary<K,V> fails the one-argument test
            // even though it is enumerable.
            return t.IsGenericType && t.GetGenericArguments().Length == 1 && typeof(IEnumerable<>).MakeGenericType(t.GetGenericArguments()).IsAssignableFrom(t);
        }
    }
}
