/*
 * Holds one row for MarkupContract: a long Codigo, two int codes, a Descricao and twenty-seven
 * nullable doubles named with prefixes such as Custo, MargemLucro, Markup and Preco, plus
 * Quantidade.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ProdutoMarkupContract
    {
        /// <summary>
        /// Codigo is a long, so values beyond int.MaxValue (2,147,483,647) fit, while CodigoItem
        /// and CodigoObjeto stay int.
        /// </summary>
        public long Codigo { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoObjeto { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Every figure from here on is nullable, so a value that was never supplied arrives as
        /// null instead of 0; lifted arithmetic propagates it, so null + 2.5 is null, and sums
        /// across rows need HasValue checks or ?? 0.
        /// </summary>
        public double? CustoAnterior { get; set; }
        public double? CustoAtual { get; set; }
        public double? CustoMargem { get; set; }
        public double? CustoReal { get; set; }
        public double? CustoUltimaPesquisa { get; set; }
        public double? MargemLucro { get; set; }
        public double? MargemLucroAnterior { get; set; }
        public double? MargemLucroReal { get; set; }
        public double? MargemLucroZeroPorMl { get; set; }
        public double? MarkupMargemAnterior { get; set; }
        public double? MarkupMargemAtual { get; set; }
        public double? MarkupBruto { get; set; }
        public double? MarkupBrutoValorPresente { get; set; }
        public double? MarkupMargem { get; set; }
        public double? MarkupMargemPorMargem { get; set; }
        public double? MarkupMargemValorPresente { get; set; }
        public double? MarkupReal { get; set; }
        public double? MarkupRealPorImagem { get; set; }
        public double? MarkupRealValorPresente { get; set; }
        public double? PrecoAnterior { get; set; }
        public double? PrecoAtual { get; set; }
        public double? PrecoAtualValorPresente { get; set; }
        public double? PrecoCompra { get; set; }
        public double? PrecoCustoMl { get; set; }
        public double? PrecoLiquidoMl { get; set; }
        public double? PrecoVendaMl { get; set; }
        public double? Quantidade { get; set; }
    }
}
