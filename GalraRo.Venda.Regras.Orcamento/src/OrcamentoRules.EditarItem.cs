/*
 * Applies the edits in a quote item to the matching item of the external object bound to the
 * quote, then copies the recomputed results back into that same item. The external item is found
 * by the item's Index and its error log is cleared. Each field is then written through the
 * context, and the quote totals are refreshed. Values read afterwards therefore reflect whatever
 * the external side kept.
 */
#region usings

using GalraRo.Comum;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using System;

#endregion

namespace GalraRo.Venda.Regras.Orcamento
{

    public partial class OrcamentoRules : IOrcamentoRules
    {
        public ItemOrcamento EditarItemOrcamento(global::GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento item)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // Looks up the external item at item.Index in the quote's oItens. It is dynamic,
                // so its member names are resolved only at run time.
                dynamic itemOrcamento = context.Read(i => i.Obter(item.Index), i => i.oItens);
                // Clearing the external log and blanking IdentificadorErro first means any message
                // picked up below comes from this edit.
                context.Call(i => i.LimparLogErro(), i => itemOrcamento, true, false, null, true);
                item.IdentificadorErro = string.Empty;

                context.Call(i => i.nQuantidade = item.Quantidade, i => itemOrcamento, true, false, null, true);
                context.Call(i => i.lRatearOutrasDespesas = item.DespesasInclusas, i => itemOrcamento, true, false, null, true);

                // Optional fields are written only when set, so a null TipoEntrega or an empty
                // date leaves the external value unchanged.
                if (item.TipoEntrega != null)
                    context.Call(i => i.cTipoEntrega = item.TipoEntrega.Codigo, i => itemOrcamento, true, false, null, true);
                if (item.DataPrevisaoEntrega.HasValue)
                    context.Call(i => i.dPrevisaoEntrega = item.DataPrevisaoEntrega.Value, i => itemOrcamento, true, false, null, true);
                if (item.DataMarcadaEntrega.HasValue)
                    context.Call(i => i.dEntregaMarcada = item.DataMarcadaEntrega.Value, i => itemOrcamento, true, false, null, true);
                // Manhã is sent as "M" and Tarde as "T". Any other turn is sent as an empty
                // string.
                if (item.TurnoEntrega.HasValue)
                    context.Call(i => i.cTurnoEntrega = item.TurnoEntrega.Value == TurnosEntrega.Manhã ? "M" : item.TurnoEntrega.Value == TurnosEntrega.Tarde ? "T" : string.Empty, i => itemOrcamento, true, false, null, true);
                // The boolean is passed as 1 or 0.
                context.Call(i => i.DefinirEntregaPosterior(item.EntregaPosterior ? 1 : 0), i => itemOrcamento, true, false, null, true);

                item.ValorTotal = context.Read(i => itemOrcamento.ObterValorTotal(), i => itemOrcamento);

                // Runs after every field is written, so the totals include the new quantity.
                this.AtualizarTotaisOrcamento(orcamento);

                // Quantity is read back from the external item, so the caller sees the value it
                // actually kept.
                item.Quantidade = itemOrcamento.nQuantidade;

                // A non-empty LogUsuario is returned to the caller as the item's
                // IdentificadorErro.
                if (!string.IsNullOrEmpty(itemOrcamento.LogUsuario))
                {
                    item.Quantidade = itemOrcamento.nQuantidade;
                    item.IdentificadorErro = itemOrcamento.LogUsuario;
                }

                item.DataPrevisaoEntrega = context.Read(i => i.dPrevisaoEntrega, i => itemOrcamento);
                item.DataMarcadaEntrega = context.Read(i => i.dEntregaMarcada, i => itemOrcamento);
                // Only "M" and "T" map back to a turn. An empty string or any other code becomes
                // null.
                item.TurnoEntrega = context.Read(i => (i.cTurnoEntrega == "M") ? (TurnosEntrega?)TurnosEntrega.Manhã : (i.cTurnoEntrega == "T") ? (TurnosEntrega?)TurnosEntrega.Tarde : (TurnosEntrega?)null, i => itemOrcamento);

                return item;
            }
        }
    }
}
