/*
 * Plain record that pairs an Oid with a NomeInterno; TipoOperacaoInterferencia refers to it.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class TipoOperacaoIntegracao
    {
        #region Propriedades
        public virtual string NomeInterno { get; set; }
        public virtual int Oid { get; set; }
        #endregion
    }
}
