/*
 * Domain error with a fixed message saying the reason field is required.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class MotivoCancelamentoObrigatorioException : DomainLayerException
    {
        public MotivoCancelamentoObrigatorioException() : base("O campo Motivo é obrigatório")
        {
        }
    }
}
