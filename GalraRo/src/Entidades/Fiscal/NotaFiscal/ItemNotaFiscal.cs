/*
 * Base for invoice line items: stores price, quantity and discount values, and derives product
 * code, description and branch stock from the assigned product.
 */
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Estoque;

namespace GalraRo.Entidades.Fiscal.NotaFiscal {
    public abstract class ItemNotaFiscal {
        private EstoqueProdutoFilial _estoque;

        public virtual string Codigo { get; set; }
        public virtual string CodigoProduto => Produto?.CodigoProduto;
        public virtual double DescontoTotal { get; set; }
        public virtual double DescontoUnitario { get; set; }
        public virtual string DescricaoProduto => Produto?.Descricao;
        /// <summary>
        /// Caches the first non-null lookup, so later changes to Produto or Filial are not
        /// reflected; Filial must be set whenever Produto is.
        /// </summary>
        public virtual EstoqueProdutoFilial Estoque => _estoque ?? (_estoque = Produto?.ObterEstoqueFilial(Filial.Codigo));
        public virtual Filial Filial { get; set; }
        public virtual double Preco { get; set; }
        public virtual double PrecoTotal { get; set; }
        public virtual Produto.Produto Produto { get; set; }
        public virtual double Quantidade { get; set; }
        public virtual string UnidadeMedida { get; set; }

        /// <summary>
        /// Items count as equal when their hash codes match.
        /// </summary>
        public override bool Equals(object obj) => obj != null && GetHashCode() == obj.GetHashCode();
    }
}
