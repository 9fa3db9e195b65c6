/*
 * These members add and remove an order's installments and assign its delivery, billing and
 * invoicing addresses. They do this by routing calls through an InvokeContext bound to the order
 * rather than changing entity fields directly. In each method, every call pairs an action with a
 * target selector, such as the installment plan or the address object. The user-message and error
 * checks run last, after all calls in the block.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix { 
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AdicionarParcela(Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, ParcelaContract parcela)
        {
            // The using block disposes the context when the method leaves, including when one of
            // the checks at the end throws.
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                context.Call(i => i.LimparLogErro(), i => i.oParcelamento, true, false, null);

                // The call's result is the new installment, which the calls below use as their
                // target. The Tipo enum is passed as its integer value written as a string.
                var novaParcela = context.Call(i => i.InserirParcela(parcela.Vencimento, parcela.Valor, parcela.IdTipoDocumento, parcela.Tipo.ToInt32().ToString()), i => i.oParcelamento, true, false, null);

                context.Call(i => i.cNumeroDocumento = parcela.NumeroDocumento, i => novaParcela, true, false, null);
                context.Call(i => i.lEntregarDocPagtoNaEntregaMercadoria = parcela.EntregarDocumentoPagamentoNaEntrega, i => novaParcela, true, false, null);
                context.Call(i => i.cCodigoCMC7 = parcela.CodigoCMC7, i => novaParcela, true, false, null);
                context.Call(i => i.cNumeroBanco = parcela.NumeroBanco, i => novaParcela, true, false, null);
                context.Call(i => i.cNumeroAgencia = parcela.NumeroAgencia, i => novaParcela, true, false, null);
                context.Call(i => i.cNumeroConta = parcela.NumeroConta, i => novaParcela, true, false, null);
                // A null ContaPortadora is sent as 0.
                context.Call(i => i.nContaPortadora = parcela.ContaPortadora ?? 0, i => novaParcela, true, false, null);

                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void ExcluirParcela(Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, int codigo)
        {
            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // The installment is removed by its code on the installment plan.
                context.Call(i => i.RemoverPorID(codigo), i => i.oParcelamento, true, false, null);

                context.ThrowUserMessageIfExists<ExcluirParcelasContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void AtualizarEnderecos(Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, System.Collections.Generic.IList<EnderecoContract> enderecos)
        {
            // A null or empty list returns before any context is opened, so the order's current
            // addresses stay unchanged.
            if (enderecos == null || !enderecos.Any())
            {
                return;
            }

            using (InvokeContext context = new InvokeContext(orcamento))
            {
                // Each role takes the first address flagged for it, so one address can fill
                // several roles. A role with no flagged address is sent code 0.
                var entrega = enderecos.FirstOrDefault(e => e.Entrega);
                var cobranca = enderecos.FirstOrDefault(e => e.Cobranca);
                var faturamento = enderecos.FirstOrDefault(e => e.Faturamento);

                context.Call(i => i.DefinirEnderecoEntrega(entrega?.Codigo ?? 0), i => i.oEndereco, true, false, null);
                context.Call(i => i.DefinirEnderecoCobranca(cobranca?.Codigo ?? 0), i => i.oEndereco, true, false, null);
                context.Call(i => i.DefinirEnderecoFaturamento(faturamento?.Codigo ?? 0), i => i.oEndereco, true, false, null);

                // The order's address list is reloaded from the repository after the three
                // assignments, so it holds the stored result.
                orcamento.Enderecos = DomainBase<Orcamento.Dominio.Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarEnderecosOrcamento(orcamento);

                context.ThrowUserMessageIfExists<SalvarEnderecoOrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }
    }
}
