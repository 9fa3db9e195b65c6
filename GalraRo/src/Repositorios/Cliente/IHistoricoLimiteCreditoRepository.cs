/*
 * Declares storage for HistoricoLimiteCredito entries: the IRepositoryBase members, plus Listar,
 * which returns a PageMessage page for a ListarHistoricoLimiteCreditoContract filter.
 */
using GalraRo.Cliente.Contratos;
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;

namespace GalraRo.Repositorios.Cliente
{
    [ObjectMap("HistoricoLimiteCreditoRepository")]
    public interface IHistoricoLimiteCreditoRepository : IRepositoryBase<HistoricoLimiteCredito>
    {
        PageMessage<HistoricoLimiteCredito> Listar(GalraRo.Cliente.Contratos.ListarHistoricoLimiteCreditoContract filtros);
    }

}
