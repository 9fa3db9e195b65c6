/*
 * Extends IRepositoryBase for HistoricoSenhaVendedor with two per-seller queries: the latest
 * change record, and whether a given senha counts as already used.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Vendedor;

namespace GalraRo.Repositorios.Vendedor
{
    [ObjectMap("HistoricoSenhaVendedorRepository")]
    public interface IHistoricoSenhaVendedorRepository : IRepositoryBase<HistoricoSenhaVendedor>
    {
        HistoricoSenhaVendedor ObterUltimaAlteracao(string codigoVendedor);

        bool SenhaJaUtilizada(string codigoVendedor, string senha);
    }
}
