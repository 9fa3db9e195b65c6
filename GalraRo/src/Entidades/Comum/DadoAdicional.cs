/*
 * Stores one string Valor for an Item, with its Tipo given as a Categoria, persisted through
 * IDadoAdicionalRepository.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class DadoAdicional: DomainBaseRepository<DadoAdicional, IDadoAdicionalRepository>
    {
        #region Propriedades públicas

        public virtual int Codigo { get; set; }
        public virtual Item Item { get; set; }
        public virtual Categoria Tipo { get; set; }
        public virtual string Valor { get; set; }

        #endregion
    }
}
