/*
 * Domain error with a fixed message saying some receivable is not open.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ContasAReceberNaoEmAbertoException : DomainLayerException
    {
        public ContasAReceberNaoEmAbertoException() : base("Existe conta a receber que não está em aberto.")
        {
        }
    }
}
