/*
 * Reads document types from the current Fenix session through an InvokeContext bound to the
 * TipoDeDocumento class. Each listing method calls LimparFiltro, adds at most one filter, runs
 * BuscarLista and copies the returned entities into a list. A single item is fetched by code
 * through the generic domain repository instead.
 */
namespace GalraRo.Financeiro.Repositorios
{
    using System.Collections.Generic;
    using System.Linq;

    using GalraRo.Integracao.Fenix;
    using GalraRo.Data.Pagging;
    using GalraRo.Repositorios.Financeiro;
    using GalraRo.Entidades.Financeiro;
    using GalraRo.Spring.Data;
    using GalraRo.Entidades.Comum;
    using GalraRo.Repositorios.Comum;
    using TALNEREN.FENIXNET.DataModel;
    public class TipoDocumentoRepository : RepositoryBase, ITipoDocumentoRepository
    {
        /// <summary>
        /// Class name handed to every InvokeContext, so both listing methods query the same remote
        /// class.
        /// </summary>
        private const string TipoDocumentoClasse = "TipoDeDocumento";

        public IList<TipoDocumento> Listar(int codigoFormaPagamento)
        {
            // The context lives only for this call and is disposed when the using block ends.
            using (var context = new InvokeContext(FenixSession.GetCurrent(), TipoDocumentoClasse))
            {
                // Only the document types of the given payment method.
                context.Call(t => t.LimparFiltro());
                context.Call(t => t.AdicionarFiltro(t.ENum_FormaDePagamento.oEnum, codigoFormaPagamento));

                var igateTipoDocumento = context.List<TipoDocumento>(
                    o => o.BuscarLista()
                );

                // Yields null, not an empty list, when the search result or its Entities is null,
                // so callers must check for null.
                return igateTipoDocumento?.Entities?.ToList();
            }
        }

        /// <summary>
        /// A null tipoParcela lists every document type. Vista filters to cash (VISTA) and Prazo
        /// to instalment (PRAZO). Any other value adds no filter.
        /// </summary>
        public IList<TipoDocumento> ListarTiposDocumento(TipoParcela? tipoParcela)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), TipoDocumentoClasse))
            {
                // Runs before the optional filter, so the search carries at most the one condition
                // added below.
                context.Call(t => t.LimparFiltro());

                if (tipoParcela != null)
                {
                    switch (tipoParcela)
                    {
                        case (TipoParcela.Vista):
                            context.Call(t => t.AdicionarFiltro(t.Enum_VistaPrazo, oENum.VISTA));
                            break;
                        case (TipoParcela.Prazo):
                            context.Call(t => t.AdicionarFiltro(t.Enum_VistaPrazo, oENum.PRAZO));
                            break;
                    }
                }

                var igateTipoDocumento = context.List<TipoDocumento>(
                    o => o.BuscarLista()
                );

                // Returns null on a null result or null Entities, the same as Listar.
                return igateTipoDocumento?.Entities?.ToList();
            }
        }

        /// <summary>
        /// Returns an Item rather than a TipoDocumento, read through the shared
        /// DomainBaseRepository and not through a Fenix InvokeContext.
        /// </summary>
        public Item Obter(int codigoTipoDocumento) => DomainBaseRepository<Item, IItemRepository>.Repository.Get(codigoTipoDocumento);
    }
}
