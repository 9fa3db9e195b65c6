/*
 * Declares the NHibernate repository for ContaReceber with no members of its own. Its data access
 * is inherited from RepositoryBase<ContaReceber> and offered through IContaReceberRepository.
 */
using GalraRo.Entidades.Financeiro;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Financeiro.Repositorios
{
    public class ContaReceberRepository : RepositoryBase<ContaReceber>, IContaReceberRepository
    {
    }
}
