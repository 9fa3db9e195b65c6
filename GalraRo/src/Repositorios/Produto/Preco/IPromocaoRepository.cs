/*
 * Repository contract for Promocao entities: fetch a promotion or just its int code from an item
 * code string, check a product against a promotion code, and page product promotions.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Produto.Contratos.Preco;

namespace GalraRo.Repositorios.Produto.Preco
{
    [ObjectMap("PromocaoRepository")]
    public interface IPromocaoRepository : IRepositoryBase<Promocao>
    {
        Promocao ObterPorCodigoItem(string codigoItem);
        int ObterCodigoPromocao(string codigoItem);
        bool VerificarPromocaoProduto(int codigoPromocao, string codigoProduto);
        /// <summary>
        /// Paging here reuses the offer filter contract FiltrosListarOfertasProdutoContract.
        /// </summary>
        PageMessage<ProdutoPromocao> ListarPromocoesProduto(FiltrosListarOfertasProdutoContract filtros);
        bool ProdutoEmOferta(string codigoProduto);
    }
}
