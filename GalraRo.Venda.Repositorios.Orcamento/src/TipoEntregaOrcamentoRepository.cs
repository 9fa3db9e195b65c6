/*
 * Pages the delivery types for one budget by opening an InvokeContext on that budget and calling
 * its per-delivery-type load list, with paging taken from the filter.
 */
using GalraRo.Comum;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public class TipoEntregaOrcamentoRepository : RepositoryBase, ITipoEntregaOrcamentoRepository
    {
        public PageMessage<TipoEntregaOrcamento> Listar(Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarTiposEntregaContract filtros)
        {
            // The context is disposed when this block ends, after List has built the page.
            using (var context = new InvokeContext(orcamento))
            {
                return context.List<TipoEntregaOrcamento>((o, c) => o.ObterListaCargaPorTipoEntrega(),
                                                          filtros.TamanhoPagina,
                                                          filtros.NumeroPagina,
                                                          true);
            }
        }
    }
}
