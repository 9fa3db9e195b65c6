using GalraRo.Core;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    /// <summary>
    /// Repositório da entidade Vendedor do orçamento; a entidade o nomeia e ninguém chama membros dele
    /// (as listas de vendedores usam o IVendedorRepository de GalraRo.Dominio).
    /// </summary>
    [ObjectMap("VendedorRepository")]
    public interface IVendedorRepository
    {
    }
}
