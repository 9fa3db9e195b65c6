/*
 * Offer queries for a product: boolean checks of whether it is on offer, and double lookups of its
 * offer price. Each family has one general method plus variants whose names fix stock, branch,
 * sales-area or payment-method conditions. Optional branch codes and sales-area lists default to
 * null.
 */
using System.Collections;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("OfertaRepository")]
    public interface IOfertaRepository : IRepositoryBase<Oferta>
    {
        /// <summary>
        /// General form whose flags and optional filters take as parameters the conditions the
        /// named variants fix in their names. verificarEstoque is required; verificarFormaPagamento
        /// defaults to false.
        /// </summary>
        bool ProdutoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false);
        bool ProdutoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null);
        bool ProdutoEmOfertaSemEstoque(string codigoProduto, IList<int> codigosAreasVenda = null);
        bool ProdutoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null);
        bool ProdutoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null);
        /// <summary>
        /// The only offer check without a sales-area list; it takes a required branch code instead.
        /// </summary>
        bool ProdutoEmOfertaComEstoqueFilial(string codigoProduto, string codigoFilial);
        bool ProdutoEmOfertaComEstoquePorFormaPagamento(string codigoProduto, IList<int> codigosAreasVenda = null);
        /// <summary>
        /// Price counterpart of ProdutoEmOferta with the same parameter list. The double return
        /// type leaves the value for a product not on offer to the implementation.
        /// </summary>
        double ObterPrecoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false); 
        double ObterPrecoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null);
        double ObterPrecoOfertaComEstoqueFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null);
        double ObterPrecoEmOfertaComEstoquePorFormaPagamento(string codigoProduto, IList<int> codigosAreasVenda = null);
        double ObterPrecoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null);
        double ObterPrecoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null);
    }
}
