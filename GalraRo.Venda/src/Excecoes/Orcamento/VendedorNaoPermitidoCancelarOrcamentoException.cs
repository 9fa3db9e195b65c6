/*
 * Domain error with a fixed message saying the operation is not allowed.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class VendedorNaoPermitidoCancelarOrcamentoException : DomainLayerException
    {
        public VendedorNaoPermitidoCancelarOrcamentoException() : base("Operação não permitida")
        {
        }
    }
}
