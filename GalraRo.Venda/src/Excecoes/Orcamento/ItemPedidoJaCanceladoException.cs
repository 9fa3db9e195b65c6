/*
 * Domain error naming an already cancelled product; a null description concatenates as empty text.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ItemPedidoJaCanceladoException : DomainLayerException
    {
        public ItemPedidoJaCanceladoException(string descricaoProduto) : base("Produto " + descricaoProduto + " já cancelado")
        {
        }
    }
}
