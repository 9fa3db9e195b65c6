/*
 * Holds a module's code, internal name, display name and description with the list of its
 * Funcionalidade entries; it has no behaviour of its own.
 */
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data;
using System.Collections.Generic;

namespace GalraRo.Dominio.Entidades.Seguranca
{
    public class Modulo : DomainBaseNoRules<Modulo, IModuloRepository>
    {
        public virtual int Codigo { get; set; }

        public virtual string Nome { get; set; }

        public virtual string NomeApresentacao { get; set; }

        public virtual string Descricao { get; set; }

        public virtual IList<Funcionalidade> Funcionalidades { get; set; }
    }
}
