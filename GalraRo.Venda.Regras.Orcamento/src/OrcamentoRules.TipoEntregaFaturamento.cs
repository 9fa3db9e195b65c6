/*
 * Applies delivery and billing choices from callers to single items of a budget that lives in a
 * back-office object reached through InvokeContext. Each method opens an InvokeContext on the
 * budget, finds the item in its oItens collection and writes the choice to it. It then either
 * reads values back into the caller's object or recalculates the budget totals.
 */
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento;
using System;
using System.Linq;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// Finds the item by CodigoObjetoItem rather than by position, and returns without changes
        /// when it is missing.
        /// </summary>
        public void DefinirTipoEntregaCargaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, TipoEntregaOrcamentoContract itemOrcamento)
        {
            using (var invokeContext = new InvokeContext(orcamento))
            {
                dynamic iIndexItem = new object();
                iIndexItem = invokeContext.Read(i => i.ObterPorID(itemOrcamento.CodigoObjetoItem),
                                                                   i => i.oItens);
                // A missing item can come back as null or as DBNull, so both end the method early.
                if (iIndexItem == null
                    || iIndexItem is DBNull)
                    return;

                invokeContext.CallWithouException(i => i.cTipoEntregaExpedicao = itemOrcamento.OpcaoEntrega, i => iIndexItem);
                invokeContext.CallWithouException(i => i.cCarga = itemOrcamento.Carga, i => iIndexItem);

                // Reading back replaces the caller's inputs with what the item holds after the
                // writes.
                itemOrcamento.OpcaoEntrega = invokeContext.Read(i => i.cTipoEntregaExpedicao,
                                                                i => iIndexItem);

                itemOrcamento.Carga = invokeContext.Read(i => i.cCarga,
                                                                i => iIndexItem);
                return;
            }
        }

        /// <summary>
        /// Finds the item by its Index, with no check for a missing item.
        /// </summary>
        public void DefinirTipoEntregaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, string codigoTipoEntrega)
        {
            using (var invokeContext = new InvokeContext(orcamento))
            {
                dynamic iIndexItem = new object();
                iIndexItem = invokeContext.Read(i => i.Obter(itemOrcamento.Index),
                                                                   i => i.oItens);

                invokeContext.CallWithouException(i => i.cTipoEntrega = codigoTipoEntrega, i => iIndexItem);
                // The scheduled and forecast dates are read after the new delivery type is set, so
                // they reflect that type.
                itemOrcamento.DataMarcadaEntrega = invokeContext.Read(i => i.dEntregaMarcada, i => iIndexItem);
                itemOrcamento.DataPrevisaoEntrega = invokeContext.Read(i => i.dPrevisaoEntrega, i => iIndexItem);
                // The on-order flag is true when the back-office result is above zero.
                itemOrcamento.VendaSobEncomenda = invokeContext.Read(i => i.ObterEncomenda() > 0, i => iIndexItem);

                // Recalculates the budget totals after the item changes.
                AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirTipoFaturamentoItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, TiposFaturamentoItemOrcamento? tipoFaturamento)
        {
            using (var invokeContext = new InvokeContext(orcamento))
            {
                dynamic iIndexItem = new object();
                iIndexItem = invokeContext.Read(i => i.Obter(itemOrcamento.Index),
                                                                   i => i.oItens);

                // With no billing type given, 1 is sent; otherwise the enum's integer value is
                // sent.
                invokeContext.CallWithouException(i => i.DefinirTipoFaturamento(tipoFaturamento.HasValue ? tipoFaturamento.Value.ToInt32() : 1), i => iIndexItem);

                AtualizarTotaisOrcamento(orcamento);
            }
        }
    }
}
