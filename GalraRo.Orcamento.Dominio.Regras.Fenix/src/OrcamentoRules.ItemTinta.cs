/*
 * Adds a paint product to a quote through an external order model reached with dynamic calls, then
 * returns a quote line filled from the added item. It opens one InvokeContext around the quote,
 * adds the item through the model's paint control, stops on any reported error or user message,
 * and reads the new item's fields into an ItemOrcamento.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public ItemOrcamento AdicionarItemTinta(Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Comum.Contratos.ProdutoContract produto)
        {
            using (var Context = new InvokeContext(orcamento))
            {
                dynamic item = new object();
                // The item collection is read first because the add call below targets its paint
                // control member.
                dynamic itens = Context.Read(x => x.oItens);
                // Adds by product code together with the paint colour's external code, not the
                // product alone.
                item = Context.Call(
                x => x.Adicionar(produto.Codigo, produto.CorTinta.CodigoExterno),
                x => itens.oControleTinta, true, false, null);
                // Raise any errors and refusals reported by the call before reading fields, so no
                // quote line is built from a failed addition.
                Context.ThrowErrorsIfExists();
                Context.ThrowUserMessageIfExists();
                // Each read passes k => item, so values come from the newly added item rather than
                // the quote; the batch is fixed text because none is read.
                ItemOrcamento itemAdicionado = new ItemOrcamento(orcamento, item)
                {
                    CodigoProduto = Context.Read(x => x.oProduto.ObterIdProduto(), k=> item),
                    DescricaoProduto = Context.Read(x => x.oProduto.ObterDescricaoProduto(), k => item),
                    Quantidade = Context.Read(x => x.nQuantidade, k => item),
                    DespesasInclusas = Context.Read(x => x.lRatearOutrasDespesas, k => item),
                    QuantidadeEstoque = Context.Read(x => x.nQtdeDisponivel, k => item),
                    Lote = "Não disponível",
                    PrecoProduto = Context.Read(x => x.nPreco, k => item),
                    ValorTotal = Context.Read(x => x.ObterValorTotal(), k => item),
                };
                // Delivery type goes through SetTipoEntrega after construction instead of the
                // initializer.
                itemAdicionado.SetTipoEntrega(Context.Read(x => x.cTipoEntrega, k => item));
                // Returning inside the using block disposes the context once the line is built.
                return itemAdicionado;
            }
        }
    }
}
