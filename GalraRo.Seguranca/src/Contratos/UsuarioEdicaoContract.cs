/*
 * Editing view of a user, returned by ObterEdicao and passed to and returned by Salvar: groups,
 * modules, actions, password and administrator flag.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
using System.Collections.Generic;

namespace GalraRo.Seguranca.Contratos
{
    public class UsuarioEdicaoContract
    {
		public IList<AcaoContract> Acoes { get; set; }
		
		public Int32 Codigo { get; set; }

        public IList<UsuarioContract> Grupos { get; set; }

		public IList<ModuloContract> Modulos { get; set; }

		public String Nome { get; set; }

		[Map("GrupoPrincipal.Nome")]
		public String NomeGrupoPrincipal { get; set; }

		/// <summary>
		/// The Map path is GrupoPrincipal.Codigo, beside NomeGrupoPrincipal, which maps from
		/// GrupoPrincipal.Nome.
		/// </summary>
		[Map("GrupoPrincipal.Codigo")]
		public Int32 OidGrupoPrincipal { get; set; }

		public String Senha { get; set; }

		public Boolean Administrador { get; set; }
	}
}
