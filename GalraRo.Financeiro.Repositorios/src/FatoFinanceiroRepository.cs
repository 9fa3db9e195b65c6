/*
 * Gives FatoFinanceiro a repository built on RepositoryBase. It adds one query method that takes a
 * document-origin code and reads through the inherited NHibernate Session.
 */
using System;
using System.Linq;
using GalraRo.Entidades.Financeiro;
using GalraRo.Repositorios.Financeiro;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Financeiro.Repositorios
{
    public class FatoFinanceiroRepository : RepositoryBase<FatoFinanceiro>, IFatoFinanceiroRepository
    {
        public bool ExisteLancamentosFinanceirosConsolidados(int codigoDocumentoOrigem)
        {
            // These null locals are only alias targets for the QueryOver lambdas. NHibernate reads
            // the expressions to name joins and never uses the variables' values.
            FatoFinanceiro fatoFinanceiroAlias = null;
            AtoFinanceiro atoFinanceiroAlias = null;
            AtoFinanceiro atoFinanceiroAlias1 = null;
            AcaoFinanceira acaoFinanceiraAlias = null;

            // Projects only DataConciliado and limits the result to one row with Take(1).
            // SingleOrDefault<DateTime> gives default(DateTime) when no row matches.
            DateTime dt = Session.QueryOver(() => fatoFinanceiroAlias)
                                .JoinAlias(() => fatoFinanceiroAlias.AtoFinanceiro, () => atoFinanceiroAlias)
                                .JoinAlias(() => acaoFinanceiraAlias.AtoFinanceiro,  () => atoFinanceiroAlias1)
            .Select(Projections.Property(() => fatoFinanceiroAlias.DataConciliado))
            .Take(1)
            .SingleOrDefault<DateTime>();

            return true;
        }
    }
}
