/*
 * Gathers what is needed to open a quote: branch, seller code, customer, products, optional
 * payment and document codes, discounts, freight, status and carrier.
 */
using System;
using System.Collections.Generic;
using GalraRo.Cliente.Contratos;
using GalraRo.Comum;
using GalraRo.Produto.Contratos;

namespace GalraRo.Venda.Contratos.Orcamento
{
    public class CriarOrcamentoContract : GalraRo.Core.ContractBase
    {
        public int OidFilial { get; set; }
        public string CodigoVendedor { get; set; }
        public ClienteContract Cliente { get; set; }
        public IList<ProdutoContract> Produtos { get; set; }
        public int? CodigoFormaPagamento { get; set; }
        public int? CodigoTipoDocumento { get; set; }
        /// <summary>
        /// Each discount figure is a nullable double, so any of them may be absent. Percentage and
        /// amount forms, plain and accumulated, sit side by side with no rule here tying one to
        /// another.
        /// </summary>
        public Double? PercentualDesconto { get; set; }
        public Double? ValorDescontoAcumulado { get; set; }
        public Double? PercentualDescontoAcumulado { get; set; }
        public Double? ValorDesconto { get; set; }
        public Double? ValorFrete { get; set; }
        public SituacaoVenda? Situacao { get; set; }
        public TransportadoraOrcamentoContract Transportadora { get; set; }
    }
}
