/*
 * Reads a budget's items, payment form and sales area through the Fenix integration layer. Each
 * method opens its own InvokeContext on the given budget, reads from the object it exposes, and
 * disposes the context before returning, so no state is shared between calls.
 */
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Dominio;
using GalraRo.Dominio.Entidades;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    using Orcamento = GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento;

    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        /// <summary>
        /// Obter itens que fazem parte do orçamento.
        /// </summary>
        /// <param name="orcamento">Orçamento.</param>
        /// <returns>Lista de itens do orçamento.</returns>
        public IList<ItemOrcamento> ObterItensOrcamento(Orcamento orcamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento, true))
            {
                // The first lambda runs the "ObterListaItens" script and the second selects the
                // oItens collection that is read into the page.
                PageMessage<ItemOrcamento> itens = context.List<ItemOrcamento>
                (
                    i => i.ExecuteScript("ObterListaItens", false),
                    i => i.oItens
                );

                // Links every returned item back to the budget passed in, so callers can reach the
                // parent from each item; skipped when nothing came back.
                if ((itens != null) && (itens.Entities != null) && (itens.Entities.Any()))
                    foreach (ItemOrcamento item in itens.Entities)
                        item.Orcamento = orcamento;

                // Returns null if the page or its Entities is null; otherwise returns a new list
                // copied from the entities.
                return itens?.Entities?.ToList();
            }
        }


        /// <summary>
        /// Obtem informaçãoes sobre a forma de pagamento do orçamento.
        /// </summary>
        /// <param name="orcamento">Orçamento.</param>
        /// <returns>Informações da forma de pagamento.</returns>
        public GalraRo.Dominio.Entidades.FormaPagamento ObterFormaPagamento(Orcamento orcamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento, true))
            {
                // Read returns an object, so each value is unboxed. The casts to int throw if the
                // read yields null, while the int? cast lets a null document type become null.
                return new GalraRo.Dominio.Entidades.FormaPagamento()
                {
                    Codigo = (int)context.Read(ii => ii.ObterOID(), i => i.oParcelamento.oFormaDePagamento),
                    Nome = (string)context.Read(ii => ii.ObterNome(), i => i.oParcelamento.oFormaDePagamento),
                    QuantidadeParcelasPrazo = (int)context.Read(ii => ii.ObterParcelasAPrazo(), i => i.oParcelamento.oFormaDePagamento),
                    CodigoTipoDocumento = (int?)context.Read(ii => ii.ObterOID(), i => i.oParcelamento.oTipoDeDocumento)
                };
            }
        }


        /// <summary>
        /// Obtém a área de venda do orçamento.
        /// </summary>
        /// <param name="orcamento">Orçamento.</param>
        /// <returns>Código da área de venda.</returns>
        public int ObterAreaVenda(Orcamento orcamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento, true))
            {
                // Reads the sales area straight from the context, with no sub-object selector, and
                // unboxes it to int.
                return (int)context.Read(ii => ii.ObterAreaDeVenda());
            }
        }
    }
}
