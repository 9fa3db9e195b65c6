using NHibernate.Criterion;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Dominio.Entidades.Seguranca;
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Dominio.Repositorio.Seguranca
{
	/// <summary>
	/// Classe de comunicação com o NHibernate para UsuarioFuncionalidadeAcao.
	/// </summary>
	public class UsuarioFuncionalidadeAcaoRepository : RepositoryBase<UsuarioFuncionalidadeAcao>, IUsuarioFuncionalidadeAcaoRepository
	{
		/// <summary>
		/// Lista todas as funcionalidades e ações de um usuário.
		/// </summary>
		/// <param name="codigoUsuario">Código do usuário.</param>
		/// <returns>Lista com funcionalidade e ações do usuário.</returns>
		public IList<UsuarioFuncionalidadeAcao> Listar(int codigoUsuario)
		{
			// Returns an empty list, never null, when the user has no permissions.
			return Session.QueryOver<UsuarioFuncionalidadeAcao>()
				.Where(p => p.CodigoUsuario == codigoUsuario)
				.List();
		}

		/// <summary>
		/// Obtem uma especifica ação da funcionalidade de um usuário.
		/// </summary>
		/// <param name="codigoUsuario">Código do usuário.</param>
		/// <param name="codigoFuncionalidade">Código da funcionalidade.</param>
		/// <param name="codigoAcao">Código da ação.</param>
		/// <returns>Objeto com os dados, caso contrário, retorna null.</returns>
		public UsuarioFuncionalidadeAcao Obter(int codigoUsuario, int codigoFuncionalidade, int codigoAcao)
		{
			// Null means the user lacks this action on this feature, so callers can use it as a
			// permission check. A duplicate permission row would make SingleOrDefault throw
			// instead.
			return Session.QueryOver<UsuarioFuncionalidadeAcao>()
				.Where(u => u.CodigoUsuario == codigoUsuario &&
							u.Funcionalidade.Codigo == codigoFuncionalidade &&
							u.Acao.Codigo == codigoAcao)
				.SingleOrDefault();
		}
	}
}
