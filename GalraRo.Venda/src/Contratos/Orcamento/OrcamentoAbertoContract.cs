/*
 * Summarises an open order for listing: seller code and name, branch, order date, number, and a
 * value held as a decimal.
 */
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class OrcamentoAbertoContract : ContractBase
    {
        public String CodigoVendedor { get; set; }
        public DateTime DataPedido { get; set; }
        public string Filial { get; set; }
        public string NomeVendedor { get; set; }
        public int NumeroPedido { get; set; }
        public decimal ValorPedido { get; set; }
    }
}
