/*
 * Describes one reservation of a product against a customer's order, deserialized from JSON. It
 * holds the order number and date, the expected delivery date, the customer, the seller, the
 * branches involved and the reserved quantity.
 */
namespace GalraRo.Entidades.Produto
{
    #region

    using System;
    using GalraRo.Regras.Produto;
    using GalraRo.Repositorios.Produto;
    using GalraRo.Spring.Data;
    using Newtonsoft.Json;

    #endregion

    public class ReservaProduto : DomainBase<ReservaProduto, IProdutoRepository, IProdutoRules>
    {
        #region Properties

        [JsonProperty("codclie")]
        public int CodigoCliente { get; set; }

        [JsonProperty("filial")]
        public string CodigoFilial { get; set; }

        [JsonProperty("filialRetirada")]
        public string CodigoFilialRetirada { get; set; }

        /// <summary>
        /// Bound from "dtprevent" and nullable, so an absent or null value deserializes to null.
        /// </summary>
        [JsonProperty("dtprevent")]
        public DateTime? Data { get; set; }

        [JsonProperty("dtpedido")]
        public DateTime? DataPedido { get; set; }

        [JsonProperty("filialTransferencia")]
        public string FilialTransferencia { get; set; }

        [JsonProperty("nomecliente")]
        public string NomeCliente { get; set; }

        [JsonProperty("nomevendedor")]
        public string NomeVendedor { get; set; }

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        /// <summary>
        /// Has no attribute, so Newtonsoft fills it only from a key matching the property name.
        /// </summary>
        public double QuantidadeDeposito { get; set; }

        [JsonProperty("quantreservada")]
        public double QuantidadeReservada { get; set; }

        [JsonProperty("situacaoPedido")]
        public string SituacaoVenda { get; set; }

        #endregion
    }
}
