namespace GalraRo.Fiscal
{
    using System.ComponentModel;
    using GalraRo.Core.Enums;
    using GalraRo.Data.NHibernate.Mapping.EnumMapper;

    /// <summary>
    /// Representa a enumeração do tipo da nota fiscal.
    /// </summary>
    [TypeConverter(typeof(EnumConverter<TipoNotaFiscal>))]
    public enum TipoNotaFiscal
    {
        /// <summary>
        /// Relacionado a nota fiscal.
        /// </summary>
        [StringValue("NF", "Nota Fiscal")]
        NotaFiscal,

        /// <summary>
        /// Relacionado a cupom fiscal.
        /// </summary>
        [StringValue("CF", "Cupom Fiscal")]
        CupomFiscal
    }
}
