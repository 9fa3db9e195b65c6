namespace GalraRo.Fiscal.Contratos.NotaFiscal.Saida
{
    using System;
    using GalraRo.Core;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações da conta registrada à receber de uma nota fiscal de saída.
    /// </summary>
    public class ContaReceberNotaFiscalSaidaContract : ContractBase
    {
        /// <summary>
        /// Recupera a data de pagamento da conta registrada à receber.
        /// </summary>
        /// <value>
        /// A data de pagamento da conta registrada à receber.
        /// </value>
        public DateTime? DataPagamento { get; set; }

        /// <summary>
        /// Recupera a data de vencimento da conta registrada à receber.
        /// </summary>
        /// <value>
        /// A data de vencimento da conta registrada à receber.
        /// </value>
        [Map("DataVencimento", OriginTypeName = "ContaReceber")]
        [Map("DataPagamento", OriginTypeName = "LancamentoCaixa")]
        public DateTime? DataVencimento { get; set; }

        /// <summary>
        /// Recupera o texto descritivo do documento da conta registrada à receber.
        /// </summary>
        /// <value>
        /// O texto descritivo do documento da conta registrada à receber.
        /// </value>
        [Map("TipoDocumento.Nome")]
        public string Documento { get; set; }

        /// <summary>
        /// Recupera o texto descritivo da filial da conta registrada à receber.
        /// </summary>
        /// <value>
        /// O texto descritivo da filial da conta registrada à receber.
        /// </value>
        [Map("Filial.Descricao")]
        public string Filial { get; set; }

        /// <summary>
        /// Recupera o número da conta registrada à receber.
        /// </summary>
        /// <value>
        /// O número da conta registrada à receber.
        /// </value>
        public string Numero { get; set; }

        /// <summary>
        /// Recupera o texto descritivo da situação da conta registrada à receber.
        /// </summary>
        /// <value>
        /// O texto descritivo da situação da conta registrada à receber.
        /// </value>
        [Map("Situacao.Nome", OriginTypeName = "ContaReceber")]
        [Map("Situacao", OriginTypeName = "LancamentoCaixa")]
        public string Situacao { get; set; }

        /// <summary>
        /// Recupera o valor da conta registrada à receber.
        /// </summary>
        /// <value>
        /// O valor da conta registrada à receber.
        /// </value>
        public double Valor { get; set; }

        /// <summary>
        /// Recupera o valor pago da conta registrada à receber.
        /// </summary>
        /// <value>
        /// O valor pago da conta registrada à receber.
        /// </value>
        [Map("ValorPago", OriginTypeName = "ContaReceber")]
        [Map("Valor", OriginTypeName = "LancamentoCaixa")]
        public double ValorPago { get; set; }
    }
}
