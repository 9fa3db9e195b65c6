/*
 * Data contract for printing a quote. Number and validity date are nullable, so a quote without
 * them can still be represented. Client and seller codes are tied by [Map] to Cliente and
 * Vendedor, and the subtotal, discount, freight and total are doubles.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;

namespace GalraRo.Venda.Contratos.Orcamento
{
    /// <summary>
    /// The printed form of a quote, transformed from the Orcamento entity.
    /// </summary>
    public class OrcamentoImpressaoContract : ContractBase
    {
        public int? Numero { get; set; }
        [Map("Cliente.Codigo")]
        public int CodigoCliente { get; set; }
        [Map("Vendedor.Codigo")]
        public string CodigoVendedor { get; set; }
        public DateTime? DataValidade { get; set; }
        public string DescricaoSituacao { get; set; }
        public string ObservacaoOrcamento { get; set; }
        public double SubTotal { get; set; }
        public double ValorDesconto { get; set; }
        public double ValorFrete { get; set; }
        public double ValorTotal { get; set; }
    }
}
