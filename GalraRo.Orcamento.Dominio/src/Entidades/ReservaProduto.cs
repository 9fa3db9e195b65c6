/*
 * Reservation of a product on an order, read from JSON with its order number, branches, client,
 * dates, seller, order status and reserved quantity; IProdutoRepository.ConsultarReservasProduto
 * returns pages of these.
 */
using System;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class ReservaProduto : DomainBase<ReservaProduto, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades

        [JsonProperty("numped")]
        public int NumeroPedido { get; set; }

        [JsonProperty("filial")]
        public string CodigoFilial { get; set; }

        [JsonProperty("filialRetirada")]
        public string CodigoFilialRetirada { get; set; }

        [JsonProperty("filialTransferencia")]
        public string FilialTransferencia { get; set; }

        [JsonProperty("nomecliente")]
        public string NomeCliente { get; set; }

        [JsonProperty("codclie")]
        public int CodigoCliente { get; set; }

        /// <summary>
        /// Both dates are nullable, so a missing key or a JSON null leaves them null instead of
        /// failing deserialization.
        /// </summary>
        [JsonProperty("dtpedido")]
        public DateTime? DataPedido { get; set; }

        [JsonProperty("dtprevent")]
        public DateTime? Data { get; set; }

        [JsonProperty("nomevendedor")]
        public string NomeVendedor { get; set; }

        [JsonProperty("situacaoPedido")]
        public string SituacaoVenda { get; set; }

        [JsonProperty("quantreservada")]
        public double QuantidadeReservada { get; set; }

        /// <summary>
        /// Has no JsonProperty, so it is matched only by its own name; it has the same double type
        /// as the result of IProdutoRepository.ConsultarEstoqueDeposito.
        /// </summary>
        public double QuantidadeDeposito { get; set; }
        #endregion
    }
}
