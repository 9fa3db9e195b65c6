/*
 * Reads budget items and document types through the Fenix integration, using one InvokeContext per
 * lookup. An index lookup reads the item handle at that position, takes its object ID and then
 * runs the ID lookup. The ID lookup opens its own context, lists items filtered by that ID and
 * keeps the first one. Document types are listed after the filter is reset, narrowed by cash or
 * term only when a matching parcel type is given. The payment-form codes are copied onto the
 * budget only when a payment form is found.
 */
using GalraRo.Comum;
using GalraRo.Comum.Enum;
using GalraRo.Dominio.Entidades;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        #region Métodos Recuperados da Classe Fenix

        /// <summary>
        /// Obter ITem Orcamento pelo indice do item na lista dos itens
        /// </summary>
        /// <param name="orcamento"></param>
        /// <param name="indiceItemOrcamento"></param>
        /// <returns></returns>
        public ItemOrcamento ObterItemOrcamentoPorIndice(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, int indiceItemOrcamento)
        {
            using (var ctx = new InvokeContext(orcamento, true))
            {
                dynamic oItem = new object();
                oItem = ctx.Read(i => i.Obter(indiceItemOrcamento), i => i.oItens);
                // An empty slot, whether null or DBNull, means there is no item at that index, so
                // null is returned before any ID is read.
                if (oItem == null || oItem is System.DBNull) return null;
                // The current context is passed along so the item handle is read before this using
                // block disposes it.
                return ObterItemOrcamento(orcamento, ctx, oItem);
            }
        }

        /// <summary>
        /// O item do Fenix lido pela posição vira ItemOrcamento pelo ID do seu objeto.
        /// </summary>
        private ItemOrcamento ObterItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, InvokeContext ctx, dynamic oItem)
        {
            // The object ID is cast to int and used for a second lookup, which opens a context
            // nested inside the caller's.
            return ObterItemOrcamentoPorIdItemObjeto(orcamento, (int)ctx.Read(i => i.ObterIDObjeto(), i => oItem));
        }

        /// <summary>
        /// Obtém o Item Orcamento pelo ID do Item (Objeto).
        /// </summary>
        /// <param name="orcamento"></param>
        /// <param name="idItemObjeto"></param>
        /// <returns></returns>
        public ItemOrcamento ObterItemOrcamentoPorIdItemObjeto(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, int idItemObjeto)
        {
            using (var ctx = new InvokeContext(orcamento))
            {
                var itens = ctx.List<ItemOrcamento>(c => c.ObterListaItens(false, idItemObjeto), i => i.oItens, false);
                // Yields null when the list, its Entities or the result set is empty.
                var itemOrcamento = itens?.Entities?.FirstOrDefault();
                // The back-reference to the budget is set only when an item was found.
                if (itemOrcamento != null) itemOrcamento.Orcamento = orcamento;
                return itemOrcamento;
            }
        }

        /// <summary>
        /// Listar os tipos de documento.
        /// </summary>
        /// <param name="tipoParcela">Forma de pagamento do orçamento</param>
        /// <returns></returns>
        public IList<GalraRo.Dominio.Entidades.TipoDocumento> ListarTiposDocumento(TipoParcela? tipoParcela)
        {
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(), TipoDeDocumentoClasse))
            {
                // The filter is cleared first so that only the filter added below applies.
                ctx.Call(i => i.LimparFiltro());
                // A null parcel type, or any value other than Vista or Prazo, lists every document
                // type unfiltered.
                if (tipoParcela != null)
                {
                    switch (tipoParcela)
                    {
                        case TipoParcela.Vista:
                            ctx.Call(p => p.AdicionarFiltro("oENum", p.Enum_VistaPrazo().oENum, "VISTA"), isMandatory: true);
                            break;
                        case TipoParcela.Prazo:
                            ctx.Call(p => p.AdicionarFiltro("oENum", p.Enum_VistaPrazo().oENum, "PRAZO"), isMandatory: true);
                            break;
                        default:
                            break;
                    }

                }
                // Returns null, not an empty list, when Entities is null.
                return ctx.List<GalraRo.Dominio.Entidades.TipoDocumento>(i => i.BuscarLista()).Entities?.ToList();
            }
        }

        public void CarregarFormaPagamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            var fpgto = ObterFormaPagamento(orcamento);
            // With no payment form, the budget's codes are left unchanged.
            if (fpgto == null) return;
            orcamento.CodigoFormaPagamento = fpgto.Codigo;
            orcamento.CodigoTipoDocumento = fpgto.CodigoTipoDocumento;
        }
        #endregion
    }
}
