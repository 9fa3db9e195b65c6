/*
 * Repository-backed record with a text code and a name; it adds no behaviour to its base.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class Motivo : DomainBaseRepository<Motivo, IMotivoRepository>
    { 
        #region Propriedades

        public virtual string Codigo { get; set; }
        public virtual string Nome { get; set; }

        #endregion
    }
}
