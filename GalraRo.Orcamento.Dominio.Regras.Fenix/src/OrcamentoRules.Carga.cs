/*
 * Applies freight and delivery-type choices from incoming contracts to a budget through an
 * InvokeContext bound to that budget. Each method writes the contract's values into the budget's
 * objects, reads them back into the same contract so the caller gets the stored result, and then
 * raises any user message before any errors.
 */
using System;
using System.Dynamic;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Dominio;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        #region Frete e tickets de carga
        #region Interface IOrcamentoRules
        public void DefinirFreteCarga(Entidades.Orcamento.Orcamento orcamento, FreteContract frete)
        {
            using (var c = new InvokeContext(orcamento))
            {
                c.Call(i => i.DefinirValorCarga(frete.Carga, frete.Valor), i => i.oFrete);
                c.Call(i => i.DefinirTicketCarga(frete.Carga, frete.Ticket), i => i.oFrete);

                // The read-back comes after both writes, so the contract returns the value and
                // ticket as held for that load.
                frete.Valor = c.Read(i => i.ObterValorCarga(frete.Carga), i => i.oFrete);
                frete.Ticket = c.Read(i => i.ObterTicketCarga(frete.Carga), i => i.oFrete);

                // Totals are recalculated before anything is thrown, so they already include the
                // new freight.
                AtualizarTotaisOrcamento(orcamento);

                c.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);

                c.ThrowErrorsIfExists();
            }
        }
        #endregion
        #endregion

        #region Seleção de tipos de entrega por cargas
        #region Interface IOrcamentoRules
        public void DefinirTipoEntregaCargaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, TipoEntregaOrcamentoContract itemOrcamento)
        {
            using (var c = new InvokeContext(orcamento))
            {
                // The item is looked up by the contract's object code within the budget's items.
                var oItemOrcamento = c.Read(i => i.ObterPorID(itemOrcamento.CodigoObjetoItem), i => i.oItens);

                // If the item is null or DBNull, the method does nothing, throws nothing and
                // leaves the contract unchanged.
                if (!(oItemOrcamento == null || oItemOrcamento is DBNull))
                {
                    c.Call(i => i.cTipoEntregaExpedicao = itemOrcamento.OpcaoEntrega, i => oItemOrcamento);
                    c.Call(i => i.cCarga = itemOrcamento.Carga, i => oItemOrcamento);

                    itemOrcamento.OpcaoEntrega = c.Read(i => i.cTipoEntregaExpedicao, i => oItemOrcamento);
                    itemOrcamento.Carga = c.Read(i => i.cCarga, i => oItemOrcamento);

                    c.ThrowUserMessageIfExists<TipoEntregaOrcamentoContract>(itemOrcamento);

                    c.ThrowErrorsIfExists();
                }
            }
        }
        #endregion
        #endregion
    }
}
