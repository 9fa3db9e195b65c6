/*
 * Domain-layer exception whose fixed message reports an expired password that must be changed.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Vendedor.Excecoes
{
    public class AlterarSenhaVendedorException : DomainLayerException
    {
        public AlterarSenhaVendedorException() : base("Senha expirada, favor alterar")
        {
        }
    }
}
