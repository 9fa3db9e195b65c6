using GalraRo.Core;
using GalraRo.Entidades.Produto;

namespace GalraRo.Entidades.Empresa.Franquia
{
    /// <summary>
    /// A product within a load, with its prices and markups; every price field may be null.
    /// </summary>
    public class ProdutoCarga : ObjectBase
    {
        public virtual Carga Carga { get; set; }

        public virtual Produto.Produto Produto { get; set; }

        public virtual bool? Excluido { get; set; }

        public virtual double? PrecoVenda { get; set; }

        public virtual double? PrecoCompra { get; set; }

        public virtual double? Markup { get; set; }

        public virtual double? PrecoCusto { get; set; }

        public virtual double? MarkupConsumidor { get; set; }

        /// <summary>
        /// Two instances count as equal when their load and product codes match, so this relies on Carga and
        /// Produto being set.
        /// </summary>
        public override bool Equals(object obj)
        {
            var outro = obj as ProdutoCarga;
            return outro != null && Equals(Carga.Codigo, outro.Carga.Codigo) && Equals(Produto.Codigo, outro.Produto.Codigo);
        }

        public override int GetHashCode()
        {
            // The load code and the product code are joined as text and then converted, for
            // example 12 and "345" become "12345" and then 12345.
            return $"{Carga.Codigo}{Produto.Codigo}".ToInt32();
        }
    }
}
