/*
 * Domain error with a fixed message asking for the INTERNO/EXTERNO professional to be given.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ProfissionalNaoInformadoException : DomainLayerException
    {
        public ProfissionalNaoInformadoException() : base("Informe o profissional INTERNO/EXTERNO")
        {
        }
    }
}
