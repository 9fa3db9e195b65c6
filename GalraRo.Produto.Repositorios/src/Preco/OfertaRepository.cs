/*
 * Queries Oferta records with NHibernate QueryOver to list a product's offers, read its offer
 * price and test whether it is on offer. ObterPrecoEmOferta and ProdutoEmOferta build the same
 * filter chain (product, validity window, optional stock, sales-area, branch and payment-form
 * restrictions) and differ in projecting a price or a row count. The thin wrappers fix those flags
 * to named combinations, and every query runs on the inherited Session.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Produto.Repositorios.Preco
{
	public class OfertaRepository : RepositoryBase<Oferta>, IOfertaRepository
	{
		/// <summary>
		/// Keeps offers whose DataFinal is null or not before GetWithoutTime() of the current time,
		/// so open-ended offers are listed; the transformer drops repeated Oferta roots.
		/// </summary>
		public PageMessage<Oferta> ListarOfertasProduto(Contratos.Preco.FiltrosListarOfertasProdutoContract filtros)
		{
			Oferta ofertaAlias = null;

			return Session.QueryOver(() => ofertaAlias)
					.Where(() => ofertaAlias.Produto.Codigo == filtros.CodigoProduto)
					.And(Restrictions.Or(Restrictions.IsNull(Projections.Property(() => ofertaAlias.DataFinal)),
										 Restrictions.Where(() => ofertaAlias.DataFinal >= DateTime.Now.GetWithoutTime())))
					.TransformUsing(new DistinctRootEntityResultTransformer())
					.Page(new PageMessage
					{
						ActualPage = filtros.NumeroPagina,
						PageSize = filtros.TamanhoPagina				
					});
		}

		/// <summary>
		/// Returns the first matching price, or 0 when nothing matches, since
		/// SingleOrDefault&lt;double&gt; yields default(double); prices of zero or less are
		/// filtered out, so 0 means no usable offer.
		/// </summary>
		public double ObterPrecoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false)
		{
			Oferta o = null;
			OfertaFilial of = null;
			FormaPagamento fp = null;
			Filial f = null;

			// Both ends of the window use the full current timestamp, and a null DataFinal fails
			// the SQL comparison, so open-ended offers are excluded here.
			var c = Session.QueryOver(() => o)
				.Where(() => o.Produto.Codigo == codigoProduto && o.DataInicial <= DateTime.Now && o.DataFinal >= DateTime.Now);

			if (verificarEstoque)
				c.Where(() => o.QuantidadeDisponivel > 0);

			// A null or empty list leaves sales areas unrestricted.
			if (codigosAreasVenda != null && codigosAreasVenda.Any())
				c.WhereRestrictionOn(q => q.AreaVenda.Codigo).IsInG(codigosAreasVenda);

			// With a branch code the price comes from that branch's OfertaFilial row: offer Preco
			// 10 with branch price 8 returns 8, and a branch price of 0 drops the offer.
			if (!String.IsNullOrEmpty(codigoFilial))
			{
				c.JoinAlias(() => o.OfertasFiliais, () => of)
					.JoinAlias(() => of.Filial, () => f)
						.Where(() => f.Codigo == codigoFilial && of.Preco > 0)
							.Select(Projections.Property(() => of.Preco));
			}
			else
			{
				c.Where(() => o.Preco > 0)
					.Select(Projections.Property(() => o.Preco));
			}


			// JoinAlias is an inner join, so only offers with at least one payment form remain; no
			// specific form is required.
			if (verificarFormaPagamento)
				c.JoinAlias(() => o.FormasPagamento, () => fp);


			// Several matching offers give one row without error, but no ordering is set, so which
			// one is not fixed.
			return c.Take(1).SingleOrDefault<double>();

		}

		public double ObterPrecoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, true, null, codigosAreasVenda);
		}

		public double ObterPrecoEmOfertaComEstoquePorFormaPagamento(string codigoProduto,
			IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, true, null, codigosAreasVenda, true);
		}

		public double ObterPrecoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial,
			IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, false, codigoFilial, codigosAreasVenda);
		}

		public double ObterPrecoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, false, null, codigosAreasVenda);
		}

		public double ObterPrecoOfertaComEstoqueFilial(string codigoProduto, string codigoFilial,
			IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, true, codigoFilial);
		}

		/// <summary>
		/// Same filters as ObterPrecoEmOferta, but counts matching rows and returns true when the
		/// count is above zero.
		/// </summary>
		public bool ProdutoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false)
		{

			Oferta o = null;
			OfertaFilial of = null;
			FormaPagamento fp = null;
			Filial f = null;

			var c = Session.QueryOver(() => o)
				.Where(() => o.Produto.Codigo == codigoProduto && o.DataInicial <= DateTime.Now && o.DataFinal >= DateTime.Now);


			if (verificarEstoque)
				c.Where(() => o.QuantidadeDisponivel > 0);


			// Here the area filter needs a nonzero code: a list like {0} leaves areas
			// unrestricted, while ObterPrecoEmOferta would filter on it.
			if (codigosAreasVenda != null && codigosAreasVenda.Any(a => a != 0))
				c.WhereRestrictionOn(q => q.AreaVenda.Codigo).IsInG(codigosAreasVenda);
			

			if (!String.IsNullOrEmpty(codigoFilial))
			{
				c.JoinAlias(() => o.OfertasFiliais, () => of)
					.JoinAlias(() => of.Filial, () => f)
						.Where(() => f.Codigo == codigoFilial && of.Preco > 0);
			}
			else
			{
				c.Where(() => o.Preco > 0);
			}

			if (verificarFormaPagamento)
				c.JoinAlias(() => o.FormasPagamento, () => fp);

			return c.Select(Projections.RowCount()).SingleOrDefault<int>() > 0;

		}

		public bool ProdutoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, true, null, codigosAreasVenda);
		}

		public bool ProdutoEmOfertaComEstoqueFilial(string codigoProduto, string codigoFilial)
		{
			return ProdutoEmOferta(codigoProduto, true, codigoFilial);
		}

		public bool ProdutoEmOfertaComEstoquePorFormaPagamento(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, true, null, codigosAreasVenda, true);
		}

		public bool ProdutoEmOfertaSemEstoque(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, false, null, codigosAreasVenda);
		}

		public bool ProdutoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, false, codigoFilial, codigosAreasVenda);
		}

		public bool ProdutoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, false, null, codigosAreasVenda);
		}

		/// <summary>
		/// SingleOrDefault returns null when nothing matches and throws when more than one offer
		/// matches.
		/// </summary>
		public Oferta ObterOfertaPorProdutoEItemOferta(int codigoProduto, int codigoItem)
		{
			Oferta ofertaAlias = null;

			return Session.QueryOver(() => ofertaAlias)
				.Where(() => ofertaAlias.CodigoProduto == codigoProduto)
				.Where(() => ofertaAlias.CodigoItem == codigoItem)
				.SingleOrDefault();

		}
	}
}
