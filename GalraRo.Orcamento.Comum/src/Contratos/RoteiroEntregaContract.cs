/*
 * Code and name of a delivery route, on a ContractBase-derived type.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class RoteiroEntregaContract: ContractBase
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }
    }
}
