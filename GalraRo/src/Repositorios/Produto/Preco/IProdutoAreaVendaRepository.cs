/*
 * Repository contract for ProdutoAreaVenda entities, adding a lookup by product code string and
 * int sales area code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto.Preco;

namespace GalraRo.Repositorios.Produto.Preco
{
    [ObjectMap("ProdutoAreaVendaRepository")]
    public interface IProdutoAreaVendaRepository : IRepositoryBase<ProdutoAreaVenda>
    {
        ProdutoAreaVenda Obter(string codigoProduto, int codigoAreaVenda);
    }
}
