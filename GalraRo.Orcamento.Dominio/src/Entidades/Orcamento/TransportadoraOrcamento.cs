/*
 * Freight settings of a budget: the main and redispatch carriers, the freight type, the delivery
 * route code, and observation texts for the invoice and the budget.
 */
using GalraRo.Comum;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class TransportadoraOrcamento : DomainBaseNoRules<TransportadoraOrcamento, ITransportadoraOrcamentoRepository>
    {
        public Transportadora Transportadora { get; set; }
        public Transportadora TransportadoraRedespacho { get; set; }
        /// <summary>
        /// Qualified as Comum.Enum.TipoFrete to pick that enum. It is nullable, so it may be left
        /// unset.
        /// </summary>
        public Comum.Enum.TipoFrete? TipoFrete { get; set; }
        /// <summary>
        /// Holds only the route code, not a RoteiroEntrega object.
        /// </summary>
        public string CodigoRoteiroEntrega { get; set; }
        public string ObservacaoNF { get; set; }
        public string ObservacaoOrcamento { get; set; }
        public bool UsarObservacaoTextoLivreNF { get; set; }
    }
}
