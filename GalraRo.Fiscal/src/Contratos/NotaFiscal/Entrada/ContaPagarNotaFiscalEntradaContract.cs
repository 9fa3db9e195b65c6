namespace GalraRo.Fiscal.Contratos.NotaFiscal.Entrada
{
    using System;
    using GalraRo.Core;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações da conta a pagar de uma nota fiscal de entrada.
    /// </summary>
    public class ContaPagarNotaFiscalEntradaContract : ContractBase
    {
        /// <summary>
        /// Recupera a data de pagamento da conta a pagar.
        /// </summary>
        /// <value>
        /// A data de pagamento da conta a pagar.
        /// </value>
        public DateTime? DataPagamento { get; set; }

        /// <summary>
        /// Recupera a data de vencimento da conta a pagar.
        /// </summary>
        /// <value>
        /// A data de vencimento da conta a pagar.
        /// </value>
        public DateTime? DataVencimento { get; set; }

        /// <summary>
        /// Recupera o texto descritivo do documento da conta a pagar.
        /// </summary>
        /// <value>
        /// O texto descritivo do documento da conta a pagar.
        /// </value>
        [Map("TipoDocumento.Nome")]
        public string Documento { get; set; }

        /// <summary>
        /// Recupera o texto descritivo da filial da conta a pagar.
        /// </summary>
        /// <value>
        /// O texto descritivo da filial da conta a pagar.
        /// </value>
        [Map("Filial.Descricao")]
        public string Filial { get; set; }

        /// <summary>
        /// Recupera o número da conta a pagar.
        /// </summary>
        /// <value>
        /// O número da conta a pagar.
        /// </value>
        public string Numero { get; set; }

        /// <summary>
        /// Recupera o texto descritivo da situação da conta a pagar.
        /// </summary>
        /// <value>
        /// O texto descritivo da situação da conta a pagar.
        /// </value>
        [Map("Situacao.Nome")]
        public string Situacao { get; set; }

        /// <summary>
        /// Recupera o valor da conta a pagar.
        /// </summary>
        /// <value>
        /// O valor da conta a pagar.
        /// </value>
        public double Valor { get; set; }

        /// <summary>
        /// Recupera o valor pago da conta a pagar.
        /// </summary>
        /// <value>
        /// O valor pago da conta a pagar.
        /// </value>
        public double ValorPago { get; set; }
    }
}
