namespace GalraRo.Comum.Enum
{
    /// <summary>
    /// Tipos de Parametros do Sistema
    /// </summary>
    public enum TipoParametro
    {
        /// <summary>
        /// Empresa
        /// </summary>
        Empresa = 2376,

        /// <summary>
        /// PessoaBancaria
        /// </summary>
        PessoaBancaria  = 27629,

        /// <summary>
        /// BancoDados
        /// </summary>
        BancoDados = 14932,

        /// <summary>
        /// Members without summaries follow the same rule: each value is a fixed code and must not
        /// be renumbered.
        /// </summary>
        FormaPagamento = 16258,

        Usuario = 2071,

        Cliente = 10172,

        Fornecedor = 10450,

        Gerais = 2023,

        CaixaConta = 27024,

        Financeira = 22670,

        Representante = 20303,

        Filial = 11767
    }
}
