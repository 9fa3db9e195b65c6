/*
 * One reservation of a product, listed in pages by IEstoqueService.ConsultarReservasProduto, with
 * customer, seller, order number, branches, quantities and dates.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Produto.Contratos
{
  public class ReservaProdutoContract : ContractBase
  {
    public int CodigoCliente { get; set; }

    public string CodigoFilial { get; set; }

    public string CodigoFilialRetirada { get; set; }

    /// <summary>
    /// Both dates are nullable, so a reservation can lack either one. SituacaoVenda is a string
    /// here, unlike the SituacaoVenda enum used in LoteReservadoProdutoConsultaContract.
    /// </summary>
    public DateTime? Data { get; set; }

    public DateTime? DataPedido { get; set; }

    public string FilialTransferencia { get; set; }

    public string NomeCliente { get; set; }

    public string NomeVendedor { get; set; }

    public int NumeroPedido { get; set; }

    public double QuantidadeDeposito { get; set; }

    public double QuantidadeReservada { get; set; }

    public string SituacaoVenda { get; set; }
  }
}
