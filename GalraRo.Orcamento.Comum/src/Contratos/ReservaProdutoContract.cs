/*
 * Describes one reservation of a product against an order, with branch codes, customer, seller,
 * sale situation and quantities.
 */
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ReservaProdutoContract
    {
        public int NumeroPedido { get; set; }
        public string CodigoFilial { get; set; }
        public string CodigoFilialRetirada { get; set; }
        public string FilialTransferencia { get; set; }
        public string NomeCliente { get; set; }
        public int CodigoCliente { get; set; }
        /// <summary>
        /// Both dates are nullable, so a reservation can lack the order date or its own date.
        /// </summary>
        public DateTime? DataPedido { get; set; }
        public DateTime? Data { get; set; }
        public string NomeVendedor { get; set; }
        public string SituacaoVenda { get; set; }
        public double QuantidadeReservada { get; set; }
        public double QuantidadeDeposito { get; set; }
    }
}
