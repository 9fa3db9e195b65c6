/*
 * Extends IRepositoryBase for Pedido with checks on open orders per client, a paged open-orders
 * listing, the unified Orcamento numbers of a Pedido, and lookup by number.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("PedidoRepository")]
    public interface IPedidoRepository : IRepositoryBase<Pedido>
    {
        /// <summary>
        /// Takes a seller code to compare against, while
        /// PossuiPedidosEmAbertoParaMultiplosVendedores asks the same question per client without
        /// one.
        /// </summary>
        bool ExistemPedidosEmAbertoParaVendedorDiferente(int codigoCliente, string codigoVendedor);

        PageMessage<Pedido> ListarPedidosEmAberto(ListarPedidosEmAbertoContract filtros);

        bool PossuiPedidosEmAbertoParaMultiplosVendedores(int codigoCliente);

        IList<int> ListarOrcamentosUnificadosPorNumeroPedido(int numeroPedido);

        Pedido Obter(int numeroPedido);
    }
}
