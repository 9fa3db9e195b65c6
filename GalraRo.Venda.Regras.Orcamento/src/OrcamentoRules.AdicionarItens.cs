/*
 * Adds products to a quote, sending each one to the paint-item path when it has a paint color and
 * to the general item path otherwise, then setting the new item's position and optional
 * environment. The paint path uses an InvokeContext bound to the quote. It asks the paint-control
 * object of the quote's item list to add the product with its color, then copies the created
 * item's values into a new ItemOrcamento.
 */
using System;
using System.Collections.Generic;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Produto.Contratos;
using GalraRo.Regras.Venda.Orcamento;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public ItemOrcamento AdicionarItemTinta(Entidades.Venda.Orcamento.Orcamento orcamento, ProdutoContract produto)
        {
            using (var context = new InvokeContext(orcamento))
            {
                dynamic item = new object();
                var itens = context.Read(i => i.oItens);
                // Errors from this call are held back rather than thrown here, and
                // ThrowErrorsIfExists raises them before the result is used.
                item = context.CallWithouException(i => i.Adicionar(produto.Codigo, produto.CorTinta.Codigo), i => itens.oControleTinta);
                context.ThrowErrorsIfExists();

                // A null result means no item was created, and AdicionarItens skips such products.
                if (item == null)
                    return null;

                var itemOrcamento = new ItemOrcamento(orcamento, item)
                {
                    CodigoProduto = context.Read(i => i.ObterIdProduto(i.oProduto), i => item),
                    DescricaoProduto = context.Read(i => i.ObterDescricaoProduto(i.oProduto), i => item),
                    Quantidade = context.Read(i => i.nQuantidade, i => item),
                    DespesasInclusas = context.Read(i => i.lRatearOutrasDespesas, i => item),
                    QuantidadeEstoque = context.Read(i => i.nQtdeDisponivel, i => item),
                    Lote = "Não disponível",
                    PrecoProduto = context.Read(i => i.nPreco, i => item),
                    ValorTotal = context.Read(i => i.ObterValorTotal(), i => item)
                };

                itemOrcamento.SetTipoEntrega(context.Read(i => i.cTipoEntrega, i => item));

                return itemOrcamento;
            }

        }

        public void AdicionarItens(Entidades.Venda.Orcamento.Orcamento orcamento, IList<ProdutoContract> produtos)
        {
            foreach (var produtoContract in produtos)
            {
                if (produtoContract == null)
                    return;

                var itemOrcamento = produtoContract.CorTinta == null
                    ? AdicionarItem(orcamento, produtoContract, false)
                    : AdicionarItemTinta(orcamento, produtoContract);
                if (itemOrcamento == null)
                    continue;
                // Index comes from the quote's item count at this moment, so a quote holding 3
                // items gives Index 3.
                itemOrcamento.Index = orcamento.ItensOrcamento.Count;

                if (!string.IsNullOrEmpty(produtoContract.Ambiente))
                    itemOrcamento.AtualizarAmbiente(produtoContract.Ambiente);
            }
        }
    }
}
