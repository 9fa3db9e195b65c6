/*
 * Lists budget operation types that accept entries, narrowed by an optional hierarchy prefix and,
 * depending on system parameters, by branch and by an interference value. One QueryOver on
 * tipoOperacaoAlias gains each filter only when its condition holds, then is ordered by hierarchy
 * mask and reduced to distinct roots.
 */
using System;
using System.Collections.Generic;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using NHibernate;
using GalraRo.Entidades.Empresa;
using NHibernate.Transform;
using GalraRo.Entidades.Comum;
using NHibernate.Criterion;

namespace GalraRo.Venda.Repositorios
{
	public class TipoOperacaoOrcamentoRepository : RepositoryBase<TipoOperacaoOrcamento>, ITipoOperacaoOrcamentoRepository
	{
		public IList<TipoOperacaoOrcamento> Listar(string hierarquia, int? oidFilial = null)
		{
			TipoOperacaoOrcamento tipoOperacaoAlias = null;
			Filial filialAlias = null;

			var query =
				this.Session.QueryOver(() => tipoOperacaoAlias)
							.Where(() => tipoOperacaoAlias.AceitaLancamento);

			// Null or empty hierarchy keeps all levels; otherwise HierarquiaNumero must start with
			// it ignoring case, so "01" matches "012".
			if (!string.IsNullOrEmpty(hierarquia))
				query.WhereRestrictionOn(() => tipoOperacaoAlias.HierarquiaNumero).IsInsensitiveLike(hierarquia, MatchMode.Start);

			// Branch filtering needs RESTRINGE_TPO_ORCAMENTO set to "S" and a branch id; its join
			// can repeat rows, which the distinct transformer removes.
			if (Parametro.Igual("RESTRINGE_TPO_ORCAMENTO", "S", false) && oidFilial != null)
                query.JoinAlias(() => tipoOperacaoAlias.Filiais, () => filialAlias)
                    .Where(() => filialAlias.Oid == oidFilial);


            // The correlated subquery follows the type's ancestors to their interferences for
            // integration 29420, takes the value at lowest Nivel, and keeps the type only if it
            // upper-cases to "S".
            if (Parametro.Igual("RESTRINGE_TPO_ORCAMENTO", "S", false) && Parametro.Igual("VALIDAR_TPO_UTILIZADO_SISTEMA_VENDAS_NO_ORCAMENTO ", "S", false))
            {
                TipoOperacaoOrcamento tipoOperacaoAliasSub = null;
                TipoOperacaoHierarquia tipoOperacaoDescendenteAlias = null;
                TipoOperacao tipoOperacaoAscendenteAlias = null;
                TipoOperacaoInterferencia tipoOperacaoInterferenciaAlias = null;

                query.WithSubquery.WhereValue("S").Eq(
                  QueryOver.Of<TipoOperacaoOrcamento>(() => tipoOperacaoAliasSub)
                            .JoinAlias(() => tipoOperacaoAliasSub.TiposOperacaoDescendentes, () => tipoOperacaoDescendenteAlias)
                            .JoinAlias(() => tipoOperacaoDescendenteAlias.TipoOperacaoAscendente, () => tipoOperacaoAscendenteAlias)
                            .JoinAlias(() => tipoOperacaoAscendenteAlias.Interferencias, () => tipoOperacaoInterferenciaAlias)
                            .Where(() => tipoOperacaoAliasSub.Oid == tipoOperacaoAlias.Oid)
                            .Where(() => tipoOperacaoInterferenciaAlias.Integracao.Oid == 29420)
                            .Select(Projections.SqlFunction("upper", NHibernateUtil.String, Projections.Property(() => tipoOperacaoInterferenciaAlias.Valor)))
                            .OrderBy(() => tipoOperacaoDescendenteAlias.Nivel).Asc
                            .Take(1)
                       );
            }

            query.OrderBy(() => tipoOperacaoAlias.HierarquiaMascara).Asc.TransformUsing(new DistinctRootEntityResultTransformer());
            return query.List();
		}
    }
}
