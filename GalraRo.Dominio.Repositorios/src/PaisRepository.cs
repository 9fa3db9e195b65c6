/*
 * Repository for Pais with only the behaviour inherited from RepositoryBase.
 */
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorios
{
    public class PaisRepository : RepositoryBase<Pais>, IPaisRepository
    {
    }
}
