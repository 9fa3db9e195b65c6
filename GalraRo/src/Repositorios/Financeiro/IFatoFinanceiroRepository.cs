/*
 * Repository contract for FatoFinanceiro entities, adding a boolean check for consolidated
 * financial entries linked to an origin document code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Financeiro;

namespace GalraRo.Repositorios.Financeiro
{
    [ObjectMap("FatoFinanceiroRepository")]
    public interface IFatoFinanceiroRepository : IRepositoryBase<FatoFinanceiro>
    {
        bool ExisteLancamentosFinanceirosConsolidados(int codigoDocumentoOrigem);
    }
}
