/*
 * Declares seller authentication from a VendedorContract, returning the seller entity; tagged
 * "VendedorRules".
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Regras
{
    [ObjectMapAttribute("VendedorRules")]
    public interface IVendedorRules
    {
        Entidades.Vendedor Autenticar(VendedorContract vendedor);
    }
}
