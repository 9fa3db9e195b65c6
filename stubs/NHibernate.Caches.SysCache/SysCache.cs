// A small working replacement of NHibernate.Caches.SysCache written for GalraRo: an NHibernate
// second-level cache region kept in the process (System.Runtime.Caching.MemoryCache). 077
// dummy.cs only creates one to keep the reference.
using System;
using System.Runtime.Caching;
using NHibernate.Cache;

namespace NHibernate.Caches.SysCache
{
    public class SysCache : CacheBase
    {
        private readonly MemoryCache _itens;
        private readonly string _regiao;

        public SysCache() : this("nhibernate")
        {
        }

        public SysCache(string regionName)
        {
            _regiao = regionName;
            _itens = new MemoryCache("NHibernate-" + regionName);
        }

        public override string RegionName => _regiao;

        public override int Timeout => Timestamper.OneMs * 60000;

        public override object Get(object key)
        {
            return _itens.Get(key.ToString());
        }

        public override void Put(object key, object value)
        {
            _itens.Set(key.ToString(), value, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromMinutes(5) });
        }

        public override void Remove(object key)
        {
            _itens.Remove(key.ToString());
        }

        public override void Clear()
        {
            foreach (var item in _itens)
                _itens.Remove(item.Key);
        }

        public override void Destroy()
        {
            Clear();
            _itens.Dispose();
        }

        public override object Lock(object key)
        {
            return null;
        }

        public override void Unlock(object key, object lockValue)
        {
        }

        public override long NextTimestamp()
        {
            return Timestamper.Next();
        }
    }
}
