/*
 * Cancelled item of an order, persisted through its own repository, linking branch, original order
 * item, order and the cancellation header with product code, price, quantity and note.
 */
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Empresa;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class ItemCancelado : DomainBaseRepository<ItemCancelado, IItemCanceladoRepository>
    {
        #region Propriedades

        public virtual int Codigo { get; set; }

        public virtual string CodigoProduto { get; set; }

        public virtual Filial Filial { get; set; }

        public virtual ItemPedido ItemPedido { get; set; }

        public virtual string Observacao { get; set; }

        public virtual Pedido Pedido { get; set; }

        /// <summary>
        /// Header of the cancellation this item belongs to; PedidoCancelado also lists items in
        /// ItensCancelados.
        /// </summary>
        public virtual PedidoCancelado PedidoCancelado { get; set; }

        public virtual double Preco { get; set; }

        public virtual double Quantidade { get; set; }

        #endregion Propriedades

    }
}
