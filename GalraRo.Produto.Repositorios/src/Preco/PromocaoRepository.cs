/*
 * Queries promotions and their product links: a paged listing of a product's active promotions,
 * lookup of the promotion for an item code, and checks that a product belongs to a running
 * promotion. ListarPromocoesProduto narrows by sales area or by branch depending on system
 * parameters read through Parametro.Igual. Each method builds one QueryOver on the inherited
 * Session.
 */
using System;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Produto.Repositorios.Preco
{
	public class PromocaoRepository : RepositoryBase<Promocao>, IPromocaoRepository
	{
		public PageMessage<ProdutoPromocao> ListarPromocoesProduto(Contratos.Preco.FiltrosListarOfertasProdutoContract filtros)
		{
			ProdutoPromocao produtoPromocaoAlias = null;
			ProdutoPromocao produtoPromocaoFiliaisAlias = null;
			Promocao promocaoAlias1 = null;
			Promocao promocaoAlias2 = null;
			Filial filialAlias = null;

			var query = Session.QueryOver(() => produtoPromocaoAlias)
				.JoinAlias(() => produtoPromocaoAlias.Promocao, () => promocaoAlias1)
				.Where(() => produtoPromocaoAlias.Produto.Codigo == filtros.CodigoProduto)
				.And(Restrictions.Or(Restrictions.IsNull(Projections.Property(() => promocaoAlias1.Termino)),
										Restrictions.Where(() => promocaoAlias1.Termino >= DateTime.Now.GetWithoutTime())));


			// The sales-area filter wins when a list is given and LISTA_OFERTA_POR_AREA_DE_VENDAS
			// equals S; only otherwise is the branch filter tried, so with both set the branch is
			// ignored. If neither applies, promotions are not narrowed by place.
			if (filtros.CodigosAreaVenda != null && filtros.CodigosAreaVenda.Any() && Parametro.Igual("LISTA_OFERTA_POR_AREA_DE_VENDAS", "S"))
				query.WhereRestrictionOn(() => produtoPromocaoAlias.AreaVenda.Codigo).IsInG(filtros.CodigosAreaVenda);
			else if(!String.IsNullOrEmpty(filtros.CodigoFilial) && Parametro.Igual("LISTA_OFERTAS_POR_FILIAL", "S"))
			{
				// Correlated EXISTS subquery that keeps a ProdutoPromocao only if its own
				// promotion lists the requested branch among its Filiais.
				query.WithSubquery.
				  WhereExists(QueryOver.Of<ProdutoPromocao>(() => produtoPromocaoFiliaisAlias)
								  .JoinAlias(() => produtoPromocaoFiliaisAlias.Promocao, () => promocaoAlias2)
									.JoinAlias(() => promocaoAlias2.Filiais, () => filialAlias)
										.Where(() => produtoPromocaoFiliaisAlias.Codigo == produtoPromocaoAlias.Codigo)
											.Where(() => filialAlias.Codigo == filtros.CodigoFilial)
												.Select(Projections.Property(() => produtoPromocaoAlias.Codigo))
						 );
			}

			// The count callback counts distinct ProdutoPromocao codes, matching the distinct rows
			// returned by the transformer.
			return query
					.TransformUsing(new NHibernate.Transform.DistinctRootEntityResultTransformer())
					.Page(new PageMessage
					{
						ActualPage = filtros.NumeroPagina,
						PageSize = filtros.TamanhoPagina				
					},
					s => s.Select(Projections.CountDistinct(() => produtoPromocaoAlias.Codigo)));
		}

		/// <summary>
		/// Returns the code of a promotion for the item whose Termino is null or not before
		/// GetWithoutTime() of now, or 0 when none matches; Inicio is not checked.
		/// </summary>
		public int ObterCodigoPromocao(string codigoItem)
		{
			Promocao promocaoAlias = null;
			Item itemPromocaoAlias = null;

			return Session.QueryOver(() => promocaoAlias)
										.JoinAlias(() => promocaoAlias.Item, () => itemPromocaoAlias)
											.Where(() => itemPromocaoAlias.CodigoItem == codigoItem)
												.And(Restrictions.Or(Restrictions.IsNull(Projections.Property(() => promocaoAlias.Termino)),
										Restrictions.Where(() => promocaoAlias.Termino >= DateTime.Now.GetWithoutTime())))
													.Select(Projections.Property(() => promocaoAlias.Codigo)).Take(1).SingleOrDefault<int>();

		}

		/// <summary>
		/// Same filter as ObterCodigoPromocao, but returns the whole Promocao, or null when none
		/// matches.
		/// </summary>
		public Promocao ObterPorCodigoItem(string codigoItem)
		{
			Promocao promocaoAlias = null;
			Item itemPromocaoAlias = null;

			return
				Session.QueryOver(() => promocaoAlias)
					.JoinAlias(() => promocaoAlias.Item, () => itemPromocaoAlias)
					.Where(() => itemPromocaoAlias.CodigoItem == codigoItem)
					.And(Restrictions.Or(Restrictions.IsNull(Projections.Property(() => promocaoAlias.Termino)),
						Restrictions.Where(() => promocaoAlias.Termino >= DateTime.Now.GetWithoutTime())))
					.Take(1).SingleOrDefault();
		}

		/// <summary>
		/// Requires Inicio at or before now and Termino at or after the full current time; a null
		/// Termino fails the SQL comparison, so open-ended promotions count as not running.
		/// </summary>
		public bool VerificarPromocaoProduto(int codigoPromocao, string codigoProduto)
		{
			Promocao promocaoAlias = null;
			ProdutoPromocao produtoPromocaoAlias = null;

			return Session.QueryOver(() => promocaoAlias)
										.JoinAlias(() => promocaoAlias.Produtos, () => produtoPromocaoAlias)
											.Where(() => promocaoAlias.Inicio <= DateTime.Now && promocaoAlias.Termino >= DateTime.Now)
												.Where(() => promocaoAlias.Codigo == codigoPromocao)
													.Where(() => produtoPromocaoAlias.Produto.Codigo == codigoProduto)
														.Select(Projections.RowCount()).SingleOrDefault<int>() > 0;
		}

		/// <summary>
		/// Like VerificarPromocaoProduto for any promotion, but Termino is compared with
		/// GetWithoutTime() of now instead of the full timestamp; true when at least one link row
		/// matches.
		/// </summary>
		public bool ProdutoEmOferta(string codigoProduto)
		{
			Promocao promocaoAlias = null;
			ProdutoPromocao produtoPromocaoAlias = null;

			return Session.QueryOver(() => promocaoAlias)
										.JoinAlias(() => promocaoAlias.Produtos, () => produtoPromocaoAlias)
											.Where(() => promocaoAlias.Inicio <= DateTime.Now && promocaoAlias.Termino >= DateTime.Now.GetWithoutTime())
												.Where(() => produtoPromocaoAlias.Produto.Codigo == codigoProduto)
													.Select(Projections.RowCount()).SingleOrDefault<int>() > 0;
		}
	}
}
