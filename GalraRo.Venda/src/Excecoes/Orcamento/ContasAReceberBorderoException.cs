/*
 * Domain error raised with a fixed message saying a receivable is tied to a bordereau.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ContasAReceberBorderoException : DomainLayerException
    {
        public ContasAReceberBorderoException() : base("Existe conta a receber relacionada a borderô.")
        {
        }
    }
}
