/*
 * Data contract gathering an installment arrangement: optional plan, parcel and carencia codes,
 * entry details with DiasCarencia, the embedded plan document and the list of ParcelaContract
 * items.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Financeiro.Contratos.Parcelamento
{
    public class ParcelamentoContract : ContractBase
    {
        /// <summary>
        /// Nullable, unlike the matching int codes in SimularFinanciamentoContract, so a missing
        /// choice can be told apart from code 0.
        /// </summary>
        public int? CodigoCarencia { get; set; }

        public int CodigoDocumentoEntrada { get; set; }

        public int? CodigoParcela { get; set; }

        public int? CodigoPlanoPagamento { get; set; }

        public bool ComEntrada { get; set; }

        public string DescricaoPlanoPagamento { get; set; }

        public int DiasCarencia { get; set; }

        public DocumentoPlanoPagamentoContract DocumentoPlanoPagamento { get; set; }

        public string NomeDocumentoEntrada { get; set; }

        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns a list.
        /// </summary>
        public IList<ParcelaContract> Parcelas { get; set; }

        public int QuantidadeParcelas { get; set; }

        public double ValorEntrada { get; set; }
    }
}
