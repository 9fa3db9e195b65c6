/*
 * Looks up one sales-area record by product code and area code through an NHibernate QueryOver,
 * returning null when no row matches.
 */
using System.Linq;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Dominio.Repositorio.NH
{
	public class AreaVendaRepository : RepositoryBase<AreaVenda>, IAreaVendaRepository
	{
		public AreaVenda Obter(string codigoProduto, int codigoAreaVenda)
		{
			return Session.QueryOver<AreaVenda>()
				 .Where(q => q.Produto.Codigo == codigoProduto && q.Codigo == codigoAreaVenda)
				 .Take(1)
				 .SingleOrDefault();						
		}
	}
}
