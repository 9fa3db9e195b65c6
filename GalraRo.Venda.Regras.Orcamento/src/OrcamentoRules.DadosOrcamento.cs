/*
 * Applies a budget contract's values through an InvokeContext wrapped around the budget entity,
 * then copies the resulting state back onto the entity. Some values are read back from the context
 * and some are copied straight from the contract. AtualizarEnderecos only asks the context to run
 * Atualizar on the oEndereco object.
 */
using GalraRo.Comum;
using GalraRo.Core.Enums;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento;
using System;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AtualizarDadosOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, OrcamentoContract orcamentoContract)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {

                // Optional contract values are written only when supplied, so a null or empty
                // value keeps the current setting.
                if (orcamentoContract.Situacao != null)
                    context.Call(i => i.cSituacaoOrcamento = EnumHelper.GetItemValue(orcamentoContract.Situacao.Value));

                if (!String.IsNullOrEmpty(orcamentoContract.FinalidadeVenda))
                    context.Call(i => i.DefinirFinalidade(orcamentoContract.FinalidadeVenda), true, false, null, true);

                if (orcamentoContract.DataValidade != null)
                    context.Call(i => i.dValidade = orcamentoContract.DataValidade.Value);

                // Written without a check, so a null purchase order number in the contract
                // overwrites any existing one.
                context.Call(i => i.cNumeroPedidoCompraDoCliente = orcamentoContract.PedidoCompraCliente);

                if (orcamentoContract.TipoOperacao != null)
                    context.Call(i => i.DefinirValor(orcamentoContract.TipoOperacao.Value), i => i.oTpo, true, false, null, true);

                context.Call(i => i.cObservacaoOrcamento = orcamentoContract.ObservacaoOrcamento);
                context.Call(i => i.cObservacaoNF = orcamentoContract.ObservacaoNF);
                context.Call(i => i.lUsaObservacaoTextoLivreNF = orcamentoContract.UsarObservacaoTextoLivreNF);

                // Read-back runs only after every write, so the entity gets the values as the
                // context now holds them. For example, the stored situation code is turned back
                // into a SituacaoVenda item.
                orcamento.Situacao = context.Read(i => EnumHelper.GetItemByValue(typeof(GalraRo.Comum.SituacaoVenda), i.cSituacaoOrcamento));
                orcamento.FinalidadeVenda =  context.Read(i => i.ObterFinalidade());
                orcamento.DataValidade = context.Read(i => i.dValidade);
                orcamento.VendaComAutorizado = context.Read(i => i.VerificarVendaComAutorizado());
                // Copied from the contract rather than read back, matching the unconditional
                // writes above.
                orcamento.PedidoCompraCliente = orcamentoContract.PedidoCompraCliente;
                // The second lambda reads through oTpo, the same object the operation type was set
                // on.
                orcamento.TipoOperacao = context.Read(i => i.ObterOID(), i => i.oTpo);
                orcamento.TipoOperacaoDescricao = context.Read(i => i.ObterNome(), i => i.oTpo);
                orcamento.ObservacaoNF = orcamentoContract.ObservacaoNF;
                orcamento.ObservacaoOrcamento = orcamentoContract.ObservacaoOrcamento;
                orcamento.UsarObservacaoTextoLivreNF = orcamentoContract.UsarObservacaoTextoLivreNF;
            }
        }

        

        public void AtualizarEnderecos(Entidades.Venda.Orcamento.Orcamento orcamento)
        {

            using (InvokeContext context = new InvokeContext(orcamento))
            {
                context.Call(i => i.Atualizar(), i => i.oEndereco, true, false, null, true);
            }
            
        }
    }
}
