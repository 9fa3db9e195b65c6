/*
 * Lists carriers for a quote through the Fenix integration. Both methods open an InvokeContext
 * bound to the given quote and run the same list search on the dynamic object. They differ only in
 * which carrier member is passed as the search argument: the main carrier or the redespatch
 * carrier. Neither result is cached.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Entidades.Transporte;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public class TransportadoraOrcamentoRepository : RepositoryBase, ITransportadoraOrcamentoRepository
    {
        public IList<Transportadora> Listar(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var invocation = new InvokeContext(orcamento))
            {
                var pageMessage = invocation.List<Transportadora>(delegate(dynamic o, FenixContext c)
                {
                    // The argument is read from the dynamic object handed to the callback, not
                    // from the quote parameter.
                    string BuscarListaTransportadora = o.BuscarLista(o.oTransportadora);

                    return BuscarListaTransportadora;
                });

                // Returns null, not an empty list, when either the page message or its entity
                // collection is null.
                return pageMessage?.Entities?.ToList();
            }
        }
        
        public IList<Transportadora> ListarRedespacho(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var invocation = new InvokeContext(orcamento))
            {
                var pageMessage = invocation.List<Transportadora>(delegate(dynamic o, FenixContext c)
                {
                    // This is the same search as Listar, but it is given oTransportadoraRedespacho
                    // instead.
                    string BuscarListaTransportadora = o.BuscarLista(o.oTransportadoraRedespacho);

                    return BuscarListaTransportadora;
                });

                return pageMessage?.Entities?.ToList();
            }
        }
    }
}
