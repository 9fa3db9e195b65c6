/*
 * OutrasReferencias is an alternate reference, with an optional EAN barcode, attached to a
 * product, and its identity is the reference text plus the product code.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Entidades.Produto
{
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
        /// Equal when the reference and the product code both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var outra = obj as OutrasReferencias;
            // Both instances must have a non-null Produto; CodigoBarraEAN takes no part in
            // equality.
            return outra != null && Referencia == outra.Referencia && Equals(Produto.Codigo, outra.Produto.Codigo);
        }

        public override int GetHashCode()
        {
            // Equal instances produce the same concatenated text, so they hash alike.
            return string.Format("{0}{1}", this.Referencia, this.Produto.Codigo).ToInt32();
        }
    }
}
