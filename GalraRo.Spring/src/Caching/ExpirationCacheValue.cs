using System;

namespace GalraRo.Spring.Caching
{
    /// <summary>
    /// Segundo pesquisas, a melhor forma de representar o dado em cache é utilizar tipos nulláveis em vez
    /// do tipo DateTime.MaxValue. Assim evita que verificações em métodos do tipo DateTime sejam necessários,
    /// comparações sejam mais simples utilizando tipo Nullable<> e caso seja necessária a atualização, apenas
    /// o valor da propriedade que está em outro local, seria atualizada automaticamente para o item em cache.
    /// </summary>
    public class ExpirationCacheValue
    {
        /// <summary>
        /// Without a time to live ExpirationTime stays null, and Expired treats such a value as
        /// already expired.
        /// </summary>
        public ExpirationCacheValue(object value)
        {
            Value = value;
        }

        public ExpirationCacheValue(object value, TimeSpan timeToLive) : this(value)
        {
            TimeToLive = timeToLive;
            // For example, inserted at 10:00:00 with 5 minutes, the value expires after 10:05:00
            // local time.
            ExpirationTime = DateTime.Now.Add(timeToLive);
        }

        public DateTime? ExpirationTime { get; }

        /// <summary>
        /// Uses local DateTime.Now, so clock changes can shift expiry.
        /// </summary>
        public bool Expired => ExpirationTime == null || ExpirationTime < DateTime.Now;

        public TimeSpan TimeToLive { get; private set; }

        public object Value { get; private set; }
    }
}
