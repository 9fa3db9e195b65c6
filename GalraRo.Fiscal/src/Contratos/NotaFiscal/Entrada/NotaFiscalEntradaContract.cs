namespace GalraRo.Fiscal.Contratos.NotaFiscal.Entrada
{
    using System;
    using GalraRo.Fiscal;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações de uma nota fiscal de entrada.
    /// </summary>
    public class NotaFiscalEntradaContract : NotaFiscalContract
    {
        /// <summary>
        /// Recupera o data chegada de nota fiscal.
        /// </summary>
        /// <value>
        /// O data chegada de nota fiscal.
        /// </value>
        public DateTime? DataChegada { get; set; }

        /// <summary>
        /// Recupera o valor de despesa inclusa de nota fisca.
        /// </summary>
        /// <value>
        /// O valor de despesa inclusa de nota fiscal.
        /// </value>
        public double ValorDespesaInclusa { get; set; }

        /// <summary>
        /// Recupera a nota devolvida do fornecedor de devolução da nota fiscal de entrada.
        /// </summary>
        /// <value>
        /// A nota devolvida do fornecedor de devolução da nota fiscal de entrada.
        /// </value>
        public NotaDevolvidaContract NotaDevolvida { get; set; }

        /// <summary>
        /// Recupera a situação devolução da nota fiscal de entrada.
        /// </summary>
        /// <value>
        /// A situação devolução da nota fiscal de entrada.
        /// </value>
        public SituacaoDevolucao SituacaoDevolucao { get; set; }
    }
}
