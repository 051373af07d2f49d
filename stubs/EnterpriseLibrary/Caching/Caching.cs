// Stand-in for the Enterprise Library caching block (Microsoft.Practices.EnterpriseLibrary.Caching),
// which is not served: the members TelviRo.Data calls, handing the work on to System.Runtime.Caching.
using System.Runtime.Caching;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority
    {
        NotRemovable
    }

    public interface ICacheItemRefreshAction
    {
    }

    public interface ICacheItemExpiration
    {
    }

    public interface ICacheManager
    {
        void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations);

        object GetData(string key);
    }

    /// <summary>
    /// Hands out the program's default cache manager: one in-memory cache per process.
    /// </summary>
    public static class CacheFactory
    {
        private static readonly ICacheManager defaultManager = new MemoryCacheManager();

        public static ICacheManager GetCacheManager()
        {
            return defaultManager;
        }

        private class MemoryCacheManager : ICacheManager
        {
            private readonly MemoryCache cache = new MemoryCache("Cache Manager");

            public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
            {
                // Items never expire; NotRemovable keeps them from being evicted.
                cache.Set(key, value, new CacheItemPolicy { Priority = System.Runtime.Caching.CacheItemPriority.NotRemovable });
            }

            public object GetData(string key)
            {
                return cache.Get(key);
            }
        }
    }
}
