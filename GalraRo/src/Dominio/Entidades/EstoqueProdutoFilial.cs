/*
 * Holds one product's stock figures at one branch, with equality and hashing keyed on the product
 * code plus the branch code.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Dominio.Entidades
{
    public class EstoqueProdutoFilial
    {
        public virtual Produto Produto { get; set; }
        public virtual String CodigoFilial { get; set; }
        public virtual Double Quantidade { get; set; }
        public virtual Double QuantidadeReservada { get; set; }
        public virtual Double QuantidadeDisponivel { get; set; }
        public virtual Nullable<Double> QuantidadeMinimaVenda { get; set; }
        public virtual Double QuantidadeTransito { get; set; }

        public override bool Equals(object obj)
        {
            // Equal when product code and branch code both match; any other object is not equal.
            var outro = obj as EstoqueProdutoFilial;
            // Both instances need a non-null Produto, because its Codigo is read without a check.
            return outro != null && object.Equals(this.Produto.Codigo, outro.Produto.Codigo) && object.Equals(this.CodigoFilial, outro.CodigoFilial);
        }
        public override int GetHashCode()
        {
            // Equal objects give the same joined text, so their hashes match; different pairs can
            // also collide, as product 12 with branch "3" and product 1 with branch "23" both give
            // "123".
            return String.Format("{0}{1}", this.Produto.Codigo, this.CodigoFilial).ToInt32();
        }
    }
}
