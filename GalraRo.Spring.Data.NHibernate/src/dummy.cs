/*
 * Cache only constructs a SysCache instance and discards it, returning nothing.
 */
namespace GalraRo.Spring.Data.NHibernate
{
    public class dummy
    {
        public void Cache()
        {
            global::NHibernate.Caches.SysCache.SysCache cache = new global::NHibernate.Caches.SysCache.SysCache();
        }
    }
}
