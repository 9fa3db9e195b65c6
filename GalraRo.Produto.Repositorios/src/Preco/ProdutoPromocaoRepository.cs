/*
 * Gives ProdutoPromocao persistence only the operations inherited from RepositoryBase, adding no
 * queries.
 */
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Produto.Repositorios.Preco
{
	public class ProdutoPromocaoRepository : RepositoryBase<ProdutoPromocao>, IProdutoPromocaoRepository
	{

	}
}
