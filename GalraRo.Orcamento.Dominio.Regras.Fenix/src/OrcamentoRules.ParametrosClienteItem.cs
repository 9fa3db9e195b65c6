/*
 * Sets a budget's seller, branch and type, changes its client and adds product items, each through
 * an InvokeContext built around the budget. After each call the code checks the context for user
 * messages or errors and turns them into exceptions, so a failed step stops the operation. Adding
 * an item reads the item collection, adds the product to it, optionally recalculates totals, and
 * then maps the new dynamic item back to its repository entity by object ID.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Core.Exceptions;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Comum.Contratos;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Comum.Contratos;
using System.Dynamic;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
	public partial class OrcamentoRules : IOrcamentoRules
    {
		/// <summary>
		/// Sets the seller before the branch and throws a DomainLayerException after each, so a
		/// rejected seller stops the method before any branch is set.
		/// </summary>
		private void AdicionarParametrosBasicos(Entidades.Orcamento.Orcamento orcamento, int oidFilial, string codigoVendedor)
        {
            using (InvokeContext invoker = new InvokeContext(orcamento))
            {

                orcamento.CodigoVendedor = codigoVendedor;

                invoker.Call(i => i.DefinirValor(orcamento.CodigoVendedor), i => i.oVendedor);

                if (invoker.HasUserMessage)
                {
                    throw new DomainLayerException(invoker.GetUserMessage());
                }

                invoker.Call(i => i.DefinirValor(oidFilial), i => i.oFilial);

                if (invoker.HasUserMessage)
                {
                    throw new DomainLayerException(invoker.GetUserMessage());
                }

                // Name and code are read only after the branch was accepted, so they describe the
                // branch just set.
                orcamento.FilialOrcamento = invoker.Read(i => i.ObterNome(), i => i.oFilial);
                orcamento.CodigoFilial = invoker.Read(i => i.ObterCodigo(), i => i.oFilial);
                invoker.Call(i => i.cTipoOrcamento = "ORCAMENTO");

            }
        }


		public void AtualizaClienteOrcamento(Entidades.Orcamento.Orcamento orcamento, int codigoCliente)
        {
            using (InvokeContext invoker = new InvokeContext(orcamento))
            {
                // The client is set with an empty string as the second argument, and the budget is
                // updated before any pending message or error is thrown.
                invoker.Call(i => i.DefinirCliente(codigoCliente, string.Empty));

                orcamento.Atualizar();

                invoker.ThrowUserMessageIfExists();
                invoker.ThrowErrorsIfExists();
            }
        }

		public ItemOrcamento AdicionarItem(Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Comum.Contratos.ProdutoContract produto, bool atualizarTotais = true)
        {
            InvokeContext informacoesDoFenix = new InvokeContext(orcamento);

            // The collection is read once and used as the target of the add call.
            object itens = informacoesDoFenix.Read(i => i.oItens); 

            var item = informacoesDoFenix.Call(i => i.Adicionar(produto.Codigo), i => itens);

            // A null item means the add failed, so the errors and user messages collected in the
            // context are thrown.
            if (item == null)
            {
                informacoesDoFenix.ThrowErrorsIfExists();
                informacoesDoFenix.ThrowUserMessageIfExists<ItemOrcamentoContract>(orcamento.ItensOrcamento);
            };

            // Passing false skips recalculating the totals, which then falls to the caller.
            if (atualizarTotais)
            {
                AtualizarTotaisOrcamento(orcamento);
            }

            int idItemObjeto = informacoesDoFenix.Read(i => i.ObterIDObjeto(), i => item);
            // Finds the stored item whose object ID matches the new dynamic item and links the
            // two.
            ItemOrcamento itemOrcamento = DomainBase<ItemOrcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterItemOrcamentoPorIdItemObjeto(orcamento, idItemObjeto);
            itemOrcamento.DynamicInstance = item;

            informacoesDoFenix.ThrowErrorsIfExists();
            informacoesDoFenix.ThrowUserMessageIfExists<ItemOrcamentoContract>(orcamento.ItensOrcamento);

            return itemOrcamento;
        }
    }
}
