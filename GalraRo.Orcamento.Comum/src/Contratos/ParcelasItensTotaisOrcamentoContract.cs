/*
 * Extends ItensTotaisOrcamentoContract with a fully qualified list of Orcamento.ParcelaContract
 * items.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ParcelasItensTotaisOrcamentoContract : ItensTotaisOrcamentoContract
    {
        public System.Collections.Generic.IList<GalraRo.Orcamento.Comum.Contratos.Orcamento.ParcelaContract> ParcelasFormaPagamento { get; set; }
    }
}
