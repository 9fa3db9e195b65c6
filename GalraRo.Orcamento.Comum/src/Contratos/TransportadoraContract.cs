/*
 * Carrier as a string code and name, on a ContractBase-derived type.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class TransportadoraContract : ContractBase
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }
    }
}
