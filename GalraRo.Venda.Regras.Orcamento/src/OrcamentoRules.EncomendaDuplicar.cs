/*
 * Applies changes to a quote through an InvokeContext that forwards dynamic calls to an underlying
 * object, then keeps the entity in step with it. The setters end by recomputing totals with
 * AtualizarTotaisOrcamento. Duplicar builds a fresh context, imports an existing quote under a
 * seller, loads it and registers it in the session.
 */
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Spring.Data;
using System;
namespace GalraRo.Venda.Regras.Orcamento
{
	public partial class OrcamentoRules : GalraRo.Regras.Venda.Orcamento.IOrcamentoRules
	{
		public void DefinirValorSeguroEntrega(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, double? valorSeguroEntrega)
		{
			using (InvokeContext invokeContext = new InvokeContext(orcamento))
			{
				invokeContext.Call((dynamic i) =>
				{
					// A null value is stored as 0.0, so clearing the insurance sets it to zero
					// rather than leaving the old amount.
					return i.nValorSeguro = ((!valorSeguroEntrega.HasValue) ? 0.0 : valorSeguroEntrega.Value);
				}, true);
				this.AtualizarTotaisOrcamento(orcamento);
			}
		}
		public void DefinirVendaSobEncomendaItemOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, bool vendaSobEncomenda)
		{
			using (InvokeContext invokeContext = new InvokeContext(orcamento))
			{
				object itemFenix = new object();
				// The item is located in oItens by the entity's Index, not by its Identificador.
				itemFenix = invokeContext.Read((dynamic i) => i.Obter(itemOrcamento.Index), (dynamic i) => i.oItens);
				// Errors from this call are not raised here.
				invokeContext.CallWithouException((dynamic i) => i.DefinirEncomenda(vendaSobEncomenda ? 1 : 0), (dynamic i) => itemFenix);
				// The flag is read back, so the entity holds whatever the underlying item
				// accepted, not the requested value; ObterEncomenda returning 1 means true.
				itemOrcamento.VendaSobEncomenda = (bool)invokeContext.Call((dynamic i) => (i.ObterEncomenda() == 1), (dynamic i) => itemFenix, true);
				this.AtualizarTotaisOrcamento(orcamento);
			}
		}
		public bool DescontoPendenteItemOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento, double preco)
		{
			using (InvokeContext invokeContext = new InvokeContext(orcamento))
			{
				dynamic itemFenix = new object();
				itemFenix = invokeContext.Read((dynamic i) => i.ObterPorId(itemOrcamento.Identificador), (dynamic i) => i.oItens);
				// A missing item, null or DBNull, yields false without asking for the pending
				// discount.
				return itemFenix != null && !(itemFenix is DBNull) ? invokeContext.Call((dynamic i) => i.ObterDescontoPendente(preco), (dynamic i) => itemFenix, true) : false;
			}
		}
		public string Duplicar(int numero, string codigoVendedor)
		{
			InvokeContext invokeContext = new InvokeContext(FenixSession.GetCurrent(true), OrcamentoClasse);
			// The seller is set before the import.
			invokeContext.Call((dynamic i) => i.DefinirValor(codigoVendedor), (dynamic i) => i.oVendedor);
			invokeContext.Call((dynamic i) => i.ImportarOrcamento(numero));
			GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento = new GalraRo.Entidades.Venda.Orcamento.Orcamento(invokeContext.DynamicInstance);
			DomainBase<GalraRo.Entidades.Venda.Orcamento.Orcamento, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository, GalraRo.Regras.Venda.Orcamento.IOrcamentoRules>.Repository.CarregarOrcamento(orcamento);
			// Errors gathered by the context during setup, import and loading are raised together
			// as one Exception.
			if (invokeContext.HasErrors)
			{
				throw new Exception(invokeContext.GetErrors());
			}
			// The quote is registered in the session under the same identifier that is returned.
			invokeContext.Context.AdicionarInstanciaSessao(orcamento.IdentificadorOrcamento, orcamento);
			return orcamento.IdentificadorOrcamento;
		}
	}
}
