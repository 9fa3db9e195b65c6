/*
 * Writes a customer purchase order number and item prices into a budget, and reads an item's
 * product description, through InvokeContext calls on dynamic members, copying stored values back
 * to the domain items. Each method opens a context on the budget and uses Call to write or run
 * members and Read to fetch them. All but ObterDescricaoTemporaria then raise user messages before
 * other errors, and the price setters first recompute totals with AtualizarTotaisOrcamento.
 */
using GalraRo.Core;
using GalraRo.Dominio;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using System;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    using Orcamento = GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento;

    public partial class OrcamentoRules : GalraRo.Orcamento.Dominio.MotorRegras.IOrcamentoRules
    {
        public void DefinirPedidoCompraOrcamento(Orcamento orcamento, string pedidoCompra)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                context.Call(i => i.cNumeroPedidoCompraDoCliente = pedidoCompra);

                // User messages are checked before general errors, so a message meant for the user
                // is raised first when both exist.
                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);

                context.ThrowErrorsIfExists();
            }
        }

        public string ObterDescricaoTemporaria(Orcamento orcamento, ItemOrcamento itemOrcamento)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // The item is found in oItens by itemOrcamento.Index, and the result is then used
                // as the target of the next Call.
                dynamic oItem = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                return Convert.ToString(context.Call(i => i.ObterDescricao(), i => oItem.oProduto));
            }
        }

        public void AlterarPedidoCompraCliente(Orcamento orcamento, ItemOrcamento itemOrcamento, string pedidoCompraCliente)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                dynamic oItem = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                context.Call(i => i.nLinhaOrdemCompraCliente = !string.IsNullOrEmpty(pedidoCompraCliente) ? pedidoCompraCliente.ToDouble() : 0, i => oItem);

                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);

                context.ThrowErrorsIfExists();
            }
        }

        public void DefinirPrecoProdutoItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, double? precoProduto)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                dynamic oItem = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

                // A null price leaves the stored price unchanged.
                if (precoProduto != null)
                {
                    context.Call(i => i.nPreco = precoProduto.Value, i => oItem);
                }

                // The price is always read back, so the domain item holds the stored value even
                // when nothing was written.
                itemOrcamento.PrecoProduto = context.Call(i => i.nPreco, i => oItem);

                AtualizarTotaisOrcamento(orcamento);
                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void DefinirPrecoTintaItemOrcamento(Orcamento orcamento, ItemOrcamento itemOrcamento, double preco)
        {
            // Items without a paint code return at once, before any context is opened.
            if (itemOrcamento.CodigoTinta == null)
                return;

            using (InvokeContext context = new InvokeContext(orcamento))
            {
                context.Call(i => i.InformarPrecoTinta(itemOrcamento.CodigoTinta.Value, preco), i => i.oItens.oControleTinta);
                // The paint price is read back by paint code instead of copying the argument.
                itemOrcamento.PrecoTinta = context.Read(i => i.ObterPrecoTinta(itemOrcamento.CodigoTinta.Value), i => i.oItens.oControleTinta);

                AtualizarTotaisOrcamento(orcamento);
                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

    }
}
