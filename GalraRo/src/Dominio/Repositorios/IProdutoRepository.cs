/*
 * Product queries. Single lookups by code, and paged searches that take a search contract and
 * return a PageMessage for stock, aggregates, similar products, reservations, classes, suppliers,
 * and supplier and customer orders. Unpaged lists of classes, tint systems, availability and
 * out-of-stock items, and image lookups for a product code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("ProdutoRepository")]
    public interface IProdutoRepository
    {
        Entidades.Produto Obter(string codigo);

        /// <summary>
        /// tipoDestino is an optional System.Type passed alongside the search and defaults to null.
        /// </summary>
        PageMessage<Entidades.Produto> ListarProdutos(PesquisaProdutoContract pesquisa, Type tipoDestino = null);

        PageMessage<Estoque> ConsultarEstoque(PesquisaEstoqueContract pesquisa);

        PageMessage<Entidades.Produto> ConsultarAgregados(PesquisaProdutoContract pesquisa);

        PageMessage<Entidades.Produto> ConsultarSimilares(PesquisaProdutoContract pesquisa);

        PageMessage<ReservaProduto> ConsultarReservasProduto(PesquisaProdutoContract pesquisa);

        PageMessage<Classe> PesquisarClasses(PesquisaPadraoContract pesquisa);

        IList<Classe> ListarClasses();

        PageMessage<Entidades.Fornecedor> PesquisarFornecedor(PesquisaFornecedorContract pesquisa);

        PageMessage<PedidoFornecedor> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa);

        PageMessage<PedidoCliente> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa);

        /// <summary>
        /// Returns one double quantity for a product in a branch, not a paged result.
        /// </summary>
        double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial);

        IList<SistemaTintometrico> ConsultarSistemaTintometrico();

        IList<Disponibilidade> ConsultarDisponibilidade();

        IList<ProdutoForaEstoque> ListarProdutosForaEstoque();

        Entidades.Produto ObterProdutoForaEstoque(string codigoProduto);

        /// <summary>
        /// Unlike the other searches, takes the filter contract and returns that same contract type
        /// instead of a PageMessage.
        /// </summary>
        PesquisarCorContract ConsultarCores(PesquisarCorContract filtros);

        /// <summary>
        /// One overload takes both the product entity and a code, the next only the code;
        /// ExisteImagem gives a yes/no answer for a code.
        /// </summary>
        IList<ImagemProduto> ListarImagens (Entidades.Produto produto, string codigoProduto);

        IList<ImagemProduto> ListarImagens(string codigoProduto);

         bool ExisteImagem(string codigoProduto);
    }
}
