/*
 * Repository contract for ConhecimentoTransporte entities, fetching one by item code or listing
 * those for an orçamento number.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Transporte;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Transporte
{
    [ObjectMap("TransporteRepository")]
    public interface ITransporteRepository : IRepositoryBase<ConhecimentoTransporte>
    {
        ConhecimentoTransporte ObterConhecimentoTransportePorItem(int codigoItem);
        IList<ConhecimentoTransporte> ListarConhecimentoTransportePorOrcamento(int numeroOrcamento);
    }
}
