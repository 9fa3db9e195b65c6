using NHibernate.Criterion;
using System.Collections.Generic;
using GalraRo.Dominio.Entidades.Seguranca;
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Dominio.Repositorio.Seguranca
{
	/// <summary>
	/// Classe de comunicação com o NHibernate para módulo.
	/// </summary>
	public class ModuloRepository : RepositoryBase<Modulo>, IModuloRepository
	{
		/// <summary>
		/// Lista todos os módulos.
		/// </summary>
		/// <returns>Lista de todos os módulos.</returns>
		public IList<Modulo> Listar()
		{
			// No filter, ordering or caching: every module row is loaded on each call.
			return Session.QueryOver<Modulo>()
				.List(); 
		}

	}
}
