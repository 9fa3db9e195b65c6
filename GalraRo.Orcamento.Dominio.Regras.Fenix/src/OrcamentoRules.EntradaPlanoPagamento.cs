/*
 * Drives the payment plan of an Orcamento through an InvokeContext opened on it. Each method
 * pushes assignments or calls through context.Call, reloads orcamento.Parcelamento from the
 * repository, and then raises any user messages followed by any errors the context gathered.
 * GerarParcelasPlanoPagamento bundles the down-payment flag, document and value, which the other
 * three methods each set on their own, and then asks for the installments to be generated.
 */
using GalraRo.Core;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void GerarParcelasPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, GerarParcelasContract gerarParcelasContract)
        {
            // The context wraps this orcamento and is disposed when the block ends, which happens
            // only after both throw checks have run.
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(
                    i => i.lTemEntrada = gerarParcelasContract.ComEntrada,
                    i => i.oControlePlanodePagamento.oParcelamento
                );
                
                // The document code and the down-payment value are pushed only when ComEntrada is
                // true. When it is false, only the flag set above is in place before GerarParcelas
                // runs.
                if (gerarParcelasContract.ComEntrada)
                {
                    context.Call(
                     i => i.DefinirValor(gerarParcelasContract.CodigoDocumentoEntrada),
                     i => i.oTipoDeDocumentoEntrada.oControlePlanodePagamento.oParcelamento
                    );

                    context.Call(
                     i => i.nValorParcelaEntrada = gerarParcelasContract.ValorEntrada,
                     i => i.oControlePlanodePagamento.oParcelamento
                    );
                }

                // This call comes last so it sees the flag, document and value set before it.
                context.Call(
                 i => i.GerarParcelas(),
                 i => i.oControlePlanodePagamento.oParcelamento
                );

                // Parcelamento is reloaded after the calls so it shows the state they left. It
                // comes before the throw checks, so it is updated even when one of them throws.
                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);

                // User messages are raised before errors. The generic argument sets the contract
                // type the messages are raised with.
                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void DefinirPlanoPagamentoComEntrada(Entidades.Orcamento.Orcamento orcamento, bool comEntrada)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(
                    i => i.lTemEntrada = comEntrada,
                    i => i.oControlePlanodePagamento.oParcelamento
                );

                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);

                // This method uses its own contract type here instead of OrcamentoContract.
                context.ThrowUserMessageIfExists<DefinirPlanoPagamentoComEntradaContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void DefinirPlanoPagamentoValorEntrada(Entidades.Orcamento.Orcamento orcamento, double valorEntrada)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // Unlike every other Call in these methods, no second lambda is passed here.
                context.Call(
                    i => i.nValorParcelaEntrada = valorEntrada
                );

                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);

                context.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void DefinirDocumentoEntrada(Entidades.Orcamento.Orcamento orcamento, int? codigoDocumentoEntrada)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(
                    i => i.DefinirValor(codigoDocumentoEntrada ?? 0),
                    i => i.oTipoDeDocumentoEntrada.oControlePlanodePagamento.oParcelamento
                );
                orcamento.Parcelamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterParcelamento(orcamento);
                context.ThrowUserMessageIfExists<DefinirDocumentoEntradaContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }
    }
}
