/*
 * Looks up the stock record of one product at one branch through the inherited NHibernate session,
 * matching the product code and the branch code.
 */
namespace GalraRo.Produto.Repositorios.Estoque
{
    using Entidades.Produto.Estoque;
    using GalraRo.Repositorios.Produto.Estoque;
    using Spring.Data.NHibernate;

    public class EstoqueProdutoFilialRepository :
        RepositoryBase<EstoqueProdutoFilial>, IEstoqueProdutoFilialRepository
    {
        public EstoqueProdutoFilial Obter(string codigoProduto, string codigoFilial)
        {
            // SingleOrDefault gives null when nothing matches and throws when several rows match,
            // so each product and branch pair needs at most one record.
            return this.Session.QueryOver<EstoqueProdutoFilial>()
                .Where(q => q.Produto.Codigo == codigoProduto && q.CodigoFilial == codigoFilial)
                .SingleOrDefault();
        }

        public EstoqueProdutoFilial ObterPorCodigoProdutoEhFilial(string codigoProduto, string codigoFilial)
        {
            EstoqueProdutoFilial estoqueProdutoFilialAlias = null;

            // Same filter as Obter, built on an alias; the two Where calls combine with AND.
            return this.Session.QueryOver(() => estoqueProdutoFilialAlias)
                .Where(() => estoqueProdutoFilialAlias.Produto.Codigo == codigoProduto)
                .Where(() => estoqueProdutoFilialAlias.CodigoFilial == codigoFilial)
                .SingleOrDefault();
        }
    }
}
