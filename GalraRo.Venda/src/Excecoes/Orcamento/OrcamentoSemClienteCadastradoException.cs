/*
 * Domain error saying the quote has no customer or no CPF/CNPJ, which a credit note requires.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class OrcamentoSemClienteCadastradoException : DomainLayerException
    {
        public OrcamentoSemClienteCadastradoException() : base("Orçamento sem cliente informado ou sem CPF/CNPJ informado. Informe um Cliente para a Nota de Crédito.")
        {
        }
    }
}
