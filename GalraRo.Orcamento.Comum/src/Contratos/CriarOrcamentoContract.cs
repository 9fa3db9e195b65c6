/*
 * Gathers OidFilial, CodigoVendedor, a ClienteContract, a ProdutoContract list, payment codes,
 * four discount figures, ValorFrete and Situacao in one ContractBase subclass.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using System;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class CriarOrcamentoContract : Core.ContractBase
    {
        public int OidFilial { get; set; }
        public string CodigoVendedor { get; set; }
        public ClienteContract Cliente { get; set; }
        public IList<ProdutoContract> Produtos { get; set; }
        /// <summary>
        /// Each numeric field from here on is nullable, so an omitted value arrives as null rather
        /// than 0; OidFilial above is a plain int.
        /// </summary>
        public Nullable<int> CodigoFormaPagamento { get; set; }
        public Nullable<int> CodigoTipoDocumento { get; set; }
        public Nullable<double> PercentualDesconto { get; set; }
        public Nullable<double> ValorDescontoAcumulado { get; set; }
        public Nullable<double> PercentualDescontoAcumulado { get; set; }
        public Nullable<double> ValorDesconto { get; set; }
        public Nullable<double> ValorFrete { get; set; }
        public string Situacao { get; set; }
    }
}
