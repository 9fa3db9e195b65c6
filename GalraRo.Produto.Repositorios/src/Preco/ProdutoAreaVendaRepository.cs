/*
 * Looks up a product's entry for one sales area.
 */
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Produto.Repositorios.Preco
{
	public class ProdutoAreaVendaRepository : RepositoryBase<ProdutoAreaVenda>, IProdutoAreaVendaRepository
	{

		public ProdutoAreaVenda Obter(string codigoProduto, int codigoAreaVenda)
		{
			// Take(1) returns the first match without a uniqueness error, or null when none
			// exists.
			return Session.QueryOver<ProdutoAreaVenda>().Where(q => q.Produto.Codigo == codigoProduto && q.Codigo == codigoAreaVenda).Take(1).SingleOrDefault();
		}

	}
}
