/*
 * Repository contract for Produto entities and the data around them: paged queries over similar
 * products, reservations, aggregates, stock and client orders, each driven by a filter or search
 * contract, plus plain lists of classes, statuses, images, availability, tint systems and
 * out-of-stock products. Lookups take the product code as a string, and a few calls answer yes or
 * no or return a code string.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Estoque;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Estoque;
using System;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Produto
{
    [ObjectMap("ProdutoRepository")]
    public interface IProdutoRepository : IRepositoryBase<Entidades.Produto.Produto>
    {
        /// <summary>
        /// The optional tipoDestino Type defaults to null, so callers may omit it; the result is
        /// still a PageMessage of Produto.
        /// </summary>
        PageMessage<Entidades.Produto.Produto> Listar(FiltrosListarProdutosContract filtros, Type tipoDestino = null);
        PageMessage<ProdutoSimilar> ConsultarSimilares(FiltrosListarProdutosContract pesquisa);
        PageMessage<ReservaProduto> ConsultarReservasProduto(FiltrosListarProdutosContract pesquisa);
        PageMessage<ProdutoAgregado> ConsultarAgregados(FiltrosListarProdutosContract pesquisa);
        IList<Disponibilidade> ConsultarDisponibilidade();
        PageMessage<Entidades.Produto.Estoque.Estoque> ConsultarEstoque(FiltrosConsultarEstoqueContract pesquisa);
        double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial);
        IList<SistemaTintometrico> ConsultarSistemaTintometrico();
        PageMessage<PedidoCliente> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa);
        IList<Classe> ListarClasses();
        IList<StatusProduto> ListarStatusProdutos();
        /// <summary>
        /// This overload takes both a Produto and a product code string; the next one takes only
        /// the code.
        /// </summary>
        IList<ImagemProduto> ListarImagens(Entidades.Produto.Produto produto, string codigoProduto);
        IList<ImagemProduto> ListarImagens(string codigoProduto);
        Entidades.Produto.Produto Obter(string codigo);
        string PesquisarUltimoCodigo();
        bool ExisteImagem(string codigoProduto);
        IList<ProdutoForaEstoque> ListarProdutosForaEstoque();
        Entidades.Produto.Produto ObterProdutoForaEstoque(string codigoProduto);
        /// <summary>
        /// Takes and returns PesquisarCorContract, written fully qualified, so the filter and the
        /// result share one shape.
        /// </summary>
        GalraRo.Produto.Contratos.PesquisarCorContract ConsultarCores(GalraRo.Produto.Contratos.PesquisarCorContract filtros);
        PageMessage<Classe> PesquisarClasses(PesquisaPadraoContract pesquisa);
        IList<OutrasReferencias> ListarOutrasReferencias(string codigo);
        string ConsultarJaExisteOutraReferencia(string referencia, string codigoProduto);


    }
}
