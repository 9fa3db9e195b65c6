/*
 * Extends the standard search contract with optional quote filters: customer, order number, date
 * range, branch, seller, status and password.
 */
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class FiltrosPesquisarOrcamentoContract : PesquisaPadraoContract
    {
        public int? CodigoCliente { get; set; }
        public Nullable<int> NumeroPedido { get; set; }
        /// <summary>
        /// Both ends of the date range are nullable and can be sent independently.
        /// </summary>
        public DateTime? DataInicial { get; set; }
        public DateTime? DataFinal { get; set; }
        public string CodigoFilial { get; set; }
        public string CodigoVendedor { get; set; }
        public string Situacao { get; set; }
        public string Senha { get; set; }
    }
}
