using System;
using GalraRo.Core;

namespace GalraRo.Entidades.Produto
{
    /// <summary>
    /// An alternate reference of a product, optionally with an EAN barcode.
    /// </summary>
    public class OutrasReferencias : ObjectBase
    {
        protected OutrasReferencias() { }

        public OutrasReferencias(Entidades.Produto.Produto produto, string referencia)
        {
            this.Produto = produto;
            this.Referencia = referencia;
        }

        public virtual GalraRo.Entidades.Produto.Produto Produto { get; set; }

        public virtual string Referencia { get; set; }

        public virtual string CodigoBarraEAN { get; set; }

        /// <summary>
        /// Equality compares hash codes only, so any object whose hash matches counts as equal,
        /// even of another type.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && base.GetHashCode().Equals(obj.GetHashCode());
        }

        /// <summary>
        /// The hash needs Produto set; a null Produto throws here and in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("{0}{1}", this.Referencia, this.Produto.Codigo).ToInt32();
        }
    }
}
