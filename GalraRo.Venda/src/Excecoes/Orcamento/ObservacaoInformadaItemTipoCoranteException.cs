/*
 * Domain error saying notes on tinting-system products may be given only on the base product.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ObservacaoInformadaItemTipoCoranteException : DomainLayerException
    {
        public ObservacaoInformadaItemTipoCoranteException() : base("A observação dos produtos do sistema tintométrico deve ser informada apenas na base.")
        {
        }
    }
}
