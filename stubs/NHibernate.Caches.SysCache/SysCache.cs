// A plain stand-in for NHibernate.Caches.SysCache written for GalraRo: GalraRo.Spring.Data.NHibernate dummy.cs only creates a
// SysCache to keep the reference, and no configuration names it as a cache provider, so it holds
// only that constructor.
namespace NHibernate.Caches.SysCache
{
    public class SysCache
    {
    }
}
