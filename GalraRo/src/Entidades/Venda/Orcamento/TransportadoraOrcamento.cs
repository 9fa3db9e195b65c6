/*
 * Carrier details for a quote: main and redispatch carriers, freight type, delivery route code and
 * note texts for the invoice and the quote. No property has JsonProperty, so their own names are
 * used. Repository access comes from DomainBaseNoRules.
 */
using GalraRo.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Transporte;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class TransportadoraOrcamento : DomainBaseNoRules<TransportadoraOrcamento, ITransportadoraOrcamentoRepository>
    {
        public string CodigoRoteiroEntrega { get; set; }

        public string ObservacaoNF { get; set; }

        public string ObservacaoOrcamento { get; set; }

        /// <summary>
        /// Nullable, so a quote without a chosen freight type holds null rather than an enum
        /// default.
        /// </summary>
        public TipoFrete? TipoFrete { get; set; }

        public GalraRo.Entidades.Transporte.Transportadora Transportadora { get; set; }

        public GalraRo.Entidades.Transporte.Transportadora TransportadoraRedespacho { get; set; }
    }
}
