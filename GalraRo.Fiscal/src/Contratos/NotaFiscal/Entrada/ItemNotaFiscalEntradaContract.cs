namespace GalraRo.Fiscal.Contratos.NotaFiscal.Entrada
{
    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações de um item de uma nota fiscal de entrada.
    /// </summary>
    public class ItemNotaFiscalEntradaContract : ItemNotaFiscalContract
    {
        /// <summary>
        /// Recupera a nota devolvida do item de entrada.
        /// </summary>
        /// <value>
        /// A nota devolvida do item de entrada.
        /// </value>
        public NotaDevolvidaContract NotaDevolvida { get; set; }

        /// <summary>
        /// Recupera o desconto unitário do item de entrada.
        /// </summary>
        /// <value>
        /// O desconto unitário do item de entrada.
        /// </value>
        public double DescontoUnitario { get; set; }

        /// <summary>
        /// Recupera O valor do IPI do item de entrada.
        /// </summary>
        /// <value>
        /// O valor do IPI do item de entrada
        /// </value>
        public double ValorIPI { get; set; }
    }
}
