using GalraRo.Core;
using GalraRo.Financeiro.Contratos.Parcelamento;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// The quote's instalments after a financing contract's instalment was edited.
    /// </summary>
    public class AtualizarParcelaContratoContract : ContractBase
    {
        public IList<ParcelaContract> ParcelasFormaPagamento { get; set; }
    }
}
