/*
 * Contract for one product entry in a load; the flag and price fields are nullable, so an unset
 * value stays distinct from false or zero.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Empresa.Franquia.Contratos
{
    public class ProdutoCargaContract : ContractBase
    {
        /// <summary>
        /// The product code is a string here, mapped from the path Produto.Codigo.
        /// </summary>
        [Map("Produto.Codigo")]
        public string CodigoProduto { get; set; }

        public bool? Excluido { get; set; }

        public double? PrecoVenda { get; set; }

        public double? PrecoCompra { get; set; }

        public double? Markup { get; set; }

        public double? PrecoCusto { get; set; }

        public double? MarkupConsumidor { get; set; }
    }
}
