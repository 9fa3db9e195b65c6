namespace GalraRo.Fiscal.Contratos.NotaFiscal
{
    using GalraRo.Core;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações de um item da nota fiscal.
    /// </summary>
    public class ItemNotaFiscalContract : ContractBase
    {
        /// <summary>
        /// Recupera o código do item.
        /// </summary>
        /// <value>
        /// O código do item.
        /// </value>
        public string Codigo { get; set; }

        /// <summary>
        /// Recupera o código do fabricante do produto.
        /// </summary>
        /// <value>
        /// O código do fabricante do produto.
        /// </value>
        [Map("Produto.CodigoFabricante")]
        public string CodigoFabricante { get; set; }

        /// <summary>
        /// Recupera o código do produto.
        /// </summary>
        /// <value>
        /// O código do produto.
        /// </value>
        public string CodigoProduto { get; set; }

        /// <summary>
        /// Recupera o dexcontp unitário do produto.
        /// </summary>
        /// <value>
        /// O desconto unitário do produto.
        /// </value>
        public double DescontoUnitario { get; set; }

        /// <summary>
        /// Recupera a descrição do item.
        /// </summary>
        /// <value>
        /// A descrição do item.
        /// </value>
        public string Descricao { get; set; }

        /// <summary>
        /// Recupera a descrição do produto.
        /// </summary>
        /// <value>
        /// A descrição do produto.
        /// </value>
        public string DescricaoProduto { get; set; }

        /// <summary>
        /// Recupera o preço do item.
        /// </summary>
        /// <value>
        /// O preço do item.
        /// </value>
        public double Preco { get; set; }

        /// <summary>
        /// Recupera o preço total do item.
        /// </summary>
        /// <value>
        /// O preço total do item.
        /// </value>
        public double PrecoTotal { get; set; }

        /// <summary>
        /// Recupera a quantidade do item.
        /// </summary>
        /// <value>
        /// A quantidde do item.
        /// </value>
        public double Quantidade { get; set; }

        /// <summary>
        /// Recupera o quantidade devolvida do item.
        /// </summary>
        /// <value>
        /// A quantidade devolvida do item.
        /// </value>
        public double QuantidadeDevolvida { get; set; }

        /// <summary>
        /// Recupera a unidade de medida do item.
        /// </summary>
        /// <value>
        /// O unidade de medida do item.
        /// </value>
        public string UnidadeMedida { get; set; }
    }
}
