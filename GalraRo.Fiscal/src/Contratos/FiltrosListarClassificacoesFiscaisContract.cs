namespace GalraRo.Fiscal.Contratos
{
    using GalraRo.Comum.Contratos;

    /// <summary>
    /// Representa o contrato frente a picagem com os filtros parar filtrar as classificações fiscais.
    /// </summary>
    public class FiltrosListarClassificacoesFiscaisContract : PesquisaPadraoContract
    {
        #region Propriedades

        /// <summary>
        /// Recupera o código da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da classificação fiscal.
        /// </value>
        public string Codigo { get; set; }

        /// <summary>
        /// Recupera a descrição da classificação fiscal.
        /// </summary>
        /// <value>
        /// A descrição da classificação fiscal.
        /// </value>
        public string Descricao { get; set; }

        /// <summary>
        /// Recupera o código NCM da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código NCM da classificação fiscal.
        /// </value>
        public string CodigoNCM { get; set; }

        #endregion
    }
}
