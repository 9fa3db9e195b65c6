/*
 * Queries suppliers and supplier orders through the Fenix integration and returns them as pages.
 * Each query opens its own InvokeContext on the current Fenix session for a named class, makes one
 * call on it, and disposes the context once the page is returned.
 */
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Fornecedor;
using GalraRo.Fornecedor.Contratos;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Fornecedor;
using GalraRo.Spring.Data.NHibernate;
using System.Collections.Generic;

namespace GalraRo.Fornecedor.Repositorios
{
    public class FornecedorRepository : RepositoryBase<Entidades.Fornecedor.Fornecedor>, IFornecedorRepository
    {
        /// <summary>
        /// Each constant names the class a context is opened against, so a query must use the
        /// constant that matches the method it calls.
        /// </summary>
        const string ConsultarFornecedorClasse = "CtrClassConsultaFornecedor";
        const string ConsultarPedidoFornecedorClasse = "CtrClassConsultaPedidoFornecedor";

        /// <summary>
        /// Filters only by product code and branch code; page size and page number go to List
        /// unchanged.
        /// </summary>
        public PageMessage<PedidoFornecedor> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true),
                ConsultarPedidoFornecedorClasse, false))
            {
                return contexto.List<PedidoFornecedor>
                    ((o, c) => o.ConsultaPedidoFornecedor(pesquisa.CodigoProduto, pesquisa.CodigoFilial), pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }

        public PageMessage<Entidades.Fornecedor.Fornecedor> PesquisarFornecedor(PesquisaFornecedorContract pesquisa)
        {
            using (var contexto = new InvokeContext(FenixSession.GetCurrent(true),
                ConsultarFornecedorClasse, false))
            {
                // All seven filter fields are passed by position, so their order must match the
                // parameter order of ConsultaFornecedor.
                return contexto.List<Entidades.Fornecedor.Fornecedor>
                    ((o, c) => o.ConsultaFornecedor(
                        pesquisa.Codigo
                        , pesquisa.Nome
                        , pesquisa.CnpjCpf
                        , pesquisa.InscricaoEstadual
                        , pesquisa.RazaoSocial
                        , pesquisa.PrestadorDeServicos
                        , pesquisa.CategoriaPrestadorDeServicos), pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
            }
        }
    }
}
