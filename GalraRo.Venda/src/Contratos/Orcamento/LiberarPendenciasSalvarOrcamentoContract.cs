/*
 * Carries the release reason and password plus the seller password for a quote identified by its
 * int number.
 */
using GalraRo.Core;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class LiberarPendenciasSalvarOrcamentoContract : ContractBase
    {
        public string MotivoLiberacaoPendencia { get; set; }
        public int NumeroOrcamento { get; set; }
        public string SenhaLiberacaoPendencia { get; set; }
        public string SenhaVendedor { get; set; }
    }
}
