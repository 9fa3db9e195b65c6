/*
 * Builds its message from product and load: Tinta and 12 give "Produto Tinta faz parte da carga
 * 12".
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ItemPedidoComCargaMontadaException : DomainLayerException
    {
        public ItemPedidoComCargaMontadaException(string descricaoProduto, int carga) : base("Produto " + descricaoProduto  + " faz parte da carga " + carga)
        {
        }
    }
}
