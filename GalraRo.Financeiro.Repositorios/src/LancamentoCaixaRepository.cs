/*
 * Declares the NHibernate repository for LancamentoCaixa with no members of its own. All behaviour
 * is inherited from RepositoryBase<LancamentoCaixa> behind ILancamentoCaixaRepository.
 */
using GalraRo.Entidades.Financeiro;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Financeiro.Repositorios
{
    public class LancamentoCaixaRepository : RepositoryBase<LancamentoCaixa>, ILancamentoCaixaRepository
    {
    }
}
