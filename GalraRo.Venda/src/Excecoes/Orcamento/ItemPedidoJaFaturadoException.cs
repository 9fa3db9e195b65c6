/*
 * Domain error naming a product reported as already delivered; a null description concatenates as
 * empty text.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ItemPedidoJaFaturadoException : DomainLayerException
    {
        public ItemPedidoJaFaturadoException(string descricaoProduto) : base("Produto " + descricaoProduto + " já entregue")
        {
        }
    }
}
