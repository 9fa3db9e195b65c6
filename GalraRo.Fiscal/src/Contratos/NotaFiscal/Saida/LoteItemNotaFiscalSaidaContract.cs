namespace GalraRo.Fiscal.Contratos.NotaFiscal.Saida
{
    using System;
    using GalraRo.Core;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações de um lote de um item de uma nota fiscal de saída.
    /// </summary>
    public class LoteItemNotaFiscalSaidaContract : ContractBase
    {
        /// <summary>
        /// Recupera o nome da bitola do lote do produto
        /// </summary>
        /// <value>
        /// O nome da bitola do lote do  produto
        /// </value>
        [Map("LoteProduto.Bitola.Nome")]
        public string Bitola { get; set; }

        /// <summary>
        /// Recupera o código do lote do item
        /// </summary>
        /// <value>
        /// O código do lote do item
        /// </value>
        public int Codigo { get; set; }

        /// <summary>
        /// Recupera o código do produto do item
        /// </summary>
        /// <value>
        /// O código do produto do item
        /// </value>
        [Map("Produto.CodigoProduto")]
        public string CodigoProduto { get; set; }

        /// <summary>
        /// Recupera a data de fabricação do item
        /// </summary>
        /// <value>
        /// A data de fabricação do  item
        /// </value>
        [Map("LoteProduto.Data")]
        public DateTime Data { get; set; }

        /// <summary>
        /// Recupera a descrição de exibição do produto
        /// </summary>
        /// <value>
        /// A descrição de exibição do produto
        /// </value>
        [Map("Produto.DescricaoExibicao")]
        public string DescricaoProduto { get; set; }

        /// <summary>
        /// Recupera o nome do lote do produto
        /// </summary>
        /// <value>
        /// O nome do lote do produto
        /// </value>
        [Map("LoteProduto.Nome")]
        public string Nome { get; set; }

        /// <summary>
        /// Recupera a quantidade do lote  do  produto
        /// </summary>
        /// <value>
        /// A quantidade do lote  do  produto
        /// </value>
        public double Quantidade { get; set; }

        /// <summary>
        /// Recupera o nome da tonalidade do lote do produto
        /// </summary>
        /// <value>
        /// O nome da tonalidade do lote do produto
        /// </value>
        [Map("LoteProduto.Tonalidade.Nome")]
        public string Tonalidade { get; set; }
    }
}
