/*
 * Product queries exposed as a service, mostly thin wrappers that call static repositories on
 * Produto, ProdutoOrcamento, HistoricoPesquisa, ProdutoForaEstoque or CorProduto and map results
 * to contracts. A few methods enrich data first: product search pulls the filial from a budget,
 * stock rows get descriptions through ObterProduto, and reservation rows share one deposit stock
 * figure. Most wrappers return null when the repository returns null. The class keeps no instance
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Servicos.Spec;

namespace GalraRo.Orcamento.Dominio.Servicos
{
    [Serializable]
    public class ProdutoService :  IProdutoService
    {

        public Comum.Contratos.ProdutoContract ObterProduto(string id)
        {
            // Returns null when no product matches the id, otherwise the mapped contract.
            var response = Entidades.Produto.Repository.Obter(id);
            if (response == null)
                return null;

            return response.Transform<Comum.Contratos.ProdutoContract>();
        }


        public PageMessage<Comum.Contratos.ProdutoContract> PesquisarProdutos
            (Comum.Pesquisa.PesquisaProdutoContract pesquisa)
        {
            // When the search is tied to a budget, that budget's filial code is written into the
            // caller's search object before listing.
            if (!string.IsNullOrEmpty(pesquisa.IdentificadorOrcamento))
            {
                var orcamento = Entidades.Orcamento.Orcamento.Obter(pesquisa.IdentificadorOrcamento);
                pesquisa.CodigosFilialOrcamento = orcamento.CodigoFilial;
            }

            // The search is converted to the shared contract type only after the filial is set, so
            // the conversion carries that value to the ProdutoOrcamento repository.
            var pageMessage = Entidades.ProdutoOrcamento.Repository.ListarProdutos(pesquisa.Transform<GalraRo.Comum.Contratos.PesquisaProdutoContract>());
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<Comum.Contratos.ProdutoContract>>();

        }

        public PageMessage<Comum.Contratos.EstoqueContract> ConsultarEstoque
            (Comum.Pesquisa.PesquisaEstoqueContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.ConsultarEstoque(pesquisa);

            // Each stock row gets its Descricao from a separate ObterProduto call, so a page of 20
            // rows makes 20 extra product lookups.
            if (pageMessage.Entities.Any())
            {
                foreach (var estoque in pageMessage.Entities)
                {
                    estoque.Descricao = this.ObterProduto(estoque.Codigo).Descricao;
                }
            }

            return pageMessage.Transform<PageMessage<Comum.Contratos.EstoqueContract>>();

        }

        public PageMessage<Comum.Contratos.ProdutoContract> ConsultarAgregados(Comum.Pesquisa.PesquisaProdutoContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.ConsultarAgregados(pesquisa);
            if (pageMessage == null)
                return null;
            return pageMessage.Transform<PageMessage<Comum.Contratos.ProdutoContract>>();
        }

        public PageMessage<Comum.Contratos.ProdutoContract> ConsultarSimilares(Comum.Pesquisa.PesquisaProdutoContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.ConsultarSimilares(pesquisa);

            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<Comum.Contratos.ProdutoContract>>();

        }

        public PageMessage<ReservaProdutoContract> ConsultarReservasProduto(Comum.Pesquisa.PesquisaProdutoContract pesquisa)
        {
            // Deposit stock is read once for the product and filial in the search and copied onto
            // every reservation row; with 12.5 in stock and three rows, each row shows 12.5.
            var pageMessage = Entidades.Produto.Repository.ConsultarReservasProduto(pesquisa);
            var disponivel =Entidades.Produto.Repository
                .ConsultarEstoqueDeposito(pesquisa.Codigo, pesquisa.CodigoFilial);

            foreach (var reservaProdutoContract in pageMessage.Entities)
            {
                reservaProdutoContract.QuantidadeDeposito = disponivel;
            }
            return pageMessage.Transform<PageMessage<ReservaProdutoContract>>();
        }


        public PageMessage<Comum.Contratos.ClasseContract> PesquisarClasses(Comum.Pesquisa.PesquisaPadraoContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.PesquisarClasses(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<Comum.Contratos.ClasseContract>>();

        }

        public IList<Comum.Contratos.ClasseContract> ListarTodasClasses()
        {
            var classes = Entidades.Produto.Repository.ListarClasses();
            if (classes == null)
                return null;

            return classes.TransformList<Comum.Contratos.ClasseContract>();
        }

        /// <summary>
        /// Same delegation and null rule as FornecedorService.PesquisarFornecedor.
        /// </summary>
        public PageMessage<Comum.Contratos.FornecedorContract> PesquisarFornecedor(Comum.Pesquisa.PesquisaFornecedorContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.PesquisarFornecedor(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<Comum.Contratos.FornecedorContract>>();
        }

        public PageMessage<Comum.Contratos.PedidoFornecedorContract> ConsultarPedidoFornecedor(Comum.Pesquisa.PesquisaPedidoFornecedorContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.ConsultarPedidoFornecedor(pesquisa);
            if (pageMessage == null)
                return null;
            return pageMessage.Transform<PageMessage<Comum.Contratos.PedidoFornecedorContract>>();
        }
        public PageMessage<Comum.Contratos.PedidoClienteContract> ConsultarPedidoCliente(Comum.Pesquisa.PesquisaPedidoClienteContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.ConsultarPedidoCliente(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<Comum.Contratos.PedidoClienteContract>>();
        }

        /// <summary>
        /// The repository's double is returned directly, so there is no null case to handle.
        /// </summary>
        public double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial)
        {
            return Entidades.Produto.Repository.ConsultarEstoqueDeposito(codigoProduto, codigoFilial);
        }

        public IList<Comum.Contratos.SistemaTintometricoContract> ConsultarSistemaTintometrico()
        {
            var pageMessage = Entidades.Produto.Repository.ConsultarSistemaTintometrico();

            if (pageMessage == null)
                return null;

            return pageMessage.TransformList<Comum.Contratos.SistemaTintometricoContract>();
        }

        public IList<Comum.Contratos.DisponibilidadeContract> ConsultarDisponibilidade()
        {
            var disponibilidades = Entidades.Produto.Repository.ConsultarDisponibilidade();

            if (disponibilidades == null)
                return null;

            return disponibilidades.TransformList<Comum.Contratos.DisponibilidadeContract>();
        }

        public IList<Comum.Contratos.HistoricoPesquisaContract> ConsultarPesquisaProduto(int oidUsuario, int idFiltro)
        {
            // The history update runs before the read, so the returned list already includes the
            // filter just used; both calls use the product search type as an int.
            GalraRo.Dominio.Entidades.HistoricoPesquisa.Repository.AtualizaPesquisaProduto(oidUsuario, ((int) TipoPesquisa.Produto), idFiltro);
            var response = GalraRo.Dominio.Entidades.HistoricoPesquisa.Repository.ConsultarPesquisaProduto(oidUsuario, ((int) TipoPesquisa.Produto));
            
            if (response == null)
                return null;

            return response.TransformList<Comum.Contratos.HistoricoPesquisaContract>();
        }

        public IList<ProdutoForaEstoqueContract> ListarProdutosForaEstoque()
        {
            // A null list from the repository is returned as null; otherwise each item is mapped
            // to ProdutoForaEstoqueContract.
            var response = ProdutoForaEstoque.Repository.ListarProdutosForaEstoque();
            if (response == null)
                return null;

            return response.TransformList<ProdutoForaEstoqueContract>();
        }

        public PesquisarCorContract PesquisarCor(PesquisarCorContract filtros)
        {
            // The repository takes and returns the same contract type, so its result is returned
            // as-is, with no Transform.
            return CorProduto.Repository.ConsultarCores(filtros);
        }
    }
}
