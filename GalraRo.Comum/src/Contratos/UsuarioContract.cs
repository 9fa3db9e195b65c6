/*
 * User or group entry; Grupos nests more UsuarioContract items under NoMap, and lowercase flags
 * hold expanded, selected and new state.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class UsuarioContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public bool Excluido { get; set; }

        [NoMap]
        public IList<UsuarioContract> Grupos { get; set; }

        public bool expandido { get; set; }

        public bool selecionado { get; set; }

        public bool novo { get; set; }
    }
}
