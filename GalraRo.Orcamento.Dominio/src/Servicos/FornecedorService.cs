/*
 * Supplier search and supplier order lookup, both delegated to the static Produto repository, with
 * each page mapped to its contract page type. A null page from the repository is returned as null
 * rather than mapped. The class keeps no state.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Servicos.Spec;

namespace GalraRo.Orcamento.Dominio.Servicos
{
    public class FornecedorService : IFornecedorService
    {
        public PageMessage<Comum.Contratos.FornecedorContract> PesquisarFornecedor(Comum.Pesquisa.PesquisaFornecedorContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.PesquisarFornecedor(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<Comum.Contratos.FornecedorContract>>();
        }

        /// <summary>
        /// Same null rule as PesquisarFornecedor: no page means null, not an empty page.
        /// </summary>
        public PageMessage<Comum.Contratos.PedidoFornecedorContract> ConsultarPedidoFornecedor(Comum.Pesquisa.PesquisaPedidoFornecedorContract pesquisa)
        {
            var pageMessage = Entidades.Produto.Repository.ConsultarPedidoFornecedor(pesquisa);
            if (pageMessage == null)
                return null;

            return pageMessage.Transform<PageMessage<Comum.Contratos.PedidoFornecedorContract>>();

        }
    }
}
