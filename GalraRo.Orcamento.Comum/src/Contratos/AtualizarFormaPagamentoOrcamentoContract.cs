/*
 * Extends TotaisOrcamentoContract with a UtilizaPlanoPagamento flag and a list of ParcelaContract
 * items from the Contratos.Orcamento namespace.
 */
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AtualizarFormaPagamentoOrcamentoContract : TotaisOrcamentoContract
    {
        public bool UtilizaPlanoPagamento { get; set; }
        public IList<Contratos.Orcamento.ParcelaContract> ParcelasFormaPagamento { get; set; }
    }
}
