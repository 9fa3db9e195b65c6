/*
 * Domain error with a fixed message saying the seller linked to the customer differs from the
 * logged-in seller.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class VendedorRelacionadoClienteDiferenteVendedorLogadoException : DomainLayerException
    {
        public VendedorRelacionadoClienteDiferenteVendedorLogadoException() : base("O vendedor associado ao cliente é diferente do vendedor logado")
        {
        }
    }
}
