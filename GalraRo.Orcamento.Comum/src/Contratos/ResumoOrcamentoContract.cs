/*
 * Holds a shorter view of a quote: customer, payment method, payment plan, delivery and totals.
 * Its tagged properties repeat paths used in OrcamentoContract, including the Consumidor Final
 * default, so both types name the same nested values.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class ResumoOrcamentoContract : ContractBase
    {
        /// <summary>
        /// Keep this default in step with NomeCliente in OrcamentoContract; otherwise the two types
        /// carry different defaults for the same path.
        /// </summary>
        [Map("Cliente.Nome", DefaultValue = "Consumidor Final")]
        public string NomeCliente { get; set; }

        [Map("Cliente.CpfCnpj")]
        public string CpfCnpjCliente { get; set; }       

        [Map("FormaPagamento.Nome")]
        public string NomeFormaPagamento { get; set; }

        [Map("TipoDocumento.Descricao")]
        public string DescricaoTipoDocumento { get; set; }

        /// <summary>
        /// Only descriptive and count fields of the plan appear here; the plan, parcel, grace and
        /// document codes of OrcamentoContract are left out.
        /// </summary>
        [Map("Parcelamento.DescricaoPlanoPagamento")]
        public string DescricaoPlanoPagamento { get; set; }     

        [Map("Parcelamento.QuantidadeParcelas")]
        public int QuantidadeParcelasPlanoPagamento { get; set; }     

        [Map("Parcelamento.DiasCarencia")]
        public int DiasCarenciaPlanoPagamento { get; set; }       

        [Map("Parcelamento.DocumentoPlanoPagamento.Nome")]
        public string NomeDocumentoPlanoPagamento { get; set; }

        [Map("Parcelamento.ComEntrada")]
        public bool PlanoPagamentoComEntrada { get; set; }       

        [Map("Parcelamento.NomeDocumentoEntrada")]
        public string NomeDocumentoEntrada { get; set; }

        [Map("Parcelamento.ValorEntrada")]
        public double ValorEntrada { get; set; }

        public double ValorDespesasInclusas { get; set; }

        public string DescricaoTurnoEntrega { get; set; }

        public bool EntregaPosterior { get; set; }

        public DateTime? DataPrevisaoEntrega { get; set; }

        public DateTime? DataMarcadaEntrega { get; set; }

        /// <summary>
        /// Totals are values set from outside; nothing here computes ValorTotal from the goods
        /// total or expenses.
        /// </summary>
        public double ValorTotalMercadorias { get; set; }

        public double ValorTotal { get; set; }

        public string PedidoCompraCliente { get; set; }

        public string Situacao { get; set; }

        public string FinalidadeVenda { get; set; }

        public DateTime? DataValidade { get; set; }
    }
}
