namespace GalraRo.Fiscal.Contratos.NotaFiscal.Saida
{
    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações de um item de uma nota fiscal de saída.
    /// </summary>
    public class ItemNotaFiscalSaidaContract : ItemNotaFiscalContract
    {
        /// <summary>
        /// Recupera a quantidade em estoque do item
        /// </summary>
        /// <value>
        /// A quantidade em estoque  do item
        /// </value>
        public double QuantidadeEstoque { get; set; }

        /// <summary>
        /// Recupera a quantidade não entregue da expedição do item.
        /// </summary>
        /// <value>
        /// A quantidade não entregue da expedição do item.
        /// </value>
        public double QuantidadeNaoEntregueExpedicao { get; set; }

        /// <summary>
        /// Recupera a quantidade não entregue futura do item.
        /// </summary>
        /// <value>
        /// A quantidade não entregue futura do item.
        /// </value>
        public double QuantidadeNaoEntregueFutura { get; set; }
    }
}
