/*
 * Domain error naming an item that is waiting on a transfer process.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ProdutoEmTransitoException : DomainLayerException
    {
        public ProdutoEmTransitoException(string descricaoProduto) : base("Item " + descricaoProduto + " aguardando processo de transferência")
        {
        }
    }
}
