using GalraRo.Core;

namespace GalraRo.Venda.Contratos.Orcamento.Cancelamento
{
    /// <summary>
    /// An order item in a cancellation.
    /// </summary>
    public class ItemCancelamentoOrcamentoContract : ContractBase
    {
        public int Codigo { get; set; }
        public string CodigoProduto { get; set; }
        public string CodigoTinta { get; set; }
        public string TipoComponente { get; set; }
        public double Quantidade { get; set; }
        public double Preco { get; set; }
        public string ObservacaoItem { get; set; }
    }
}
