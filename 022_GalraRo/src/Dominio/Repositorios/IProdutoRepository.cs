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
        Produto Obter(string codigo);

        /// <summary>
        /// Results are paged through PageMessage. tipoDestino is optional and defaults to null.
        /// </summary>
        PageMessage<Produto> ListarProdutos(PesquisaProdutoContract pesquisa, Type tipoDestino = null);

        PageMessage<Estoque> ConsultarEstoque(PesquisaEstoqueContract pesquisa);

        PageMessage<Produto> ConsultarAgregados(PesquisaProdutoContract pesquisa);

        PageMessage<Produto> ConsultarSimilares(PesquisaProdutoContract pesquisa);

        PageMessage<ReservaProduto> ConsultarReservasProduto(PesquisaProdutoContract pesquisa);

        PageMessage<Classe> PesquisarClasses(PesquisaPadraoContract pesquisa);

        IList<Classe> ListarClasses();

        PageMessage<Fornecedor> PesquisarFornecedor(PesquisaFornecedorContract pesquisa);

        PageMessage<PedidoFornecedor> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa);

        PageMessage<PedidoCliente> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa);

        /// <summary>
        /// Returns the stock quantity as a double for one product at one branch.
        /// </summary>
        double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial);

        IList<SistemaTintometrico> ConsultarSistemaTintometrico();

        IList<Disponibilidade> ConsultarDisponibilidade();

        IList<ProdutoForaEstoque> ListarProdutosForaEstoque();

        Produto ObterProdutoForaEstoque(string codigoProduto);

        PesquisarCorContract ConsultarCores(PesquisarCorContract filtros);

        /// <summary>
        /// Takes both a product and a product code. The overload below takes only the code.
        /// </summary>
        IList<ImagemProduto> ListarImagens (Produto produto, string codigoProduto);

        IList<ImagemProduto> ListarImagens(string codigoProduto);

         bool ExisteImagem(string codigoProduto);
    }
}
