/*
 * Declares the NHibernate repository for ContaPagar with no members of its own. All of its data
 * access comes from RepositoryBase<ContaPagar>, and it is exposed through IContaPagarRepository.
 */
using GalraRo.Entidades.Financeiro;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Financeiro.Repositorios
{
    public class ContaPagarRepository : RepositoryBase<ContaPagar>, IContaPagarRepository
    {
    }
}
