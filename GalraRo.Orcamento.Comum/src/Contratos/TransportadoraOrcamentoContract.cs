/*
 * Holds a quote's freight setup: carrier and redispatch carrier codes, freight type, route code
 * and notes.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using GalraRo.Orcamento.Comum.Enum;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class TransportadoraOrcamentoContract: ContractBase
    {
        [Map("Transportadora.Codigo")]
        public string CodigoTransportadora { get; set; }

        [Map("TransportadoraRedespacho.Codigo")]
        public string CodigoTransportadoraRedespacho { get; set; }

        /// <summary>
        /// Nullable, so null means no freight type was chosen; the route code next to it carries no
        /// path tag.
        /// </summary>
        public TipoFrete? TipoFrete { get; set; }

        public string CodigoRoteiroEntrega { get; set; }

        public string ObservacaoNF { get; set; }

        public string ObservacaoOrcamento { get; set; }

        public bool UsarObservacaoTextoLivreNF { get; set; }
    }
}
