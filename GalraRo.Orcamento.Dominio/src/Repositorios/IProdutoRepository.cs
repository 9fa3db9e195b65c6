/*
 * Product queries and queries on related data, marked ObjectMap("ProdutoRepository"). Searches
 * take a contract object and return a PageMessage page, while reference lists such as classes,
 * tinting systems and availability options come back whole as an IList.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("ProdutoRepository")]
    public interface IProdutoRepository
    {
        Entidades.Produto Obter(string codigo);

        PageMessage<Entidades.Produto> PesquisarProdutos(PesquisaProdutoContract pesquisa);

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
        /// These two calls take plain codes rather than a contract: one returns the technical text
        /// for a single product, and the other returns one product's depot stock at one branch as a
        /// double.
        /// </summary>
        string ConsultarTextoTecnico(string codigoProduto);

        double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial);

        IList<SistemaTintometrico> ConsultarSistemaTintometrico();

        IList<Disponibilidade> ConsultarDisponibilidade();
    }
}
