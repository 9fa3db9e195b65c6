/*
 * Stock figures for one product at one branch, deserialized from the JSON keys given by each
 * JsonProperty attribute. IProdutoRepository.ConsultarEstoque returns these in a PageMessage page.
 * Every quantity is a decimal, so fractional stock amounts keep their exact value.
 */
using System;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class Estoque : DomainBase<Estoque, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        [JsonProperty("filial")]
        public string Filial { get; set; }

        /// <summary>
        /// Reads the codpro key, the same key that Produto.Codigo maps.
        /// </summary>
        [JsonProperty("codpro")]
        public string Codigo { get; set; }

        [JsonProperty("desc")]
        public string Descricao { get; set; }

        /// <summary>
        /// Quantidade and the other quantity fields below are separate values taken as given; the
        /// class computes none of them from the others.
        /// </summary>
        [JsonProperty("quant")]
        public Decimal Quantidade { get; set; }

        [JsonProperty("quantidadedisponivel")]
        public Decimal QuantidadeDisponivel { get; set; }

        [JsonProperty("qtdereserv")]
        public Decimal QuantidadeReservado { get; set; }

        [JsonProperty("qtdeped")]
        public Decimal PedidosFornecedor { get; set; }

        [JsonProperty("entrexp")]
        public Decimal QtdeNaoEntregueExpedicao { get; set; }

        [JsonProperty("entrfut")]
        public Decimal QuantidadeNaoEntregueFutura { get; set; }

        [JsonProperty("qtdetransito")]
        public Decimal QuantidadeEmTransito { get; set; }

        [JsonProperty("qtdisplote")]
        public Decimal QuantidadeDisponivelLote { get; set; }

        [JsonProperty("r")]
        public string R { get; set; }

        [JsonProperty("t")]
        public string T { get; set; }
        #endregion
    }
}
