using NHibernate.Criterion;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Dominio.Entidades.Seguranca;
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Dominio.Repositorio.Seguranca
{
	/// <summary>
	/// Classe de comunicação com o NHibernate para ações.
	/// </summary>
	public class AcaoRepository : RepositoryBase<Acao>, IAcaoRepository
	{
		/// <summary>
		/// Lista todas as ações da aplicação.
		/// </summary>
		/// <returns>Lista com todas as ações da aplicação.</returns>
		public IList<Acao> Listar()
		{
			// Only actions with no feature are returned, so this lists the application-wide
			// actions. The result is query-cached, so changes to actions may not show until the
			// cache region is cleared.
			return Session.QueryOver<Acao>()
				.WhereRestrictionOn(a => a.Funcionalidade).IsNull
				.Cacheable()
				.List();
		}

		/// <summary>
		/// Lista as ações de uma funcionalidade.
		/// </summary>
		/// <param name="codigoFuncionalidade">Código da funcionalidade.</param>
		/// <returns>Lista com as ações de uma funcionalidade.</returns>
		public IList<Acao> Listar(int codigoFuncionalidade)
		{
			// Not cached, unlike the parameterless overload, so it always reads current rows for
			// the feature.
			return Session.QueryOver<Acao>()
				.Where(a => a.Funcionalidade.Codigo == codigoFuncionalidade)
				.List();
		}

		/// <summary>
		/// Obtem uma ação.
		/// </summary>
		/// <param name="codigo">Código da ação.</param>
		/// <returns>Um objeto ação com os dados.</returns>
		public Acao Obter(int codigo)
		{
			// SingleOrDefault returns null when no action matches and throws if more than one row
			// has the code.
			return Session.QueryOver<Acao>()
				.Where(a => a.Codigo == codigo)
				.SingleOrDefault();
		}
	}
}
