/*
 * Domain error saying a colourant product cannot be marked or unmarked for cancellation; that must
 * be done on the base product.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ProdutoTipoCoranteException : DomainLayerException
    {
        public ProdutoTipoCoranteException() : base("Não é permitido marcar ou desmarcar para cancelamento um produto do tipo corante. Faça essa operação no produto do tipo base.")
        {
        }
    }
}
