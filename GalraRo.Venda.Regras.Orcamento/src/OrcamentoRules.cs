/*
 * Adds a product as an item to a quote by driving the quote's dynamic object through an invocation
 * context. It optionally sets quantity and price and recalculates totals, then loads the stored
 * item by the object id and returns it with the dynamic item attached.
 */
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        private const string OrcamentoClasse = "OrcamentoVenda";

        public ItemOrcamento AdicionarItem(
            Entidades.Venda.Orcamento.Orcamento orcamento,
            GalraRo.Produto.Contratos.ProdutoContract produto,
            bool atualizarTotais = true)
        {
            using (var invoker = new InvokeContext(orcamento))
            {
                dynamic item = new object();
                dynamic itens = invoker.Read(i => i.oItens);

                // The product code is added to the items collection read just above.
                item = invoker.Call(i => i.Adicionar(produto.Codigo), i => itens, true, false, null, true);

                // A null item is taken as a failed add, so any errors collected by the context are
                // raised here.
                if (item == null)
                    invoker.ThrowErrorsIfExists();

                // Only positive quantity and price are applied, so zero or negative values leave
                // the item as the add created it.
                if (produto.Quantidade > 0)
                    invoker.CallWithouException(i => i.nQuantidade = produto.Quantidade, i => item);

                if (produto.Preco > 0)
                    invoker.CallWithouException(i => i.nPreco = produto.Preco, i => item);

                if (atualizarTotais)
                    AtualizarTotaisOrcamento(orcamento);

                // The item's object id is the key used to look up its repository record below.
                int Id = invoker.Read(i => i.ObterIDObjeto(), i => item);

                var itemOrcamento = DomainBase<ItemOrcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterItemOrcamentoPorIdItemObjeto(orcamento, Id);
                itemOrcamento.DynamicInstance = item;

                return itemOrcamento;
            }
        }
    }
}
