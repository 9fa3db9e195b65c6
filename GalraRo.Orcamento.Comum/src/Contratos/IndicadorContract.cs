/*
 * A ContractBase subclass with an int Codigo and a Nome; IndicadorOrcamentoContract extends it.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class IndicadorContract : GalraRo.Core.ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }
}
