/*
 * User entry used both in paged listings and for groups; ListarGruposPrincipais and
 * ListarGruposUsuario return this same type.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Contratos
{
    public class UsuarioContract : ContractBase
    {
        public Int32 Codigo { get; set; }

        public Boolean Excluido { get; set; }

        public Boolean expandido { get; set; }

        /// <summary>
        /// Groups nest as UsuarioContract, and this list alone is marked NoMap.
        /// </summary>
        [NoMap]
        public IList<UsuarioContract> Grupos { get; set; }

        public String Nome { get; set; }

        public Boolean novo { get; set; }

        public Boolean selecionado { get; set; }
    }
}
