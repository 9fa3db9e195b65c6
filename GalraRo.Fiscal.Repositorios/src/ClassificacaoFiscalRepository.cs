/*
 * Backs classification lookups: Listar narrows a ClassificacaoFiscal query by whichever filters
 * are filled in and returns one page of it, while BuscarCodigoMensagem reads a message code from
 * franchise relationships by NCM. Both build NHibernate QueryOver queries on the session inherited
 * from RepositoryBase.
 */
using NHibernate.Criterion;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Entidades.Fiscal;
using GalraRo.Fiscal.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Repositorios.Fiscal;
using GalraRo.Comum.Contratos;
using GalraRo.Entidades.Empresa.Franquia;
using GalraRo.Fiscal.Repositorios.Mapeamentos;

namespace GalraRo.Fiscal.Repositorios
{
    public class ClassificacaoFiscalRepository : RepositoryBase<ClassificacaoFiscal>, IClassificacaoFiscalRepository
    {
        /// <summary>
        /// Each filter is added only when its text is non-empty, so an empty contract lists every
        /// classification, paged.
        /// </summary>
        public PageMessage<ClassificacaoFiscal> Listar(FiltrosListarClassificacoesFiscaisContract filtros)
        {
            var query = Session.QueryOver<ClassificacaoFiscal>();

            if (!string.IsNullOrEmpty(filtros.Codigo))
                query.Where(q => q.Codigo == filtros.Codigo);

            if (!string.IsNullOrEmpty(filtros.Descricao))
                query.WhereRestrictionOn(q => q.Descricao).IsInsensitiveLike(filtros.Descricao, MatchMode.Anywhere);

            if (!string.IsNullOrEmpty(filtros.CodigoNCM))
                query.Where(q => q.CodigoExibicao == filtros.CodigoNCM);

            return query.Page(new PageMessage() { ActualPage = filtros.NumeroPagina, PageSize = filtros.TamanhoPagina });
        }

        public string BuscarCodigoMensagem(string codigoNCM)
        {
            RelacionamentoFranquia relacionamentoFranquia = null;

            var query = Session.QueryOver<RelacionamentoFranquia>(() => relacionamentoFranquia);

            // With no NCM given there is no message code to look up, so null is returned.
            if (string.IsNullOrEmpty(codigoNCM))
                return null;

            query.Where(q => q.CodigoNCM == codigoNCM);

            // Projecting just CodigoMensagem makes the query return a string rather than a
            // RelacionamentoFranquia entity.
            query.Select(Projections.Property(() => relacionamentoFranquia.CodigoMensagem));

            // Take(1) keeps SingleOrDefault from failing when several relationships share the NCM;
            // with no matching row the result is null.
            return query.Take(1).SingleOrDefault<string>();
        }
    }
}
