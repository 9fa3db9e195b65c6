using System;
using Newtonsoft.Json;
using GalraRo.Financeiro;
using GalraRo.Core.Enums;
using GalraRo.Spring;
using GalraRo.Core;

namespace GalraRo.Entidades.Financeiro.Parcelamento
{
    /// <summary>
    /// One installment of a payment split, with the bank and cheque details needed to collect it.
    /// </summary>
    public class Parcela : ObjectBase
    {
        #region Propriedades

        public int Codigo { get; set; }

        public string CodigoCMC7 { get; set; }

        /// <summary>
        /// Null when no bearer account has been chosen.
        /// </summary>
        public int? ContaPortadora { get; set; }

        /// <summary>
        /// Recomputed on every read from the description of the Tipo value in TipoParcela.
        /// </summary>
        public string DescricaoTipo
        {
            get
            {
                return EnumHelper.GetItemDescription(typeof(TipoParcela), this.Tipo.ToString());
            }
        }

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

        /// <summary>
        /// Null while no due date is set.
        /// </summary>
        public DateTime? Vencimento { get; set; }

        /// <summary>
        /// Se essa parcela for do tipo Financeira, é a quantidade de parcelas que a financeira vai gerar, 
        /// o cliente vai pagar para a cooperativa apenas o valor total do financiamento
        /// </summary>
        public int QuantidadeParcelasCartao { get; set; }

        /// <summary>
        /// Se essa parcela for do tipo Financeira e a quantidade de parcelas for maior que 1, esse é o valor de cada parcela que o cliente vai pagar
        /// </summary>
        public double ValorParcelasCartao { get; set; }

        #endregion
    }
}
