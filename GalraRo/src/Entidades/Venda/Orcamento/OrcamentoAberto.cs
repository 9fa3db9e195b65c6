/*
 * Carries one OrcamentoAberto record read from JSON. Its short JsonProperty keys map onto the
 * seller's code and name, the order date, the branch, the order number and a decimal order value.
 * It adds no behavior beyond its DomainBase parent.
 */
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Newtonsoft.Json;
using System;

namespace GalraRo.Entidades.Venda.Orcamento {
    public class OrcamentoAberto : DomainBase<OrcamentoAberto, IOrcamentoRepository, IOrcamentoRules> {
        [JsonProperty("ccodvend")]
        public string CodigoVendedor { get; set; }
        [JsonProperty("cdtpedido")]
        public DateTime DataPedido { get; set; }
        [JsonProperty("filial")]
        public string Filial { get; set; }
        [JsonProperty("cnome")]
        public string NomeVendedor { get; set; }
        [JsonProperty("cnumped")]
        public int NumeroPedido { get; set; }
        [JsonProperty("cvalped")]
        public decimal ValorPedido { get; set; }
    }
}
