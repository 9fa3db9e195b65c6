/*
 * Billing status enum converted by EnumConverter. Each member is tagged with a StringValue code
 * equal to its number and a display label.
 */
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Core.Enums;
using System.ComponentModel;

namespace GalraRo.Comum
{
    [TypeConverter(typeof(EnumConverter<SituacaoDeFaturamento>))]
    public enum SituacaoDeFaturamento
    {
        [StringValue("0", "Não Faturado")]
        NaoFaturado = 0,
        [StringValue("1", "Faturado")]
        Faturado = 1,
        [StringValue("2", "Cancelado")]
        Cancelado = 2,
    }
}
