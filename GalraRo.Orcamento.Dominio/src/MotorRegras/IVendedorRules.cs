using GalraRo.Core;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.MotorRegras
{
    /// <summary>
    /// Regras de negocio para Vendedor
    /// </summary>
    [ObjectMap("VendedorRules")]
    public interface IVendedorRules
    {
        /// <summary>
        /// Autenticar vendedor
        /// </summary>
        Entidades.Vendedor Autenticar(VendedorContract vendedor);
    }
}
