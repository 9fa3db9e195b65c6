/*
 * Persisted counter record; other entities draw fresh ids from its repository through
 * ControlaOID.Repository.ObterNovoOID().
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class ControlaOID : DomainBaseRepository<ControlaOID, IControlaOIDRepository>
    {
        #region Propriedades

        public virtual int UltimoOID { get; set; }
        public virtual int UltimoOIDInterno { get; set; }
        public virtual int Delta { get; set; }

        #endregion
    }
}
