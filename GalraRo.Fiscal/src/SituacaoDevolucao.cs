namespace GalraRo.Fiscal
{
    using System.ComponentModel;
    using GalraRo.Core.Enums;
    using GalraRo.Data.NHibernate.Mapping.EnumMapper;

    /// <summary>
    /// Representa a enumeração da situação da devolução de uma nota fiscal.
    /// </summary>
    [TypeConverter(typeof(EnumConverter<SituacaoDevolucao>))]
    public enum SituacaoDevolucao
    {
        /// <summary>
        /// Relacionado a não definido, 0.
        /// </summary>
        [StringValue("0", "Não Definido")]
        NaoDefinido = 0,

        /// <summary>
        /// Relacionado a gerar nota de crédito, 1.
        /// </summary>
        [StringValue("1", "Gerar Nota de Crédito")]
        GerarNotaCredito = 1,

        /// <summary>
        /// Relacionado a abater em duplicada aberta, 2.
        /// </summary>
        [StringValue("2", "Abater em duplicada aberta")]
        AbaterDuplicata = 2,

        /// <summary>
        /// Relacionado a não alterar financeiro, 3.
        /// </summary>
        [StringValue("3", "Não alterar financeiro")]
        NaoAlterarfinanceiro = 3
    }
}
