/*
 * One edge in the TipoOperacao hierarchy, joining an ascendant and a descendant at a Nivel.
 * Equality and hashing use only the two Oids, so Nivel is ignored when comparing.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Entidades.Comum
{
    public class TipoOperacaoHierarquia
    {
        #region Propriedades
        public virtual int Nivel { get; set; }
        public virtual TipoOperacao TipoOperacaoAscendente { get; set; }
        public virtual TipoOperacao TipoOperacaoDescendente { get; set; }
        #endregion

        /// <summary>
        /// Both ends must be set on each side, because their Oid is read without null checks.
        /// </summary>
        public override bool Equals(object obj)
        {
            var outro = obj as TipoOperacaoHierarquia;
            if (outro == null)
                return false;
            return object.Equals(this.TipoOperacaoAscendente.Oid, outro.TipoOperacaoAscendente.Oid)
                && object.Equals(this.TipoOperacaoDescendente.Oid, outro.TipoOperacaoDescendente.Oid);
        }

        /// <summary>
        /// Example: ascendant 1 and descendant 2 give (1*397)^2 = 399, while 2 and 1 give 794^1 =
        /// 795.
        /// </summary>
        public override int GetHashCode()
        {
            // The hashes of the two Oids are combined, keeping the order of ascendant and descendant.
            return unchecked((this.TipoOperacaoAscendente.Oid.GetHashCode() * 397) ^ this.TipoOperacaoDescendente.Oid.GetHashCode());
        }
    }
}
