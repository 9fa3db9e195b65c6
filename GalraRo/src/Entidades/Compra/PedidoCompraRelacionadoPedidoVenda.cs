/*
 * Plain record with no base class that pairs a PedidoCompra with one ItemPedido under its own
 * integer Codigo.
 */
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Compra;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Venda;

namespace GalraRo.Entidades.Compra
{
    public class PedidoCompraRelacionadoPedidoVenda
    {
        #region Propriedades
        public virtual int Codigo { get; set; }
        public virtual PedidoCompra Pedido { get; set; }
        public virtual ItemPedido ItemPedido { get; set; }
        #endregion
    }
}
