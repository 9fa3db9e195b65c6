/*
 * Data contract for one parcel, combining bank and document fields with a TipoParcela, a double
 * Valor and an optional due date; Descricao derives a readable summary from three of these fields
 * each time it is read.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class ParcelaContract : ContractBase
    {
        public int Codigo { get; set; }

        public string CodigoCMC7 { get; set; }

        public Int32? ContaPortadora { get; set; }

        /// <summary>
        /// Retorna a descrição completa do Documento.
        /// </summary>
        public string Descricao
        {
            // Valor is first formatted as currency with two decimals under the current culture,
            // then the three parts are joined with " - " and a trailing space. For example,
            // DescricaoTipo "Entrada", Documento "123" and Valor 50.5 give "Entrada - 123 - R$
            // 50,50 " under pt-BR. A null DescricaoTipo or Documento renders as empty text.
            get { return string.Format("{0} - {1} - {2} ", DescricaoTipo, Documento, string.Format("{0:C2}", Valor)); }
        }

        public string DescricaoTipo { get; set; }

        public string Documento { get; set; }

        public bool EntregarDocumentoPagamentoNaEntrega { get; set; }

        public int IdTipoDocumento { get; set; }

        public int Index { get; set; }

        public string NumeroAgencia { get; set; }

        public string NumeroBanco { get; set; }

        public string NumeroConta { get; set; }

        public string NumeroDocumento { get; set; }

        public TipoParcela Tipo { get; set; }

        public double Valor { get; set; }

        public DateTime? Vencimento { get; set; }

        public int QuantidadeParcelasCartao { get; set; }

        public double ValorParcelasCartao { get; set; }
    }
}
