namespace GalraRo.Fiscal.Contratos.NotaFiscal
{
    using GalraRo.Core;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe responsável por transportar as informações da nota de devolução
    /// </summary>
    public class NotaDevolvidaContract : ContractBase
    {
        /// <summary>
        /// Recupera o código da filial
        /// </summary>
        /// <value>
        /// O código da filial
        /// </value>
        [Map("Filial.Codigo")]
        public string CodigoFilial { get; set; }

        /// <summary>
        /// Recupera o descrição da filial
        /// </summary>
        /// <value>
        /// O descrição da filial
        /// </value>
        [Map("Filial.Descricao")]
        public string DescricaoFilial { get; set; }

        /// <summary>
        /// Recupera o número da nota devolvida
        /// </summary>
        /// <value>
        /// O nº da nota devolvida
        /// </value>
        public string Numero { get; set; }

        /// <summary>
        /// Recupera a Serie da nota devolvida
        /// </summary>
        /// <value>
        ///A Serie da nota devolvida
        /// </value>
        public string Serie { get; set; }
    }
}
