/*
 * Domain error with a fixed message saying the date falls outside the valid accounting period.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ExistePlanoDeContasForaPeriodoContabilException : DomainLayerException
    {
        public ExistePlanoDeContasForaPeriodoContabilException() : base("Data fora do período válido para contabilidade.")
        {
        }
    }
}
