/*
 * Declares vendor authentication, which maps a VendedorContract, reached through the Contracts
 * alias, to the Vendedor entity it returns.
 */
using GalraRo.Core;
using Contracts = GalraRo.Vendedor.Contratos;
using GalraRo.Entidades.Vendedor;

namespace GalraRo.Regras.Vendedor
{
    [ObjectMap("VendedorRules")]
    public interface IVendedorRules
    {

        Entidades.Vendedor.Vendedor Autenticar(Contracts.VendedorContract vendedor);
    }
}
