/*
 * User edit form: code, name, password, modules, a flat list of actions, the main group's code and
 * name through Map paths GrupoPrincipal.Codigo and GrupoPrincipal.Nome, and groups as
 * UsuarioContract entries.
 */
using System.Collections.Generic;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos.Seguranca
{ 
    public class UsuarioEdicaoContract
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string Senha { get; set; }

        public IList<ModuloContract> Modulos { get; set; }

        public IList<AcaoContract> Acoes { get; set; }

        [Map("GrupoPrincipal.Codigo")]
        public int OidGrupoPrincipal { get; set; }

        [Map("GrupoPrincipal.Nome")]
        public string NomeGrupoPrincipal { get; set; }

        public IList<UsuarioContract> Grupos { get; set; }
    }
}
