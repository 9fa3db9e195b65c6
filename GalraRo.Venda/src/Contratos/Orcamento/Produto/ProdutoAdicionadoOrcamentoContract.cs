using GalraRo.Core;

namespace GalraRo.Venda.Contratos.Orcamento.Produto
{
    /// <summary>
    /// A product, and optionally its paint colour, to look for among a quote's items.
    /// </summary>
    public class ProdutoAdicionadoOrcamentoContract : ContractBase
    {
        public string IdentificadorOrcamento { get; set; }
        public string CodigoProduto { get; set; }
        public string CodigoCorTinta { get; set; }
    }
}
