namespace GalraRo.Orcamento.Comum.Contratos
{
    /// <summary>
    /// Dados de entrada para duplicar um orçamento
    /// </summary>
    public class DuplicarOrcamentoContract : GalraRo.Core.ContractBase
    {
        /// <summary>
        /// Identificador do novo orcamento
        /// </summary>
        public string IdentificadorNovoOrcamento { get; set; }
    }
}
