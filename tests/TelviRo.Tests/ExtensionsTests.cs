using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Security.Cryptography;
using ValtaTro.Utilities.Extensions;
using Xunit;

namespace TelviRo.Tests
{
    public class ExtensionsTests
    {
        /// <summary>
        /// Clone builds a new object, so a copy can be told apart from its original.
        /// </summary>
        class Copyable : ICloneable
        {
            public string Name;
            public object Clone() { return new Copyable { Name = Name }; }
        }

        [Fact]
        public void Sort_ReordersTheCollectionInPlace_BothWays()
        {
            var items = new ObservableCollection<string> { "b", "c", "a" };
            // Sorting changes the collection itself. No new collection is returned.
            items.Sort(s => s, ListSortDirection.Ascending);
            Assert.Equal(new[] { "a", "b", "c" }, items);
            items.Sort(s => s, ListSortDirection.Descending);
            Assert.Equal(new[] { "c", "b", "a" }, items);
        }

        [Fact]
        public void Clone_GivesNewItems_AndAddRangeRefusesNull()
        {
            IList<Copyable> list = new List<Copyable> { new Copyable { Name = "x" } };
            var copy = list.Clone();
            Assert.NotSame(list[0], copy[0]);
            Assert.Equal("x", copy[0].Name);

            list.AddRange(new[] { new Copyable { Name = "y" } });
            Assert.Equal(2, list.Count);
            // Assert.Throws needs this exact type, so a null range must raise a plain
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => list.AddRange(null));
        }

        [Fact]
        public void AreHashesSame_ComparesEveryByteAndTheLength()
        {
            using (var sha = SHA256.Create())
            {
                Assert.True(sha.AreHashesSame(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
                Assert.False(sha.AreHashesSame(new byte[] { 1, 2 }, new byte[] { 1, 3 }));
                // Arrays of different length are unequal even when one starts with the other.
                Assert.False(sha.AreHashesSame(new byte[] { 1, 2 }, new byte[] { 1, 2, 0 }));
            }
        }

        [Fact]
        public void IsGenericIEnumerable_OnlyForGenericSequences()
        {
            Assert.True(typeof(List<int>).IsGenericIEnumerable());
            // Arrays and Nullable<int> are not counted, even though an int array is a sequence.
            Assert.False(typeof(int[]).IsGenericIEnumerable());
            Assert.False(typeof(Nullable<int>).IsGenericIEnumerable());
        }
    }
}
