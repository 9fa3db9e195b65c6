/*
 * Domain error with a fixed message saying a receivable has been partly paid.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ExisteContaAReceberPagaParcialmenteException : DomainLayerException
    {
        public ExisteContaAReceberPagaParcialmenteException() : base("Existe conta a receber paga parcialmente.")
        {
        }
    }
}
