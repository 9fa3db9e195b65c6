namespace GalraRo.Fiscal.Contratos.NotaFiscal.Saida
{
    using System;
    using GalraRo.Core;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações do histórico de expedição de uma nota fiscal de saída.
    /// </summary>
    public class HistoricoExpedicaoNotaFiscalSaidaContract : ContractBase
    {
        /// <summary>
        /// Recupera a data do histórico de expedição.
        /// </summary>
        /// <value>
        /// A data do histórico de expedição.
        /// </value>
        public DateTime Data { get; set; }

        /// <summary>
        /// Recupera a data a previsão de entrega do histórico de expedição.
        /// </summary>
        /// <value>
        /// A data a previsão de entrega do histórico de expedição.
        /// </value>
        public DateTime? DataPrevisaoEntrega { get; set; }

        /// <summary>
        /// Recupera a descrição da situção do histórico de expedição.
        /// </summary>
        /// <value>
        /// A descrição da situção do histórico de expedição.
        /// </value>
        public string DescricaoSituacao { get; set; }

        /// <summary>
        /// Recupera a observação do histórico de expedição.
        /// </summary>
        /// <value>
        /// A observação do histórico de expedição.
        /// </value>
        public string Observacao { get; set; }

        /// <summary>
        /// Recupera o responsáve do histórico de expedição.
        /// </summary>
        /// <value>
        /// A responsáve do histórico de expedição.
        /// </value>
        public string Responsavel { get; set; }

        /// <summary>
        /// Recupera a transportadfora do histórico de expedição.
        /// </summary>
        /// <value>
        /// A transportadfora do histórico de expedição.
        /// </value>
        [Map("Transportadora.Nome")]
        public string Transportadora { get; set; }

        /// <summary>
        /// Recupera a usuário do histórico de expedição.
        /// </summary>
        /// <value>
        /// A usuário do histórico de expedição.
        /// </value>
        public string Usuario { get; set; }
    }
}
