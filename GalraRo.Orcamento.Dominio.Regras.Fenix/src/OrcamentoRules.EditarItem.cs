/*
 * Applies a domain item's edits to the matching item held by the Fenix engine context of an
 * orcamento, then copies the engine's results back. Inside one context, the engine item is fetched
 * by Index and its error log cleared. Quantity, expense flag and delivery fields are then pushed,
 * and the order totals recomputed. A user message aborts with an exception; otherwise any log text
 * is kept and delivery values are read back.
 */
using GalraRo.Core.Exceptions;
using GalraRo.Integracao.Fenix;
using GalraRo.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using System;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public ItemOrcamento EditarItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento item)
        {
            using (var motorFenix = new InvokeContext(orcamento))
            {
                dynamic oItem = new object();
                // The dynamic placeholder is replaced by the engine item found in oItens at
                // item.Index.
                oItem = motorFenix.Read(i => i.Obter(item.Index), i => i.oItens);

                motorFenix.Call(i => i.LimparLogErro(), i => oItem, true);

                // Reset so an error text from an earlier edit is not returned when this edit logs
                // nothing.
                item.IdentificadorErro = string.Empty;

                motorFenix.Call(i => i.nQuantidade = item.Quantidade, i => oItem, true);
                motorFenix.Call(i => i.lRatearOutrasDespesas = item.DespesasInclusas, i => oItem, true);
                // Optional fields are pushed only when set; a null leaves the engine's current
                // value in place.
                if (item.TipoEntrega != null) motorFenix.Call(i => i.cTipoEntrega = item.TipoEntrega.Codigo, i => oItem, true);
                if (item.DataPrevisaoEntrega.HasValue) motorFenix.Call(i => i.dPrevisaoEntrega = item.DataPrevisaoEntrega.Value, i => oItem, true);
                if (item.DataMarcadaEntrega.HasValue) motorFenix.Call(i => i.dEntregaMarcada = item.DataMarcadaEntrega.Value, i => oItem, true);
                // Manhã maps to "M", Tarde to "T", and any other shift to an empty string.
                if (item.TurnoEntrega.HasValue) motorFenix.Call(i => i.cTurnoEntrega = item.TurnoEntrega.Value == TurnosEntrega.Manhã ? "M" : item.TurnoEntrega.Value == TurnosEntrega.Tarde ? "T" : string.Empty, i => oItem, true);
                
                motorFenix.Call(i => i.DefinirEntregaPosterior(item.EntregaPosterior ? 1 : 0), i => oItem, true);
                
                item.ValorTotal = motorFenix.Read(i => oItem.ObterValorTotal(), i => oItem);

                // Totals are recomputed before the message check, so they update even when the
                // method then throws.
                this.AtualizarTotaisOrcamento(orcamento);

                if (motorFenix.HasUserMessage)
                {
                    // The quantity the engine kept replaces the requested one before the exception
                    // is raised.
                    item.Quantidade = oItem.nQuantidade;
                    throw new DomainLayerException(motorFenix.GetUserMessage());
                }

                // A non-empty log does not throw; the item is returned with the log text as
                // IdentificadorErro.
                if (!string.IsNullOrEmpty(oItem.LogUsuario))
                {
                    item.Quantidade = oItem.nQuantidade;
                    item.IdentificadorErro = oItem.LogUsuario;
                }
                
                item.DataPrevisaoEntrega = (DateTime?)motorFenix.Read(i => i.dPrevisaoEntrega, i => oItem);
                item.DataMarcadaEntrega = (DateTime?)motorFenix.Read(i => i.dEntregaMarcada, i => oItem);
                // Reverse of the shift mapping: any code other than "M" or "T" gives null.
                item.TurnoEntrega = (TurnosEntrega?)motorFenix.Read(i => i.cTurnoEntrega == "M" ? TurnosEntrega.Manhã : i.cTurnoEntrega == "T" ? TurnosEntrega.Tarde : (TurnosEntrega?)null, i => oItem);

                return item;
            }
        }
    }
}
