/*
 * Holds IndiceItemOrcamento, CodigoObjetoItemOrcamento, int CodigoFilial and CodigoProduto, a
 * DescricaoProduto, and the QuantidadePedida and QuantidadeReservada doubles also found in
 * LotesProdutoContract.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ProdutoControleLoteContract : GalraRo.Core.ContractBase
    {
        public int IndiceItemOrcamento { get; set; }
        public int CodigoObjetoItemOrcamento { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public double QuantidadePedida { get; set; }
        public double QuantidadeReservada { get; set; }
    }
}
