using GalraRo.Cliente.Contratos;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    /// <summary>
    /// Repository for order items, resolved by the ObjectMap key "ItemPedidoRepository".
    /// </summary>
    [ObjectMap("ItemPedidoRepository")]
    public interface IItemPedidoRepository : IRepositoryBase<ItemPedido>
    {
        PageMessage<ItemPedidoContract> ListarComprasCliente(ListarComprasContract filtros);

        /// <summary>
        /// Filters one customer's items still awaiting delivery down to the given product codes.
        /// </summary>
        IList<ItemPedido> ListarPendentesEntregaPorClienteProdutos(int codigoCliente, IList<string> codigosProdutos);

        /// <summary>
        /// Returns a single page of the customer's latest purchases, sized by tamanhoPagina.
        /// </summary>
        PageMessage<ItemPedidoContract> ListarUltimasComprasCliente(int codigoCliente, int tamanhoPagina);

        /// <summary>
        /// Listar todos os itens pedidos pendente estoque
        /// </summary>
        IList<ItemPedido> ListarItensPendenteEstoque(int numeroPedido);

        /// <summary>
        /// Indica se o item do pedido está em transito
        /// </summary>
        /// <param name="codigoItem">Código do item do pedido</param>
        int ItemPedidoEmTransito(int codigoItem);
    }
}
