using System;

namespace GalraRo.Comum.Contratos
{
    /// <summary>
    /// Payment method with its default rate and instalment data.
    /// </summary>
    public class FormaPagamentoContract
    {
        /// <summary>
        /// Oid da forma de recebimento
        /// </summary>
        public Int32 Codigo { get; set; }

        /// <summary>
        /// Nome da forma de recebimento
        /// </summary>
        public String Nome { get; set; }

        /// <summary>
        /// Taxa
        /// </summary>
        public Decimal TaxaPadrao { get; set; }

        /// <summary>
        /// Área de Venda
        /// </summary>
        public Decimal AreaVenda { get; set; }

        /// <summary>
        /// À vista
        /// </summary>
        public String Avista { get; set; }

        /// <summary>
        /// Entrada
        /// </summary>
        public Int32 Entrada { get; set; }

        /// <summary>
        /// Quantidade de parcelas à prazo
        /// </summary>
        public Int32 QuantidadeParcelasPrazo { get; set; }
    }
}
