using System;
using System.Collections;
using System.Collections.Generic;
using Spring.Caching;

namespace GalraRo.Spring.Caching
{
    /// <summary>
    /// Implementação de um cache com expiração de dados.
    /// </summary>
    public class ExpirationCache : AbstractCache
    {
        /// <summary>
        /// A Hashtable guarded by its SyncRoot on every access; expired entries are not removed,
        /// only hidden by Get.
        /// </summary>
        private readonly IDictionary _itemStore = new Hashtable();

        /// <summary>
        /// Retorna a quantidade de dados na memória.
        /// </summary>
        public override int Count
        {
            // Counts expired entries too, since they stay stored until they are removed or
            // overwritten.
            get
            {
                lock (_itemStore.SyncRoot)
                    return _itemStore.Count;
            }
        }

        /// <summary>
        /// Retorna a coleção das chaves em cache.
        /// </summary>
        public override ICollection Keys
        {
            get
            {
                // Returns the live key collection; enumerating it after the lock is released is
                // not protected.
                lock (_itemStore.SyncRoot)
                    return _itemStore.Keys;
            }
        }

        /// <summary>
        /// Realiza a limpeza da memória.
        /// </summary>
        public override void Clear()
        {
            lock (_itemStore.SyncRoot)                            
                _itemStore.Clear();            
        }

        /// <summary>
        /// Realiza a inserção do dado em cache.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="timeToLive"></param>
        protected override void DoInsert(object key, object value, TimeSpan timeToLive)
        {
            // Expiry is fixed at insert time from the local clock; inserting again under the same
            // key resets it.
            var storedData = new ExpirationCacheValue(value, timeToLive);

            lock (_itemStore.SyncRoot)            
                _itemStore[key] = storedData;
        }

        /// <summary>
        /// Retorna o dado mapeado pela chave.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public override object Get(object key)
        {
            lock (_itemStore.SyncRoot)
            {
                var data = _itemStore[key] as ExpirationCacheValue;

                // Expired or missing entries both read as null, so a stored null value cannot be
                // told apart from a miss.
                if (data == null || data.Expired)
                    return null;
                else
                    return data.Value;
            }
        }

        /// <summary>
        /// Remove o dado da chave.
        /// </summary>
        /// <param name="key"></param>
        public override void Remove(object key)
        {
            lock (_itemStore.SyncRoot)
                _itemStore.Remove(key);
        }

        /// <summary>
        /// Remove os dados da coleção de chaves.
        /// </summary>
        /// <param name="keys"></param>
        public override void RemoveAll(ICollection keys)
        {
            lock (_itemStore.SyncRoot)                            
                foreach(var key in keys)
                    _itemStore.Remove(key);            
        }
    }
}
