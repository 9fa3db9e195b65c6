/*
 * Wraps a single AutorizadoContract, which is null until assigned.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DefinirAutorizadoContract : GalraRo.Core.ContractBase
    {
        public AutorizadoContract Autorizado { get; set; }
    }
}
