using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Venda.Contratos.Orcamento.Cancelamento
{
    /// <summary>
    /// The order items to cancel, with the reason and the financial and fiscal situations.
    /// </summary>
    public class CancelarOrcamentoContract : ContractBase
    {
        public IList<ItemCancelamentoOrcamentoContract> Itens { get; set; }
        public string CodigoMotivo { get; set; }
        public string Observacao { get; set; }
        public string SituacaoFinanceira { get; set; }
        public string SituacaoFiscal { get; set; }
        public string ObservacaoSituacaoFinanceira { get; set; }
        public string ObservacaoSituacaoFiscal { get; set; }
    }
}
