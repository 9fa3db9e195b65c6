using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorio.NH
{
	/// <summary>
	/// Classe de comunicação com o NHibernate para Ofertas.
	/// </summary>
	public class OfertaRepository : RepositoryBase<Oferta>, IOfertaRepository
	{
		/// <summary>
		/// Verifica se um produto está em oferta e o estoque de referência.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <param name="verificarEstoque">Verificar se o produto tem estoque na oferta.</param>
		/// <param name="codigoFilial">Código da Filial.</param>
		/// <returns>True caso o produto esteja em oferta, caso contrário, False.</returns>
		public bool ProdutoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false)
		{
			Oferta ofertaAlias = null;
			OfertaFilial ofertaFilialAlias = null;
			FormaPagamento formaPagamentoAlias = null;

            // Only offers whose date range contains the current moment count; both ends are
            // inclusive.
            var query = Session.QueryOver(() => ofertaAlias)
				.Where(() => ofertaAlias.Produto.Codigo == codigoProduto && ofertaAlias.DataInicial <= DateTime.Now && ofertaAlias.DataFinal >= DateTime.Now);

            // With stock checking on, offers with zero available quantity are excluded.
            if (verificarEstoque)
			{
				query.Where(() => ofertaAlias.QuantidadeDisponivel > 0);
			}

			// A null or empty list applies no sales-area filter, so offers in every area count.
			if (codigosAreasVenda != null && codigosAreasVenda.Any())
			{
				query.WhereRestrictionOn(q => q.AreaVenda.Codigo).IsInG(codigosAreasVenda.ToList());
			}
			
			// With a branch, the branch-specific price must be positive; without one, the offer's
			// own price must be positive. An empty branch code behaves like null.
			if (!string.IsNullOrEmpty(codigoFilial))
			{
				query.JoinAlias(() => ofertaAlias.OfertasFiliais, () => ofertaFilialAlias)
				.Where(() => ofertaFilialAlias.CodigoFilial == codigoFilial && ofertaFilialAlias.Preco > 0);
			}
			else
			{
				query.Where(() => ofertaAlias.Preco > 0);
			}

			// Inner join: only offers with at least one payment method remain. Several methods, or
			// several branch rows, multiply rows, but the count is only compared with zero.
			if (verificarFormaPagamento)
			{
				query.JoinAlias(() => ofertaAlias.FormasPagamento, () => formaPagamentoAlias);
			}

			// Counts matching rows in the database, so no offer entities are loaded.
			return query
				.Select(Projections.RowCount())
				.SingleOrDefault<int>() > 0;
		}

		/// <summary>
		/// Verifica se um produto está em oferta e com estoque.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <returns>True caso o produto esteja em oferta, caso contrário, False.</returns>
		public bool ProdutoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, true, null, codigosAreasVenda, false);
		}

		/// <summary>
		/// Verifica se um produto está em oferta e sem estoque.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <returns>True caso o produto esteja em oferta, caso contrário, False.</returns>
		public bool ProdutoEmOfertaSemEstoque(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, false, null, codigosAreasVenda, false);
		}

		/// <summary>
		/// Verifica se um produto está em oferta e sem estoque.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <param name="codigoFilial">Código da Filial.</param>
		/// <returns>True caso o produto esteja em oferta, caso contrário, False.</returns>
		public bool ProdutoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, false, codigoFilial, codigosAreasVenda, false);
		}

		/// <summary>
		/// Verifica se um produto está em oferta e sem estoque.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <returns>True caso o produto esteja em oferta, caso contrário, False.</returns>
		public bool ProdutoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, false, null, codigosAreasVenda, false);
		}

		/// <summary>
		/// Verifica se um produto está em oferta e com estoque.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <param name="codigoFilial">Código da Filial.</param>
		/// <returns>True caso o produto esteja em oferta, caso contrário, False.</returns>
		public bool ProdutoEmOfertaComEstoqueFilial(string codigoProduto, string codigoFilial)
		{
			// Sales areas are not passed, so any sales area qualifies.
			return ProdutoEmOferta(codigoProduto, true, codigoFilial);
		}

        /// <summary>
        /// Verifica se um produto está em oferta e com estoque por forma de pagamento.
        /// </summary>
        /// <param name="codigoProduto">Código do produto.</param>
        /// <returns>True caso o produto esteja em oferta, caso contrário, False.</returns>
        public bool ProdutoEmOfertaComEstoquePorFormaPagamento(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ProdutoEmOferta(codigoProduto, true, null, codigosAreasVenda, true);
		}

		/// <summary>
		/// Obtêm o valor do produto em oferta.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <param name="verificarEstoque">Verificar se o produto tem estoque na oferta.</param>
		/// <param name="codigoFilial">Código da Filial.</param>
		/// <param name="codigosAreasVenda">Lista de códigos de áreas de venda.</param>
		/// <returns>Valor do produto em oferta.</returns>
		public double ObterPrecoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false)
		{
			Oferta ofertaAlias = null;
			OfertaFilial ofertaFilialAlias = null;
			FormaPagamento formaPagamentoAlias = null;

            // Same filters as ProdutoEmOferta, but projects the price: the branch price when a
            // branch is given, otherwise the offer price.
            var query = Session.QueryOver(() => ofertaAlias)
				.Where(() => ofertaAlias.Produto.Codigo == codigoProduto && ofertaAlias.DataInicial <= DateTime.Now && ofertaAlias.DataFinal >= DateTime.Now);

			if (verificarEstoque)
			{
				query.Where(() => ofertaAlias.QuantidadeDisponivel > 0);
			}

			if (codigosAreasVenda != null && codigosAreasVenda.Any())
			{
				query.WhereRestrictionOn(q => q.AreaVenda.Codigo).IsInG(codigosAreasVenda.ToList());
			}
			
			if (!string.IsNullOrEmpty(codigoFilial))
			{
				query.JoinAlias(() => ofertaAlias.OfertasFiliais, () => ofertaFilialAlias)
				.Where(() => ofertaFilialAlias.CodigoFilial == codigoFilial && ofertaFilialAlias.Preco > 0)
				.Select(Projections.Property(() => ofertaFilialAlias.Preco));
			}
			else
			{
                query.Where(() => ofertaAlias.Preco > 0)
                    .Select(Projections.Property(() => ofertaAlias.Preco));
			}

			// Join applied after the projection; it still narrows rows to offers having a payment
			// method.
			if (verificarFormaPagamento)
			{
				query.JoinAlias(() => ofertaAlias.FormasPagamento, () => formaPagamentoAlias);
			}

			// With several matching offers, Take(1) without ordering returns any one of their
			// prices. No match yields 0, so 0 means not on offer.
			return query
				.Take(1)
				.SingleOrDefault<double>();
		}

		/// <summary>
		/// Obtêm o valor do produto em oferta.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <param name="codigoFilial">Código da Filial.</param>
		/// <param name="codigosAreasVenda">Lista de códigos de áreas de venda.</param>
		/// <returns>Valor do produto em oferta.</returns>
		public double ObterPrecoOfertaComEstoqueFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null)
		{
			// The codigosAreasVenda argument is forwarded, so the price respects sales areas.
			return ObterPrecoEmOferta(codigoProduto, true, codigoFilial, codigosAreasVenda);
		}

        /// <summary>
		/// Obtêm o valor do produto em oferta.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <param name="codigosAreasVenda">Lista de códigos de áreas de venda.</param>
		/// <returns>Valor do produto em oferta.</returns>
		public double ObterPrecoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null)
        {
            return ObterPrecoEmOferta(codigoProduto, true, null, codigosAreasVenda);
        }

        /// <summary>
		/// Obtêm o valor do produto em oferta.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <returns>Valor do produto em oferta.</returns>
		public double ObterPrecoEmOfertaComEstoquePorFormaPagamento(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, true, null, codigosAreasVenda, true);
		}

		/// <summary>
		/// Obtêm o valor do produto em oferta sem verificar estoque.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <param name="codigoFilial">Código da Filial.</param>
		/// <returns>Valor do produto em oferta.</returns>
		public double ObterPrecoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, false, codigoFilial, codigosAreasVenda);
		}

		/// <summary>
		/// Obtêm o valor do produto em oferta sem verificar estoque.
		/// </summary>
		/// <param name="codigoProduto">Código do produto.</param>
		/// <returns>Valor do produto em oferta.</returns>
		public double ObterPrecoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null)
		{
			return ObterPrecoEmOferta(codigoProduto, false, null, codigosAreasVenda);
		}
	}
}
