/*
 * Builds its message from product and purchase order number. For Tinta and 45, it says Tinta
 * cannot be cancelled because it is linked to purchase order 45, and asks purchasing to remove the
 * link.
 */
using GalraRo.Core.Exceptions;
using System;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ProdutoComEncomendaRelacionadaException : DomainLayerException
    {
        public ProdutoComEncomendaRelacionadaException(String produto, int numeroPedidoCompra)
        : base("O produto " + produto + " não pode ser cancelado, pois está vinculado ao pedido de compra " + numeroPedidoCompra + ". Solicite ao setor de compras a retirada do vínculo.")
        {
        }
    }
}
