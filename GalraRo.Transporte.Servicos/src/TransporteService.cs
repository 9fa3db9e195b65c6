/*
 * Looks up ConhecimentoTransporte entities for a numeroOrcamento through the repository, inside a
 * read-only transaction. It throws when nothing is found and otherwise maps the entities to
 * contract objects.
 */
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Transporte;
using GalraRo.Repositorios.Transporte;
using GalraRo.Spring.Data;
using GalraRo.Transporte.Contratos.ConhecimentoTransporte;
using Spring.Transaction.Interceptor;
using System.Collections;
using System.Collections.Generic;
using static GalraRo.Core.TransformHelper;
using GalraRo.Transporte.Contratos;

namespace GalraRo.Transporte.Servicos
{
    public class TransporteService : ITransporteService
    {
        [Transaction(ReadOnly = true)]
        public IList<ConhecimentoTransporteContract> ListarConhecimentoTransportePorOrcamento(int numeroOrcamento)
        {
            var lista = DomainBaseNoRules<ConhecimentoTransporte, ITransporteRepository>.Repository.ListarConhecimentoTransportePorOrcamento(numeroOrcamento);

            // A null or empty result both raise RegisterNotFoundException, so callers never get an
            // empty list.
            if (lista == null || lista.Count == 0)
                throw new RegisterNotFoundException();

            // Maps each entity to a ConhecimentoTransporteContract.
            return lista.TransformList<ConhecimentoTransporteContract>();
        }
    }
}
