/*
 * Applies indicator, carrier, delivery-insurance and freight settings to a budget through an
 * InvokeContext that wraps it. Each change goes through Call, sometimes with a second lambda
 * naming the target member, such as oIndicador or oFrete. Every method follows the same order. It
 * makes its changes, then refreshes derived data, either by reloading the indicator or carrier
 * from the repository or by recomputing totals. Only then does it call ThrowUserMessageIfExists
 * for a contract type, followed by ThrowErrorsIfExists, all inside the using block.
 */
using GalraRo.Core.Enums;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix {
	public partial class OrcamentoRules : IOrcamentoRules {

		#region IOrcamentoRules Members

        public void DefinirIndicador(Entidades.Orcamento.Orcamento orcamento, IndicadorOrcamentoContract indicador) {
            using (InvokeContext c = new InvokeContext(orcamento)) {
                c.Call(i => i.DefinirValor(indicador.Codigo), i => i.oIndicador);
                c.Call(i => i.DefinirPagarComissaoNoCaixa(indicador.LiberarPagamentoComissaoCaixa), i => i.oIndicador);
                // The boolean is mapped to the code "1" when true and "2" when false.
                c.Call(i => i.DefinirTipoEnderecoFaturamento(indicador.EnderecoFaturamentoIndicador ? "1" : "2"), i => i.oIndicador);
                 
                // Read from the repository only after the three calls above, and before any
                // message or error is raised.
                orcamento.Indicador = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterIndicador(orcamento);

                c.ThrowUserMessageIfExists<IndicadorOrcamentoContract>(orcamento);
                c.ThrowErrorsIfExists();
            }
        }

        public void DefinirTransportadora(Entidades.Orcamento.Orcamento orcamento, TransportadoraOrcamentoContract transportadora) {
            using (InvokeContext c = new InvokeContext(orcamento)) {
                c.Call(i => i.DefinirValor(transportadora.CodigoTransportadora), i => i.oTransportadora);
                c.Call(i => i.DefinirValor(transportadora.CodigoTransportadoraRedespacho), i => i.oTransportadoraRedespacho);
                // A missing TipoFrete becomes "0". Otherwise the enum value is converted with
                // EnumHelper.GetItemValue.
                c.Call(i => i.DefinirTipo(transportadora.TipoFrete.HasValue ? EnumHelper.GetItemValue(transportadora.TipoFrete.Value) : "0"), i => i.oFrete);
                c.Call(i => i.DefinirRoteiroEntrega(transportadora.CodigoRoteiroEntrega), i => i.oEndereco); 
                c.Call(i => i.cObservacaoOrcamento = transportadora.ObservacaoOrcamento);
                c.Call(i => i.cObservacaoNF = transportadora.ObservacaoNF);
                c.Call(i => i.lUsaObservacaoTextoLivreNF = transportadora.UsarObservacaoTextoLivreNF);
                // As with the indicator, the carrier is reloaded after all seven changes have been
                // made.
                orcamento.Transportadora = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ObterTransportadora(orcamento); 

                // Messages are raised against DefinirTransportadoraContract, not against the
                // TransportadoraOrcamentoContract this method receives.
                c.ThrowUserMessageIfExists<DefinirTransportadoraContract>(orcamento);
                c.ThrowErrorsIfExists();
            }
        }

        public void RemoverIndicador(Entidades.Orcamento.Orcamento orcamento) {
            using (InvokeContext c = new InvokeContext(orcamento)) {
                // Only the properties are cleared; orcamento.Indicador is not reloaded here,
                // unlike in DefinirIndicador.
                c.Call(i => i.LimparPropriedades(), i => i.oIndicador); 
                c.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
                c.ThrowErrorsIfExists();
            }
        }

        public void DefinirValorSeguroEntrega(Entidades.Orcamento.Orcamento orcamento, double? valorSeguroEntrega) {
            using (InvokeContext c = new InvokeContext(orcamento)) {
                // A null value is stored as 0.
                c.Call(i => i.nValorSeguro = valorSeguroEntrega.HasValue ? valorSeguroEntrega.Value : 0);
                // Totals are recomputed after the new insurance value is set and before messages
                // are raised.
                this.AtualizarTotaisOrcamento(orcamento);
                c.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);
                c.ThrowErrorsIfExists();
            }
        }

        public void DefinirValorFrete(Entidades.Orcamento.Orcamento orcamento, double valorFrete) {
            using (InvokeContext c = new InvokeContext(orcamento)) {
                // Freight goes through DefinirValor on oFrete, while insurance is assigned
                // directly to nValorSeguro.
                c.Call(i => i.DefinirValor(valorFrete), i => i.oFrete);
                this.AtualizarTotaisOrcamento(orcamento);
                c.ThrowUserMessageIfExists<ParcelasItensTotaisOrcamentoContract>(orcamento);
                c.ThrowErrorsIfExists();
            }
        }
        #endregion
    }
}
