/*
 * Plain record giving the string Valor that a TipoOperacao holds for one TipoOperacaoIntegracao,
 * under its own Oid.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class TipoOperacaoInterferencia
    {
        #region Propriedades
        public virtual TipoOperacaoIntegracao Integracao { get; set; }
        public virtual int Oid { get; set; }
        public virtual TipoOperacao TipoOperacao { get; set; }
        public virtual string Valor { get; set; }
        #endregion
    }
}
