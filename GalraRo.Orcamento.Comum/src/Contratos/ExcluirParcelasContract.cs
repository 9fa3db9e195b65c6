/*
 * Wraps a list of Contratos.Orcamento.ParcelaContract items, the same shape as
 * AtualizarParcelaContract.
 */
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ExcluirParcelasContract : Core.ContractBase
    {
        public IList<Contratos.Orcamento.ParcelaContract> ParcelasFormaPagamento { get; set; }
    }
}
