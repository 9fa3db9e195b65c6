/*
 * One client credit entry with total, used and available amounts as decimals, a due date and a
 * series/number pair. ConsultarCreditos pages these entries.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class CreditoContract : ContractBase
    {
        public int Codigo { get; set; }
        public decimal CreditoDisponivel { get; set; }
        public decimal CreditoTotal { get; set; }
        public decimal CreditoUtilizado { get; set; }
        public DateTime DataVencimento { get; set; }
        public string Numero { get; set; }
        public string Serie { get; set; }
    }
}
