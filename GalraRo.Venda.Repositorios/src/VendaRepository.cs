/*
 * Exposes Venda entities through IVendaRepository using only what RepositoryBase provides, adding
 * no members.
 */
using GalraRo.Entidades.Venda;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data.NHibernate;
using System.Linq.Expressions;

namespace GalraRo.Venda.Repositorios
{
	public class VendaRepository : RepositoryBase<GalraRo.Entidades.Venda.Venda>, IVendaRepository
	{    

	}
}
