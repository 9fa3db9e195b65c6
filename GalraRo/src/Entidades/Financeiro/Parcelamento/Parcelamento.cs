/*
 * Plain holder for one instalment setup: optional codes for plan, grace and instalment, the entry
 * document, the Entrada instalment and the list of Parcelas. It has no JSON attributes and
 * computes nothing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Financeiro.Parcelamento
{
    public class Parcelamento
    {
        #region Propriedades

        public int? CodigoCarencia { get; set; }

        public int CodigoDocumentoEntrada { get; set; }

        public int? CodigoParcela { get; set; }

        public int? CodigoPlanoPagamento { get; set; }

        public bool ComEntrada { get; set; }

        public ContratoPlanoPagamento Contrato { get; set; }

        public string DescricaoPlanoPagamento { get; set; }

        public int DiasCarencia { get; set; }

        public DocumentoPlanoPagamento DocumentoPlanoPagamento { get; set; }

        public Parcela Entrada { get; set; }

        public string NomeDocumentoEntrada { get; set; }

        /// <summary>
        /// Not created here, so it stays null until assigned; nothing here ties its length to
        /// QuantidadeParcelas.
        /// </summary>
        public IList<Parcela> Parcelas { get; set; }

        public int QuantidadeParcelas { get; set; }

        public double ValorEntrada { get; set; }

        #endregion
    }
}
