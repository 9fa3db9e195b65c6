/*
 * Lists the operation types that accept postings, sorted by HierarquiaMascara. The list can be
 * narrowed to types whose hierarchy number starts with given text.
 */
using System.Collections.Generic;
using System.Linq;

using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorios
{
    public class TipoOperacaoRepository : RepositoryBase<TipoOperacao>, ITipoOperacaoRepository
    {
        #region ITipoOperacaoRepository Members

        public IList<TipoOperacao> Listar(string hierarquia)
        {
            TipoOperacao tipoOperacaoAlias = null;
            
            IQueryOver<TipoOperacao, TipoOperacao> queryOver = Session
                .QueryOver(() => tipoOperacaoAlias)
                .Where(() => tipoOperacaoAlias.AceitaLancamento);
            
            // A null or empty hierarquia adds no filter, so all posting types are returned. A
            // value of "1.2" keeps "1.2", "1.2.3" and also "1.20", since this is a plain prefix
            // match.
            if (!string.IsNullOrEmpty(hierarquia))
                queryOver.WhereRestrictionOn(() => tipoOperacaoAlias.HierarquiaNumero).IsInsensitiveLike(hierarquia, MatchMode.Start);

            return queryOver
                .OrderBy(() => tipoOperacaoAlias.HierarquiaMascara).Asc
                .List();
        }


        #endregion
    }
}
