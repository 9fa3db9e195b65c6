/*
 * Exposes StatusProduto persistence, inheriting all data access from the generic RepositoryBase.
 */
using GalraRo.Data;
using GalraRo.Entidades.Produto;
using GalraRo.Repositorios.Produto;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Produto.Repositorios
{
    /// <summary>
    /// The empty body means RepositoryBase alone satisfies IStatusProdutoRepository.
    /// </summary>
    public class StatusProdutoRepository : RepositoryBase<StatusProduto>, IStatusProdutoRepository
    {
    }
}
