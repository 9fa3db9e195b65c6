/*
 * Holds Codigo and CodigoObjetoItemOrcamento ints, six descriptive strings, a nullable
 * DataFabricacao, two flags and two quantity doubles.
 */
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class LoteProdutoContract : GalraRo.Core.ContractBase
    {
        public int Codigo { get; set; }
        public int CodigoObjetoItemOrcamento { get; set; }
        public string LoteInterno { get; set; }
        public string Lote { get; set; }
        public string Tonalidade { get; set; }
        public string CodigoBitola { get; set; }
        public string Bitola { get; set; }
        /// <summary>
        /// DataLote is text, while DataFabricacao below is a nullable DateTime, so only
        /// DataFabricacao has a date type and uses null for absence.
        /// </summary>
        public string DataLote { get; set; }
        public DateTime? DataFabricacao { get; set; }
        public bool VenderApenasSaldo { get; set; }
        public double QuantidadeDisponivel { get; set; }
        public double QuantidadeReservar { get; set; }
        public bool VenderSaldoOferta { get; set; }
    }
}
