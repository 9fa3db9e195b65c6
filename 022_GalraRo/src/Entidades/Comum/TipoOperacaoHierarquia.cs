using GalraRo.Core;
using System;

namespace GalraRo.Entidades.Comum
{
    /// <summary>
    /// Identity is the pair of ascendant and descendant Oids.
    /// </summary>
    public class TipoOperacaoHierarquia
    {
        #region Propriedades
        public virtual int Nivel { get; set; }
        public virtual TipoOperacao TipoOperacaoAscendente { get; set; }
        public virtual TipoOperacao TipoOperacaoDescendente { get; set; }
        #endregion

        public override bool Equals(object obj)
        {
            return this.GetHashCode().Equals(obj.GetHashCode());
        }

        public override int GetHashCode()
        {
            // The two Oids are concatenated before conversion, so 1 and 23 equal 12 and 3 (both
            // "123"), and long pairs can go past the int range.
            return $"{this.TipoOperacaoAscendente.Oid}{this.TipoOperacaoDescendente.Oid}".ToInt32();
        }
    }
}
