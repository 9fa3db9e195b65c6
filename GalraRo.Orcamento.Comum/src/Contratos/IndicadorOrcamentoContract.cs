/*
 * Adds BaseCalculoComissao, ValorComissao and two flags to IndicadorContract, inheriting its
 * Codigo and Nome.
 */
using GalraRo.Core;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class IndicadorOrcamentoContract : IndicadorContract
    {
        public double BaseCalculoComissao { get; set; }
        public double ValorComissao { get; set; }
        public bool EnderecoFaturamentoIndicador { get; set; }
        public bool LiberarPagamentoComissaoCaixa { get; set; }
    }
}
