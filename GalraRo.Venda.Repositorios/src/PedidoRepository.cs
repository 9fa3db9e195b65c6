/*
 * Runs NHibernate QueryOver queries on sales orders through the Session inherited from
 * RepositoryBase. Three of the queries share a base: leave out certain order situations, require
 * at least one item that still has quantity left to deliver, and apply the same client-code rule.
 * After that they differ: two count distinct seller codes to return a boolean, and one adds
 * optional filters and returns a page. The last two methods are plain lookups by order number.
 */
using GalraRo.Comum;
using GalraRo.Data.NHibernate;
using GalraRo.Comum.Contratos;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Venda.Repositorios
{
    /// <summary>
    /// Implementação do repositório de <see cref="Pedido"/>
    /// </summary>
    [NHibernateRepository]
    public class PedidoRepository : RepositoryBase<Pedido>, IPedidoRepository
    {
        /// <summary>
        /// Verifica se existem pedidos em aberto do cliente, criados nos últimos 30 dias, com vendedor diferente do informado
        /// </summary>
        /// <param name="codigoCliente">Código do cliente</param>
        /// <param name="codigoVendedor">Código do vendedor logado</param>
        /// <returns>Verdadeiro caso existam pedidos em aberto para outro vendedor, falso caso contrario</returns>
        public bool ExistemPedidosEmAbertoParaVendedorDiferente(int codigoCliente, string codigoVendedor)
        {
            // QueryOver resolves these aliases from the lambdas, so they stay null and serve only
            // to name the order and item in the expressions.
            Pedido pedidoAlias = null;
            ItemPedido itemPedidoAlias = null;

            var dataInicial = DateTime.Now.AddDays(-30);
            // Drops the time of day so the window starts at midnight: if run at 15:20, the bound
            // is 00:00 thirty days earlier.
            dataInicial = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day);

            // The correlated subquery keeps an order only if one of its items, matched by order
            // number, has QuantidadeRestanteEntrega above zero.
            var queryPedidoSql =
                    Session.QueryOver(() => pedidoAlias)
                          .Where(() => pedidoAlias.Vendedor.Codigo != codigoVendedor)
                          .Where(() => pedidoAlias.DataCriacao >= dataInicial)
                          .WhereRestrictionOn(() => pedidoAlias.Situacao)
                          .Not.IsInG(new List<SituacaoVenda>()
                {
                    SituacaoVenda.ApenasOrcandoNaoFazReservaEstoque,
                    SituacaoVenda.NaoAprovado,
                    SituacaoVenda.Faturado
                })
                .WithSubquery.WhereExists(
                    QueryOver.Of<ItemPedido>(() => itemPedidoAlias)
                                .Where(() => itemPedidoAlias.Pedido.Numero == pedidoAlias.Numero)
                                .Where(() => itemPedidoAlias.QuantidadeRestanteEntrega > 0)
                                .Select(Projections.Property(() => itemPedidoAlias.Codigo)));

            // A client code of 7 or less does not pick one client; the query then takes every
            // client whose code is above 7.
            if (codigoCliente > 7)
                queryPedidoSql.Where(() => pedidoAlias.Cliente.Codigo == codigoCliente);
            else
                queryPedidoSql.Where(() => pedidoAlias.Cliente.Codigo > 7);

            // Counts distinct seller codes among the matching orders, and SingleOrDefault<int>
            // reads that single count, so any count above zero means an open order exists for
            // another seller.
            var qtdOrcamentos = queryPedidoSql.Select(Projections.CountDistinct(() => pedidoAlias.Vendedor.Codigo)).SingleOrDefault<int>();
            return qtdOrcamentos > 0;
        }

        /// <summary>
        /// Obtém uma listagem paginada de pedidos em aberto
        /// </summary>
        /// <param name="filtros">Filtros a serem filtrados na consulta dos pedidos em aberto</param>
        /// <returns>Listagem de pedidos em aberto paginados de acordo com os filtros informados</returns>
        public PageMessage<Pedido> ListarPedidosEmAberto(ListarPedidosEmAbertoContract filtros)
        {
            Pedido pedidoAlias = null;
            ItemPedido itemPedidoAlias = null;

            // Uses the same situation exclusion and open-item subquery as the check above, without
            // the seller and 30-day conditions.
            var queryPedidoSql =
                    Session.QueryOver(() => pedidoAlias)
                          .WhereRestrictionOn(() => pedidoAlias.Situacao)
                          .Not.IsInG(new List<SituacaoVenda>()
                {
                    SituacaoVenda.ApenasOrcandoNaoFazReservaEstoque,
                    SituacaoVenda.NaoAprovado,
                    SituacaoVenda.Faturado
                }).WithSubquery.WhereExists(
                    QueryOver.Of<ItemPedido>(() => itemPedidoAlias)
                            .Where(() => itemPedidoAlias.Pedido.Numero == pedidoAlias.Numero)
                            .Where(() => itemPedidoAlias.QuantidadeRestanteEntrega > 0)
                            .Select(Projections.Property(() => itemPedidoAlias.Codigo)));

            // Where adds to the same query object, so the return value is not kept in these
            // conditional filters.
            if (filtros.CodigoCliente > 7)
                queryPedidoSql.Where(() => pedidoAlias.Cliente.Codigo == filtros.CodigoCliente);
            else
                queryPedidoSql.Where(() => pedidoAlias.Cliente.Codigo > 7);

            // A null or empty branch code leaves all branches in the result.
            if (!string.IsNullOrEmpty(filtros.CodigoFilial))
                queryPedidoSql.Where(() => pedidoAlias.Filial.Codigo == filtros.CodigoFilial);

            if (filtros.DataInicial.HasValue)
                queryPedidoSql.Where(() => pedidoAlias.DataCriacao >= filtros.DataInicial.Value);

            // Adding a day less one second makes the end date inclusive: a DataFinal at midnight
            // admits orders created up to 23:59:59 that day.
            if (filtros.DataFinal.HasValue)
                queryPedidoSql.Where(() => pedidoAlias.DataCriacao <= filtros.DataFinal.Value.AddDays(1).AddSeconds(-1));

            // OrderBy only yields a builder; Desc returns the query, hence the reassignment, so
            // the newest order numbers come first.
            queryPedidoSql = queryPedidoSql.OrderBy(() => pedidoAlias.Numero).Desc;

            // The page number and size from the filters go straight to Page, which runs the query
            // for that page.
            return queryPedidoSql.Page(new PageMessage()
            {
                ActualPage = filtros.NumeroPagina,
                PageSize = filtros.TamanhoPagina
            });
        }

        /// <summary>
        /// Verifica se existem pedidos em aberto do cliente em um ou mais vendedor
        /// </summary>
        /// <param name="codigoCliente">Código do cliente</param>
        /// <returns>Verdadeiro caso existam pedidos em aberto, falso caso contrario</returns>
        public bool PossuiPedidosEmAbertoParaMultiplosVendedores(int codigoCliente)
        {
            Pedido pedidoAlias = null;
            ItemPedido itemPedidoAlias = null;

            // Excludes only two situations, so unlike the other queries here, invoiced orders with
            // open items are counted.
            var queryPedidoSql =
                    Session.QueryOver(() => pedidoAlias)
                          .WhereRestrictionOn(() => pedidoAlias.Situacao)
                          .Not.IsInG(new List<SituacaoVenda>()
                            {
                                SituacaoVenda.ApenasOrcandoNaoFazReservaEstoque,
                                SituacaoVenda.NaoAprovado
                            })
                        .WithSubquery.WhereExists(
                            QueryOver.Of<ItemPedido>(() => itemPedidoAlias)
                                        .Where(() => itemPedidoAlias.Pedido.Numero == pedidoAlias.Numero)
                                        .Where(() => itemPedidoAlias.QuantidadeRestanteEntrega > 0)
                                        .Select(Projections.Property(() => itemPedidoAlias.Codigo)));

            if (codigoCliente > 7)
                queryPedidoSql.Where(() => pedidoAlias.Cliente.Codigo == codigoCliente);
            else
                queryPedidoSql.Where(() => pedidoAlias.Cliente.Codigo > 7);

            // Counts distinct seller codes for the client's open orders, so the result is true
            // when at least one seller is found.
            var qtdOrcamentos = queryPedidoSql.Select(Projections.CountDistinct(() => pedidoAlias.Vendedor.Codigo)).SingleOrDefault<int>();
            return qtdOrcamentos > 0;
        }

        /// <summary>
        /// Obtém os orçamentos unificados que geraram o pedido
        /// </summary>
        /// <param name="numeroPedido">Número do pedido a ser pesquisado os orçamentos pais</param>
        /// <returns>Coleção de pedidos que deram origem ao pedido atual</returns>
        public IList<int> ListarOrcamentosUnificadosPorNumeroPedido(int numeroPedido)
        {
            Pedido pedidoAlias = null;

            // Returns the numbers of orders whose NumeroPedidoGerado points at the given order, or
            // an empty list when no order was merged into it.
            var numerosPedidos =
                Session.QueryOver(() => pedidoAlias)
                        .Where(() => pedidoAlias.NumeroPedidoGerado == numeroPedido)
                        .Select(Projections.Property(() => pedidoAlias.Numero))
                        .List<int>();

            return numerosPedidos;
        }
        /// <summary>
        /// Finds an order by its number; SingleOrDefault gives null when none matches and throws if
        /// more than one row matches.
        /// </summary>
        public Pedido Obter(int numeroPedido)
        {
            Pedido pedidoAlias = null;
            return Session.QueryOver(() => pedidoAlias).Where(() => pedidoAlias.Numero == numeroPedido).SingleOrDefault();
        }
    }
}
