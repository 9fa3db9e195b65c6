/*
 * Module entity that groups Funcionalidade records, each of which points back to it through its
 * Modulo property.
 */
using System.Collections.Generic;
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Seguranca
{
    public class Modulo : DomainBaseNoRules<Modulo, IModuloRepository>
    {
        #region Colunas BD

        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual IList<Funcionalidade> Funcionalidades { get; set; }

        public virtual string Nome { get; set; }

        public virtual string NomeApresentacao { get; set; }

        #endregion
    }
}
