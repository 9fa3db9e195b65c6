/*
 * Entity with a code, a display Nome and a separate NomeInterno, tied to an Item and persisted
 * through ICategoriaRepository.
 */
using System.Collections.Generic;
using GalraRo.Repositorios.Comum;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class Categoria : DomainBaseRepository<Categoria, ICategoriaRepository>
    {
        #region Propriedades Públicas

        public virtual int Codigo { get; set; }
        public virtual Item Item { get; set; }
        public virtual string Nome { get; set; }
        public virtual string NomeInterno { get; set; }
        /// <summary>
        /// Descendencia links that place this category as superior or inferior to others; the list
        /// stays null until it is assigned.
        /// </summary>
        public virtual IList<Descendencia> Descendencias { get; set; }
        #endregion
    }
}
