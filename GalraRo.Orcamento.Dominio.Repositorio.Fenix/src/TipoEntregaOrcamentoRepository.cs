/*
 * Lists a quote's delivery types page by page: a context is opened on the quote itself, and the
 * quote's load list by delivery type is read within it.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public class TipoEntregaOrcamentoRepository : RepositoryBase, ITipoEntregaOrcamentoRepository
    {
        public PageMessage<TipoEntregaOrcamento> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosListarTiposEntregaContract filtros)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // Only the paging values of the filter are used here.
                return context.List<TipoEntregaOrcamento>((o, ctx) => o.ObterListaCargaPorTipoEntrega(), filtros.TamanhoPagina, filtros.NumeroPagina, true);
            }
        }
    }
}
