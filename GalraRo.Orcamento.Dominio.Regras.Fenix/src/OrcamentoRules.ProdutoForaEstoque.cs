/*
 * Adds an item to the budget for the given product code through an InvokeContext, sets its
 * description, quantity and price, recalculates the budget totals, then copies the item's
 * resulting values into a new ItemOrcamento for the caller.
 */
using System;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Core.Exceptions;
using GalraRo.Comum.Contratos;
using GalraRo.Dominio;


namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules: IOrcamentoRules
	{
		public ItemOrcamento AdicionarProdutoForaEstoque(Entidades.Orcamento.Orcamento orcamento, GalraRo.Comum.Contratos.ProdutoForaEstoqueContract produto)
		{
			using (var context = new InvokeContext(orcamento))
			{
				dynamic oItem = new object();
				dynamic itens = context.Read(i => i.oItens);
				oItem = context.Call(i => i.Adicionar(), i => itens);
				// Throws only when DefinirProduto fails and a user message exists; a failure
				// without a message continues.
				if (!context.Call(i => i.DefinirProduto(produto.Codigo), i => oItem) && context.HasUserMessage)
				{
					throw new DomainLayerException(context.GetUserMessage());
				}
				context.Call(i => i.DefinirNovaDescricao(produto.Descricao), i => oItem.oProduto);
				// Quantity and price are set only when positive, so zero or negative input keeps
				// the item's existing values.
				if (produto.Quantidade > 0) { context.Call(i => i.nQuantidade = produto.Quantidade, i => oItem); }
				if (produto.PrecoUnitario > 0) { context.Call(i => i.nPreco = produto.PrecoUnitario, i => oItem); }
				// User messages become DomainLayerException and other errors a plain Exception,
				// both before the totals are touched.
				if (context.HasUserMessage) { throw new DomainLayerException(context.GetUserMessage()); }
				if (context.HasErrors) { throw new Exception(context.GetErrors()); }
				
				AtualizarTotaisOrcamento(orcamento);
				var oItemOrcamento = new ItemOrcamento(orcamento, oItem);
				// Values are read back from the item rather than taken from the input, so they
				// show what the item actually holds.
				oItemOrcamento.CodigoProduto = context.Read(i => i.oProduto.ObterIdProduto(), i => oItem);
				oItemOrcamento.DescricaoProduto = context.Read(i => i.oProduto.ObterDescricaoProduto(), i => oItem);
				oItemOrcamento.Quantidade = context.Read(i => i.nQuantidade, i => oItem);
				oItemOrcamento.DespesasInclusas = context.Read(i => i.lRatearOutrasDespesas, i => oItem);
				oItemOrcamento.QuantidadeEstoque = context.Read(i => i.nQtdeDisponivel, i => oItem);
				oItemOrcamento.Lote = "Não disponível";
				oItemOrcamento.PrecoProduto = context.Read(i => i.nPreco, i => oItem);
				oItemOrcamento.ValorTotal = context.Read(i => i.ObterValorTotal(), i => oItem);
				oItemOrcamento.SetTipoEntrega(context.Read(i => i.cTipoEntrega, i => oItem));
				return oItemOrcamento;
			}
		}
	}
}
