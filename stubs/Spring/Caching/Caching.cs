// A small working replacement of Spring.NET's caching attributes and cache base class, written for
// GalraRo: [CacheResult(cacheName, key)] and [InvalidateCache(cacheName, Keys = ...)] are applied
// by the container's proxies (Aop/Interceptacao.cs); the cache is the configured object of that
// name, such as GalraRo.Spring ExpirationCache.
using System;
using System.Collections;

namespace Spring.Caching
{
    /// <summary>
    /// Guarda o retorno do método no cache cacheName, sob a chave dada pela expressão key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CacheResultAttribute : Attribute
    {
        public CacheResultAttribute(string cacheName, string key)
        {
            CacheName = cacheName;
            Key = key;
        }

        public string CacheName { get; private set; }

        public string Key { get; private set; }
    }

    /// <summary>
    /// Depois do método, tira do cache cacheName as chaves da expressão Keys (sem Keys, esvazia o cache).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class InvalidateCacheAttribute : Attribute
    {
        public InvalidateCacheAttribute(string cacheName)
        {
            CacheName = cacheName;
        }

        public string CacheName { get; private set; }

        public string Keys { get; set; }
    }

    /// <summary>
    /// Base dos caches da configuração; TimeToLive é o tempo de vida de cada item inserido.
    /// </summary>
    public abstract class AbstractCache
    {
        public TimeSpan TimeToLive { get; set; }

        public abstract int Count { get; }

        public abstract ICollection Keys { get; }

        public abstract object Get(object key);

        public abstract void Remove(object key);

        public abstract void RemoveAll(ICollection keys);

        public abstract void Clear();

        public void Insert(object key, object value)
        {
            DoInsert(key, value, TimeToLive);
        }

        protected abstract void DoInsert(object key, object value, TimeSpan timeToLive);
    }
}
