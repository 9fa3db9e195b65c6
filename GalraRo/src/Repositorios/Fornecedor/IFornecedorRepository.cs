/*
 * Repository contract for Fornecedor entities with two paged queries, each driven by its own
 * search contract: suppliers, and PedidoFornecedor orders.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Fornecedor;
using GalraRo.Fornecedor.Contratos;

namespace GalraRo.Repositorios.Fornecedor
{
    [ObjectMap("FornecedorRepository")]
    public interface IFornecedorRepository : IRepositoryBase<Entidades.Fornecedor.Fornecedor>
    {
        /// <summary>
        /// Fornecedor alone would resolve to a namespace here, hence the qualified entity type in
        /// this file.
        /// </summary>
        PageMessage<GalraRo.Entidades.Fornecedor.Fornecedor> PesquisarFornecedor(PesquisaFornecedorContract pesquisa);
        PageMessage<PedidoFornecedor> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa);
    }
}
