/*
 * Domain error with a fixed message saying a consolidated receivable exists.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ContasAReceberConsolidadaException : DomainLayerException
    {
        public ContasAReceberConsolidadaException() : base("Existe conta a receber consolidada")
        {
        }
    }
}
