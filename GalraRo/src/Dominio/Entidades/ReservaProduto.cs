/*
 * Describes one reservation of product stock tied to a sales order, with the customer, seller,
 * branches and reserved quantity bound to JSON keys. Both dates are nullable, so a JSON null
 * leaves them null instead of a default date.
 */
using System;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    public class ReservaProduto : DomainBase<ReservaProduto, IProdutoRepository, IProdutoRules>
    {
        #region Propriedades Public 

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

        [JsonProperty("dtpedido")]
        public DateTime? DataPedido { get; set; }

        /// <summary>
        /// Despite its generic name, Data is bound to the dtprevent key, not to the order date.
        /// </summary>
        [JsonProperty("dtprevent")]
        public DateTime? Data { get; set; }

        [JsonProperty("nomevendedor")]
        public string NomeVendedor { get; set; }

        [JsonProperty("situacaoPedido")]
        public string SituacaoVenda { get; set; }

        [JsonProperty("quantreservada")]
        public double QuantidadeReservada { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft binds it by its own property name.
        /// </summary>
        public double QuantidadeDeposito { get; set; }

        #endregion
    }
}
