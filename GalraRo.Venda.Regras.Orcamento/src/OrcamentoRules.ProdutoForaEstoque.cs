/*
 * Adds a product that is outside stock to a quote by working through the quote's own objects in an
 * InvokeContext. A new item is appended to the quote's item list and given the product code and
 * description, plus quantity and price when supplied. The quote totals are then recalculated, and
 * the item's values are read back into the returned ItemOrcamento.
 */
namespace GalraRo.Venda.Regras.Orcamento
{
    using Entidades.Venda.Orcamento;
    using Core.Exceptions;
    using Integracao.Fenix;
    using Produto.Contratos;
    using Exception = System.Exception;

    public partial class OrcamentoRules : GalraRo.Regras.Venda.Orcamento.IOrcamentoRules
    {
        public ItemOrcamento AdicionarProdutoForaEstoque(Entidades.Venda.Orcamento.Orcamento orcamento, ProdutoForaEstoqueContract produto)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The placeholder is replaced by the object that Adicionar returns, so all later
                // calls target the newly appended item.
                dynamic item = new object();

                dynamic listaItens = context.Read(i => i.oItens);

                item = context.Call(i => i.Adicionar(), i => listaItens);

                // A failed DefinirProduto stops here only when the context carries a user message;
                // otherwise execution continues to the later error check.
                if (!context.Call(i => i.DefinirProduto(produto.Codigo), i => item) && context.HasUserMessage)
                {
                    throw new DomainLayerException(context.GetUserMessage());
                }

                context.Call(i => i.DefinirNovaDescricao(produto.Descricao), i => item.oProduto);

                // Zero or negative values are skipped, so the item keeps the quantity or price it
                // already has.
                if (produto.Quantidade > 0) context.Call(i => i.nQuantidade = produto.Quantidade, i => item);
                if (produto.PrecoUnitario > 0) context.Call(i => i.nPreco = produto.PrecoUnitario, i => item);

                if (context.HasErrors) throw new Exception(context.GetErrors());

                // This runs only after the error check, so totals are never recalculated for an
                // item that failed.
                AtualizarTotaisOrcamento(orcamento);
                
                var itemOrcamento = new ItemOrcamento(orcamento, item)
                {
                    CodigoProduto = (string) context.Read(i => i.oProduto.ObterIdProduto(), i => item),
                    DescricaoProduto = (string) context.Read(i => i.oProduto.ObterDescricaoProduto(), i => item),
                    Quantidade = (double) context.Read(i => i.nQuantidade, i => item),
                    DespesasInclusas = (bool) context.Read(i => i.lRatearOutrasDespesas, i => item),
                    QuantidadeEstoque = (double) context.Read(i => i.nQtdeDisponivel, i => item),
                    Lote = "Não disponível",
                    PrecoProduto = (double) context.Read(i => i.nPreco, i => item),
                    ValorTotal = (double) context.Read(i => i.ObterValorTotal(), i => item),
                };

                itemOrcamento.SetTipoEntrega(context.Read(i => i.cTipoEntrega, i => item));

                return itemOrcamento;
            }
        }
    }
}
