/*
 * Applies a down-payment value, a product price, a paint price or an item quantity to a quote.
 * Each command opens an InvokeContext on the quote, writes the value through a lambda aimed at a
 * target chosen by a second lambda (the item list, one item or the paint control), then reads the
 * resulting value back into the entity. The price and quantity commands end with
 * AtualizarTotaisOrcamento. The down-payment command instead reloads Parcelamento from the
 * repository.
 */
using GalraRo.Integracao.Fenix;

namespace GalraRo.Venda.Regras.Orcamento
{

public partial class OrcamentoRules : GalraRo.Regras.Venda.Orcamento.IOrcamentoRules
{

	#region Métodos

	#region Públicos

	#region Comandos
        public void DefinirPlanoPagamentoValorEntrada(Entidades.Venda.Orcamento.Orcamento orcamento, double valorEntrada)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.nValorParcelaEntrada = valorEntrada);
                // The installments are fetched only after the entry value has been written, so the
                // repository query runs against the updated quote.
                orcamento.Parcelamento = GalraRo.Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
            }
        }

        public void DefinirPrecoProdutoItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, Entidades.Venda.Orcamento.ItemOrcamento itemOrcamento, double? precoProduto)
        {
            using (var context = new InvokeContext(orcamento))
            {
                var item = new object();
                // The item is looked up in oItens by itemOrcamento.Index, so that index must match
                // the item's position in the underlying list.
                item = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                // With a null price nothing is written, but the current price is still read back
                // and the totals are still recomputed.
                if (precoProduto.HasValue)
                    context.CallWithouException(i => i.nPreco = precoProduto.Value, i => item);
                itemOrcamento.PrecoProduto = context.CallWithouException(i => i.nPreco, i => item);
                this.AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirPrecoTintaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, Entidades.Venda.Orcamento.ItemOrcamento itemOrcamento, double preco)
        {
            // Items without a paint code return here, with no write and no totals update.
            if (!itemOrcamento.CodigoTinta.HasValue)
                return;
            using (var context = new InvokeContext(orcamento))
            {
                // The price is stored and then read back by paint code in oItens.oControleTinta,
                // not on the item itself.
                context.Call(i => i.InformarPrecoTinta(itemOrcamento.CodigoTinta.Value, preco), i => i.oItens.oControleTinta);
                itemOrcamento.PrecoTinta = context.Read(i => i.ObterPrecoTinta(itemOrcamento.CodigoTinta.Value), i => i.oItens.oControleTinta);
                this.AtualizarTotaisOrcamento(orcamento);
            }
        }

        public void DefinirQuantidadeItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, Entidades.Venda.Orcamento.ItemOrcamento itemOrcamento, double quantidade)
        {
            using (var context = new InvokeContext(orcamento))
            {
                var item = new object();
                item = context.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);
                context.CallWithouException(i => i.nQuantidade = quantidade, i => item);
                // The flag is computed after the new quantity is set: it is true only when
                // ObterEncomenda returns a value above zero.
                itemOrcamento.VendaSobEncomenda = context.CallWithouException(i => i.ObterEncomenda() > 0, i => item);
                this.AtualizarTotaisOrcamento(orcamento);
            }
        }

        #endregion
        #endregion
        #endregion
}

}
