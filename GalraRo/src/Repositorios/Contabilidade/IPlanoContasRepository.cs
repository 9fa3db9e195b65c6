/*
 * Repository contract for PlanoContas entities, adding a boolean check about the accounting period
 * tied to an origin document code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Contabilidade;

namespace GalraRo.Repositorios.Contabilidade
{
    [ObjectMap("PlanoContasRepository")]
    public interface IPlanoContasRepository : IRepositoryBase<PlanoContas>
    {
        bool ExistePlanoDeContasForaPeriodoContabil(int codigoDocumentoOrigem);
    }
}
