/*
 * Repository contract for EstoqueProdutoFilial entities, with two lookups that each take a product
 * code and a branch code as strings.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto.Estoque;

namespace GalraRo.Repositorios.Produto.Estoque
{
    [ObjectMap("EstoqueProdutoFilialRepository")]
    public interface IEstoqueProdutoFilialRepository : IRepositoryBase<EstoqueProdutoFilial>
    {
        EstoqueProdutoFilial Obter(string codigoProduto, string codigoFilial);
        EstoqueProdutoFilial ObterPorCodigoProdutoEhFilial(string codigoProduto, string codigoFilial);
    }
}
