/*
 * Indicador extended for quotes with a commission base, commission value and two flags, each
 * nullable so an absent value stays distinct from zero or false.
 */
using GalraRo.Entidades.Cliente;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class IndicadorOrcamento : Indicador
    {
        public double? BaseCalculoComissao { get; set; }
        public bool? EnderecoFaturamentoIndicador { get; set; }
        public bool? LiberarPagamentoComissaoCaixa { get; set; }
        public double? ValorComissao { get; set; }
    }
}
