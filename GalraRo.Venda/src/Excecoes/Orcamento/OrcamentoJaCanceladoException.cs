/*
 * Domain error with a fixed message saying the quote is already cancelled.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class OrcamentoJaCanceladoException : DomainLayerException
    {
        public OrcamentoJaCanceladoException() : base("Orçamento já cancelado.")
        {
        }
    }
}
