using GalraRo.Dominio.Entidades.Seguranca;
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data.NHibernate;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;

namespace GalraRo.Dominio.Repositorio.Seguranca
{
	/// <summary>
	/// Classe de comunicação com o NHibernate para menu.
	/// </summary>
	public class FuncionalidadeRepository : RepositoryBase<Funcionalidade>, IFuncionalidadeRepository
	{
		/// <summary>
		/// Obtêm um objeto Funcionalidade.
		/// </summary>
		/// <param name="codigo">Código da funcionalidade.</param>
		/// <returns>Objeto Funcionalidade com os dados.</returns>
		public Funcionalidade Obter(int codigo)
		{
			// Returns null when the code is unknown; more than one matching row makes
			// SingleOrDefault throw.
			return Session.QueryOver<Funcionalidade>()
				.Where(f => f.Codigo == codigo)
				.SingleOrDefault();
		}

		/// <summary>
		/// Listar as funcionalidades por módulo.
		/// </summary>
		/// <param name="nomeModulo">Nome do módulo do sistema.</param>
		/// <returns>Lista de funcionalidades.</returns>
		public IList<Funcionalidade> ListarPorModulo(string nomeModulo)
		{
			// Alias used by the join below so the filter can reach the module's name. An inner
			// join, so features without a module are never listed.
			Modulo moduloAlias = null;
			
			// Name comparison is exact equality in the database; a null name matches nothing.
			return Session.QueryOver<Funcionalidade>()
				.JoinAlias(f => f.Modulo, () => moduloAlias)
				.Where(() => moduloAlias.Nome == nomeModulo)
				.List();
		}
	}
}
