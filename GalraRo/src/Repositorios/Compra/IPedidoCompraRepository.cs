/*
 * Declares PedidoCompra storage with one extra query that returns the int order number for an item
 * code.
 */
using GalraRo.Core;
using GalraRo.Entidades.Compra;
using GalraRo.Fornecedor.Contratos;
using GalraRo.Data;

namespace GalraRo.Repositorios.Compra
{
    [ObjectMap("PedidoCompraRepository")]
    public interface IPedidoCompraRepository : IRepositoryBase<GalraRo.Entidades.Compra.PedidoCompra>
    {
        int ObterNumeroPedidoCompraPorItem(int codigoItem);
    }
}
