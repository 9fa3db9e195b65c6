using GalraRo.Core;

namespace GalraRo.Venda.Contratos.Orcamento.Produto
{
    /// <summary>
    /// A price or a discount for a quote item, and the other one derived from the table price.
    /// </summary>
    public class SimularDescontoItemOrcamentoContract : ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public int CodigoObjetoItem { get; set; }
        public double? Preco { get; set; }
        public double? PercentualDesconto { get; set; }
        public bool DescontoPendente { get; set; }
    }
}
