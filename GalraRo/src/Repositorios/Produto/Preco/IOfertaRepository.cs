/*
 * Repository contract for Oferta entities covering product offers: a paged offer list by filter,
 * price lookups returning a double, and boolean checks of whether a product is on offer. The price
 * and check calls come in a general form with flags and in named variants for stock, branch and
 * payment form, and most take optional sales area codes.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Produto.Contratos.Preco;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Produto.Preco
{
    [ObjectMap("OfertaRepository")]
    public interface IOfertaRepository : IRepositoryBase<Oferta>
    {
        PageMessage<Oferta> ListarOfertasProduto(FiltrosListarOfertasProdutoContract filtros);
        /// <summary>
        /// verificarEstoque is required; codigoFilial and the area list default to null and
        /// verificarFormaPagamento to false, so a call may pass just the product code and the stock
        /// flag.
        /// </summary>
        double ObterPrecoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false);
        double ObterPrecoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null);
        double ObterPrecoEmOfertaComEstoquePorFormaPagamento(string codigoProduto, IList<int> codigosAreasVenda = null);
        double ObterPrecoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null);
        double ObterPrecoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null);
        double ObterPrecoOfertaComEstoqueFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null);
        /// <summary>
        /// Same parameters and defaults as ObterPrecoEmOferta, but answers with a bool.
        /// </summary>
        bool ProdutoEmOferta(string codigoProduto, bool verificarEstoque, string codigoFilial = null, IList<int> codigosAreasVenda = null, bool verificarFormaPagamento = false);
        bool ProdutoEmOfertaComEstoque(string codigoProduto, IList<int> codigosAreasVenda = null);
        /// <summary>
        /// Unlike the other checks here, this one takes no sales area list.
        /// </summary>
        bool ProdutoEmOfertaComEstoqueFilial(string codigoProduto, string codigoFilial);
        bool ProdutoEmOfertaComEstoquePorFormaPagamento(string codigoProduto, IList<int> codigosAreasVenda = null);
        bool ProdutoEmOfertaSemEstoque(string codigoProduto, IList<int> codigosAreasVenda = null);
        bool ProdutoEmOfertaSemEstoqueComFilial(string codigoProduto, string codigoFilial, IList<int> codigosAreasVenda = null);
        bool ProdutoEmOfertaSemEstoqueSemFilial(string codigoProduto, IList<int> codigosAreasVenda = null);

        /// <summary>
        /// Unlike the other calls, this one takes the product code as an int, together with an int
        /// item code.
        /// </summary>
        Oferta ObterOfertaPorProdutoEItemOferta(int codigoProduto, int codigoItem);
    }
}
