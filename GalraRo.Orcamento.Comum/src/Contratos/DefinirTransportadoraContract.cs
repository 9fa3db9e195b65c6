/*
 * Wraps one TransportadoraOrcamentoContract in a ContractBase subclass.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirTransportadoraContract : GalraRo.Core.ContractBase
    {
        public TransportadoraOrcamentoContract Transportadora { get; set; }
    }
}
