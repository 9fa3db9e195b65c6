/*
 * Wraps a list of Contratos.Orcamento.ParcelaContract items in a ContractBase subclass.
 */
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AtualizarParcelaContract : Core.ContractBase
    {
        public IList<Contratos.Orcamento.ParcelaContract> ParcelasFormaPagamento { get; set; }
    }
}
